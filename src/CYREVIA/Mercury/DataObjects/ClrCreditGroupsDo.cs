/*
 * Inserts and updates credit-group rows. Insert calls the stored procedure INS_CLRCREDITGROUPS
 * with a fixed version value, six input values taken from pValues and three output slots. It then
 * turns the procedure's result code into either an error message or the newly generated id. Update
 * builds an UpdateCommand whose WHERE values and SET list are sorted using the table definition's
 * key and field lists. Both methods run on a transaction the caller supplies and neither commits,
 * so the caller keeps ownership of it; exceptions are stored on the returned OperationResult.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class ClrCreditGroupsDo
    {
        /// <summary>
        /// Executes on pTransaction. On success, the generated id comes back through P_CLRCG_ID and
        /// is returned as a decimal in ReturnObject.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult mRet = new OperationResult();

            try
            {
                // The command text is a procedure name rather than SQL; ExecuteNonQueryProc below
                // runs it, and the output parameters hold the procedure's values afterwards.
                SqlQuery mQuerySearch = new SqlQuery(pTransaction, "INS_CLRCREDITGROUPS");

                //Parâmetro Versão do processo
                IDataParameter prm1 = mQuerySearch.DataBase.CreateParameter();
                ((OracleParameter)prm1).OracleType = OracleType.UInt32;
                prm1.ParameterName = "P_PROC_VERSION";
                prm1.Direction = ParameterDirection.Input;
                // The version is sent as this fixed value whatever pValues holds.
                prm1.Value = "10001";

                //Parâmetro resultado
                IDataParameter prm2 = mQuerySearch.DataBase.CreateParameter();
                ((OracleParameter)prm2).OracleType = OracleType.UInt32;
                prm2.ParameterName = "P_RESULT";
                prm2.Direction = ParameterDirection.Output;
                prm2.Value = 0;

                //Parâmetro resultado mensagem
                IDataParameter prm3 = mQuerySearch.DataBase.CreateParameter();
                ((OracleParameter)prm3).OracleType = OracleType.VarChar;
                ((OracleParameter)prm3).Size = 200;
                // The message buffer holds up to 200 characters; the procedure's text lands here
                // and is read only when P_RESULT is non-zero.
                prm3.ParameterName = "P_RESULT_MSG";
                prm3.Direction = ParameterDirection.Output;
                prm3.Value = "";

                //Parâmetro CLRCG_ID
                IDataParameter prm4 = mQuerySearch.DataBase.CreateParameter();
                ((OracleParameter)prm4).OracleType = OracleType.UInt32;
                prm4.ParameterName = "P_CLRCG_ID";
                prm4.Direction = ParameterDirection.Output;
                prm4.Value = 0;

                //Parâmetro BS_ID
                IDataParameter prm5 = mQuerySearch.DataBase.CreateParameter();
                ((OracleParameter)prm5).OracleType = OracleType.UInt32;
                prm5.ParameterName = "P_BS_ID";
                prm5.Direction = ParameterDirection.Input;
                // Each input is converted with the DBTo helper matching its Oracle type; the
                // VarChar sizes below limit the description and the user to 20 characters and the
                // status to 1.
                prm5.Value = pValues[TableDefinitions.ClrCreditGroupsTd._BS_ID].DBToDecimal();

                //Parâmetro CLRCCT_ID
                IDataParameter prm6 = mQuerySearch.DataBase.CreateParameter();
                ((OracleParameter)prm6).OracleType = OracleType.UInt32;
                prm6.ParameterName = "P_CLRCCT_ID";
                prm6.Direction = ParameterDirection.Input;
                prm6.Value = pValues[TableDefinitions.ClrCreditGroupsTd._CLRCCT_ID].DBToDecimal();

                //Parâmetro CLRCG_DESC
                IDataParameter prm7 = mQuerySearch.DataBase.CreateParameter();
                ((OracleParameter)prm7).OracleType = OracleType.VarChar;
                ((OracleParameter)prm7).Size = 20;
                prm7.ParameterName = "P_CLRCG_DESC";
                prm7.Direction = ParameterDirection.Input;
                prm7.Value = pValues[TableDefinitions.ClrCreditGroupsTd._CLRCG_DESC].DBToString();

                //Parâmetro CLRCG_STATUS
                IDataParameter prm8 = mQuerySearch.DataBase.CreateParameter();
                ((OracleParameter)prm8).OracleType = OracleType.Char;
                ((OracleParameter)prm8).Size = 1;
                prm8.ParameterName = "P_CLRCG_STATUS";
                prm8.Direction = ParameterDirection.Input;
                prm8.Value = pValues[TableDefinitions.ClrCreditGroupsTd._CLRCG_STATUS].DBToString();

                //Parâmetro CLRCG_REGDATE
                IDataParameter prm9 = mQuerySearch.DataBase.CreateParameter();
                ((OracleParameter)prm9).OracleType = OracleType.DateTime;
                prm9.ParameterName = "P_CLRCG_REGDATE";
                prm9.Direction = ParameterDirection.Input;
                prm9.Value = pValues[TableDefinitions.ClrCreditGroupsTd._CLRCG_REGDATE].DBToDateTime();

                //Parâmetro CLRCG_REGUSER
                IDataParameter prm10 = mQuerySearch.DataBase.CreateParameter();
                ((OracleParameter)prm10).OracleType = OracleType.VarChar;
                ((OracleParameter)prm10).Size = 20;
                prm10.ParameterName = "P_CLRCG_REGUSER";
                prm10.Direction = ParameterDirection.Input;
                prm10.Value = pValues[TableDefinitions.ClrCreditGroupsTd._CLRCG_REGUSER].DBToString();
                
                // All ten parameters must be attached before execution, because the outputs prm2,
                // prm3 and prm4 are read back from these same objects afterwards.
                mQuerySearch.Parameters.Add(prm1);
                mQuerySearch.Parameters.Add(prm2);
                mQuerySearch.Parameters.Add(prm3);
                mQuerySearch.Parameters.Add(prm4);
                mQuerySearch.Parameters.Add(prm5);
                mQuerySearch.Parameters.Add(prm6);
                mQuerySearch.Parameters.Add(prm7);
                mQuerySearch.Parameters.Add(prm8);
                mQuerySearch.Parameters.Add(prm9);
                mQuerySearch.Parameters.Add(prm10);

                //Executa Procedure
                mQuerySearch.ExecuteNonQueryProc();

                // A non-zero P_RESULT means the procedure rejected the insert: its message becomes
                // an error and no id is returned. Example: result 0 with P_CLRCG_ID 57 gives
                // ReturnObject 57 as a decimal.
                if (Convert.ToDecimal(prm2.Value) != 0)
                    mRet.AddErrorMessage(prm3.Value.ToString());
                else
                    mRet.ReturnObject = prm4.Value.DBToDecimal();
            }
            catch (Exception e)
            {
                mRet.OperationException = new SerializableException(e);
            }

            return mRet;
        }

        /// <summary>
        /// Atualiza um registro e seus relacionados na tabela ClrCreditGroups
        /// </summary>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Valor com o objeto de PKFields preenchido e os campos que serão atualizados.</param>
        /// <returns>Operação com o código do erro se tiver</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult mRetOp = new OperationResult(TableDefinitions.ClrCreditGroupsTd.TableName, "ClrCreditGroups");

            if (mRetOp.IsValid)
            {
                // The command is built before the try, so an exception raised while constructing
                // it propagates to the caller instead of being stored on the result.
                UpdateCommand mCommand = new UpdateCommand(TableDefinitions.ClrCreditGroupsTd.TableName);
                // The <<CLRCG_ID marker pairs with a Conditions entry of that name, which the loop
                // adds only when CLRCG_ID is a key field present in pValues.
                mCommand.Condition = string.Format(" WHERE {0} = <<{0} ", TableDefinitions.ClrCreditGroupsTd._CLRCG_ID.Name);

                try
                {
                    //Adiciona o field em um dos argumentos do comando, isto depende do tipo de comando
                    //Para montar o Set do update usa-se o comando mCommand.Fields
                    //Já para para o where usa-se o comando mCommand.Conditions

                    //Adiciona os campos no objeto de update
                    foreach (DataField field in pValues.Keys)
                    {
                        // Fields are routed by the table definition: key fields become WHERE
                        // values, other fields of this table go to the SET list, and fields
                        // belonging to neither are skipped. This lets pValues carry fields of
                        // related tables. Example, assuming CLRCG_ID is a key field: {CLRCG_ID 7,
                        // CLRCG_DESC 'X'} becomes SET CLRCG_DESC = 'X' WHERE CLRCG_ID = 7.
                        if (TableDefinitions.ClrCreditGroupsTd.PKFields.Contains(field))
                        {
                            mCommand.Conditions.Add(field.Name, pValues[field], (ItemType)(int)field.DBType);
                        }
                        else if (TableDefinitions.ClrCreditGroupsTd.TableFields.Contains(field))
                        {
                            //Todos os outros campos que pertencem a esta tabela devem entrar no set do update
                            mCommand.Fields.Add(field.Name, pValues[field], (ItemType)(int)field.DBType);
                        }
                    }

                    // The update runs on the caller's transaction; nothing is committed here.
                    mRetOp.Trace("ClrCreditGroups: Executando o Update");

                    //Executa o comando update
                    mCommand.Execute(pTransaction);

                }
                catch (Exception e)
                {
                    mRetOp.OperationException = new SerializableException(e);
                }

                
            }

            return mRetOp;
        }
    }
}
