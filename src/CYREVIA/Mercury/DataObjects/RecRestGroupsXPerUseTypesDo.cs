/*
 * Runs Oracle stored procedures that insert, update and list rows of
 * HEC_RECRESTGROUPSXPERUSETYPES, and reports each outcome through an OperationResult instead of
 * throwing. Every method builds an ordered list of parameters. The first three are always a fixed
 * version literal, a numeric result code and a message buffer. After the call, the method reads
 * the outputs back by position. Insert, Update and the Transaction overload of List run inside a
 * transaction the caller owns. The ConnectionInfo overload of List creates its own database from
 * the connection info. The class is static and keeps no shared state between calls.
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
    /// Classe que representa os procedimentos (PROCEDURE) que rodam no banco de dados para inserir, editar e excluir os itens da tabela HEC_RECRESTGROUPSXPERUSETYPES na base de dados.
    /// </summary>
    public static class RecRestGroupsXPerUseTypesDo
    {
        /// <summary>
        /// Executa uma procedure para inserir valores na tabela HEC_RECRESTGROUPSXPERUSETYPES
        /// </summary>
        /// <param name="pValues">DataFieldCollection contendo os valores a serem inseridos na tabela HEC_RECRESTGROUPSXPERUSETYPES</param>
        /// <returns>Retorna um OperationResult paramétrico contendo o id do registro inserido</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction)
        {
            // The table name and class label given here are carried by the result object that
            // every exit path of this method returns.
            OperationResult lResult = new OperationResult(TableDefinitions.RecRestGroupsXPerUseTypesTd.TableName, "RecRestGroupsXPerUseTypesDo");
            IDataParameter lParameter;
            List<IDataParameter> lParameters = new List<IDataParameter>();
            SqlQuery lSqlQuery = null;

            // The procedure runs only while the result reports valid. Nothing in this method adds
            // errors before this check, so that state comes from the constructor alone.
            if (lResult.IsValid)
            {
                try
                {
                    // The query is bound to the caller's transaction, and this method never calls
                    // Commit or Rollback, so the caller decides what happens to the inserted row.
                    lSqlQuery = new SqlQuery(pTransaction, "INS_RECRESTGROUPSXPERUSETYPES");

                    // Parameter order matters: the result check after execution reads positions 1,
                    // 2 and 3 by index. Moving or inserting a parameter ahead of P_RRGPUT_ID would
                    // make that check read the wrong values.
                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_PROC_VERSION";
                    lParameter.Direction = ParameterDirection.Input;
                    // A fixed literal is sent as text into a UInt32 parameter. The same literal
                    // appears in every procedure call in this class.
                    lParameter.Value = "11001";
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    // Position 1. The code after execution treats a text value of "0" as success
                    // and anything else as failure.
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                    // Position 2. The message the procedure writes back is limited to 200
                    // characters here, while both List methods allow 1000.
                    lParameter.ParameterName = "P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    // Position 3. This is an output here, and its value becomes ReturnObject when
                    // the call succeeds, so callers get the id of the inserted row from it.
                    lParameter.ParameterName = "P_RRGPUT_ID";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_RRG_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    // The input fields are read straight from pValues without the ContainsKey
                    // fallback that Update uses. They are passed as their ToString text even
                    // though the parameter type is UInt32.
                    lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._RRG_ID].ToString();
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_PUT_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._PUT_ID].ToString();
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_RRGPUT_PERRECLIMIT";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._RRGPUT_PERRECLIMIT].ToString();
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Char;
                    lParameter.ParameterName = "P_RRGPUT_STATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._RRGPUT_STATUS].ToString();
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.DateTime;
                    lParameter.ParameterName = "P_RRGPUT_REGDATE";
                    lParameter.Direction = ParameterDirection.Input;
                    // The registration date goes through DBToDateTime rather than ToString, so it
                    // is bound as a date value, matching the DateTime parameter type.
                    lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._RRGPUT_REGDATE].DBToDateTime();
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_RRGPUT_REGUSER";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._RRGPUT_REGUSER].ToString();
                    lParameters.Add(lParameter);

                    // Parameters are added in one batch, and their list order becomes their
                    // position in lSqlQuery.Parameters, which the index-based reads below depend
                    // on.
                    lSqlQuery.Parameters.AddRange(lParameters);


                    lSqlQuery.ExecuteNonQueryProc();

                    // Worked example: if P_RESULT comes back as 0, ReturnObject receives the
                    // P_RRGPUT_ID output. If it comes back as 5, the text from P_RESULT_MSG
                    // becomes an error message, and ReturnObject stays unset.
                    if (lSqlQuery.Parameters[1].Value.ToString() != "0")
                        lResult.AddErrorMessage(lSqlQuery.Parameters[2].Value.ToString());
                    else
                        lResult.ReturnObject = lSqlQuery.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    // Any exception from building parameters, reading pValues or executing the
                    // procedure is wrapped and stored on the result instead of being rethrown.
                    lResult.OperationException = new SerializableException(ex);
                }
            }
            return lResult;
        }


        /// <summary>
        /// Executa uma procedure para atualizar os valores na tabela HEC_RECRESTGROUPSXPERUSETYPES
        /// </summary>
        /// <param name="pTransaction">Transaction</param>
        /// <param name="pValues">DataFieldCollection contendo os valores a serem inseridos na tabela HEC_RECRESTGROUPSXPERUSETYPES</param>
        /// <returns>Retorna um OperationResult</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult(TableDefinitions.RecRestGroupsXPerUseTypesTd.TableName, "RecRestGroupsXPerUseTypesDo");
            IDataParameter lParameter;
            List<IDataParameter> lParameters = new List<IDataParameter>();
            SqlQuery lSqlQuery = null;

            if (lResult.IsValid)
            {
                try
                {
                    // The update uses the same pattern as Insert. It runs inside the caller's
                    // transaction, and this method neither commits nor rolls back.
                    lSqlQuery = new SqlQuery(pTransaction, "UPD_RECRESTGROUPSXPERUSETYPES");

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_PROC_VERSION";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = "11001";
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                    lParameter.ParameterName = "P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    // Here P_RRGPUT_ID is an input that identifies the row. It still sits at
                    // position 3, and the success branch below reads it back.
                    lParameter.ParameterName = "P_RRGPUT_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._RRGPUT_ID].ToString();
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_RRG_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    // Only RRG_ID, PUT_ID and RRGPUT_PERRECLIMIT fall back to DBNull when absent
                    // from pValues. For example, a collection holding only the id, status, date,
                    // user and flag sends null for all three.
                    if (pValues.ContainsKey(RecRestGroupsXPerUseTypesTd._RRG_ID))
                        lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._RRG_ID].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_PUT_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(RecRestGroupsXPerUseTypesTd._PUT_ID))
                        lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._PUT_ID].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_RRGPUT_PERRECLIMIT";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(RecRestGroupsXPerUseTypesTd._RRGPUT_PERRECLIMIT))
                        lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._RRGPUT_PERRECLIMIT].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Char;
                    lParameter.ParameterName = "P_RRGPUT_STATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    // Status, registration date, registration user and the flag are read directly
                    // from pValues with no presence check, unlike the three fields above.
                    lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._RRGPUT_STATUS].ToString();
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.DateTime;
                    lParameter.ParameterName = "P_RRGPUT_REGDATE";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value =  pValues[RecRestGroupsXPerUseTypesTd._RRGPUT_REGDATE].DBToDateTime();
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_RRGPUT_REGUSER";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._RRGPUT_REGUSER].ToString();
                    lParameters.Add(lParameter);

                    lParameter = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Int32;
                    // This is the last parameter, typed Int32 rather than UInt32. Its value comes
                    // from pValues as text, like the other inputs.
                    lParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._FL_UPDONLYSTATUS].ToString();
                    lParameters.Add(lParameter);

                    lSqlQuery.Parameters.AddRange(lParameters);

                    lSqlQuery.ExecuteNonQueryProc();

                    // The result code is checked the same way as in Insert. Position 3 is the
                    // input P_RRGPUT_ID here, so on success ReturnObject holds that parameter's
                    // value as it stands after the call.
                    if (lSqlQuery.Parameters[1].Value.ToString() != "0")
                        lResult.AddErrorMessage(lSqlQuery.Parameters[2].Value.ToString());
                    else
                        lResult.ReturnObject = lSqlQuery.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    // Exceptions are captured on the result as in Insert, and the caller's
                    // transaction is left untouched.
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            return lResult;
        }

        /// <summary>
        /// Runs the select procedure on a database built from the connection info, with no
        /// transaction. The rows the procedure returns come back as a DataTable in ReturnObject.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            // The parameterless result has no IsValid gate, so this method always attempts the
            // query.
            OperationResult lResult = new OperationResult();
            List<IDataParameter> lParameters = new List<IDataParameter>();
            DataTable lDataTable = null;
            // The database is created before the try block. An exception here therefore reaches
            // the caller instead of being stored in OperationException.
            DataBase lDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery lSqlQuery = new SqlQuery(lDataBase, "WADM_SEL_RECRESTGPXPERUSETYPES");
                IDataParameter lParameter = lSqlQuery.DataBase.CreateParameter();

                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_PROC_VERSION";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = "11001";
                lParameters.Add(lParameter);

                lParameter = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_RESULT";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = 0;
                lParameters.Add(lParameter);

                lParameter = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)lParameter).Size = 1000;
                lParameter.ParameterName = "P_RESULT_MSG";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = string.Empty;
                lParameters.Add(lParameter);

                lParameter = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_RRG_ID";
                lParameter.Direction = ParameterDirection.Input;
                // RRG_ID is always read and converted with DBToDecimal. PUT_ID below is the only
                // optional input.
                lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._RRG_ID].DBToDecimal();
                lParameters.Add(lParameter);

                lParameter = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_PUT_ID";
                lParameter.Direction = ParameterDirection.Input;
                // When PUT_ID is absent, the procedure receives DB null for P_PUT_ID instead of a
                // number.
                if (pValues.ContainsKey(RecRestGroupsXPerUseTypesTd._PUT_ID))
                    lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._PUT_ID].DBToDecimal();
                else
                    lParameter.Value = DBNull.Value;
                lParameters.Add(lParameter);

                lParameter = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.Cursor;
                lParameter.ParameterName = "P_CUR";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = lDataTable;
                lParameters.Add(lParameter);

                lSqlQuery.Parameters.AddRange(lParameters);

                lDataTable = lSqlQuery.ExecuteDataTableProc();
                // ReturnObject is set before the result code is checked, so the table is attached
                // even when an error message is added.
                lResult.ReturnObject = lDataTable;

                // Only the exact text "1" counts as failure here. Worked example: 0 adds nothing,
                // 1 adds the P_RESULT_MSG text, and any other code also adds nothing.
                if (lSqlQuery.Parameters[1].Value.ToString() == "1")
                    lResult.AddErrorMessage(lSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // Exceptions thrown after the database exists, including from query execution, are
                // wrapped on the result and not rethrown.
                lResult.OperationException = new SerializableException(ex);
            }
 
            return lResult;
        }

        /// <summary>
        /// Same query and parameters as the ConnectionInfo overload, but it runs on the caller's
        /// transaction, so no database is created here.
        /// </summary>
        public static OperationResult List(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult();
            List<IDataParameter> lParameters = new List<IDataParameter>();
            DataTable lDataTable = null;

            try
            {
                // The query uses the transaction's database for CreateParameter, which keeps the
                // parameter objects tied to the same connection.
                SqlQuery lSqlQuery = new SqlQuery(pTransaction, "WADM_SEL_RECRESTGPXPERUSETYPES");
                IDataParameter lParameter = lSqlQuery.DataBase.CreateParameter();

                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_PROC_VERSION";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = "11001";
                lParameters.Add(lParameter);

                lParameter = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_RESULT";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = 0;
                lParameters.Add(lParameter);

                lParameter = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)lParameter).Size = 1000;
                lParameter.ParameterName = "P_RESULT_MSG";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = string.Empty;
                lParameters.Add(lParameter);

                lParameter = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_RRG_ID";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._RRG_ID].DBToDecimal();
                lParameters.Add(lParameter);

                lParameter = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_PUT_ID";
                lParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(RecRestGroupsXPerUseTypesTd._PUT_ID))
                    lParameter.Value = pValues[RecRestGroupsXPerUseTypesTd._PUT_ID].DBToDecimal();
                else
                    lParameter.Value = DBNull.Value;
                lParameters.Add(lParameter);

                lParameter = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.Cursor;
                lParameter.ParameterName = "P_CUR";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = lDataTable;
                lParameters.Add(lParameter);

                lSqlQuery.Parameters.AddRange(lParameters);

                // The cursor output arrives as the returned DataTable. The null value assigned to
                // P_CUR above only reserves the parameter.
                lDataTable = lSqlQuery.ExecuteDataTableProc();

                lResult.ReturnObject = lDataTable;

                // The error rule matches the other List overload: only a result text of "1" adds
                // the message from position 2.
                if (lSqlQuery.Parameters[1].Value.ToString() == "1")
                    lResult.AddErrorMessage(lSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

    }
}
