using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Reads the web contents (e-mail bodies, terms, page texts) of a site.
    /// </summary>
    public static class WebContent
    {
        /// <summary>
        /// The active content of the software, type, group and form name given in
        /// pFieldWebContent (WebContentQd.qGetWebContent); other keys of the collection are not
        /// used. ReturnObject is the DataTable (WC_ID, WC_FORMNAME, WC_TITLE, WC_TEXT, ...).
        /// </summary>
        public static OperationResult GetWebContentByWebProduct(DataFieldCollection pFieldWebContent, ConnectionInfo pConnInfo)
        {
            OperationResult lOperationResult = new OperationResult();

            try
            {
                string lQuery = string.Format(WebContentQd.qGetWebContent,
                                              pFieldWebContent[WebContentTd._SF_ID].DBToDecimal(),
                                              pFieldWebContent[WebContentTd._WCT_ID].DBToDecimal(),
                                              pFieldWebContent[WebContentTd._WCG_ID].DBToDecimal(),
                                              pFieldWebContent[WebContentTd._WC_FORMNAME].DBToString());
                SqlQuery lSqlQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), lQuery);
                lOperationResult.ReturnObject = lSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        /// <summary>
        /// The active contents matching the fields of pFilters (usually WC_ID), read with
        /// WebContentQd.qWebContentListById. ReturnObject is the DataTable (WC_ID, WC_DESC, SF_ID,
        /// WCT_ID, WCG_ID, WC_TITLE, WC_TEXT, WC_PRIORITY, WC_FORMNAME, ...).
        /// </summary>
        public static OperationResult GetWebContentById(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
        {
            OperationResult lOperationResult = new OperationResult();

            try
            {
                SqlQuery lSqlQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), WebContentQd.qWebContentListById);
                lSqlQuery.AddParameter(pFilters);
                lOperationResult.ReturnObject = lSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        /// <summary>
        /// One page of the active contents (WebContentQd.qWebContentGridList), filtered by the
        /// fields present in pFilters: WC_DESC (contains, any case), WC_ID, WCG_ID, WCT_ID.
        /// ReturnObject is the paged Data.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters, int pPage, int pRowCount)
        {
            OperationResult lOperationResult = new OperationResult();

            try
            {
                string lQuery = WebContentQd.qWebContentGridList;
                FieldList lFields = new FieldList();

                if (pFilters.ContainsKey(WebContentTd._WC_DESC))
                {
                    lQuery += " AND UPPER(WC." + WebContentTd._WC_DESC.Name + ") LIKE >>" + WebContentTd._WC_DESC.Name;
                    lFields.Add(WebContentTd._WC_DESC.Name, "%" + pFilters[WebContentTd._WC_DESC].DBToString().ToUpper() + "%");
                }
                foreach (DataField lField in new DataField[] { WebContentTd._WC_ID, WebContentTd._WCG_ID, WebContentTd._WCT_ID })
                {
                    if (pFilters.ContainsKey(lField))
                    {
                        lQuery += " AND WC." + lField.Name + " = >>" + lField.Name;
                        lFields.Add(lField.Name, pFilters[lField].DBToDecimal());
                    }
                }
                lQuery += " ORDER BY WC." + WebContentTd._WC_ID.Name;

                SelectCommand lSelectCommand = new SelectCommand(lQuery);
                lSelectCommand.Fields.AddRange(lFields);
                lOperationResult.ReturnObject = lSelectCommand.ReturnData(Instance.CreateDatabase(pConnInfo), pPage, pRowCount);
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        /// <summary>
        /// Updates the content when WC_ID is in pValues; otherwise takes a new WC_ID from the
        /// content sequence and inserts. One transaction, committed only on a valid result;
        /// ReturnObject is the WC_ID.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lOperationResult = new OperationResult();
            Transaction lTransaction = null;

            try
            {
                bool lUpdate = pValues.ContainsKey(WebContentTd._WC_ID);

                if (!lUpdate)
                    pValues.Add(WebContentTd._WC_ID, DataBaseSequence.GetNext(pConnInfo, WebContentTd.SequenceName));

                lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));

                if (lUpdate)
                    lOperationResult.ChildOperationResults.Add(WebContentDo.Update(lTransaction, pValues));
                else
                    lOperationResult.ChildOperationResults.Add(WebContentDo.Insert(pValues, lTransaction, pConnInfo));

                if (lOperationResult.IsValid)
                {
                    lOperationResult.ReturnObject = pValues[WebContentTd._WC_ID].DBToDecimal();
                    lOperationResult.AddOperationMessage(lUpdate ? "UpdateSucessfuly" : "InsertSucessfuly");
                    lTransaction.Commit();
                }
                else
                    lTransaction.Rollback();
            }
            catch (Exception ex)
            {
                if (lTransaction != null)
                    lTransaction.Rollback();
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        /// <summary>
        /// Soft delete: sets the content whose WC_ID is in pValues to inactive ('I'), with the
        /// registration date and user given.
        /// </summary>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lOperationResult = new OperationResult();
            Transaction lTransaction = null;

            try
            {
                pValues.Add(WebContentTd._WC_STATUS, "I");
                lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                lOperationResult.ChildOperationResults.Add(WebContentDo.Update(lTransaction, pValues));

                if (lOperationResult.IsValid)
                {
                    lOperationResult.AddOperationMessage("DeleteSucessfuly");
                    lTransaction.Commit();
                }
                else
                    lTransaction.Rollback();
            }
            catch (Exception ex)
            {
                if (lTransaction != null)
                    lTransaction.Rollback();
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }
    }
}
