/*
 * Validates, saves, deletes, lists and fetches expense rows keyed by CLREE_ID, catching exceptions
 * into an OperationResult. SaveRegister opens a transaction and hands it to Update when the values
 * carry the CLREE_ID key, or to Insert otherwise. It then commits or rolls back depending on the
 * returned result's validity. Insert and Update validate first and never end the transaction
 * themselves, so the caller that created it owns commit and rollback. Delete uses its own
 * transaction, while List and GetRow run plain queries without one.
 */
using System;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class ClrExternalExpenses
    {
        /// <summary>
        /// Conversion is checked first, and the required-field checks run only while the result is
        /// still valid, so badly converted input reports only conversion problems. The CLREE_ID key
        /// is not required because SaveRegister sends only values without that key here.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(ClrExternalExpensesTd._CLRC_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ClrExternalExpensesTd._TP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ClrExternalExpensesTd._CLREE_DATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ClrExternalExpensesTd._CLREE_VALUE, pValues, pResult);
            }
        }

        /// <summary>
        /// Same checks as for insert, plus the CLREE_ID key that names the row to change.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(ClrExternalExpensesTd._CLREE_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ClrExternalExpensesTd._CLRC_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ClrExternalExpensesTd._TP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ClrExternalExpensesTd._CLREE_DATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ClrExternalExpensesTd._CLREE_VALUE, pValues, pResult);
            }
        }

        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vTr = null;
            OperationResult vResult = null;

            try
            {
                vResult = new OperationResult();

                if (vResult.IsValid)
                {
                    vTr = new Transaction(Instance.CreateDatabase(pConnInfo));

                    // The presence of the key, not its value, picks the path, so a collection
                    // holding CLREE_ID with any value goes to Update.
                    if (pValues.ContainsKey(ClrExternalExpensesTd._CLREE_ID))
                        vResult = Update(vTr, pValues);
                    else
                        vResult = Insert(pConnInfo, vTr, pValues);

                    if (vResult.IsValid)
                        vTr.Commit();
                    else
                        vTr.Rollback();
                }
            }
            catch (Exception ex)
            {
                // vTr is still null when creating the database or the transaction failed, so there
                // is nothing to roll back.
                if (vTr != null)
                    vTr.Rollback();

                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Runs inside the caller's transaction and leaves commit or rollback to it; the new id
        /// comes back in ReturnObject.
        /// </summary>
        private static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            decimal vCLREE_ID = 0;
            OperationResult vResult = null;

            try
            {
                vResult = new OperationResult();

                ValidateInsert(pValues, vResult);

                if (vResult.IsValid)
                {
                    vResult.ChildOperationResults.Add(ClrExternalExpensesDo.Insert(pValues, pTransaction, pConnInfo));
                    // Count-1 is the child result just added, and its ReturnObject is read as the
                    // new id; Convert.ToDecimal turns a null ReturnObject into 0.
                    vCLREE_ID = Convert.ToDecimal(vResult.ChildOperationResults[vResult.ChildOperationResults.Count-1].ReturnObject);

                    // Tested again after the data-layer result was added, so the success message
                    // reflects the state after the insert call.
                    if (vResult.IsValid)
                        vResult.AddOperationMessage("InsertSucessfuly");
                }

                // Stays 0 when validation failed, so a rejected insert returns 0 as the id.
                vResult.ReturnObject = vCLREE_ID;
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Public so a caller can run an update inside a transaction it already holds; like Insert,
        /// it neither commits nor rolls back.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            decimal vCLREE_ID = 0;
            OperationResult vResult = new OperationResult();

            try
            {
                ValidateUpdate(pValues, vResult);

                if (vResult.IsValid)
                {
                    vResult.ChildOperationResults.Add(ClrExternalExpensesDo.Update(pTransaction, pValues));
                    // The id returned is the one sent in, not one read back from the data layer;
                    // values with CLREE_ID 42 return 42 once validation passes.
                    vCLREE_ID = pValues[ClrExternalExpensesTd._CLREE_ID].DBToDecimal();

                    if (vResult.IsValid)
                        vResult.AddOperationMessage("UpdateSucessfuly");
                }

                vResult.ReturnObject = vCLREE_ID;
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Unlike SaveRegister, no validation runs here; the values go straight to the data layer
        /// inside a transaction this method creates and ends.
        /// </summary>
        public static OperationResult Delete(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            OperationResult vResult = null;
            Transaction vTransaction = null;

            try
            {
                vResult = new OperationResult();
                //Create transaction
                DataBase vConnection = Instance.CreateDatabase(pConnInfo);
                vTransaction = new Transaction(vConnection);

                vResult.ChildOperationResults.Add(ClrExternalExpensesDo.Delete(vTransaction, pValues));

                // Commits only when the result stays valid after the delete result was added;
                // otherwise the delete is undone.
                if (vResult.IsValid)
                {
                    vResult.AddOperationMessage("DELETE_SUCCESSFUL");
                    vTransaction.Commit();
                }
                else
                {
                    vTransaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                if (vTransaction != null)
                    vTransaction.Rollback();

                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Starts from the base list query and appends one AND equality condition, qualified by the
        /// table alias, for each filter key present. Each condition's &gt;&gt;name placeholder uses
        /// the same name as the parameter added with it. With CLRC_ID 5 and a date filter but no
        /// TP_ID, two conditions and two parameters are added and the TP_ID test is skipped.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            DataBase vConnection;
            SelectCommand vSelect;
            FieldList vParameters = new FieldList();
            string vStr;
            OperationResult vResult = new OperationResult();

            try
            {
                vConnection = Instance.CreateDatabase(pConnInfo);
                vStr = ClrExternalExpensesQd.qList;

                if (pFilterValues.ContainsKey(ClrExternalExpensesTd._CLRC_ID))
                {
                    vStr += " AND " + ClrExternalExpensesTd.TableAlias + "." + ClrExternalExpensesTd._CLRC_ID.Name + " = >>" + ClrExternalExpensesTd._CLRC_ID.Name;
                    vParameters.Add(ClrExternalExpensesTd._CLRC_ID.Name, pFilterValues[ClrExternalExpensesTd._CLRC_ID].DBToDecimal());
                }

                if (pFilterValues.ContainsKey(ClrExternalExpensesTd._TP_ID))
                {
                    vStr += " AND " + ClrExternalExpensesTd.TableAlias + "." + ClrExternalExpensesTd._TP_ID.Name + " = >>" + ClrExternalExpensesTd._TP_ID.Name;
                    vParameters.Add(ClrExternalExpensesTd._TP_ID.Name, pFilterValues[ClrExternalExpensesTd._TP_ID].DBToDecimal());
                }

                if (pFilterValues.ContainsKey(ClrExternalExpensesTd._CLREE_DATE))
                {
                    vStr += " AND " + ClrExternalExpensesTd.TableAlias + "." + ClrExternalExpensesTd._CLREE_DATE.Name + " = >>" + ClrExternalExpensesTd._CLREE_DATE.Name;
                    vParameters.Add(ClrExternalExpensesTd._CLREE_DATE.Name, pFilterValues[ClrExternalExpensesTd._CLREE_DATE].DBToDateTime());
                }

                // ASC is written only after the last column, but the first two also sort ascending
                // by SQL default.
                vStr += " ORDER BY " + ClrExternalExpensesTd._CLRC_ID.Name + ", " + ClrExternalExpensesTd._TP_ID.Name + ", " + ClrExternalExpensesTd._CLREE_DATE.Name + " ASC";

                vSelect = new SelectCommand(vStr);
                vSelect.Fields.AddRange(vParameters);

                vResult.ReturnObject = vSelect.ReturnData(vConnection, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Rows[0] throws when no row matches the id; that exception is caught, so the caller gets
        /// an OperationException and a null ReturnObject instead of a row.
        /// </summary>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal PClrEeId)
        {
            DataBase vConnection;
            SqlQuery vGetRow;
            OperationResult vResult = new OperationResult();

            try
            {
                vConnection = Instance.CreateDatabase(pConnInfo);
                vGetRow = new SqlQuery(vConnection, ClrExternalExpensesQd.qGetRow);

                vGetRow.AddParameter(ClrExternalExpensesTd._CLREE_ID.Name, PClrEeId);

                vResult.ReturnObject = vGetRow.ExecuteDataTable().Rows[0];
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
    }
}
