using System;
using CYREVIA.Framework.DataBase;
using DataBase = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    /// <summary>
    /// Informações sobre o Pré Registro de Serviço Municipal.
    /// </summary>
    [Serializable]
    public static class PreRegistrationLocal
    {
        /// <summary>
        /// Conversion is validated before the list query.
        /// </summary>
        public static OperationResult ListLocal(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lcReturn = null;

            try
            {
                lcReturn = new OperationResult();
                Validate(pValues, lcReturn);

                if (lcReturn.IsValid)
                {
                    lcReturn = DataObjectsDo.PreRegsitrationLocalDo.ListLocal(pConnInfo, pValues);
                }
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }

            return lcReturn;
        }

        /// <summary>
        /// Método responsável por verificar as Cidades com Solicitação de Serviço Municipal.
        /// </summary>
        /// <param name="pConnInfo">Informações de conexão com o banco de dados.</param>
        /// <param name="pPrv_Id">Descrição da variável.</param>
        /// <returns>Resultado da Operação.</returns>
        public static OperationResult VerifyCitiesXPreregistrationLocal(ConnectionInfo pConnInfo, decimal pPrv_Id)
        {
            OperationResult lcReturn = new OperationResult();
            try
            {
                DataBase.SqlQuery lcSqlQuery;
                DataBase.DataBase lcDataBase = Instance.CreateDatabase(pConnInfo);

                lcSqlQuery = new DataBase.SqlQuery(lcDataBase, QueryDictionaries.CitiesXPreregistrationLocalQd.qReturnCitiesXPreregistrationLocal);
                    // PRV_ID is sent as a bound parameter, not concatenated into the query text.
                    lcSqlQuery.AddParameter("PRV_ID", pPrv_Id);

                // The result goes into ReturnObjectDataTable, not ReturnObject, so callers must
                // read that property.
                lcReturn.ReturnObjectDataTable = lcSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }
            return lcReturn;
        }

        /// <summary>
        /// Valida os dados qua serão atualizados ou instertdos.
        /// </summary>
        /// <param name="pValues">Valores que serão atualizados ou instertdos.</param>
        /// <param name="pResult">Objeto que recebe o resultado da operação.</param>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }
    }
}
