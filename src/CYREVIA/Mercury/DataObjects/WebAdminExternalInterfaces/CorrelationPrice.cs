/*
 * Exposes list, deactivate and save operations on price correlations by delegating to
 * CorrelationPriceDo. Deactivate and Save either join a caller-supplied transaction, leaving
 * commit and rollback to the caller, or open their own on the given connection and commit only
 * when the result is valid. Exceptions are caught and returned inside the OperationResult rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    public static class CorrelationPrice
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return CorrelationPriceDo.GetCorrelations(pConnInfo, pFilterValues, pPage, pRowCount);
        }

        /// <summary>
        /// Runs in its own transaction, which is committed or rolled back here.
        /// </summary>
        public static OperationResult Deactivate(ConnectionInfo pConn, int pCorrelationPriceId, string pUpdateUser)
        {
            return Deactivate(null, pConn, pCorrelationPriceId, pUpdateUser);
        }

        public static OperationResult Deactivate(Transaction
            pTrans, ConnectionInfo pConn, int pCorrelationPriceId, string pUpdateUser)
        {
            Transaction _trans = null;
            var _result = new OperationResult();
            // pConn is only used when no transaction is supplied.
            if (pTrans == null)
                _trans = new Transaction(Instance.CreateDatabase(pConn));
            else
                _trans = pTrans;
            try
            {
                _result = CorrelationPriceDo.DeactivateCorrelation(_trans, pCorrelationPriceId, pUpdateUser);
                if (pTrans == null)
                {
                    if (_result.IsValid)
                        _trans.Commit();
                    else
                        _trans.Rollback();
                }
            }
            catch (Exception ex)
            {
                // A caller's transaction is left open for the caller to roll back, and the
                // exception is not rethrown, so callers must check OperationException.
                if (pTrans == null)
                    _trans.Rollback();
                // If DeactivateCorrelation threw, this sets the exception on the fresh result
                // created at the start.
                _result.OperationException = new SerializableException(ex);
            }

            return _result;
        }

        public static OperationResult Save(ConnectionInfo pConn, DataFieldCollection
            pValues)
        {
            // Passes no transaction, so Save opens, commits or rolls back its own.
            return Save(null, pConn, pValues);
        }

        public static OperationResult Save(Transaction pTrans, ConnectionInfo pConn, DataFieldCollection
            pValues)
        {
            Transaction _trans;
            var result = new OperationResult();
            if (pTrans == null)
                _trans = new Transaction(Instance.CreateDatabase(pConn));
            else
                _trans = pTrans;
            try
            {
                result = CorrelationPriceDo.SaveCorrelation(_trans, pValues);
                if (pTrans == null)
                {
                    // An invalid result rolls back the transaction this method opened, discarding
                    // any partial writes.
                    if (result.IsValid)
                        _trans.Commit();
                    else
                        _trans.Rollback();
                }
            }
            catch (Exception ex)
            {
                if (pTrans == null)
                    _trans.Rollback();

                result.OperationException = new SerializableException(ex);
            }

            return result;
        }
    }
}
