/*
 * Wraps four stored procedures behind static methods that each return an OperationResult: a paged
 * or unpaged cursor query, an insert, an update and a delete. Every method adds a version input,
 * then status and message outputs at indexes 1 and 2, then its own parameters, and reads those
 * outputs back by position after the call. List opens its own DataBase from ConnectionInfo and
 * returns the cursor rows as ReturnObject. Insert, Update and Delete run on a caller-supplied
 * Transaction and, on success, take ReturnObject from the fourth parameter. Fields guarded by
 * ContainsKey are sent as DBNull when absent, and exceptions are stored in OperationException
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYREVIA.Framework.DataBase;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Holds no state; every method builds its own parameter list, so calls do not share anything
    /// between them.
    /// </summary>
    public static class TransportProvidersXLineMtDo
    {
        /// <summary>
        /// Selects from the database the rows mathing the provided search conditions
        /// </summary>
        /// <param name="pConnInfo">Connection information object</param>
        /// <param name="pFieldValues">Search conditions</param>
        /// <param name="pPage">Result page to be retrieved</param>
        /// <param name="pRowCount">Total count of result rows to be retrieved</param>
        /// <returns>Selection query operation result</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            // Starts empty. ReturnObject is assigned from the query before the status check, so a
            // failing status can sit beside returned data.
            OperationResult lResult = new OperationResult();

            List<IDataParameter> lParameters = new List<IDataParameter>();
            // These locals only seed the output parameters' starting values (0, empty text and
            // null). They are not read after execution; the outputs are read through
            // lQuery.Parameters instead.
            int lErrc = 0;
            string lErrm = string.Empty;
            Data lResultData = null;
            // The DataBase is created from the connection info rather than from a transaction, so
            // this read stands alone. Because creation happens before the try, an exception here
            // reaches the caller instead of OperationException.
            DataBase lDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                // The filters bound below use LineDetailFrequencyTd field keys, and each absent
                // key becomes a DBNull input.
                SqlQuery lQuery = new SqlQuery(lDataBase, "WADM_SEL_LINEDETAILFREQUENCY");

                IDataParameter lParameter = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                lParameter.ParameterName = "P_PROC_VERSION";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = "13001";
                lParameters.Add(lParameter);

                lParameter = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                lParameter.ParameterName = "P_RESULT";
                lParameter.Direction = ParameterDirection.Output;
                // This output is index 1, seeded from lErrc. After execution its text is compared
                // with "1".
                lParameter.Value = lErrc;
                lParameters.Add(lParameter);

                lParameter = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((OracleParameter)lParameter).Size = 1000;
                // Index 2 has a 1000-character buffer for the message that is added to the result
                // on error.
                lParameter.ParameterName = "P_RESULT_MSG";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = lErrm;
                lParameters.Add(lParameter);

                lParameter = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.Int32;
                lParameter.ParameterName = "P_LDF_ID";
                lParameter.Direction = ParameterDirection.Input;
                // Each filter is optional. A present key is converted with DBToDecimal, and an
                // absent one becomes DBNull. For example, a collection holding only _LD_ID sends
                // P_LDF_ID and P_LDF_STATUS as DBNull.
                if (pFieldValues.ContainsKey(LineDetailFrequencyTd._LDF_ID))
                    lParameter.Value = pFieldValues[LineDetailFrequencyTd._LDF_ID].DBToDecimal();
                else
                    lParameter.Value = DBNull.Value;
                lParameters.Add(lParameter);

                lParameter = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.Int32;
                lParameter.ParameterName = "P_LD_ID";
                lParameter.Direction = ParameterDirection.Input;
                // The line detail key follows the same present-or-DBNull rule as the first filter.
                if (pFieldValues.ContainsKey(LineDetailFrequencyTd._LD_ID))
                    lParameter.Value = pFieldValues[LineDetailFrequencyTd._LD_ID].DBToDecimal();
                else
                    lParameter.Value = DBNull.Value;
                lParameters.Add(lParameter);

                lParameter = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.Char;
                lParameter.ParameterName = "P_LDF_STATUS";
                lParameter.Direction = ParameterDirection.Input;
                // The status filter is sent as text from ToString into a Char parameter, with no
                // numeric conversion.
                if (pFieldValues.ContainsKey(LineDetailFrequencyTd._LDF_STATUS))
                    lParameter.Value = pFieldValues[LineDetailFrequencyTd._LDF_STATUS].ToString();
                else
                    lParameter.Value = DBNull.Value;
                lParameters.Add(lParameter);

                // Result holder
                lParameter = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.Cursor;
                // P_CUR is the cursor output whose rows the ExecuteDataTableProc overloads return.
                // It is added last, so it leaves indexes 1 and 2 where the status check expects
                // them.
                lParameter.ParameterName = "P_CUR";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = lResultData;
                lParameters.Add(lParameter);

                lQuery.Parameters.AddRange(lParameters);

                // Both page and row count must be 0 to take the unpaged overload. For example,
                // (0,0) runs unpaged, while (0,50) or (3,0) go to the paged overload with those
                // values unchanged.
                if (pPage == 0 && pRowCount == 0)
                    lResult.ReturnObject = lQuery.ExecuteDataTableProc();
                else
                    lResult.ReturnObject = lQuery.ExecuteDataTableProc(pPage, pRowCount);

                // Checking error conditions
                if (lQuery.Parameters[1].Value.ToString() == "1")
                {
                    // Only a status exactly equal to "1" records the message. Any other value,
                    // such as "2", leaves the result without an error while ReturnObject already
                    // holds the table.
                    lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                }
            }
            catch (Exception e)
            {
                // If execution throws before the assignment above, ReturnObject stays unset.
                // Callers should check OperationException before using the data.
                lResult.OperationException = new SerializableException(e);
            }

            return lResult;
        }

        /// <summary>
        /// Inserts a new row in table TransportProvidersXLineMt
        /// </summary>
        /// <param name="pValues">New rows data container</param>
        /// <param name="pTransaction">Transaction object to be used</param>
        /// <returns>Insert operation result</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction)
        {
            // Starts from an empty result, and the IsValid check decides whether the procedure
            // call is attempted.
            OperationResult lResult = new OperationResult();

            IDataParameter lParameter;
            List<IDataParameter> lParameters = new List<IDataParameter>();
            SqlQuery lQuery = null;

            if (lResult.IsValid)
            {
                try
                {
                    // The insert runs on the caller's Transaction. The parameters follow the same
                    // positional pattern as List, without a cursor output.
                    lQuery = new SqlQuery(pTransaction, "INS_TRANSPORTPROVIDERSXLINEMT");
                    /* PROC VERSION */
                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_PROC_VERSION";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = "13001";
                    lParameters.Add(lParameter);
                    /* RESULT */
                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // Status output at index 1; any text other than "0" after execution is treated
                    // as failure.
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                    // Index 2 is a 200-character message buffer that is read only on failure.
                    lParameter.ParameterName = "P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // P_LM_ID is the fourth parameter, so its bound value is what ReturnObject
                    // receives on success. Like every field guarded with ContainsKey below, it
                    // becomes DBNull when absent from pValues.
                    lParameter.ParameterName = "P_LM_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TransportProvidersXLineMtTd._LM_ID))
                        lParameter.Value = pValues[TransportProvidersXLineMtTd._LM_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // Numeric fields are converted with DBToDecimal before binding, so the
                    // collection may hold them in whatever form that conversion accepts.
                    lParameter.ParameterName = "P_TP_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TransportProvidersXLineMtTd._TP_ID))
                        lParameter.Value = pValues[TransportProvidersXLineMtTd._TP_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // A missing sequence number is sent as DBNull, not 0, so leaving a field out
                    // differs from sending a zero.
                    lParameter.ParameterName = "P_TPLM_SEQNBR";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TransportProvidersXLineMtTd._TPLM_SEQNBR))
                        lParameter.Value = pValues[TransportProvidersXLineMtTd._TPLM_SEQNBR].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // The bus quantity follows the same rule: present means DBToDecimal, and
                    // absent means DBNull.
                    lParameter.ParameterName = "P_TPLM_BUSQTY";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TransportProvidersXLineMtTd._TPLM_BUSQTY))
                        lParameter.Value = pValues[TransportProvidersXLineMtTd._TPLM_BUSQTY].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.Char;
                    // The status is passed through ToString into a Char parameter.
                    lParameter.ParameterName = "P_TPLM_STATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TransportProvidersXLineMtTd._TPLM_STATUS))
                        lParameter.Value = pValues[TransportProvidersXLineMtTd._TPLM_STATUS].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.DateTime;
                    // The registration date goes through DBToDateTime. For example, a collection
                    // without _TPLM_REGDATE sends DBNull here rather than a default date.
                    lParameter.ParameterName = "P_TPLM_REGDATE";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TransportProvidersXLineMtTd._TPLM_REGDATE))
                        lParameter.Value = pValues[TransportProvidersXLineMtTd._TPLM_REGDATE].DBToDateTime();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    // The registration user is plain text from ToString, and no Size is set on
                    // this input.
                    lParameter.ParameterName = "P_TPLM_REGUSER";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TransportProvidersXLineMtTd._TPLM_REGUSER))
                        lParameter.Value = pValues[TransportProvidersXLineMtTd._TPLM_REGUSER].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);                    

                    // The add order above fixes indexes 1 to 3 for the reads that follow
                    // execution.
                    lQuery.Parameters.AddRange(lParameters);

                    //execute the query
                    lQuery.ExecuteNonQueryProc();
                    //result processing
                    if (lQuery.Parameters[1].Value.ToString() != "0")
                    {
                        // Any status text other than "0" records the procedure's message and skips
                        // setting ReturnObject.
                        lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        // Returns the value bound to P_LM_ID, which is the key the caller
                        // supplied, or DBNull when that key was absent.
                        lResult.ReturnObject = lQuery.Parameters[3].Value;
                    }
                }
                catch (Exception e)
                {
                    // The exception is captured, so a failed insert is reported only through
                    // OperationException.
                    lResult.OperationException = new SerializableException(e);
                }
            }

            return lResult;
        }

        /// <summary>
        /// Updates an existing row in table TransportProvidersXLineMt
        /// </summary>
        /// <param name="pValues">Row data container</param>
        /// <param name="pTransaction">Transaction object to be used</param>
        /// <returns>Update operation result</returns>
        public static OperationResult Update(DataFieldCollection pValues, Transaction pTransaction)
        {
            // Update builds the same fields in the same order as Insert and adds one trailing
            // flag, so indexes 1 to 3 mean the same things.
            OperationResult lResult = new OperationResult();
            IDataParameter lParameter;
            List<IDataParameter> lParameters = new List<IDataParameter>();
            SqlQuery lQuery = null;
            if (lResult.IsValid)
            {
                try
                {
                    // The update runs on the caller's Transaction, like Insert.
                    lQuery = new SqlQuery(pTransaction, "UPD_TRANSPORTPROVIDERSXLINEMT");
                    /* PROC VERSION */
                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_PROC_VERSION";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = "13001";
                    lParameters.Add(lParameter);
                    /* RESULT */
                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // Status output at index 1, checked against "0" after the call.
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                    // Index 2 holds the message that is recorded on failure.
                    lParameter.ParameterName = "P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // P_LM_ID at index 3 is the value that becomes ReturnObject on success. It
                    // falls back to DBNull like every guarded field.
                    lParameter.ParameterName = "P_LM_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TransportProvidersXLineMtTd._LM_ID))
                        lParameter.Value = pValues[TransportProvidersXLineMtTd._LM_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // The numeric fields that follow each use ContainsKey with a DBNull fallback,
                    // so a partial collection still binds every parameter.
                    lParameter.ParameterName = "P_TP_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TransportProvidersXLineMtTd._TP_ID))
                        lParameter.Value = pValues[TransportProvidersXLineMtTd._TP_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_TPLM_SEQNBR";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TransportProvidersXLineMtTd._TPLM_SEQNBR))
                        lParameter.Value = pValues[TransportProvidersXLineMtTd._TPLM_SEQNBR].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_TPLM_BUSQTY";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TransportProvidersXLineMtTd._TPLM_BUSQTY))
                        lParameter.Value = pValues[TransportProvidersXLineMtTd._TPLM_BUSQTY].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.Char;
                    lParameter.ParameterName = "P_TPLM_STATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    // The status is sent as text into a Char parameter. It is read only when the
                    // key exists.
                    if (pValues.ContainsKey(TransportProvidersXLineMtTd._TPLM_STATUS))
                        lParameter.Value = pValues[TransportProvidersXLineMtTd._TPLM_STATUS].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.DateTime;
                    lParameter.ParameterName = "P_TPLM_REGDATE";
                    lParameter.Direction = ParameterDirection.Input;
                    // The registration date goes through DBToDateTime when present, and DBNull
                    // otherwise.
                    if (pValues.ContainsKey(TransportProvidersXLineMtTd._TPLM_REGDATE))
                        lParameter.Value = pValues[TransportProvidersXLineMtTd._TPLM_REGDATE].DBToDateTime();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    lParameter.ParameterName = "P_TPLM_REGUSER";
                    lParameter.Direction = ParameterDirection.Input;
                    // The registration user is bound from ToString, with the same ContainsKey
                    // fallback.
                    if (pValues.ContainsKey(TransportProvidersXLineMtTd._TPLM_REGUSER))
                        lParameter.Value = pValues[TransportProvidersXLineMtTd._TPLM_REGUSER].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.Number;
                    // The flag is the last input and uses the Number type. Unlike the other
                    // fields, it is read without a ContainsKey guard, so no DBNull fallback
                    // applies when it is absent.
                    lParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = pValues[TransportProvidersXLineMtTd._FL_UPDONLYSTATUS].DBToDecimal();
                    lParameters.Add(lParameter);                    

                    // The flag's position last keeps the status, message and key indexes unchanged
                    // from Insert.
                    lQuery.Parameters.AddRange(lParameters);

                    //execute the query
                    lQuery.ExecuteNonQueryProc();
                    //result processing
                    if (lQuery.Parameters[1].Value.ToString() != "0")
                    {
                        // Any status text other than "0" records the procedure's message instead
                        // of a return value.
                        lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        // On success the caller gets back the P_LM_ID value that was bound above.
                        lResult.ReturnObject = lQuery.Parameters[3].Value;
                    }
                }
                catch (Exception e)
                {
                    // Exceptions are captured into the result in the same way as in Insert.
                    lResult.OperationException = new SerializableException(e);
                }
            }
            return lResult;
        }

        /// <summary>
        /// Deletes the specified row from table TransportProvidersXLineMt
        /// </summary>
        /// <param name="pLM_ID">LM_ID table primary key</param>
        /// <param name="pTransaction">Transaction object to be used</param>
        /// <returns>Delete operation result</returns>
        public static OperationResult Delete(int pLM_ID, Transaction pTransaction)
        {
            // Delete takes the key as an int rather than a collection, so there is no absent-field
            // case.
            OperationResult lResult = new OperationResult();
            IDataParameter lParameter;
            List<IDataParameter> lParameters = new List<IDataParameter>();
            SqlQuery lQuery = null;
            if (lResult.IsValid)
            {
                try
                {
                    // WADM_DEL_TRANSPROVIDERSXLINEMT runs on the caller's Transaction.
                    lQuery = new SqlQuery(pTransaction, "WADM_DEL_TRANSPROVIDERSXLINEMT");
                    /* PROC VERSION */
                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_PROC_VERSION";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = "13001";
                    lParameters.Add(lParameter);
                    /* RESULT */
                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // Status output at index 1, read as text after execution.
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                    // Index 2 is the message buffer that is used when the status is not "0".
                    lParameter.ParameterName = "P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_LM_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    // The int is bound directly; for example, pLM_ID 42 sends 42. As the fourth
                    // parameter, it is also what ReturnObject holds on success.
                    lParameter.Value = pLM_ID;
                    lParameters.Add(lParameter);                    

                    lQuery.Parameters.AddRange(lParameters);

                    //execute the query
                    lQuery.ExecuteNonQueryProc();
                    //result processing
                    if (lQuery.Parameters[1].Value.ToString() != "0")
                    {
                        // A status other than "0" records the message, and ReturnObject remains
                        // unset.
                        lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        // Parameters[3] here is the P_LM_ID input, so success returns the caller's
                        // own key.
                        lResult.ReturnObject = lQuery.Parameters[3].Value;
                    }
                }
                catch (Exception e)
                {
                    // Any exception, including one from a cast or from execution, ends up in
                    // OperationException.
                    lResult.OperationException = new SerializableException(e);
                }
            }

            return lResult;
        }        
    }
}
