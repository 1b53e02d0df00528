/*
 * Wraps two Oracle stored procedures for records that link an origin pair and a destination pair,
 * each pair made of a VST id and a TP id. Save runs ADD_VALIDATORSYSXTRANSPPROV on the caller's
 * transaction, and List opens a database from connection info and runs WADM_SEL_VALIDATORSYSXTP to
 * return the matching rows as a DataTable. Both methods build parameters in a fixed order headed
 * by procedure version, result code and result message, and read those outputs back by index after
 * execution. Values come from a DataFieldCollection keyed by ValidatorSysXTranspProvTd
 * definitions. Procedure errors become error messages, and exceptions inside the try blocks are
 * wrapped in a SerializableException on the returned OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using our = CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXTranspProvTd;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Tabela para fazer a Ligação das Chaves Estrangeiras que estão nas tabelas de
    /// Versoes de Transacoes e Tranportadora Provendoras
    /// </summary>
    public static class ValidatorSysXTranspProvDo
    {
        /// <summary>
        /// Salva a os relacionamentos entre Transações - Status e Transportadores
        /// </summary>
        public static OperationResult Save(
                            DataFieldCollection pValues,
                            Transaction pTransaction)
        {
            // If IsValid is false on the new result, nothing is executed and the empty result is
            // returned.
            var vTransac = new OperationResult(TableDefinitions.ImagesMTTd.TableName, nameof(ValidatorSysXTranspProvDo));

            IDataParameter vParam;
            List<IDataParameter> vListParams = new List<IDataParameter>();
            SqlQuery vSQL = null;

            if (vTransac.IsValid)
            {
                try
                {
                    // The query is bound to the caller's Transaction; this method neither commits
                    // nor rolls it back.
                    vSQL = new SqlQuery(pTransaction, "ADD_VALIDATORSYSXTRANSPPROV");

                    // Keep this order: after execution index 1 is read as the result code, index 2
                    // as the message and index 3 as the id returned to the caller.
                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    vParam.ParameterName = "P_PROC_VERSION";
                    vParam.Direction = ParameterDirection.Input;
                    vParam.Value = "11001";
                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Number;
                    vParam.ParameterName = "P_RESULT";
                    vParam.Direction = ParameterDirection.Output;
                    vParam.Value = 0;
                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)vParam).Size = 200;
                    vParam.ParameterName = "P_RESULT_MSG";
                    vParam.Direction = ParameterDirection.Output;
                    vParam.Value = string.Empty;
                    vListParams.Add(vParam);

                    //Está sendo passado in/out pois este parametro tambem é output                    
                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    // An absent VSTTP_ID is sent as DBNull; on success the value left in this
                    // parameter becomes the ReturnObject.
                    vParam.ParameterName = "P_VSTTP_ID";
                    vParam.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(our._VSTTP_ID))
                        vParam.Value = pValues[our._VSTTP_ID].DBToDecimal();
                    else
                        vParam.Value = DBNull.Value;

                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    // Origin and destination are each given as a VST id plus a TP id, and any of
                    // the four that is missing is sent as DBNull.
                    vParam.ParameterName = "P_VST_ID_ORIG";
                    vParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(our._VST_ID_ORIG))
                        vParam.Value = pValues[our._VST_ID_ORIG].DBToDecimal();
                    else
                        vParam.Value = DBNull.Value;

                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    vParam.ParameterName = "P_TP_ID_ORIG";
                    vParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(our._TP_ID_ORIG))
                        vParam.Value = pValues[our._TP_ID_ORIG].DBToDecimal();
                    else
                        vParam.Value = DBNull.Value;

                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    vParam.ParameterName = "P_VST_ID_DEST";
                    vParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(our._VST_ID_DEST))
                        vParam.Value = pValues[our._VST_ID_DEST].DBToDecimal();
                    else
                        vParam.Value = DBNull.Value;

                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.UInt32;
                    vParam.ParameterName = "P_TP_ID_DEST";
                    vParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(our._TP_ID_DEST))
                        vParam.Value = pValues[our._TP_ID_DEST].DBToDecimal();
                    else
                        vParam.Value = DBNull.Value;

                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Char;
                    // Status, registration date and registration user are read without a
                    // ContainsKey check, unlike the ids above, so they never fall back to DBNull
                    // and the caller is expected to supply all three.
                    vParam.ParameterName = "P_VSTTP_STATUS";
                    vParam.Direction = ParameterDirection.Input;
                    vParam.Value = pValues[our._VSTTP_STATUS].ToString();
                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.DateTime;
                    vParam.ParameterName = "P_VSTTP_REGDATE";
                    vParam.Direction = ParameterDirection.Input;
                    // The registration date is converted with DBToDateTime so that it binds to the
                    // DateTime parameter.
                    vParam.Value = pValues[our._VSTTP_REGDATE].DBToDateTime();
                    vListParams.Add(vParam);

                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.VarChar;
                    vParam.ParameterName = "P_VSTTP_REGUSER";
                    vParam.Direction = ParameterDirection.Input;
                    vParam.Value = pValues[our._VSTTP_REGUSER].ToString();
                    vListParams.Add(vParam);

                    //Paramentro necessário pois em algumas tabelas de relacionamentos, apenas o Status
                    //será alterado, e não todos os campos da Chave Primaria.
                    //Quando 0 - Atualiza todos os campos; Quando 1 - Atualiza Apenas o Status
                    vParam = vSQL.DataBase.CreateParameter();
                    ((OracleParameter)vParam).OracleType = OracleType.Number;
                    // A missing flag is sent as DBNull rather than 0, leaving that case to the
                    // procedure.
                    vParam.ParameterName = "P_FL_UPDONLYSTATUS";
                    vParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(our._FL_UPDONLYSTATUS))
                        vParam.Value = pValues[our._FL_UPDONLYSTATUS].DBToDecimal();
                    else
                        vParam.Value = DBNull.Value;

                    vListParams.Add(vParam);

                    // Adding the whole list at once keeps the parameter indexes equal to the order
                    // in which they were built.
                    vSQL.Parameters.AddRange(vListParams);
                    vSQL.ExecuteNonQueryProc();

                    // For example, a result of 0 hands back the P_VSTTP_ID output value, while a
                    // result of 2 adds the P_RESULT_MSG text as an error and sets no ReturnObject.
                    if (vSQL.Parameters[1].Value.ToString() != "0")
                        vTransac.AddErrorMessage(vSQL.Parameters[2].Value.ToString());
                    else
                        vTransac.ReturnObject = vSQL.Parameters[3].Value;
                }
                catch (Exception vEx)
                {
                    // Exceptions are captured rather than rethrown, so callers must check
                    // OperationException as well as the messages.
                    vTransac.OperationException = new SerializableException(vEx);
                }
            }

            return vTransac;
        }

        /// <summary>
        /// Faz a Pesquisa de relacionametos de transações e status
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult vMessage = new OperationResult();
            List<IDataParameter> vListParams = new List<IDataParameter>();
            DataTable vRCur = null;
            // This database is created from connection info before the try, so an exception from
            // CreateDatabase is not captured in the result.
            DataBase vDB = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery vSQL = new SqlQuery(vDB, "WADM_SEL_VALIDATORSYSXTP");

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

                // Status is the only filter, and an absent key sends DBNull.
                vParam = vSQL.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.VarChar;
                vParam.ParameterName = "P_VSTTP_STATUS";
                vParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(our._VSTTP_STATUS))
                    vParam.Value = pFieldValues[our._VSTTP_STATUS].ToString();

                else
                    vParam.Value = DBNull.Value;

                vListParams.Add(vParam);

                vParam = vSQL.DataBase.CreateParameter();
                ((OracleParameter)vParam).OracleType = OracleType.Cursor;
                vParam.ParameterName = "P_CUR";
                vParam.Direction = ParameterDirection.Output;
                vParam.Value = vRCur;
                vListParams.Add(vParam);

                vSQL.Parameters.AddRange(vListParams);

                vRCur = vSQL.ExecuteDataTableProc();
                // The table is stored before the code check, so a result of 1 returns the table
                // along with an error message.
                vMessage.ReturnObject = vRCur;

                // Only a result of exactly 1 counts as an error; other non-zero codes add no
                // message.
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
