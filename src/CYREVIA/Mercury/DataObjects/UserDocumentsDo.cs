using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TD = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe estática contendo os metodos referente a tabela de "Usuários do Documento"
    /// </summary>
    public static class UserDocumentsDo
    {

        #region Métodos de trabalho por sql

        /// <summary>
        /// Este método não pode ser usado.
        /// </summary>
        [Obsolete("O método Return Próxima sequência deve apenas retornar a próxima sequência do registro e não inativar os registros existentes.")]
        private static OperationResult ReturnNextUsrDocSeqnbr(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult operResult = new OperationResult(TD.UserDocumentsTd.TableName, "UserDocuments");
            List<DBItem> dbItemsSeqNbr = new List<DBItem>();
            // Registration user and date are required here only so that Insert has passed them
            // through.
            List<DataField> listUpdatePks = new List<DataField>() { TD.UserDocumentsTd._USR_ID, TD.UserDocumentsTd._DT_ID, TD.UserDocumentsTd._USRDOC_REGUSER, TD.UserDocumentsTd._USRDOC_REGDATE };
            
            ValidateUpdate(pValues, operResult, listUpdatePks);

            if (operResult.IsValid)
            {
                try
                {
                    //build dictionary for conditions of update the only last record will be active
                    DataFieldCollection collCondicoes = new DataFieldCollection();
                    collCondicoes.Add(TD.UserDocumentsTd._USR_ID, pValues[TD.UserDocumentsTd._USR_ID].ToString());
                    collCondicoes.Add(TD.UserDocumentsTd._DT_ID, pValues[TD.UserDocumentsTd._DT_ID].ToString());
                    // Only records that are still active are matched, so records already inactive
                    // keep their own values.
                    collCondicoes.Add(TD.UserDocumentsTd._USRDOC_STATUS, "A");

                    //new status for the existing records
                    pValues.Add(TD.UserDocumentsTd._USRDOC_STATUS, "I");

                    //inactivate the existing active records
                    OperationResult operResultUpd = UserDocumentsDo.Update(null, pTransaction, pValues, collCondicoes);
                    if (!operResultUpd.IsValid)
                    {
                        throw new Exception("Erro ao inativar registros de USRDOC");
                    }

                    //create parameter to get the max sequential number of menu system
                    dbItemsSeqNbr.Add(new DBItem(TD.UserDocumentsTd._USR_ID.Name, pValues[TD.UserDocumentsTd._USR_ID]));
                    // The sequence is read through pConnInfo, not through pTransaction, so it may
                    // not see rows still uncommitted in that transaction.
                    decimal nextSeq = DataBaseSequence.GetNext(TD.UserDocumentsTd.TableName, TD.UserDocumentsTd._USRDOC_SEQNBR.Name, pConnInfo, dbItemsSeqNbr);

                    //Add return into operationResult
                    operResult.ReturnObject = nextSeq;
                }
                catch (Exception ex)
                {
                    //Adiciona o erro na operação atual
                    operResult.OperationException = new SerializableException(ex);
                }
            }

            return operResult;
        }

        /// <summary>
        /// Faz a validação dos erros de conversão do DataFieldCollection e descobre a validaçao
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult, List<DataField> pPkFields)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                foreach (DataField campo in pPkFields)
                {
                    GenericDataObject.ValidateRequired(campo, pValues, pResult);
                }

                // Status, registration date and registration user are required on every insert, in
                // addition to the key.
                GenericDataObject.ValidateRequired(TD.UserDocumentsTd._USRDOC_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TD.UserDocumentsTd._USRDOC_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TD.UserDocumentsTd._USRDOC_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Faz a validação dos erros de conversão do DataFieldCollection e descobre a validaçao
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, List<DataField> pPkFields)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                foreach (DataField campo in pPkFields)
                {
                    GenericDataObject.ValidateRequired(campo, pValues, pResult);
                }
            }

        }

        #endregion

        /// <summary>
        /// Este método não pode ser usado.
        /// </summary>
        [Obsolete("O método Insert deve apenas inserir registro e não inativar os registros existentes.")]
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {

            // A null transaction means this method opens its own and must commit or roll it back
            // itself.
            bool commit = pTransaction == null;
            List<DBItem> dbItems = new List<DBItem>();
            InsertCommand ins;
            OperationResult operResult = new OperationResult(TD.UserDocumentsTd.TableName, TD.UserDocumentsTd.TableName);

            // Validate the insert
            ValidateInsert(pValues, operResult, TD.UserDocumentsTd.PKFieldsMinimum);

            if (operResult.IsValid)
            {
                try
                {

                    if (commit)
                    {
                        operResult.Trace("UserDocumentsDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    ins = new InsertCommand(TD.UserDocumentsTd.TableName);

                    operResult.Trace("UserDocumentsDo: Adicionando campos ao objeto de insert");

                    //insere a sequencia caso não seja informada na chamada do método, fazendo por aqui para validar os campos requisitados
                    if (!pValues.ContainsKey(TD.UserDocumentsTd._USRDOC_SEQNBR))
                    {
                        //busca a ultima sequencia
                        DataFieldCollection dictRetorno = new DataFieldCollection();

                        dictRetorno.Add(TD.UserDocumentsTd._USR_ID, pValues[TD.UserDocumentsTd._USR_ID].ToString());
                        dictRetorno.Add(TD.UserDocumentsTd._DT_ID, pValues[TD.UserDocumentsTd._DT_ID].ToString());
                        dictRetorno.Add(TD.UserDocumentsTd._USRDOC_REGDATE, pValues[TD.UserDocumentsTd._USRDOC_REGDATE].ToString());
                        dictRetorno.Add(TD.UserDocumentsTd._USRDOC_REGUSER, pValues[TD.UserDocumentsTd._USRDOC_REGUSER].ToString());

                        // This call also marks the user's earlier active records of this document
                        // type as inactive, before the new sequence is read.
                        OperationResult operResultLast = ReturnNextUsrDocSeqnbr(pConnInfo, pTransaction, dictRetorno);

                        if (!operResultLast.IsValid)
                        {
                            throw new Exception("Erro ao pesquisar USRDOC_SEQNBR");
                        }

                        // ReturnObject holds the decimal sequence only when the lookup succeeded,
                        // which was checked just above.
                        decimal intSeq = (decimal)operResultLast.ReturnObject;

                        pValues.Add(TD.UserDocumentsTd._USRDOC_SEQNBR, intSeq);
                    }

                    // The check is repeated against the full key, now that the sequence number is
                    // in place.
                    ValidateInsert(pValues, operResult, TD.UserDocumentsTd.PKFields);

                    if (operResult.IsValid)
                    {

                        foreach (DataField campo in pValues.Keys)
                        {
                            (ins).Fields.Add(campo.Name, pValues[campo], (ItemType)campo.DBType);
                        }

                        operResult.Trace("UserDocumentsDo: Executando o Insert");
                        ins.Execute(pTransaction);
                    }
                }
                catch (Exception ex)
                {
                    //Adiciona o erro na operação atual
                    operResult.OperationException = new SerializableException(ex);
                }
            }

            //Realiza o commit
            if (commit && pTransaction != null)
            {
                if (operResult.IsValid)
                {
                    operResult.Trace("UserDocumentsDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    operResult.Trace("UserDocumentsDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return operResult;
        }

        /// <summary>
        /// Insere um registro com os dados informados do objeto DataFieldCollection 
        /// sobrecarregado para nao possuir regra de negocio
        /// </summary>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Dados para inserir</param>
        /// <param name="pConnInfo">Conexão</param>
        /// <returns>item de retorno com o valor da chave conforme parametrizado em Collection de elementos</returns>
        [Obsolete("Deve ser utilizado o método Insert puro (sem regra de negócio)", true)]
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {

            List<DBItem> dbItems = new List<DBItem>();
            InsertCommand ins;
            OperationResult operResult = new OperationResult(TD.UserDocumentsTd.TableName, TD.UserDocumentsTd.TableName);

            try
            {
                ins = new InsertCommand(TD.UserDocumentsTd.TableName);

                dbItems.Add(new DBItem(TD.UserDocumentsTd._USR_ID.Name, pValues[TD.UserDocumentsTd._USR_ID]));

                decimal intSeqNbr = DataBaseSequence.GetNext(TD.UserDocumentsTd.TableName, TD.UserDocumentsTd._USRDOC_SEQNBR.Name, pConnInfo, dbItems);

                operResult.Trace("UserDocumentsDo: Adicionando campos ao objeto de insert");

                pValues.Add(TD.UserDocumentsTd._USRDOC_SEQNBR, intSeqNbr);

                ValidateInsert(pValues, operResult, TD.UserDocumentsTd.PKFields);

                if (operResult.IsValid)
                {

                    foreach (DataField campo in pValues.Keys)
                    {
                        (ins).Fields.Add(campo.Name, pValues[campo], (ItemType)campo.DBType);
                    }

                    operResult.Trace("UserDocumentsDo: Executando o Insert");
                    ins.Execute(pTransaction);
                }
            }
            catch (Exception ex)
            {
                //Adiciona o erro na operação atual
                operResult.OperationException = new SerializableException(ex);
            }
            return operResult;
        }

        /// <summary>
        /// Insere um registro com os dados informados do objeto DataFieldCollection 
        /// encriptando com a tabela DES dentro do método, recebendo a sequencia previamente.
        /// </summary>
        /// <returns>item de retorno com o valor da chave conforme parametrizado em Collection de elementos</returns>
        public static OperationResult InsertCriptKey(Transaction pTransaction, DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            // Passing zero selects the branch that fetches the next sequence.
            return UserDocumentsDo.InsertCriptKey(pTransaction, pValues, pConnInfo, 0); //chama a outra sobrecarga passando a sequencia zerada, para gerar a próxima sequência.
        }

        /// <summary>
        /// Insere um registro com os dados informados do objeto DataFieldCollection 
        /// encriptando com a tabela DES dentro do método.
        /// </summary>
        /// <returns>item de retorno com o valor da chave conforme parametrizado em Collection de elementos</returns>
        public static OperationResult InsertCriptKey(Transaction pTransaction, DataFieldCollection pValues, ConnectionInfo pConnInfo, decimal pSeqDoc)
        {

            string strKey;
            List<DBItem> dbItems = new List<DBItem>();
            InsertCommand ins;
            OperationResult operResult = new OperationResult(TD.UserDocumentsTd.TableName, TD.UserDocumentsTd.TableName);

            try
            {
                ins = new InsertCommand(TD.UserDocumentsTd.TableName);

                dbItems.Add(new DBItem(TD.UserDocumentsTd._USR_ID.Name, pValues[TD.UserDocumentsTd._USR_ID]));

                decimal intSeqNbr = 0;
                // Zero means "generate the next sequence", so a caller cannot ask for sequence
                // number zero itself.
                if (pSeqDoc == 0)
                {
                    // The next sequence is counted per user only, the one item passed as the
                    // grouping value.
                    intSeqNbr = DataBaseSequence.GetNext(TD.UserDocumentsTd.TableName, TD.UserDocumentsTd._USRDOC_SEQNBR.Name, pConnInfo, dbItems);
                }
                else
                    intSeqNbr = pSeqDoc;

                operResult.Trace("UserDocumentsDo: Adicionando campos ao objeto de insert");

                // Add throws if pValues already has a sequence number; the catch then records this
                // as an operation error and nothing is inserted.
                pValues.Add(TD.UserDocumentsTd._USRDOC_SEQNBR, intSeqNbr);

                //create DES key from system, issuer, user and sequence
                decimal intUserId = pValues[TD.UserDocumentsTd._USR_ID].DBToDecimal();
                // The system and issuer ids are read from the GENERAL system parameters each time
                // a record is inserted.
                decimal intSystem = Convert.ToDecimal(Select.SystemParameter("GENERAL", "SYS_ID", true, pConnInfo).ReturnObject);
                decimal intIssuer = Convert.ToDecimal(Select.SystemParameter("GENERAL", "ISS_ID", true, pConnInfo).ReturnObject);

                // Each part is narrowed by a cast before the key is built, so a system id above
                // 65535, an issuer or sequence above 255, or a user id beyond the int range does
                // not fail here; the cast either wraps or raises OverflowException, and that
                // exception ends up in the catch below.
                strKey = DESCriptKeyUser.CalcKeyUser((ushort)intSystem, (byte)intIssuer, (int)intUserId, (byte)intSeqNbr);
                // The generated key is stored as the document number, so a number supplied by the
                // caller collides with it in Add.
                pValues.Add(TD.UserDocumentsTd._USRDOC_NUMBER, strKey);

                // Validation runs only after the sequence and key are added, since both are part
                // of the full required set.
                ValidateInsert(pValues, operResult, TD.UserDocumentsTd.PKFields);

                if (operResult.IsValid)
                {

                    foreach (DataField campo in pValues.Keys)
                    {
                        (ins).Fields.Add(campo.Name, pValues[campo], (ItemType)campo.DBType);
                    }

                    operResult.Trace("UserDocumentsDo: Executando o Insert");
                    ins.Execute(pTransaction);
                }
            }
            catch (Exception ex)
            {
                //Adiciona o erro na operação atual
                operResult.OperationException = new SerializableException(ex);
            }
            return operResult;
        }

        /// <summary>
        /// Realiza um UPDATE na table de Usuários do Documento com os valores mandados na DataFieldCollection
        /// </summary>
        /// <param name="pTransaction">Transação com o Banco de Dados</param>
        /// <param name="pValues">Dados a serem modificados na Tabela do Banco de Dados</param>
        /// <returns>OperationResult resultado do UPADTE</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {

            UpdateCommand upd;
            OperationResult operResult = new OperationResult(TD.UserDocumentsTd.TableName, "UserDocuments");

            //Faz a validação para ver se atende as regras do DataBase antes de mandar o update
            ValidateUpdate(pValues, operResult, TD.UserDocumentsTd.PKFields);

            if (operResult.IsValid)
            {
                try
                {
                    upd = new UpdateCommand(TD.UserDocumentsTd.TableName);

                    operResult.Trace("UserDocumentsDo: Adicionando campos ao objeto de update");

                    foreach (DataField campo in pValues.Keys)
                    {
                        // The key fields go into the WHERE clause, not the SET clause.
                        if (!(TD.UserDocumentsTd.PKFields.Contains(campo)))
                        {
                            (upd).Fields.Add(campo.Name, pValues[campo], (ItemType)campo.DBType);
                        }
                    }

                    // The record is located by user, document type and sequence number together;
                    // these three values must be present in pValues for the right row to be
                    // updated.
                    upd.Condition = String.Format("WHERE {0} = <<{0} AND {1} = <<{1} AND {2} = <<{2} ", TD.UserDocumentsTd._USR_ID.Name, TD.UserDocumentsTd._DT_ID.Name, TD.UserDocumentsTd._USRDOC_SEQNBR.Name);
                    upd.Conditions.Add(TD.UserDocumentsTd._USR_ID.Name, pValues[TD.UserDocumentsTd._USR_ID]);
                    upd.Conditions.Add(TD.UserDocumentsTd._DT_ID.Name, pValues[TD.UserDocumentsTd._DT_ID]);
                    upd.Conditions.Add(TD.UserDocumentsTd._USRDOC_SEQNBR.Name, pValues[TD.UserDocumentsTd._USRDOC_SEQNBR]);

                    operResult.Trace("UserDocumentsDo: Executando o Update");
                    upd.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    //Adiciona o erro na operação atual
                    operResult.OperationException = new SerializableException(ex);
                }
            }
            //retorna o resultado da operação
            return operResult;
        }

        /// <summary>
        /// Realiza um UPDATE na table de Usuários do Documento com os valores mandados na DataFieldCollection
        /// Especifico para alteração de status para Inativo
        /// </summary>
        /// <param name="pConnInfo">Conexão após validação de login do usuário</param>
        /// <param name="pTransaction">Transação com o Banco de Dados</param>
        /// <param name="pValues">Dados a serem modificados na Tabela do Banco de Dados</param>
        /// <param name="pCondit">Condição para pesquisar os registros proximos</param>
        /// <returns>OperationResult resultado do UPADTE</returns>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            return Update(pConnInfo, pTransaction, pValues, pCondit, new List<DataField>());
        }

       /// <summary>
        /// Realiza um UPDATE na table de Usuários do Documento com os valores mandados na DataFieldCollection
        /// Especifico para alteração de status para Inativo
        /// </summary>
        /// <param name="pConnInfo">Conexão após validação de login do usuário</param>
        /// <param name="pTransaction">Transação com o Banco de Dados</param>
        /// <param name="pValues">Dados a serem modificados na Tabela do Banco de Dados</param>
        /// <param name="pCondit">Condição para pesquisar os registros proximos</param>
        /// <param name="pListFields">Lista de campos que serão alterados no update</param>
        /// <returns>OperationResult resultado do UPADTE</returns>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit, List<DataField> pListFields)
        {

            bool commit = pTransaction == null;
            UpdateCommand upd;
            OperationResult operResult = new OperationResult(TD.UserDocumentsTd.TableName, "UserDocumentsDo");
            List<List<DataField>> listSptAux = new List<List<DataField>>();
            listSptAux.Add(TD.UserDocumentsTd.PKFieldsMinimum);

            if (pListFields == null)
                pListFields = new List<DataField>();

            listSptAux.Add(pListFields);


            try
            {

                // pValues gets only a conversion check here, since an empty required list asks for
                // no key fields, while pCondit must carry the minimum key.
                ValidateUpdate(pValues, operResult, new List<DataField>());

                //Faz a validação para ver se atende as regras do DataBase antes de mandar o update
                foreach (List<DataField> listweid in listSptAux)
                    ValidateUpdate(pCondit, operResult, listweid);

                if (operResult.IsValid)
                {

                    // With no transaction passed in, one is created on pConnInfo, so pConnInfo
                    // must be usable whenever pTransaction is null.
                    if (commit)
                    {
                        operResult.Trace("UserDocumentsDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    
                    upd = new UpdateCommand(TD.UserDocumentsTd.TableName);

                    operResult.Trace("UserDocumentsDo: Adicionando campos ao objeto de update");

                    foreach (DataField campo in pValues.Keys)
                    {
                        // Key columns are left out of the SET clause, so this overload never
                        // changes the key of a record.
                        if (!(TD.UserDocumentsTd.PKFields.Contains(campo)))
                        {
                            (upd).Fields.Add(campo.Name, pValues[campo], (ItemType)campo.DBType);
                        }
                    }

                    // "1=1" lets every condition be appended with a leading AND, even the first
                    // one. If pCondit is empty, the WHERE clause matches every row in the table.
                    string condicao = " WHERE 1=1 ";
                    foreach (DataField campo in pCondit.Keys)
                    {
                        if (pValues.ContainsKey(campo))
                        {
                            // When a condition column is also being set, it is bound under a "_2"
                            // suffix, so its old value stays apart from the new one. For example,
                            // a status "A" condition with a new status "I" binds USRDOC_STATUS_2 =
                            // "A" in the WHERE clause and USRDOC_STATUS = "I" in the SET clause.
                            condicao += string.Format(" AND {0} = >>{1} ", campo.Name, campo.Name + "_2");
                            upd.Conditions.Add(campo.Name + "_2", pCondit[campo], (ItemType)campo.DBType);
                        }
                        else
                        {
                            condicao += string.Format(" AND {0} = >>{0} ", campo.Name);
                            upd.Conditions.Add(campo.Name, pCondit[campo], (ItemType)campo.DBType);
                        }


                    }
                    upd.Condition = condicao;

                    operResult.Trace("UserDocumentsDo: Executando o Update");
                    upd.Execute(pTransaction);


                    // A commit happens only when the transaction was opened here; a transaction
                    // passed in by the caller is left open for the caller to commit.
                    if (commit)
                    {
                        if (operResult.IsValid)
                        {
                            operResult.Trace("UserDocumentsDo: Update finalizado, executando commit");
                            pTransaction.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The rollback is limited to a locally opened transaction, and the null check
                // covers a failure that happens before the transaction exists.
                if (commit)
                {
                    if (pTransaction != null)
                        pTransaction.Rollback();
                }
                //Adiciona o erro na operação atual
                operResult.OperationException = new SerializableException(ex);
            }
            return operResult;
        }
    }
}
