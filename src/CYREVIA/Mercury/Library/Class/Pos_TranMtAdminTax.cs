/*
 * Maps one POS_TRANMT row and records a sale on a POS device, made of a header row, up to two
 * detail lines and a link back to a recharge order. The search constructor loads a row by
 * transaction number, and Build fills the properties and the base row from explicit values.
 * AddToAccount does its writes on a caller-supplied Transaction: it checks for a POS_SERVICE row
 * in the current date window, derives the device code, and the first time in a window it folds
 * that device's open transactions into a new service record. It then takes the next number from a
 * per-device sequence and writes POS_TRANMT, POS_TRANDT and RECHARGEORDERMT in that order. The
 * three-argument overload wraps all of this in its own transaction and commits only when every
 * step succeeds.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Text;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using System.Windows.Forms;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Holds the POS_TRANMT column values in backing fields; the constructors either load them from
    /// the database, keep the field defaults, or set them through Build.
    /// </summary>
    [Serializable()]
    [ClassDetails("Descrição para Pos_tranmt ")]
    public sealed class Pos_TranMtAdminTax : Base.Object
    {

        #region "QUERY"

        /// <summary>
        /// Selects the 18 columns in the same order as the parameters of Build, filtered only on
        /// transaction number; the &gt;&gt;PTM_TRANNBR placeholder is bound by the field name added
        /// in the search constructor.
        /// </summary>
        private const string QUERYPOSTRANMTADMINTAX = "SELECT PTM_TRANNBR,PD_CODE,TP_ID,PRS_ID,PTM_RCPTNBR,PTM_DATE,PTM_KIND,PTM_DISCFLAG,PTM_DISCPCT,PTM_DISCAMNT,PTM_LNKTRANNBR,PTM_LNKPDCODE,PTM_TIMESTAMP,PTM_UDPSTAT,PTM_CERTIFICATE,PTM_STATUS,PTM_REGDATE,PTM_REGUSER FROM POS_TRANMT WHERE ptm_trannbr = >>PTM_TRANNBR";

        /// <summary>
        /// Counts POS_SERVICE rows whose registration date falls between the two bound dates,
        /// across every device, since the query has no device filter.
        /// </summary>
        private const string QUERYNUMBEROFSERVICES = "SELECT COUNT(1) FROM POS_SERVICE WHERE PS_REGDATE BETWEEN >>PS_REGDATE_INI AND >>PS_REGDATE_FIM";

        private const string QUERYSUBINSERT = "SELECT >>PS_ID ,PTM_TRANNBR,PD_CODE,PRS_ID FROM POS_TRANMT WHERE PD_CODE = >>PD_CODE AND PTM_STATUS = 'C'";
        #endregion "QUERY"

        #region "PRIVATE PROPERTIES"

        private decimal _PTM_TRANNBR;
        private decimal _PD_CODE;
        private decimal _TP_ID;
        private decimal _PRS_ID;
        /// <summary>
        /// Receipt number, discount fields and certificate default to zero, and AddToAccount
        /// inserts these field values as they stand, so a blank instance writes zeros for them.
        /// </summary>
        private decimal _PTM_RCPTNBR = new decimal(0);
        /// <summary>
        /// PTM_DATE and PTM_TIMESTAMP default to the moment the instance is created, not the moment
        /// AddToAccount inserts the row.
        /// </summary>
        private System.DateTime _PTM_DATE = DateTime.Now;
        /// <summary>
        /// Kind defaults to "N" and is written unchanged by AddToAccount unless the caller sets it
        /// first.
        /// </summary>
        private string _PTM_KIND = "N";
        private decimal _PTM_DISCFLAG = new decimal(0);
        private decimal _PTM_DISCPCT = new decimal(0);
        private decimal _PTM_DISCAMNT = new decimal(0);
        /// <summary>
        /// Link fields, TP_ID and PTM_UDPSTAT keep their zero default until Build or a database
        /// load sets them.
        /// </summary>
        private decimal _PTM_LNKTRANNBR;
        private decimal _PTM_LNKPDCODE;
        private System.DateTime _PTM_TIMESTAMP = DateTime.Now;
        private decimal _PTM_UDPSTAT;
        private decimal _PTM_CERTIFICATE = new decimal(0);
        /// <summary>
        /// Status, registration date and user have no defaults here; AddToAccount writes its own
        /// values for these columns instead of reading these fields.
        /// </summary>
        private string _PTM_STATUS;
        private DateTime _PTM_REGDATE;
        private string _PTM_REGUSER;

        #endregion "PRIVATE PROPERTIES"

        #region "CONSTRUCTOR"

        #region "SEARCH CONSTRUCTOR"
        /// <summary>
        /// Loads the row whose PTM_TRANNBR matches; the match is on transaction number alone, not
        /// on device code.
        /// </summary>
        public Pos_TranMtAdminTax(decimal ptm_trannbr)
        {
            SelectCommand Execute = new SelectCommand(QUERYPOSTRANMTADMINTAX);
            Execute.Fields.Add("PTM_TRANNBR",ptm_trannbr,ItemType.Decimal);
            // ReturnDataRow runs the query on a newly created database connection, and the base
            // class's ReflectRow copies that row into this object.
            this.ReflectRow(Execute.ReturnDataRow(DataBase.Instance.CreateDatabase()));
        }
        #endregion "SEARCH CONSTRUCTOR"

        #region "BLANK INSTANCE CONSTRUCTOR"

        /// <summary>
        /// Leaves every field at its declared default, the usual starting point before calling
        /// AddToAccount.
        /// </summary>
        public Pos_TranMtAdminTax()
        {
        }

        #endregion "BLANK INSTANCE CONSTRUCTOR"

        #region "INSTANCE CONSTRUCTOR"

        /// <summary>
        /// Delegates to Build so the properties and the base row are filled in one place.
        /// </summary>
        public Pos_TranMtAdminTax(decimal ptm_trannbr, decimal pd_code, decimal tp_id, decimal prs_id, decimal ptm_rcptnbr, System.DateTime ptm_date, string ptm_kind, decimal ptm_discflag, decimal ptm_discpct, decimal ptm_discamnt, decimal ptm_lnktrannbr, decimal ptm_lnkpdcode, System.DateTime ptm_timestamp, decimal ptm_udpstat, decimal ptm_certificate, string ptm_status, DateTime ptm_regdate, string ptm_reguser)
        {
            this.Build(ptm_trannbr, pd_code, tp_id, prs_id, ptm_rcptnbr, ptm_date, ptm_kind, ptm_discflag, ptm_discpct, ptm_discamnt, ptm_lnktrannbr, ptm_lnkpdcode, ptm_timestamp, ptm_udpstat, ptm_certificate, ptm_status, ptm_regdate, ptm_reguser);
        }

        #endregion "INSTANCE CONSTRUCTOR"

        #endregion "CONSTRUCTOR"

        #region "METHODS"

        /// <summary>
        /// Sets each property, then hands the same values to BuildRow as an array in the select
        /// query's column order, so the object's properties and its row agree.
        /// </summary>
        public void Build(decimal ptm_trannbr, decimal pd_code, decimal tp_id, decimal prs_id, decimal ptm_rcptnbr, System.DateTime ptm_date, string ptm_kind, decimal ptm_discflag, decimal ptm_discpct, decimal ptm_discamnt, decimal ptm_lnktrannbr, decimal ptm_lnkpdcode, System.DateTime ptm_timestamp, decimal ptm_udpstat, decimal ptm_certificate, string ptm_status, DateTime ptm_regdate, string ptm_reguser)
        {
            this.PTM_TRANNBR = ptm_trannbr;
            this.PD_CODE = pd_code;
            this.TP_ID = tp_id;
            this.PRS_ID = prs_id;
            this.PTM_RCPTNBR = ptm_rcptnbr;
            this.PTM_DATE = ptm_date;
            this.PTM_KIND = ptm_kind;
            this.PTM_DISCFLAG = ptm_discflag;
            this.PTM_DISCPCT = ptm_discpct;
            this.PTM_DISCAMNT = ptm_discamnt;
            this.PTM_LNKTRANNBR = ptm_lnktrannbr;
            this.PTM_LNKPDCODE = ptm_lnkpdcode;
            this.PTM_TIMESTAMP = ptm_timestamp;
            this.PTM_UDPSTAT = ptm_udpstat;
            this.PTM_CERTIFICATE = ptm_certificate;
            this.PTM_STATUS = ptm_status;
            PTM_REGDATE = ptm_regdate;
            PTM_REGUSER = ptm_reguser;

            // The array order must follow the parameter list and the select column list;
            // reordering one without the others would put values in the wrong columns.
            this.BuildRow(this.Row, new object[]{ptm_trannbr,pd_code,tp_id,prs_id,ptm_rcptnbr,ptm_date,ptm_kind,ptm_discflag,ptm_discpct,ptm_discamnt,ptm_lnktrannbr,ptm_lnkpdcode,ptm_timestamp,ptm_udpstat,ptm_certificate,ptm_status,ptm_regdate,ptm_reguser});
        }

       /// <summary>
       /// Runs every statement on the given transaction and leaves commit or rollback to the
       /// caller. On return, PD_CODE, PRS_ID and PTM_TRANNBR on this instance hold the keys of the
       /// new transaction. Exceptions are passed on to the caller.
       /// </summary>
       public void AddToAccount(string REGUSER,decimal ADMIN_TAX, Order order, Transaction transaction)
        {
             try
            {
               // The count decides below whether this call must first open a POS_SERVICE record
               // for the current window.
               SelectCommand cmd = new SelectCommand(QUERYNUMBEROFSERVICES);

               // Both bounds come from DateFormat applied to the current time, and each bound
               // reads DateTime.Now separately.
               cmd.Fields.Add("PS_REGDATE_INI", DateFormat.ToBeginDateTime(DateTime.Now), ItemType.Date);
               cmd.Fields.Add("PS_REGDATE_FIM", DateFormat.ToEndDateTime(DateTime.Now), ItemType.Date);
               decimal numberOfuses = new Decimal(0);
               numberOfuses = Convert.ToDecimal(cmd.ReturnScalar(transaction));

               // These two items restrict the Max lookup to POS_DEVICE rows with PD_STATUS 'A' and
               // PDT_ID '2'.
               List<DBItem> lstMax = new List<DBItem>();
               lstMax.Add(new DBItem("PD_STATUS", "A", ItemType.String));
               lstMax.Add(new DBItem("PDT_ID", "2", ItemType.String));

               // The device code is one less than what Max.NextValue returns for the filtered
               // devices; for example, if NextValue returns 8, the device code used for every
               // write below is 7.
               this.PD_CODE = Max.NextValue("POS_DEVICE", "PD_CODE",lstMax) - 1;
               // The PRS_ID comes from the ADMINTAXPRSID setting in the POSSYSTEM group; a value
               // that does not convert to decimal throws here, before any write has been made.
               this.PRS_ID = Convert.ToDecimal(Settings.ReturnSPValue("ADMINTAXPRSID", "POSSYSTEM"));

               decimal pS_ID;
               InsertCommand commandPOSService;
               SqlQuery consultaParaSubInsert;
               UpdateCommand update_POS_TRANMT;
               
                // This block runs only when no POS_SERVICE row exists in the window, so the first
                // call in a window opens the service record and later calls in the same window
                // skip it.
                if(numberOfuses == new Decimal(0))
               {
                   
                    // A new POS_SERVICE key is taken from Max and reused as the link key in the
                    // INSERT ... SELECT below.
                    pS_ID = Max.NextValue("POS_SERVICE", "PS_ID");

                    commandPOSService = new InsertCommand("POS_SERVICE");
                    commandPOSService.Fields.Add("PS_ID", pS_ID, ItemType.Decimal);
                    commandPOSService.Fields.Add("PRS_ID", this.PRS_ID, ItemType.Decimal);
                    commandPOSService.Fields.Add("PS_REGDATE", DateTime.Now, ItemType.Date);
                    commandPOSService.Fields.Add("PS_REGUSER", REGUSER, ItemType.String);
                    commandPOSService.Execute(transaction);



                    // Copies every POS_TRANMT row of this device with status 'C' into
                    // POS_SERVICEXTRANMT under the new PS_ID, in one set-based statement; with no
                    // such rows it inserts nothing.
                    consultaParaSubInsert = new SqlQuery(transaction, "INSERT INTO POS_SERVICEXTRANMT (PS_ID,PTM_TRANNBR,PD_CODE,PRS_ID) SELECT >>PS_ID,PTM_TRANNBR,PD_CODE,PRS_ID FROM POS_TRANMT WHERE PD_CODE = >>PD_CODE AND PTM_STATUS = 'C'");
                    consultaParaSubInsert.AddParameter("PS_ID", pS_ID);
                    consultaParaSubInsert.AddParameter("PD_CODE", this.PD_CODE);
                    consultaParaSubInsert.ExecuteNonQuery();

                    // The status update must come after the copy, because the copy selects on
                    // PTM_STATUS = 'C'; running it first would leave nothing to link.
                    update_POS_TRANMT = new UpdateCommand("POS_TRANMT");
                    update_POS_TRANMT.Fields.Add("PTM_STATUS", "Z", ItemType.String);
                    // The condition filters on PD_CODE alone, so every POS_TRANMT row of the
                    // device is set to 'Z' whatever its prior status. The new row inserted below
                    // is not affected, since it is written afterwards.
                    update_POS_TRANMT.Condition = " WHERE PD_CODE = <<PD_CODE";
                    update_POS_TRANMT.Conditions.Add("PD_CODE", this.PD_CODE, ItemType.Decimal);
                    update_POS_TRANMT.Execute(transaction);
                }

                ///POS_TRANMT
                string txtSequencia = "PD_" + PD_CODE.ToString() + "_TRANNBR";

                // Each device has its own sequence, named from the device code; a device code of 7
                // gives the sequence name "PD_7_TRANNBR".
                this.PTM_TRANNBR = Sequence.NextValue(txtSequencia);
                InsertCommand insertTranMt = new InsertCommand("POS_TRANMT");
                insertTranMt.Fields.Add("PTM_TRANNBR", this.PTM_TRANNBR, ItemType.Decimal);
                insertTranMt.Fields.Add("PD_CODE", this.PD_CODE, ItemType.Decimal);
                insertTranMt.Fields.Add("PRS_ID", this.PRS_ID, ItemType.Decimal);
                insertTranMt.Fields.Add("PTM_RCPTNBR", this.PTM_RCPTNBR, ItemType.Decimal);
                insertTranMt.Fields.Add("PTM_DATE", this.PTM_DATE, ItemType.Date);
                insertTranMt.Fields.Add("PTM_KIND", this.PTM_KIND, ItemType.String);
                insertTranMt.Fields.Add("PTM_DISCFLAG", this.PTM_DISCFLAG, ItemType.Decimal);
                insertTranMt.Fields.Add("PTM_DISCPCT", this.PTM_DISCPCT, ItemType.Decimal);
                insertTranMt.Fields.Add("PTM_DISCAMNT", this.PTM_DISCAMNT, ItemType.Decimal);
                // PTM_TIMESTAMP is included only on SQL Server; for any other database type the
                // column is left out of the insert.
                if (transaction.DataBase.DataBaseType == DataBaseType.SqlServer)
                { 
                  insertTranMt.Fields.Add("PTM_TIMESTAMP", this.PTM_TIMESTAMP, ItemType.Date);
                }
                insertTranMt.Fields.Add("PTM_CERTIFICATE", this.PTM_CERTIFICATE, ItemType.Decimal);
                // The new header is always inserted with status 'C', which is the status the
                // service block above selects on in a later window.
                insertTranMt.Fields.Add("PTM_STATUS", "C", ItemType.String);
                // Registration date and user come from the current time and the REGUSER argument,
                // not from PTM_REGDATE or PTM_REGUSER.
                insertTranMt.Fields.Add("PTM_REGDATE", DateTime.Now, ItemType.Date);
                insertTranMt.Fields.Add("PTM_REGUSER", REGUSER, ItemType.String);
                insertTranMt.Execute(transaction);

                /// MOVIMENTO DO POS_TRANDT

                /// Movimenta a taxa administrativa    
                decimal PP_CODE;
                InsertCommand insertTranDt;

                // The fee line is written for any non-zero ADMIN_TAX, negative amounts included; a
                // zero fee writes no line.
                if (ADMIN_TAX != new decimal(0))
                {
                     // The product code is read from the ADMINTAXPRODUCTID setting; a failure here
                     // comes after the header insert, so only a rollback of the transaction
                     // removes that header.
                     PP_CODE = Convert.ToDecimal(Settings.ReturnSPValue("ADMINTAXPRODUCTID", "POSSYSTEM"));

                    insertTranDt = new InsertCommand("POS_TRANDT");
                    insertTranDt.Fields.Add("PTM_TRANNBR", this.PTM_TRANNBR, ItemType.Decimal);
                    insertTranDt.Fields.Add("PD_CODE", this.PD_CODE, ItemType.Decimal);
                    // The fee line always takes sequence 1, with quantity 1, no promotion,
                    // discount or VAT, and the fee as price, transaction price and amount.
                    insertTranDt.Fields.Add("PTD_SEQNBR", 1, ItemType.Decimal);
                    insertTranDt.Fields.Add("PP_CODE", PP_CODE, ItemType.Decimal);
                    insertTranDt.Fields.Add("PTD_QTY", 1, ItemType.Decimal);
                    insertTranDt.Fields.Add("PTD_PRODPRICE", ADMIN_TAX, ItemType.Decimal);
                    insertTranDt.Fields.Add("PTD_PROMOFLAG", 0, ItemType.Decimal);
                    insertTranDt.Fields.Add("PTD_PROMOPRICE", 0, ItemType.Decimal);
                    insertTranDt.Fields.Add("PTD_DISCFLAG", 0, ItemType.Decimal);
                    insertTranDt.Fields.Add("PTD_DISCPCT", 0, ItemType.Decimal);
                    insertTranDt.Fields.Add("PTD_TRANPRICE", ADMIN_TAX, ItemType.Decimal);
                    insertTranDt.Fields.Add("PTD_DISCAMNT", 0, ItemType.Decimal);
                    insertTranDt.Fields.Add("PTD_VATPCT", 0, ItemType.Decimal);
                    insertTranDt.Fields.Add("PTD_VATAMNT", 0, ItemType.Decimal);
                    insertTranDt.Fields.Add("PTD_AMOUNT", ADMIN_TAX, ItemType.Decimal);
                    insertTranDt.Fields.Add("PTD_CERTIFICATE", 0, ItemType.Decimal);
                    insertTranDt.Fields.Add("PTD_STATUS", "A", ItemType.String);
                    insertTranDt.Fields.Add("PTD_REGDATE", DateTime.Now, ItemType.Date);
                    insertTranDt.Fields.Add("PTD_REGUSER", REGUSER, ItemType.String);
                    insertTranDt.Execute(transaction);
                }

               /// Movimenta o produto de recarga

                decimal pP_CODE = Convert.ToDecimal(Settings.ReturnSPValue("ORDERPRODUCTID", "VTWEB"));

                // The recharge line is always written, with the product code taken from the
                // ORDERPRODUCTID setting in the VTWEB group.
                insertTranDt = new InsertCommand("POS_TRANDT");
                insertTranDt.Fields.Add("PTM_TRANNBR", this.PTM_TRANNBR, ItemType.Decimal);
                insertTranDt.Fields.Add("PD_CODE", this.PD_CODE, ItemType.Decimal);
                insertTranDt.Fields.Add("PTD_SEQNBR", 2, ItemType.Decimal);
                insertTranDt.Fields.Add("PP_CODE", pP_CODE, ItemType.Decimal);
                insertTranDt.Fields.Add("PTD_QTY", 1, ItemType.Decimal);
                // The order balance fills price, transaction price and amount; with quantity 1 and
                // zero discount and VAT, an order balance of 50 gives a line amount of 50.
                insertTranDt.Fields.Add("PTD_PRODPRICE", order.Balance, ItemType.Decimal);
                insertTranDt.Fields.Add("PTD_PROMOFLAG", 0, ItemType.Decimal);
                insertTranDt.Fields.Add("PTD_PROMOPRICE", 0, ItemType.Decimal);
                insertTranDt.Fields.Add("PTD_DISCFLAG", 0, ItemType.Decimal);
                insertTranDt.Fields.Add("PTD_DISCPCT", 0, ItemType.Decimal);
                insertTranDt.Fields.Add("PTD_TRANPRICE", order.Balance, ItemType.Decimal);
                insertTranDt.Fields.Add("PTD_DISCAMNT", 0, ItemType.Decimal);
                insertTranDt.Fields.Add("PTD_VATPCT", 0, ItemType.Decimal);
                insertTranDt.Fields.Add("PTD_VATAMNT", 0, ItemType.Decimal);
                insertTranDt.Fields.Add("PTD_AMOUNT", order.Balance, ItemType.Decimal);
                insertTranDt.Fields.Add("PTD_CERTIFICATE", 0, ItemType.Decimal);
                insertTranDt.Fields.Add("PTD_STATUS", "A", ItemType.String);
                insertTranDt.Fields.Add("PTD_REGDATE", DateTime.Now, ItemType.Date);
                insertTranDt.Fields.Add("PTD_REGUSER", REGUSER, ItemType.String);
                insertTranDt.Execute(transaction);

                /// atualiza na tabela RECHARGEORDERMT
                UpdateCommand updatePTMTRANNBRPDCODE = new UpdateCommand("RECHARGEORDERMT");
                // Writes the new transaction number and device code onto the order row, which ties
                // the order to this sale.
                updatePTMTRANNBRPDCODE.Fields.Add("PTM_TRANNBR", this.PTM_TRANNBR, ItemType.Decimal);
                updatePTMTRANNBRPDCODE.Fields.Add("PD_CODE", this.PD_CODE, ItemType.Decimal);
                // The row is picked by transaction id, sequence and provider together, all taken
                // from the order.
                updatePTMTRANNBRPDCODE.Condition = " WHERE ROM_TRANID = <<ROM_TRANID AND ROM_SEQNBR = <<ROM_SEQNBR AND PRV_ID =<<PRV_ID";
                updatePTMTRANNBRPDCODE.Conditions.Add("ROM_TRANID", order.TransactionID, ItemType.Decimal);
                updatePTMTRANNBRPDCODE.Conditions.Add("ROM_SEQNBR", order.SequenceID, ItemType.Decimal);
                updatePTMTRANNBRPDCODE.Conditions.Add("PRV_ID", order.ProviderID, ItemType.Decimal);
                updatePTMTRANNBRPDCODE.Execute(transaction);

            }
            catch (Exception exc)
            {
                throw exc;
            }
	    }


       /// <summary>
       /// Opens its own transaction and commits it only after every step succeeds. Any failure
       /// rolls the transaction back and is wrapped in a new exception.
       /// </summary>
       public void AddToAccount(string pREGUSER,decimal pADMIN_TAX,Order pOrder)
       {
           // The transaction is created outside the try block so the catch can still roll it back.
           Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());
           try
           {
               // Every write in the four-argument overload shares this transaction, so a rollback
               // undoes the header, the detail lines, the service link and the order update
               // together.
               this.AddToAccount(pREGUSER,pADMIN_TAX,pOrder,transaction);
               // Commit is reached only when the inner call returns without throwing.
               transaction.Commit();
           }
           catch (Exception ex)
           {
               transaction.Rollback();
               // The original exception is kept as the inner exception of the new one.
               throw new Exception("Erro ao inserir uma nova transação",ex);
           }
       }
        #endregion "METHODS"

        #region "DAO PROPERTIES"

        /// <summary>
        /// Primary key of the row; AddToAccount overwrites it with the next value of the device's
        /// sequence.
        /// </summary>
        [Hidden(false,false,true)]
        [ReadOnly()]
        [PrimaryKey]
        [PropertyDetails("Id",VarType.Decimal, -1)]
        public decimal PTM_TRANNBR
        {
            get
            {
                return _PTM_TRANNBR;
            }
            set
            {
                _PTM_TRANNBR = value;
            }
        }
        
        /// <summary>
        /// AddToAccount replaces any value set here with the device code derived from
        /// Max.NextValue.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal, -1)]
        public decimal PD_CODE
        {
            get
            {
                return _PD_CODE;
            }
            set
            {
                _PD_CODE = value;
            }
        }
        
        /// <summary>
        /// TP_ID is loaded and built but is not part of the insert that AddToAccount performs.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal, -1)]
        public decimal TP_ID
        {
            get
            {
                return _TP_ID;
            }
            set
            {
                _TP_ID = value;
            }
        }
        
        /// <summary>
        /// AddToAccount overwrites this with the ADMINTAXPRSID setting before the first write.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal, -1)]
        public decimal PRS_ID
        {
            get
            {
                return _PRS_ID;
            }
            set
            {
                _PRS_ID = value;
            }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal PTM_RCPTNBR
        {
            get
            {
                return _PTM_RCPTNBR;
            }
            set
            {
                _PTM_RCPTNBR = value;
            }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public System.DateTime PTM_DATE
        {
            get
            {
                return _PTM_DATE;
            }
            set
            {
                _PTM_DATE = value;
            }
        }
        
        /// <summary>
        /// Declared with length 1; the default "N" goes into the insert as it stands.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO",VarType.String, 1)]
        public string PTM_KIND
        {
            get
            {
                return _PTM_KIND;
            }
            set
            {
                _PTM_KIND = value;
            }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal, -1)]
        public decimal PTM_DISCFLAG
        {
            get
            {
                return _PTM_DISCFLAG;
            }
            set
            {
                _PTM_DISCFLAG = value;
            }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal, -1)]
        public decimal PTM_DISCPCT
        {
            get
            {
                return _PTM_DISCPCT;
            }
            set
            {
                _PTM_DISCPCT = value;
            }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal, -1)]
        public decimal PTM_DISCAMNT
        {
            get
            {
                return _PTM_DISCAMNT;
            }
            set
            {
                _PTM_DISCAMNT = value;
            }
        }
        
        /// <summary>
        /// The link fields are read by the select and set by Build, but AddToAccount does not
        /// include them in its insert.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal, -1)]
        public decimal PTM_LNKTRANNBR
        {
            get
            {
                return _PTM_LNKTRANNBR;
            }
            set
            {
                _PTM_LNKTRANNBR = value;
            }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal, -1)]
        public decimal PTM_LNKPDCODE
        {
            get
            {
                return _PTM_LNKPDCODE;
            }
            set
            {
                _PTM_LNKPDCODE = value;
            }
        }
        
        /// <summary>
        /// Written by AddToAccount only when the database type is SQL Server.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO",VarType.DateTime, -1)]
        public System.DateTime PTM_TIMESTAMP
        {
            get
            {
                return _PTM_TIMESTAMP;
            }
            set
            {
                _PTM_TIMESTAMP = value;
            }
        }
        
        /// <summary>
        /// PTM_UDPSTAT, like the link fields, is never included in the insert that AddToAccount
        /// performs.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal, -1)]
        public decimal PTM_UDPSTAT
        {
            get
            {
                return _PTM_UDPSTAT;
            }
            set
            {
                _PTM_UDPSTAT = value;
            }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal, -1)]
        public decimal PTM_CERTIFICATE
        {
            get
            {
                return _PTM_CERTIFICATE;
            }
            set
            {
                _PTM_CERTIFICATE = value;
            }
        }
        
        /// <summary>
        /// Offers the status through a combo box bound to BaseStatusCollection; rows inserted by
        /// AddToAccount get 'C' regardless of this value.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string PTM_STATUS
        {
            get
            {
                return _PTM_STATUS;
            }
            set
            {
                _PTM_STATUS = value;
            }
        }
        
        /// <summary>
        /// Loaded and built like the other columns, but AddToAccount stores the current time in
        /// this column instead.
        /// </summary>
        [Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime PTM_REGDATE
        {
            get
            {
                return _PTM_REGDATE;
            }
            set
            {
                _PTM_REGDATE = value;
            }
        }
        
        /// <summary>
        /// Declared with length 20; AddToAccount stores its REGUSER argument in this column rather
        /// than this property.
        /// </summary>
        [System.ComponentModel.DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        [PropertyDetails("Usuário", VarType.String, 20)]
        public string PTM_REGUSER
        {
            get
            {
                return _PTM_REGUSER;
            }
            set
            {
                _PTM_REGUSER = value;
            }
        }
        #endregion "DAO PROPERTIES"
    }
}
