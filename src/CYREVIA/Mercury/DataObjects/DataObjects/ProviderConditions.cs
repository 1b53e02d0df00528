/*
 * Entry points for provider conditions. Save validates the field collection, then writes through
 * ProviderConditionsDo inside one transaction that it commits or rolls back. The list methods pass
 * straight to ProviderConditionsDo and catch exceptions, and GetJSONProviderConditions turns a
 * list into a dictionary of interval-type details keyed by condition id. Callers check the
 * returned OperationResult rather than catching exceptions.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;
using System;
using System.Collections.Generic;
using System.Data;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    [System.Serializable]
    public static class ProviderConditions
    {
        /// <summary>
        /// Adds its errors to pResult instead of returning a value. Conversion errors stop all the
        /// required-field checks, because those checks run only while the result is still valid.
        /// </summary>
        private static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
        {
            try
            {
                GenericDataObject.ValidateConversion(pValues, pResult);

                if (pResult.IsValid)
                {
                    // When the update-only-status flag is exactly "1", only status and
                    // registration fields are checked. A missing flag or any other value, such as
                    // "0", also requires description, priority, interval type and mode.
                    if (!pValues.ContainsKey(ProviderConditionsTd._FL_UPDONLYSTATUS)
                        || (pValues[ProviderConditionsTd._FL_UPDONLYSTATUS].ToString() != "1"))
                    {
                        GenericDataObject.ValidateRequired(ProviderConditionsTd._PC_DESCRIPTION, pValues, pResult);
                        GenericDataObject.ValidateRequired(ProviderConditionsTd._PC_PRIORITY, pValues, pResult);

                        // An interval type that is present and set to DBNull skips the required
                        // check, so it can be cleared on purpose. An absent key is still required.
                        // The PCPM_ID block below follows the same rule.
                        if (pValues.ContainsKey(ProviderConditionsTd._PCIT_ID))
                        {
                            if (!pValues[ProviderConditionsTd._PCIT_ID].Equals(DBNull.Value))
                                GenericDataObject.ValidateRequired(ProviderConditionsTd._PCIT_ID, pValues, pResult);
                        }
                        else GenericDataObject.ValidateRequired(ProviderConditionsTd._PCIT_ID, pValues, pResult);

                        if (pValues.ContainsKey(ProviderConditionsTd._PCPM_ID))
                        {
                            if (!pValues[ProviderConditionsTd._PCPM_ID].Equals(DBNull.Value))
                                GenericDataObject.ValidateRequired(ProviderConditionsTd._PCPM_ID, pValues, pResult);
                        }
                        else GenericDataObject.ValidateRequired(ProviderConditionsTd._PCPM_ID, pValues, pResult);
                    }

                    // These three checks run for every save, including status-only updates.
                    GenericDataObject.ValidateRequired(ProviderConditionsTd._PC_STATUS, pValues, pResult);
                    GenericDataObject.ValidateRequired(ProviderConditionsTd._PC_REGDATE, pValues, pResult);
                    GenericDataObject.ValidateRequired(ProviderConditionsTd._PC_REGUSER, pValues, pResult);
                }
            }
            catch (Exception ex)
            {
                pResult.OperationException = new SerializableException(ex);
            }
        }

        /// <summary>
        /// On success ReturnObject holds the last child result's ReturnObject converted to decimal.
        /// Validation failures return before any transaction is created.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction lspTransaction = null;
            OperationResult lfrResult = new OperationResult();

            try
            {
                ValidateSave(pValues, lfrResult);

                if (lfrResult.IsValid)
                {
                    lspTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));

                    lfrResult.ChildOperationResults.Add(ProviderConditionsDo.Save(pValues, lspTransaction));

                    // The child result was just added, so this check covers the data-layer save as
                    // well as the earlier validation.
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
                // The transaction may still be null if the exception came from validation or from
                // creating the database.
                if (lspTransaction != null) lspTransaction.Rollback();
                lfrResult.OperationException = new SerializableException(ex);
            }

            return lfrResult;
        }

        /// <summary>
        /// Replaces the local result with the list result, so its messages and validity carry
        /// through. Each condition id maps to its trimmed interval-type id, label and format.
        /// </summary>
        public static OperationResult GetJSONProviderConditions(ConnectionInfo pConnInfo, DataFieldCollection pFilter)
        {
            OperationResult lfrResult = new OperationResult();

            Dictionary<string, ProviderConditionsJSON> Returndt = null;

            try
            {
                lfrResult = ProviderConditionsDo.List(pConnInfo, pFilter);
                if (lfrResult.IsValid)
                {
                    DataTable dt = (DataTable)lfrResult.ReturnObject;
                    Returndt = new Dictionary<string, ProviderConditionsJSON>();
                    foreach (DataRow dr in dt.Rows)
                    {
                        ProviderConditionsJSON drr = new ProviderConditionsJSON();
                        drr._PC_ID = dr[ProviderConditionsTd._PC_ID.Name].ToString().Trim();
                        drr._PCIT_ID = dr[ProviderConditionsIntervalTypeTd._PCIT_ID.Name].ToString().Trim();
                        drr._PCIT_LABEL = dr[ProviderConditionsIntervalTypeTd._PCIT_LABEL.Name].ToString().Trim();
                        drr._PCIT_FORMAT = dr[ProviderConditionsIntervalTypeTd._PCIT_FORMAT.Name].ToString().Trim();
                        // The key is the untrimmed id while the stored _PC_ID is trimmed. A
                        // duplicate id makes Add throw, and the exception is recorded in the
                        // result.
                        Returndt.Add(dr[ProviderConditionsTd._PC_ID.Name].ToString(), drr);
                    }
                }
                // When the list call was not valid, this overwrites ReturnObject with null.
                lfrResult.ReturnObject = Returndt;
            }
            catch (Exception ex)
            {
                lfrResult.OperationException = new SerializableException(ex);
            }
            return lfrResult;
        }

        /// <summary>
        /// Paging is handled entirely by ProviderConditionsDo. Only an exception thrown there is
        /// wrapped here, on a fresh result.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            OperationResult lfrResult = new OperationResult();

            try
            {
                lfrResult = ProviderConditionsDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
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
                lfrResult = ProviderConditionsDo.List(pConnInfo, pFilterValues);
            }
            catch (Exception ex)
            {
                lfrResult.OperationException = new SerializableException(ex);
            }

            return lfrResult;
        }

        #region List (DataBase)

        /// <summary>
        /// Lets a caller that already holds a DataBase reuse it instead of opening one from
        /// connection info.
        /// </summary>
        public static OperationResult List(DataBase pData, DataFieldCollection pFilterValues)
        {
            OperationResult lfrResult = new OperationResult();

            try
            {
                lfrResult = ProviderConditionsDo.List(pData, pFilterValues);
            }
            catch (Exception ex)
            {
                lfrResult.OperationException = new SerializableException(ex);
            }

            return lfrResult;
        }
        #endregion
    }

}
