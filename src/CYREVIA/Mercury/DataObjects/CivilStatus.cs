/*
 * Reads the marital-status list in one unfiltered query and hands the resulting table back inside
 * an OperationResult.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.Base;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;

namespace CYREVIA.Mercury.DataObjects
{
    public static class CivilStatus
    {
        #region Métodos

        /// <summary>
        /// Returns the full marital-status list with no filter. Database errors are returned in
        /// OperationException and not thrown.
        /// </summary>
        public static OperationResult GetCivilStatus(ConnectionInfo pConnectionInfo)
        {
            DataTable ltbCivilStatus;
            SqlQuery loscCivilStatus;
            OperationResult lopoResult = new OperationResult();

            try
            {
                // The database object is created inside the try, so a connection failure is also
                // caught and returned instead of thrown.
                DataBase lclsMethod = Instance.CreateDatabase(pConnectionInfo);
                loscCivilStatus = new SqlQuery(lclsMethod, CivilStatusQd.qReturnCivilStatus);
                ltbCivilStatus = loscCivilStatus.ExecuteDataTable();
                lopoResult.ReturnObject = ltbCivilStatus;

            }
            catch (Exception ex)
            {
                // ReturnObject is not assigned on this path, so callers must check
                // OperationException before reading the table.
                lopoResult.OperationException = new SerializableException(ex);
            }

            return lopoResult;
        }

        #endregion
    }
}
