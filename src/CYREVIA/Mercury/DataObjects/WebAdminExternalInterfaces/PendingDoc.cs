/*
 * Saves pending document records through PendingDocDo in a transaction and reads them back by
 * filter, by page or by single id. Save checks only that the supplied values convert, then commits
 * or rolls back according to the result. It reports an insert or an update depending on whether
 * the id field was supplied. GetRow reuses the unpaged List with an id filter and keeps only the
 * first row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class PendingDoc
    {
        #region Private

        /// <summary>
        /// Only the type-conversion check does anything. The two IsValid blocks that follow are
        /// empty, so no field is required here.
        /// </summary>
        private static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
        {

            // Verifica a conversão dos campos
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
            }

            if (pResult.IsValid)
            {
            }

        }

        #endregion

        #region Public

        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vDiTrans = null;
            OperationResult vResult = new OperationResult();
            try
            {
                ValidateSave(pValues, vResult);
                if (vResult.IsValid)
                {
                    vDiTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
                    // The data object's result is attached as a child before IsValid decides
                    // between commit and rollback.
                    vResult.ChildOperationResults.Add(PendingDocDo.Save(pValues, vDiTrans));
                    if (vResult.IsValid)
                    {
                        vDiTrans.Commit();
                        // The presence of _PEND_ID in the input, not what was written, chooses the
                        // message: a save with an id reports UPDATE_SUCCESSFULLY, and one without
                        // reports INSERT_SUCCESSFULLY.
                        if (pValues.ContainsKey(TableDefinitions.PendingDocTd._PEND_ID)) vResult.AddOperationMessage("UPDATE_SUCCESSFULLY");
                        else vResult.AddOperationMessage("INSERT_SUCCESSFULLY");
                    }
                    else vDiTrans.Rollback();
                }
            }
            catch (Exception ex)
            {
                // Null when the exception came from validation, before any transaction was opened.
                if (vDiTrans != null) vDiTrans.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return PendingDocDo.List(pConnInfo, pFilterValues);
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return PendingDocDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }
        
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal pPEND_ID)
        {
            OperationResult vResult = new OperationResult();
            DataRow vDrResult = null;

            try
            {
                DataFieldCollection vDiList = new DataFieldCollection();
                vDiList.Add(TableDefinitions.PendingDocTd._PEND_ID, pPEND_ID);

                vResult = PendingDocDo.List(pConnInfo, vDiList);
                if (vResult.IsValid)
                {
                    DataTable vDtResult = (DataTable)vResult.ReturnObject;
                    if (vDtResult.Rows.Count > 0) vDrResult = vDtResult.Rows[0];
                }
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            // Overwritten even on failure, so an id with no match and a failed list both give a
            // null ReturnObject; use IsValid to tell them apart.
            vResult.ReturnObject = vDrResult;
            return vResult;
        }
        
        #endregion
    }
}
