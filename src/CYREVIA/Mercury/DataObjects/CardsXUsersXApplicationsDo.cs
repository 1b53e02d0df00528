/*
 * Writes rows of the CardsXUsersXApplications table through three entry points: a generic insert,
 * an update keyed on ISS_ID, CD_ID and CRD_SNR, and a raw-SQL update that adds one to the
 * CRDUSRAPP_CACSEQNBR counter. Each write method follows the same sequence: build an
 * OperationResult, optionally validate, open a local Transaction when the caller passes none, run
 * the command, and store any exception on the result instead of rethrowing it. A transaction
 * opened locally is committed or rolled back here according to IsValid. A transaction passed in is
 * left for the caller to finish. The shorter Insert overloads only choose whether a database or a
 * transaction is supplied, then delegate to the full overload.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe do Data Object da tabela CardsXUsersXApplications
    /// </summary>
    public static class CardsXUsersXApplicationsDo
    {
        /// <summary>
        /// Valida os valores que serão inseridos ou alterados na tabela CardsXUsersXApplications.
        /// </summary>
        /// <param name="pValues">Valores a serem validados.</param>
        /// <param name="pResult">Objeto de retorno da operação.</param>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            // Conversion checks run over every supplied field first, while the required check
            // below looks only at CRDUSRAPP_STATUS, so an update that omits the status has that
            // recorded on pResult, which Update then tests through IsValid.
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_STATUS, pValues, pResult);
        }

        /// <summary>
        /// Insere um novo registro na tabela CardsXUsersXApplications.
        /// </summary>
        /// <param name="pValues">Valores que serão inseridos.</param>
        /// <param name="pInfo">Informações da conexão.</param>
        /// <returns>Objeto com o resultado da operação.</returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Opens a database from the connection info and hands it to the overload below, so the
            // insert runs in a transaction that the full Insert creates and finishes itself.
            return CardsXUsersXApplicationsDo.Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// Insere um novo registro na tabela CardsXUsersXApplications.
        /// </summary>
        /// <param name="pDataBase">Objeto da conexão.</param>
        /// <param name="pValues">Valores que serão inseridos.</param>
        /// <returns>Objeto com o resultado da operação.</returns>
        public static OperationResult Insert(CYREVIA.Framework.DataBase.DataBase pDataBase, DataFieldCollection pValues)
        {
            // Passing a null transaction makes the full Insert create its own from this database
            // and commit or roll it back before returning; a null database is rejected with an
            // exception instead of an OperationResult.
            if (pDataBase != null)
                return CardsXUsersXApplicationsDo.Insert(pDataBase, (Transaction)null, pValues);
            else
                throw new System.Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Insere um novo registro na tabela CardsXUsersXApplications.
        /// </summary>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Valores que serão inseridos.</param>
        /// <returns>Objeto com o resultado da operação.</returns>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // The command executes on the supplied transaction alone, so the database argument is
            // passed as null, and committing or rolling back remains the caller's job.
            if (pTransaction != null)
                return CardsXUsersXApplicationsDo.Insert((CYREVIA.Framework.DataBase.DataBase)null, pTransaction, pValues);
            else
                throw new System.Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Insere um novo registro na tabela CardsXUsersXApplications.
        /// </summary>
        /// <param name="pDataBase">Objeto da conexão.</param>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Valores que serão inseridos.</param>
        /// <returns>Objeto com o resultado da operação.</returns>
        public static OperationResult Insert(CYREVIA.Framework.DataBase.DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // Records whether this call owns the transaction; only in that case is one created
            // below and committed or rolled back at the end.
            bool mLocalTrans = (pTransaction == null);
            InsertCommand mCommand;
            OperationResult mRetOp = new OperationResult(TableDefinitions.CardsXUsersXApplicationsTd.TableName, "CardsXUsersXApplicationsDo");

            if (mRetOp.IsValid)
            {
                try
                {
                    //Checa se a transacao existe
                    if (mLocalTrans)
                    {
                        mRetOp.Trace("CardsXUsersXApplicationsDo: Transação local, instanciando banco...");
                        // If constructing the transaction throws, pTransaction stays null, the
                        // exception lands on the result, and the commit/rollback block at the end
                        // is skipped.
                        pTransaction = new Transaction(pDataBase);
                    }

                    mCommand = new InsertCommand(TableDefinitions.CardsXUsersXApplicationsTd.TableName);

                    //Adiciona os campos no objeto de insert
                    foreach (DataField field in pValues.Keys)
                    {
                        // Every key of pValues becomes an inserted column typed by its DataField's
                        // DBType; no validation runs on this path, and any failure during
                        // execution is caught below.
                        mCommand.Fields.Add(field.Name, pValues[field], (ItemType)(int)field.DBType);
                    }

                    mRetOp.Trace("CardsXUsersXApplicationsDo: Executando o Insert");

                    //Executa o insert do comando
                    mCommand.Execute(pTransaction);

                }
                catch (System.Exception e)
                {
                    // The exception is wrapped and stored rather than rethrown, so callers learn
                    // of a failed insert only by inspecting the returned result.
                    mRetOp.OperationException = new SerializableException(e);
                }

            }

            // The null check covers a local transaction whose creation failed; with a
            // caller-supplied transaction nothing is committed or rolled back here.
            if (mLocalTrans && pTransaction != null)
            {
                if (mRetOp.IsValid)
                {
                    mRetOp.Trace("CardsXUsersXApplicationsDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    mRetOp.Trace("CardsXUsersXApplicationsDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return mRetOp;
        }

        /// <summary>
        /// Altera um registro na tabela CardsXUsersXApplications.
        /// </summary>
        /// <param name="pDataBase">Objeto da conexão.</param>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Valores que serão alterados.</param>
        /// <returns>Objeto com o resultado da operação.</returns>
        public static OperationResult Update(CYREVIA.Framework.DataBase.DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool mLocalTrans = (pTransaction == null);
            UpdateCommand mCommand;
            OperationResult mRetOp = new OperationResult(TableDefinitions.CardsXUsersXApplicationsTd.TableName, "CardsXUsersXApplications");

            // Validation runs before any transaction is opened, so a failed check stops the method
            // from opening a transaction or running the update, through the IsValid test below.
            ValidateUpdate(pValues, mRetOp);

            if (mRetOp.IsValid)
            {
                try
                {
                    //Checa se a transacao existe
                    if (mLocalTrans)
                    {
                        mRetOp.Trace("CardsXUsersXApplications: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    mCommand = new UpdateCommand(TableDefinitions.CardsXUsersXApplicationsTd.TableName);

                    mRetOp.Trace("CardsXUsersXApplications: Adicionando campos ao objeto de update");

                    //Adiciona os campos no objeto de update
                    foreach (DataField field in pValues.Keys)
                    {
                        // The three key columns are kept out of the SET list, so the update never
                        // changes which row it identifies; they appear only in the WHERE clause
                        // built next.
                        if ((field != TableDefinitions.CardsXUsersXApplicationsTd._ISS_ID)
                             && (field != TableDefinitions.CardsXUsersXApplicationsTd._CD_ID)
                             && (field != TableDefinitions.CardsXUsersXApplicationsTd._CRD_SNR))
                        {
                            mCommand.Fields.Add(field.Name, pValues[field], (ItemType)(int)field.DBType);
                        }
                    }

                    // Each <<name marker pairs with the Conditions entry of the same name added
                    // below. Example: pValues with ISS_ID 1, CD_ID 2, CRD_SNR 3 and
                    // CRDUSRAPP_STATUS 'A' gives a SET of CRDUSRAPP_STATUS only, with WHERE ISS_ID
                    // = 1 AND CD_ID = 2 AND CRD_SNR = 3.
                    mCommand.Condition = string.Format("WHERE {0} = <<{0} AND {1} = <<{1} AND {2} = <<{2}",
                                                        TableDefinitions.CardsXUsersXApplicationsTd._ISS_ID.Name,
                                                        TableDefinitions.CardsXUsersXApplicationsTd._CD_ID.Name,
                                                        TableDefinitions.CardsXUsersXApplicationsTd._CRD_SNR.Name);
                    // All three key values are read from pValues, so the caller must supply the
                    // full key even though none of it is updated.
                    mCommand.Conditions.Add(TableDefinitions.CardsXUsersXApplicationsTd._ISS_ID.Name, pValues[TableDefinitions.CardsXUsersXApplicationsTd._ISS_ID]);
                    mCommand.Conditions.Add(TableDefinitions.CardsXUsersXApplicationsTd._CD_ID.Name, pValues[TableDefinitions.CardsXUsersXApplicationsTd._CD_ID]);
                    mCommand.Conditions.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRD_SNR.Name, pValues[TableDefinitions.CardsXUsersXApplicationsTd._CRD_SNR]);

                    mRetOp.Trace("CardsXUsersXApplications: Executando o Update");


                    //Executa o comando update
                    mCommand.Execute(pTransaction);
                        
                }
                catch (Exception e)
                {
                    mRetOp.OperationException = new SerializableException(e);
                }
            }

            if (mLocalTrans && pTransaction != null)
            {
                if (mRetOp.IsValid)
                {
                    mRetOp.Trace("CardsxUsers: Update finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    mRetOp.Trace("CardsxUsers: Update realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }

            }

            return mRetOp;
        }

        /// <summary>
        /// Altera um registro na tabela CardsXUsersXApplications incrementando o campo CRDUSRAPP_CACSEQNBR.
        /// </summary>
        /// <param name="pDataBase">Objeto da conexão.</param>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Valores que serão alterados.</param>
        /// <returns>Objeto com o resultado da operação.</returns>
        public static OperationResult UpdateIncrementCRDUSRAPP_CACSEQNBR(CYREVIA.Framework.DataBase.DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {          
            bool mLocalTrans = (pTransaction == null);
            SqlQuery mCommand;
            string mSql = string.Empty;
            OperationResult mRetOp = new OperationResult(TableDefinitions.CardsXUsersXApplicationsTd.TableName, "CardsXUsersXApplications");

            // Only conversion is validated here; unlike Update, no status is required, because
            // this statement changes nothing but the counter.
            GenericDataObject.ValidateConversion(pValues, mRetOp);

            if (mRetOp.IsValid)
            {
                try
                {
                    //Checa se a transacao existe
                    if (mLocalTrans)
                    {
                        mRetOp.Trace("CardsXUsersXApplications: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    // NVL turns a null counter into 0 before adding 1, so an unset
                    // CRDUSRAPP_CACSEQNBR becomes 1 and a value of 4 becomes 5. The row is matched
                    // on seven columns, each compared with a :name bind variable named after that
                    // column.
                    mSql += string.Format(" UPDATE {0} " +
                                          " SET {1} = NVL({1},0) + 1 " +
                                          " WHERE {2} = :{2} " +
                                          " AND {3} = :{3} " +
                                          " AND {4} = :{4}  " +
                                          " AND {5} = :{5}  " +
                                          " AND {6} = :{6}  " +
                                          " AND {7} = :{7}  " +
                                          " AND {8} = :{8}",
                                        TableDefinitions.CardsXUsersXApplicationsTd.TableName,
                                        TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_CACSEQNBR.Name,
                                        TableDefinitions.CardsXUsersXApplicationsTd._ISS_ID.Name,
                                        TableDefinitions.CardsXUsersXApplicationsTd._CD_ID.Name,
                                        TableDefinitions.CardsXUsersXApplicationsTd._CRD_SNR.Name,
                                        TableDefinitions.CardsXUsersXApplicationsTd._USR_ID.Name,
                                        TableDefinitions.CardsXUsersXApplicationsTd._APP_ISS_ID.Name,
                                        TableDefinitions.CardsXUsersXApplicationsTd._APP_ID.Name,
                                        TableDefinitions.CardsXUsersXApplicationsTd._CI_ID.Name
                                       );

                    mRetOp.Trace("CardsXUsersXApplications: Adicionando condicao ao objeto de update");
                    // The query is bound to the transaction, and its DataBase is used below to
                    // create provider-specific parameters.
                    mCommand = new SqlQuery(pTransaction, mSql);

                    //Adiciona os campos como parâmetros da condição
                    foreach (DataField field in pValues.Keys)
                    {
                        // Only fields whose name appears after a colon in the statement are bound;
                        // other entries in pValues, including the counter itself, are ignored, so
                        // a supplied counter value never replaces the increment.
                        if (mSql.Contains(":" + field.Name))
                        {
                            IDataParameter mParam = mCommand.DataBase.CreateParameter();
                            mParam.ParameterName = field.Name;
                            mParam.Direction = ParameterDirection.Input;
                            // A null key value is bound as DBNull; a comparison with NULL is never
                            // true in SQL, so such a call matches no row and still returns without
                            // an error.
                            mParam.Value = pValues[field] ?? DBNull.Value;
                            mCommand.Parameters.Add(mParam);
                        }
                    }

                    mRetOp.Trace("CardsXUsersXApplications: Executando o Update");
                    //Executa o comando update
                    mCommand.ExecuteNonQuery();

                }
                catch (Exception e)
                {
                    mRetOp.OperationException = new SerializableException(e);
                }
            }

            if (mLocalTrans && pTransaction != null)
            {
                if (mRetOp.IsValid)
                {
                    mRetOp.Trace("CardsXUsersXApplications: Update finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    mRetOp.Trace("CardsXUsersXApplications: Update realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }

            }

            return mRetOp;
        }
    }
}
