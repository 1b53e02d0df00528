/*
 * Maps one row of the SOFTWARES table to an object; each software points at a software type
 * through SFT_ID. The object loads by id, fills itself through Build, and writes itself with Add
 * and Update. ClassDetails also names SoftwareVersions alongside the class. Property attributes
 * declare labels, sizes, required and key flags, and the lookup collections for the type and
 * status combo boxes.
 */
using System;
using System.ComponentModel;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Attributes;


namespace CYREVIA.Mercury.Library.Class
{
    [ClassDetails("Softwares", new[] {"SoftwareVersions"})]
	[Serializable()]
	public sealed class  Softwares : Base.Object
	{
		#region Queries

		// Column order here matches the order of the values Build passes to BuildRow.
		private const string QUERYSOFTWARES = @"SELECT SF_ID,SFT_ID,SF_COD,SF_DESC,SF_PATH,SF_STATUS,SF_REGDATE,SF_REGUSER FROM SOFTWARES WHERE SF_ID = >>SF_ID";

		#endregion
		
		#region Propriedades
		
		#region Members

		private decimal  _SF_ID;
		private decimal  _SFT_ID;
		private string   _SF_COD;
		private string   _SF_DESC;
		private string   _SF_PATH;
		private string   _SF_STATUS;
		private DateTime _SF_REGDATE;
		private string   _SF_REGUSER;

		#endregion

		#region Ids
		// A member's ToString text is its name, so renaming or recasing a member such as
		// SaudeFacil changes that text.
		public enum Software_SF_COD
        {
			WEBCORPORATE,
			WEBFLEET,
			WEBSALES,
			WEBCLIENT,
			SIGSS,
			SIO,
			Expert,
			SaudeFacil,
			CorporateFacil
		}

		#endregion

		#region Attributes

		[Hidden(false, false, true)]
		[PropertyDetails("Id", VarType.Integer, 0)]
		[PrimaryKey]
		[Attributes.ReadOnly]
		[Required]
		public decimal  SF_ID  { get{return _SF_ID;} set{_SF_ID = value;}}

		// The combo box is filled from SoftwareTypesCollection, showing SFT_DESC and storing
		// SFT_ID, which ties each software to a SoftwareTypes row.
		[Required]
		[PropertyDetails("Tipo Software", VarType.Integer, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.SoftwareTypesCollection", "SFT_DESC", "SFT_ID")]
		public decimal  SFT_ID { get{return _SFT_ID;} set{_SFT_ID = value;}}

		[Required]
		[PropertyDetails("Código", VarType.String, 20)]
		public string   SF_COD { get{return _SF_COD;} set{_SF_COD = value;}}

		[Required]
		[PropertyDetails("Descrição", VarType.String, 60)]
		public string   SF_DESC { get{return _SF_DESC;} set{_SF_DESC = value;}}

		[Required]
		[UniLine]
		[PropertyDetails("Localização", VarType.String, 60)]
		public string   SF_PATH { get{return _SF_PATH;} set{_SF_PATH = value;}}

		[Required]
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string   SF_STATUS { get{return _SF_STATUS;} set{_SF_STATUS = value;}}

		[Required]
		[Hidden(false, true, true)]	
		[DefaultValue("REGDATE")]
		[PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]	
		public DateTime SF_REGDATE { get{return _SF_REGDATE;} set{_SF_REGDATE = value;}}

		[Required]
		[Hidden(false, true, true)]	
		[DefaultValue("REGUSER")]
		[PropertyDetails("Usuário Registro", VarType.String, 50)]	
		public string   SF_REGUSER { get{return _SF_REGUSER;} set{_SF_REGUSER = value;}}

		#endregion

	    #endregion

        #region Construtores

        // Loads the software with the given id by handing the row selected by QUERYSOFTWARES to
        // ReflectRow.
        public Softwares(decimal pSF_ID)
		{
			SelectCommand s = new SelectCommand(QUERYSOFTWARES);
			s.Fields.Add("SF_ID",pSF_ID);
		   	ReflectRow(s.ReturnDataRow(DataBase.Instance.CreateDatabase()));
		}

		public Softwares(decimal  pSf_id, decimal  pSft_id, string   pSf_cod, string   pSf_desc, string   pSf_path, string   pSf_status, DateTime pSf_regdate, string   pSf_reguser)
		{
			Build(pSf_id, pSft_id, pSf_cod, pSf_desc, pSf_path, pSf_status, pSf_regdate, pSf_reguser);
		}
		public Softwares()
		{
		}

		#endregion

		#region Métodos

        // Unlike SoftwareTypes.Build, this goes through the property setters; those only assign
        // the backing fields, so the effect is the same. The array passed to BuildRow follows the
        // constructor's parameter order.
        public void Build(decimal pSf_id, decimal pSft_id, string pSf_cod, string pSf_desc, string pSf_path, string pSf_status, DateTime pSf_regdate, string pSf_reguser)
        {
            SF_ID = pSf_id;
            SFT_ID = pSft_id;
            SF_COD = pSf_cod;
            SF_DESC = pSf_desc;
            SF_PATH = pSf_path;
            SF_STATUS = pSf_status;
            SF_REGDATE = pSf_regdate;
            SF_REGUSER = pSf_reguser;
		    BuildRow(Row, new object[] {pSf_id, pSft_id, pSf_cod, pSf_desc, pSf_path, pSf_status, pSf_regdate, pSf_reguser});
		}
		
		public void Add()
		{
			try
			{
				// The key comes from DataBase.Max.NextValue before the insert and replaces any
				// SF_ID already on the object, so after Add the object carries the new id.
				SF_ID = DataBase.Max.NextValue("SOFTWARES", "SF_ID");

				InsertCommand i = new InsertCommand("SOFTWARES");
				i.Fields.Add("SF_ID",SF_ID);
				i.Fields.Add("SFT_ID",SFT_ID);
				i.Fields.Add("SF_COD",SF_COD);
				i.Fields.Add("SF_DESC",SF_DESC);
				i.Fields.Add("SF_PATH",SF_PATH);
				i.Fields.Add("SF_STATUS",SF_STATUS);
				i.Fields.Add("SF_REGDATE",SF_REGDATE);
				i.Fields.Add("SF_REGUSER",SF_REGUSER);
				i.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception x)
			{
				throw new Exception("Erro ao inserir um Software",x);
			}
		}

		// Writes every column except SF_ID, which only selects the row; registration date and user
		// are overwritten with whatever the object holds.
		public void Update()
		{
			try
			{
				UpdateCommand u = new UpdateCommand("SOFTWARES");
				u.Fields.Add("SFT_ID",SFT_ID);
				u.Fields.Add("SF_COD",SF_COD);
				u.Fields.Add("SF_DESC",SF_DESC);
				u.Fields.Add("SF_PATH",SF_PATH);
				u.Fields.Add("SF_STATUS",SF_STATUS);
				u.Fields.Add("SF_REGDATE",SF_REGDATE);
				u.Fields.Add("SF_REGUSER",SF_REGUSER);
				u.Condition = "WHERE SF_ID = <<SF_ID";
				u.Conditions.Add("SF_ID",SF_ID);
				u.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception x)
			{
				throw new Exception("Erro ao atualizar um Software",x);
			}
		}

		public OperationResult List()
		{
			return null;
		}
		
		#endregion
	}
}
