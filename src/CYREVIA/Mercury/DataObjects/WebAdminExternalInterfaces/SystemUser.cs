/*
 * Checks user credentials against core_systemuser through the qListSystemUsers query. The
 * ConnectionInfo overload only builds a transaction over a new database and forwards to the
 * transaction overload. That overload does the work and reports any failure, including a rejected
 * login, through OperationException rather than by throwing.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable()]
    public static class SystemUser
    {
        /// <summary>
        /// Only login name and password are required before the query runs.
        /// </summary>
        private static void ValidateLoginField(DataFieldCollection pValues, OperationResult pOperationResult)
        {
            GenericDataObject.ValidateRequired(SystemUserTd._SU_LOGINNAME, pValues, pOperationResult);
            GenericDataObject.ValidateRequired(SystemUserTd._SU_PASSWORD, pValues, pOperationResult);
        }


        /// <summary>
        /// Objective: Confirm Login; Check login, password and status.
        /// Table Name: core_systemuser
        /// </summary>
        public static OperationResult ConfirmLogin(DataFieldCollection pField, ConnectionInfo pConnInfo)
        {
            Transaction transaction;
            // The transaction is created here and handed on; ConfirmLogin itself neither commits
            // nor rolls it back.
            transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            return ConfirmLogin(pField, transaction);
        }
        /// <summary>
        /// Objective: Confirm Login; Check login, password and status.
        /// Table Name: core_systemuser
        /// </summary>
        public static OperationResult ConfirmLogin(DataFieldCollection pField, Transaction pTransaction)
        {
            OperationResult operationResult = new OperationResult();
            try
            {
                ValidateLoginField(pField, operationResult);
                if (operationResult.IsValid)
                {
                    DataTable queryResult;
                    SqlQuery query;
                    query = new SqlQuery(pTransaction, SystemUserQd.qListSystemUsers);

                    // Login name, password and status are each bound as strings under their column
                    // names.
                    query.AddParameter(SystemUserTd._SU_LOGINNAME.Name, pField[SystemUserTd._SU_LOGINNAME].ToString());
                    query.AddParameter(SystemUserTd._SU_PASSWORD.Name, pField[SystemUserTd._SU_PASSWORD].ToString());
                    query.AddParameter(SystemUserTd._SU_STATUS.Name, pField[SystemUserTd._SU_STATUS].ToString());

                    queryResult = query.ExecuteDataTable();

                    // With several matching rows only the first is returned; with none the result
                    // carries an InvalidLogin exception and no ReturnObject.
                    if (queryResult.Rows.Count > 0)
                    {
                        operationResult.ReturnObject = queryResult.Rows[0];
                    }
                    else
                    {
                        operationResult.OperationException = new SerializableException(new Exception("InvalidLogin"));
                    }
                }
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new SerializableException(ex);
            }
            return operationResult;
        }
    }
}
