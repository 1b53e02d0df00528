/*
 * Holds the SQL used to list card stock for export and to check whether a single card is already
 * in stock. The export query starts from CARDSTOCK rows in status 'E' and attaches card, user,
 * user-document and external-record data through left joins, so stock rows with no match still
 * appear with null columns. The existence check keys on the three card columns with no status
 * filter.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class CardStockQd
    {
        /// <summary>
        /// DISTINCT removes duplicate rows, but rows that differ in any selected column stay
        /// separate: a user with two active documents of type 6 still produces two rows, and so
        /// does a stock row with two ERCD rows not in status 'I'.
        /// </summary>
        public static string qCardStockToExportList 
        { 
            get 
            { 
                // ECTE_VERSION is the highest external template version for the same template and
                // issuer, or 0 through NVL when none exists; e.g. versions 1 and 3 give 3. The
                // UDAN join needs >>DT_ID replaced.
                return @" SELECT DISTINCT CS.CTE_ID,
                                 CS.CRDSTK_SIGNATURE,
                                 CS.ISS_ID,
                                 CS.CD_ID,
                                 CS.CRD_SNR,
                                 CS.CRD_INTSNR,
                                 CS.CRDSTK_STATUS,
                                 CS.CRDSTK_REGDATE,
                                 CS.CRDSTK_REGUSER,
                                 C.CRD_CHKDG, 
                                 U.USR_ID,  
                                 U.USR_NAME,  
                                 U.USR_BIRTHDATE,  
                                 UD.USRDOC_NUMBER USER_DOCNUMBER_CPF, 
                                 UDAN.USRDOC_NUMBER ACCOUNTNUMBER,
                                 CXU.CRDUSR_JOBNBR NUMBERCORRELATIVE,
                                 NVL((SELECT MAX(ECT.ECTE_VERSION) FROM EXTERNALCARDTEMPLATE ECT WHERE ECT.CTE_ID = CS.CTE_ID AND ECT.ISS_ID = CS.ISS_ID),0) ECTE_VERSION,
                                 ERCD.ERCD_ID
                           FROM  CARDSTOCK CS 
                                 LEFT JOIN CARDS C ON CS.ISS_ID = C.ISS_ID AND C.CD_ID = CS.CD_ID AND C.CRD_SNR = CS.CRD_SNR 
                                 LEFT JOIN CARDSXUSERS CXU ON CS.ISS_ID = CXU.ISS_ID AND CS.CD_ID = CXU.CD_ID AND CS.CRD_SNR = CXU.CRD_SNR 
                                 LEFT JOIN USERS U ON U.USR_ID = CXU.USR_ID 
                                 LEFT JOIN USERDOCUMENTS UD ON U.USR_ID = UD.USR_ID AND UD.DT_ID = 6 AND UD.USRDOC_STATUS = 'A'
                                 LEFT JOIN EXTERNALRECORDCARDDT ERCD ON ERCD.ISS_ID = CS.ISS_ID AND ERCD.CD_ID = CS.CD_ID AND ERCD.CRD_SNR = CS.CRD_SNR AND ERCD.ERCD_STATUS != 'I'
                                 LEFT JOIN USERDOCUMENTS UDAN ON CXU.USR_ID = UDAN.USR_ID AND UDAN.DT_ID = >>DT_ID AND UDAN.USRDOC_STATUS = 'A'
                           WHERE CS.CRDSTK_STATUS = 'E' "; 
            } 
        }

        // 23/11/2017 - LCSA
        public static string qCardStockCheckExists
        {
            get
            {
                // All three key tokens must be replaced; an empty result means the card has no
                // stock row in any status.
                return @"
                        SELECT 
                            CS.CTE_ID,
                            CS.CRDSTK_SIGNATURE,
                            CS.ISS_ID,
                            CS.CD_ID,
                            CS.CRD_SNR,
                            CS.CRD_INTSNR,
                            CS.CRDSTK_STATUS,
                            CS.CRDSTK_REGDATE,
                            CS.CRDSTK_REGUSER
						FROM 
							CARDSTOCK CS
						WHERE
								CS.ISS_ID  = >>ISS_ID
	                        AND	CS.CD_ID	= >>CD_ID
	                        AND	CS.CRD_SNR = >>CRD_SNR
						";
            }
        }
    }
}
