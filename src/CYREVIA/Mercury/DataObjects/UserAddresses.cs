using System;
using System.Data.OracleClient;


using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe com os métodos para manipulação de endereço do usuário do Web Sales.
    /// </summary>
    public static class UserAddresses
    {
        /// <summary>
        /// Método com o responsável por retornar todos os endereços de um usuário do Web Sales.
        /// </summary>
        /// <param name="pFieldUserAddresses">Coleção com os dados do Usuário</param>
        /// <param name="pConnInfo">Parametro de conexão</param>
        /// <returns>Retorna todos os endereços de um usuário do Web Sales.</returns>
        public static OperationResult ReturnUserAddresses(DataFieldCollection pFieldUserAddresses, ConnectionInfo pConnInfo)
        {
            // Failures are not thrown to the caller; any exception is caught and stored in
            // OperationException, so callers must check the result before reading ReturnObject.
            var oOpResult = new OperationResult();
            try
            {
                var oDatabase = Instance.CreateDatabase(pConnInfo);
                var sqlCmd = new SqlQuery(oDatabase, QueryDictionaries.UserAddressesQd.qReturnUserAddresses);
                sqlCmd.AddParameter(pFieldUserAddresses);
                oOpResult.ReturnObject = sqlCmd.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                oOpResult.OperationException = new SerializableException(ex);
            }
            return oOpResult;
        }

        ///<summary>
        /// Método com o responsável por retornar todos os endereços de um usuário do Web Sales ordenados decrescente.
        /// </summary>
        /// <param name="pFieldUserAddresses">Coleção com os dados do Usuário</param>
        /// <param name="pConnInfo">Parametro de conexão</param>
        /// <returns>Todos os endereços de um usuário do Web Sales ordenados decrescente.</returns>
        public static OperationResult ReturnUserAddressesOrdered(DataFieldCollection pFieldUserAddresses, ConnectionInfo pConnInfo)
        {
            // Same query and parameters as ReturnUserAddresses; only the appended sort differs, so
            // a change to the stored query affects both methods.
            var oOpResult = new OperationResult();
            try
            {
                var oDatabase = Instance.CreateDatabase(pConnInfo);
                var sqlCmd = new SqlQuery(oDatabase, QueryDictionaries.UserAddressesQd.qReturnUserAddresses);
                sqlCmd.AddParameter(pFieldUserAddresses);
                // The ORDER BY is appended after the parameters are bound, so the stored query
                // must end where an ORDER BY clause can follow; newest addresses come first by
                // descending USRADD_SEQNBR.
                sqlCmd.Query += " ORDER BY USRADD_SEQNBR DESC";
                oOpResult.ReturnObject = sqlCmd.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                oOpResult.OperationException = new SerializableException(ex);
            }
            return oOpResult;
        }

        /// <summary>
        /// Método com responsável por inserir um endereço do usuário.
        /// </summary>
        /// <param name="pConnInfo">Parametro de conexão</param>
        /// <param name="pTransaction">Transação do banco de dados</param>
        /// <param name="pFieldUserAddresses">Coluna com os dados do endreço do Usuário</param>
        /// <returns>Endereço do usuário inserido</returns>
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pFieldUserAddresses)
        {
            decimal dSeqNbr;
            var oOpResult = new OperationResult();
            var oOpResultSelect = new OperationResult();
            try
            {
                // The child insert runs inside the caller's transaction; its result is added as a
                // child so the parent's IsValid reflects the insert's failure.
                oOpResult.ChildOperationResults.Add(UserAddressesDo.Insert(pFieldUserAddresses, pTransaction, pConnInfo));
                // caso haja erro 
                if (!oOpResult.IsValid) return oOpResult;
                // pega o retorno da inserção 
                dSeqNbr = oOpResult.ChildOperationResults[oOpResult.ChildOperationResults.Count - 1].ReturnObject.DBToDecimal();
            }
            catch (Exception ex)
            {
                oOpResult.OperationException = new SerializableException(ex);
            }
            // The returned result carries no ReturnObject of its own; the inserted sequence number
            // is only on the last child result.
            return oOpResult;
        }
    }
}
