/*
 * Maps one row of KEYTYPES, keyed by the string KT_CODE that the caller chooses. An instance is
 * either loaded by code through QUERYCONSTRUCTOR or filled by Build. Build turns database nulls in
 * the description and EOD code into an empty string and zero for the properties, but passes the
 * raw values to the base Row. Add and Update each open a fresh database from DataBase.Instance and
 * run without a transaction, so each call is a single standalone statement.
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
	[ClassDetails("Descrição para Keytypes ")]
	[Serializable]
	public sealed class KeyTypes : CYREVIA.Mercury.Library.Base.Object
	{
		#region Construtores
		/// <summary>
		/// The column order here matches the array that Build hands to BuildRow.
		/// </summary>
		const string QUERYCONSTRUCTOR = "SELECT KT_CODE,KT_DESC,KT_EODCODE,KT_STATUS,KT_REGDATE,KT_REGUSER FROM KEYTYPES WHERE KT_CODE = >>KT_CODE";
		
		public KeyTypes(string pKt_code)
		{
			SelectCommand sc = new SelectCommand(QUERYCONSTRUCTOR);
			sc.Fields.Add("KT_CODE", pKt_code, ItemType.String);
			
			DataRow row = sc.ReturnDataRow(DataBase.Instance.CreateDatabase());
			ReflectRow(row);
		}

		/// <summary>
		/// Description and EOD code are taken as object so that raw DataRow values, including
		/// DBNull, can be passed straight in.
		/// </summary>
		public KeyTypes(string pKt_code,object pKt_desc,object pKt_eodcode,string pKt_status,DateTime pKt_regdate,string pKt_reguser)
		{
			Build(pKt_code,pKt_desc,pKt_eodcode,pKt_status,pKt_regdate,pKt_reguser);
		}
		public KeyTypes()
		{
		}

		public void Build(string pKt_code, object pKt_desc, object pKt_eodcode, string pKt_status, DateTime pKt_regdate, string pKt_reguser)
		{
			KT_CODE = pKt_code;
			// DBNull becomes an empty string. A null reference stays null, and any non-string
			// value throws InvalidCastException.
			KT_DESC = pKt_desc == System.DBNull.Value?"":(string)pKt_desc;
			// DBNull becomes 0. Any other value must be a boxed decimal, so a boxed int or a null
			// reference throws on unboxing.
			KT_EODCODE = pKt_eodcode == System.DBNull.Value?0:(decimal)pKt_eodcode;
			KT_STATUS = pKt_status;
			KT_REGDATE = pKt_regdate;
			KT_REGUSER = pKt_reguser;
			// Row receives the original arguments, so it can hold DBNull where the properties hold
			// an empty string or 0.
			BuildRow(Row, new object[]{pKt_code,pKt_desc,pKt_eodcode,pKt_status,pKt_regdate,pKt_reguser});
		}

		#endregion
		#region Métodos

		/// <summary>
		/// KT_CODE is inserted exactly as set on the instance. No key is generated here, so the
		/// caller must set a code before calling.
		/// </summary>
		public void Add()
		{
			try
			{
				InsertCommand ic = new InsertCommand("KEYTYPES");
				ic.Fields.Add("KT_CODE",KT_CODE, ItemType.String);
				ic.Fields.Add("KT_DESC",KT_DESC, ItemType.String);
				ic.Fields.Add("KT_EODCODE",KT_EODCODE, ItemType.Numeric);
				ic.Fields.Add("KT_STATUS",KT_STATUS, ItemType.String);
				ic.Fields.Add("KT_REGDATE",KT_REGDATE, ItemType.Date);
				ic.Fields.Add("KT_REGUSER",KT_REGUSER, ItemType.String);
				ic.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception e)
			{
				// The outer message is fixed text, and the actual cause is reachable only through
				// InnerException.
				throw new Exception("Erro ao inserir", e);
			}

		}

		public void Update()
		{
			try
			{
				UpdateCommand uc = new UpdateCommand("KEYTYPES");
				uc.Fields.Add("KT_DESC",KT_DESC, ItemType.String);
				uc.Fields.Add("KT_EODCODE",KT_EODCODE, ItemType.Numeric);
				uc.Fields.Add("KT_STATUS",KT_STATUS, ItemType.String);
				uc.Fields.Add("KT_REGDATE",KT_REGDATE, ItemType.Date);
				uc.Fields.Add("KT_REGUSER",KT_REGUSER, ItemType.String);
				// KT_CODE appears only as a condition, never as a set field, so Update cannot
				// rename a key type.
				uc.Condition = "WHERE KT_CODE = <<KT_CODE"; 
				uc.Conditions.Add("KT_CODE",KT_CODE, ItemType.String);
				uc.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception e)
			{
				throw new Exception("Erro ao atualizar", e);
			}
		}
		#endregion
		#region Properties

		private string _KT_CODE;
		[Hidden(false,false,false)]
		[PropertyDetails("Id", VarType.String,20)]
		[PrimaryKey]
		public string KT_CODE
		{
			get{ return _KT_CODE;}
			set{ _KT_CODE = value;}
		}

		private string _KT_DESC;
		[PropertyDetails("Descrição", VarType.String,30)]
		public string KT_DESC
		{
			get{ return _KT_DESC;}
			set{ _KT_DESC = value;}
		}

		private decimal _KT_EODCODE;
		[PropertyDetails("EodCode", VarType.Decimal,-1)]
		public decimal KT_EODCODE
		{
			get{ return _KT_EODCODE;}
			set{ _KT_EODCODE = value;}
		}

		private string _KT_STATUS;
		[PropertyDetails("Status", VarType.String,1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string KT_STATUS
		{
			get{ return _KT_STATUS;}
			set{ _KT_STATUS = value;}
		}

		private DateTime _KT_REGDATE;
		[DefaultValue("REGDATE")]
		[PropertyDetails("Data Registro", VarType.DateTime,-1, InterfaceType.Date)]
		[Hidden(false,true,true)]
		public DateTime KT_REGDATE
		{
			get{ return _KT_REGDATE;}
			set{ _KT_REGDATE = value;}
		}

		private string _KT_REGUSER;
		[PropertyDetails("Usuário", VarType.String,20)]
        [Hidden(false, true, true)]
        [DefaultValue("REGUSER")]
		public string KT_REGUSER
		{
			get{ return _KT_REGUSER;}
			set{ _KT_REGUSER = value;}
		}
		#endregion
	}
}
