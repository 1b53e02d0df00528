using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// The validator LED settings (configurations) and their steps.
    /// </summary>
    public static class ValidatorLedSettings
    {
        /// <summary>
        /// The configurations matching the filter (e.g. VLS_STATUS).
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return TableQuery.List(pConnInfo, "SELECT * FROM " + ValidatorLedSettingsTd.TableName + " VLS WHERE 1 = 1", "VLS", pFilterValues, 0, 0);
        }

        /// <summary>
        /// The steps of a configuration (VLS_ID, VLSD_STATUS in the filter), in their order.
        /// </summary>
        public static OperationResult ListValidatorDt(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return TableQuery.List(pConnInfo, "SELECT * FROM " + ValidatorLedSettingsDtTd.TableName + " VLSD WHERE 1 = 1", "VLSD", pFilterValues, 0, 0);
        }
    }
}
