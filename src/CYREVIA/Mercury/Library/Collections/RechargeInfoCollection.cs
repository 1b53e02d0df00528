/*
 * Builds paged lists of a provider's beneficiaries from one SQL template. Query fills the template
 * with the provider id and with either a per-card balance subquery or NULL. Each public Get method
 * then appends its own conditions and the caller's filter. It hands the text to the private
 * constructor, which passes it to the base class with RechargeInfo as the row type. The Get
 * methods use no instance state, and each returns a new collection.
 */
using System;
using System.Globalization;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// A provider's beneficiaries (RECHARGEINFO with its RECHARGEINFOSTAFFS row), one page at a
    /// time, each with its current card (CARDSXRECHARGEINFO without end date). The columns follow
    /// the RechargeInfo constructor that ends in pCARD_BALANCE. Callers' filters use the table
    /// names RECHARGEINFO, RECHARGEINFOSTAFFS and CARDS, and may end in an ORDER BY.
    /// </summary>
    [Serializable]
    public sealed class RechargeInfoCollection : CollectionBase
    {
        /// <summary>
        /// {0} takes the balance expression and {1} the provider id. The text ends inside the WHERE
        /// clause followed by a space, so appended text must start with AND or ORDER BY. The LEFT
        /// JOINs keep beneficiaries without a current card, with null card columns. NUMBEROFCARDS
        /// counts all their card links, ended ones included.
        /// </summary>
        private const string QUERYRECHARGEINFO = @"SELECT RECHARGEINFO.RI_ID, RECHARGEINFO.RI_STATUS, RECHARGEINFO.RI_REGDATE, RECHARGEINFO.RI_REGUSER,
                   RECHARGEINFOSTAFFS.RISTF_NAME, RECHARGEINFOSTAFFS.RISTF_NAMEMOTHER, RECHARGEINFOSTAFFS.RISTF_DOCNBR, RECHARGEINFOSTAFFS.RISTF_HRID,
                   RECHARGEINFO.PRV_ID, RECHARGEINFO.RI_QTYPERDAY, RECHARGEINFOSTAFFS.RISTF_BIRTHDATE, RECHARGEINFOSTAFFS.RISTF_ID,
                   CARDSXRECHARGEINFO.CRD_SNR, CARDSXRECHARGEINFO.ISS_ID, CARDSXRECHARGEINFO.CD_ID, RECHARGEINFOSTAFFS.DT_ID,
                   RECHARGEINFOSTAFFS.PRVGRP_SEQNBR, PROVIDERGROUPS.PRVGRP_DESC, RECHARGEINFO.USR_ID, RECHARGEINFO.UT_ID, CARDS.CRD_STATUS CARD_STATUS,
                   RECHARGEINFOSTAFFS.RISTF_ST_CODE, RECHARGEINFOSTAFFS.RISTF_ADDRESS, RECHARGEINFOSTAFFS.RISTF_ADDNBR, RECHARGEINFOSTAFFS.RISTF_ADDCOMP,
                   RECHARGEINFOSTAFFS.RISTF_DISTRICT, RECHARGEINFOSTAFFS.RISTF_CITY, RECHARGEINFOSTAFFS.RISTF_ZIP, RECHARGEINFOSTAFFS.DT_ID2,
                   RECHARGEINFOSTAFFS.RISTF_DOCNBR2,
                   (SELECT COUNT(1) FROM CARDSXRECHARGEINFO CRI WHERE CRI.RI_ID = RECHARGEINFO.RI_ID) NUMBEROFCARDS,
                   RECHARGEINFO.RDT_ID, RECHARGEINFOSTAFFS.RISTF_EMAIL, RECHARGEINFOSTAFFS.RISTF_TEL_AREACODE, RECHARGEINFOSTAFFS.RISTF_TEL_NUMBER,
                   RECHARGEINFOSTAFFS.RISTF_GENDER, RECHARGEINFOSTAFFS.FG_ID, RECHARGEINFOSTAFFS.SC_ID, {0} CARD_BALANCE
              FROM RECHARGEINFO
             INNER JOIN RECHARGEINFOSTAFFS ON RECHARGEINFOSTAFFS.RI_ID = RECHARGEINFO.RI_ID
              LEFT JOIN PROVIDERGROUPS ON PROVIDERGROUPS.PRV_ID = RECHARGEINFOSTAFFS.PRV_ID AND PROVIDERGROUPS.PRVGRP_SEQNBR = RECHARGEINFOSTAFFS.PRVGRP_SEQNBR
              LEFT JOIN CARDSXRECHARGEINFO ON CARDSXRECHARGEINFO.RI_ID = RECHARGEINFO.RI_ID AND CARDSXRECHARGEINFO.CRI_DT_END IS NULL
              LEFT JOIN CARDS ON CARDS.ISS_ID = CARDSXRECHARGEINFO.ISS_ID AND CARDS.CD_ID = CARDSXRECHARGEINFO.CD_ID AND CARDS.CRD_SNR = CARDSXRECHARGEINFO.CRD_SNR
             WHERE RECHARGEINFO.PRV_ID = {1} ";

        /// <summary>
        /// Balance of the card on one application, when pApplicationCardBalance names one.
        /// </summary>
        private const string QUERYCARDBALANCE = @"(SELECT SUM(NVL(CB.CB_PURSEAVALUE, 0)) FROM CARDBALANCE CB
                     WHERE CB.ISS_ID = CARDSXRECHARGEINFO.ISS_ID AND CB.CD_ID = CARDSXRECHARGEINFO.CD_ID
                       AND CB.CRD_SNR = CARDSXRECHARGEINFO.CRD_SNR AND CB.APP_ID = {0})";

        /// <summary>
        /// Gives callers an instance on which to call the Get methods.
        /// </summary>
        public RechargeInfoCollection()
        { }

        /// <summary>
        /// The base takes the count before the page, the reverse of this constructor's parameter
        /// order.
        /// </summary>
        private RechargeInfoCollection(int pPage, int pNumberOfRegs, string pQuery)
            : base(typeof(RechargeInfo), pNumberOfRegs, pPage, pQuery)
        { }

        private static string Query(Provider pProvider, string pApplicationCardBalance)
        {
            decimal appId;
            // Only an integer string (optional sign and surrounding spaces, invariant culture)
            // selects the balance subquery. For example, "7" gives APP_ID = 7, while empty, null
            // or "7.5" leave CARD_BALANCE as NULL.
            string balance = decimal.TryParse(pApplicationCardBalance, NumberStyles.Integer, CultureInfo.InvariantCulture, out appId)
                ? string.Format(CultureInfo.InvariantCulture, QUERYCARDBALANCE, appId)
                : "NULL";
            // Invariant culture formats both arguments without the current culture's digit or
            // separator conventions.
            return string.Format(CultureInfo.InvariantCulture, QUERYRECHARGEINFO, balance, pProvider.PRV_ID);
        }

        public RechargeInfoCollection GetRechargeInfoCollection_v1(Provider pProvider, int pPage, int pNumberOfRegs, string pFilter)
        {
            // Without an application id, the CARD_BALANCE column is NULL.
            return GetRechargeInfoCollection_v1(pProvider, pPage, pNumberOfRegs, pFilter, string.Empty);
        }

        public RechargeInfoCollection GetRechargeInfoCollection_v1(Provider pProvider, int pPage, int pNumberOfRegs, string pFilter, string pApplicationCardBalance)
        {
            return new RechargeInfoCollection(pPage, pNumberOfRegs, Query(pProvider, pApplicationCardBalance) + pFilter);
        }

        /// <summary>
        /// Only beneficiaries whose current card has one of the statuses in pCardStatusFilter, a
        /// list of quoted codes such as 'A','B'.
        /// </summary>
        public RechargeInfoCollection GetRechargeInfoCollection_v2(Provider pProvider, int pPage, int pNumberOfRegs, string pFilter, string pCardStatusFilter)
        {
            return GetRechargeInfoCollection_v2(pProvider, pPage, pNumberOfRegs, pFilter, pCardStatusFilter, string.Empty);
        }

        public RechargeInfoCollection GetRechargeInfoCollection_v2(Provider pProvider, int pPage, int pNumberOfRegs, string pFilter, string pCardStatusFilter, string pApplicationCardBalance)
        {
            // pCardStatusFilter must list at least one code. A beneficiary without a current card
            // has a null CRD_STATUS, so it drops out here too.
            return new RechargeInfoCollection(pPage, pNumberOfRegs, Query(pProvider, pApplicationCardBalance) + " AND CARDS.CRD_STATUS IN (" + pCardStatusFilter + ") " + pFilter);
        }

        /// <summary>
        /// Only beneficiaries that have a current card.
        /// </summary>
        public RechargeInfoCollection GetRechargeInfoCollection_v3(Provider pProvider, int pPage, int pNumberOfRegs, string pFilter, string pApplicationCardBalance)
        {
            // Removes the rows that the LEFT JOIN left without a current card.
            return new RechargeInfoCollection(pPage, pNumberOfRegs, Query(pProvider, pApplicationCardBalance) + " AND CARDSXRECHARGEINFO.CRD_SNR IS NOT NULL " + pFilter);
        }
    }
}
