/*
 * Calls the product-type stored procedures INS_PRODUCTTYPES, UPD_PRODUCTTYPES and SEL_PRODUCTTYPES
 * through SqlQuery, using Oracle-typed parameters. Each method builds its parameter list in a
 * fixed order whose first three entries are a procedure version input, a result-code output and a
 * result-message output. After execution the code reads these outputs back by position. A failing
 * result code becomes an error message on the OperationResult, and exceptions are stored in
 * OperationException. Insert and Update run inside the caller's transaction and neither commit nor
 * roll back. The List overloads build their own database from the connection info and return the
 * rows from the procedure's cursor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Data Object for process Stored Procedure
    /// </summary>
    public static class ProductTypesDo
    {
        #region Methods

        /// <summary>
        /// Sends description, status, registration date and registration user from pValues, and
        /// receives the new id through the P_PRDT_ID output.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult lOp = new OperationResult(TableDefinitions.ProductTypesTd.TableName, "ProductTypesDo");
            IDataParameter lParam;
            List<IDataParameter> lParams = new List<IDataParameter>();

            if (lOp.IsValid)
            {
                SqlQuery lQuery = null;

                try
                {
                     // The query is bound to the caller's transaction, so the procedure's work is
                     // committed or rolled back by the caller.
                     lQuery = new SqlQuery(pTransaction, "INS_PRODUCTTYPES");

                    // Parameters must stay in this order, because the results are read back by
                    // index after execution.
                    lParam      = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName  = "P_PROC_VERSION";
                    lParam.Direction      = ParameterDirection.Input;
                    // This same fixed version value is sent by every method in this class.
                    lParam.Value          = "11001";
                    lParams.Add(lParam);

                    lParam      = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName  = "P_RESULT";
                    lParam.Direction      = ParameterDirection.Output;
                    // The value set on an output parameter is only a starting value, and the
                    // procedure's result replaces it after execution.
                    lParam.Value          = 0;
                    lParams.Add(lParam);

                    lParam      = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParam).Size = 200;
                    lParam.ParameterName  = "P_RESULT_MSG";
                    lParam.Direction      = ParameterDirection.Output;
                    lParam.Value          = String.Empty;
                    lParams.Add(lParam);

                    lParam      = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    // Read back at index 3 and returned as ReturnObject on success.
                    lParam.ParameterName  = "P_PRDT_ID";
                    lParam.Direction      = ParameterDirection.Output;
                    lParam.Value          = 0;
                    lParams.Add(lParam);

                    lParam      = lQuery.DataBase.CreateParameter();
                     ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    lParam.ParameterName  = "P_PRDT_DESC";
                    lParam.Direction      = ParameterDirection.Input;
                    lParam.Value          = pValues[TableDefinitions.ProductTypesTd._PRDT_DESC].ToString();
                    lParams.Add(lParam);

                    lParam      = lQuery.DataBase.CreateParameter();
                     ((OracleParameter)lParam).OracleType = OracleType.Char;
                    lParam.ParameterName  = "P_PRDT_STATUS";
                    lParam.Direction      = ParameterDirection.Input;
                    lParam.Value          = pValues[TableDefinitions.ProductTypesTd._PRDT_STATUS].ToString();
                    lParams.Add(lParam);

                    lParam      = lQuery.DataBase.CreateParameter();
                     ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName  = "P_PRDT_REGDATE";
                    lParam.Direction      = ParameterDirection.Input;
                    // The stored value is converted with DBToDateTime before binding.
                    lParam.Value          = pValues[TableDefinitions.ProductTypesTd._PRDT_REGDATE].DBToDateTime();
                    lParams.Add(lParam);

                    lParam      = lQuery.DataBase.CreateParameter();
                     ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    lParam.ParameterName  = "P_PRDT_REGUSER";
                    lParam.Direction      = ParameterDirection.Input;
                    lParam.Value          = pValues[TableDefinitions.ProductTypesTd._PRDT_REGUSER].ToString();
                    lParams.Add(lParam);


                    // The indexes used below (1 result, 2 message, 3 id) follow the order in which
                    // the list was built.
                    lQuery.Parameters.AddRange(lParams);

                    lQuery.ExecuteNonQueryProc();

                    // Any result code other than "0" adds the procedure's message as an error. On
                    // "0", ReturnObject is the new id from P_PRDT_ID.
                    if (lQuery.Parameters[1].Value.ToString() != "0")
                        lOp.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                    else
                        lOp.ReturnObject = lQuery.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    // Exceptions are kept on the result, and there is no rollback here, since the
                    // transaction belongs to the caller.
                    lOp.OperationException = new SerializableException(ex);
                }
            }

            return lOp;
		}

        /// <summary>
        /// Same parameter layout as Insert, but P_PRDT_ID is an input taken from pValues. Only the
        /// description may be absent. Status, registration date, registration user and the
        /// update-only-status flag are read directly from pValues.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lOp = new OperationResult(TableDefinitions.ProductTypesTd.TableName, "ProductTypesDo");
            IDataParameter lParam;
            List<IDataParameter> lParams = new List<IDataParameter>();

            if (lOp.IsValid)
            {
                SqlQuery lQuery = null;

                try
                {
                     lQuery = new SqlQuery(pTransaction, "UPD_PRODUCTTYPES");

                    lParam      = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName  = "P_PROC_VERSION";
                    lParam.Direction      = ParameterDirection.Input;
                    lParam.Value          = "11001";
                    lParams.Add(lParam);

                    lParam      = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName  = "P_RESULT";
                    lParam.Direction      = ParameterDirection.Output;
                    lParam.Value          = 0;
                    lParams.Add(lParam);

                    lParam      = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParam).Size = 200;
                    lParam.ParameterName  = "P_RESULT_MSG";
                    lParam.Direction      = ParameterDirection.Output;
                    lParam.Value          = String.Empty;
                    lParams.Add(lParam);

                    lParam      = lQuery.DataBase.CreateParameter();
                     ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName  = "P_PRDT_ID";
                    lParam.Direction      = ParameterDirection.Input;
                    // The id is converted with DBToDecimal and bound to a UInt32 Oracle parameter.
                    lParam.Value          = pValues[TableDefinitions.ProductTypesTd._PRDT_ID].DBToDecimal();
                    lParams.Add(lParam);

                    lParam      = lQuery.DataBase.CreateParameter();
                     ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    lParam.ParameterName  = "P_PRDT_DESC";
                    lParam.Direction      = ParameterDirection.Input;
                    // The cast to Object gives both branches of the conditional a common type,
                    // since one branch is a string and the other DBNull. An absent description is
                    // sent as DBNull.
                    lParam.Value          = (pValues.ContainsKey(TableDefinitions.ProductTypesTd._PRDT_DESC)) ? (Object)pValues[TableDefinitions.ProductTypesTd._PRDT_DESC].ToString() : System.DBNull.Value;
                    lParams.Add(lParam);

                    lParam      = lQuery.DataBase.CreateParameter();
                     ((OracleParameter)lParam).OracleType = OracleType.Char;
                    lParam.ParameterName  = "P_PRDT_STATUS";
                    lParam.Direction      = ParameterDirection.Input;
                    lParam.Value          = pValues[TableDefinitions.ProductTypesTd._PRDT_STATUS].ToString();
                    lParams.Add(lParam);

                    lParam      = lQuery.DataBase.CreateParameter();
                     ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName  = "P_PRDT_REGDATE";
                    lParam.Direction      = ParameterDirection.Input;
                    lParam.Value          = pValues[TableDefinitions.ProductTypesTd._PRDT_REGDATE].DBToDateTime();
                    lParams.Add(lParam);

                    lParam      = lQuery.DataBase.CreateParameter();
                     ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    lParam.ParameterName  = "P_PRDT_REGUSER";
                    lParam.Direction      = ParameterDirection.Input;
                    lParam.Value          = pValues[TableDefinitions.ProductTypesTd._PRDT_REGUSER].ToString();
                    lParams.Add(lParam);

					lParam      = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParam).OracleType = OracleType.Int32;
					lParam.ParameterName  = "P_FL_UPDONLYSTATUS";
					lParam.Direction      = ParameterDirection.Input;
					// The flag is bound through its string form to an Int32 parameter.
					lParam.Value          = pValues[TableDefinitions.ProductTypesTd._FL_UPDONLYSTATUS].ToString();
					lParams.Add(lParam);


                    lQuery.Parameters.AddRange(lParams);

                    lQuery.ExecuteNonQueryProc();

                    // On success ReturnObject is the P_PRDT_ID parameter's value, which for this
                    // input parameter is the id bound above, as a decimal.
                    if (lQuery.Parameters[1].Value.ToString() != "0")
                        lOp.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                    else
                        lOp.ReturnObject = lQuery.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    lOp.OperationException = new SerializableException(ex);
                }
            }

            return lOp;
        }

        /// <summary>
        /// Forwards with an empty sort expression.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, Int32 pPage, Int32 pRowCount)
        {
            return List(pConnInfo, pFieldValues, String.Empty, pPage, pRowCount);

        }

        /// <summary>
        /// Runs SEL_PRODUCTTYPES outside any transaction. The id, description and status filters
        /// are optional, and each is sent as DBNull when its key is absent from pFieldValues.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, string pSortExpression, Int32 pPage, Int32 pRowCount)
        {
            OperationResult lOp = new OperationResult();
            IDataParameter lParam;
            List<IDataParameter> lParams = new List<IDataParameter>();
            Int32 lOut = 0;
            String sOut = String.Empty;
            Data lResultCursor = null;
            // The database is built from pConnInfo before the try block, so it is not covered by
            // the catch below.
            CYREVIA.Framework.DataBase.DataBase lDB = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery lQuery = new SqlQuery(lDB, "SEL_PRODUCTTYPES");

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = "11001";
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_RESULT";
                lParam.Direction = ParameterDirection.Output;
                // lOut and sOut only supply starting values for the output parameters.
                lParam.Value = lOut;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 1000;
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = sOut;
                lParams.Add(lParam);
    
                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_PRDT_ID";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = (pFieldValues.ContainsKey(TableDefinitions.ProductTypesTd._PRDT_ID)) ? (Object)pFieldValues[TableDefinitions.ProductTypesTd._PRDT_ID].DBToDecimal()
                    : System.DBNull.Value;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_PRDT_DESC";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = (pFieldValues.ContainsKey(TableDefinitions.ProductTypesTd._PRDT_DESC)) ? (Object)pFieldValues[TableDefinitions.ProductTypesTd._PRDT_DESC].ToString()
                    : System.DBNull.Value;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_PRDT_STATUS";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = (pFieldValues.ContainsKey(TableDefinitions.ProductTypesTd._PRDT_STATUS)) ? (Object)pFieldValues[TableDefinitions.ProductTypesTd._PRDT_STATUS].ToString()
                    : System.DBNull.Value;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Cursor;
                // The cursor output is declared so the procedure can return rows. The rows used
                // below come from the call's return value, not from this parameter's Value.
                lParam.ParameterName = "P_CUR";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = lResultCursor;
                lParams.Add(lParam);

                lQuery.Parameters.AddRange(lParams);
                // Sort expression, page and row count go to ExecuteDataTableProc, not to the
                // procedure.
                lResultCursor = lQuery.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);
                // ReturnObject is set before the result code is checked, so an error result still
                // carries whatever rows came back.
                lOp.ReturnObject = lResultCursor;

                // Only the exact code "1" adds an error here. Any other code leaves the result
                // valid, unlike Insert and Update, which reject anything but "0".
                if (lQuery.Parameters[1].Value.ToString() == "1")
                    lOp.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                
            }
            catch (Exception ex)
            {
                lOp.OperationException = new SerializableException(ex);
            }

            return lOp;
        }

        /// <summary>
        /// Looks up product types by id alone. Description and status are always DBNull, and no
        /// sort or paging is applied.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, Int32 pPRDT_ID)
        {
            OperationResult lOp = new OperationResult();
            IDataParameter lParam;
            List<IDataParameter> lParams = new List<IDataParameter>();
            DataTable dtResult = null;

            CYREVIA.Framework.DataBase.DataBase lDB = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lQuery = new SqlQuery(lDB, "SEL_PRODUCTTYPES");

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = "11001";
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_RESULT";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = 0;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 1000;
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = String.Empty;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_PRDT_ID";
                lParam.Direction = ParameterDirection.Input;
                // The Int32 argument is bound to a UInt32 Oracle parameter.
                lParam.Value = pPRDT_ID;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_PRDT_DESC";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = System.DBNull.Value;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_PRDT_STATUS";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = System.DBNull.Value;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Cursor;
                lParam.ParameterName = "P_CUR";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = dtResult;
                lParams.Add(lParam);

                lQuery.Parameters.AddRange(lParams);
                // The parameterless ExecuteDataTableProc returns the rows as a DataTable, which
                // becomes ReturnObject.
                dtResult = lQuery.ExecuteDataTableProc();
                lOp.ReturnObject = dtResult;

                // As in the other List overload, only the code "1" is treated as an error.
                if (lQuery.Parameters[1].Value.ToString() == "1")
                    lOp.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                                     
            }
            catch (Exception ex)
            {
                lOp.OperationException = new SerializableException(ex);
            }

            return lOp;
        }

        #endregion
    }

}
