using System;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// System user of the administration site (LoginRedirect reads its permissions at sign-in).
    /// </summary>
    public class SystemUser
    {
        /// <summary>
        /// Active permissions of one system user (SystemUserQd.qGetPermissions). ReturnObject is a DataTable of
        /// SO_OBJECTID and SUD_PERMISSION, as SystemUserPermissions reads it.
        /// </summary>
        public OperationResult GetPermissions(ConnectionInfo pConnInfo, decimal pSystemUserId)
        {
            OperationResult operationResult = new OperationResult();
            try
            {
                SqlQuery query = new SqlQuery(Instance.CreateDatabase(pConnInfo), SystemUserQd.qGetPermissions);
                query.AddParameter(SystemUserTd._SU_ID.Name, pSystemUserId);
                DataTable queryResult = query.ExecuteDataTable();
                operationResult.ReturnObject = queryResult;
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new SerializableException(ex);
            }
            return operationResult;
        }
    }
}
