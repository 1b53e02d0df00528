/*
 * Holds the query that reads the HOTLISTSINGLE rows for one card, identified by the three-part key
 * ISS_ID, CD_ID and CRD_SNR.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Query Dictionary - HotListSingle
    /// </summary>	
    public partial class HotListSingleQd
    {
        #region Retorna os dados da HotListSingle de um determinado cartao      
        /// <summary>
        /// All three &gt;&gt; markers must be supplied. The result is empty when the card has no
        /// entry, and if the key is not unique every matching row comes back, in no fixed order.
        /// </summary>
        public static string qHotListSingleByCard
        {
            get
            {
                return @"
                         SELECT ISS_ID, 
                                CD_ID, 
                                CRD_SNR, 
                                HLR_ID, 
                                HLS_DATE, 
                                HLS_DETECTDATE, 
                                HLS_DATEOUT, 
                                HLS_LASTUSE, 
                                HLS_STATUS, 
                                HLS_REGDATE, 
                                HLS_REGUSER, 
                                HLS_DETECTNAME, 
                                HLS_DETECTDT_ID, 
                                HLS_DETECTDOCNBR
                         FROM   HOTLISTSINGLE 
                         WHERE  ISS_ID = >>ISS_ID 
                         AND    CD_ID = >>CD_ID 
                         AND    CRD_SNR = >>CRD_SNR";
            }
        }
        #endregion
    }
}
