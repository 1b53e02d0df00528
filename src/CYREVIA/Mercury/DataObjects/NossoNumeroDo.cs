#region using
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
#endregion

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe que representa o objeto de dados para NossoNumero
    /// </summary>
    public static class NossoNumeroDo
    {
        #region Methods

        /// <summary>
        /// Only value conversion is checked; no column is required here.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        #region Insert

        /// <summary>
        /// Insere NossoNumero e seus filhos na respectiva base de dados
        /// </summary>
        /// <param name="pValues">Objeto de dados NossoNumero</param>
        /// <param name="pInfo">Informações de conexão</param>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return NossoNumeroDo.Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// Insere NossoNumero e seus filhos na respectiva base de dados
        /// </summary>
        /// <param name="pValues">Objeto de dados NossoNumero</param>
        /// <param name="pDataBase">Base utilizada</param>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return NossoNumeroDo.Insert(pDataBase, null, pValues);
            throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Insere NossoNumero e seus filhos na respectiva base de dados
        /// </summary>
        /// <param name="pValues">Objeto de dados NossoNumero</param>
        /// <param name="pTransaction">Transação para ser utilizada e ser(ão) persistido(s)</param>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
                return NossoNumeroDo.Insert(null, pTransaction, pValues);
            throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Insere NossoNumero e seus filhos na respectiva base de dados
        /// </summary>
        /// <param name="pValues">Objeto de dados NossoNumero</param>
        /// <param name="pDataBase">Base utilizada</param>
        /// <param name="pTransaction">Transação para ser utilizada e ser(ão) persistido(s)</param>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool llocalTrans = (pTransaction == null);
            InsertCommand zCommand;
            OperationResult lreturn = new OperationResult(NossoNumeroTd.TableName, "NossoNumeroDo");

            ValidateInsert(pValues, lreturn);

            if (lreturn.IsValid)
            {
                try
                {
                    if (llocalTrans)
                    {
                        lreturn.Trace("NossoNumeroDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    zCommand = new InsertCommand(NossoNumeroTd.TableName);

                    lreturn.Trace("NossoNumeroDo: Pegando Sequence");
                    //Seta a sequencia especifica do nosso número de cada cliente
                    System.Collections.Generic.List<DBItem> pLstDBItem = new System.Collections.Generic.List<DBItem>();
                    pLstDBItem.Add(new DBItem(NossoNumeroTd._BK_ID.Name, pValues[NossoNumeroTd._BK_ID]));
                    // The next NN_ID is computed per bank, filtered by BK_ID, so each bank has its
                    // own numbering. It is read through the database of the transaction in use.
                    decimal lnext = DataBaseSequence.GetNext(NossoNumeroTd.TableName, NossoNumeroTd._NN_ID.Name, pTransaction.DataBase, pLstDBItem);
                    lreturn.Trace("NossoNumeroDo: Adicionando campos ao objeto de insert");
                    // Any NN_ID supplied by the caller is replaced by the computed value, and the
                    // caller's pValues keeps it after the call.
                    if (pValues.ContainsKey(NossoNumeroTd._NN_ID))
                    {
                        pValues[NossoNumeroTd._NN_ID] = lnext;
                    }
                    else
                    {
                        pValues.Add(NossoNumeroTd._NN_ID, lnext);
                    }

                    foreach (DataField zField in pValues.Keys)
                    {
                        zCommand.Fields.Add(zField.Name, pValues[zField], (ItemType)zField.DBType);
                    }

                    lreturn.Trace("NossoNumeroDo: Executando o Insert");
                    zCommand.Execute(pTransaction);
                    // The number is returned only after Execute succeeds, so a failed insert
                    // leaves no return object.
                    lreturn.ReturnObject = lnext;

                }
                catch (Exception ex)
                {
                    lreturn.OperationException = new SerializableException(ex);
                }
                // Rollback of a local transaction discards the row, but the computed number was
                // not reserved, so a later call can compute the same value again.
                if (llocalTrans)
                {
                    if (lreturn.IsValid)
                    {
                        lreturn.Trace("NossoNumeroDo: Insert finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        lreturn.Trace("NossoNumeroDo: Insert realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return lreturn;
        }
        #endregion

        #region Update

        /// <summary>
        /// Atualiza os dados de NossoNumero
        /// </summary>
        /// <param name="pValues">Objeto de dados NossoNumero</param>
        /// <param name="pInfo">Informações de conexão</param>
        public static OperationResult Update(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return NossoNumeroDo.Update(Instance.CreateDatabase(pInfo), null, pValues);
        }

        /// <summary>
        /// Atualiza os dados de NossoNumero
        /// </summary>
        /// <param name="pValues">Objeto de dados NossoNumero</param>
        /// <param name="pDataBase">Base utilizada</param>
        public static OperationResult Update(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return NossoNumeroDo.Update(pDataBase, null, pValues);
            throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Atualiza os dados de NossoNumero
        /// </summary>
        /// <param name="pValues">Objeto de dados NossoNumero</param>
        /// <param name="pTransaction">Transação para ser utilizada e ser(ão) persistido(s)</param>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
                return NossoNumeroDo.Update(null, pTransaction, pValues);
            // A null transaction here throws the DataBase error code rather than the Transaction
            // code used by the Insert overload.
            throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Atualiza os dados de NossoNumero
        /// </summary>
        /// <param name="pValues">Objeto de dados NossoNumero</param>
        /// <param name="pDataBase">Banco de dados utilizado</param>
        /// <param name="pTransaction">Transação em andamento</param>
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            //indica que a transação é local, e nao um parametro de transação
            bool llocalTrans = (pTransaction == null);
            UpdateCommand zCommand;
            OperationResult lreturn = new OperationResult(NossoNumeroTd.TableName, "NossoNumeroDo");

            if (lreturn.IsValid)
            {
                try
                {
                    if (llocalTrans)
                    {
                        lreturn.Trace("NossoNumeroDo: Transação local, instanciando banco...");
                        //como é uma transacao interna, nao sendo passada via parametro, instancia a Transaction
                        pTransaction = new Transaction(pDataBase);
                    }

                    zCommand = new UpdateCommand(NossoNumeroTd.TableName);

                    //adiciona as condições de busca
                    zCommand.Condition = string
                        .Format(" WHERE {0} = <<{0} AND {1} = <<{1}",
                                NossoNumeroTd._BK_ID.Name,
                                NossoNumeroTd._NN_ID.Name);
                    //loop em todos os campos
                    foreach (DataField zField in pValues.Keys)
                    {
                        if (NossoNumeroTd.PKFields.Contains(zField))
                        {
                            //campos chaves são adicionados ao objeto como where
                            zCommand.Conditions.Add(zField.Name, pValues[zField], (ItemType)zField.DBType);
                        }
                        else
                        {
                            //os demais campos são adicionados ao objeto como set
                            zCommand.Fields.Add(zField.Name, pValues[zField], (ItemType)zField.DBType);
                        }
                    }

                    lreturn.Trace("NossoNumeroDo: Executando o Update");
                    // Execute is given the database of the transaction and the status column name,
                    // the same form used in ProvidersXProviderTypesDo.
                    zCommand.Execute(pTransaction.DataBase, false, NossoNumeroTd._NN_STATUS.Name);
                }
                catch (Exception ex)
                {
                    lreturn.OperationException = new SerializableException(ex);
                }
                if (llocalTrans)
                {
                    //a transação é local, comitá-la caso não tenha erros
                    if (lreturn.IsValid)
                    {
                        lreturn.Trace("NossoNumeroDo: Update finalizado, executando commit");
                        //executa o commit caso o result esteja válido
                        pTransaction.Commit();
                    }
                    else
                    {
                        lreturn.Trace("NossoNumeroDo: Update com erros, executando rollback");
                        //executa o rollback caso o result esteja inválido
                        pTransaction.Rollback();
                    }
                }
            }
            return lreturn;
        }

        #endregion
        #endregion
    }
}
