using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over the POS device types (POS_DEVICETYPES).
    /// </summary>
    public static class PosDeviceTypes
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return TableQuery.List(pConnInfo, PosDeviceTypesQd.qPosDeviceTypesQd, null, pFilterValues, 0, 0);
        }
    }
}
