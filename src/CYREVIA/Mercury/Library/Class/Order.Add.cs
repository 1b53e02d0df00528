/*
 * Creates and reads recharge orders. Properties hold header values, and several of them load data
 * from the database on demand: the payment type description, the item collection, the billet, the
 * invoice, the balance and the service fee. Add writes a new order. It allocates a per-provider
 * transaction ID and an unused receipt number, then inserts the RECHARGEORDERMT header, one
 * RECHARGEORDERMTXCONDITIONS row per code in CONDITIONS and one RECHARGEORDERDT row per item. It
 * may also insert a provider-condition row and post a provider balance entry. Add and
 * Update_Payment_Type share one pattern: with no transaction passed in, they open their own,
 * commit it on success and roll it back on failure. Otherwise commit and rollback are left to the
 * caller. ReleaseOrder stops orders that have items without cards, then either processes payment
 * or changes the status to PayRelease.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
namespace CYREVIA.Mercury.Library.Class
{
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Framework.IO;
    using CYREVIA.Framework.Math;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.Library;
    using CYREVIA.Mercury.Library.Base;
    using CYREVIA.Mercury.Library.Collections;
    using CYREVIA.TranGate;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using DataBase = CYREVIA.Mercury.Library.DataBase;
    using Object = System.Object;

    public sealed partial class Order : CYREVIA.Mercury.Library.Base.Object
    {

        #region Properties

        
        public DateTime DateValidity
        {
            get 
            {
                // The getter recomputes the value on every read as _MemoDate plus
                // _RVG_DAYSTORECHARGE days, so a value stored through the setter is replaced on
                // the next read. For example, a memo date of the 1st with 10 days gives the 11th.
                // RVG_DAY is what loads the day count.
                _DateValidity = _MemoDate.AddDays(_RVG_DAYSTORECHARGE);
                return this._DateValidity; 
            }
            set { this._DateValidity = value; }
        }


        public DateTime ExpirationDate
        {
            get { return _ExpirationDate; }
            set { _ExpirationDate = value; }
        }


        public OrderStatusType Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        public decimal COM_ID
        {
            get { return this._COM_ID; }
            set { this._COM_ID = value; }
        }
        public decimal COM_SEQNBR
        {
            get { return this._COM_SEQNBR; }
            set { this._COM_SEQNBR = value; }
        }
        public decimal? ROPT_ID
        {
            get { return this._ROPT_ID; }
            set { this._ROPT_ID = value; }
        }
        public decimal PM_CODE
        {
            get { return this._PM_CODE; }
            set { this._PM_CODE = value; }
        }
        public string PM_DESC
        {
            get { return this._PM_DESC; }
            set { this._PM_DESC = value; }
        }
        public decimal? PRVGRP_SEQNBR
        {
            get { return this._PRVGRP_SEQNBR; }
            set { this._PRVGRP_SEQNBR = value; }
        }
        public DateTime ROM_PAYMENTDATE
        {
            get { return this._ROM_PAYMENTDATE; }
            set { this._ROM_PAYMENTDATE = value; }
        }
        public decimal? USR_ID
        {
            get { return this._USR_ID; }
            set { this._USR_ID = value; }
        }

        public string ROPT_DESC
        {
            get
            {
                SelectCommand command;
                // "---" is returned when there is no payment type ID or it is zero. Otherwise the
                // description is queried from the database on every read and is not cached.
                string returnValue = "---";
                if (_ROPT_ID != null && ROPT_ID != 0)
                {
                    command = new SelectCommand(gQUERYRETURN_PAYMENTTYPE_DESC);
                    command.Fields.Add("ROPT_ID", _ROPT_ID.Value);
                    returnValue = command.ReturnScalar(DataBase.Instance.CreateDatabase()).ToString();
                }

                
                return returnValue;
            }
        }
      

        #region SPRC_ID

        /// <summary>
        /// Looks up a return-code row by external code and BK_ID. Any exception is swallowed and
        /// null is returned, so callers cannot tell "not found" from "query failed" and must check
        /// for null.
        /// </summary>
        public DataRow GetSprcId(decimal pBK_ID, string pExternalCode)
        {
            SelectCommand command;
            DataRow retValue = null;

            try
            {
                command = new SelectCommand(gQUERYRETURN_ERRORRETURNCODE);
                command.Fields.Add("SPRC_EXTERNALCODE", pExternalCode);
                command.Fields.Add("BK_ID", pBK_ID);

                retValue = command.ReturnDataRow(DataBase.Instance.CreateDatabase());
            }
            catch
            {

            }
            return retValue;
        }
        #endregion


        /// <summary>
        /// Define a transaction
        /// </summary>
        /// <param name="transaction"></param>
        public void SetOuterTransaction(Transaction transaction)
        {
            // Affects Items: once a transaction is set, every read of Items builds a fresh
            // collection inside that transaction instead of using the cached one.
            _OuterTransaction = transaction; 
        }

        /// <summary>
        /// Retornar todos os itens do pedido
        /// </summary>
        public OrderItemCollection Items { 
            get
            {
                // Without an outer transaction, the collection is built once and cached for later
                // reads. With one, it is rebuilt on each access. Add calls Items.CountList() on
                // every loop pass, so in that mode each call builds a new collection.
                if (_OuterTransaction == null)
                {
                    if (_Items == null)
                        _Items = new OrderItemCollection(this);
                }
                else
                    _Items = new OrderItemCollection(_OuterTransaction, this);

                return _Items;
            }
        }

        /// <summary>
        /// Getting the recharge order's Billet
        /// </summary>
        public Billet Billet
        {
            get
            {
                // The billet is built on first read. If the constructor throws, null is returned
                // and _Billet stays null, so the next read tries again. ReleaseOrder relies on
                // this null to choose its amount formula.
                if (_Billet == null)
                {
                    try
                    {
                        _Billet = new Billet(this);
                    }
                    catch
                    {
                        return null;
                    }
                }

                return _Billet;
            }
            set
            {
                _Billet = value;
            }
        }


        public Invoice Invoice
        {
            get
            {
                // Same lazy pattern as Billet: a failed Invoice construction yields null, and the
                // next read retries.
                if (_Invoice == null)
                {
                    try
                    {
                        _Invoice = new Invoice(this);
                    }
                    catch
                    {
                        return null;
                    }
                }

                return _Invoice;
            }
            set
            {
                _Invoice = value;
            }
        }

        public decimal ProviderID {
            get { return _ProviderID; }
            set { _ProviderID = value; }
        }

        public decimal ProviderIssID
        {
            get { return _ProviderIssID; }
            set { _ProviderIssID = value; }
        }

        public decimal CreditTransferID
        {
            get { return _CreditTransferID; }
            set { _CreditTransferID = value; }
        }

        /// <summary>
        /// If the recharge's balance value is different of zero, then return the value, if not the recharge balance will be calculated.
        /// </summary>
        public decimal Balance
        {
            get
            {
                // A stored balance of zero is treated as "not set", so ReturnBalance runs on every
                // read until a non-zero value is assigned. A real zero balance is never kept.
                if (_Balance == 0)
                {
                    return ReturnBalance();
                }
                else
                {
                    return _Balance;
                }
            }
            set { _Balance = value; }
        }

        /// <summary>
        /// If the recharge's servicee fee is different of zero, then return the value, if not the recharge service fee will be calculated.
        /// </summary>
        public decimal ServiceFee
        {
            get
            {
                // As with Balance, zero means "not set": ReturnServiceFee runs on each read while
                // the stored fee is zero.
                if (_ServiceFee == 0)
                {
                    return ReturnServiceFee();
                }
                else
                {
                    return _ServiceFee;
                }
            }
            set { _ServiceFee = value; }
        }

        public decimal PRV_ID_SRV
        {
            get { return _PRV_ID_SRV; }
            set { _PRV_ID_SRV = value; }
        }

        /// <summary>
        /// Condition codes that Add writes as one row each. Add iterates this list, so it must be
        /// non-null when Add runs.
        /// </summary>
        public List<int> CONDITIONS
        {
            get { return _CONDITIONS; }
            set { _CONDITIONS = value; }
        }

        public ScheduledPaymentsXRechTaxesDt ScheduledPaymentsXRechTaxesDt
        {
            get { return gScheduledPaymentsXRechTaxesDt; }
            set { gScheduledPaymentsXRechTaxesDt = value; }
        }

        #endregion

        public OrderItemCollection GetItems(Transaction pTransaction)
        {
            // Always builds a new collection within the given transaction, without caching and
            // without touching the Items cache.
            return new OrderItemCollection(pTransaction, this);
        }
        public OrderItemCollection GetItemsToRelease(Transaction pTransaction)
        {
            // Appends an extra filter to the item query that excludes detail rows whose status
            // column equals 7. The filter text has the form " AND <status column name> <> 7".
            return new OrderItemCollection(pTransaction, this, " AND " + TableDefinitions.RechargeOrderDtTd._ROD_STATUS.Name + " <> " + 7);
        }

        /// <summary>
        /// Retornar todos os itens do pedido.
        /// </summary>
        /// <param name="pPRV_ID"></param>
        /// <param name="pROM_TRANID"></param>
        /// <param name="pROM_SEQNBR"></param>
        /// <returns></returns>
        public OperationResult GetItems(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNBR, int pPage, int pRegsPerPage)
        {
            // Errors are not thrown here. They are stored in OperationException, and ReturnObject
            // holds the page of rows chosen by pPage and pRegsPerPage.
            OperationResult result = new OperationResult();

            try
            {
                SelectCommand command = new SelectCommand(gQueryGetItems);

                command.Fields.Add(TableDefinitions.RechargeOrderDtTd._PRV_ID.Name, pPRV_ID);
                command.Fields.Add(TableDefinitions.RechargeOrderDtTd._ROM_TRANID.Name, pROM_TRANID);
                command.Fields.Add(TableDefinitions.RechargeOrderDtTd._ROM_SEQNBR.Name, pROM_SEQNBR);

                result.ReturnObject = command.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pRegsPerPage);
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }

            return result;
        }


        /// <summary>
        /// Method that Return boleto a OverDue value
        /// </summary>
        /// <returns></returns>
        public decimal ReturnOverDueValue()
        {
            try
            {
                SelectCommand command;
                Object result;
                decimal returnValue = 0;


                // Queried by ProviderID and the order's transaction ID.
                command = new SelectCommand(gQUERYRETURNOVERDUEVALUE);
                command.Fields.Add("PRV_ID", ProviderID);
                command.Fields.Add("ROM_TRANID", _TransacionID);
                result = command.ReturnScalar(DataBase.Instance.CreateDatabase());
                // A missing or DBNull result gives 0 rather than an error. Any failure is wrapped
                // in a new exception that keeps the original as its inner exception.
                if (result != null && result != DBNull.Value)
                    returnValue = Convert.ToDecimal(result);


                return returnValue;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar a taxa de boleto atrasado", ex);
            }
        }

        /// <summary>
        /// Retorna o dia do Limite para o carregamento
        /// </summary>
        /// <param name="pRVG_ID"></param>
        /// <returns></returns>
        public int RVG_DAY(decimal pRVG_ID)
        {
            // Besides returning the day count, this stores the fetched row in Row and the count in
            // RVG_DAYSTORECHARGE. A DBNull column becomes 0.
            SelectCommand command = new SelectCommand(gQUERYRVG_DAYSTORECHARGE);
            command.Fields.Add("RVG_ID", pRVG_ID);
            Row = command.ReturnDataRow(DataBase.Instance.CreateDatabase());
            RVG_DAYSTORECHARGE = (Row["RVG_DAYSTORECHARGE"] == DBNull.Value ? 0 : Convert.ToInt32(Row["RVG_DAYSTORECHARGE"]));
            return RVG_DAYSTORECHARGE;
        }

        /// <summary>
        /// Passes a null transaction so Add creates, commits or rolls back its own. The boolean
        /// result of Add is discarded.
        /// </summary>
        public static void Add(Order pOrder, string pREGUSER)
        {
            Add(pOrder, pREGUSER, null);
        }
        public static bool Add(Order pOrder, string pREGUSER, Transaction pTransaction, DateTime? pExpirationDateBillet = null)
        {
            // Stays false unless the provider balance posting near the end runs and returns true.
            bool retValue = false;
            bool outerTransaction = true;
            decimal transactionID;
            decimal receiptNumber = 0;

            #region Transaction

            // No caller transaction was given, so this method owns the new one.
            // outerTransaction=false later tells the code to commit or roll it back here.
            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                outerTransaction = false;
            }

            #endregion

            #region Try Catch

            try
            {
                #region Get PREGUSER in 20 carac
                // Registration user values longer than 20 characters are cut to their first 20,
                // for example a 25-character name keeps characters 1 to 20. The shortened value is
                // used in every REGUSER column written below.
                if (pREGUSER.Length > 20)
                    pREGUSER = pREGUSER.Substring(0, 20);
                #endregion

                #region Obtendo o código transação
                // The next ROM_TRANID is computed within the PRV_ID scope and inside the
                // transaction, so transaction IDs are numbered per provider.
                transactionID = DataBase.Max.NextValue("RECHARGEORDERMT", "ROM_TRANID", pTransaction, new DBItemList("PRV_ID", pOrder.ProviderID));
                #endregion

                #region Inserindo o Pedido do Provedor XXXMT
                // The order object gets its new keys before any insert, and the header always uses
                // sequence 1, matching the ROM_SEQNBR values written below.
                pOrder.TransactionID = transactionID;
                 pOrder.SequenceID = 1;
                // Only used later to read the provider's card quantity for the provider-condition
                // row.
                Provider myProvider = new Provider(pOrder.ProviderID);

                //recupera o NSU
                receiptNumber = DataBase.Sequence.NextValue("ROM_RECEIPTNBR");

                // The sequence value may already exist in RECHARGEORDERMT. Each candidate is
                // counted through pTransaction, and the loop keeps drawing new sequence values
                // until the count is zero, so the receipt number inserted is unused as seen by
                // this transaction.
                SelectCommand selectNSU = new SelectCommand( "Select count(1) from rechargeordermt where rom_receiptnbr = >>ROM_RECEIPTNBR");
                selectNSU.Fields.Add("ROM_RECEIPTNBR", receiptNumber);
                //verifica se o NSU ja foi usado
                Object receiptNumberContRows = selectNSU.ReturnScalar(pTransaction);
                
                //pegar um novo NSU para gravar
                while (Convert.ToDecimal(receiptNumberContRows) > 0)
                {
                    receiptNumber = DataBase.Sequence.NextValue("ROM_RECEIPTNBR");

                    selectNSU = new SelectCommand("Select count(1) from rechargeordermt where rom_receiptnbr = >>ROM_RECEIPTNBR");
                    selectNSU.Fields.Add("ROM_RECEIPTNBR", receiptNumber);

                    receiptNumberContRows = selectNSU.ReturnScalar(pTransaction);
                }
                 
                InsertCommand insertCommand_RechargeOrderMt = new InsertCommand("RECHARGEORDERMT");

                insertCommand_RechargeOrderMt.Fields.Add("PRV_ID", pOrder.ProviderID);
                insertCommand_RechargeOrderMt.Fields.Add("ROM_TRANID", transactionID);
                insertCommand_RechargeOrderMt.Fields.Add("ROM_SEQNBR", 1);

                insertCommand_RechargeOrderMt.Fields.Add("ROM_TYPE", "VTW");
                insertCommand_RechargeOrderMt.Fields.Add("ROM_DATE", DateTime.Now);
                insertCommand_RechargeOrderMt.Fields.Add("ROM_REMOTEORDERDATE", DateTime.Now);
                insertCommand_RechargeOrderMt.Fields.Add("ROM_MEMODATE", pOrder.MemoDate);

                // DateTime.MinValue means no expiration date, and in that case the column is left
                // out of the insert.
                if (pOrder.ExpirationDate != DateTime.MinValue)
                    insertCommand_RechargeOrderMt.Fields.Add("ROM_EXPDATE", pOrder._ExpirationDate);

                // The status enum's underlying value is converted to a single character.
                // OrderStatusType.Null falls back to "N".
                if (pOrder.status != OrderStatusType.Null)
                    insertCommand_RechargeOrderMt.Fields.Add("ROM_STATUS", Convert.ToChar(pOrder.status));
                else
                    insertCommand_RechargeOrderMt.Fields.Add("ROM_STATUS", "N");

                // RVG_ID is written only when it is positive.
                if (pOrder.RVG_ID > 0)
                {
                    insertCommand_RechargeOrderMt.Fields.Add("RVG_ID", pOrder.RVG_ID);
                }
                
                insertCommand_RechargeOrderMt.Fields.Add("ROM_RECSTAT", "A");
                insertCommand_RechargeOrderMt.Fields.Add("ROM_REGDATE", DateTime.Now);
                insertCommand_RechargeOrderMt.Fields.Add("ROM_REGUSER", pREGUSER);

                insertCommand_RechargeOrderMt.Fields.Add("PRV_ID_SRV", pOrder.PRV_ID_SRV);
                // When the USEORDERCARDTAX setting is "1", the admin tax is the item count times
                // ORDERCARDTAX. For example, 3 items at 2.50 give 7.50. Otherwise the order's
                // existing ROM_ADMINTAX is written unchanged.
                if(Settings.ReturnSPValue("USEORDERCARDTAX", "VTWEB") == "1")
                {
                    pOrder.ROM_ADMINTAX = pOrder.Items.CountList()*Convert.ToDecimal(Settings.ReturnSPValue("ORDERCARDTAX", "VTWEB"));
                }
                insertCommand_RechargeOrderMt.Fields.Add("ROM_ADMINTAX", pOrder.ROM_ADMINTAX);
                insertCommand_RechargeOrderMt.Fields.Add("ROM_RECEIPTNBR", receiptNumber);
                
                // Zero IDs for COM_ID, COM_SEQNBR and PRL_ID, and a null ROPT_ID, are left out of
                // the insert.
                if (pOrder.COM_ID != 0)
                    insertCommand_RechargeOrderMt.Fields.Add("COM_ID", pOrder.COM_ID);

                if (pOrder.COM_SEQNBR != 0)
                    insertCommand_RechargeOrderMt.Fields.Add("COM_SEQNBR", pOrder.COM_SEQNBR);
                
                if (pOrder.ROPT_ID != null)
                    insertCommand_RechargeOrderMt.Fields.Add("ROPT_ID", pOrder.ROPT_ID.Value);
                
                // Unlike the other optional values, a null PRVGRP_SEQNBR is written explicitly as
                // DBNull.
                if (pOrder.PRVGRP_SEQNBR != null)
                    insertCommand_RechargeOrderMt.Fields.Add("PRVGRP_SEQNBR", pOrder.PRVGRP_SEQNBR.Value);
                else
                    insertCommand_RechargeOrderMt.Fields.Add("PRVGRP_SEQNBR", DBNull.Value);

                if(pOrder.PRL_ID != 0)
                    insertCommand_RechargeOrderMt.Fields.Add("PRL_ID", pOrder.PRL_ID);

                insertCommand_RechargeOrderMt.Execute(pTransaction);
                #endregion

                #region Inserindo os Dados Extras(CONDIÇÕES FIXAS)
                // Each condition code becomes one active row keyed by provider and transaction ID.
                // A null CONDITIONS list throws here, which rolls back an owned transaction.
                foreach (int ccode in pOrder.CONDITIONS)
                {
                    InsertCommand insertCommand_RechargeOrderMtEx = new InsertCommand("RECHARGEORDERMTXCONDITIONS");

                    insertCommand_RechargeOrderMtEx.Fields.Add("PRV_ID", pOrder.ProviderID);
                    insertCommand_RechargeOrderMtEx.Fields.Add("ROM_TRANID", transactionID);
                    insertCommand_RechargeOrderMtEx.Fields.Add("ROC_CODE", ccode);
                    insertCommand_RechargeOrderMtEx.Fields.Add("ROMC_STATUS", RegStatus.Active.ToString());
                    insertCommand_RechargeOrderMtEx.Fields.Add("ROMC_REGDATE", DateTime.Now);
                    insertCommand_RechargeOrderMtEx.Fields.Add("ROMC_REGUSER", pREGUSER);

                    insertCommand_RechargeOrderMtEx.Execute(pTransaction);
                }
                #endregion

                #region Inserindo os Itens de Pedido(DETAIL)
                OrderItem rechargeOrderDT = null;
                // Detail rows are numbered from 1 by list position (ROD_SEQNBR = i+1). Each is
                // created with status 0 and record type "N" under header sequence 1.
                for (int i = 0; i < pOrder.Items.CountList(); i++)
                {
                    rechargeOrderDT = (OrderItem)pOrder.Items[i]; //Iniciando o DETAIL

                    InsertCommand insertCommand_RechargeOrderDT = new InsertCommand("RECHARGEORDERDT");

                    insertCommand_RechargeOrderDT.Fields.Add("PRV_ID", pOrder.ProviderID);
                    insertCommand_RechargeOrderDT.Fields.Add("ROM_TRANID", transactionID);
                    insertCommand_RechargeOrderDT.Fields.Add("ROM_SEQNBR", 1);
                    insertCommand_RechargeOrderDT.Fields.Add("ROD_SEQNBR", (i+1));
                    insertCommand_RechargeOrderDT.Fields.Add("ROD_AMOUNT", rechargeOrderDT.ROD_AMOUNT);
                    insertCommand_RechargeOrderDT.Fields.Add("ROD_CREDITS", rechargeOrderDT.ROD_CREDITS);
                    insertCommand_RechargeOrderDT.Fields.Add("ROD_STATUS", 0);
                    insertCommand_RechargeOrderDT.Fields.Add("ROD_RECTYPE", "N");
                    insertCommand_RechargeOrderDT.Fields.Add("APP_ISS_ID", rechargeOrderDT.ISS_ID);
                    insertCommand_RechargeOrderDT.Fields.Add("APP_ID", rechargeOrderDT.APP_ID);
                    
                    if (rechargeOrderDT.ROD_TRIPQTTY != 0)
                        insertCommand_RechargeOrderDT.Fields.Add("ROD_TRIPQTTY", rechargeOrderDT.ROD_TRIPQTTY);
                    
                    if (rechargeOrderDT.ROD_TRIPVALUE != 0)
                        insertCommand_RechargeOrderDT.Fields.Add("ROD_TRIPVALUE", rechargeOrderDT.ROD_TRIPVALUE);
                    
                    if (rechargeOrderDT.RI_ID != 0)
                        insertCommand_RechargeOrderDT.Fields.Add("RI_ID", rechargeOrderDT.RI_ID);

                    insertCommand_RechargeOrderDT.Fields.Add("RDT_ID", rechargeOrderDT.RDT_ID);
                    
                    // CardCode is split on '.' and '-' into issuer, card ID and serial. For
                    // example, "1.23-456" gives ISS_ID 1, CD_ID 23 and CRD_SNR 456. A code with
                    // fewer than three parts, or a non-numeric part, throws and fails the whole
                    // order.
                    if (rechargeOrderDT.CardCode != null && rechargeOrderDT.CardCode != String.Empty)
                    {
                        string[] card = rechargeOrderDT.CardCode.Split('.','-');
                        decimal ISS_ID = Convert.ToDecimal(card[0]);
                        decimal CD_ID = Convert.ToDecimal(card[1]);
                        decimal CRD_SNR = Convert.ToDecimal(card[2]);

                        insertCommand_RechargeOrderDT.Fields.Add("CD_ID", CD_ID);
                        insertCommand_RechargeOrderDT.Fields.Add("ISS_ID", ISS_ID);
                        insertCommand_RechargeOrderDT.Fields.Add("CRD_SNR", CRD_SNR);
                    }
                    
                    insertCommand_RechargeOrderDT.Execute(pTransaction);
                }
                #endregion

                // Registrando a Condição Comercial do Provedor
                if (SystemParameters.CONTROLMODEPROVIDER == "1")
                {
                    // Runs only when CONTROLMODEPROVIDER is "1". The provider condition is read on
                    // a new database connection, not through pTransaction. Only the first returned
                    // row is used.
                    SelectCommand selectProviderCondition = new SelectCommand(gQueryGetProviderCondition);
                    selectProviderCondition.Fields.Add("PRV_ID", pOrder.ProviderID);
                    DataTable _dt = selectProviderCondition.ReturnData(DataBase.Instance.CreateDatabase());

                    InsertCommand insertCommand_ROPC = new InsertCommand("RECHARGEORDERXPROVIDERCOND");

                    insertCommand_ROPC.Fields.Add("PRV_ID", pOrder.ProviderID);
                    insertCommand_ROPC.Fields.Add("ROM_TRANID", transactionID);
                    // With no condition row, the insert carries only the provider, the transaction
                    // ID and the card quantity.
                    if (_dt.Rows.Count > 0)
                    {
                        insertCommand_ROPC.Fields.Add("PC_ID", DataObjects.Extensions.DBToDecimal(_dt.Rows[0]["PC_ID"]));
                        insertCommand_ROPC.Fields.Add("PCPM_ID", DataObjects.Extensions.DBToDecimal(_dt.Rows[0]["PCPM_ID"]));
                        insertCommand_ROPC.Fields.Add("PCIT_ID", DataObjects.Extensions.DBToDecimal(_dt.Rows[0]["PCIT_ID"]));
                        insertCommand_ROPC.Fields.Add("PCIM_ID", DataObjects.Extensions.DBToDecimal(_dt.Rows[0]["PCIM_ID"]));
                    }
                    decimal providerCardQuantiy = myProvider.VTCardQtty();
                    insertCommand_ROPC.Fields.Add("ROPC_PROVIDERCARDQTY", providerCardQuantiy);

                    insertCommand_ROPC.Execute(pTransaction);
                }

                #region Gravando Lancamento Provedor

                // The receipt number is copied onto the order before the balance posting, so
                // DoBalance sees it.
                pOrder.ROM_RECEIPTNBR = receiptNumber;
                
                // The balance posting is skipped for provider ID 99999 and when ENABLEONLINEREG is
                // "1". In those cases Add returns false even though every insert succeeded.
                if (pOrder.ProviderID != 99999 && SystemParameters.ENABLEONLINEREG !="1")
                    retValue = Systemowneraccount.DoBalance(pTransaction, pOrder, pExpirationDateBillet);

                #endregion

                #region Commiting Insert
                // Commit happens only for a transaction this method created. A caller's
                // transaction stays open for the caller to finish.
                if (!outerTransaction)
                {
                    pTransaction.Commit();
                }
                #endregion

            }
            catch (Exception ex)
            {
                // The original error is rethrown wrapped. A caller-supplied transaction is not
                // rolled back here, so the caller must do it.
                retValue = false;

                #region Rolling Back Insert

                if (!outerTransaction)
                    pTransaction.Rollback();

                #endregion

                throw new Exception("Erro ao inserir um Pedido", ex);
            } 
            #endregion

            return retValue;
        }

        /// <summary>
        /// Sets ROPT_ID on the header row identified by the order's provider, transaction ID and
        /// sequence ID. The in-memory pOrder.ROPT_ID is not changed.
        /// </summary>
        public static void Update_Payment_Type(Transaction pTransaction, Order pOrder, decimal pROPT_ID)
        {
            #region Transaction Local Mode

            UpdateCommand command;
            bool outerTransaction = true;

            if (pTransaction == null)
            {
                outerTransaction = false;
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            }
            #endregion

            #region Try Catch
            try
            {
                command = new UpdateCommand("RECHARGEORDERMT");
                command.Fields.Add("ROPT_ID", pROPT_ID);

                command.Condition = @" WHERE PRV_ID = <<PRV_ID 
                                    AND ROM_TRANID = <<ROM_TRANID 
                                    AND ROM_SEQNBR = <<ROM_SEQNBR ";
                command.Conditions.Add("PRV_ID", pOrder.ProviderID);
                command.Conditions.Add("ROM_TRANID", pOrder._TransacionID);
                command.Conditions.Add("ROM_SEQNBR", pOrder._SequenceID);

                command.Execute(pTransaction);

                #region Commiting

                if (!outerTransaction)
                {
                    pTransaction.Commit();
                }

                #endregion

            }
            catch (Exception ex)
            {
                #region Rolling Back

                // Rollback is attempted only for an owned transaction whose connection is neither
                // broken nor closed. This keeps a failing rollback from replacing the original
                // exception that is wrapped below.
                if (!outerTransaction &&
                    pTransaction.InternalTransaction.Connection.State != System.Data.ConnectionState.Broken &&
                    pTransaction.InternalTransaction.Connection.State != System.Data.ConnectionState.Closed)
                    pTransaction.Rollback();

                #endregion

                throw new Exception("Erro ao atualizar o Tipo de Pagamento do Pedido", ex);
            }
            #endregion
        }
        
        /// <summary>
        /// Realiza a liberação do pedido
        /// </summary>
        /// <param name="pOrder"></param>
        /// <param name="pREGUSER"></param>
        /// <returns></returns>
        public static string ReleaseOrder(Order pOrder, string pREGUSER, OrderStatusType pOrderStatusType, decimal pPmCode, decimal pPdCode)
        {
            // Convenience overload: the list of items without cards is built but then discarded.
            StringBuilder sb = null;
            return ReleaseOrder(pOrder, pREGUSER, pOrderStatusType, pPmCode, pPdCode, ref sb);
        }

        /// <summary>
        /// Realiza a liberação do pedido
        /// </summary>
        /// <param name="pOrder"></param>
        /// <param name="pREGUSER"></param>
        /// <returns></returns>
        public static string ReleaseOrder(Order pOrder, string pREGUSER, OrderStatusType pOrderStatusType, decimal pPmCode, decimal pPdCode, ref StringBuilder pItensWithouCards)
        {
            string retValue = String.Empty;

            // ReleaseOrder always opens its own transaction. The card check reads through it, and
            // every exit path commits or rolls it back.
            Transaction tran = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                DataTable dt = pOrder.GetOrderItensWithoutCard(pOrder.ProviderID, pOrder.TransactionID, pOrder.SequenceID, tran);
                //verifica se os itens do pedido estão com carta associado
                pItensWithouCards = null;
                pItensWithouCards = new StringBuilder();
                // Each item without a card is appended as "USR_ID - RISTF_NAME" followed by an
                // HTML line break. If any such item exists, the transaction is rolled back and the
                // code string "ITEM_DO_PEDIDO_SEM_CARTAO" is returned instead of releasing the
                // order.
                foreach (DataRow dr in dt.Rows)
                {
                    pItensWithouCards.Append(dr["USR_ID"].ToString() + " - " + dr["RISTF_NAME"].ToString());
                    pItensWithouCards.Append("<br>");
                }
                if (pItensWithouCards.Length != 0)
                {
                    pItensWithouCards.Append("<br>");
                    tran.Rollback();
                    return "ITEM_DO_PEDIDO_SEM_CARTAO";
                }
                // Se o pedido for novo e o banco for Firebird, processa o pagamento do pedido
                if (pOrder.Status == OrderStatusType.New && DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.FireBird)
                {
                    OrderDebit _OrderDebit = new OrderDebit();
                    OperationResult _Result = new OperationResult();
                    // StartLog returns a log ID that is passed to the payment call. That ID is
                    // then closed with ErrorLog when the result is invalid, or with StopLog when
                    // it succeeds.
                    decimal _OPD_ID = _OrderDebit.StartLog(pREGUSER);
                    decimal _AMOUNT = new decimal(0);
                    // Amount due is Balance + ROM_ADMINTAX + ServiceFee, minus the billet's
                    // SRTX_VALUE when a billet exists. For example, 100 + 5 + 2 − 3 gives 104.
                    // Reading Billet may try to build one, and a failed build counts as no billet.
                    if (pOrder.Billet == null)
                        _AMOUNT = pOrder.Balance + pOrder.ROM_ADMINTAX + pOrder.ServiceFee;
                    else
                        _AMOUNT = ((pOrder.Balance + pOrder.ROM_ADMINTAX + pOrder.ServiceFee) - pOrder.Billet.SRTX_VALUE);
                    _Result = Class.Order.ProcPaymentRechargeOrder(pOrder.ProviderID, pOrder.TransactionID, _AMOUNT, 
                        DateTime.Now, null, DateTime.Now, pPmCode, pPdCode, pREGUSER, true, _OPD_ID, 0, 0, string.Empty, -1, 0, null);
                    if (!_Result.IsValid)
                    {
                        _OrderDebit.ErrorLog(_OPD_ID);
                        // On a failed payment, the full error messages become the return value.
                        // The transaction is still committed below.
                        retValue = _Result.GetFullErrorMessages();
                    }
                    else
                    {
                        _OrderDebit.StopLog(_OPD_ID);
                    }
                }
                else
                {
                    // Orders that are not new, or that are on a database type other than Firebird,
                    // only have their status changed to PayRelease. Update's result string is
                    // returned. Update is not given tran.
                    retValue = Update(pOrder, pREGUSER, OrderStatusType.PayRelease);
                }
                // On success retValue is empty, unless Update or the payment call filled it with
                // messages.
                tran.Commit();
                return retValue;
            }
            catch (Exception ex)
            {
                // Any exception rolls back this method's transaction and is rethrown wrapped, with
                // the original as its inner exception.
                tran.Rollback();
                throw new Exception("Erro tentar liberar o pedido.", ex);
            }
        }
    }
}
