/*
 * Validates cost-center field collections and passes them to Oracle stored procedures that insert,
 * update and list cost-center rows. Each public method builds its parameter list in the same
 * order: procedure version, result-code output, result-message output, a cursor output for the
 * list calls, and then the field inputs. After the call, each method reads the result code at
 * position 1 and the message at position 2 of the query's Parameters, so that order must not
 * change. Insert and Update validate first and run inside the caller's Transaction. The List
 * overloads take a DataBase and skip validation. Exceptions are stored on the returned
 * OperationResult rather than thrown, so callers must check it as well as its messages.
 */
using System;
using System.Collections.Generic;

using System.Data;

using Oracle = System.Data.OracleClient;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Holds no state. Every call builds its own parameter list and SqlQuery, so calls share
    /// nothing but the arguments passed in.
    /// </summary>
    public static class CostCenterDo
    {
        #region Validations

        /// <summary>
        /// Conversion is checked first, and the required-field checks run only if it passed, so a
        /// conversion failure reports only conversion errors. Code, description, status,
        /// registration date and registration user are required. Parent and stock control are
        /// optional and reach Insert as DBNull or an empty string when absent.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            // This gate keeps required-field errors from piling onto conversion errors for the
            // same input.
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.CostCenterTd._CC_CODE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CostCenterTd._CC_DESC, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CostCenterTd._CC_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CostCenterTd._CC_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CostCenterTd._CC_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// The id, the only-update-status flag, status, registration date and registration user are
        /// always required. Code and description are required only when the flag is present and its
        /// text is "0".
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.CostCenterTd._CC_ID, pValues, pResult);
                // ContainsKey is tested before the indexer so a missing flag does not throw here;
                // the required check below then reports it. For example, a flag of "1" with only
                // id, status, date and user passes, and a flag of "0" without a code fails on the
                // code.
                if (pValues.ContainsKey(TableDefinitions.CostCenterTd._ONLY_UPD_STATUS) && pValues[TableDefinitions.CostCenterTd._ONLY_UPD_STATUS].ToString() == "0")
                {
                    GenericDataObject.ValidateRequired(TableDefinitions.CostCenterTd._CC_CODE, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.CostCenterTd._CC_DESC, pValues, pResult);
                }
                // The flag is required in every case, because Update sends it as
                // P_FL_UPDONLYSTATUS.
                GenericDataObject.ValidateRequired(TableDefinitions.CostCenterTd._ONLY_UPD_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CostCenterTd._CC_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CostCenterTd._CC_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CostCenterTd._CC_REGUSER, pValues, pResult);
            }
        }

        #endregion	

        /// <summary>
        /// Validates, then runs INS_COSTCENTER in the caller's transaction. If validation fails, no
        /// database call is made and the result carries only the validation errors. If the
        /// procedure returns a nonzero code, its message is added as an error. Otherwise
        /// "INSERT_SUCCESFULLY" is added as an operation message.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pFieldValues)
        {
            OperationResult lResult = new OperationResult();
            List<IDataParameter> lParms = new List<IDataParameter>();

            // These locals only seed the initial values of the two output parameters. The
            // procedure's actual results are read back from the query's Parameters, not from these
            // variables.
            int lInternalResult = 0;
            string lInternalResultMessage = string.Empty;
            // Sent first as P_PROC_VERSION. All four methods send the same value.
            int lProcVersion = 11001;

            // Everything from validation through reading the outputs is inside this try, so any
            // exception ends up in OperationException instead of reaching the caller.
            try
            {
                ValidateInsert(pFieldValues, lResult);

                if (lResult.IsValid)
                {
                    // The query is bound to the caller's Transaction, so commit or rollback is up
                    // to the caller.
                    SqlQuery lObjSqlQuery = new SqlQuery(pTransaction, "INS_COSTCENTER");

                    // Each parameter is cast with "as" to OracleParameter to set OracleType. If
                    // CreateParameter returned any other type, the cast would yield null and the
                    // property access would throw, which the catch below would record.
                    IDataParameter lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.UInt32;
                    lParm.ParameterName = "P_PROC_VERSION";
                    lParm.Direction = ParameterDirection.Input;
                    lParm.Value = lProcVersion;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.Int32;
                    // Index 1 in the parameter list. After execution its text is compared with "0"
                    // to decide success.
                    lParm.ParameterName = "P_RESULT";
                    lParm.Direction = ParameterDirection.Output;
                    lParm.Value = lInternalResult;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                    (lParm as Oracle.OracleParameter).Size = 1000;
                    // An output VarChar needs an explicit Size so the provider can allocate room
                    // for the message written back. The message is read from index 2.
                    lParm.ParameterName = "P_RESULT_MSG";
                    lParm.Direction = ParameterDirection.Output;
                    lParm.Value = lInternalResultMessage;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.UInt32;
                    // Bound as an output with a DBNull start value so the procedure can set it. On
                    // insert the id is produced by the call, not supplied by the caller.
                    lParm.ParameterName = "P_CC_ID";
                    lParm.Direction = ParameterDirection.Output;
                    lParm.Value = DBNull.Value;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.UInt32;
                    // The parent is optional. When the key is absent it is sent as DBNull; when
                    // present, DBToDecimal converts it for the UInt32 parameter.
                    lParm.ParameterName = "P_CC_ID_PARENT";
                    lParm.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_ID_PARENT))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_ID_PARENT].DBToDecimal();
                    else
                        lParm.Value = DBNull.Value;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                    lParm.ParameterName = "P_CC_CODE";
                    lParm.Direction = ParameterDirection.Input;
                    // Text inputs that are absent are sent as an empty string. Numeric and date
                    // inputs use DBNull instead.
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_CODE))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_CODE].ToString();
                    else
                        lParm.Value = string.Empty;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                    lParm.ParameterName = "P_CC_DESC";
                    lParm.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_DESC))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_DESC].ToString();
                    else
                        lParm.Value = string.Empty;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.Char;
                    lParm.ParameterName = "P_CC_STATUS";
                    lParm.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_STATUS))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_STATUS].ToString();
                    else
                        lParm.Value = string.Empty;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.DateTime;
                    lParm.ParameterName = "P_CC_REGDATE";
                    lParm.Direction = ParameterDirection.Input;
                    // The registration date is converted with DBToDateTime. ValidateInsert
                    // requires it, so the DBNull branch is reached only if that check lets a
                    // missing key through.
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_REGDATE))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_REGDATE].DBToDateTime();
                    else
                        lParm.Value = DBNull.Value;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                    lParm.ParameterName = "P_CC_REGUSER";
                    lParm.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_REGUSER))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_REGUSER].ToString();
                    else
                        lParm.Value = string.Empty;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                    // Stock control is not part of ValidateInsert, so an empty string here is a
                    // normal case.
                    lParm.ParameterName = "P_CC_STOCKCONTROL";
                    lParm.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_STOCKCONTROL))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_STOCKCONTROL].ToString();
                    else
                        lParm.Value = string.Empty;
                    lParms.Add(lParm);               

                    // AddRange keeps the list order. This is what makes index 1 the result code
                    // and index 2 the message in the check below.
                    lObjSqlQuery.Parameters.AddRange(lParms);

                    // Runs the procedure named in the SqlQuery constructor. Output values are read
                    // afterwards from lObjSqlQuery.Parameters.
                    lObjSqlQuery.ExecuteNonQueryProc();

                    // Compares the output's string form with "0". Any other value, such as "1" or
                    // "-1", adds the P_RESULT_MSG text as an error, and no success message is
                    // added.
                    if (lObjSqlQuery.Parameters[1].Value.ToString() != "0")
                        lResult.AddErrorMessage(lObjSqlQuery.Parameters[2].Value.ToString());
                    else
                        lResult.AddOperationMessage("INSERT_SUCCESFULLY");
                }
            }
            catch (Exception ex)
            {
                // The exception is wrapped and returned, not rethrown. A failure during execution
                // can leave no messages on the result at all.
                lResult.OperationException = new SerializableException(ex);
            }

            // The same OperationResult carries validation errors, procedure errors, the success
            // message or the wrapped exception.
            return lResult;
        }

        /// <summary>
        /// Mirrors Insert but calls UPD_COSTCENTER. It sends the id as an input and adds the
        /// only-update-status flag. The success message is "UPDATE_SUCCESFULLY", and procedure
        /// errors are handled the same way as in Insert.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pFieldValues)
        {
            OperationResult lResult = new OperationResult();
            List<IDataParameter> lParms = new List<IDataParameter>();

            int lInternalResult = 0;
            string lInternalResultMessage = string.Empty;
            // Uses the same version value as Insert and the List overloads.
            int lProcVersion = 11001;

            try
            {
                ValidateUpdate(pFieldValues, lResult);

                if (lResult.IsValid)
                {
                    // Runs in the caller's transaction, like Insert, so several updates can share
                    // one commit.
                    SqlQuery lObjSqlQuery = new SqlQuery(pTransaction, "UPD_COSTCENTER");

                    IDataParameter lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.UInt32;
                    lParm.ParameterName = "P_PROC_VERSION";
                    lParm.Direction = ParameterDirection.Input;
                    lParm.Value = lProcVersion;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.Int32;
                    lParm.ParameterName = "P_RESULT";
                    lParm.Direction = ParameterDirection.Output;
                    lParm.Value = lInternalResult;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                    (lParm as Oracle.OracleParameter).Size = 1000;
                    lParm.ParameterName = "P_RESULT_MSG";
                    lParm.Direction = ParameterDirection.Output;
                    lParm.Value = lInternalResultMessage;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.UInt32;
                    // The flag goes through DBToDecimal into a UInt32 parameter. ValidateUpdate
                    // has already required it, and it is what decides whether code and description
                    // had to be supplied.
                    lParm.ParameterName = "P_FL_UPDONLYSTATUS";
                    lParm.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._ONLY_UPD_STATUS))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._ONLY_UPD_STATUS].DBToDecimal();
                    else
                        lParm.Value = DBNull.Value;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.UInt32;
                    // Unlike Insert, the id here is an input that selects the row to update.
                    // ValidateUpdate requires it.
                    lParm.ParameterName = "P_CC_ID";
                    lParm.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_ID))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_ID].DBToDecimal();
                    else
                        lParm.Value = DBNull.Value;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.UInt32;
                    lParm.ParameterName = "P_CC_ID_PARENT";
                    lParm.Direction = ParameterDirection.Input;
                    // An absent parent is sent as DBNull, the same as in Insert.
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_ID_PARENT))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_ID_PARENT].DBToDecimal();
                    else
                        lParm.Value = DBNull.Value;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                    lParm.ParameterName = "P_CC_CODE";
                    lParm.Direction = ParameterDirection.Input;
                    // In a status-only update (flag not "0"), code and description may be missing.
                    // They are then sent as empty strings.
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_CODE))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_CODE].ToString();
                    else
                        lParm.Value = string.Empty;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                    lParm.ParameterName = "P_CC_DESC";
                    lParm.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_DESC))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_DESC].ToString();
                    else
                        lParm.Value = string.Empty;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.Char;
                    lParm.ParameterName = "P_CC_STATUS";
                    lParm.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_STATUS))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_STATUS].ToString();
                    else
                        lParm.Value = string.Empty;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.DateTime;
                    lParm.ParameterName = "P_CC_REGDATE";
                    lParm.Direction = ParameterDirection.Input;
                    // ValidateUpdate requires the registration date, so a validated call always
                    // supplies it here.
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_REGDATE))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_REGDATE].DBToDateTime();
                    else
                        lParm.Value = DBNull.Value;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                    lParm.ParameterName = "P_CC_REGUSER";
                    lParm.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_REGUSER))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_REGUSER].ToString();
                    else
                        lParm.Value = string.Empty;
                    lParms.Add(lParm);

                    lParm = lObjSqlQuery.DataBase.CreateParameter();
                    (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                    // Stock control is optional here as well and falls back to an empty string.
                    lParm.ParameterName = "P_CC_STOCKCONTROL";
                    lParm.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_STOCKCONTROL))
                        lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_STOCKCONTROL].ToString();
                    else
                        lParm.Value = string.Empty;
                    lParms.Add(lParm);

                    // As in Insert, the order of this list fixes the indexes read after execution.
                    lObjSqlQuery.Parameters.AddRange(lParms);

                    lObjSqlQuery.ExecuteNonQueryProc();

                    // The same rule as Insert: any result text other than "0" turns the
                    // procedure's message into an error.
                    if (lObjSqlQuery.Parameters[1].Value.ToString() != "0")
                        lResult.AddErrorMessage(lObjSqlQuery.Parameters[2].Value.ToString());
                    else
                        lResult.AddOperationMessage("UPDATE_SUCCESFULLY");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are captured and returned the same way as in Insert.
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }
                
        /// <summary>
        /// Runs SEL_COSTCENTER against a plain DataBase with no transaction and no validation.
        /// Every filter is optional. When a sort expression is given, the rows are sorted in memory
        /// after loading.
        /// </summary>
        public static OperationResult List(DataBase pDataBase, DataFieldCollection pFieldValues, string pSortExpression)
        {

            OperationResult lResult = new OperationResult();
            List<IDataParameter> lParms = new List<IDataParameter>();

            int lInternalResult = 0;
            string lInternalResultMessage = string.Empty;
            // Sent as P_PROC_VERSION, the same value the write methods use.
            int lProcVersion = 11001;

            try
            {
                // Unlike Insert and Update, this takes a DataBase rather than a Transaction.
                SqlQuery lObjSqlQuery = new SqlQuery(pDataBase, "SEL_COSTCENTER");

                IDataParameter lParm = lObjSqlQuery.DataBase.CreateParameter();
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.UInt32;
                lParm.ParameterName = "P_PROC_VERSION";
                lParm.Direction = ParameterDirection.Input;
                lParm.Value = lProcVersion;
                lParms.Add(lParm);

                lParm = lObjSqlQuery.DataBase.CreateParameter();
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.Int32;
                lParm.ParameterName = "P_RESULT";
                lParm.Direction = ParameterDirection.Output;
                lParm.Value = lInternalResult;
                lParms.Add(lParm);

                lParm = lObjSqlQuery.DataBase.CreateParameter();
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                (lParm as Oracle.OracleParameter).Size = 1000;
                lParm.ParameterName = "P_RESULT_MSG";
                lParm.Direction = ParameterDirection.Output;
                lParm.Value = lInternalResultMessage;
                lParms.Add(lParm);

                // Index 3 is the cursor output, so the result code and message keep indexes 1 and
                // 2. DbType is set to Object before OracleType is changed to Cursor.
                lParm = lObjSqlQuery.DataBase.CreateParameter();
                lParm.DbType = DbType.Object;
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.Cursor;
                lParm.ParameterName = "P_CUR";
                lParm.Direction = ParameterDirection.Output;
                lParm.Value = DBNull.Value;
                lParms.Add(lParm);

                lParm = lObjSqlQuery.DataBase.CreateParameter();
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.UInt32;
                lParm.ParameterName = "P_CC_ID";
                lParm.Direction = ParameterDirection.Input;
                // Filters that are absent are sent as DBNull for the id and as an empty string for
                // code, description and status.
                if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_ID))
                    lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_ID].DBToDecimal();
                else
                    lParm.Value = DBNull.Value;
                lParms.Add(lParm);

                lParm = lObjSqlQuery.DataBase.CreateParameter();
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                lParm.ParameterName = "P_CC_CODE";
                lParm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_CODE))
                    lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_CODE].ToString();
                else
                    lParm.Value = string.Empty;
                lParms.Add(lParm);

                lParm = lObjSqlQuery.DataBase.CreateParameter();
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                lParm.ParameterName = "P_CC_DESC";
                lParm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_DESC))
                    lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_DESC].ToString();
                else
                    lParm.Value = string.Empty;
                lParms.Add(lParm);

                lParm = lObjSqlQuery.DataBase.CreateParameter();
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.Char;
                lParm.ParameterName = "P_CC_STATUS";
                lParm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_STATUS))
                    lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_STATUS].ToString();
                else
                    lParm.Value = string.Empty;
                lParms.Add(lParm);

                // The order of this list fixes the indexes read after execution; the cursor sits
                // at index 3.
                lObjSqlQuery.Parameters.AddRange(lParms);

                // The table is loaded before the result code is checked, so ReturnObject is set
                // even when the procedure then reports an error.
                DataTable lTable = lObjSqlQuery.ExecuteDataTableProc();
                // A null or empty sort expression skips sorting. Otherwise it must use DataView
                // sort syntax, such as a column name followed by ASC or DESC. A name that does not
                // match a column throws, and the catch below records it.
                if (!string.IsNullOrEmpty(pSortExpression))
                {
                    lTable.DefaultView.Sort = pSortExpression;
                    // ToTable copies the rows in view order, so the returned table itself is
                    // sorted, not just its DefaultView.
                    lTable = lTable.DefaultView.ToTable();
                }
                lResult.ReturnObject = lTable;

                // Only failures add a message here. A successful list adds no operation message,
                // unlike Insert and Update.
                if (lObjSqlQuery.Parameters[1].Value.ToString() != "0")
                    lResult.AddErrorMessage(lObjSqlQuery.Parameters[2].Value.ToString());
                
            }
            catch (Exception ex)
            {
                // When an exception is caught before ReturnObject is set, the result carries no
                // table.
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }
    
        /// <summary>
        /// Builds the same parameters as the overload above. Instead of sorting locally, it passes
        /// the sort expression, page and row count to SqlQuery's ExecuteDataTableProc overload.
        /// </summary>
        public static OperationResult List(DataBase pDataBase, DataFieldCollection pFieldValues, string pSortExpression, int pPage, int pRowCount)
        {

            OperationResult lResult = new OperationResult();
            List<IDataParameter> lParms = new List<IDataParameter>();

            int lInternalResult = 0;
            string lInternalResultMessage = string.Empty;
            // The same version value as the unpaged overload.
            int lProcVersion = 11001;
      
            try
            {
                // Calls the same procedure as the unpaged overload; the only difference is how the
                // table is fetched.
                SqlQuery lObjSqlQuery = new SqlQuery(pDataBase, "SEL_COSTCENTER");

                IDataParameter lParm = lObjSqlQuery.DataBase.CreateParameter();
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.UInt32;
                lParm.ParameterName = "P_PROC_VERSION";
                lParm.Direction = ParameterDirection.Input;
                lParm.Value = lProcVersion;
                lParms.Add(lParm);

                lParm = lObjSqlQuery.DataBase.CreateParameter();
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.Int32;
                lParm.ParameterName = "P_RESULT";
                lParm.Direction = ParameterDirection.Output;
                lParm.Value = lInternalResult;
                lParms.Add(lParm);

                lParm = lObjSqlQuery.DataBase.CreateParameter();
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                (lParm as Oracle.OracleParameter).Size = 1000;
                lParm.ParameterName = "P_RESULT_MSG";
                lParm.Direction = ParameterDirection.Output;
                lParm.Value = lInternalResultMessage;
                lParms.Add(lParm);

                // The cursor output is again at index 3, keeping the result code and message at
                // indexes 1 and 2.
                lParm = lObjSqlQuery.DataBase.CreateParameter();
                lParm.DbType = DbType.Object;
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.Cursor;
                lParm.ParameterName = "P_CUR";
                lParm.Direction = ParameterDirection.Output;
                lParm.Value = DBNull.Value;
                lParms.Add(lParm);

                lParm = lObjSqlQuery.DataBase.CreateParameter();
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.UInt32;
                lParm.ParameterName = "P_CC_ID";
                lParm.Direction = ParameterDirection.Input;
                // The filters are mapped exactly as in the unpaged overload.
                if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_ID))
                    lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_ID].DBToDecimal();
                else
                    lParm.Value = DBNull.Value;
                lParms.Add(lParm);

                lParm = lObjSqlQuery.DataBase.CreateParameter();
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                lParm.ParameterName = "P_CC_CODE";
                lParm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_CODE))
                    lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_CODE].ToString();
                else
                    lParm.Value = string.Empty;
                lParms.Add(lParm);

                lParm = lObjSqlQuery.DataBase.CreateParameter();
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.VarChar;
                lParm.ParameterName = "P_CC_DESC";
                lParm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_DESC))
                    lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_DESC].ToString();
                else
                    lParm.Value = string.Empty;
                lParms.Add(lParm);

                lParm = lObjSqlQuery.DataBase.CreateParameter();
                (lParm as Oracle.OracleParameter).OracleType = Oracle.OracleType.Char;
                lParm.ParameterName = "P_CC_STATUS";
                lParm.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefinitions.CostCenterTd._CC_STATUS))
                    lParm.Value = pFieldValues[TableDefinitions.CostCenterTd._CC_STATUS].ToString();
                else
                    lParm.Value = string.Empty;
                lParms.Add(lParm);

                lObjSqlQuery.Parameters.AddRange(lParms);

                // The returned table comes straight from SqlQuery with the sort and paging
                // arguments applied there. No DefaultView sort is done here.
                lResult.ReturnObject = lObjSqlQuery.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);

                // Checked after the table is stored, so a failing call can still return a table
                // along with its error message.
                if (lObjSqlQuery.Parameters[1].Value.ToString() != "0")
                    lResult.AddErrorMessage(lObjSqlQuery.Parameters[2].Value.ToString());

            }
            catch (Exception ex)
            {
                // Any exception is stored on the result, as in the other methods.
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }
    
   
    }
}
