/*
 * Runs the logradouro type query on a database built from the connection info and returns the
 * resulting DataTable inside an OperationResult. Any exception is stored on the result as a
 * SerializableException rather than thrown.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class LogradouroType
    {
        public static OperationResult GetLogradouroType(ConnectionInfo pConnectionInfo)
        {
            DataTable dt = new DataTable();
            SqlQuery sqlQuery;
            OperationResult operationResult = new OperationResult();
            try
            {
                DataBase dataBase = Instance.CreateDatabase(pConnectionInfo);
                sqlQuery = new SqlQuery(dataBase, QueryDictionaries.Base.LogradouroTypeQd.qReturnLogradouroType);
                dt = sqlQuery.ExecuteDataTable();
                operationResult.ReturnObject = dt;
            }
            catch (Exception e)
            {
                operationResult.OperationException = new SerializableException(e);
            }
            return operationResult;
        }
    }
}
