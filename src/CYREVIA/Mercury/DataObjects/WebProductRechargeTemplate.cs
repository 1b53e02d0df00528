/*
 * Reads and writes WebProductRechargeTemplate rows, identified by a web product id (WPD_ID) and a
 * sequence number (WPDRT_SEQNBR). SaveRegister opens one Transaction, picks Insert or Update by
 * whether WPDRT_SEQNBR is present, and commits or rolls back on the result. Insert and Update
 * never commit, so whoever calls them owns the transaction. Delete opens and closes its own.
 * Insert assigns the next sequence number before validating, and both write validations check
 * conversions before required fields.
 */
using System;
using CYREVIA.Framework.DataBase;
using System.Net.Mail;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects;
namespace CYREVIA.Mercury.DataObjects
{
    public static class WebProductRechargeTemplate
    {
        /// <summary>
        /// Conversion is checked first, and required-field checks run only if it passed. WPD_ID and
        /// six WPDRT_ fields are required. WPDRT_SEQNBR is not among them because Insert adds it
        /// before calling this.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(WebProductRechargeTemplateTd._WPD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(WebProductRechargeTemplateTd._WPDRT_DESC, pValues, pResult);
                GenericDataObject.ValidateRequired(WebProductRechargeTemplateTd._WPDRT_VALUE, pValues, pResult);
                GenericDataObject.ValidateRequired(WebProductRechargeTemplateTd._WPDRT_PRIORITY, pValues, pResult);
                GenericDataObject.ValidateRequired(WebProductRechargeTemplateTd._WPDRT_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(WebProductRechargeTemplateTd._WPDRT_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(WebProductRechargeTemplateTd._WPDRT_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Update requires only WPD_ID and WPDRT_SEQNBR; every other field may be absent, though
        /// conversion is still checked first.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(WebProductRechargeTemplateTd._WPD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(WebProductRechargeTemplateTd._WPDRT_SEQNBR, pValues, pResult);
            }
        }

        public static OperationResult ReturnRechargeTemplate(ConnectionInfo pConnInfo, DataFieldCollection pFieldWebProdRechargeTemplate)
        {
            OperationResult opResult = new OperationResult();

            // The database is opened outside the try, so a failure here is thrown to the caller
            // instead of landing in OperationException.
            DataBase db = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery SqlQuery = new SqlQuery(db, WebProductRechargeTemplateQd.qGetWebProductRechargeTemplate);

                // Only WPD_ID is taken from the collection; any other fields in it are ignored.
                SqlQuery.AddParameter(WebProductRechargeTemplateTd._WPD_ID.Name, pFieldWebProdRechargeTemplate[WebProductRechargeTemplateTd._WPD_ID]);

                opResult.ReturnObject = SqlQuery.ExecuteDataTable();
            }
            catch (Exception except)
            {
                opResult.OperationException = new SerializableException(except);
            }
            return opResult;
        }

        /// <summary>
        /// Paged form of ReturnRechargeTemplate: same query and the same single WPD_ID value, with
        /// pPage and pRowCount handed to SelectCommand.ReturnData.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pWebProductValues, int pPage, int pRowCount)
        {
            try
            {
                DataBase dbase = Instance.CreateDatabase(pConnInfo);
                FieldList DatabaseFields = new FieldList();
                string query = string.Empty;
                OperationResult opResult = new OperationResult();
                query = WebProductRechargeTemplateQd.qGetWebProductRechargeTemplate;
                DatabaseFields.Add(WebProductRechargeTemplateTd._WPD_ID.Name, pWebProductValues[WebProductRechargeTemplateTd._WPD_ID]);

                SelectCommand SelectCmd = new SelectCommand(query);
                SelectCmd.Fields.AddRange(DatabaseFields);
                opResult.ReturnObject = SelectCmd.ReturnData(dbase, pPage, pRowCount);
                return opResult;
            }
            catch (Exception ex)
            {
                OperationResult iResult = new OperationResult();
                iResult.OperationException = new SerializableException(ex);
                return iResult;
            }
        }
      
