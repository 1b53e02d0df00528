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
        private decimal _SP_VALORBOLETO = 0;
        private Transaction _OuterTransaction = null;
        private Billet _Billet = null;
        private Invoice _Invoice = null;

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
            SelectCommand queryConstructor = new SelectCommand(base.gQUERYCONSTRUCTOR);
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
                // ROM_STATUS holds a single character whose code is cast straight to
                // OrderStatusType. A status string longer than one character makes Convert.ToChar
                // throw.
                this.status = (OrderStatusType)Convert.ToChar(Row["ROM_STATUS"]);
                this._Balance = Convert.ToDecimal(Row["BALANCE"]);
                this.REGDATE = Convert.ToDateTime(Row["ROM_REGDATE"]);
                // PRV_ID_SRV is only assigned when present. A null column leaves the earlier value
                // in place instead of resetting it to 0.
                if (Row["PRV_ID_SRV"] != DBNull.Value) PRV_ID_SRV = Convert.ToDecimal(Row["PRV_ID_SRV"]);
                if (Row["ROM_ADMINTAX"] != DBNull.Value) this.ROM_ADMINTAX = Convert.ToDecimal(Row["ROM_ADMINTAX"]);
                if (Row["ROM_RECEIPTNBR"] != DBNull.Value) this._ROM_RECEIPTNBR = Convert.ToDecimal(Row["ROM_RECEIPTNBR"]); else this._ROM_RECEIPTNBR = 0;
                if (Row["COM_ID"] != DBNull.Value) this.COM_ID = Convert.ToDecimal(Row["COM_ID"]); else this.COM_ID = 0;
                if (Row["PRL_ID"] != DBNull.Value) this._PRL_ID = Convert.ToInt32(Row["PRL_ID"]); else this._PRL_ID = 0;
                // PRVGRP_SEQNBR is nullable, so a missing group sequence stays distinguishable
                // from a real 0. Most other ids here fall back to 0 instead.
                if (Row["PRVGRP_SEQNBR"] != DBNull.Value) this.PRVGRP_SEQNBR = Convert.ToDecimal(Row["PRVGRP_SEQNBR"]);else this.PRVGRP_SEQNBR = null;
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
            SelectCommand queryConstructor = new SelectCommand(base.gQUERYCONSTRUCTOR);
            queryConstructor.Fields.Add("PRV_ID", pProviderID);
            queryConstructor.Fields.Add("ROM_TRANID", pTransactionID);
            queryConstructor.Fields.Add("ROM_SEQNBR", pSequenceID);

            if (transaction != null)
                Row = queryConstructor.ReturnDataRow(transaction);
            else
                Row = queryConstructor.ReturnDataRow(DataBase.Instance.CreateDatabase());


            this.ProviderID = pProviderID;
            // The issuer id comes from the caller, not from the row.
            this.ProviderIssID = Convert.ToDecimal(pPRVISS_ID);
            this._TransacionID = pTransactionID;
            this._SequenceID = pSequenceID;


            if (Row["ROM_REMOTEORDERDATE"] != DBNull.Value)
                _OrderDate = Convert.ToDateTime(Row["ROM_REMOTEORDERDATE"]);
            else
                _OrderDate = System.DateTime.MinValue;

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
            SelectCommand queryConstructor = new SelectCommand(base.gQUERYCONSTRUCTORECEIPIT);
            queryConstructor.Fields.Add("ROM_RECEIPTNBR", pROM_RECEIPTNBR);

            Row = queryConstructor.ReturnDataRow(DataBase.Instance.CreateDatabase());

           this.ProviderID = Convert.ToDecimal(Row["PRV_ID"]);
            this._TransacionID = Convert.ToDecimal(Row["ROM_TRANID"]);
            this._SequenceID = Convert.ToDecimal(Row["ROM_SEQNBR"]);


            // In this lookup the remote order date is read without a DBNull check, unlike the
            // key-based constructors.
            this._OrderDate = Convert.ToDateTime(Row["ROM_REMOTEORDERDATE"]);
            this._MemoDate = Convert.ToDateTime(Row["ROM_MEMODATE"]);
            if (Row["ROM_RELEASEDATE"] != DBNull.Value)
                this._ReleaseDate = Convert.ToDateTime(Row["ROM_RELEASEDATE"]);
            else
                this._ReleaseDate = System.DateTime.MinValue;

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
            if (Row["BALANCE"] != DBNull.Value)
                this._Balance = Convert.ToDecimal(Row["BALANCE"]);
            else
                this._Balance = 0;

            if (Row["PRV_ID_SRV"] != DBNull.Value) PRV_ID_SRV = Convert.ToDecimal(Row["PRV_ID_SRV"]);
            if (Row["ROM_ADMINTAX"] != DBNull.Value) this.ROM_ADMINTAX = Convert.ToDecimal(Row["ROM_ADMINTAX"]); else this.ROM_ADMINTAX = 0;
            if (Row["ROM_RECEIPTNBR"] != DBNull.Value) this._ROM_RECEIPTNBR = Convert.ToDecimal(Row["ROM_RECEIPTNBR"]); else this._ROM_RECEIPTNBR = 0;
            if (Row["COM_ID"] != DBNull.Value) this.COM_ID = Convert.ToDecimal(Row["COM_ID"]); else this.COM_ID = 0;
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
            if (Row["APP_ISS_ID"] != DBNull.Value) this._APP_ISS_ID = Convert.ToDecimal(Row["APP_ISS_ID"]);
            
            
        }

        /// <summary>
        /// Uses gQUERYCONSTRUCTORORDER rather than the receipt query above, and also loads USR_ID
        /// and the issuer id.
        /// </summary>
        public Order(decimal pROM_RECEIPTNBR,decimal pPRVISS_ID)
        {
            SelectCommand queryConstructor = new SelectCommand(base.gQUERYCONSTRUCTORORDER);
            queryConstructor.Fields.Add("ROM_RECEIPTNBR", pROM_RECEIPTNBR);

            Row = queryConstructor.ReturnDataRow(DataBase.Instance.CreateDatabase());

            this.ProviderID = Convert.ToDecimal(Row["PRV_ID"]);
            this.ProviderIssID = pPRVISS_ID;
            // A missing user becomes -1 here. The id-based constructors below use null for the
            // same case.
            this.USR_ID = Row["USR_ID"] != DBNull.Value ? Convert.ToDecimal(Row["USR_ID"]) : -1;
            this._TransacionID = Convert.ToDecimal(Row["ROM_TRANID"]);
            this._SequenceID = Convert.ToDecimal(Row["ROM_SEQNBR"]);


            this._OrderDate = Convert.ToDateTime(Row["ROM_REMOTEORDERDATE"]);
            this._MemoDate = Convert.ToDateTime(Row["ROM_MEMODATE"]);

            if (Row["RVG_DAYSTORECHARGE"] != DBNull.Value)
                this._RVG_DAYSTORECHARGE = Convert.ToInt32(Row["RVG_DAYSTORECHARGE"]);
            else
                this._RVG_DAYSTORECHARGE = 0;

            this._RVG_DESC = Row["RVG_DESC"].ToString();

            if (Row["ROM_EXPDATE"] != DBNull.Value)
                this.ExpirationDate = Convert.ToDateTime(Row["ROM_EXPDATE"]);
            else
                this.ExpirationDate = System.DateTime.MinValue;

            this.status = (OrderStatusType)Convert.ToChar(Row["ROM_STATUS"]);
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
            SelectCommand queryConstructor = new SelectCommand(base.gQUERYCONSTRUCTORECEIPIT);
            queryConstructor.Fields.Add("ROM_RECEIPTNBR", pROM_RECEIPTNBR);

            Row = queryConstructor.ReturnDataRow(pTransaction);

            this.ProviderID = Convert.ToDecimal(Row["PRV_ID"]);
            this._TransacionID = Convert.ToDecimal(Row["ROM_TRANID"]);
            this._SequenceID = Convert.ToDecimal(Row["ROM_SEQNBR"]);


            this._OrderDate = Convert.ToDateTime(Row["ROM_REMOTEORDERDATE"]);
            this._MemoDate = Convert.ToDateTime(Row["ROM_MEMODATE"]);
            if (Row["ROM_EXPDATE"] != DBNull.Value)
                this.ExpirationDate = Convert.ToDateTime(Row["ROM_EXPDATE"]);
            else
                this.ExpirationDate = System.DateTime.MinValue;
            this.status = (OrderStatusType)Convert.ToChar(Row["ROM_STATUS"]);
            if (Row["BALANCE"] != DBNull.Value)
                this._Balance = Convert.ToDecimal(Row["BALANCE"]);
            else
                this._Balance = 0;

            if (Row["PRV_ID_SRV"] != DBNull.Value) PRV_ID_SRV = Convert.ToDecimal(Row["PRV_ID_SRV"]);
            // ROM_ADMINTAX is read without a DBNull check in this constructor.
            this.ROM_ADMINTAX = Convert.ToDecimal(Row["ROM_ADMINTAX"]);
            if (Row["ROM_RECEIPTNBR"] != DBNull.Value) this._ROM_RECEIPTNBR = Convert.ToDecimal(Row["ROM_RECEIPTNBR"]); else this._ROM_RECEIPTNBR = 0;
            if (Row["COM_ID"] != DBNull.Value) this.COM_ID = Convert.ToDecimal(Row["COM_ID"]); else this.COM_ID = 0;
            if (Row["RVG_ID"] != DBNull.Value) this._RVG_ID = Convert.ToInt32(Row["RVG_ID"]); else this._RVG_ID = 0;
        }
    
        /// <summary>
        /// Looks the order up by OD_ID. Missing numeric keys become 0 through the string "0", which
        /// Convert.ToDecimal parses.
        /// </summary>
        public Order(decimal pOd_Id,Transaction pTransaction,int pPRVISS_ID)
        {
            SelectCommand queryConstructor = new SelectCommand(base.gQUERYCONSTRUCTORORDERMTRECEIPIT);
            queryConstructor.Fields.Add("OD_ID", pOd_Id);

            Row = queryConstructor.ReturnDataRow(pTransaction);

            this.ProviderID = Convert.ToDecimal(Row["PRV_ID"] != DBNull.Value ? Row["PRV_ID"] : "0");
            this.ProviderIssID = Convert.ToDecimal(pPRVISS_ID);
            this._TransacionID = Convert.ToDecimal(Row["ROM_TRANID"] != DBNull.Value ? Row["ROM_TRANID"] : "0");
            this._SequenceID = Convert.ToDecimal(Row["ROM_SEQNBR"] != DBNull.Value ? Row["ROM_SEQNBR"] : "0");


            this._OrderDate = Convert.ToDateTime(Row["ROM_REMOTEORDERDATE"] != DBNull.Value ? Row["ROM_REMOTEORDERDATE"] : "0");
            this._MemoDate = Convert.ToDateTime(Row["ROM_MEMODATE"] != DBNull.Value ? Row["ROM_MEMODATE"] : "0");
            if (Row["ROM_EXPDATE"] != DBNull.Value)
                this.ExpirationDate = Convert.ToDateTime(Row["ROM_EXPDATE"]);
            else
                this.ExpirationDate = System.DateTime.MinValue;
            
            // A missing user is kept as null here, not -1.
            this.USR_ID = Row["USR_ID"] != DBNull.Value ? (decimal?)Convert.ToDecimal(Row["USR_ID"]) : null;
            this.status = (OrderStatusType)Convert.ToChar(Row["ROM_STATUS"]);
            if (Row["BALANCE"] != DBNull.Value)
                this._Balance = Convert.ToDecimal(Row["BALANCE"]);
            else
                this._Balance = 0;

            if (Row["PRV_ID_SRV"] != DBNull.Value) PRV_ID_SRV = Convert.ToDecimal(Row["PRV_ID_SRV"]);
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
            SelectCommand queryConstructor = new SelectCommand(base.gQUERYCONSTRUCTORRECHARGEORDERMT);
            queryConstructor.Fields.Add("ROM_TRANID", pRomTranId);
            queryConstructor.Fields.Add("PRV_ID", pPrvId);

            Row = queryConstructor.ReturnDataRow(pTransaction);

            this.ProviderID = Convert.ToDecimal(Row["PRV_ID"] != DBNull.Value ? Row["PRV_ID"] : "0");
            this.ProviderIssID = Convert.ToDecimal(pPRVISS_ID);
            this._TransacionID = Convert.ToDecimal(Row["ROM_TRANID"] != DBNull.Value ? Row["ROM_TRANID"] : "0");
            this._SequenceID = Convert.ToDecimal(Row["ROM_SEQNBR"] != DBNull.Value ? Row["ROM_SEQNBR"] : "0");


            this._OrderDate = Convert.ToDateTime(Row["ROM_REMOTEORDERDATE"] != DBNull.Value ? Row["ROM_REMOTEORDERDATE"] : "0");
            this._MemoDate = Convert.ToDateTime(Row["ROM_MEMODATE"] != DBNull.Value ? Row["ROM_MEMODATE"] : "0");
            if (Row["ROM_EXPDATE"] != DBNull.Value)
                this.ExpirationDate = Convert.ToDateTime(Row["ROM_EXPDATE"]);
            else
                this.ExpirationDate = System.DateTime.MinValue;
            
            this.USR_ID = Row["USR_ID"] != DBNull.Value ? (decimal?)Convert.ToDecimal(Row["USR_ID"]) : null;
            this.status = (OrderStatusType)Convert.ToChar(Row["ROM_STATUS"]);
            if (Row["BALANCE"] != DBNull.Value)
                this._Balance = Convert.ToDecimal(Row["BALANCE"]);
            else
                this._Balance = 0;

            if (Row["PRV_ID_SRV"] != DBNull.Value) PRV_ID_SRV = Convert.ToDecimal(Row["PRV_ID_SRV"]);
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
            this.Date = pROM_REMOTEORDERDATE;
            this.MemoDate = pROM_MEMODATE;
            this.ExpirationDate = pROM_EXPDATE;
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
            set
            {
                this._Provider = value;

            }

        }
        public User user
        {
            get
            {
                // Only provider 99999 loads the user from USR_ID, and it does so again on every
                // read. Any other provider returns whatever was assigned through the setter, or
                // null.
                if (ProviderID == 99999)
                    this._User = new User().GetUserById((decimal)this.USR_ID);
                
                return this._User;
            }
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
            set
            {
                this._ProviderIssuer = value;

            }

        }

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

                    return ReturnOverDueValue();


                }
                else
                {
                    return this._OverduePenaltAmnt;
                }
            }

        }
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

            set
            {
                this._SP_SERVICEFEE = value;
            }

        }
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
