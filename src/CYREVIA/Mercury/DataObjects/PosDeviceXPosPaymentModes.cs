using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over the links between POS devices and payment modes.
    /// </summary>
    public static class PosDeviceXPosPaymentModes
    {
        private static readonly string qList =
            "SELECT PDPM.*, PD." + PosDeviceTd._PD_DESC.Name +
            " FROM " + PosDeviceXPosPaymentModesTd.TableName + " PDPM" +
            " JOIN " + PosDeviceTd.TableName + " PD ON PD." + PosDeviceTd._PD_CODE.Name + " = PDPM." + PosDeviceXPosPaymentModesTd._PD_CODE.Name +
            " WHERE 1 = 1";

        /// <summary>
        /// The devices linked to the payment mode in the filter (PPM_CODE), with their description.
        /// </summary>
        public static OperationResult ListByPaymentModeId(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return TableQuery.List(pConnInfo, qList, "PDPM", pFilterValues, 0, 0);
        }
    }
}
