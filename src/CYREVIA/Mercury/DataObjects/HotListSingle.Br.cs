using System.Data;
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Implementação do módulo TransUsageCsm
    /// </summary>
    public static class HotListSingleBr
    {
        /// <summary>
        /// Retornar HotListSingle do cartão passado por parametro
        /// </summary>
        /// <param name="pValues">DataFieldCollection contendo coleção "chave->valor" dos valores a serem utilizados pela query</param>
        /// <returns>
        /// IsValid = sem erros
        /// ReturnObject = DataTable com o retorno de dados da pesquisa
        /// </returns>
        public static OperationResult ReturnHotListSingleByCard(ConnectionInfo pConnectionInfo, DataFieldCollection pValues)
        {
            SqlQuery mSqlQuery;
            DataTable mDataTable;
            DataBase mDataBase;
            OperationResult mOperationResult = new OperationResult();
            string mszQuery = string.Empty;
            try
            {
                mDataBase = Instance.CreateDatabase(pConnectionInfo);
                mszQuery = QueryDictionaries.HotListSingleQd.qHotListSingleByCard;
                mSqlQuery = new SqlQuery(mDataBase, mszQuery);

                // Every entry is bound as a parameter, so the keys must match the placeholder
                // names in qHotListSingleByCard; an extra key or a missing one depends on how
                // SqlQuery handles unused or unbound parameters.
                foreach (DataField mDataField in pValues.Keys)
                {
                    mSqlQuery.AddParameter(mDataField.Name, pValues[mDataField]);
                }

                mDataTable = mSqlQuery.ExecuteDataTable();
                mOperationResult.ReturnObject = mDataTable;
            }
            catch (Exception e)
            {
                mOperationResult.OperationException = new SerializableException(e);
            }
            return mOperationResult;
        }
    }
}
