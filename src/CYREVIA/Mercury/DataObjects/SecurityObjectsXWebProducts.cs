using System;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Access rights (security objects) of a web product: paged list, save and soft delete.
    /// </summary>
    public static class SecurityObjectsXWebProducts
    {
        /// <summary>
        /// Active rights of the product whose WPD_ID is in pValues, one page at a time
        /// (SecurityObjectsXWebProductsQd.qGetSecurityObjectsXWebProducts). ReturnObject is the
        /// paged Data.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            OperationResult opResult = new OperationResult();

            try
            {
                DataBase dbase = Instance.CreateDatabase(pConnInfo);
                SelectCommand selectCmd = new SelectCommand(SecurityObjectsXWebProductsQd.qGetSecurityObjectsXWebProducts);
                selectCmd.Fields.Add(SecurityObjectsXWebProductsTd._WPD_ID.Name, pValues[SecurityObjectsXWebProductsTd._WPD_ID]);

                opResult.ReturnObject = selectCmd.ReturnData(dbase, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                opResult.OperationException = new SerializableException(ex);
            }

            return opResult;
        }

        /// <summary>
        /// Updates the right when SOWPD_ID is in pValues; otherwise takes a new SOWPD_ID from the
        /// sequence and inserts. One transaction, committed only on a valid result.
        /// </summary>
        public static OperationResult SaveRegister(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            Transaction tran = null;
            OperationResult opResult = new OperationResult();

            try
            {
                bool isUpdate = pValues.ContainsKey(SecurityObjectsXWebProductsTd._SOWPD_ID);

                if (!isUpdate)
                    pValues.Add(SecurityObjectsXWebProductsTd._SOWPD_ID, DataBaseSequence.GetNext(pConnInfo, SecurityObjectsXWebProductsTd._SOWPD_ID.Name));

                tran = new Transaction(Instance.CreateDatabase(pConnInfo));

                if (isUpdate)
                    opResult.ChildOperationResults.Add(SecurityObjectsXWebProductsDo.Update(tran, pValues));
                else
                    opResult.ChildOperationResults.Add(SecurityObjectsXWebProductsDo.Insert(pValues, tran));

                if (opResult.IsValid)
                {
                    opResult.ReturnObject = pValues[SecurityObjectsXWebProductsTd._SOWPD_ID].DBToDecimal();
                    opResult.AddOperationMessage(isUpdate ? "UpdateSucessfuly" : "InsertSucessfuly");
                    tran.Commit();
                }
                else
                    tran.Rollback();
            }
            catch (Exception ex)
            {
                if (tran != null)
                    tran.Rollback();
                opResult.OperationException = new SerializableException(ex);
            }

            return opResult;
        }

        /// <summary>
        /// Soft delete: sets the right whose SOWPD_ID is in pValues to inactive ('I'), with the
        /// registration date and user given.
        /// </summary>
        public static OperationResult Delete(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            Transaction tran = null;
            OperationResult opResult = new OperationResult();

            try
            {
                pValues.Add(SecurityObjectsXWebProductsTd._SOWPD_STATUS, "I");
                tran = new Transaction(Instance.CreateDatabase(pConnInfo));
                opResult.ChildOperationResults.Add(SecurityObjectsXWebProductsDo.Update(tran, pValues));

                if (opResult.IsValid)
                {
                    opResult.AddOperationMessage("DeleteSucessfuly");
                    tran.Commit();
                }
                else
                    tran.Rollback();
            }
            catch (Exception ex)
            {
                if (tran != null)
                    tran.Rollback();
                opResult.OperationException = new SerializableException(ex);
            }

            return opResult;
        }
    }
}
