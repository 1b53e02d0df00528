/*
 * Runs the states query with no parameters or transaction and returns its rows as a DataTable in
 * ReturnObject.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;

namespace CYREVIA.Mercury.DataObjects
{
    public static class States
    {
        public static OperationResult GetStates(ConnectionInfo pConnectionInfo)
        {
            DataTable dtState;
            SqlQuery sqlStates;
            OperationResult result = new OperationResult();

            try
            {
                DataBase database = Instance.CreateDatabase(pConnectionInfo);

				sqlStates = new SqlQuery(database, StatesQd.qReturnStates);

                dtState = sqlStates.ExecuteDataTable();

                result.ReturnObject = dtState;
            }
            catch (Exception exc)
            {
                // Failures are stored on the result rather than thrown, so ReturnObject is left
                // unset.
                result.OperationException = new SerializableException(exc);
            }

            return result;
        }
    }
}
