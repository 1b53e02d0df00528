using CYREVIA.Framework.DataBase;
using System;
using DataBase = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class LineDetailFrequencyTypes
    {
        /// <summary>
        /// Método responsável por listar LineDetailFrequencyTypess no banco de Dados.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <param name="pValues"> O Objeto que contém os valores para listar.</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            // Variáveis utilizadas no escopo do método.
            DataBase.DataBase lcDataBase;
            DataBase.SqlQuery lcSqlQuery;
            OperationResult lcReturn = new OperationResult();

            // --Execução.
            try
            {
                lcDataBase = Instance.CreateDatabase(pConnInfo);
                lcSqlQuery = new SqlQuery(lcDataBase, QueryDictionaries.LineDetailFrequencyTypesQd.qLineDetailFrequencyTypes);
                // The filters are bound as parameters; the ORDER BY is added after them, so the
                // base query must end where a clause can follow.
                lcSqlQuery.AddParameter(pValues);
                // Rows come back sorted by description in ascending order.
                lcSqlQuery.Query = lcSqlQuery.Query + " ORDER BY " + TableDefinitions.LineDetailFrequencyTypesTd._LDFT_DESC.Name + " ASC";
                lcReturn.ReturnObject = lcSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }

            return lcReturn;

        }
    }
}
