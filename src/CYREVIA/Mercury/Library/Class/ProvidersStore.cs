/*
 * Maps one row of PROVIDERSSTORE to an object that can be loaded by id, filled with Build,
 * inserted or updated. The id constructor binds PRVS_ID into the constant select query and passes
 * the row to ReflectRow. Build sets the properties and mirrors the values into the base row
 * through BuildRow. Add draws PRVS_ID from the sequence and inserts every column, and Update
 * rewrites the description, status and registration data of the row with that id, with failures
 * surfacing as CYREVIAException.
 */
using System;
using System.Data;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.DataBase;
using lib = CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using libdb = CYREVIA.Mercury.Library.DataBase;
using libbase = CYREVIA.Mercury.Library.Base;

using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// One instance stands for one PROVIDERSSTORE row, identified by PRVS_ID.
    /// </summary>
    [ClassDetails("Descrição para Lojas")]
    [Serializable()]
    public sealed class ProvidersStore : libbase.Object
    {
        #region Attributes

        /// <summary>
        /// Backing fields, one per column of the select query, read and written by the properties
        /// with no checks.
        /// </summary>
        private decimal _PRVS_ID;
        private string _PRVS_DESC;
        private string _PRVS_STATUS;
        private DateTime _PRVS_REGDATE;
        private string _PRVS_REGUSER;

        #endregion

        /// <summary>
        /// Declared const, unlike the query strings of the other classes; the &gt;&gt;PRVS_ID
        /// marker pairs with the field added under that name.
        /// </summary>
        private const string QUERYPROVIDERSTORE = "SELECT PRVS_ID,PRVS_DESC,PRVS_STATUS,PRVS_REGDATE,PRVS_REGUSER FROM PROVIDERSSTORE WHERE PRVS_ID =>>PRVS_ID";

        #region Constructors

        /// <summary>
        /// Loads the stored row for this id through a freshly created database and hands it to
        /// ReflectRow.
        /// </summary>
        public ProvidersStore(decimal PRVS_ID)
        {
            SelectCommand cmd = new SelectCommand(QUERYPROVIDERSTORE);
            cmd.Fields.Add("PRVS_ID", PRVS_ID, ItemType.Integer);

           	DataRow dr = cmd.ReturnDataRow(libdb.Instance.CreateDatabase());

            ReflectRow(dr);
        }
        
        /// <summary>
        /// Empty object, to be filled through the properties or Build before Add.
        /// </summary>
        public ProvidersStore()
        {
        }
        
        /// <summary>
        /// Same as calling Build on an empty object.
        /// </summary>
        public ProvidersStore(decimal PRVS_ID, String PRVS_DESC, String PRVS_STATUS, DateTime PRVS_REGDATE, String PRVS_REGUSER)
        {
            Build(PRVS_ID, PRVS_DESC, PRVS_STATUS, PRVS_REGDATE, PRVS_REGUSER);
        }
        
        public void Build(decimal PRVS_ID, String PRVS_DESC, String PRVS_STATUS, DateTime PRVS_REGDATE, String PRVS_REGUSER)
        {
            this.PRVS_ID = PRVS_ID;
            this.PRVS_DESC = PRVS_DESC;
            this.PRVS_STATUS = PRVS_STATUS;
            this.PRVS_REGDATE = PRVS_REGDATE;
            this.PRVS_REGUSER = PRVS_REGUSER;
            
            // The value array follows the select column order, so a new column belongs at the same
            // position in both.
            BuildRow(this.Row, new object[]{PRVS_ID, PRVS_DESC, PRVS_STATUS, PRVS_REGDATE, PRVS_REGUSER});

        }
        #endregion

        #region public methods


        public void Add()
        {
            try
            {
                // Unlike the other classes, the sequence call here is inside the try, so a failure
                // to get the id is also rethrown as CYREVIAException. The id is assigned before
                // the insert and stays on the object if the insert fails.
                this.PRVS_ID = lib.DataBase.Sequence.NextValue("PRVS_ID");

                InsertCommand cmd = new InsertCommand("PROVIDERSSTORE");
                // The decimal id goes as ItemType.Integer, like the ids in the other classes.
                cmd.Fields.Add("PRVS_ID", PRVS_ID, ItemType.Integer);
                cmd.Fields.Add("PRVS_DESC", PRVS_DESC, ItemType.String);
                cmd.Fields.Add("PRVS_STATUS", PRVS_STATUS, ItemType.String);
                cmd.Fields.Add("PRVS_REGDATE", PRVS_REGDATE, ItemType.Date);
                cmd.Fields.Add("PRVS_REGUSER", PRVS_REGUSER, ItemType.String);
                cmd.Execute(lib.DataBase.Instance.CreateDatabase());
            }
            catch (Exception exp)
            {
                throw new CYREVIAException("Erro ao inserir ProviderStore", exp);
            }
        }
        
        public void Update()
        {
            try
            {
                // PRVS_ID is not written and serves only as the condition that selects the row.
                UpdateCommand cmd = new UpdateCommand("PROVIDERSSTORE");
                cmd.Fields.Add("PRVS_DESC", PRVS_DESC, ItemType.String);
                cmd.Fields.Add("PRVS_STATUS", PRVS_STATUS, ItemType.String);
                cmd.Fields.Add("PRVS_REGDATE", PRVS_REGDATE, ItemType.Date);
                cmd.Fields.Add("PRVS_REGUSER", PRVS_REGUSER, ItemType.String);
                cmd.Conditions.Add("PRVS_ID", PRVS_ID, ItemType.Integer);
                // The <<PRVS_ID marker pairs with the condition added above under the same name.
                cmd.Condition = "WHERE PRVS_ID = <<PRVS_ID";
                cmd.Execute(lib.DataBase.Instance.CreateDatabase());

            }
            catch (Exception exp)
            {
                throw new CYREVIAException("Erro ao atulizar", exp);
            }
        }
        #endregion
        #region Properties
        
        
		/// <summary>
		/// Marked as primary key and read-only; Add replaces whatever value was set here.
		/// </summary>
		[PropertyDetails("Id", VarType.Decimal, -1)]
		[PrimaryKey]
		[Hidden(false, false, true)]
		[ReadOnly]
		public decimal PRVS_ID 
		{
            get { return this._PRVS_ID; }
            set {
                this._PRVS_ID = value;
            }
        }
        
        
		/// <summary>
		/// PropertyDetails records a length of 50; nothing in this class checks it before the
		/// insert or update.
		/// </summary>
		[PropertyDetails("Descrição", VarType.String, 50)]
		public string PRVS_DESC 
		{
            get { return this._PRVS_DESC; }
            set {
                this._PRVS_DESC = value;
            }
        }
        
        
		/// <summary>
		/// The status combo box draws on BaseStatusCollection and its DESC and CODE columns, here
		/// with a length of two.
		/// </summary>
		[PropertyDetails("Status", VarType.String, 2, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string PRVS_STATUS 
		{
            get { return this._PRVS_STATUS; }
            set {
                this._PRVS_STATUS = value;
            }
        }
        
        
		[PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
		[System.ComponentModel.DefaultValue("REGDATE")]
		[Hidden(false,  true, true)]
        public DateTime PRVS_REGDATE 
        { 
			get { return this._PRVS_REGDATE; }
            set {
				this._PRVS_REGDATE = value;
            }
        }
        
        
		/// <summary>
		/// DefaultValue carries the marker REGUSER rather than a user name, and PropertyDetails
		/// records a length of 25.
		/// </summary>
		[PropertyDetails("Usuário", VarType.String, 25)]
		[System.ComponentModel.DefaultValue("REGUSER")]
		[Hidden(false, true, true)]
        public string PRVS_REGUSER 
        { 
			get { return this._PRVS_REGUSER; }
            set {
				this._PRVS_REGUSER = value;
            }
        }
        #endregion

        
    }
}
