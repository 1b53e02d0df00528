/*
 * Column map for the RECHARGEPROVIDERACCOUNTMT table. Each column is a DataField built once, when
 * the class is first used, and returned by its getter, so callers share one instance per column.
 * Two query strings read the table either whole or by PRV_ID.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class RechargeProviderAccountMtTd
	{

		public static string TableName
		{
			get { return "RECHARGEPROVIDERACCOUNTMT"; }
		}

		private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Integer);
		public static DataField _PRV_ID
		{
    	get { return gPRV_ID; }
		}
		/// <summary>
		/// Debit, credit and balance are all Integer columns, so the amounts have no decimal part.
		/// </summary>
		private static DataField gRPAM_DEBIT = new DataField("RPAM_DEBIT", DataFieldType.Integer);
		public static DataField _RPAM_DEBIT
		{
    	get { return gRPAM_DEBIT; }
		}
		private static DataField gRPAM_CREDIT = new DataField("RPAM_CREDIT", DataFieldType.Integer);
		public static DataField _RPAM_CREDIT
		{
    	get { return gRPAM_CREDIT; }
		}
		private static DataField gRPAM_SALDO = new DataField("RPAM_SALDO", DataFieldType.Integer);
		public static DataField _RPAM_SALDO
		{
    	get { return gRPAM_SALDO; }
		}
		private static DataField gRPAM_NXTTRANID = new DataField("RPAM_NXTTRANID", DataFieldType.Integer);
		public static DataField _RPAM_NXTTRANID
		{
    	get { return gRPAM_NXTTRANID; }
		}
		private static DataField gRPAM_REGDATE = new DataField("RPAM_REGDATE", DataFieldType.DateTime);
		public static DataField _RPAM_REGDATE
		{
    	get { return gRPAM_REGDATE; }
		}
		private static DataField gRPAM_REGUSER = new DataField("RPAM_REGUSER", DataFieldType.Varchar);
		public static DataField _RPAM_REGUSER
		{
    	get { return gRPAM_REGUSER; }
		}


		public static string qRechargeProviderAccountMtList
		{
			get
			{
				return @" SELECT * FROM RechargeProviderAccountMt";
			}
		}
		/// <summary>
		/// The caller must fill the {0} placeholder with a PRV_ID value before running the query.
		/// The table name here is written in mixed case, separately from TableName.
		/// </summary>
		public static string qRechargeProviderAccountMtById
		{
			get
			{
				return @" SELECT * FROM RechargeProviderAccountMt WHERE PRV_ID = {0} ";
			}
		}

	}
}
