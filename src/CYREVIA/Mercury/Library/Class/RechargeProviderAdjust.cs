/*
 * Maps one row of the RECHARGEPROVIDERADJUST table to an object and writes it back. The key
 * constructor selects the row by RPAJ_ID and hands it to ReflectRow, while the full constructor
 * and Build set every property from supplied values and copy those values into the base Row. Add
 * inserts all twelve columns from the current property values, and Update rewrites every column
 * except RPAJ_ID for the row whose key matches. Both open a new handle through
 * DataBase.Instance.CreateDatabase and wrap any failure in a new Exception that keeps the original
 * as its inner exception.
 */
using System;
using System.ComponentModel;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;

using CYREVIA.Mercury.Library.Attributes;


namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Each property carries the column of the same name; the attributes on each property give its
	/// label, type, length and display hints, and RPAJ_ID is marked as primary key and read-only.
	/// </summary>
	[Serializable]
	[ClassDetails("Descrição para Rechargeprovideradjust ")]
	public sealed class RechargeProviderAdjust : Base.Object
	{
		/**
	* rechargeprovideradjust RechargeProviderAdjust - Desc
	*/

		private const string QUERYPROVIDERADJUST = "SELECT RPAJ_ID,PRV_ID,ROM_TRANID,ROM_SEQNBR,ROD_SEQNBR,PAJT_ID,RPAD_TRANID,RPAJ_DC,RPAJ_AMOUNT,RPAJ_STATUS,RPAJ_REGDATE,RPAJ_REGUSER FROM RECHARGEPROVIDERADJUST WHERE rpaj_id = >>RPAJ_ID";
		//PrivateVariable
		private decimal _RPAJ_ID;
		private decimal _PRV_ID;
		private decimal _ROM_TRANID;
		private decimal _ROM_SEQNBR;
		private decimal _ROD_SEQNBR;
		private decimal _PAJT_ID;
		private decimal _RPAD_TRANID;
		private string _RPAJ_DC;
		private decimal _RPAJ_AMOUNT;
		private string _RPAJ_STATUS;
		private DateTime _RPAJ_REGDATE;
		private string _RPAJ_REGUSER;

		#region "Construtores"


		public RechargeProviderAdjust(decimal pRpaj_id)

		{
			// The query text contains the token >>RPAJ_ID, and the field added under the name
			// RPAJ_ID supplies its value as a decimal.
			SelectCommand selectCommand = new SelectCommand(QUERYPROVIDERADJUST);
			selectCommand.Fields.Add("RPAJ_ID", pRpaj_id, ItemType.Decimal);
			// ReturnDataRow runs the select on a freshly created database handle, and the single
			// row it returns is passed to ReflectRow.
			ReflectRow(selectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase()));
		}


		/// <summary>
		/// pRpad_tranid is typed object so that a DBNull.Value read from the database can be passed
		/// in unchanged; Build decides how it is stored.
		/// </summary>
		public RechargeProviderAdjust(decimal pRpaj_id, decimal pPrv_id, decimal pRom_tranid, decimal pRom_seqnbr, decimal pRod_seqnbr, decimal pPajt_id, object pRpad_tranid, string pRpaj_dc, decimal pRpaj_amount, string pRpaj_status, DateTime pRpaj_regdate, string pRpaj_reguser)
		{
			Build(pRpaj_id, pPrv_id, pRom_tranid, pRom_seqnbr, pRod_seqnbr, pPajt_id, pRpad_tranid, pRpaj_dc, pRpaj_amount, pRpaj_status, pRpaj_regdate, pRpaj_reguser);
		}

		#endregion


		/** 
	 * Método build. Utilizado para reflexão
	 */

		public void Build(decimal pRpaj_id, decimal pPrv_id, decimal pRom_tranid, decimal pRom_seqnbr, decimal pRod_seqnbr, decimal pPajt_id, object pRpad_tranid, string pRpaj_dc, decimal pRpaj_amount, string pRpaj_status, DateTime pRpaj_regdate, string pRpaj_reguser)

		{
			RPAJ_ID = pRpaj_id;
			PRV_ID = pPrv_id;
			ROM_TRANID = pRom_tranid;
			ROM_SEQNBR = pRom_seqnbr;
			ROD_SEQNBR = pRod_seqnbr;
			PAJT_ID = pPajt_id;
			// A DBNull transaction id is stored as -1, and anything else goes through
			// Convert.ToDecimal, which throws if the value cannot be converted. Example:
			// DBNull.Value gives RPAD_TRANID = -1, while a boxed 15 gives 15.
			RPAD_TRANID = pRpad_tranid == DBNull.Value ? -1 : Convert.ToDecimal(pRpad_tranid);
			RPAJ_DC = pRpaj_dc;
			RPAJ_AMOUNT = pRpaj_amount;
			RPAJ_STATUS = pRpaj_status;
			RPAJ_REGDATE = pRpaj_regdate;
			RPAJ_REGUSER = pRpaj_reguser;

			// The row receives the raw arguments, not the converted properties, so for a DBNull
			// transaction id the row keeps DBNull while RPAD_TRANID holds -1. The array follows
			// the column order of QUERYPROVIDERADJUST.
			BuildRow(Row, new object[] { pRpaj_id, pPrv_id, pRom_tranid, pRom_seqnbr, pRod_seqnbr, pPajt_id, pRpad_tranid, pRpaj_dc, pRpaj_amount, pRpaj_status, pRpaj_regdate, pRpaj_reguser });

		}


		/** 
	 * Método Add. Insere um novo registro no banco de dados
	 */

		public void Add()
		{
			try
			{
				InsertCommand insert = new InsertCommand("RECHARGEPROVIDERADJUST");

				// Add generates no key, so RPAJ_ID must already be set, either through a
				// constructor, Build or the property setter, before this call.
				insert.Fields.Add("RPAJ_ID", RPAJ_ID, ItemType.Decimal);
				insert.Fields.Add("PRV_ID", PRV_ID, ItemType.Decimal);
				insert.Fields.Add("ROM_TRANID", ROM_TRANID, ItemType.Decimal);
				insert.Fields.Add("ROM_SEQNBR", ROM_SEQNBR, ItemType.Decimal);
				insert.Fields.Add("ROD_SEQNBR", ROD_SEQNBR, ItemType.Decimal);
				insert.Fields.Add("PAJT_ID", PAJT_ID, ItemType.Decimal);
				// For an adjustment built with a DBNull transaction id, the -1 set by Build is
				// what gets inserted here.
				insert.Fields.Add("RPAD_TRANID", RPAD_TRANID, ItemType.Decimal);
				insert.Fields.Add("RPAJ_DC", RPAJ_DC, ItemType.String);
				insert.Fields.Add("RPAJ_AMOUNT", RPAJ_AMOUNT, ItemType.Decimal);
				insert.Fields.Add("RPAJ_STATUS", RPAJ_STATUS, ItemType.String);
				insert.Fields.Add("RPAJ_REGDATE", RPAJ_REGDATE, ItemType.Date);
				insert.Fields.Add("RPAJ_REGUSER", RPAJ_REGUSER, ItemType.String);

				insert.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception ex)
			{
				// Any failure, whether from building the command or from executing it, is rethrown
				// as a plain Exception with the original kept as InnerException.
				throw new Exception("Erro ao atualizar", ex);
			}
		}

		/** 
	 * Método Update. Atualiza os registros da tabela rechargeprovideradjust
	 */

		public void Update()
		{
			try
			{
				UpdateCommand update = new UpdateCommand("RECHARGEPROVIDERADJUST");

				// Every non-key column is written, so a property that was never set overwrites the
				// stored value with its default: 0 for decimals, null for strings.
				update.Fields.Add("PRV_ID", PRV_ID, ItemType.Decimal);
				update.Fields.Add("ROM_TRANID", ROM_TRANID, ItemType.Decimal);
				update.Fields.Add("ROM_SEQNBR", ROM_SEQNBR, ItemType.Decimal);
				update.Fields.Add("ROD_SEQNBR", ROD_SEQNBR, ItemType.Decimal);
				update.Fields.Add("PAJT_ID", PAJT_ID, ItemType.Decimal);
				update.Fields.Add("RPAD_TRANID", RPAD_TRANID, ItemType.Decimal);
				update.Fields.Add("RPAJ_DC", RPAJ_DC, ItemType.String);
				update.Fields.Add("RPAJ_AMOUNT", RPAJ_AMOUNT, ItemType.Decimal);
				update.Fields.Add("RPAJ_STATUS", RPAJ_STATUS, ItemType.String);
				update.Fields.Add("RPAJ_REGDATE", RPAJ_REGDATE, ItemType.Date);
				update.Fields.Add("RPAJ_REGUSER", RPAJ_REGUSER, ItemType.String);
				// The condition text uses the <<RPAJ_ID token, which is filled from Conditions.
				// RPAJ_ID is only matched, never written, so Update cannot change the key.
				update.Condition = " WHERE RPAJ_ID = <<RPAJ_ID";
				update.Conditions.Add("RPAJ_ID", RPAJ_ID, ItemType.Decimal);

				update.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception ex)
			{
				throw new Exception("Erro ao inserir", ex);
			}

		}



		/** 
	 * Propriedade rechargeprovideradjust.rpaj_id
	 * 
	 */

		[PropertyDetails("Id", VarType.Decimal, -1), Attributes.ReadOnly, PrimaryKey(), Hidden(false, false, true)]
		public decimal RPAJ_ID
		{
			// Read by Add as the inserted key and by Update as the condition value.
			get { return _RPAJ_ID; }
			set { _RPAJ_ID = value; }
		}



		/** 
	 * Propriedade rechargeprovideradjust.prv_id
	 * 
	 */

		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal PRV_ID
		{
			get { return _PRV_ID; }
			set { _PRV_ID = value; }
		}



		/** 
	 * Propriedade rechargeprovideradjust.rom_tranid
	 * 
	 */

		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal ROM_TRANID
		{
			get { return _ROM_TRANID; }
			set { _ROM_TRANID = value; }
		}



		/** 
	 * Propriedade rechargeprovideradjust.rom_seqnbr
	 * 
	 */

		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal ROM_SEQNBR
		{
			get { return _ROM_SEQNBR; }
			set { _ROM_SEQNBR = value; }
		}




		/** 
	 * Propriedade rechargeprovideradjust.rod_seqnbr
	 * 
	 */
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal ROD_SEQNBR
		{
			get { return _ROD_SEQNBR; }
			set { _ROD_SEQNBR = value; }
		}



		/** 
	 * Propriedade rechargeprovideradjust.pajt_id
	 * 
	 */

		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal PAJT_ID
		{
			get { return _PAJT_ID; }
			set { _PAJT_ID = value; }
		}



		/** 
	 * Propriedade rechargeprovideradjust.rpad_tranid
	 * 
	 */

		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal RPAD_TRANID
		{
			// Holds -1 when the object was built from a DBNull transaction id.
			get { return _RPAD_TRANID; }
			set { _RPAD_TRANID = value; }
		}



		/** 
	 * Propriedade rechargeprovideradjust.rpaj_dc
	 * 
	 */

		[PropertyDetails("DESCRICAODOCAMPO", VarType.String, 1)]
		public string RPAJ_DC
		{
			get { return _RPAJ_DC; }
			set { _RPAJ_DC = value; }
		}



		/** 
	 * Propriedade rechargeprovideradjust.rpaj_amount
	 * 
	 */

		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal RPAJ_AMOUNT
		{
			get { return _RPAJ_AMOUNT; }
			set { _RPAJ_AMOUNT = value; }
		}



		/** 
	 * Propriedade rechargeprovideradjust.rpaj_status
	 * 
	 */

		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string RPAJ_STATUS
		{
			// The combo box is bound to BaseStatusCollection, with DESC and CODE given as its two
			// member names.
			get { return _RPAJ_STATUS; }
			set { _RPAJ_STATUS = value; }
		}




		/** 
	 * Propriedade rechargeprovideradjust.rpaj_regdate
	 * 
	 */

		[Hidden(false, true, true), DefaultValue("REGDATE"), PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
		public DateTime RPAJ_REGDATE
		{
			get { return _RPAJ_REGDATE; }
			set { _RPAJ_REGDATE = value; }
		}



		/** 
	 * Propriedade rechargeprovideradjust.rpaj_reguser
	 * 
	 */

		[PropertyDetails("Usuário", VarType.String, 20), DefaultValue("REGUSER"), Hidden(false, true, true)]
		public string RPAJ_REGUSER
		{
			get { return _RPAJ_REGUSER; }
			set { _RPAJ_REGUSER = value; }
		}


	}
}
