using CYREVIA.Framework.DataBase;
using System;
using DataBase = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{    
    public static class  LineDetailRange
    {
        /// <summary>
        /// Método responsável por listar LineDetailRanges no banco de Dados.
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
                lcSqlQuery = new SqlQuery(lcDataBase, QueryDictionaries.LineDetailRangeQd.qLineDetailRange);
                lcSqlQuery.AddParameter(pValues);
                // The description sort is appended after the filters are bound.
                lcSqlQuery.Query = lcSqlQuery.Query + " ORDER BY " + TableDefinitions.LineDetailRangeTd._LDRNG_DESC.Name + " ASC";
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
