/*
 * Validates and saves provider condition fees and lists them by delegating to
 * ProviderConditionsFeeDo. Save runs ValidateSave first and opens a transaction on a new database
 * only if validation passed. It then hands the write to ProviderConditionsFeeDo.Save and commits
 * or rolls back depending on whether the combined result is still valid. Every public method
 * catches exceptions and returns them inside the OperationResult instead of throwing.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;
using System;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    [System.Serializable]
    public static class ProviderConditionsFee
    {
        /// <summary>
        /// When _PCF_ID is missing the save is treated as a new fee, so every pricing field is
        /// required.
        /// </summary>
        private static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
        {
            try
            {
                // Conversion checks run first, and the required-field checks below are skipped
                // entirely if any conversion fails, so the caller sees only conversion errors in
                // that case.
                GenericDataObject.ValidateConversion(pValues, pResult);

                if (pResult.IsValid)
                {
                    // Only the presence of the id key is checked, not its value, so an id key with
                    // any value skips these six checks.
                    if (!pValues.ContainsKey(ProviderConditionsFeeTd._PCF_ID))
                    {
                        GenericDataObject.ValidateRequired(ProviderConditionsFeeTd._PC_ID, pValues, pResult);
                        GenericDataObject.ValidateRequired(ProviderConditionsFeeTd._PCF_ADMINISTRATIVEFEE, pValues, pResult);
                        GenericDataObject.ValidateRequired(ProviderConditionsFeeTd._PCF_EXTCODE, pValues, pResult);
                        GenericDataObject.ValidateRequired(ProviderConditionsFeeTd._PCF_INTERVALEND, pValues, pResult);
                        GenericDataObject.ValidateRequired(ProviderConditionsFeeTd._PCF_INTERVALINI, pValues, pResult);
                        GenericDataObject.ValidateRequired(ProviderConditionsFeeTd._PCF_PERCENTONREQUEST, pValues, pResult);
                    }

                    // Status and audit fields are required for both inserts and updates.
                    GenericDataObject.ValidateRequired(ProviderConditionsFeeTd._PCF_STATUS, pValues, pResult);
                    GenericDataObject.ValidateRequired(ProviderConditionsFeeTd._PCF_REGDATE, pValues, pResult);
                    GenericDataObject.ValidateRequired(ProviderConditionsFeeTd._PCF_REGUSER, pValues, pResult);
                }
            }
            catch (Exception ex)
            {
                pResult.OperationException = new SerializableException(ex);
            }
        }

        /// <summary>
        /// Validates, then saves the fee in one transaction and returns its id as a decimal.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lfrResult = new OperationResult();
            Transaction lspTransaction = null;

            try
            {
                // Validation writes into lfrResult itself, so its messages reach the caller even
                // when no database is opened.
                ValidateSave(pValues, lfrResult);

                if (lfrResult.IsValid)
                {
                    lspTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));

                    // A failed child makes lfrResult invalid, which leads to the rollback below.
                    lfrResult.ChildOperationResults.Add(ProviderConditionsFeeDo.Save(pValues, lspTransaction));

                    if (lfrResult.IsValid)
                    {
                        lspTransaction.Commit();
                        lfrResult.AddOperationMessage("SaveSuccessfully");
                        // The id is read from the last child result, which here is the only one
                        // added. Convert.ToDecimal turns a null ReturnObject into 0 rather than
                        // failing.
                        lfrResult.ReturnObject = Convert.ToDecimal(lfrResult.ChildOperationResults[lfrResult.ChildOperationResults.Count - 1].ReturnObject);
                    }
                    else
                    {
                        lspTransaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // Rollback happens only if the transaction was created before the exception.
                if (lspTransaction != null) lspTransaction.Rollback();
                lfrResult.OperationException = new SerializableException(ex);
            }

            return lfrResult;
        }

        /// <summary>
        /// pPage and pRowCount are passed on unchanged, and no range checks are made here.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            OperationResult lfrResult = new OperationResult();

            try
            {
                // The fresh result created above is replaced by the Do layer's result. It is used
                // only if this call throws, in which case it carries just the exception.
                lfrResult = ProviderConditionsFeeDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                lfrResult.OperationException = new SerializableException(ex);
            }

            return lfrResult;
        }
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            OperationResult lfrResult = new OperationResult();

            try
            {
                // This unpaged overload follows the same pattern: the Do result is returned as is,
                // and the empty result is used only on an exception.
                lfrResult = ProviderConditionsFeeDo.List(pConnInfo, pFilterValues);
            }
            catch (Exception ex)
            {
                lfrResult.OperationException = new SerializableException(ex);
            }

            return lfrResult;
        }
    }
}
