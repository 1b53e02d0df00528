/*
 * Wraps the INS_PRODUCTS, UPD_PRODUCTS and SEL_PRODUCTS stored procedures behind static methods
 * that return an OperationResult. Each method builds an Oracle parameter list in a fixed order,
 * runs the procedure and then reads its outcome by position. The first three parameters are always
 * P_PROC_VERSION, P_RESULT and P_RESULT_MSG, so index 1 is the status code and index 2 is its
 * message. Insert and Update run inside a Transaction supplied by the caller. The List methods
 * open a database from a ConnectionInfo and return a DataTable filled from the P_CUR output
 * cursor. The two-argument sorted List delegates to the paged List.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Stateless, so the methods share no fields and may be called in any order. Each call builds
    /// its own parameter list and SqlQuery.
    /// </summary>
    public static class ProductsDo
    {
        /// <summary>
        /// Adds one product row through INS_PRODUCTS. On success, ReturnObject holds the P_PRD_ID
        /// output, which is the new product's id. When the status code is not "0", the procedure's
        /// message is added as an error instead. Exceptions thrown inside the try block are stored
        /// on OperationException rather than rethrown. The pConnInfo argument plays no part in the
        /// call, because the query is built on pTransaction.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
           // The table name and the data-object name are passed to OperationResult, presumably so
           // that errors carry their source.
           OperationResult lResult = new OperationResult(ProductsTd.TableName, "ProductsDo");

            IDataParameter loPrm;
            List<IDataParameter> laPrms = new List<IDataParameter>();
            SqlQuery lQuery = null;


            // When the new result reports IsValid as false, no parameters are built and no
            // procedure runs. The result is then returned exactly as it was constructed.
            if (lResult.IsValid)
            {
                try
                {
                    // Binding the query to the caller's transaction keeps this insert in the same
                    // unit of work as the caller's other statements. Nothing in this method
                    // commits or rolls that transaction back.
                    lQuery = new SqlQuery(pTransaction, "INS_PRODUCTS");

                    // The order in which parameters are added matters. The checks after execution
                    // read Parameters[1], [2] and [3] by index, so inserting a parameter ahead of
                    // P_PRD_ID would make them read the wrong values.
                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                    loPrm.ParameterName = "P_PROC_VERSION";
                    loPrm.Direction = ParameterDirection.Input;
                    loPrm.Value = "11001";
                    laPrms.Add(loPrm);

                    // This output starts at 0 and is overwritten by the procedure with its status
                    // code. The check after execution treats any value other than "0" as a
                    // failure.
                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                    loPrm.ParameterName = "P_RESULT";
                    loPrm.Direction = ParameterDirection.Output;
                    loPrm.Value = 0;
                    laPrms.Add(loPrm);

                    // An output VarChar needs a Size so that room is reserved for the returned
                    // message. Here the size is 200, while the List methods reserve 1000.
                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.VarChar;
                    ((OracleParameter)loPrm).Size = 200;
                    loPrm.ParameterName = "P_RESULT_MSG";
                    loPrm.Direction = ParameterDirection.Output;
                    loPrm.Value = string.Empty;
                    laPrms.Add(loPrm);

                    // P_PRD_ID is an output here, at index 3, and receives the generated id. In
                    // Update the same position holds the caller's id as an input instead.
                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                    loPrm.ParameterName = "P_PRD_ID";
                    loPrm.Direction = ParameterDirection.Output;
                    loPrm.Value = 0;
                    laPrms.Add(loPrm);

                    // Each descriptive field below is read from pValues with no ContainsKey check,
                    // unlike in Update and List. Insert therefore expects every one of these keys
                    // to be present.
                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.VarChar;
                    loPrm.ParameterName = "P_PRD_DESCSHORT";
                    loPrm.Direction = ParameterDirection.Input;
                    loPrm.Value = pValues[ProductsTd._PRD_DESCSHORT].ToString();
                    laPrms.Add(loPrm);

                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.VarChar;
                    loPrm.ParameterName = "P_PRD_DESCLONG";
                    loPrm.Direction = ParameterDirection.Input;
                    loPrm.Value = pValues[ProductsTd._PRD_DESCLONG].ToString();
                    laPrms.Add(loPrm);

                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.Char;
                    loPrm.ParameterName = "P_PRD_UNITDESC";
                    loPrm.Direction = ParameterDirection.Input;
                    loPrm.Value = pValues[ProductsTd._PRD_UNITDESC].ToString();
                    laPrms.Add(loPrm);

                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.Char;
                    loPrm.ParameterName = "P_PRD_STATUS";
                    loPrm.Direction = ParameterDirection.Input;
                    loPrm.Value = pValues[ProductsTd._PRD_STATUS].ToString();
                    laPrms.Add(loPrm);
                    
                    // The registration date is converted with DBToDateTime, and the type id
                    // further down with DBToDecimal. The text fields are passed through ToString.
                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.DateTime;
                    loPrm.ParameterName = "P_PRD_REGDATE";
                    loPrm.Direction = ParameterDirection.Input;
                    loPrm.Value = pValues[ProductsTd._PRD_REGDATE].DBToDateTime();
                    laPrms.Add(loPrm);

                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.VarChar;
                    loPrm.ParameterName = "P_PRD_REGUSER";
                    loPrm.Direction = ParameterDirection.Input;
                    loPrm.Value = pValues[ProductsTd._PRD_REGUSER].ToString();
                    laPrms.Add(loPrm);

                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                    loPrm.ParameterName = "P_PRDT_ID";
                    loPrm.Direction = ParameterDirection.Input;
                    loPrm.Value = pValues[ProductsTd._PRDT_ID].DBToDecimal();
                    laPrms.Add(loPrm);

                    // The parameters are added in one step, in list order, which fixes the
                    // positions that the index-based checks below rely on.
                    lQuery.Parameters.AddRange(laPrms);

                    // The procedure reports its outcome through the P_RESULT and P_RESULT_MSG
                    // outputs, so the result of this call is not read.
                    lQuery.ExecuteNonQueryProc();

                    // For example, a P_RESULT of 3 adds the text of P_RESULT_MSG as an error and
                    // leaves ReturnObject unset. A P_RESULT of 0 stores the P_PRD_ID output as the
                    // ReturnObject.
                    if (lQuery.Parameters[1].Value.ToString() != "0")
                        lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                    else
                        lResult.ReturnObject = lQuery.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    // Failures while building, running or reading the query end up here. The
                    // caller has to inspect OperationException as well as the error messages.
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            // A single result object carries all three outcomes: success with an id, a
            // procedure-reported error, or a caught exception.
            return lResult;
        }

        /// <summary>
        /// Changes a product through UPD_PRODUCTS within the caller's transaction. It uses the same
        /// fixed leading parameters and the same check for a status other than "0" as Insert.
        /// Optional fields that are missing from pValues are sent as DBNull. P_FL_UPDONLYSTATUS is
        /// passed along so the procedure receives that flag with the row values.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult(ProductsTd.TableName, "ProductsDo");

            IDataParameter loPrm;
            List<IDataParameter> laPrms = new List<IDataParameter>();
            SqlQuery lQuery = null;


            if (lResult.IsValid)
            {
                try
                {
                    // As in Insert, the query joins the caller's transaction, and committing it is
                    // left outside this method.
                    lQuery = new SqlQuery(pTransaction, "UPD_PRODUCTS");

                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                    loPrm.ParameterName = "P_PROC_VERSION";
                    loPrm.Direction = ParameterDirection.Input;
                    loPrm.Value = "11001";
                    laPrms.Add(loPrm);

                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                    loPrm.ParameterName = "P_RESULT";
                    loPrm.Direction = ParameterDirection.Output;
                    loPrm.Value = 0;
                    laPrms.Add(loPrm);

                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.VarChar;
                    ((OracleParameter)loPrm).Size = 200;
                    loPrm.ParameterName = "P_RESULT_MSG";
                    loPrm.Direction = ParameterDirection.Output;
                    loPrm.Value = string.Empty;
                    laPrms.Add(loPrm);

                    // P_PRD_ID is an input here but still sits at index 3. On success, the value
                    // the caller supplied is therefore what ends up in ReturnObject.
                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                    loPrm.ParameterName = "P_PRD_ID";
                    loPrm.Direction = ParameterDirection.Input;
                    loPrm.Value = pValues[ProductsTd._PRD_ID].DBToDecimal();
                    laPrms.Add(loPrm);

                    // When the key is absent, DBNull is sent for this field. The same applies to
                    // P_PRD_DESCLONG, P_PRD_UNITDESC and P_PRDT_ID.
                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.VarChar;
                    loPrm.ParameterName = "P_PRD_DESCSHORT";
                    loPrm.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProductsTd._PRD_DESCSHORT))
                        loPrm.Value = pValues[ProductsTd._PRD_DESCSHORT].ToString();
                    else
                        loPrm.Value = DBNull.Value;
                    laPrms.Add(loPrm);

                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.VarChar;
                    loPrm.ParameterName = "P_PRD_DESCLONG";
                    loPrm.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProductsTd._PRD_DESCLONG))
                        loPrm.Value = pValues[ProductsTd._PRD_DESCLONG].ToString();
                    else
                        loPrm.Value = DBNull.Value;
                    laPrms.Add(loPrm);

                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.Char;
                    loPrm.ParameterName = "P_PRD_UNITDESC";
                    loPrm.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProductsTd._PRD_UNITDESC))
                        loPrm.Value = pValues[ProductsTd._PRD_UNITDESC].ToString();
                    else
                        loPrm.Value = DBNull.Value;
                    laPrms.Add(loPrm);

                    // Status, registration date, registration user and P_FL_UPDONLYSTATUS are read
                    // without a ContainsKey guard, so callers must always include these keys.
                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.Char;
                    loPrm.ParameterName = "P_PRD_STATUS";
                    loPrm.Direction = ParameterDirection.Input;
                    loPrm.Value = pValues[ProductsTd._PRD_STATUS].ToString();
                    laPrms.Add(loPrm);

                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.DateTime;
                    loPrm.ParameterName = "P_PRD_REGDATE";
                    loPrm.Direction = ParameterDirection.Input;
                    loPrm.Value = pValues[ProductsTd._PRD_REGDATE].DBToDateTime();
                    laPrms.Add(loPrm);

                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.VarChar;
                    loPrm.ParameterName = "P_PRD_REGUSER";
                    loPrm.Direction = ParameterDirection.Input;
                    loPrm.Value = pValues[ProductsTd._PRD_REGUSER].ToString();
                    laPrms.Add(loPrm);

                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                    loPrm.ParameterName = "P_PRDT_ID";
                    loPrm.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProductsTd._PRDT_ID))
                        loPrm.Value = pValues[ProductsTd._PRDT_ID].DBToDecimal();
                    else
                        loPrm.Value = DBNull.Value;
                    laPrms.Add(loPrm);

                    // The flag is declared Int32 but assigned the ToString form of the field. The
                    // provider converts it when the command runs.
                    loPrm = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)loPrm).OracleType = OracleType.Int32;
                    loPrm.ParameterName = "P_FL_UPDONLYSTATUS";
                    loPrm.Direction = ParameterDirection.Input;
                    loPrm.Value = pValues[ProductsTd._FL_UPDONLYSTATUS].ToString();
                    laPrms.Add(loPrm);

                    lQuery.Parameters.AddRange(laPrms);

                    lQuery.ExecuteNonQueryProc();

                    // The meaning is the same as in Insert. If P_RESULT is "0", ReturnObject is
                    // the Parameters[3] value, which is the input product id. Any other code
                    // records P_RESULT_MSG as an error.
                    if (lQuery.Parameters[1].Value.ToString() != "0")
                        lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                    else
                        lResult.ReturnObject = lQuery.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            return lResult;
        }

        /// <summary>
        /// Returns every row matching the filters, with no paging.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, string pSortExpression)
        {
            // This overload sends page 0 and row count 0, which selects the unpaged branch of the
            // full overload, and then orders the returned rows by the sort expression.
            OperationResult lResult = List(pConnInfo, pFieldValues, pSortExpression, 0, 0);
            // When the inner call failed and ReturnObject is not a DataTable, the `as` cast gives
            // null. Sorting is then skipped and the failed result is passed through unchanged.
            DataTable loDt = lResult.ReturnObject as DataTable;
            // A null or empty sort expression leaves the rows in the order SEL_PRODUCTS returned
            // them.
            if (loDt != null && !string.IsNullOrEmpty(pSortExpression))
            {
                loDt.DefaultView.Sort = pSortExpression;
                // DefaultView.ToTable copies the rows in their sorted order into a new DataTable,
                // and that copy replaces the original ReturnObject.
                lResult.ReturnObject = loDt.DefaultView.ToTable();
            }
            return lResult;
        }

        /// <summary>
        /// Queries products through SEL_PRODUCTS. Filters are taken from pFieldValues, and each
        /// absent key becomes DBNull. Passing a page or row count selects the paged execution,
        /// which also receives the sort expression.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, string pSortExpression, int pPage, int pRowCount)
        {
            OperationResult lResult = new OperationResult();
            List<IDataParameter> laPrms = new List<IDataParameter>();

            int liResult = 0;
            string lsResultMsg = string.Empty;

            // The database comes from the connection info rather than a transaction, so this read
            // runs outside any caller's unit of work. The call sits before the try block, so
            // anything it throws is not caught here.
            DataBase loDb = Instance.CreateDatabase(pConnInfo);

            try
            {
                // Parameters[1] and [2] are read after execution, so the order in which parameters
                // are added must stay as it is.
                SqlQuery loQuery = new SqlQuery(loDb, "SEL_PRODUCTS");

                IDataParameter loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                loPrm.ParameterName = "P_PROC_VERSION";
                loPrm.Direction = ParameterDirection.Input;
                loPrm.Value = "11001";
                laPrms.Add(loPrm);

                loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                loPrm.ParameterName = "P_RESULT";
                loPrm.Direction = ParameterDirection.Output;
                loPrm.Value = liResult;
                laPrms.Add(loPrm);

                loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.VarChar;
                ((OracleParameter)loPrm).Size = 1000;
                loPrm.ParameterName = "P_RESULT_MSG";
                loPrm.Direction = ParameterDirection.Output;
                loPrm.Value = lsResultMsg;
                laPrms.Add(loPrm);

                // Only four filters are sent: id, short description, status and type id. Other
                // keys in pFieldValues have no effect on the query.
                loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                loPrm.ParameterName = "P_PRD_ID";
                loPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ProductsTd._PRD_ID))
                    loPrm.Value = pFieldValues[ProductsTd._PRD_ID].DBToDecimal();
                else
                    loPrm.Value = DBNull.Value;
                laPrms.Add(loPrm);

                loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.VarChar;
                loPrm.ParameterName = "P_PRD_DESCSHORT";
                loPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ProductsTd._PRD_DESCSHORT))
                    loPrm.Value = pFieldValues[ProductsTd._PRD_DESCSHORT].ToString();
                else
                    loPrm.Value = DBNull.Value;
                laPrms.Add(loPrm);

                loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.VarChar;
                loPrm.ParameterName = "P_PRD_STATUS";
                loPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ProductsTd._PRD_STATUS))
                    loPrm.Value = pFieldValues[ProductsTd._PRD_STATUS].ToString();
                else
                    loPrm.Value = DBNull.Value;
                laPrms.Add(loPrm);

                loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                loPrm.ParameterName = "P_PRDT_ID";
                loPrm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ProductsTd._PRDT_ID))
                    loPrm.Value = pFieldValues[ProductsTd._PRDT_ID].DBToDecimal();
                else
                    loPrm.Value = DBNull.Value;
                laPrms.Add(loPrm);

                // The Cursor output carries the result set. ExecuteDataTableProc returns it as the
                // DataTable.
                loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.Cursor;
                loPrm.ParameterName = "P_CUR";
                loPrm.Direction = ParameterDirection.Output;
                loPrm.Value = DBNull.Value;
                laPrms.Add(loPrm);

                loQuery.Parameters.AddRange(laPrms);

                // Only the pair (0, 0) takes the unpaged path. For example, page 2 with a row
                // count of 0 still goes to the paged overload along with pSortExpression. In the
                // unpaged branch the sort expression is not used at all.
                if (pPage == 0 && pRowCount == 0)
                    lResult.ReturnObject = loQuery.ExecuteDataTableProc();
                else
                    lResult.ReturnObject = loQuery.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);

                // Here an error is recorded only when P_RESULT is exactly "1". A code such as 2
                // leaves no error message, although ReturnObject has already been set to the
                // table.
                if (loQuery.Parameters[1].Value.ToString() == "1")
                    lResult.AddErrorMessage(loQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // ReturnObject may already hold a table if the exception was thrown while reading
                // the status parameters after execution.
                lResult.OperationException = new SerializableException(ex);
            }			

            return lResult;
        }

        /// <summary>
        /// Looks up a single product by id through the same SEL_PRODUCTS call as the filtered List.
        /// It always runs unpaged and leaves every other filter DBNull.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, int pPRD_ID)
        {
            OperationResult lResult = new OperationResult();
            List<IDataParameter> laPrms = new List<IDataParameter>();

            int liResult = 0;
            string lsResultMsg = string.Empty;
            DataTable loDtProducts = null;

            DataBase loDb = Instance.CreateDatabase(pConnInfo);

            try
            {
                // The parameter list has the same layout as the filtered List, so the index-based
                // status check below works the same way.
                SqlQuery loQuery = new SqlQuery(loDb, "SEL_PRODUCTS");

                IDataParameter loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                loPrm.ParameterName = "P_PROC_VERSION";
                loPrm.Direction = ParameterDirection.Input;
                loPrm.Value = "11001";
                laPrms.Add(loPrm);

                loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                loPrm.ParameterName = "P_RESULT";
                loPrm.Direction = ParameterDirection.Output;
                loPrm.Value = liResult;
                laPrms.Add(loPrm);

                loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.VarChar;
                ((OracleParameter)loPrm).Size = 1000;
                loPrm.ParameterName = "P_RESULT_MSG";
                loPrm.Direction = ParameterDirection.Output;
                loPrm.Value = lsResultMsg;
                laPrms.Add(loPrm);

                // The id is sent directly as an int. No DBToDecimal conversion is applied here.
                loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                loPrm.ParameterName = "P_PRD_ID";
                loPrm.Direction = ParameterDirection.Input;
                loPrm.Value = pPRD_ID;
                laPrms.Add(loPrm);

                // Short description, status and type id are fixed to DBNull. This is the same
                // value the filtered overload sends when those keys are missing.
                loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.VarChar;
                loPrm.ParameterName = "P_PRD_DESCSHORT";
                loPrm.Direction = ParameterDirection.Input;
                loPrm.Value = DBNull.Value;
                laPrms.Add(loPrm);

                loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.VarChar;
                loPrm.ParameterName = "P_PRD_STATUS";
                loPrm.Direction = ParameterDirection.Input;
                loPrm.Value = DBNull.Value;
                laPrms.Add(loPrm);

                loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.UInt32;
                loPrm.ParameterName = "P_PRDT_ID";
                loPrm.Direction = ParameterDirection.Input;
                loPrm.Value = DBNull.Value;
                laPrms.Add(loPrm);

                // loDtProducts is still null at this point. The table is actually obtained from
                // the return value of ExecuteDataTableProc on the next executed line.
                loPrm = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loPrm).OracleType = OracleType.Cursor;
                loPrm.ParameterName = "P_CUR";
                loPrm.Direction = ParameterDirection.Output;
                loPrm.Value = loDtProducts;
                laPrms.Add(loPrm);

                loQuery.Parameters.AddRange(laPrms);

                // This is the unpaged execution. No sort expression is applied to the rows.
                loDtProducts = loQuery.ExecuteDataTableProc();

                lResult.ReturnObject = loDtProducts;

                // As in the filtered List, only a P_RESULT of "1" adds P_RESULT_MSG as an error.
                // The table is returned in ReturnObject either way.
                if (loQuery.Parameters[1].Value.ToString() == "1")
                    lResult.AddErrorMessage(loQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }
    }
}
