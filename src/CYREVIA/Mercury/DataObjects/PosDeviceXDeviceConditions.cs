using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosDeviceXDeviceConditionsDo: the conditions linked to a POS device, the
    /// conditions that can be linked, insert and delete of a link.
    /// </summary>
    public static class PosDeviceXDeviceConditions
    {
        private static readonly string qList = "SELECT PDDC." + PosDeviceXDeviceConditionsTd._PD_CODE.Name + ", PDDC." + PosDeviceXDeviceConditionsTd._DC_ID.Name
                                             + ", DC." + DeviceConditionsTd._DC_DESC.Name + ", PD." + PosDeviceTd._PD_DESC.Name + " FROM " + PosDeviceXDeviceConditionsTd.TableName + " PDDC, " + DeviceConditionsTd.TableName
                                             + " DC, " + PosDeviceTd.TableName + " PD WHERE PDDC." + PosDeviceXDeviceConditionsTd._DC_ID.Name + " = DC." + DeviceConditionsTd._DC_ID.Name
                                             + " AND PDDC." + PosDeviceXDeviceConditionsTd._PD_CODE.Name + " = PD." + PosDeviceTd._PD_CODE.Name;

        private static readonly string qConditionList = "SELECT " + DeviceConditionsTd._DC_ID.Name + ", " + DeviceConditionsTd._DC_DESC.Name
                                                      + " FROM " + DeviceConditionsTd.TableName + " DC WHERE 1 = 1";

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Links filtered by PD_CODE / DC_ID, with the condition's DC_DESC; pages of PageSize rows
        /// (PageIndex 0 and PageSize 0: the whole DataTable).
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int PageIndex, int PageSize)
        {
            return TableQuery.List(pConnInfo, qList, "PDDC", pFilterValues, PageIndex, PageSize);
        }

        /// <summary>
        /// DC_ID and DC_DESC of every device condition, for the condition drop-down.
        /// </summary>
        public static OperationResult ConditionList(ConnectionInfo pConnInfo)
        {
            return TableQuery.List(pConnInfo, qConditionList, "DC", null, 0, 0);
        }

        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosDeviceXDeviceConditionsDo.Insert(pValues, t, pConnInfo), "INSERT_SUCCESSFULLY");
        }

        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosDeviceXDeviceConditionsDo.Delete(t, pValues), "DELETE_SUCCESSFULLY");
        }
    }
}
