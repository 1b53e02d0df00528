/*
 * Stores and reads per-product tax ranges for web products. SaveRegister opens a transaction and
 * routes the field collection to Update when it carries a WPDT_ID key, or to Insert otherwise.
 * Both run field validation, then ValidateRangeValue, then a write through WebProductTaxDo, and
 * SaveRegister commits or rolls back on the result. GetWebProductTax picks a tax query by PM code
 * and order value, List returns a paged listing for one product, and Delete marks a row inactive
 * in its own transaction. Exceptions are caught and stored on the returned OperationResult instead
 * of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using APBFD = CYREVIA.Framework.DataBase;
using APBM = CYREVIA.Framework.Math;

namespace CYREVIA.Mercury.DataObjects
{
    public class WebProductTax
    {
       /// <summary>
       /// Errors are added to the caller's pResult rather than returned. The required checks run
       /// only if pResult is still valid after conversion. WPDT_ID is not required here because
       /// Insert assigns it after validation.
       /// </summary>
       private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {   
            //Converts the fields to the speficied datatypes
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
				GenericDataObject.ValidateRequired(TableDefinitions.WebProductTaxTd._WPD_ID, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.WebProductTaxTd._WPDTT_ID, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.WebProductTaxTd._WPDT_MINVALUE, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.WebProductTaxTd._WPDT_ADMINTAX, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.WebProductTaxTd._WPDT_STATUS, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.WebProductTaxTd._WPDT_REGDATE, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.WebProductTaxTd._WPDT_REGUSER, pValues, pResult);
            }
        }



	//Update
	private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
				// Update requires only WPDT_ID; every other field in the collection is only
				// conversion-checked.
				GenericDataObject.ValidateRequired(TableDefinitions.WebProductTaxTd._WPDT_ID, pValues, pResult);
            }
        }
    
      /// <summary>
      /// Returns a fresh OperationResult rather than adding to one. Both callers therefore replace
      /// their own result with it, and they call it only after their field validation has passed.
      /// </summary>
      private static OperationResult ValidateRangeValue(DataFieldCollection pValues, APBFD.Transaction pTransaction)
          {
         OperationResult returnValue = new OperationResult();
              try
              {
                  // A missing or DBNull maximum skips the max-versus-min check. For example, min
                  // 100 and max 50 adds MaxRangeValueLessMinRageValue.
                  if (pValues[TableDefinitions.WebProductTaxTd._WPDT_MAXVALUE] != null && 
                      pValues[TableDefinitions.WebProductTaxTd._WPDT_MAXVALUE] != DBNull.Value)
                  {
                      if (pValues[TableDefinitions.WebProductTaxTd._WPDT_MAXVALUE].DBToDecimal() <
                          pValues[TableDefinitions.WebProductTaxTd._WPDT_MINVALUE].DBToDecimal())
                          returnValue.AddErrorMessage("MaxRangeValueLessMinRageValue");
                  }
                  
                  // The clash query runs on pTransaction with the whole field collection as its
                  // input, and every row it returns is treated as a possible conflict.
                  DataTable tableWebProductTax = 
                      Select.TableFrom(QueryDictionaries.WebProductTaxQd.qValidateRangeValue,
                                                             pValues, pTransaction);
                  foreach (DataRow rowWebProductTax in tableWebProductTax.Rows)
                  {
                      // On update (WPDT_ID present) the record's own row is ignored. Updating id 5
                      // when rows 5 and 7 come back yields one error, from row 7. On insert every
                      // returned row adds its own RangeValueAlreadyExists message, so two clashing
                      // rows give two messages.
                      if ((pValues.ContainsKey(TableDefinitions.WebProductTaxTd._WPDT_ID)))
                      {
                          if (pValues[TableDefinitions.WebProductTaxTd._WPDT_ID].DBToDecimal() !=
                              rowWebProductTax[TableDefinitions.WebProductTaxTd._WPDT_ID.Name].DBToDecimal())
                              returnValue.AddErrorMessage("RangeValueAlreadyExists");
                      }
                      else
                      {
                          returnValue.AddErrorMessage("RangeValueAlreadyExists");
                      }
                  }

              }
              catch (Exception ex)
              {
                  returnValue.OperationException = new SerializableException(ex);
              }
              return returnValue;
          }

        /// <summary>
        /// Returns a DataTable of tax rows for one web product in ReturnObject. It chooses between
        /// a PM-code-specific query and the general product query. Both queries take the order
        /// value from the OrderDetail ODDT_ORDEVALUE field of the same collection.
        /// </summary>
        public static OperationResult GetWebProductTax(ConnectionInfo pConnectionInfo, DataFieldCollection pFielWebProductTax)
        {
            bool hasPmCodeTax = false;
            DataTable tableTax;
            APBFD.DataBase db;
            OperationResult returnValue = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnectionInfo);
                // A PM code above zero only triggers a probe query. For example, PM code 3 with no
                // matching rows still falls back to the general product query below, and a code of
                // 0 skips the probe entirely.
                if (pFielWebProductTax[TableDefinitions.WebProductTaxTd._PM_CODE].DBToDecimal() > 0)
                {
                    APBFD.SqlQuery queryTax = new APBFD.SqlQuery(db, QueryDictionaries.WebProductTaxQd.qGetTaxPMCode);
                    queryTax.AddParameter(TableDefinitions.WebProductTaxTd._WPD_ID.Name, pFielWebProductTax[TableDefinitions.WebProductTaxTd._WPD_ID]);
                    queryTax.AddParameter(TableDefinitions.WebProductTaxTd._PM_CODE.Name, pFielWebProductTax[TableDefinitions.WebProductTaxTd._PM_CODE]);
                    tableTax = queryTax.ExecuteDataTable();
                    if (tableTax.Rows.Count > 0)
                        hasPmCodeTax = true;
                }
                // hasPmCodeTax is true only when the probe returned at least one row, so the
                // PM-specific query never runs for a code that has no tax rows.
                if (hasPmCodeTax)
                {
                    APBFD.SqlQuery queryTax = new APBFD.SqlQuery(db, QueryDictionaries.WebProductTaxQd.qGetProductTaxPMCode);
                    queryTax.AddParameter(TableDefinitions.WebProductTaxTd._WPD_ID.Name, pFielWebProductTax[TableDefinitions.WebProductTaxTd._WPD_ID]);
                    queryTax.AddParameter(TableDefinitions.WebProductTaxTd._PM_CODE.Name, pFielWebProductTax[TableDefinitions.WebProductTaxTd._PM_CODE]);
                    queryTax.AddParameter(TableDefinitions.OrderDetailTd._ODDT_ORDEVALUE.Name, pFielWebProductTax[TableDefinitions.OrderDetailTd._ODDT_ORDEVALUE]);
                    tableTax = queryTax.ExecuteDataTable();
                    returnValue.ReturnObject = tableTax;
                }
                else
                {
                    APBFD.SqlQuery queryTax = new APBFD.SqlQuery(db, QueryDictionaries.WebProductTaxQd.qGetProductTax);
                    queryTax.AddParameter(TableDefinitions.WebProductTaxTd._WPD_ID.Name, pFielWebProductTax[TableDefinitions.WebProductTaxTd._WPD_ID]);
                    queryTax.AddParameter(TableDefinitions.OrderDetailTd._ODDT_ORDEVALUE.Name, pFielWebProductTax[TableDefinitions.OrderDetailTd._ODDT_ORDEVALUE]);
                    tableTax = queryTax.ExecuteDataTable();
                    returnValue.ReturnObject = tableTax;
                }
            }
            catch (Exception ex)
            {
                // ReturnObject stays unset when either query throws, because it is assigned only
                // after ExecuteDataTable returns.
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Filters qGetWebProductTax by the WPD_ID of pWebProductValues alone; any other fields in
        /// the collection are ignored. The page pPage of pRowCount rows comes from
        /// SelectCommand.ReturnData.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pWebProductValues, int pPage, int pRowCount)
        {
            APBFD.DataBase db;
            APBFD.SelectCommand selectCommand;
            APBFD.FieldList filterFieldList = new APBFD.FieldList();
            string query;
            OperationResult returnValue = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);

                query = QueryDictionaries.WebProductTaxQd.qGetWebProductTax;

                filterFieldList.Add(TableDefinitions.WebProductTaxTd._WPD_ID.Name, pWebProductValues[TableDefinitions.WebProductTaxTd._WPD_ID]);

                selectCommand = new APBFD.SelectCommand(query);
                selectCommand.Fields.AddRange(filterFieldList);

                returnValue.ReturnObject = selectCommand.ReturnData(db, pPage, pRowCount); 
            }
            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Routing depends on whether the WPDT_ID key exists, not on its value. Insert adds WPDT_ID
        /// to pValues, so passing the same collection again after a successful insert takes the
        /// update path.
        /// </summary>
        public static OperationResult SaveRegister(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            APBFD.DataBase db;
            APBFD.Transaction tran = null;
            OperationResult returnValue = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);
                tran = new APBFD.Transaction(db);

                if (pValues.ContainsKey(TableDefinitions.WebProductTaxTd._WPDT_ID))
                    returnValue = Update(pValues, tran);
                else
                    returnValue = WebProductTax.Insert(pValues, tran, pConnInfo);

                // The validation queries and the write share one transaction, which is committed
                // only when the final result is valid.
                if (returnValue.IsValid)
                    tran.Commit();
                else
                    tran.Rollback();
            }
            catch (Exception ex)
            {
                // tran is null only if database or transaction creation threw, so in that case
                // there is nothing to roll back.
                if (tran != null)
                    tran.Rollback();
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// The steps run in a fixed order: field validation, then the range clash check, then key
        /// assignment, so no sequence value is drawn for rejected input. The new key is one more
        /// than the value DataBaseSequence.GetNext returns for the WPDT_ID column; for example, 41
        /// gives 42. The key is added to pValues and returned as ReturnObject.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, APBFD.Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            decimal pk;
            OperationResult returnValue = new OperationResult();

            try
            {
                ValidateInsert(pValues, returnValue);
                if (returnValue.IsValid)
                    returnValue = ValidateRangeValue(pValues, pTransaction);
                if (returnValue.IsValid)
                {
                    pk = 1;
                    pk += DataBaseSequence.GetNext(pConnInfo, TableDefinitions.WebProductTaxTd._WPDT_ID.Name);
                    pValues.Add(TableDefinitions.WebProductTaxTd._WPDT_ID, pk);
                    // The data-layer result is attached as a child before the IsValid check below,
                    // which decides the outcome message.
                    returnValue.ChildOperationResults.Add(CYREVIA.Mercury.DataObjects.WebProductTaxDo.Insert(pValues, pTransaction));
                    returnValue.ReturnObject = pk;
                }

                // Exactly one of InsertSucessfuly or InsertError is added, whichever validation
                // step or write failed.
                if (returnValue.IsValid)
                    returnValue.AddOperationMessage("InsertSucessfuly");
                else
                    returnValue.AddOperationMessage("InsertError");
            }
            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// On success, ReturnObject holds the decimal taken from WebProductTaxDo.Update's result
        /// and UpdateSucessfuly is added. Unlike Insert, no message is added on failure.
        /// </summary>
        public static OperationResult Update(DataFieldCollection pValues, APBFD.Transaction pTransaction)
        {
            OperationResult returnValue = new OperationResult();

            try
            {
                ValidateUpdate(pValues, returnValue);

                if (returnValue.IsValid)
                    returnValue = ValidateRangeValue(pValues, pTransaction);

                if (returnValue.IsValid)
                {
                    returnValue.ChildOperationResults.Add(CYREVIA.Mercury.DataObjects.WebProductTaxDo.Update(pTransaction, pValues));

                    if (returnValue.IsValid)
                    {
                        // The last child is the one just added, so this reads
                        // WebProductTaxDo.Update's ReturnObject. Convert.ToDecimal turns a null
                        // ReturnObject into 0.
                        returnValue.ReturnObject = Convert.ToDecimal(returnValue.ChildOperationResults[returnValue.ChildOperationResults.Count - 1].ReturnObject);
                        returnValue.AddOperationMessage("UpdateSucessfuly");
                    }
                }
            }
            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Performs a soft delete by writing RegStatus.Inactive through WebProductTaxDo.Update in a
        /// transaction of its own. It skips both ValidateUpdate and the range check.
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

                // pValues is changed in place, so the caller's collection still holds the inactive
                // status afterwards.
                pValues.Add(TableDefinitions.WebProductTaxTd._WPDT_STATUS, RegStatus.Inactive);

                returnValue.ChildOperationResults.Add(CYREVIA.Mercury.DataObjects.WebProductTaxDo.Update(tran, pValues));

                if (returnValue.IsValid)
                {
                    returnValue.ReturnObject = Convert.ToDecimal(returnValue.ChildOperationResults[returnValue.ChildOperationResults.Count - 1].ReturnObject);
                    returnValue.AddOperationMessage("DeleteSucessfuly");
                    tran.Commit();
                }
                else
                {
                    tran.Rollback();
                }
            }
            catch (Exception ex)
            {
                if(tran != null)
                    tran.Rollback();
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }
    }
}
