/*
 * Holds one entry of a provider account ledger read from RECHARGEPROVIDERACCOUNTDT, together with
 * SQL text for reading such entries by provider and, in some queries, also by recharge order,
 * order id or SP_ID. A constructor copies column values into read-only fields and turns a DBNull
 * receipt number into 0. The nine-argument constructor also passes the raw values to Build, which
 * writes them into the Row inherited from Base.Object. The SQL strings hold markers written as >>
 * plus a name, which this class never fills in, and each query lists the newest entries first.
 */
#region

using System;
using System.Data.OracleClient;

using CYREVIA.Mercury.Library.Base;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Sealed and read-only from outside: every property has only a getter, and the fields are set
	/// only in the constructors.
	/// </summary>
	public sealed class RechargeProviderAccountDt : Base.Object
	{
        #region Consts & Enums

        /// <summary>
        /// Returns one row per ledger entry of the provider in &gt;&gt;PRV_ID. The LEFT JOIN only
        /// adds ROM_RECEIPTNBR, taken from a RECHARGEORDERMT row with the same transaction id and
        /// provider whose ROM_RECSTAT is 'A'. If there is no such row, the entry is still returned
        /// with a null receipt number. Sorting by RPAD_DATE DESC and then RPAD_TRANID DESC gives
        /// the newest date first, and on equal dates the higher transaction id first.
        /// </summary>
        public const string CONST_Get_Reduced_Info = "SELECT RPAD_DC, RPAD_AMOUNT, RPAD_DATE,\r\n                                                RECHARGEORDERMT.ROM_RECEIPTNBR, RPAD_ROMTRANID,\r\n                                                RPAD_TRANID, RPAD_REGUSER\r\n                                        FROM RECHARGEPROVIDERACCOUNTDT \r\n                                            LEFT JOIN RECHARGEORDERMT \r\n                                                ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID\r\n                                                    AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID\r\n                                                    AND RECHARGEORDERMT.ROM_RECSTAT = 'A'\r\n                                        WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = >>PRV_ID \r\n                                        ORDER BY RPAD_DATE DESC,RPAD_TRANID DESC";
        /// <summary>
        /// Selects no column from RECHARGEORDERMT. Because the join is a LEFT JOIN, it does not
        /// remove entries. If two RECHARGEORDERMT rows match the join conditions, the entry comes
        /// back once for each match.
        /// </summary>
        public const string CONST_Payed_Values_By_PRV_ID = "SELECT RPAD_ROMTRANID, RPAD_DC, RPAD_AMOUNT, RPAD_DATE\r\n                                                    FROM RECHARGEPROVIDERACCOUNTDT \r\n                                                        LEFT JOIN RECHARGEORDERMT \r\n                                                            ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID\r\n                                                                AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID\r\n                                                                AND RECHARGEORDERMT.ROM_RECSTAT = 'A'\r\n                                                    WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = >>PRV_ID \r\n                                                    ORDER BY RPAD_DATE DESC,RPAD_TRANID DESC ";
        /// <summary>
        /// Same as the query above, narrowed by a second marker, &gt;&gt;RPAD_ROMTRANID, so it
        /// returns only entries for one recharge order of one provider.
        /// </summary>
        public const string CONST_Payed_Values_By_PRV_ID_RPAD_ROMTRANID = "SELECT RPAD_ROMTRANID, RPAD_DC, RPAD_AMOUNT, RPAD_DATE\r\n\t\t\t                                        FROM RECHARGEPROVIDERACCOUNTDT \r\n                                                        LEFT JOIN RECHARGEORDERMT \r\n                                                            ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID\r\n                                                                AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID\r\n                                                                AND RECHARGEORDERMT.ROM_RECSTAT = 'A'\r\n                                                    WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = >>PRV_ID \r\n                                                        AND RPAD_ROMTRANID = >>RPAD_ROMTRANID \r\n                                                    ORDER BY RPAD_DATE DESC,RPAD_TRANID DESC";
        /// <summary>
        /// Adds a third filter on SP_ID. The column is written without a table name, so the
        /// database resolves it from whichever joined table has a column by that name.
        /// </summary>
        public const string CONST_Payed_Values_By_SP_ID = "SELECT RPAD_ROMTRANID, RPAD_DC, RPAD_AMOUNT, RPAD_DATE\r\n\t\t\t                                                  FROM RECHARGEPROVIDERACCOUNTDT \r\n                                                              LEFT JOIN RECHARGEORDERMT \r\n                                                                ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID\r\n                                                               AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID\r\n                                                               AND RECHARGEORDERMT.ROM_RECSTAT = 'A'\r\n                                                             WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = >>PRV_ID \r\n                                                               AND RPAD_ROMTRANID = >>RPAD_ROMTRANID \r\n                                                               AND SP_ID = >>SP_ID\r\n                                                             ORDER BY RPAD_DATE DESC,RPAD_TRANID DESC";
        /// <summary>
        /// Matches on RPAD_ODID against ORDERMT instead of on the recharge order transaction id. It
        /// has no record status filter on the joined table and breaks ties on RPAD_ODID rather than
        /// RPAD_TRANID.
        /// </summary>
        public const string CONST_Payed_Values_By_PRV_ID_RPAD_ODID = "SELECT RPAD_ODID, RPAD_DC, RPAD_AMOUNT, RPAD_DATE\r\n\t\t\t                                        FROM RECHARGEPROVIDERACCOUNTDT \r\n                                                        LEFT JOIN ORDERMT \r\n                                                            ON RECHARGEPROVIDERACCOUNTDT.RPAD_ODID = ORDERMT.OD_ID\r\n                                                                AND ORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID                                                                \r\n                                                    WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = >>PRV_ID \r\n                                                        AND RPAD_ODID = >>RPAD_ODID \r\n                                                    ORDER BY RPAD_DATE DESC,RPAD_ODID DESC";
        /// <summary>
        /// ORDERDETAIL is joined twice, with ODT_ID 1 leading to a recharge order and ODT_ID 2
        /// leading to a card order. NVL then returns ROM_RECEIPTNBR, or COM_ID when no recharge
        /// order matched, under the single column name ROM_RECEIPTNBR. For example, a null receipt
        /// with COM_ID 57 yields 57. A recharge order can match either by RPAD_ROMTRANID or through
        /// the order detail. GROUP BY over every selected expression, plus PD_CODE and PM_CODE,
        /// collapses rows that the joins repeat. Each payment detail row still yields its own line.
        /// </summary>
        public const string CONST_Get_Complete_Info = "SELECT RPAD.RPAD_TRANID, RPAD.RPAD_DATE, NVL(ROM.ROM_RECEIPTNBR, COM.COM_ID) ROM_RECEIPTNBR,\r\n                                                               RPAD.RPAD_AMOUNT, RPAD.RPAD_DC, RPAD.RPAD_REGUSER, RPPD.RPPD_DATA,RPAD.RPAD_ROMTRANID,\r\n                                                               (SELECT PD_DESC FROM PAYMENTDETAILS WHERE PD_CODE = RPPD.PD_CODE) AS PD_DESC,\r\n                                                               (SELECT PM_DESC FROM PAYMENTMODES WHERE PM_CODE = RPPD.PM_CODE) AS PM_DESC           \r\n                                                          FROM RECHARGEPROVIDERACCOUNTDT RPAD\r\n                                                          LEFT JOIN ORDERDETAIL ODDT\r\n                                                            ON ODDT.OD_ID=RPAD.RPAD_ODID\r\n                                                           AND ODDT.ODT_ID = 1\r\n                                                          LEFT JOIN RECHARGEORDERMT ROM\r\n                                                            ON (RPAD.RPAD_ROMTRANID = ROM.ROM_TRANID \r\n                                                            OR ROM.ROM_TRANID=ODDT.ODDT_ORDER_ID)\r\n                                                           AND RPAD.PRV_ID = ROM.PRV_ID\r\n                                                           AND ROM.ROM_RECSTAT = 'A'\r\n                                                          LEFT JOIN ORDERDETAIL ODDT1\r\n                                                            ON ODDT1.OD_ID=RPAD.RPAD_ODID\r\n                                                           AND ODDT1.ODT_ID = 2\r\n                                                          LEFT JOIN CARDORDERMT COM\r\n                                                            ON COM.PRV_ID = RPAD.PRV_ID\r\n                                                           AND COM.COM_ID = ODDT1.ODDT_ORDER_ID \r\n                                                          LEFT JOIN RECHARGEPROVIDERPAYMENTDETAILS RPPD\r\n                                                            ON RPAD.PRV_ID = RPPD.PRV_ID\r\n                                                           AND RPAD.RPAD_TRANID = RPPD.RPAD_TRANID\r\n                                                         WHERE RPAD.PRV_ID = >>PRV_ID \r\n                                                         GROUP BY RPAD.RPAD_TRANID, RPAD.RPAD_DATE, NVL(ROM.ROM_RECEIPTNBR, COM.COM_ID),\r\n                                                               RPAD.RPAD_AMOUNT, RPAD.RPAD_DC, RPAD.RPAD_REGUSER, RPPD.RPPD_DATA,RPAD.RPAD_ROMTRANID,\r\n                                                               RPPD.PD_CODE, RPPD.PM_CODE\r\n                                                         ORDER BY RPAD_DATE DESC,RPAD.RPAD_TRANID DESC";

        /// <summary>
        /// Same SQL text as CONST_Get_Reduced_Info, but only visible inside this class.
        /// </summary>
        private const string QUERY_Get_Reduced_Info = "SELECT RPAD_DC, RPAD_AMOUNT, RPAD_DATE,\r\n                                                RECHARGEORDERMT.ROM_RECEIPTNBR, RPAD_ROMTRANID,\r\n                                                RPAD_TRANID, RPAD_REGUSER\r\n                                        FROM RECHARGEPROVIDERACCOUNTDT \r\n                                            LEFT JOIN RECHARGEORDERMT \r\n                                                ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID\r\n                                                    AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID\r\n                                                    AND RECHARGEORDERMT.ROM_RECSTAT = 'A'\r\n                                        WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = >>PRV_ID \r\n                                        ORDER BY RPAD_DATE DESC,RPAD_TRANID DESC";
        private const string QUERY_Payed_Values_By_PRV_ID = "SELECT RPAD_ROMTRANID, RPAD_DC, RPAD_AMOUNT, RPAD_DATE\r\n                                                    FROM RECHARGEPROVIDERACCOUNTDT \r\n                                                        LEFT JOIN RECHARGEORDERMT \r\n                                                            ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID\r\n                                                                AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID\r\n                                                                AND RECHARGEORDERMT.ROM_RECSTAT = 'A'\r\n                                                    WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = >>PRV_ID \r\n                                                    ORDER BY RPAD_DATE DESC,RPAD_TRANID DESC ";
        private const string QUERY_Payed_Values_By_PRV_ID_RPAD_ROMTRANID = "SELECT RPAD_ROMTRANID, RPAD_DC, RPAD_AMOUNT, RPAD_DATE\r\n\t\t\t                                        FROM RECHARGEPROVIDERACCOUNTDT \r\n                                                        LEFT JOIN RECHARGEORDERMT \r\n                                                            ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID\r\n                                                                AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID\r\n                                                                AND RECHARGEORDERMT.ROM_RECSTAT = 'A'\r\n                                                    WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = >>PRV_ID \r\n                                                        AND RPAD_ROMTRANID = >>RPAD_ROMTRANID \r\n                                                    ORDER BY RPAD_DATE DESC,RPAD_TRANID DESC";
        /// <summary>
        /// Simpler form of the complete info query: it joins only RECHARGEORDERMT and
        /// RECHARGEPROVIDERPAYMENTDETAILS and has no GROUP BY. An entry with several payment detail
        /// rows therefore appears once per detail row.
        /// </summary>
        private const string QUERY_Get_Complete_Info = "SELECT RECHARGEPROVIDERACCOUNTDT.RPAD_TRANID, RPAD_DATE, RECHARGEORDERMT.ROM_RECEIPTNBR,\r\n                                                    RPAD_AMOUNT, RPAD_DC, RPAD_REGUSER, RPPD_DATA,RPAD_ROMTRANID,\r\n                                                    (SELECT PD_DESC FROM PAYMENTDETAILS WHERE PD_CODE = RECHARGEPROVIDERPAYMENTDETAILS.PD_CODE) AS PD_DESC,\r\n                                                    (SELECT PM_DESC FROM PAYMENTMODES WHERE PM_CODE = RECHARGEPROVIDERPAYMENTDETAILS.PM_CODE) AS PM_DESC           \r\n                                                FROM RECHARGEPROVIDERACCOUNTDT \r\n                                                LEFT JOIN RECHARGEORDERMT \r\n                                                        ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID\r\n                                                            AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID\r\n                                                            AND RECHARGEORDERMT.ROM_RECSTAT = 'A'\r\n                                                LEFT JOIN RECHARGEPROVIDERPAYMENTDETAILS\r\n                                                        ON RECHARGEPROVIDERACCOUNTDT.PRV_ID = RECHARGEPROVIDERPAYMENTDETAILS.PRV_ID\r\n                                                            AND RECHARGEPROVIDERACCOUNTDT.RPAD_TRANID = RECHARGEPROVIDERPAYMENTDETAILS.RPAD_TRANID\r\n                                                WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = >>PRV_ID ORDER BY RPAD_DATE DESC,RECHARGEPROVIDERACCOUNTDT.RPAD_TRANID DESC";
		#endregion

		#region Static 

		/// <summary>
		/// Each member has the same name as the suffix of one of the four CONST_ queries that
		/// filter on provider, or on provider and recharge order. No member matches the SP_ID or
		/// RPAD_ODID queries.
		/// </summary>
		public enum SelectType
		{
			Payed_Values_By_PRV_ID,
			Payed_Values_By_PRV_ID_RPAD_ROMTRANID,
            Get_Complete_Info,
            Get_Reduced_Info
		}

		#endregion 

		#region Variables

		/// <summary>
		/// PRV_ID is the provider key that every query filters on.
		/// </summary>
		private decimal		_PRV_ID;
		private decimal		_RPAD_TRANID;
		private string		_RPAD_DC;
		private decimal		_RPAD_AMOUNT;
		private DateTime	_RPAD_DATE;
		/// <summary>
		/// Typed as object, so a DBNull.Value passed in stays DBNull here and in the property. The
		/// receipt number, by contrast, is converted.
		/// </summary>
		private object		_RPAD_ROMTRANID;
		private DateTime	_RPAD_REG_DATE;
		private string		_RPAD_REG_USER;
        /// <summary>
        /// Stored as a decimal with 0 in place of a database null, so readers cannot tell a missing
        /// receipt from a receipt equal to 0.
        /// </summary>
        private decimal     _ROM_RECEIPTNBR;
        /// <summary>
        /// This field and the two after it are set only by the twelve-argument constructor. After
        /// the nine-argument constructor they stay null.
        /// </summary>
        private string      _RPPD_DATA;
        private string      _PD_DESC;
        private string      _PM_DESC;

		#endregion

		#region Constructors

        /// <summary>
        /// Used for rows that carry no payment detail columns. Fields are set first and then Build
        /// copies the same arguments into Row. Any exception from the conversion of the receipt
        /// number therefore happens before Row is written.
        /// </summary>
        public RechargeProviderAccountDt(decimal pPRV_ID, decimal pRPAD_TRANID, string pRPAD_DC, decimal pRPAD_AMOUNT, DateTime pRPAD_DATE, object pRPAD_ROMTRANID, DateTime pRPAD_REGDATE, string pRPAD_REGUSER, object pROM_RECEIPTNBR)
		{
			_PRV_ID = pPRV_ID;
			_RPAD_AMOUNT = pRPAD_AMOUNT;
			_RPAD_DATE = pRPAD_DATE;
			_RPAD_DC = pRPAD_DC;
			_RPAD_REG_DATE = pRPAD_REGDATE;
            _RPAD_ROMTRANID = pRPAD_ROMTRANID;
			_RPAD_REG_USER = pRPAD_REGUSER;
			_RPAD_TRANID = pRPAD_TRANID;
            // A DBNull.Value gives 0, and a boxed 1234 gives 1234m. A C# null passes the DBNull
            // test, and Convert.ToDecimal turns it into 0. A string that does not parse as a
            // number throws FormatException.
            _ROM_RECEIPTNBR = pROM_RECEIPTNBR == DBNull.Value ? 0 : Convert.ToDecimal(pROM_RECEIPTNBR);

			// Build receives the raw pROM_RECEIPTNBR, not the converted field. A DBNull receipt is
			// therefore stored as DBNull in Row while the property reports 0.
			Build(pPRV_ID,pRPAD_TRANID,pRPAD_DC,pRPAD_AMOUNT,pRPAD_DATE,pRPAD_ROMTRANID,pRPAD_REGDATE,pRPAD_REGUSER, pROM_RECEIPTNBR);
        }

        /// <summary>
        /// Takes the three extra columns of the complete info query. This constructor sets fields
        /// only and does not call Build, so nothing here writes these values into Row.
        /// </summary>
        public RechargeProviderAccountDt(decimal pPRV_ID, decimal pRPAD_TRANID, string pRPAD_DC, decimal pRPAD_AMOUNT, DateTime pRPAD_DATE, object pRPAD_ROMTRANID, DateTime pRPAD_REGDATE, string pRPAD_REGUSER, object pROM_RECEIPTNBR, string pRPPD_DATA, string pPD_DESC,string pPM_DESC)
        {
            _PRV_ID = pPRV_ID;
            _RPAD_AMOUNT = pRPAD_AMOUNT;
            _RPAD_DATE = pRPAD_DATE;
            _RPAD_DC = pRPAD_DC;
            _RPAD_REG_DATE = pRPAD_REGDATE;
            _RPAD_ROMTRANID = pRPAD_ROMTRANID;
            _RPAD_REG_USER = pRPAD_REGUSER;
            _RPAD_TRANID = pRPAD_TRANID;
            // Same rule as the other constructor: DBNull becomes 0, and any other value must
            // convert to a decimal.
            _ROM_RECEIPTNBR = pROM_RECEIPTNBR == DBNull.Value ? 0 : Convert.ToDecimal(pROM_RECEIPTNBR);
            _RPPD_DATA = pRPPD_DATA;
            _PD_DESC = pPD_DESC;
            _PM_DESC = pPM_DESC;
        }

		#endregion  

		#region Properties
		#region Public
		public decimal PRV_ID
		{
            get { return _PRV_ID; }
		}

        public decimal RPAD_TRANID
		{
            get { return _RPAD_TRANID; }
		}

        public string RPAD_DC
		{
            get { return _RPAD_DC; }
		}

        public decimal RPAD_AMOUNT
		{
            get { return _RPAD_AMOUNT; }
		}

        /// <summary>
        /// Returns 0 when the row had no receipt number. For the complete info query, this may hold
        /// a card order id that came through NVL.
        /// </summary>
        public decimal ROM_RECEIPTNBR
        {
            get { return _ROM_RECEIPTNBR; }
        }

        public DateTime RPAD_DATE
		{
            get { return _RPAD_DATE; }
		}

        /// <summary>
        /// May return DBNull.Value, so callers must check for it before converting or comparing the
        /// value.
        /// </summary>
        public object RPAD_ROMTRANID
		{
            get { return _RPAD_ROMTRANID; }
		}

        public DateTime RPAD_REG_DATE
		{
            get { return _RPAD_REG_DATE; }
		}

        public string RPAD_REG_USER
		{
            get { return _RPAD_REG_USER; }
		}

        /// <summary>
        /// Null unless the instance was made with the twelve-argument constructor. The same holds
        /// for PD_DESC and PM_DESC below.
        /// </summary>
        public string RPPD_DATA
        {
            get { return _RPPD_DATA; }
        }

        public string PD_DESC
        {
            get { return _PD_DESC; }
        }

        public string PM_DESC
        {
            get { return _PM_DESC; }
        }

        #endregion Public
		#endregion Properties

		#region Methods
		#region Public
		
		/// <summary>
		/// Public, and it writes only to Row, never to the private fields. Calling it again with
		/// other values leaves the properties and Row out of step.
		/// </summary>
		public void Build(decimal pPRV_ID,decimal pRPAD_TRANID,string pRPAD_DC,decimal pRPAD_AMOUNT,DateTime pRPAD_DATE,object pRPAD_ROMTRANID,DateTime pRPAD_REGDATE,string pRPAD_REGUSER, object pROM_RECEIPTNBR)
		{
			// The array follows the parameter order: provider, transaction id, debit or credit
			// flag, amount, date, recharge order id, registration date, user, receipt. Values are
			// passed unchanged, DBNull included.
			base.BuildRow(Row,new object[]{pPRV_ID,pRPAD_TRANID,pRPAD_DC,pRPAD_AMOUNT,pRPAD_DATE,pRPAD_ROMTRANID,pRPAD_REGDATE,pRPAD_REGUSER, pROM_RECEIPTNBR});
		}

		#endregion Public
		#endregion Methods
	}
}
