/*
 * Looks up one card in HOTLISTSINGLE by its three-part key ISS_ID, CD_ID, CRD_SNR. The result
 * comes back either as a count, as the key itself, or only when the entry's HOTLISTREASON has a
 * given HLR_ACTION.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public partial class HotListSingleQd
    {
        /// <summary>
        /// COUNT always returns one row, with 0 when the card is absent, so any nonzero value means
        /// the card is listed.
        /// </summary>
        public static string qCheckCardIsInHotList
        {
            get
            {
                return "SELECT Count(ISS_ID) FROM HotListSingle WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR";
            }
        }

        public static string qGetHotListSingleByCard
        {
            get
            {
                return "SELECT ISS_ID, CD_ID, CRD_SNR FROM HOTLISTSINGLE WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR";
            }
        }

        /// <summary>
        /// The inner join drops entries whose HLR_ID has no HOTLISTREASON row. Only entries whose
        /// reason's HLR_ACTION equals &gt;&gt;HLR_ACTION are returned.
        /// </summary>
        public static string qGetHotListSingleByCardAndHlrAction
        {
            get
            {
                return @"SELECT 
                            ISS_ID, CD_ID, CRD_SNR 
                        FROM 
                            HOTLISTSINGLE HLS INNER JOIN HOTLISTREASON HLR ON HLS.HLR_ID = HLR.HLR_ID
                        WHERE 
                            HLS.ISS_ID = >>ISS_ID AND 
                            HLS.CD_ID = >>CD_ID AND 
                            HLS.CRD_SNR = >>CRD_SNR AND 
                            HLR.HLR_ACTION = >>HLR_ACTION";
            }
        }
    }
}
