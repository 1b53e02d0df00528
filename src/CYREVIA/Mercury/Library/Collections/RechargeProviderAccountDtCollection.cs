using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de RechargeProviderAccountDt 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class RechargeProviderAccountDtCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="pProvider"></param>
        public RechargeProviderAccountDtCollection(Provider pProvider)
            : base(typeof(RechargeProviderAccountDt)
                   , "SELECT RECHARGEPROVIDERACCOUNTDT.PRV_ID, RPAD_TRANID, RPAD_DC, RPAD_AMOUNT, RPAD_DATE, RPAD_ROMTRANID, RPAD_REGDATE,RPAD_REGUSER, RECHARGEORDERMT.ROM_RECEIPTNBR "
                   + "\t\t\tFROM RECHARGEPROVIDERACCOUNTDT "
                   + "            LEFT JOIN RECHARGEORDERMT ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID"
                   + "            AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID"
                   + "            AND RECHARGEORDERMT.ROM_RECSTAT = 'A'"
                   + "            WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = ", pProvider.PRV_ID, " ORDER BY RPAD_DATE DESC,RPAD_TRANID DESC ") { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="pProviderID"></param>
        public RechargeProviderAccountDtCollection(Decimal pProviderID)
            : base(typeof(RechargeProviderAccountDt)
                   , "SELECT RECHARGEPROVIDERACCOUNTDT.PRV_ID, RPAD_TRANID, RPAD_DC, RPAD_AMOUNT, RPAD_DATE, RPAD_ROMTRANID, RPAD_REGDATE,RPAD_REGUSER, RECHARGEORDERMT.ROM_RECEIPTNBR "
                   + "\t\t\tFROM RECHARGEPROVIDERACCOUNTDT "
                   + "            LEFT JOIN RECHARGEORDERMT ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID"
                   + "            AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID"
                   + "            AND RECHARGEORDERMT.ROM_RECSTAT = 'A'"
                   + "            WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = ", pProviderID, " ORDER BY RPAD_DATE DESC,RPAD_TRANID DESC ") { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="pProvider"></param>
        public RechargeProviderAccountDtCollection(Provider pProvider, Decimal pRPAD_ROMTRANID)
            : base(typeof(RechargeProviderAccountDt)
                   , "SELECT RECHARGEPROVIDERACCOUNTDT.PRV_ID, RPAD_TRANID, RPAD_DC, RPAD_AMOUNT, RPAD_DATE, RPAD_ROMTRANID, RPAD_REGDATE,RPAD_REGUSER, RECHARGEORDERMT.ROM_RECEIPTNBR "
                   + "\t\t\tFROM RECHARGEPROVIDERACCOUNTDT "
                   + "            LEFT JOIN RECHARGEORDERMT ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID"
                   + "            AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID"
                   + "            AND RECHARGEORDERMT.ROM_RECSTAT = 'A'"
                   + "            WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = ", pProvider.PRV_ID, " AND RPAD_ROMTRANID = " + pRPAD_ROMTRANID + " ORDER BY RPAD_DATE DESC,RPAD_TRANID DESC ") { }
        /// <summary>
        ///     Constructor paramterized 
        /// </summary>
        public RechargeProviderAccountDtCollection(Provider pProvider, Int32 pNumerOfReg, Int32 pPage)
            : base(typeof(RechargeProviderAccountDt),
                    pNumerOfReg,
                    pPage,
                    "SELECT RECHARGEPROVIDERACCOUNTDT.PRV_ID, RPAD_TRANID, RPAD_DC, RPAD_AMOUNT, RPAD_DATE, RPAD_ROMTRANID, RPAD_REGDATE,RPAD_REGUSER, RECHARGEORDERMT.ROM_RECEIPTNBR "
                   + "\t\t\tFROM RECHARGEPROVIDERACCOUNTDT "
                   + "            LEFT JOIN RECHARGEORDERMT ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID"
                   + "            AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID"
                   + "            AND RECHARGEORDERMT.ROM_RECSTAT = 'A'"
                   + "            WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = ", pProvider.PRV_ID, " ORDER BY RPAD_DATE DESC,RPAD_TRANID DESC ") { }

        /// <summary>
        ///     Constructor paramterized 
        /// </summary>
        public RechargeProviderAccountDtCollection(Provider pProvider, Int32 pNumerOfReg, Int32 pPage, Boolean pFake)
            : base(typeof(RechargeProviderAccountDt),
                    pNumerOfReg,
                    pPage, @"SELECT RECHARGEPROVIDERACCOUNTDT.PRV_ID, RPAD_TRANID, RPAD_DC, RPAD_AMOUNT, RPAD_DATE, RPAD_ROMTRANID, 
            RPAD_REGDATE,RPAD_REGUSER, RECHARGEORDERMT.ROM_RECEIPTNBR, RPPD_DATA,
            (SELECT PD_DESC FROM PAYMENTDETAILS WHERE PD_CODE = RECHARGEPROVIDERPAYMENTDETAILS.PD_CODE) AS PD_DESC,
            (SELECT PM_DESC FROM PAYMENTMODES WHERE PM_CODE = RECHARGEPROVIDERPAYMENTDETAILS.PM_CODE) AS PM_DESC
            FROM RECHARGEPROVIDERACCOUNTDT 
            LEFT JOIN RECHARGEORDERMT 
                    ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID
                        AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID
                        AND RECHARGEORDERMT.ROM_RECSTAT = 'A'
            LEFT JOIN RECHARGEPROVIDERPAYMENTDETAILS
                    ON RECHARGEPROVIDERACCOUNTDT.PRV_ID = RECHARGEPROVIDERPAYMENTDETAILS.PRV_ID
                        AND RECHARGEPROVIDERACCOUNTDT.RPAD_TRANID = RECHARGEPROVIDERPAYMENTDETAILS.RPAD_TRANID
            WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = ", pProvider.PRV_ID, " ORDER BY RPAD_DATE DESC,RPAD_TRANID DESC ") { }

        /// <summary>
        ///     Constructor paramterized 
        /// </summary>
        public RechargeProviderAccountDtCollection(Decimal pProviderID, Int32 pNumerOfReg, Int32 pPage)
            : base(typeof(RechargeProviderAccountDt),
                    pNumerOfReg,
                    pPage,
                    "SELECT RECHARGEPROVIDERACCOUNTDT.PRV_ID, RPAD_TRANID, RPAD_DC, RPAD_AMOUNT, RPAD_DATE, RPAD_ROMTRANID, RPAD_REGDATE,RPAD_REGUSER, RECHARGEORDERMT.ROM_RECEIPTNBR "
                   + "\t\t\tFROM RECHARGEPROVIDERACCOUNTDT "
                   + "            LEFT JOIN RECHARGEORDERMT ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID"
                   + "            AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID"
                   + "            AND RECHARGEORDERMT.ROM_RECSTAT = 'A'"
                   + "            WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = ", pProviderID, " ORDER BY RPAD_DATE DESC,RPAD_TRANID DESC ") { }

    }
}
