/*
 * Maps one row of LANGUAGES, keyed by the numeric LNG_ID. CONST_Populate_Combo lists the id and
 * description of languages whose status is 'A', and the two-argument constructor builds a light
 * instance from such a pair. A full instance comes from the load through QUERYCONSTRUCTOR or from
 * the five-value Build. Add assigns a new LNG_ID from Max.NextValue before inserting, and Update
 * finds the row by that id. Both run on a fresh database from DataBase.Instance without a
 * transaction.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Globalization;
using DefaultValue = System.ComponentModel.DefaultValueAttribute;

namespace CYREVIA.Mercury.Library.Class
{
	[ClassDetails("Idiomas")]
    [Serializable]
	public sealed class Languages : CYREVIA.Mercury.Library.Base.Object
	{
        /// <summary>
        /// Returns the same two columns that the two-argument constructor accepts, in the same
        /// order.
        /// </summary>
        public const string CONST_Populate_Combo = "SELECT LNG_ID,LNG_DESC FROM LANGUAGES WHERE LNG_STATUS = 'A'";
        const string QUERYCONSTRUCTOR = "SELECT LNG_ID,LNG_DESC,LNG_STATUS,LNG_REGDATE,LNG_REGUSER FROM LANGUAGES WHERE LNG_ID = >>LNG_ID";
		
		public Languages(decimal pLng_id)
		{
			SelectCommand sc = new SelectCommand(QUERYCONSTRUCTOR);
			sc.Fields.Add("LNG_ID", pLng_id, ItemType.Numeric);
			
			DataRow row = sc.ReturnDataRow(DataBase.Instance.CreateDatabase());
			ReflectRow(row);
		}
		/// <summary>
		/// Writes the backing fields directly and gives BuildRow only two values. Status and
		/// registration data therefore stay at their type defaults on this instance: null strings
		/// and DateTime.MinValue.
		/// </summary>
		public Languages(decimal pLng_id, string pLng_desc)
		{
			_LNG_ID = pLng_id;
			_LNG_DESC = pLng_desc;
			BuildRow(Row, new object[]{pLng_id,pLng_desc});
		}

		public Languages(decimal pLng_id,string pLng_desc,string pLng_status,DateTime pLng_regdate,string pLng_reguser)
		{
			Build(pLng_id,pLng_desc,pLng_status,pLng_regdate,pLng_reguser);
		}
        public Languages()
        {
        }

		#region Construtores

		public void Build(decimal pLng_id, string pLng_desc, string pLng_status, DateTime pLng_regdate, string pLng_reguser)
		{
			LNG_ID = pLng_id;
			LNG_DESC = pLng_desc;
			LNG_STATUS = pLng_status;
			LNG_REGDATE = pLng_regdate;
			LNG_REGUSER = pLng_reguser;
			// The values follow the column order of QUERYCONSTRUCTOR, so a change to one needs the
			// same change in the other.
			BuildRow(Row, new object[]{pLng_id,pLng_desc,pLng_status,pLng_regdate,pLng_reguser});
		}

		#endregion
		#region Métodos

		public void Add()
		{
			try
			{
				// Replaces any LNG_ID set by the caller. This overload of NextValue takes no
				// transaction, so the id lookup and the insert are separate steps.
				LNG_ID = Max.NextValue("LANGUAGES","LNG_ID");
				InsertCommand ic = new InsertCommand("LANGUAGES");
				ic.Fields.Add("LNG_ID",LNG_ID, ItemType.Numeric);
				ic.Fields.Add("LNG_DESC",LNG_DESC, ItemType.String);
				ic.Fields.Add("LNG_STATUS",LNG_STATUS, ItemType.String);
				ic.Fields.Add("LNG_REGDATE",LNG_REGDATE, ItemType.Date);
				ic.Fields.Add("LNG_REGUSER",LNG_REGUSER, ItemType.String);
				ic.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception e)
			{
				// Only fixed text is added on top, and the original exception is kept as
				// InnerException.
				throw new Exception("Erro ao inserir", e);
			}

		}

		public void Update()
		{
            try
            {
                UpdateCommand uc = new UpdateCommand("LANGUAGES");
                uc.Fields.Add("LNG_DESC", LNG_DESC, ItemType.String);
                uc.Fields.Add("LNG_STATUS", LNG_STATUS, ItemType.String);
                uc.Fields.Add("LNG_REGDATE", LNG_REGDATE, ItemType.Date);
                uc.Fields.Add("LNG_REGUSER", LNG_REGUSER, ItemType.String);
                // LNG_ID is used only as the condition, so an update never changes a language's
                // id.
                uc.Condition = "WHERE LNG_ID = <<LNG_ID";
                uc.Conditions.Add("LNG_ID",LNG_ID, ItemType.Numeric);
                uc.Execute(DataBase.Instance.CreateDatabase());
            }
            catch(Exception e)
            {
                throw new Exception("Erro ao atualizar", e);
            }
		}

		#endregion
		
		#region Properties

		private decimal _LNG_ID;
        [HiddenDataGrid(true)]
		[Hidden(false,false,true)]
		[PropertyDetails("Id", VarType.Decimal,-1)]
		[ReadOnly]
		[PrimaryKey]
		public decimal LNG_ID
		{
			get{ return _LNG_ID;}
			set{ _LNG_ID = value;}
		}

		private string _LNG_DESC;
		[PropertyDetails("Descrição", VarType.String,50)]
		[Required]
		public string LNG_DESC
		{
			get{ return _LNG_DESC;}
			set{ _LNG_DESC = value;}
		}

		private string _LNG_STATUS;
		[Required]
		[PropertyDetails("Status", VarType.String,1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string LNG_STATUS
		{
			get{ return _LNG_STATUS;}
			set{ _LNG_STATUS = value;}
		}

		private DateTime _LNG_REGDATE;
        [DefaultValue("REGDATE")]
		[PropertyDetails("Data Registro", VarType.DateTime,-1, InterfaceType.Date)]
		[Hidden(false,true,true)]
		public DateTime LNG_REGDATE
		{
			get{ return _LNG_REGDATE;}
			set{ _LNG_REGDATE = value;}
		}

		private string _LNG_REGUSER;
		[PropertyDetails("Usuário", VarType.String,20)]
        [Hidden(false, true, true)]
        [DefaultValue("REGUSER")]
		public string LNG_REGUSER
		{
			get{ return _LNG_REGUSER;}
			set{ _LNG_REGUSER = value;}
		}
		#endregion
	}
}
