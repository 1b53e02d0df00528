using System;
using System.Data;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.DataBase;
using System.ComponentModel;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Object of table MODULES
	/// </summary>
	[Serializable]
	[ClassDetails(@"Modulos")]

	[Attributes.CrossReference("Softwares", "AddSoftwares", "GetSoftwares", "GetBoundSoftwares")]
	[Attributes.CrossReference("Formulários", "AddForms", "GetForms", "GetBoundForms")]
	public sealed class Modules : CYREVIA.Mercury.Library.Base.Object
	{
				/// <summary>
		/// SQL query that retrieves the data to fill the object.
		/// </summary>
		const string gConstructorQuery = "SELECT MOD_ID,MOD_DESC,MOD_CODE,MOD_STATUS,MOD_REGDATE,MOD_REGUSER FROM MODULES WHERE MOD_ID = >>MOD_ID";
		decimal _MOD_ID;
		string _MOD_DESC;
		string _MOD_CODE;
		string _MOD_STATUS;
		DateTime _MOD_REGDATE;
		string _MOD_REGUSER;

		#region Constructor
		/// <summary>
		/// Constructor of Modules Class that loads the object by its primary key.
		/// </summary>
		public Modules(decimal pMOD_ID)
		{
		//Command that retrieves the data from the database
			SelectCommand cmd = new SelectCommand(gConstructorQuery);
			// The parameter name must match the >>MOD_ID placeholder in gConstructorQuery.
			cmd.Fields.Add("MOD_ID",pMOD_ID,ItemType.Number);
			DataRow dr = cmd.ReturnDataRow(Instance.CreateDatabase());
			ReflectRow(dr);
		}
		public Modules(decimal pMod_id,string pMod_desc,string pMod_code,string pMod_status,DateTime pMod_regdate,string pMod_reguser)
		{
			this.Build(pMod_id,pMod_desc,pMod_code,pMod_status,pMod_regdate,pMod_reguser);
		}
		public Modules()
		{
		}
		#endregion
		

				#region Methods

		/// <summary>
		/// Builds the Modules Object from the given values.
		/// </summary>
		public void Build(decimal pMod_id,string pMod_desc,string pMod_code,string pMod_status,DateTime pMod_regdate,string pMod_reguser)
		{
			this.MOD_ID = pMod_id;
			this.MOD_DESC = pMod_desc;
			this.MOD_CODE = pMod_code;
			this.MOD_STATUS = pMod_status;
			this.MOD_REGDATE = pMod_regdate;
			this.MOD_REGUSER = pMod_reguser;
			// The values follow the column order of gConstructorQuery, so a new column must be
			// added to both in the same position.
			BuildRow(Row,new Object[]{pMod_id,pMod_desc,pMod_code,pMod_status,pMod_regdate,pMod_reguser});
		}

		/// <summary>
		/// Adds Modules object to database
		/// </summary>
		public void Add()
		{
			try
			{
				// The key is assigned here and overwrites any MOD_ID set before Add was called.
				this.MOD_ID=CYREVIA.Mercury.Library.DataBase.Max.NextValue("MODULES","MOD_ID");
				InsertCommand cmd = new InsertCommand("MODULES");
				cmd.Fields.Add("MOD_ID",this.MOD_ID);
				cmd.Fields.Add("MOD_DESC",this.MOD_DESC);
				cmd.Fields.Add("MOD_CODE",this.MOD_CODE);
				cmd.Fields.Add("MOD_STATUS",this.MOD_STATUS);
				cmd.Fields.Add("MOD_REGDATE",this.MOD_REGDATE);
				cmd.Fields.Add("MOD_REGUSER",this.MOD_REGUSER);
				cmd.Execute(Instance.CreateDatabase());
			}
			catch(Exception Ex)
			{
				throw new Exception("Erro ao atualizar",Ex);
			}
		}

		/// <summary>
		/// Updates Modules Object
		/// </summary>
		public void Update()
		{
			try
			{
				UpdateCommand cmd = new UpdateCommand("MODULES");
				cmd.Fields.Add("MOD_DESC",this.MOD_DESC);
				cmd.Fields.Add("MOD_CODE",this.MOD_CODE);
				cmd.Fields.Add("MOD_STATUS",this.MOD_STATUS);
				cmd.Fields.Add("MOD_REGDATE",this.MOD_REGDATE);
				cmd.Fields.Add("MOD_REGUSER",this.MOD_REGUSER);
				// MOD_ID is only in the condition, so Update never changes the key. A row is
				// matched only if MOD_ID was loaded or set first.
				cmd.Condition = "MOD_ID = <<MOD_ID";
				cmd.Conditions.Add("MOD_ID",this.MOD_ID);
				cmd.Execute(Instance.CreateDatabase());
			}
			catch(Exception Ex)
			{
				throw new Exception("Erro ao inserir",Ex);
			}
		}
		#endregion

		#region SOFTWARES	
		
		/// <summary>
		/// This replaces the software links of a module in one transaction. The first kept item
		/// deletes every existing link for its MASTERID before inserting. A deleted item deletes
		/// only its own link for that module. An empty
		/// collection changes nothing, and any failure rolls back the whole call.
		/// </summary>
		public void AddSoftwares(CrossReferenceCollection pColl)
		{
			Transaction transaction = new Transaction(Instance.CreateDatabase());
			try
			{
				int i = 0;
				decimal pSF_ID;
				decimal pMOD_ID;
				DateTime pREGDATE;
				string pREGUSER;
				bool delete;

				foreach (CrossReference cr in pColl)
				{
					pSF_ID = cr.ID;
					pMOD_ID = cr.MASTERID;
					pREGDATE = cr.REGDATE;
					pREGUSER = cr.REGUSER;
					delete = cr.DELETE;
					if (!delete)
					{
						// The counter goes up only on inserts, so the clear-out runs once per
						// call. Items that carry a different MASTERID later in the collection are
						// not cleared first.
						if (i == 0)
						{
							SqlQuery sq = new SqlQuery(transaction, "DELETE FROM MODULESXSOFTWARES WHERE MOD_ID = >>MOD_ID");
							sq.AddParameter("MOD_ID", pMOD_ID);
							sq.ExecuteNonQuery();
						}

						InsertCommand insert = new InsertCommand("MODULESXSOFTWARES");
						insert.Fields.Add("MOD_ID", pMOD_ID);
						insert.Fields.Add("SF_ID", pSF_ID);
						// Links are always stored as active, whatever the item says.
						insert.Fields.Add("MODSF_STATUS", "A");
						insert.Fields.Add("MODSF_REGDATE", pREGDATE);
						insert.Fields.Add("MODSF_REGUSER", pREGUSER);
						insert.Execute(transaction);

						i++;
					}
					else
					{
						SqlQuery sq = new SqlQuery(transaction, "DELETE FROM MODULESXSOFTWARES WHERE MOD_ID = >>MOD_ID AND SF_ID = >>SF_ID");
						sq.AddParameter("MOD_ID", pMOD_ID);
						sq.AddParameter("SF_ID", pSF_ID);
						sq.ExecuteNonQuery();
					}
				}
				transaction.Commit();
			}
			catch (Exception ex)
			{
				transaction.Rollback();
				throw ex;
			}
		}


		/// <summary>
		/// Returns all can be bounded to this object.
		/// </summary>
		public CYREVIA.Mercury.Library.Interface.IObject[] GetSoftwares()
		{
			// Only active softwares are offered, sorted by description.
			return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), "SELECT SF_ID , SF_DESC FROM SOFTWARES ", " WHERE SF_STATUS = 'A' ORDER BY SF_DESC");
		}

		/// <summary>
		/// Returns the bounded to this object.
		/// </summary>
		public CYREVIA.Mercury.Library.Interface.IObject[] GetBoundSoftwares(decimal pMOD_ID)
		{
			// The join excludes links to inactive softwares, so linked but inactive entries are
			// not returned.
			return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), @"select SOFTX.SF_ID,SF.SF_DESC from MODULESXSOFTWARES SOFTX JOIN SOFTWARES SF ON SOFTX.SF_ID = SF.SF_ID WHERE SOFTX.MOD_ID = " + pMOD_ID + " AND SF.SF_STATUS = 'A'");
		}
		#endregion
		#region FORMS	
		
		/// <summary>
		/// This follows the same replace rules as AddSoftwares. MODULESXFORMS receives only the
		/// module and form keys, with no status, date or user.
		/// </summary>
		public void AddForms(CrossReferenceCollection pColl)
		{
			Transaction transaction = new Transaction(Instance.CreateDatabase());
			try
			{
				int i = 0;
				decimal pFRM_ID;
				decimal pMOD_ID;


				bool delete;

				foreach (CrossReference cr in pColl)
				{
					pFRM_ID = cr.ID;
					pMOD_ID = cr.MASTERID;
					delete = cr.DELETE;
					if (!delete)
					{
						if (i == 0)
						{
							SqlQuery sq = new SqlQuery(transaction, "DELETE FROM MODULESXFORMS WHERE MOD_ID = >>MOD_ID");
							sq.AddParameter("MOD_ID", pMOD_ID);
							sq.ExecuteNonQuery();
						}

						InsertCommand insert = new InsertCommand("MODULESXFORMS");
						insert.Fields.Add("MOD_ID", pMOD_ID);
						insert.Fields.Add("FRM_ID", pFRM_ID);
						insert.Execute(transaction);

						i++;
					}
					else
					{
						SqlQuery sq = new SqlQuery(transaction, "DELETE FROM MODULESXFORMS WHERE MOD_ID = >>MOD_ID AND FRM_ID = >>FRM_ID");
						sq.AddParameter("MOD_ID", pMOD_ID);
						sq.AddParameter("FRM_ID", pFRM_ID);
						sq.ExecuteNonQuery();
					}
				}
				transaction.Commit();
			}
			catch (Exception ex)
			{
				transaction.Rollback();
				throw ex;
			}
		}


		/// <summary>
		/// Returns all can be bounded to this object.
		/// </summary>
		public CYREVIA.Mercury.Library.Interface.IObject[] GetForms()
		{
			// Only active forms are offered, sorted by description.
			return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), "SELECT FRM_ID , FRM_DESC FROM FORMS ", " WHERE FRM_STATUS = 'A' ORDER BY FRM_DESC");
		}

		/// <summary>
		/// Returns the bounded to this object.
		/// </summary>
		public CYREVIA.Mercury.Library.Interface.IObject[] GetBoundForms(decimal pMOD_ID)
		{
			// The join excludes links to inactive forms.
			return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), @"select FORX.FRM_ID,FM.FRM_DESC from MODULESXFORMS FORX JOIN FORMS FM ON FORX.FRM_ID = FM.FRM_ID WHERE FORX.MOD_ID = " + pMOD_ID + " AND FM.FRM_STATUS = 'A' ");
		}
		#endregion

				#region Properties
		/// <summary>
		/// Gets and sets MOD_ID property.
		/// </summary>
		[PrimaryKey]
		[Required]
		[CYREVIA.Mercury.Library.Attributes.ReadOnly]
		[PropertyDetails("Id",VarType.Decimal,-1)]
		[Hidden(false,false,true)]
		public decimal MOD_ID
		{
			get {return _MOD_ID;}
			set {_MOD_ID = value;}
		}

		/// <summary>
		/// Gets and sets MOD_DESC property.
		/// </summary>
		[Required]
		
		[PropertyDetails("Descrição",VarType.String,50)]
		public string MOD_DESC
		{
			get {return _MOD_DESC;}
			set { _MOD_DESC = value;}
		}

		/// <summary>
		/// Gets and sets MOD_CODE property.
		/// </summary>
		[Required]
		
		[PropertyDetails("CODE",VarType.String,20)]
		public string MOD_CODE
		{
			get {return _MOD_CODE;}
			set { _MOD_CODE = value;}
		}

		/// <summary>
		/// Gets and sets MOD_STATUS property.
		/// </summary>
		
		[PropertyDetails("Status",VarType.String,1,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC","CODE")]
		public string MOD_STATUS
		{
			get {return _MOD_STATUS;}
			set { _MOD_STATUS = value;}
		}

		/// <summary>
		/// Gets and sets MOD_REGDATE property.
		/// </summary>
		[Required]
		[PropertyDetails("Data Registro",VarType.DateTime,0,InterfaceType.Date)]
		[DefaultValue("REGDATE")]
		[Hidden(false,true,true)]
		public DateTime MOD_REGDATE
		{
			get {return _MOD_REGDATE;}
			set { _MOD_REGDATE = value;}
		}

		/// <summary>
		/// Gets and sets MOD_REGUSER property.
		/// </summary>
		[Required]
		
		[PropertyDetails("Usuário Registro",VarType.String,20)]
		[DefaultValue("REGUSER")]
		[Hidden(false,true,true)]
		public string MOD_REGUSER
		{
			get {return _MOD_REGUSER;}
			set { _MOD_REGUSER = value;}
		}
		
		#endregion
	}
}
