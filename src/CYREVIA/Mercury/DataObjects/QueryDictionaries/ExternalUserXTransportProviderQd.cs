/*
 * Holds one SQL text listing active external user to transport provider links, with TP_DESC added
 * from TRANSPORTPROVIDERS.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class ExternalUserXTransportProviderQd
    {
        /// <summary>
        /// The inner join drops links whose TP_ID has no provider row, and only EUSRTP_STATUS is
        /// tested, not any column of TRANSPORTPROVIDERS.
        /// </summary>
        public static string qExternalUserXTransportProviderActive
        {
            get
            {
                return @" 
                        SELECT 
                            EXTUSR.EUSR_ID,       
                            EXTUSR.TP_ID,         
                            EXTUSR.EUSRTP_SEQNBR, 
                            EXTUSR.EUSRTP_STATUS, 
                            EXTUSR.EUSRTP_REGDATE,
                            EXTUSR.EUSRTP_REGUSER,
                            TP.TP_DESC
                        FROM 
                                        EXTERNALUSERXTRANSPORTPROVIDER EXTUSR
                            INNER JOIN  TRANSPORTPROVIDERS TP                   ON EXTUSR.TP_ID = TP.TP_ID
                        WHERE 
                            EXTUSR.EUSRTP_STATUS = 'A'
                        ";
            }
        }
    }
}
