using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over the DeviceConditions table: the list of device conditions.
    /// </summary>
    public static class DeviceConditions
    {
        private static readonly string qList = "SELECT * FROM " + DeviceConditionsTd.TableName + " DC WHERE 1 = 1";

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Filters by the given columns; DC_DESC matches anywhere in the description.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return TableQuery.List(pConnInfo, qList, "DC", pFilterValues, pPage, pRowCount, DeviceConditionsTd._DC_DESC);
        }

        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => DeviceConditionsDo.Insert(pValues, t, pConnInfo), "INSERT_SUCCESSFULLY");
        }

        /// <summary>
        /// Updates the condition and replaces its device links by pDevices (rows of PD_CODE, DC_ID),
        /// all in one transaction.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues, List<DataFieldCollection> pDevices)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vResult = DeviceConditionsDo.Update(t, pValues);
                if (!vResult.IsValid) return vResult;
                DataFieldCollection vLinks = new DataFieldCollection();
                vLinks.Add(PosDeviceXDeviceConditionsTd._DC_ID, pValues[DeviceConditionsTd._DC_ID]);
                vResult = PosDeviceXDeviceConditionsDo.Delete(t, vLinks);
                foreach (DataFieldCollection vDevice in pDevices)
                {
                    if (!vResult.IsValid) break;
                    vResult = PosDeviceXDeviceConditionsDo.Insert(vDevice, t, pConnInfo);
                }
                return vResult;
            }, "UPDATE_SUCCESSFULLY");
        }
    }
}
