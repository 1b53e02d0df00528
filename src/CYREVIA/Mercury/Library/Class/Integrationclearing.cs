/*
 * Maps rows of the INTEGRATIONCLEARING table to an object. The loading constructor looks up a row
 * by LI_ID, not by ITG_ID, and copies it onto the object through the inherited ReflectRow. The
 * value constructor and Build set all eight properties and mirror the same values into the
 * inherited Row. Add inserts all eight columns exactly as they are set on the object, including
 * the ITG_ID supplied by the caller.
 */
using System;
using System.Data;

using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Descrição resumida de Integrationclearing.
	/// </summary>

    [Serializable()]
    [CYREVIA.Mercury.Library.Attributes.ClassDetails("Descrição para Integrationclearing ")]
    public sealed class Integrationclearing : Base.Object
    {
		#region .: Declarations :.
		/// <summary>
		/// Backing fields for the properties below; each one is written to the INTEGRATIONCLEARING
		/// column named like the field without the underscore.
		/// </summary>
		private decimal _ITG_ID;
		private decimal _LI_ID;
		private decimal _ITG_SOURCE;
		private decimal _ITG_DEST;
		private decimal _ITG_DEST_MINVALUE;
		private string _ITG_REGUSER;
		private DateTime _ITG_REGDATE;
		private string _ITG_STATUS;
		#endregion



        #region .: Peroperties :.
        /// <summary>
        /// The five decimal properties all carry the same label text, DESCRICAODOCAMPO, so they are
        /// told apart only by name.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal ITG_ID
        {
            get { return _ITG_ID; }
            set { _ITG_ID = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal LI_ID
        {
            get { return _LI_ID; }
            set { _LI_ID = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal ITG_SOURCE
        {
            get { return _ITG_SOURCE; }
            set { _ITG_SOURCE = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal ITG_DEST
        {
            get { return _ITG_DEST; }
            set { _ITG_DEST = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal ITG_DEST_MINVALUE
        {
            get { return _ITG_DEST_MINVALUE; }
            set { _ITG_DEST_MINVALUE = value; }
        }

        [System.ComponentModel.DefaultValue("REGUSER")]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Usuário", CYREVIA.Mercury.Library.Attributes.VarType.String, 40)]
        [CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
        public string ITG_REGUSER
        {
            get { return _ITG_REGUSER; }
            set { _ITG_REGUSER = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Data Registro", CYREVIA.Mercury.Library.Attributes.VarType.DateTime,-1,CYREVIA.Mercury.Library.Attributes.InterfaceType.Date)]
        public DateTime ITG_REGDATE
        {
            get { return _ITG_REGDATE; }
            set { _ITG_REGDATE = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Status", CYREVIA.Mercury.Library.Attributes.VarType.String,1,CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
        public string ITG_STATUS
        {
            get { return _ITG_STATUS; }
            set { _ITG_STATUS = value; }
        }
        #endregion




		#region .: SQL Query :.
		/// <summary>
		/// The lookup is by LI_ID. The &gt;&gt;LI_ID marker takes its value from the LI_ID field
		/// added in the loading constructor.
		/// </summary>
		private const string QUERYCONSTRUCTOR = @"SELECT ITG_ID,LI_ID,ITG_SOURCE,ITG_DEST,ITG_DEST_MINVALUE,ITG_REGUSER,ITG_REGDATE,ITG_STATUS FROM INTEGRATIONCLEARING WHERE LI_ID = >>LI_ID";
		#endregion

		#region .: Enumerations :.
		#endregion
		
		#region .: Const :.
		#endregion


		#region .: Constructor :.
		/// <summary>
		/// pLi_id is matched against the LI_ID column, so this builds the object from a row whose
		/// LI_ID matches, not from an ITG_ID.
		/// </summary>
		public Integrationclearing(decimal pLi_id)
		{
			SelectCommand comando = new SelectCommand(QUERYCONSTRUCTOR);
			
			comando.Fields.Add("LI_ID",pLi_id,ItemType.Number);

			DataRow oDataRow;
			oDataRow = comando.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());
			ReflectRow(oDataRow);
		}

		/// <summary>
		/// Instancia um objeto da classe Integrationclearing por parâmetro.
		/// </summary>
		/// <param name="pItg_id">O valor de Itg_id.</param>
		/// <param name="pLi_id">O valor de Li_id.</param>
		/// <param name="pItg_source">O valor de Itg_source.</param>
		/// <param name="pItg_dest">O valor de Itg_dest.</param>
		/// <param name="pItg_dest_minvalue">O valor de Itg_dest_minvalue.</param>
		/// <param name="pItg_reguser">O valor de Itg_reguser.</param>
		/// <param name="pItg_regdate">O valor de Itg_regdate.</param>
		/// <param name="pItg_status">O valor de Itg_status.</param>
		public Integrationclearing(decimal pItg_id,decimal pLi_id,decimal pItg_source,decimal pItg_dest,decimal pItg_dest_minvalue,string pItg_reguser,DateTime pItg_regdate,string pItg_status)
		{
            // All arguments are typed values, so Build needs no DBNull handling here, unlike the
            // other classes' Build methods.
            Build(pItg_id, pLi_id, pItg_source, pItg_dest, pItg_dest_minvalue, pItg_reguser, pItg_regdate, pItg_status);
		}

        #endregion
        #region .: Methods :.
        #region Constructor
        /// <summary>
        /// Parameters are plain decimals, strings and DateTime, so a caller holding DBNull for a
        /// column must convert it before calling, or the call does not compile or cast.
        /// </summary>
        public void Build(decimal pItg_id, decimal pLi_id, decimal pItg_source, decimal pItg_dest, decimal pItg_dest_minvalue, string pItg_reguser, DateTime pItg_regdate, string pItg_status)
        {
            this.ITG_ID = pItg_id;
			this.LI_ID = pLi_id;
			this.ITG_SOURCE = pItg_source;
			this.ITG_DEST = pItg_dest;
			this.ITG_DEST_MINVALUE = pItg_dest_minvalue;
			this.ITG_REGUSER = pItg_reguser;
			this.ITG_REGDATE = pItg_regdate;
			this.ITG_STATUS = pItg_status;

            // Row receives the same eight values in table column order, matching the column order
            // of QUERYCONSTRUCTOR.
            BuildRow(Row,  new object[] { pItg_id, pLi_id, pItg_source, pItg_dest, pItg_dest_minvalue, pItg_reguser, pItg_regdate, pItg_status });
        }
        #endregion
        #region CRUD
        public void Add()
        {
            try
            {
                // Inserts one row built from the current property values; nothing here checks for
                // an existing row with the same ITG_ID or LI_ID.
                InsertCommand comando = new InsertCommand("INTEGRATIONCLEARING");
							   
				// ITG_ID is inserted as given; the caller must set it, since no id is generated in
				// this class.
				comando.Fields.Add("ITG_ID",this.ITG_ID,ItemType.Number);
				comando.Fields.Add("LI_ID",this.LI_ID,ItemType.Number);
				comando.Fields.Add("ITG_SOURCE",this.ITG_SOURCE,ItemType.Number);
				comando.Fields.Add("ITG_DEST",this.ITG_DEST,ItemType.Number);
				comando.Fields.Add("ITG_DEST_MINVALUE",this.ITG_DEST_MINVALUE,ItemType.Number);
				// Date and user columns are written in the opposite order from the properties,
				// which is harmless because each field is bound by name.
				comando.Fields.Add("ITG_REGDATE",this.ITG_REGDATE,ItemType.Date);
				comando.Fields.Add("ITG_REGUSER",this.ITG_REGUSER,ItemType.String);
				comando.Fields.Add("ITG_STATUS",this.ITG_STATUS,ItemType.String);

			    comando.Execute(Library.DataBase.Instance.CreateDatabase());
            }
            catch (System.Exception ex)
            {
                  // Any failure is rethrown with the original exception kept as its inner
                  // exception.
                  throw new System.Exception("Erro ao atualizar", ex);				
            }
        }
        #endregion
        #region Methods

        #endregion
        #endregion

    }
}
