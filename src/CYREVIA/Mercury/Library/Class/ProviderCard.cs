/*
 * Shapes one row of a card lookup and carries the SQL text for it: active users with their cards
 * and, for one provider, any active recharge info and active staff name. The constructor takes the
 * eight selected columns in select order. A base query ends inside its WHERE clause, and each
 * variant appends further AND conditions. Each public CONST_ string then adds a {0} slot and ORDER
 * BY CRD_SNR, and SelectType names the five variants by the same suffixes. ReturnDesignType builds
 * an AND fragment that fits that slot.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe que contem os dados de um cartao de usuario consultado por um provider.
    /// </summary>
    public class ProviderCard
    {
        #region Const
        /// <summary>
        /// Each CONST_ query is its QUERY_ counterpart plus a {0} slot placed after the last WHERE
        /// condition and before the ordering, so string.Format can put an AND fragment such as
        /// ReturnDesignType's there.
        /// </summary>
        public const string CONST_Get_Info = QUERY_Get_Info + "\r\n                                                {0}\r\n                                                ORDER BY CRD_SNR";

        public const string CONST_Get_Info_Associate = QUERY_Get_Info_Associate + "\r\n                                                {0}\r\n                                                ORDER BY CRD_SNR";

        public const string CONST_Get_Info_Unassociate = QUERY_Get_Info_Unassociate + "\r\n                                                {0}\r\n                                                ORDER BY CRD_SNR";

        public const string CONST_Get_Info_NotInHotListAndInactive = QUERY_Get_Info_NotInHotListAndInactive + "\r\n                                                {0}\r\n                                                ORDER BY CRD_SNR";

        public const string CONST_Get_Info_NotInHotListAndInactive_Unassociated = QUERY_Get_Info_NotInHotListAndInactive_Unassociated + "\r\n                                                    {0} \r\n                                                ORDER BY CRD_SNR";
        #endregion

        #region "Query .Net"

        /// <summary>
        /// Base lookup: active users with at least one active USERDOCUMENTS row of DT_ID 6 or 8
        /// whose number equals &gt;&gt;USRDOC_NUMBER, where &gt;&gt;PRV_ID and
        /// &gt;&gt;USRDOC_NUMBER are named parameters. Recharge and staff are LEFT JOINs, so a user
        /// with no active RECHARGEINFO row for &gt;&gt;PRV_ID still appears with null RI_ID and
        /// RISTF_NAME. A card repeats once for each active staff row matched.
        /// </summary>
        private const string QUERY_Get_Info = "SELECT USERS.USR_ID,\r\n                                                    CARDSXUSERS.CD_ID,\r\n                                                    CARDSXUSERS.ISS_ID, \r\n                                                    CARDSXUSERS.CRD_SNR, \r\n                                                    USERS.USR_NAME,\r\n                                                    CARDSXUSERS.CRDUSR_STATUS,\r\n                                                    RECHARGEINFO.RI_ID,\r\n                                                    RECHARGEINFOSTAFFS.RISTF_NAME\r\n                                                FROM USERS  \r\n                                                JOIN CARDSXUSERS \r\n                                                    ON USERS.USR_ID = CARDSXUSERS.USR_ID\r\n\t\t\t\t                                LEFT JOIN RECHARGEINFO \r\n                                                    ON RECHARGEINFO.USR_ID = USERS.USR_ID \r\n                                                        AND RECHARGEINFO.RI_STATUS = 'A' \r\n                                                        AND RECHARGEINFO.PRV_ID = >>PRV_ID \r\n                                                LEFT JOIN RECHARGEINFOSTAFFS \r\n                                                    ON RECHARGEINFOSTAFFS.RI_ID = RECHARGEINFO.RI_ID \r\n                                                        AND RISTF_STATUS = 'A'\r\n                                                WHERE USERS.USR_STATUS = 'A'\r\n\t\t\t\t                                    AND (SELECT COUNT(1) \r\n                                                         FROM USERDOCUMENTS \r\n                                                         WHERE DT_ID IN (6,8) \r\n                                                            AND USERDOCUMENTS.USR_ID = USERS.USR_ID \r\n                                                            AND USRDOC_NUMBER = >>USRDOC_NUMBER \r\n                                                            AND USRDOC_STATUS = 'A') >= 1 ";

        /// <summary>
        /// Keeps rows whose matched recharge row has RI_TEMP 0; for a user with no matched row
        /// RI_TEMP is null, so RI_TEMP = 0 is not true for them.
        /// </summary>
        private const string QUERY_Get_Info_Associate = QUERY_Get_Info + "\r\n                                                            AND (RECHARGEINFO.RI_TEMP = 0 OR (RECHARGEINFO.RI_TEMP = 1 and RECHARGEINFO.USR_ID is null))";

        /// <summary>
        /// Keeps users with no active recharge row for the provider (RI_ID null) or whose row has
        /// RI_TEMP 1.
        /// </summary>
        private const string QUERY_Get_Info_Unassociate = QUERY_Get_Info + "\r\n                                                            AND (RECHARGEINFO.RI_ID is null or RECHARGEINFO.RI_TEMP = 1) ";

        /// <summary>
        /// Drops cards whose CARDSXUSERS status is 'H' or 'I'.
        /// </summary>
        private const string QUERY_Get_Info_NotInHotListAndInactive = QUERY_Get_Info + "\r\n                                                            AND CARDSXUSERS.crdusr_status not in ('H','I') ";

        /// <summary>
        /// Stacks the unassociated condition on the status filter, so both must hold for a row to
        /// be returned.
        /// </summary>
        private const string QUERY_Get_Info_NotInHotListAndInactive_Unassociated = QUERY_Get_Info_NotInHotListAndInactive + "\r\n                                                            AND (RECHARGEINFO.RI_ID is null or RECHARGEINFO.RI_TEMP = 1) ";

        #endregion

        #region Private
        /// <summary>
        /// With the empty constructor the decimal fields stay 0 and the string fields stay null
        /// until set.
        /// </summary>
        private decimal _CD_ID;
        private decimal _ISS_ID;
        private decimal _CRD_SNR;
        private string _USR_NAME;
        private string _CRD_STATUS;
        private decimal _USR_ID;
        private decimal _RI_ID;
        private string _RISTF_NAME;
        #endregion

        #region Properties

        /// <summary>
        /// Campo USR_ID
        /// </summary>
        public decimal USR_ID
        {
            get { return _USR_ID; }
            set { _USR_ID = value; }
        }

        /// <summary>
        /// Campo CD_ID
        /// </summary>
        public decimal CD_ID
        {
            get { return _CD_ID; }
            set { _CD_ID = value; }
        }

        /// <summary>
        /// Campo ISS_ID
        /// </summary>
        public decimal ISS_ID
        {
            get { return _ISS_ID; }
            set { _ISS_ID = value; }
        }

        /// <summary>
        /// Campo CRD_SNR
        /// </summary>
        public decimal CRD_SNR
        {
            get { return _CRD_SNR; }
            set { _CRD_SNR = value; }
        }

        /// <summary>
        /// Campo USR_NAME
        /// </summary>
        public string USR_NAME
        {
            get { return _USR_NAME; }
            set { _USR_NAME = value; }
        }

        /// <summary>
        /// Campo CRD_STATUS
        /// </summary>
        public string CRD_STATUS
        {
            get { return _CRD_STATUS; }
            set { _CRD_STATUS = value; }
        }

        /// <summary>
        /// Campo RI_ID
        /// </summary>
        public decimal RI_ID
        {
            get { return _RI_ID; }
            set { _RI_ID = value; }
        }

        /// <summary>
        /// Campo RISTF_NAME
        /// </summary>
        public string RISTF_NAME
        {
            get { return _RISTF_NAME; }
            set { _RISTF_NAME = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Construtor vazio da Classe
        /// </summary>
        public ProviderCard()
        {
        }

        /// <summary>
        /// Construtor da Classe ProviderCard
        /// </summary>
        public ProviderCard(decimal pUsr_id, decimal pCd_id, decimal pIss_id, decimal pCrd_snr, string pUsr_name, string pCrd_status, object pRi_id, object pRistf_name)
        {
            _USR_ID = pUsr_id;
            _CD_ID = pCd_id;
            _ISS_ID = pIss_id;
            _CRD_SNR = pCrd_snr;
            _USR_NAME = pUsr_name;
            _CRD_STATUS = pCrd_status;
            // RI_ID and RISTF_NAME come from the LEFT JOINs and arrive as DBNull when nothing
            // matched. They become 0 and an empty string, so a user with no active recharge row
            // for the provider reads as RI_ID 0 and RISTF_NAME "".
            _RI_ID = pRi_id != DBNull.Value ? Convert.ToDecimal(pRi_id) : 0;
            _RISTF_NAME = pRistf_name != DBNull.Value ? pRistf_name.ToString() : "";
        }

        #endregion

        #region Functions

        /// <summary>
        /// Retorna o filtro dos tipos de cartao aceitos.
        /// </summary>
        public static string ReturnDesignType()
        {
            // The setting text goes into the IN list unchanged: if it returns 1,2 the result is
            // "AND CARDSXUSERS.CD_ID IN (1,2) ", and the trailing space keeps it apart from the
            // text that follows.
            return "AND CARDSXUSERS.CD_ID IN (" + Settings.ReturnSPValue("SUPPCDIDRECHARGEINFO", "VTWEB") + ") ";
        }

        #endregion

        #region Enums

        /// <summary>
        ///   Enum do Método
        /// </summary>
        public enum SelectType
        {
            /// <summary>
            /// Each member has the same suffix as one CONST_ query, five in all.
            /// </summary>
            Get_Info,
            Get_Info_Associate,
            Get_Info_Unassociate,
            Get_Info_NotInHotListAndInactive,
            Get_Info_NotInHotListAndInactive_Unassociated
        }

        /// <summary>
        /// All is 1, so NotInHotList is 2 and NotInHotListAndInactive is 3. default(TypeOfCard) is
        /// 0, which names no member; TypeOfCardCollection below numbers the same way.
        /// </summary>
        public enum TypeOfCard
        {
            All = 1,
            NotInHotList,
            NotInHotListAndInactive
        }

        public enum TypeOfCardCollection
        {
            All = 1,
            Associate,
            Unassociate
        }

        #endregion
    }
}
