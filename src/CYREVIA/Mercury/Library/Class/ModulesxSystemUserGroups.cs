using System;
using System.Data;
using System.ComponentModel;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;

using CYREVIA.Mercury.Library.Collections;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Object of table MODULESXSYSTEMUSERGROUPS
	/// </summary>
	[Serializable]
	[ClassDetails(@"Môdulos para Grupos de Usuários")]
	public sealed class ModulesxSystemUserGroups : CYREVIA.Mercury.Library.Base.Object
	{
				/// <summary>
		/// SQL query that retrieves the data to fill the object.
		/// </summary>
		const string gConstructorQuery = "SELECT MOD_ID,SUG_ID,MODSUG_STATUS,MODSUG_REGDATE,MODSUG_REGUSER FROM MODULESXSYSTEMUSERGROUPS WHERE MOD_ID = >>MOD_ID";
		decimal _MOD_ID;
		decimal _SUG_ID;
		string _MODSUG_STATUS;
		DateTime _MODSUG_REGDATE;
		string _MODSUG_REGUSER;

		#region Constructor
		/// <summary>
		/// Constructor of ModulesxSystemUserGroups Class that loads the object by its primary key.
		/// </summary>
		public ModulesxSystemUserGroups(decimal pMOD_ID)
		{
		//Command that retrieves the data from the database
			SelectCommand cmd = new SelectCommand(gConstructorQuery);
			// The lookup uses MOD_ID alone, so when a module is granted to several groups, only
			// the single row returned by ReturnDataRow is loaded.
			cmd.Fields.Add("MOD_ID",pMOD_ID,ItemType.Number);
			DataRow dr = cmd.ReturnDataRow(Instance.CreateDatabase());
			ReflectRow(dr);
		}
		public ModulesxSystemUserGroups(decimal pMod_id,decimal pSug_id,string pModsug_status,DateTime pModsug_regdate,string pModsug_reguser)
		{
			this.Build(pMod_id,pSug_id,pModsug_status,pModsug_regdate,pModsug_reguser);
		}
		public ModulesxSystemUserGroups()
		{
		}
		#endregion
		

				#region Methods

		/// <summary>
		/// Builds the ModulesxSystemUserGroups Object from the given values.
		/// </summary>
		public void Build(decimal pMod_id,decimal pSug_id,string pModsug_status,DateTime pModsug_regdate,string pModsug_reguser)
		{
			this.MOD_ID = pMod_id;
			this.SUG_ID = pSug_id;
			this.MODSUG_STATUS = pModsug_status;
			this.MODSUG_REGDATE = pModsug_regdate;
			this.MODSUG_REGUSER = pModsug_reguser;
			// The values follow the column order of gConstructorQuery.
			BuildRow(Row,new Object[]{pMod_id,pSug_id,pModsug_status,pModsug_regdate,pModsug_reguser});
		}

		/// <summary>
		/// Adds ModulesxSystemUserGroups object to database
		/// </summary>
		public void Add()
		{
			try
			{
				// No key is generated here. MOD_ID and SUG_ID must both be set before Add is
				// called.
				InsertCommand cmd = new InsertCommand("MODULESXSYSTEMUSERGROUPS");
				cmd.Fields.Add("MOD_ID",this.MOD_ID);
				cmd.Fields.Add("SUG_ID",this.SUG_ID);
				cmd.Fields.Add("MODSUG_STATUS",this.MODSUG_STATUS);
				cmd.Fields.Add("MODSUG_REGDATE",this.MODSUG_REGDATE);
				cmd.Fields.Add("MODSUG_REGUSER",this.MODSUG_REGUSER);
				cmd.Execute(Instance.CreateDatabase());
			}
			catch(Exception Ex)
			{
				throw new Exception("Erro ao adicionar",Ex);
			}
		}

		/// <summary>
		/// Updates ModulesxSystemUserGroups Object
		/// </summary>
		public void Update()
		{
			try
			{
				UpdateCommand cmd = new UpdateCommand("MODULESXSYSTEMUSERGROUPS");
				// The condition is MOD_ID and SUG_ID, so only the row of this module and group
				// receives the status, date and user.
				cmd.Fields.Add("MODSUG_STATUS",this.MODSUG_STATUS);
				cmd.Fields.Add("MODSUG_REGDATE",this.MODSUG_REGDATE);
				cmd.Fields.Add("MODSUG_REGUSER",this.MODSUG_REGUSER);
				cmd.Condition = "MOD_ID = <<MOD_ID AND SUG_ID = <<SUG_ID";
				cmd.Conditions.Add("MOD_ID",this.MOD_ID);
				cmd.Conditions.Add("SUG_ID",this.SUG_ID);
				cmd.Execute(Instance.CreateDatabase());
			}
			catch(Exception Ex)
			{
				throw new Exception("Erro ao inserir",Ex);
			}
		}
		#endregion
		
				#region Properties
		/// <summary>
		/// Gets and sets MOD_ID property.
		/// </summary>
		[PrimaryKey]
		
		[CYREVIA.Mercury.Library.Attributes.ReadOnly]
		[PropertyDetails("Id", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ModulesCollection", "MOD_DESC", "MOD_ID")]
		public decimal MOD_ID
		{
			get {return _MOD_ID;}
			set {_MOD_ID = value;}
		}

		/// <summary>
		/// Gets and sets SUG_ID property.
		/// </summary>
		
		[PropertyDetails("Grupo de Usuário",VarType.Decimal,-1)]
		[DefaultValue("PARENT")]
		public decimal SUG_ID
		{
			// The DefaultValue of PARENT fills the group from the owning record when it is created
			// through the interface.
			get {return _SUG_ID;}
			set { _SUG_ID = value;}
		}

		/// <summary>
		/// Gets and sets MODSUG_STATUS property.
		/// </summary>
		
		[PropertyDetails("Status",VarType.String,1,InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC","CODE")]
		[Required]
		public string MODSUG_STATUS
		{
			get {return _MODSUG_STATUS;}
			set { _MODSUG_STATUS = value;}
		}

		/// <summary>
		/// Gets and sets MODSUG_REGDATE property.
		/// </summary>
		[PropertyDetails("Data Registro",VarType.DateTime,-1,InterfaceType.Date)]
		[Hidden(false,true,true)]
		[DefaultValue("REGDATE")]
		public DateTime MODSUG_REGDATE
		{
			get {return _MODSUG_REGDATE;}
			set { _MODSUG_REGDATE = value;}
		}

		/// <summary>
		/// Gets and sets MODSUG_REGUSER property.
		/// </summary>
		[Hidden(false,true,true)]
		[DefaultValue("REGUSER")]
		[PropertyDetails("Usuário",VarType.String,20)]
		public string MODSUG_REGUSER
		{
			get {return _MODSUG_REGUSER;}
			set { _MODSUG_REGUSER = value;}
		}
		
		#endregion
	}
}
