using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosDeviceXReceiptDo: the receipts linked to a POS device, and delete of a link.
    /// </summary>
    public static class PosDeviceXReceipt
    {
        private static readonly string qList = "SELECT PDR.*, PR." + PosReceiptTd._PR_DESC.Name + ", PD." + PosDeviceTd._PD_DESC.Name + " FROM " + PosDeviceXReceiptTd.TableName + " PDR, " + PosReceiptTd.TableName
                                             + " PR, " + PosDeviceTd.TableName + " PD WHERE PDR." + PosDeviceXReceiptTd._PR_CODE.Name + " = PR." + PosReceiptTd._PR_CODE.Name
                                             + " AND PDR." + PosDeviceXReceiptTd._PD_CODE.Name + " = PD." + PosDeviceTd._PD_CODE.Name;

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Links filtered by the key columns given (PD_CODE, PR_CODE), with the receipt's PR_DESC.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return TableQuery.List(pConnInfo, qList, "PDR", TableQuery.Only(pFilterValues, PosDeviceXReceiptTd.PKFields), pPage, pRowCount);
        }

        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosDeviceXReceiptDo.Delete(t, pValues), "DELETE_SUCCESSFULLY");
        }

        /// <summary>
        /// Inserts every link row of pLinks in one transaction.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, List<DataFieldCollection> pLinks)
        {
            return TableQuery.Execute(pConnInfo, t => InsertAll(t, pConnInfo, pLinks, new OperationResult()), "INSERT_SUCCESSFULLY");
        }

        /// <summary>
        /// Replaces the links of the receipt pKey (PR_CODE) by the rows of pLinks, in one transaction.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pKey, List<DataFieldCollection> pLinks)
        {
            return TableQuery.Execute(pConnInfo, t => InsertAll(t, pConnInfo, pLinks, PosDeviceXReceiptDo.Delete(t, pKey)), "UPDATE_SUCCESSFULLY");
        }

        private static OperationResult InsertAll(Transaction pTransaction, ConnectionInfo pConnInfo, List<DataFieldCollection> pLinks, OperationResult pResult)
        {
            foreach (DataFieldCollection vLink in pLinks)
            {
                if (!pResult.IsValid) break;
                pResult = PosDeviceXReceiptDo.Insert(vLink, pTransaction, pConnInfo);
            }
            return pResult;
        }

        /// <summary>
        /// The active receipts (PR_CODE, PR_DESC) a device can be linked to.
        /// </summary>
        public static OperationResult ReceiptList(ConnectionInfo pConnInfo)
        {
            DataFieldCollection vFilter = new DataFieldCollection();
            vFilter.Add(PosReceiptTd._PR_STATUS, RegStatus.Active);
            return TableQuery.List(pConnInfo, "SELECT PR." + PosReceiptTd._PR_CODE.Name + ", PR." + PosReceiptTd._PR_DESC.Name + " FROM " + PosReceiptTd.TableName + " PR WHERE 1 = 1", "PR", vFilter, 0, 0);
        }

        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosDeviceXReceiptDo.Insert(pValues, t, pConnInfo), "INSERT_SUCCESSFULLY");
        }

        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosDeviceXReceiptDo.Update(t, pValues), "UPDATE_SUCCESSFULLY");
        }
    }
}
