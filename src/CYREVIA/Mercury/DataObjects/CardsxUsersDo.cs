/*
 * Reads and writes CardsxUsers data. Insert and Update build framework commands from the values in
 * a DataFieldCollection, while InactiveStudentCards and the two list methods call Oracle stored
 * procedures through SqlQuery. Insert and Update have the same shape: convenience overloads reject
 * a null DataBase or Transaction and forward to a main overload, which opens and ends its own
 * transaction only when none was passed in. The procedure calls assemble an ordered list of
 * OracleParameters, add it to the query with one AddRange, and read results back either by
 * position or as a DataTable. Exceptions raised while executing are stored on the returned
 * OperationResult.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects
{
    public static class CardsxUsersDo
    {
        /// <summary>
        /// On insert only conversion is checked; unlike ValidateUpdate, the three key fields are
        /// not required here.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        /// <summary>
        /// Validar a Alteração do registro
        /// </summary>
        /// <param name="pValues">Valores do registro</param>
        /// <param name="pResult">Resultado da operação</param>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            // Required checks run only after conversion passed, so a conversion failure is not
            // joined by required-field errors.
            if (pResult.IsValid)
            {
                // These are the three fields Update uses in its WHERE condition, so each is
                // checked as required before the command is built.
                GenericDataObject.ValidateRequired(CardsxUsersTd._ISS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(CardsxUsersTd._CD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(CardsxUsersTd._CRD_SNR, pValues, pResult);
            }
        }

        #region Insert

        /// <summary>
        /// Inserir o registro de CardsxUsers
        /// </summary>
        /// <param name="pValues">Valores do registro</param>
        /// <param name="pInfo">Informações da conexão</param>
        /// <returns>Resultado da operação</returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Connection info is turned into a DataBase and the call goes through the DataBase
            // overload, so the insert runs in a transaction of its own.
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// Inserir o registro de CardsxUsers
        /// </summary>
        /// <param name="pDataBase">Banco de dados</param>
        /// <param name="pValues">Valores do registro</param>
        /// <returns>Resultado da operação</returns>
        /// <remarks>
        /// Uso interno para outros DAOs
        /// </remarks>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            // A null transaction tells the main overload to create, commit and roll back its own
            // transaction on pDataBase.
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Inserir o registro de CardsxUsers
        /// </summary>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Valores do registro</param>
        /// <returns>Resultado da operação</returns>
        /// <remarks>
        /// Uso interno para outros DAOs
        /// </remarks>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // With a transaction given, no DataBase is needed, and the main overload will not
            // commit or roll it back.
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Inserir o registro de CardsxUsers
        /// </summary>
        /// <param name="pDataBase">Banco de dados</param>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Valores do registro</param>
        /// <returns>Resultado da operação</returns>
        /// <remarks>
        /// Uso interno para outros DAOs
        /// </remarks>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // True when no transaction came in; only then does this method create one and end it
            // at the bottom.
            bool mLocalTrans = (pTransaction == null);
            OperationResult lResult = new OperationResult(CardsxUsersTd.TableName, CardsxUsersTd.TableName);

            ValidateInsert(pValues, lResult);
            if (lResult.IsValid)
                try
                {
                    // Creating the transaction inside try records any failure on lResult and
                    // leaves pTransaction null, which the end block relies on to skip commit and
                    // rollback.
                    if (mLocalTrans)
                    {
                        lResult.Trace("CardsXUsersDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    InsertCommand lObjInsert = new InsertCommand(CardsxUsersTd.TableName);
                    lResult.Trace("CardsXUsersDo: Adicionando campos ao objeto de insert");
                    // Each key in pValues becomes a column of the insert, with its DBType cast to
                    // ItemType; nothing is filtered.
                    foreach (DataField lField in pValues.Keys)
                        lObjInsert.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);

                    lResult.Trace("CardsXUsersDo: Executando o Insert");
                    lObjInsert.Execute(pTransaction);                
                }
                catch (Exception e)
                {
                    lResult.OperationException = new SerializableException(e);
                }

            // Runs after the try whether or not it failed. It is skipped when validation failed
            // before any transaction existed, and also when the caller owns the transaction;
            // otherwise it commits on a valid result and rolls back on an invalid one.
            if (mLocalTrans && pTransaction != null)
            {
                if (lResult.IsValid)
                {
                    lResult.Trace("CardsXUsersDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace("CardsXUsersDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return lResult;
        }

        #endregion
        #region Update

        /// <summary>
        /// Atualizar o registro de CardsxUsers
        /// </summary>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Valores do registro</param>
        /// <returns>Resultado da operação</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Forwards with a null DataBase; the given transaction is used as is and left open for
            // the caller to end.
            if (pTransaction != null)
                return Update(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Inativar Cartões de Estudantes 
        /// </summary>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pFieldValues">Colunas do Where</param>
        /// <param name="pUser">Usuário</param>
        /// <param name="pQtdRows">Quantidade de Cartões Identificados</param>
        /// <returns>Resultado da operação</returns>
        public static OperationResult InactiveStudentCards(Transaction pTransaction, DataFieldCollection pFieldValues, string pUser, out int pQtdRows)
        {
            // pQtdRows is set to 0 before anything can fail, so it still holds 0 whenever an
            // exception is caught before the final parse.
            OperationResult mResult = new OperationResult();
            List<IDataParameter> lParameters = new List<IDataParameter>();
            pQtdRows = 0;

            int lResult = 0;
            string lResultMsg = string.Empty;

            try
            {
                // Runs WSCH_INACTIVECARDS on the caller's transaction, so committing or rolling
                // back its effects is up to the caller.
                SqlQuery lSql = new SqlQuery(pTransaction, "WSCH_INACTIVECARDS");

                // Each parameter comes from the query's DataBase and is cast to OracleParameter to
                // set its Oracle type; if the object were of another type, the cast would throw
                // and be caught below.
                var pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_PROC_VERSION";
                pParameter.Direction = ParameterDirection.Input;
                pParameter.Value = 15001;
                lParameters.Add(pParameter);
 
                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_RESULT";
                pParameter.Direction = ParameterDirection.Output;
                // The locals lResult and lResultMsg only seed these output values; the procedure's
                // results are read back from lSql.Parameters, not from the locals.
                pParameter.Value = lResult;
                lParameters.Add(pParameter);

                // An output VarChar needs a Size to receive text, so the returned message is given
                // room for 1000 characters.
                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.VarChar;
                ((OracleParameter)(pParameter)).Size = 1000;
                pParameter.ParameterName = "P_RESULT_MSG";
                pParameter.Direction = ParameterDirection.Output;
                pParameter.Value = lResultMsg;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.VarChar;
                pParameter.ParameterName = "P_CRDUSR_REGUSER";
                pParameter.Direction = ParameterDirection.Input;
                pParameter.Value = pUser;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.DateTime;
                pParameter.ParameterName = "P_CRDUSR_REGDATE";
                pParameter.Direction = ParameterDirection.Input;
                // The registration date is the application server's local clock at the moment of
                // the call.
                pParameter.Value = DateTime.Now;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_TOTAL_ROWS";
                pParameter.Direction = ParameterDirection.Output;
                pParameter.Value = DBNull.Value;                  
                lParameters.Add(pParameter);

                // AddRange keeps list order; the index reads below count on P_RESULT, P_RESULT_MSG
                // and P_TOTAL_ROWS sitting at positions 1, 2 and 5, so reordering the additions
                // above would read the wrong outputs.
                lSql.Parameters.AddRange(lParameters);
                lSql.ExecuteNonQueryProc();

                // A P_RESULT of 1 turns the procedure's message into an error on mResult, but the
                // row count is still read. For example, P_RESULT 1 with message M adds error M and
                // still sets pQtdRows from P_TOTAL_ROWS.
                if (lSql.Parameters[1].Value.ToString() == "1")
                    mResult.AddErrorMessage(lSql.Parameters[2].Value.ToString());

                // If P_TOTAL_ROWS does not parse as an int, int.Parse throws, the catch records
                // the exception, and pQtdRows keeps its earlier 0.
                pQtdRows = int.Parse(lSql.Parameters[5].Value.ToString());
            }
            catch (Exception e)
            {
                mResult.OperationException = new SerializableException(e);
            }
            return mResult;
        }

        /// <summary>
        /// Listar os cartões do usuário
        /// </summary>
        /// <param name="pConnInfo">Informações da conexão</param>
        /// <param name="pFieldValues">Colunas do Where</param>
        /// <returns>Resultado da operação</returns>
        public static OperationResult ListCardsbyUsr(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult mResult = new OperationResult();
            List<IDataParameter> lParameters = new List<IDataParameter>();
            // The DataBase is created before the try, so a failure here goes to the caller as an
            // exception instead of into mResult.
            DataBase lDataBase = Instance.CreateDatabase(pConnInfo);
          
            try
            {
                // Calls WSCH_CARDSXUSERSLIST on a DataBase rather than a transaction, and returns
                // the procedure's result as a DataTable.
                SqlQuery lSql = new SqlQuery(lDataBase, "WSCH_CARDSXUSERSLIST");

                var pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_PROC_VERSION";
                pParameter.Direction = ParameterDirection.Input;
                pParameter.Value = 16001;
                lParameters.Add(pParameter);
 
                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_RESULT";
                pParameter.Direction = ParameterDirection.Output;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.VarChar;
                ((OracleParameter)(pParameter)).Size = 1000;
                pParameter.ParameterName = "P_RESULT_MSG";
                pParameter.Direction = ParameterDirection.Output;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_USR_ID";
                pParameter.Direction = ParameterDirection.Input;

                // Only the user id comes from pFieldValues. When UserTd._USR_ID is present, it is
                // converted with DBToDecimal; otherwise the procedure receives a database null.
                if (pFieldValues.ContainsKey(UserTd._USR_ID))
                    pParameter.Value = pFieldValues[UserTd._USR_ID].DBToDecimal();
                else
                    pParameter.Value = DBNull.Value;

                lParameters.Add(pParameter);

                // P_PRV_ID, P_PAGE_NUMBER and P_ORDER are always sent as database null, and
                // P_PAGE_SIZE is fixed at -1; the caller cannot set any of them.
                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_PRV_ID";
                pParameter.Direction = ParameterDirection.Input;
                pParameter.Value = DBNull.Value;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_PAGE_SIZE";
                pParameter.Direction = ParameterDirection.Input;
                pParameter.Value = -1;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_PAGE_NUMBER";
                pParameter.Direction = ParameterDirection.Input;
                pParameter.Value = DBNull.Value;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_TOTAL_COUNT";
                pParameter.Direction = ParameterDirection.Output;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.VarChar;
                pParameter.ParameterName = "P_ORDER";
                pParameter.Direction = ParameterDirection.Input;
                pParameter.Value = DBNull.Value;
                lParameters.Add(pParameter);

                // The cursor output is the only parameter of type Cursor. The DataTable from
                // ExecuteDataTableProc becomes mResult.ReturnObject, and the other outputs are not
                // read back.
                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Cursor;
                pParameter.ParameterName = "P_CURSOR";
                pParameter.Direction = ParameterDirection.Output;
                lParameters.Add(pParameter);

                lSql.Parameters.AddRange(lParameters);
                mResult.ReturnObject = lSql.ExecuteDataTableProc();
            }
            catch (Exception e)
            {
                mResult.OperationException = new SerializableException(e);
            }
            return mResult;
        }

        /// <summary>
        /// Listar os cartões e aplicações do usuário
        /// </summary>
        /// <param name="pConnInfo">Informações da conexão</param>
        /// <param name="pFieldValues">Colunas do Where</param>
        /// <returns>Resultado da operação</returns>
        public static OperationResult ListCardsAppbyUsr(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult mResult = new OperationResult();
            List<IDataParameter> lParameters = new List<IDataParameter>();
            // Created outside the try, so a failure here propagates to the caller rather than
            // being stored on mResult.
            DataBase lDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                // Same ten parameters, in the same order and with the same fixed values, as
                // ListCardsbyUsr; only the procedure name differs.
                SqlQuery lSql = new SqlQuery(lDataBase, "WSCH_CARDSXUSERSXAPPLIST");

                var pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_PROC_VERSION";
                pParameter.Direction = ParameterDirection.Input;
                pParameter.Value = 16001;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_RESULT";
                pParameter.Direction = ParameterDirection.Output;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.VarChar;
                ((OracleParameter)(pParameter)).Size = 1000;
                pParameter.ParameterName = "P_RESULT_MSG";
                pParameter.Direction = ParameterDirection.Output;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_USR_ID";
                pParameter.Direction = ParameterDirection.Input;

                // As in ListCardsbyUsr, the user id is the only value taken from pFieldValues, and
                // a database null is sent when it is absent.
                if (pFieldValues.ContainsKey(UserTd._USR_ID))
                    pParameter.Value = pFieldValues[UserTd._USR_ID].DBToDecimal();
                else
                    pParameter.Value = DBNull.Value;

                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_PRV_ID";
                pParameter.Direction = ParameterDirection.Input;
                pParameter.Value = DBNull.Value;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_PAGE_SIZE";
                pParameter.Direction = ParameterDirection.Input;
                pParameter.Value = -1;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_PAGE_NUMBER";
                pParameter.Direction = ParameterDirection.Input;
                pParameter.Value = DBNull.Value;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Number;
                pParameter.ParameterName = "P_TOTAL_COUNT";
                pParameter.Direction = ParameterDirection.Output;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.VarChar;
                pParameter.ParameterName = "P_ORDER";
                pParameter.Direction = ParameterDirection.Input;
                pParameter.Value = DBNull.Value;
                lParameters.Add(pParameter);

                pParameter = lSql.DataBase.CreateParameter();
                ((OracleParameter)(pParameter)).OracleType = OracleType.Cursor;
                pParameter.ParameterName = "P_CURSOR";
                pParameter.Direction = ParameterDirection.Output;
                lParameters.Add(pParameter);

                lSql.Parameters.AddRange(lParameters);
                // The DataTable is returned through ReturnObject; a caught exception leaves
                // ReturnObject unset and fills OperationException instead.
                mResult.ReturnObject = lSql.ExecuteDataTableProc();
            }
            catch (Exception e)
            {
                mResult.OperationException = new SerializableException(e);
            }
            return mResult;
        }

        /// <summary>
        /// Atualizar o registro de CardsxUsers
        /// </summary>
        /// <param name="pDataBase">Banco de dados</param>
        /// <param name="pValues">Valores do registro</param>
        /// <returns>Resultado da operação</returns>
        public static OperationResult Update(DataBase pDataBase, DataFieldCollection pValues)
        {
            // Forwards with a null transaction, so the main overload opens one on pDataBase and
            // commits or rolls it back itself.
            if (pDataBase != null)
                return Update(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Atualizar o registro de CardsxUsers
        /// </summary>
        /// <param name="pDataBase">Banco de dados</param>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Valores do registro</param>
        /// <returns>Resultado da operação</returns>
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // True when no transaction was given; only then is one created from pDataBase and
            // ended at the bottom.
            bool mLocalTrans = (pTransaction == null);
            OperationResult lResult = new OperationResult(CardsxUsersTd.TableName, "CardsxUsers");

            ValidateUpdate(pValues, lResult);

            if (lResult.IsValid)
                try
                {
                    if (mLocalTrans)
                    {
                        lResult.Trace("CardsxUsers: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    UpdateCommand lObjUpdate = new UpdateCommand(CardsxUsersTd.TableName);

                    lResult.Trace("CardsxUsers: Adicionando campos ao objeto de update");
                    // The three key fields are left out of the SET list and used only in the
                    // WHERE. For example, keys CardsxUsersTd._ISS_ID, _CD_ID, _CRD_SNR plus two
                    // other fields update just those two.
                    foreach (DataField lField in pValues.Keys)
                        if (lField != CardsxUsersTd._ISS_ID &&
                            lField != CardsxUsersTd._CD_ID &&
                            lField != CardsxUsersTd._CRD_SNR)
                        {
                            lObjUpdate.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                        }

                    // The <<name markers are filled from the Conditions added below. With names A,
                    // B and C, the text reads WHERE A = <<A AND B = <<B AND C = <<C.
                    lObjUpdate.Condition = string.Format("WHERE {0} = <<{0} AND {1} = <<{1} AND {2} = <<{2}",
                                                          CardsxUsersTd._ISS_ID.Name, CardsxUsersTd._CD_ID.Name, CardsxUsersTd._CRD_SNR.Name);

                    // ValidateUpdate already required these three fields, so the values matched
                    // here are the caller's keys from pValues, added in placeholder order.
                    lObjUpdate.Conditions.Add(CardsxUsersTd._ISS_ID.Name, pValues[CardsxUsersTd._ISS_ID]);
                    lObjUpdate.Conditions.Add(CardsxUsersTd._CD_ID.Name, pValues[CardsxUsersTd._CD_ID]);
                    lObjUpdate.Conditions.Add(CardsxUsersTd._CRD_SNR.Name, pValues[CardsxUsersTd._CRD_SNR]);

                    lResult.Trace("CardsxUsers: Executando o Update");
                    lObjUpdate.Execute(pTransaction);
                }
                catch (Exception e)
                {
                    lResult.OperationException = new SerializableException(e);
                }

            // Same ending as Insert: skipped when validation failed before a transaction existed
            // or when the caller owns the transaction; otherwise it commits on a valid result and
            // rolls back on an invalid one.
            if (mLocalTrans && pTransaction != null)
            {
                if (lResult.IsValid)
                {
                    lResult.Trace("CardsxUsers: Update finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace("CardsxUsers: Update realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return lResult;
        }

        #endregion          
    }
}
