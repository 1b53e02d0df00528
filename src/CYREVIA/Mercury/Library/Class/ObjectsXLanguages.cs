/*
 * Maps one OBJECTSXLANGUAGES row, which holds an object's description, caption and hint for one
 * language, onto properties. An instance is filled in one of three ways: loaded by OBJ_ID through
 * a select and ReflectRow, passed through Build (which also fills Row), or set property by
 * property. Add inserts the current property values as a new row, and Update rewrites the row
 * matched by OBJ_ID and LNG_ID. Each save opens its own database from DataBase.Instance, so the
 * two calls share no transaction.
 */
using System;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;
using System.Data;
using CYREVIA.Mercury.Library.Collections;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Descrição para Objectsxlanguages 
    /// </summary>
	[Serializable()] 
	[ClassDetails(Description = "Objetos com Idiomas")]
    public sealed class ObjectsXLanguages: CYREVIA.Mercury.Library.Base.Object
    { 

        #region Constructors/Destructors
		/// <summary>
		/// Selects by OBJ_ID alone, so with several languages for one object the row returned
		/// depends on ReturnDataRow.
		/// </summary>
		private const string gConstructorQuery = "SELECT OBJ_ID,LNG_ID,OBJLNG_DESC,OBJLNG_CAPTION,OBJLNG_HINT,OBJLNG_STATUS,OBJLNG_REGDATE,OBJLNG_REGUSER FROM OBJECTSXLANGUAGES WHERE OBJ_ID = >>OBJ_ID";

		public ObjectsXLanguages(decimal pOBJ_ID)
        {
			SelectCommand lCommand = new SelectCommand(gConstructorQuery);
			// Only OBJ_ID fills the ">>OBJ_ID" parameter; no language is given, so LNG_ID comes
			// from whichever row is read.
			lCommand.Fields.Add("OBJ_ID",pOBJ_ID);
			
			DataRow lRow = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

			ReflectRow(lRow);
        }

		/// <summary>
		/// Caption and hint pass through as strings; a null string still ends up as "" because
		/// Build tests for null as well as DBNull.
		/// </summary>
		public ObjectsXLanguages(decimal pObj_id,decimal pLng_id,string pObjlng_desc,string pObjlng_caption,string pObjlng_hint,string pObjlng_status,DateTime pObjlng_regdate,string pObjlng_reguser) 
        {
		    Build( pObj_id,pLng_id,pObjlng_desc,pObjlng_caption,pObjlng_hint,pObjlng_status,pObjlng_regdate,pObjlng_reguser);
		}        
		
		public ObjectsXLanguages() 
        {

		}

        /// <summary>
        /// Caption and hint come as object so a database null can be passed; null becomes an empty
        /// string. The constructor passes strings, which are never DBNull.
        /// </summary>
        public void Build(decimal pObj_id,decimal pLng_id,string pObjlng_desc,object pObjlng_caption,object pObjlng_hint,string pObjlng_status,DateTime pObjlng_regdate,string pObjlng_reguser)
        {
            OBJ_ID = pObj_id;
			LNG_ID = pLng_id;
			OBJLNG_DESC = pObjlng_desc;
			// The null test runs before ToString, so a null argument gives "" instead of throwing.
			// Example: DBNull.Value or null gives "", and "Salvar" stays "Salvar".
			OBJLNG_CAPTION = (pObjlng_caption == null || pObjlng_caption == System.DBNull.Value)?"":pObjlng_caption.ToString();
			OBJLNG_HINT = (pObjlng_hint == null || pObjlng_hint == System.DBNull.Value)?"":pObjlng_hint.ToString();
			OBJLNG_STATUS = pObjlng_status;
			OBJLNG_REGDATE = pObjlng_regdate;
			OBJLNG_REGUSER = pObjlng_reguser;
			// BuildRow receives the raw arguments, so Row may keep null or DBNull for caption and
			// hint while the properties hold "".
			BuildRow(Row,pObj_id,pLng_id,pObjlng_desc,pObjlng_caption,pObjlng_hint,pObjlng_status,pObjlng_regdate,pObjlng_reguser);
        }
        #endregion
 
        #region Methods
        public void Add()
        {
            try
            {
				// No key is generated here; OBJ_ID and LNG_ID must already be set, OBJ_ID usually
				// from the parent through the "PARENT" default.
				InsertCommand lCommand = new InsertCommand("OBJECTSXLANGUAGES");
				
				// Both key parts are written as they stand; on a fresh instance that was never
				// built or loaded, each decimal is 0 and is inserted as 0.
				lCommand.Fields.Add("OBJ_ID", OBJ_ID);
				lCommand.Fields.Add("LNG_ID", LNG_ID);
				lCommand.Fields.Add("OBJLNG_DESC", OBJLNG_DESC);
				lCommand.Fields.Add("OBJLNG_CAPTION", OBJLNG_CAPTION);
				lCommand.Fields.Add("OBJLNG_HINT", OBJLNG_HINT);
				// Status is written unchanged, with no default status supplied here.
				lCommand.Fields.Add("OBJLNG_STATUS", OBJLNG_STATUS);
				lCommand.Fields.Add("OBJLNG_REGDATE", OBJLNG_REGDATE);
				lCommand.Fields.Add("OBJLNG_REGUSER", OBJLNG_REGUSER);
				
				lCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			}
            catch(Exception ex)
            {
                // The insert's own exception is kept as InnerException.
                throw new Exception("Erro ao atualizar", ex);
            }
        }
        public void Update()
        {
           try
            {
				UpdateCommand lCommand = new UpdateCommand("OBJECTSXLANGUAGES");
				
				// LNG_ID is written as a field and also used as a condition.
				lCommand.Fields.Add("LNG_ID", LNG_ID);
				lCommand.Fields.Add("OBJLNG_DESC", OBJLNG_DESC);
				lCommand.Fields.Add("OBJLNG_CAPTION", OBJLNG_CAPTION);
				lCommand.Fields.Add("OBJLNG_HINT", OBJLNG_HINT);
				lCommand.Fields.Add("OBJLNG_STATUS", OBJLNG_STATUS);
				lCommand.Fields.Add("OBJLNG_REGDATE", OBJLNG_REGDATE);
				lCommand.Fields.Add("OBJLNG_REGUSER", OBJLNG_REGUSER);
				
				// The match is on OBJ_ID and LNG_ID, so an update rewrites only this language row of the
				// object with these values.
				lCommand.Condition = "OBJ_ID = <<OBJ_ID AND LNG_ID = <<LNG_ID";
				
				// Condition values come from Conditions, while field values come from Fields. Both
				// hold the same LNG_ID, so Update cannot move a row to another language. Example:
				// OBJ_ID 5 with LNG_ID 2 updates row (5,2) and sets LNG_ID back to 2.
				lCommand.Conditions.Add("OBJ_ID", OBJ_ID);
				lCommand.Conditions.Add("LNG_ID", LNG_ID);
				
				// The update runs on its own database instance, apart from any save of the parent
				// Objects record.
				lCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
				
            }
            catch(Exception ex)
            {
                throw new Exception("Erro ao inserir",ex);
            }
        }
        #endregion()

		#region Variables
		string _OBJLNG_DESC;
		string _OBJLNG_CAPTION;
		string _OBJLNG_HINT;
		/// <summary>
		/// Together with _LNG_ID, this identifies the row that Update matches.
		/// </summary>
		decimal _OBJ_ID;
		decimal _LNG_ID;
		string _OBJLNG_STATUS;
		DateTime _OBJLNG_REGDATE;
		string _OBJLNG_REGUSER;
		#endregion
		
		#region Properties
		/// <summary>
		/// "PARENT" takes the key from the owning Objects record, which lists this table in
		/// RelationTables.
		/// </summary>
		[PropertyDetails("Id",VarType.Decimal,-1)]
		[PrimaryKey()]
		[System.ComponentModel.DefaultValue("PARENT")]
		[HiddenDataGrid(true)]
		[ReadOnly()]
		[Hidden(false,false,true)]
		public decimal OBJ_ID
		{
			get
			{
				return _OBJ_ID;
			}
			set
			{
				_OBJ_ID = value;
			}
		}
		/// <summary>
		/// Only OBJ_ID carries PrimaryKey, yet Update also matches on this value, so it must be set
		/// before Update.
		/// </summary>
		[PropertyDetails("Idioma",VarType.Decimal,-1)]
		[HiddenDataGrid(true)]
		[Hidden(false,false,true)]
		public decimal LNG_ID
		{
			get
			{
				return _LNG_ID;
			}
			set
			{
				_LNG_ID = value;
			}
		}
		[PropertyDetails("Descrição",VarType.String,100)]
		public string OBJLNG_DESC
		{
			get
			{
				return _OBJLNG_DESC;
			}
			set
			{
				_OBJLNG_DESC = value;
			}
		}
		[PropertyDetails("Rótulo",VarType.String,100)]
		public string OBJLNG_CAPTION
		{
			get
			{
				return _OBJLNG_CAPTION;
			}
			set
			{
				_OBJLNG_CAPTION = value;
			}
		}
		[PropertyDetails("Dica",VarType.String,255)]
		public string OBJLNG_HINT
		{
			get
			{
				return _OBJLNG_HINT;
			}
			set
			{
				_OBJLNG_HINT = value;
			}
		}
		/// <summary>
		/// Unlike Objects.OBJ_STATUS, this status has no ReadOnly attribute.
		/// </summary>
		[PropertyDetails("Status", VarType.String, 1,UseCollection="CYREVIA.Mercury.Library.Collections.BaseStatusCollection", DisplayMember="DESC", ValueMember="CODE", Interface=InterfaceType.ComboBox)]
		public string OBJLNG_STATUS
		{
			get
			{
				return _OBJLNG_STATUS;
			}
			set
			{
				_OBJLNG_STATUS = value;
			}
		}
		/// <summary>
		/// Add and Update write whatever date this holds at call time; the "REGDATE" default is
		/// only the framework's marker.
		/// </summary>
		[PropertyDetails("Data Registro", VarType.DateTime, -1, Interface=InterfaceType.Date)]
		[System.ComponentModel.DefaultValue("REGDATE")]
		[Hidden(false,true,true)]
		public DateTime OBJLNG_REGDATE
		{
			get
			{
				return _OBJLNG_REGDATE;
			}
			set
			{
				_OBJLNG_REGDATE = value;
			}
		}
		[PropertyDetails("Usuário", VarType.String, 20)]
		[System.ComponentModel.DefaultValue("REGUSER")]
		[Hidden(false,true,true)]
		public string OBJLNG_REGUSER
		{
			get
			{
				return _OBJLNG_REGUSER;
			}
			set
			{
				_OBJLNG_REGUSER = value;
			}
		}

		#endregion
    }
}
