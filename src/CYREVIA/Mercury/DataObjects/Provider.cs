/*
 * Reads provider rows for searching, listing and tank checks, and reports each call's outcome
 * through an OperationResult instead of throwing. Every method gets its database from
 * Instance.CreateDatabase with the caller's ConnectionInfo, and most build or load SQL text and
 * bind values through placeholders written as >> followed by the field name. The result goes in
 * ReturnObject as a bool or as query data; any exception is caught and stored as a
 * SerializableException, so callers must check the result rather than catch. The four List methods
 * share one pattern: a base query from ProviderQd, then one AND filter for each field in the
 * caller's collection.
 */
using System;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Math;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    public static class Provider
    {
        /// <summary>
        /// The values are set explicitly to 0, 1 and 2, so reordering the members does not change
        /// their numbers.
        /// </summary>
        public enum ProviderCardType
        {
            Personal = 0,
            Provider = 1,
            PersonalxProvider = 2
        }

        /// <summary>
        /// Retorna todos os fornecedores.
        /// </summary>
        public static OperationResult Search(int pId, string pDescription, string pStatus, int pPage, int pRowCount, ConnectionInfo pConnInfo)
        {
            string strQuery;
            CYREVIA.Framework.DataBase.DataBase objDataBase;
            SelectCommand objSelectCommand;
            FieldList objFieldList = new FieldList();
            OperationResult objOperationResult = new OperationResult();
            try
            {
                objDataBase = Instance.CreateDatabase(pConnInfo);

                // WHERE 1 = 1 lets each optional filter below start with AND, whichever filters
                // are used. The aliases ID, DESCRIPTION_SHORT, DESCRIPTION and STATUS give callers
                // fixed column names.
                strQuery = " SELECT " + ProviderTd._PRV_ID.Name + " AS ID," +
                       ProviderTd._PRV_SHORTDESC.Name + " AS DESCRIPTION_SHORT," +
                       ProviderTd._PRV_DESC.Name + " AS DESCRIPTION," +
                       ProviderTd._PRV_STATUS.Name + " AS STATUS " +
                "  FROM " + ProviderTd.TableName +
                " WHERE 1 = 1";

                // Zero or a negative pId means no id filter. The int is concatenated into the text
                // rather than bound as a parameter.
                if (pId > 0)
                    strQuery += " AND " + ProviderTd._PRV_ID.Name + " = " + pId;

                // Only an exact empty string skips this filter. Null is not equal to String.Empty,
                // so a null description still adds the condition and the parameter.
                if (pDescription != String.Empty)
                {
                    // || is SQL string concatenation, so the bound value is wrapped in % on both
                    // sides and matches anywhere in the description; "ABC" becomes the pattern
                    // %ABC%. The placeholder name is the same as the field name added on the next
                    // line, which is how the value is bound.
                    strQuery += " AND " + ProviderTd._PRV_DESC.Name + " LIKE '%' || >>" + ProviderTd._PRV_DESC.Name + " || '%'";
                    objFieldList.Add(ProviderTd._PRV_DESC.Name, pDescription);
                }

                if (pStatus != String.Empty)
                {
                    // Status is an exact match on the bound value, bound the same way as the
                    // description.
                    strQuery += " AND " + ProviderTd._PRV_STATUS.Name + " = >>" + ProviderTd._PRV_STATUS.Name;
                    objFieldList.Add(ProviderTd._PRV_STATUS.Name, pStatus);
                }

                // Rows are sorted by ascending id. pPage and pRowCount are passed unchanged to
                // ReturnData.
                strQuery += " ORDER BY " + ProviderTd._PRV_ID.Name + " ASC";

                objSelectCommand = new SelectCommand(strQuery);
                objSelectCommand.Fields.AddRange(objFieldList);
                objOperationResult.ReturnObject = objSelectCommand.ReturnData(objDataBase, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                // When anything above throws, ReturnObject is left unassigned and only the
                // exception is carried back.
                objOperationResult.OperationException = new SerializableException(ex);
            }

            return objOperationResult;
        }

        /// <summary>
        /// Valida se o tanque do fornecedor está cheio ou vazio
        /// </summary>
        public static OperationResult IsFullTank(ConnectionInfo pConnInfo, DataFieldCollection pFieldProvider)
        {
            OperationResult objOperationResult = new OperationResult();
            DataTable dtProvider = new DataTable();
            try
            {
                CYREVIA.Framework.DataBase.DataBase objDataBase = Instance.CreateDatabase(pConnInfo);
                // The query text is used as it comes from ProviderQd. Its only parameter is
                // PRV_ID, read from the caller's collection.
                SqlQuery objSqlQuery = new SqlQuery(objDataBase, ProviderQd.qProviderFullTank);
                objSqlQuery.AddParameter(ProviderTd._PRV_ID.Name, pFieldProvider[ProviderTd._PRV_ID]);
                dtProvider = objSqlQuery.ExecuteDataTable();

                // Any returned row means full (true) and no rows means empty (false); the row
                // contents are never read.
                if (dtProvider.Rows.Count > 0)
                    objOperationResult.ReturnObject = true;//Cheio
                else
                    objOperationResult.ReturnObject = false;//VAzio                
            }
            catch (Exception e)
            {
                // On failure ReturnObject is not assigned, so the caller gets neither true nor
                // false and must check the exception.
                objOperationResult.OperationException = new SerializableException(e);
            }
            return objOperationResult;
        }

        /// <summary>
        /// All four ids are optional and are passed unchanged to ProviderDo.GetProviderInfoByBatch.
        /// That call receives the ConnectionInfo, not the Transaction opened here.
        /// </summary>
        public static OperationResult GetProviderInfoByBatch(ConnectionInfo pConnInfo, int? pBatchId = null, int? pIssId = null, int? pCdId = null, int? pCrdSnr = null)
        {
            Transaction trans = null;
            OperationResult objReturn = null;
            try
            {
                objReturn = new OperationResult();
                trans = new Transaction(Instance.CreateDatabase(pConnInfo));
                objReturn = ProviderDo.GetProviderInfoByBatch(pConnInfo, pBatchId, pIssId, pCdId, pCrdSnr);
            }
            catch (Exception ex)
            {
                // The rollback only runs when the transaction was already created. objReturn is
                // set before anything can throw, so the exception always has a result to go on.
                if (trans != null) trans.Rollback();
                objReturn.OperationException = new SerializableException(ex);
            }
            return objReturn;
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pProviderValues)
        {
            CYREVIA.Framework.DataBase.DataBase objDataBase;
            SqlQuery objSqlQuery;
            OperationResult objOperationResult = new OperationResult();

            try
            {
                objDataBase = Instance.CreateDatabase(pConnInfo);
                objSqlQuery = new SqlQuery(objDataBase, ProviderQd.qReturnProviderWithoutFilter);

                // ValidateConversion records problems on objOperationResult. When it marks the
                // result invalid, no query runs and ReturnObject stays unassigned.
                GenericDataObject.ValidateConversion(pProviderValues, objOperationResult);
                if (objOperationResult.IsValid)
                {
                    foreach (DataField objField in pProviderValues.Keys)
                    {
                        // DecimalValue and Int fields are matched by equality; every other field
                        // type gets a contains match.
                        if (objField.DBType == DataFieldType.DecimalValue || objField.DBType == DataFieldType.Int)
                        {
                            // Conditions are appended after the ProviderQd text and qualified with
                            // ProviderTd.TableName. They only act as filters if that text ends
                            // inside a WHERE clause and refers to the table by that name.
                            objSqlQuery.Query += " AND " + ProviderTd.TableName + "." + objField.Name + "=>>" + objField.Name;
                            objSqlQuery.AddParameter(objField.Name, pProviderValues[objField]);
                        }
                        else
                        {
                            objSqlQuery.Query += " AND " + ProviderTd.TableName + "." + objField.Name + " LIKE '%' || >>" + objField.Name + " || '%'";
                            // Only the bound value is upper-cased, and the column is compared as
                            // stored. For example, "abc" is bound as ABC and matched as %ABC%.
                            objSqlQuery.AddParameter(objField.Name, pProviderValues[objField].DBToString().ToUpper());
                        }
                    }
                    objOperationResult.ReturnObject = objSqlQuery.ExecuteDataTable();
                }
            }
            catch (Exception objException)
            {
                objOperationResult.OperationException = new SerializableException(objException);
            }

            return objOperationResult;
        }

        public static OperationResult ListIdAndDesc(ConnectionInfo pConnInfo, DataFieldCollection pProviderValues)
        {
            CYREVIA.Framework.DataBase.DataBase objDataBase;
            SqlQuery objSqlQuery;
            OperationResult objOperationResult = new OperationResult();

            try
            {
                objDataBase = Instance.CreateDatabase(pConnInfo);
                // Same filter building as List, applied to the qReturnProviderSchool base query.
                objSqlQuery = new SqlQuery(objDataBase, ProviderQd.qReturnProviderSchool);

                GenericDataObject.ValidateConversion(pProviderValues, objOperationResult);
                if (objOperationResult.IsValid)
                {
                    foreach (DataField objField in pProviderValues.Keys)
                    {
                        if (objField.DBType == DataFieldType.DecimalValue || objField.DBType == DataFieldType.Int)
                        {
                            objSqlQuery.Query += " AND " + ProviderTd.TableName + "." + objField.Name + "=>>" + objField.Name;
                            objSqlQuery.AddParameter(objField.Name, pProviderValues[objField]);
                        }
                        else
                        {
                            objSqlQuery.Query += " AND " + ProviderTd.TableName + "." + objField.Name + " LIKE '%' || >>" + objField.Name + " || '%'";
                            objSqlQuery.AddParameter(objField.Name, pProviderValues[objField].DBToString().ToUpper());
                        }
                    }
                    objOperationResult.ReturnObject = objSqlQuery.ExecuteDataTable();
                }
            }
            catch (Exception objException)
            {
                objOperationResult.OperationException = new SerializableException(objException);
            }
            return objOperationResult;
        }

        public static OperationResult ListIdAndDescCitId(ConnectionInfo pConnInfo, DataFieldCollection pProviderValues, int pCitId)
        {
            CYREVIA.Framework.DataBase.DataBase objDataBase;
            SqlQuery objSqlQuery;
            OperationResult objOperationResult = new OperationResult();

            try
            {
                objDataBase = Instance.CreateDatabase(pConnInfo);
                // string.Format puts pCitId into each {0} of the query text before any filter is
                // added. That text must contain no other unescaped braces, or Format throws and
                // the exception ends up on the result.
                objSqlQuery = new SqlQuery(objDataBase, string.Format(ProviderQd.qReturnProviderCitId, pCitId));

                GenericDataObject.ValidateConversion(pProviderValues, objOperationResult);
                if (objOperationResult.IsValid)
                {
                    foreach (DataField objField in pProviderValues.Keys)
                    {
                        if (objField.DBType == DataFieldType.DecimalValue || objField.DBType == DataFieldType.Int)
                        {
                            objSqlQuery.Query += " AND " + ProviderTd.TableName + "." + objField.Name + "=>>" + objField.Name;
                            objSqlQuery.AddParameter(objField.Name, pProviderValues[objField]);
                        }
                        else
                        {
                            objSqlQuery.Query += " AND " + ProviderTd.TableName + "." + objField.Name + " LIKE '%' || >>" + objField.Name + " || '%'";
                            objSqlQuery.AddParameter(objField.Name, pProviderValues[objField].DBToString().ToUpper());
                        }
                    }
                    objOperationResult.ReturnObject = objSqlQuery.ExecuteDataTable();
                }
            }
            catch (Exception objException)
            {
                objOperationResult.OperationException = new SerializableException(objException);
            }
            return objOperationResult;
        }

        public static OperationResult ListProviderLocalAt(ConnectionInfo pConnInfo, DataFieldCollection pProviderValues)
        {
            CYREVIA.Framework.DataBase.DataBase objDataBase;
            SqlQuery objSqlQuery;
            OperationResult objOperationResult = new OperationResult();

            try
            {
                objDataBase = Instance.CreateDatabase(pConnInfo);
                // Same filter building as List, applied to the qReturnProviderLocalAt base query.
                objSqlQuery = new SqlQuery(objDataBase, ProviderQd.qReturnProviderLocalAt);

                GenericDataObject.ValidateConversion(pProviderValues, objOperationResult);
                if (objOperationResult.IsValid)
                {
                    foreach (DataField objField in pProviderValues.Keys)
                    {
                        if (objField.DBType == DataFieldType.DecimalValue || objField.DBType == DataFieldType.Int)
                        {
                            objSqlQuery.Query += " AND " + ProviderTd.TableName + "." + objField.Name + "=>>" + objField.Name;
                            objSqlQuery.AddParameter(objField.Name, pProviderValues[objField]);
                        }
                        else
                        {
                            objSqlQuery.Query += " AND " + ProviderTd.TableName + "." + objField.Name + " LIKE '%' || >>" + objField.Name + " || '%'";
                            objSqlQuery.AddParameter(objField.Name, pProviderValues[objField].DBToString().ToUpper());
                        }
                    }
                    objOperationResult.ReturnObject = objSqlQuery.ExecuteDataTable();
                }
            }
            catch (Exception objException)
            {
                objOperationResult.OperationException = new SerializableException(objException);
            }
            return objOperationResult;
        }

    }
}
