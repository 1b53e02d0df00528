using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Read-only access to the protocol type list.
    /// </summary>
    public static class DocumentProtocolType
    {
        /// <summary>
        /// Retorna os registros correspondente na tabela DOCUMENTPROTOCOLTYPE_TAB
        /// </summary>
        /// <param name="pValues">DataFieldCollection, com filtros a ser descrito no where do comando sql.</param>
        /// <param name="pConnInfo">objeto conexão com o banco de dados</param>
        /// <returns>Operation Result com DataTable no atributo ReturnObject</returns>
        public static OperationResult List(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            DataBase lDataBase;
            SqlQuery lQuery;
            OperationResult lResult = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lQuery = new SqlQuery(lDataBase, TableDefinitions.Queries.DocumentProtocolTypeQd.qList);
                
                // Every field in pValues is bound as a query parameter. The filters applied
                // therefore depend on which keys the caller supplies.
                lQuery.AddParameter(pValues);
                
                lResult.ReturnObject = lQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                // On failure ReturnObject stays unset; callers should test IsValid before casting
                // it to DataTable.
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }
    }
}
