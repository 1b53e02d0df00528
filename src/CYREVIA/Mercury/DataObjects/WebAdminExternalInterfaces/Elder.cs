/*
 * Saves and reads elder records through ElderlyDo. Save checks value conversion and passes the
 * values to ElderlyDo.Save inside a transaction it creates. It then commits or rolls back
 * depending on the result, and its success message depends on whether USR_ID was supplied. The
 * List overloads pass through, and GetRow filters by USR_ID and returns the first row or null.
 */
using System;
using System.Data;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class Elder
    {
        /// <summary>
        /// Only conversion is checked; no field is required at this level.
        /// </summary>
        private static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vTr = null;
            OperationResult vResult = new OperationResult();

            try
            {
                ValidateSave(pValues, vResult);

                if (vResult.IsValid)
                {
                    vTr = new Transaction(Instance.CreateDatabase(pConnInfo));
                    // The data layer receives the transaction but no connection info.
                    vResult.ChildOperationResults.Add(ElderlyDo.Save(pValues, vTr));

                    if (vResult.IsValid)
                    {
                        vTr.Commit();

                        // A USR_ID key in the input selects a message that includes that id as
                        // text; without the key, the INSERT_SUCCESSFULLY message is added.
                        if (pValues.ContainsKey(UserTd._USR_ID))
                            vResult.AddOperationMessage("Registro atualizado com sucesso. Id do usuário: " + pValues[UserTd._USR_ID].ToString());
                        else
                            vResult.AddOperationMessage("INSERT_SUCCESSFULLY");
                    }
                    else
                    {
                        vTr.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // vTr is null when validation failed or the transaction was never created, so
                // rollback is skipped.
                if (vTr != null)
                    vTr.Rollback();

                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return ElderlyDo.List(pConnInfo, pFilterValues);
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return ElderlyDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }

        /// <summary>
        /// Filters ElderlyDo.List on USR_ID; when several rows match, only the first is kept.
        /// </summary>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal pUsrId)
        {
            OperationResult vResult = new OperationResult();
            DataFieldCollection vFilter;
            DataRow vRow = null;

            try
            {
                vFilter = new DataFieldCollection();
                vFilter.Add(UserTd._USR_ID, pUsrId);

                vResult = ElderlyDo.List(pConnInfo, vFilter);

                if (vResult.IsValid)
                {
                    DataTable vTable = (DataTable)vResult.ReturnObject;

                    if (vTable.Rows.Count > 0)
                        vRow = vTable.Rows[0];
                }
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            // Replaces the table from List with the row, leaving null when nothing matched or an
            // exception was caught.
            vResult.ReturnObject = vRow;

            return vResult;
        }
    }
}
