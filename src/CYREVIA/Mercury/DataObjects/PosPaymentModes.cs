using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosPaymentModesDo: POS payment modes and the devices that accept each.
    /// </summary>
    public static class PosPaymentModes
    {
        private static readonly string qList = "SELECT * FROM " + PosPaymentModesTd.TableName + " PPM WHERE 1 = 1";

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Filters by code and status; the descriptions match anywhere in the text.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return TableQuery.List(pConnInfo, qList, "PPM", pFilterValues, pPage, pRowCount, PosPaymentModesTd._PPM_SHORTDESC, PosPaymentModesTd._PPM_LONGDESC);
        }

        /// <summary>
        /// Inserts the payment mode, then one device link per row with the new PPM_CODE (and the mode's
        /// registration user and date). The first child result returns the new code.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues, List<DataFieldCollection> pDevices)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vMode = PosPaymentModesDo.Insert(pValues, t, pConnInfo);
                if (vMode.IsValid)
                    InsertDevices(t, vMode, vMode.ReturnObject, pValues, pDevices);
                return vMode;
            }, "INSERT_SUCCESSFULLY");
        }

        /// <summary>
        /// Updates the payment mode and replaces its device links by the given rows.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues, List<DataFieldCollection> pDevices)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vMode = PosPaymentModesDo.Update(t, pValues);
                if (vMode.IsValid)
                {
                    vMode.ChildOperationResults.Add(PosDeviceXPosPaymentModesDo.Delete(t, pValues));
                    if (vMode.IsValid)
                        InsertDevices(t, vMode, pValues[PosPaymentModesTd._PPM_CODE], pValues, pDevices);
                }
                return vMode;
            }, "UPDATE_SUCCESSFULLY");
        }

        /// <summary>
        /// Deletes the payment mode's device links, then the payment mode.
        /// </summary>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vLinks = PosDeviceXPosPaymentModesDo.Delete(t, pValues);
                if (vLinks.IsValid)
                    vLinks.ChildOperationResults.Add(PosPaymentModesDo.Delete(t, pValues));
                return vLinks;
            }, "DELETE_SUCCESSFULLY");
        }

        private static void InsertDevices(Transaction pTransaction, OperationResult pResult, object pCode, DataFieldCollection pMode, List<DataFieldCollection> pDevices)
        {
            foreach (DataFieldCollection vDevice in pDevices)
            {
                vDevice[PosDeviceXPosPaymentModesTd._PPM_CODE] = pCode;
                if (!vDevice.ContainsKey(PosDeviceXPosPaymentModesTd._PDPM_REGUSER) && pMode.ContainsKey(PosPaymentModesTd._PPM_REGUSER))
                    vDevice.Add(PosDeviceXPosPaymentModesTd._PDPM_REGUSER, pMode[PosPaymentModesTd._PPM_REGUSER]);
                if (!vDevice.ContainsKey(PosDeviceXPosPaymentModesTd._PDPM_REGDATE) && pMode.ContainsKey(PosPaymentModesTd._PPM_REGDATE))
                    vDevice.Add(PosDeviceXPosPaymentModesTd._PDPM_REGDATE, pMode[PosPaymentModesTd._PPM_REGDATE]);
                pResult.ChildOperationResults.Add(PosDeviceXPosPaymentModesDo.Insert(pTransaction, vDevice));
                if (!pResult.IsValid) return;
            }
        }
    }
}
