/*
 * Increments RPAM_NXTTRANID for one provider, then reads the current value back with a scalar
 * query, both in one transaction, and returns that value in ReturnObject. When the caller passes
 * no transaction, the method creates one and decides on commit or rollback itself. Otherwise the
 * caller keeps that duty.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Implementação do módulo TransportCsm
    /// </summary>
    public static class RechargeProviderAccountMtBr
    {
        /// <summary>
        /// Atualiza o PRV_ID incrementando o RPAM_NXTTRANID e retorna o RPAM_NXTTRANID atual
        /// </summary>
        public static OperationResult ReturnRPAM_NXTTRANIDFromRechargeProviderAccountMtUpdated(DataBase pDataBase, Transaction pTransaction, int pPRV_ID, int pIncrement, decimal pValueCredit, decimal pValueDebit)
        {
            // Records whether this method owns the transaction. It is set before pTransaction is
            // reassigned below, so the end of the method can still tell the two cases apart.
            bool lExecuteCommit = (pTransaction == null);
            SqlQuery mSqlQuery;

            OperationResult mOperationResult = new OperationResult();
            string mQuery = string.Empty;

            try
            {
                if (lExecuteCommit == true) // Transação otimizada
                {
                    mOperationResult.Trace("CardsXUsersXApplications: Transação local, instanciando banco...");
                    pTransaction = new Transaction(pDataBase);
                }

                mOperationResult.Trace("RechargeProviderAccountMt: Incrementando RPAM_NXTTRANID...");
                // Every numeric argument is passed as text. The update result is kept as a child,
                // and the read below runs either way.
                mOperationResult.ChildOperationResults.Add(RechargeProviderAccountMtDo.UpdateIncrementRPAM_NXTTRANID(null,
                                                                                                                      pTransaction,
                                                                                                                      pPRV_ID.ToString(),
                                                                                                                      pIncrement.ToString(),
                                                                                                                      pValueCredit.ToString(),
                                                                                                                      pValueDebit.ToString()));



                mQuery = QueryDictionaries.Base.RechargeProviderAccountMtQd.qReturnRPAM_NXTTRANIDFromRechargeProviderAccountMtById;
                // Reading through the same transaction lets the query see the value just
                // incremented above, before any commit.
                mSqlQuery = new SqlQuery(pTransaction, mQuery);
                mSqlQuery.AddParameter(TableDefinitions.RechargeProviderAccountMtTd._PRV_ID.Name,
                    pPRV_ID);
                mOperationResult.Trace("RechargeProviderAccountMt: Consultando RPAM_NXTTRANID...");
                // ExecuteScalar gives the first column of the first row as an untyped object, so
                // callers have to convert it.
                mOperationResult.ReturnObject = mSqlQuery.ExecuteScalar();

            }
            catch (Exception e)
            {
                mOperationResult.OperationException = new SerializableException(e);
            }

            // With a caller's transaction nothing is committed or rolled back here. With a
            // transaction created above, IsValid chooses between commit and rollback of the
            // increment.
            if (lExecuteCommit == true) // Transação otimizada
            {
                if (mOperationResult.IsValid)
                {
                    mOperationResult.Trace("RechargeProviderAccountMt: Update finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    mOperationResult.Trace("RechargeProviderAccountMt: Update realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }
            return mOperationResult;
        }

    }
}
