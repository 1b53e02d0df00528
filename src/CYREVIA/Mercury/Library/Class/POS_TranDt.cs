/*
 * Maps rows of the POS_TRANDT table to an object with one property per column, and moves those
 * values between the object and the database. One constructor loads a row by transaction number
 * through the SELECT text and ReflectRow. The other takes all 36 column values and passes them
 * through Build, which sets the properties and also fills the inherited Row through BuildRow. Add
 * and Update read the current property values and send them to a database object from
 * DataBase.Instance.CreateDatabase(). Each wraps any failure in a new Exception that keeps the
 * original as inner exception, and Update matches rows on PTM_TRANNBR alone.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Data;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Class;
using System.ComponentModel;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Descrição para Pos_trandt 
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Pos_trandt ")]
    public sealed class Pos_TranDt : CYREVIA.Mercury.Library.Base.Object
    {
        #region Querys

        /// <summary>
        /// The column list is in the same order as the parameters of the full constructor and
        /// Build. Adding a column therefore means changing this query, both parameter lists, the
        /// BuildRow call, Add, Update, and a property with its backing field, all together. The
        /// filter uses the &gt;&gt;PTM_TRANNBR marker, whose name matches the field added in the
        /// loading constructor.
        /// </summary>
        private const string QUERYSELECTPOS_TRANDT = "SELECT PTM_TRANNBR,PD_CODE,PTD_SEQNBR,ISS_ID,CD_ID,CRD_SNR,PP_CODE,PTD_QTY,PTD_PRODPRICE,PTD_PROMOFLAG,PTD_PROMOPRICE,PTD_DISCFLAG,PTD_DISCPCT,PTD_TRANPRICE,PTD_DISCAMNT,PTD_VATPCT,PTD_VATAMNT,PTD_AMOUNT,PTD_RSN1,PTD_RSN2,PTD_TSN,PTD_SALDO,PTD_APPID,PTD_ISSID,PTD_DATEBALANCE1,PTD_DATEBALANCE2,PTD_BALANCE1,PTD_BALANCE2,PTD_RLDID,PTD_RLDYEAR,PTD_AMNTLOADED,PTD_NBROFLOADS,PTD_CERTIFICATE,PTD_STATUS,PTD_REGDATE,PTD_REGUSER FROM POS_TRANDT WHERE PTM_TRANNBR = >>PTM_TRANNBR";

        #endregion

        #region Construtores

        /// <summary>
        /// Loads by transaction number only, because the filter does not include PTD_SEQNBR. It
        /// cannot choose between detail rows that share one transaction number.
        /// </summary>
        public Pos_TranDt(Decimal ptm_trannbr)
        {
            SelectCommand selectCommand = new SelectCommand(QUERYSELECTPOS_TRANDT);
            // The value is added as a named field of the command and is not concatenated into the
            // SQL text. It is tagged ItemType.Number to match the numeric key column.
            selectCommand.Fields.Add("PTM_TRANNBR", ptm_trannbr, ItemType.Number);
            // Each call creates its own database object through CreateDatabase. The returned row
            // goes straight to ReflectRow, and this constructor makes no check of its own first.
            DataRow selected = selectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            // On this path the values come from the base class's ReflectRow and not from Build, so
            // the property assignments in Build are not run here.
            ReflectRow(selected);
        }

        /// <summary>
        /// Builds an instance without touching the database; call Add to insert it, or Update to
        /// overwrite rows with the same transaction number. The parameters follow the SELECT column
        /// order: 33 decimals, then the status string, the registration date and the user string.
        /// </summary>
        public Pos_TranDt(Decimal ptm_trannbr, Decimal pd_code, Decimal ptd_seqnbr, Decimal iss_id, Decimal cd_id, Decimal crd_snr, Decimal pp_code, Decimal ptd_qty, Decimal ptd_prodprice, Decimal ptd_promoflag, Decimal ptd_promoprice, Decimal ptd_discflag, Decimal ptd_discpct, Decimal ptd_tranprice, Decimal ptd_discamnt, Decimal ptd_vatpct, Decimal ptd_vatamnt, Decimal ptd_amount, Decimal ptd_rsn1, Decimal ptd_rsn2, Decimal ptd_tsn, Decimal ptd_saldo, Decimal ptd_appid, Decimal ptd_issid, Decimal ptd_datebalance1, Decimal ptd_datebalance2, Decimal ptd_balance1, Decimal ptd_balance2, Decimal ptd_rldid, Decimal ptd_rldyear, Decimal ptd_amntloaded, Decimal ptd_nbrofloads, Decimal ptd_certificate, System.String ptd_status, System.DateTime ptd_regdate, System.String ptd_reguser)
        {
            // All the arguments are positional and most share the decimal type, so swapping two of
            // them still compiles and stores values in the wrong columns. Keep this order
            // identical to Build's parameters.
            Build(
            ptm_trannbr, pd_code, ptd_seqnbr, iss_id, cd_id, crd_snr, pp_code, ptd_qty, ptd_prodprice, ptd_promoflag, ptd_promoprice, ptd_discflag, ptd_discpct, ptd_tranprice, ptd_discamnt, ptd_vatpct, ptd_vatamnt, ptd_amount, ptd_rsn1, ptd_rsn2, ptd_tsn, ptd_saldo, ptd_appid, ptd_issid, ptd_datebalance1, ptd_datebalance2, ptd_balance1, ptd_balance2, ptd_rldid, ptd_rldyear, ptd_amntloaded, ptd_nbrofloads, ptd_certificate, ptd_status, ptd_regdate, ptd_reguser            );
        }

        #endregion
        
        #region Metodos

        /// <summary>
        /// Public, so a caller can refill every value of an existing instance at once; it writes
        /// nothing to the database. Values such as PTD_AMOUNT, PTD_VATAMNT and PTD_DISCAMNT are
        /// stored as given, and nothing here derives one from another. For example, a PTD_QTY of 2
        /// and a PTD_PRODPRICE of 5 do not produce a PTD_AMOUNT of 10 unless the caller passes 10.
        /// </summary>
        public void Build(Decimal ptm_trannbr, Decimal pd_code, Decimal ptd_seqnbr, Decimal iss_id, Decimal cd_id, Decimal crd_snr, Decimal pp_code, Decimal ptd_qty, Decimal ptd_prodprice, Decimal ptd_promoflag, Decimal ptd_promoprice, Decimal ptd_discflag, Decimal ptd_discpct, Decimal ptd_tranprice, Decimal ptd_discamnt, Decimal ptd_vatpct, Decimal ptd_vatamnt, Decimal ptd_amount, Decimal ptd_rsn1, Decimal ptd_rsn2, Decimal ptd_tsn, Decimal ptd_saldo, Decimal ptd_appid, Decimal ptd_issid, Decimal ptd_datebalance1, Decimal ptd_datebalance2, Decimal ptd_balance1, Decimal ptd_balance2, Decimal ptd_rldid, Decimal ptd_rldyear, Decimal ptd_amntloaded, Decimal ptd_nbrofloads, Decimal ptd_certificate, System.String ptd_status, System.DateTime ptd_regdate, System.String ptd_reguser)
        {
            // The properties are set first, so Add and Update, which read the properties and not
            // Row, see the new values.
            this.PTM_TRANNBR = ptm_trannbr;
            this.PD_CODE = pd_code;
            this.PTD_SEQNBR = ptd_seqnbr;
            this.ISS_ID = iss_id;
            this.CD_ID = cd_id;
            this.CRD_SNR = crd_snr;
            this.PP_CODE = pp_code;
            this.PTD_QTY = ptd_qty;
            this.PTD_PRODPRICE = ptd_prodprice;
            this.PTD_PROMOFLAG = ptd_promoflag;
            this.PTD_PROMOPRICE = ptd_promoprice;
            this.PTD_DISCFLAG = ptd_discflag;
            this.PTD_DISCPCT = ptd_discpct;
            this.PTD_TRANPRICE = ptd_tranprice;
            this.PTD_DISCAMNT = ptd_discamnt;
            this.PTD_VATPCT = ptd_vatpct;
            this.PTD_VATAMNT = ptd_vatamnt;
            this.PTD_AMOUNT = ptd_amount;
            this.PTD_RSN1 = ptd_rsn1;
            this.PTD_RSN2 = ptd_rsn2;
            this.PTD_TSN = ptd_tsn;
            this.PTD_SALDO = ptd_saldo;
            this.PTD_APPID = ptd_appid;
            this.PTD_ISSID = ptd_issid;
            this.PTD_DATEBALANCE1 = ptd_datebalance1;
            this.PTD_DATEBALANCE2 = ptd_datebalance2;
            this.PTD_BALANCE1 = ptd_balance1;
            this.PTD_BALANCE2 = ptd_balance2;
            this.PTD_RLDID = ptd_rldid;
            this.PTD_RLDYEAR = ptd_rldyear;
            this.PTD_AMNTLOADED = ptd_amntloaded;
            this.PTD_NBROFLOADS = ptd_nbrofloads;
            this.PTD_CERTIFICATE = ptd_certificate;
            this.PTD_STATUS = ptd_status;
            this.PTD_REGDATE = ptd_regdate;
            this.PTD_REGUSER = ptd_reguser;
            // Writes the same values into the inherited Row, so Row and the properties agree right
            // after Build. Setting a property later changes only its backing field and leaves Row
            // with the older value.
            BuildRow(Row, ptm_trannbr, pd_code, ptd_seqnbr, iss_id, cd_id, crd_snr, pp_code, ptd_qty, ptd_prodprice, ptd_promoflag, ptd_promoprice, ptd_discflag, ptd_discpct, ptd_tranprice, ptd_discamnt, ptd_vatpct, ptd_vatamnt, ptd_amount, ptd_rsn1, ptd_rsn2, ptd_tsn, ptd_saldo, ptd_appid, ptd_issid, ptd_datebalance1, ptd_datebalance2, ptd_balance1, ptd_balance2, ptd_rldid, ptd_rldyear, ptd_amntloaded, ptd_nbrofloads, ptd_certificate, ptd_status, ptd_regdate, ptd_reguser);
        }
   
        
        #region Inserir
        
        /// <summary>
        /// Inserts one row built from the current property values and reads nothing back. Calling
        /// it twice sends the same insert twice, and whether the second one fails depends on the
        /// table's keys.
        /// </summary>
        public void Add()
        {
            try
            {
                // The table name is given directly, and each field name below must match its
                // column name exactly.
                InsertCommand insertCommand = new InsertCommand("POS_TRANDT");
                // PTM_TRANNBR is included here, unlike in Update's field list, because an insert
                // has to supply the key value.
                insertCommand.Fields.Add("PTM_TRANNBR", PTM_TRANNBR, ItemType.Number);
                insertCommand.Fields.Add("PD_CODE", PD_CODE, ItemType.Number);
                insertCommand.Fields.Add("PTD_SEQNBR", PTD_SEQNBR, ItemType.Number);
                insertCommand.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                insertCommand.Fields.Add("CD_ID", CD_ID, ItemType.Number);
                insertCommand.Fields.Add("CRD_SNR", CRD_SNR, ItemType.Number);
                insertCommand.Fields.Add("PP_CODE", PP_CODE, ItemType.Number);
                insertCommand.Fields.Add("PTD_QTY", PTD_QTY, ItemType.Number);
                insertCommand.Fields.Add("PTD_PRODPRICE", PTD_PRODPRICE, ItemType.Number);
                insertCommand.Fields.Add("PTD_PROMOFLAG", PTD_PROMOFLAG, ItemType.Number);
                insertCommand.Fields.Add("PTD_PROMOPRICE", PTD_PROMOPRICE, ItemType.Number);
                insertCommand.Fields.Add("PTD_DISCFLAG", PTD_DISCFLAG, ItemType.Number);
                insertCommand.Fields.Add("PTD_DISCPCT", PTD_DISCPCT, ItemType.Number);
                insertCommand.Fields.Add("PTD_TRANPRICE", PTD_TRANPRICE, ItemType.Number);
                insertCommand.Fields.Add("PTD_DISCAMNT", PTD_DISCAMNT, ItemType.Number);
                insertCommand.Fields.Add("PTD_VATPCT", PTD_VATPCT, ItemType.Number);
                insertCommand.Fields.Add("PTD_VATAMNT", PTD_VATAMNT, ItemType.Number);
                insertCommand.Fields.Add("PTD_AMOUNT", PTD_AMOUNT, ItemType.Number);
                insertCommand.Fields.Add("PTD_RSN1", PTD_RSN1, ItemType.Number);
                insertCommand.Fields.Add("PTD_RSN2", PTD_RSN2, ItemType.Number);
                insertCommand.Fields.Add("PTD_TSN", PTD_TSN, ItemType.Number);
                insertCommand.Fields.Add("PTD_SALDO", PTD_SALDO, ItemType.Number);
                insertCommand.Fields.Add("PTD_APPID", PTD_APPID, ItemType.Number);
                insertCommand.Fields.Add("PTD_ISSID", PTD_ISSID, ItemType.Number);
                insertCommand.Fields.Add("PTD_DATEBALANCE1", PTD_DATEBALANCE1, ItemType.Number);
                insertCommand.Fields.Add("PTD_DATEBALANCE2", PTD_DATEBALANCE2, ItemType.Number);
                insertCommand.Fields.Add("PTD_BALANCE1", PTD_BALANCE1, ItemType.Number);
                insertCommand.Fields.Add("PTD_BALANCE2", PTD_BALANCE2, ItemType.Number);
                insertCommand.Fields.Add("PTD_RLDID", PTD_RLDID, ItemType.Number);
                insertCommand.Fields.Add("PTD_RLDYEAR", PTD_RLDYEAR, ItemType.Number);
                insertCommand.Fields.Add("PTD_AMNTLOADED", PTD_AMNTLOADED, ItemType.Number);
                insertCommand.Fields.Add("PTD_NBROFLOADS", PTD_NBROFLOADS, ItemType.Number);
                insertCommand.Fields.Add("PTD_CERTIFICATE", PTD_CERTIFICATE, ItemType.Number);
                // The string columns use the two-argument overload with no ItemType. An unset
                // PTD_STATUS or PTD_REGUSER is null, and that null is what gets passed.
                insertCommand.Fields.Add("PTD_STATUS", PTD_STATUS);
                // Only the registration date is sent as ItemType.Date. An unset PTD_REGDATE holds
                // DateTime.MinValue, and that value is sent as it is.
                insertCommand.Fields.Add("PTD_REGDATE", PTD_REGDATE, ItemType.Date);
                insertCommand.Fields.Add("PTD_REGUSER", PTD_REGUSER);
                // A fresh database object is created for each call, so the insert does not reuse
                // the one used when the instance was loaded.
                insertCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Any failure, including one while building the field list, is rethrown as a plain
                // Exception with this message. The specific error type survives only in
                // InnerException, so callers that need it must look there.
                throw new Exception("Erro ao inserir", ex);
            }
        }
        
        #endregion
           
        
        #region Atualizar
        
        /// <summary>
        /// Overwrites every non-key column with the current property values in rows whose
        /// PTM_TRANNBR equals this object's. It does not compare against the values loaded earlier,
        /// so all columns are sent even if only one property changed.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand updateCommand = new UpdateCommand("POS_TRANDT");
                // PTM_TRANNBR is left out of the SET list because it is the match condition, while
                // PTD_SEQNBR is set like any other column.
                updateCommand.Fields.Add("PD_CODE", PD_CODE, ItemType.Number);
                updateCommand.Fields.Add("PTD_SEQNBR", PTD_SEQNBR, ItemType.Number);
                updateCommand.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                updateCommand.Fields.Add("CD_ID", CD_ID, ItemType.Number);
                updateCommand.Fields.Add("CRD_SNR", CRD_SNR, ItemType.Number);
                updateCommand.Fields.Add("PP_CODE", PP_CODE, ItemType.Number);
                updateCommand.Fields.Add("PTD_QTY", PTD_QTY, ItemType.Number);
                updateCommand.Fields.Add("PTD_PRODPRICE", PTD_PRODPRICE, ItemType.Number);
                updateCommand.Fields.Add("PTD_PROMOFLAG", PTD_PROMOFLAG, ItemType.Number);
                updateCommand.Fields.Add("PTD_PROMOPRICE", PTD_PROMOPRICE, ItemType.Number);
                updateCommand.Fields.Add("PTD_DISCFLAG", PTD_DISCFLAG, ItemType.Number);
                updateCommand.Fields.Add("PTD_DISCPCT", PTD_DISCPCT, ItemType.Number);
                updateCommand.Fields.Add("PTD_TRANPRICE", PTD_TRANPRICE, ItemType.Number);
                updateCommand.Fields.Add("PTD_DISCAMNT", PTD_DISCAMNT, ItemType.Number);
                updateCommand.Fields.Add("PTD_VATPCT", PTD_VATPCT, ItemType.Number);
                updateCommand.Fields.Add("PTD_VATAMNT", PTD_VATAMNT, ItemType.Number);
                updateCommand.Fields.Add("PTD_AMOUNT", PTD_AMOUNT, ItemType.Number);
                updateCommand.Fields.Add("PTD_RSN1", PTD_RSN1, ItemType.Number);
                updateCommand.Fields.Add("PTD_RSN2", PTD_RSN2, ItemType.Number);
                updateCommand.Fields.Add("PTD_TSN", PTD_TSN, ItemType.Number);
                updateCommand.Fields.Add("PTD_SALDO", PTD_SALDO, ItemType.Number);
                updateCommand.Fields.Add("PTD_APPID", PTD_APPID, ItemType.Number);
                updateCommand.Fields.Add("PTD_ISSID", PTD_ISSID, ItemType.Number);
                // PTD_DATEBALANCE1 and PTD_DATEBALANCE2 are decimals and go as ItemType.Number,
                // whatever their names suggest.
                updateCommand.Fields.Add("PTD_DATEBALANCE1", PTD_DATEBALANCE1, ItemType.Number);
                updateCommand.Fields.Add("PTD_DATEBALANCE2", PTD_DATEBALANCE2, ItemType.Number);
                updateCommand.Fields.Add("PTD_BALANCE1", PTD_BALANCE1, ItemType.Number);
                updateCommand.Fields.Add("PTD_BALANCE2", PTD_BALANCE2, ItemType.Number);
                updateCommand.Fields.Add("PTD_RLDID", PTD_RLDID, ItemType.Number);
                updateCommand.Fields.Add("PTD_RLDYEAR", PTD_RLDYEAR, ItemType.Number);
                updateCommand.Fields.Add("PTD_AMNTLOADED", PTD_AMNTLOADED, ItemType.Number);
                updateCommand.Fields.Add("PTD_NBROFLOADS", PTD_NBROFLOADS, ItemType.Number);
                updateCommand.Fields.Add("PTD_CERTIFICATE", PTD_CERTIFICATE, ItemType.Number);
                // As in Add, the two string columns are added without an ItemType.
                updateCommand.Fields.Add("PTD_STATUS", PTD_STATUS);
                updateCommand.Fields.Add("PTD_REGDATE", PTD_REGDATE, ItemType.Date);
                updateCommand.Fields.Add("PTD_REGUSER", PTD_REGUSER);
                // The condition matches on the transaction number only, so every row sharing that
                // number receives the same values, including the same PTD_SEQNBR. The marker here
                // is <<PTM_TRANNBR, and its name matches the condition entry added next.
                updateCommand.Condition = "WHERE PTM_TRANNBR = <<PTM_TRANNBR";
                // The key goes into Conditions, kept apart from the SET fields above, so it
                // appears only in the WHERE part.
                updateCommand.Conditions.Add("PTM_TRANNBR", PTM_TRANNBR, ItemType.Number);
                updateCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Wrapped the same way as in Add but with its own message, which is the only thing
                // that tells an update failure from an insert failure.
                throw new Exception("Erro ao atualizar", ex);
            }
        }
        
        #endregion
           
    #endregion
    
        #region Propriedades

        /// <summary>
        /// Primary key and read-only are declared only as attributes. The setter has no check, so
        /// Build, the loading path and any caller can still assign it.
        /// </summary>
        [PropertyDetails("Id",VarType.Decimal,-1)]
        [Attributes.ReadOnly, PrimaryKey, Hidden(false,false,true)]
        public Decimal PTM_TRANNBR
        {
            // The getter and setter touch only the backing field. Changing PTM_TRANNBR after
            // loading makes Update target rows with the new number instead of the loaded one.
            get { return _PTM_TRANNBR; }
            set { _PTM_TRANNBR = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PD_CODE
        {
            // Like the other numeric properties below, this is a plain get and set over its
            // backing field, and this class checks no range, sign or scale.
            get { return _PD_CODE; }
            set { _PD_CODE = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_SEQNBR
        {
            get { return _PTD_SEQNBR; }
            set { _PTD_SEQNBR = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal ISS_ID
        {
            get { return _ISS_ID; }
            set { _ISS_ID = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal CD_ID
        {
            get { return _CD_ID; }
            set { _CD_ID = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal CRD_SNR
        {
            get { return _CRD_SNR; }
            set { _CRD_SNR = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PP_CODE
        {
            get { return _PP_CODE; }
            set { _PP_CODE = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_QTY
        {
            get { return _PTD_QTY; }
            set { _PTD_QTY = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_PRODPRICE
        {
            get { return _PTD_PRODPRICE; }
            set { _PTD_PRODPRICE = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_PROMOFLAG
        {
            // Held as a decimal, not a bool, and no code here limits it to particular values or
            // ties it to PTD_PROMOPRICE.
            get { return _PTD_PROMOFLAG; }
            set { _PTD_PROMOFLAG = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_PROMOPRICE
        {
            get { return _PTD_PROMOPRICE; }
            set { _PTD_PROMOPRICE = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_DISCFLAG
        {
            // Also a decimal flag, and nothing here links it to PTD_DISCPCT or PTD_DISCAMNT; all
            // three are stored exactly as set.
            get { return _PTD_DISCFLAG; }
            set { _PTD_DISCFLAG = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_DISCPCT
        {
            // No percentage range is enforced, so a value such as 150 or a negative number is
            // stored and sent unchanged.
            get { return _PTD_DISCPCT; }
            set { _PTD_DISCPCT = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_TRANPRICE
        {
            get { return _PTD_TRANPRICE; }
            set { _PTD_TRANPRICE = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_DISCAMNT
        {
            get { return _PTD_DISCAMNT; }
            set { _PTD_DISCAMNT = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_VATPCT
        {
            get { return _PTD_VATPCT; }
            set { _PTD_VATPCT = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_VATAMNT
        {
            get { return _PTD_VATAMNT; }
            set { _PTD_VATAMNT = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_AMOUNT
        {
            // Not computed from PTD_QTY, PTD_TRANPRICE, PTD_DISCAMNT or PTD_VATAMNT; it keeps
            // whatever the caller or the loaded row supplied.
            get { return _PTD_AMOUNT; }
            set { _PTD_AMOUNT = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_RSN1
        {
            get { return _PTD_RSN1; }
            set { _PTD_RSN1 = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_RSN2
        {
            get { return _PTD_RSN2; }
            set { _PTD_RSN2 = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_TSN
        {
            get { return _PTD_TSN; }
            set { _PTD_TSN = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_SALDO
        {
            get { return _PTD_SALDO; }
            set { _PTD_SALDO = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_APPID
        {
            get { return _PTD_APPID; }
            set { _PTD_APPID = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_ISSID
        {
            get { return _PTD_ISSID; }
            set { _PTD_ISSID = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_DATEBALANCE1
        {
            // Despite the date-like name, this is a decimal and is sent as ItemType.Number in Add
            // and Update.
            get { return _PTD_DATEBALANCE1; }
            set { _PTD_DATEBALANCE1 = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_DATEBALANCE2
        {
            get { return _PTD_DATEBALANCE2; }
            set { _PTD_DATEBALANCE2 = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_BALANCE1
        {
            get { return _PTD_BALANCE1; }
            set { _PTD_BALANCE1 = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_BALANCE2
        {
            get { return _PTD_BALANCE2; }
            set { _PTD_BALANCE2 = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_RLDID
        {
            get { return _PTD_RLDID; }
            set { _PTD_RLDID = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_RLDYEAR
        {
            get { return _PTD_RLDYEAR; }
            set { _PTD_RLDYEAR = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_AMNTLOADED
        {
            get { return _PTD_AMNTLOADED; }
            set { _PTD_AMNTLOADED = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_NBROFLOADS
        {
            get { return _PTD_NBROFLOADS; }
            set { _PTD_NBROFLOADS = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public Decimal PTD_CERTIFICATE
        {
            get { return _PTD_CERTIFICATE; }
            set { _PTD_CERTIFICATE = value; }
        }
        
        /// <summary>
        /// Status
        /// </summary>
        [PropertyDetails("Status",VarType.String,1,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
        public String PTD_STATUS
        {
            // PropertyDetails declares a length of 1 and names a collection type, by string, for a
            // combo box. The setter enforces neither, so longer or unlisted strings reach Add and
            // Update unchanged.
            get { return _PTD_STATUS; }
            set { _PTD_STATUS = value; }
        }
        
        /// <summary>
        /// Data Registro
        /// </summary>
        [DefaultValue("REGDATE"), PropertyDetails("Data Registro",VarType.DateTime,-1,InterfaceType.Date), Hidden(false,true,true)]
        public System.DateTime PTD_REGDATE
        {
            // The DefaultValue attribute holds the text REGDATE but does not assign the field.
            // Until something sets it, the field stays DateTime.MinValue.
            get { return _PTD_REGDATE; }
            set { _PTD_REGDATE = value; }
        }
        
        /// <summary>
        /// Usuário
        /// </summary>
        [DefaultValue("REGUSER"), PropertyDetails("Usuário",VarType.String,20), Hidden(false,true,true)]
        public String PTD_REGUSER
        {
            // The declared length is 20, but the setter does not trim, so that length is not
            // enforced here. The DefaultValue text REGUSER does not set the field either.
            get { return _PTD_REGUSER; }
            set { _PTD_REGUSER = value; }
        }
        
    #endregion
    
    #region Atributos

        /// <summary>
        /// These backing fields, together with the inherited Row, are the object's state. Because
        /// the class is marked Serializable, these private fields are part of what a formatter
        /// honouring that attribute writes.
        /// </summary>
        private Decimal _PTM_TRANNBR;
        private Decimal _PD_CODE;
        private Decimal _PTD_SEQNBR;
        private Decimal _ISS_ID;
        private Decimal _CD_ID;
        private Decimal _CRD_SNR;
        private Decimal _PP_CODE;
        private Decimal _PTD_QTY;
        private Decimal _PTD_PRODPRICE;
        private Decimal _PTD_PROMOFLAG;
        private Decimal _PTD_PROMOPRICE;
        private Decimal _PTD_DISCFLAG;
        private Decimal _PTD_DISCPCT;
        private Decimal _PTD_TRANPRICE;
        private Decimal _PTD_DISCAMNT;
        private Decimal _PTD_VATPCT;
        private Decimal _PTD_VATAMNT;
        private Decimal _PTD_AMOUNT;
        private Decimal _PTD_RSN1;
        private Decimal _PTD_RSN2;
        private Decimal _PTD_TSN;
        private Decimal _PTD_SALDO;
        private Decimal _PTD_APPID;
        private Decimal _PTD_ISSID;
        private Decimal _PTD_DATEBALANCE1;
        private Decimal _PTD_DATEBALANCE2;
        private Decimal _PTD_BALANCE1;
        private Decimal _PTD_BALANCE2;
        private Decimal _PTD_RLDID;
        private Decimal _PTD_RLDYEAR;
        private Decimal _PTD_AMNTLOADED;
        private Decimal _PTD_NBROFLOADS;
        private Decimal _PTD_CERTIFICATE;
        /// <summary>
        /// The decimals above start at 0, while the two strings start as null and the date as
        /// DateTime.MinValue until they are assigned.
        /// </summary>
        private System.String _PTD_STATUS;
        private System.DateTime _PTD_REGDATE;
        private System.String _PTD_REGUSER;
        
    #endregion
    }
}
