/*
 * Forwards list requests, unpaged or paged, straight to DeviceGenericLogDo.List, adding no
 * validation or exception handling of its own.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class DeviceGenericLogList
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return DeviceGenericLogDo.List(pConnInfo, pFilterValues);
        }

        /// <summary>
        /// Page and row count go to the data layer unchanged.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return DeviceGenericLogDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }
    }
}
