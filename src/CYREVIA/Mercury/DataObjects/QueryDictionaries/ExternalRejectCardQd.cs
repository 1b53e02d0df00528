/*
 * Holds the Oracle SQL text for the EXTERNALREJECTCARD table as static read-only string
 * properties, each getter returning a fixed literal with no state shared between them. Most
 * queries look up the file-type and reject-type descriptions through correlated scalar subqueries
 * against EXTERNALREJECTFILETYPE and EXTERNALREJECTTYPE, so a missing lookup row gives a NULL
 * description instead of dropping the card. Parameters appear as >>NAME markers, which are not
 * valid SQL on their own and must be resolved before execution. The pending-work queries keep only
 * cards whose ERJC_FILEDATE is still NULL, and the treatment query merges reject cards with
 * USEREXPORT rows into one column shape.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Query Dictionary - ExternalRejectCard
    /// </summary>	
    public static class ExternalRejectCardQd
    {
        #region Retorna lista de registros em EXTERNALREJECTCARD
        /// <summary>
        /// Lists every reject card with no filter and no ordering. The extra Card column joins
        /// ISS_ID, CD_ID and CRD_SNR with dots and no padding, so 3, 7 and 1234 give 3.7.1234.
        /// Oracle treats a NULL part as an empty string, so a missing CD_ID gives 3..1234 rather
        /// than NULL, unlike the padded CARD column of qExternalRejectCardForTratament.
        /// </summary>
        public static string qExternalRejectCardList
        {
            get {
                // Each leading subquery has to match at most one row per id for the query to run.
                // When a card's ERJFT_ID or ERJT_ID has no row in its lookup table, that
                // description column comes back NULL.
                return @" 
                          SELECT (SELECT ERJFT_DESC from EXTERNALREJECTFILETYPE ERFT WHERE ERFT.ERJFT_ID = ERJC.ERJFT_ID) ERJFT_DESC,
                                 (SELECT ERJT_DESC FROM EXTERNALREJECTTYPE ERJT WHERE ERJT.ERJT_ID = ERJC.ERJT_ID) ERJT_DESC,
                                 ERJC.ERJC_ID,
                                 ERJC.ERJT_ID,
                                 ERJC.ERJC_BATCHID,
                                 ERJC.USR_ID,
                                 ERJC.ERJC_USR_NAME,
                                 ERJC.ERJC_USR_BIRTHDATE,
                                 ERJC.ERJC_USR_NAMEMOTHER,
                                 ERJC.ERJC_CPF,
                                 ERJC.ERJC_RG,
                                 ERJC.ISS_ID,
                                 ERJC.CD_ID,
                                 ERJC.CRD_SNR,
                                 ERJC.CRD_CHKDG,
                                 ERJC.CRD_INTSNR,
                                 ERJC.ERJC_REJECTDATE,
                                 ERJC.ERJC_COMMENT,
                                 ERJC.ERJFT_ID,
                                 ERJC.ERJC_FILEDATE,
                                 ERJC.ERJC_FILENAME,
                                 ERJC.ERJC_ACTION,
                                 ERJC.ERJC_ACTIONCODE,
                                 ERJC.ERJC_CARDSTATUS,
                                 ERJC.ERJC_SIGNATURE,
                                 ERJC.ERJC_RECORDDATE,
                                 ERJC.CTE_ID,
                                 ERJC.ECTE_VERSION,
                                 ERJC.ERJC_REGDATE, ERJC.ISS_ID||'.'||ERJC.CD_ID||'.'||ERJC.CRD_SNR Card
                            FROM EXTERNALREJECTCARD ERJC ";
            }            
        }
        #endregion

        #region Retorna um registro de EXTERNALREJECTCARD
        /// <summary>
        /// Returns the same columns as qExternalRejectCardList except Card, restricted to the row
        /// whose ERJC_ID matches the &gt;&gt;ERJC_ID marker. Code that reads Card will not find it
        /// in this result, and an unknown id returns no rows.
        /// </summary>
        public static string qExternalRejectCardById
        {
            get {
                return @" 
                          SELECT (SELECT ERJFT_DESC from EXTERNALREJECTFILETYPE ERFT WHERE ERFT.ERJFT_ID = ERJC.ERJFT_ID) ERJFT_DESC,
                                 (SELECT ERJT_DESC from EXTERNALREJECTTYPE ERJT WHERE ERJT.ERJT_ID = ERJC.ERJT_ID) ERJT_DESC,
                                 ERJC.ERJC_ID,
                                 ERJC.ERJT_ID,
                                 ERJC.ERJC_BATCHID,
                                 ERJC.USR_ID,
                                 ERJC.ERJC_USR_NAME,
                                 ERJC.ERJC_USR_BIRTHDATE,
                                 ERJC.ERJC_USR_NAMEMOTHER,
                                 ERJC.ERJC_CPF,
                                 ERJC.ERJC_RG,
                                 ERJC.ISS_ID,
                                 ERJC.CD_ID,
                                 ERJC.CRD_SNR,
                                 ERJC.CRD_CHKDG,
                                 ERJC.CRD_INTSNR,
                                 ERJC.ERJC_REJECTDATE,
                                 ERJC.ERJC_COMMENT,
                                 ERJC.ERJFT_ID,
                                 ERJC.ERJC_FILEDATE,
                                 ERJC.ERJC_FILENAME,
                                 ERJC.ERJC_ACTION,
                                 ERJC.ERJC_ACTIONCODE,
                                 ERJC.ERJC_CARDSTATUS,
                                 ERJC.ERJC_SIGNATURE,
                                 ERJC.ERJC_RECORDDATE,
                                 ERJC.CTE_ID,
                                 ERJC.ECTE_VERSION,
                                 ERJC.ERJC_REGDATE
                            FROM EXTERNALREJECTCARD ERJC
                           WHERE ERJC_ID = >>ERJC_ID ";
            }
        }
        #endregion

        #region Retorna lista de BatchIds à partir de um determinado Tipo de Arquivo
        /// <summary>
        /// Returns each batch id once for the cards of one file type that still have no
        /// ERJC_FILEDATE. These values have the same shape as the ERJC_BATCHID filter of
        /// qExternalRejectCardByTypeBatchId.
        /// </summary>
        public static string qExternalRejectCardListBatchid
        {
            get {
                // DISTINCT collapses the many cards of a batch into a single row. A NULL batch id
                // appears as one NULL row, and with no ORDER BY the batch order is not fixed.
                return @" SELECT   DISTINCT ERJC_BATCHID
                            FROM   EXTERNALREJECTCARD
                            WHERE  ERJC_FILEDATE IS NULL
                            AND    ERJFT_ID = >>ERJFT_ID ";
            }
        }
        #endregion

        #region Consulta de rejeição de carta por tipo de rejeição
        /// <summary>
        /// Returns the pending cards of one file type, meaning those with ERJC_FILEDATE still NULL,
        /// sorted by ERJC_ID ascending. Unlike the list and by-id queries, it also returns EFID_ID.
        /// </summary>
        public static string qExternalRejectCardByType
        {
            get
            {
                // ERJC_USR_NAME prefers USERS.USR_NAME for the card's USR_ID. It falls back to the
                // name stored on the reject card when USR_ID matches no user row or that user's
                // name is NULL. For example, a card with USR_ID 10 and a matching user shows the
                // users-table name, while a card with a NULL USR_ID keeps its own stored name.
                return @" 
                          SELECT (SELECT ERJFT_DESC from EXTERNALREJECTFILETYPE ERFT WHERE ERFT.ERJFT_ID = ERJC.ERJFT_ID) ERJFT_DESC,
                                 (SELECT ERJT_DESC from EXTERNALREJECTTYPE ERJT WHERE ERJT.ERJT_ID = ERJC.ERJT_ID) ERJT_DESC,
                                 ERJC.ERJC_ID,
                                 ERJC.ERJT_ID,
                                 ERJC.ERJC_BATCHID,
                                 ERJC.USR_ID,
                                 NVL((SELECT USR_NAME FROM USERS USR WHERE USR.USR_ID = ERJC.USR_ID),ERJC.ERJC_USR_NAME) ERJC_USR_NAME,
                                 ERJC.ERJC_USR_BIRTHDATE,
                                 ERJC.ERJC_USR_NAMEMOTHER,
                                 ERJC.ERJC_CPF,
                                 ERJC.ERJC_RG,
                                 ERJC.ISS_ID,
                                 ERJC.CD_ID,
                                 ERJC.CRD_SNR,
                                 ERJC.CRD_CHKDG,
                                 ERJC.CRD_INTSNR,
                                 ERJC.ERJC_REJECTDATE,
                                 ERJC.ERJC_COMMENT,
                                 ERJC.ERJFT_ID,
                                 ERJC.ERJC_FILEDATE,
                                 ERJC.ERJC_FILENAME,
                                 ERJC.ERJC_ACTION,
                                 ERJC.ERJC_ACTIONCODE,
                                 ERJC.ERJC_CARDSTATUS,
                                 ERJC.ERJC_SIGNATURE,
                                 ERJC.ERJC_RECORDDATE,
                                 ERJC.CTE_ID,
                                 ERJC.ECTE_VERSION,
                                 ERJC.ERJC_REGDATE, EFID_ID
                            FROM EXTERNALREJECTCARD ERJC
                           WHERE ERJC.ERJC_FILEDATE IS NULL
                             AND ERJC.ERJFT_ID = >>ERJFT_ID 
                           ORDER BY ERJC.ERJC_ID";
            }
        }
        #endregion

        #region Consulta de rejeição de carta por tipo de rejeição e batchid
        /// <summary>
        /// Narrows qExternalRejectCardByType to a single batch, so both &gt;&gt;ERJC_BATCHID and
        /// &gt;&gt;ERJFT_ID must be supplied. It returns the same columns except EFID_ID, so code
        /// that reads EFID_ID works only with the type-only variant.
        /// </summary>
        public static string qExternalRejectCardByTypeBatchId
        {
            get
            {
                // Both filters combine with the ERJC_FILEDATE IS NULL test, so a batch whose cards
                // already carry a file date returns no rows. ORDER BY ERJC_ID yields the batch's
                // cards in ascending id order.
                return @" 
                          SELECT (SELECT ERJFT_DESC from EXTERNALREJECTFILETYPE ERFT WHERE ERFT.ERJFT_ID = ERJC.ERJFT_ID) ERJFT_DESC,
                                 (SELECT ERJT_DESC from EXTERNALREJECTTYPE ERJT WHERE ERJT.ERJT_ID = ERJC.ERJT_ID) ERJT_DESC,
                                 ERJC.ERJC_ID,
                                 ERJC.ERJT_ID,
                                 ERJC.ERJC_BATCHID,
                                 ERJC.USR_ID,
                                 NVL((SELECT USR_NAME FROM USERS USR WHERE USR.USR_ID = ERJC.USR_ID),ERJC.ERJC_USR_NAME) ERJC_USR_NAME,
                                 ERJC.ERJC_USR_BIRTHDATE,
                                 ERJC.ERJC_USR_NAMEMOTHER,
                                 ERJC.ERJC_CPF,
                                 ERJC.ERJC_RG,
                                 ERJC.ISS_ID,
                                 ERJC.CD_ID,
                                 ERJC.CRD_SNR,
                                 ERJC.CRD_CHKDG,
                                 ERJC.CRD_INTSNR,
                                 ERJC.ERJC_REJECTDATE,
                                 ERJC.ERJC_COMMENT,
                                 ERJC.ERJFT_ID,
                                 ERJC.ERJC_FILEDATE,
                                 ERJC.ERJC_FILENAME,
                                 ERJC.ERJC_ACTION,
                                 ERJC.ERJC_ACTIONCODE,
                                 ERJC.ERJC_CARDSTATUS,
                                 ERJC.ERJC_SIGNATURE,
                                 ERJC.ERJC_RECORDDATE,
                                 ERJC.CTE_ID,
                                 ERJC.ECTE_VERSION,
                                 ERJC.ERJC_REGDATE
                            FROM EXTERNALREJECTCARD ERJC
                           WHERE ERJC.ERJC_FILEDATE IS NULL
                             AND ERJC.ERJC_BATCHID = >>ERJC_BATCHID
                             AND ERJC.ERJFT_ID = >>ERJFT_ID 
                           ORDER BY ERJC.ERJC_ID";
            }
        }
        #endregion

        #region Consulta das cartas para tratamento

        /// <summary>
        /// Builds one uniform list from two sources, with no parameters and no filter on
        /// ERJC_FILEDATE. The first source is every reject card, and the second is USEREXPORT rows
        /// with USRES_ID 4, shaped into the same columns. UNION matches columns by position, so a
        /// column added to or moved in one branch must be added at the same place in the other with
        /// a compatible type. UNION also removes rows that are identical in every column and
        /// promises no order; the outer SELECT * only wraps the union.
        /// </summary>
        public static string qExternalRejectCardForTratament
        {
            // The first branch left-joins each reject card to EXTERNALRECORDCARDDT on ERCD_ID, so
            // a card with no matching record still appears, with ERCM_ID and EXTCODE_ID NULL and
            // ERJC_STATUS defaulting to 'A' through NVL. CARD is zero-padded to 2, 2 and 8 digits,
            // so 3, 7 and 1234 become 03.07.00001234. CARD is NULL when any of the three parts is
            // NULL.
            get { 
                // The second branch maps USEREXPORT onto the reject-card shape. It uses the fixed
                // ids 1 and 45 both as ERJFT_ID and ERJT_ID and to look up their descriptions.
                // USRE_ID becomes both ERJC_ID and EXTCODE_ID, and USREB_ID becomes both ERCM_ID
                // and ERJC_BATCHID. All card columns are NULL, and ERJC_STATUS comes from
                // USRE_RECSTATUS. The CPF text goes through TO_NUMBER, so a non-numeric CPF in any
                // selected row makes the whole query fail.
                return @"
                         SELECT *
                           FROM (SELECT (SELECT ERJFT_DESC
                                           FROM EXTERNALREJECTFILETYPE ERFT
                                          WHERE ERFT.ERJFT_ID = ERJC.ERJFT_ID) ERJFT_DESC,
                                        (SELECT ERJT_DESC
                                           FROM EXTERNALREJECTTYPE ERJT
                                          WHERE ERJT.ERJT_ID = ERJC.ERJT_ID) ERJT_DESC,
                                        ERJC.ERJC_ID,
                                        ERJC.ERJT_ID,
                                        ERC.ERCM_ID,
                                        ERJC_BATCHID,
                                        ERJC.USR_ID,
                                        ERJC.ERJC_USR_NAME,
                                        ERJC.ERJC_USR_BIRTHDATE,
                                        ERJC.ERJC_USR_NAMEMOTHER,
                                        ERJC.ERJC_CPF,
                                        ERJC.ERJC_RG,
                                        ERJC.ISS_ID,
                                        ERJC.CD_ID,
                                        ERJC.CRD_SNR,
                                        ERJC.CRD_CHKDG,
                                        ERJC.CRD_INTSNR,
                                        ERJC.ERJC_REJECTDATE,
                                        ERJC.ERJC_COMMENT,
                                        ERJC.ERJFT_ID,
                                        ERJC.ERJC_FILEDATE,
                                        ERJC.ERJC_FILENAME,
                                        ERJC.ERJC_ACTION,
                                        ERJC.ERJC_ACTIONCODE,
                                        ERJC.ERJC_CARDSTATUS,
                                        ERJC.ERJC_SIGNATURE,
                                        ERJC.ERJC_RECORDDATE,
                                        ERJC.CTE_ID,
                                        ERJC.ECTE_VERSION,
                                        ERJC.ERJC_REGDATE,
                                        CASE
                                          WHEN ERJC.ISS_ID IS NULL OR ERJC.CD_ID IS NULL OR
                                               ERJC.CRD_SNR IS NULL THEN
                                           NULL
                                          ELSE
                                           LPAD(ERJC.ISS_ID,2,'0') || '.' || LPAD(ERJC.CD_ID, 2, '0') || '.' ||
                                           LPAD(ERJC.CRD_SNR,8,'0')
                                        END CARD,
                                        NVL(ERC.ERCD_STATUS,'A') ERJC_STATUS,
                                        ERJC.EFID_ID,
                                        ERC.ERCD_ID EXTCODE_ID
                                   FROM EXTERNALREJECTCARD ERJC
                                   LEFT JOIN EXTERNALRECORDCARDDT ERC ON ERC.ERCD_ID = ERJC.ERCD_ID
                                 UNION
                                 SELECT (SELECT ERJFT_DESC
                                           FROM EXTERNALREJECTFILETYPE ERFT
                                          WHERE ERFT.ERJFT_ID = 1) ERJFT_DESC,
                                        (SELECT ERJT_DESC
                                           FROM EXTERNALREJECTTYPE ERJT
                                          WHERE ERJT.ERJT_ID = 45) ERJT_DESC,
                                        USRE_ID ERJC_ID,
                                        45 ERJT_ID,
                                        UE.USREB_ID ERCM_ID,
                                        UE.USREB_ID ERJC_BATCHID,
                                        UE.USR_ID,
                                        UE.USRE_NAME ERJC_USR_NAME,
                                        UE.USRE_BIRTHDATE ERJC_USR_BIRTHDATE,
                                        UE.USRE_NAMEMOTHER ERJC_USR_NAMEMOTHER,
                                        TO_NUMBER(UE.USRE_DOCNUMBER_CPF) ERJC_CPF,
                                        UE.USRE_DOCNUMBER_RG ERJC_RG,
                                        NULL ISS_ID,
                                        NULL CD_ID,
                                        NULL CRD_SNR,
                                        NULL CRD_CHKDG,
                                        NULL CRD_INTSNR,
                                        UE.USRE_EXPORTDATE ERJC_REJECTDATE,
                                        NULL ERJC_COMMENT,
                                        1 ERJFT_ID,
                                        UE.USRE_RETURNDATE ERJC_FILEDATE,
                                        NULL ERJC_FILENAME,
                                        NULL ERJC_ACTION,
                                        NULL ERJC_ACTIONCODE,
                                        NULL ERJC_CARDSTATUS,
                                        NULL ERJC_SIGNATURE,
                                        NULL ERJC_RECORDDATE,
                                        NULL CTE_ID,
                                        NULL ECTE_VERSION,
                                        UE.USRE_REGDATE ERJC_REGDATE,
                                        NULL CARD,
                                        UE.USRE_RECSTATUS ERJC_STATUS,
                                        NULL EFID_ID,
                                        UE.USRE_ID EXTCODE_ID
                                   FROM USEREXPORT UE
                                  WHERE UE.USRES_ID = 4)";
            }
        }
        #endregion
    }
}