        public static OperationResult SaveRegister(DataFieldCollection pTemplateValues, ConnectionInfo pConnInfo)
        {
            OperationResult result = new OperationResult();

            DataBase dataBase;

            Transaction transaction = null;

            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                transaction = new Transaction(dataBase);

                // If WPDRT_SEQNBR is present, Update runs; without it, Insert computes a new
                // number and adds it to the collection.
                if (pTemplateValues.ContainsKey(WebProductRechargeTemplateTd._WPDRT_SEQNBR))
                    result = Update(pTemplateValues, transaction);
                else
                    result = Insert(pTemplateValues, transaction,pConnInfo);

                // Both branches run inside this one transaction, which is settled here because
                // Insert and Update leave that to their caller.
                if (result.IsValid)
                    transaction.Commit();
                else
                    transaction.Rollback();

                 
            }
            catch (Exception except)
            {
                if (transaction != null)
                    transaction.Rollback();

                // result may already hold the Insert or Update outcome, so the exception is added
                // to it instead of to a fresh result.
                result.OperationException = new SerializableException(except);
            }

            return result;
        }

        /// <summary>
        /// The caller supplies and later commits the transaction. pConnInfo is used only to open a
        /// separate database for reading the current maximum sequence number.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult opResult = new OperationResult();

            List<DBItem> primaryKey = new List<DBItem>();
             
            try
            {
                // WPD_ID is passed as the key filter for the max lookup, so the number is computed
                // per product.
                primaryKey.Add(new DBItem(WebProductRechargeTemplateTd._WPD_ID.Name, pValues[WebProductRechargeTemplateTd._WPD_ID]));

                decimal model_seqnbr = 1;
               
                    // The new number is one more than the returned maximum, e.g. a maximum of 3
                    // gives 4. This read goes through its own database, not pTransaction.
                    model_seqnbr += DataBaseSequence.GetMaxValueField(WebProductRechargeTemplateTd.TableName, WebProductRechargeTemplateTd._WPDRT_SEQNBR.Name, Instance.CreateDatabase(pConnInfo), primaryKey);
                
                // Added before ValidateInsert, so the collection already carries the sequence
                // number when validation and WebProductRechargeTemplateDo.Insert run.
                pValues.Add(WebProductRechargeTemplateTd._WPDRT_SEQNBR, model_seqnbr);
                
                ValidateInsert(pValues, opResult);

                if (opResult.IsValid)                
                {
                    // Runs only when validation passed, so a collection that fails validation
                    // never reaches the database.
                    opResult.ChildOperationResults.Add(WebProductRechargeTemplateDo.Insert(pValues, pTransaction));
                    model_seqnbr = Convert.ToDecimal(opResult.ChildOperationResults[opResult.ChildOperationResults.Count - 1].ReturnObject);                    
                }

                // Checked again so the success message is added only if the result is still valid
                // after the child insert result was added.
                if (opResult.IsValid)
                    opResult.AddOperationMessage("InsertSucessfuly");
            }
            catch (Exception except)
            {
                opResult.OperationException = new SerializableException(except);
            }

            return opResult;
        }

        public static OperationResult Update(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult opResult = new OperationResult();

            try
            {
                ValidateUpdate(pValues, opResult);

                if (opResult.IsValid)
                {
                    // Runs the update in the caller's transaction; nothing is committed here.
                    opResult.ChildOperationResults.Add(WebProductRechargeTemplateDo.Update(pTransaction, pValues));
                    
                    if (opResult.IsValid)
                        opResult.AddOperationMessage("UpdateSucessfuly");
                }
            }
            catch (Exception exception)
            {
                opResult.OperationException = new SerializableException(exception);
            }
            return opResult;
        }

        /// <summary>
        /// Soft delete in its own transaction: the status is set to RegStatus.Inactive in pValues
        /// and written through WebProductRechargeTemplateDo.Update.
        /// </summary>
        public static OperationResult Delete(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            OperationResult opResult = null;

            DataBase dataBase;

            Transaction transaction = null;

            try
            {
                opResult = new OperationResult();

                dataBase = Instance.CreateDatabase(pConnInfo);

                transaction = new Transaction(dataBase);

                pValues.Add(WebProductRechargeTemplateTd._WPDRT_STATUS, RegStatus.Inactive);

                opResult.ChildOperationResults.Add(WebProductRechargeTemplateDo.Update(transaction, pValues));

                if (opResult.IsValid)
                {
                    opResult.AddOperationMessage("DeleteSucessfuly");
                    transaction.Commit();
                }

                else
                {
                    transaction.Rollback();
                }
            }
            catch (Exception exception)
            {
                // transaction is null if opening the database or creating the transaction threw.
                if (transaction != null)
                    transaction.Rollback();

                opResult.OperationException = new SerializableException(exception);
            }

            return opResult;
        }
    }
}
