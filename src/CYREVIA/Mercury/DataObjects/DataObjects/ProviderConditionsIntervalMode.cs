/*
 * Saves and lists provider-condition interval modes through ProviderConditionsIntervalModeDo. Save
 * wraps the data-layer write in one transaction, and the list overloads only delegate and turn
 * exceptions into result errors.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;
using System;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    [System.Serializable]
    public static class ProviderConditionsIntervalMode
    {
        /// <summary>
        /// Values 1 and 2 are the stored mode ids; changing them changes how existing rows are
        /// read.
        /// </summary>
        public enum IntervalMode
        {
            OrderCardQtty = 1,
            ProviderCardQtty = 2
        }

        private static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
        {
            try
            {
                GenericDataObject.ValidateConversion(pValues, pResult);

                if (pResult.IsValid)
                {
                    if (!pValues.ContainsKey(ProviderConditionsIntervalModeTd._PCIM_ID))
                        GenericDataObject.ValidateRequired(ProviderConditionsTd._PCIT_ID, pValues, pResult);
                }
            }
            catch (Exception ex)
            {
                pResult.OperationException = new SerializableException(ex);
            }
        }

        /// <summary>
        /// Opens a transaction, saves, and commits only if the added child result leaves the result
        /// valid, otherwise it rolls back. On success ReturnObject is the child's ReturnObject as a
        /// decimal.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction lspTransaction = null;
            OperationResult lfrResult = new OperationResult();

            try
            {
                if (lfrResult.IsValid)
                {
                    lspTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));

                    lfrResult.ChildOperationResults.Add(ProviderConditionsIntervalModeDo.Save(pValues, lspTransaction));

                    if (lfrResult.IsValid)
                    {
                        lspTransaction.Commit();
                        lfrResult.AddOperationMessage("SaveSuccessfully");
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
                // Rolls back only if the transaction was created before the failure.
                if (lspTransaction != null) lspTransaction.Rollback();
                lfrResult.OperationException = new SerializableException(ex);
            }

            return lfrResult;
        }

        /// <summary>
        /// Page and row count go to the data layer unchanged.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            OperationResult lfrResult = new OperationResult();

            try
            {
                lfrResult = ProviderConditionsIntervalModeDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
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
                lfrResult = ProviderConditionsIntervalModeDo.List(pConnInfo, pFilterValues);
            }
            catch (Exception ex)
            {
                lfrResult.OperationException = new SerializableException(ex);
            }

            return lfrResult;
        }
    }
}
