using CYREVIA.Framework.DataBase;
using System;
using DataBase = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{    
    public static class LineDetailTypes
    {
        /// <summary>
        /// Método responsável por listar LineDetailTypess no banco de Dados.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <param name="pValues"> O Objeto que contém os valores para listar.</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult List(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            // Variáveis utilizadas no escopo do método.
            DataBase.DataBase lcDataBase;
            DataBase.SqlQuery lcSqlQuery;
            OperationResult lcReturn = new OperationResult();

            // --Execução.
            try
            {
                lcDataBase = Instance.CreateDatabase(pConnInfo);
                lcSqlQuery = new SqlQuery(lcDataBase, QueryDictionaries.LineDetailTypesQd.qLineDetailTypes);
                // This method takes its arguments in reverse order from the other list methods:
                // values first, then connection info.
                lcSqlQuery.AddParameter(pValues);
                // Rows come back sorted by description in ascending order.
                lcSqlQuery.Query = lcSqlQuery.Query + " ORDER BY " + TableDefinitions.LineDetailTypesTd._LDT_DESC.Name + " ASC";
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
