/*
 * Wraps Oracle stored procedure calls for one table behind static methods that report success or
 * failure through a returned OperationResult instead of throwing. Insert and Update run inside a
 * caller-supplied Transaction, and List runs either inside a Transaction or on a database built
 * from a ConnectionInfo. Each method builds an ordered list of parameters: position 0 is a fixed
 * procedure version, position 1 the numeric result code and position 2 the result message. It then
 * executes the procedure and reads those outputs back by index. Field values come from a
 * DataFieldCollection keyed by the column constants of UseRestGroupsXPerUseTypesTd, and no state
 * is kept between calls, since every method creates its own SqlQuery and parameter list.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Collections.Generic;
using System.Data;
using OracleClient = System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// The class has no fields, so calls can be made in any order. Each call's outcome exists only
    /// in the OperationResult it returns.
    /// </summary>
    public static class UseRestGroupsXPerUseTypesDo
    {
        #region Operations (INSERT/UPDATE/SELECT) Methods

        /// <summary>
        /// Inserts UseRestGroupsXPerUseTypes value
        /// </summary>
        /// <param name="pValues">The p values.</param>
        /// <param name="pTransaction">The p transaction.</param>
        /// <returns>OperationResult</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction)
        {
            // The result is tagged with the table name and this class's name. The procedure only
            // runs when this new result reports IsValid; otherwise it is returned as built and
            // nothing is executed.
            OperationResult lSerializableOperationResult = new OperationResult(UseRestGroupsXPerUseTypesTd.TableName, "UseRestGroupsXPerUseTypesDo");
            IDataParameter lParameter;
            List<IDataParameter> lParameters = new List<IDataParameter>();
            SqlQuery lProc = null;

            if (lSerializableOperationResult.IsValid)
            {
                try
                {
                    // The call is bound to the caller's transaction, so committing or rolling back
                    // the inserted row is left to whoever owns pTransaction.
                    lProc = new SqlQuery(pTransaction, "INS_USERESTGROUPSXPERUSETYPES");

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                    // Every method in this class sends the same version value as text into a
                    // UInt32 parameter at index 0, and it is never read back.
                    lParameter.ParameterName = "P_PROC_VERSION";

                    lParameter.Direction = ParameterDirection.Input;

                    lParameter.Value = "11001";

                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                    // P_RESULT must stay at index 1, because the check after execution reads the
                    // result code by position. It starts at 0 and is overwritten by the procedure.
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;


                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.VarChar;
                    ((OracleClient.OracleParameter)lParameter).Size = 200;
                    // P_RESULT_MSG sits at index 2 and is the error text recorded on failure. Here
                    // it is capped at 200 characters, while the List methods allow 1000.
                    lParameter.ParameterName = "P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;


                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                    // In Insert, P_URGPUT_ID is an output at index 3. Its value after execution
                    // becomes ReturnObject when the result code is "0".
                    lParameter.ParameterName = "P_URGPUT_ID";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;


                    lParameters.Add(lParameter);


                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_URG_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    // Insert reads all six field values straight from pValues with no ContainsKey
                    // check, unlike Update, so every field is expected to be present. Whatever
                    // fails while reading a value ends in the catch below. Values are sent as
                    // their ToString() text even though the parameter is declared UInt32.
                    lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._URG_ID].ToString();


                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_PUT_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._PUT_ID].ToString();


                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_URGPUT_PERUSELIMIT";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._URGPUT_PERUSELIMIT].ToString();


                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.Char;
                    lParameter.ParameterName = "P_URGPUT_STATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    // Status is declared as Char and sent as the field's text.
                    lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._URGPUT_STATUS].ToString();


                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.DateTime;
                    lParameter.ParameterName = "P_URGPUT_REGDATE";
                    lParameter.Direction = ParameterDirection.Input;
                    // The registration date goes through DBToDateTime, not ToString, to match the
                    // DateTime parameter type.
                    lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._URGPUT_REGDATE].DBToDateTime();


                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.VarChar;
                    lParameter.ParameterName = "P_URGPUT_REGUSER";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._URGPUT_REGUSER].ToString();


                    lParameters.Add(lParameter);

                    // Parameters are added in list order, so indexes 1, 2 and 3 used below mean
                    // P_RESULT, P_RESULT_MSG and P_URGPUT_ID. Adding a parameter ahead of them
                    // would shift every index read after execution.
                    lProc.Parameters.AddRange(lParameters);
                    lProc.ExecuteNonQueryProc();

                    // Any result code other than "0" counts as failure. For example, code 1 adds
                    // the index 2 message as an error and leaves ReturnObject unset, while code 0
                    // copies the P_URGPUT_ID output into ReturnObject.
                    if (lProc.Parameters[1].Value.ToString() != "0")
                        lSerializableOperationResult.AddErrorMessage(lProc.Parameters[2].Value.ToString());
                    else
                        lSerializableOperationResult.ReturnObject = lProc.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    // Exceptions from casting, building parameters or executing are wrapped and
                    // stored rather than rethrown. Callers must therefore check OperationException
                    // as well as the error messages.
                    lSerializableOperationResult.OperationException = new SerializableException(ex);
                }
            }
            // This single return serves the success, failure, exception and not-valid paths alike.
            return lSerializableOperationResult;
        }
        /// <summary>
        /// Updates UseRestGroupsXPerUseTypes value
        /// </summary>
        /// <param name="pValues">The p values.</param>
        /// <param name="pTransaction">The p transaction.</param>
        /// <returns>OperationResult</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Update follows the same IsValid gate as Insert: if the fresh result is not valid, no
            // parameters are built and nothing runs.
            OperationResult lSerializableOperationResult = new OperationResult(UseRestGroupsXPerUseTypesTd.TableName, "UseRestGroupsXPerUseTypesDo");
            IDataParameter lParameter;
            List<IDataParameter> lParameters = new List<IDataParameter>();
            SqlQuery lProc = null;

            if (lSerializableOperationResult.IsValid)
            {
                try
                {
                    // Like Insert, the update runs under the caller's transaction and does not
                    // commit it.
                    lProc = new SqlQuery(pTransaction, "UPD_USERESTGROUPSXPERUSETYPES");

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_PROC_VERSION";

                    lParameter.Direction = ParameterDirection.Input;

                    lParameter.Value = "11001";

                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;


                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.VarChar;
                    ((OracleClient.OracleParameter)lParameter).Size = 200;
                    lParameter.ParameterName = "P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;


                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_URGPUT_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    // In Update, P_URGPUT_ID is an input at index 3 that identifies the row. It is
                    // read without a ContainsKey check, so it is required.
                    lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._URGPUT_ID].ToString();


                    lParameters.Add(lParameter);


                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_URG_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    // URG_ID, PUT_ID and PERUSELIMIT are optional here. A missing key sends
                    // DBNull.Value instead of failing, while a key that is present is sent as its
                    // ToString() text.
                    if (pValues.ContainsKey(UseRestGroupsXPerUseTypesTd._URG_ID))
                        lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._URG_ID].ToString();
                    else
                        lParameter.Value = DBNull.Value;


                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_PUT_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(UseRestGroupsXPerUseTypesTd._PUT_ID))
                        lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._PUT_ID].ToString();
                    else
                        lParameter.Value = DBNull.Value;


                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_URGPUT_PERUSELIMIT";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(UseRestGroupsXPerUseTypesTd._URGPUT_PERUSELIMIT))
                        lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._URGPUT_PERUSELIMIT].ToString();
                    else
                        lParameter.Value = DBNull.Value;


                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.Char;
                    lParameter.ParameterName = "P_URGPUT_STATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    // Status, registration date, registration user and the update flag are read
                    // without ContainsKey checks. They are required even when the optional columns
                    // above are left out.
                    lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._URGPUT_STATUS].ToString();


                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.DateTime;
                    lParameter.ParameterName = "P_URGPUT_REGDATE";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._URGPUT_REGDATE].DBToDateTime();

                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.VarChar;
                    lParameter.ParameterName = "P_URGPUT_REGUSER";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._URGPUT_REGUSER].ToString();


                    lParameters.Add(lParameter);

                    lParameter = lProc.DataBase.CreateParameter();
                    ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.Int32;
                    lParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    // The flag is declared Int32, not UInt32 like the other numeric parameters. It
                    // is last in the list, at index 10.
                    lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._FL_UPDONLYSTATUS].ToString();

                    lParameters.Add(lParameter);

                    lProc.Parameters.AddRange(lParameters);
                    lProc.ExecuteNonQueryProc();

                    // The result code rule matches Insert. On success, ReturnObject receives the
                    // value at index 3, which in Update is the input P_URGPUT_ID, so a successful
                    // Update returns the id text the caller passed in.
                    if (lProc.Parameters[1].Value.ToString() != "0")
                        lSerializableOperationResult.AddErrorMessage(lProc.Parameters[2].Value.ToString());
                    else
                        lSerializableOperationResult.ReturnObject = lProc.Parameters[3].Value;
                }
                catch (Exception xException)
                {
                    lSerializableOperationResult.OperationException = new SerializableException(xException);
                }
            }
            return lSerializableOperationResult;
        }


        /// <summary>
        /// Selects UseRestGroupsXPerUseTypes value
        /// </summary>
        /// <param name="pConnInfo">The p conn info.</param>
        /// <param name="pValues">The p values.</param>
        /// <returns>OperationResult</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            // This result is created without a table or class name, and there is no IsValid gate,
            // so the procedure is always attempted.
            OperationResult lSerializableOperationResult = new OperationResult();

            List<IDataParameter> lParameters = new List<IDataParameter>();
            DataTable lTable = null;
            // CreateDatabase is called before the try block. An exception raised here reaches the
            // caller instead of being stored in OperationException, unlike the rest of this
            // method.
            DataBase lDataBase = Instance.CreateDatabase(pConnInfo);


            try
            {
                // Both List overloads call the same selection procedure with the same parameter
                // layout; only the source of the database differs.
                SqlQuery lProc = new SqlQuery(lDataBase, "WADM_SEL_USERESTGPXPERUSETYPES");
                IDataParameter lParameter = lProc.DataBase.CreateParameter();

                //Procedure Version
                ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                lParameter.ParameterName = "P_PROC_VERSION";

                lParameter.Direction = ParameterDirection.Input;

                lParameter.Value = "11001";

                lParameters.Add(lParameter);

                //RESULT
                lParameter = lProc.DataBase.CreateParameter();
                ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                lParameter.ParameterName = "P_RESULT";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = 0;

                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.VarChar;
                ((OracleClient.OracleParameter)lParameter).Size = 1000;
                lParameter.ParameterName = "P_RESULT_MSG";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = string.Empty;

                lParameters.Add(lParameter);

                //PROCEDURE PARAMETERS
                lParameter = lProc.DataBase.CreateParameter();
                ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                lParameter.ParameterName = "P_URG_ID";
                lParameter.Direction = ParameterDirection.Input;
                // URG_ID is read without a ContainsKey check, so it is required. Unlike Insert and
                // Update, it is converted with DBToDecimal rather than sent as text.
                lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._URG_ID].DBToDecimal();

                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                lParameter.ParameterName = "P_PUT_ID";
                lParameter.Direction = ParameterDirection.Input;
                // PUT_ID is optional: a missing key sends DBNull.Value.
                if (pValues.ContainsKey(UseRestGroupsXPerUseTypesTd._PUT_ID))
                    lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._PUT_ID].DBToDecimal();
                else
                    lParameter.Value = DBNull.Value;

                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.Cursor;
                lParameter.ParameterName = "P_CUR";
                lParameter.Direction = ParameterDirection.Output;
                // P_CUR is the cursor output and must stay last. lTable is still null when
                // assigned here, so the parameter starts empty, and the rows arrive through the
                // return value of ExecuteDataTableProc.
                lParameter.Value = lTable;
                lParameters.Add(lParameter);

                lProc.Parameters.AddRange(lParameters);

                lTable = lProc.ExecuteDataTableProc();

                // ReturnObject is set before the result code is checked. A call the procedure
                // reports as failed therefore still returns its table alongside the error message.
                lSerializableOperationResult.ReturnObject = lTable;

                // Here only a result code of exactly "1" is treated as failure. A code of 2, for
                // example, adds no error message, whereas Insert and Update would treat anything
                // other than "0" as failure.
                if (lProc.Parameters[1].Value.ToString() == "1")
                    lSerializableOperationResult.AddErrorMessage(lProc.Parameters[2].Value.ToString());
            }
            catch (Exception xException)
            {
                // Exceptions from building parameters or executing the procedure are stored in
                // OperationException. ReturnObject keeps whatever was set before the failure,
                // which is nothing if execution threw.
                lSerializableOperationResult.OperationException = new SerializableException(xException);
            }

            return lSerializableOperationResult;
        }

        /// <summary>
        /// Selects UseRestGroupsXPerUseTypes value
        /// </summary>
        /// <param name="pTransaction">The p transaction.</param>
        /// <param name="pValues">The p values.</param>
        /// <returns>OperationResult</returns>
        public static OperationResult List(Transaction pTransaction, DataFieldCollection pValues)
        {
            // This overload matches the ConnectionInfo one, except that the database comes from
            // the caller's transaction. With no CreateDatabase call outside the try, every
            // exception here is caught and stored.
            OperationResult lSerializableOperationResult = new OperationResult();

            List<IDataParameter> lParameters = new List<IDataParameter>();
            DataTable lTable = null;


            try
            {
                // The selection runs on the transaction's connection, so it reads within that
                // transaction and not on a separate connection.
                SqlQuery lProc = new SqlQuery(pTransaction, "WADM_SEL_USERESTGPXPERUSETYPES");
                IDataParameter lParameter = lProc.DataBase.CreateParameter();

                //Procedure Version
                ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                lParameter.ParameterName = "P_PROC_VERSION";

                lParameter.Direction = ParameterDirection.Input;

                lParameter.Value = "11001";

                lParameters.Add(lParameter);

                //RESULT
                lParameter = lProc.DataBase.CreateParameter();
                ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                lParameter.ParameterName = "P_RESULT";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = 0;

                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.VarChar;
                ((OracleClient.OracleParameter)lParameter).Size = 1000;
                lParameter.ParameterName = "P_RESULT_MSG";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = string.Empty;

                lParameters.Add(lParameter);

                //PROCEDURE PARAMETERS
                lParameter = lProc.DataBase.CreateParameter();
                ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                lParameter.ParameterName = "P_URG_ID";
                lParameter.Direction = ParameterDirection.Input;
                // URG_ID is required and sent through DBToDecimal, as in the other List overload.
                lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._URG_ID].DBToDecimal();

                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.UInt32;
                lParameter.ParameterName = "P_PUT_ID";
                lParameter.Direction = ParameterDirection.Input;
                // A missing PUT_ID key sends DBNull.Value.
                if (pValues.ContainsKey(UseRestGroupsXPerUseTypesTd._PUT_ID))
                    lParameter.Value = pValues[UseRestGroupsXPerUseTypesTd._PUT_ID].DBToDecimal();
                else
                    lParameter.Value = DBNull.Value;

                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                ((OracleClient.OracleParameter)lParameter).OracleType = OracleClient.OracleType.Cursor;
                lParameter.ParameterName = "P_CUR";
                lParameter.Direction = ParameterDirection.Output;
                // The cursor parameter starts with a null value, and the table comes from
                // ExecuteDataTableProc below.
                lParameter.Value = lTable;
                lParameters.Add(lParameter);

                lProc.Parameters.AddRange(lParameters);

                lTable = lProc.ExecuteDataTableProc();

                // As in the other overload, the table is attached before the result code is
                // examined, so it is present even when an error message follows.
                lSerializableOperationResult.ReturnObject = lTable;

                // Only a code of "1" records the index 2 message as an error; any other code
                // leaves the result free of error messages.
                if (lProc.Parameters[1].Value.ToString() == "1")
                    lSerializableOperationResult.AddErrorMessage(lProc.Parameters[2].Value.ToString());
            }
            catch (Exception xException)
            {
                lSerializableOperationResult.OperationException = new SerializableException(xException);
            }

            // This one return serves the success, reported-failure and exception paths.
            return lSerializableOperationResult;
        }

        #endregion Operations (INSERT/UPDATE/SELECT) Methods
    }
}
