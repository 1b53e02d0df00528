/*
 * Builds, via string.Format, the SQL for the recharge orders that contain one card for one
 * provider, passed to the base constructor with the CardXOrders type and page arguments. The card
 * key comes from the Card's Issuer, Design and CRD_SNR. CARDSXUSERS joins the order detail by card
 * key, the detail joins its header by transaction id, sequence number and provider, and the header
 * joins PROVIDERS. The ROM_RECSTAT = 'A' condition sits in that inner join, which drops inactive
 * orders.
 */
using System;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Cria uma Collection de cartões usados pelo Web Service Provedor, obtendo os principais dados sobre os cartões
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:18
    /// </history>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class CardXOrdersCollection : CollectionBase
    {
        /// <summary>
        /// Placeholders {0} to {3} receive PRV_ID, ISS_ID, CD_ID and CRD_SNR in that order; for
        /// example, 5, 1, 2 and 300 give RECHARGEORDERDT.PRV_ID = 5 and CARDSXUSERS.CRD_SNR = 300.
        /// Rows sort by the card key, then by ROM_TRANID descending, so the highest transaction id
        /// comes first. A null card, Issuer or Design throws NullReferenceException before any
        /// query text exists.
        /// </summary>
        public CardXOrdersCollection(
            CYREVIA.Mercury.Library.Class.Card card,
            decimal PRV_ID, int Page, int NumberOfRegs
            ): base(typeof(CYREVIA.Mercury.Library.Class.CardXOrders), NumberOfRegs, Page,string.Format("SELECT \r\n            CARDSXUSERS.ISS_ID,\r\n            CARDSXUSERS.CD_ID,\r\n            CARDSXUSERS.CRD_SNR,\r\n            RECHARGEORDERDT.ROM_TRANID,\r\n            RECHARGEORDERDT.ROD_AMOUNT, \r\n            RECHARGEORDERMT.ROM_STATUS, \r\n            PROVIDERS.PRV_ID, \r\n            PROVIDERS.PRV_DESC,\r\n            RECHARGEORDERMT.ROM_RECEIPTNBR ,\r\n            RECHARGEORDERDT.ROD_STATUS\r\n            FROM CARDSXUSERS \r\n            INNER JOIN RECHARGEORDERDT  \r\n            ON CARDSXUSERS.ISS_ID = RECHARGEORDERDT.ISS_ID\r\n            AND CARDSXUSERS.CD_ID = RECHARGEORDERDT.CD_ID\r\n            AND CARDSXUSERS.CRD_SNR = RECHARGEORDERDT.CRD_SNR\r\n            INNER JOIN RECHARGEORDERMT\r\n            ON RECHARGEORDERDT.ROM_TRANID = RECHARGEORDERMT.ROM_TRANID\r\n            AND RECHARGEORDERDT.ROM_SEQNBR = RECHARGEORDERMT.ROM_SEQNBR\r\n            AND RECHARGEORDERDT.PRV_ID = RECHARGEORDERMT.PRV_ID\r\n            INNER JOIN PROVIDERS \r\n            ON RECHARGEORDERDT.PRV_ID = PROVIDERS.PRV_ID \r\n            AND RECHARGEORDERMT.ROM_RECSTAT = 'A'  \r\n            WHERE 1=1  \r\n            AND RECHARGEORDERDT.PRV_ID = {0} \r\n            AND CARDSXUSERS.ISS_ID = {1} \r\n            AND CARDSXUSERS.CD_ID = {2} \r\n            AND CARDSXUSERS.CRD_SNR = {3} \r\n            ORDER BY CARDSXUSERS.ISS_ID, CARDSXUSERS.CD_ID, CARDSXUSERS.CRD_SNR,RECHARGEORDERDT.ROM_TRANID DESC",
                        PRV_ID, card.Issuer.ISS_ID, card.Design.CD_ID, card.CRD_SNR)
            )
        { }

        /// <summary>
        /// This overload also selects ROM_DATE and inserts Filter after the CRD_SNR condition, so
        /// Filter must be empty or start with AND. Filter becomes part of the format string before
        /// string.Format runs, so braces in it are read as format items, and an unmatched brace
        /// throws FormatException.
        /// </summary>
        public CardXOrdersCollection(
            CYREVIA.Mercury.Library.Class.Card card,
            decimal PRV_ID, int Page, int NumberOfRegs, string Filter
            )
            : base(typeof(CYREVIA.Mercury.Library.Class.CardXOrders), NumberOfRegs, Page, string.Format("SELECT \r\n            CARDSXUSERS.ISS_ID,\r\n            CARDSXUSERS.CD_ID,\r\n            CARDSXUSERS.CRD_SNR,\r\n            RECHARGEORDERDT.ROM_TRANID,\r\n            RECHARGEORDERDT.ROD_AMOUNT, \r\n            RECHARGEORDERMT.ROM_STATUS, \r\n            PROVIDERS.PRV_ID, \r\n            PROVIDERS.PRV_DESC,\r\n            RECHARGEORDERMT.ROM_RECEIPTNBR ,\r\n            RECHARGEORDERMT.ROM_DATE ,\r\n            RECHARGEORDERDT.ROD_STATUS\r\n            FROM CARDSXUSERS \r\n            INNER JOIN RECHARGEORDERDT  \r\n            ON CARDSXUSERS.ISS_ID = RECHARGEORDERDT.ISS_ID\r\n            AND CARDSXUSERS.CD_ID = RECHARGEORDERDT.CD_ID\r\n            AND CARDSXUSERS.CRD_SNR = RECHARGEORDERDT.CRD_SNR\r\n            INNER JOIN RECHARGEORDERMT\r\n            ON RECHARGEORDERDT.ROM_TRANID = RECHARGEORDERMT.ROM_TRANID\r\n            AND RECHARGEORDERDT.ROM_SEQNBR = RECHARGEORDERMT.ROM_SEQNBR\r\n            AND RECHARGEORDERDT.PRV_ID = RECHARGEORDERMT.PRV_ID\r\n            INNER JOIN PROVIDERS \r\n            ON RECHARGEORDERDT.PRV_ID = PROVIDERS.PRV_ID \r\n            AND RECHARGEORDERMT.ROM_RECSTAT = 'A'  \r\n            WHERE 1=1  \r\n            AND RECHARGEORDERDT.PRV_ID = {0} \r\n            AND CARDSXUSERS.ISS_ID = {1} \r\n            AND CARDSXUSERS.CD_ID = {2} \r\n            AND CARDSXUSERS.CRD_SNR = {3}\r\n            " + Filter +
                        "\r\n            ORDER BY CARDSXUSERS.ISS_ID, CARDSXUSERS.CD_ID, CARDSXUSERS.CRD_SNR,RECHARGEORDERDT.ROM_TRANID DESC",
                        PRV_ID, card.Issuer.ISS_ID, card.Design.CD_ID, card.CRD_SNR)
            )
        { }
    }
}
