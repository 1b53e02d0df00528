/*
 * Loads recharge orders from the database and holds their data. A family of constructors runs one
 * SelectCommand over the shared gQUERYORDERSELECT text, filtered by full key, receipt number,
 * OD_ID, or transaction and provider, and binds the values to the ">>" markers by name. The
 * returned DataRow is kept in Row, and its columns are copied into private fields. A null column
 * becomes 0, DateTime.MinValue, null or -1, and which one depends on the constructor and the
 * column. Other constructors build an order purely in memory, either directly or through Build.
 * The properties expose the fields, and the provider, issuer and user properties load lazily and
 * cache the result. The query constants are also reused by the release-status methods in the same
 * partial class.
 */
namespace CYREVIA.Mercury.Library.Class
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Windows.Forms;

    using CYREVIA.Framework.DataBase;
    using CYREVIA.Framework.IO;
    using CYREVIA.Framework.Math;

    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.Library.Base;
    using CYREVIA.Mercury.Utility;
    using CYREVIA.Mercury.Library;
    using DataBase = CYREVIA.Mercury.Library.DataBase;

    public sealed partial class Order : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Runs the lookup outside any caller transaction. The null transaction makes the main
        /// constructor open its own database connection.
        /// </summary>
        public Order(decimal pProviderID, decimal pTransactionID, decimal pSequenceID)
            : this((CYREVIA.Framework.DataBase.Transaction)null, pProviderID, pTransactionID, pSequenceID)
        {
        }

        /// <summary>
        /// Returned by OverduePenaltAmnt only when nonzero; zero triggers recalculation.
        /// </summary>
        private decimal _OverduePenaltAmnt = 0;

        /// <summary>
        /// Starts empty for every order.
        /// </summary>
        private List<Int32> _CONDITIONS = new List<Int32>();
        /// <summary>
        /// Filled only by the receipt-based constructors.
        /// </summary>
        private decimal _SP_SERVICEFEE = 0;
        /// <summary>
        /// Exposed unrounded through SP_VALORBOLETO, unlike the service fee, which is rounded on
        /// read.
        /// </summary>
        private decimal _SP_VALORBOLETO = 0;
        private Transaction _OuterTransaction = null;
        private Billet _Billet = null;
        private Invoice _Invoice = null;

        // Order fields read and written by the partial files of Order (constructors, properties,
        // billets and release).
        private decimal _ProviderID = 0;
        /// <summary>
        /// Set only by the constructors that take a pPRVISS_ID argument. providerIssuer builds its
        /// Provider from this value, so on other orders it would look up provider 0.
        /// </summary>
        private decimal _ProviderIssID = 0;
        /// <summary>
        /// Backs TransactionID and holds ROM_TRANID. The in-memory date-and-status constructor
        /// leaves it at 0 and fills _NumberOrder instead.
        /// </summary>
        private decimal _TransacionID = 0;
        private decimal _SequenceID = 0;
        /// <summary>
        /// Backs Number, a value kept apart from _TransacionID. The date-and-status constructor
        /// stores its ROM_TRANID argument here.
        /// </summary>
        private decimal _NumberOrder = 0;
        private decimal _ROM_RECEIPTNBR = 0;
        private decimal _ROM_ADMINTAX = 0;
        private decimal _PRV_ID_SRV = 0;
        private decimal _CreditTransferID = 0;
        /// <summary>
        /// Holds the BALANCE column as read at construction: the sum of ROD_AMOUNT over items whose
        /// ROD_STATUS is not 7.
        /// </summary>
        private decimal _Balance = 0;
        private decimal _ServiceFee = 0;
        private decimal _COM_ID = 0;
        private decimal _COM_SEQNBR = 0;
        private decimal _PM_CODE = 0;
        private string _PM_DESC = string.Empty;
        /// <summary>
        /// The nullable ids let "not set" differ from a real 0. Most other ids in this class use 0
        /// for missing.
        /// </summary>
        private decimal? _ROPT_ID = null;
        private decimal? _PRVGRP_SEQNBR = null;
        /// <summary>
        /// The user getter loads only when this has a value. The receipt-and-issuer constructor
        /// stores -1 for a missing user, while the OD_ID and transaction-and-provider constructors
        /// store null.
        /// </summary>
        private decimal? _USR_ID = null;
        private decimal _APP_ID = 0;
        private decimal _APP_ISS_ID = 0;
        private int _PRL_ID = 0;
        private int _RVG_ID = 0;
        private int _RVG_DAYSTORECHARGE = 0;
        private string _RVG_DESC = string.Empty;
        /// <summary>
        /// Holds the character code of ROM_STATUS cast to OrderStatusType. The parameterless
        /// constructor leaves it at the enum's zero value.
        /// </summary>
        private OrderStatusType status;
        private DateTime _OrderDate = DateTime.MinValue;
        private DateTime _MemoDate = DateTime.MinValue;
        private DateTime _ReleaseDate = DateTime.MinValue;
        private DateTime _ExpirationDate = DateTime.MinValue;
        private DateTime _DateValidity = DateTime.MinValue;
        private DateTime _ROM_PAYMENTDATE = DateTime.MinValue;
        private Provider _Provider = null;
        private Provider _ProviderIssuer = null;
        private User _User = null;
        private Collections.OrderItemCollection _Items = null;
        private ScheduledPaymentsXRechTaxesDt gScheduledPaymentsXRechTaxesDt = null;

        #region Queries

        // Columns the constructors read from one recharge order: the order itself, its validity
        // group, its balance (items not canceled, ROD_STATUS 7), the first item's application,
        // the billet fees of its active scheduled payments and the portal user of its order.
        private const string gQUERYORDERSELECT = @"SELECT ROM.PRV_ID, ROM.ROM_TRANID, ROM.ROM_SEQNBR, ROM.ROM_REMOTEORDERDATE, ROM.ROM_MEMODATE,
                   ROM.ROM_EXPDATE, ROM.ROM_RELEASEDATE, ROM.ROM_STATUS, ROM.ROM_REGDATE, ROM.PRV_ID_SRV, ROM.ROM_ADMINTAX,
                   ROM.ROM_RECEIPTNBR, ROM.COM_ID, ROM.PRL_ID, ROM.PRVGRP_SEQNBR, ROM.ROM_PAYMENTDATE, ROM.RVG_ID,
                   RVG.RVG_DESC, RVG.RVG_DAYSTORECHARGE,
                   (SELECT SUM(ROD.ROD_AMOUNT) FROM RECHARGEORDERDT ROD
                     WHERE ROD.PRV_ID = ROM.PRV_ID AND ROD.ROM_TRANID = ROM.ROM_TRANID AND ROD.ROM_SEQNBR = ROM.ROM_SEQNBR
                       AND ROD.ROD_STATUS NOT IN('7')) BALANCE,
                   (SELECT MIN(ROD.APP_ID) FROM RECHARGEORDERDT ROD
                     WHERE ROD.PRV_ID = ROM.PRV_ID AND ROD.ROM_TRANID = ROM.ROM_TRANID AND ROD.ROM_SEQNBR = ROM.ROM_SEQNBR) APP_ID,
                   (SELECT MIN(ROD.APP_ISS_ID) FROM RECHARGEORDERDT ROD
                     WHERE ROD.PRV_ID = ROM.PRV_ID AND ROD.ROM_TRANID = ROM.ROM_TRANID AND ROD.ROM_SEQNBR = ROM.ROM_SEQNBR) APP_ISS_ID,
                   (SELECT SUM(SP.SP_SERVICEFEE) FROM SCHEDULEDPAYMENTS SP
                     WHERE SP.PRV_ID = ROM.PRV_ID AND SP.SP_ROMTRANID = ROM.ROM_TRANID AND SP.SP_STATUS = 'A') SP_SERVICEFEE,
                   (SELECT SUM(SP.SP_VALORBOLETO) FROM SCHEDULEDPAYMENTS SP
                     WHERE SP.PRV_ID = ROM.PRV_ID AND SP.SP_ROMTRANID = ROM.ROM_TRANID AND SP.SP_STATUS = 'A') SP_VALORBOLETO,
                   (SELECT MAX(OD.USR_ID) FROM ORDERDETAIL ODDT INNER JOIN ORDERMT OD ON OD.OD_ID = ODDT.OD_ID
                     WHERE ODDT.ODDT_ORDER_ID = ROM.ROM_TRANID AND ODDT.ODT_ID = 1 AND OD.PRV_ID = ROM.PRV_ID) USR_ID
              FROM RECHARGEORDERMT ROM
              LEFT JOIN RECHARGEVALIDITYGROUPS RVG ON RVG.RVG_ID = ROM.RVG_ID ";
        /// <summary>
        /// Used by both full-key constructors. The three "&gt;&gt;" markers must match the field
        /// names those constructors add: PRV_ID, ROM_TRANID and ROM_SEQNBR.
        /// </summary>
        private const string gQUERYCONSTRUCTOR = gQUERYORDERSELECT + "WHERE ROM.PRV_ID = >>PRV_ID AND ROM.ROM_TRANID = >>ROM_TRANID AND ROM.ROM_SEQNBR = >>ROM_SEQNBR";
        /// <summary>
        /// Used by the receipt-only constructor and by the receipt-with-transaction constructor.
        /// </summary>
        private const string gQUERYCONSTRUCTORECEIPIT = gQUERYORDERSELECT + "WHERE ROM.ROM_RECEIPTNBR = >>ROM_RECEIPTNBR";
        /// <summary>
        /// Same text as gQUERYCONSTRUCTORECEIPIT. Only the receipt-and-issuer constructor uses it.
        /// </summary>
        private const string gQUERYCONSTRUCTORORDER = gQUERYORDERSELECT + "WHERE ROM.ROM_RECEIPTNBR = >>ROM_RECEIPTNBR";
        /// <summary>
        /// Filters by transaction and provider without ROM_SEQNBR. The sequence number is therefore
        /// read back from whichever row ReturnDataRow yields.
        /// </summary>
        private const string gQUERYCONSTRUCTORRECHARGEORDERMT = gQUERYORDERSELECT + "WHERE ROM.ROM_TRANID = >>ROM_TRANID AND ROM.PRV_ID = >>PRV_ID";
        /// <summary>
        /// The INNER JOINs are placed after the base text's trailing LEFT JOIN, which ends in a
        /// space, and before the WHERE. The ODT_ID = 1 link mirrors the one the USR_ID subquery
        /// uses, so orders with no such ORDERDETAIL row are not returned.
        /// </summary>
        private const string gQUERYCONSTRUCTORORDERMTRECEIPIT = gQUERYORDERSELECT + @"INNER JOIN ORDERDETAIL ODDT ON ODDT.ODDT_ORDER_ID = ROM.ROM_TRANID AND ODDT.ODT_ID = 1
              INNER JOIN ORDERMT OD ON OD.OD_ID = ODDT.OD_ID AND OD.PRV_ID = ROM.PRV_ID
             WHERE OD.OD_ID = >>OD_ID";
        /// <summary>
        /// Returns only the registration date of a receipt whose status equals the bound
        /// ROM_STATUS.
        /// </summary>
        private const string gQUERYCONSTRUCTORECEIPTSTATUS = "SELECT ROM_REGDATE FROM RECHARGEORDERMT WHERE ROM_RECEIPTNBR = >>ROM_RECEIPTNBR AND ROM_STATUS = >>ROM_STATUS";
        private const string gQUERYRETURN_PAYMENTTYPE_DESC = "SELECT ROPT_DESC FROM RECHARGEORDERPAYMENTTYPE WHERE ROPT_ID = >>ROPT_ID";
        private const string gQUERYRETURN_ERRORRETURNCODE = "SELECT SPRC_ID, SPRC_EXTERNALCODE, SPRC_DESCRIPTION FROM SCHEDULEDPAYMENTSRETURNCODES WHERE SPRC_EXTERNALCODE = >>SPRC_EXTERNALCODE AND (BK_ID = >>BK_ID OR BK_ID IS NULL)";
        /// <summary>
        /// NVL counts a null penalty as 0. SUM still returns NULL when no active scheduled payment
        /// matches.
        /// </summary>
        private const string gQUERYRETURNOVERDUEVALUE = "SELECT SUM(NVL(SP_OVERDUEPENALTYAMNT,0)) AS SP_OVERDUEPENALTYAMNT FROM SCHEDULEDPAYMENTS WHERE PRV_ID = >>PRV_ID AND SP_ROMTRANID = >>ROM_TRANID AND SP_STATUS = 'A'";
        private const string gQUERYRVG_DAYSTORECHARGE = "SELECT RVG_DAYSTORECHARGE FROM RECHARGEVALIDITYGROUPS WHERE RVG_ID = >>RVG_ID";
        /// <summary>
        /// Items come back in ROD_SEQNBR order, one row per order line.
        /// </summary>
        private const string gQueryGetItems = @"SELECT PRV_ID, ROM_TRANID, ROM_SEQNBR, ROD_SEQNBR, ISS_ID, CD_ID, CRD_SNR, APP_ISS_ID, APP_ID, ROD_AMOUNT,
                   ROD_CREDITS, ROD_STATUS, RI_ID, RDT_ID, ROD_REGDATE
              FROM RECHARGEORDERDT
             WHERE PRV_ID = >>PRV_ID AND ROM_TRANID = >>ROM_TRANID AND ROM_SEQNBR = >>ROM_SEQNBR
             ORDER BY ROD_SEQNBR";
        /// <summary>
        /// Only active provider conditions ('A') are returned, ordered by PC_PRIORITY.
        /// </summary>
        private const string gQueryGetProviderCondition = @"SELECT PXC.PC_ID, PC.PCPM_ID, PC.PCIT_ID, PXC.PCIM_ID
              FROM PROVIDERSXCONDITIONS PXC
             INNER JOIN PROVIDERCONDITIONS PC ON PC.PC_ID = PXC.PC_ID
             WHERE PXC.PRV_ID = >>PRV_ID AND PXC.PRVC_STATUS = 'A'
             ORDER BY PC.PC_PRIORITY";
        private const string gQUERYGETCIAP = "SELECT CIAPP_SEQNBR FROM CARDIMAGESXAPPLICATIONS WHERE USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND APP_ID = >>APP_ID";
        /// <summary>
        /// NVL makes the query return 0 instead of NULL when no matching card-user-application row
        /// exists.
        /// </summary>
        private const string gQUERYGETCAC = @"SELECT NVL(MAX(CRDUSRAPP_CACSEQNBR), 0) FROM CARDSXUSERSXAPPLICATIONS
             WHERE USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND APP_ISS_ID = >>APP_ISS_ID AND APP_ID = >>APP_ID
               AND CIAPP_SEQNBR = >>CIAPP_SEQNBR AND ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR";
        /// <summary>
        /// Increments the sequence in the database itself, so the value read by gQUERYGETNND or
        /// gQUERYGETNN depends on whether that read runs before or after this update.
        /// </summary>
        private const string gQUERYUPDATENN = "UPDATE NOSSONUMERO SET NN_SEQVALUE = NN_SEQVALUE+1  WHERE NN_STATUS='A' AND NN_ID = >>NN_ID AND BK_ID = >>BK_ID";
        private const string gQUERYGETNND = "SELECT NN_SEQVALUE FROM NOSSONUMERO WHERE BK_ID = >>BK_ID AND NN_STATUS= 'A'";
        private const string gQUERYGETNN = "SELECT * FROM NOSSONUMERO WHERE NN_STATUS='A' AND NN_ID =>>NN_ID AND BK_ID = >>BK_ID";
        /// <summary>
        /// Returns the highest SP_NN already stored for one bank and CED_ID, or NULL when there is
        /// none.
        /// </summary>
        private const string gQUERYCHECKMAXNN = "SELECT MAX(SP_NN) FROM SCHEDULEDPAYMENTS WHERE BK_ID = >>BK_ID AND CED_ID = >>CED_ID";
        /// <summary>
        /// Same filter as the BALANCE subquery in gQUERYORDERSELECT, so it leaves out canceled
        /// items (status 7).
        /// </summary>
        private const string gQUERYRETURNBALANCE = "SELECT SUM(ROD_AMOUNT) AS ROD_AMOUNT FROM RECHARGEORDERDT WHERE PRV_ID = >>PRV_ID AND ROM_TRANID = >>ROM_TRANID AND ROM_SEQNBR = >>ROM_SEQNBR AND ROD_STATUS NOT IN('7')";
        /// <summary>
        /// Sums every item, canceled ones included. For amounts of 10 and 5 where the 5 is in
        /// status 7, this gives 15 and gQUERYRETURNBALANCE gives 10.
        /// </summary>
        private const string gQUERYRETURNBALANCE_WITHCANCELEDITEMS = "SELECT SUM(ROD_AMOUNT) AS ROD_AMOUNT FROM RECHARGEORDERDT WHERE PRV_ID = >>PRV_ID AND ROM_TRANID = >>ROM_TRANID AND ROM_SEQNBR = >>ROM_SEQNBR";
        /// <summary>
        /// Same sum as the SP_SERVICEFEE subquery in gQUERYORDERSELECT, but as a standalone query.
        /// </summary>
        private const string gQUERYRETURNSERVICEFEE = "SELECT SUM(SP_SERVICEFEE) FROM SCHEDULEDPAYMENTS WHERE PRV_ID = >>PRV_ID AND SP_ROMTRANID = >>ROM_TRANID AND SP_STATUS = 'A'";
        /// <summary>
        /// ROM_TRANID DESC puts the newest transaction of a COM_ID first.
        /// </summary>
        private const string gOrderByComId = "SELECT ROM_TRANID, ROM_SEQNBR FROM RECHARGEORDERMT WHERE COM_ID = >>COM_ID AND PRV_ID = >>PRV_ID ORDER BY ROM_TRANID DESC";
        /// <summary>
        /// Lists items that are not canceled and have no card serial yet. The LEFT JOIN keeps items
        /// without a staff row, so RISTF_NAME can be NULL.
        /// </summary>
        private const string gGetOrderItensWithoutCard = @"SELECT RI.USR_ID, RISTF.RISTF_NAME
              FROM RECHARGEORDERDT ROD
             INNER JOIN RECHARGEINFO RI ON RI.RI_ID = ROD.RI_ID
              LEFT JOIN RECHARGEINFOSTAFFS RISTF ON RISTF.RI_ID = ROD.RI_ID
             WHERE ROD.PRV_ID = >>PRV_ID AND ROD.ROM_TRANID = >>ROM_TRANID AND ROD.ROM_SEQNBR = >>ROM_SEQNBR
               AND ROD.ROD_STATUS NOT IN('7') AND ROD.CRD_SNR IS NULL";
        // Callers append their " AND ..." conditions (ROM, RPPD) and the ORDER BY.
        private const string gQUERYORDERFORRELEASELIST = @"SELECT ROM.PRV_ID, PRV.PRV_DESC, ROM.ROM_TRANID, ROM.ROM_SEQNBR, ROM.ROM_RECEIPTNBR,
                   ROM.ROM_REMOTEORDERDATE, ROM.ROM_MEMODATE, ROM.ROM_STATUS, ROM.ROM_ADMINTAX, RPPD.PM_CODE,
                   (SELECT SUM(ROD.ROD_AMOUNT) FROM RECHARGEORDERDT ROD
                     WHERE ROD.PRV_ID = ROM.PRV_ID AND ROD.ROM_TRANID = ROM.ROM_TRANID AND ROD.ROM_SEQNBR = ROM.ROM_SEQNBR
                       AND ROD.ROD_STATUS NOT IN('7')) BALANCE
              FROM RECHARGEORDERMT ROM
             INNER JOIN PROVIDERS PRV ON PRV.PRV_ID = ROM.PRV_ID
             INNER JOIN RECHARGEPROVIDERPAYMENTDETAILS RPPD ON RPPD.PRV_ID = ROM.PRV_ID AND RPPD.RPAD_TRANID = ROM.ROM_TRANID
             WHERE ROM.ROM_RECSTAT = 'A'";
        /// <summary>
        /// GetOrderPayList appends its provider and transaction filters and its ORDER BY to this
        /// text. Each row is one payment-detail record of an active order.
        /// </summary>
        private const string gQUERYORDERDETPAYLIST = @"SELECT ROM.PRV_ID, ROM.ROM_TRANID, ROM.ROM_SEQNBR, ROM.ROM_RECEIPTNBR, RPPD.PM_CODE, RPPD.PD_CODE, RPPD.RPPD_DATA
              FROM RECHARGEORDERMT ROM
             INNER JOIN RECHARGEPROVIDERPAYMENTDETAILS RPPD ON RPPD.PRV_ID = ROM.PRV_ID AND RPPD.RPAD_TRANID = ROM.ROM_TRANID
             WHERE ROM.ROM_RECSTAT = 'A'";

        #endregion

        /// <summary>
        /// Runs no query, so every field keeps its initializer and Row is not set here.
        /// </summary>
        public Order()
        {
        }

        /// <summary>
        /// Class construction.
        /// </summary>
        /// <param name="pProviderID"></param>
        /// <param name="pTransactionID"></param>
        /// <param name="pSequenceID"></param>
        public Order(Transaction transaction, decimal pProviderID, decimal pTransactionID, decimal pSequenceID)
        {
            // Identifies the row by the full key: provider, transaction and sequence. The same
            // transaction id under another provider or sequence is a different order.
            SelectCommand queryConstructor = new SelectCommand(gQUERYCONSTRUCTOR);
            // The field names added here fill the ">>PRV_ID", ">>ROM_TRANID" and ">>ROM_SEQNBR"
            // markers of gQUERYCONSTRUCTOR.
            queryConstructor.Fields.Add("PRV_ID", pProviderID);
            queryConstructor.Fields.Add("ROM_TRANID", pTransactionID);
            queryConstructor.Fields.Add("ROM_SEQNBR", pSequenceID);

            // Given a transaction, the query runs inside it, so the lookup takes part in the
            // caller's unit of work. Without one, it uses a fresh connection from the DataBase
            // singleton.
            if (transaction != null)
                Row = queryConstructor.ReturnDataRow(transaction);
            else
                Row = queryConstructor.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // The key fields come from the arguments, not the row. They are therefore set even
            // when no row matched and Row is null.
            this.ProviderID  = pProviderID;
            this._TransacionID = pTransactionID;
            this._SequenceID = pSequenceID;

            // When no row matched, every loaded field keeps its field initializer or default.
            if (this.Row != null)
            {

                // DateTime.MinValue stands for "no date" throughout this class. Callers must
                // compare against it rather than expect a nullable value.
                if (Row["ROM_REMOTEORDERDATE"] != DBNull.Value)
                    _OrderDate = Convert.ToDateTime(Row["ROM_REMOTEORDERDATE"]);
                else
                    _OrderDate = System.DateTime.MinValue;

                // ROM_MEMODATE is read without a DBNull check, so the column must be filled for
                // this constructor to succeed.
                this._MemoDate = Convert.ToDateTime(Row["ROM_MEMODATE"]);
                if (Row["ROM_EXPDATE"] != DBNull.Value)
                    this.ExpirationDate = Convert.ToDateTime(Row["ROM_EXPDATE"]);
                else
                    this.ExpirationDate = System.DateTime.MinValue;
                // An RVG_ID of 0 means the order has no validity group.
                if (Row["RVG_ID"] != DBNull.Value)
                {
                    this._RVG_ID = Convert.ToInt32(Row["RVG_ID"]);
                }
                else
                {
                    this._RVG_ID = 0;
                }
                // ROM_STATUS holds a single character whose code is cast straight to
                // OrderStatusType. A status string longer than one character makes Convert.ToChar
                // throw.
                this.status = (OrderStatusType)Convert.ToChar(Row["ROM_STATUS"]);
                // BALANCE is converted without a DBNull check here. The SUM subquery is NULL when
                // the order has no item outside status 7, so this constructor needs at least one
                // such item. The receipt-based constructors map NULL to 0 instead.
                this._Balance = Convert.ToDecimal(Row["BALANCE"]);
                this.REGDATE = Convert.ToDateTime(Row["ROM_REGDATE"]);
                // PRV_ID_SRV is only assigned when present. A null column leaves the earlier value
                // in place instead of resetting it to 0.
                if (Row["PRV_ID_SRV"] != DBNull.Value) PRV_ID_SRV = Convert.ToDecimal(Row["PRV_ID_SRV"]);
                // A null ROM_ADMINTAX leaves the field at its initializer 0 here. Some other
                // constructors set 0 explicitly.
                if (Row["ROM_ADMINTAX"] != DBNull.Value) this.ROM_ADMINTAX = Convert.ToDecimal(Row["ROM_ADMINTAX"]);
                // A receipt number of 0 means the order has no receipt.
                if (Row["ROM_RECEIPTNBR"] != DBNull.Value) this._ROM_RECEIPTNBR = Convert.ToDecimal(Row["ROM_RECEIPTNBR"]); else this._ROM_RECEIPTNBR = 0;
                if (Row["COM_ID"] != DBNull.Value) this.COM_ID = Convert.ToDecimal(Row["COM_ID"]); else this.COM_ID = 0;
                if (Row["PRL_ID"] != DBNull.Value) this._PRL_ID = Convert.ToInt32(Row["PRL_ID"]); else this._PRL_ID = 0;
                // PRVGRP_SEQNBR is nullable, so a missing group sequence stays distinguishable
                // from a real 0. Most other ids here fall back to 0 instead.
                if (Row["PRVGRP_SEQNBR"] != DBNull.Value) this.PRVGRP_SEQNBR = Convert.ToDecimal(Row["PRVGRP_SEQNBR"]);else this.PRVGRP_SEQNBR = null;
                // A missing payment date becomes DateTime.MinValue, as with the other dates.
                if (Row["ROM_PAYMENTDATE"] != DBNull.Value) 
                    this.ROM_PAYMENTDATE = Convert.ToDateTime(Row["ROM_PAYMENTDATE"]);
                else
                    this.ROM_PAYMENTDATE = System.DateTime.MinValue;
            }

        }

        /// <summary>
        /// Same lookup as the constructor above, but it also records the issuer provider id that
        /// providerIssuer later loads.
        /// </summary>
        public Order(Transaction transaction, decimal pProviderID, decimal pTransactionID, decimal pSequenceID,decimal pPRVISS_ID)
        {
            // Runs the same full-key query as the constructor above, with the same field bindings.
            SelectCommand queryConstructor = new SelectCommand(gQUERYCONSTRUCTOR);
            queryConstructor.Fields.Add("PRV_ID", pProviderID);
            queryConstructor.Fields.Add("ROM_TRANID", pTransactionID);
            queryConstructor.Fields.Add("ROM_SEQNBR", pSequenceID);

            if (transaction != null)
                Row = queryConstructor.ReturnDataRow(transaction);
            else
                Row = queryConstructor.ReturnDataRow(DataBase.Instance.CreateDatabase());


            this.ProviderID = pProviderID;
            // The issuer id comes from the caller, not from the row.
            this.ProviderIssID = pPRVISS_ID;
            this._TransacionID = pTransactionID;
            this._SequenceID = pSequenceID;
            // When no row matches, the return leaves the keys and issuer id set and every loaded
            // field at its default, as the if-block does in the constructor above.
            if (Row == null) return;


            if (Row["ROM_REMOTEORDERDATE"] != DBNull.Value)
                _OrderDate = Convert.ToDateTime(Row["ROM_REMOTEORDERDATE"]);
            else
                _OrderDate = System.DateTime.MinValue;

            // As in the first full-key constructor, a null ROM_MEMODATE cannot be converted.
            this._MemoDate = Convert.ToDateTime(Row["ROM_MEMODATE"]);
            if (Row["ROM_EXPDATE"] != DBNull.Value)
                this.ExpirationDate = Convert.ToDateTime(Row["ROM_EXPDATE"]);
            else
                this.ExpirationDate = System.DateTime.MinValue;
            if (Row["RVG_ID"] != DBNull.Value)
            {
                this._RVG_ID = Convert.ToInt32(Row["RVG_ID"]);
            }
            else
            {
                this._RVG_ID = 0;
            }
            this.status = (OrderStatusType)Convert.ToChar(Row["ROM_STATUS"]);
            // Converted without a DBNull check, so the same requirement of at least one uncanceled
            // item applies.
            this._Balance = Convert.ToDecimal(Row["BALANCE"]);
            this.REGDATE = Convert.ToDateTime(Row["ROM_REGDATE"]);
            if (Row["PRV_ID_SRV"] != DBNull.Value) PRV_ID_SRV = Convert.ToDecimal(Row["PRV_ID_SRV"]);
            if (Row["ROM_ADMINTAX"] != DBNull.Value) this.ROM_ADMINTAX = Convert.ToDecimal(Row["ROM_ADMINTAX"]);
            if (Row["ROM_RECEIPTNBR"] != DBNull.Value) this._ROM_RECEIPTNBR = Convert.ToDecimal(Row["ROM_RECEIPTNBR"]); else this._ROM_RECEIPTNBR = 0;
            if (Row["COM_ID"] != DBNull.Value) this.COM_ID = Convert.ToDecimal(Row["COM_ID"]); else this.COM_ID = 0;
            if (Row["PRL_ID"] != DBNull.Value) this._PRL_ID = Convert.ToInt32(Row["PRL_ID"]); else this._PRL_ID = 0;
            if (Row["PRVGRP_SEQNBR"] != DBNull.Value) this.PRVGRP_SEQNBR = Convert.ToDecimal(Row["PRVGRP_SEQNBR"]); else this.PRVGRP_SEQNBR = null;
            if (Row["ROM_PAYMENTDATE"] != DBNull.Value) 
                this.ROM_PAYMENTDATE = Convert.ToDateTime(Row["ROM_PAYMENTDATE"]);
            else
                this.ROM_PAYMENTDATE = System.DateTime.MinValue;
            

        }

        /// <summary>
        /// Finds the order by receipt number alone, on its own connection. The provider,
        /// transaction and sequence keys are read back from the row, not passed in.
        /// </summary>
        public Order(decimal pROM_RECEIPTNBR)
        {
            // The receipt number alone selects the order. The provider, transaction and sequence
            // come from the row.
            SelectCommand queryConstructor = new SelectCommand(gQUERYCONSTRUCTORECEIPIT);
            queryConstructor.Fields.Add("ROM_RECEIPTNBR", pROM_RECEIPTNBR);

            Row = queryConstructor.ReturnDataRow(DataBase.Instance.CreateDatabase());
            // With no match, the keys stay 0 and every other field keeps its initializer.
            if (Row == null) return;

           // Convert.ToDecimal is applied directly, so the three key columns must be present in
           // the row.
           this.ProviderID = Convert.ToDecimal(Row["PRV_ID"]);
            this._TransacionID = Convert.ToDecimal(Row["ROM_TRANID"]);
            this._SequenceID = Convert.ToDecimal(Row["ROM_SEQNBR"]);


            // As in the key-based constructors, a null remote order date becomes DateTime.MinValue.
            this._OrderDate = Row["ROM_REMOTEORDERDATE"] != DBNull.Value ? Convert.ToDateTime(Row["ROM_REMOTEORDERDATE"]) : System.DateTime.MinValue;
            this._MemoDate = Convert.ToDateTime(Row["ROM_MEMODATE"]);
            // Among the database-loading constructors, only this one fills the release date. The
            // others leave it at DateTime.MinValue.
            if (Row["ROM_RELEASEDATE"] != DBNull.Value)
                this._ReleaseDate = Convert.ToDateTime(Row["ROM_RELEASEDATE"]);
            else
                this._ReleaseDate = System.DateTime.MinValue;

            // RVG_DAYSTORECHARGE comes from the LEFT JOIN, so it is NULL when the order has no
            // validity group. It then becomes 0.
            if (Row["RVG_DAYSTORECHARGE"] != DBNull.Value)
                this._RVG_DAYSTORECHARGE = Convert.ToInt32(Row["RVG_DAYSTORECHARGE"]);
            else
                this._RVG_DAYSTORECHARGE = 0;

            // ToString on a DBNull value gives an empty string, so RVG_DESC is never null after
            // this line.
            this._RVG_DESC = Row["RVG_DESC"].ToString();

            if (Row["ROM_EXPDATE"] != DBNull.Value)
                this.ExpirationDate = Convert.ToDateTime(Row["ROM_EXPDATE"]);
            else
                this.ExpirationDate = System.DateTime.MinValue;

            this.status = (OrderStatusType)Convert.ToChar(Row["ROM_STATUS"]);
            // A NULL BALANCE, meaning no uncanceled items, becomes 0 here instead of failing.
            if (Row["BALANCE"] != DBNull.Value)
                this._Balance = Convert.ToDecimal(Row["BALANCE"]);
            else
                this._Balance = 0;

            if (Row["PRV_ID_SRV"] != DBNull.Value) PRV_ID_SRV = Convert.ToDecimal(Row["PRV_ID_SRV"]);
            // Here a null admin tax is reset to 0 explicitly, rather than left at its previous
            // value.
            if (Row["ROM_ADMINTAX"] != DBNull.Value) this.ROM_ADMINTAX = Convert.ToDecimal(Row["ROM_ADMINTAX"]); else this.ROM_ADMINTAX = 0;
            if (Row["ROM_RECEIPTNBR"] != DBNull.Value) this._ROM_RECEIPTNBR = Convert.ToDecimal(Row["ROM_RECEIPTNBR"]); else this._ROM_RECEIPTNBR = 0;
            if (Row["COM_ID"] != DBNull.Value) this.COM_ID = Convert.ToDecimal(Row["COM_ID"]); else this.COM_ID = 0;
            // The group sequence stays null when absent, which keeps it distinguishable from 0.
            if (Row["PRVGRP_SEQNBR"] != DBNull.Value) this.PRVGRP_SEQNBR = Convert.ToDecimal(Row["PRVGRP_SEQNBR"]);else this.PRVGRP_SEQNBR = null;
            if (Row["RVG_ID"] != DBNull.Value) this._RVG_ID = Convert.ToInt32(Row["RVG_ID"]); else this._RVG_ID = 0;
            // Only the receipt-based lookups fill the service fee and the billet value. Orders
            // built any other way keep both at 0.
            if (Row["SP_SERVICEFEE"] != DBNull.Value) this._SP_SERVICEFEE = Convert.ToDecimal(Row["SP_SERVICEFEE"]); else this._SP_SERVICEFEE = 0;
            if (Row["SP_VALORBOLETO"] != DBNull.Value) this._SP_VALORBOLETO = Convert.ToDecimal(Row["SP_VALORBOLETO"]); else this._SP_VALORBOLETO = 0;
            if (Row["ROM_PAYMENTDATE"] != DBNull.Value) 
                this.ROM_PAYMENTDATE = Convert.ToDateTime(Row["ROM_PAYMENTDATE"]);
            else
                this.ROM_PAYMENTDATE = System.DateTime.MinValue;
            // APP_ID and APP_ISS_ID are left unchanged when the columns are null.
            if (Row["APP_ID"] != DBNull.Value) this._APP_ID = Convert.ToDecimal(Row["APP_ID"]);
            // MIN over the order's items gives the smallest APP_ISS_ID. It is NULL only when no
            // item carries one.
            if (Row["APP_ISS_ID"] != DBNull.Value) this._APP_ISS_ID = Convert.ToDecimal(Row["APP_ISS_ID"]);
            
            
        }

        /// <summary>
        /// Uses gQUERYCONSTRUCTORORDER rather than the receipt query above, and also loads USR_ID
        /// and the issuer id.
        /// </summary>
        public Order(decimal pROM_RECEIPTNBR,decimal pPRVISS_ID)
        {
            SelectCommand queryConstructor = new SelectCommand(gQUERYCONSTRUCTORORDER);
            queryConstructor.Fields.Add("ROM_RECEIPTNBR", pROM_RECEIPTNBR);

            // There is no check on Row, so the receipt must exist. Without a row, reading Row on
            // the next line throws.
            Row = queryConstructor.ReturnDataRow(DataBase.Instance.CreateDatabase());

            this.ProviderID = Convert.ToDecimal(Row["PRV_ID"]);
            this.ProviderIssID = pPRVISS_ID;
            // A missing user becomes -1 here. The id-based constructors below use null for the
            // same case.
            this.USR_ID = Row["USR_ID"] != DBNull.Value ? Convert.ToDecimal(Row["USR_ID"]) : -1;
            // Both keys are read from the row, not from the arguments.
            this._TransacionID = Convert.ToDecimal(Row["ROM_TRANID"]);
            this._SequenceID = Convert.ToDecimal(Row["ROM_SEQNBR"]);


            // Unlike the other receipt constructors, a null ROM_REMOTEORDERDATE is not mapped to
            // DateTime.MinValue here, so the column must be filled.
            this._OrderDate = Convert.ToDateTime(Row["ROM_REMOTEORDERDATE"]);
            this._MemoDate = Convert.ToDateTime(Row["ROM_MEMODATE"]);

            if (Row["RVG_DAYSTORECHARGE"] != DBNull.Value)
                this._RVG_DAYSTORECHARGE = Convert.ToInt32(Row["RVG_DAYSTORECHARGE"]);
            else
                this._RVG_DAYSTORECHARGE = 0;

            // A null description reads as an empty string, as in the receipt-only constructor.
            this._RVG_DESC = Row["RVG_DESC"].ToString();

            if (Row["ROM_EXPDATE"] != DBNull.Value)
                this.ExpirationDate = Convert.ToDateTime(Row["ROM_EXPDATE"]);
            else
                this.ExpirationDate = System.DateTime.MinValue;

            this.status = (OrderStatusType)Convert.ToChar(Row["ROM_STATUS"]);
            // A NULL BALANCE becomes 0.
            if (Row["BALANCE"] != DBNull.Value)
                this._Balance = Convert.ToDecimal(Row["BALANCE"]);
            else
                this._Balance = 0;

            if (Row["PRV_ID_SRV"] != DBNull.Value) PRV_ID_SRV = Convert.ToDecimal(Row["PRV_ID_SRV"]);
            if (Row["ROM_ADMINTAX"] != DBNull.Value) this.ROM_ADMINTAX = Convert.ToDecimal(Row["ROM_ADMINTAX"]); else this.ROM_ADMINTAX = 0;
            if (Row["ROM_RECEIPTNBR"] != DBNull.Value) this._ROM_RECEIPTNBR = Convert.ToDecimal(Row["ROM_RECEIPTNBR"]); else this._ROM_RECEIPTNBR = 0;
            if (Row["COM_ID"] != DBNull.Value) this.COM_ID = Convert.ToDecimal(Row["COM_ID"]); else this.COM_ID = 0;
            if (Row["PRVGRP_SEQNBR"] != DBNull.Value) this.PRVGRP_SEQNBR = Convert.ToDecimal(Row["PRVGRP_SEQNBR"]);else  this.PRVGRP_SEQNBR = null;
            if (Row["RVG_ID"] != DBNull.Value) this._RVG_ID = Convert.ToInt32(Row["RVG_ID"]); else this._RVG_ID = 0;
            // The service fee and billet value are sums over active scheduled payments. They
            // become 0 when the order has none.
            if (Row["SP_SERVICEFEE"] != DBNull.Value) this._SP_SERVICEFEE = Convert.ToDecimal(Row["SP_SERVICEFEE"]); else this._SP_SERVICEFEE = 0;
            if (Row["SP_VALORBOLETO"] != DBNull.Value) this._SP_VALORBOLETO = Convert.ToDecimal(Row["SP_VALORBOLETO"]); else this._SP_VALORBOLETO = 0;
            if (Row["ROM_PAYMENTDATE"] != DBNull.Value) 
                this.ROM_PAYMENTDATE = Convert.ToDateTime(Row["ROM_PAYMENTDATE"]);
            else
                this.ROM_PAYMENTDATE = System.DateTime.MinValue;
            if (Row["APP_ID"] != DBNull.Value) this._APP_ID = Convert.ToDecimal(Row["APP_ID"]);
            if (Row["APP_ISS_ID"] != DBNull.Value) this._APP_ISS_ID = Convert.ToDecimal(Row["APP_ISS_ID"]);

        }

        /// <summary>
        /// Same receipt query as the single-argument version, but run in the caller's transaction.
        /// It reads fewer columns: release date, RVG description, fees, payment date and app ids
        /// keep their defaults.
        /// </summary>
        public Order(decimal pROM_RECEIPTNBR, Transaction pTransaction)
        {
            // Reuses the receipt query text of the receipt-only constructor.
            SelectCommand queryConstructor = new SelectCommand(gQUERYCONSTRUCTORECEIPIT);
            queryConstructor.Fields.Add("ROM_RECEIPTNBR", pROM_RECEIPTNBR);

            // The row is read inside the caller's transaction, so rows that transaction has
            // changed but not committed are visible to it. There is no null check, so the receipt
            // must exist.
            Row = queryConstructor.ReturnDataRow(pTransaction);

            // Keys come from the row, as in the receipt-only constructor.
            this.ProviderID = Convert.ToDecimal(Row["PRV_ID"]);
            this._TransacionID = Convert.ToDecimal(Row["ROM_TRANID"]);
            this._SequenceID = Convert.ToDecimal(Row["ROM_SEQNBR"]);


            // A null remote order date becomes DateTime.MinValue.
            this._OrderDate = Row["ROM_REMOTEORDERDATE"] != DBNull.Value ? Convert.ToDateTime(Row["ROM_REMOTEORDERDATE"]) : System.DateTime.MinValue;
            this._MemoDate = Convert.ToDateTime(Row["ROM_MEMODATE"]);
            if (Row["ROM_EXPDATE"] != DBNull.Value)
                this.ExpirationDate = Convert.ToDateTime(Row["ROM_EXPDATE"]);
            else
                this.ExpirationDate = System.DateTime.MinValue;
            this.status = (OrderStatusType)Convert.ToChar(Row["ROM_STATUS"]);
            // A NULL BALANCE becomes 0.
            if (Row["BALANCE"] != DBNull.Value)
                this._Balance = Convert.ToDecimal(Row["BALANCE"]);
            else
                this._Balance = 0;

            if (Row["PRV_ID_SRV"] != DBNull.Value) PRV_ID_SRV = Convert.ToDecimal(Row["PRV_ID_SRV"]);
            // A null ROM_ADMINTAX becomes 0 in this constructor.
            if (Row["ROM_ADMINTAX"] != DBNull.Value) this.ROM_ADMINTAX = Convert.ToDecimal(Row["ROM_ADMINTAX"]); else this.ROM_ADMINTAX = 0;
            if (Row["ROM_RECEIPTNBR"] != DBNull.Value) this._ROM_RECEIPTNBR = Convert.ToDecimal(Row["ROM_RECEIPTNBR"]); else this._ROM_RECEIPTNBR = 0;
            // A missing COM_ID becomes 0.
            if (Row["COM_ID"] != DBNull.Value) this.COM_ID = Convert.ToDecimal(Row["COM_ID"]); else this.COM_ID = 0;
            if (Row["RVG_ID"] != DBNull.Value) this._RVG_ID = Convert.ToInt32(Row["RVG_ID"]); else this._RVG_ID = 0;
        }
    
        /// <summary>
        /// Looks the order up by OD_ID. Missing numeric keys become 0 through the string "0", which
        /// Convert.ToDecimal parses.
        /// </summary>
        public Order(decimal pOd_Id,Transaction pTransaction,int pPRVISS_ID)
        {
            // Looks the order up through its ORDERDETAIL and ORDERMT link, by OD_ID.
            SelectCommand queryConstructor = new SelectCommand(gQUERYCONSTRUCTORORDERMTRECEIPIT);
            queryConstructor.Fields.Add("OD_ID", pOd_Id);

            // Runs in the caller's transaction without a null check, so the OD_ID must match an
            // order.
            Row = queryConstructor.ReturnDataRow(pTransaction);

            // For a null column, the string "0" is converted, which gives 0. For example, a null
            // PRV_ID yields ProviderID 0.
            this.ProviderID = Convert.ToDecimal(Row["PRV_ID"] != DBNull.Value ? Row["PRV_ID"] : "0");
            // The int issuer id is widened to decimal for the field.
            this.ProviderIssID = Convert.ToDecimal(pPRVISS_ID);
            this._TransacionID = Convert.ToDecimal(Row["ROM_TRANID"] != DBNull.Value ? Row["ROM_TRANID"] : "0");
            this._SequenceID = Convert.ToDecimal(Row["ROM_SEQNBR"] != DBNull.Value ? Row["ROM_SEQNBR"] : "0");


            // The cast to object gives both branches of the conditional the same type, so the
            // boxed DateTime.MinValue is passed to Convert.ToDateTime.
            this._OrderDate = Convert.ToDateTime(Row["ROM_REMOTEORDERDATE"] != DBNull.Value ? Row["ROM_REMOTEORDERDATE"] : (object)System.DateTime.MinValue);
            // Both branches are typed as object here. For a null column, the string "0" is what
            // Convert.ToDateTime receives.
            this._MemoDate = Convert.ToDateTime(Row["ROM_MEMODATE"] != DBNull.Value ? Row["ROM_MEMODATE"] : "0");
            if (Row["ROM_EXPDATE"] != DBNull.Value)
                this.ExpirationDate = Convert.ToDateTime(Row["ROM_EXPDATE"]);
            else
                this.ExpirationDate = System.DateTime.MinValue;
            
            // A missing user is kept as null here, not -1.
            this.USR_ID = Row["USR_ID"] != DBNull.Value ? (decimal?)Convert.ToDecimal(Row["USR_ID"]) : null;
            // ROM_STATUS must hold exactly one character.
            this.status = (OrderStatusType)Convert.ToChar(Row["ROM_STATUS"]);
            // A NULL BALANCE becomes 0.
            if (Row["BALANCE"] != DBNull.Value)
                this._Balance = Convert.ToDecimal(Row["BALANCE"]);
            else
                this._Balance = 0;

            if (Row["PRV_ID_SRV"] != DBNull.Value) PRV_ID_SRV = Convert.ToDecimal(Row["PRV_ID_SRV"]);
            // A null admin tax goes through the string "0" and becomes 0.
            this.ROM_ADMINTAX = Convert.ToDecimal(Row["ROM_ADMINTAX"] != DBNull.Value ? Row["ROM_ADMINTAX"] : "0");
            if (Row["ROM_RECEIPTNBR"] != DBNull.Value) this._ROM_RECEIPTNBR = Convert.ToDecimal(Row["ROM_RECEIPTNBR"]); else this._ROM_RECEIPTNBR = 0;
            if (Row["COM_ID"] != DBNull.Value) this.COM_ID = Convert.ToDecimal(Row["COM_ID"]); else this.COM_ID = 0;
            if (Row["RVG_ID"] != DBNull.Value) this._RVG_ID = Convert.ToInt32(Row["RVG_ID"]); else this._RVG_ID = 0;
        }

        /// <summary>
        /// Looks up by transaction and provider only. The sequence number is taken from whatever
        /// row the query returns.
        /// </summary>
        public Order(decimal pRomTranId,decimal pPrvId, Transaction pTransaction, int pPRVISS_ID)
        {
            // No sequence number is bound, unlike the full-key constructors.
            SelectCommand queryConstructor = new SelectCommand(gQUERYCONSTRUCTORRECHARGEORDERMT);
            queryConstructor.Fields.Add("ROM_TRANID", pRomTranId);
            queryConstructor.Fields.Add("PRV_ID", pPrvId);

            // The row is read in the caller's transaction and must exist.
            Row = queryConstructor.ReturnDataRow(pTransaction);

            // Null keys fall back to 0 through the string "0", as in the OD_ID constructor.
            this.ProviderID = Convert.ToDecimal(Row["PRV_ID"] != DBNull.Value ? Row["PRV_ID"] : "0");
            this.ProviderIssID = Convert.ToDecimal(pPRVISS_ID);
            this._TransacionID = Convert.ToDecimal(Row["ROM_TRANID"] != DBNull.Value ? Row["ROM_TRANID"] : "0");
            this._SequenceID = Convert.ToDecimal(Row["ROM_SEQNBR"] != DBNull.Value ? Row["ROM_SEQNBR"] : "0");


            // The object cast lets a null date fall back to DateTime.MinValue.
            this._OrderDate = Convert.ToDateTime(Row["ROM_REMOTEORDERDATE"] != DBNull.Value ? Row["ROM_REMOTEORDERDATE"] : (object)System.DateTime.MinValue);
            this._MemoDate = Convert.ToDateTime(Row["ROM_MEMODATE"] != DBNull.Value ? Row["ROM_MEMODATE"] : "0");
            if (Row["ROM_EXPDATE"] != DBNull.Value)
                this.ExpirationDate = Convert.ToDateTime(Row["ROM_EXPDATE"]);
            else
                this.ExpirationDate = System.DateTime.MinValue;
            
            // A missing user stays null, so the user getter will not try to load one.
            this.USR_ID = Row["USR_ID"] != DBNull.Value ? (decimal?)Convert.ToDecimal(Row["USR_ID"]) : null;
            this.status = (OrderStatusType)Convert.ToChar(Row["ROM_STATUS"]);
            // A NULL BALANCE becomes 0.
            if (Row["BALANCE"] != DBNull.Value)
                this._Balance = Convert.ToDecimal(Row["BALANCE"]);
            else
                this._Balance = 0;

            if (Row["PRV_ID_SRV"] != DBNull.Value) PRV_ID_SRV = Convert.ToDecimal(Row["PRV_ID_SRV"]);
            // A null admin tax becomes 0 through the string "0".
            this.ROM_ADMINTAX = Convert.ToDecimal(Row["ROM_ADMINTAX"] != DBNull.Value ? Row["ROM_ADMINTAX"] : "0");
            if (Row["ROM_RECEIPTNBR"] != DBNull.Value) this._ROM_RECEIPTNBR = Convert.ToDecimal(Row["ROM_RECEIPTNBR"]); else this._ROM_RECEIPTNBR = 0;
            if (Row["COM_ID"] != DBNull.Value) this.COM_ID = Convert.ToDecimal(Row["COM_ID"]); else this.COM_ID = 0;
            if (Row["RVG_ID"] != DBNull.Value) this._RVG_ID = Convert.ToInt32(Row["RVG_ID"]); else this._RVG_ID = 0;
        }
        /// <summary>
        /// Class construction.
        /// </summary>
        /// <param name="pROM_TRANID"></param>
        /// <param name="pROM_REMOTEORDERDATE"></param>
        /// <param name="pROM_MEMODATE"></param>
        /// <param name="pROM_EXPDATE"></param>
        /// <param name="pROM_STATUS"></param>
        public Order(decimal pROM_TRANID, DateTime pROM_REMOTEORDERDATE, DateTime pROM_MEMODATE, DateTime pROM_EXPDATE, string pROM_STATUS)
        {
            // Builds an order in memory without touching the database. The transaction id goes
            // into Number, not TransactionID, and the provider and sequence stay 0.
            this.Number = pROM_TRANID;
            // Date writes _OrderDate, the same field the database constructors fill from
            // ROM_REMOTEORDERDATE.
            this.Date = pROM_REMOTEORDERDATE;
            this.MemoDate = pROM_MEMODATE;
            this.ExpirationDate = pROM_EXPDATE;
            // Convert.ToChar on a string needs exactly one character, so an empty, longer or null
            // status makes this constructor throw.
            this.status = (OrderStatusType)Convert.ToChar(pROM_STATUS);
        }

        public Order(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNBR, object pROM_REMOTEORDERDATE, DateTime pROM_MEMODATE, object pROM_EXPDATE, string pROM_STATUS, object pBALANCE, object pPRV_ID_SRV, object pROM_ADMINTAX, object pROM_RECEIPTNBR, object pCOM_ID, object pCOM_SEQNBR, object pROPT_ID)
        {
            // Build takes the fields as objects so callers can pass DBNull. With no payment
            // method, RVG id or service fee, it gets null, an empty description, 0 and DBNull.
            Build(pPRV_ID, pROM_TRANID, pROM_SEQNBR, pROM_REMOTEORDERDATE, pROM_MEMODATE, pROM_EXPDATE, pROM_STATUS, pBALANCE, pPRV_ID_SRV, pROM_ADMINTAX, pROM_RECEIPTNBR, pCOM_ID, pCOM_SEQNBR, pROPT_ID, null, string.Empty, 0, DBNull.Value);
        }
        public Order(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNBR, object pROM_REMOTEORDERDATE, DateTime pROM_MEMODATE, object pROM_EXPDATE, string pROM_STATUS, object pBALANCE, object pSERVICEFEE, object pPRV_ID_SRV, object pROM_ADMINTAX, object pROM_RECEIPTNBR, object pCOM_ID, object pCOM_SEQNBR, object pROPT_ID)
        {
            // Same as above, with the service fee passed through as the last Build argument.
            Build(pPRV_ID, pROM_TRANID, pROM_SEQNBR, pROM_REMOTEORDERDATE, pROM_MEMODATE, pROM_EXPDATE, pROM_STATUS, pBALANCE, pPRV_ID_SRV, pROM_ADMINTAX, pROM_RECEIPTNBR, pCOM_ID, pCOM_SEQNBR, pROPT_ID, null, string.Empty, 0, pSERVICEFEE);
        }
        public Order(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNBR, object pROM_REMOTEORDERDATE, DateTime pROM_MEMODATE, object pROM_EXPDATE, string pROM_STATUS, object pBALANCE, object pPRV_ID_SRV, object pROM_ADMINTAX, object pROM_RECEIPTNBR, object pCOM_ID, object pCOM_SEQNBR, object pROPT_ID, object pPM_CODE, object pPM_DESC)
        {
            // Adds the payment method code and description; the RVG id is still 0 and the service
            // fee DBNull.
            Build(pPRV_ID, pROM_TRANID, pROM_SEQNBR, pROM_REMOTEORDERDATE, pROM_MEMODATE, pROM_EXPDATE, pROM_STATUS, pBALANCE, pPRV_ID_SRV, pROM_ADMINTAX, pROM_RECEIPTNBR, pCOM_ID, pCOM_SEQNBR, pROPT_ID, pPM_CODE, pPM_DESC, 0, DBNull.Value);
        }
        public Order(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNBR, object pROM_REMOTEORDERDATE, DateTime pROM_MEMODATE, object pROM_EXPDATE, string pROM_STATUS, object pBALANCE, object pPRV_ID_SRV, object pROM_ADMINTAX, object pROM_RECEIPTNBR, object pCOM_ID, object pCOM_SEQNBR, object pROPT_ID, object pPM_CODE, object pPM_DESC, object pRVG_ID)
        {
            // Adds the RVG id; the service fee is still DBNull.
            Build(pPRV_ID, pROM_TRANID, pROM_SEQNBR, pROM_REMOTEORDERDATE, pROM_MEMODATE, pROM_EXPDATE, pROM_STATUS, pBALANCE, pPRV_ID_SRV, pROM_ADMINTAX, pROM_RECEIPTNBR, pCOM_ID, pCOM_SEQNBR, pROPT_ID, pPM_CODE, pPM_DESC, pRVG_ID, DBNull.Value);
        }

        public Provider provider
        {
            get
            {
                // The provider is loaded lazily on first read and then cached. Changing ProviderID
                // afterwards does not reload it unless the setter clears it.
                if (this._Provider == null)
                    this._Provider = new Provider(this.ProviderID);

                return this._Provider;
            }
            // Assigning a provider skips the lazy lookup. Assigning null makes the next read load
            // it again from ProviderID.
            set
            {
                this._Provider = value;

            }

        }
        public User user
        {
            get
            {
                // Only provider 99999 loads the user from USR_ID, once, when a USR_ID is set. Any
                // other provider returns whatever was assigned through the setter, or
                // null.
                if (ProviderID == 99999 && this._User == null && this.USR_ID.HasValue)
                    this._User = new User().GetUserById((decimal)this.USR_ID);
                
                return this._User;
            }
            // Assigning null lets a later read retry the load, but only when ProviderID is 99999
            // and USR_ID has a value.
            set
            {
                this._User = value;

            }

        }

        public Provider providerIssuer
        {
            get
            {
                // Loaded lazily from the issuer id given to the constructor and cached after the
                // first read.
                if (this._ProviderIssuer == null)
                    this._ProviderIssuer = new Provider(this._ProviderIssID);

                return this._ProviderIssuer;
            }
            // Assigning null makes the next read build a new Provider from _ProviderIssID.
            set
            {
                this._ProviderIssuer = value;

            }

        }

        /// <summary>
        /// Holds the ROM_TRANID that the database constructors store. The in-memory date-and-status
        /// constructor stores its transaction id in Number instead.
        /// </summary>
        public decimal TransactionID
        {
            get
            {
                return this._TransacionID;
            }

            set
            {
                this._TransacionID = value;
            }

        }
        public decimal OverduePenaltAmnt
        {
            get
            {
                // A stored zero means "not known", so the overdue value is recomputed on each
                // read. A nonzero stored amount is returned as is.
                if (this._OverduePenaltAmnt == 0)
                {

                    // The computed value is not stored in _OverduePenaltAmnt. Every read while the
                    // field is 0 calls ReturnOverDueValue again.
                    return ReturnOverDueValue();


                }
                else
                {
                    return this._OverduePenaltAmnt;
                }
            }

        }
        /// <summary>
        /// 0 when the order's ROM_RECEIPTNBR column was null or the order was not loaded.
        /// </summary>
        public decimal ROM_RECEIPTNBR
        {
            get
            {
                return this._ROM_RECEIPTNBR;
            }

            set
            {
                this._ROM_RECEIPTNBR = value;
            }

        }
        /// <summary>
        /// Third key part after the provider and transaction ids. It is 0 for in-memory orders
        /// built from dates and status.
        /// </summary>
        public decimal SequenceID
        {
            get
            {
                return this._SequenceID;
            }

            set
            {
                this._SequenceID = value;
            }

        }
        /// <summary>
        /// Only the date-and-status constructor in this file sets it. The database constructors
        /// leave it at 0.
        /// </summary>
        public decimal Number
        {
            get
            {
                return this._NumberOrder;
            }

            set
            {
                this._NumberOrder = value;
            }

        }
        /// <summary>
        /// Whether a null ROM_ADMINTAX reads as 0 or keeps an earlier value depends on the
        /// constructor. On a freshly built order both give 0.
        /// </summary>
        public decimal ROM_ADMINTAX
        {
            get
            {
                return this._ROM_ADMINTAX;
            }

            set
            {
                this._ROM_ADMINTAX = value;
            }

        }
        /// <summary>
        /// 0 when PRL_ID was null. Only the full-key constructors read this column.
        /// </summary>
        public int PRL_ID
        {
            get
            {
                return this._PRL_ID;
            }

            set
            {
                this._PRL_ID = value;
            }

        }
        public decimal SP_SERVICEFEE
        {
            get
            {
                // Rounds only on read; the stored fee keeps full precision. Math.Round uses
                // banker's rounding, so 2.345 reads as 2.34 and 2.355 as 2.36.
                return Math.Round(this._SP_SERVICEFEE, 2);
            }

            // Stores the value unrounded. Only the getter rounds it to two decimals.
            set
            {
                this._SP_SERVICEFEE = value;
            }

        }
        /// <summary>
        /// Returned without rounding, unlike SP_SERVICEFEE.
        /// </summary>
        public decimal SP_VALORBOLETO
        {
            get
            {
                return this._SP_VALORBOLETO;
            }

            set
            {
                this._SP_VALORBOLETO = value;
            }

        }
        /// <summary>
        /// DateTime.MinValue when the order had no remote order date.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return this._OrderDate;
            }

            set
            {
                this._OrderDate = value;
            }

        }
        /// <summary>
        /// Filled from ROM_MEMODATE by every database constructor. The date-and-status constructor
        /// sets it from its argument.
        /// </summary>
        public DateTime MemoDate
        {
            get
            {
                return this._MemoDate;
            }

            set
            {
                this._MemoDate = value;
            }

        }

        /// <summary>
        /// DateTime.MinValue unless the order came from the receipt-only constructor and has a
        /// release date.
        /// </summary>
        public DateTime ReleaseDate
        {
            get
            {
                return this._ReleaseDate;
            }

            set
            {
                this._ReleaseDate = value;
            }

        }

        /// <summary>
        /// Only the receipt-only and receipt-and-issuer constructors fill it. It is 0 when there is
        /// no validity group.
        /// </summary>
        public int RVG_DAYSTORECHARGE
        {
            get
            {
                return this._RVG_DAYSTORECHARGE;
            }

            set
            {
                this._RVG_DAYSTORECHARGE = value;
            }


        }

        /// <summary>
        /// 0 means no validity group.
        /// </summary>
        public int RVG_ID
        {
            get
            {
                return this._RVG_ID;
            }

            set
            {
                this._RVG_ID = value;
            }


        }

        /// <summary>
        /// Among the database constructors, only the two receipt-based ones without a transaction
        /// argument set it. It is empty when the order has no group.
        /// </summary>
        public string RVG_DESC
        {
            get
            {
                return this._RVG_DESC;
            }

            set
            {
                this._RVG_DESC = value;
            }


        }

    }
}
