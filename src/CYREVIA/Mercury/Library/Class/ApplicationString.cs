/*
 * Maps one APPLICATIONSTRINGS row, keyed by application, issuer and sequence number, to an object
 * whose properties carry UI and key attributes. The three-key constructor loads an existing row by
 * query and hands it to ReflectRow. The full constructor and Build fill the properties from
 * supplied values, and Add or Update write them back. Add assigns a fresh sequence number before
 * inserting and keeps it on the object, so a later Update on the same instance matches the row
 * just inserted, because Update filters on the same three key columns.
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
	[ClassDetails("String")]
	[Serializable()]
	public sealed class ApplicationString : Base.Object
	{
		#region Constructor

        /// <summary>
        /// Each &gt;&gt;NAME placeholder is bound to the field of the same name that the three-key
        /// constructor adds, so the order of those Add calls need not follow the WHERE clause. The
        /// selected columns are in the same order as the arguments Build passes to BuildRow.
        /// </summary>
        const string QUERYAPPLICATIONSTRING = "SELECT APP_ID,ISS_ID,APPSTR_SEQNBR,APPSTR_PRIORITY,APPSTR_STRING,APPSTR_STATUS,APPSTR_REGDATE,APPSTR_REGUSER FROM APPLICATIONSTRINGS WHERE ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID  AND APPSTR_SEQNBR = >>APPSTR_SEQNBR ";
        public ApplicationString(decimal pApp_id,decimal pIss_id,decimal pAppstr_seqnbr)
        {
            SelectCommand Select = new SelectCommand(QUERYAPPLICATIONSTRING);
            			Select.Fields.Add("APP_ID",(object)pApp_id);
            			Select.Fields.Add("ISS_ID",(object)pIss_id);
            			Select.Fields.Add("APPSTR_SEQNBR",(object)pAppstr_seqnbr);
            			DataRow row = Select.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(row);
        }

		/// <summary>
		/// The argument order matches the SELECT column list, so the values of a fetched row can be
		/// passed straight through. Priority and text are typed object so that DBNull can arrive
		/// unchanged.
		/// </summary>
		public ApplicationString(decimal pApp_id,decimal pIss_id,decimal pAppstr_seqnbr,object pAppstr_priority,object pAppstr_string,string pAppstr_status,DateTime pAppstr_regdate,string pAppstr_reguser)
		{
			Build(pApp_id, pIss_id, pAppstr_seqnbr, pAppstr_priority, pAppstr_string, pAppstr_status, pAppstr_regdate, pAppstr_reguser);
		}

		public ApplicationString () 
		{
		}
		#endregion

		#region Methods

		public void Build(decimal pApp_id,decimal pIss_id,decimal pAppstr_seqnbr,object pAppstr_priority,object pAppstr_string,string pAppstr_status,DateTime pAppstr_regdate,string pAppstr_reguser)
		{
			this.ISS_ID = pIss_id;
			this.APP_ID = pApp_id;
			this.APPSTR_SEQNBR = pAppstr_seqnbr;
			// pAppstr_string must be DBNull or a non-null object. DBNull becomes an empty string,
			// and ToString is called on any other value.
			this.APPSTR_STRING = pAppstr_string==DBNull.Value?"":pAppstr_string.ToString();
			// DBNull becomes 0. Otherwise the value is unboxed, which in C# succeeds only for a
			// boxed decimal, so a boxed int or double priority raises InvalidCastException.
			this.APPSTR_PRIORITY = pAppstr_priority==DBNull.Value?0:(decimal)pAppstr_priority;
			this.APPSTR_STATUS = pAppstr_status;
			this.APPSTR_REGDATE = pAppstr_regdate;
			this.APPSTR_REGUSER = pAppstr_reguser;
            // The raw arguments go to BuildRow with the inherited Row, not the converted property
            // values. A DBNull priority or text therefore stays DBNull there, while the properties
            // hold 0 and an empty string.
            BuildRow(Row,new object[] { pApp_id, pIss_id, pAppstr_seqnbr, pAppstr_priority, pAppstr_string, pAppstr_status, pAppstr_regdate, pAppstr_reguser });
		}

        public void Add()
		{
			try
			{
			    // Any sequence number set earlier by Build or the caller is replaced by the value
			    // from DataBase.Max.NextValue for APPSTR_SEQNBR. The property keeps this new
			    // number after the insert.
			    APPSTR_SEQNBR = DataBase.Max.NextValue("APPLICATIONSTRINGS", "APPSTR_SEQNBR");
			    InsertCommand Insert = new InsertCommand("APPLICATIONSTRINGS");
				Insert.Fields.Add("APP_ID",this.APP_ID);
				Insert.Fields.Add("ISS_ID",this.ISS_ID);
				Insert.Fields.Add("APPSTR_SEQNBR",this.APPSTR_SEQNBR);
				Insert.Fields.Add("APPSTR_PRIORITY",this.APPSTR_PRIORITY);
				Insert.Fields.Add("APPSTR_STRING",this.APPSTR_STRING,ItemType.String);
				Insert.Fields.Add("APPSTR_STATUS",this.APPSTR_STATUS,ItemType.String);
				Insert.Fields.Add("APPSTR_REGDATE",this.APPSTR_REGDATE,ItemType.Date);
				Insert.Fields.Add("APPSTR_REGUSER",this.APPSTR_REGUSER,ItemType.String);
				Insert.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception ex)
			{
				// Every failure, including one from the sequence lookup, is rethrown as
				// CYREVIAException with the original kept as the inner exception.
				throw new CYREVIAException("Erro ao inserir", ex);
			}
		}

		public void Update()
		{
			try
			{
				// Only non-key columns are set. The three key properties appear just in the
				// condition, so Update cannot move a string to another application, issuer or
				// sequence number.
				UpdateCommand td = new UpdateCommand("APPLICATIONSTRINGS");
				td.Fields.Add("APPSTR_PRIORITY", this.APPSTR_PRIORITY);
				td.Fields.Add("APPSTR_STRING",this.APPSTR_STRING,ItemType.String);
				td.Fields.Add("APPSTR_STATUS",this.APPSTR_STATUS,ItemType.String);
				td.Fields.Add("APPSTR_REGDATE",this.APPSTR_REGDATE,ItemType.Date);
				td.Fields.Add("APPSTR_REGUSER",this.APPSTR_REGUSER,ItemType.String);
				td.Condition="WHERE ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID AND APPSTR_SEQNBR = >>APPSTR_SEQNBR";
				td.Conditions.Add("ISS_ID",this.ISS_ID);
				td.Conditions.Add("APP_ID",this.APP_ID);
				td.Conditions.Add("APPSTR_SEQNBR",this.APPSTR_SEQNBR);
                td.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception ex)
			{
				throw new CYREVIAException("Erro ao atualizar", ex);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// This field backs the ISS_ID property further down. The APP_ID property that follows
		/// reads and writes _APP_ID, which is declared after it.
		/// </summary>
		private decimal _ISS_ID;
		[HiddenDataGrid(true)]
		[Hidden(true,true,true)]
		[PropertyDetails("Aplicação",VarType.Decimal,-1,Mercury.Library.Attributes.InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.ApplicationCollection","APP_DESCSHORT","APP_ID")]
		[PrimaryKey]
		[System.ComponentModel.DefaultValue("PARENT")]
		public decimal APP_ID
		{
			get{ return _APP_ID; }
			set{ _APP_ID = value; }
		}


		private decimal _APP_ID;
		[HiddenDataGrid(true)]
		[PrimaryKey]
		[PropertyDetails("Emissor",VarType.Decimal,-1,Mercury.Library.Attributes.InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.IssuerCollection","ISS_DESCSHORT","ISS_ID")]
		[Hidden(true,true,true)]
		[System.ComponentModel.DefaultValue("PARENT")]
		public decimal ISS_ID
		{
			get{ return _ISS_ID; }
			set{ _ISS_ID = value; }
		}


		private decimal _APPSTR_SEQNBR;
		[Hidden(true,true,true)]
		[PropertyDetails("Sequencial",VarType.Decimal,3)]
		[HiddenDataGrid(true)]
		[PrimaryKey]
		public decimal APPSTR_SEQNBR
		{
			get{ return _APPSTR_SEQNBR; }
			set{ _APPSTR_SEQNBR = value; }
		}


		private decimal _APPSTR_PRIORITY;
		/// <summary>
		/// Build maps a DBNull priority to 0 before it reaches this property.
		/// </summary>
		[PropertyDetails("Prioridade",VarType.Decimal,2)]
		public decimal APPSTR_PRIORITY
		{
			get{ return _APPSTR_PRIORITY; }
			set{ _APPSTR_PRIORITY = value; }
		}


		private string _APPSTR_STRING;
		/// <summary>
		/// Build stores DBNull text as an empty string, which this pattern does not match because +
		/// needs at least one character. Required also applies to the same property.
		/// </summary>
		[RegularExpression("[0-9a-fA-F]+","Esse campo só aceita valores em hexadecimal. Ex: 0...9; a...f; A...F")]
		[PropertyDetails("Texto",VarType.String,32)]
		[Required]
		public string APPSTR_STRING
		{
			get{ return _APPSTR_STRING; }
			set{ _APPSTR_STRING = value; }
		}


		private string _APPSTR_STATUS;
		[PropertyDetails("Status",VarType.String,1,Mercury.Library.Attributes.InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
		public string APPSTR_STATUS
		{
			get{ return _APPSTR_STATUS; }
			set{ _APPSTR_STATUS = value; }
		}


		private DateTime _APPSTR_REGDATE;
		[PropertyDetails("Data Registro",VarType.DateTime,-1,Mercury.Library.Attributes.InterfaceType.Date)]
		[Hidden(false,true,true)]
		[System.ComponentModel.DefaultValue("REGDATE")]
		public DateTime APPSTR_REGDATE
		{
			get{ return _APPSTR_REGDATE; }
			set{ _APPSTR_REGDATE = value; }
		}


		private string _APPSTR_REGUSER;
		[PropertyDetails("Usuário",VarType.String,20)]
		[Hidden(false,true,true)]
		[System.ComponentModel.DefaultValue("REGUSER")]
		public string APPSTR_REGUSER
		{
			get{ return _APPSTR_REGUSER; }
			set{ _APPSTR_REGUSER = value; }
		}
		#endregion
	}
}
