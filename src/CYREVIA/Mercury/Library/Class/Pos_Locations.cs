/*
 * Maps one POS_LOCATIONS row to an object with eight column properties and moves it to and from
 * the database. An instance is filled in one of two ways: by loading a row by PL_CODE, which goes
 * through the inherited ReflectRow, or by Build, which sets the properties and copies the same
 * values into the inherited Row through BuildRow. Add inserts the current values as a new row.
 * Update rewrites every column except PL_CODE on the row with the same PL_CODE. The static List
 * returns only rows whose PL_STATUS is 'A'.
 */
using System;
using System.Data;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Descrição para Pos_Locations 
	/// </summary>
	[Serializable()]
	[ClassDetails("Descrição para Pos_Locations ")]
	public sealed class Pos_Locations : CYREVIA.Mercury.Library.Base.Object
	{
		#region build methods

		/// <summary>
		/// Binds the argument to the &gt;&gt;PL_CODE placeholder through a field of the same name.
		/// It reads the row on a new connection from DataBase.Instance, and ReflectRow then copies
		/// that row onto this object.
		/// </summary>
		public Pos_Locations(decimal pPL_CODE): base()
		{
			// The column order here matches both the argument order of Build and the object array
			// given to BuildRow.
			const string gConstructorQuery =        @"SELECT PL_CODE,LOC_CODE,PL_SHORTDESC,PL_LONGDESC,PL_TYPE,PL_STATUS,PL_REGDATE,PL_REGUSER FROM POS_LOCATIONS WHERE PL_CODE = >>PL_CODE ";

			SelectCommand gRowCommand = new SelectCommand(gConstructorQuery);
			gRowCommand.Fields.Add("PL_CODE",pPL_CODE);

			DataRow gRow = gRowCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
			ReflectRow(gRow);
		}

		/// <summary>
		/// Builds the object from values in memory without touching the database; the row exists in
		/// the table only after Add is called.
		/// </summary>
		public Pos_Locations(decimal pPl_code,string pLoc_code,string pPl_shortdesc,string pPl_longdesc,string pPl_type,string pPl_status,DateTime pPl_regdate,string pPl_reguser): base()
		{
			Build(pPl_code,pLoc_code,pPl_shortdesc,pPl_longdesc,pPl_type,pPl_status,pPl_regdate,pPl_reguser);
		}

		/// <summary>
		/// Leaves PL_CODE at 0, the strings null and PL_REGDATE at DateTime.MinValue until Build or
		/// the setters fill them.
		/// </summary>
		public Pos_Locations(): base(){}

		/// <summary>
		/// Sets the eight properties, then passes the same values to BuildRow, so after the call
		/// the properties and the inherited Row agree.
		/// </summary>
		public void Build(decimal pPl_code,string pLoc_code,string pPl_shortdesc,string pPl_longdesc,string pPl_type,string pPl_status,DateTime pPl_regdate,string pPl_reguser)
		{
			PL_CODE = pPl_code;
			LOC_CODE = pLoc_code;
			PL_SHORTDESC = pPl_shortdesc;
			PL_LONGDESC = pPl_longdesc;
			PL_TYPE = pPl_type;
			PL_STATUS = pPl_status;
			PL_REGDATE = pPl_regdate;
			PL_REGUSER = pPl_reguser;

			// Lists the values in the same order as the loading query's column list; keep the two
			// in step when a column is added.
			BuildRow(Row, new object[] {pPl_code,pLoc_code,pPl_shortdesc,pPl_longdesc,pPl_type,pPl_status,pPl_regdate,pPl_reguser});
		}

		#endregion

		#region Insert

		/// <summary>
		/// Inserts all eight properties as a new row, PL_CODE included; nothing here generates the
		/// key. Any failure is rethrown as a new Exception whose InnerException holds the cause.
		/// </summary>
		public void Add()
		{
			try
			{


				InsertCommand cmd = new InsertCommand("POS_LOCATIONS");

				cmd.Fields.Add("PL_CODE",PL_CODE);
				cmd.Fields.Add("LOC_CODE",LOC_CODE);
				cmd.Fields.Add("PL_SHORTDESC",PL_SHORTDESC);
				cmd.Fields.Add("PL_LONGDESC",PL_LONGDESC);
				cmd.Fields.Add("PL_TYPE",PL_TYPE);
				cmd.Fields.Add("PL_STATUS",PL_STATUS);
				cmd.Fields.Add("PL_REGDATE",PL_REGDATE);
				cmd.Fields.Add("PL_REGUSER",PL_REGUSER);


				cmd.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception er)
			{
				throw new Exception("Erro ao atualizar",er);
			}
		}

		#endregion

		#region Update

		/// <summary>
		/// Writes the seven non-key properties to the row matching PL_CODE, so this method cannot
		/// change PL_CODE itself. An UPDATE with no matching row affects no rows. Failures are
		/// wrapped the same way as in Add.
		/// </summary>
		public void Update()
		{
			try
			{

				UpdateCommand cmd = new UpdateCommand("POS_LOCATIONS");

				cmd.Fields.Add("LOC_CODE",LOC_CODE);
				cmd.Fields.Add("PL_SHORTDESC",PL_SHORTDESC);
				cmd.Fields.Add("PL_LONGDESC",PL_LONGDESC);
				cmd.Fields.Add("PL_TYPE",PL_TYPE);
				cmd.Fields.Add("PL_STATUS",PL_STATUS);
				cmd.Fields.Add("PL_REGDATE",PL_REGDATE);
				cmd.Fields.Add("PL_REGUSER",PL_REGUSER);

				// The <<PL_CODE placeholder is bound by the entry of the same name added to
				// Conditions on the next step, not by the Fields list.
				cmd.Condition = "PL_CODE = <<PL_CODE";

				cmd.Conditions.Add("PL_CODE",PL_CODE);

				cmd.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception er)
			{
				throw new Exception("Erro ao inserir",er);
			}
		}

		#endregion

		#region Properties

		#region PL_CODE 

		/// <summary>
		/// pl_code
		///     
		/// 
		/// </summary>
		[ReadOnly()]
		[PropertyDetails("Id",VarType.Decimal,-1)]
		[PrimaryKey()]
		[Hidden(false,false,true)]
		public decimal PL_CODE 
		{
			get
			{
				return _PL_CODE ;
			}
			set	
			{
				_PL_CODE = value;
			}
		}

		private decimal _PL_CODE ;

		#endregion
		#region LOC_CODE 

		/// <summary>
		/// Descrição LOC_CODE
		///     
		/// 
		/// </summary>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.String,5)]
		public string LOC_CODE 
		{
			get
			{
				return _LOC_CODE ;
			}
			set	
			{
				_LOC_CODE = value;
			}
		}

		private string _LOC_CODE ;

		#endregion
		#region PL_SHORTDESC 

		/// <summary>
		/// Descrição para pl_shortdesc
		///     
		/// 
		/// </summary>
		[PropertyDetails("DescriçãoCurta",VarType.String,10)]
		public string PL_SHORTDESC 
		{
			get
			{
				return _PL_SHORTDESC ;
			}
			set	
			{
				_PL_SHORTDESC = value;
			}
		}

		private string _PL_SHORTDESC ;

		#endregion
		#region PL_LONGDESC 

		/// <summary>
		/// Descrição para pl_longdesc
		///     
		/// 
		/// </summary>
		[PropertyDetails("DescriçãoLonga",VarType.String,50)]
		public string PL_LONGDESC 
		{
			get
			{
				return _PL_LONGDESC ;
			}
			set	
			{
				_PL_LONGDESC = value;
			}
		}

		private string _PL_LONGDESC ;

		#endregion
		#region PL_TYPE 

		/// <summary>
		/// Descrição para pl_type
		///     
		/// 
		/// </summary>
		[PropertyDetails("Tipo",VarType.String,1)]
		public string PL_TYPE 
		{
			get
			{
				return _PL_TYPE ;
			}
			set	
			{
				_PL_TYPE = value;
			}
		}

		private string _PL_TYPE ;

		#endregion
		#region PL_STATUS 

		/// <summary>
		/// Descrição para pl_status
		///     
		/// 
		/// </summary>
		[PropertyDetails("Status",VarType.String,1,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
		public string PL_STATUS 
		{
			get
			{
				return _PL_STATUS ;
			}
			set	
			{
				_PL_STATUS = value;
			}
		}

		private string _PL_STATUS ;

		#endregion
		#region PL_REGDATE 

		/// <summary>
		/// Descrição para pl_regdate
		///     
		/// 
		/// </summary>
		[System.ComponentModel.DefaultValue("REGDATE")]
		[PropertyDetails("Data Registro",VarType.DateTime,-1,InterfaceType.Date)]
		[Hidden(false,true,true)]
		public DateTime PL_REGDATE 
		{
			get
			{
				return _PL_REGDATE ;
			}
			set	
			{
				_PL_REGDATE = value;
			}
		}

		private DateTime _PL_REGDATE ;

		#endregion
		#region PL_REGUSER 

		/// <summary>
		/// Descrição para pl_reguser
		///     
		/// 
		/// </summary>
		[PropertyDetails("Usuário",VarType.String,20)]
		[System.ComponentModel.DefaultValue("REGUSER")]
		[Hidden(false,true,true)]
		public string PL_REGUSER 
		{
			get
			{
				return _PL_REGUSER ;
			}
			set	
			{
				_PL_REGUSER = value;
			}
		}

		private string _PL_REGUSER ;

		#endregion

		#endregion

		#region List

		/// <summary>
		/// Passes this type, the column list and the WHERE clause as separate strings to the
		/// inherited List; the clause keeps only rows with PL_STATUS 'A'.
		/// </summary>
		public static IObject[] List() 
		{
			return List(typeof(Pos_Locations),new object[]{
			@"SELECT PL_CODE,LOC_CODE,PL_SHORTDESC,PL_LONGDESC,PL_TYPE,PL_STATUS,PL_REGDATE,PL_REGUSER FROM POS_LOCATIONS ",
			@" WHERE PL_STATUS = 'A'"});
		}

		#endregion
	}
}
