/*
 * Manages link rows between a web product (WPD_ID) and a condition (WPDC_ID), each with a sequence
 * number and a status. SaveRegister reconciles a list of links in one transaction. Each item is
 * looked up, then inserted, updated or skipped according to whether a row exists and whether its
 * status is "A" or "I". Insert derives the sequence number before validating and writing through
 * WebProductXWebProductConditionDo, and Update and Delete write through the same data object. The
 * two VerifyCondition overloads run the same existence query but report the answer differently.
 */
using System;
using System.Collections.Generic;
using System.Data;
using APBFD = CYREVIA.Framework.DataBase;
using APBM = CYREVIA.Framework.Math;
using System.Web;

namespace CYREVIA.Mercury.DataObjects
{
    public class WebProductxWebProductCondition
    {
        /// <summary>
        /// Runs after Insert has added WPDWPDC_SEQNBR, which is why the sequence number can be
        /// listed as required here.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            //Converts the fields to the speficied datatypes
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.WebProductxWebProductConditionTd._WPD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.WebProductxWebProductConditionTd._WPDC_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_SEQNBR, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_REGUSER, pValues, pResult);
            }
        }

        //Update
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                // Update demands the same complete field set as insert, including the sequence
                // number and both registration fields.
                GenericDataObject.ValidateRequired(TableDefinitions.WebProductxWebProductConditionTd._WPD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.WebProductxWebProductConditionTd._WPDC_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_SEQNBR, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// An empty result still leaves the empty DataTable in ReturnObject but also sets
        /// OperationException to "Not Condition". Callers of this overload therefore see a missing
        /// link as a failure.
        /// </summary>
        public static OperationResult VerifyCondition(DataFieldCollection pFieldColection, ConnectionInfo pConnectionInfo)
        {
            string query;
            OperationResult returnValue = new OperationResult();

            try
            {
                query = string.Format(QueryDictionaries.WebProductxWebProductConditionQd.qGetWPDWPDC,
                                            pFieldColection[TableDefinitions.WebProductxWebProductConditionTd._WPD_ID].DBToDecimal(),
                                            pFieldColection[TableDefinitions.WebProductxWebProductConditionTd._WPDC_ID].DBToDecimal());
                APBFD.SelectCommand select = new APBFD.SelectCommand(query);
                returnValue.ReturnObject = select.ReturnData(Instance.CreateDatabase(pConnectionInfo));
                if (((DataTable)(returnValue.ReturnObject)).Rows.Count == 0)
                {
                    returnValue.OperationException = new SerializableException(new Exception("Not Condition"));
                }
            }
            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Reports existence as a bool in ReturnObject instead of as an error. Because false is set
        /// before the query runs, a failed query leaves false alongside the OperationException.
        /// </summary>
        public static OperationResult VerifyCondition(decimal pWpdId, decimal WpdcId, ConnectionInfo pConnectionInfo)
        {
            string query;
            OperationResult returnValue = new OperationResult();

            try
            {

                returnValue.ReturnObject = false;

                query = string.Format(QueryDictionaries.WebProductxWebProductConditionQd.qGetWPDWPDC,
                                            pWpdId,
                                            WpdcId);
                DataTable table;
                APBFD.SelectCommand select = new APBFD.SelectCommand(query);
                table = select.ReturnData(Instance.CreateDatabase(pConnectionInfo));
                if (table.Rows.Count == 0)
                    returnValue.ReturnObject = false;
                else
                    returnValue.ReturnObject = true;
            }
            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Each item is decided by the lookup and its status string. No row with "A" inserts, and
        /// an existing row with "I" updates. No row with "I" or a row with "A" is skipped, and so
        /// is any other status value, because no branch matches it.
        /// </summary>
        public static OperationResult SaveRegister(List<DataFieldCollection> pWebProductConditionListValues, ConnectionInfo pConnInfo)
        {
            APBFD.DataBase db;
            APBFD.Transaction tran = null;
            DataTable table = null;
            OperationResult returnValue = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);
                tran = new APBFD.Transaction(db);

                foreach (DataFieldCollection webProductConditionValues in pWebProductConditionListValues)
                {
                    // Checked at the start of each pass, so no item after a failed insert or
                    // update is processed.
                    if (!returnValue.IsValid)
                        break;

                    table = Select.TableFrom(QueryDictionaries.WebProductxWebProductConditionQd.qGetWebConditionByWebProductId,
                                                             webProductConditionValues, pConnInfo);

                    if (table.Rows.Count == 0 && webProductConditionValues[TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_STATUS].ToString() == "A")
                    {
                        // The caller's sequence number is dropped so that Insert can add the one
                        // it derives.
                        webProductConditionValues.Remove(TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_SEQNBR);
                        returnValue = Insert(webProductConditionValues, tran, pConnInfo);
                    }
                    else if (table.Rows.Count == 0 && webProductConditionValues[TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_STATUS].ToString() == "I")
                    {
                        continue;
                    }
                    else if (table.Rows.Count > 0 && webProductConditionValues[TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_STATUS].ToString() == "A")
                    {
                        continue;
                    }
                    else if (table.Rows.Count > 0 && webProductConditionValues[TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_STATUS].ToString() == "I")
                    {
                        // Each insert or update replaces returnValue, so only the last write's
                        // result and its children are returned.
                        returnValue = Update(webProductConditionValues, tran);
                    }
                }

                // The loop stops at the first failed insert or update, so a failure reaches this check; when every item
                // is skipped the empty result is valid and the transaction commits.
                if (returnValue.IsValid)
                {
                    tran.Commit();
                    returnValue.AddOperationMessage("UpdateSucessfuly");
                }
                else
                {
                    tran.Rollback();
                }
            }
            catch (Exception ex)
            {
                // tran is null only when database or transaction creation threw.
                if (tran != null)
                    tran.Rollback();
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Computes the sequence number before any validation. The value is one more than
        /// DataBaseSequence.GetMaxValueField returns for WPDWPDC_SEQNBR filtered by this WPD_ID and
        /// WPDC_ID; for example, 3 gives 4. Numbering therefore runs separately for each product
        /// and condition pair.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, APBFD.Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            decimal pk, seqNbr;
            OperationResult returnValue = new OperationResult();
            List<APBFD.DBItem> listParam = new List<APBFD.DBItem>();

            try
            {
                listParam.Add(new APBFD.DBItem(TableDefinitions.WebProductxWebProductConditionTd._WPD_ID.Name, pValues[TableDefinitions.WebProductxWebProductConditionTd._WPD_ID]));
                listParam.Add(new APBFD.DBItem(TableDefinitions.WebProductxWebProductConditionTd._WPDC_ID.Name, pValues[TableDefinitions.WebProductxWebProductConditionTd._WPDC_ID]));
                pk = 1;
                pk += DataBaseSequence.GetMaxValueField(TableDefinitions.WebProductxWebProductConditionTd.TableName, TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_SEQNBR.Name,
                                                                    Instance.CreateDatabase(pConnInfo), listParam);

                // pValues gains the sequence number in place, and ValidateInsert's required check
                // on it depends on this step.
                pValues.Add(TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_SEQNBR, pk);
                ValidateInsert(pValues, returnValue);
                if (returnValue.IsValid)
                {
                    // ReturnObject is left unset; the data object's result is available only
                    // through ChildOperationResults.
                    returnValue.ChildOperationResults.Add(WebProductXWebProductConditionDo.Insert(pValues, pTransaction));
                    seqNbr = Convert.ToDecimal(returnValue.ChildOperationResults[returnValue.ChildOperationResults.Count - 1].ReturnObject);
                }
            }
            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Unlike WebProductTax.Update, this sets no ReturnObject or message, and runs no range
        /// check; the write's result is reachable only as a child.
        /// </summary>
        public static OperationResult Update(DataFieldCollection pValues, APBFD.Transaction pTransaction)
        {
            OperationResult returnValue = new OperationResult();

            try
            {
                ValidateUpdate(pValues, returnValue);
                if (returnValue.IsValid)
                {
                    returnValue.ChildOperationResults.Add(WebProductXWebProductConditionDo.Update(pTransaction, pValues));
                }
            }
            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Performs a soft delete by writing RegStatus.Inactive through the data object's update in
        /// a transaction of its own, without ValidateUpdate. pValues is changed in place, and on
        /// success no message or ReturnObject is set.
        /// </summary>
        public static OperationResult Delete(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            APBFD.DataBase db;
            APBFD.Transaction tran = null;
            OperationResult returnValue = null;

            try
            {
                returnValue = new OperationResult();
                db = Instance.CreateDatabase(pConnInfo);
                tran = new APBFD.Transaction(db);

                pValues.Add(TableDefinitions.WebProductxWebProductConditionTd._WPDWPDC_STATUS, RegStatus.Inactive);

                returnValue.ChildOperationResults.Add(WebProductXWebProductConditionDo.Update(tran, pValues));

                if (returnValue.IsValid)
                {
                    tran.Commit();
                }
                else
                {
                    tran.Rollback();
                }
            }
            catch (Exception ex)
            {
                if (tran != null)
                    tran.Rollback();
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }
    }
}
