/*
 * Mirrors the external-application facade for external lines. It has two list overloads, unpaged
 * and paged, that pass straight to DTDIExternalLinesDo. Its save runs DTDIExternalLinesDo.Save in
 * one transaction and reports the outcome through OperationResult.
 */
using System;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// External lines of the DT/DI integration: listing and save through
    /// DTDIExternalLinesDo.
    /// </summary>
    public static class DTDIExternalLines
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return DTDIExternalLinesDo.List(pConnInfo, pFilterValues);
        }

        /// <summary>
        /// Page and row count go to the data object unchanged, and how it treats a zero row count
        /// is its own concern.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return DTDIExternalLinesDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }

        /// <summary>
        /// Inserts the record (no DEA_ID given) or updates it, in one transaction.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vDiTrans = null;
            OperationResult vResult = new OperationResult();

            try
            {
                vDiTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
                // Insert or update is chosen inside the data object; the child's ReturnObject is
                // copied up only after the commit.
                OperationResult vChild = DTDIExternalLinesDo.Save(pValues, vDiTrans);
                vResult.ChildOperationResults.Add(vChild);
                if (vResult.IsValid)
                {
                    vDiTrans.Commit();
                    vResult.ReturnObject = vChild.ReturnObject;
                    // The message depends on the DEL_ID key in the caller's values: present means
                    // update, absent means insert.
                    if (pValues.ContainsKey(DTDIExternalLinesTd._DEL_ID)) vResult.AddOperationMessage("UPDATE_SUCCESSFULLY");
                    else vResult.AddOperationMessage("INSERT_SUCCESSFULLY");
                }
                else vDiTrans.Rollback();
            }
            catch (Exception ex)
            {
                // Rollback happens only when the transaction was created; the exception is
                // returned wrapped, not thrown.
                if (vDiTrans != null) vDiTrans.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
    }
}
