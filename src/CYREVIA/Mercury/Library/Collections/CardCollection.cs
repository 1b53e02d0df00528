/*
 * Builds the SQL for cards tied either to a user or to a provider and hands it to the base
 * constructor with the Card type. The query is passed as separate pieces, with the key value as
 * the last argument. The user overload reads only the card key columns from CARDSXUSERS for one
 * USR_ID. The provider overload joins each card with its design, type and issuer. Through LEFT
 * JOINs it also reaches an active hot list entry and its reason, the owning user, and that user's
 * recharge info.
 */
using System;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Cria uma Collection de Card referente a um determinado usuário
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:26
    /// </history>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class CardCollection : CollectionBase
    {

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="user">Front Office</param>
        /// <history>
        /// criado em: 07/05/2008
        /// </history>
        public CardCollection(CYREVIA.Mercury.Library.Class.User user): base(typeof(CYREVIA.Mercury.Library.Class.Card),
            "SELECT ISS_ID, CD_ID, CRD_SNR FROM CARDSXUSERS WHERE USR_ID=", user.USR_ID)
        {
        }

        /// <summary>
        /// The hot list condition hls_status = 'A' sits in the join, so cards with no active entry
        /// still appear with empty hot list columns. The final WHERE on RECHARGEINFO.PRV_ID drops
        /// rows whose left-joined recharge info is absent, so a card with no user, or a user with
        /// no recharge info, never appears. A user with several recharge info rows for this
        /// provider yields one row per such row. pProvider.PRV_ID is read before the base
        /// constructor runs, so a null provider throws NullReferenceException.
        /// </summary>
        public CardCollection(CYREVIA.Mercury.Library.Class.Provider pProvider)
            : base(typeof(CYREVIA.Mercury.Library.Class.Card), 
                        "SELECT CRD_REGDATE,",
                        "CRD_REGUSER,",
                        "CRD_SNR,",
                        "CRD_STATUS,",
                        "CRD_INTSNR,",
                        "CD_DESC,",
                        "iss_id,",
                        "RI_ID,",
                        "CTY_ID,",
                        "CTY_SECTORQTY,",
                        "CTY_BLOCKSIZE,",
                        "CTY_BLOCKSPERSECTOR,",
                        "CTY_DESC,",
                        "USR_ID,",
                        "HLR_ID,",
                        "HLS_DATE,",
                        "HLR_DESC,",
                        "HLS_DETECTDATE ,",
                        "CD_ID,",
                        "ISS_DESCSHORT,",
                        "ISS_REGDATE,",
                        "ISS_REGUSER,",
                        "ISS_STATUS,",
                        "ISS_DESCLONG,",
                        "ISS_KEY_STR,",
                        "ISS_KEY_ID ",
                        "FROM Cards ",
                        "LEFT JOIN hotlistsingle ON (cards.iss_id = hotlistsingle.iss_id ",
                        "AND cards.Cd_id = hotlistsingle.cd_id ",
                        "AND cards.crd_snr = hotlistsingle.crd_snr ",
                        "AND hotlistsingle.hls_status = 'A')\t\t\t",
                        "INNER JOIN carddesign ON (cards.cd_id = carddesign.cd_id)",
                        "INNER JOIN cardtypes ON (cards.cty_id = cardtypes.cty_id)",
                        "INNER JOIN issuers ON (cards.iss_id = issuers.iss_id)",
                        "LEFT JOIN cardsxusers ON (cards.iss_id = cardsxusers.iss_id AND cards.Cd_id = cardsxusers.cd_id AND cards.crd_snr = cardsxusers.crd_snr)",
                        "LEFT JOIN rechargeinfo ON (cardsxusers.USR_ID = rechargeinfo.USR_ID)",
                        "LEFT JOIN hotlistreason ON (hotlistsingle.hlr_id = hotlistreason.hlr_id)",
                        "WHERE RECHARGEINFO.PRV_ID = ", pProvider.PRV_ID
                )
        {

        }

    }
}
