/*
 * Maps one APPLICATIONVERSIONS row, keyed by application, issuer and version number, to an object
 * whose properties carry UI and key attributes. The three-key constructor loads a row by query and
 * passes it to ReflectRow. The full constructor and Build fill the properties from given values,
 * and Add and Update write them back. Add generates no key, so APPVER_VERSIONNBR must already hold
 * the intended version before insertion. Update then finds the row by the same three keys.
 */
using System;
using System.Data;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
	[ClassDetails("Versão")]
	[Serializable()]
	public sealed class ApplicationVersions : Base.Object
	{
		#region Constructor

        /// <summary>
        /// Each placeholder is bound by name from the fields the three-key constructor adds. The
        /// selected columns follow the same order as the arguments Build passes to BuildRow.
        /// </summary>
        const string QUERYAPLLICATIONVERSIONS = "SELECT APP_ID,ISS_ID,APPVER_VERSIONNBR,APPVER_VALIDITY,APPVER_STATUS,APPVER_REGDATE,APPVER_REGUSER FROM APPLICATIONVERSIONS WHERE ISS_ID = >>ISS_ID  AND APP_ID= >>APP_ID AND APPVER_VERSIONNBR = >>APPVER_VERSIONNBR ";
        public ApplicationVersions(decimal pApp_id,decimal pIss_id,decimal pAppver_versionnbr)
        {
            SelectCommand Select = new SelectCommand(QUERYAPLLICATIONVERSIONS);
            			Select.Fields.Add("APP_ID",(object)pApp_id);
            			Select.Fields.Add("ISS_ID",(object)pIss_id);
            			Select.Fields.Add("APPVER_VERSIONNBR",(object)pAppver_versionnbr);
            			DataRow row = Select.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(row);
        }

		/// <summary>
		/// Every argument is typed, and Build maps no DBNull values. Values read from a row must
		/// therefore be converted, with DBNull handled, before this constructor is called.
		/// </summary>
		public ApplicationVersions(decimal pApp_id,decimal pIss_id,decimal pAppver_versionnbr,DateTime pAppver_validity,string pAppver_status,DateTime pAppver_regdate,string pAppver_reguser)
		{
			Build(pApp_id, pIss_id, pAppver_versionnbr, pAppver_validity, pAppver_status, pAppver_regdate, pAppver_reguser);
		}

		public ApplicationVersions () 
		{
		}
		#endregion

		#region Methods

		public void Build(decimal pApp_id,decimal pIss_id,decimal pAppver_versionnbr,DateTime pAppver_validity,string pAppver_status,DateTime pAppver_regdate,string pAppver_reguser)
		{
			this.ISS_ID = pIss_id;
			this.APP_ID = pApp_id;
			this.APPVER_VERSIONNBR = pAppver_versionnbr;
			this.APPVER_VALIDITY = pAppver_validity;
			this.APPVER_STATUS = pAppver_status;
			this.APPVER_REGDATE = pAppver_regdate;
			this.APPVER_REGUSER = pAppver_reguser;
            // BuildRow receives the same values just copied to the properties, in the SELECT
            // column order.
            BuildRow(Row,new object[] { pApp_id, pIss_id, pAppver_versionnbr, pAppver_validity, pAppver_status, pAppver_regdate, pAppver_reguser });
		}

        public void Add()
		{
			try
			{
				// The version number is taken from the property as the caller or Build set it.
				// Nothing here generates or checks it.
				InsertCommand Insert = new InsertCommand("APPLICATIONVERSIONS");
				Insert.Fields.Add("APP_ID",this.APP_ID);
				Insert.Fields.Add("ISS_ID",this.ISS_ID);
				Insert.Fields.Add("APPVER_VERSIONNBR",this.APPVER_VERSIONNBR);
				Insert.Fields.Add("APPVER_VALIDITY",this.APPVER_VALIDITY,ItemType.Date);
				Insert.Fields.Add("APPVER_STATUS",this.APPVER_STATUS,ItemType.String);
				Insert.Fields.Add("APPVER_REGDATE",this.APPVER_REGDATE,ItemType.Date);
				Insert.Fields.Add("APPVER_REGUSER",this.APPVER_REGUSER,ItemType.String);
				Insert.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception ex)
			{
				// Any failure is wrapped in CYREVIAException with the original as the inner
				// exception.
				throw new CYREVIAException("Erro ao inserir", ex);
			}
		}

		/// <summary>
		/// APP_ID and APPVER_VERSIONNBR are written as ordinary columns here, and the condition
		/// is the full key, so only the row of this version receives these values.
		/// </summary>
		public void Update()
		{
			try
			{
				UpdateCommand u = new UpdateCommand("APPLICATIONVERSIONS");
				// ISS_ID, unlike the other two key columns, is not among the written fields and
				// appears only in the condition.
				u.Fields.Add("APP_ID",this.APP_ID);
				u.Fields.Add("APPVER_VERSIONNBR",this.APPVER_VERSIONNBR);
				u.Fields.Add("APPVER_VALIDITY",this.APPVER_VALIDITY,ItemType.Date);
				u.Fields.Add("APPVER_STATUS",this.APPVER_STATUS,ItemType.String);
				u.Fields.Add("APPVER_REGDATE",this.APPVER_REGDATE,ItemType.Date);
				u.Fields.Add("APPVER_REGUSER",this.APPVER_REGUSER,ItemType.String);
				u.Condition="WHERE ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID AND APPVER_VERSIONNBR = >>APPVER_VERSIONNBR";
				u.Conditions.Add("ISS_ID",this.ISS_ID);
				u.Conditions.Add("APP_ID",this.APP_ID);
				u.Conditions.Add("APPVER_VERSIONNBR",this.APPVER_VERSIONNBR);
				u.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception ex)
			{
				throw new CYREVIAException("Erro ao atualizar", ex);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Unlike ISS_ID below, this key property is not marked ReadOnly, and its PropertyDetails
		/// names no lookup collection.
		/// </summary>
		private decimal _APP_ID;
		[HiddenDataGrid(true)]
		[PropertyDetails("Aplicação",VarType.Decimal,-1)]
		[PrimaryKey]
		[Hidden(true,true,true)]
		[System.ComponentModel.DefaultValue("PARENT")]
		public decimal APP_ID
		{
			get{ return _APP_ID; }
			set{ _APP_ID = value; }
		}


		private decimal _ISS_ID;
		/// <summary>
		/// This is the only property here marked ReadOnly. Add inserts its value, and in Update it
		/// appears only in the condition.
		/// </summary>
		[ReadOnly]
		[Hidden(true,true,true)]
		[System.ComponentModel.DefaultValue("PARENT")]
		[PrimaryKey]
		[PropertyDetails("Emissor",VarType.Decimal,-1)]
		public decimal ISS_ID
		{
			get{ return _ISS_ID; }
			set{ _ISS_ID = value; }
		}


		private decimal _APPVER_VERSIONNBR;
		/// <summary>
		/// Hidden takes false,true,false here, unlike the true,true,true on the other key columns.
		/// Required is set because Add writes this number exactly as the caller supplied it.
		/// </summary>
		[Hidden(false,true,false)]
		[PrimaryKey]
		[PropertyDetails("Versão",VarType.Decimal,2)]
		[Required]
		public decimal APPVER_VERSIONNBR
		{
			get{ return _APPVER_VERSIONNBR; }
			set{ _APPVER_VERSIONNBR = value; }
		}


		private DateTime _APPVER_VALIDITY;
		/// <summary>
		/// Validity is written as ItemType.Date in both Add and Update, and it carries no
		/// DefaultValue attribute.
		/// </summary>
		[PropertyDetails("Validade",VarType.DateTime,-1,Mercury.Library.Attributes.InterfaceType.Date)]
		public DateTime APPVER_VALIDITY
		{
			get{ return _APPVER_VALIDITY; }
			set{ _APPVER_VALIDITY = value; }
		}


		private string _APPVER_STATUS;
		[PropertyDetails("Status",VarType.String,1,Mercury.Library.Attributes.InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
		public string APPVER_STATUS
		{
			get{ return _APPVER_STATUS; }
			set{ _APPVER_STATUS = value; }
		}


		private DateTime _APPVER_REGDATE;
		[Hidden(false,true,true)]
		[PropertyDetails("Data Registro",VarType.DateTime,-1,Mercury.Library.Attributes.InterfaceType.Date)]
		[System.ComponentModel.DefaultValue("REGDATE")]
		public DateTime APPVER_REGDATE
		{
			get{ return _APPVER_REGDATE; }
			set{ _APPVER_REGDATE = value; }
		}


		private string _APPVER_REGUSER;
		[Hidden(false,true,true)]
		[PropertyDetails("Usuário",VarType.String,20)]
		[System.ComponentModel.DefaultValue("REGUSER")]
		public string APPVER_REGUSER
		{
			get{ return _APPVER_REGUSER; }
			set{ _APPVER_REGUSER = value; }
		}
		#endregion
	}
}
