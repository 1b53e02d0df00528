/*
 * Reads user types from the database with the caller's filter fields as query parameters and
 * returns them as a DataTable sorted by type. Errors are caught and returned inside the
 * OperationResult instead of being thrown.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Data.OracleClient;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects
{
    public static class UserType
    {
        /// <summary>
        /// User type ids (UT_ID) of the card holders whose cards are generated in batches.
        /// </summary>
        public enum Id
        {
            Funcional = 1,
            Aluno = 2,
            Idoso = 3,
            Especial = 4
        }

        public static OperationResult List(DataFieldCollection pUserTypeValues, ConnectionInfo pConnInfo)
        {
            var oOpResult = new OperationResult();
            try
            {
                var oDatabase = Instance.CreateDatabase(pConnInfo);
                var oSqlCmd = new SqlQuery(oDatabase, QueryDictionaries.UserTypeQd.qListUserType);
                oSqlCmd.AddParameter(pUserTypeValues);
                // The sort is added to the end of the stored query text, so that query must end
                // where an ORDER BY is valid.
                oSqlCmd.Query += " ORDER BY " + TableDefinitions.UserTypesTd._UT_TYPE.Name + " ASC";
                oOpResult.ReturnObject = oSqlCmd.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                // On failure ReturnObject is never set, so callers should check OperationException
                // before using the table.
                oOpResult.OperationException = new SerializableException(ex);
            }
            return oOpResult;
        }
    }
}
