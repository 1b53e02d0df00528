/*
 * Wraps a set of Oracle stored procedures for operator records in static methods. Each method
 * builds a parameter list, runs one procedure and packages the outcome in an OperationResult.
 * Every method opens a DataBase from the given ConnectionInfo and creates a SqlQuery bound to a
 * procedure name. It then adds parameters in a fixed order that starts with a version constant, a
 * numeric result flag and a result message. After execution the flag and message are read back by
 * position, so that leading trio must stay at indexes 0 to 2. List, Get and ExportOperator store
 * the procedure's table in ReturnObject, while the rest only report status.
 */
using CYREVIA.Framework.DataBase;

using System;
using System.Data;
using System.Collections.Generic;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Class RegistrationOperatorDo.
    /// </summary>
    public static class RegistrationOperatorDo
    {
        /// <summary>
        /// Lists the specified connection information.
        /// </summary>
        /// <param name="pConnInfo">The connection information.</param>
        /// <param name="pFieldValues">The field values.</param>
        /// <param name="pPageSize">Size of the page.</param>
        /// <param name="pRowCount">The row count.</param>
        /// <param name="pTotalCount">The total count.</param>
        /// <returns>OperationResult.</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPageSize, int pRowCount, out int pTotalCount)
        {
            // Pages through the rows returned by WSCH_LISTOPERATOREMAIL, optionally narrowed by
            // the _PRV_ID and _CIT_ID entries of pFieldValues. pPageSize acts as a 1-based page
            // index and pRowCount as the number of rows per page. The procedure's total row count
            // comes back through pTotalCount, which stays 0 whenever anything throws before it is
            // parsed.
            OperationResult loOResult = new OperationResult();
            List<IDataParameter> loParameters = new List<IDataParameter>();
            // Only seeds the initial value of the P_RESULT_MSG output parameter; the message
            // actually reported is read back from the parameter after execution.
            String lsErrorMessage = String.Empty;

            // The database object is created before the try, so a failure here reaches the caller
            // as an exception rather than being stored in the result.
            DataBase loDB = Instance.CreateDatabase(pConnInfo);
            // Zero-based offset of the first row on the requested page. With pPageSize 3 and
            // pRowCount 20 this gives (3 - 1) * 20 = 40, and page 1 always gives 0. A pPageSize of
            // 0 yields a negative offset, which is passed on unchanged.
            Int32 lsStartRow = (pPageSize - 1) * pRowCount;
            // Holds the parsed total until the end so the out parameter is assigned once, on both
            // the success path and the exception path.
            Int32 lTotalCount = 0;

            try
            {

                // The procedure name given here is the only thing that distinguishes this call
                // from the other methods' calls; the parameter list built below must match what
                // that procedure expects.
                SqlQuery loQuery = new SqlQuery(loDB, "WSCH_LISTOPERATOREMAIL");
                IDataParameter loParameter;

                // Procedure version constant, sent as the first parameter; every method in this
                // class sends the same value.
                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PROC_VERSION";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = 15001;
                loParameters.Add(loParameter);

                // Output status flag. After execution a value whose text is "1" is treated as
                // failure; any other value, including an empty one, counts as success.
                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_RESULT";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = 0;
                loParameters.Add(loParameter);

                // Output message paired with the flag. The Size of 1000 declares the buffer length
                // for the returned text, which a variable-length output string needs before the
                // call.
                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)loParameter).Size = 1000;
                loParameter.ParameterName = "P_RESULT_MSG";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = lsErrorMessage;
                loParameters.Add(loParameter);

                // Optional filter. A missing key sends NULL. A present key is converted through
                // its text with Int32.Parse, so "12" becomes 12, while a non-numeric value or a
                // null entry throws and is caught below.
                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PRV_ID";
                loParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DataObjectsTd.RegistrationOperatorTd._PRV_ID))
                    loParameter.Value = Int32.Parse(pFieldValues[DataObjectsTd.RegistrationOperatorTd._PRV_ID].ToString());
                else
                    loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_CIT_ID";
                loParameter.Direction = ParameterDirection.Input;
                // Handled the same way as _PRV_ID: absent means NULL, present means parsed as an
                // integer from its text.
                if (pFieldValues.ContainsKey(DataObjectsTd.RegistrationOperatorTd._CIT_ID))
                    loParameter.Value = Int32.Parse(pFieldValues[DataObjectsTd.RegistrationOperatorTd._CIT_ID].ToString());
                else
                    loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PAGE_SIZE";
                loParameter.Direction = ParameterDirection.Input;
                // P_PAGE_SIZE takes pRowCount, the rows per page, not pPageSize.
                loParameter.Value = pRowCount;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PAGE_NUMBER";
                loParameter.Direction = ParameterDirection.Input;
                // P_PAGE_NUMBER receives the row offset computed above rather than a page index,
                // so for page 3 of 20 rows the procedure is handed 40.
                loParameter.Value = lsStartRow;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_TOTAL_COUNT";
                loParameter.Direction = ParameterDirection.Output;
                // Output for the total number of matching rows; it is read back by position after
                // execution, not by name.
                loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                loParameter.ParameterName = "P_ORDER";
                loParameter.Direction = ParameterDirection.Input;
                // No sort order is ever supplied from this method; NULL leaves ordering to the
                // procedure.
                loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Cursor;
                // Output cursor that carries the page of rows back from the procedure.
                loParameter.ParameterName = "P_CURSOR";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                // The whole list is added at once, and its order fixes the indexes used below: 1
                // is P_RESULT, 2 is P_RESULT_MSG and 7 is P_TOTAL_COUNT. Inserting or reordering a
                // parameter shifts these, and the code then reads a different parameter with no
                // error.
                loQuery.Parameters.AddRange(loParameters);
                
                // The table is stored before the total is parsed. If parsing then fails, the
                // result holds both the rows and an exception.
                loOResult.ReturnObject = loQuery.ExecuteDataTableProc();
                // If the procedure leaves the total as NULL, DBNull's text is empty and
                // Int32.Parse throws. The status check below is then skipped and pTotalCount stays
                // 0.
                lTotalCount = Int32.Parse(loQuery.Parameters[7].Value.ToString());

                // A failing status adds the procedure's own message to the result; the table stays
                // in ReturnObject either way.
                if (loQuery.Parameters[1].Value.ToString() == "1")
                {
                    loOResult.AddErrorMessage(loQuery.Parameters[2].Value.ToString());
                }
            }
            catch (Exception loException)
            {
                // Exceptions from parsing input fields, running the procedure or reading outputs
                // are wrapped and stored rather than rethrown. Callers must therefore inspect
                // OperationException as well as the error messages.
                loOResult.OperationException = new SerializableException(loException);
            }
            pTotalCount = lTotalCount;
            return loOResult;

        }

        /// <summary>
        /// Inserts the specified connection information.
        /// </summary>
        /// <param name="pConnInfo">The connection information.</param>
        /// <param name="pFieldValues">The field values.</param>
        /// <returns>OperationResult.</returns>
        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {

            // Inserts one operator through WSCH_INSERTOPERATOR from the fields present in
            // pFieldValues. Every field is optional: an absent key is sent as NULL. The method
            // reports only success or failure and puts nothing in ReturnObject.
            OperationResult loOResult = new OperationResult();
            List<IDataParameter> loParameters = new List<IDataParameter>();
            String lsErrorMessage = String.Empty;

            // As in List, creating the database object sits outside the try, so its failures
            // propagate to the caller.
            DataBase loDB = Instance.CreateDatabase(pConnInfo);

            try
            {

                SqlQuery loQuery = new SqlQuery(loDB, "WSCH_INSERTOPERATOR");
                IDataParameter loParameter;

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.UInt32;
                loParameter.ParameterName = "P_PROC_VERSION";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = 15001;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.UInt32;
                loParameter.ParameterName = "P_RESULT";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = 0;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)loParameter).Size = 1000;
                loParameter.ParameterName = "P_RESULT_MSG";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = lsErrorMessage;
                loParameters.Add(loParameter);

                // Text fields are sent as the ToString of the stored value, so a non-string value
                // arrives as its text form. A key that is present but holds null throws inside the
                // try and ends up as OperationException.
                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                loParameter.ParameterName = "P_PRO_NAME";
                loParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DataObjectsTd.RegistrationOperatorTd._PRO_NAME))
                    loParameter.Value = pFieldValues[DataObjectsTd.RegistrationOperatorTd._PRO_NAME].ToString();
                else
                    loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                loParameter.ParameterName = "P_PRO_LOGIN";
                loParameter.Direction = ParameterDirection.Input;
                // Same absent-means-NULL rule as the name field.
                if (pFieldValues.ContainsKey(DataObjectsTd.RegistrationOperatorTd._PRO_LOGIN))
                    loParameter.Value = pFieldValues[DataObjectsTd.RegistrationOperatorTd._PRO_LOGIN].ToString();
                else
                    loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                loParameter.ParameterName = "P_PRO_PASSWORD";
                loParameter.Direction = ParameterDirection.Input;
                // The password text is forwarded exactly as it sits in the field collection.
                if (pFieldValues.ContainsKey(DataObjectsTd.RegistrationOperatorTd._PRO_PASSWORD))
                    loParameter.Value = pFieldValues[DataObjectsTd.RegistrationOperatorTd._PRO_PASSWORD].ToString();
                else
                    loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                loParameter.ParameterName = "P_PRO_DOCNBR";
                loParameter.Direction = ParameterDirection.Input;
                // Sent as text, so a document number with leading zeros keeps them.
                if (pFieldValues.ContainsKey(DataObjectsTd.RegistrationOperatorTd._PRO_DOCNBR))
                    loParameter.Value = pFieldValues[DataObjectsTd.RegistrationOperatorTd._PRO_DOCNBR].ToString();
                else
                    loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                loParameter.ParameterName = "P_PRO_FUNCTION";
                loParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DataObjectsTd.RegistrationOperatorTd._PRO_FUNCTION))
                    loParameter.Value = pFieldValues[DataObjectsTd.RegistrationOperatorTd._PRO_FUNCTION].ToString();
                else
                    loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                // Numeric fields go through Int32.Parse on their text, so "7" becomes 7, while
                // "7.5" or an empty string throws and is recorded on the result.
                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_SG_GROUPID";
                loParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DataObjectsTd.RegistrationOperatorTd._SG_GROUPID))
                    loParameter.Value = Int32.Parse(pFieldValues[DataObjectsTd.RegistrationOperatorTd._SG_GROUPID].ToString());
                else
                    loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                loParameter.ParameterName = "P_PRO_STATUS";
                loParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DataObjectsTd.RegistrationOperatorTd._PRO_STATUS))
                    loParameter.Value = pFieldValues[DataObjectsTd.RegistrationOperatorTd._PRO_STATUS].ToString();
                else
                    loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                // The registration date is parsed from text with DateTime.Parse under the current
                // culture. The same string can therefore parse to different dates, or fail, on
                // machines with different date formats.
                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.DateTime;
                loParameter.ParameterName = "P_PRO_REGDATE";
                loParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DataObjectsTd.RegistrationOperatorTd._PRO_REGDATE))
                    loParameter.Value = DateTime.Parse(pFieldValues[DataObjectsTd.RegistrationOperatorTd._PRO_REGDATE].ToString());
                else
                    loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                loParameter.ParameterName = "P_PRO_REGUSER";
                loParameter.Direction = ParameterDirection.Input;
                // The registering user name is taken from the field collection here, whereas the
                // later methods receive it as an argument.
                if (pFieldValues.ContainsKey(DataObjectsTd.RegistrationOperatorTd._PRO_REGUSER))
                    loParameter.Value = pFieldValues[DataObjectsTd.RegistrationOperatorTd._PRO_REGUSER].ToString();
                else
                    loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PRV_ID";
                loParameter.Direction = ParameterDirection.Input;
                // Parsed and made optional like the group identifier above.
                if (pFieldValues.ContainsKey(DataObjectsTd.RegistrationOperatorTd._PRV_ID))
                    loParameter.Value = Int32.Parse(pFieldValues[DataObjectsTd.RegistrationOperatorTd._PRV_ID].ToString());
                else
                    loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);



                // Output slot named P_PRO_ID, added last so that indexes 1 and 2 still hold the
                // status pair.
                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PRO_ID";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                loQuery.Parameters.AddRange(loParameters);
                // No rows are read; only the status outputs are inspected afterwards.
                loQuery.ExecuteNonQueryProc();

                // "1" means failure, and the message at index 2 becomes an error message on the
                // result.
                if (loQuery.Parameters[1].Value.ToString() == "1")
                {
                    loOResult.AddErrorMessage(loQuery.Parameters[2].Value.ToString());
                }
            }
            catch (Exception loException)
            {
                // Parsing failures in any input field land here too, because all conversions run
                // inside the try before the procedure is called.
                loOResult.OperationException = new SerializableException(loException);
            }
            return loOResult;

        }

        /// <summary>
        /// Gets the specified connection information.
        /// </summary>
        /// <param name="pConnInfo">The connection information.</param>
        /// <param name="pFieldValues">The field values.</param>
        /// <returns>OperationResult.</returns>
        public static OperationResult Get(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // Fetches rows from WSCH_GETOPERATOREMAIL for an optional _PRV_ID and returns the
            // procedure's table in ReturnObject.
            OperationResult loOResult = new OperationResult();
            List<IDataParameter> loParameters = new List<IDataParameter>();
            String lsErrorMessage = String.Empty;

            DataBase loDB = Instance.CreateDatabase(pConnInfo);

            try
            {

                // Only five parameters are sent to this procedure: the status trio, the filter and
                // the cursor.
                SqlQuery loQuery = new SqlQuery(loDB, "WSCH_GETOPERATOREMAIL");
                IDataParameter loParameter;

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PROC_VERSION";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = 15001;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_RESULT";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = 0;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)loParameter).Size = 1000;
                loParameter.ParameterName = "P_RESULT_MSG";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = lsErrorMessage;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PRV_ID";
                loParameter.Direction = ParameterDirection.Input;
                // When _PRV_ID is absent, the procedure receives NULL instead of this method
                // raising an error, so the rows returned in that case are decided by the
                // procedure.
                if (pFieldValues.ContainsKey(DataObjectsTd.RegistrationOperatorTd._PRV_ID))
                    loParameter.Value = Int32.Parse(pFieldValues[DataObjectsTd.RegistrationOperatorTd._PRV_ID].ToString());
                else
                    loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                // The cursor follows P_PRV_ID as the fifth parameter; nothing reads it by index
                // here.
                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Cursor;
                loParameter.ParameterName = "P_CURSOR";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);

                loQuery.Parameters.AddRange(loParameters);
                // Unlike List, no output besides the status pair is read, so a NULL total cannot
                // make this method throw after execution.
                loOResult.ReturnObject = loQuery.ExecuteDataTableProc();


                // The table is kept in ReturnObject even when the status reports failure.
                if (loQuery.Parameters[1].Value.ToString() == "1")
                {
                    loOResult.AddErrorMessage(loQuery.Parameters[2].Value.ToString());
                }
            }
            catch (Exception loException)
            {
                loOResult.OperationException = new SerializableException(loException);
            }
            return loOResult;

        }
        /// <summary>
        /// Blocks the period.
        /// </summary>
        /// <param name="pConnInfo">The connection information.</param>
        /// <param name="pUserName">Name of the user.</param>
        /// <param name="pRegdate">The regdate.</param>
        /// <param name="pCitId">The cit identifier.</param>
        /// <returns>OperationResult.</returns>
        internal static OperationResult BlockPeriod(ConnectionInfo pConnInfo, String pUserName, DateTime pRegdate, int pCitId)
        {
            // Calls WSCH_BLOCKUSERPERIOD with the acting user name, a registration date and an
            // optional pCitId, and reports only status. Inputs arrive as typed arguments, so no
            // text parsing can fail before execution.
            OperationResult loOResult = new OperationResult();
            List<IDataParameter> loParameters = new List<IDataParameter>();
            String lsErrorMessage = String.Empty;

            DataBase loDB = Instance.CreateDatabase(pConnInfo);

            try
            {

                // The status trio is built exactly as in the other methods, keeping the flag at
                // index 1 and the message at index 2.
                SqlQuery loQuery = new SqlQuery(loDB, "WSCH_BLOCKUSERPERIOD");
                IDataParameter loParameter;

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PROC_VERSION";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = 15001;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_RESULT";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = 0;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)loParameter).Size = 1000;
                loParameter.ParameterName = "P_RESULT_MSG";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = lsErrorMessage;
                loParameters.Add(loParameter);


                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                loParameter.ParameterName = "P_PRO_REGUSER";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = pUserName;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.DateTime;
                loParameter.ParameterName = "P_PRO_REGDATE";
                loParameter.Direction = ParameterDirection.Input;
                // pRegdate is passed as a DateTime value, so no culture-dependent parsing is
                // involved, unlike Insert.
                loParameter.Value = pRegdate;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_CIT_ID";
                loParameter.Direction = ParameterDirection.Input;
                // 0 is treated as no value and sent as NULL, so the identifier 0 itself never
                // reaches the procedure; any other number, including a negative one, is passed as
                // is. The cast to object gives both branches of the conditional a common type,
                // without which the expression does not compile.
                loParameter.Value = pCitId == 0 ? DBNull.Value : (object)pCitId;
                loParameters.Add(loParameter);



                loQuery.Parameters.AddRange(loParameters);
                // Runs without reading rows; only the two status outputs matter afterwards.
                loQuery.ExecuteNonQueryProc();

                if (loQuery.Parameters[1].Value.ToString() == "1")
                {
                    loOResult.AddErrorMessage(loQuery.Parameters[2].Value.ToString());
                }
            }
            catch (Exception loException)
            {
                // Exceptions are wrapped into OperationException, as in List, Insert and Get.
                loOResult.OperationException = new SerializableException(loException);
            }
            return loOResult;

        }

        /// <summary>
        /// Unblocks the operator.
        /// </summary>
        /// <param name="pConnInfo">The connection information.</param>
        /// <param name="pProId">The pro identifier.</param>
        /// <param name="pUserName">Name of the user.</param>
        /// <param name="pRegdate">The regdate.</param>
        /// <returns>OperationResult.</returns>
        internal static OperationResult UnblockOperator(ConnectionInfo pConnInfo, int pProId, String pUserName, DateTime pRegdate)
        {
            // Calls WSCH_UNBLOCKUSER for the operator identified by pProId, together with the
            // acting user and date.
            OperationResult loOResult = new OperationResult();
            List<IDataParameter> loParameters = new List<IDataParameter>();
            String lsErrorMessage = String.Empty;

            DataBase loDB = Instance.CreateDatabase(pConnInfo);

            try
            {

                SqlQuery loQuery = new SqlQuery(loDB, "WSCH_UNBLOCKUSER");
                IDataParameter loParameter;

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PROC_VERSION";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = 15001;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_RESULT";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = 0;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)loParameter).Size = 1000;
                loParameter.ParameterName = "P_RESULT_MSG";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = lsErrorMessage;
                loParameters.Add(loParameter);


                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PRO_ID";
                loParameter.Direction = ParameterDirection.Input;
                // pProId is sent unconditionally, so 0 reaches the procedure as 0. This differs
                // from the pCitId arguments elsewhere, where 0 becomes NULL.
                loParameter.Value = pProId;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                loParameter.ParameterName = "P_PRO_REGUSER";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = pUserName;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.DateTime;
                loParameter.ParameterName = "P_PRO_REGDATE";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = pRegdate;
                loParameters.Add(loParameter);

                loQuery.Parameters.AddRange(loParameters);
                // Only the status flag and message are inspected after this call.
                loQuery.ExecuteNonQueryProc();

                // The flag and message sit at indexes 1 and 2 here too, because the three leading
                // parameters are added first.
                if (loQuery.Parameters[1].Value.ToString() == "1")
                {
                    loOResult.AddErrorMessage(loQuery.Parameters[2].Value.ToString());
                }
            }
            catch (Exception loException)
            {
                loOResult.OperationException = new SerializableException(loException);
            }
            return loOResult;

        }

        /// <summary>
        /// Resets the password.
        /// </summary>
        /// <param name="pConnInfo">The connection information.</param>
        /// <param name="pPrvId">The PRV identifier.</param>
        /// <param name="pUserName">Name of the user.</param>
        /// <param name="pRegdate">The regdate.</param>
        /// <returns>OperationResult.</returns>
        internal static OperationResult ResetPassword(ConnectionInfo pConnInfo, int pPrvId, String pUserName, DateTime pRegdate)
        {
            // Calls WSCH_RESETUSERPASSWORD for pPrvId with the acting user and date. Unlike List,
            // Insert, Get, BlockPeriod, UnblockOperator and ExportOperator, it turns exceptions
            // into plain error messages instead of setting OperationException.
            OperationResult loOResult = new OperationResult();
            // The message list is created before the try so the catch block can append to a list
            // that this method has itself put in place.
            loOResult.ErrorMessages = new List<string>();
            List<IDataParameter> loParameters = new List<IDataParameter>();
            String lsErrorMessage = String.Empty;

            DataBase loDB = Instance.CreateDatabase(pConnInfo);

            try
            {

                SqlQuery loQuery = new SqlQuery(loDB, "WSCH_RESETUSERPASSWORD");
                IDataParameter loParameter;

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PROC_VERSION";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = 15001;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_RESULT";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = 0;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)loParameter).Size = 1000;
                loParameter.ParameterName = "P_RESULT_MSG";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = lsErrorMessage;
                loParameters.Add(loParameter);


                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PRV_ID";
                loParameter.Direction = ParameterDirection.Input;
                // pPrvId is always sent as a number, so 0 is passed as 0 rather than NULL.
                loParameter.Value = pPrvId;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                loParameter.ParameterName = "P_PRO_REGUSER";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = pUserName;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.DateTime;
                loParameter.ParameterName = "P_PRO_REGDATE";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = pRegdate;
                loParameters.Add(loParameter);

                loQuery.Parameters.AddRange(loParameters);
                // A non-query call; success or failure is judged solely from the status outputs.
                loQuery.ExecuteNonQueryProc();

                if (loQuery.Parameters[1].Value.ToString() == "1")
                {
                    // Procedure-reported failures and caught exceptions both end up in the same
                    // error message list in this method.
                    loOResult.AddErrorMessage(loQuery.Parameters[2].Value.ToString());
                }
            }
            catch (Exception loException)
            {
                // Only the exception's message is kept; its type and stack trace are dropped and
                // OperationException is not set here. Callers of this method must therefore rely
                // on the error messages alone.
                loOResult.ErrorMessages.Add(loException.Message);
            }
            return loOResult;

        }

        /// <summary>
        /// Inserts the director.
        /// </summary>
        /// <param name="pConnInfo">The connection information.</param>
        /// <param name="pPrvId">The PRV identifier.</param>
        /// <param name="pPassword">The password.</param>
        /// <param name="pUserName">Name of the user.</param>
        /// <param name="pRegdate">The regdate.</param>
        /// <returns>OperationResult.</returns>
        internal static OperationResult InsertDirector(ConnectionInfo pConnInfo, int pPrvId, String pPassword, String pUserName, DateTime pRegdate)
        {
            // Calls WSCH_INSERTDIRECTOR for pPrvId with a password, the acting user and the date.
            // Like ResetPassword, it reports exceptions only as error messages.
            OperationResult loOResult = new OperationResult();
            // Created up front for the same reason as in ResetPassword: the catch block appends to
            // it directly.
            loOResult.ErrorMessages = new List<string>();
            List<IDataParameter> loParameters = new List<IDataParameter>();
            String lsErrorMessage = String.Empty;

            DataBase loDB = Instance.CreateDatabase(pConnInfo);

            try
            {

                SqlQuery loQuery = new SqlQuery(loDB, "WSCH_INSERTDIRECTOR");
                IDataParameter loParameter;

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PROC_VERSION";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = 15001;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_RESULT";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = 0;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)loParameter).Size = 1000;
                loParameter.ParameterName = "P_RESULT_MSG";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = lsErrorMessage;
                loParameters.Add(loParameter);


                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PRV_ID";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = pPrvId;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                loParameter.ParameterName = "P_PRO_PASSWORD";
                loParameter.Direction = ParameterDirection.Input;
                // The password is forwarded as received; this method applies no transformation to
                // it.
                loParameter.Value = pPassword;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                loParameter.ParameterName = "P_PRO_REGUSER";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = pUserName;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.DateTime;
                loParameter.ParameterName = "P_PRO_REGDATE";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = pRegdate;
                loParameters.Add(loParameter);

                loQuery.Parameters.AddRange(loParameters);
                // Runs without reading rows; the outcome is taken from the status flag at index 1.
                loQuery.ExecuteNonQueryProc();

                if (loQuery.Parameters[1].Value.ToString() == "1")
                {
                    loOResult.AddErrorMessage(loQuery.Parameters[2].Value.ToString());
                }
            }
            catch (Exception loException)
            {
                // Exception text joins the list alongside any procedure message, with
                // OperationException left unset by this method.
                loOResult.ErrorMessages.Add(loException.Message);
            }
            return loOResult;

        }

        /// <summary>
        /// Generates all password.
        /// </summary>
        /// <param name="pConnInfo">The connection information.</param>
        /// <param name="pUserName">Name of the user.</param>
        /// <param name="pRegdate">The regdate.</param>
        /// <param name="pCitId">The cit identifier.</param>
        /// <returns>OperationResult.</returns>
        internal static OperationResult GenerateAllPassword(ConnectionInfo pConnInfo, String pUserName, DateTime pRegdate, int pCitId)
        {
            // Calls WSCH_PASSWORDOPERATOR with the acting user, the date and an optional pCitId.
            // Like ResetPassword, it records exceptions as error messages.
            OperationResult loOResult = new OperationResult();
            loOResult.ErrorMessages = new List<string>();
            List<IDataParameter> loParameters = new List<IDataParameter>();
            String lsErrorMessage = String.Empty;

            DataBase loDB = Instance.CreateDatabase(pConnInfo);

            try
            {

                // No identifier of a single operator is sent to this procedure, only the user,
                // date and optional pCitId below.
                SqlQuery loQuery = new SqlQuery(loDB, "WSCH_PASSWORDOPERATOR");
                IDataParameter loParameter;

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PROC_VERSION";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = 15001;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_RESULT";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = 0;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)loParameter).Size = 1000;
                loParameter.ParameterName = "P_RESULT_MSG";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = lsErrorMessage;
                loParameters.Add(loParameter);


                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                loParameter.ParameterName = "P_PRO_REGUSER";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = pUserName;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.DateTime;
                loParameter.ParameterName = "P_PRO_REGDATE";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = pRegdate;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_CIT_ID";
                loParameter.Direction = ParameterDirection.Input;
                // Same 0-to-NULL rule as in BlockPeriod and ExportOperator.
                loParameter.Value = pCitId == 0 ? DBNull.Value : (object)pCitId;
                loParameters.Add(loParameter);

                loQuery.Parameters.AddRange(loParameters);
                // Only the status outputs are inspected after execution.
                loQuery.ExecuteNonQueryProc();

                if (loQuery.Parameters[1].Value.ToString() == "1")
                {
                    loOResult.AddErrorMessage(loQuery.Parameters[2].Value.ToString());
                }
            }
            catch (Exception loException)
            {
                // As in ResetPassword, the exception is reduced to its message text.
                loOResult.ErrorMessages.Add(loException.Message);
            }
            return loOResult;

        }

        /// <summary>
        /// Exports the operator.
        /// </summary>
        /// <param name="pConnInfo">The connection information.</param>
        /// <param name="pCitId">The cit identifier.</param>
        /// <returns>OperationResult.</returns>
        internal static OperationResult ExportOperator(ConnectionInfo pConnInfo, int pCitId)
        {
            // Calls WSCH_EXPORTUSERS, optionally narrowed by pCitId, and returns the procedure's
            // table in ReturnObject.
            OperationResult loOResult = new OperationResult();
            List<IDataParameter> loParameters = new List<IDataParameter>();
            String lsErrorMessage = String.Empty;

            DataBase loDB = Instance.CreateDatabase(pConnInfo);

            try
            {

                SqlQuery loQuery = new SqlQuery(loDB, "WSCH_EXPORTUSERS");
                IDataParameter loParameter;

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_PROC_VERSION";
                loParameter.Direction = ParameterDirection.Input;
                loParameter.Value = 15001;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_RESULT";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = 0;
                loParameters.Add(loParameter);

                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)loParameter).Size = 1000;
                loParameter.ParameterName = "P_RESULT_MSG";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = lsErrorMessage;
                loParameters.Add(loParameter);

                // The cursor is added before P_CIT_ID here, so positions after index 2 differ from
                // List and Get. Only indexes 1 and 2 are read, so the status check is unaffected.
                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Cursor;
                loParameter.ParameterName = "P_CURSOR";
                loParameter.Direction = ParameterDirection.Output;
                loParameter.Value = DBNull.Value;
                loParameters.Add(loParameter);


                loParameter = loQuery.DataBase.CreateParameter();
                ((OracleParameter)loParameter).OracleType = OracleType.Number;
                loParameter.ParameterName = "P_CIT_ID";
                loParameter.Direction = ParameterDirection.Input;
                // A pCitId of 0 sends NULL, leaving the procedure to decide what a missing value
                // selects.
                loParameter.Value = pCitId == 0 ? DBNull.Value : (object)pCitId;
                loParameters.Add(loParameter);



                loQuery.Parameters.AddRange(loParameters);
                // The table is stored before the status is checked, so it is returned even when
                // the flag reports failure.
                loOResult.ReturnObject = loQuery.ExecuteDataTableProc();

                if (loQuery.Parameters[1].Value.ToString() == "1")
                {
                    loOResult.AddErrorMessage(loQuery.Parameters[2].Value.ToString());
                }
            }
            catch (Exception loException)
            {
                // Exceptions are wrapped into OperationException here, matching List and Get
                // rather than the password methods.
                loOResult.OperationException = new SerializableException(loException);
            }
            return loOResult;

        }
    }
}
