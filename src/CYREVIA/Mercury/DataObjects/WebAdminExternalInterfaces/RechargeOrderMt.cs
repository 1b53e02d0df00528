/*
 * Runs paged, read-only queries over recharge order records. Each method picks one query text from
 * RechargeOrderMtQd and puts its filter values, converted to decimal, into a FieldList under the
 * column names. It passes that list to a SelectCommand, then runs ReturnData with the caller's
 * page and row count and stores the data in the OperationResult's ReturnObject. The methods share
 * no state and need no call order. Exceptions are caught and stored as OperationException, not
 * rethrown, so callers must check the result instead of relying on a catch.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Classe com os métodos de negócio das ocorrências de Pagamentos de Recarga.
    /// </summary>
    public static class RechargeOrderMt
    {
        /// <summary>
        /// Filters by a single order: OD_ID from pOrderMtValues is the only bound parameter, so the
        /// query returns only the rows of that order, one page at a time.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pOrderMtValues, int pPage, int pRowCount)
        {
            OperationResult result = new OperationResult();
            DataBase pDataBase;
            SelectCommand pCommand;
            FieldList fields = new FieldList();
            string rechargeOrderDtSQL;
            try
            {
                pDataBase = Instance.CreateDatabase(pConnInfo);
                rechargeOrderDtSQL = RechargeOrderMtQd.qRechargeOrderMtListByOrderMt;

                fields.Add(OrderMtTd._OD_ID.Name, pOrderMtValues[OrderMtTd._OD_ID].DBToDecimal());

                pCommand = new SelectCommand(rechargeOrderDtSQL);
                pCommand.Fields.AddRange(fields);
                // If any earlier step throws, this assignment is skipped and only
                // OperationException is set on the result.
                result.ReturnObject = pCommand.ReturnData(pDataBase, pPage, pRowCount);
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }


        /// <summary>
        /// Filters by issuer, CD_ID and card serial number together, using the reactivation query
        /// text.
        /// </summary>
        public static OperationResult GetExpiratedOrders(ConnectionInfo pConnInfo, DataFieldCollection pRechargeOrderValues, int pPage, int pRowCount)
        {
            OperationResult result = new OperationResult();
            DataBase pDataBase;
            SelectCommand pCommand;
            FieldList fields = new FieldList();
            string rechargeOrderDtSQL;
            try
            {
                pDataBase = Instance.CreateDatabase(pConnInfo);
                rechargeOrderDtSQL = RechargeOrderMtQd.qRechargeOrderMtReactivation;

                // All three keys are read from pRechargeOrderValues and bound under
                // RechargeOrderDtTd column names, so the caller must supply them under those same
                // keys.
                fields.Add(RechargeOrderDtTd._ISS_ID.Name, pRechargeOrderValues[RechargeOrderDtTd._ISS_ID].DBToDecimal());
                fields.Add(RechargeOrderDtTd._CD_ID.Name, pRechargeOrderValues[RechargeOrderDtTd._CD_ID].DBToDecimal());
                fields.Add(RechargeOrderDtTd._CRD_SNR.Name, pRechargeOrderValues[RechargeOrderDtTd._CRD_SNR].DBToDecimal());

                pCommand = new SelectCommand(rechargeOrderDtSQL);
                pCommand.Fields.AddRange(fields);
                result.ReturnObject = pCommand.ReturnData(pDataBase, pPage, pRowCount);
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        /// <summary>
        /// Takes the same three card filters as GetExpiratedOrders and binds them the same way, but
        /// runs the card history query.
        /// </summary>
        public static OperationResult OrderHistoryCardList(ConnectionInfo pConnInfo, DataFieldCollection pFilters, int pPage, int pRowCount)
        {
            OperationResult result = new OperationResult();
            DataBase pDataBase;
            SelectCommand pCommand;
            FieldList fields = new FieldList();
            string rechargeOrderDtSQL;

            try
            {
                pDataBase = Instance.CreateDatabase(pConnInfo);
                rechargeOrderDtSQL = RechargeOrderMtQd.qRechargeOrderHistoryCardList;

                fields.Add(RechargeOrderDtTd._ISS_ID.Name, pFilters[RechargeOrderDtTd._ISS_ID].DBToDecimal());
                fields.Add(RechargeOrderDtTd._CD_ID.Name, pFilters[RechargeOrderDtTd._CD_ID].DBToDecimal());
                fields.Add(RechargeOrderDtTd._CRD_SNR.Name, pFilters[RechargeOrderDtTd._CRD_SNR].DBToDecimal());


                pCommand = new SelectCommand(rechargeOrderDtSQL);
                pCommand.Fields.AddRange(fields);
                result.ReturnObject = pCommand.ReturnData(pDataBase, pPage, pRowCount);
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

    }
}
