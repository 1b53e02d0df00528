/*
 * Maps one row of the SOFTWAREVERSIONS table, keyed by the pair SF_ID and SFV_ID, onto an object
 * with typed properties. An instance is filled in one of two ways: the two-key constructor loads
 * the row from the database, or Build takes values given by the caller. Add then inserts the
 * object under a newly allocated SFV_ID, and Update rewrites every non-key column of the row whose
 * keys match. Each database call opens its own database through Instance.CreateDatabase. The
 * attributes on the properties give labels, value types, sizes and required flags.
 */
using System;
using System.Data;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Attributes;
using System.ComponentModel;
using CYREVIA.Mercury.Library.Base;


namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Descrição resumida de SOFTWAREVERSIONS.
	/// </summary>
	[Serializable,ClassDetails("Versões do Software")]
	public sealed class SoftwareVersions : CYREVIA.Mercury.Library.Base.Object
	{
		#region Members
		
		/// <summary>
		/// Looks up one row by both keys; the names added to Fields in the constructor match the
		/// &gt;&gt;SF_ID and &gt;&gt;SFV_ID markers.
		/// </summary>
		private const string QUERYCONSTRUCTOR = "SELECT SF_ID,SFV_ID,SFV_MAJORVERSION,SFV_MINORVERSION,SFV_RELEASE,SFV_BUILD,SFV_STARTDATE,SFV_ENDDATE,SFV_DESC,SFV_PATH,SFV_STATUS,SFV_REGDATE,SFV_REGUSER FROM SOFTWAREVERSIONS WHERE SF_ID = >>SF_ID AND SFV_ID = >>SFV_ID";
		decimal _SF_ID;
		decimal _SFV_ID;
		decimal _SFV_MAJORVERSION;
		decimal _SFV_MINORVERSION;
		decimal _SFV_RELEASE;
		decimal _SFV_BUILD;
		DateTime _SFV_STARTDATE;
		DateTime _SFV_ENDDATE;
		string _SFV_DESC;
		string _SFV_PATH;
		string _SFV_STATUS;
		DateTime _SFV_REGDATE;
		string _SFV_REGUSER;
		#endregion
				
		#region Constructors

		/// <summary>
		/// Loads an existing version row by its two-part key, and ReflectRow copies the returned
		/// row into this object.
		/// </summary>
		public SoftwareVersions(decimal pSF_ID, decimal pSFV_ID)
		{

			SelectCommand SQLCmd = new SelectCommand(QUERYCONSTRUCTOR);
			SQLCmd.Fields.Add("SF_ID",pSF_ID);
			SQLCmd.Fields.Add("SFV_ID",pSFV_ID);
			System.Data.DataRow dr = SQLCmd.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			this.ReflectRow(dr);

		}
		/// <summary>
		/// Builds an instance in memory without touching the database; pSfv_enddate is typed object
		/// so that a DBNull taken from a data row can be passed in.
		/// </summary>
		public SoftwareVersions(decimal pSf_id,decimal pSfv_id,decimal pSfv_majorversion,decimal pSfv_minorversion,decimal pSfv_release,decimal pSfv_build,DateTime pSfv_startdate,object pSfv_enddate,string pSfv_desc,string pSfv_path,string pSfv_status,DateTime pSfv_regdate,string pSfv_reguser)
		{
				 
			this.Build(pSf_id, pSfv_id, pSfv_majorversion, pSfv_minorversion, pSfv_release, pSfv_build, pSfv_startdate, pSfv_enddate, pSfv_desc, pSfv_path, pSfv_status, pSfv_regdate, pSfv_reguser);
				 

		}
		/// <summary>
		/// Leaves every property at its default, for callers that set properties one by one before
		/// calling Add.
		/// </summary>
		public SoftwareVersions() 
		{
				
				
		}
			   #endregion


		#region Methods

		/// <summary>
		/// Sets every property and also fills the base Row through BuildRow, passing the values in
		/// the same column order as the select query.
		/// </summary>
		public void Build(decimal pSf_id,decimal pSfv_id,decimal pSfv_majorversion,decimal pSfv_minorversion,decimal pSfv_release,decimal pSfv_build,DateTime pSfv_startdate,object pSfv_enddate,string pSfv_desc,string pSfv_path,string pSfv_status,DateTime pSfv_regdate,string pSfv_reguser)
		{
			SF_ID = pSf_id;
			SFV_ID = pSfv_id;
			SFV_MAJORVERSION = pSfv_majorversion;
			SFV_MINORVERSION = pSfv_minorversion;
			SFV_RELEASE = pSfv_release;
			SFV_BUILD = pSfv_build;
			SFV_STARTDATE = pSfv_startdate;
			// A DBNull end date becomes the current time, so an open-ended version gets
			// SFV_ENDDATE equal to DateTime.Now at the moment Build runs; any other value goes
			// through Convert.ToDateTime, which throws on text it cannot parse.
			SFV_ENDDATE = pSfv_enddate == DBNull.Value ? System.DateTime.Now : Convert.ToDateTime(pSfv_enddate);
			SFV_DESC = pSfv_desc;
			SFV_PATH = pSfv_path;
			SFV_STATUS = pSfv_status;
			SFV_REGDATE = pSfv_regdate;
			SFV_REGUSER = pSfv_reguser;

			// The row receives the raw pSfv_enddate, so it keeps DBNull where the property holds
			// the substituted time.
			this.BuildRow(this.Row,new object[]{pSf_id, pSfv_id, pSfv_majorversion, pSfv_minorversion, pSfv_release, pSfv_build, pSfv_startdate, pSfv_enddate, pSfv_desc, pSfv_path, pSfv_status, pSfv_regdate, pSfv_reguser});
		
		}

		/// <summary>
		/// Inserts this object as a new row; any SFV_ID already set on it is replaced by a freshly
		/// computed value.
		/// </summary>
		public void Add() {
	
			// The SF_ID condition limits the key calculation to versions of the same software, so
			// SFV_ID values are numbered separately for each SF_ID.
			List<DBItem> dbP = new List<DBItem>() ;
			dbP.Add(new DBItem("SF_ID",this.SF_ID));
			
			try 
			{
				// This must run before the insert fields are built, so the computed key is both
				// written to the table and left on the object for the caller.
				this.SFV_ID = DataBase.Max.NextValue("SOFTWAREVERSIONS", "SFV_ID", dbP);

				InsertCommand SQLCmd = new InsertCommand("SOFTWAREVERSIONS");
				SQLCmd.Fields.Add("SF_ID",this.SF_ID);
				SQLCmd.Fields.Add("SFV_ID",this.SFV_ID);
				SQLCmd.Fields.Add("SFV_MAJORVERSION",this.SFV_MAJORVERSION);
				SQLCmd.Fields.Add("SFV_MINORVERSION",this.SFV_MINORVERSION);
				SQLCmd.Fields.Add("SFV_RELEASE",this.SFV_RELEASE);
				SQLCmd.Fields.Add("SFV_BUILD",this.SFV_BUILD);
				SQLCmd.Fields.Add("SFV_STARTDATE",this.SFV_STARTDATE);
				SQLCmd.Fields.Add("SFV_ENDDATE",this.SFV_ENDDATE);
				SQLCmd.Fields.Add("SFV_DESC",this.SFV_DESC);
				SQLCmd.Fields.Add("SFV_PATH",this.SFV_PATH);
				SQLCmd.Fields.Add("SFV_STATUS",this.SFV_STATUS);
				SQLCmd.Fields.Add("SFV_REGDATE",this.SFV_REGDATE);
				SQLCmd.Fields.Add("SFV_REGUSER",this.SFV_REGUSER);	
				SQLCmd.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
				
			}
			catch(Exception ex) 
			{	
				// Any failure, including one from the key calculation, is rethrown with a fixed
				// message and the original exception kept as the inner exception.
				throw new Exception("Erro ao inserir uma Versão de Software", ex);
			}
		}
		 
		/// <summary>
		/// Writes all non-key columns back to the row matched by SF_ID and SFV_ID; the keys appear
		/// only in the condition, so this method cannot change them, and if no row matches, the SQL
		/// update changes nothing.
		/// </summary>
		public void Update()
		{
			 
					
			try //Efetua o Update na tabela
			{
					
				UpdateCommand SQLCmd = new UpdateCommand("SOFTWAREVERSIONS");
				SQLCmd.Fields.Add("SFV_MAJORVERSION",this.SFV_MAJORVERSION);
				SQLCmd.Fields.Add("SFV_MINORVERSION",this.SFV_MINORVERSION);
				SQLCmd.Fields.Add("SFV_RELEASE",this.SFV_RELEASE);
				SQLCmd.Fields.Add("SFV_BUILD",this.SFV_BUILD);
				SQLCmd.Fields.Add("SFV_STARTDATE",this.SFV_STARTDATE);
				SQLCmd.Fields.Add("SFV_ENDDATE",this.SFV_ENDDATE);
				SQLCmd.Fields.Add("SFV_DESC",this.SFV_DESC);
				SQLCmd.Fields.Add("SFV_PATH",this.SFV_PATH);
				SQLCmd.Fields.Add("SFV_STATUS",this.SFV_STATUS);
				SQLCmd.Fields.Add("SFV_REGDATE",this.SFV_REGDATE);
				SQLCmd.Fields.Add("SFV_REGUSER",this.SFV_REGUSER);
				// The <<SF_ID and <<SFV_ID markers are filled from the Conditions entries added
				// next, kept apart from the updated Fields.
				SQLCmd.Condition = "WHERE SF_ID = <<SF_ID AND SFV_ID = <<SFV_ID";
				SQLCmd.Conditions.Add("SF_ID",this.SF_ID);
				SQLCmd.Conditions.Add("SFV_ID",this.SFV_ID);
				SQLCmd.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
					
			}
			catch(Exception ex) 
			{
				throw new Exception("Erro ao atualizar uma Versão de Software", ex);
			}
					 
		}
		#endregion
		#region Properties

		/// <summary>
		/// First half of the composite key together with SFV_ID; its attributes mark it read-only,
		/// with the default "PARENT".
		/// </summary>
		[Attributes.ReadOnly(),PropertyDetails("Id",VarType.Integer,0),PrimaryKey(),DefaultValue("PARENT"),Hidden(false,false,true),Required()]
		public decimal SF_ID
		{
			get{ return _SF_ID; }
			set{ _SF_ID = value; }
		}
		/// <summary>
		/// Second half of the key; Add sets it on insert, while the constructors and Build take it
		/// as given.
		/// </summary>
		[PropertyDetails("Versão Id",VarType.Decimal,0),Required(),PrimaryKey(),Attributes.ReadOnly(),Hidden(false,false,true)]
		public decimal SFV_ID
		{
			get{ return _SFV_ID; }
			set{ _SFV_ID = value; }
		}
		[PropertyDetails("Versão Maior",VarType.Decimal,4)]
		public decimal SFV_MAJORVERSION
		{
			get{ return _SFV_MAJORVERSION; }
			set{ _SFV_MAJORVERSION = value; }
		}
		[PropertyDetails("Versão Menor",VarType.Decimal,4)]
		public decimal SFV_MINORVERSION
		{
			get{ return _SFV_MINORVERSION; }
			set{ _SFV_MINORVERSION = value; }
		}
		[PropertyDetails("Liberado",VarType.Decimal,4)]
		public decimal SFV_RELEASE
		{
			get{ return _SFV_RELEASE; }
			set{ _SFV_RELEASE = value; }
		}
		[PropertyDetails("Compilado",VarType.Decimal,4)]
		public decimal SFV_BUILD
		{
			get{ return _SFV_BUILD; }
			set{ _SFV_BUILD = value; }
		}
		[PropertyDetails("Data Inicial",VarType.DateTime,0,InterfaceType.Date),Required()]
		public DateTime SFV_STARTDATE
		{
			get{ return _SFV_STARTDATE; }
			set{ _SFV_STARTDATE = value; }
		}
		[PropertyDetails("Data Final",VarType.DateTime,0,InterfaceType.Date),Required()]
		public DateTime SFV_ENDDATE
		{
			get{ return _SFV_ENDDATE; }
			set{ _SFV_ENDDATE = value; }
		}
		[PropertyDetails("Descrição",VarType.String,255),Required()]
		public string SFV_DESC
		{
			get{ return _SFV_DESC; }
			set{ _SFV_DESC = value; }
		}
		[PropertyDetails("Caminho",VarType.String,90),Required()]
		public string SFV_PATH
		{
			get{ return _SFV_PATH; }
			set{ _SFV_PATH = value; }
		}
		/// <summary>
		/// Status values are offered from BaseStatusCollection, which shows DESC and stores CODE,
		/// and are limited to two characters.
		/// </summary>
		[PropertyDetails("Status",VarType.String,2,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE"),Required()]
		public string SFV_STATUS
		{
			get{ return _SFV_STATUS; }
			set{ _SFV_STATUS = value; }
		}
		[PropertyDetails("Data de Registro",VarType.DateTime,0),DefaultValue("REGDATE"),Hidden(false,true,true),Required()]
		public DateTime SFV_REGDATE
		{
			get{ return _SFV_REGDATE; }
			set{ _SFV_REGDATE = value; }
		}
		[PropertyDetails("Usuario",VarType.String,20),DefaultValue("REGUSER"),Hidden(false,true,true),Required()]
		public string SFV_REGUSER
		{
			get{ return _SFV_REGUSER; }
			set{ _SFV_REGUSER = value; }
		}
		 
		#endregion
		 
	}
}
