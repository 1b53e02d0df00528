/*
 * Wraps two Oracle stored procedures behind static calls that exchange DataFieldCollection maps
 * keyed by the ProviderConditionsFeeTd column constants. Save copies the keys it knows into a
 * fixed, ordered list of typed parameters, runs the write procedure inside the caller's
 * transaction and returns the procedure's P_PCF_ID output. List opens a database from connection
 * details, runs the read procedure and returns its cursor as a table, with or without sorting and
 * paging. Both methods put the status and message outputs at positions 1 and 2 and read them back
 * by index, so parameter order is part of the contract. Caught exceptions are not rethrown; they
 * are stored on the returned OperationResult.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Holds no state: every call builds its own parameter list and query object.
    /// </summary>
    public static class ProviderConditionsFeeDo
    {
        /// <summary>
        /// Sends every field found in pValues to WADM_ADD_PROVIDERCONDITIONSFEE and sends DBNull
        /// for every field that is absent, so callers decide which columns the procedure sees by
        /// the keys they include. The work runs on pTransaction, and nothing here commits or rolls
        /// it back, so ending the transaction is left to the caller.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            // The result is built with the table name and this class name; its ReturnObject or its
            // error list is filled below, depending on the procedure's outcome.
            OperationResult lOpResult = new OperationResult(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd.TableName, "ProviderConditionsFeeDo");
            IDataParameter lParameter = null;
            List<IDataParameter> lParameters = new List<IDataParameter>();
            SqlQuery lSQL = null;
            // When IsValid is false, no query is built and the result comes back exactly as it was
            // constructed.
            if (lOpResult.IsValid)
            {
                try
                {
                    // The query is bound to the caller's transaction rather than a new connection,
                    // so this write joins whatever else the caller does in that transaction.
                    lSQL = new SqlQuery(pTransaction, "WADM_ADD_PROVIDERCONDITIONSFEE");
                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    // First parameter (index 0); every index read after the call depends on this
                    // one staying first.
                    lParameter.ParameterName = "P_PROC_VERSION";
                    lParameter.Direction = ParameterDirection.Input;
                    // The constant 12001 is passed as is to the procedure, here and in List.
                    lParameter.Value = "12001";

                    lParameters.Add(lParameter);
                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    // Index 1: the status code that the procedure writes and that is compared with
                    // "0" after execution.
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;
                    lParameters.Add(lParameter);
                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                    // Index 2: the message text, sized to 200 characters, which is read only when
                    // the status is not "0".
                    lParameter.ParameterName = "P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;
                    lParameters.Add(lParameter);
                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    // Index 3, InputOutput: the incoming id goes in, or DBNull when the key is
                    // missing, and on success whatever the procedure leaves here becomes
                    // ReturnObject.
                    lParameter.ParameterName = "P_PCF_ID";
                    lParameter.Direction = ParameterDirection.InputOutput;
                    // Each optional field follows this pattern: a present key gives a converted
                    // value and an absent key gives DBNull, so a key that is present with an empty
                    // value still goes through the conversion.
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_ID))
                        lParameter.Value = pValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_PC_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PC_ID))
                        lParameter.Value = pValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PC_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Number;
                    lParameter.ParameterName = "P_PCF_ADMINISTRATIVEFEE";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_ADMINISTRATIVEFEE))
                        lParameter.Value = pValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_ADMINISTRATIVEFEE].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_PCF_DESCRIPTION";
                    lParameter.Direction = ParameterDirection.Input;
                    // Text columns are passed with ToString, while numeric ones go through
                    // DBToDecimal.
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_DESCRIPTION))
                        lParameter.Value = pValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_DESCRIPTION].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_PCF_EXTCODE";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_EXTCODE))
                        lParameter.Value = pValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_EXTCODE].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Number;
                    lParameter.ParameterName = "P_PCF_INTERVALEND";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_INTERVALEND))
                        lParameter.Value = pValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_INTERVALEND].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Number;
                    lParameter.ParameterName = "P_PCF_INTERVALINI";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_INTERVALINI))
                        lParameter.Value = pValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_INTERVALINI].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Number;
                    lParameter.ParameterName = "P_PCF_PERCENTONREQUEST";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_PERCENTONREQUEST))
                        lParameter.Value = pValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_PERCENTONREQUEST].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    // The registration date goes through DBToDateTime and is typed as an Oracle
                    // DateTime.
                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.DateTime;
                    lParameter.ParameterName = "P_PCF_REGDATE";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_REGDATE))
                        lParameter.Value = pValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_REGDATE].DBToDateTime();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_PCF_REGUSER";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_REGUSER))
                        lParameter.Value = pValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_REGUSER].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_PCF_STATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_STATUS))
                        lParameter.Value = pValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_STATUS].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    // This is the last input; it is sent as a number through DBToDecimal, and its
                    // effect is decided inside the procedure.
                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Number;
                    lParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._FL_UPDONLYSTATUS))
                        lParameter.Value = pValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._FL_UPDONLYSTATUS].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);
                    // Parameters are added in one batch in list order, which fixes the positions
                    // 1, 2 and 3 read below; inserting a parameter before P_PCF_ID would shift
                    // those indexes.
                    lSQL.Parameters.AddRange(lParameters);
                    lSQL.ExecuteNonQueryProc();
                    // Any status other than "0" counts as a failure. Example: status 0 makes the
                    // P_PCF_ID output the ReturnObject, while status 1 or any other value adds the
                    // P_RESULT_MSG text as an error and ReturnObject is not assigned.
                    if (lSQL.Parameters[1].Value.ToString() != "0")
                        lOpResult.AddErrorMessage(lSQL.Parameters[2].Value.ToString());
                    else
                        lOpResult.ReturnObject = lSQL.Parameters[3].Value;
                }
                catch (Exception lEx)
                {
                    // Exceptions from building the parameters or running the procedure are wrapped
                    // and stored instead of rethrown, so callers must inspect the result rather
                    // than rely on try/catch.
                    lOpResult.OperationException = new SerializableException(lEx);
                }
            }
            // Reached on every path: invalid result, procedure failure, success or caught
            // exception.
            return lOpResult;
        }

        /// <summary>
        /// Unsorted, unpaged read: forwards an empty sort expression with page 0 and row count 0,
        /// which the full overload treats as a plain execution.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            return List(pConnInfo, pFieldValues, string.Empty, 0, 0);
        }

        /// <summary>
        /// Paged read with no sort expression; for example, page 2 and row count 50 are forwarded
        /// as ("", 2, 50), and because they are nonzero, the paging overload of
        /// ExecuteDataTableProc is used.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            return List(pConnInfo, pFieldValues, string.Empty, pPage, pRowCount);
        }

        /// <summary>
        /// Filters only by PCF_ID, PC_ID and PCF_STATUS, so other keys in pFieldValues are ignored.
        /// The rows arrive through the P_CUR cursor output and become the ReturnObject produced by
        /// ExecuteDataTableProc.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, string pSortExpression, int pPage, int pRowCount)
        {
            OperationResult lOpResult = new OperationResult();
            List<System.Data.IDataParameter> lParameters = new List<System.Data.IDataParameter>();
            int lResult = 0;
            string lResultMessage = string.Empty;
            CYREVIA.Framework.DataBase.Data lResultDataset = null;
            // The database is created outside the try block, so an exception here propagates to
            // the caller instead of being stored on the result.
            CYREVIA.Framework.DataBase.DataBase oDatabase = Instance.CreateDatabase(pConnInfo);
            try
            {
                // Unlike Save, this query runs on a database created for this call, not on a
                // transaction supplied by the caller.
                CYREVIA.Framework.DataBase.SqlQuery oSQL = new CYREVIA.Framework.DataBase.SqlQuery(oDatabase, "WADM_SEL_PROVIDERCONDITIONSFEE");
                //Entradas
                System.Data.IDataParameter lParameter = oSQL.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_PROC_VERSION";
                lParameter.Direction = ParameterDirection.Input;
                // Index 0, the same constant that Save sends; it must stay first for the index
                // reads below to hold.
                lParameter.Value = "12001";
                lParameters.Add(lParameter);
                //Salidas
                lParameter = oSQL.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_RESULT";
                lParameter.Direction = ParameterDirection.Output;
                // Index 1: the status, initialised from lResult (0); after execution only the
                // value "1" is treated as an error.
                lParameter.Value = lResult;
                lParameters.Add(lParameter);
                lParameter = oSQL.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)lParameter).Size = 1000;
                // Index 2: the message text, sized to 1000 characters here against 200 in Save.
                lParameter.ParameterName = "P_RESULT_MSG";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = lResultMessage;
                lParameters.Add(lParameter);


                lParameter = oSQL.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                // Filter inputs: a missing key sends DBNull, so how a null filter behaves is
                // decided by the procedure.
                lParameter.ParameterName = "P_PCF_ID";
                lParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_ID))
                    lParameter.Value = pFieldValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_ID].DBToDecimal();
                else
                    lParameter.Value = DBNull.Value;
                lParameters.Add(lParameter);
                lParameter = oSQL.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_PC_ID";
                lParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PC_ID))
                    lParameter.Value = pFieldValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PC_ID].DBToDecimal();
                else
                    lParameter.Value = DBNull.Value;
                lParameters.Add(lParameter);
                lParameter = oSQL.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                lParameter.ParameterName = "P_PCF_STATUS";
                lParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_STATUS))
                    lParameter.Value = pFieldValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsFeeTd._PCF_STATUS].ToString();
                else
                    lParameter.Value = DBNull.Value;
                lParameters.Add(lParameter);
                // Cursor output that carries the result rows; its initial value is null because
                // the procedure fills it.
                lParameter = oSQL.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.Cursor;
                lParameter.ParameterName = "P_CUR";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = lResultDataset;
                lParameters.Add(lParameter);
                oSQL.Parameters.AddRange(lParameters);
                // Plain execution happens only when the sort expression is empty and both page and
                // row count are 0. If any one of them is set, for example sort "PCF_ID" with page
                // 0 and row count 0, the sort/paging overload is called.
                if (string.IsNullOrEmpty(pSortExpression) && pPage == 0 && pRowCount == 0)
                    lOpResult.ReturnObject = oSQL.ExecuteDataTableProc();
                else
                    lOpResult.ReturnObject = oSQL.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);
                // The status is checked after the table has already been assigned, so status "1"
                // leaves both the returned table and the error message on the result, and any
                // other status value adds no error here.
                if (oSQL.Parameters[1].Value.ToString() == "1")
                    lOpResult.AddErrorMessage(oSQL.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // Exceptions raised while setting up parameters or executing the procedure are
                // stored on the result rather than thrown.
                lOpResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
            }
            // Returned on both success and caught failure; callers tell them apart by the error
            // list and OperationException.
            return lOpResult;
        }
    }
}
