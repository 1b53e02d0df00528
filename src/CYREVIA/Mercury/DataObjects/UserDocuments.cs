using System;
using System.Linq;
using System.Data.OracleClient;
using System.Data;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe com os métodos para manipulação de documentos do usuário do Web Sales.
    /// </summary>
    public static class UserDocuments
    {
        /// <summary>
        /// Método com o responsável por retornar os documentos do usuário do Web Sales.
        /// </summary>
        /// <param name="pFieldUserDocuments">Coleção com os dados do usuário da tabela de documentos</param>
        /// <param name="pConnInfo">Parametro de conexão</param>
        /// <returns>Documentos do usuário do Web Sale</returns>
        public static OperationResult ReturnUserDocuments(DataFieldCollection pFieldUserDocuments, ConnectionInfo pConnInfo)
        {
            var oOpResult = new OperationResult();
            try
            {
                var oDatabase = Instance.CreateDatabase(pConnInfo);
                var oSqlCmd = new SqlQuery(oDatabase, QueryDictionaries.UserDocumentsQd.qReturnUserDocuments);
                oSqlCmd.AddParameter(pFieldUserDocuments);
                oOpResult.ReturnObject = oSqlCmd.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                oOpResult.OperationException = new SerializableException(ex);
            }
            return oOpResult;
        }

        /// <summary>
        /// Método com o responsável por retornar os documentos do usuário do Web Sales.
        /// </summary>
        /// <param name="pFieldUserDocuments">Coleção com os dados do usuário da tabela de documentos</param>
        /// <param name="pTransaction">Transação do banco de dados</param>
        /// <returns>Documentos do usuário do Web Sale</returns>
        public static OperationResult ReturnUserDocuments(DataFieldCollection pFieldUserDocuments, Transaction pTransaction)
        {
            var oOpResult = new OperationResult();
            try
            {
                // This overload runs on the caller's transaction, so it sees rows written earlier
                // in that transaction that are not yet committed.
                var oSqlCmd = new SqlQuery(pTransaction, QueryDictionaries.UserDocumentsQd.qReturnUserDocuments);
                oSqlCmd.AddParameter(pFieldUserDocuments);
                oOpResult.ReturnObject = oSqlCmd.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                oOpResult.OperationException = new SerializableException(ex);
            }
            return oOpResult;
        }

        /// <summary>
        /// Método com o responsável por retornar a chave de controle do documento do usuário do Web Sales.
        /// </summary>
        /// <param name="pFieldUserDocuments">Coleção com os dados do usuário da tabela de documentos.</param>
        /// <param name="pConnInfo">Parametro de conexão</param>
        /// <returns>Chave de controle do documento do usuário do Web Sales.</returns>
        public static OperationResult ReturnUserControlKey(DataFieldCollection pFieldUserDocuments, ConnectionInfo pConnInfo)
        {
            var oOpResult = new OperationResult();
            try
            {
                var oDatabase = Instance.CreateDatabase(pConnInfo);
                var oSqlCmd = new SqlQuery(oDatabase, QueryDictionaries.UserDocumentsQd.qReturnUserControlKeyCrypt);
                // Only user id, document type and status are bound, so any other fields in the
                // collection are ignored by this query.
                oSqlCmd.AddParameter(TableDefinitions.UserDocumentsTd._USR_ID.Name, pFieldUserDocuments[TableDefinitions.UserDocumentsTd._USR_ID]);
                oSqlCmd.AddParameter(TableDefinitions.UserDocumentsTd._DT_ID.Name, pFieldUserDocuments[TableDefinitions.UserDocumentsTd._DT_ID]);
                oSqlCmd.AddParameter(TableDefinitions.UserDocumentsTd._USRDOC_STATUS.Name, pFieldUserDocuments[TableDefinitions.UserDocumentsTd._USRDOC_STATUS]);
                oOpResult.ReturnObject = oSqlCmd.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                oOpResult.OperationException = new SerializableException(ex);
            }
            return oOpResult;
        }

        /// <summary>
        /// Método com o responsável por inserir um documento do usuário do Web Sales.
        /// </summary>
        /// <param name="pConnInfo">Parametro de conexão</param>
        /// <param name="pTransaction">Transação do banco de dados</param>
        /// <param name="pUserDocValues">Objeto da tabela de documentos do usuário</param>
        /// <returns>Documento do usuário inserido</returns>
        public static OperationResult InsertDocumentCriptKey(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pUserDocValues)
        {
            // Narrowing casts for the key are unchecked: a sequence above 255 or a system id above
            // 65535 wraps, e.g. sequence 256 is passed as 0.
            decimal dUsrDocSeq, dUsrId, dSysId, dIssId;
            string sTempKey;
            OperationResult oOpResult = new OperationResult();
            List<DBItem> lstPkDBItem = new List<DBItem>();
            //Table userDocuments
            DataTable dt;
            DataFieldCollection pFieldUserDocuments = new DataFieldCollection();
            // This filter collection is separate from pUserDocValues, so the lookup never changes
            // the caller's values.
            pFieldUserDocuments.Add(TableDefinitions.UserDocumentsTd._USR_ID, pUserDocValues[TableDefinitions.UserDocumentsTd._USR_ID].DBToDecimal());
            // Type 88 with status "A" is the same pair written on insert below, so the lookup
            // finds exactly the active documents this method would create.
            pFieldUserDocuments.Add(TableDefinitions.UserDocumentsTd._DT_ID, 88m);
            pFieldUserDocuments.Add(TableDefinitions.UserDocumentsTd._USRDOC_STATUS, "A");
            // valida o documento de endereço do usuario 
            dt = (DataTable)UserDocuments.ReturnUserDocuments(pFieldUserDocuments, pTransaction).ReturnObject;
            // caso nao retorne nenhum registro 
            if (dt.Rows.Count <= 0)
            {
                //atribui o id do usuario no array lstPkDBItem
                lstPkDBItem.Add(new DBItem(TableDefinitions.UserDocumentsTd._USR_ID.Name, pUserDocValues[TableDefinitions.UserDocumentsTd._USR_ID]));
                //function que irá retornar o proximo sequencia
                dUsrDocSeq = DataBaseSequence.GetNext(TableDefinitions.UserDocumentsTd.TableName, TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR.Name, pConnInfo, lstPkDBItem);
                // atribui o id do usuario em uma variavel 
                dUsrId = pUserDocValues[TableDefinitions.UserDocumentsTd._USR_ID].DBToDecimal();
                // retorna o sys id
                dSysId = Convert.ToDecimal(Select.SystemParameter("GENERAL", "SYS_ID", true, pConnInfo).ReturnObject);
                // retorna o iss id 
                dIssId = Convert.ToDecimal(Select.SystemParameter("GENERAL", "ISS_ID", true, pConnInfo).ReturnObject);
                // calcula a chave
                sTempKey = DESCriptKeyUser.CalcKeyUser((ushort)dSysId, (byte)dIssId, (int)dUsrId, (byte)dUsrDocSeq);
                // remove item jogado no documento 
                if (pUserDocValues.ContainsKey(TableDefinitions.UserDocumentsTd._DT_ID))
                    pUserDocValues.Remove(TableDefinitions.UserDocumentsTd._DT_ID);
                // Each key is removed before being added back, because Add on a key already
                // present would fail or leave the caller's value in place.
                if (pUserDocValues.ContainsKey(TableDefinitions.UserDocumentsTd._USRDOC_STATUS))
                    pUserDocValues.Remove(TableDefinitions.UserDocumentsTd._USRDOC_STATUS);
                if (pUserDocValues.ContainsKey(TableDefinitions.UserDocumentsTd._USRDOC_REGDATE))
                    pUserDocValues.Remove(TableDefinitions.UserDocumentsTd._USRDOC_REGDATE);
                if (pUserDocValues.ContainsKey(TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR))
                    pUserDocValues.Remove(TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR);
                if (pUserDocValues.ContainsKey(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER))
                    pUserDocValues.Remove(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER);
                // seta o documento como endereco, status como ativo, data de registro, seq do documento e key
                pUserDocValues.Add(TableDefinitions.UserDocumentsTd._DT_ID, 88m);
                pUserDocValues.Add(TableDefinitions.UserDocumentsTd._USRDOC_STATUS, "A");
                // Registration time is taken from the application server's local clock, not from
                // the database.
                pUserDocValues.Add(TableDefinitions.UserDocumentsTd._USRDOC_REGDATE, DateTime.Now);
                // The sequence is computed per user from the existing rows of that user, so two
                // concurrent calls for the same user can get the same number.
                pUserDocValues.Add(TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR, dUsrDocSeq);
                // The document number is replaced by the generated key, so any number the caller
                // passed is discarded.
                pUserDocValues.Add(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER, sTempKey);
                oOpResult.ChildOperationResults.Add(UserDocumentsDo.Insert(pConnInfo, pTransaction, pUserDocValues));
            }
            // When an active document already exists, nothing is inserted and an empty, valid
            // result is returned, so repeated calls do not create duplicates.
            return oOpResult;
        }
    }
}
