/*
 * Runs the recharge-order payment and status stored procedures, changes an order's status, writes
 * per-item card account credit rows when an order is released, and computes the order's admin tax.
 * Each static method takes an optional Transaction. When it is null, the method opens its own
 * transaction and commits or rolls it back itself; otherwise it only works inside the caller's
 * transaction and leaves commit or rollback to the caller. The main Update routine calls
 * ProcUpdRechargeStatus inside the same transaction, then reloads the order to drive item
 * cancellation and CARDACCOUNT inserts. RecalculeAdminTax only sets ROM_ADMINTAX in memory, so it
 * must run before UpdateAdminTax() if the stored value should reflect the current items and
 * settings.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    public sealed partial class Order : Base.Object
    {
        #region Public Methods

        /// <summary>
        /// Efetua o Processamento do pagamento de recarga pelo WEB-ADMIN
        /// </summary>
        /// <param name="p_PRV_ID">Identificador do prestador</param>
        /// <param name="p_ROM_TRANID">Identificador da transação (recarga) do pedido</param>
        /// <param name="p_PAYMENTVALUE">Valor pago</param>
        /// <param name="p_PAYMENTDATE">Data de pagamento</param>
        /// <param name="p_PAYMENTTYPE">Tipo de pagamenbto</param>
        /// <param name="p_CREDITDATE">Data de creditamento</param>
        /// <param name="p_PM_CODE">Código do modelo de pagamento</param>
        /// <param name="p_PD_CODE">Código do documento de pagamento</param>
        /// <param name="p_REGUSER">Usuário responsavel pela transação</param>
        /// <param name="p_RELEASEORDER">Flag para liberar o pedido</param>
        /// <param name="p_RSR_ID">Motivo para a transação</param>
        /// <param name="pMANUALPAYMENT">Identifica se o pagamento é automático ou manual</param>
        /// <param name="pFlagConsiderBilletValue">Processa o crédito com base no valor do boleto, ao invés do valor recebido</param>
        /// <param name="p_RPPD_DATA">Informação do Arquivo de Retorno</param>
        /// <param name="p_SP_ID">SPXPRV_ID que identifica o código rom_receiptnbr a ser utilizado na transação de pagamento</param>
        /// <param name="pTransaction">Transação corrente</param>
        /// <returns>Retorna um result com erro ou sucesso</returns>
        public static OperationResult ProcPaymentRechargeOrder(decimal p_PRV_ID, decimal p_ROM_TRANID, decimal p_PAYMENTVALUE,
            DateTime p_PAYMENTDATE, decimal? p_PAYMENTTYPE, DateTime p_CREDITDATE, decimal p_PM_CODE,
            decimal p_PD_CODE, string p_REGUSER, bool p_RELEASEORDER, decimal p_RSR_ID, int pMANUALPAYMENT,
            int pFlagConsiderBilletValue, string p_RPPD_DATA, decimal p_SP_ID, int pP_PROCESSFILEBANK, 
            Transaction pTransaction)
        {
            // True means the caller owns the transaction. It is set to false only when this method
            // creates the transaction, and only then does the method commit or roll back.
            var wTransaction = true;
            var wReturnObject = new OperationResult();
            IDataParameter wParameter;
            SqlQuery wCommand = null;
            var wParameters = new List<IDataParameter>();
            try
            {
                // A null transaction makes the call self-contained: a new transaction is opened on
                // a fresh database instance and closed by this method on every path.
                if (pTransaction == null)
                {
                    wTransaction = false;
                    pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                }

                // The procedure runs through SqlQuery bound to the transaction, so its writes
                // commit or roll back together with whatever else the caller did in that
                // transaction.
                wCommand = new SqlQuery(pTransaction, "WADM_PAYMENTRECHARGEORDER");

                // Parameter order matters: after execution the result code and message are read by
                // position, so P_RESULT must stay at index 1 and P_RESULT_MSG at index 2. A
                // parameter inserted ahead of them would make the outcome check read the wrong
                // values.
                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.UInt32;
                wParameter.ParameterName = "P_PROC_VERSION";
                wParameter.Direction = ParameterDirection.Input;
                wParameter.Value = "11001";
                wParameters.Add(wParameter);

                // Output result code, pre-set to 0 and overwritten by the procedure. The check
                // after execution decides success or failure from it.
                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Int32;
                wParameter.ParameterName = "P_RESULT";
                wParameter.Direction = ParameterDirection.Output;
                wParameter.Value = 0;
                wParameters.Add(wParameter);

                // The Size of 2000 reserves room for the procedure's output message text, which
                // becomes the error message on failure.
                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)wParameter).Size = 2000;
                wParameter.ParameterName = "P_RESULT_MSG";
                wParameter.Direction = ParameterDirection.Output;
                wParameter.Value = String.Empty;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Number;
                wParameter.ParameterName = "P_PRV_ID";
                wParameter.Direction = ParameterDirection.Input;
                wParameter.Value = p_PRV_ID;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Number;
                wParameter.ParameterName = "P_ROM_TRANID";
                wParameter.Direction = ParameterDirection.Input;

                // A transaction id of -1 is a sentinel that is sent to the procedure as database
                // NULL instead of as a number.
                if (p_ROM_TRANID == -1)
                    wParameter.Value = DBNull.Value;
                else
                    wParameter.Value = p_ROM_TRANID;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Number;
                ((OracleParameter)wParameter).Size = 10;
                wParameter.ParameterName = "P_PAYMENTVALUE";
                wParameter.Direction = ParameterDirection.Input;
                wParameter.Value = p_PAYMENTVALUE;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.DateTime;
                wParameter.ParameterName = "P_PAYMENTDATE";
                wParameter.Direction = ParameterDirection.Input;
                wParameter.Value = p_PAYMENTDATE;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Number;
                wParameter.ParameterName = "P_PAYMENTTYPE";
                wParameter.Direction = ParameterDirection.Input;

                // A payment type with no value is sent as database NULL; otherwise its decimal
                // value is passed.
                if (p_PAYMENTTYPE.HasValue)
                    wParameter.Value = p_PAYMENTTYPE;
                else
                    wParameter.Value = DBNull.Value;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.DateTime;
                wParameter.ParameterName = "P_CREDITDATE";
                wParameter.Direction = ParameterDirection.Input;
                wParameter.Value = p_CREDITDATE;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Number;
                wParameter.ParameterName = "P_PM_CODE";
                wParameter.Direction = ParameterDirection.Input;
                wParameter.Value = p_PM_CODE;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Number;
                wParameter.ParameterName = "P_PD_CODE";
                wParameter.Direction = ParameterDirection.Input;
                wParameter.Value = p_PD_CODE;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)wParameter).Size = 20;
                wParameter.ParameterName = "P_REGUSER";
                wParameter.Direction = ParameterDirection.Input;
                // The user name is cut to 20 characters to fit the declared Size of 20; for
                // example, a 25-character login keeps only its first 20. A null user makes Length
                // throw, and the catch turns that into an error result.
                wParameter.Value = (p_REGUSER.Length > 20 ? p_REGUSER.Substring(0, 20) : p_REGUSER);
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Number;
                wParameter.ParameterName = "P_RELEASEORDER";
                wParameter.Direction = ParameterDirection.Input;
                // The release flag goes to the procedure as the number 1 for true and 0 for false.
                wParameter.Value = p_RELEASEORDER ? 1 : 0;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Number;
                wParameter.ParameterName = "P_RSR_ID";
                wParameter.Direction = ParameterDirection.Input;
                wParameter.Value = p_RSR_ID;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Number;
                wParameter.ParameterName = "P_MANUALPAYMENT";
                wParameter.Direction = ParameterDirection.Input;
                wParameter.Value = pMANUALPAYMENT;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Number;
                wParameter.ParameterName = "P_CONSIDERBILLETVALUE";
                wParameter.Direction = ParameterDirection.Input;
                wParameter.Value = pFlagConsiderBilletValue;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)wParameter).Size = 50;
                wParameter.ParameterName = "P_RPPD_DATA";
                wParameter.Direction = ParameterDirection.Input;
                wParameter.Value = p_RPPD_DATA;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Number;
                wParameter.ParameterName = "P_SP_ID";
                wParameter.Direction = ParameterDirection.Input;
                
                // Only a positive id is passed; zero or a negative value is sent as NULL.
                if (p_SP_ID > 0)
                    wParameter.Value = p_SP_ID;
                else
                    wParameter.Value = DBNull.Value;

                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Number;
                wParameter.ParameterName = "P_PROCESSFILEBANK";
                wParameter.Direction = ParameterDirection.Input;
                wParameter.Value = pP_PROCESSFILEBANK;
                wParameters.Add(wParameter);

                // AddRange keeps the list order, which is the order the index-based reads after
                // execution depend on.
                wCommand.Parameters.AddRange(wParameters);

                wCommand.ExecuteNonQueryProc();

                // A result above zero means failure, except code 4, which is treated like success.
                // For example, result 3 stores 3 in ReturnObject, adds the procedure message and
                // rolls back a local transaction. Results 0, 4 or negative commit a local
                // transaction and return no errors.
                if ((Convert.ToDecimal(wCommand.Parameters[1].Value)) > 0 &&
                    (Convert.ToDecimal(wCommand.Parameters[1].Value)) != 4)
                {
                    wReturnObject.ReturnObject = wCommand.Parameters[1].Value;
                    wReturnObject.AddErrorMessage(wCommand.Parameters[2].Value.ToString());
                    if (!wTransaction) pTransaction.Rollback();
                }
                else
                {
                    // Commits only a transaction this method opened. A caller-supplied transaction
                    // stays open for the caller to finish.
                    if (!wTransaction) pTransaction.Commit();
                }

                // When the caller supplied the transaction, it must check this result before
                // committing, because a failed procedure call is reported here and not thrown.
                return wReturnObject;
            }
            catch (Exception e)
            {
                // Exceptions do not escape this method: they become an error message holding the
                // full exception text, and a local transaction is rolled back.
                if (!wTransaction) pTransaction.Rollback();
                wReturnObject.ErrorMessages.Add(e.ToString());
                return wReturnObject;
            }
        }

        /// <summary>
        /// Atualizar o status de um pedido
        /// </summary>
        /// <param name="pPRV_ID">ID do provider</param>
        /// <param name="pROM_TRANID">TranID da recarga</param>
        /// <param name="pROM_SEQNBR">Sequencial da recarga</param>
        /// <param name="pROM_STATUS">Novo status de recarga (Liberado, Cancelado, Excluido, etc)</param>
        /// <param name="pROM_REGUSER">Usuario da transação</param>
        /// <param name="pTransaction">Transação</param>
        /// <returns>Retorna um result com erro ou sucesso</returns>
        public static OperationResult ProcUpdRechargeStatus(decimal pPRV_ID, decimal pROM_TRANID,
            decimal pROM_SEQNBR, char pROM_STATUS, string pROM_REGUSER, Transaction pTransaction)
        {
            var wTransaction = true;
            var wReturnObject = new OperationResult();
            IDataParameter wParameter;
            SqlQuery wCommand = null;
            var wParameters = new List<IDataParameter>();
            try
            {
                if (pTransaction == null)
                {
                    wTransaction = false;
                    pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                }

                // Same pattern as the payment call, with WADM_UPD_RECHARGEORDERSTATUS. The first
                // three parameters again hold version, result code and message at indexes 0 to 2.
                wCommand = new SqlQuery(pTransaction, "WADM_UPD_RECHARGEORDERSTATUS");

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.UInt32;
                wParameter.ParameterName = "P_PROC_VERSION";
                wParameter.Direction = ParameterDirection.Input;
                wParameter.Value = "11001";
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Int32;
                wParameter.ParameterName = "P_RESULT";
                wParameter.Direction = ParameterDirection.Output;
                wParameter.Value = 0;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)wParameter).Size = 2000;
                wParameter.ParameterName = "P_RESULT_MSG";
                wParameter.Direction = ParameterDirection.Output;
                wParameter.Value = String.Empty;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Number;
                wParameter.ParameterName = "P_PRV_ID";
                wParameter.Direction = ParameterDirection.Input;
                wParameter.Value = pPRV_ID;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Number;
                wParameter.ParameterName = "P_ROM_TRANID";
                wParameter.Direction = ParameterDirection.Input;
                // Unlike the payment call, the transaction id is passed as-is, with no -1 to NULL
                // mapping.
                wParameter.Value = pROM_TRANID;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.Number;
                wParameter.ParameterName = "P_ROM_SEQNBR";
                wParameter.Direction = ParameterDirection.Input;
                wParameter.Value = pROM_SEQNBR;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)wParameter).Size = 1;
                wParameter.ParameterName = "P_ROM_STATUS";
                wParameter.Direction = ParameterDirection.Input;
                // The new status travels as a single character; Update builds it by casting the
                // OrderStatusType value to its character code.
                wParameter.Value = pROM_STATUS;
                wParameters.Add(wParameter);

                wParameter = wCommand.DataBase.CreateParameter();
                ((OracleParameter)wParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)wParameter).Size = 20;
                wParameter.ParameterName = "P_ROM_REGUSER";
                wParameter.Direction = ParameterDirection.Input;
                // Same 20-character truncation as the payment user parameter, matching the
                // declared Size.
                wParameter.Value = (pROM_REGUSER.Length > 20 ? pROM_REGUSER.Substring(0, 20) : pROM_REGUSER);
                wParameters.Add(wParameter);

                wCommand.Parameters.AddRange(wParameters);

                wCommand.ExecuteNonQueryProc();

                // Here any positive result code is a failure, with no exception for code 4. For
                // example, result 1 returns the procedure message as an error and rolls back a
                // local transaction, while 0 commits it.
                if ((Convert.ToDecimal(wCommand.Parameters[1].Value)) > 0)
                {
                    wReturnObject.ReturnObject = wCommand.Parameters[1].Value;
                    wReturnObject.AddErrorMessage(wCommand.Parameters[2].Value.ToString());
                    if (!wTransaction) pTransaction.Rollback();
                }
                else
                {
                    if (!wTransaction) pTransaction.Commit();
                }

                return wReturnObject;
            }
            catch (Exception e)
            {
                // As in the payment call, an exception is turned into an error result instead of
                // being rethrown.
                if (!wTransaction) pTransaction.Rollback();
                wReturnObject.ErrorMessages.Add(e.ToString());
                return wReturnObject;
            }
        }

        /// <summary>
        ///     Add it or Update it the Order information.
        /// </summary>
        /// <param name="pOrder">Order to add/update.</param>
        /// <param name="pREGUSER">User that is executing this method.</param>
        /// <param name="pOrderStatusType">Order Status Type to update.</param>
        /// <returns>Returns the String.Empty if succeed. Otherwise must redirect. Case redirect this method returns the error message.</returns>
        public static String Update(Order pOrder, String pREGUSER, OrderStatusType pOrderStatusType)
        {
            // Passing a null transaction makes Update open, commit and roll back its own
            // transaction.
            return Update(null, pOrder, pREGUSER, pOrderStatusType);
        }

        /// <summary>
        ///     Add it or Update it the Order information and informs a transaction to compose this one.
        /// </summary>
        /// <param name="pTransaction">Transaction that will contains this method</param>
        /// <param name="pOrder">Order to add/update.</param>
        /// <param name="pREGUSER">User that is executing this method.</param>
        /// <param name="pOrderStatusType">Order Status Type to update.</param>
        /// <returns>
        ///     Returns the String.Empty if succeed. Otherwise must redirect. Case redirect this method returns the error
        ///     message.
        /// </returns>
        public static String Update(Transaction pTransaction, Order pOrder, String pREGUSER,
            OrderStatusType pOrderStatusType)
        {
            // Defaults to a non-transfer order, so any CARDACCOUNT rows are written with the plain
            // credit ATT_ID.
            return Update(pTransaction, pOrder, pREGUSER, pOrderStatusType, false);
        }

        /// <summary>
        ///     Add it or Update it the Order information and informs a transaction to compose this one.
        /// </summary>
        /// <param name="pTransaction">Transaction that will contains this method</param>
        /// <param name="pOrder">Order to add/update.</param>
        /// <param name="pREGUSER">User that is executing this method.</param>
        /// <param name="pOrderstatustype">Order Status Type to update.</param>
        /// <returns>
        ///     Returns the String.Empty if succeed. Otherwise must redirect. Case redirect this method returns the error
        ///     message.
        /// </returns>
        public static String Update(Transaction pTransaction, Order pOrder, String pREGUSER,
            OrderStatusType pOrderstatustype, bool isTransferOrder)
        {
            // Per-item sequence numbers: the card image application sequence found by query, and
            // the next card account sequence derived from it.
            decimal wCAC_SEQNBR, wTEMP_CIAPP_SEQNBR;
            decimal lTEMP_RI_ID = 0;
            decimal wROM_VALUE = 0;
            // Decides for each item whether a CARDACCOUNT credit row is inserted. It is recomputed
            // for every item.
            Boolean wUpdateCardAccount = false;
            Card wCard;
            OperationResult wOperationResult;

            Base.Logger.LogInfo(
                "--------------------------------------------------------------------------------------------------");
            Base.Logger.LogInfo("Atualizando pedido: " + " {PRV_ID} = " +
                                pOrder._ProviderID + " {ROM_TRAN_ID} = " + pOrder._TransacionID + " {ROM_SEQNBR} = " +
                                pOrder._SequenceID);
            // The transaction is opened before the try block, so a failure while creating it
            // propagates directly instead of being wrapped below.
            var wTransaction = true;
            if (pTransaction == null)
            {
                wTransaction = false;
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                Base.Logger.LogInfo("Iniciando transação local");
            }

            try
            {
                // The truncated user name is used both in the status procedure call and for the
                // rest of the routine.
                if (pREGUSER.Length > 20) pREGUSER = pREGUSER.Substring(0, 20);

                // The status is logged and sent as a character made from the enum's integer value,
                // so each OrderStatusType member's value is its status code character.
                Base.Logger.LogInfo(
                    "Atualizando RECHARGEORDERMT com novo status " + (Char)(Int32)pOrderstatustype);
                // The order is loaded before the status change, so vOrderAtu keeps the previous
                // status. The release check below uses it to skip card account generation for an
                // order that was already Released, so credits are not written twice.
                var vOrderAtu = new Order(pOrder.ROM_RECEIPTNBR, pTransaction);

                // The status change runs in the same transaction. A failed result is not thrown
                // here; it is checked after the optional item work and then thrown so that a local
                // transaction rolls back.
                wOperationResult = Order.ProcUpdRechargeStatus(pOrder.ProviderID, pOrder._TransacionID,
                    pOrder._SequenceID, (Char)(Int32)pOrderstatustype, pREGUSER, pTransaction);

                // Reloaded after the status update, inside the transaction, so it reflects the new
                // state. Its ProviderID, TransactionID and SequenceID become the CARDACCOUNT keys,
                // and its items are the ones cancelled.
                var vOrder = new Order(pOrder.ROM_RECEIPTNBR, pTransaction);

                // All item and card account work runs only when the status procedure reported
                // success.
                if (wOperationResult.IsValid)
                {
                    // Item cancellation on delete is switched on only when RMITENSONORDERCANCEL is
                    // exactly "1". Each item then receives the Cancel status as the decimal text
                    // of its enum value.
                    if (SystemParameters.RMITENSONORDERCANCEL == "1" && pOrderstatustype == OrderStatusType.Deleted)
                    {
                        var vItems = vOrder.GetItems(pTransaction);
                        foreach (OrderItem vItem in vItems)
                        {
                            vItem.UpdateStatusItem(pTransaction,
                                Convert.ToInt32(OrderItemStatusType.Cancel).ToString());
                        }
                    }

                    if (vOrderAtu.status != OrderStatusType.Released)
                    {
                        // The items to release come from the caller's order object, not from the
                        // reloaded one.
                        var wItems = pOrder.GetItemsToRelease(pTransaction);

                        // Setting ORDRELNOTADDCRDACC to "1" turns off card account generation
                        // entirely; any other value allows it.
                        if (Settings.ReturnSPValue("ORDRELNOTADDCRDACC", "VTWEB") != "1")
                        {
                            // Credit rows are generated only when the new status is Released or
                            // PayRelease; other status changes only update the status.
                            if (pOrderstatustype == OrderStatusType.Released ||
                                pOrderstatustype == OrderStatusType.PayRelease)
                            {
                                Base.Logger.LogInfo("..Gerar CARDACCOUNT para os itens do pedido");

                                foreach (OrderItem wItem in wItems)
                                {
                                    Base.Logger.LogInfo(
                                        "...Processando registro:" + " {RI_ID} = " + wItem.RI_ID + " {CardCode} = " +
                                        wItem.CardCode + " {APP_ID} = " + wItem.APP_ID);
                                    Base.Logger.LogInfo("{lTEMP_RI_ID} = " + lTEMP_RI_ID);

                                    // The card is loaded by the item's card code, and its image is
                                    // attached because the image supplies CI_ID for every lookup,
                                    // update and insert below.
                                    wCard = new Card(wItem.CardCode, pTransaction);
                                    wCard.Image = new CardImage(wCard, pTransaction);

                                    // Looks up the card image application sequence for this user,
                                    // image and application. An exception here is not caught
                                    // locally, so it aborts the whole update.
                                    var vCommand = new SelectCommand(gQUERYGETCIAP);
                                    vCommand.Fields.Add(new DBItem("USR_ID", wCard.USR_ID));
                                    vCommand.Fields.Add(new DBItem("CI_ID", wCard.Image.CI_ID));
                                    vCommand.Fields.Add(new DBItem("APP_ID", wItem.APP_ID));

                                    wTEMP_CIAPP_SEQNBR = Convert.ToDecimal(vCommand.ReturnScalar(pTransaction));
                                    // The default of 1 is what remains when the card account
                                    // lookup below throws.
                                    wCAC_SEQNBR = 1;

                                    Base.Logger.LogInfo(
                                        "...Identifica sequencial para {CIAPP_SEQNBR} = " +
                                        wTEMP_CIAPP_SEQNBR);

                                    // The next card account sequence is the scalar returned by the
                                    // lookup plus one. For example, a return of 5 gives 6. A null
                                    // reference converts to 0 and gives 1, while DBNull or any
                                    // other exception makes Convert or the query throw, and the
                                    // empty catch leaves the default of 1.
                                    try
                                    {
                                        var wCommand = new SelectCommand(gQUERYGETCAC);
                                        wCommand.Fields.Add("USR_ID", wCard.USR_ID);
                                        wCommand.Fields.Add("CI_ID", wCard.Image.CI_ID);
                                        wCommand.Fields.Add("APP_ISS_ID", wItem.ISS_ID);
                                        wCommand.Fields.Add("APP_ID", wItem.APP_ID);
                                        wCommand.Fields.Add("CIAPP_SEQNBR", wTEMP_CIAPP_SEQNBR);
                                        wCommand.Fields.Add("ISS_ID", wCard.Issuer.ISS_ID);
                                        wCommand.Fields.Add("CD_ID", wCard.Design.CD_ID);
                                        wCommand.Fields.Add("CRD_SNR", wCard.CRD_SNR);

                                        wCAC_SEQNBR = Convert.ToDecimal(wCommand.ReturnScalar(pTransaction));
                                        wCAC_SEQNBR++;

                                        Base.Logger.LogInfo(
                                            "...Identifica sequencial para {CAC_SEQNBR} = " +
                                            wCAC_SEQNBR);
                                    }
                                    catch
                                    {
                                        // DO NOTHING!
                                    }

                                    Base.Logger.LogInfo("...Atualizando CARDSXUSERSXAPPLICATIONS.");

                                    // The chosen card account sequence is stored on the matching
                                    // CARDSXUSERSXAPPLICATIONS row before any CARDACCOUNT insert.
                                    // This update runs even when the insert below is skipped.
                                    var vUpdCommand =
                                        new UpdateCommand("CARDSXUSERSXAPPLICATIONS");

                                    vUpdCommand.Fields.Add(new DBItem("CRDUSRAPP_CACSEQNBR", wCAC_SEQNBR));

                                    // Each <<NAME placeholder is bound by the Conditions entry
                                    // with the same name, so the eight names in this text and in
                                    // the Add calls must match.
                                    vUpdCommand.Condition =
                                        @" WHERE USR_ID = <<USR_ID 
                                        AND CI_ID = <<CI_ID 
                                        AND APP_ISS_ID = <<APP_ISS_ID 
                                        AND APP_ID = <<APP_ID 
                                        AND CIAPP_SEQNBR = <<CIAPP_SEQNBR 
                                        AND ISS_ID = <<ISS_ID 
                                        AND CD_ID = <<CD_ID 
                                        AND CRD_SNR = <<CRD_SNR";

                                    vUpdCommand.Conditions.Add("USR_ID", wCard.USR_ID);
                                    vUpdCommand.Conditions.Add("CI_ID", wCard.Image.CI_ID);
                                    vUpdCommand.Conditions.Add("APP_ISS_ID", wItem.ISS_ID);
                                    vUpdCommand.Conditions.Add("APP_ID", wItem.APP_ID);
                                    vUpdCommand.Conditions.Add("CIAPP_SEQNBR", wTEMP_CIAPP_SEQNBR);
                                    vUpdCommand.Conditions.Add("ISS_ID", wCard.Issuer.ISS_ID);
                                    vUpdCommand.Conditions.Add("CD_ID", wCard.Design.CD_ID);
                                    vUpdCommand.Conditions.Add("CRD_SNR", wCard.CRD_SNR);
                                    vUpdCommand.Execute(pTransaction);

                                    Base.Logger.LogInfo(
                                        "...CARDSXUSERSXAPPLICATIONS atualizada com sucesso.");

                                    // An RI_ID of 0 or -1 means there is no recharge info, and the
                                    // credit row is always inserted. Otherwise it is inserted only
                                    // when both the external card serial and the external product
                                    // id on the recharge info are 0.
                                    if (wItem.RI_ID != -1 && wItem.RI_ID != 0)
                                    {
                                        var vRI = new RechargeInfo(wItem.RI_ID, pTransaction);
                                        wUpdateCardAccount = vRI.RI_EXTERNALCRDINTSNR == 0 &&
                                                             vRI.RI_EXTERNALPRODUCTID == 0;
                                    }
                                    else
                                        wUpdateCardAccount = true;

                                    if (wUpdateCardAccount)
                                    {
                                        Base.Logger.LogInfo("...Inserindo registro na CARDACCOUNT.");

                                        // The insert uses the same eight key columns as the update
                                        // above plus CAC_SEQNBR, so the new row carries the
                                        // sequence just stored on the application row.
                                        var vInsCommand = new InsertCommand("CARDACCOUNT");
                                        vInsCommand.Fields.Add(new DBItem("ISS_ID", wCard.Issuer.ISS_ID));
                                        vInsCommand.Fields.Add(new DBItem("CD_ID", wCard.Design.CD_ID));
                                        vInsCommand.Fields.Add(new DBItem("CRD_SNR", wCard.CRD_SNR));
                                        vInsCommand.Fields.Add(new DBItem("USR_ID", wCard.USR_ID));
                                        vInsCommand.Fields.Add(new DBItem("CI_ID", wCard.Image.CI_ID));
                                        vInsCommand.Fields.Add(new DBItem("APP_ISS_ID", wItem.ISS_ID));
                                        vInsCommand.Fields.Add(new DBItem("APP_ID", wItem.APP_ID));
                                        vInsCommand.Fields.Add(new DBItem("CIAPP_SEQNBR", wTEMP_CIAPP_SEQNBR));
                                        vInsCommand.Fields.Add(new DBItem("CAC_SEQNBR", wCAC_SEQNBR));

                                        if (isTransferOrder)
                                            vInsCommand.Fields.Add(new DBItem("ATT_ID", 2)); // Credit Transfer
                                        else
                                            vInsCommand.Fields.Add(new DBItem("ATT_ID", 3)); // Credit

                                        vInsCommand.Fields.Add(new DBItem("CAC_TYPE", 'C'));
                                        // The transaction date is the server's local clock at
                                        // insert time, not a date passed in by the caller.
                                        vInsCommand.Fields.Add(new DBItem("CAC_TRANDATE", DateTime.Now));
                                        vInsCommand.Fields.Add(new DBItem("CAC_TRANVALUE", wItem.ROD_CREDITS));
                                        vInsCommand.Fields.Add(new DBItem("CAC_STATUS", 'O'));
                                        // CAC_KEY1 to CAC_KEY3 identify the order from the
                                        // reloaded copy, and CAC_KEY4 identifies the item within
                                        // it.
                                        vInsCommand.Fields.Add(new DBItem("CAC_KEY1", vOrder.ProviderID));
                                        vInsCommand.Fields.Add(new DBItem("CAC_KEY2", vOrder.TransactionID));
                                        vInsCommand.Fields.Add(new DBItem("CAC_KEY3", vOrder.SequenceID));
                                        vInsCommand.Fields.Add(new DBItem("CAC_KEY4", wItem.ROD_SEQNBR));

                                        // CAC_KEY5 is written only for a nonzero credit transfer
                                        // id; otherwise the column is left out of the insert.
                                        if (pOrder.CreditTransferID != 0)
                                            vInsCommand.Fields.Add(new DBItem("CAC_KEY5", pOrder.CreditTransferID));

                                        wROM_VALUE = wROM_VALUE + wItem.ROD_CREDITS;

                                        vInsCommand.Execute(pTransaction);

                                        Base.Logger.LogInfo("...CARDACCOUNT inserida com sucesso.");
                                    }
                                }
                            }
                        }
                    }
                }

                // Turns a failed status procedure into an exception, so the catch below rolls back
                // a local transaction. The procedure's messages go into the text.
                if (!wOperationResult.IsValid)
                    throw new Exception("Erro ao atualizar status do pedido: " + wOperationResult.GetFullErrorMessages());

                // Commits only a transaction opened here. With a caller transaction, the status
                // change, item cancellations and card account rows stay pending until the caller
                // commits.
                if (!wTransaction)
                {
                    Base.Logger.LogInfo("Commit transação.");
                    pTransaction.Commit();
                    Base.Logger.LogInfo("Commit com sucesso.");
                }

                Base.Logger.LogInfo(
                    "--------------------------------------------------------------------------------------------------");
                // Every failure path ends in an exception rather than a returned message, so when
                // this method returns, the value is always an empty string.
                return string.Empty;
            }
            catch (Exception e)
            {
                // Rolls back only a local transaction. A caller who supplied one must roll it back
                // itself, since the writes made so far remain in it.
                if (!wTransaction)
                {
                    Base.Logger.LogInfo("Rollback transação.");
                    pTransaction.Rollback();
                    Base.Logger.LogInfo("Rollback com sucesso.");
                    Base.Logger.LogInfo(
                        "--------------------------------------------------------------------------------------------------");
                }

                // The original exception, including a failed status procedure, is kept as the
                // inner exception of this one.
                throw new Exception("Erro ao inserir uma nova linha para o Pedido", e);
            }
        }


        /// <summary>
        /// This method is responsible to calculate the admin tax for this order.
        /// </summary>
        /// <returns>The calculated admin tax.</returns>
        public decimal RecalculeAdminTax()
        {
            // Stays 0 unless the settings below enable a tax, so with admin tax disabled the
            // order's tax becomes 0.
            decimal wAdminTax = 0;
            decimal wRomValue = 0;
            decimal prvAdminTax = 0;
            decimal prvMinAdminTax = 0;
            try
            {
                // The tax base is the order's current balance from ReturnBalance, and the rate and
                // minimum come from the order's provider.
                wRomValue = ReturnBalance();
                prvAdminTax = provider.PRV_ADMINTAX;
                prvMinAdminTax = provider.PRV_MINADMINTAX;

                // Any admin tax is applied only when DISABLEROMADMINTAX is exactly "0"; any other
                // value leaves the tax at 0.
                if (Settings.ReturnSPValue("DISABLEROMADMINTAX", "VTWEB") == "0")
                {
                    // Percentage tax with a floor. For example, a balance of 1000 at a rate of 2
                    // gives 20; with a minimum of 25 the tax is 25, and with a minimum of 10 it
                    // stays 20.
                    if (Settings.ReturnSPValue("PRVADMINTAX", "VTWEB") == "1")
                    {
                        if (wRomValue*(prvAdminTax/100) < prvMinAdminTax)
                        {
                            wAdminTax = prvMinAdminTax;
                        }
                        else
                        {
                            wAdminTax = (wRomValue*(prvAdminTax/100));
                        }
                    }

                    // When USEORDERCARDTAX is "1", the per-item tax replaces any percentage result
                    // rather than adding to it. For example, 3 items at a setting of 1.50 give
                    // 4.50.
                    if (Settings.ReturnSPValue("USEORDERCARDTAX", "VTWEB") == "1")
                    {
                        // The ORDERCARDTAX text is parsed with Convert.ToDecimal under the current
                        // culture. A non-numeric value throws, and that error is wrapped below.
                        wAdminTax = Items.CountList()*Convert.ToDecimal(Settings.ReturnSPValue("ORDERCARDTAX", "VTWEB"));
                    }
                }

                // Only the in-memory field is set; nothing is written to the database until
                // UpdateAdminTax runs.
                ROM_ADMINTAX = wAdminTax;

                return wAdminTax;
            }
            catch (Exception e)
            {
                // Any failure, including a missing provider or an unparsable setting, is rethrown
                // with the original exception as its inner exception.
                throw new Exception("Erro ao recalcular taxa administrativa", e);
            }
        }

        /// <summary>
        /// This method is responsible to update the rom adminTax field.
        /// </summary>
        public void UpdateAdminTax()
        {
            // Writes whatever ROM_ADMINTAX currently holds, so call RecalculeAdminTax first if the
            // value must match the current balance, items and settings.
            UpdateAdminTax(ROM_ADMINTAX);
        }

        #endregion Public Methods
    }
}
