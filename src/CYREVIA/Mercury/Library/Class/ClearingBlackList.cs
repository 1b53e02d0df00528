/*
 * Represents one row of the CLEARINGBLACKLIST table. It can load a row by its id, fill its fields
 * from values, insert a new row and update an existing one, and it also offers a static check
 * against CARDUSAGE. A loaded row reaches the fields through the base class's ReflectRow, and
 * values passed to Build are copied into the base Row through BuildRow. Add and Update both read
 * the properties, so Build or the property setters must run before either is called. Each database
 * call gets its own connection from DataBase.Instance.CreateDatabase().
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.IO;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Attributes;
using Object=CYREVIA.Mercury.Library.Base.Object;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    ///<summary>
    ///Descrição para Clearingblacklist 
    ///</summary>
    [Serializable]
    [ClassDetails("Descrição para Clearingblacklist ")]
    public sealed class ClearingBlackList : Object
    {

		/// <summary>
		/// Returns only entries whose status is 'A', with a reduced set of columns, sorted newest
		/// registration first.
		/// </summary>
		public const string CONST_ReducedInfo = @"SELECT CLB_ID, CSN, CLB_REGDATE, CLB_TPDESC, CLB_REGUSER
                                                      FROM CLEARINGBLACKLIST 
                                                      WHERE CLB_STATUS = 'A' 
                                                      ORDER BY CLB_REGDATE DESC";
        /// <summary>
        /// The &gt;&gt;CLB_ID placeholder is filled from the field that the loading constructor
        /// adds under the same name.
        /// </summary>
        private const string QUERYCLEARINGBLACKLIST = @"SELECT CLB_ID,CSN,CLB_REGUSER,CLB_REGDATE,CLB_STATUS, CLB_CRD_INTSNR,CLB_TPDESC FROM CLEARINGBLACKLIST WHERE CLB_ID = >>CLB_ID";

        private decimal _CLB_ID;
        private decimal _CSN;
        private string _CLB_REGUSER;
        private DateTime _CLB_REGDATE;
        private string _CLB_STATUS;
        private string _CLB_TPDESC;
        private decimal _CLB_CRD_INTSNR;
        public string CLB_TPDESC { get => _CLB_TPDESC; set => _CLB_TPDESC = value; }
        public decimal CLB_CRD_INTSNR { get => _CLB_CRD_INTSNR; set => _CLB_CRD_INTSNR = value; }

        public ClearingBlackList() : base() {}
		///Construtor para carrega la mesma. 
        public ClearingBlackList(decimal pClb_id)
        {
            SelectCommand vQuery = new SelectCommand(QUERYCLEARINGBLACKLIST);
            vQuery.Fields.Add("CLB_ID", pClb_id, ItemType.Number);
            
			// The row returned for the requested id is mapped onto the fields by ReflectRow, so
			// the column names in the select must match the property names.
			System.Data.DataRow vData = vQuery.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(vData);
        }
		
		///Construtor para inserir ela mesma.
        public ClearingBlackList(decimal pClb_id, decimal pCsn, string pClb_reguser, DateTime pClb_regdate, string pClb_status,
			decimal pClb_crd_intsnr, string pClb_tpdesc)
        {
            // Both the insert-style constructor and later callers go through Build, so the fields
            // and the base Row are filled in the same way.
            this.Build(pClb_id, pCsn, pClb_reguser, pClb_regdate, pClb_status, pClb_crd_intsnr, pClb_tpdesc);
        }

        public void Build(decimal pClb_id, decimal pCsn, string pClb_reguser, DateTime pClb_regdate, string pClb_status, 
			decimal pClb_crd_intsnr, string pClb_tpdesc)
        {
            CLB_ID = pClb_id;
            CSN = pCsn;
            CLB_REGUSER = pClb_reguser;
            CLB_REGDATE = pClb_regdate;
            CLB_STATUS = pClb_status;
            // These two values are written straight to their backing fields, which has the same
            // effect as using the CLB_CRD_INTSNR and CLB_TPDESC setters.
            this._CLB_CRD_INTSNR = pClb_crd_intsnr;
            this._CLB_TPDESC = pClb_tpdesc;
            // Keeps the base Row in step with the property values just assigned.
            BuildRow(Row, pClb_id, pCsn, pClb_reguser, pClb_regdate, pClb_status, pClb_crd_intsnr, pClb_tpdesc);
        }

        public void Add()
        {
            try
            {
                // The new id comes from the table's current maximum through NextValue, not from
                // the CLB_ID property. The object's own CLB_ID is not set to this value after the
                // insert.
                decimal vClb_id = DataBase.Max.NextValue("CLEARINGBLACKLIST", "CLB_ID");
                InsertCommand vQuery = new InsertCommand("CLEARINGBLACKLIST");
                vQuery.Fields.Add("CLB_ID", vClb_id, ItemType.Number);
                vQuery.Fields.Add("CSN", CSN, ItemType.Number);
                vQuery.Fields.Add("CLB_REGUSER", CLB_REGUSER, ItemType.String);
                vQuery.Fields.Add("CLB_CRD_INTSNR", CLB_CRD_INTSNR, ItemType.Number);
                vQuery.Fields.Add("CLB_TPDESC", CLB_TPDESC, ItemType.String);
                // Unlike the other fields, the date is added without an explicit ItemType.
                vQuery.Fields.Add("CLB_REGDATE", CLB_REGDATE);
                vQuery.Fields.Add("CLB_STATUS", CLB_STATUS, ItemType.String);
                
                
                vQuery.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Any failure while building or running the insert is rethrown wrapped, with the
                // original exception kept as the inner exception.
                throw new CYREVIAException("Erro ao atualizar", ex);
            }
        }

        public decimal GetCardIntSnr(decimal pIss_id, decimal pCd_id, decimal pCrd_snr)
        {
            return new decimal(-1);
        }

		/// <summary>
		/// Verifica se existe arquivo de um StaCardSerial recebido pela STA
		/// </summary>
		public static bool FileReceived(decimal pCrd_intsnr, decimal pCSN)
		{
			// Counts CARDUSAGE rows of usage type 6 that match both the card's internal serial and
			// the given CSN, where the CSN is compared with CU_TSN.
			SqlQuery vSqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), @"SELECT 
                    COUNT(*)
                    FROM 
                    CARDUSAGE 
                    WHERE
                    CUT_ID = 6 
                    AND		   
                    CU_CRDINTSNR = >>CU_CRDINTSNR AND CU_TSN = >>CU_TSN ");

            vSqlQuery.AddParameter("CU_CRDINTSNR", pCrd_intsnr);
			vSqlQuery.AddParameter("CU_TSN", pCSN);

			// The scalar result is compared as text. A count of 0 gives "0" and returns false,
			// while any other count, such as 3, returns true.
			return vSqlQuery.ExecuteScalar().ToString() != "0";
		}

        public void Update()
        {
            try
            {
                // Only CSN, user, date and status are written. The row to change is selected by
                // the current CLB_ID.
                UpdateCommand vQuery = new UpdateCommand("CLEARINGBLACKLIST");
                vQuery.Fields.Add("CSN", CSN);
                vQuery.Fields.Add("CLB_REGUSER", CLB_REGUSER);
                vQuery.Fields.Add("CLB_REGDATE", CLB_REGDATE);
                vQuery.Fields.Add("CLB_STATUS", CLB_STATUS);
                // The <<CLB_ID placeholder in the condition is filled from the value added to
                // Conditions on the next line.
                vQuery.Condition = "WHERE CLB_ID = <<CLB_ID";
                vQuery.Conditions.Add("CLB_ID", CLB_ID);
                                
                vQuery.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // The failure is rethrown as a plain Exception that wraps the original one.
                throw new Exception("Erro ao inserir", ex);
            }
        }      


/// <summary>
/// Id
/// </summary>
        [PrimaryKey]
        [PropertyDetails("Id", VarType.Decimal, -1)]
		[Hidden(false, false, true)]
        [ReadOnly]
        public decimal CLB_ID
        {
            // CLB_ID is the primary key and is marked read-only through its attributes.
            get { return this._CLB_ID; }
            set { this._CLB_ID = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal CSN
        {
            get { return this._CSN; }
            set { this._CSN = value; }
        }

/// <summary>
/// Usuário
/// </summary>
        [System.ComponentModel.DefaultValue("REGUSER")]
        [PropertyDetails("Usuário", VarType.String, 60)]
		[Hidden(false, true, true)]
        public string CLB_REGUSER
        {
            get { return this._CLB_REGUSER; }
            set { this._CLB_REGUSER = value; }
        }

/// <summary>
/// Data Registro
/// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
		[Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        public DateTime CLB_REGDATE
        {
            get { return this._CLB_REGDATE; }
            set { this._CLB_REGDATE = value; }
        }

/// <summary>
/// Status
/// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string CLB_STATUS
        {
            // The status is a single-character code chosen from BaseStatusCollection. The reduced
            // listing shows only rows whose code is 'A'.
            get { return this._CLB_STATUS; }
            set { this._CLB_STATUS = value; }
        }

    }
}
