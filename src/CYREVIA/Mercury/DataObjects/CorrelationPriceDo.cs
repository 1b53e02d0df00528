/*
 * Saves, deactivates and lists correlation-price records by calling Oracle stored procedures
 * through the framework's SqlQuery wrapper. SaveCorrelation first runs ValidateSaveCorrelation on
 * the field collection, then builds a parameter list and calls WADM_ADD_CORRELATIONPRICE.
 * DeactivateCorrelation calls the same procedure with fixed values so that only the status
 * changes. GetCorrelations reads one page of rows from WADM_SEL_CORRELATIONPRICE through a cursor.
 * The methods report through an OperationResult: procedure errors become error messages,
 * exceptions inside the try are wrapped in OperationException, and the result checks read output
 * parameters by position.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Stateless: every method builds its own SqlQuery and parameter list, so calls share only the
    /// transaction or connection info that the caller passes in.
    /// </summary>
    public static class CorrelationPriceDo
    {
        /// <summary>
        /// Writes any validation errors for a save into pResult and returns nothing, so the caller
        /// must check pResult.IsValid afterwards to learn the outcome.
        /// </summary>
        private static void ValidateSaveCorrelation(DataFieldCollection pValues, OperationResult pResult)
        {
            // Type conversion is checked first, and the required-field checks run only when it
            // passes. A value that fails conversion therefore yields only conversion errors, with
            // no missing-field errors mixed in.
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                // Nine fields are checked as required. The record id is not among them, so a
                // collection without it still passes, and SaveCorrelation then sends DBNull for
                // P_CPRC_ID.
                GenericDataObject.ValidateRequired(CorrelationPriceTd._ISS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(CorrelationPriceTd._APP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(CorrelationPriceTd._ISS_ID_RELATED, pValues, pResult);
                GenericDataObject.ValidateRequired(CorrelationPriceTd._APP_ID_RELATED, pValues, pResult);
                GenericDataObject.ValidateRequired(CorrelationPriceTd._CPRC_PERCENTDEBIT, pValues, pResult);
                GenericDataObject.ValidateRequired(CorrelationPriceTd._CPRC_PERCENTRECORD, pValues, pResult);
                GenericDataObject.ValidateRequired(CorrelationPriceTd._CPRC_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(CorrelationPriceTd._CPRC_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(CorrelationPriceTd._CPRC_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Validates pFieldValues, then sends every field to WADM_ADD_CORRELATIONPRICE in one call
        /// inside pTransaction. On result code "0" ReturnObject holds the value left in P_CPRC_ID.
        /// Otherwise the procedure's message is added as an error. A validation failure returns the
        /// errors written by ValidateSaveCorrelation and never reaches the database.
        /// </summary>
        public static OperationResult SaveCorrelation(Transaction pTransaction, DataFieldCollection pFieldValues)
        {
            OperationResult vResult = new OperationResult();
            List<IDataParameter> vParams = new List<IDataParameter>();
            // These two locals only seed the values of the output parameters and are never read
            // back; the real results are taken from vSqlBase.Parameters after the call.
            int vResultCode = 0;
            string vResultMessage = string.Empty;

            try
            {
                // Errors are written straight into vResult, so the IsValid test that follows sees
                // them and skips building the query.
                ValidateSaveCorrelation(pFieldValues, vResult);

                if (vResult.IsValid)
                {
                    // The SqlQuery runs inside the caller's transaction, so committing or rolling
                    // back is left to the caller even when this method reports an error.
                    SqlQuery vSqlBase = new SqlQuery(pTransaction, "WADM_ADD_CORRELATIONPRICE");

                    // The same P_PROC_VERSION constant is sent by all three methods in this class,
                    // as an input only.
                    IDataParameter vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_PROC_VERSION";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    ((OracleParameter)vParam).Value = "15001";
                    // This is index 0. The parameters must keep their order, because the checks
                    // after the call read positions 1, 2 and 3 rather than names.
                    vParams.Add(vParam);

                    // Index 1: the procedure's status code comes back here, and only the text "0"
                    // counts as success below.
                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Int32;
                    ((OracleParameter)vParam).ParameterName = "P_RESULT";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Output;
                    ((OracleParameter)vParam).Value = vResultCode;
                    vParams.Add(vParam);

                    // Index 2: the output message buffer is sized at 1000, which caps the text
                    // that can come back as an error.
                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)vParam).Size = 1000;
                    ((OracleParameter)vParam).ParameterName = "P_RESULT_MSG";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Output;
                    ((OracleParameter)vParam).Value = vResultMessage;
                    vParams.Add(vParam);

                    // Index 3, in and out. With no id in the collection DBNull is sent, and
                    // whatever the procedure writes back becomes ReturnObject on success.
                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_CPRC_ID";
                    ((OracleParameter)vParam).Direction = ParameterDirection.InputOutput;
                    if (pFieldValues.ContainsKey(CorrelationPriceTd._CPRC_ID))
                        ((OracleParameter)vParam).Value = pFieldValues[CorrelationPriceTd._CPRC_ID].DBToDecimal();
                    else
                        ((OracleParameter)vParam).Value = System.DBNull.Value;
                    vParams.Add(vParam);

                    // This and the five identifier and percentage fields after it follow one
                    // pattern. A present key is converted with DBToDecimal, and an absent key
                    // sends DBNull rather than zero.
                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_ISS_ID";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(CorrelationPriceTd._ISS_ID))
                        ((OracleParameter)vParam).Value = pFieldValues[CorrelationPriceTd._ISS_ID].DBToDecimal();
                    else
                        ((OracleParameter)vParam).Value = System.DBNull.Value;
                    vParams.Add(vParam);

                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_APP_ID";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(CorrelationPriceTd._APP_ID))
                        ((OracleParameter)vParam).Value = pFieldValues[CorrelationPriceTd._APP_ID].DBToDecimal();
                    else
                        ((OracleParameter)vParam).Value = System.DBNull.Value;
                    vParams.Add(vParam);

                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_ISS_ID_RELATED";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(CorrelationPriceTd._ISS_ID_RELATED))
                        ((OracleParameter)vParam).Value = pFieldValues[CorrelationPriceTd._ISS_ID_RELATED].DBToDecimal();
                    else
                        ((OracleParameter)vParam).Value = System.DBNull.Value;
                    vParams.Add(vParam);

                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_APP_ID_RELATED";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(CorrelationPriceTd._APP_ID_RELATED))
                        ((OracleParameter)vParam).Value = pFieldValues[CorrelationPriceTd._APP_ID_RELATED].DBToDecimal();
                    else
                        ((OracleParameter)vParam).Value = System.DBNull.Value;
                    vParams.Add(vParam);

                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_CPRC_PERCENTDEBIT";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(CorrelationPriceTd._CPRC_PERCENTDEBIT))
                        ((OracleParameter)vParam).Value = pFieldValues[CorrelationPriceTd._CPRC_PERCENTDEBIT].DBToDecimal();
                    else
                        ((OracleParameter)vParam).Value = System.DBNull.Value;
                    vParams.Add(vParam);

                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_CPRC_PERCENTRECORD";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(CorrelationPriceTd._CPRC_PERCENTRECORD))
                        ((OracleParameter)vParam).Value = pFieldValues[CorrelationPriceTd._CPRC_PERCENTRECORD].DBToDecimal();
                    else
                        ((OracleParameter)vParam).Value = System.DBNull.Value;
                    vParams.Add(vParam);

                    // Status, and the user further down, send an empty string when the key is
                    // absent, unlike the numeric and date fields, which send DBNull.
                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Char;
                    ((OracleParameter)vParam).ParameterName = "P_CPRC_STATUS";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(CorrelationPriceTd._CPRC_STATUS))
                        ((OracleParameter)vParam).Value = pFieldValues[CorrelationPriceTd._CPRC_STATUS].ToString();
                    else
                        ((OracleParameter)vParam).Value = string.Empty;
                    vParams.Add(vParam);

                    // A present date is converted with DBToDateTime; an absent one sends DBNull.
                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.DateTime;
                    ((OracleParameter)vParam).ParameterName = "P_CPRC_REGDATE";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(CorrelationPriceTd._CPRC_REGDATE))
                        ((OracleParameter)vParam).Value = pFieldValues[CorrelationPriceTd._CPRC_REGDATE].DBToDateTime();
                    else
                        ((OracleParameter)vParam).Value = System.DBNull.Value;
                    vParams.Add(vParam);

                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)vParam).ParameterName = "P_CPRC_REGUSER";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(CorrelationPriceTd._CPRC_REGUSER))
                        ((OracleParameter)vParam).Value = pFieldValues[CorrelationPriceTd._CPRC_REGUSER].ToString();
                    else
                        ((OracleParameter)vParam).Value = string.Empty;
                    vParams.Add(vParam);

                    // The flag is 0 here and 1 in DeactivateCorrelation, which calls the same
                    // procedure; it is the switch that separates the two uses.
                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_FL_UPDONLYSTATUS";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    ((OracleParameter)vParam).Value = 0;
                    vParams.Add(vParam);

                    // AddRange keeps the list's order, which fixes the positions 1 to 3 read after
                    // the call.
                    vSqlBase.Parameters.AddRange(vParams);
                    // A non-query call returns nothing directly; every result comes back through
                    // the output parameters filled in by the procedure.
                    vSqlBase.ExecuteNonQueryProc();

                    // The code is compared as text, so any value other than "0", for example "1"
                    // or "-1", is a failure, and the message at index 2 becomes the error.
                    if (vSqlBase.Parameters[1].Value.ToString() != "0")
                    {
                        vResult.AddErrorMessage(vSqlBase.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        vResult.AddOperationMessage("INSERT_SUCCESFULLY");
                        // Index 3 is P_CPRC_ID after the call. ReturnObject gets the provider's
                        // raw value, so callers have to convert it themselves.
                        vResult.ReturnObject = vSqlBase.Parameters[3].Value;
                    }
                }
            }
            catch (System.Exception vException)
            {
                // Any exception, from parameter conversion or from the procedure, is kept in
                // OperationException instead of propagating. ReturnObject stays unset because it
                // is assigned only as the last step of the try.
                vResult.OperationException = new SerializableException(vException);
            }

            // Callers must inspect the error messages and OperationException to tell success from
            // failure, because exceptions inside the try never reach them.
            return vResult;
        }

        /// <summary>
        /// Marks one record with status "I" by calling WADM_ADD_CORRELATIONPRICE with
        /// P_FL_UPDONLYSTATUS set to 1, stamping the current local time and pUpdateUser. No
        /// validation runs on either argument. Success and error handling mirror SaveCorrelation,
        /// including the id read from index 3.
        /// </summary>
        public static OperationResult DeactivateCorrelation(Transaction pTransaction, int pCorrelationPriceId, string pUpdateUser)
        {
            OperationResult vResult = new OperationResult();
            List<IDataParameter> vParams = new List<IDataParameter>();
            int vResultCode = 0;
            string vResultMessage = string.Empty;

            try
            {
                // vResult was just created and nothing has written to it, so this test depends
                // only on OperationResult's initial state.
                if (vResult.IsValid)
                {
                    // This is the same procedure as SaveCorrelation; the fixed status and flag
                    // below turn the call into a status change.
                    SqlQuery vSqlBase = new SqlQuery(pTransaction, "WADM_ADD_CORRELATIONPRICE");

                    IDataParameter vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_PROC_VERSION";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    ((OracleParameter)vParam).Value = "15001";
                    vParams.Add(vParam);

                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Int32;
                    ((OracleParameter)vParam).ParameterName = "P_RESULT";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Output;
                    ((OracleParameter)vParam).Value = vResultCode;
                    vParams.Add(vParam);

                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)vParam).Size = 1000;
                    ((OracleParameter)vParam).ParameterName = "P_RESULT_MSG";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Output;
                    ((OracleParameter)vParam).Value = vResultMessage;
                    vParams.Add(vParam);

                    // Index 3 again, so reading index 3 after the call works as in SaveCorrelation
                    // and returns the id as the procedure leaves it.
                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_CPRC_ID";
                    ((OracleParameter)vParam).Direction = ParameterDirection.InputOutput;
                    ((OracleParameter)vParam).Value = pCorrelationPriceId;
                    vParams.Add(vParam);

                    // From here on the parameters come in a different order than in
                    // SaveCorrelation. Only positions 1 to 3 are read back, so this order does not
                    // affect the checks below.
                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Char;
                    ((OracleParameter)vParam).ParameterName = "P_CPRC_STATUS";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    ((OracleParameter)vParam).Value = "I";
                    vParams.Add(vParam);

                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_FL_UPDONLYSTATUS";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    ((OracleParameter)vParam).Value = 1;
                    vParams.Add(vParam);

                    // DateTime.Now is the local clock of the machine running this code, not UTC.
                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.DateTime;
                    ((OracleParameter)vParam).ParameterName = "P_CPRC_REGDATE";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    ((OracleParameter)vParam).Value = System.DateTime.Now;
                    vParams.Add(vParam);

                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)vParam).ParameterName = "P_CPRC_REGUSER";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    ((OracleParameter)vParam).Value = pUpdateUser;
                    vParams.Add(vParam);

                    // All remaining fields are sent as DBNull; with the flag at 1 nothing about
                    // the issuer, application or percentages comes from the caller.
                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_ISS_ID";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    ((OracleParameter)vParam).Value = System.DBNull.Value;
                    vParams.Add(vParam);

                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_APP_ID";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    ((OracleParameter)vParam).Value = System.DBNull.Value;
                    vParams.Add(vParam);

                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_ISS_ID_RELATED";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    ((OracleParameter)vParam).Value = System.DBNull.Value;
                    vParams.Add(vParam);

                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_APP_ID_RELATED";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    ((OracleParameter)vParam).Value = System.DBNull.Value;
                    vParams.Add(vParam);

                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_CPRC_PERCENTDEBIT";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    ((OracleParameter)vParam).Value = System.DBNull.Value;
                    vParams.Add(vParam);

                    vParam = vSqlBase.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    ((OracleParameter)vParam).ParameterName = "P_CPRC_PERCENTRECORD";
                    ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                    ((OracleParameter)vParam).Value = System.DBNull.Value;
                    vParams.Add(vParam);

                    vSqlBase.Parameters.AddRange(vParams);
                    vSqlBase.ExecuteNonQueryProc();

                    // As in SaveCorrelation, any code other than "0" is a failure, and the text at
                    // index 2 is recorded as the error.
                    if (vSqlBase.Parameters[1].Value.ToString() != "0")
                    {
                        vResult.AddErrorMessage(vSqlBase.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        // The same success message as SaveCorrelation is added, and ReturnObject
                        // gets the value from index 3.
                        vResult.AddOperationMessage("INSERT_SUCCESFULLY");
                        vResult.ReturnObject = vSqlBase.Parameters[3].Value;
                    }
                }
            }
            catch (System.Exception vException)
            {
                // Exceptions are captured the same way, and the caller's transaction is left
                // untouched here.
                vResult.OperationException = new SerializableException(vException);
            }

            return vResult;
        }

        /// <summary>
        /// Reads one page of correlation records matching the filters in pValues, on a database
        /// built from pConnInfo rather than in a transaction. Each absent filter key sends DBNull.
        /// The cursor's rows come back as ReturnObject through ExecuteDataTableProc, using pPage
        /// and pRowCount.
        /// </summary>
        public static OperationResult GetCorrelations(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            OperationResult vResult = new OperationResult();
            List<IDataParameter> vParams = new List<IDataParameter>();
            Data vLstData = null;
            // The database is created before the try, so a failure here reaches the caller as an
            // exception instead of landing in OperationException.
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);
            int vResultCode = 0;
            string vResultMessage = string.Empty;

            try
            {
                // Unlike the two writing methods, this query runs on vDataBase and not inside a
                // caller's transaction.
                SqlQuery vSqlBase = new SqlQuery(vDataBase, "WADM_SEL_CORRELATIONPRICE");

                IDataParameter vParam = vSqlBase.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                ((OracleParameter)vParam).ParameterName = "P_PROC_VERSION";
                ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                ((OracleParameter)vParam).Value = "15001";
                vParams.Add(vParam);

                vParam = vSqlBase.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                ((OracleParameter)vParam).ParameterName = "P_RESULT";
                ((OracleParameter)vParam).Direction = ParameterDirection.Output;
                ((OracleParameter)vParam).Value = vResultCode;
                vParams.Add(vParam);

                vParam = vSqlBase.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.VarChar;
                ((OracleParameter)vParam).Size = 1000;
                ((OracleParameter)vParam).ParameterName = "P_RESULT_MSG";
                ((OracleParameter)vParam).Direction = ParameterDirection.Output;
                ((OracleParameter)vParam).Value = vResultMessage;
                vParams.Add(vParam);

                // P_CPRC_ID is input only here, so the id serves only as a filter and nothing is
                // read back from index 3.
                vParam = vSqlBase.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                ((OracleParameter)vParam).ParameterName = "P_CPRC_ID";
                ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(CorrelationPriceTd._CPRC_ID))
                    ((OracleParameter)vParam).Value = pValues[CorrelationPriceTd._CPRC_ID].DBToDecimal();
                else
                    ((OracleParameter)vParam).Value = System.DBNull.Value;
                vParams.Add(vParam);

                vParam = vSqlBase.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                ((OracleParameter)vParam).ParameterName = "P_ISS_ID";
                ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(CorrelationPriceTd._ISS_ID))
                    ((OracleParameter)vParam).Value = pValues[CorrelationPriceTd._ISS_ID].DBToDecimal();
                else
                    ((OracleParameter)vParam).Value = System.DBNull.Value;
                vParams.Add(vParam);

                vParam = vSqlBase.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                ((OracleParameter)vParam).ParameterName = "P_APP_ID";
                ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(CorrelationPriceTd._APP_ID))
                    ((OracleParameter)vParam).Value = pValues[CorrelationPriceTd._APP_ID].DBToDecimal();
                else
                    ((OracleParameter)vParam).Value = System.DBNull.Value;
                vParams.Add(vParam);

                vParam = vSqlBase.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                ((OracleParameter)vParam).ParameterName = "P_ISS_ID_RELATED";
                ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                // This filter and the next three are sent as their ToString text, while the three
                // filters above are converted with DBToDecimal.
                if (pValues.ContainsKey(CorrelationPriceTd._ISS_ID_RELATED))
                    ((OracleParameter)vParam).Value = pValues[CorrelationPriceTd._ISS_ID_RELATED].ToString();
                else
                    ((OracleParameter)vParam).Value = System.DBNull.Value;
                vParams.Add(vParam);

                vParam = vSqlBase.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                ((OracleParameter)vParam).ParameterName = "P_APP_ID_RELATED";
                ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(CorrelationPriceTd._APP_ID_RELATED))
                    ((OracleParameter)vParam).Value = pValues[CorrelationPriceTd._APP_ID_RELATED].ToString();
                else
                    ((OracleParameter)vParam).Value = System.DBNull.Value;
                vParams.Add(vParam);

                vParam = vSqlBase.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                ((OracleParameter)vParam).ParameterName = "P_CPRC_PERCENTDEBIT";
                ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(CorrelationPriceTd._CPRC_PERCENTDEBIT))
                    ((OracleParameter)vParam).Value = pValues[CorrelationPriceTd._CPRC_PERCENTDEBIT].ToString();
                else
                    ((OracleParameter)vParam).Value = System.DBNull.Value;
                vParams.Add(vParam);

                vParam = vSqlBase.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                ((OracleParameter)vParam).ParameterName = "P_CPRC_PERCENTRECORD";
                ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(CorrelationPriceTd._CPRC_PERCENTRECORD))
                    ((OracleParameter)vParam).Value = pValues[CorrelationPriceTd._CPRC_PERCENTRECORD].ToString();
                else
                    ((OracleParameter)vParam).Value = System.DBNull.Value;
                vParams.Add(vParam);

                vParam = vSqlBase.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.Char;
                ((OracleParameter)vParam).ParameterName = "P_CPRC_STATUS";
                ((OracleParameter)vParam).Direction = ParameterDirection.Input;
                // An absent status sends DBNull here, whereas SaveCorrelation sends an empty
                // string for the same field.
                if (pValues.ContainsKey(CorrelationPriceTd._CPRC_STATUS))
                    ((OracleParameter)vParam).Value = pValues[CorrelationPriceTd._CPRC_STATUS].ToString();
                else
                    ((OracleParameter)vParam).Value = System.DBNull.Value;
                vParams.Add(vParam);

                // The rows come back through this cursor output. vLstData is still null at this
                // point, so assigning it only seeds the value.
                vParam = vSqlBase.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.Cursor;
                ((OracleParameter)vParam).ParameterName = "P_CUR";
                ((OracleParameter)vParam).Direction = ParameterDirection.Output;
                ((OracleParameter)vParam).Value = vLstData;
                vParams.Add(vParam);

                vSqlBase.Parameters.AddRange(vParams);
                // pPage and pRowCount are handed straight to ExecuteDataTableProc, which returns
                // the table built from the cursor.
                vLstData = vSqlBase.ExecuteDataTableProc(pPage, pRowCount);
                // ReturnObject is set before the result code is checked, so a caller can receive a
                // table and an error message together.
                vResult.ReturnObject = vLstData;

                // Only the exact code "1" adds an error here. Any other value, such as "2", leaves
                // the result without an error, unlike the writing methods, which fail on anything
                // but "0".
                if (vSqlBase.Parameters[1].Value.ToString() == "1")
                    vResult.AddErrorMessage((vSqlBase.Parameters[2].Value.ToString()));
            }
            catch (System.Exception vException)
            {
                // Exceptions from building parameters or running the query are wrapped, and
                // ReturnObject stays unset when the throw comes before the table is assigned.
                vResult.OperationException = new SerializableException(vException);
            }

            return vResult;
        }
    }
}
