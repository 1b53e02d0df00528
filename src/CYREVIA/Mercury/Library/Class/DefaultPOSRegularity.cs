/*
 * Maps rows of the DEFAULTPOSREGULARITY table, whose active ('A') entries are default regularity
 * settings that get copied onto providers as PROVIDERPOSREGULARITY rows with status 'D'. An
 * instance is filled in one of two ways: from the database by DPR_ID, or from values through
 * Build, which sets the properties and also pushes the same values into the base-class Row through
 * BuildRow. Add and Update then write the properties back. The static methods work on whole
 * tables: InativeAll retires every active default, UpdateAllDefaultProviders replaces the 'D' rows
 * of providers of type code 40 with fresh copies of the active defaults, and UpdateProviders seeds
 * one provider that has no regularity rows yet.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    [ClassDetails("Descrição para Defaultposregularity ")]
    public sealed class DefaultPOSRegularity : CYREVIA.Mercury.Library.Base.Object
    {

        /// <summary>
        /// Loads one record by id: the &gt;&gt;DPR_ID marker in QUERYDEFAULTPOSREGULARITY is filled
        /// from the DPR_ID field added below, and the returned row is handed to ReflectRow.
        /// </summary>
        public DefaultPOSRegularity(decimal pDpr_id)
        {
            SelectCommand cmd = new SelectCommand(QUERYDEFAULTPOSREGULARITY);
            cmd.Fields.Add("DPR_ID", pDpr_id, ItemType.Decimal);
            DataRow dr = cmd.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            ReflectRow(dr);
        }

        /// <summary>
        /// Builds an in-memory record without touching the database; nothing is stored until Add or
        /// Update is called.
        /// </summary>
        public DefaultPOSRegularity(decimal pDpr_id, decimal pDpr_type, DateTime pDpr_initdate, decimal pDpr_quantity, String pDpr_status, DateTime pDpr_regdate, String pDpr_reguser)
        {
            Build(pDpr_id, pDpr_type, pDpr_initdate, pDpr_quantity, pDpr_status, pDpr_regdate, pDpr_reguser);
        }
        /// <summary>
        /// Selects only active ('A') defaults. Both UpdateAllDefaultProviders and UpdateProviders
        /// read it to decide which rows to copy, so a default set to 'I', for example by
        /// InativeAll, is no longer propagated to providers.
        /// </summary>
        public const string CONST_UsableDefaultPOS = @"SELECT DPR_ID, DPR_INITDATE, DPR_QUANTITY, DPR_TYPE, DPR_REGUSER
                                                        FROM DEFAULTPOSREGULARITY WHERE DPR_STATUS = 'A'";
        private const String QUERY_UsableDefaultPOS = @"SELECT DPR_ID, DPR_INITDATE, DPR_QUANTITY, DPR_TYPE, DPR_REGUSER
                                                        FROM DEFAULTPOSREGULARITY WHERE DPR_STATUS = 'A'";
        public DefaultPOSRegularity()
        {
        }
        /// <summary>
        /// Properties are set first, then BuildRow receives the same seven values in this parameter
        /// order, so adding a column means changing both lists and the two constructors together.
        /// </summary>
        public void Build(decimal pDpr_id, decimal pDpr_type, DateTime pDpr_initdate, decimal pDpr_quantity, String pDpr_status, DateTime pDpr_regdate, String pDpr_reguser)
        {
            this.DPR_ID = pDpr_id;
            this.DPR_TYPE = pDpr_type;
            this.DPR_INITDATE = pDpr_initdate;
            this.DPR_QUANTITY = pDpr_quantity;
            this.DPR_STATUS = pDpr_status;
            this.DPR_REGDATE = pDpr_regdate;
            this.DPR_REGUSER = pDpr_reguser;
            this.BuildRow(this.Row, pDpr_id, pDpr_type, pDpr_initdate, pDpr_quantity, pDpr_status, pDpr_regdate, pDpr_reguser);
        }
        public enum SelectType
        {
            UsableDefaultPOS
        }
        /// <summary>
        /// Markers written as &gt;&gt;NAME in select queries and &lt;&lt;NAME in update conditions
        /// are matched by name to the entries added to Fields or Conditions.
        /// </summary>
        private const String QUERYDEFAULTPOSREGULARITY = "SELECT DPR_ID,DPR_TYPE,DPR_INITDATE,DPR_QUANTITY,DPR_STATUS,DPR_REGDATE,DPR_REGUSER FROM DEFAULTPOSREGULARITY WHERE DPR_ID = >>DPR_ID";
        
        /// <summary>
        /// Returns the ids of providers linked to provider type PRVT_CODE that have at least one
        /// PROVIDERPOSREGULARITY row whose status equals PPR_STATUS; the COUNT subquery is
        /// correlated on PRV_ID.
        /// </summary>
        private const String QUERYPROVIDERSXPROVIDERTYPES = "SELECT PRV_ID FROM PROVIDERSXPROVIDERTYPES WHERE PRVT_CODE = >>PRVT_CODE AND 0 < (SELECT COUNT(1) FROM PROVIDERPOSREGULARITY WHERE PRV_ID = PROVIDERSXPROVIDERTYPES.PRV_ID AND PROVIDERPOSREGULARITY.PPR_STATUS = >>PPR_STATUS)";

        /// <summary>
        /// Counts a provider's PROVIDERPOSREGULARITY rows in every status, not only 'D'.
        /// </summary>
        private const String QUERYSELECTPROVIDERPOSREGULARITY = "SELECT COUNT(1) FROM PROVIDERPOSREGULARITY WHERE PRV_ID = >>PRV_ID ";

        /// <summary>
        /// DPR_ID is always replaced by the next sequence value before the insert, so an id set by
        /// the caller is discarded. The new id stays on the object even when the insert fails.
        /// Failures are rethrown as CYREVIAException with the cause as the inner exception.
        /// </summary>
        public void Add()
        {
            // Get next Seq
            this.DPR_ID = CYREVIA.Mercury.Library.DataBase.Sequence.NextValue("DPR_ID");
            try
            {
                CYREVIA.Framework.DataBase.InsertCommand cmd = new CYREVIA.Framework.DataBase.InsertCommand("DEFAULTPOSREGULARITY");
                cmd.Fields.Add("DPR_ID", this.DPR_ID, ItemType.Decimal);
                cmd.Fields.Add("DPR_TYPE", this.DPR_TYPE, ItemType.Decimal);
                cmd.Fields.Add("DPR_INITDATE", this.DPR_INITDATE, ItemType.Date);
                cmd.Fields.Add("DPR_QUANTITY", this.DPR_QUANTITY, ItemType.Decimal);
                cmd.Fields.Add("DPR_STATUS", this.DPR_STATUS, ItemType.String);
                cmd.Fields.Add("DPR_REGDATE", this.DPR_REGDATE, ItemType.Date);
                cmd.Fields.Add("DPR_REGUSER", this.DPR_REGUSER, ItemType.String);
                cmd.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao inserir", ex);
            }
        }
        public void Update()
        {
            try
            {
                CYREVIA.Framework.DataBase.UpdateCommand cmd = new CYREVIA.Framework.DataBase.UpdateCommand("DEFAULTPOSREGULARITY");
                cmd.Fields.Add("DPR_TYPE", this.DPR_TYPE, ItemType.Decimal);
                cmd.Fields.Add("DPR_INITDATE", this.DPR_INITDATE, ItemType.Date);
                cmd.Fields.Add("DPR_QUANTITY", this.DPR_QUANTITY, ItemType.Decimal);
                cmd.Fields.Add("DPR_STATUS", this.DPR_STATUS, ItemType.String);
                cmd.Fields.Add("DPR_REGDATE", this.DPR_REGDATE, ItemType.Date);
                cmd.Fields.Add("DPR_REGUSER", this.DPR_REGUSER, ItemType.String);
                // DPR_ID is the only key. All six other columns are overwritten from the
                // properties, so a record whose other properties were never set writes their
                // default values (0, DateTime.MinValue, null) back.
                cmd.Condition = "WHERE DPR_ID = <<DPR_ID";
                cmd.Conditions.Add("DPR_ID", this.DPR_ID, ItemType.Decimal);
                cmd.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao atualizar", ex);
            }
        }
        /// <summary>
        /// Sets every active ('A') row to 'I'. Unlike Add and Update, database errors are not
        /// wrapped in CYREVIAException here.
        /// </summary>
        public static void InativeAll()
        {
            CYREVIA.Framework.DataBase.UpdateCommand cmd = new CYREVIA.Framework.DataBase.UpdateCommand("DEFAULTPOSREGULARITY");
            // The SET value 'I' and the WHERE value 'A' go under different names, DPR_STATUS and
            // DPR_STATUS2, so the two parameters stay apart.
            cmd.Fields.Add("DPR_STATUS", "I");
            cmd.Condition = "WHERE DPR_STATUS = <<DPR_STATUS2";
            cmd.Conditions.Add("DPR_STATUS2", "A");
            cmd.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }
        
        /// <summary>
        /// Replaces the 'D' copies for providers of type code 40 that already hold at least one 'D'
        /// row; providers of that type without such a row get no new rows here.
        /// </summary>
        public static void UpdateAllDefaultProviders()
        {
            DataTable dtDefaultPOS = ReturnData.ReturnDataTable(CONST_UsableDefaultPOS);
            SelectCommand cmdProviders = new SelectCommand(QUERYPROVIDERSXPROVIDERTYPES);
            cmdProviders.Fields.Add("PRVT_CODE", "40", ItemType.Decimal);
            cmdProviders.Fields.Add("PPR_STATUS", "D", ItemType.String);
            // The provider list must be read before cmdDelete runs. The query filters on
            // PPR_STATUS = 'D', and after the reset below no row would have that status, so the
            // list would come back empty.
            DataTable dtProviders = cmdProviders.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            CYREVIA.Framework.DataBase.UpdateCommand cmdDelete = new UpdateCommand("PROVIDERPOSREGULARITY");
            cmdDelete.Fields.Add("PPR_STATUS", "I");
            cmdDelete.Condition = "WHERE PPR_STATUS = <<PPR_STATUS2";
            cmdDelete.Conditions.Add("PPR_STATUS2", "D");
            // This reset is not limited to the listed providers: every 'D' row in
            // PROVIDERPOSREGULARITY, whatever the provider type, becomes 'I'.
            cmdDelete.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            // Inserts one row per provider and active default. For example, 3 providers and 2
            // active defaults give 6 new 'D' rows, each stamped with the current time and with the
            // default's DPR_REGUSER rather than the running user.
            foreach (DataRow drProvider in dtProviders.Rows)
            {
                foreach (DataRow drDefaultPOS in dtDefaultPOS.Rows)
                {
                    new CYREVIA.Mercury.Library.Class.ProviderPOSRegularity()
                    {
                        PPR_INIDATE = Convert.ToDateTime(drDefaultPOS["DPR_INITDATE"]),
                        PPR_QUANTITY = Convert.ToDecimal(drDefaultPOS["DPR_QUANTITY"]),
                        PPR_STATUS = "D",
                        PPR_TYPE = Convert.ToDecimal(drDefaultPOS["DPR_TYPE"]),
                        PRV_ID = Convert.ToDecimal(drProvider["PRV_ID"].ToString()),
                        PPR_REGUSER = drDefaultPOS["DPR_REGUSER"].ToString(),
                        PPR_REGDATE = DateTime.Now
                    }.Add();
                }
            }
        }
        /// <summary>
        /// Seeds one provider with copies of the active defaults, but only when it has no
        /// PROVIDERPOSREGULARITY rows at all. A provider that already has rows in any status,
        /// including only 'I' rows, is left unchanged.
        /// </summary>
        public static void UpdateProviders(decimal pPRV_ID)
        {
            DataTable dtDefaultPOS = ReturnData.ReturnDataTable(CONST_UsableDefaultPOS);
            SqlQuery cmd = new SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(),QUERYSELECTPROVIDERPOSREGULARITY);
            IDataParameter idb = cmd.DataBase.CreateParameter();
            idb.DbType = DbType.Decimal;
            idb.ParameterName = "PRV_ID";
            idb.Value = pPRV_ID;
            cmd.Parameters.Add(idb);
            cmd.ParseQuery();
            int intQtd = Convert.ToInt32( cmd.ExecuteScalar());
            SelectCommand cmdQtd = new SelectCommand(QUERYSELECTPROVIDERPOSREGULARITY);
            cmdQtd.Fields.Add("PRV_ID", pPRV_ID, ItemType.Decimal);
            cmdQtd.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            if (intQtd == 0)
            {
                UpdateCommand cmdDelete = new UpdateCommand("PROVIDERPOSREGULARITY");
                cmdDelete.Fields.Add("PPR_STATUS", "I");
                cmdDelete.Conditions.Add("PPR_STATUSCON", "D");
                cmdDelete.Conditions.Add("PRV_ID", pPRV_ID, ItemType.Decimal);
                cmdDelete.Condition = "WHERE PPR_STATUS = <<PPR_STATUSCON AND PRV_ID = <<PRV_ID";
                cmdDelete.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                // With 2 active defaults the provider ends with 2 'D' rows, each dated now and
                // credited to that default's DPR_REGUSER.
                foreach (DataRow drDefaultPOS in dtDefaultPOS.Rows)
                {
                    new CYREVIA.Mercury.Library.Class.ProviderPOSRegularity()
                    {
                        PPR_INIDATE = Convert.ToDateTime(drDefaultPOS["DPR_INITDATE"]),
                        PPR_QUANTITY = Convert.ToDecimal(drDefaultPOS["DPR_QUANTITY"]),
                        PPR_STATUS = "D",
                        PPR_TYPE = Convert.ToDecimal(drDefaultPOS["DPR_TYPE"]),
                        PRV_ID = pPRV_ID,
                        PPR_REGUSER = drDefaultPOS["DPR_REGUSER"].ToString(),
                        PPR_REGDATE = DateTime.Now
                    }.Add();
                }
            }
        }
        /// <summary>
        /// Primary key, filled by Add from the DPR_ID sequence. It is the lookup key of the loading
        /// constructor and the only WHERE condition in Update.
        /// </summary>
        [Hidden(false, false, true)]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [PrimaryKey]
        [ReadOnly]
        public decimal DPR_ID
        {
            get { return _DPR_ID; }
            set { _DPR_ID = value; }
        }
        private decimal _DPR_ID;
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal DPR_TYPE
        {
            get { return _DPR_TYPE; }
            set { _DPR_TYPE = value; }
        }
        private decimal _DPR_TYPE;
        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime DPR_INITDATE
        {
            get { return _DPR_INITDATE; }
            set { _DPR_INITDATE = value; }
        }
        private DateTime _DPR_INITDATE;
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal DPR_QUANTITY
        {
            get { return _DPR_QUANTITY; }
            set { _DPR_QUANTITY = value; }
        }
        private decimal _DPR_QUANTITY;
        /// <summary>
        /// One-character status. The code here treats 'A' as active, the only value
        /// CONST_UsableDefaultPOS selects, and InativeAll writes 'I'.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public String DPR_STATUS
        {
            get { return _DPR_STATUS; }
            set { _DPR_STATUS = value; }
        }
        private String _DPR_STATUS;
        [System.ComponentModel.DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime DPR_REGDATE
        {
            get { return _DPR_REGDATE; }
            set { _DPR_REGDATE = value; }
        }
        private DateTime _DPR_REGDATE;
        [System.ComponentModel.DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        [PropertyDetails("Usuário", VarType.String, 20)]
        public String DPR_REGUSER
        {
            get { return _DPR_REGUSER; }
            set { _DPR_REGUSER = value; }
        }
        private String _DPR_REGUSER;
    }
}
