/*
 * Reads one user's active permission text for one security object with a parameterised scalar
 * query, and returns "0000" when nothing usable comes back.
 */
using System;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Framework.Security.DAL.DataAccess
{
    /// <summary>
    /// Security data of the system users (SECURITYUSERSDT).
    /// </summary>
    public static class Users
    {
        /// <summary>
        /// Only rows with status 'A' count. The &gt;&gt;SU_ID and &gt;&gt;SO_OBJECTID placeholders
        /// match the names passed to AddParameter below.
        /// </summary>
        private const string qGetObjectPermission = @"SELECT SUD.SUD_PERMISSION 
                                                        FROM SECURITYUSERSDT SUD
                                                       WHERE SUD.SUD_STATUS = 'A' 
                                                         AND SUD.SU_ID = >>SU_ID
                                                         AND SUD.SO_OBJECTID = >>SO_OBJECTID";

        /// <summary>
        /// Permission flags (view/edit/insert/delete, e.g. "1111") of one user on one security object; "0000" when none.
        /// </summary>
        public static string GetObjectPermission(global::CYREVIA.Framework.DataBase.DataBase pDataBase, int pUserId, int pSecurityObjectId)
        {
            SqlQuery query = new SqlQuery(pDataBase, qGetObjectPermission);
            query.AddParameter("SU_ID", pUserId);
            query.AddParameter("SO_OBJECTID", pSecurityObjectId);
            object permission = query.ExecuteScalar();
            // Checking both null and DBNull means a missing row and a stored NULL permission both
            // give "0000".
            return (permission == null || permission == DBNull.Value) ? "0000" : permission.ToString();
        }
    }
}
