/*
 * Runs parameterized select queries against a database opened from the given ConnectionInfo. Each
 * method builds a FieldList of named parameters, attaches it to a SelectCommand over query text
 * taken from a query dictionary, and executes it. The two OperationResult methods bind only the
 * order id and return a paged table in ReturnObject, storing any exception in OperationException
 * instead of throwing. The existence check returns a plain bool.
 */
using System; 
using System.Collections.Generic; 
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    public class ScheduledPaymentsFileDt
    {
        #region "List"
        /// <summary>
        /// OD_ID is the only entry read from pOrderMtValues, and any others are ignored; pPage and
        /// pRowCount pass straight to ReturnData for paging.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pOrderMtValues, int pPage, int pRowCount)
        {
            DataBase lDataBase;
            SelectCommand lSelectCommand;
            FieldList lLocalFieldList = new FieldList();
            string query;
            OperationResult resultado = new OperationResult();
            try
            {
                lDataBase = pConnInfo.CreateDatabase();

                query = CardOrderMtQd.qCardOrderMtListByOrderMt;

                // Parameter names come from the table definitions' Name, so they must match the
                // placeholders in the query text. The value is converted with DBToDecimal before
                // binding.
                lLocalFieldList.Add(OrderMtTd._OD_ID.Name, pOrderMtValues[OrderMtTd._OD_ID].DBToDecimal());

                lSelectCommand = new SelectCommand(query);
                lSelectCommand.Fields.AddRange(lLocalFieldList);

                resultado.ReturnObject = lSelectCommand.ReturnData(lDataBase, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                resultado.OperationException = new SerializableException(ex);
            }
            return resultado;
        }

        /// <summary>
        /// Returns true when at least one row matches the given id with command 1 and status "S".
        /// Any exception, including a failed connection, yields false, so callers cannot tell an
        /// error from no match.
        /// </summary>
        public static bool ExistsCreatingFile(ConnectionInfo pConnInfo, double pSP_ID)
        {
            DataBase lDataBase;
            SelectCommand lSelectCommand;
            FieldList lLocalFieldList = new FieldList();
            try
            {
                lDataBase = pConnInfo.CreateDatabase();
                string query = ScheduledPaymentsFileDtQd.GetByScheduledPaymentTypeAndStatus;

                lLocalFieldList.Add(ScheduledPaymentsFileDtTd._SP_ID.Name, pSP_ID);
                lLocalFieldList.Add(ScheduledPaymentsFileDtTd._SPFD_COMMAND.Name, 1);
                lLocalFieldList.Add(ScheduledPaymentsFileMtTd._SPFM_STATUS.Name, "S");

                lSelectCommand = new SelectCommand(query);
                lSelectCommand.Fields.AddRange(lLocalFieldList);
                return lSelectCommand.ReturnData(lDataBase).Rows.Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Follows the same flow as List with a different query text, binding only OD_ID.
        /// </summary>
        public static OperationResult GetRequesteInformation(ConnectionInfo pConnInfo, DataFieldCollection pOrderMtValues, int pPage, int pRowCount)
        {
            DataBase lDataBase;
            SelectCommand lSelectCommand;
            FieldList lLocalFieldList = new FieldList();
            string query;
            OperationResult resultado = new OperationResult();
            try
            {
                lDataBase = pConnInfo.CreateDatabase();

                query = CardOrderMtQd.qRequestInformation;

                lLocalFieldList.Add(OrderMtTd._OD_ID.Name, pOrderMtValues[OrderMtTd._OD_ID].DBToDecimal());

                lSelectCommand = new SelectCommand(query);
                lSelectCommand.Fields.AddRange(lLocalFieldList);

                resultado.ReturnObject = lSelectCommand.ReturnData(lDataBase, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                resultado.OperationException = new SerializableException(ex);
            }
            return resultado;
        }

        #endregion
    }
}
