/*
 * Wraps three Oracle stored procedures for the validated-message records. Save calls
 * ADD_VALIDATORSYSXMESSAGES on the caller's transaction. Delete calls DEL_VALIDATORSYSXMESSAGES.
 * List opens its own database from connection info and runs WADM_SEL_VALIDATORSYSXMESSAGES,
 * returning the rows as a DataTable. Each method builds its parameters in a fixed order that
 * starts with a procedure version, a numeric result code and a result message, then reads those
 * outputs back by position after the call. Field values come from a DataFieldCollection keyed by
 * ValidatorSysXMessagesTd definitions; a missing key is sent as DBNull, and errors raised inside
 * the try blocks go into the returned OperationResult instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using our = CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXMessagesTd;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// É um classe que faz a ligação entre a WADM_MESSAGE aplicação referente as mensagens 
    /// validadas e a camada de DataBase 
    /// </summary>
    public static class ValidatorSysXMessagesDo
    {
        /// <summary>
        /// Salva a mensagem para validação, ela pode ter sido bem sucedida ou não, isso é guardado no VSMSG_STATUS
        /// </summary>
        public static OperationResult Save(
                            DataFieldCollection pValues,
                            Transaction pTransaction)
        {
            // If the new result reports IsValid as false, no procedure runs and the result is
            // returned as it is, with no ReturnObject.
            var vMessage = new OperationResult(TableDefinitions.ImagesMTTd.TableName, nameof(ValidatorSysXMessagesDo));

            // One variable is reused for every parameter: each is created, typed, named and
            // appended to vListParams before the next one is built.
            IDataParameter vParam;
            List<IDataParameter> vListParams = new List<IDataParameter>();
            SqlQuery vSQL = null;

            if (vMessage.IsValid)
            {
                try
                {
                    // The query runs on the caller's Transaction, and this method never commits or
                    // rolls it back.
                    vSQL = new SqlQuery(pTransaction, "ADD_VALIDATORSYSXMESSAGES");

                    // Order matters from here: after execution the code reads index 1 as the
                    // result code, index 2 as the message and index 3 as the record id, so these
                    // first four parameters must keep their positions.
                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Number;
                    vParam.ParameterName = "P_PROC_VERSION";
                    vParam.Direction = ParameterDirection.Input;
                    // The version goes in as the string 11001 on a Number parameter, and the
                    // conversion is left to the provider.
                    vParam.Value = "11001";
                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Number;
                    // P_RESULT carries the status code back, and the check after execution treats
                    // only 0 as success.
                    vParam.ParameterName = "P_RESULT";
                    vParam.Direction = ParameterDirection.Output;
                    vParam.Value = 0;
                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)vParam).Size = 200;
                    // The output message is sized to 200 characters; it becomes the error text
                    // when P_RESULT is not 0.
                    vParam.ParameterName = "P_RESULT_MSG";
                    vParam.Direction = ParameterDirection.Output;
                    vParam.Value = string.Empty;
                    vListParams.Add(vParam);

                    //Está sendo passado in/out pois este parametro tambem é output                    
                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Number;
                    vParam.ParameterName = "P_VSMSG_ID";
                    // If VSMSG_ID is absent, DBNull is sent, and on success whatever value the
                    // procedure leaves in this parameter becomes the ReturnObject.
                    vParam.Direction = ParameterDirection.InputOutput;

                    // Every optional field follows this pattern: the value is converted with
                    // DBToDecimal, DBToDateTime or ToString to match its Oracle type, and a
                    // missing key sends DBNull.
                    if (pValues.ContainsKey(our._VSMSG_ID))
                        vParam.Value = pValues[our._VSMSG_ID].DBToDecimal();
                    else
                        vParam.Value = DBNull.Value;

                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Number;
                    vParam.ParameterName = "P_MSG_ID_ORIG";
                    vParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(our._MSG_ID_ORIG))
                        vParam.Value = pValues[our._MSG_ID_ORIG].DBToDecimal();
                    else
                        vParam.Value = DBNull.Value;

                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Number;
                    vParam.ParameterName = "P_MSG_ID_DEST";
                    vParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(our._MSG_ID_DEST))
                        vParam.Value = pValues[our._MSG_ID_DEST].DBToDecimal();
                    else
                        vParam.Value = DBNull.Value;

                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Char;
                    // Status is sent as its ToString text on a Char parameter.
                    vParam.ParameterName = "P_VSMSG_STATUS";
                    vParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(our._VSMSG_STATUS))
                        vParam.Value = pValues[our._VSMSG_STATUS].ToString();
                    else
                        vParam.Value = DBNull.Value;

                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.DateTime;
                    // The registration date is converted with DBToDateTime before binding, so the
                    // value reaches Oracle as a DateTime.
                    vParam.ParameterName = "P_VSMSG_REGDATE";
                    vParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(our._VSMSG_REGDATE))
                        vParam.Value = pValues[our._VSMSG_REGDATE].DBToDateTime();
                    else
                        vParam.Value = DBNull.Value;

                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.VarChar;
                    vParam.ParameterName = "P_VSMSG_REGUSER";
                    vParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(our._VSMSG_REGUSER))
                        vParam.Value = pValues[our._VSMSG_REGUSER].ToString();
                    else
                        vParam.Value = DBNull.Value;

                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Number;
                    vParam.ParameterName = "P_ISS_ID_ORIG";
                    vParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(our._ISS_ID_ORIG))
                        vParam.Value = pValues[our._ISS_ID_ORIG].DBToDecimal();
                    else
                        vParam.Value = DBNull.Value;

                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Number;
                    vParam.ParameterName = "P_APP_ID_ORIG";
                    vParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(our._APP_ID_ORIG))
                        vParam.Value = pValues[our._APP_ID_ORIG].DBToDecimal();
                    else
                        vParam.Value = DBNull.Value;

                    vListParams.Add(vParam);

                    //Paramentro necessário pois em algumas tabelas de relacionamentos, apenas o VSMSG_STATUS
                    //será alterado na descarga construtora do boleto, e não todos os campos da Chave Primaria.
                    //Tabela contida: WADM_R_VALMSG_TRAN
                    //Quando 0 - Atualiza todos os campos; Quando 1 - Atualiza Apenas o VSMSG_STATUS
                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Number;
                    // A missing flag is sent as DBNull rather than 0, so how that case is handled
                    // is left to the procedure.
                    vParam.ParameterName = "P_FL_UPDONLYSTATUS";
                    vParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(our._FL_UPDONLYSTATUS))
                        vParam.Value = pValues[our._FL_UPDONLYSTATUS].DBToDecimal();
                    else
                        vParam.Value = DBNull.Value;

                    vListParams.Add(vParam);

                    // All parameters are attached in one call, so the order of vListParams is
                    // exactly the order the positional reads below depend on.
                    vSQL.Parameters.AddRange(vListParams);
                    vSQL.ExecuteNonQueryProc();

                    // For example, a result of 0 returns the P_VSMSG_ID output value, while any
                    // other code, such as 1 or -1, adds P_RESULT_MSG as an error and leaves
                    // ReturnObject unset.
                    if (vSQL.Parameters[1].Value.ToString() != "0")
                        vMessage.AddErrorMessage(vSQL.Parameters[2].Value.ToString());
                    else
                        vMessage.ReturnObject = vSQL.Parameters[3].Value;
                }
                catch (Exception vEx)
                {
                    // The exception is wrapped instead of rethrown, so callers must check
                    // OperationException as well as the error messages.
                    vMessage.OperationException = new SerializableException(vEx);
                }
            }

            return vMessage;
        }

        /// <summary>
        /// Remove uma associação entre uma mensagem e uma transação
        /// </summary>
        public static OperationResult Delete(Transaction pTransaction)
        {
            // Unlike Save, no IsValid check gates this call, and no key is passed: the procedure
            // receives only the version and the two outputs.
            OperationResult vMessage = new OperationResult();
            List<IDataParameter> vListParams = new List<IDataParameter>();

            try
            {
                SqlQuery vSQL = new SqlQuery(pTransaction, "DEL_VALIDATORSYSXMESSAGES");

                IDataParameter vParam = vSQL.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                vParam.ParameterName = "P_PROC_VERSION";
                vParam.Direction = ParameterDirection.Input;
                vParam.Value = "11001";
                vListParams.Add(vParam);

                vParam = vSQL.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                vParam.ParameterName = "P_RESULT";
                vParam.Direction = ParameterDirection.Output;
                vParam.Value = 0;
                vListParams.Add(vParam);

                vParam = vSQL.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.VarChar;
                ((OracleParameter)vParam).Size = 1000;
                vParam.ParameterName = "P_RESULT_MSG";
                vParam.Direction = ParameterDirection.Output;
                vParam.Value = string.Empty;
                vListParams.Add(vParam);

                vSQL.Parameters.AddRange(vListParams);
                vSQL.ExecuteNonQueryProc();

                // Only a result of exactly 1 is recorded as an error; any other code, including 0,
                // leaves the result without messages.
                if (vSQL.Parameters[1].Value.ToString() == "1")
                    vMessage.AddErrorMessage(vSQL.Parameters[2].Value.ToString());
            }
            catch (Exception vEx)
            {
                // Any exception from building or running the call is stored here, so the method
                // returns normally even when the delete fails.
                vMessage.OperationException = new SerializableException(vEx);
            }

            return vMessage;
        }

        /// <summary>
        /// Faz a Pesquisa de mensagens
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult vMessage = new OperationResult();
            List<IDataParameter> vListParams = new List<IDataParameter>();
            DataTable vRCur = null;
            // The database comes from connection info rather than a transaction and is created
            // before the try, so an exception from CreateDatabase reaches the caller instead of
            // the OperationResult.
            DataBase vDB = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery vSQL = new SqlQuery(vDB, "WADM_SEL_VALIDATORSYSXMESSAGES");

                IDataParameter vParam = vSQL.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                vParam.ParameterName = "P_PROC_VERSION";
                vParam.Direction = ParameterDirection.Input;
                vParam.Value = "11001";
                vListParams.Add(vParam);

                vParam = vSQL.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                vParam.ParameterName = "P_RESULT";
                vParam.Direction = ParameterDirection.Output;
                vParam.Value = 0;
                vListParams.Add(vParam);

                vParam = vSQL.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.VarChar;
                ((OracleParameter)vParam).Size = 1000;
                vParam.ParameterName = "P_RESULT_MSG";
                vParam.Direction = ParameterDirection.Output;
                vParam.Value = string.Empty;
                vListParams.Add(vParam);

                // The filters are bound as strings from ToString even though the type is UInt32;
                // an absent key sends DBNull.
                vParam = vSQL.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                vParam.ParameterName = "P_ISS_ID_ORIG";
                vParam.Direction = ParameterDirection.Input;

                if (pFieldValues.ContainsKey(our._ISS_ID_ORIG))
                    vParam.Value = pFieldValues[our._ISS_ID_ORIG].ToString();
                else
                    vParam.Value = DBNull.Value;

                vListParams.Add(vParam);

                vParam = vSQL.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                vParam.ParameterName = "P_APP_ID_ORIG";
                vParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(our._APP_ID_ORIG))
                    vParam.Value = pFieldValues[our._APP_ID_ORIG].ToString();

                else
                    vParam.Value = DBNull.Value;

                vListParams.Add(vParam);

                vParam = vSQL.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.VarChar;
                vParam.ParameterName = "P_VSMSG_STATUS";
                vParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(our._VSMSG_STATUS))
                    vParam.Value = pFieldValues[our._VSMSG_STATUS].ToString();

                else
                    vParam.Value = DBNull.Value;
                vListParams.Add(vParam);

                // P_CUR is an output cursor, and vRCur is still null when it is assigned here, so
                // the rows arrive only through ExecuteDataTableProc.
                vParam = vSQL.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.Cursor;
                vParam.ParameterName = "P_CUR";
                vParam.Direction = ParameterDirection.Output;
                vParam.Value = vRCur;
                vListParams.Add(vParam);

                vSQL.Parameters.AddRange(vListParams);

                vRCur = vSQL.ExecuteDataTableProc();
                // The table is stored before the result code is checked, so a result of 1 returns
                // both the table and an error message.
                vMessage.ReturnObject = vRCur;

                if (vSQL.Parameters[1].Value.ToString() == "1")
                    vMessage.AddErrorMessage(vSQL.Parameters[2].Value.ToString());
            }
            catch (Exception vEx)
            {
                vMessage.OperationException = new SerializableException(vEx);
            }

            return vMessage;
        }
    }
}
