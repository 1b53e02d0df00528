using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe para regras de negócio da entidade ScmDevices (SCM_DEVICES), over ScmDevicesDo.
    /// Each call returns a result whose first child is the ScmDevicesDo result.
    /// </summary>
    public static class ScmDevices
    {
        /// <summary>
        /// Deletes one device by _SD_ID in a transaction of its own.
        /// </summary>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pScmDeviceValues)
        {
            OperationResult lOperationResult = new OperationResult();
            Transaction lTransaction = null;

            try
            {
                lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));

                lOperationResult.ChildOperationResults.Add(ScmDevicesDo.Delete(lTransaction, pScmDeviceValues));
                if (lOperationResult.IsValid)
                    lTransaction.Commit();
                else
                    lTransaction.Rollback();
            }
            catch (Exception ex)
            {
                if (lTransaction != null)
                    lTransaction.Rollback();

                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        /// <summary>
        /// Inserts one device on the caller's transaction; the new _SD_ID is the ReturnObject of
        /// the first child result.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pScmDeviceValues)
        {
            OperationResult lOperationResult = new OperationResult();

            try
            {
                lOperationResult.ChildOperationResults.Add(ScmDevicesDo.Insert(pScmDeviceValues, pTransaction, pConnInfo));
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        /// <summary>
        /// Updates one device by _SD_ID on the caller's transaction.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, ConnectionInfo pConnInfo, DataFieldCollection pScmDeviceValues)
        {
            OperationResult lOperationResult = new OperationResult();

            try
            {
                lOperationResult.ChildOperationResults.Add(ScmDevicesDo.Update(pTransaction, pScmDeviceValues));
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        /// <summary>
        /// Lists the devices matching the given values (each bound as a parameter) as a
        /// DataTable.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pScmDeviceValues)
        {
            OperationResult lOperationResult = new OperationResult();

            try
            {
                SqlQuery lSqlQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), QueryDictionaries.ScmDevicesQd.qScmDevicesWithoutFilter);

                lSqlQuery.AddParameter(pScmDeviceValues);

                lOperationResult.ReturnObject = lSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }
    }
}
