/*
 * Maps one row of RECHARGEORDERMTXADDRESSES, identified by the three-part key PRV_ID, AT_ID and
 * ROM_TRANID, to an object holding address columns plus status and registration data. The key
 * constructor binds all three parts to the query placeholders and hands the fetched row to
 * ReflectRow. The full constructor and Build instead set every property and mirror the values into
 * the base Row. Add can join a caller's Transaction or run in one of its own, while Update always
 * runs on a fresh database from Instance.CreateDatabase.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable, ClassDetails("Descrição para Rechargeordermtxaddresses ")]
    public sealed class RechargeOrderMTxAdresses : Base.Object
    {
        /// <summary>
        /// Each &gt;&gt;name placeholder is matched to a Fields entry of the same name in the key
        /// constructor, so all three key parts must be added with exactly these names.
        /// </summary>
        private const string QUERYCONSTRUCTOR = "SELECT PRV_ID,AT_ID,ROM_TRANID,LTR_CODE,ST_CODE,ROMADD_ADDRESS,ROMADD_ADDNBR,ROMADD_ADDCOMP,ROMADD_DISTRICT,ROMADD_CITY,ROMADD_ZIP,ROMADD_STATUS,ROMADD_REGDATE,ROMADD_REGUSER,LTR_ID FROM RECHARGEORDERMTXADDRESSES WHERE PRV_ID = >>PRV_ID AND AT_ID = >>AT_ID AND ROM_TRANID = >>ROM_TRANID";

        private decimal _PRV_ID;
        private decimal _AT_ID;
        private decimal _ROM_TRANID;
        private string _LTR_CODE;
        private string _ST_CODE;
        private string _ROMADD_ADDRESS;
        private string _ROMADD_ADDNBR;
        private string _ROMADD_ADDCOMP;
        private string _ROMADD_DISTRICT;
        private string _ROMADD_CITY;
        private string _ROMADD_ZIP;
        private string _ROMADD_STATUS;
        private DateTime _ROMADD_REGDATE;
        private string _ROMADD_REGUSER;
        private decimal _LTR_ID;
		
		public RechargeOrderMTxAdresses(decimal pPrv_id, decimal pAt_id, decimal pRom_tranid)
        {
	        SelectCommand cCommand = new SelectCommand(QUERYCONSTRUCTOR);
            cCommand.Fields.Add("PRV_ID", pPrv_id);
            cCommand.Fields.Add("AT_ID", pAt_id);
            cCommand.Fields.Add("ROM_TRANID", pRom_tranid);
            DataRow dr = cCommand.ReturnDataRow(Instance.CreateDatabase());

	        ReflectRow(dr);
        }
		
		/// <summary>
		/// Leaves all fields at their defaults (0, null, DateTime.MinValue) until properties or
		/// Build set them.
		/// </summary>
		public RechargeOrderMTxAdresses()
		{}

        /// <summary>
        /// pRomadd_city is typed object and is turned into a string inside Build.
        /// </summary>
        public RechargeOrderMTxAdresses(decimal pPrv_id, decimal pAt_id, decimal pRom_tranid, string pLtr_code, string pSt_code, string pRomadd_address, string pRomadd_addnbr, string pRomadd_addcomp, string pRomadd_district, object pRomadd_city, string pRomadd_zip, string pRomadd_status, DateTime pRomadd_regdate, string pRomadd_reguser, decimal pLtr_id)
        {
            Build(pPrv_id, pAt_id, pRom_tranid, pLtr_code, pSt_code, pRomadd_address, pRomadd_addnbr, pRomadd_addcomp, pRomadd_district, pRomadd_city, pRomadd_zip, pRomadd_status, pRomadd_regdate, pRomadd_reguser, pLtr_id);
        }

        public void Build(decimal pPrv_id, decimal pAt_id, decimal pRom_tranid, string pLtr_code, string pSt_code, string pRomadd_address, string pRomadd_addnbr, string pRomadd_addcomp, string pRomadd_district, object pRomadd_city, string pRomadd_zip, string pRomadd_status, DateTime pRomadd_regdate, string pRomadd_reguser, decimal pLtr_id)
        {
            // Assigns through the properties rather than the fields; since each setter only stores
            // the value, the effect is the same as setting the fields.
            PRV_ID = pPrv_id;
            AT_ID = pAt_id;
            ROM_TRANID = pRom_tranid;
            LTR_CODE = pLtr_code;
            ST_CODE = pSt_code;
            ROMADD_ADDRESS = pRomadd_address;
            ROMADD_ADDNBR = pRomadd_addnbr;
            ROMADD_ADDCOMP = pRomadd_addcomp;
            ROMADD_DISTRICT = pRomadd_district;
            // ToString is called on the city argument, so a null city throws
            // NullReferenceException here, before BuildRow runs; a number such as 42 becomes the
            // string "42".
            ROMADD_CITY = pRomadd_city.ToString();
            ROMADD_ZIP = pRomadd_zip;
            ROMADD_STATUS = pRomadd_status;
            ROMADD_REGDATE = pRomadd_regdate;
            ROMADD_REGUSER = pRomadd_reguser;
            LTR_ID = pLtr_id;
            // BuildRow receives the original city object, while the ROMADD_CITY property holds its
            // string form.
            BuildRow(Row, pPrv_id, pAt_id, pRom_tranid, pLtr_code, pSt_code, pRomadd_address, pRomadd_addnbr, pRomadd_addcomp, pRomadd_district, pRomadd_city, pRomadd_zip, pRomadd_status, pRomadd_regdate, pRomadd_reguser, pLtr_id);
        }
		
        public void Add()
        {
            // Passing null makes Add(Transaction) open, commit and, on error, roll back its own
            // transaction.
            Add(null);
        }
		
        public void Add(Transaction pTransaction)
        {
	        Transaction mNewTransaction;
	        // With null, the method owns the transaction: it commits after a successful insert and
	        // rolls back on failure. With a caller's transaction, it only executes the insert and
	        // leaves commit or rollback to the caller, so several inserts can succeed or fail
	        // together.
	        if (pTransaction == null)
                mNewTransaction = new Transaction(Instance.CreateDatabase());
	        else
		        mNewTransaction = pTransaction;
				
            try
            {
                // All fifteen columns, the key included, are written as they stand. No key value
                // is generated here, so PRV_ID, AT_ID and ROM_TRANID must be set beforehand.
                InsertCommand cCommand = new InsertCommand("RECHARGEORDERMTXADDRESSES");
                cCommand.Fields.Add("PRV_ID", PRV_ID);
                cCommand.Fields.Add("AT_ID", AT_ID);
                cCommand.Fields.Add("ROM_TRANID", ROM_TRANID);
                cCommand.Fields.Add("LTR_CODE", LTR_CODE);
                cCommand.Fields.Add("ST_CODE", ST_CODE);
                cCommand.Fields.Add("ROMADD_ADDRESS", ROMADD_ADDRESS);
                cCommand.Fields.Add("ROMADD_ADDNBR", ROMADD_ADDNBR);
                cCommand.Fields.Add("ROMADD_ADDCOMP", ROMADD_ADDCOMP);
                cCommand.Fields.Add("ROMADD_DISTRICT", ROMADD_DISTRICT);
                cCommand.Fields.Add("ROMADD_CITY", ROMADD_CITY);
                cCommand.Fields.Add("ROMADD_ZIP", ROMADD_ZIP);
                cCommand.Fields.Add("ROMADD_STATUS", ROMADD_STATUS);
                cCommand.Fields.Add("ROMADD_REGDATE", ROMADD_REGDATE);
                cCommand.Fields.Add("ROMADD_REGUSER", ROMADD_REGUSER);
                cCommand.Fields.Add("LTR_ID", LTR_ID);
                cCommand.Execute(mNewTransaction);
				
		        // Commit runs only for a transaction created here; a failing Commit also falls
		        // into the catch and triggers Rollback.
		        if (pTransaction == null)
			        mNewTransaction.Commit();
            }
            catch (Exception e)
            {
		        if (pTransaction == null)
		        	mNewTransaction.Rollback();
				
                // The original exception, from the insert or from Commit, is kept as the inner
                // exception; when the caller passed its own transaction, nothing is rolled back
                // here.
                throw new Exception("Erro ao inserir", e);
            }
        }
		
        public void Update()
        {
            try
            {
                // The three key columns appear only in the condition, so Update rewrites the
                // twelve other columns of the matching row and never moves it to another key.
                UpdateCommand cCommand = new UpdateCommand("RECHARGEORDERMTXADDRESSES");
                cCommand.Fields.Add("LTR_CODE", LTR_CODE);
                cCommand.Fields.Add("ST_CODE", ST_CODE);
                cCommand.Fields.Add("ROMADD_ADDRESS", ROMADD_ADDRESS);
                cCommand.Fields.Add("ROMADD_ADDNBR", ROMADD_ADDNBR);
                cCommand.Fields.Add("ROMADD_ADDCOMP", ROMADD_ADDCOMP);
                cCommand.Fields.Add("ROMADD_DISTRICT", ROMADD_DISTRICT);
                cCommand.Fields.Add("ROMADD_CITY", ROMADD_CITY);
                cCommand.Fields.Add("ROMADD_ZIP", ROMADD_ZIP);
                cCommand.Fields.Add("ROMADD_STATUS", ROMADD_STATUS);
                cCommand.Fields.Add("ROMADD_REGDATE", ROMADD_REGDATE);
                cCommand.Fields.Add("ROMADD_REGUSER", ROMADD_REGUSER);
                cCommand.Fields.Add("LTR_ID", LTR_ID);
                cCommand.Condition = "WHERE PRV_ID = >>PRV_ID AND AT_ID = >>AT_ID AND ROM_TRANID = >>ROM_TRANID";
                cCommand.Conditions.Add("PRV_ID", PRV_ID);
                cCommand.Conditions.Add("AT_ID", AT_ID);
                cCommand.Conditions.Add("ROM_TRANID", ROM_TRANID);
                // Unlike Add, Update takes no Transaction and runs on a database from
                // Instance.CreateDatabase, so it cannot join a caller's transaction.
                cCommand.Execute(Instance.CreateDatabase());
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao atualizar", e);
            }
        }
		
        /// <summary>
        /// PRV_ID is the only property marked PrimaryKey and ReadOnly, although AT_ID and
        /// ROM_TRANID are also part of the key used in every query.
        /// </summary>
        [ReadOnly()]
        [Hidden(false, false, true)]
        [PrimaryKey()]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        public decimal PRV_ID
        {
            set { _PRV_ID = value; }
            get { return _PRV_ID; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal AT_ID
        {
            set { _AT_ID = value; }
            get { return _AT_ID; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal ROM_TRANID
        {
            set { _ROM_TRANID = value; }
            get { return _ROM_TRANID; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 20)]
        public string LTR_CODE
        {
            set { _LTR_CODE = value; }
            get { return _LTR_CODE; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 2)]
        public string ST_CODE
        {
            set { _ST_CODE = value; }
            get { return _ST_CODE; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 200)]
        public string ROMADD_ADDRESS
        {
            set { _ROMADD_ADDRESS = value; }
            get { return _ROMADD_ADDRESS; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 15)]
        public string ROMADD_ADDNBR
        {
            set { _ROMADD_ADDNBR = value; }
            get { return _ROMADD_ADDNBR; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 50)]
        public string ROMADD_ADDCOMP
        {
            set { _ROMADD_ADDCOMP = value; }
            get { return _ROMADD_ADDCOMP; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 100)]
        public string ROMADD_DISTRICT
        {
            set { _ROMADD_DISTRICT = value; }
            get { return _ROMADD_DISTRICT; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 100)]
        public string ROMADD_CITY
        {
            set { _ROMADD_CITY = value; }
            get { return _ROMADD_CITY; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 8)]
        public string ROMADD_ZIP
        {
            set { _ROMADD_ZIP = value; }
            get { return _ROMADD_ZIP; }
        }

        /// <summary>
        /// Lists its values from BaseStatusCollection through its DESC and CODE members, with a
        /// declared length of 1.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string ROMADD_STATUS
        {
            set { _ROMADD_STATUS = value; }
            get { return _ROMADD_STATUS; }
        }

        /// <summary>
        /// The default is the marker string REGDATE, not a DateTime value.
        /// </summary>
        [Hidden(false, true, true)]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        public DateTime ROMADD_REGDATE
        {
            set { _ROMADD_REGDATE = value; }
            get { return _ROMADD_REGDATE; }
        }

        [Hidden(false, true, true)]
        [PropertyDetails("Usuário", VarType.String, 20)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        public string ROMADD_REGUSER
        {
            set { _ROMADD_REGUSER = value; }
            get { return _ROMADD_REGUSER; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal LTR_ID
        {
            set { _LTR_ID = value; }
            get { return _LTR_ID; }
        }
    }
}
