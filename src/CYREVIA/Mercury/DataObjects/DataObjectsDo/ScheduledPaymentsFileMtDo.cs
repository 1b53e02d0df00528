/*
 * Saves a scheduled-payments file header and its detail rows to Oracle with a single
 * stored-procedure call, and reports the outcome in an OperationResult instead of throwing. Each
 * of the three Save overloads builds the same ordered parameter list from the header
 * DataFieldCollection. Each one also turns the detail list into one XML string with SerializeXml
 * and passes it as a Clob. After running the procedure, each overload reads the status, message
 * and header id back by their position in the parameter list. The first overload runs on a
 * DataBase against WADM_ADD_SCHEDULEDPAYMENTSFMT, while the other two run inside a caller's
 * Transaction against WADM_ADD_SPFILEMT_V2. The last overload also sends a manual-process flag
 * whose named values are listed in ProcessType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Ato gerado pela classe ScheduledPaymentsFileMtDo.
    /// </summary>
    public static class ScheduledPaymentsFileMtDo
    {
        #region "Process Type"
        /// <summary>
        /// Named values for the pIsManualProcess argument of the Transaction overload that takes
        /// it. Save forwards the int unchanged and never checks it against these values.
        /// </summary>
        public static class ProcessType
        {
            /// <summary>
            /// Pass this as pIsManualProcess for a normal run; it reaches P_ISMANUALPROCESS as 0.
            /// </summary>
            public static int NORMALPROCESS = 0;
            /// <summary>
            /// Pass this as pIsManualProcess for a manual run; it reaches P_ISMANUALPROCESS as 1.
            /// </summary>
            public static int MANUALPROCESS = 1;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// ato gerado pelo comando Save.
        /// </summary>
        /// <param name="pSPFM">variavel que contem os dados de SPFM</param>
        /// <param name="pSPFDList">variavel que contem a lista de dados  de SPFD</param>
        public static OperationResult Save(
            DataFieldCollection pSPFM,
            List<DataFieldCollection> pSPFDList,
            DataBase pDB)
        {
            // Create OperationResult Instance
            OperationResult wResult = new OperationResult(ScheduledPaymentsFileMtTd.TableName, "ScheduledPaymentsFileMtDo");
            // Create DataBase Parameters
			IDataParameter wPar = null;
            // Parameters are collected here and attached in a single AddRange after all are built.
            // The order of the Add calls therefore fixes the indexes 1, 2 and 3 that are read
            // after execution.
            List<IDataParameter> wParms = new List<IDataParameter>(); 	      
            // Declared before the try so it is in scope for the whole block. It is only assigned
            // inside the try, so a failure while constructing the query is caught as well.
            SqlQuery wQuery = null;
            // Validate OperationResult Instance
            if (wResult.IsValid)
            {
                // Any exception from building parameters, serializing details or running the
                // procedure lands in the catch below. Callers must therefore check both the error
                // messages and OperationException on the returned result.
                try
                {                               
                    // Create SqlQuery Instance
                    wQuery = new SqlQuery(pDB, "WADM_ADD_SCHEDULEDPAYMENTSFMT");
                    // P_PROC_VERSION
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // P_PROC_VERSION is always sent first with the same fixed value, whatever
                    // pSPFM contains.
                    wPar.ParameterName = "P_PROC_VERSION";
                    wPar.Direction = ParameterDirection.Input;
                    wPar.Value = "15001";
                    wParms.Add(wPar);
					// P_RESULT
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // P_RESULT is the second parameter added, so it sits at index 1, which the
                    // status check after execution reads. Inserting any parameter ahead of it
                    // would make that check read the wrong value.
                    wPar.ParameterName = "P_RESULT";
                    wPar.Direction = ParameterDirection.Output;
                    // The starting 0 is only a placeholder; the check after execution uses
                    // whatever the procedure writes here.
                    wPar.Value = 0;
                    wParms.Add(wPar);
                    // P_RESULT_MSG
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    ((OracleParameter)wPar).Size = 200;
                    // P_RESULT_MSG is at index 2 and is read only when the status is not "0". An
                    // output VarChar needs a Size so the provider can hold the returned text, and
                    // 200 characters is the capacity given here.
                    wPar.ParameterName = "P_RESULT_MSG";
                    wPar.Direction = ParameterDirection.Output;
                    wPar.Value = String.Empty;
                    wParms.Add(wPar);
                    // P_SPFM_ID
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // P_SPFM_ID is at index 3 and is InputOutput. The caller's id goes in, or
                    // DBNull when the key is absent, and whatever the procedure leaves in it
                    // becomes ReturnObject on success.
                    wPar.ParameterName = "P_SPFM_ID";
                    wPar.Direction = ParameterDirection.InputOutput;
                    // The ContainsKey guard means a field missing from pSPFM is sent as DBNull
                    // instead of the indexer being used with an absent key. Every optional header
                    // field below follows the same pattern.
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_ID))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_ID].DBToDecimal();
                    else wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_FILENAME
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    // Text fields are sent through ToString on the stored field value, with no
                    // length set on the parameter.
                    wPar.ParameterName = "P_SPFM_FILENAME";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_FILENAME))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_FILENAME].ToString();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_CREATIONDATE
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.DateTime;
                    // Date fields go through DBToDateTime and are typed DateTime, so the provider
                    // passes a date value rather than formatted text.
                    wPar.ParameterName = "P_SPFM_CREATIONDATE";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE].DBToDateTime();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_RECORDQTY
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // Counts and ids are converted with DBToDecimal even though the parameter type
                    // is UInt32, so the provider performs the final numeric conversion.
                    wPar.ParameterName = "P_SPFM_RECORDQTY";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_RECORDQTY))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_RECORDQTY].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_TOTALAMOUNT
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.Number;
                    // Typed Number rather than UInt32, so a total with a fractional part, such as
                    // 1234.56, is not limited to whole numbers by the parameter type.
                    wPar.ParameterName = "P_SPFM_TOTALAMOUNT";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_FILELAYOUT
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    wPar.ParameterName = "P_SPFM_FILELAYOUT";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT].ToString();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_FOLDERNAME
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    wPar.ParameterName = "P_SPFM_FOLDERNAME";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME].ToString();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_STATUS
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    // The header status comes from the caller. By contrast, each detail row's
                    // status is fixed inside SerializeXml.
                    wPar.ParameterName = "P_SPFM_STATUS";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_STATUS))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_STATUS].ToString();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_REGDATE
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.DateTime;
                    wPar.ParameterName = "P_SPFM_REGDATE";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_REGDATE))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_REGDATE].DBToDateTime();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_REGUSER
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    wPar.ParameterName = "P_SPFM_REGUSER";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_REGUSER))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_REGUSER].ToString();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_BK_ID
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // P_BK_ID and P_CED_ID below are numeric ids taken from pSPFM. Each becomes
                    // DBNull when its key is missing.
                    wPar.ParameterName = "P_BK_ID";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._BK_ID))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._BK_ID].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_CED_ID
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    wPar.ParameterName = "P_CED_ID";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._CED_ID))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._CED_ID].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_FL_UPDONLYSTATUS
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // The flag is passed through DBToDecimal like the other numeric fields. How
                    // the procedure reacts to it is decided on the database side.
                    wPar.ParameterName = "P_FL_UPDONLYSTATUS";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFD_LIST
                    string xml = SerializeXml(pSPFDList);
                    // The detail XML is built before its parameter. SerializeXml returns null for
                    // a null or empty list, and that null is turned into DBNull just below.
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.Clob;
                    // Typed Clob so the XML, which grows with the number of detail rows, is not
                    // limited to a VarChar length.
                    wPar.ParameterName = "P_SPFD_LIST";
                    wPar.Direction = ParameterDirection.Input;
                    if (xml != null)
                        wPar.Value = xml;
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_SEQ
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // P_SPFM_SEQ is the last parameter in this overload, so the list holds 19
                    // entries, indexes 0 to 18.
                    wPar.ParameterName = "P_SPFM_SEQ";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_SEQ))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_SEQ].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    //Adiconando os parametros na query
                    wQuery.Parameters.AddRange(wParms);
                    //Executar a query
                    wQuery.ExecuteNonQueryProc();
                    // Success means the text of P_RESULT is exactly "0". For example, a returned 1
                    // gives "1", so the message at index 2 is recorded and ReturnObject stays
                    // unset. A DBNull status gives an empty string, which is also treated as a
                    // failure.
                    if (wQuery.Parameters[1].Value.ToString() != "0")
                        wResult.AddErrorMessage(wQuery.Parameters[2].Value.ToString());
                    else
                        wResult.ReturnObject = wQuery.Parameters[3].Value;
                }
                catch (Exception err)
                {
                    // The exception is wrapped and stored on the result rather than rethrown.
                    // Parameters built so far are discarded along with the query.
                    wResult.OperationException = new SerializableException(err);
                }
            }
            // Return Result
            return wResult;
        }

        /// <summary>
        /// Método Save da classe ScheduledPaymentsFileMtDo. Este Método é responsável por persistir as informações do objeto
        /// ScheduledPaymentsFileMtDo.
        /// </summary>
        /// <returns>OperationResult : O tipo da classe OperationResult possui os valores: IsValid , ReturnObject e
        /// ApplicationException</returns>
        public static OperationResult Save(DataFieldCollection pSPFM, List<DataFieldCollection> pSPFDList, Transaction pTransaction)
        {
            // Create OperationResult Instance
            OperationResult wResult = new OperationResult(ScheduledPaymentsFileMtTd.TableName, "ScheduledPaymentsFileMtDo");
            // Create DataBase Parameters
			IDataParameter wPar = null;
            // Same ordered list as the DataBase overload. The result indexes 1, 2 and 3 depend on
            // P_PROC_VERSION, P_RESULT, P_RESULT_MSG and P_SPFM_ID being added first, in that
            // order.
            List<IDataParameter> wParms = new List<IDataParameter>(); 	      
            // Assigned inside the try, so a failure while binding the query to the transaction is
            // caught too.
            SqlQuery wQuery = null;
            // Validate OperationResult Instance
            if (wResult.IsValid)
            {
                // This overload does not commit or roll back pTransaction. On an error in either
                // OperationResult field, the caller decides what happens to the transaction.
                try
                {                               
                    // Create SqlQuery Instance
                    wQuery = new SqlQuery(pTransaction, "WADM_ADD_SPFILEMT_V2");
                    // P_PROC_VERSION
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // The same fixed version value as the other overloads, sent first at index 0.
                    wPar.ParameterName = "P_PROC_VERSION";
                    wPar.Direction = ParameterDirection.Input;
                    // The value is constant and does not depend on pSPFM or on which procedure is
                    // called.
                    wPar.Value = "15001";
                    wParms.Add(wPar);
					// P_RESULT
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // P_RESULT is at index 1, and the procedure's status code is read from it
                    // after execution.
                    wPar.ParameterName = "P_RESULT";
                    wPar.Direction = ParameterDirection.Output;
                    wPar.Value = 0;
                    wParms.Add(wPar);
                    // P_RESULT_MSG
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    ((OracleParameter)wPar).Size = 200;
                    // The output message buffer is sized at 200, matching the other overloads.
                    wPar.ParameterName = "P_RESULT_MSG";
                    wPar.Direction = ParameterDirection.Output;
                    wPar.Value = String.Empty;
                    wParms.Add(wPar);
                    // P_SPFM_ID
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // P_SPFM_ID is at index 3. Its output value becomes ReturnObject only when the
                    // status is "0"; otherwise the result carries just the error message.
                    wPar.ParameterName = "P_SPFM_ID";
                    wPar.Direction = ParameterDirection.InputOutput;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_ID))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_ID].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_FILENAME
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    // The file name is sent as the text of the field, or as DBNull when the key is
                    // absent.
                    wPar.ParameterName = "P_SPFM_FILENAME";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_FILENAME))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_FILENAME].ToString();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_CREATIONDATE
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.DateTime;
                    // The creation date uses DBToDateTime, and DBNull is used when the key is
                    // absent.
                    wPar.ParameterName = "P_SPFM_CREATIONDATE";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE].DBToDateTime();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_RECORDQTY
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // The record quantity comes from the caller and is not recomputed from
                    // pSPFDList.Count here. Nothing in this method checks that the two agree.
                    wPar.ParameterName = "P_SPFM_RECORDQTY";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_RECORDQTY))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_RECORDQTY].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_TOTALAMOUNT
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.Number;
                    // The total amount is taken as given; the detail rows are not summed here.
                    wPar.ParameterName = "P_SPFM_TOTALAMOUNT";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_FILELAYOUT
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    // The file layout is passed as text, with no checks applied here.
                    wPar.ParameterName = "P_SPFM_FILELAYOUT";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT].ToString();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_FOLDERNAME
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    // The folder name is passed as text, with no checks applied here.
                    wPar.ParameterName = "P_SPFM_FOLDERNAME";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME].ToString();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_STATUS
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    // The header status is passed through unchanged.
                    wPar.ParameterName = "P_SPFM_STATUS";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_STATUS))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_STATUS].ToString();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_REGDATE
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.DateTime;
                    // The registration date is taken from the caller and not generated here.
                    wPar.ParameterName = "P_SPFM_REGDATE";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_REGDATE))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_REGDATE].DBToDateTime();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_REGUSER
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    // The registering user is taken from the caller.
                    wPar.ParameterName = "P_SPFM_REGUSER";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_REGUSER))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_REGUSER].ToString();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_BK_ID
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // The bank id is converted to decimal, or DBNull when the key is missing.
                    wPar.ParameterName = "P_BK_ID";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._BK_ID))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._BK_ID].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_CED_ID
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // The CED_ID value is converted to decimal, or DBNull when the key is missing.
                    wPar.ParameterName = "P_CED_ID";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._CED_ID))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._CED_ID].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_FL_UPDONLYSTATUS
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // The update-only-status flag is sent like the other optional numeric fields.
                    wPar.ParameterName = "P_FL_UPDONLYSTATUS";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFD_LIST
                    string xml = SerializeXml(pSPFDList);
                    // A null from SerializeXml, meaning no detail rows, becomes DBNull rather than
                    // an empty XML list.
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.Clob;
                    // Each detail row goes into one XML Clob, so the procedure receives the header
                    // and all its rows in a single call.
                    wPar.ParameterName = "P_SPFD_LIST";
                    wPar.Direction = ParameterDirection.Input;
                    if (xml != null)
                        wPar.Value = xml;
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_SEQ
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // This overload also ends at P_SPFM_SEQ, with 19 parameters in total.
                    wPar.ParameterName = "P_SPFM_SEQ";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_SEQ))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_SEQ].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    //Adiconando os parametros na query
                    wQuery.Parameters.AddRange(wParms);
                    //Executar a query
                    wQuery.ExecuteNonQueryProc();
                    // The status check is the same positional one used in the DataBase overload.
                    // Only the exact text "0" counts as success.
                    if (wQuery.Parameters[1].Value.ToString() != "0")
                        wResult.AddErrorMessage(wQuery.Parameters[2].Value.ToString());
                    else
                        wResult.ReturnObject = wQuery.Parameters[3].Value;
                }
                catch (Exception err)
                {
                    // The error is stored and the method returns normally. The transaction passed
                    // in is left to the caller.
                    wResult.OperationException = new SerializableException(err);
                }
            }
            // Return Result
            return wResult;
        }

        /// <summary>
        /// Works like the Transaction overload above, but adds P_ISMANUALPROCESS as a twentieth
        /// parameter, at index 19. Because it is appended last, the result indexes 1, 2 and 3 read
        /// after execution are unchanged. The ProcessType values are meant for pIsManualProcess.
        /// </summary>
        public static OperationResult Save(
            DataFieldCollection pSPFM,
            List<DataFieldCollection> pSPFDList,
            Transaction pTransaction,
            int pIsManualProcess
            )
        {
            // Create OperationResult Instance
            OperationResult wResult = new OperationResult(ScheduledPaymentsFileMtTd.TableName, "ScheduledPaymentsFileMtDo");
            // Create DataBase Parameters
			IDataParameter wPar = null;
            // The parameter list is built in the same order as the other overloads, then extended
            // by one entry at the end.
            List<IDataParameter> wParms = new List<IDataParameter>(); 	      
            // Created inside the try below, against the caller's transaction.
            SqlQuery wQuery = null;
            // Validate OperationResult Instance
            if (wResult.IsValid)
            {
                // Failures are reported through OperationException and are never thrown to the
                // caller.
                try
                {                               
                    // Create SqlQuery Instance
                    wQuery = new SqlQuery(pTransaction, "WADM_ADD_SPFILEMT_V2");
                    // P_PROC_VERSION
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // Index 0 carries the fixed version value, as in every overload.
                    wPar.ParameterName = "P_PROC_VERSION";
                    wPar.Direction = ParameterDirection.Input;
                    wPar.Value = "15001";
                    wParms.Add(wPar);
					// P_RESULT
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // P_RESULT is at index 1 and is checked against "0" after execution.
                    wPar.ParameterName = "P_RESULT";
                    wPar.Direction = ParameterDirection.Output;
                    wPar.Value = 0;
                    wParms.Add(wPar);
                    // P_RESULT_MSG
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    ((OracleParameter)wPar).Size = 200;
                    // P_RESULT_MSG is at index 2, with a 200-character output buffer.
                    wPar.ParameterName = "P_RESULT_MSG";
                    wPar.Direction = ParameterDirection.Output;
                    wPar.Value = String.Empty;
                    wParms.Add(wPar);
                    // P_SPFM_ID
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // P_SPFM_ID is at index 3. The caller's id, or DBNull, goes in, and the
                    // procedure's value is returned on success.
                    wPar.ParameterName = "P_SPFM_ID";
                    wPar.Direction = ParameterDirection.InputOutput;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_ID))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_ID].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_FILENAME
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    // Optional header fields from here to P_SPFM_SEQ each become DBNull when their
                    // key is absent.
                    wPar.ParameterName = "P_SPFM_FILENAME";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_FILENAME))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_FILENAME].ToString();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_CREATIONDATE
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.DateTime;
                    // Dates are converted with DBToDateTime and typed DateTime.
                    wPar.ParameterName = "P_SPFM_CREATIONDATE";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE].DBToDateTime();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_RECORDQTY
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // The record count is passed through DBToDecimal.
                    wPar.ParameterName = "P_SPFM_RECORDQTY";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_RECORDQTY))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_RECORDQTY].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_TOTALAMOUNT
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.Number;
                    // The amount is typed Number, so fractional values keep their decimals.
                    wPar.ParameterName = "P_SPFM_TOTALAMOUNT";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_FILELAYOUT
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    // The layout is sent as text.
                    wPar.ParameterName = "P_SPFM_FILELAYOUT";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT].ToString();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_FOLDERNAME
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    // The folder is sent as text.
                    wPar.ParameterName = "P_SPFM_FOLDERNAME";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME].ToString();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_STATUS
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    // The header status is sent as text.
                    wPar.ParameterName = "P_SPFM_STATUS";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_STATUS))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_STATUS].ToString();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_REGDATE
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.DateTime;
                    // The registration date is taken from pSPFM.
                    wPar.ParameterName = "P_SPFM_REGDATE";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_REGDATE))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_REGDATE].DBToDateTime();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_REGUSER
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.VarChar;
                    // The registering user is taken from pSPFM.
                    wPar.ParameterName = "P_SPFM_REGUSER";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_REGUSER))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_REGUSER].ToString();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_BK_ID
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // The bank id is numeric.
                    wPar.ParameterName = "P_BK_ID";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._BK_ID))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._BK_ID].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_CED_ID
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // The CED_ID value is numeric.
                    wPar.ParameterName = "P_CED_ID";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._CED_ID))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._CED_ID].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_FL_UPDONLYSTATUS
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // The update-only-status flag is numeric.
                    wPar.ParameterName = "P_FL_UPDONLYSTATUS";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFD_LIST
                    string xml = SerializeXml(pSPFDList);
                    // With no details, the Clob gets DBNull instead of an empty list element.
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.Clob;
                    // The detail XML is produced by the same SerializeXml used by the other
                    // overloads, so all three send the same format.
                    wPar.ParameterName = "P_SPFD_LIST";
                    wPar.Direction = ParameterDirection.Input;
                    if (xml != null)
                        wPar.Value = xml;
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_SPFM_SEQ
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // P_SPFM_SEQ is at index 18 here, directly before the manual-process flag.
                    wPar.ParameterName = "P_SPFM_SEQ";
                    wPar.Direction = ParameterDirection.Input;
                    if (pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_SEQ))
                        wPar.Value = pSPFM[ScheduledPaymentsFileMtTd._SPFM_SEQ].DBToDecimal();
                    else
                        wPar.Value = DBNull.Value;
                    wParms.Add(wPar);
                    // P_ISMANUALPROCESS ADD
                    wPar = wQuery.DataBase.CreateParameter();
                    ((OracleParameter)wPar).OracleType = OracleType.UInt32;
                    // This parameter is appended last, so the parameters at indexes 1, 2 and 3
                    // keep their positions.
                    wPar.ParameterName = "P_ISMANUALPROCESS";
                    wPar.Direction = ParameterDirection.Input;
                    // The int is sent as given, with no range check. For example, passing
                    // ProcessType.MANUALPROCESS sends 1, and any other int is forwarded unchanged.
                    wPar.Value = pIsManualProcess;
                    wParms.Add(wPar);
                    //Adiconando os parametros na query
                    wQuery.Parameters.AddRange(wParms);
                    //Executar a query
                    wQuery.ExecuteNonQueryProc();
                    // The outcome is read the same way as in the other overloads: any text other
                    // than "0" records the message, and otherwise ReturnObject takes the id at
                    // index 3.
                    if (wQuery.Parameters[1].Value.ToString() != "0")
                        wResult.AddErrorMessage(wQuery.Parameters[2].Value.ToString());
                    else
                        wResult.ReturnObject = wQuery.Parameters[3].Value;
                }
                catch (Exception err)
                {
                    // The exception is kept on the result. Committing or rolling back the
                    // transaction remains the caller's job.
                    wResult.OperationException = new SerializableException(err);
                }
            }
            // Return Result
            return wResult;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Serializacao do xml para a lista de USCN
        /// </summary>
        private static string SerializeXml(List<DataFieldCollection> pSPFDList)
        {
            // A null or empty list returns null instead of an empty SPFD_LIST element, and the
            // Save overloads then send DBNull.
            if (pSPFDList == null || pSPFDList.Count <= 0)
                return null;

            // The XML is built by plain string concatenation, one SPFD element per detail in list
            // order.
            String xml = "<SPFD_LIST>";
            // Each detail collection becomes one SPFD element. Duplicate entries in the list
            // produce duplicate elements, because nothing here filters them out.
            foreach (DataFieldCollection pSPFD in pSPFDList)
            {
                // Each SPFD element holds five child elements in a fixed order: SPID, SPFDCOMMAND,
                // SPFDSTATUS, SPFDREGDATE and SPFDREGUSER.
                xml += "<SPFD>";
                // Detail fields are read directly, without the ContainsKey checks used for the
                // header. Every detail collection must therefore hold the SP_ID, SPFD_COMMAND,
                // SPFD_REGDATE and SPFD_REGUSER keys.
                xml += String.Format("<SPID>{0}</SPID>", pSPFD[ScheduledPaymentsFileDtTd._SP_ID].ToString());
                // The command value is written as the field's text, exactly as stored.
                xml += String.Format("<SPFDCOMMAND>{0}</SPFDCOMMAND>", pSPFD[ScheduledPaymentsFileDtTd._SPFD_COMMAND].ToString());
                // Every detail row gets status A, whatever the detail collection holds.
                xml += "<SPFDSTATUS>A</SPFDSTATUS>";
                // The date is written day first, with a 24-hour clock. For example, day 5 of month
                // 3 at 14:07:09 becomes 05/03/, then the four-digit year, then 14:07:09. In a .NET
                // custom format, / and : are replaced by the current culture's date and time
                // separators.
                xml += String.Format("<SPFDREGDATE>{0}</SPFDREGDATE>", pSPFD[ScheduledPaymentsFileDtTd._SPFD_REGDATE].DBToDateTime().ToString("dd/MM/yyyy HH:mm:ss"));
                // The registering user is written as the field's text.
                xml += String.Format("<SPFDREGUSER>{0}</SPFDREGUSER>", pSPFD[ScheduledPaymentsFileDtTd._SPFD_REGUSER].ToString());                
                // Closing the element here completes one detail before the next loop pass starts.
                xml += "</SPFD>";
            }
            // For two details, the result is <SPFD_LIST><SPFD>…</SPFD><SPFD>…</SPFD></SPFD_LIST>.
            xml += "</SPFD_LIST>";
            // The string always starts with <SPFD_LIST>, since empty input has already returned
            // null above.
            return xml;
        }

        #endregion
    }
}
