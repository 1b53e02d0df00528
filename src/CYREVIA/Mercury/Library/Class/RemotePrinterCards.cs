/*
 * Represents one REMOTEPRINTERCARDS row and moves it between the database and the object's
 * properties. A row is loaded either by RPC_ID or by the ISS_ID, CD_ID and CRD_SNR triple, or
 * built from caller values through Build, which also fills Row. Add and Update each come in two
 * forms: one runs on a database from DataBase.Instance.CreateDatabase(), the other on a
 * Transaction passed in by the caller. Only the parameterless Add looks up the user's OWN_ID and
 * writes it, and no form of Add or Update writes RPC_RECORDDATE, RPC_PRINTDATE or
 * RPC_RECORDSTATUS.
 */
namespace CYREVIA.Mercury.Library.Class
{
    using System;
    using System.Data;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.Library.Attributes;
    using DataBase = CYREVIA.Mercury.Library.DataBase;

    /// <summary>
    /// Descrição para Remoteprintercards 
    /// </summary>
    [Serializable, ClassDetails("Descrição para Remoteprintercards ")]
    public sealed class RemotePrinterCards : Base.Object
    {
        #region Fields

        /// <summary>
        /// Backing fields, one per REMOTEPRINTERCARDS column, accessed through the properties
        /// below.
        /// </summary>
        private decimal _RPC_ID;
        private decimal _RP_ID;
        private decimal _ISS_ID;
        private decimal _CD_ID;
        private decimal _CRD_SNR;
        private decimal _USR_ID;
        private DateTime _RPC_RECORDDATE;
        private DateTime _RPC_PRINTDATE;
        private string _RPC_RECORDSTATUS;
        private string _RPC_HAS_PRIO;
        private string _RPC_STATUS;
        private DateTime _RPC_REGDATE;
        private string _RPC_REGUSER;

        #endregion

        #region Queries 
        /// <summary>
        /// Full row by primary key; its column order matches the array Build passes to BuildRow.
        /// </summary>
        private const string QUERY_REMOTEPRINTERCARDS = @"SELECT RPC_ID,RP_ID,ISS_ID,CD_ID,CRD_SNR,USR_ID,RPC_RECORDDATE,RPC_PRINTDATE,RPC_RECORDSTATUS,RPC_HAS_PRIO,RPC_STATUS,RPC_REGDATE,RPC_REGUSER FROM REMOTEPRINTERCARDS WHERE RPC_ID = >>RPC_ID";

        /// <summary>
        /// Same columns, matched on ISS_ID, CD_ID and CRD_SNR instead of RPC_ID; used by the
        /// three-argument constructor.
        /// </summary>
        private const string QUERY_REMOTEPRINTERCARDSFOR = @"SELECT RPC_ID,RP_ID,ISS_ID,CD_ID,CRD_SNR,USR_ID,RPC_RECORDDATE,RPC_PRINTDATE,RPC_RECORDSTATUS,RPC_HAS_PRIO,RPC_STATUS,RPC_REGDATE,RPC_REGUSER FROM REMOTEPRINTERCARDS WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// NVL turns a null OWN_ID into 0, so a user without an owner yields 0 rather than DBNull.
        /// </summary>
        private const string QUERY_REMOTEPRINTEROWNID = @"SELECT NVL(USR.OWN_ID,0) OWN_ID FROM USERS USR WHERE USR_ID = >>USR_ID";

        #endregion

        #region Construtors

        /// <summary>
        /// Loads by RPC_ID and hands the row to ReflectRow; the parameter is added without an
        /// ItemType, unlike in Add and Update.
        /// </summary>
        public RemotePrinterCards(decimal pRpc_id)
        {
            SelectCommand lCommand = new SelectCommand(RemotePrinterCards.QUERY_REMOTEPRINTERCARDS);
            lCommand.Fields.Add("RPC_ID", pRpc_id);

            ReflectRow(lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase()));
        }

        public RemotePrinterCards(decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR)
        {
            SelectCommand lCommand = new SelectCommand(RemotePrinterCards.QUERY_REMOTEPRINTERCARDSFOR);
            lCommand.Fields.Add("ISS_ID", pISS_ID);
            lCommand.Fields.Add("CD_ID", pCD_ID);
            lCommand.Fields.Add("CRD_SNR", pCRD_SNR);

            DataRow lDataRow = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // When no row matches, ReflectRow is skipped and the object is left unfilled instead
            // of an error being raised.
            if (lDataRow != null)
                ReflectRow(lDataRow);
        }

