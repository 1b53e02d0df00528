/*
 * Runs one fixed device-mode query against the database picked by the connection info, binding the
 * caller's field values as its parameters, and returns the resulting table inside an
 * OperationResult; a failure is stored in that result as a serializable exception rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public class DeviceMode
    {
        public DeviceMode()
        {
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pDeviceModeValues)
        {
            DataBase dataBase;
            SqlQuery sqlQuery;
            OperationResult operationResult = new OperationResult();
            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                sqlQuery = new SqlQuery(dataBase, DeviceModeQd.qDeviceMode);
                sqlQuery.AddParameter(pDeviceModeValues);
                operationResult.ReturnObject = sqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new SerializableException(ex);
            }
            // Callers have to inspect OperationException, because every exception raised above is
            // caught and never leaves this method.
            return operationResult;
        }
    }
}
