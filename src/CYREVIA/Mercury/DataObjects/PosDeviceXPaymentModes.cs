/*
 * Lists the payment modes a POS device accepts, with each mode's short description, and inserts or
 * deletes those device/payment-mode links. Reads go through TableQuery.List; writes run
 * PosDeviceXPaymentModesDo inside TableQuery.Execute.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosDeviceXPaymentModesDo: the payment modes a POS device accepts.
    /// </summary>
    public static class PosDeviceXPaymentModes
    {
        /// <summary>
        /// Each link row is joined to its payment mode so the mode's short description comes back
        /// under the alias DESCRIPTION.
        /// </summary>
        private static readonly string qList = "SELECT PDPM.*, PPM." + PosPaymentModesTd._PPM_SHORTDESC.Name + " DESCRIPTION FROM " + PosDeviceXPaymentModesTd.TableName + " PDPM, " + PosPaymentModesTd.TableName
                                             + " PPM WHERE PDPM." + PosDeviceXPaymentModesTd._PPM_CODE.Name + " = PPM." + PosPaymentModesTd._PPM_CODE.Name;

        /// <summary>
        /// The active payment modes (PPM_CODE, DESCRIPTION).
        /// </summary>
        public static OperationResult PaymentModesList(ConnectionInfo pConnInfo)
        {
            DataFieldCollection vFilter = new DataFieldCollection();
            // Only modes whose PPM_STATUS equals the name of RegStatus.Active are returned.
            vFilter.Add(PosPaymentModesTd._PPM_STATUS, RegStatus.Active.ToString());
            return TableQuery.List(pConnInfo, "SELECT PPM." + PosPaymentModesTd._PPM_CODE.Name + ", PPM." + PosPaymentModesTd._PPM_SHORTDESC.Name + " DESCRIPTION FROM " + PosPaymentModesTd.TableName + " PPM WHERE 1 = 1", "PPM", vFilter, 0, 0);
        }

        /// <summary>
        /// Device/payment-mode links filtered by the key columns given (PD_CODE, PPM_CODE), with the payment mode's DESCRIPTION.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            // Only the primary-key fields of pFilterValues are passed on as filters, so any other
            // filter values the caller sends are ignored.
            return TableQuery.List(pConnInfo, qList, "PDPM", TableQuery.Only(pFilterValues, PosDeviceXPaymentModesTd.PKFields), pPage, pRowCount);
        }

        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            // The Do-level insert gets the transaction from TableQuery.Execute, together with the
            // connection.
            return TableQuery.Execute(pConnInfo, t => PosDeviceXPaymentModesDo.Insert(pValues, t, pConnInfo), "INSERT_SUCCESSFULLY");
        }

        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosDeviceXPaymentModesDo.Delete(t, pValues), "DELETE_SUCCESSFULLY");
        }
    }
}
