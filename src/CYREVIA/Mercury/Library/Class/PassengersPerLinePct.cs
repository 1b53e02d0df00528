/*
 * Represents one PASSENGERSPERLINEPCT row, a percentage tied to a TP_ID and an LD_ID from a start
 * date, and maps it to and from the table. Instances are loaded by id (optionally narrowed by
 * LD_ID), or filled in memory through Build. Add inserts the current field values and Update
 * writes them back by PPLP_ID. The attributes on the class and its properties describe how the
 * framework shows and edits each field, such as combo box sources, hidden columns and default
 * values.
 */
using System;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using System.ComponentModel;
using System.Data;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
	[Serializable] 
	[ClassDetails("Rateio")]
    [SecuritySysMenu(1306)]	
 	public sealed class  PassengersPerLinePct:Base.Object 
	{   
		#region "Constructors"
				
		/// <summary>
		/// The &gt;&gt;PPLP_ID and &gt;&gt;LD_ID placeholders are bound from the SelectCommand
		/// fields of the same name added in the constructors.
		/// </summary>
		private const string gConstructorQuery = "SELECT PPLP_ID,TP_ID,LD_ID,PPLP_PERCENTAGE,PPLP_STARTDATE,PPLP_STATUS,PPLP_REGDATE,PPLP_REGUSER FROM PASSENGERSPERLINEPCT WHERE PPLP_ID = >>PPLP_ID ORDER BY PPLP_STARTDATE";
		private const string gConstructorQuery2 = "SELECT PPLP_ID,TP_ID,LD_ID,PPLP_PERCENTAGE,PPLP_STARTDATE,PPLP_STATUS,PPLP_REGDATE,PPLP_REGUSER FROM PASSENGERSPERLINEPCT WHERE PPLP_ID = >>PPLP_ID AND LD_ID = >>LD_ID ORDER BY PPLP_STARTDATE";
	
		/// <summary>
		/// Loads the row with this id and hands it to the inherited ReflectRow.
		/// </summary>
		public PassengersPerLinePct(decimal pPPLP_ID)
		{
			SelectCommand vSelectCommand = new SelectCommand(gConstructorQuery);
			vSelectCommand.Fields.Add("PPLP_ID",pPPLP_ID);
			DataRow vDataRow = vSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
			ReflectRow(vDataRow);		
		}
		/// <summary>
		/// Like the id-only constructor, but the row must also match the given LD_ID.
		/// </summary>
		public PassengersPerLinePct(decimal pPPLP_ID,decimal pLD_ID)
		{
			SelectCommand vSelectCommand = new SelectCommand(gConstructorQuery2);
			vSelectCommand.Fields.Add("PPLP_ID",pPPLP_ID);
            vSelectCommand.Fields.Add("LD_ID", pLD_ID);
			DataRow vDataRow = vSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
			ReflectRow(vDataRow);		
		}
		/// <summary>
		/// Builds an object from values already in hand; nothing is read from the database.
		/// </summary>
		public PassengersPerLinePct(decimal pPPLP_ID,decimal pTP_ID,decimal pLD_ID,decimal pPPLP_PERCENTAGE,object pPPLP_STARTDATE,string pPPLP_STATUS,DateTime pPPLP_REGDATE,string pPPLP_REGUSER)
		{       
			Build(pPPLP_ID,pTP_ID,pLD_ID,pPPLP_PERCENTAGE,pPPLP_STARTDATE,pPPLP_STATUS,pPPLP_REGDATE,pPPLP_REGUSER);
		}

		public PassengersPerLinePct()
		{
		}
		#endregion

		/// <summary>
		/// Sets the backing fields and also fills the inherited Row through BuildRow, so both the
		/// fields and the row hold the same values.
		/// </summary>
		public void Build(decimal pPPLP_ID,decimal pTP_ID,decimal pLD_ID,decimal pPPLP_PERCENTAGE,object pPPLP_STARTDATE,string pPPLP_STATUS,DateTime pPPLP_REGDATE,string pPPLP_REGUSER)
		{
			_PPLP_ID = pPPLP_ID;
			_TP_ID = pTP_ID;
			_LD_ID = pLD_ID;
			// A null or DBNull start date leaves PPLP_STARTDATE unchanged, which on a new object
			// is DateTime.MinValue; any other value must be a DateTime or the cast throws.
			if (!(pPPLP_STARTDATE == null || pPPLP_STARTDATE == DBNull.Value))
				this.PPLP_STARTDATE = (DateTime)pPPLP_STARTDATE;
			_PPLP_PERCENTAGE = pPPLP_PERCENTAGE;
			_PPLP_STATUS = pPPLP_STATUS;
			_PPLP_REGDATE = pPPLP_REGDATE;
			_PPLP_REGUSER = pPPLP_REGUSER;
			BuildRow(Row,pPPLP_ID,pTP_ID,pLD_ID,pPPLP_PERCENTAGE,pPPLP_STARTDATE,pPPLP_STATUS,pPPLP_REGDATE,pPPLP_REGUSER);
		}
		/// <summary>
		/// Inserts the current values without PPLP_ID, so the id held by this object is not written
		/// on insert.
		/// </summary>
		public void Add()
		{
			try
			{
				InsertCommand vInsertCommand = new InsertCommand("PASSENGERSPERLINEPCT");
				vInsertCommand.Fields.Add("LD_ID",_LD_ID); 
				vInsertCommand.Fields.Add("TP_ID",_TP_ID); 
                vInsertCommand.Fields.Add("PPLP_STARTDATE", this.PPLP_STARTDATE);
				vInsertCommand.Fields.Add("PPLP_PERCENTAGE",_PPLP_PERCENTAGE); 
				vInsertCommand.Fields.Add("PPLP_STATUS",_PPLP_STATUS); 
				vInsertCommand.Fields.Add("PPLP_REGDATE",_PPLP_REGDATE); 
				vInsertCommand.Fields.Add("PPLP_REGUSER",_PPLP_REGUSER); 
				vInsertCommand.Execute(DataBase.Instance.CreateDatabase());	
			}
			catch (Exception e)
			{
				// Database errors are rethrown with this message and the original exception as the
				// inner exception.
				throw new Exception("Erro ao inserir",e);
			}
			
		}
		

		/// <summary>
		/// Overwrites every mapped column of the row whose PPLP_ID matches this object's id.
		/// </summary>
		public void Update()
		{
			try
			{
				UpdateCommand vUpdateCommand = new UpdateCommand("PASSENGERSPERLINEPCT");
				vUpdateCommand.Fields.Add("LD_ID",_LD_ID); 
				vUpdateCommand.Fields.Add("TP_ID",_TP_ID); 
				vUpdateCommand.Fields.Add("PPLP_PERCENTAGE",_PPLP_PERCENTAGE); 
                vUpdateCommand.Fields.Add("PPLP_STARTDATE", this.PPLP_STARTDATE);
				vUpdateCommand.Fields.Add("PPLP_STATUS",_PPLP_STATUS); 
				vUpdateCommand.Fields.Add("PPLP_REGDATE",_PPLP_REGDATE); 
				vUpdateCommand.Fields.Add("PPLP_REGUSER",_PPLP_REGUSER);
				// The <<PPLP_ID placeholder is bound from the Conditions entry added on the next
				// line.
				vUpdateCommand.Condition = "PPLP_ID = <<PPLP_ID";  
				vUpdateCommand.Conditions.Add("PPLP_ID",_PPLP_ID); 
				vUpdateCommand.Execute(DataBase.Instance.CreateDatabase());	
			}
			catch (Exception e)
			{
				throw new Exception("Erro ao atualizar",e);
			}
			
		}


		decimal _PPLP_ID;
		decimal _TP_ID;
		decimal _LD_ID;
		decimal _PPLP_PERCENTAGE;
		DateTime _PPLP_STARTDATE;
		string _PPLP_STATUS;
		DateTime _PPLP_REGDATE;
		string _PPLP_REGUSER;

		/// <summary>
		/// Marked as primary key together with LD_ID, which matches the second constructor's lookup
		/// by both values.
		/// </summary>
		[Attributes.ReadOnly()]
		[PrimaryKey()]
		[Hidden(false,true,true)]
		[HiddenDataGrid(true)]
		[PropertyDetails("Id", VarType.Decimal, -1)]
		public decimal PPLP_ID 
		{
			get{return _PPLP_ID;}
			set{_PPLP_ID = value;}
		}
		[UniLine()]
		[PropertyDetails("Empresas", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.TransportProvidersCollection", "TP_DESC","TP_ID")]	
		public decimal TP_ID 
		{
			get{return _TP_ID;}
			set{_TP_ID = value;}
		}
		[Hidden(true,true,true)]
		[DefaultValue("PARENT")]
		[Attributes.ReadOnly()]
		[PrimaryKey()]
		[HiddenDataGrid(true)]
		[PropertyDetails("Linha", VarType.Decimal, -1)]
		public decimal LD_ID 
		{
			get{return _LD_ID;}
			set{_LD_ID = value;}
		}
		[UniLine()]
		[PropertyDetails("Data de Inicio de Vigência", VarType.DateTime, -1, InterfaceType.Date)]
		public DateTime PPLP_STARTDATE 
		{
			get{return _PPLP_STARTDATE;}
			set{_PPLP_STARTDATE = value;}
		}
		[RangesValidator("Apenas número",ValidationDataType.Currency,"1","9")]
		[UniLine()]
		[PropertyDetails("Percentual", VarType.Percent, 4)]
		public decimal PPLP_PERCENTAGE 
		{
			get{return _PPLP_PERCENTAGE;}
			set{_PPLP_PERCENTAGE = value;}
		}
		[UniLine()]
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC","CODE")]	
		public string PPLP_STATUS 
		{
			get{return _PPLP_STATUS;}
			set{_PPLP_STATUS = value;}
		}
		[Hidden(false,true,true)]
		[PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
		[DefaultValue("REGDATE")]
		public DateTime PPLP_REGDATE 
		{
			get{return _PPLP_REGDATE;}
			set{_PPLP_REGDATE = value;}
		}
		[Hidden(false,true,true)]
		[PropertyDetails("Usuário", VarType.String, 20)]
		[DefaultValue("REGUSER")]
		public string PPLP_REGUSER 
		{
			get{return _PPLP_REGUSER;}
			set{_PPLP_REGUSER = value;}
		}
	}
}