        public RemotePrinterCards()
        {
        }

        /// <summary>
        /// Builds from supplied values without reading the database.
        /// </summary>
        public RemotePrinterCards(decimal pRpc_id, decimal pRp_id, decimal pIss_id, decimal pCd_id, decimal pCrd_snr, decimal pUsr_id, DateTime pRpc_recorddate, DateTime pRpc_printdate, string pRpc_recordstatus, string pRpc_has_prio, string pRpc_status, DateTime pRpc_regdate, string pRpc_reguser)
        {
            Build(pRpc_id, pRp_id, pIss_id, pCd_id, pCrd_snr, pUsr_id, pRpc_recorddate, pRpc_printdate, pRpc_recordstatus, pRpc_has_prio, pRpc_status, pRpc_regdate, pRpc_reguser);
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Sets every property, then passes the same thirteen values to BuildRow in the column
        /// order of QUERY_REMOTEPRINTERCARDS; a new column has to be added in both places at the
        /// same position.
        /// </summary>
        public void Build(decimal pRpc_id, decimal pRp_id, decimal pIss_id, decimal pCd_id, decimal pCrd_snr, decimal pUsr_id, DateTime pRpc_recorddate, DateTime pRpc_printdate, string pRpc_recordstatus, string pRpc_has_prio, string pRpc_status, DateTime pRpc_regdate, string pRpc_reguser)
        {
            RPC_ID = pRpc_id;
            RP_ID = pRp_id;
            ISS_ID = pIss_id;
            CD_ID = pCd_id;
            CRD_SNR = pCrd_snr;
            USR_ID = pUsr_id;
            RPC_RECORDDATE = pRpc_recorddate;
            RPC_PRINTDATE = pRpc_printdate;
            RPC_RECORDSTATUS = pRpc_recordstatus;
            RPC_HAS_PRIO = pRpc_has_prio;
            RPC_STATUS = pRpc_status;
            RPC_REGDATE = pRpc_regdate;
            RPC_REGUSER = pRpc_reguser;

            BuildRow(Row, new object[] 
                                { 
                                    pRpc_id,
                                    pRp_id, 
                                    pIss_id,
                                    pCd_id,
                                    pCrd_snr,
                                    pUsr_id,
                                    pRpc_recorddate,
                                    pRpc_printdate,
                                    pRpc_recordstatus,
                                    pRpc_has_prio,
                                    pRpc_status,
                                    pRpc_regdate,
                                    pRpc_reguser
                                });
        }

        /// <summary>
        /// Returns the OWN_ID of the given user, or 0 when the column holds DBNull. The value goes
        /// through its string form before Convert.ToDecimal, e.g. 17 becomes "17" and then 17m.
        /// </summary>
        private decimal RemotePrinterUsrOwnId( decimal pUsr_id )
        {
            SelectCommand lCommand = new SelectCommand( QUERY_REMOTEPRINTEROWNID );
            lCommand.Fields.Add("USR_ID", pUsr_id);

            DataRow lDataRow = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            if ( lDataRow["OWN_ID"] != System.DBNull.Value )
                return Convert.ToDecimal(lDataRow["OWN_ID"].ToString());

            return 0;
        }

        /// <summary>
        /// Inserts the card under a new RPC_ID, adding the user's owner id when it is positive.
        /// </summary>
        public void Add()
        {
            try 
            {
                // The owner lookup runs first, so a failure there surfaces as the wrapped insert
                // error and RPC_ID stays unchanged.
                decimal lOwn_Id = RemotePrinterUsrOwnId(USR_ID);

                // The new id comes from SequenceControl and overwrites any id already on the
                // object; it stays assigned even if the insert then fails.
                RPC_ID = DataBase.SequenceControl.NextValue("RPC_ID", "REMOTEPRINTERCARDS", "RPC_ID");

                InsertCommand lCommand = new InsertCommand("REMOTEPRINTERCARDS");
                lCommand.Fields.Add("RPC_ID", RPC_ID, ItemType.Number);
                lCommand.Fields.Add("RP_ID", RP_ID, ItemType.Number);
                lCommand.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                lCommand.Fields.Add("CD_ID", CD_ID, ItemType.Number);
                lCommand.Fields.Add("CRD_SNR", CRD_SNR, ItemType.Number);
                lCommand.Fields.Add("USR_ID", USR_ID, ItemType.Number);
                lCommand.Fields.Add("RPC_HAS_PRIO", RPC_HAS_PRIO, ItemType.String);
                lCommand.Fields.Add("RPC_STATUS", RPC_STATUS, ItemType.String);
                lCommand.Fields.Add("RPC_REGDATE", RPC_REGDATE, ItemType.Date);
                lCommand.Fields.Add("RPC_REGUSER", RPC_REGUSER, ItemType.String);
                // OWN_ID joins the insert only for a positive owner; with 0 the column is left out
                // of the statement entirely.
                if ( lOwn_Id > 0 )
                    lCommand.Fields.Add("OWN_ID",lOwn_Id, ItemType.Number);

                lCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Failures, including a failed owner lookup, are rewrapped with a fixed message
                // and the original kept as InnerException.
                throw (new Exception("Erro ao inserir um cartão na impressora remota", ex));
            }
        }

        /// <summary>
        /// Same insert run on the caller's transaction; unlike Add(), it neither looks up nor
        /// writes OWN_ID, and it does not commit or roll back pTran itself.
        /// </summary>
        public void Add(Transaction pTran)
        {
            try
            {
                // NextValue is not given pTran; the id is drawn the same way as in Add().
                RPC_ID = DataBase.SequenceControl.NextValue("RPC_ID", "REMOTEPRINTERCARDS", "RPC_ID");

                InsertCommand lCommand = new InsertCommand("REMOTEPRINTERCARDS");
                lCommand.Fields.Add("RPC_ID", RPC_ID, ItemType.Number);
                lCommand.Fields.Add("RP_ID", RP_ID, ItemType.Number);
                lCommand.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                lCommand.Fields.Add("CD_ID", CD_ID, ItemType.Number);
                lCommand.Fields.Add("CRD_SNR", CRD_SNR, ItemType.Number);
                lCommand.Fields.Add("USR_ID", USR_ID, ItemType.Number);
                lCommand.Fields.Add("RPC_HAS_PRIO", RPC_HAS_PRIO, ItemType.String);
                lCommand.Fields.Add("RPC_STATUS", RPC_STATUS, ItemType.String);
                lCommand.Fields.Add("RPC_REGDATE", RPC_REGDATE, ItemType.Date);
                lCommand.Fields.Add("RPC_REGUSER", RPC_REGUSER, ItemType.String);

                lCommand.Execute(pTran);
            }
            catch (Exception ex)
            {
                throw (new Exception("Erro ao inserir um cartão na impressora remota", ex));
            }
        }

        /// <summary>
        /// Rewrites every column except RPC_ID for the row matching the current RPC_ID; record
        /// date, print date and record status are not part of the update.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand lCommand = new UpdateCommand("REMOTEPRINTERCARDS");
                lCommand.Fields.Add("RP_ID", RP_ID, ItemType.Number);
                lCommand.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                lCommand.Fields.Add("CD_ID", CD_ID, ItemType.Number);
                lCommand.Fields.Add("CRD_SNR", CRD_SNR, ItemType.Number);
                lCommand.Fields.Add("USR_ID", USR_ID, ItemType.Number);
                lCommand.Fields.Add("RPC_HAS_PRIO", RPC_HAS_PRIO, ItemType.String);
                lCommand.Fields.Add("RPC_STATUS", RPC_STATUS, ItemType.String);
                lCommand.Fields.Add("RPC_REGDATE", RPC_REGDATE, ItemType.Date);
                lCommand.Fields.Add("RPC_REGUSER", RPC_REGUSER, ItemType.String);
                // The <<RPC_ID marker is bound through Conditions, kept apart from the SET values
                // in Fields.
                lCommand.Condition = " WHERE RPC_ID = <<RPC_ID";
                lCommand.Conditions.Add("RPC_ID", RPC_ID, ItemType.Number);
                

                lCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw (new Exception("Erro ao atualizar um cartão na impressora remota", ex));
            }
        }

        /// <summary>
        /// Same update executed on the caller's transaction, which this method leaves open.
        /// </summary>
        public void Update(Transaction pTran)
        {
            try
            {
                UpdateCommand lCommand = new UpdateCommand("REMOTEPRINTERCARDS");
                lCommand.Fields.Add("RP_ID", RP_ID, ItemType.Number);
                lCommand.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                lCommand.Fields.Add("CD_ID", CD_ID, ItemType.Number);
                lCommand.Fields.Add("CRD_SNR", CRD_SNR, ItemType.Number);
                lCommand.Fields.Add("USR_ID", USR_ID, ItemType.Number);
                lCommand.Fields.Add("RPC_HAS_PRIO", RPC_HAS_PRIO, ItemType.String);
                lCommand.Fields.Add("RPC_STATUS", RPC_STATUS, ItemType.String);
                lCommand.Fields.Add("RPC_REGDATE", RPC_REGDATE, ItemType.Date);
                lCommand.Fields.Add("RPC_REGUSER", RPC_REGUSER, ItemType.String);
                lCommand.Condition = " WHERE RPC_ID = <<RPC_ID";
                lCommand.Conditions.Add("RPC_ID", RPC_ID, ItemType.Number);


                lCommand.Execute(pTran);
            }
            catch (Exception ex)
            {
                throw (new Exception("Erro ao atualizar um cartão na impressora remota", ex));
            }
        }


        #endregion

        #region Properties

        /// <summary>
        /// Primary key, read-only and hidden; both Add overloads replace it with a fresh sequence
        /// value.
        /// </summary>
        [Hidden(false, false, true), ReadOnly, PrimaryKey,
        PropertyDetails("Id_RPC_ID", VarType.Decimal, -1)]
        public decimal RPC_ID
        {
            get { return _RPC_ID; }
            set { _RPC_ID = value; }
        }

        [PropertyDetails("ID", VarType.Decimal, -1)]
        public decimal RP_ID
        {
            get { return _RP_ID; }
            set { _RP_ID = value; }
        }

        [PropertyDetails("Emissor", VarType.Decimal, -1)]
        public decimal ISS_ID
        {
            get { return _ISS_ID; }
            set { _ISS_ID = value; }
        }

        [PropertyDetails("Designer", VarType.Decimal, -1)]
        public decimal CD_ID
        {
            get { return _CD_ID; }
            set { _CD_ID = value; }
        }

        [PropertyDetails("Série", VarType.Decimal, -1)]
        public decimal CRD_SNR
        {
            get { return _CRD_SNR; }
            set { _CRD_SNR = value; }
        }

        [PropertyDetails("Código Usuário", VarType.Decimal, -1)]
        public decimal USR_ID
        {
            get { return _USR_ID; }
            set { _USR_ID = value; }
        }

        /// <summary>
        /// Read from the row and set by Build, but not written by Add or Update.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1)]
        public DateTime RPC_RECORDDATE
        {
            get { return _RPC_RECORDDATE; }
            set { _RPC_RECORDDATE = value; }
        }

        [PropertyDetails("Data Impressão", VarType.DateTime, -1)]
        public DateTime RPC_PRINTDATE
        {
            get { return _RPC_PRINTDATE; }
            set { _RPC_PRINTDATE = value; }
        }

        /// <summary>
        /// Like the two dates above, filled on load or by Build and left out of every insert and
        /// update.
        /// </summary>
        [PropertyDetails("Status Registro", VarType.String, 50)]
        public string RPC_RECORDSTATUS
        {
            get { return _RPC_RECORDSTATUS; }
            set { _RPC_RECORDSTATUS = value; }
        }

        /// <summary>
        /// One-character flag written by both Add and both Update methods.
        /// </summary>
        [PropertyDetails("Has Prio", VarType.String, 1)]
        public string RPC_HAS_PRIO
        {
            get { return _RPC_HAS_PRIO; }
            set { _RPC_HAS_PRIO = value; }
        }

        /// <summary>
        /// One-character status offered through a combo box built from BaseStatusCollection.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1,
       InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string RPC_STATUS
        {
            get { return _RPC_STATUS; }
            set { _RPC_STATUS = value; }
        }

        /// <summary>
        /// Hidden registration date carrying DefaultValue "REGDATE"; unlike RPC_RECORDDATE it is
        /// written by every Add and Update.
        /// </summary>
        [Hidden(false, true, true),
        PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date), 
        System.ComponentModel.DefaultValue("REGDATE")]
        public DateTime RPC_REGDATE
        {
            get { return _RPC_REGDATE; }
            set { _RPC_REGDATE = value; }
        }

        [Hidden(false, true, true),
        System.ComponentModel.DefaultValue("REGUSER"),
        PropertyDetails("Usuário", VarType.String, 20)]
        public string RPC_REGUSER
        {
            get { return _RPC_REGUSER; }
            set { _RPC_REGUSER = value; }
        }
        #endregion
    }
}
