/*
 * Maps one row of the SOFTWARETYPES table to an object. The id constructor reads the row and
 * passes it to ReflectRow; Build fills the fields and the inherited Row from supplied values; Add
 * and Update write the current property values back. The attributes on the properties declare
 * labels, sizes, key and required flags, and the status lookup source.
 */
using System;
using System.ComponentModel;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    [ClassDetails("Tipos de Softwares")]
	[Serializable()]
	public sealed class  SoftwareTypes : Base.Object
	{
		#region Queries

		/// <summary>
		/// The &gt;&gt;SFT_ID placeholder is bound from the Fields entry of the same name added in
		/// the id constructor.
		/// </summary>
		private const string QUERYSOFTWARETYPES = @"SELECT SFT_ID,SFT_DESC,SFT_STATUS,SFT_REGDATE,SFT_REGUSER FROM SOFTWARETYPES WHERE SFT_ID = >>SFT_ID";

		#endregion

		#region Propriedades

		#region Members

		private decimal  _SFT_ID;
		private string   _SFT_DESC;
		private string   _SFT_STATUS;
		private DateTime _SFT_REGDATE;
		private string   _SFT_REGUSER;

		#endregion

		#region Attributes

		[Hidden(false, false, true)]
		[PropertyDetails("Id", VarType.Integer, 0)]
		[PrimaryKey]
		[Attributes.ReadOnly]
		[Required]
		public decimal  SFT_ID { get{return _SFT_ID;} set{_SFT_ID = value;}}

		[Required]
		[PropertyDetails("Descrição", VarType.String, 50)]
		public string   SFT_DESC { get{return _SFT_DESC;} set{_SFT_DESC = value;}}

		/// <summary>
		/// The combo box is filled from BaseStatusCollection, showing DESC and storing the
		/// one-character CODE.
		/// </summary>
		[Required]
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string   SFT_STATUS { get{return _SFT_STATUS;} set{_SFT_STATUS = value;}}

		[Required]
		[Hidden(false, true, true)]	
		[DefaultValue("REGDATE")]
		[PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]	
		public DateTime SFT_REGDATE { get{return _SFT_REGDATE;} set{_SFT_REGDATE = value;}}

		[Required]
		[Hidden(false, true, true)]	
		[DefaultValue("REGUSER")]
		[PropertyDetails("Usuário Registro", VarType.String, 20)]	
		public string   SFT_REGUSER { get{return _SFT_REGUSER;} set{_SFT_REGUSER = value;}}

		#endregion

		#endregion
		
		#region Construtores

        /// <summary>
        /// Loads the type with the given id by handing the row selected by QUERYSOFTWARETYPES to
        /// ReflectRow.
        /// </summary>
        public SoftwareTypes(decimal pSFT_ID)
		{
			SelectCommand s = new SelectCommand(QUERYSOFTWARETYPES);
			s.Fields.Add("SFT_ID", pSFT_ID);
		   	ReflectRow(s.ReturnDataRow(DataBase.Instance.CreateDatabase()));
		}

		public SoftwareTypes(decimal pSft_id, string pSft_desc, string pSft_status, DateTime pSft_regdate, string pSft_reguser)
		{
			Build(pSft_id, pSft_desc, pSft_status, pSft_regdate, pSft_reguser);
		}

		public SoftwareTypes()
		{
		}
		#endregion

		#region Métodos

		/// <summary>
		/// Sets the backing fields directly, then passes the same values to BuildRow in an array
		/// ordered like the columns of QUERYSOFTWARETYPES.
		/// </summary>
		public void Build(decimal pSft_id, string pSft_desc, string pSft_status, DateTime pSft_regdate, string pSft_reguser)
		{
		    _SFT_ID = pSft_id;
            _SFT_DESC = pSft_desc;
            _SFT_STATUS = pSft_status;
            _SFT_REGDATE = pSft_regdate;
            _SFT_REGUSER = pSft_reguser;
		    BuildRow(Row, new object[] {pSft_id, pSft_desc, pSft_status, pSft_regdate, pSft_reguser});
		}
		
		public void Add()
		{
			try
			{
				// Any SFT_ID set before the call is overwritten with the value from
				// DataBase.Max.NextValue, fetched as a separate step before the insert.
				SFT_ID = DataBase.Max.NextValue("SOFTWARETYPES", "SFT_ID");

				InsertCommand i = new InsertCommand("SOFTWARETYPES");
				i.Fields.Add("SFT_ID",SFT_ID);
				i.Fields.Add("SFT_DESC",SFT_DESC);
				i.Fields.Add("SFT_STATUS",SFT_STATUS);
				i.Fields.Add("SFT_REGDATE",SFT_REGDATE);
				i.Fields.Add("SFT_REGUSER",SFT_REGUSER);
				i.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception x)
			{
				throw new Exception("Erro ao inserir um tipo de Software",x);
			}
		}

		/// <summary>
		/// Rewrites every non-key column, including registration date and user, of the row whose
		/// SFT_ID equals the current property value; the key itself is used only in the condition.
		/// </summary>
		public void Update()
		{
			try
			{
				UpdateCommand u = new UpdateCommand("SOFTWARETYPES");
				u.Fields.Add("SFT_DESC",SFT_DESC);
				u.Fields.Add("SFT_STATUS",SFT_STATUS);
				u.Fields.Add("SFT_REGDATE",SFT_REGDATE);
				u.Fields.Add("SFT_REGUSER",SFT_REGUSER);
				u.Condition = " WHERE SFT_ID = <<SFT_ID";
				u.Conditions.Add("SFT_ID",SFT_ID);
				u.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception x)
			{
				throw new Exception("Erro ao atualizar um tipo de Software",x);
			}
		}
		
		#endregion
	}
}
