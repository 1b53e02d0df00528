using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using DataBase = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    /// <summary>
    /// Consulta, Inserção, Alteração e Exclusão do objeto PayGateRequest.
    /// </summary>
    [Serializable]
    public class PayGateRequest
    {
        /// <summary>
        /// Construtor vazio.
        /// </summary>
        public PayGateRequest()
        {
        }

        /// <summary>
        /// Método para obter um DataTable com as informações da tabela PAYGATEREQUEST.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult List(ConnectionInfo pConnInfo)
        {
            OperationResult lcReturn = new OperationResult();
            try
            {
                DataBase.DataBase lcDataBase = Instance.CreateDatabase(pConnInfo);
                SqlQuery lcSqlQuery = new SqlQuery(lcDataBase, QueryDictionaries.PayGateRequestQd.qList);
                DataTable lcTable = lcSqlQuery.ExecuteDataTable();

                // With an empty table ReturnObject is left unset, so callers must treat a missing
                // value as no rows.
                if (lcTable.Rows.Count > 0)
                    lcReturn.ReturnObject = lcTable;
            }
            catch (Exception ex)
            {
                lcReturn.OperationException = new SerializableException(ex);
            }
            return lcReturn;
        }

        /// <summary>
        /// Valida os dados PayGateRequest que serão salvos.
        /// </summary>
        /// <param name="pValues">Valores que serão atualizados ou instertdos.</param>
        /// <param name="pResult">Objeto que recebe o resultado da operação.</param>
        private static void ValidateSave( DataFieldCollection pValues, OperationResult pResult )
        {
            try
            {
                // Required fields are checked only after conversion succeeds, so each bad field
                // reports one kind of error, not both.
                GenericDataObject.ValidateConversion(pValues, pResult);

                if (pResult.IsValid)
                {
                    GenericDataObject.ValidateRequired(TableDefinitions.PayGateRequestTd._OD_ID, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.PayGateRequestTd._PGR_PAYGATEORDERID, pValues, pResult);
                    GenericDataObject.ValidateRequired(TableDefinitions.PayGateRequestTd._PGR_DATE, pValues, pResult);
                }
            }
            catch (Exception ex)
            {
                pResult.OperationException = new SerializableException(ex);
            }
        }

        /// <summary>
        /// Método para inserir uma nova ocorrência na tabela PAYGATEREQUEST e atualizar a tabela ORDERMT.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <param name="pValues">Valores que serão inseridos na tabela PAYGATEREQUEST e atualizados na tabela ORDERMT.</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction lcTransaction = null;
            OperationResult lcReturn = new OperationResult();
            DataFieldCollection lcValuesToUpdate = new DataFieldCollection();

            try
            {
                // These values are read before validation but inside the try block, so a missing
                // key is recorded on the result like any other error.
                lcValuesToUpdate.Add(TableDefinitions.OrderMtTd._OD_ID, pValues[TableDefinitions.PayGateRequestTd._OD_ID].DBToDecimal());
                // The gateway order id from the request row is copied to the order table's matching
                // column, keyed by the same order id.
                lcValuesToUpdate.Add(TableDefinitions.OrderMtTd._OD_PAYGATEORDERID, pValues[TableDefinitions.PayGateRequestTd._PGR_PAYGATEORDERID].DBToDecimal());

                ValidateSave(pValues, lcReturn);

                if ( lcReturn.IsValid )
                {
                    lcTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    // Both child results share one transaction, so the request insert and the
                    // order update commit or roll back together.
                    lcReturn.ChildOperationResults.Add(PayGateRequestDo.Add(pValues, lcTransaction));
                    lcReturn.ChildOperationResults.Add(OrderMtDo.Update(null, lcTransaction, lcValuesToUpdate));    

                    // The parent result's validity depends on its child results, so a failure in
                    // either step rolls back both.
                    if ( lcReturn.IsValid ) 
                        lcTransaction.Commit();
                    else 
                        lcTransaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                if (lcTransaction != null) lcTransaction.Rollback();
                lcReturn.OperationException = new SerializableException(ex);
            }

            return lcReturn;
        }

        /// <summary>
        /// Método para deletar uma ocorrência da tabela PAYGATEREQUEST.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão.</param>
        /// <param name="pValues">Valores que serão utilizados para excluir registros da tabela PAYGATEREQUEST[OD_ID(Decimal), PGR_PAYGATEORDERID(Decimal)].</param>
        /// <returns>Retorna resultado da execução</returns>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction lcTransaction = null;
            OperationResult lcReturn = new OperationResult();

            try
            {
                // Delete skips validation; the keys expected in pValues are listed in the
                // parameter documentation above.
                lcTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                // The transaction is committed only when the child result is valid.
                lcReturn.ChildOperationResults.Add(PayGateRequestDo.Delete(lcTransaction, pValues));

                if (lcReturn.IsValid)
                    lcTransaction.Commit();
                else
                    lcTransaction.Rollback();
            }
            catch (Exception ex)
            {
                if (lcTransaction != null) lcTransaction.Rollback();
                lcReturn.OperationException = new SerializableException(ex);
            }

            return lcReturn;
        }
    }
}
