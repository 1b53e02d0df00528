/*
 * Data access for web products: lookups by product id, active and per-user lists, filtered and
 * paged listing, and insert, update and soft delete. Every method opens a database from the given
 * ConnectionInfo and wraps any exception in OperationResult.OperationException, so callers inspect
 * the result instead of catching. The four id lookups run the same qWebProductListById query and
 * differ only in what they return from it. Writes open their own Transaction and delegate the row
 * work to WebProductDo. They commit only when the outer result, which holds the child result, is
 * valid.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Data;

using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    public static class WebProduct
    {
        /// <summary>
        /// Returns the WPD_LOGINURL column of the first matching row as a string via DBToString.
        /// When no row matches, ReturnObject is left unset and no exception is recorded.
        /// </summary>
        public static OperationResult GetUrlByProductId(ConnectionInfo pConnInfo, decimal pWebProductId)
        {
            DataTable wptable;
            DataBase db;
            OperationResult opResult = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);

                SqlQuery sqlQry = new SqlQuery(db, QueryDictionaries.WebProductQd.qWebProductListById);

                sqlQry.AddParameter(WebProductTd._WPD_ID.Name, pWebProductId);
                wptable = sqlQry.ExecuteDataTable();

                if (wptable.Rows.Count > 0)
                {
                    // Only row 0 is read; any further matching rows are ignored.
                    opResult.ReturnObject = wptable.Rows[0][WebProductTd._WPD_LOGINURL.Name].DBToString();
                }
            }
            catch (Exception exception)
            {
                opResult.OperationException = new SerializableException(exception);
            }

            return opResult;
        }

        /// <summary>
        /// Same lookup as GetUrlByProductId, but yields the UT_ID column of the first row converted
        /// with DBToDecimal. When no row matches, ReturnObject is left unset.
        /// </summary>
        public static OperationResult GetUtIdByProductId(ConnectionInfo pConnInfo, decimal pWebProductId)
        {
            DataTable wptable;
            DataBase db;
            OperationResult opResult = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);

                SqlQuery sqlQry = new SqlQuery(db, QueryDictionaries.WebProductQd.qWebProductListById);

                sqlQry.AddParameter(WebProductTd._WPD_ID.Name, pWebProductId);
                wptable = sqlQry.ExecuteDataTable();

                if (wptable.Rows.Count > 0)
                    opResult.ReturnObject = wptable.Rows[0][WebProductTd._UT_ID.Name].DBToDecimal();
            }
            catch (Exception exception)
            {
                opResult.OperationException = new SerializableException(exception);
            }

            return opResult;
        }

        /// <summary>
        /// Same lookup again, returning PRV_ID from the first row as a decimal. Callers get nothing
        /// in ReturnObject when the id matches no row.
        /// </summary>
        public static OperationResult GetPrvIdByProductId(ConnectionInfo pConnInfo, decimal pWebProductId)
        {
            DataTable wptable;
            DataBase db;
            OperationResult opResult = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);

                SqlQuery sqlQry = new SqlQuery(db, QueryDictionaries.WebProductQd.qWebProductListById);

                sqlQry.AddParameter(WebProductTd._WPD_ID.Name, pWebProductId);
                wptable = sqlQry.ExecuteDataTable();

                if (wptable.Rows.Count > 0)
                    opResult.ReturnObject = wptable.Rows[0][WebProductTd._PRV_ID.Name].DBToDecimal();
            }
            catch (Exception exception)
            {
                opResult.OperationException = new SerializableException(exception);
            }

            return opResult;
        }

        /// <summary>
        /// Returns the whole DataTable for the id, but only when it has at least one row. An empty
        /// result leaves ReturnObject unset instead of holding an empty table, so callers must test
        /// for that.
        /// </summary>
        public static OperationResult GetWebProduct(ConnectionInfo pConnInfo, decimal pWebProductId)
        {
            DataTable wptable;
            DataBase db;
            OperationResult opResult = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);

                SqlQuery sqlQry = new SqlQuery(db, QueryDictionaries.WebProductQd.qWebProductListById);

                sqlQry.AddParameter(WebProductTd._WPD_ID.Name, pWebProductId);
                wptable = sqlQry.ExecuteDataTable();

                if (wptable.Rows.Count > 0)
                {
                    opResult.ReturnObject = wptable;
                }
            }
            catch (Exception exception)
            {
                opResult.OperationException = new SerializableException(exception);
            }

            return opResult;
        }

        /// <summary>
        /// Runs qActiveList with no parameters; as in GetWebProduct, the table is returned only if
        /// it is non-empty.
        /// </summary>
        public static OperationResult ActiveList(ConnectionInfo pConnInfo)
        {
            DataTable wptable;
            DataBase db;
            OperationResult opResult = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);

                SqlQuery sqlQry = new SqlQuery(db, QueryDictionaries.WebProductQd.qActiveList);
                wptable = sqlQry.ExecuteDataTable();

                if (wptable.Rows.Count > 0)
                {
                    opResult.ReturnObject = wptable;
                }
            }
            catch (Exception exception)
            {
                opResult.OperationException = new SerializableException(exception);
            }

            return opResult;
        }

        /// <summary>
        /// Retorna os produtos que o vendedor tem acesso
        /// </summary>
        public static OperationResult ListByUsrId(ConnectionInfo pConnInfo, decimal pUsrId)
        {
            OperationResult opResult = new OperationResult();

            try
            {
                DataBase dbase = Instance.CreateDatabase(pConnInfo);

                SqlQuery dbQuery = new SqlQuery(dbase, WebProductQd.qReturnWebProductByUser);
                dbQuery.AddParameter(UserTd._USR_ID.Name, pUsrId);

                // The table is returned even when empty, unlike GetWebProduct and ActiveList; the
                // user id is bound under UserTd's USR_ID name.
                opResult.ReturnObject = dbQuery.ExecuteDataTable();
            }
            catch (Exception exception)
            {
                opResult.OperationException = new SerializableException(exception);
            }

            return opResult;
        
        }

        /// <summary>
        /// Builds a filtered, paged query. For each filter present in pWebProductValues, an AND
        /// condition is appended to qWebProductWithoutFilter and a matching value is added to
        /// DatabaseFields. SelectCommand.ReturnData then applies pPage and pRowCount. Filters
        /// missing from the collection are skipped, so an empty collection leaves only the
        /// active-status condition added here.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pWebProductValues, int pPage, int pRowCount)
        {
            try
            {
                DataBase dbase = Instance.CreateDatabase(pConnInfo);
                FieldList DatabaseFields = new FieldList();
                string query = string.Empty;
                OperationResult opResult = new OperationResult();
                query = WebProductQd.qWebProductWithoutFilter;
                if (pWebProductValues.ContainsKey(WebProductTd._WPD_DESC))
                {
                    // Each appended condition names the field after '>>', and the next line adds a
                    // value under that same name; the two lines in each branch are paired by that
                    // name.
                    query += " AND " + WebProductTd.TableName + "." + WebProductTd._WPD_DESC.Name + " LIKE >> " + WebProductTd._WPD_DESC.Name;
                    // The description filter is a contains match: the value is upper-cased and
                    // wrapped in percent signs, e.g. "card" becomes "%CARD%".
                    DatabaseFields.Add(WebProductTd._WPD_DESC.Name, "%" + pWebProductValues[WebProductTd._WPD_DESC].ToString().ToUpper() + "%");
                }
                if (pWebProductValues.ContainsKey(WebProductTd._WPD_SHORTDESC))
                {
                    query += " AND " + WebProductTd.TableName + "." + WebProductTd._WPD_SHORTDESC.Name + " LIKE >> " + WebProductTd._WPD_SHORTDESC.Name;
                    DatabaseFields.Add(WebProductTd._WPD_SHORTDESC.Name, "%" + pWebProductValues[WebProductTd._WPD_SHORTDESC].ToString().ToUpper() + "%");
                }
                
                // Id filters match by equality, and their values are passed through unchanged.
                if (pWebProductValues.ContainsKey(WebProductTd._ISS_ID))
                {
                    query += " AND " + WebProductTd.TableName + "." + WebProductTd._ISS_ID.Name + " = >> " + WebProductTd._ISS_ID.Name;
                    DatabaseFields.Add(WebProductTd._ISS_ID.Name, pWebProductValues[WebProductTd._ISS_ID]);
                    
                }
                if (pWebProductValues.ContainsKey(WebProductTd._APP_ID))
                {
                    query += " AND " + WebProductTd.TableName + "." + WebProductTd._APP_ID.Name + " = >> " + WebProductTd._APP_ID.Name;
                    DatabaseFields.Add(WebProductTd._APP_ID.Name, pWebProductValues[WebProductTd._APP_ID]);
                }
                // The status condition is always added, so products with status 'I', such as those
                // soft-deleted by Delete, never appear in this list.
                query += " AND " + WebProductTd.TableName + "." + WebProductTd._WPD_STATUS.Name + " = 'A'";

                // Ordering by WPD_ID descending is appended last because ORDER BY has to follow
                // every WHERE condition in SQL.
                query += " ORDER BY " + WebProductTd._WPD_ID.Name + " DESC";

                SelectCommand SelectCmd = new SelectCommand(query);
                SelectCmd.Fields.AddRange(DatabaseFields);
                
                // Page number and page size go straight to ReturnData; this method does no range
                // checking on them.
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

        /// <summary>
        /// Unpaged variant: the whole collection is handed to AddParameter, and no status condition
        /// or ordering is appended. This method therefore does not itself exclude inactive
        /// products.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pWebProductValues)
        {
            try
            {
                DataBase dbase = Instance.CreateDatabase(pConnInfo);
                OperationResult opResult = new OperationResult();

                SqlQuery sqlQ = new SqlQuery(dbase, QueryDictionaries.WebProductQd.qWebProductWithoutFilter);
                sqlQ.AddParameter(pWebProductValues);


                opResult.ReturnObject = sqlQ.ExecuteDataTable();
                return opResult;
            }
            catch (Exception ex)
            {
                OperationResult iResult = new OperationResult();
                iResult.OperationException = new SerializableException(ex);
                return iResult;
            }

        }

        /// <summary>
        /// Inserts the product in one transaction; WebProductDo takes the key from the sequence and
        /// returns it in ReturnObject.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pWebProductValues)
        {
            // Declared outside the try so the catch block can roll back a transaction that was
            // already opened.
            Transaction tran = null;
            OperationResult opResult = new OperationResult();

            try
            {
                tran = new Transaction(Instance.CreateDatabase(pConnInfo));
                opResult.ChildOperationResults.Add(WebProductDo.Insert(pWebProductValues, tran, pConnInfo));

                if (opResult.IsValid)
                {
                    // Index 0 is used because the child added just above is the only child result.
                    opResult.ReturnObject = opResult.ChildOperationResults[0].ReturnObject;
                    opResult.AddOperationMessage("InsertSucessfuly");
                    // Commit happens only on a valid result; an invalid child result leads to
                    // Rollback instead.
                    tran.Commit();
                }
                else
                    tran.Rollback();
            }
            catch (Exception ex)
            {
                // tran is null when CreateDatabase or the Transaction constructor threw, and then
                // there is nothing to roll back.
                if (tran != null)
                    tran.Rollback();
                opResult.OperationException = new SerializableException(ex);
            }

            return opResult;
        }

        /// <summary>
        /// Updates the product whose WPD_ID is in the collection, in one transaction.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pWebProductValues)
        {
            Transaction tran = null;
            OperationResult opResult = new OperationResult();

            try
            {
                tran = new Transaction(Instance.CreateDatabase(pConnInfo));
                // No validation happens at this layer; the collection goes straight to
                // WebProductDo.Update inside the transaction.
                opResult.ChildOperationResults.Add(WebProductDo.Update(tran, pWebProductValues));

                if (opResult.IsValid)
                {
                    opResult.AddOperationMessage("UpdateSucessfuly");
                    tran.Commit();
                }
                else
                    tran.Rollback();
            }
            catch (Exception ex)
            {
                if (tran != null)
                    tran.Rollback();
                opResult.OperationException = new SerializableException(ex);
            }

            return opResult;
        }

        /// <summary>
        /// Soft delete: sets the product whose WPD_ID is in the collection to inactive ('I').
        /// </summary>
        public static OperationResult Delete(DataFieldCollection pWebProductValues, ConnectionInfo pConnInfo)
        {
            Transaction tran = null;
            OperationResult opResult = new OperationResult();

            try
            {
                // Adding WPD_STATUS to the incoming values makes the ordinary WebProductDo.Update
                // act as the delete. The status is added before the transaction opens, so it is in
                // the collection even if opening fails.
                pWebProductValues.Add(WebProductTd._WPD_STATUS, "I");
                tran = new Transaction(Instance.CreateDatabase(pConnInfo));
                opResult.ChildOperationResults.Add(WebProductDo.Update(tran, pWebProductValues));

                if (opResult.IsValid)
                {
                    opResult.AddOperationMessage("DeleteSucessfuly");
                    tran.Commit();
                }
                else
                    tran.Rollback();
            }
            catch (Exception ex)
            {
                if (tran != null)
                    tran.Rollback();
                opResult.OperationException = new SerializableException(ex);
            }

            return opResult;
        }
        
    }
}
