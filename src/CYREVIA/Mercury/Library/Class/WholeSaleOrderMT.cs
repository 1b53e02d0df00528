/*
 * Holds one wholesale order header from WHOLESALEORDERMT: it is loaded by id through a
 * parameterized select, and written back with insert and update commands. ConvertToOrders reads
 * the header's active detail rows, joined to recharge and card data, and builds an Order with one
 * item per row. It adds a provider-based admin tax, saves the order, and then stamps the header
 * with the new order's ids and status 'A'. All of that work shares one transaction. PRV_DESC and
 * ROM_RECEIPTNBR are not stored; each read runs a fresh lookup keyed by the current PRV_ID,
 * ROM_TRANID and ROM_SEQNBR values.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Data;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.Globalization;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Framework.DataBase;


namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Descrição para Wholesaleordermt .
	/// </summary>
	[Serializable()]
        [ClassDetails("Descrição para Wholesaleordermt ")]
	public sealed class WholeSaleOrderMT : Base.Object
	{
		#region Private fields

		/// <summary>
		/// Backing fields mirror the table columns one to one. ROM_TRANID and ROM_SEQNBR stay 0
		/// when no order is linked, because Build maps DBNull to 0.
		/// </summary>
		private decimal _WOM_ID = default(decimal);
		private decimal _PRV_ID = default(decimal); 
		private decimal _ROM_TRANID = default(decimal); 
		private decimal _ROM_SEQNBR = default(decimal); 
		private System.DateTime _WOM_REGDATE = default(System.DateTime);
		private string _WOM_REGSTATUS = default(string); 
		private string _WOM_REGUSER = default(string); 

		#endregion
		#region Consts

		/// <summary>
		/// The {0} slot sits after the FROM clause, so whatever text a caller substitutes there is
		/// appended to the statement as is.
		/// </summary>
		public const string CONST_Grid_WholeSale = @"SELECT PRV_DESC,ROM_RECEIPTNBR,
                                                        WOM_REGDATE,WOM_REGSTATUS,
                                                        PRV_ID,ROM_TRANID
                                                    FROM WHOLESALEORDERMT
                                                    {0}";


		/// <summary>
		/// The &gt;&gt;WOM_ID marker is filled by name from the value added to SelectCommand.Fields
		/// with the same key.
		/// </summary>
		private const string QUERYWHOLESALEORDERMT = @"SELECT WOM_ID,PRV_ID,ROM_TRANID,ROM_SEQNBR,WOM_REGDATE,WOM_REGSTATUS,WOM_REGUSER FROM WHOLESALEORDERMT WHERE WOM_ID = >>WOM_ID";

		private const string DTQUERYWHOLESALEORDERMT = @"SELECT WOM_ID,
                                                           RECHARGEINFO.RI_ID,
                                                           ROD_AMOUNT,
                                                           WOD_REGDATE,
                                                           WOD_REGUSER,
                                                           WOD_REGSTATUS,
                                                           RECHARGEINFO.RDT_ID,
                                                           CARDSXUSERS.ISS_ID,
                                                           CARDSXUSERS.CD_ID,
                                                           CARDSXUSERS.CRD_SNR,
                                                           Cardsxusers.Usr_Id,
                                                           cardsxusers.ci_id
                                                      FROM WHOLESALEORDERDT
                                                      JOIN RECHARGEINFO ON RECHARGEINFO.RI_ID = WHOLESALEORDERDT.RI_ID
                                                      JOIN CARDSXUSERS ON CARDSXUSERS.USR_ID = RECHARGEINFO.USR_ID
                                                                      AND CARDSXUSERS.CD_ID = 4
                                                     WHERE WOD_REGSTATUS = 'A'
                                                       AND WOM_ID = >>
                                                     WOM_ID
                                                       and ((CARDSXUSERS.CRDUSR_STATUS = 'A' and
                                                           CARDSXUSERS.CI_ID = (select max(ci_id)
                                                                                    from cardimagesxapplications ciapp
                                                                                   where ciapp.usr_id = Cardsxusers.Usr_Id
                                                                                     and app_id = 400)) OR
                                                           (CARDSXUSERS.CRDUSR_STATUS = 'T' and
                                                           CARDSXUSERS.CI_ID = (select max(ci_id)
                                                                                    from cardimagesxapplications ciapp
                                                                                   where ciapp.usr_id = Cardsxusers.Usr_Id
                                                                                     and app_id = 400)) OR
                                                           (CARDSXUSERS.CRDUSR_STATUS = 'I' and
                                                           CARDSXUSERS.CI_ID = (select max(ci_id)
                                                                                    from cardimagesxapplications ciapp
                                                                                   where ciapp.usr_id = Cardsxusers.Usr_Id
                                                                                     and app_id = 400)) OR
                                                           (CARDSXUSERS.CRDUSR_STATUS = 'H' and
                                                           CARDSXUSERS.CI_ID = (select max(ci_id)
                                                                                    from cardimagesxapplications ciapp
                                                                                   where ciapp.usr_id = Cardsxusers.Usr_Id
                                                                                     and app_id = 400)))";

		/// <summary>
		/// Unlike the detail query, this ignores WOD_REGSTATUS, so inactive detail rows are counted
		/// too. With no detail rows, COUNT gives 0 and SQL SUM gives NULL, so SOMA can be DBNull.
		/// </summary>
		private const string DRQUERYWHOLESALEORDERMT = @"SELECT SUM(ROD_AMOUNT) AS SOMA, COUNT(1) AS CONT FROM WHOLESALEORDERDT WHERE WOM_ID = >>WOM_ID";

		/// <summary>
		/// The WHERE fixes ROM_SEQNBR to one value, so the descending sort only matters if several
		/// rows share all three keys; the scalar read takes the first.
		/// </summary>
		private const string QUERYSELECTROM_RECEIPTNBR = @"SELECT ROM_RECEIPTNBR FROM RECHARGEORDERMT WHERE ROM_TRANID = >>ROM_TRANID AND PRV_ID = >>PRV_ID AND ROM_SEQNBR = >>ROM_SEQNBR ORDER BY ROM_SEQNBR DESC";

		#endregion
		#region Default ( Empty ) Class Constructor
		
		/// <summary>
		/// default constructor
		/// </summary>
		public WholeSaleOrderMT()
		{
		}
		
		#endregion // END - Default ( Empty ) Class Constructor

		#region Custom SQL statement Constructor
		/// <summary>
		/// Loads the header by id, and ReflectRow from the base class copies the returned row into
		/// this object.
		/// </summary>
		public WholeSaleOrderMT(decimal wom_id)
		{
			SelectCommand sl = new SelectCommand(QUERYWHOLESALEORDERMT);
			sl.Fields.Add("WOM_ID", wom_id);
			DataRow di = sl.ReturnDataRow(DataBase.Instance.CreateDatabase());
			this.ReflectRow(di);
		}
		#endregion
		#region Constructor with parameter
		
		/// <summary>
		/// public constructor with parameters
		/// </summary>
		public WholeSaleOrderMT(decimal wom_id, decimal prv_id, object rom_tranid, object rom_seqnbr, System.DateTime wom_regdate, string wom_regstatus, string wom_reguser)
		{
			// Delegates to Build so both construction paths set the properties and the base Row
			// the same way.
			this.Build(wom_id, prv_id, rom_tranid, rom_seqnbr,wom_regdate,wom_regstatus,wom_reguser);
		}
		
		#endregion // END - Constructor with parameters

		#region Public Build

		/// <summary>
		/// rom_tranid and rom_seqnbr are typed object so DataRow values can be passed straight in.
		/// DBNull becomes 0, and anything else must be a boxed decimal. A boxed int, for example,
		/// makes the cast throw InvalidCastException.
		/// </summary>
		public void Build(decimal wom_id, decimal prv_id, object rom_tranid, object rom_seqnbr, System.DateTime wom_regdate, string wom_regstatus, string wom_reguser)
		{
			this.WOM_ID = wom_id;
			this.PRV_ID = prv_id;
			this.ROM_TRANID = rom_tranid == DBNull.Value ? 0 : (decimal)rom_tranid;
			this.ROM_SEQNBR = rom_seqnbr == DBNull.Value ? 0 : (decimal)rom_seqnbr;
			this.WOM_REGDATE = wom_regdate;
			this.WOM_REGSTATUS = wom_regstatus;
			this.WOM_REGUSER = wom_reguser;

			// BuildRow receives the raw objects, so the row can hold DBNull while the matching
			// properties hold 0.
			this.BuildRow(this.Row, wom_id, prv_id, rom_tranid, rom_seqnbr, wom_regdate, wom_regstatus, wom_reguser);
		}
		#endregion
		#region Specific Methods

		/// <summary>
		/// Writes only the upper-cased status and a fresh local timestamp. The in-memory
		/// WOM_REGSTATUS is left unchanged. A null pTransaction makes the update run on its own
		/// connection; otherwise it joins the caller's transaction. A null status throws inside the
		/// try and comes out wrapped.
		/// </summary>
		public void SetStatus(string status, Transaction pTransaction)
		{
			try
			{
				CYREVIA.Framework.DataBase.UpdateCommand updtcmd = new CYREVIA.Framework.DataBase.UpdateCommand("WHOLESALEORDERMT");
				updtcmd.Fields.Add("WOM_REGDATE", System.DateTime.Now, CYREVIA.Framework.DataBase.ItemType.Date);
				updtcmd.Fields.Add("WOM_REGSTATUS", status.ToUpper(), CYREVIA.Framework.DataBase.ItemType.String);
				// Conditions use the <<NAME marker, bound from Conditions by the same key.
				updtcmd.Condition = "WHERE WOM_ID = <<WOM_ID";
				updtcmd.Conditions.Add("WOM_ID", this.WOM_ID, CYREVIA.Framework.DataBase.ItemType.Number);
				if (pTransaction == null)
					updtcmd.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
				else
					updtcmd.Execute(pTransaction);
			}
			catch (Exception eUpdt)
			{ throw new Exception("Erro ao atualizar status", eUpdt); }
		}

		/// <summary>
		/// Persists whatever ROM_TRANID and ROM_SEQNBR currently hold, so callers must assign them
		/// first, as ConvertToOrders does.
		/// </summary>
		public void SetOriginatedOrder(Transaction pTransaction)
		{
			try
			{
				CYREVIA.Framework.DataBase.UpdateCommand updtcmd = new CYREVIA.Framework.DataBase.UpdateCommand("WHOLESALEORDERMT");
				updtcmd.Fields.Add("WOM_REGDATE", System.DateTime.Now, CYREVIA.Framework.DataBase.ItemType.Date);
				updtcmd.Fields.Add("ROM_TRANID", this.ROM_TRANID, CYREVIA.Framework.DataBase.ItemType.Number);
				updtcmd.Fields.Add("ROM_SEQNBR", this.ROM_SEQNBR, CYREVIA.Framework.DataBase.ItemType.Number);
				updtcmd.Condition = "WHERE WOM_ID = <<WOM_ID";
				updtcmd.Conditions.Add("WOM_ID", this.WOM_ID, CYREVIA.Framework.DataBase.ItemType.Number);
				if (pTransaction == null)
					updtcmd.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
				else
					updtcmd.Execute(pTransaction);
			}
			catch (Exception eUpdt)
			{ throw new Exception("Erro ao atualizar status", eUpdt); }
		}

		/// <summary>
		/// Returns the new order's receipt number, or -1 if anything inside the try fails; the
		/// exception itself is dropped after the rollback.
		/// </summary>
		public decimal ConvertToOrders(string user)
		{
			// These settings are read before the try, so a missing or non-numeric value throws to
			// the caller instead of producing -1.
			decimal VT_APPID = Convert.ToDecimal(Settings.ReturnSPValue("VTAPP_ID"));
			decimal VT_ISSID = Convert.ToDecimal(Settings.ReturnSPValue("VTISS_ID"));
			Transaction trans = new Transaction(DataBase.Instance.CreateDatabase());
			try
			{
				Order nOrder = new Order(0, System.DateTime.Now, System.DateTime.Now, DateTime.MinValue, "N");
				nOrder.ProviderID = this.PRV_ID;
				// The provider is loaded once here and reused below for its service id and its
				// admin tax rates.
				Provider prvd = new Provider(this.PRV_ID);
				nOrder.PRV_ID_SRV = prvd.PRVINF_PRVSRVID;

				SelectCommand selc = new SelectCommand(WholeSaleOrderMT.DTQUERYWHOLESALEORDERMT);
				selc.Fields.Add("WOM_ID", this.WOM_ID);
				// Reading through trans keeps the detail read on the same connection as the
				// inserts and updates that follow.
				System.Data.DataTable dataOrders = selc.ReturnData(trans);

				decimal orderAmount = 0;
				decimal orderTaxAmount = 0;
				foreach (System.Data.DataRow row in dataOrders.Rows)
				{
					decimal iss_id = Convert.ToDecimal(row["ISS_ID"]);
					decimal cd_id = Convert.ToDecimal(row["CD_ID"]);
					decimal crd_snr = Convert.ToDecimal(row["CRD_SNR"]);
					string cardNbr = Card.FormatCard(iss_id, cd_id, crd_snr);

					// RDT_ID can be NULL in the recharge data; in that case the item gets 0.
					decimal rdt_id = 0;
					if (row["RDT_ID"] != DBNull.Value)
						rdt_id = Convert.ToDecimal(row["RDT_ID"]);

					// The amount is passed unchanged and also scaled by 100, so a ROD_AMOUNT of
					// 25.50 yields 25.50 and 2550.
					OrderItem nitem = new OrderItem(Convert.ToDecimal(row["RI_ID"]), Convert.ToDecimal(row["ROD_AMOUNT"]), Convert.ToDecimal(row["ROD_AMOUNT"]) * 100, VT_APPID, VT_ISSID, cardNbr, rdt_id);

					orderAmount += Convert.ToDecimal(row["ROD_AMOUNT"]);
					nOrder.Items.Add(nitem);
				}

				// The tax applies only when PRVADMINTAX is not "0" and DISABLEROMADMINTAX under
				// VTWEV is "0". The rate is a percentage with a minimum floor. With a total of
				// 1000 and a rate of 2, the tax is 20; if PRV_MINADMINTAX is 30, 30 is charged
				// instead. An order with no items still pays the minimum.
				if (Settings.ReturnSPValue("PRVADMINTAX") != "0" && Settings.ReturnSPValue("DISABLEROMADMINTAX", "VTWEV") == "0")
				{
					if ((orderAmount * (prvd.PRV_ADMINTAX / 100)) < prvd.PRV_MINADMINTAX)
					{
						orderTaxAmount = prvd.PRV_MINADMINTAX;
					}
					else
					{
						orderTaxAmount = orderAmount * (prvd.PRV_ADMINTAX / 100);
					}
					nOrder.ROM_ADMINTAX = orderTaxAmount;
				}

				// The code reads TransactionID, SequenceID and ROM_RECEIPTNBR from nOrder once
				// this call returns, and uses them as they stand.
				Order.Add(nOrder, user, trans);

				// These fields are assigned before the commit, so after a rollback the object
				// still holds the new ids even though the database does not.
				this.ROM_TRANID = nOrder.TransactionID;
				this.ROM_SEQNBR = nOrder.SequenceID;
				// Both header updates share trans, so they commit or roll back together with the
				// order insert.
				this.SetStatus("A", trans);
				this.SetOriginatedOrder(trans);

				trans.Commit();

				return nOrder.ROM_RECEIPTNBR;
			}
			catch (Exception)
			{
				trans.Rollback();
				return -1;
			}
		}

		#endregion
		#region Database Methods

		/// <summary>
		/// Any existing WOM_ID is replaced by the next value from Max.NextValue. The insert opens
		/// its own connection and is not part of any transaction.
		/// </summary>
		public void Add()
		{
			try
			{
				WOM_ID = DataBase.Max.NextValue("WHOLESALEORDERMT", "WOM_ID");

				CYREVIA.Framework.DataBase.InsertCommand insrtcmd = new CYREVIA.Framework.DataBase.InsertCommand("WHOLESALEORDERMT");
				insrtcmd.Fields.Add("WOM_ID", WOM_ID, CYREVIA.Framework.DataBase.ItemType.Number);
				insrtcmd.Fields.Add("PRV_ID", PRV_ID, CYREVIA.Framework.DataBase.ItemType.Number);
				insrtcmd.Fields.Add("ROM_TRANID", ROM_TRANID, CYREVIA.Framework.DataBase.ItemType.Number);
				insrtcmd.Fields.Add("ROM_SEQNBR", ROM_SEQNBR, CYREVIA.Framework.DataBase.ItemType.Number);
				insrtcmd.Fields.Add("WOM_REGDATE", WOM_REGDATE, CYREVIA.Framework.DataBase.ItemType.Date);
				insrtcmd.Fields.Add("WOM_REGSTATUS", WOM_REGSTATUS, CYREVIA.Framework.DataBase.ItemType.String);
				insrtcmd.Fields.Add("WOM_REGUSER", WOM_REGUSER, CYREVIA.Framework.DataBase.ItemType.String);
				insrtcmd.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception eAdd)
			{ throw new Exception("Erro ao atualizar", eAdd); }
		}

		/// <summary>
		/// Rewrites every column except the key from the current properties, matching on WOM_ID.
		/// </summary>
		public void Update()
		{
			try
			{
				CYREVIA.Framework.DataBase.UpdateCommand updtcmd = new CYREVIA.Framework.DataBase.UpdateCommand("WHOLESALEORDERMT");
				updtcmd.Fields.Add("PRV_ID", PRV_ID, CYREVIA.Framework.DataBase.ItemType.Number);
				updtcmd.Fields.Add("ROM_TRANID", ROM_TRANID, CYREVIA.Framework.DataBase.ItemType.Number);
				updtcmd.Fields.Add("ROM_SEQNBR", ROM_SEQNBR, CYREVIA.Framework.DataBase.ItemType.Number);
				updtcmd.Fields.Add("WOM_REGDATE", WOM_REGDATE, CYREVIA.Framework.DataBase.ItemType.Date);
				updtcmd.Fields.Add("WOM_REGSTATUS", WOM_REGSTATUS, CYREVIA.Framework.DataBase.ItemType.String);
				updtcmd.Fields.Add("WOM_REGUSER", WOM_REGUSER, CYREVIA.Framework.DataBase.ItemType.String);
				updtcmd.Condition = "WHERE WOM_ID = <<WOM_ID";
				updtcmd.Conditions.Add("WOM_ID", WOM_ID, CYREVIA.Framework.DataBase.ItemType.Number);
				updtcmd.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception eInsert)
			{ throw new Exception("Erro ao inserir", eInsert); }
		}

		/// <summary>
		/// Returns a row with SOMA, the total of ROD_AMOUNT, and CONT, the number of detail rows.
		/// </summary>
		public DataRow GetOrderData()
		{
			SelectCommand sl = new SelectCommand(DRQUERYWHOLESALEORDERMT);
			sl.Fields.Add("WOM_ID", WOM_ID);
			
			return sl.ReturnDataRow(DataBase.Instance.CreateDatabase());
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// WOM_ID is marked as the primary key and read-only through these attributes, even though
		/// its setter is public; Add relies on that setter to assign the new key.
		/// </summary>
		[
		PrimaryKey(),
		Attributes.ReadOnly(),
		PropertyDetails("Id", VarType.Decimal, -1),
		Hidden(false, false, true)
		]
		public decimal WOM_ID
		{
			get { return _WOM_ID; }
			set {_WOM_ID = value; }
		}


		[
		PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)		]
		public decimal PRV_ID
		{
			get { return _PRV_ID; }
			set {_PRV_ID = value; }
		}

        /// <summary>
        /// Builds a new Provider from the id on every read, so each access repeats the lookup.
        /// </summary>
        public string PRV_DESC
        {
            get
            {
                Provider prv = new Provider(this._PRV_ID);
                return prv.PRV_DESC;
            }
        }


		[
		PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)		]
		public decimal ROM_TRANID
		{
			get { return _ROM_TRANID; }
			set {_ROM_TRANID = value; }
		}
		


		[
		PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)		]
		public decimal ROM_SEQNBR
		{
			get { return _ROM_SEQNBR; }
			set {_ROM_SEQNBR = value; }
		}

		/// <summary>
		/// Runs the receipt query on every read, using the current keys. Explicitly named decimal
		/// parameters match the &gt;&gt; markers, and ParseQuery is called after they are added. If
		/// the scalar comes back null, Convert.ToDecimal returns 0; a DBNull throws instead.
		/// </summary>
		public decimal ROM_RECEIPTNBR
		{
			get
			{
				SqlQuery qry = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTROM_RECEIPTNBR);
				
				IDataParameter parROM_TRANID = qry.DataBase.CreateParameter();
				IDataParameter parPRV_ID = qry.DataBase.CreateParameter();
				IDataParameter parROM_SEQNBR = qry.DataBase.CreateParameter();
				
				parROM_TRANID.DbType = System.Data.DbType.Decimal;
				parROM_TRANID.ParameterName = "ROM_TRANID";
				parROM_TRANID.Value = this.ROM_TRANID;
				
				parPRV_ID.DbType = System.Data.DbType.Decimal;
				parPRV_ID.ParameterName = "PRV_ID";
				parPRV_ID.Value = this.PRV_ID;
				
				parROM_SEQNBR.DbType = System.Data.DbType.Decimal;
				parROM_SEQNBR.ParameterName = "ROM_SEQNBR";
				parROM_SEQNBR.Value = this.ROM_SEQNBR;
				
				qry.Parameters.Add(parROM_TRANID);
				qry.Parameters.Add(parPRV_ID);
				qry.Parameters.Add(parROM_SEQNBR);
				
				qry.ParseQuery();
				
				return Convert.ToDecimal(qry.ExecuteScalar());
			}
		}
		
		[
                PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date),
                DefaultValue("REGDATE"),

			Hidden(false, true, true)
		]
		public System.DateTime WOM_REGDATE
		{
			get { return _WOM_REGDATE; }
			set {_WOM_REGDATE = value; }
		}
		


		[
		PropertyDetails("DESCRICAODOCAMPO", VarType.String, 1)
		]
		public string WOM_REGSTATUS
		{
			get { return _WOM_REGSTATUS; }
			set {_WOM_REGSTATUS = value; }
		}
		


		/// <summary>
		/// The declared length of 40 is metadata only; the setter does not enforce it.
		/// </summary>
		[
		PropertyDetails("Usuário", VarType.String, 40),
		DefaultValue("REGUSER"),
		Hidden(false, true, true)
		]
		public string WOM_REGUSER
		{
			get { return _WOM_REGUSER; }
			set {_WOM_REGUSER = value; }
		}
		#endregion

	}
}
