/*
 * Describes the ScheduledPayments table: forty columns, each a DataField created once from a
 * column name and a DataFieldType. Each column has its own static getter, next to the table name.
 * No key list is defined, so this class supplies column metadata only. Every getter returns the
 * same instance each time it is called.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	using CYREVIA.Mercury.DataObjects;
	
	
	public static class ScheduledPaymentTd {
		/// <summary>
		/// No later initializer in this class reads these fields, so their order does not affect
		/// initialization. SP_ID is the first column, but nothing in this class marks it as a key.
		/// </summary>
		private static DataField gSP_ID = new DataField("SP_ID", DataFieldType.Number);
		private static DataField gBK_ID = new DataField("BK_ID", DataFieldType.Number);
		/// <summary>
		/// BK_ID, CED_ID, NN_ID and PRV_ID are Number columns without the SP_ prefix. Each is its
		/// own DataField object, separate from any same-named column in another table class.
		/// </summary>
		private static DataField gCED_ID = new DataField("CED_ID", DataFieldType.Number);
		private static DataField gNN_ID = new DataField("NN_ID", DataFieldType.Number);
		private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Number);
		private static DataField gSP_VALUE = new DataField("SP_VALUE", DataFieldType.Number);
		/// <summary>
		/// SP_DTVCTO, SP_DTPROCESS, SP_DTCREDIT, SP_DTPAYMENT and SP_REGDATE are the five Date
		/// columns of this table.
		/// </summary>
		private static DataField gSP_DTVCTO = new DataField("SP_DTVCTO", DataFieldType.Date);
		private static DataField gSP_DTPROCESS = new DataField("SP_DTPROCESS", DataFieldType.Date);
		/// <summary>
		/// SP_STATUS and SP_REGUSER are the only String columns here. SP_ORDERSTATUS further down
		/// is a Number, so the two status columns have different DataFieldType values.
		/// </summary>
		private static DataField gSP_STATUS = new DataField("SP_STATUS", DataFieldType.String);
		private static DataField gSP_REGDATE = new DataField("SP_REGDATE", DataFieldType.Date);
		private static DataField gSP_REGUSER = new DataField("SP_REGUSER", DataFieldType.String);
		private static DataField gSP_TAXAADMINISTRATIVA = new DataField("SP_TAXAADMINISTRATIVA", DataFieldType.Number);
		private static DataField gSP_VALORBOLETO = new DataField("SP_VALORBOLETO", DataFieldType.Number);
		private static DataField gSP_ROMTRANID = new DataField("SP_ROMTRANID", DataFieldType.Number);
		private static DataField gSP_DTCREDIT = new DataField("SP_DTCREDIT", DataFieldType.Date);
		private static DataField gSP_DTPAYMENT = new DataField("SP_DTPAYMENT", DataFieldType.Date);
		private static DataField gSP_TYPE = new DataField("SP_TYPE", DataFieldType.Number);
		/// <summary>
		/// SP_NN is a Number column distinct from NN_ID. Each has its own descriptor and getter.
		/// </summary>
		private static DataField gSP_NN = new DataField("SP_NN", DataFieldType.Number);
		/// <summary>
		/// OD_ID uses the same column name as the key in OrderMtTd, but it is a new DataField
		/// instance here, not the one OrderMtTd._OD_ID returns.
		/// </summary>
		private static DataField gOD_ID = new DataField("OD_ID", DataFieldType.Number);
		private static DataField gSP_ACTION = new DataField("SP_ACTION", DataFieldType.Number);
		private static DataField gSP_INTERESTTYPE = new DataField("SP_INTERESTTYPE", DataFieldType.Number);
		private static DataField gSP_PENALTYTYPE = new DataField("SP_PENALTYTYPE", DataFieldType.Number);
		/// <summary>
		/// Interest and penalty each have a type column, an amount column and a paid-value column:
		/// SP_INTERESTTYPE, SP_INTERESTAMNT, SP_PAIDINTERESTVALUE and the matching penalty trio,
		/// plus SP_OVERDUEPENALTYAMNT. All are typed Number.
		/// </summary>
		private static DataField gSP_INTERESTAMNT = new DataField("SP_INTERESTAMNT", DataFieldType.Number);
		private static DataField gSP_PENALTYAMNT = new DataField("SP_PENALTYAMNT", DataFieldType.Number);
		private static DataField gSP_PAIDVALUE = new DataField("SP_PAIDVALUE", DataFieldType.Number);
		private static DataField gSP_ORDERSTATUS = new DataField("SP_ORDERSTATUS", DataFieldType.Number);
		private static DataField gSPT_ID = new DataField("SPT_ID", DataFieldType.Number);
		private static DataField gSP_SERVICEFEE = new DataField("SP_SERVICEFEE", DataFieldType.Number);
		private static DataField gSP_DISCOUNTAMNT = new DataField("SP_DISCOUNTAMNT", DataFieldType.Number);
		private static DataField gSP_FILEGENERATED = new DataField("SP_FILEGENERATED", DataFieldType.Number);
		private static DataField gSP_DELIVERYTAX = new DataField("SP_DELIVERYTAX", DataFieldType.Number);
		private static DataField gSP_PAIDTOTALVALUE = new DataField("SP_PAIDTOTALVALUE", DataFieldType.Number);
		private static DataField gSP_PAIDINTERESTVALUE = new DataField("SP_PAIDINTERESTVALUE", DataFieldType.Number);
		private static DataField gSP_PAIDPENALTYVALUE = new DataField("SP_PAIDPENALTYVALUE", DataFieldType.Number);
		/// <summary>
		/// FL_UPDONLYSTATUS breaks the SP_ naming of the columns around it. It is still a Number
		/// column of this table with its own getter.
		/// </summary>
		private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number);
		private static DataField gSP_OVERDUEPENALTYAMNT = new DataField("SP_OVERDUEPENALTYAMNT", DataFieldType.Number);
		/// <summary>
		/// SP_PART1VALUE through SP_PART4VALUE are four parallel Number columns. Each has its own
		/// descriptor and getter, and no list groups them.
		/// </summary>
		private static DataField gSP_PART1VALUE = new DataField("SP_PART1VALUE", DataFieldType.Number);
		private static DataField gSP_PART2VALUE = new DataField("SP_PART2VALUE", DataFieldType.Number);
		private static DataField gSP_PART3VALUE = new DataField("SP_PART3VALUE", DataFieldType.Number);
		private static DataField gSP_PART4VALUE = new DataField("SP_PART4VALUE", DataFieldType.Number);


		/// <summary>
		/// The table name "ScheduledPayments" differs from the class name by a trailing s, so it
		/// cannot be derived from the class name.
		/// </summary>
		public static string TableName {
			get { return "ScheduledPayments"; }
		}

		/// <summary>
		/// Each getter returns the stored field, so repeated calls give the same object and
		/// reference comparisons hold across calls.
		/// </summary>
		public static DataField _SP_ID {
			get { return gSP_ID; }
		}

		public static DataField _BK_ID {
			get { return gBK_ID; }
		}

		public static DataField _CED_ID {
			get { return gCED_ID; }
		}

		public static DataField _NN_ID {
			get { return gNN_ID; }
		}

		public static DataField _PRV_ID {
			get { return gPRV_ID; }
		}

		public static DataField _SP_VALUE {
			get { return gSP_VALUE; }
		}

		public static DataField _SP_DTVCTO {
			get { return gSP_DTVCTO; }
		}

		public static DataField _SP_DTPROCESS {
			get { return gSP_DTPROCESS; }
		}

		public static DataField _SP_STATUS {
			get { return gSP_STATUS; }
		}

		public static DataField _SP_REGDATE {
			get { return gSP_REGDATE; }
		}

		public static DataField _SP_REGUSER {
			get { return gSP_REGUSER; }
		}

		public static DataField _SP_TAXAADMINISTRATIVA {
			get { return gSP_TAXAADMINISTRATIVA; }
		}

		public static DataField _SP_VALORBOLETO {
			get { return gSP_VALORBOLETO; }
		}

		public static DataField _SP_ROMTRANID {
			get { return gSP_ROMTRANID; }
		}

		public static DataField _SP_DTCREDIT {
			get { return gSP_DTCREDIT; }
		}

		public static DataField _SP_DTPAYMENT {
			get { return gSP_DTPAYMENT; }
		}

		public static DataField _SP_TYPE {
			get { return gSP_TYPE; }
		}

		public static DataField _SP_NN {
			get { return gSP_NN; }
		}

		public static DataField _OD_ID {
			get { return gOD_ID; }
		}

		public static DataField _SP_ACTION {
			get { return gSP_ACTION; }
		}

		public static DataField _SP_INTERESTTYPE {
			get { return gSP_INTERESTTYPE; }
		}

		public static DataField _SP_PENALTYTYPE {
			get { return gSP_PENALTYTYPE; }
		}

		public static DataField _SP_INTERESTAMNT {
			get { return gSP_INTERESTAMNT; }
		}

		public static DataField _SP_PENALTYAMNT {
			get { return gSP_PENALTYAMNT; }
		}

		public static DataField _SP_PAIDVALUE {
			get { return gSP_PAIDVALUE; }
		}

		public static DataField _SP_ORDERSTATUS {
			get { return gSP_ORDERSTATUS; }
		}

		public static DataField _SPT_ID {
			get { return gSPT_ID; }
		}

		public static DataField _SP_SERVICEFEE {
			get { return gSP_SERVICEFEE; }
		}

		public static DataField _SP_DISCOUNTAMNT {
			get { return gSP_DISCOUNTAMNT; }
		}

		public static DataField _SP_FILEGENERATED {
			get { return gSP_FILEGENERATED; }
		}

		public static DataField _SP_DELIVERYTAX {
			get { return gSP_DELIVERYTAX; }
		}

		public static DataField _SP_PAIDTOTALVALUE {
			get { return gSP_PAIDTOTALVALUE; }
		}

		public static DataField _SP_PAIDINTERESTVALUE {
			get { return gSP_PAIDINTERESTVALUE; }
		}

		public static DataField _SP_PAIDPENALTYVALUE {
			get { return gSP_PAIDPENALTYVALUE; }
		}

		public static DataField _FL_UPDONLYSTATUS {
			get { return gFL_UPDONLYSTATUS; }
		}

		public static DataField _SP_OVERDUEPENALTYAMNT {
			get { return gSP_OVERDUEPENALTYAMNT; }
		}

		public static DataField _SP_PART1VALUE {
			get { return gSP_PART1VALUE; }
		}

		public static DataField _SP_PART2VALUE {
			get { return gSP_PART2VALUE; }
		}

		public static DataField _SP_PART3VALUE {
			get { return gSP_PART3VALUE; }
		}

		public static DataField _SP_PART4VALUE {
			get { return gSP_PART4VALUE; }
		}

	}


}
