/*
 * Represents one row of the BANKS table. A bank can be loaded by id, set up with a bank id and
 * cedente id, or filled field by field through Build, which also passes the values to the base Row
 * through BuildRow. Add and Update write the current property values through a new database from
 * DataBase.Instance and wrap any failure in CYREVIAException. ReturnBank is static and queries
 * through the caller's connection, and the Cedente property creates its Cedente from _CEDID on
 * first read.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using System.Data;
using CYREVIA.Framework.Exceptions;
using Object = System.Object;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using QueryDictionaries = CYREVIA.Mercury.DataObjects.QueryDictionaries;
using ItemType = CYREVIA.Framework.DataBase.ItemType;


namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Description of Bank.
	/// </summary>
	[Serializable]
	[ClassDetails("Bancos", new string[]{"NossoNumero", "Cedente"})]
	public sealed class Bank : Base.Object
	{		 
		// The >>BK_ID placeholder is matched by the "BK_ID" field that the id constructor adds to
		// the command.
		private const string QUERYBANKS =
			"SELECT " +
			"BK_ID," +
			"BK_DESC," +
			"BK_DESCSHORT," +
			"BK_STATUS," +
			"BK_REGDATE," +
			"BK_REGUSER " +
			"FROM " +
			"BANKS " +
			"WHERE " +
			"BK_ID = >>BK_ID ";

		private decimal _BK_ID; 
		private string _BK_DESC;
		private string _BK_DESCSHORT;
		private string _BK_STATUS;
		private DateTime _BK_REGDATE;
		private String _BK_REGUSER;
		// Set only by the two-id constructor; otherwise it stays 0, and that 0 is what the Cedente
		// getter passes on.
		private decimal _CEDID;
		
		private Cedente cedente = null;
			
		// Runs QUERYBANKS for the given id and hands the returned row to ReflectRow.
		public Bank(decimal pBk_id)
		{
			SelectCommand cmdSelect = new SelectCommand(QUERYBANKS);
			cmdSelect.Fields.Add("BK_ID", pBk_id, ItemType.Number);
						
			DataRow row = cmdSelect.ReturnDataRow(DataBase.Instance.CreateDatabase());
			ReflectRow(row);
		}
		
		// Only the id and cedente id are set, so description, status and registration fields keep
		// their defaults, and BuildRow receives just these two values.
		public Bank(decimal pBk_id, decimal pCed_id)
		{
			this.BK_ID = pBk_id;
			this._CEDID = pCed_id;
			
			BuildRow(this.Row, new object[] { pBk_id, pCed_id});
		}
		
		public Bank(decimal pBk_id,
			          String pBk_desc,
			          Object pBk_descshort,
			          String pBk_status,
			          DateTime pBk_regdate,
			          String pBk_reguser)
		{
			Build(pBk_id, pBk_desc, pBk_descshort, pBk_status, pBk_regdate, pBk_reguser);
		}
		
		public Bank()
		{
			
		}
		
		public void Build(decimal pBk_id,
			                  String pBk_desc,
			                  System.Object pBk_descshort,
			                  String pBk_status,
			                  DateTime pBk_regdate,
			                  String pBk_reguser)
		{
			this.BK_ID = pBk_id;
			this.BK_DESC = pBk_desc;
			// A DBNull short description becomes "" in the property, but the original argument,
			// possibly DBNull, is still the value passed to BuildRow below.
			this.BK_DESCSHORT = (pBk_descshort != System.DBNull.Value ? pBk_descshort.ToString() : "");
			this.BK_STATUS = pBk_status;
			this.BK_REGDATE = pBk_regdate;
			this.BK_REGUSER = pBk_reguser;
			
			BuildRow(this.Row, new object[] {pBk_id, pBk_desc, pBk_descshort, pBk_status, pBk_regdate, pBk_reguser});
		}
		
		public void Add()
		{		    
			try
			{
					
			
		    InsertCommand cmdInsert = new InsertCommand("BANKS");
			
			
			// BK_ID is inserted from the property, so the caller must set the id before Add; no id
			// is generated here.
			cmdInsert.Fields.Add("BK_ID", BK_ID,ItemType.Number);
			cmdInsert.Fields.Add("BK_DESC", BK_DESC,ItemType.String);
			cmdInsert.Fields.Add("BK_DESCSHORT", BK_DESCSHORT,ItemType.String);
			cmdInsert.Fields.Add("BK_STATUS", BK_STATUS,ItemType.String);
			cmdInsert.Fields.Add("BK_REGDATE", BK_REGDATE,ItemType.Date);
			cmdInsert.Fields.Add("BK_REGUSER", BK_REGUSER,ItemType.String);
			
			cmdInsert.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception e)
			{
				// The database error is kept as the inner exception so its cause is not lost.
				throw new CYREVIAException("Erro ao inserir dados do banco", e);
			}
			
		}
		
		public void Update()
		{
			try
			{
			UpdateCommand cmdUpdate= new UpdateCommand("BANKS");
			
			
			// BK_ID is not among the updated columns; it only selects the row through the
			// condition below.
			cmdUpdate.Fields.Add("BK_DESC", BK_DESC, ItemType.String);
			cmdUpdate.Fields.Add("BK_DESCSHORT", BK_DESCSHORT, ItemType.String);
			cmdUpdate.Fields.Add("BK_STATUS", BK_STATUS, ItemType.String);
			cmdUpdate.Fields.Add("BK_REGDATE", BK_REGDATE, ItemType.Date);
			cmdUpdate.Fields.Add("BK_REGUSER", BK_REGUSER, ItemType.String);

			// The <<BK_ID placeholder is matched by the "BK_ID" entry added to Conditions on the
			// next line.
			cmdUpdate.Condition = "WHERE BK_ID = <<BK_ID";
			cmdUpdate.Conditions.Add("BK_ID", BK_ID, ItemType.Number);
						
			cmdUpdate.Execute(DataBase.Instance.CreateDatabase());		
			}
			catch(Exception e)
			{
				throw new CYREVIAException("Erro ao atualizar dados do banco", e);
			}
		}
		
		// Errors are not thrown. They are stored in OperationException, and ReturnObject is set to
		// the DataTable only when the query succeeds, so callers must check the exception first.
		public static OperationResult ReturnBank(DataFieldCollection pFieldBank, ConnectionInfo pConnInfo)
		{
			OperationResult or = new OperationResult();
			
			try
			{
				CYREVIA.Framework.DataBase.DataBase db = CYREVIA.Mercury.DataObjects.Instance.CreateDatabase(pConnInfo);
				SqlQuery sqlQry = new SqlQuery(db, QueryDictionaries.BankQd.qReturnCedenteBank);
				
				// Each parameter name and its lookup key in pFieldBank come from the same table
				// definition, so the two stay in step.
				sqlQry.AddParameter(TableDefinitions.BankTd._BK_ID.Name, pFieldBank[TableDefinitions.BankTd._BK_ID]);
				sqlQry.AddParameter(TableDefinitions.CedenteTd._CED_ID.Name, pFieldBank[TableDefinitions.CedenteTd._CED_ID]);
				or.ReturnObject = sqlQry.ExecuteDataTable();
				
			}
			catch (Exception e)
			{
				or.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(e);
			}
		  
			return or;
		}
						
		//*****************************************************************************
		[PropertyDetails("Id", VarType.Decimal, 3)]
		[PrimaryKey()]
		[Required()]
		[RangesValidator("Apenas Número", System.Web.UI.WebControls.ValidationDataType.Integer, "1", "99999")]
		public decimal BK_ID {
		    get { return _BK_ID; }
		    set { _BK_ID = value; }
		}
		
		[PropertyDetails("Descrição", VarType.String, 30)]		
		[Required()]
		[UniLine()]
		public string BK_DESC {
		    get { return _BK_DESC; }
		    set { _BK_DESC = value; }
		}
		
		[PropertyDetails("Descrição Básica", VarType.String, 30)]
		public string BK_DESCSHORT {
		    get { return _BK_DESCSHORT; }
		    set { _BK_DESCSHORT = value; }
		}
		
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, 
		                 "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string BK_STATUS {
		    get { return _BK_STATUS; }
		    set { _BK_STATUS = value; }
		}
		
		[PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
		[System.ComponentModel.DefaultValue("REGDATE")]
		[Hidden(false, true, true)]
		public DateTime BK_REGDATE {
		    get { return _BK_REGDATE; }
		    set { _BK_REGDATE = value; }
		}
		
		[PropertyDetails("Usuário", VarType.String, 20)]
		[System.ComponentModel.DefaultValue("REGUSER")]
		[Hidden(false, true, true)]
		public string BK_REGUSER {
		    get { return _BK_REGUSER; }
		    set { _BK_REGUSER = value; }
		}
		
		//Banco pertence a uma instancia do Cedente
		public Cedente Cedente
		{
			get
			{
			  // The cedente is built once from this bank and _CEDID on first read; a value
			  // assigned through the setter replaces it, and no new one is built while a value is
			  // held.
			  if(cedente == null)
			  	cedente = new Cedente(this, _CEDID);

			  return cedente;
			}
			set
			{
			  this.cedente = value;
			}
		}
		
		// Reads and writes the same field as BK_DESC, so changes through either property are seen
		// by the other.
		public string Description
		{
			get
			{
				return _BK_DESC;
			}
			set
			{
				_BK_DESC = value;
			}
		}

		// Shares its field with BK_DESCSHORT in the same way.
		public string ShortDescription
		{
			get
			{
				return _BK_DESCSHORT;
			}
			set
			{
				_BK_DESCSHORT = value;
			}
		}
					
	}
}
