/*
 * Loads, inserts and updates one row of the COLLECTORS table through typed properties, and
 * maintains that collector's links in COLLECTORSXTRANSPORTPROVIDERS. An instance can be filled
 * from the database by id, filled from values through the value constructor or Build, or left
 * empty for the caller to set properties. Add and Update read those same properties back into
 * insert and update commands, each on its own database from DataBase.Instance. Linking runs all
 * its statements on one Transaction, and the two list methods return active transport providers,
 * either all of them or only those bound to a given collector id.
 */
using System;

using System.Data;
using CYREVIA.Mercury.Library.Attributes;

using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Collections;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Classe de Negócio para a manipulação de Recebedorias Controles 
	/// </summary>
	[Serializable,Attributes.CrossReference("Empresa","AddTransportProvider","GetTransportProvider","GetBoundTransportProvider")]
	[ClassDetails("Recebedorias")]
	public sealed class Collectors:CYREVIA.Mercury.Library.Base.Object
	{
		#region Constants

		/// <summary>
		/// Single-row lookup by key, filled from the COL_ID parameter added in the id constructor;
		/// the column order matches the parameter order of Build.
		/// </summary>
		private const string QUERYCOLLECTORS			=	"SELECT COL_ID,COL_DESC,COL_VERSION,COL_STATUS,COL_REGDATE,COL_REGUSER FROM COLLECTORS "+
															"WHERE "+
															"COL_ID = >>COL_ID";

		/// <summary>
		/// Removes every transport-provider link of one collector at once; AddTransportProvider
		/// uses it both to clear old links before reinserting and for delete-flagged items.
		/// </summary>
		private const string DELETE_COLLECTORSXTRANSPORTPROVIDERS =	"DELETE FROM COLLECTORSXTRANSPORTPROVIDERS WHERE COL_ID = >>COL_ID";

		#endregion

		#region Variaveis de Trabalho

		decimal _COL_ID;
		string _COL_DESC;
		string _COL_VERSION;
		string _COL_STATUS;
		DateTime _COL_REGDATE;
		string _COL_REGUSER;

		#endregion

		#region Constructors

		public Collectors(decimal pCol_id)	
		{
			//Seleciona dados do Banco de Dados
			SelectCommand select = new SelectCommand(QUERYCOLLECTORS);
 			select.Fields.Add("COL_ID", pCol_id,ItemType.Number);

			DataRow dr = select.ReturnDataRow(DataBase.Instance.CreateDatabase());
			
			//Transfere dos dados da linha para as propriedades da classe
			ReflectRow(dr);
		}
		
		/// <summary>
		/// Description and version are taken as object so a raw DBNull from a data row can be
		/// passed straight through to Build.
		/// </summary>
		public Collectors(decimal pCol_id,object pCol_desc,object pCol_version,string pCol_status,DateTime pCol_regdate,string pCol_reguser)	
		{
			Build(pCol_id,pCol_desc,pCol_version,pCol_status,pCol_regdate,pCol_reguser);
		}

		public Collectors()
		{
		}

		#endregion

		#region Methods

		public void Build(decimal pCol_id,object pCol_desc,object pCol_version,string pCol_status,DateTime pCol_regdate,string pCol_reguser)		
		{
			COL_ID = pCol_id;	
			// DBNull becomes an empty string so these two properties never hold DBNull; status and
			// user are typed string and are copied as given.
			COL_DESC = pCol_desc == System.DBNull.Value? "" : pCol_desc.ToString();	
			COL_VERSION = pCol_version == System.DBNull.Value? "" : pCol_version.ToString();	
			COL_STATUS = pCol_status;
			COL_REGDATE = pCol_regdate;
			COL_REGUSER = pCol_reguser;
			// BuildRow receives the original arguments, not the converted properties, so a DBNull
			// description or version reaches the row unchanged.
			BuildRow(this.Row,new object[] {pCol_id,pCol_desc,pCol_version,pCol_status,pCol_regdate,pCol_reguser}); 
		}


		public void Add()
		{
			try
			{
				// The key always comes from Max.NextValue for COLLECTORS.COL_ID and replaces any
				// COL_ID set earlier, so after a successful Add the instance holds the inserted
				// id.
				COL_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("COLLECTORS","COL_ID");

				InsertCommand insert = new InsertCommand("COLLECTORS");

				insert.Fields.Add("COL_ID",COL_ID,ItemType.Number);
				insert.Fields.Add("COL_DESC",COL_DESC,ItemType.Varchar);
				insert.Fields.Add("COL_VERSION",COL_VERSION,ItemType.Varchar);
				insert.Fields.Add("COL_STATUS",COL_STATUS,ItemType.Varchar);
				insert.Fields.Add("COL_REGDATE",COL_REGDATE,ItemType.Date);
				insert.Fields.Add("COL_REGUSER",COL_REGUSER,ItemType.Varchar);

				insert.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception e)
			{
				// Any failure, including one from NextValue, is wrapped with the original kept as
				// the inner exception.
				throw new CYREVIA.Framework.Exceptions.CYREVIAException("Erro ao adicionar um Coletor",e);
			}
		}

		public void Update()
		{
			try
			{
				UpdateCommand update = new UpdateCommand("COLLECTORS");

				// All five non-key columns are written from the current properties, so each stored
				// value is replaced by whatever the matching property holds.
				update.Fields.Add("COL_DESC",COL_DESC,ItemType.Varchar);
				update.Fields.Add("COL_VERSION",COL_VERSION,ItemType.Varchar);
				update.Fields.Add("COL_STATUS",COL_STATUS,ItemType.Varchar);
				update.Fields.Add("COL_REGDATE",COL_REGDATE,ItemType.Date);
				update.Fields.Add("COL_REGUSER",COL_REGUSER,ItemType.Varchar);

				// The key goes into Conditions rather than Fields, so COL_ID itself is never
				// changed by an update.
				update.Condition = "WHERE COL_ID = <<COL_ID";
				update.Conditions.Add("COL_ID",COL_ID,ItemType.Number);

				update.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			}
			catch(Exception e)
			{
				throw new CYREVIA.Framework.Exceptions.CYREVIAException("Erro ao atualizar um Coletor",e);
			}
		}

		public void AddTransportProvider(CYREVIA.Mercury.Library.Collections.CrossReferenceCollection coll)
		{
			// One transaction spans every delete and insert, so a failure on any item undoes the
			// whole batch.
			Transaction T = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			try
			{
				// x counts inserts made so far; only the first non-deleted item clears the
				// existing links. Example: items A and B, neither flagged, delete all links of
				// this collector, then insert A and B, leaving exactly those two.
				int x = 0;

				foreach(CrossReference x1 in coll)
				{
					decimal pId = x1.ID;
					decimal pMasterId = x1.MASTERID;
					bool pDelete = x1.DELETE;

					if(!pDelete)
					{

						{
							if(x == 0)
							{
								SqlQuery deletecross = new SqlQuery(T,DELETE_COLLECTORSXTRANSPORTPROVIDERS);
								deletecross.AddParameter("COL_ID",this.COL_ID);

								deletecross.ExecuteNonQuery();
							}

							InsertCommand insert = new InsertCommand("COLLECTORSXTRANSPORTPROVIDERS");
							// The link always uses this instance's COL_ID, so COL_ID must be set
							// before calling.
							insert.Fields.Add("COL_ID",COL_ID,ItemType.Number);

							insert.Fields.Add("TP_ID",pId,ItemType.Number);
							insert.Execute(T);

							x++;
						}
					}
					else
					{
						// A delete-flagged item removes all links of the collector, not just its
						// own; for A followed by a flagged B, the insert of A made earlier in this
						// transaction is removed too.
						SqlQuery deletecross = new SqlQuery(T,DELETE_COLLECTORSXTRANSPORTPROVIDERS);

						deletecross.AddParameter("COL_ID"	,this.COL_ID	);

						deletecross.ExecuteNonQuery();
					}
				}
				T.Commit();
			}
			catch(Exception e)
			{
				// Rollback undoes the deletes and inserts already run on T before the exception is
				// thrown again.
				T.Rollback();
				throw e;
			}
		}

		public CYREVIA.Mercury.Library.Interface.IObject[] GetTransportProvider()
		{
		
			// Lists every active transport provider ordered by description, whatever this
			// collector's links are.
			return Base.Object.List(
				typeof(CrossReferenceList)
				,"SELECT TP_ID , TP_DESC FROM TRANSPORTPROVIDERS "," WHERE TP_STATUS = 'A' ORDER BY TP_DESC");	
		}


		public CYREVIA.Mercury.Library.Interface.IObject[] GetBoundTransportProvider(decimal pCOL_ID)
		{
		
			// Returns only providers linked to pCOL_ID that are still active; pCOL_ID is written
			// into the SQL text and need not equal this instance's COL_ID.
			return Base.Object.List(
				typeof(CrossReferenceList)
				,"select COLT.TP_ID,TP.TP_DESC from COLLECTORSXTRANSPORTPROVIDERS COLT JOIN TRANSPORTPROVIDERS TP ON COLT.TP_ID = TP.TP_ID "+
				 "WHERE COLT.COL_ID = "+ pCOL_ID +" AND TP.TP_STATUS = 'A' ");	
		}
		#endregion

		#region Properties

		/// <summary>
		/// Primary key; it is assigned by Add and used as the filter by Update and
		/// AddTransportProvider.
		/// </summary>
		[Hidden(false,true,true),PrimaryKey,PropertyDetails("Id",VarType.Decimal,-1)]
		public decimal COL_ID
		{
			get
			{
				return _COL_ID;
			}
			set
			{
				_COL_ID = value;
			}
		}

		[UniLine,PropertyDetails("Descrição",VarType.String,50),Required]
		public string COL_DESC
		{
			get
			{
				return _COL_DESC;
			}
			set
			{
				_COL_DESC = value;
			}
		}

		[PropertyDetails("Versão",VarType.String,25)]
		public string COL_VERSION
		{
			get
			{
				return _COL_VERSION;
			}
			set
			{
				_COL_VERSION = value;
			}
		}

		
		[PropertyDetails("Status",VarType.String,1,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE"),Required]
		public string COL_STATUS
		{
			get
			{
				return _COL_STATUS;
			}
			set
			{
				_COL_STATUS = value;
			}
		}


		[PropertyDetails("Data Registro",VarType.DateTime,0,InterfaceType.Date), System.ComponentModel.DefaultValue("REGDATE"),Hidden(false,true,true)]
		public DateTime COL_REGDATE
		{
			get
			{
				return _COL_REGDATE;
			}
			set
			{
				_COL_REGDATE = value;
			}
		}

		
		[PropertyDetails("Usuário Registro",VarType.String,20),Hidden(false,true,true), System.ComponentModel.DefaultValue("REGUSER")]
		public string COL_REGUSER
		{
			get
			{
				return _COL_REGUSER;
			}
			set
			{
				_COL_REGUSER = value;
			}
		}
		#endregion

	}
}
