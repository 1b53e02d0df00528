/*
 * Validates a request to change EodVersionInfo processing flags and applies it through
 * EodVersionInfoDo in a transaction, alongside pass-through listing of the processing context.
 * UpdateProcessingFlag runs ValidateSave first and opens a transaction only if validation passes.
 * It attaches the data object's result as a child, then commits or rolls back. The list methods
 * call the data object directly, with or without paging, and open no transaction.
 */
using System;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class EodVersionInfo
    {
        #region Private

        /// <summary>
        /// Runs in three stages, each skipped once pResult is invalid: type conversion of all
        /// values, then the required code and registration fields, then a cross-field rule on the
        /// two list fields.
        /// </summary>
        private static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
        {

            // Verifica a conversão dos campos
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                // Verifica campos obrigatórios
                GenericDataObject.ValidateRequired(TableDefinitions.EodVersionInfoTd._EVI_CODE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.EodVersionInfoTd._EVI_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.EodVersionInfoTd._EVI_REGUSER, pValues, pResult);
            }

            if (pResult.IsValid)
            {
                // Verifica o valor destes campos
                string vActivateList = null;
                // A value that is present but not a string makes this cast throw. The catch in
                // UpdateProcessingFlag turns that into an OperationException.
                if (pValues.ContainsKey(TableDefinitions.EodVersionInfoTd._FL_ACTIVATELIST)) vActivateList = (string)pValues[TableDefinitions.EodVersionInfoTd._FL_ACTIVATELIST];
                string vRemoveList = null;
                if (pValues.ContainsKey(TableDefinitions.EodVersionInfoTd._FL_REMOVELIST)) vRemoveList = (string)pValues[TableDefinitions.EodVersionInfoTd._FL_REMOVELIST];
                // At least one of the activate or remove lists must carry text. For example, a
                // null activate list with an empty remove list fails, while an empty activate list
                // with a non-empty remove list passes. Both fields are flagged, so the error can
                // be shown on either one.
                if (String.IsNullOrEmpty(vActivateList) && String.IsNullOrEmpty(vRemoveList))
                {
                    pResult.InvalidField(TableDefinitions.EodVersionInfoTd._FL_ACTIVATELIST.Name, "Invalid", 0);
                    pResult.InvalidField(TableDefinitions.EodVersionInfoTd._FL_REMOVELIST.Name, "Invalid", 0);
                }
            }

        }

        #endregion

        #region Public

        public static OperationResult ListProcessingContext(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return EodVersionInfoDo.ListProcessingContext(pConnInfo, pFilterValues);
        }

        public static OperationResult ListProcessingContext(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return EodVersionInfoDo.ListProcessingContext(pConnInfo, pFilterValues, pPage, pRowCount);
        }

        public static OperationResult UpdateProcessingFlag(ConnectionInfo pConnInfo, DataFieldCollection pUpdateValues)
        {
            Transaction vDiTrans = null;
            OperationResult vResult = new OperationResult();
            try
            {
                ValidateSave(pUpdateValues, vResult);
                if (vResult.IsValid)
                {
                    // Opened only after validation, so the catch below may see a null transaction
                    // and must check for it.
                    vDiTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
                    vResult.ChildOperationResults.Add(EodVersionInfoDo.UpdateProcessingFlag(pUpdateValues, vDiTrans));
                    if (vResult.IsValid)
                    {
                        vDiTrans.Commit();
                        vResult.AddOperationMessage("UPDATE_SUCCESSFULLY");
                    }
                    else vDiTrans.Rollback();
                }
            }
            catch (Exception ex)
            {
                if (vDiTrans != null) vDiTrans.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }

        #endregion
    }
}
