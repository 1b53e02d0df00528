/*
 * Reads per-order sums for a provider and settles an order's open adjustments. CONST_GetInfo lists
 * each order of the provider with ROM_RECSTAT 'A' that has at least one detail with RDT_ID 2. For
 * each order it returns the sum of those details as TOTAL, the sum of adjustments in status 'C' as
 * PAY and in status 'A' as NOTPAY. The constructor builds an object from the receipt number, date
 * and the three sums. PayDetailofOrder totals one order's 'A' adjustments, credits that amount to
 * the provider's account, then sets the adjusted rows to 'C' with the value Credit returned.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    public class RechargeProviderAdjustSum : Base.Object
    {
        /// <summary>
        /// The &gt;&gt;PRV_ID token is bound by the code that runs this query. A scalar SUM
        /// subquery over no matching rows yields NULL, which is why PAY and NOTPAY reach the
        /// constructor as object.
        /// </summary>
        public const string CONST_GetInfo = @"SELECT 
                                            	MT.PRV_ID,
	                                            MT.ROM_TRANID,
	                                            MT.ROM_SEQNBR,
                                                MT.ROM_RECEIPTNBR, 
                                                MT.ROM_DATE, 
                                           (SELECT SUM(ROD_AMOUNT) FROM RECHARGEORDERDT DT WHERE MT.PRV_ID = DT.PRV_ID AND MT.ROM_TRANID = DT.ROM_TRANID AND MT.ROM_SEQNBR = DT.ROM_SEQNBR AND DT.RDT_ID = 2 ) AS TOTAL,
                                           (SELECT SUM(RPAJ_AMOUNT) FROM RECHARGEPROVIDERADJUST DT WHERE MT.PRV_ID = DT.PRV_ID AND MT.ROM_TRANID = DT.ROM_TRANID AND MT.ROM_SEQNBR = DT.ROM_SEQNBR AND DT.RPAJ_STATUS = 'C') AS PAY,
                                           (SELECT SUM(RPAJ_AMOUNT) FROM RECHARGEPROVIDERADJUST DT WHERE MT.PRV_ID = DT.PRV_ID AND MT.ROM_TRANID = DT.ROM_TRANID AND MT.ROM_SEQNBR = DT.ROM_SEQNBR AND DT.RPAJ_STATUS = 'A' ) AS NOTPAY
                                       FROM RECHARGEORDERMT MT 
                                       WHERE PRV_ID = >>PRV_ID
                                            AND ROM_RECSTAT = 'A'
                                            AND (SELECT COUNT(1) 
                                                 FROM RECHARGEORDERDT DT 
                                                 WHERE MT.PRV_ID = DT.PRV_ID 
                                                    AND MT.ROM_TRANID = DT.ROM_TRANID 
                                                    AND MT.ROM_SEQNBR = DT.ROM_SEQNBR 
                                                    AND DT.RDT_ID = 2) > 0";

        /// <summary>
        /// Sums the amounts of adjustments still in status 'A' for the single order identified by
        /// provider, transaction and sequence number.
        /// </summary>
        private const string QUETY_SUM = "select sum(rpaj_amount) from rechargeprovideradjust dt where dt.prv_id = >>PRV_ID and dt.rom_tranid = >>ROM_TRANID and dt.rom_seqnbr = >>ROM_SEQNBR and dt.rpaj_status = 'A'";

        #region Properties

        private decimal _ROM_RECEIPTNBR;
        private DateTime _ROM_DATE;
        /// <summary>
        /// Declared nullable, but the constructor never leaves these three null.
        /// </summary>
        private decimal? _TOTAL;
        private decimal? _PAY;
        private decimal? _NOTPAY;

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

        public decimal? TOTAL
        {
            get { return _TOTAL; }
            set { _TOTAL = value; }
        }

        public decimal? PAY
        {
            get { return _PAY; }
            set { _PAY = value; }
        }

        public decimal? NOTPAY
        {
            get { return _NOTPAY; }
            set { _NOTPAY = value; }
        }

        #endregion

        /// <summary>
        /// Example: pPay = DBNull.Value and pNotpay = 12.5 give PAY = 0 and NOTPAY = 12.5, and a
        /// DBNull receipt number likewise becomes 0. pTotal is a plain decimal, so the caller has
        /// to turn a NULL TOTAL into a number before calling.
        /// </summary>
        public RechargeProviderAdjustSum(object pRom_receiptnbr, DateTime pRom_date, decimal pTotal, object pPay, object pNotpay)
        {
            _ROM_RECEIPTNBR = pRom_receiptnbr != System.DBNull.Value ? Convert.ToDecimal(pRom_receiptnbr) : 0;
            _ROM_DATE = pRom_date;
            _TOTAL = pTotal;
            _PAY = pPay == System.DBNull.Value ? 0 : Convert.ToDecimal(pPay);
            _NOTPAY = pNotpay == System.DBNull.Value ? 0 : Convert.ToDecimal(pNotpay);
        }

        public static void PayDetailofOrder(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNBR, string pREGUSER) 
        {
            SelectCommand sc = new SelectCommand(QUETY_SUM);
            sc.Fields.Add("PRV_ID", pPRV_ID, ItemType.Decimal);
            sc.Fields.Add("ROM_TRANID", pROM_TRANID, ItemType.Decimal);
            sc.Fields.Add("ROM_SEQNBR", pROM_SEQNBR, ItemType.Decimal);

            // ReturnScalar runs the sum on its own database handle, and the converted result
            // becomes the amount credited below.
            decimal value = Convert.ToDecimal(sc.ReturnScalar(DataBase.Instance.CreateDatabase()));

            RechargeProviderAccountMt c = new RechargeProviderAccountMt(pPRV_ID);
            // Credit posts the summed amount for the provider and returns a decimal, kept as
            // tranId and written to RPAD_TRANID in the update below.
            decimal tranId = c.Credit(value, pREGUSER, 1, 1, "Estorno Pedido", pROM_TRANID);

            // The update runs only after Credit has returned without throwing. It sets status 'C'
            // and records tranId on the rows matched by the condition below. Each of the three
            // steps opens its own database handle.
            UpdateCommand up = new UpdateCommand("rechargeprovideradjust");
            up.Fields.Add("RPAJ_STATUS", "C", ItemType.String);
            up.Fields.Add("RPAD_TRANID", tranId, ItemType.Decimal);
            up.Condition = " where PRV_ID = <<PRV_ID and ROM_TRANID= <<ROM_TRANID";
            up.Conditions.Add("PRV_ID", pPRV_ID, ItemType.Decimal);
            up.Conditions.Add("ROM_TRANID", pROM_TRANID, ItemType.Decimal);

            up.Execute(DataBase.Instance.CreateDatabase());
        }
    }
}
