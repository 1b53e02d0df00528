/*
 * Holds one result row of the portal recharge history query. The query comes in a SQL Server text
 * and an Oracle text, which differ only in how the payment date subquery is held to one row (TOP 1
 * against ROWNUM <= 1). The {0} slot in each is a composite-format placeholder for the filter
 * clause. The constructor takes values in the query's column order and passes them to Build. Build
 * sets the nine properties, turns DB null dates into DateTime.MinValue, and then passes the same
 * nine values to the inherited BuildRow for Row.
 */
using System;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Histórico de recargas do portal
    /// </summary>
    [Serializable]
    public sealed class HistoryRechargePortal : Base.Object
    {
        /// <summary>
        /// SQL Server form of the portal recharge history. The {0} slot takes the filter clause and
        /// must sit before GROUP BY, so a caller passes a WHERE clause there. Each row is one order
        /// detail status per provider and transaction, with the detail amounts summed into AMOUNT.
        /// </summary>
        public const string CONST_Get_History_SQL = @"SELECT RDT.PRV_ID,
                                                               RDT.ROM_TRANID,
                                                               RMT.ROM_RECEIPTNBR,
                                                               RMT.ROM_DATE,
                                                               RMT.ROM_MEMODATE,
                                                               RDT.ROD_STATUS,
                                                               SUM(RDT.ROD_AMOUNT) AMOUNT,
                                                               (SELECT TOP 1 RPDT.RPAD_DATE
                                                                  FROM RECHARGEPROVIDERACCOUNTDT RPDT
                                                                 WHERE RPDT.RPAD_DC = 'D'
                                                                   AND RPDT.PRV_ID = RDT.PRV_ID
                                                                   AND RPDT.RPAD_ROMTRANID = RDT.ROM_TRANID) AS PAYMENTDATE,
                                                               CACC.CAC_EFECTDATE AS RECHARGEDATE
                                                          FROM RECHARGEORDERMT RMT
                                                         INNER JOIN RECHARGEORDERDT RDT ON RMT.ROM_TRANID = RDT.ROM_TRANID
                                                                                       AND RMT.ROM_SEQNBR = RDT.ROM_SEQNBR
                                                                                       AND RMT.PRV_ID = RDT.PRV_ID
                                                         INNER JOIN RECHARGEINFO RI ON RDT.RI_ID = RI.RI_ID
                                                         INNER JOIN CARDSXUSERS CUS ON CUS.ISS_ID = RDT.ISS_ID
                                                                                   AND CUS.CD_ID = RDT.CD_ID
                                                                                   AND CUS.CRD_SNR = RDT.CRD_SNR
                                                                                   AND CUS.USR_ID = RI.USR_ID
                                                          LEFT JOIN CARDACCOUNT CACC ON CACC.ISS_ID = CUS.ISS_ID
                                                                                    AND CACC.CD_ID = CUS.CD_ID
                                                                                    AND CACC.CRD_SNR = CUS.CRD_SNR
                                                                                    AND CACC.CI_ID = CUS.CI_ID
                                                                                    AND CACC.APP_ID = RDT.APP_ID
                                                                                    AND CACC.APP_ISS_ID = RDT.APP_ISS_ID
                                                                                    AND CACC.CAC_KEY1 = RDT.PRV_ID
                                                                                    AND CACC.CAC_KEY2 = RDT.ROM_TRANID
                                                                                    AND CACC.CAC_KEY3 = RDT.ROM_SEQNBR
                                                                                    AND CACC.CAC_KEY4 = RDT.ROD_SEQNBR
                                                            {0} 
                                                        GROUP BY RMT.ROM_DATE,CACC.CAC_EFECTDATE,RDT.PRV_ID,RDT.ROM_TRANID,
                                                                RMT.ROM_RECEIPTNBR,RDT.PRV_ID,RMT.ROM_MEMODATE,RDT.ROD_STATUS";

        /// <summary>
        /// CONST_Get_History_ORACLE
        /// </summary>
        public const string CONST_Get_History_ORACLE = @"SELECT RDT.PRV_ID,
                                                                   RDT.ROM_TRANID,
                                                                   RMT.ROM_RECEIPTNBR,
                                                                   RMT.ROM_DATE,
                                                                   RMT.ROM_MEMODATE,
                                                                   RDT.ROD_STATUS,
                                                                   SUM(RDT.ROD_AMOUNT) AMOUNT,
                                                                   (SELECT RPDT.RPAD_DATE
                                                                      FROM RECHARGEPROVIDERACCOUNTDT RPDT
                                                                     WHERE RPDT.RPAD_DC = 'D'
                                                                       AND RPDT.PRV_ID = RDT.PRV_ID
                                                                       AND RPDT.RPAD_ROMTRANID = RDT.ROM_TRANID
                                                                       AND ROWNUM <= 1) AS PAYMENTDATE,
                                                                   CACC.CAC_EFECTDATE AS RECHARGEDATE
                                                              FROM RECHARGEORDERMT RMT
                                                             INNER JOIN RECHARGEORDERDT RDT ON RMT.ROM_TRANID = RDT.ROM_TRANID
                                                                                           AND RMT.ROM_SEQNBR = RDT.ROM_SEQNBR
                                                                                           AND RMT.PRV_ID = RDT.PRV_ID
                                                             INNER JOIN RECHARGEINFO RI ON RDT.RI_ID = RI.RI_ID
                                                             INNER JOIN CARDSXUSERS CUS ON CUS.ISS_ID = RDT.ISS_ID
                                                                                       AND CUS.CD_ID = RDT.CD_ID
                                                                                       AND CUS.CRD_SNR = RDT.CRD_SNR
                                                                                       AND CUS.USR_ID = RI.USR_ID
                                                              LEFT JOIN CARDACCOUNT CACC ON CACC.ISS_ID = CUS.ISS_ID
                                                                                        AND CACC.CD_ID = CUS.CD_ID
                                                                                        AND CACC.CRD_SNR = CUS.CRD_SNR
                                                                                        AND CACC.CI_ID = CUS.CI_ID
                                                                                        AND CACC.APP_ID = RDT.APP_ID
                                                                                        AND CACC.APP_ISS_ID = RDT.APP_ISS_ID
                                                                                        AND CACC.CAC_KEY1 = RDT.PRV_ID
                                                                                        AND CACC.CAC_KEY2 = RDT.ROM_TRANID
                                                                                        AND CACC.CAC_KEY3 = RDT.ROM_SEQNBR
                                                                                        AND CACC.CAC_KEY4 = RDT.ROD_SEQNBR 
                                                            {0}
                                                             GROUP BY RMT.ROM_DATE,CACC.CAC_EFECTDATE,RDT.PRV_ID,RDT.ROM_TRANID,
                                                                    RMT.ROM_RECEIPTNBR,RDT.PRV_ID,RMT.ROM_MEMODATE,RDT.ROD_STATUS";


        /// <summary>
        /// Held as decimal, like the other ids. Together with ROM_TRANID it ties the group to the
        /// payment date subquery and to the CARDACCOUNT join.
        /// </summary>
        private decimal _PRV_ID;

        /// <summary>
        /// The payment date subquery matches this value against RPAD_ROMTRANID, not against a
        /// column also called ROM_TRANID.
        /// </summary>
        private decimal _ROM_TRANID;

        /// <summary>
        /// The receipt number is a grouping column, so it does not split an order's details any
        /// further than PRV_ID and ROM_TRANID already do.
        /// </summary>
        private decimal _ROM_RECEIPTNBR;

        /// <summary>
        /// Unlike the other three dates, this one is typed DateTime in both the constructor and
        /// Build. It gets no DBNull handling, so a null column has to be dealt with before the
        /// call.
        /// </summary>
        private DateTime _ROM_DATE;

        /// <summary>
        /// Holds the sum of ROD_AMOUNT over the group's detail rows. For example, two details of 10
        /// and 15.50 with the same status and effective date give 25.50.
        /// </summary>
        private decimal _AMOUNT;

        /// <summary>
        /// Holds the date of a debit ('D') provider account entry for this PRV_ID and ROM_TRANID.
        /// The subquery has no ORDER BY, so when several entries match, the query does not fix
        /// which date is returned. When none match, the value is MinValue.
        /// </summary>
        private DateTime _PAYMENTDATE;

        /// <summary>
        /// Comes from a LEFT JOIN on CARDACCOUNT, so a detail without a matching account row leaves
        /// this at MinValue. CAC_EFECTDATE is also in GROUP BY, so details with different effective
        /// dates become separate rows.
        /// </summary>
        private DateTime _RECHARGEDATE;

        /// <summary>
        /// A null memo date in the result is stored as MinValue, the same as the payment and
        /// recharge dates.
        /// </summary>
        private DateTime _ROM_MEMODATE;

        /// <summary>
        /// This is a grouping column. An order whose details are in two statuses yields two
        /// instances, each with its own AMOUNT.
        /// </summary>
        private string _ROD_STATUS;

        /// <summary>
        /// None of the setters call BuildRow. A value changed through a property reaches Row only
        /// when Build runs again.
        /// </summary>
        public decimal PRV_ID
        {
            get { return _PRV_ID; }
            set { _PRV_ID = value; }
        }

        public decimal ROM_TRANID
        {
            get { return _ROM_TRANID; }
            set { _ROM_TRANID = value; }
        }

        public decimal ROM_RECEIPTNBR
        {
            get { return _ROM_RECEIPTNBR; }
            set { _ROM_RECEIPTNBR = value; }
        }

        public DateTime ROM_DATE
        {
            get { return _ROM_DATE; }
            set { _ROM_DATE = value; }
        }

        public decimal AMOUNT
        {
            get { return _AMOUNT; }
            set { _AMOUNT = value; }
        }
        public DateTime PAYMENTDATE
        {
            get { return _PAYMENTDATE; }
            set { _PAYMENTDATE = value; }
        }

        public DateTime RECHARGEDATE
        {
            get { return _RECHARGEDATE; }
            set { _RECHARGEDATE = value; }
        }
        public DateTime ROM_MEMODATE
        {
            get { return _ROM_MEMODATE; }
            set { _ROM_MEMODATE = value; }
        }
        public string ROD_STATUS
        {
            get { return _ROD_STATUS; }
            set { _ROD_STATUS = value; }
        }
        /// <summary>
        /// The constructor order (memo date and status before amount) follows the query's column
        /// order, and Build takes a different order. Reordering either parameter list silently
        /// swaps values of the same type.
        /// </summary>
        public HistoryRechargePortal(decimal pPrv_id, decimal pRom_tranid, decimal pRom_receiptnbr, DateTime pRom_date, object pRom_Memo_Date, string pRodStatus, decimal pAmount, object pPaymentdate, object pRechargedate)
        {
            // Maps constructor order to Build order. The fifth constructor argument (memo date)
            // becomes Build's eighth, the sixth (status) its ninth, and the seventh (amount) its
            // fifth.
            this.Build(pPrv_id, pRom_tranid, pRom_receiptnbr, pRom_date, pAmount, pPaymentdate, pRechargedate, pRom_Memo_Date, pRodStatus);
        }

        /// <summary>
        /// Build can be called on an existing instance to reset every property and pass new values
        /// to BuildRow. The row values are read back from the properties, not from the arguments,
        /// so Row receives MinValue where a date argument was DBNull.
        /// </summary>
        public void Build(decimal pPrv_id, decimal pRom_tranid, decimal pRom_receiptnbr, DateTime pRom_date, decimal pAmount, object pPaymentdate, object pRechargedate, object pRom_Memo_Date, string pRodStatus)
        {
            // These assignments go through the properties, so each value the row array reads
            // afterward is the one just stored.
            PRV_ID = pPrv_id;
            ROM_TRANID = pRom_tranid;
            ROM_RECEIPTNBR = pRom_receiptnbr;
            // This value is stored as given. A MinValue here is a real argument, not a converted
            // null.
            ROM_DATE = pRom_date;
            // The amount is stored without rounding or a null check. The parameter is a decimal,
            // so the caller must already have converted the SUM column.
            AMOUNT = pAmount;
            // A DB null date becomes DateTime.MinValue, so readers must treat MinValue as "no
            // date" and not as a real date.
            PAYMENTDATE = (pPaymentdate == DBNull.Value) ? DateTime.MinValue : Convert.ToDateTime(pPaymentdate);
            // The comparison with DBNull.Value is a reference check against its single instance. A
            // C# null also ends as MinValue, because Convert.ToDateTime(null) returns it. A value
            // that is not a date and cannot be converted throws.
            RECHARGEDATE = (pRechargedate == DBNull.Value) ? DateTime.MinValue : Convert.ToDateTime(pRechargedate);
            // The memo date follows the same rule: DBNull or null gives MinValue, and any other
            // value goes through Convert.ToDateTime.
            ROM_MEMODATE = (pRom_Memo_Date == DBNull.Value) ? DateTime.MinValue : Convert.ToDateTime(pRom_Memo_Date);
            // The status is copied as is, with no DBNull check. The parameter is typed string, so
            // a DB null status must be turned into null or text by the caller.
            ROD_STATUS = pRodStatus;

            // The array order here is the row's column order and differs from the SQL column
            // order. Amount comes fifth here but seventh in the query.
            this.BuildRow(
                this.Row,
                new object[9] { 
                    this.PRV_ID,
                    this.ROM_TRANID,
                    this.ROM_RECEIPTNBR,
                    this.ROM_DATE,
                    this.AMOUNT,
                    this.PAYMENTDATE,
                    this.RECHARGEDATE,
                    this.ROM_MEMODATE,
                    this.ROD_STATUS 
                }
            );
        }
    }
}
