/*
 * Saves and lists the records that link a web product to a payment mode. Save checks the fields
 * with ValidateSave and opens a transaction only when they pass. It then runs the data layer's
 * save as a child result and, depending on the result's validity afterwards, commits with a
 * SAVE_SUCCESSFULLY message or rolls back. The two List overloads forward straight to the data
 * layer without a try block, so their exceptions reach the caller instead of being stored on a
 * result.
 */
using System;

using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Class that represents the WebProductXPaymentMode object 
    /// </summary>
    [Serializable]
    public static class WebProductXPaymentModes
    {
        /// <summary>
        /// The _FL_UPDONLYSTATUS key switches between two cases. Without it, all eight listed
        /// fields of a full record are required. With it, only the record id plus the status with
        /// its registration date and user are required, as for a status change on an existing row.
        /// </summary>
        private static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                // Only key presence is tested, so the flag selects the status-only case whatever
                // value it carries.
                if (!pValues.ContainsKey(WebProductXPaymentModesTd._FL_UPDONLYSTATUS))
                {
                    GenericDataObject.ValidateRequired(WebProductXPaymentModesTd._WPD_ID, pValues, pResult);
                    GenericDataObject.ValidateRequired(WebProductXPaymentModesTd._PM_CODE, pValues, pResult);
                    GenericDataObject.ValidateRequired(WebProductXPaymentModesTd._WPDPM_MINVALUE, pValues, pResult);
                    GenericDataObject.ValidateRequired(WebProductXPaymentModesTd._WPDPM_MAXVALUE, pValues, pResult);
                    GenericDataObject.ValidateRequired(WebProductXPaymentModesTd._WPDPM_MAXTIMES, pValues, pResult);
                    // Status, registration date and registration user are required in both
                    // branches.
                    GenericDataObject.ValidateRequired(WebProductXPaymentModesTd._WPDPM_STATUS, pValues, pResult);
                    GenericDataObject.ValidateRequired(WebProductXPaymentModesTd._WPDPM_REGDATE, pValues, pResult);
                    GenericDataObject.ValidateRequired(WebProductXPaymentModesTd._WPDPM_REGUSER, pValues, pResult);
                }
                else
                {
                    GenericDataObject.ValidateRequired(WebProductXPaymentModesTd._WPDPM_ID, pValues, pResult);
                    GenericDataObject.ValidateRequired(WebProductXPaymentModesTd._WPDPM_STATUS, pValues, pResult);
                    GenericDataObject.ValidateRequired(WebProductXPaymentModesTd._WPDPM_REGDATE, pValues, pResult);
                    GenericDataObject.ValidateRequired(WebProductXPaymentModesTd._WPDPM_REGUSER, pValues, pResult);
                }
            }
        }

        /// <summary>
        /// Save function
        /// </summary>
        /// <param name="pConnInfo">Connection Information</param>
        /// <param name="pValues">Insert Fields values</param>
        /// <returns>OperationResult object</returns>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)

        {
            CYREVIA.Framework.DataBase.Transaction myTransaction = null;
            OperationResult myResult = new OperationResult();

            try
            {
                // ValidateSave has no try of its own. An exception there is caught below while
                // myTransaction is still null, so nothing is rolled back.
                ValidateSave(pValues, myResult);
                if (myResult.IsValid)
                {
                    myTransaction = new CYREVIA.Framework.DataBase.Transaction(Instance.CreateDatabase(pConnInfo));

                    myResult.ChildOperationResults.Add(DataObjectsDo.WebProductXPaymentModesDo.Save(pValues, myTransaction));
                    if (myResult.IsValid)
                    {
                        myTransaction.Commit();
                        // Unlike UserBlockedPayModes.Save, no ReturnObject is copied from the
                        // child result.
                        myResult.AddOperationMessage("SAVE_SUCCESSFULLY");
                    }
                    else
                    {
                        myTransaction.Rollback();
                    }
                }
            }
            catch (Exception exc)
            {
                if (myTransaction != null) myTransaction.Rollback();
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }

        /// <summary>
        /// List objects that satisfy the filter criteria
        /// </summary>
        /// <param name="pConnInfo">Connection Information</param>
        /// <param name="pFilterValues">Filter Fields values</param>
        /// <returns>List of objects</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            // Returns the data layer's result as is, with no validation of the filter values.
            return DataObjectsDo.WebProductXPaymentModesDo.List(pConnInfo, pFilterValues);
        }

        /// <summary>
        /// List objects that satisfy the filter criteria
        /// </summary>
        /// <param name="pConnInfo">Connection Information</param>
        /// <param name="pFilterValues">Filter Fields values</param>
        /// <param name="pPage">Page to be visualized</param>
        /// <param name="pRowCount">Number of rows of the page</param>
        /// <returns>List of objects</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, Int32 pPage, Int32 pRowCount)
        {
            // Page and row count are passed through unchanged and not checked here.
            return DataObjectsDo.WebProductXPaymentModesDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }
    }
}
