/*
 * Stores print batches of cards for remote printers and moves each batch through its statuses in
 * the database. CreateBatch builds a filtered card query and, in one transaction, writes the batch
 * row, one link row per provider, local agenda or TP group, and one numbered item row per card.
 * Send_Batch_ToPrint turns each item into a REMOTEPRINTERCARDS row at "W" and stores that row's id
 * back on the item. Refresh_Concluded_Batch_Status later sets "W" batches to "P" or "E" once no
 * print row is still waiting. Reprint_Batch and CancelReprint_Batch reopen or release a batch's
 * failed cards, and the cancel methods delete a batch or set it to "I". The listing methods build
 * paged queries from optional filters, and SQL text is chosen per database type: NVL and ROWNUM on
 * Oracle, ISNULL and TOP elsewhere.
 */
#region Usings

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    // Each instance maps one REMOTEPRINTERCARDS_BATCH row: status, registration data, provider and
    // the filters used to pick its cards. The load constructor fills it from the database, Add
    // inserts it and Update rewrites it. The static methods work on batches by id and build their
    // own instances when they need one.
    [Serializable]
    #region Details

    [ClassDetails("Descrição para Remoteprintercards_batch ")]

    #endregion
    public sealed class RemotePrinterCards_Batch : CYREVIA.Mercury.Library.Base.Object
    {
    #region Private Fields

    /// <summary>
    /// Holds -1 from CreateBatch until Add replaces it with the id from Max.NextValue. Update and
    /// the load constructor use it as the row key.
    /// </summary>
    private decimal _RPCB_ID;
    /// <summary>
    /// Single-character batch status. The selection query, the refresh step and the listings each
    /// test for particular values of it.
    /// </summary>
    private String _RPCB_STATUS;
    /// <summary>
    /// Registration time of the batch. CreateBatch sets it to DateTime.Now when it builds the
    /// object.
    /// </summary>
    private DateTime _RPCB_REGDATE;
    /// <summary>
    /// User who created the batch, taken from the caller of CreateBatch.
    /// </summary>
    private String _RPCB_REGUSER;
    /// <summary>
    /// Provider given at creation. The not-delivered listings join PROVIDERS on it to show a
    /// delivery post.
    /// </summary>
    private Decimal _PRV_ID;

    /// <summary>
    /// Number of cards placed in the batch. As a plain decimal it is 0 until set, so a batch built
    /// with the five-argument constructor inserts 0 here unless the property is assigned first.
    /// </summary>
    private decimal _RPCB_FILTER_QTD_CARDS;
    /// <summary>
    /// Each nullable filter field is null when the matching filter was not used in CreateBatch, and
    /// holds the filter value otherwise.
    /// </summary>
    private Decimal? _RPCB_FILTER_CTY_ID;
    private Decimal? _RPCB_FILTER_UT_ID;
    private Decimal? _RPCB_FILTER_INITIAL_USR_ID;
    private Decimal? _RPCB_FILTER_FINAL_USR_ID;
    private Decimal? _RPCB_FILTER_ISS_ID;
    private Decimal? _RPCB_FILTER_CD_ID;
    private Decimal? _RPCB_FILTER_INITIAL_CRD_SNR;
    private Decimal? _RPCB_FILTER_FINAL_CRD_SNR;
    /// <summary>
    /// Registering-user filter text, null when that filter was not used.
    /// </summary>
    private String _RPCB_FILTER_CRD_REGUSER;
    /// <summary>
    /// Card design text as the caller passed it to CreateBatch. It is stored as text, separate from
    /// the numeric RPCB_FILTER_CD_ID.
    /// </summary>
    private String _RPCB_FILTER_CRD_DESIGN;
    /// <summary>
    /// Hotlist filter description, stored as text rather than as a hotlist id.
    /// </summary>
    private String _RPCB_FILTER_CI_HLSID;
    private Decimal? _RPCB_FILTER_RECHARGEINFO;
    private Decimal? _RPCB_FILTER_STUDENTS;
    private Decimal? _RPCB_FILTER_HANDICAPPED;
    private Decimal? _RPCB_FILTER_ELDERLIES;
    private Decimal? _RPCB_FILTER_TRANSPORTPROVIDER;
    /// <summary>
    /// Order-by text chosen by the caller. It is stored and loaded with the batch.
    /// </summary>
    private String _RPCB_SELECTEDORDERBY;
   
    #endregion

    /// <summary>
    /// The numeric values are fixed because callers may pass them as integers. All adds no hotlist
    /// condition, and the other two require a CARDIMAGES row with a null or non-null CI_HLSID.
    /// </summary>
    public enum HotList_Status
    {
        /// <summary>
        /// No CARDIMAGES join or hotlist condition is added. The stored filter stays null.
        /// </summary>
        All = 0,
        /// <summary>
        /// Cards need a joined CARDIMAGES row with CI_HLSID null and CI_STATUS 'A' or 'T'. The
        /// batch stores the text "NULL".
        /// </summary>
        HLS_ID_Null = 1,
        /// <summary>
        /// Cards need a joined CARDIMAGES row with CI_HLSID set and CI_STATUS 'A' or 'T'. The batch
        /// stores the text "NOT NULL".
        /// </summary>
        HLS_ID_NotNull = 2
    }

    #region Query

    /// <summary>
    /// Lists each stored column so ReflectRow can fill the matching properties.
    /// RPCB_FILTER_QTD_CARDS and RPCB_SELECTEDORDERBY are included, so a loaded batch still has
    /// them when Update rewrites every column.
    /// </summary>
    private const string QUERYREMOTEPRINTERCARDS_BATCH = @"SELECT RPCB_ID, RPCB_STATUS,RPCB_REGDATE,RPCB_REGUSER, PRV_ID, 
                                                                          RPCB_FILTER_CTY_ID,
                                                                          RPCB_FILTER_UT_ID,
                                                                          RPCB_FILTER_INITIAL_USR_ID,    
                                                                          RPCB_FILTER_FINAL_USR_ID,
                                                                          RPCB_FILTER_ISS_ID,
                                                                          RPCB_FILTER_CD_ID,
                                                                          RPCB_FILTER_INITIAL_CRD_SNR,
                                                                          RPCB_FILTER_FINAL_CRD_SNR, 
                                                                          RPCB_FILTER_CRD_REGUSER,
                                                                          RPCB_FILTER_CI_HLSID,
                                                                          RPCB_FILTER_RECHARGEINFO,
                                                                          RPCB_FILTER_STUDENTS,
                                                                          RPCB_FILTER_HANDICAPPED,
                                                                          RPCB_FILTER_ELDERLIES,
                                                                          RPCB_FILTER_TRANSPORTPROVIDER,
                                                                          RPCB_FILTER_CRD_DESIGN, 
                                                                          RPCB_FILTER_QTD_CARDS,
                                                                          RPCB_SELECTEDORDERBY

                                                               FROM REMOTEPRINTERCARDS_BATCH WHERE RPCB_ID = >>RPCB_ID";


    /// <summary>
    /// This gives the next per-batch item number, 1 for a batch with no items yet.
    /// </summary>
    private const string QUERY_NEXT_RPCXB_ID_ORA = @"SELECT NVL(MAX(RPCXB_ID),0) + 1 FROM REMOTEPRINTERCARDSXBATCH WHERE RPCB_ID = >>RPCB_ID";
    /// <summary>
    /// Same MAX+1 lookup as the Oracle form, with ISNULL, and CreateBatch picks it on other
    /// database types. The MAX is taken per batch, so item numbers start again at 1 in every new
    /// batch.
    /// </summary>
    private const string QUERY_NEXT_RPCXB_ID_SQL = @"SELECT ISNULL(MAX(RPCXB_ID),0) + 1 FROM REMOTEPRINTERCARDSXBATCH WHERE RPCB_ID = >>RPCB_ID";

    /// <summary>
    /// This lists cards whose status matches CRD_STATUS and that have no print row still at
    /// RPC_STATUS 'W'. It also drops any card already in a batch whose status is anything other
    /// than the two bound values. Callers bind 'A' and 'I', so cards in batches at those statuses
    /// can be selected again. Cards in batches at 'W', 'P', 'E' or 'T' cannot.
    /// </summary>
    private const string QUERY_SELECT_CARDSTOPRINT = @"SELECT {2} 
                                                                  C.ISS_ID, 
                                                                  C.CD_ID, 
                                                                  C.CRD_SNR, 
                                                                  CXU.USR_ID, 
                                                                  U.USR_NAME, 
                                                                  C.CRD_REGDATE,
                                                                  MAX(RI.PRV_ID) as PRV_ID_RI, 
                                                                  MAX(STU.PRV_ID) as PRV_ID_STU, 
                                                                  MAX(HC.PRV_ID) as PRV_ID_HC, 
                                                                  MAX(EY.LA_ID) as LA_ID, 
                                                                  PRS.TP_ID,
                                                                  CASE WHEN CRDAPP.ISS_ID IS NULL THEN 0 
                                                                      ELSE 1 
                                                                  END AS CRDAPP_EXPIRED
                                                             FROM CARDS C 
	                                                        INNER JOIN CARDSXUSERS CXU 
	 	                                                       ON C.ISS_ID = CXU.ISS_ID
	                                                          AND C.CD_ID = CXU.CD_ID
	                                                          AND C.CRD_SNR = CXU.CRD_SNR 
                                                            INNER JOIN USERS U
                                                               ON CXU.USR_ID = U.USR_ID
                                                            INNER JOIN USERSXUSERTYPES UXUT
                                                               ON UXUT.USR_ID = U.USR_ID  
                                                             LEFT OUTER JOIN RECHARGEINFO RI 
                                                               ON U.USR_ID = RI.USR_ID
                                                              AND RI.RI_STATUS='A' 
                                                             LEFT OUTER JOIN STUDENTS STU 
                                                               ON U.USR_ID = STU.USR_ID
                                                              AND STU.STU_STATUS='A'
                                                             LEFT OUTER JOIN HANDICAPPED HC 
                                                               ON U.USR_ID = HC.USR_ID
                                                              AND HC.HC_STATUS='A'
                                                             LEFT OUTER JOIN ELDERLIES EY 
                                                               ON U.USR_ID = EY.USR_ID
                                                              AND EY.EY_STATUS='A'
                                                             LEFT OUTER JOIN PERSONNEL PRS 
                                                               ON U.USR_ID = PRS.USR_ID
                                                              AND PRS.PRS_STATUS='A'
                                                             LEFT JOIN (SELECT DISTINCT CRDUSRAPP.ISS_ID
                                                                               ,CRDUSRAPP.CD_ID
                                                                               ,CRDUSRAPP.CRD_SNR  
                                                                          FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPP
                                                                         INNER JOIN APPLICATIONS APP 
                                                                            ON CRDUSRAPP.ISS_ID = APP.ISS_ID
                                                                           AND CRDUSRAPP.APP_ID = APP.APP_ID
                                                                         WHERE CRDUSRAPP_VALENDDATE <= CURRENT_DATE
                                                                           AND APP.AF_ID IN (5, 6, 7, 8, 14, 28, 29, 30, 31, 32, 33)) CRDAPP
                                                               ON C.ISS_ID  = CRDAPP.ISS_ID
                                                              AND C.CD_ID   = CRDAPP.CD_ID
                                                              AND C.CRD_SNR = CRDAPP.CRD_SNR
                                                                  {1}
                                                            WHERE C.CRD_STATUS = >>CRD_STATUS
                                                              AND NOT EXISTS (SELECT 1
                                                                                FROM REMOTEPRINTERCARDS RPCI
                                                                               WHERE RPCI.ISS_ID = C.ISS_ID
                                                                                 AND RPCI.CD_ID = C.CD_ID
                                                                                 AND RPCI.CRD_SNR = C.CRD_SNR
                                                                                 AND RPCI.RPC_STATUS = 'W')
                                                              AND NOT EXISTS (SELECT 1
                                                                                FROM REMOTEPRINTERCARDSXBATCH RPCXB
                                                                               INNER JOIN REMOTEPRINTERCARDS_BATCH RPCB
                                                                                  ON RPCXB.RPCB_ID = RPCB.RPCB_ID
                                                                               WHERE RPCXB.ISS_ID = C.ISS_ID 
                                                                                 AND RPCXB.CD_ID = C.CD_ID 
                                                                                 AND RPCXB.CRD_SNR = C.CRD_SNR
                                                                                 AND RPCB.RPCB_STATUS NOT IN (>>RPCB_STATUS,>>RPCB_STATUS2)) {0}
                                                            GROUP BY 
                                                                  {2} 
                                                                  C.ISS_ID, 
                                                                  C.CD_ID, 
                                                                  C.CRD_SNR, 
                                                                  CXU.USR_ID, 
                                                                  U.USR_NAME, 
                                                                  C.CRD_REGDATE,
                                                                  PRS.TP_ID,
                                                                  CASE WHEN CRDAPP.ISS_ID IS NULL THEN 0 
                                                                      ELSE 1 
                                                                  END";

    /// <summary>
    /// Lists each distinct registering user of cards at the bound status, sorted by name. The
    /// constant 0 gives every row an ID column that Available_Users_ToPrint then overwrites.
    /// </summary>
    private const string QUERY_DISTINCT_SELECT_REG_USER = @"SELECT DISTINCT 0 as ID, CRD_REGUSER
                                                        FROM CARDS
                                                        WHERE CRD_STATUS = >>CRD_STATUS
                                                        ORDER BY CRD_REGUSER";

    /// <summary>
    /// Only batches at status RPCB_STATUS are counted, by their cards at RPC_STATUS. Callers bind
    /// "W" for both.
    /// </summary>
    private const string QUERY_COUNT_CARDS_TOPRINT = @"SELECT RXB.RPCB_ID, COUNT(RXB.RPCB_ID) AS COUNT_RPC 
                         FROM REMOTEPRINTERCARDSXBATCH RXB
	   		                                INNER JOIN REMOTEPRINTERCARDS_BATCH RB
		                                                ON RXB.RPCB_ID = RB.RPCB_ID
                                                INNER JOIN REMOTEPRINTERCARDS RPC
		                                                ON RXB.RPC_ID = RPC.RPC_ID
	         WHERE RB.RPCB_STATUS = >>RPCB_STATUS 
                               AND RPC.RPC_STATUS = >>RPC_STATUS
	         GROUP BY RXB.RPCB_ID
                         ORDER BY RXB.RPCB_ID";

    /// <summary>
    /// Placeholder #ISNULL# must be replaced before use. The count defaults to 0 when a batch has
    /// no card at the error status.
    /// </summary>
    private const string QUERY_GET_BATCHS_CONCLUDED = @"SELECT
                                                                RPCB.RPCB_ID,
                                                                #ISNULL#((SELECT COUNT(RPC.RPC_ID)
                                                                          FROM REMOTEPRINTERCARDSXBATCH RXB
                                                                          INNER JOIN REMOTEPRINTERCARDS RPC ON RXB.RPC_ID = RPC.RPC_ID
                                                                          WHERE RPC.RPC_STATUS = >>RPC_STATUS
                                                                          AND RXB.RPCB_ID = RPCB.RPCB_ID),0) AS RPCB_ERROR_COUNT
                                                            FROM
                                                                REMOTEPRINTERCARDS_BATCH RPCB
                                                            WHERE
                                                                    RPCB.RPCB_ID NOT IN (SELECT RXB.RPCB_ID AS COUNT_RPC
                                                                                         FROM REMOTEPRINTERCARDSXBATCH RXB
                                                                                         INNER JOIN REMOTEPRINTERCARDS_BATCH RB ON RXB.RPCB_ID = RB.RPCB_ID
                                                                                         INNER JOIN REMOTEPRINTERCARDS RPC ON RXB.RPC_ID = RPC.RPC_ID
                                                                                         WHERE RB.RPCB_STATUS = >>RPCB_STATUS
                                                                                         AND RPC.RPC_STATUS = >>RPC_STATUS_2
                                                                                         GROUP BY RXB.RPCB_ID)
                                                                AND RPCB_STATUS = >>RPCB_STATUS
                                                            ORDER BY RPCB.RPCB_STATUS,RPCB.RPCB_ID";

    /// <summary>
    /// The three status parameters are bound by the caller. The delivery post shown is the batch
    /// provider's description.
    /// </summary>
    private const string QUERY_BATCHS_IN_PROCESS = @"SELECT RPCB.RPCB_ID, RPCB.RPCB_STATUS, P.PRV_DESC AS RPCB_DELIVERYPOST, RPCB.RPCB_FILTER_QTD_CARDS
                                                        FROM REMOTEPRINTERCARDS_BATCH RPCB
                                                             INNER JOIN PROVIDERS P
							                                     ON RPCB.PRV_ID = P.PRV_ID
                                                             WHERE (RPCB.RPCB_STATUS = >>RPCB_STATUS
                                                                   OR RPCB.RPCB_STATUS = >>RPCB_STATUS_2
                                                                   OR RPCB.RPCB_STATUS = >>RPCB_STATUS_3)
                                                                 {0}
                                                                ORDER BY RPCB.RPCB_STATUS,RPCB_DELIVERYPOST, RPCB.RPCB_ID";

    /// <summary>
    /// This query uses NVL, ROWNUM, TO_CHAR, REGEXP_SUBSTR and DUAL, so it runs only on Oracle.
    /// Unlike the card selection, it has no other-dialect variant.
    /// </summary>
    private const string QUERY_BATCHS_IN_PROCESS_BELNETEC = @"SELECT RPCB_ID,
                                                                      RPCB_STATUS,
                                                                      RPCB_DELIVERYPOST,
                                                                      RPCB_FILTER_QTD_CARDS,
                                                                      CD_DESC,
                                                                      VIA,
                                                                      RPCB_REGDATE,
                                                                      RP_DESCSHORT
                                                                 FROM (
                                                                          SELECT RPCB.RPCB_ID, 
                                                                                 RPCB.RPCB_STATUS, 
                                                                                 CASE RPCB.RPCB_FILTER_UT_ID
                                                                                    WHEN 4 THEN
                                                                                        (
                                                                                             MAX ( CASE WHEN EXISTS (
                                                                                                                        SELECT 1
                                                                                                                          FROM PREREGISTRATIONATTENDANCE PRA
                                                                                                                         INNER JOIN CARDSXUSERS CRDUSRAUX
                                                                                                                            ON CRDUSRAUX.USR_ID  = PRA.USR_ID 
                                                                                                                           AND CRDUSRAUX.CD_ID   = PRA.CD_ID
                                                                                                                           AND CRDUSRAUX.ISS_ID  = PRA.ISS_ID
                                                                                                                           AND CRDUSRAUX.CRD_SNR = PRA.CRD_SNR  
                                                                                                                         INNER JOIN PREREGISTRATIONLOCAL PRL
                                                                                                                            ON PRL.PRL_ID = PRA.PRL_ID
                                                                                                                         WHERE PRA.PRA_STATUS <> 'I'
                                                                                                                           AND CRDUSRAUX.CD_ID   = CRDUSR.CD_ID
                                                                                                                           AND CRDUSRAUX.USR_ID  = CRDUSR.USR_ID
                                                                                                                           AND CRDUSRAUX.CI_ID   = (SELECT MAX(CRDUSRAUX1.CI_ID)
                                                                                                                                                      FROM CARDSXUSERS CRDUSRAUX1
                                                                                                                                                     INNER JOIN HOTLISTSINGLE HLS
                                                                                                                                                        ON HLS.CD_ID   = CRDUSRAUX1.CD_ID
                                                                                                                                                       AND HLS.ISS_ID  = CRDUSRAUX1.ISS_ID
                                                                                                                                                       AND HLS.CRD_SNR = CRDUSRAUX1.CRD_SNR
                                                                                                                                                     WHERE CRDUSRAUX1.CD_ID   = CRDUSR.CD_ID
                                                                                                                                                       AND CRDUSRAUX1.ISS_ID  = CRDUSR.ISS_ID
                                                                                                                                                       AND CRDUSRAUX1.USR_ID  = CRDUSR.USR_ID
                                                                                                                                                       AND CRDUSRAUX1.CI_ID   < CRDUSR.CI_ID
                                                                                                                                                       AND CRDUSRAUX1.CRDUSR_STATUS = 'H'
                                                                                                                                                       AND HLS.HLR_ID NOT IN (SELECT REGEXP_SUBSTR(>>DAMAGED_HLR,'[^,]+', 1, ROWNUM) 
                                                                                                                                                                FROM DUAL
                                                                                                                                                             CONNECT BY REGEXP_SUBSTR(>>DAMAGED_HLR, '[^,]+', 1, ROWNUM) IS NOT NULL)
                                                                                                                                                    )                                                
                                                                                                                  )                                                                                                                    
                                                                                                         THEN (
                                                                                                                    SELECT MAX(PRL.PRL_DESC)
                                                                                                                      FROM PREREGISTRATIONATTENDANCE PRA
                                                                                                                     INNER JOIN CARDSXUSERS CRDUSRAUX
                                                                                                                        ON CRDUSRAUX.USR_ID  = PRA.USR_ID 
                                                                                                                       AND CRDUSRAUX.CD_ID   = PRA.CD_ID
                                                                                                                       AND CRDUSRAUX.ISS_ID  = PRA.ISS_ID
                                                                                                                       AND CRDUSRAUX.CRD_SNR = PRA.CRD_SNR  
                                                                                                                     INNER JOIN PREREGISTRATIONLOCAL PRL
                                                                                                                        ON PRL.PRL_ID = PRA.PRL_ID
                                                                                                                     WHERE PRA.PRA_STATUS <> 'I'
                                                                                                                       AND CRDUSRAUX.CD_ID   = CRDUSR.CD_ID
                                                                                                                       AND CRDUSRAUX.USR_ID  = CRDUSR.USR_ID
                                                                                                                       AND CRDUSRAUX.CI_ID   = (SELECT MAX(CRDUSRAUX1.CI_ID)
                                                                                                                                                      FROM CARDSXUSERS CRDUSRAUX1
                                                                                                                                                     INNER JOIN HOTLISTSINGLE HLS
                                                                                                                                                        ON HLS.CD_ID   = CRDUSRAUX1.CD_ID
                                                                                                                                                       AND HLS.ISS_ID  = CRDUSRAUX1.ISS_ID
                                                                                                                                                       AND HLS.CRD_SNR = CRDUSRAUX1.CRD_SNR
                                                                                                                                                     WHERE CRDUSRAUX1.CD_ID   = CRDUSR.CD_ID
                                                                                                                                                       AND CRDUSRAUX1.ISS_ID  = CRDUSR.ISS_ID
                                                                                                                                                       AND CRDUSRAUX1.USR_ID  = CRDUSR.USR_ID
                                                                                                                                                       AND CRDUSRAUX1.CI_ID   < CRDUSR.CI_ID
                                                                                                                                                       AND CRDUSRAUX1.CRDUSR_STATUS = 'H'
                                                                                                                                                       AND HLS.HLR_ID NOT IN (SELECT REGEXP_SUBSTR(>>DAMAGED_HLR,'[^,]+', 1, ROWNUM) 
                                                                                                                                                                FROM DUAL
                                                                                                                                                             CONNECT BY REGEXP_SUBSTR(>>DAMAGED_HLR, '[^,]+', 1, ROWNUM) IS NOT NULL)
                                                                                                                                                 )
                                                                                                              )                                                                                                                                             
                                                                                                         ELSE (
                                                                                                                    SELECT CIT.CIT_DESC
                                                                                                                      FROM USERADDRESSES USRADD
                                                     
                                                                                                                     INNER JOIN CITIES CIT
                                                                                                                        ON CIT.CIT_ID = USRADD.CIT_ID 
                                                        
                                                                                                                     WHERE USRADD.USR_ID = CRDUSR.USR_ID
                                                                                                                       AND USRADD.USRADD_STATUS = 'A'
                                                                                                                       AND USRADD.USRADD_SEQNBR = (SELECT MAX(USRADDAUX.USRADD_SEQNBR)
                                                                                                                                                     FROM USERADDRESSES USRADDAUX
                                                                                                                                                    WHERE USRADDAUX.USRADD_STATUS = 'A'
                                                                                                                                                      AND USRADDAUX.USR_ID = CRDUSR.USR_ID)
                                                                                                              )                                               
                                                                                                   END)
                                                                                        )
                                                                                    WHEN 3 THEN
                                                                                        (
                                                                                            CASE SUM (DISTINCT (CASE WHEN EXISTS(   SELECT 1 
                                                                                                                                      FROM CARDSXUSERS CRDUSRAUX
                                                                                                                                     INNER JOIN HOTLISTSINGLE HLS
                                                                                                                                        ON HLS.CD_ID   = CRDUSRAUX.CD_ID
                                                                                                                                       AND HLS.ISS_ID  = CRDUSRAUX.ISS_ID
                                                                                                                                       AND HLS.CRD_SNR = CRDUSRAUX.CRD_SNR
                                                                                                                                     WHERE CRDUSRAUX.CD_ID = CRDUSR.CD_ID 
                                                                                                                                       AND CRDUSRAUX.ISS_ID = CRDUSR.ISS_ID 
                                                                                                                                       AND CRDUSRAUX.CRDUSR_STATUS IN ('H')
                                                                                                                                       AND CRDUSRAUX.USR_ID = CRDUSR.USR_ID
                                                                                                                                       AND CRDUSRAUX.CI_ID < CRDUSR.CI_ID
                                                                                                                                       AND HLS.HLR_ID NOT IN (SELECT REGEXP_SUBSTR(>>DAMAGED_HLR,'[^,]+', 1, ROWNUM) 
                                                                                                                                                                FROM DUAL
                                                                                                                                                             CONNECT BY REGEXP_SUBSTR(>>DAMAGED_HLR, '[^,]+', 1, ROWNUM) IS NOT NULL)
                                                                                                                                )
                                                                                                                      THEN 2
                                                                                                                      ELSE 1
                                                                                                                END)
                                                                                                     )
                                                                                              WHEN 3 THEN 'AMBOS'
                                                                                              WHEN 2 THEN (                                
                                                                                                            MAX (( 
                                                                                                                   SELECT MAX(PRL.PRL_DESC)
                                                                                                                     FROM PREREGISTRATIONATTENDANCE PRA
                                                                                                                    INNER JOIN CARDSXUSERS CRDUSRAUX
                                                                                                                       ON CRDUSRAUX.USR_ID  = PRA.USR_ID 
                                                                                                                      AND CRDUSRAUX.CD_ID   = PRA.CD_ID
                                                                                                                      AND CRDUSRAUX.ISS_ID  = PRA.ISS_ID
                                                                                                                      AND CRDUSRAUX.CRD_SNR = PRA.CRD_SNR  
                                                                                                                    INNER JOIN PREREGISTRATIONLOCAL PRL
                                                                                                                       ON PRL.PRL_ID = PRA.PRL_ID
                                                                                                                    WHERE PRA.PRA_STATUS <> 'I'
                                                                                                                      AND CRDUSRAUX.CD_ID   = CRDUSR.CD_ID
                                                                                                                      AND CRDUSRAUX.USR_ID  = CRDUSR.USR_ID
                                                                                                                      AND CRDUSRAUX.CI_ID   = (SELECT MAX(CRDUSRAUX1.CI_ID)
                                                                                                                                                      FROM CARDSXUSERS CRDUSRAUX1
                                                                                                                                                     INNER JOIN HOTLISTSINGLE HLS
                                                                                                                                                        ON HLS.CD_ID   = CRDUSRAUX1.CD_ID
                                                                                                                                                       AND HLS.ISS_ID  = CRDUSRAUX1.ISS_ID
                                                                                                                                                       AND HLS.CRD_SNR = CRDUSRAUX1.CRD_SNR
                                                                                                                                                     WHERE CRDUSRAUX1.CD_ID   = CRDUSR.CD_ID
                                                                                                                                                       AND CRDUSRAUX1.ISS_ID  = CRDUSR.ISS_ID
                                                                                                                                                       AND CRDUSRAUX1.USR_ID  = CRDUSR.USR_ID
                                                                                                                                                       AND CRDUSRAUX1.CI_ID   < CRDUSR.CI_ID
                                                                                                                                                       AND CRDUSRAUX1.CRDUSR_STATUS = 'H'
                                                                                                                                                       AND HLS.HLR_ID NOT IN (SELECT REGEXP_SUBSTR(>>DAMAGED_HLR,'[^,]+', 1, ROWNUM) 
                                                                                                                                                                FROM DUAL
                                                                                                                                                             CONNECT BY REGEXP_SUBSTR(>>DAMAGED_HLR, '[^,]+', 1, ROWNUM) IS NOT NULL)
                                                                                                                                                )
                                                                                                                ))
                                                                                                          )
                                                                                              WHEN 1 THEN (
                                                                                                            MAX ((
                                                                                                                   SELECT CIT.CIT_DESC
                                                                                                                     FROM USERADDRESSES USRADD
                                                     
                                                                                                                    INNER JOIN CITIES CIT
                                                                                                                       ON CIT.CIT_ID = USRADD.CIT_ID 
                                                        
                                                                                                                    WHERE USRADD.USR_ID = CRDUSR.USR_ID
                                                                                                                      AND USRADD.USRADD_STATUS = 'A'
                                                                                                                      AND USRADD.USRADD_SEQNBR = (SELECT MAX(USRADDAUX.USRADD_SEQNBR)
                                                                                                                                                    FROM USERADDRESSES USRADDAUX
                                                                                                                                                   WHERE USRADDAUX.USRADD_STATUS = 'A'
                                                                                                                                                     AND USRADDAUX.USR_ID = CRDUSR.USR_ID) 
                                                                                                                ))
                                                                                                          )                                      
                                                                                              ELSE ''
                                                                                         END
                                                                                        )                        
                                                                                    ELSE
                                                                                        (
                                                                                            CASE SUM (DISTINCT (CASE WHEN EXISTS(   SELECT 1 
                                                                                                                                      FROM CARDSXUSERS CRDUSRAUX
                                                                                                                                     INNER JOIN HOTLISTSINGLE HLS
                                                                                                                                        ON HLS.CD_ID   = CRDUSRAUX.CD_ID
                                                                                                                                       AND HLS.ISS_ID  = CRDUSRAUX.ISS_ID
                                                                                                                                       AND HLS.CRD_SNR = CRDUSRAUX.CRD_SNR
                                                                                                                                     WHERE CRDUSRAUX.CD_ID = CRDUSR.CD_ID 
                                                                                                                                       AND CRDUSRAUX.ISS_ID = CRDUSR.ISS_ID 
                                                                                                                                       AND CRDUSRAUX.CRDUSR_STATUS IN ('H')
                                                                                                                                       AND CRDUSRAUX.USR_ID = CRDUSR.USR_ID
                                                                                                                                       AND CRDUSRAUX.CI_ID < CRDUSR.CI_ID
                                                                                                                                       AND HLS.HLR_ID NOT IN (SELECT REGEXP_SUBSTR(>>DAMAGED_HLR,'[^,]+', 1, ROWNUM) 
                                                                                                                                                                FROM DUAL
                                                                                                                                                             CONNECT BY REGEXP_SUBSTR(>>DAMAGED_HLR, '[^,]+', 1, ROWNUM) IS NOT NULL)
                                                                                                                                )
                                                                                                                      THEN 2
                                                                                                                      ELSE 1
                                                                                                                END)
                                                                                                     )
                                                                                               WHEN 3 THEN 'AMBOS'
                                                                                               WHEN 2 THEN P.PRV_DESC
                                                                                               WHEN 1 THEN MAX((SELECT CASE ROM.ROM_ADMINTAX
                                                                                                                        WHEN 0.00 THEN 'LOCAL'
                                                                                                                        ELSE 'EXTERNA'
                                                                                                                       END                            
                                                                                                                  FROM RECHARGEORDERDT ROD 

                                                                                                                 INNER JOIN RECHARGEORDERMT ROM
                                                                                                                    ON ROM.PRV_ID = ROD.PRV_ID 
                                                                                                                   AND ROM.ROM_TRANID = ROD.ROM_TRANID
                                                                                                                   AND ROM.ROM_SEQNBR = ROD.ROM_SEQNBR
                                                                                                                   AND ROM.ROM_RECSTAT = 'A'
                                                                                                                   AND ROM.ROM_STATUS IN ('P', 'Q', 'R')           

                                                                                                                 INNER JOIN (SELECT  MIN(NVL(ROMAUX.ROM_DATE, ROMAUX.ROM_RELEASEDATE)) AS ROM_RELEASEDATE
                                                                                                                                    ,RODAUX.CD_ID
                                                                                                                                    ,RODAUX.ISS_ID
                                                                                                                                    ,RODAUX.CRD_SNR                       
                                                                                                                               FROM RECHARGEORDERDT  RODAUX
                                                                                                                              INNER JOIN RECHARGEORDERMT ROMAUX
                                                                                                                                 ON ROMAUX.PRV_ID     = RODAUX.PRV_ID
                                                                                                                                AND ROMAUX.ROM_TRANID = RODAUX.ROM_TRANID
                                                                                                                                AND ROMAUX.ROM_SEQNBR = RODAUX.ROM_SEQNBR
                                                                                                                              WHERE ROMAUX.ROM_RECSTAT = 'A'
                                                                                                                                AND ROMAUX.ROM_STATUS IN ('P', 'Q', 'R')
                                                                                                                              GROUP BY  RODAUX.CD_ID
                                                                                                                                       ,RODAUX.ISS_ID
                                                                                                                                       ,RODAUX.CRD_SNR) ROD2
                                                                                                                    ON ROD2.ROM_RELEASEDATE     = NVL(ROM.ROM_DATE, ROM.ROM_RELEASEDATE)
                                                                                                                   AND ROD2.CD_ID               = ROD.CD_ID
                                                                                                                   AND ROD2.ISS_ID              = ROD.ISS_ID
                                                                                                                   AND ROD2.CRD_SNR             = ROD.CRD_SNR                                       

                                                                                                                 WHERE ((CRDUSROLD.CI_ID IS NOT NULL
                                                                                                                   AND  ROD.ISS_ID  = CRDUSROLD.ISS_ID
                                                                                                                   AND  ROD.CD_ID   = CRDUSROLD.CD_ID                                                                                                                   
                                                                                                                   AND  ROD.CRD_SNR = CRDUSROLD.CRD_SNR) 
                                                                                                                    OR (CRDUSROLD.CI_ID IS NULL
                                                                                                                   AND  ROD.ISS_ID  = CRDUSR.ISS_ID
                                                                                                                   AND  ROD.CD_ID   = CRDUSR.CD_ID                                                                                                                   
                                                                                                                   AND  ROD.CRD_SNR = CRDUSR.CRD_SNR))          
                                                                                                                   AND ROWNUM = 1             
                                                                                                              ))                                   
                                                                                               ELSE ''
                                                                                            END
                                                                                        )
                                                                                 END AS RPCB_DELIVERYPOST,
                                                                                 RPCB.RPCB_FILTER_QTD_CARDS,
                                                                                 CD.CD_DESC,                                                                                 
                                                                                 TO_CHAR(RPCB.RPCB_REGDATE,'DD/MM/YYYY') AS RPCB_REGDATE,
                                                                                 MIN(RP.RP_DESCSHORT) AS RP_DESCSHORT,
                                                                                 CASE RPCB.RPCB_FILTER_UT_ID
                                                                                    WHEN 4 THEN
                                                                                        (
                                                                                             MAX ( CASE WHEN EXISTS (
                                                                                                                        SELECT 1 
                                                                                                                          FROM HOTLISTSINGLE HLS
                                                                                                                         INNER JOIN CARDSXUSERS CRDUSRAUX 
                                                                                                                            ON CRDUSRAUX.CD_ID = HLS.CD_ID
                                                                                                                           AND CRDUSRAUX.CRD_SNR = HLS.CRD_SNR
                                                                                                                           AND CRDUSRAUX.ISS_ID = HLS.ISS_ID
                                                                                                                         WHERE HLS.HLR_ID = >>RECADHLR_ID
                                                                                                                           AND HLS.HLS_STATUS = 'A'
                                                                                                                           AND CRDUSRAUX.USR_ID = CRDUSR.USR_ID
                                                                                                                           AND CRDUSRAUX.CD_ID  = CRDUSR.CD_ID
                                                                                                                           AND CRDUSRAUX.CI_ID = (SELECT MAX(CRDUSRAUX1.CI_ID)
                                                                                                                                                    FROM CARDSXUSERS CRDUSRAUX1
                                                                                                                                                   INNER JOIN HOTLISTSINGLE HLS
                                                                                                                                                      ON HLS.CD_ID   = CRDUSRAUX1.CD_ID
                                                                                                                                                     AND HLS.ISS_ID  = CRDUSRAUX1.ISS_ID
                                                                                                                                                     AND HLS.CRD_SNR = CRDUSRAUX1.CRD_SNR
                                                                                                                                                   WHERE CRDUSRAUX1.CD_ID   = CRDUSR.CD_ID
                                                                                                                                                     AND CRDUSRAUX1.ISS_ID  = CRDUSR.ISS_ID
                                                                                                                                                     AND CRDUSRAUX1.USR_ID  = CRDUSR.USR_ID
                                                                                                                                                     AND CRDUSRAUX1.CI_ID   < CRDUSR.CI_ID
                                                                                                                                                     AND CRDUSRAUX1.CRDUSR_STATUS = 'H'
                                                                                                                                                     AND HLS.HLR_ID NOT IN (SELECT REGEXP_SUBSTR(>>DAMAGED_HLR,'[^,]+', 1, ROWNUM) 
                                                                                                                                                                              FROM DUAL
                                                                                                                                                                           CONNECT BY REGEXP_SUBSTR(>>DAMAGED_HLR, '[^,]+', 1, ROWNUM) IS NOT NULL)
                                                                                                                                                  )
                                                                                                                    )
                                                                                                         THEN 'RECADASTRO'
                                                                                                        WHEN EXISTS (
                                                                                                                        SELECT 1
                                                                                                                          FROM PREREGISTRATIONATTENDANCE PRA
                                                                                                                         INNER JOIN CARDSXUSERS CRDUSRAUX
                                                                                                                            ON CRDUSRAUX.USR_ID  = PRA.USR_ID 
                                                                                                                           AND CRDUSRAUX.CD_ID   = PRA.CD_ID
                                                                                                                           AND CRDUSRAUX.ISS_ID  = PRA.ISS_ID
                                                                                                                           AND CRDUSRAUX.CRD_SNR = PRA.CRD_SNR  
                                                                                                                         WHERE PRA.PRA_STATUS <> 'I'
                                                                                                                           AND CRDUSRAUX.CD_ID   = CRDUSR.CD_ID
                                                                                                                           AND CRDUSRAUX.USR_ID  = CRDUSR.USR_ID
                                                                                                                           AND CRDUSRAUX.CI_ID   = (SELECT MAX(CRDUSRAUX1.CI_ID)
                                                                                                                                                      FROM CARDSXUSERS CRDUSRAUX1
                                                                                                                                                     INNER JOIN HOTLISTSINGLE HLS
                                                                                                                                                        ON HLS.CD_ID   = CRDUSRAUX1.CD_ID
                                                                                                                                                       AND HLS.ISS_ID  = CRDUSRAUX1.ISS_ID
                                                                                                                                                       AND HLS.CRD_SNR = CRDUSRAUX1.CRD_SNR
                                                                                                                                                     WHERE CRDUSRAUX1.CD_ID   = CRDUSR.CD_ID
                                                                                                                                                       AND CRDUSRAUX1.ISS_ID  = CRDUSR.ISS_ID
                                                                                                                                                       AND CRDUSRAUX1.USR_ID  = CRDUSR.USR_ID
                                                                                                                                                       AND CRDUSRAUX1.CI_ID   < CRDUSR.CI_ID
                                                                                                                                                       AND CRDUSRAUX1.CRDUSR_STATUS = 'H'
                                                                                                                                                       AND HLS.HLR_ID NOT IN (SELECT REGEXP_SUBSTR(>>DAMAGED_HLR,'[^,]+', 1, ROWNUM) 
                                                                                                                                                                              FROM DUAL
                                                                                                                                                                           CONNECT BY REGEXP_SUBSTR(>>DAMAGED_HLR, '[^,]+', 1, ROWNUM) IS NOT NULL)
                                                                                                                                                    )
                                                                                                                         UNION
                                                                                                                        SELECT 1
                                                                                                                          FROM SECONDCARDEMISSION SC
                                                                                                                         INNER JOIN CARDSXUSERS CRDUSRAUX
                                                                                                                            ON CRDUSRAUX.USR_ID  = SC.USR_ID 
                                                                                                                           AND CRDUSRAUX.CD_ID   = 2
                                                                                                                           AND CRDUSRAUX.ISS_ID  = 30
                                                                                                                           AND CRDUSRAUX.CRD_SNR = SC.CRD_SNR
                                                                                                                         WHERE SC.UT_ID   = RPCB.RPCB_FILTER_UT_ID
                                                                                                                           AND SC.SC_STATUS <> 'I'
                                                                                                                           AND CRDUSRAUX.USR_ID  = CRDUSR.USR_ID
                                                                                                                           AND CRDUSRAUX.CI_ID = (SELECT MAX(CRDUSRAUX1.CI_ID)
                                                                                                                                                    FROM CARDSXUSERS CRDUSRAUX1
                                                                                                                                                   INNER JOIN HOTLISTSINGLE HLS
                                                                                                                                                      ON HLS.CD_ID   = CRDUSRAUX1.CD_ID
                                                                                                                                                     AND HLS.ISS_ID  = CRDUSRAUX1.ISS_ID
                                                                                                                                                     AND HLS.CRD_SNR = CRDUSRAUX1.CRD_SNR
                                                                                                                                                   WHERE CRDUSRAUX1.CD_ID   = CRDUSR.CD_ID
                                                                                                                                                     AND CRDUSRAUX1.ISS_ID  = CRDUSR.ISS_ID
                                                                                                                                                     AND CRDUSRAUX1.USR_ID  = CRDUSR.USR_ID
                                                                                                                                                     AND CRDUSRAUX1.CI_ID   < CRDUSR.CI_ID
                                                                                                                                                     AND CRDUSRAUX1.CRDUSR_STATUS = 'H'
                                                                                                                                                     AND HLS.HLR_ID NOT IN (SELECT REGEXP_SUBSTR(>>DAMAGED_HLR,'[^,]+', 1, ROWNUM) 
                                                                                                                                                                              FROM DUAL
                                                                                                                                                                           CONNECT BY REGEXP_SUBSTR(>>DAMAGED_HLR, '[^,]+', 1, ROWNUM) IS NOT NULL)
                                                                                                                                                  )
                                                                                                                    )
                                                                                                         THEN '2 VIA'
                                                                                                         ELSE '1 VIA'
                                               
                                                                                                   END)
                                                                                        )
                                                                                    ELSE
                                                                                        (
                                                                                            CASE SUM (DISTINCT (CASE WHEN EXISTS (   SELECT 1 
                                                                                                                                       FROM CARDSXUSERS CRDUSRAUX
                                                                                                                                      INNER JOIN HOTLISTSINGLE HLS
                                                                                                                                         ON HLS.CD_ID   = CRDUSRAUX.CD_ID
                                                                                                                                        AND HLS.ISS_ID  = CRDUSRAUX.ISS_ID
                                                                                                                                        AND HLS.CRD_SNR = CRDUSRAUX.CRD_SNR
                                                                                                                                      WHERE CRDUSRAUX.CD_ID = CRDUSR.CD_ID 
                                                                                                                                        AND CRDUSRAUX.ISS_ID = CRDUSR.ISS_ID 
                                                                                                                                        AND CRDUSRAUX.CRDUSR_STATUS IN ('H')
                                                                                                                                        AND CRDUSRAUX.USR_ID = CRDUSR.USR_ID
                                                                                                                                        AND CRDUSRAUX.CI_ID < CRDUSR.CI_ID
                                                                                                                                        AND HLS.HLR_ID NOT IN (SELECT REGEXP_SUBSTR(>>DAMAGED_HLR,'[^,]+', 1, ROWNUM) 
                                                                                                                                                                FROM DUAL
                                                                                                                                                             CONNECT BY REGEXP_SUBSTR(>>DAMAGED_HLR, '[^,]+', 1, ROWNUM) IS NOT NULL)
                                                                                                                                        AND (CRDUSRAUX.CD_ID IN (SELECT  CD_ID FROM WEBPRODUCT WHERE UT_ID = 5) OR (CRDUSRAUX.CD_ID NOT IN (SELECT  CD_ID FROM WEBPRODUCT WHERE UT_ID = 5) AND HLS.HLR_ID <> >>HLR_ID))
                                                                                                                                 )
                                                                                                                      THEN 2
                                                                                                                      ELSE 1
                                                                                                                END)
                                                                                                     )
                                                                                              WHEN 3 THEN 'AMBOS'
                                                                                              WHEN 2 THEN (  
                                                                                                            CASE WHEN RPCB.RPCB_FILTER_UT_ID = 3 THEN '2 VIA'
                                                                                                            ELSE
                                                                                                                 MAX ( CASE WHEN EXISTS (   SELECT 1 
                                                                                                                                         FROM HOTLISTSINGLE HLS
                                                                                                                                        INNER JOIN CARDSXUSERS CRDUSRAUX
                                                                                                                                           ON HLS.CD_ID   = CRDUSRAUX.CD_ID
                                                                                                                                          AND HLS.ISS_ID  = CRDUSRAUX.ISS_ID 
                                                                                                                                          AND HLS.CRD_SNR = CRDUSRAUX.CRD_SNR
                                                                                                                                        WHERE HLS.HLR_ID  = >>HLR_ID
                                                                                                                                          AND CRDUSRAUX.CI_ID   = (SELECT MAX(CI_ID)
                                                                                                                                                                     FROM CARDIMAGES
                                                                                                                                                                    WHERE CD_ID  = CRDUSRAUX.CD_ID
                                                                                                                                                                      AND USR_ID = CRDUSRAUX.USR_ID
                                                                                                                                                                      AND CI_STATUS = 'H')                             
                                                                                                                                          AND CRDUSRAUX.USR_ID  = CRDUSR.USR_ID
                                                                                                                                          AND CRDUSRAUX.CD_ID   = CRDUSR.CD_ID
                                                                                                                                          AND CRDUSRAUX.ISS_ID  = CRDUSR.ISS_ID
                                                                                                                                   )
                                                                                                                     THEN 'CHIP MORTO'
                                                                                                                     ELSE '2 VIA'
                                                                                                                  END
                                                                                                                )
                                                                                                            END     
                                                                                                          )
                                                                                              WHEN 1 THEN '1 VIA'                                      
                                                                                              ELSE ''
                                                                                         END
                                                                                        )
                                                                                 END AS VIA
                                                                            FROM REMOTEPRINTERCARDS_BATCH RPCB
                                                                           INNER JOIN PROVIDERS P
							                                                  ON RPCB.PRV_ID = P.PRV_ID
                                                                           INNER JOIN REMOTEPRINTERCARDSXBATCH RPCBXB
							                                                  ON RPCBXB.RPCB_ID = RPCB.RPCB_ID
						                                               INNER JOIN CARDSXUSERS CRDUSR
							                                                  ON CRDUSR.CD_ID   = RPCBXB.CD_ID
								                                             AND CRDUSR.ISS_ID  = RPCBXB.ISS_ID
								                                             AND CRDUSR.USR_ID  = RPCBXB.USR_ID
								                                             AND CRDUSR.CRD_SNR = RPCBXB.CRD_SNR
                                                                            LEFT JOIN CARDSXUSERS CRDUSROLD
							                                                  ON CRDUSROLD.CD_ID   = CRDUSR.CD_ID
						                                                     AND CRDUSROLD.ISS_ID  = CRDUSR.ISS_ID
						                                                     AND CRDUSROLD.USR_ID  = CRDUSR.USR_ID
                                                                            LEFT JOIN REMOTEPRINTERCARDS RPC
							                                                  ON RPC.USR_ID  = RPCBXB.USR_ID 
							                                                 AND RPC.CRD_SNR = RPCBXB.CRD_SNR 
							                                                 AND RPC.CD_ID   = RPCBXB.CD_ID 
							                                                 AND RPC.ISS_ID  = RPCBXB.ISS_ID 
                                                                            LEFT JOIN REMOTEPRINTERS RP
							                                                  ON RP.RP_ID  = RPC.RP_ID  
                                                                           INNER JOIN CARDDESIGN CD
							                                                  ON CD.CD_ID = RPCB.RPCB_FILTER_CD_ID
                                                                           WHERE (RPCB.RPCB_STATUS = >>RPCB_STATUS
                                                                              OR  RPCB.RPCB_STATUS = >>RPCB_STATUS_2
                                                                              OR  RPCB.RPCB_STATUS = >>RPCB_STATUS_3)
                                                                             AND (
                                                                                  (        
                                                                                        EXISTS(SELECT 1
                                                                                                 FROM CARDSXUSERS CRDUSRAUX
                                                                                                 LEFT JOIN HOTLISTSINGLE HLS
                                                                                                   ON HLS.CD_ID   = CRDUSRAUX.CD_ID
                                                                                                  AND HLS.ISS_ID  = CRDUSRAUX.ISS_ID
                                                                                                  AND HLS.CRD_SNR = CRDUSRAUX.CRD_SNR
                                                                                                WHERE CRDUSRAUX.CRDUSR_STATUS = 'H'                                                   
                                                                                                  AND CRDUSRAUX.USR_ID = CRDUSR.USR_ID 
                                                                                                  AND CRDUSRAUX.CD_ID  = CRDUSR.CD_ID
                                                                                                  AND CRDUSRAUX.CI_ID  < CRDUSR.CI_ID
                                                                                                  AND HLS.HLR_ID IN (SELECT REGEXP_SUBSTR(>>DAMAGED_HLR,'[^,]+', 1, ROWNUM) 
                                                                                                                       FROM DUAL
                                                                                                                    CONNECT BY REGEXP_SUBSTR(>>DAMAGED_HLR, '[^,]+', 1, ROWNUM) IS NOT NULL))
                                                                                     AND
                                                                                        CRDUSROLD.CI_ID  = (SELECT MIN(CRDUSRAUX.CI_ID)
                                                                                                              FROM CARDSXUSERS CRDUSRAUX
                                                                                                              LEFT JOIN HOTLISTSINGLE HLS
                                                                                                                ON HLS.CD_ID   = CRDUSRAUX.CD_ID
                                                                                                               AND HLS.ISS_ID  = CRDUSRAUX.ISS_ID
                                                                                                               AND HLS.CRD_SNR = CRDUSRAUX.CRD_SNR
                                                                                                             WHERE CRDUSRAUX.CRDUSR_STATUS = 'H'                                                   
                                                                                                               AND CRDUSRAUX.USR_ID = CRDUSR.USR_ID
                                                                                                               AND CRDUSRAUX.CD_ID  = CRDUSR.CD_ID
                                                                                                               AND CRDUSRAUX.ISS_ID = CRDUSR.ISS_ID
                                                                                                               AND CRDUSRAUX.CI_ID < CRDUSR.CI_ID)
                                                                                  )
                                                                                  OR
                                                                                  (
                                                                                    NOT EXISTS(SELECT 1
                                                                                                 FROM CARDSXUSERS CRDUSRAUX
                                                                                                 LEFT JOIN HOTLISTSINGLE HLS
                                                                                                   ON HLS.CD_ID   = CRDUSRAUX.CD_ID
                                                                                                  AND HLS.ISS_ID  = CRDUSRAUX.ISS_ID
                                                                                                  AND HLS.CRD_SNR = CRDUSRAUX.CRD_SNR
                                                                                                WHERE CRDUSRAUX.CRDUSR_STATUS = 'H'                                                   
                                                                                                  AND CRDUSRAUX.USR_ID = CRDUSR.USR_ID 
                                                                                                  AND CRDUSRAUX.CD_ID  = CRDUSR.CD_ID
                                                                                                  AND CRDUSRAUX.CI_ID  < CRDUSR.CI_ID
                                                                                                  AND HLS.HLR_ID IN (SELECT REGEXP_SUBSTR(>>DAMAGED_HLR,'[^,]+', 1, ROWNUM) 
                                                                                                                       FROM DUAL
                                                                                                                    CONNECT BY REGEXP_SUBSTR(>>DAMAGED_HLR, '[^,]+', 1, ROWNUM) IS NOT NULL))
                                                                                    AND CRDUSROLD.CI_ID = CRDUSR.CI_ID
                                                                                  )
                                                                               )
                                                                             {0}
                                                                           GROUP BY RPCB.RPCB_ID,
                                                                                    RPCB.RPCB_STATUS,
                                                                                    P.PRV_DESC,
                                                                                    RPCB.RPCB_FILTER_QTD_CARDS,
                                                                                    RPCB.RPCB_FILTER_CD_ID,
                                                                                    RPCB.RPCB_FILTER_UT_ID,
                                                                                    CD.CD_DESC,
                                                                                    RPCB.RPCB_REGDATE
                                                                      )
                                                                {1}
                                                                ORDER BY RPCB_ID DESC,
                                                                         RPCB_STATUS,
                                                                         RPCB_DELIVERYPOST";

    /// <summary>
    /// The WHERE 1=1 lets optional AND conditions be placed at {0} without checking whether they
    /// come first.
    /// </summary>
    private const string QUERY_BATCHS = @"SELECT RPCB.RPCB_ID, RPCB.RPCB_STATUS, P.PRV_DESC AS RPCB_DELIVERYPOST
                                                        FROM REMOTEPRINTERCARDS_BATCH RPCB
                                                             INNER JOIN PROVIDERS P
							                                     ON RPCB.PRV_ID = P.PRV_ID
                                                             WHERE 1=1
                                                                 {0}
                                                                ORDER BY RPCB.RPCB_ID";

    /// <summary>
    /// Wraps the query placed in {0} as a DISTINCT derived table named ADAPT and appends the text
    /// in {1} after it.
    /// </summary>
    private const string QUERY_ADAPT = "SELECT DISTINCT * FROM ( {0} ) ADAPT {1}";
    /// <summary>
    /// Oracle row-limit wrapper. CreateBatch puts the ordered card query in {0} and "WHERE ROWNUM
    /// &lt;= N" in {1}, so ROWNUM is counted over rows that are already sorted.
    /// </summary>
    private const string QUERY_ADPT2 = @"SELECT * FROM ({0}) ADAPT2 {1}";
    /// <summary>
    /// Wrapper for other databases. CreateBatch puts "TOP N" in {0}, the card query in {1} and the
    /// ORDER BY in {2}, and the outer SELECT on ULTIMO takes the first N sorted rows.
    /// </summary>
    private const string QUERY_ADPT2SQL = @" SELECT {0} * FROM (SELECT TOP 100 PERCENT * FROM ({1}) ADPT2 {2}) ULTIMO ";

    #endregion

    #region Construtors

    /// <summary>
    /// Carrega um lote pelo código
    /// </summary>
    public RemotePrinterCards_Batch(Decimal pRPCB_ID)
    {
        // This loads every column listed in the query into the object through ReflectRow.
        // RPCB_SELECTEDORDERBY is in that list, so Update writes back the stored value for that
        // field.
        SelectCommand lStriSQL = new SelectCommand(QUERYREMOTEPRINTERCARDS_BATCH);
        // The batch id is bound under the name that the >>RPCB_ID marker in the query refers to.
        lStriSQL.Fields.Add(@"RPCB_ID", pRPCB_ID);
        // The row is read on a new database object from CreateDatabase, outside any transaction a
        // caller may hold.
        ReflectRow(lStriSQL.ReturnDataRow(DataBase.Instance.CreateDatabase()));
    }

    /// <summary>
    /// Inicializa uma nova instância de um objeto "RemotePrinterCards_Batch".
    /// </summary>
    public RemotePrinterCards_Batch(Decimal pRPCB_ID, String pRPCB_STATUS, DateTime pRPCB_REGDATE,
        String pRPCB_REGUSER, Decimal pPRV_ID)
    {
        // This sets the fields only and does not touch the database. Add assigns the real id.
        Build(pRPCB_ID, pRPCB_STATUS, pRPCB_REGDATE, pRPCB_REGUSER, pPRV_ID);
    }

    #endregion

    /// <summary>
    /// Constrói um objeto "RemotePrinterCards_Batch".
    /// </summary>
    public void Build(Decimal pRPCB_ID, String pRPCB_STATUS, DateTime pRPCB_REGDATE, String pRPCB_REGUSER,
        Decimal pPRV_ID)
    {
        // The fields and the underlying Row are both set, so the object and its row hold the same
        // values.
        RPCB_ID = pRPCB_ID;
        RPCB_STATUS =  pRPCB_STATUS;
        RPCB_REGDATE =  pRPCB_REGDATE;
        RPCB_REGUSER =  pRPCB_REGUSER;
        PRV_ID =  pPRV_ID;
        // BuildRow copies the same five values into the inherited Row. The filter fields are not
        // among its arguments, so they are set only through their properties.
        BuildRow(Row, pRPCB_ID, pRPCB_STATUS, pRPCB_REGDATE, pRPCB_REGUSER, pPRV_ID);
    }

    /// <summary>
    /// Insere um objeto "RemotePrinterCards_Batch".
    /// </summary>
    public void Add()
    {
        // Any failure, including the id lookup, is rethrown wrapped with the message "Erro ao
        // atualizar" and the original exception as inner exception.
        try
        {
            // The insert targets REMOTEPRINTERCARDS_BATCH and lists every column of the load
            // query, so a row written here can be read back in full.
            InsertCommand lStrSQL = new InsertCommand(@"REMOTEPRINTERCARDS_BATCH");
            // The id is taken from Max.NextValue just before the insert and written back to
            // RPCB_ID, so callers read the new id from this object afterwards.
            RPCB_ID = Max.NextValue("REMOTEPRINTERCARDS_BATCH", "RPCB_ID");
            lStrSQL.Fields.Add(@"RPCB_ID", RPCB_ID);
            lStrSQL.Fields.Add(@"RPCB_STATUS", RPCB_STATUS);
            lStrSQL.Fields.Add(@"RPCB_REGDATE", RPCB_REGDATE);
            lStrSQL.Fields.Add(@"RPCB_REGUSER", RPCB_REGUSER);
            // PRV_ID is the provider passed at construction. The listings inner-join PROVIDERS on
            // it, so a batch appears there only if this id exists in PROVIDERS.
            lStrSQL.Fields.Add(@"PRV_ID", PRV_ID);
            // The filter columns record how the cards were chosen. CreateBatch fills these
            // properties before it calls Add(Transaction), and this overload writes them the same
            // way.
            lStrSQL.Fields.Add(@"RPCB_FILTER_CTY_ID", RPCB_FILTER_CTY_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_UT_ID", RPCB_FILTER_UT_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_INITIAL_USR_ID", RPCB_FILTER_INITIAL_USR_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_FINAL_USR_ID", RPCB_FILTER_FINAL_USR_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_ISS_ID", RPCB_FILTER_ISS_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CD_ID", RPCB_FILTER_CD_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_INITIAL_CRD_SNR", RPCB_FILTER_INITIAL_CRD_SNR);
            lStrSQL.Fields.Add(@"RPCB_FILTER_FINAL_CRD_SNR", RPCB_FILTER_FINAL_CRD_SNR);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CRD_REGUSER", RPCB_FILTER_CRD_REGUSER);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CI_HLSID", RPCB_FILTER_CI_HLSID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_RECHARGEINFO", RPCB_FILTER_RECHARGEINFO);
            lStrSQL.Fields.Add(@"RPCB_FILTER_STUDENTS", RPCB_FILTER_STUDENTS);
            lStrSQL.Fields.Add(@"RPCB_FILTER_HANDICAPPED", RPCB_FILTER_HANDICAPPED);
            lStrSQL.Fields.Add(@"RPCB_FILTER_ELDERLIES", RPCB_FILTER_ELDERLIES);
            lStrSQL.Fields.Add(@"RPCB_FILTER_TRANSPORTPROVIDER", RPCB_FILTER_TRANSPORTPROVIDER);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CRD_DESIGN", RPCB_FILTER_CRD_DESIGN);
            // Holds the card count that CreateBatch sets, or 0 for an object built only through
            // the constructor.
            lStrSQL.Fields.Add(@"RPCB_FILTER_QTD_CARDS", RPCB_FILTER_QTD_CARDS);
            // Stored as the caller's text; the load constructor and Update read and write the same
            // column.
            lStrSQL.Fields.Add(@"RPCB_SELECTEDORDERBY", RPCB_SELECTEDORDERBY);
            // This runs on its own connection, outside any transaction.
            lStrSQL.Execute(DataBase.Instance.CreateDatabase());
        }
        catch (Exception ex)
        {
            // The database error stays in InnerException. Callers that only read Message see the
            // generic text.
            throw new Exception("Erro ao atualizar", ex);
        }
    }

    /// <summary>
    /// Insere um objeto "RemotePrinterCards_Batch" com transação.
    /// </summary>
    public void Add(Transaction pTran)
    {
        // Failures are wrapped the same way as in Add(), with the original exception kept as inner
        // exception.
        try
        {
            // Same insert as Add(), run on the caller's transaction. The column order differs, and
            // PRV_ID comes last, but the set of columns is the same.
            InsertCommand lStrSQL = new InsertCommand(@"REMOTEPRINTERCARDS_BATCH");
            // The next id is read inside pTran, so the new batch row and the rows that use its id
            // are committed or rolled back together.
            RPCB_ID = Max.NextValue("REMOTEPRINTERCARDS_BATCH", "RPCB_ID", pTran);
            // The id just obtained is both written to the row and kept on the object, so
            // CreateBatch can read it for the link and item rows.
            lStrSQL.Fields.Add(@"RPCB_ID", RPCB_ID);
            lStrSQL.Fields.Add(@"RPCB_STATUS", RPCB_STATUS);
            lStrSQL.Fields.Add(@"RPCB_REGDATE", RPCB_REGDATE);
            lStrSQL.Fields.Add(@"RPCB_REGUSER", RPCB_REGUSER);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CTY_ID", RPCB_FILTER_CTY_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_UT_ID", RPCB_FILTER_UT_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_INITIAL_USR_ID", RPCB_FILTER_INITIAL_USR_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_FINAL_USR_ID", RPCB_FILTER_FINAL_USR_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_ISS_ID", RPCB_FILTER_ISS_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CD_ID", RPCB_FILTER_CD_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_INITIAL_CRD_SNR", RPCB_FILTER_INITIAL_CRD_SNR);
            lStrSQL.Fields.Add(@"RPCB_FILTER_FINAL_CRD_SNR", RPCB_FILTER_FINAL_CRD_SNR);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CRD_REGUSER", RPCB_FILTER_CRD_REGUSER);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CI_HLSID", RPCB_FILTER_CI_HLSID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_RECHARGEINFO", RPCB_FILTER_RECHARGEINFO);
            lStrSQL.Fields.Add(@"RPCB_FILTER_STUDENTS", RPCB_FILTER_STUDENTS);
            lStrSQL.Fields.Add(@"RPCB_FILTER_HANDICAPPED", RPCB_FILTER_HANDICAPPED);
            lStrSQL.Fields.Add(@"RPCB_FILTER_ELDERLIES", RPCB_FILTER_ELDERLIES);
            lStrSQL.Fields.Add(@"RPCB_FILTER_TRANSPORTPROVIDER", RPCB_FILTER_TRANSPORTPROVIDER);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CRD_DESIGN", RPCB_FILTER_CRD_DESIGN);
            lStrSQL.Fields.Add(@"RPCB_FILTER_QTD_CARDS", RPCB_FILTER_QTD_CARDS);
            lStrSQL.Fields.Add(@"RPCB_SELECTEDORDERBY", RPCB_SELECTEDORDERBY);
            // The provider column, written last here but with the same value source as in Add().
            lStrSQL.Fields.Add(@"PRV_ID", PRV_ID);
            // Executes on pTran only. Commit or rollback is left to the caller, as CreateBatch
            // does after all its inserts.
            lStrSQL.Execute(pTran);
        }
        catch (Exception ex)
        {
            // A failure here reaches CreateBatch, whose own catch then attempts the rollback.
            throw new Exception("Erro ao atualizar", ex);
        }
    }

    /// <summary>
    /// Atualiza um objeto "RemotePrinterCards_Batch".
    /// </summary>
    public void Update()
    {
        // Failures are wrapped with "Erro ao inserir" and the original exception as inner
        // exception.
        try
        {
            // Every column except RPCB_ID is rewritten from the object's current fields. Loading
            // the batch first, as the callers do, keeps unchanged columns intact.
            UpdateCommand lStrSQL = new UpdateCommand(@"REMOTEPRINTERCARDS_BATCH");
            // RPCB_REGDATE and RPCB_REGUSER are rewritten too, so changing them on the object
            // changes the stored registration data.
            lStrSQL.Fields.Add(@"RPCB_STATUS", RPCB_STATUS);
            lStrSQL.Fields.Add(@"RPCB_REGDATE", RPCB_REGDATE);
            lStrSQL.Fields.Add(@"RPCB_REGUSER", RPCB_REGUSER);
            lStrSQL.Fields.Add(@"PRV_ID", PRV_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CTY_ID", RPCB_FILTER_CTY_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_UT_ID", RPCB_FILTER_UT_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_INITIAL_USR_ID", RPCB_FILTER_INITIAL_USR_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_FINAL_USR_ID", RPCB_FILTER_FINAL_USR_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_ISS_ID", RPCB_FILTER_ISS_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CD_ID", RPCB_FILTER_CD_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_INITIAL_CRD_SNR", RPCB_FILTER_INITIAL_CRD_SNR);
            lStrSQL.Fields.Add(@"RPCB_FILTER_FINAL_CRD_SNR", RPCB_FILTER_FINAL_CRD_SNR);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CRD_REGUSER", RPCB_FILTER_CRD_REGUSER);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CI_HLSID", RPCB_FILTER_CI_HLSID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_RECHARGEINFO", RPCB_FILTER_RECHARGEINFO);
            lStrSQL.Fields.Add(@"RPCB_FILTER_STUDENTS", RPCB_FILTER_STUDENTS);
            lStrSQL.Fields.Add(@"RPCB_FILTER_HANDICAPPED", RPCB_FILTER_HANDICAPPED);
            lStrSQL.Fields.Add(@"RPCB_FILTER_ELDERLIES", RPCB_FILTER_ELDERLIES);
            lStrSQL.Fields.Add(@"RPCB_FILTER_TRANSPORTPROVIDER", RPCB_FILTER_TRANSPORTPROVIDER);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CRD_DESIGN", RPCB_FILTER_CRD_DESIGN);
            // The card count is rewritten with whatever the object holds. A batch built without
            // loading would overwrite the stored count with 0.
            lStrSQL.Fields.Add(@"RPCB_FILTER_QTD_CARDS", RPCB_FILTER_QTD_CARDS);
            lStrSQL.Fields.Add(@"RPCB_SELECTEDORDERBY", RPCB_SELECTEDORDERBY);
            // This updates only the row whose RPCB_ID matches the object. An id that matches no
            // row updates nothing.
            lStrSQL.Condition = @"WHERE RPCB_ID = <<RPCB_ID";
            // The <<RPCB_ID marker in the condition is bound from Conditions, separately from the
            // SET values in Fields.
            lStrSQL.Conditions.Add(@"RPCB_ID", RPCB_ID);
            // Runs on its own database object with no transaction. Refresh_Concluded_Batch_Status
            // uses this overload, one batch at a time.
            lStrSQL.Execute(DataBase.Instance.CreateDatabase());
        }
        catch (Exception ex)
        {
            // The original error is kept as inner exception.
            throw new Exception("Erro ao inserir", ex);
        }
    }

    /// <summary>
    /// Atualiza um objeto "RemotePrinterCards_Batch".
    /// </summary>
    public void Update(Transaction pTran)
    {
        // Same column list and key as Update(), run on the caller's transaction.
        try
        {
            // Send_Batch_ToPrint, Reprint_Batch and CancelReprint_Batch call this overload so the
            // status change commits or rolls back with their print-row changes.
            UpdateCommand lStrSQL = new UpdateCommand(@"REMOTEPRINTERCARDS_BATCH");
            lStrSQL.Fields.Add(@"RPCB_STATUS", RPCB_STATUS);
            lStrSQL.Fields.Add(@"RPCB_REGDATE", RPCB_REGDATE);
            lStrSQL.Fields.Add(@"RPCB_REGUSER", RPCB_REGUSER);
            lStrSQL.Fields.Add(@"PRV_ID", PRV_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CTY_ID", RPCB_FILTER_CTY_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_UT_ID", RPCB_FILTER_UT_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_INITIAL_USR_ID", RPCB_FILTER_INITIAL_USR_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_FINAL_USR_ID", RPCB_FILTER_FINAL_USR_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_ISS_ID", RPCB_FILTER_ISS_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CD_ID", RPCB_FILTER_CD_ID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_INITIAL_CRD_SNR", RPCB_FILTER_INITIAL_CRD_SNR);
            lStrSQL.Fields.Add(@"RPCB_FILTER_FINAL_CRD_SNR", RPCB_FILTER_FINAL_CRD_SNR);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CRD_REGUSER", RPCB_FILTER_CRD_REGUSER);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CI_HLSID", RPCB_FILTER_CI_HLSID);
            lStrSQL.Fields.Add(@"RPCB_FILTER_RECHARGEINFO", RPCB_FILTER_RECHARGEINFO);
            lStrSQL.Fields.Add(@"RPCB_FILTER_STUDENTS", RPCB_FILTER_STUDENTS);
            lStrSQL.Fields.Add(@"RPCB_FILTER_HANDICAPPED", RPCB_FILTER_HANDICAPPED);
            lStrSQL.Fields.Add(@"RPCB_FILTER_ELDERLIES", RPCB_FILTER_ELDERLIES);
            lStrSQL.Fields.Add(@"RPCB_FILTER_TRANSPORTPROVIDER", RPCB_FILTER_TRANSPORTPROVIDER);
            lStrSQL.Fields.Add(@"RPCB_FILTER_CRD_DESIGN", RPCB_FILTER_CRD_DESIGN);
            lStrSQL.Fields.Add(@"RPCB_FILTER_QTD_CARDS", RPCB_FILTER_QTD_CARDS);
            lStrSQL.Fields.Add(@"RPCB_SELECTEDORDERBY", RPCB_SELECTEDORDERBY);
            // The key condition is the same as in Update(): only the row with this object's
            // RPCB_ID is changed.
            lStrSQL.Condition = @"WHERE RPCB_ID = <<RPCB_ID";
            lStrSQL.Conditions.Add(@"RPCB_ID", RPCB_ID);
            // Committing is left to the caller that owns pTran.
            lStrSQL.Execute(pTran);
        }
        catch (Exception ex)
        {
            // The wrapped exception reaches the caller, which then decides whether to roll back
            // pTran.
            throw new Exception("Erro ao inserir", ex);
        }
    }

    #region Métodos
    /// <summary>
    /// Deletes a batch by id whatever its status. REMOTEPRINTERCARDS rows already made by
    /// Send_Batch_ToPrint are not deleted, and neither are the STUDENTLOG entries.
    /// </summary>
    public static void CancelBatch(decimal pRPCB_ID)
    {
        // All link rows and then the batch row are deleted in one transaction. The child tables go
        // first, so no link row is left pointing at a removed batch. Nothing is deleted if any
        // step fails.
        Transaction Tran = new Transaction(DataBase.Instance.CreateDatabase());
        try
        {
            // Item rows are removed first. The three link tables follow, each filtered by the same
            // batch id.
            SqlQuery Sql = new SqlQuery(Tran, "DELETE FROM REMOTEPRINTERCARDSXBATCH WHERE RPCB_ID = >>RPCB_ID");
            Sql.AddParameter("RPCB_ID", pRPCB_ID);
            Sql.ExecuteNonQuery();

            // Local agenda link rows, created by CreateBatch when the elderly argument was used.
            Sql = new SqlQuery(Tran, "DELETE FROM REMOTEPRINTERCARDS_BATCHXLA WHERE RPCB_ID = >>RPCB_ID");
            Sql.AddParameter("RPCB_ID", pRPCB_ID);
            Sql.ExecuteNonQuery();

            // Provider link rows, created for the transport, school and handicapped groupings.
            Sql = new SqlQuery(Tran, "DELETE FROM REMOTEPRINTERCARDS_BATCHXPRV WHERE RPCB_ID = >>RPCB_ID");
            Sql.AddParameter("RPCB_ID", pRPCB_ID);
            Sql.ExecuteNonQuery();

            // TP link rows, created when the TP argument was used.
            Sql = new SqlQuery(Tran, "DELETE FROM REMOTEPRINTERCARDS_BATCHXTP WHERE RPCB_ID = >>RPCB_ID");
            Sql.AddParameter("RPCB_ID", pRPCB_ID);
            Sql.ExecuteNonQuery();

            // The batch row goes last, after every table that holds its RPCB_ID.
            SqlQuery Sql2 = new SqlQuery(Tran, "DELETE FROM REMOTEPRINTERCARDS_BATCH WHERE RPCB_ID = >>RPCB_ID");
            Sql2.AddParameter("RPCB_ID", pRPCB_ID);
            Sql2.ExecuteNonQuery();

            // A batch id that matches nothing still commits, since each delete simply affects no
            // rows.
            Tran.Commit();
        }
        catch (Exception ex)
        {
            // A rollback is attempted before the error is wrapped and rethrown, so partial deletes
            // are undone.
            if (Tran.InternalTransaction.Connection.State != ConnectionState.Broken || Tran.InternalTransaction.Connection.State != ConnectionState.Closed) Tran.Rollback();
            // The original error is kept as inner exception under the message "Erro ao remover
            // lote".
            throw new Exception("Erro ao remover lote", ex);
        }
    }

    /// <summary>
    /// Runs a single status update on its own database object, with no transaction. No item rows,
    /// link rows or print rows are changed.
    /// </summary>
    public static void CancelBatchBeforePrint(decimal pRPCB_ID)
    {
        try
        {
            // Only the batch status is changed, to "I", and its item rows are kept. Batches at "I"
            // are ignored by the card-selection check, so their cards become eligible again.
            UpdateCommand Update = new UpdateCommand("REMOTEPRINTERCARDS_BATCH");
            // The status is written as a literal, so the batch is not loaded first and no other
            // column is touched.
            Update.Fields.Add("RPCB_STATUS", "I");
            Update.Condition = @"WHERE RPCB_ID = <<RPCB_ID";
            Update.Conditions.Add("RPCB_ID", pRPCB_ID);
            // A batch id that matches no row changes nothing.
            Update.Execute(DataBase.Instance.CreateDatabase());

        }
        catch (Exception ex)
        {
            // The original error is kept as inner exception under "Erro ao cancelar lote".
            throw new Exception("Erro ao cancelar lote", ex);
        }
    }

    /// <summary>
    /// Sets the batch to "I" as CancelBatchBeforePrint does, then updates the STUDENTLOG entries
    /// for each item's user that carry this batch id as their code.
    /// </summary>
    public static void CancelBatchBeforePrint_Belnetec(decimal pRPCB_ID)
    {
        try
        {
            //Cancela lote
            UpdateCommand Update = new UpdateCommand("REMOTEPRINTERCARDS_BATCH");
            // The status literal matches CancelBatchBeforePrint, so both cancel paths leave the
            // batch eligible for reselection in the same way.
            Update.Fields.Add("RPCB_STATUS", "I");
            Update.Condition = @"WHERE RPCB_ID = <<RPCB_ID";
            Update.Conditions.Add("RPCB_ID", pRPCB_ID);
            // This update commits on its own before the log loop starts. A later failure leaves
            // the batch at "I" with only some log rows changed.
            Update.Execute(DataBase.Instance.CreateDatabase());

            //Cancela histórico de impressão
            IObject[] lList = RemotePrinterCardsxBatch.List(pRPCB_ID);

            // Runs one update per item. If a user has several cards in the batch, the first pass
            // changes that user's rows and later passes find no row still at the issuance
            // situation.
            foreach (RemotePrinterCardsxBatch item in lList)
            {
                // The target is STUDENTLOG. The SET clause writes SIT_ID and STL_DATE, and the
                // WHERE clause selects by user, code and current situation.
                UpdateCommand lStriSQL = new UpdateCommand("STUDENTLOG");
                // Each item gets its own transaction, committed right after its update, so the
                // items are not rolled back together.
                Transaction Tran = new Transaction(DataBase.Instance.CreateDatabase());
                lStriSQL.Fields.Add("SIT_ID", 7080);                                //Situação CANCELADO
                // STL_DATE is overwritten with the cancel time, so the log row now shows when it
                // was cancelled.
                lStriSQL.Fields.Add("STL_DATE", DateTime.Now);
                // The user comes from the item row loaded by RemotePrinterCardsxBatch.List.
                lStriSQL.Conditions.Add("USR_ID", item.USR_ID);
                // STL_COD is matched against the batch id, so only log rows written with this
                // batch's code are changed.
                lStriSQL.Conditions.Add("STL_COD", pRPCB_ID);
                lStriSQL.Conditions.Add("NEW_SIT_ID", 7000);                        //Situação de EMISSÃO DE CARTÃO
                // SIT_ID is compared with the bound NEW_SIT_ID while the SET clause writes SIT_ID,
                // so only rows still at the issuance situation move to the cancelled one.
                lStriSQL.Condition = string.Format("WHERE USR_ID = <<USR_ID AND STL_COD = <<STL_COD AND SIT_ID = <<NEW_SIT_ID");
                // Executes inside the per-item transaction created above.
                lStriSQL.Execute(Tran);
                // Commits before the next item, so earlier log changes stay even if a later item
                // fails.
                Tran.Commit();
            }           
        }
        catch (Exception ex)
        {
            // The original error is kept as inner exception. Work already committed is not undone.
            throw new Exception("Erro ao cancelar lote", ex);
        }
    }

    /// <summary>
    /// Monta a lista de códigos numéricos para a cláusula IN
    /// </summary>
    /// <param name="pIds">Códigos separados por ponto e vírgula</param>
    private static string IdList(string pIds)
    {
        // Callers pass only strings that String.IsNullOrEmpty has already accepted, so Split
        // always has text to work on.
        List<string> laIds = new List<string>();
        // Both ";" and "," are accepted as separators, blank entries are dropped and each id is
        // normalised through decimal. For example, "3; 007,,12" gives "3,7,12". An entry that is
        // not numeric throws FormatException.
        foreach (string lsId in pIds.Split(';', ','))
            if (lsId.Trim().Length > 0)
                laIds.Add(Convert.ToDecimal(lsId.Trim()).ToString());
        // The result has no spaces, so it can be placed straight between the parentheses of an IN
        // clause built by concatenation.
        return String.Join(",", laIds.ToArray());
    }

    /// <summary>
    /// Cria o lote de emissão de cartões
    /// </summary>
    /// <param name="pRPC_REGUSER">Usuario</param>
    /// <param name="pQty">Retorna a quantidade de itens que foram inseridos no lote</param>
    /// <param name="pCTY_ID">Cidade</param>
    /// <param name="pUSR_ID_Initial">Inicial do númerod e usuário</param>
    /// <param name="pUSR_ID_Final">Final do número de usuário</param>
    /// <param name="pCardCode_Initial">inicial do Serial do Cardão</param>
    /// <param name="pCardCode_Final">Final do Serial do Cardão</param>
    /// <param name="pTransportProvider">Ids dos Provedores transporte </param>
    /// <param name="pSchoolProvider">Ids dos Provedores escola</param>
    /// <param name="pHandicappedProvider">Ids dos Provedores Deficiente</param>
    /// <param name="pElderlyProvider">Ids dos Provedores Idoso</param>
    /// <param name="pUT_ID">Unidade</param>
    public static decimal CreateBatch(String pRPC_REGUSER, out decimal pQty, decimal pPRV_ID, int pCTY_ID, decimal? pUSR_ID_Initial, decimal? pUSR_ID_Final,
                                           string pCardCode_Initial, string pCardCode_Final, string pCRD_REGUSER, string pCRD_DESIGN, int pOrderBy,
                                           string pTransportProvider, string pSchoolProvider, string pHandicappedProvider, string pElderlyProvider, string pTranspProvider,
                                           int pUT_ID, HotList_Status pHLS_Status, decimal pQtd_Max, DateTime? pDataIniCadastro, DateTime? pDataFimCadastro,
                                           String pRPCB_SELECTEDORDERBY, ref string pCardsWithExpiredApplication, bool pCheckBoxAll = false)
    {
        // Created only once the SQL text is complete, just before the select. It then covers the
        // select and every insert that follows.
        Transaction Tran;
        SelectCommand Sql;
        DataTable Table;
        RemotePrinterCardsxBatch RemotePrinterBach;
        // An OperationResult is built here with the other locals.
        OperationResult loResult = new OperationResult();
        // Holds the new batch id returned to the caller. It is assigned only after Add, and the
        // zero-row path returns before that.
        Decimal lnCode;

        // Collects every optional AND condition. The text is placed at {0} of the card query,
        // after the two NOT EXISTS checks, so each piece must start with " AND".
        String lsNoReprintCards = "";
        // Stays empty unless the switch on pOrderBy sets it, and the same text is used inside and
        // outside the row-limit wrappers.
        String lsOrderedBy = "";
        // Only one of lsRowNum and lsTop is set, depending on database type, and only when
        // pQtd_Max is not zero.
        String lsRowNum = null;
        String lsTop = null;
        // Fills placeholder {2}, the leading slot in both the SELECT list and the GROUP BY, so the
        // two lists stay the same.
        String lsNULL = "";

        // Per-batch item number read from the MAX+1 query for each card.
        decimal lnId;
        String lsSql;
        // Maps a grouping id to the id of the link row already inserted for it during this call.
        Dictionary<decimal, decimal> laProviders = new Dictionary<decimal, decimal>();
        // At most one of these three is filled for a card, chosen by which provider argument is
        // set. The other two go to the item row as null.
        decimal? lnPRV_ID_SENDER = null;
        decimal? lnRPCBLA_ID = null;
        decimal? lnRPCBTP_ID = null;

        //Monta Query
        lsSql = QUERY_SELECT_CARDSTOPRINT;
        // The batch starts with status "T" and a placeholder id of -1. It takes its real id only
        // when inserted. The filter fields set below are stored with the batch to record how it
        // was selected.
        RemotePrinterCards_Batch RPC =  new RemotePrinterCards_Batch(-1, "T", DateTime.Now, pRPC_REGUSER, pPRV_ID);
        // Written straight to the field because it is not one of the Build arguments.
        RPC._RPCB_SELECTEDORDERBY = pRPCB_SELECTEDORDERBY;

        // A value of -1 means no city filter. Cards with no CTY_ID are still excluded, and the
        // stored filter is null.
        if (pCTY_ID == -1)
        {
            lsNoReprintCards += " AND C.CTY_ID IS NOT NULL";
            RPC._RPCB_FILTER_CTY_ID = null;
        }
        else
        {
            // The city id is concatenated as integer text, not bound. For example, 12 gives " AND
            // C.CTY_ID  = 12".
            lsNoReprintCards += " AND C.CTY_ID  = " + pCTY_ID;
            // Stored so the batch records which city was used.
            RPC._RPCB_FILTER_CTY_ID = pCTY_ID;
        }

        // A value of -1 for pUT_ID means any user type. Users must still have at least one
        // USERSXUSERTYPES row, and the stored filter is null.
        if (pUT_ID == -1)
        {
            // USERSXUSERTYPES is inner-joined, so this condition only repeats what the join
            // already needs: at least one type row per user.
            lsNoReprintCards += " AND UXUT.UT_ID IS NOT NULL";
            RPC.RPCB_FILTER_UT_ID = null;
        }
        else
        {
            // With a specific type, only users holding that type pass. The GROUP BY keeps one row
            // per card even when the type join repeats a user.
            lsNoReprintCards += " AND UXUT.UT_ID  = " + pUT_ID;
            RPC.RPCB_FILTER_UT_ID = pUT_ID;
        }

        // The design filter compares C.CD_ID with the bound text of pCRD_DESIGN. The same text
        // goes into RPCB_FILTER_CRD_DESIGN, while RPCB_FILTER_CD_ID is cleared below.
        if (!String.IsNullOrEmpty(pCRD_DESIGN))
        {
            // The bound value is the caller's text as given. It is not converted to a number
            // first.
            lsNoReprintCards += " AND C.CD_ID = >>FILTER_CD_ID";
            // Stores the same text that is bound, so the recorded filter matches what was queried.
            RPC.RPCB_FILTER_CRD_DESIGN = pCRD_DESIGN;
        }
        else
            RPC.RPCB_FILTER_CRD_DESIGN = null;

        //USR_ID
        if (pUSR_ID_Initial != null && pUSR_ID_Final != null)
        {
            // The user id bounds are written into the SQL as decimal text, not bound as
            // parameters, and both ends are inclusive. For example, 100 and 200 give "CXU.USR_ID
            // >= 100 AND CXU.USR_ID <=200".
            lsNoReprintCards += @" AND CXU.USR_ID >= " + pUSR_ID_Initial + " AND CXU.USR_ID <=" + pUSR_ID_Final;
            // Both bounds are stored, so the batch records the exact range used.
            RPC.RPCB_FILTER_INITIAL_USR_ID = pUSR_ID_Initial;
            RPC.RPCB_FILTER_FINAL_USR_ID = pUSR_ID_Final;
        }
        else if (pUSR_ID_Initial != null)
        {
            // Lower bound only. The stored final bound is null, which records an open-ended range.
            lsNoReprintCards += " AND CXU.USR_ID >= " + pUSR_ID_Initial;
            RPC.RPCB_FILTER_INITIAL_USR_ID = pUSR_ID_Initial;
            RPC.RPCB_FILTER_FINAL_USR_ID = null;
        }
        else if (pUSR_ID_Final != null)
        {
            // Upper bound only. The stored initial bound is null.
            lsNoReprintCards += " AND CXU.USR_ID <= " + pUSR_ID_Final;
            RPC.RPCB_FILTER_INITIAL_USR_ID = null;
            RPC.RPCB_FILTER_FINAL_USR_ID = pUSR_ID_Final;
        }
        else
        {
            // No user filter was used, so both stored bounds are null.
            RPC.RPCB_FILTER_INITIAL_USR_ID = null;
            RPC.RPCB_FILTER_FINAL_USR_ID = null;
        }
        //CRD_SNR
        if (!String.IsNullOrEmpty(pCardCode_Initial) && !String.IsNullOrEmpty(pCardCode_Final))
        {
            // The serial bounds are converted with Convert.ToDecimal both here and where the
            // parameters are bound. Text that is not numeric throws before the query runs. The
            // issuer and design filters are always stored as null, whatever branch runs.
            lsNoReprintCards += @" AND C.CRD_SNR >= >>FILTER_CRD_SNR_INI";
            RPC.RPCB_FILTER_ISS_ID = null; 
            RPC.RPCB_FILTER_CD_ID = null; 
            RPC.RPCB_FILTER_INITIAL_CRD_SNR = Convert.ToDecimal(pCardCode_Initial);
            // Both bounds are inclusive. For example, 1000 and 1999 select serials 1000 through
            // 1999.
            lsNoReprintCards += " AND C.CRD_SNR <= >>FILTER_CRD_SNR_FIM";
            RPC.RPCB_FILTER_FINAL_CRD_SNR = Convert.ToDecimal(pCardCode_Final);
        }
        else if (!String.IsNullOrEmpty(pCardCode_Initial) && String.IsNullOrEmpty(pCardCode_Final))
        {
            // Lower serial bound only. The stored final serial is null.
            lsNoReprintCards += " AND C.CRD_SNR >= >>FILTER_CRD_SNR_INI";
            RPC.RPCB_FILTER_ISS_ID = null; 
            RPC.RPCB_FILTER_CD_ID = null; 
            RPC.RPCB_FILTER_INITIAL_CRD_SNR =  Convert.ToDecimal(pCardCode_Initial);  
            RPC.RPCB_FILTER_FINAL_CRD_SNR = null;
        }
        else if (String.IsNullOrEmpty(pCardCode_Initial) && !String.IsNullOrEmpty(pCardCode_Final))
        {
            // Upper serial bound only. The stored initial serial is null.
            lsNoReprintCards += " AND C.CRD_SNR <= >>FILTER_CRD_SNR_FIM";
            RPC.RPCB_FILTER_ISS_ID = null; 
            RPC.RPCB_FILTER_CD_ID = null; 
            RPC.RPCB_FILTER_INITIAL_CRD_SNR= null;
            RPC.RPCB_FILTER_FINAL_CRD_SNR = Convert.ToDecimal(pCardCode_Final);
        }
        else{
            // No serial filter was used. All four stored serial and key fields are null.
            RPC.RPCB_FILTER_ISS_ID = null; 
            RPC.RPCB_FILTER_CD_ID = null; 
            RPC.RPCB_FILTER_INITIAL_CRD_SNR=null;
            RPC.RPCB_FILTER_FINAL_CRD_SNR= null;
        }

        //CRD_REGUSER
        if (!String.IsNullOrEmpty(pCRD_REGUSER))
        {
            // CRD_REGUSER is written without an alias. It resolves to CARDS because no other
            // joined table in this query has a column by that name.
            lsNoReprintCards += " AND CRD_REGUSER = >>FILTER_CRD_REGUSER";
            // Stored as given, matching the bound FILTER_CRD_REGUSER value.
            RPC.RPCB_FILTER_CRD_REGUSER = pCRD_REGUSER;
        }
        else
            RPC.RPCB_FILTER_CRD_REGUSER = null;

        //HotList Status
        if (pHLS_Status == HotList_Status.All)
        {
            // All adds no SQL condition and leaves the CARDIMAGES join out of the query.
            RPC.RPCB_FILTER_CI_HLSID = null;
        }
        else if (pHLS_Status == HotList_Status.HLS_ID_NotNull)
        {
            // This condition refers to the CI alias and to CI_STATUS. It only works because the
            // CARDIMAGES join is put into placeholder {1} whenever pHLS_Status is not All. Adding
            // a CI condition for the All case would need that join too.
            lsNoReprintCards += " AND CI.CI_HLSID IS NOT NULL AND (CI_STATUS ='A' OR CI_STATUS = 'T')";
            // The stored text describes the condition. This class only writes it and never parses
            // it back.
            RPC.RPCB_FILTER_CI_HLSID = "NOT NULL";
        }
        else if (pHLS_Status == HotList_Status.HLS_ID_Null)
        {
            lsNoReprintCards += " AND CI.CI_HLSID IS NULL AND (CI_STATUS ='A' OR CI_STATUS = 'T')";
            // The same CI_STATUS restriction to 'A' or 'T' applies as in the NOT NULL branch; only
            // the CI_HLSID test differs.
            RPC.RPCB_FILTER_CI_HLSID = "NULL";
        }
        // These filter fields are never filled from the provider arguments, so they are always
        // stored as null for batches created here.
        RPC.RPCB_FILTER_RECHARGEINFO = null;        
        RPC.RPCB_FILTER_STUDENTS = null;
        RPC.RPCB_FILTER_HANDICAPPED = null;            
        RPC.RPCB_FILTER_ELDERLIES = null;
        RPC.RPCB_FILTER_TRANSPORTPROVIDER = null;


        //Transport Provider
        if (!String.IsNullOrEmpty(pTransportProvider))
        {
            // Only the first non-empty provider argument is used: transport, then school, then
            // handicapped, then local agenda, then TP. The ORDER BY choice under case 3 and the
            // grouping loop after the query follow the same precedence. All three places must
            // change together, or rows would be grouped by a column that was never filtered.
            if (!pCheckBoxAll)
                lsNoReprintCards += " AND RI.PRV_ID IN (" + IdList(pTransportProvider) + ")";
            else
                lsNoReprintCards += @" AND RI.PRV_ID IN (SELECT PRV.PRV_ID
                                                                                              FROM PROVIDERS PRV 
							                                                                     INNER JOIN PROVIDERSXPROVIDERTYPES PRVXPRVTP 
							                                                                        ON PRV.PRV_ID = PRVXPRVTP.PRV_ID
                                                                                             WHERE PRV.PRV_STATUS = 'A'
                                                                                               AND PRVXPRVTP.PRVPRVT_STATUS = 'A'
                                                                                               AND PRVXPRVTP.PRVT_CODE IN (2))";
        }
        //SchoolProvider
        else if (!String.IsNullOrEmpty(pSchoolProvider))
        {
            // With pCheckBoxAll, the id list is ignored and every active provider with an active
            // link to the provider type code in the subquery qualifies.
            if (!pCheckBoxAll)
                lsNoReprintCards += " AND STU.PRV_ID IN (" + IdList(pSchoolProvider) + ")";
            else lsNoReprintCards += @" AND STU.PRV_ID IN (SELECT PRV.PRV_ID
                                                                                               FROM PROVIDERS PRV 
							                                                                      INNER JOIN PROVIDERSXPROVIDERTYPES PRVXPRVTP 
							                                                                         ON PRV.PRV_ID = PRVXPRVTP.PRV_ID
                                                                                              WHERE PRV.PRV_STATUS = 'A'
                                                                                                AND PRVXPRVTP.PRVPRVT_STATUS = 'A'
                                                                                                AND PRVXPRVTP.PRVT_CODE IN (1)) ";
        }
        //HandicappedProvider
        else if (!String.IsNullOrEmpty(pHandicappedProvider))
        {
            // Handicapped grouping: matches HC.PRV_ID from the active HANDICAPPED join, by listed
            // ids or by the provider type subquery.
            if (!pCheckBoxAll)
                lsNoReprintCards += " AND HC.PRV_ID IN (" + IdList(pHandicappedProvider) + ")";
            else
                lsNoReprintCards += @" AND HC.PRV_ID IN (SELECT PRV.PRV_ID
                                                                                               FROM PROVIDERS PRV 
							                                                                      INNER JOIN PROVIDERSXPROVIDERTYPES PRVXPRVTP 
							                                                                         ON PRV.PRV_ID = PRVXPRVTP.PRV_ID
                                                                                              WHERE PRV.PRV_STATUS = 'A'
                                                                                                AND PRVXPRVTP.PRVPRVT_STATUS = 'A'
                                                                                                AND PRVXPRVTP.PRVT_CODE IN (5)) ";
        }
        //LocalAgenda
        else if (!String.IsNullOrEmpty(pElderlyProvider))
        {
            // The elderly filter matches EY.LA_ID, a local agenda id, not a provider id. Its
            // grouping inserts RemotePrinterCardsBatchXLA rows instead of provider links.
            if (!pCheckBoxAll)
                lsNoReprintCards += " AND EY.LA_ID IN (" + IdList(pElderlyProvider) + ")";
            else lsNoReprintCards += @" AND EY.LA_ID IN (SELECT LA.LA_ID
                                                                                             FROM LOCALAGENDA LA
                                                                                            WHERE LA.LA_STATUS = 'A') ";
        }
        else if (!String.IsNullOrEmpty(pTranspProvider))
        {
            // The ids here are transport-provider ids matched against PRS.TP_ID from the PERSONNEL
            // join. The all option takes every active TRANSPORTPROVIDERS row.
            if (!pCheckBoxAll)
                lsNoReprintCards += " AND PRS.TP_ID IN (" + IdList(pTranspProvider) + ")";
            else lsNoReprintCards += @" AND PRS.TP_ID IN (SELECT TP.TP_ID
                                                                                              FROM TRANSPORTPROVIDERS TP
                                                                                             WHERE TP.TP_STATUS = 'A') ";
        }

        // The registration date bounds are inclusive and bound with ItemType.Date. Each bound is
        // added only when given, so either one can be used alone.
        if (pDataIniCadastro != null)
        {
            // The INI value is bound further down under the same null test, so the marker and its
            // value are always added together.
            lsNoReprintCards += " AND C.CRD_REGDATE >= >>CRD_REGDATE_INI";
        }

        if (pDataFimCadastro != null)
        {
            // The FIM value follows the same pairing rule with its binding.
            lsNoReprintCards += " AND C.CRD_REGDATE <= >>CRD_REGDATE_FIM";
        }

        // When pOrderBy is not 0 to 3, or is 3 with no provider argument, lsOrderedBy stays empty
        // and no ORDER BY is added.
        switch (pOrderBy)
        {
            // CRD_REGDATE, USR_NAME and the key columns are output names of the card query, so the
            // same ORDER BY text works inside and outside the wrappers.
            case 0 : lsOrderedBy = " ORDER BY CRD_REGDATE"; break;
            // Key order: issuer, then design, then serial, which is the card's full key.
            case 1 : lsOrderedBy = " ORDER BY ISS_ID, CD_ID, CRD_SNR"; break;
            // Orders by the user's name from USERS, grouped per card.
            case 2 : lsOrderedBy = " ORDER BY USR_NAME"; break;
            // Sorting by provider puts each provider's cards together, so they get consecutive
            // item numbers. For example, with pSchoolProvider "4;9", every card of provider 4
            // comes before those of provider 9.
            case 3 :
                if (!string.IsNullOrEmpty(pTransportProvider))
                    lsOrderedBy = " ORDER BY PRV_ID_RI, ISS_ID, CD_ID, CRD_SNR";
                else if (!string.IsNullOrEmpty(pSchoolProvider))
                    lsOrderedBy = " ORDER BY PRV_ID_STU, ISS_ID, CD_ID, CRD_SNR";
                else if (!string.IsNullOrEmpty(pHandicappedProvider))
                    lsOrderedBy = " ORDER BY PRV_ID_HC, ISS_ID, CD_ID, CRD_SNR";
                else if (!string.IsNullOrEmpty(pElderlyProvider))
                    lsOrderedBy = " ORDER BY LA_ID, ISS_ID, CD_ID, CRD_SNR";
                else if (!string.IsNullOrEmpty(pTranspProvider))
                    lsOrderedBy = " ORDER BY TP_ID, ISS_ID, CD_ID, CRD_SNR";
                // Only the first provider argument that is set picks the sort column, the same
                // precedence the filter branches used.
                break;
        }

        //Limit Cards Results
        if (pQtd_Max != 0)
            if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                lsRowNum = "WHERE ROWNUM <= " + pQtd_Max.ToString();
            else
                lsTop = "TOP " + pQtd_Max.ToString();


        //Complementa Query
        if (pHLS_Status != HotList_Status.All)
            lsSql = string.Format(lsSql, lsNoReprintCards, @"INNER JOIN CARDIMAGES CI 
                                                                                       ON CI.USR_ID = U.USR_ID
                                                                                          AND CI.CD_ID = C.CD_ID ", lsNULL);
        else
            lsSql = string.Format(lsSql, lsNoReprintCards, "", lsNULL);

        // On Oracle the ORDER BY goes inside the query before it is wrapped with ROWNUM. This
        // makes the limit keep the first N rows in the chosen order rather than an arbitrary N.
        // The same clause is added again outside the wrapper so the final rows stay sorted.
        if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle || pQtd_Max == 0)
            lsSql += lsOrderedBy;

        // Here is the Oracle result with pQtd_Max = 50 and pOrderBy = 0: "SELECT * FROM (<query>
        // ORDER BY CRD_REGDATE) ADAPT2 WHERE ROWNUM <= 50 ORDER BY CRD_REGDATE". On other
        // databases it becomes "SELECT TOP 50 * FROM (SELECT TOP 100 PERCENT * FROM (<query>)
        // ADPT2 ORDER BY CRD_REGDATE) ULTIMO". The TOP 100 PERCENT is what allows an ORDER BY
        // inside a derived table there.
        if (pQtd_Max != 0)
        {
            // With pQtd_Max = 0, neither wrapper is used and the plain query, with its ORDER BY,
            // runs as built on any database. On other databases with a limit, the ORDER BY travels
            // in {2} of QUERY_ADPT2SQL instead.
            if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                lsSql = String.Format(QUERY_ADPT2, lsSql, lsRowNum) + lsOrderedBy;
            else
                lsSql = String.Format(QUERY_ADPT2SQL, lsTop, lsSql, lsOrderedBy);
        }

        //Executa Query
        Tran = new Transaction(DataBase.Instance.CreateDatabase());
        // The finished SQL goes into one SelectCommand, bound next and run on Tran.
        Sql = new SelectCommand(lsSql);
        // The two RPCB_STATUS values are the batch statuses excluded from the "already batched"
        // check in the query.
        Sql.Fields.Add("CRD_STATUS", "T");
        Sql.Fields.Add("RPCB_STATUS", "A");
        Sql.Fields.Add("RPCB_STATUS2", "I");
        // Each optional parameter is added only when its condition text was appended above. This
        // keeps the set of bound names equal to the set of names used in the SQL.
        if (!String.IsNullOrEmpty(pCRD_DESIGN)) Sql.Fields.Add("FILTER_CD_ID", pCRD_DESIGN);
        // Bound under FILTER_CRD_REGUSER only when the matching condition text was added.
        if (!String.IsNullOrEmpty(pCRD_REGUSER)) Sql.Fields.Add("FILTER_CRD_REGUSER", pCRD_REGUSER);
        // Convert.ToDecimal makes the bound value numeric. For example, "00123" binds as 123.
        if (!String.IsNullOrEmpty(pCardCode_Initial)) Sql.Fields.Add("FILTER_CRD_SNR_INI", Convert.ToDecimal(pCardCode_Initial));
        // Same conversion for the upper serial bound, paired with the FILTER_CRD_SNR_FIM marker.
        if (!String.IsNullOrEmpty(pCardCode_Final)) Sql.Fields.Add("FILTER_CRD_SNR_FIM", Convert.ToDecimal(pCardCode_Final));
        // ItemType.Date sets how the framework binds the nullable DateTime.
        if (pDataIniCadastro != null) Sql.Fields.Add("CRD_REGDATE_INI", pDataIniCadastro, ItemType.Date);
        // Same date binding for the upper registration bound.
        if (pDataFimCadastro != null) Sql.Fields.Add("CRD_REGDATE_FIM", pDataFimCadastro, ItemType.Date);
 
        // pQty is an out parameter that is assigned only after the select succeeds. On an
        // exception the method leaves by throwing, which C# allows without assigning it.
        try
        {
            // The select runs on Tran, so the candidate cards are read on the same connection the
            // inserts then use.
            Table = Sql.ReturnData(Tran);
            // Counts the rows after any ROWNUM or TOP limit, so pQty never exceeds pQtd_Max when a
            // limit was given.
            pQty = Table.Rows.Count;
            // The card count is stored on the batch before insertion, so RPCB_FILTER_QTD_CARDS
            // equals the number of selected rows. With no rows the method returns 0 with pQty = 0,
            // and no batch row is written.
            RPC.RPCB_FILTER_QTD_CARDS = pQty;
            if (RPC.RPCB_FILTER_QTD_CARDS == 0)
            {
                // Ends the transaction before the early return, even though nothing has been
                // written.
                Tran.Rollback();
                return 0;
            }

            //Inserir Lote
            RPC.Add(Tran);
            // RPCB_ID now holds the id assigned by Add. It is kept in lnCode for the return and
            // used for every link and item row.
            lnCode = RPC.RPCB_ID;

            // The MAX+1 query differs only in NVL versus ISNULL. It is built once, bound to the
            // new batch id and re-executed for each card.
            if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                Sql = new SelectCommand(QUERY_NEXT_RPCXB_ID_ORA);
            else
                Sql = new SelectCommand(QUERY_NEXT_RPCXB_ID_SQL);            

            // Bound once. Each ReturnScalar call below re-runs the same command with this batch
            // id.
            Sql.Fields.Add("RPCB_ID", lnCode);

            // When the setting "CHKPRINTCRDAPPEXP" is exactly "1", the cards with an expired
            // application are reported back to the caller. They are still added to the batch
            // either way.
            bool lbChkPrintExpApp = (Settings.ReturnSPValue("CHKPRINTCRDAPPEXP") == "1");

            //Insere od Cartões no lote
            foreach (DataRow lrModel in Table.Rows)
            {
                // These three ids are cleared for every row so that a value from the previous card
                // never carries over to a card that matches no group.
                lnRPCBLA_ID = null;
                lnRPCBTP_ID = null;
                lnPRV_ID_SENDER = null;


                if (lbChkPrintExpApp)
                {
                    // Here the formatted card codes are joined with "|". The list builds on
                    // whatever the caller passed in by ref, so several calls can share one list.
                    // For example, two expired cards give "A|B".
                    if (lrModel["CRDAPP_EXPIRED"].ToString() == "1")
                    {                        
                        // If the caller passes null or empty, the first expired card's code
                        // becomes the whole string, with no leading separator.
                        if (string.IsNullOrEmpty(pCardsWithExpiredApplication))
                            pCardsWithExpiredApplication = Card.FormatCard(Convert.ToDecimal(lrModel["ISS_ID"]), Convert.ToDecimal(lrModel["CD_ID"]), Convert.ToDecimal(lrModel["CRD_SNR"]));
                        else
                            pCardsWithExpiredApplication = pCardsWithExpiredApplication + "|" + Card.FormatCard(Convert.ToDecimal(lrModel["ISS_ID"]), Convert.ToDecimal(lrModel["CD_ID"]), Convert.ToDecimal(lrModel["CRD_SNR"]));
                    }
                }

                //Ordena Via Sequencia de localidade 
                if (!string.IsNullOrEmpty(pTransportProvider))
                {
                    // Only the transport branch checks for a missing provider. A card without an
                    // active RECHARGEINFO provider stays in the batch with no sender link.
                    if (lrModel["PRV_ID_RI"] != null && lrModel["PRV_ID_RI"] != DBNull.Value)
                    {
                        // laProviders maps a provider, local agenda or TP id to the link row
                        // created for it in this batch. The first card seen for a given id inserts
                        // one link row, and later cards reuse its id. For example, ten cards
                        // spread over providers 4 and 9 create exactly two
                        // RemotePrinterCardsBatchXPRV rows. Only one branch runs per call, so the
                        // mixed key kinds never share the dictionary.
                        if (!laProviders.ContainsKey(Convert.ToDecimal(lrModel["PRV_ID_RI"])))
                        {
                            // The link row is inserted with a -1 placeholder id. Its RPCBPRV_ID is
                            // read after Add and stored as the value for this provider.
                            RemotePrinterCardsBatchXPRV prv = new RemotePrinterCardsBatchXPRV(-1, RPC.RPCB_ID, Convert.ToDecimal(lrModel["PRV_ID_RI"]));
                            // Inserted on Tran, so it commits or rolls back with the batch.
                            prv.Add(Tran);
                            // Later cards of the same provider find this key and reuse the link id
                            // instead of inserting again.
                            laProviders.Add(Convert.ToDecimal(lrModel["PRV_ID_RI"]), prv.RPCBPRV_ID);
                        }
                        // The link row's id, not the provider id, is what the item row stores as
                        // its sender.
                        lnPRV_ID_SENDER = laProviders[Convert.ToDecimal(lrModel["PRV_ID_RI"])];
                    }
                }
                else if (!String.IsNullOrEmpty(pSchoolProvider))
                {
                    // There is no DBNull check here. The WHERE condition on STU.PRV_ID keeps only
                    // rows with a school provider, so MAX(STU.PRV_ID) is set for every row.
                    // Convert.ToDecimal would throw on DBNull.
                    if (!laProviders.ContainsKey(Convert.ToDecimal(lrModel["PRV_ID_STU"])))
                    {
                        // The school provider's link row, in the same provider link table as the
                        // transport branch.
                        RemotePrinterCardsBatchXPRV prv = new RemotePrinterCardsBatchXPRV(-1, RPC.RPCB_ID, Convert.ToDecimal(lrModel["PRV_ID_STU"]));
                        prv.Add(Tran);
                        // Keyed by school provider id. Only this branch runs in this call, so the
                        // keys are all of one kind.
                        laProviders.Add(Convert.ToDecimal(lrModel["PRV_ID_STU"]), prv.RPCBPRV_ID);
                    }
                    // Every card of the same school provider shares this link id.
                    lnPRV_ID_SENDER = laProviders[Convert.ToDecimal(lrModel["PRV_ID_STU"])];
                }
                else if (!String.IsNullOrEmpty(pHandicappedProvider))
                {
                    // Handicapped grouping. The condition on HC.PRV_ID keeps only rows with a
                    // handicapped provider, so the value is set here.
                    if (!laProviders.ContainsKey(Convert.ToDecimal(lrModel["PRV_ID_HC"])))
                    {
                        // Same provider link table as the other provider branches, keyed by the
                        // handicapped provider.
                        RemotePrinterCardsBatchXPRV prv = new RemotePrinterCardsBatchXPRV(-1, RPC.RPCB_ID, Convert.ToDecimal(lrModel["PRV_ID_HC"]));
                        prv.Add(Tran);
                        laProviders.Add(Convert.ToDecimal(lrModel["PRV_ID_HC"]), prv.RPCBPRV_ID);
                    }
                    // The link id goes to the sender argument of the item row.
                    lnPRV_ID_SENDER = laProviders[Convert.ToDecimal(lrModel["PRV_ID_HC"])];
                }
                else if (!String.IsNullOrEmpty(pElderlyProvider))
                {
                    // Local agenda grouping, keyed by EY.LA_ID. The condition on EY.LA_ID keeps
                    // only rows where it is set.
                    if (!laProviders.ContainsKey(Convert.ToDecimal(lrModel["LA_ID"])))
                    {
                        // The local agenda link row is inserted in its own table, and its id is
                        // kept in the same dictionary.
                        RemotePrinterCardsBatchXLA RPCXLA = new RemotePrinterCardsBatchXLA(-1, RPC.RPCB_ID, Convert.ToDecimal(lrModel["LA_ID"]));
                        RPCXLA.Add(Tran);
                        laProviders.Add(Convert.ToDecimal(lrModel["LA_ID"]), RPCXLA.RPCBLA_ID);
                    }
                    // Stored on the item as the local agenda link, while sender and TP stay null.
                    lnRPCBLA_ID = laProviders[Convert.ToDecimal(lrModel["LA_ID"])];
                }
                else if (!String.IsNullOrEmpty(pTranspProvider))
                {
                    // TP grouping, keyed by PRS.TP_ID. This column is in the GROUP BY, so each
                    // card row carries one TP value.
                    if (!laProviders.ContainsKey(Convert.ToDecimal(lrModel["TP_ID"])))
                    {
                        // The TP link row is inserted once per distinct TP id seen in this batch.
                        RemotePrinterCardsBatchXTP prvTR = new RemotePrinterCardsBatchXTP(-1, RPC.RPCB_ID, Convert.ToDecimal(lrModel["TP_ID"]));
                        prvTR.Add(Tran);
                        laProviders.Add(Convert.ToDecimal(lrModel["TP_ID"]), prvTR.RPCBTP_ID);                    
                    }
                    // Stored on the item as the TP link, while sender and local agenda stay null.
                    lnRPCBTP_ID = laProviders[Convert.ToDecimal(lrModel["TP_ID"])];
                }

                // Each card's RPCXB_ID is read as MAX+1 for this batch inside the same
                // transaction. Every insert below is visible to the next read, so the numbers run
                // 1, 2, 3… in the order of the result rows. For example, a batch of three cards
                // gets 1, 2 and 3. Send_Batch_ToPrint copies this number into
                // RPC_CUSTOMPRINTORDER, so the row order of the selection query becomes the print
                // order.
                lnId = Convert.ToInt32(Sql.ReturnScalar(Tran));

                // RPC_ID is passed as null because the print row does not exist yet.
                // Send_Batch_ToPrint fills it later.
                RemotePrinterBach = new RemotePrinterCardsxBatch(RPC.RPCB_ID, lnId, null, Convert.ToDecimal(lrModel["ISS_ID"]),
                                                                                         Convert.ToDecimal(lrModel["CD_ID"]), Convert.ToDecimal(lrModel["CRD_SNR"]),
                                                                                         Convert.ToDecimal(lrModel["USR_ID"]), lnPRV_ID_SENDER, 
                                                                                         lnRPCBLA_ID, lnRPCBTP_ID);
                // The sender, local agenda and TP values are link-row ids from this batch, not the
                // provider ids themselves.
                RemotePrinterBach.Add(Tran);
            }

            // The batch row, its provider, LA and TP link rows and all card rows are committed
            // together. Any failure before this point rolls back all of them, so no partial batch
            // is left.
            Tran.Commit();
        }
        catch (Exception ex)
        {
            // A rollback is attempted before the error is wrapped, undoing the batch row and any
            // inserted link or item rows.
            if (Tran.InternalTransaction.Connection.State != ConnectionState.Broken || Tran.InternalTransaction.Connection.State != ConnectionState.Closed) Tran.Rollback();
            // The original error is kept as inner exception under "Erro ao inserir um lote".
            throw new Exception("Erro ao inserir um lote", ex);
        }
        // Reached only after a successful commit, and returns the id that Add assigned.
        return lnCode;
    }

    /// <summary>
    /// Enviar Lote para Impress
    /// </summary>
    /// <param name="pRPCB_ID">ID do Lote</param>
    /// <param name="pRP_ID">Id  Impressora</param>
    /// <param name="pRPC_REGUSER">Usuario</param>
    public static void Send_Batch_ToPrint(decimal pRPCB_ID, decimal pRP_ID, String pRPC_REGUSER)
    {
        // This sends a whole batch. The batch row, every card's print row and the back-link on
        // each card go in one transaction, so a failure leaves none of them.
        RemotePrinterCards_Batch RPCB;
        // Holds the items from RemotePrinterCardsxBatch.List, which takes no transaction argument.
        IObject[] lList;

        // A fresh InsertCommand is built for each item, so no fields carry over between cards.
        InsertCommand lStrSQL;
        // Print-row id for the current item from SequenceControl.
        Decimal lnID;

        // One transaction for the batch update, every print-row insert and every item update.
        Transaction Tran = new Transaction(DataBase.Instance.CreateDatabase());
        try
        {
            //Alterar Status Lote
            RPCB = new RemotePrinterCards_Batch(pRPCB_ID);
            // The items are listed before the status change. The order of this list sets the order
            // of the print rows inserted below.
            lList = RemotePrinterCardsxBatch.List(pRPCB_ID);
            // "W" marks the batch as sent. Count_Cards_ToPrint and Refresh_Concluded_Batch_Status
            // look for batches at this status.
            RPCB.RPCB_STATUS = "W";
            // The loaded object is rewritten with only its status changed, inside Tran.
            RPCB.Update(Tran);
            //Indsere na Tabela de Impressão
            foreach (RemotePrinterCardsxBatch Item in lList)
            {
                // Each card gets its own REMOTEPRINTERCARDS row at status "W" with no priority.
                // RPC_CUSTOMPRINTORDER holds the card's position in the batch, so the printer
                // keeps the batch order.
                lnID = SequenceControl.NextValue("RPC_ID", "REMOTEPRINTERCARDS", "RPC_ID");
                // The print row takes the card's full key and user from the item row.
                lStrSQL = new InsertCommand("REMOTEPRINTERCARDS");
                lStrSQL.Fields.Add("RPC_ID", lnID);
                // Every card of the batch goes to the same printer, pRP_ID.
                lStrSQL.Fields.Add("RP_ID", pRP_ID);
                lStrSQL.Fields.Add("ISS_ID", Item.ISS_ID);
                lStrSQL.Fields.Add("CD_ID", Item.CD_ID);
                lStrSQL.Fields.Add("CRD_SNR", Item.CRD_SNR);
                lStrSQL.Fields.Add("USR_ID", Item.USR_ID);
                // Every card is queued without priority.
                lStrSQL.Fields.Add("RPC_HAS_PRIO", "N");
                // A print row at "W" is what Count_Cards_ToPrint counts, and it keeps the card out
                // of new batches in the selection query.
                lStrSQL.Fields.Add("RPC_STATUS", "W");
                // Registration time is taken per card, so it can differ slightly across the batch.
                lStrSQL.Fields.Add("RPC_REGDATE", DateTime.Now);
                lStrSQL.Fields.Add("RPC_REGUSER", pRPC_REGUSER);
                // RPCXB_ID numbers the batch from 1, so the batch order passes straight to the
                // printer queue.
                lStrSQL.Fields.Add("RPC_CUSTOMPRINTORDER", Item.RPCXB_ID);
                // Inserted on Tran, so it is undone with the rest if a later card fails.
                lStrSQL.Execute(Tran);
                //Grava o ID da impressão no item do lote
                Item.RPC_ID = lnID;
                // Writes RPC_ID on the item inside Tran. Reprint_Batch and CancelReprint_Batch
                // later join items to print rows through this column.
                Item.Update(Tran);
            }
            // Commits the status change and all print rows together.
            Tran.Commit();
        }
        catch (Exception ex)
        {
            // A rollback is attempted before rethrowing, so the batch stays at its old status with
            // no print rows.
            if (Tran.InternalTransaction.Connection.State != ConnectionState.Broken || Tran.InternalTransaction.Connection.State != ConnectionState.Closed) Tran.Rollback();
            // The original error is kept as inner exception.
            throw new Exception("Erro ao inserir um lote", ex);
        }
    }

    /// <summary>
    /// Enviar Lote para Impress
    /// </summary>
    /// <param name="pRPCB_ID">ID do Lote</param>
    /// <param name="pRP_ID">Id  Impressora</param>
    /// <param name="pRPC_REGUSER">Usuario</param>
    public static void Send_Batch_ToPrint(decimal pRPCB_ID, decimal pRP_ID, String pRPC_REGUSER, int pRegIni, int pRegEnd, Transaction pTran)
    {
        // Range variant for sending a batch in parts inside a transaction the caller owns.
        RemotePrinterCards_Batch lRemPrinterBatch;
        IObject[] llList;
        InsertCommand lStrSQL;
        Decimal lnID;

        // No transaction is opened here. The caller owns pTran and must commit or roll it back,
        // including after the wrapped exception.
        try
        {
            //Altera Status Lote
            lRemPrinterBatch = new RemotePrinterCards_Batch(pRPCB_ID);
            // Item positions are zero-based and pRegEnd is exclusive. For example, 0 and 50 send
            // positions 0 to 49, and a next call with 50 and 100 sends the following fifty.
            llList = RemotePrinterCardsxBatch.List(pRPCB_ID);
            lRemPrinterBatch.RPCB_STATUS = "W";
            // The batch status is set to "W" again on every call. Sending a batch in several
            // ranges therefore rewrites the same value each time.
            lRemPrinterBatch.Update(pTran);
            //Insere na Tabela de Impressão
            for (int i = pRegIni; i < pRegEnd; i++)
            {
                // The indices must lie within the list length. A value outside it throws, and the
                // caller's transaction stays open.
                RemotePrinterCardsxBatch lmodel = (RemotePrinterCardsxBatch)llList[i];
                // The print-row id is taken from SequenceControl, with no transaction argument.
                lnID = SequenceControl.NextValue("RPC_ID", "REMOTEPRINTERCARDS", "RPC_ID");
                lStrSQL = new InsertCommand("REMOTEPRINTERCARDS");
                lStrSQL.Fields.Add("RPC_ID", lnID);
                lStrSQL.Fields.Add("RP_ID", pRP_ID);
                lStrSQL.Fields.Add("ISS_ID", lmodel.ISS_ID);
                lStrSQL.Fields.Add("CD_ID", lmodel.CD_ID);
                lStrSQL.Fields.Add("CRD_SNR", lmodel.CRD_SNR);
                lStrSQL.Fields.Add("USR_ID", lmodel.USR_ID);
                lStrSQL.Fields.Add("RPC_HAS_PRIO", "N");
                lStrSQL.Fields.Add("RPC_STATUS", "W");
                lStrSQL.Fields.Add("RPC_REGDATE", DateTime.Now);
                lStrSQL.Fields.Add("RPC_REGUSER", pRPC_REGUSER);
                // The item's batch number becomes the print order, as in the whole-batch overload.
                lStrSQL.Fields.Add("RPC_CUSTOMPRINTORDER", lmodel.RPCXB_ID);
                // Runs on the caller's pTran, like the batch update above.
                lStrSQL.Execute(pTran);
                //Grava o ID da impressão no item do lote
                lmodel.RPC_ID = lnID;
                // RPC_ID is written back on the item within pTran.
                lmodel.Update(pTran);
            }
        }
        catch (Exception ex)
        {
            // The original error is kept as inner exception, and pTran is left for the caller to
            // roll back.
            throw new Exception("Erro ao inserir um lote", ex);
        }
    }

    /// <summary>
    /// Retorna os Usuários para combobox
    /// </summary>
    public static DataTable Available_Users_ToPrint()
    {
        // Result of the distinct-user query, renumbered before it is returned.
        DataTable lTable;
        // Uses the distinct registering-user query, sorted by CRD_REGUSER.
        SelectCommand Sql = new SelectCommand(QUERY_DISTINCT_SELECT_REG_USER);

        // The ID column is selected as the constant 0 and then renumbered 0 to n−1 below. This
        // gives each distinct registering user a row index for a combobox.
        Sql.Fields.Add("CRD_STATUS", 'T');
        // Binds the status as the char 'T', whereas CreateBatch binds the string "T" for the same
        // column.
        lTable = Sql.ReturnData(DataBase.Instance.CreateDatabase());

        // For example, three distinct users get IDs 0, 1 and 2 in name order.
        for (int i = 0; i < lTable.Rows.Count; i++)
            lTable.Rows[i]["ID"] = i;

        // The table is returned with the renumbered ID column and the CRD_REGUSER column.
        return lTable;
    }

    /// <summary>
    /// Retorna a quantidade de cartões aguardando impressão por lote
    /// </summary>
    public static DataTable Count_Cards_ToPrint()
    {
        // This counts, per batch at "W", the cards whose print rows are still at "W". Batches with
        // none left waiting do not appear.
        SelectCommand Sql = new SelectCommand(QUERY_COUNT_CARDS_TOPRINT);
        // The batch status and the print-row status are bound as separate parameters, though both
        // are "W".
        Sql.Fields.Add("RPCB_STATUS","W");
        // Only print rows still waiting are counted. Printed or failed cards drop out of the
        // count.
        Sql.Fields.Add("RPC_STATUS","W");
        // Runs on its own database object, with no transaction.
        return Sql.ReturnData(DataBase.Instance.CreateDatabase());
    }

    /// <summary>
    /// Atualiza o status dos lotes que já foram impressos
    /// </summary>    
    public static void Refresh_Concluded_Batch_Status()
    {
        // Rows of batches ready to close, each with its error count.
        DataTable Table;
        RemotePrinterCards_Batch RPC;
        SelectCommand Sql;
        // lDataBase runs the select. The database type check below calls CreateDatabase again.
        CYREVIA.Framework.DataBase.DataBase lDataBase = DataBase.Instance.CreateDatabase();
        {
            // Placeholder #ISNULL# is replaced with NVL on Oracle and ISNULL elsewhere, so the
            // same query runs on both.
            if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                Sql = new SelectCommand(QUERY_GET_BATCHS_CONCLUDED.Replace("#ISNULL#", "NVL"));
            else
                Sql = new SelectCommand(QUERY_GET_BATCHS_CONCLUDED.Replace("#ISNULL#", "ISNULL"));

            // The query picks batches at "W" with no card still at print status "W", and counts
            // each batch's cards at "E". For example, a batch of 10 cards with 8 printed and 2
            // failed becomes "E", and one with all 10 printed becomes "P". A "W" batch with no
            // print rows at all has no waiting card, so it is also selected and set to "P".
            Sql.Fields.Add("RPC_STATUS","E");
            // RPCB_STATUS is bound once and used twice: by the subquery's batches and by the outer
            // filter.
            Sql.Fields.Add("RPCB_STATUS","W");
            // RPC_STATUS_2 is the waiting print status. A batch with any card still at it is kept
            // out of the result.
            Sql.Fields.Add("RPC_STATUS_2","W");
            // The select runs outside any transaction, and so do the updates that follow.
            Table = Sql.ReturnData(lDataBase);
            // Each batch is reloaded as a full object before its status is set, so Update rewrites
            // the other columns with their stored values.
            foreach (DataRow Line in Table.Rows)
            {
                //Instância o lote
                RPC = new RemotePrinterCards_Batch(Convert.ToDecimal(Line["RPCB_ID"]));
                //Verificar se existe carão com erro no lote
                if (Convert.ToDecimal(Line["RPCB_ERROR_COUNT"]) > 0)
                    RPC.RPCB_STATUS = "E";
                else
                    RPC.RPCB_STATUS = "P";
                // Each batch is updated outside any shared transaction. A failure partway leaves
                // the earlier batches already updated.
                RPC.Update();
            }
        }
        
    }

    /// <summary>
    /// Busca os lotes de impressão de cartões cadastrados.
    /// </summary>
    /// <param name="pPage">Página</param>
    /// <param name="pRegsPerPage">Linhas por página</param>
    /// <param name="pInitialID">ID inicial</param>
    /// <param name="pFinalID">ID final</param>
    /// <param name="pInitialDate">Data inicial</param>
    /// <param name="pFinalDate">Data final</param>
    /// <param name="pDeliveryPost">Posto de entrega</param>
    /// <param name="pStatus">Status</param>
    /// <returns>Retorna os dados paginados</returns>

    public static Data List(int pPage, int pRegsPerPage, decimal? pInitialID,
        decimal? pFinalID, DateTime? pInitialDate, DateTime? pFinalDate,
        string pDeliveryPost, string pStatus)
    {
        // Built from QUERY_BATCHS with the optional conditions placed at {0}.
        SelectCommand lStriSQL;
        // Starts empty. With no filters the query lists every batch.
        string lsWHERE = string.Empty;
        // Uses the listing that joins PROVIDERS, so a batch whose PRV_ID has no provider row is
        // not listed.
        string lsSelect = QUERY_BATCHS;

        // The batch id bounds are written into the SQL as decimal text. Both ends are inclusive.
        if (pInitialID != null)
            lsWHERE += " AND RPCB.RPCB_ID >= " + pInitialID.Value;

        // For example, pInitialID 10 and pFinalID 20 add "AND RPCB.RPCB_ID >= 10 AND RPCB.RPCB_ID
        // <= 20".
        if (pFinalID != null)
            lsWHERE += " AND RPCB.RPCB_ID <= " + pFinalID.Value;

        // The delivery post is matched as a substring of the provider description, because the
        // bound value has "%" added on both sides. For example, "Centro" matches "Posto Centro
        // Sul".
        if (!string.IsNullOrEmpty(pDeliveryPost))
            lsWHERE += " AND P.PRV_DESC LIKE >>FILTER_DELIVERYPOST";

        // The status is compared exactly, for example "W" lists only sent batches.
        if (!string.IsNullOrEmpty(pStatus))
            lsWHERE += " AND RPCB.RPCB_STATUS = >>FILTER_STATUS";

        // A null date or DateTime.MinValue both mean no bound. This lets callers pass an unset
        // date without a null check.
        if (!(pInitialDate == null || pInitialDate == DateTime.MinValue))
            lsWHERE += " AND RPCB.RPCB_REGDATE >= >>DATAINI";

        // The upper date bound follows the same null-or-MinValue rule as the lower one.
        if (!(pFinalDate == null || pFinalDate == DateTime.MinValue))
            lsWHERE += " AND RPCB.RPCB_REGDATE <= >>DATAFIM";

        // QUERY_BATCHS has "WHERE 1=1", so every optional condition can begin with AND.
        lStriSQL = new SelectCommand(string.Format(lsSelect, lsWHERE));

        // Bound only when the LIKE condition was added, keeping markers and values paired.
        if (!string.IsNullOrEmpty(pDeliveryPost))
            lStriSQL.Fields.Add("FILTER_DELIVERYPOST", "%" + pDeliveryPost + "%");

        // Bound only when the status condition was added.
        if (!string.IsNullOrEmpty(pStatus))
            lStriSQL.Fields.Add("FILTER_STATUS", pStatus);

        // Date bounds are bound with ItemType.Date, under the same test that added their
        // conditions.
        if (!(pInitialDate == null || pInitialDate == DateTime.MinValue))
            lStriSQL.Fields.Add("DATAINI", pInitialDate, ItemType.Date);

        // Paired with the DATAFIM marker under the same test.
        if (!(pFinalDate == null || pFinalDate == DateTime.MinValue))
            lStriSQL.Fields.Add("DATAFIM", pFinalDate, ItemType.Date);

        // ReturnData applies pPage and pRegsPerPage. The query is ordered by RPCB_ID, so pages
        // follow the id order.
        return lStriSQL.ReturnData( DataBase.Instance.CreateDatabase(), pPage, pRegsPerPage);
    }

    /// <summary>
    /// Busca os lotes de impressão de cartões ainda não entregues.
    /// </summary>
    /// <param name="pPage">Página</param>
    /// <param name="pRegsPerPage">Linhas por página</param>
    /// <param name="pInitialID">ID inicial</param>
    /// <param name="pFinalID">ID final</param>
    /// <param name="pInitialDate">Data inicial</param>
    /// <param name="pFinalDate">Data final</param>
    /// <param name="pDeliveryPost">Posto de entrega</param>
    /// <param name="pStatus">Status</param>
    /// <returns>Retorna os dados paginados</returns>

    public static Data Not_Delivered(int pPage, int pRegsPerPage, decimal? pInitialID,
        decimal? pFinalID, DateTime? pInitialDate, DateTime? pFinalDate,
        string pDeliveryPost, string pStatus)
    {
        // Built from QUERY_BATCHS_IN_PROCESS, which adds each batch's card count to the listing.
        SelectCommand lStriSQL;
        string lsWHERE = string.Empty;
        // The optional conditions land at {0}, after the parenthesised status test, so each starts
        // with AND.
        string lsSelect = QUERY_BATCHS_IN_PROCESS;
        

        // The id bounds are written into the SQL as decimal text and are inclusive.
        if (pInitialID != null)
            lsWHERE += " AND RPCB.RPCB_ID >= " + pInitialID.Value;

        if (pFinalID != null)
            lsWHERE += " AND RPCB.RPCB_ID <= " + pFinalID.Value;

        // Substring match on the provider description, with "%" added at bind time.
        if (!string.IsNullOrEmpty(pDeliveryPost))
            lsWHERE += " AND P.PRV_DESC LIKE >>FILTER_DELIVERYPOST";

        // A pStatus other than T, P or E returns no rows, since the fixed status test still
        // applies.
        if (!string.IsNullOrEmpty(pStatus))
            lsWHERE += " AND RPCB.RPCB_STATUS = >>FILTER_STATUS";

        // A null date or DateTime.MinValue adds no bound.
        if (!(pInitialDate == null || pInitialDate == DateTime.MinValue))
            lsWHERE += " AND RPCB.RPCB_REGDATE >= >>DATAINI";

        if (!(pFinalDate == null || pFinalDate == DateTime.MinValue))
            lsWHERE += " AND RPCB.RPCB_REGDATE <= >>DATAFIM";

        // Only batches at "T", "P" or "E" are listed. Batches at "A", "W" or "I" never appear
        // here.
        lStriSQL = new SelectCommand(string.Format(lsSelect, lsWHERE));
        // These three statuses fill the fixed status test. Together they cover new, printed and
        // failed batches.
        lStriSQL.Fields.Add("RPCB_STATUS","T");
        lStriSQL.Fields.Add("RPCB_STATUS_2","P");
        lStriSQL.Fields.Add("RPCB_STATUS_3","E");

        // Bound as "%text%" only when the LIKE condition was added.
        if (!string.IsNullOrEmpty(pDeliveryPost))
            lStriSQL.Fields.Add("FILTER_DELIVERYPOST", "%" + pDeliveryPost + "%");

        // Bound only when the status condition was added.
        if (!string.IsNullOrEmpty(pStatus))
            lStriSQL.Fields.Add("FILTER_STATUS", pStatus);

        // Same date binding as in List.
        if (!(pInitialDate == null || pInitialDate == DateTime.MinValue))
            lStriSQL.Fields.Add("DATAINI", pInitialDate, ItemType.Date);

        if (!(pFinalDate == null || pFinalDate == DateTime.MinValue))
            lStriSQL.Fields.Add("DATAFIM", pFinalDate, ItemType.Date);

        // Ordered by status, then delivery post, then id, so pages group batches by status.
        return lStriSQL.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pRegsPerPage);
    }

    /// <summary>
    /// Busca os lotes de impressão de cartões ainda não entregues, com via e desenho do cartão
    /// </summary>
    /// <param name="pPage">Página</param>
    /// <param name="pRegsPerPage">Linhas por página</param>
    /// <param name="pInitialID">ID Inicial</param>
    /// <param name="pFinalID">ID final</param>
    /// <param name="pInitialDate">Data inicial</param>
    /// <param name="pFinalDate">Data final</param>
    /// <param name="pDeliveryPost">Posto de entreg</param>
    /// <param name="pStatus">Status</param>
    /// <param name="pVia">Via</param>
    /// <param name="pCardDesign">ID desenho do cartão</param>
    /// <returns>Retorna os dados paginados</returns>
    public static Data Not_Delivered_Belnetec(int pPage, int pRegsPerPage, decimal? pInitialID,
        decimal? pFinalID, DateTime? pInitialDate, DateTime? pFinalDate,
        string pDeliveryPost, string pStatus, string pVia, long? pCardDesign)
    {
        // Built from the Oracle-only listing that computes the delivery post and VIA label for
        // each batch.
        SelectCommand lStriSQL;
        string lsWHERE = string.Empty;
        // Conditions on computed columns go here and land in the outer query at {1}.
        string lsWHERE2 = string.Empty;
        // The base query uses Oracle functions, so this method is meant for Oracle databases.
        string lsSelect = QUERY_BATCHS_IN_PROCESS_BELNETEC;


        // Id bounds are written as decimal text into the grouped inner query.
        if (pInitialID != null)
            lsWHERE += " AND RPCB.RPCB_ID >= " + pInitialID.Value;

        if (pFinalID != null)
            lsWHERE += " AND RPCB.RPCB_ID <= " + pFinalID.Value;

        // Substring match on the provider description, as in the other listings.
        if (!string.IsNullOrEmpty(pDeliveryPost))
            lsWHERE += " AND P.PRV_DESC LIKE >>FILTER_DELIVERYPOST";

        if (!string.IsNullOrEmpty(pStatus))
            lsWHERE += " AND RPCB.RPCB_STATUS = >>FILTER_STATUS";

        // Same null-or-MinValue rule as the other listings, written with && instead of a negated
        // ||.
        if (pInitialDate != null && pInitialDate != DateTime.MinValue)
            lsWHERE += " AND RPCB.RPCB_REGDATE >= >>DATAINI";

        if (pFinalDate != null && pFinalDate != DateTime.MinValue)
            lsWHERE += " AND RPCB.RPCB_REGDATE <= >>DATAFIM";

        if (!string.IsNullOrEmpty(pStatus))
            lsWHERE += " AND RPCB.RPCB_STATUS = >>FILTER_STATUS";

        // The design id is written into the SQL as numeric text and compared with the design
        // stored in the batch.
        if (pCardDesign != null)
            lsWHERE += " AND RPCB.RPCB_FILTER_CD_ID = " + pCardDesign.Value;

        // VIA is an alias computed in the inner query. Its filter therefore goes in the outer
        // query through placeholder {1}, not into {0}.
        if (!string.IsNullOrEmpty(pVia))
            lsWHERE2 += " WHERE VIA = >>FILTER_VIA";

        // Placeholder {0} goes inside the grouped inner query, next to the status and history
        // conditions. Placeholder {1} goes after the derived table, before the final ORDER BY.
        lStriSQL = new SelectCommand(string.Format(lsSelect, lsWHERE, lsWHERE2 ));
        // The same three statuses as Not_Delivered, so pStatus can only narrow the result within
        // them.
        lStriSQL.Fields.Add("RPCB_STATUS", "T");
        lStriSQL.Fields.Add("RPCB_STATUS_2", "P");
        lStriSQL.Fields.Add("RPCB_STATUS_3", "E");
        // Three system parameters from the "VTWEB" group are bound on every call. DAMAGED_HLR is
        // read as a comma-separated list of hotlist reasons. The query splits it into rows with
        // REGEXP_SUBSTR and CONNECT BY on DUAL.
        lStriSQL.Fields.Add("HLR_ID", Select.SystemParameter("VTWEB", "HLRIDCHIPDEAD", DataBase.Instance.GetConnectionInfo()).ReturnObject);
        lStriSQL.Fields.Add("RECADHLR_ID", Select.SystemParameter("VTWEB", "HLRIDRECADESP", DataBase.Instance.GetConnectionInfo()).ReturnObject);
        lStriSQL.Fields.Add("DAMAGED_HLR", Select.SystemParameter("VTWEB", "HLRIDDAMAGEDCRD", DataBase.Instance.GetConnectionInfo()).ReturnObject);

        // Bound as "%text%" only when the LIKE condition was added.
        if (!string.IsNullOrEmpty(pDeliveryPost))
            lStriSQL.Fields.Add("FILTER_DELIVERYPOST", "%" + pDeliveryPost + "%");

        if (!string.IsNullOrEmpty(pStatus))
            lStriSQL.Fields.Add("FILTER_STATUS", pStatus);

        // pVia is compared exactly with the computed labels, such as '1 VIA', '2 VIA', 'AMBOS',
        // 'RECADASTRO' or 'CHIP MORTO', so the text must match one of them.
        if (!string.IsNullOrEmpty(pVia))
            lStriSQL.Fields.Add("FILTER_VIA", pVia);

        // Date values are bound with ItemType.Date under the same tests that added their
        // conditions.
        if (!(pInitialDate == null || pInitialDate == DateTime.MinValue))
            lStriSQL.Fields.Add("DATAINI", pInitialDate, ItemType.Date);

        if (!(pFinalDate == null || pFinalDate == DateTime.MinValue))
            lStriSQL.Fields.Add("DATAFIM", pFinalDate, ItemType.Date);

        // Paged by ReturnData and ordered newest batch first, by RPCB_ID DESC.
        return lStriSQL.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pRegsPerPage);
    }

    /// <summary>
    /// Reimprimir o Lote
    /// </summary>
    /// <param name="pRPCB_ID">Código do Lote</param>
    public static void Reprint_Batch(decimal pRPCB_ID)
    {
        // One transaction for the batch status and every failed card's status.
        Transaction Tran = new Transaction(DataBase.Instance.CreateDatabase());

        try
        {
            // Only cards whose print row is at "E" are selected, in batch order. Cards already
            // printed are left alone.
            ReturnData.List_Data_Parameters Param = new ReturnData.List_Data_Parameters();
            // The batch id is bound for the >>RPCB_ID marker in the select below.
            Param.Add("RPCB_ID", pRPCB_ID);
            // The select runs through ReturnData, outside Tran, and returns the item rows whose
            // print row failed, in item order.
            DataTable Table = ReturnData.ReturnDataTable(@"SELECT RPCXB.RPCB_ID,RPCXB.RPCXB_ID,
                                                                            RPCXB.RPC_ID,RPCXB.ISS_ID, 
                                                                            RPCXB.CD_ID, RPCXB.CRD_SNR, RPCXB.USR_ID
                                                                    FROM REMOTEPRINTERCARDSXBATCH RPCXB INNER JOIN REMOTEPRINTERCARDS RPC
                                                                                ON RPCXB.RPC_ID = RPC.RPC_ID
                                                                    WHERE RPCXB.RPCB_ID = >>RPCB_ID AND RPC.RPC_STATUS = 'E' ORDER BY RPCXB.RPCXB_ID", Param);
            //Atualiza status do lote
            RemotePrinterCards_Batch Batch = new RemotePrinterCards_Batch(pRPCB_ID);
            // The batch goes back to "W" and its failed cards go back to "W" in the same
            // transaction. The refresh step can then close the batch again once they finish.
            Batch.RPCB_STATUS = "W";
            // The batch row is loaded in full and only its status is changed before it is written
            // on Tran.
            Batch.Update(Tran);
            //Atualiza status dos cartões na impressora remota
            foreach (DataRow Line in Table.Rows)
            {
                // Each print row is reloaded by RPC_ID and saved on Tran with only its status
                // changed.
                RemotePrinterCards Card = new RemotePrinterCards(Convert.ToDecimal(Line["RPC_ID"]));
                Card.RPC_STATUS = "W";
                // A print row back at "W" is counted again by Count_Cards_ToPrint and keeps the
                // card out of new batches.
                Card.Update(Tran);
            }
            // Commits the batch status and all reset print rows together.
            Tran.Commit();
        }
        catch (Exception ex)
        {
            // A rollback is attempted before rethrowing, so the batch and its cards keep their
            // prior statuses.
            if (Tran.InternalTransaction.Connection.State != ConnectionState.Broken || Tran.InternalTransaction.Connection.State != ConnectionState.Closed) Tran.Rollback();
            // The original error is kept as inner exception under "Erro ao reimprimir o lote".
            throw new Exception("Erro ao reimprimir o lote", ex);
        }
    }

    /// <summary>
    /// Cancelar reimpressão do Lote
    /// </summary>
    /// <param name="pRPCB_ID">Código do Lote</param>
    public static void CancelReprint_Batch(decimal pRPCB_ID)
    {
        // One transaction for the batch status and the status of each of its failed cards.
        Transaction Tran = new Transaction(DataBase.Instance.CreateDatabase());

        try
        {
            ReturnData.List_Data_Parameters Param = new ReturnData.List_Data_Parameters();
            // The same failed-card selection as Reprint_Batch, bound to this batch.
            Param.Add("RPCB_ID", pRPCB_ID);
            // Only print rows at "E" are read. Printed cards keep their status.
            DataTable Table = ReturnData.ReturnDataTable(@"SELECT RPCXB.RPCB_ID,RPCXB.RPCXB_ID,
                                                                            RPCXB.RPC_ID,RPCXB.ISS_ID, 
                                                                            RPCXB.CD_ID, RPCXB.CRD_SNR, RPCXB.USR_ID
                                                                    FROM REMOTEPRINTERCARDSXBATCH RPCXB INNER JOIN REMOTEPRINTERCARDS RPC
                                                                                ON RPCXB.RPC_ID = RPC.RPC_ID
                                                                    WHERE RPCXB.RPCB_ID = >>RPCB_ID AND RPC.RPC_STATUS = 'E' ORDER BY RPCXB.RPCXB_ID", Param);
            //Atualiza status do lote
            RemotePrinterCards_Batch Batch = new RemotePrinterCards_Batch(pRPCB_ID);
            // The batch returns to "A", and its failed print rows are set to "I". A batch at "A"
            // is excluded from the card-selection check, so its cards can be put into a new batch.
            Batch.RPCB_STATUS = "A";
            // The batch is written back on Tran with only its status changed.
            Batch.Update(Tran);
            //Atualiza status dos cartões na impressora remota
            foreach (DataRow Line in Table.Rows)
            {
                // Each failed print row is loaded by RPC_ID before its status is changed.
                RemotePrinterCards Card = new RemotePrinterCards(Convert.ToDecimal(Line["RPC_ID"]));
                Card.RPC_STATUS = "I";
                // An "I" print row no longer blocks the card through the waiting-row check in the
                // selection query.
                Card.Update(Tran);
            }
            // Commits the batch status and every released card together.
            Tran.Commit();
        }
        catch (Exception ex)
        {
            // A rollback is attempted before rethrowing, so no partial release is kept.
            if (Tran.InternalTransaction.Connection.State != ConnectionState.Broken || Tran.InternalTransaction.Connection.State != ConnectionState.Closed) Tran.Rollback();
            // The message is the same as Reprint_Batch's. The original error is kept as inner
            // exception.
            throw new Exception("Erro ao reimprimir o lote", ex);
        }
    }
    #endregion
    #region Propriedades

    /// <summary>
    /// ID
    /// </summary>
    [CYREVIA.Mercury.Library.Attributes.ReadOnly]
   #region Details

    [PropertyDetails("Id", VarType.Decimal, -1)]
    [Hidden(false, false, true)]
    [PrimaryKey]

    #endregion
    public decimal RPCB_ID {
        // Holds the generated id after Add. Update uses it as the key in its WHERE clause.
        get { return _RPCB_ID; }
        // Setting it before Update changes which row is updated, not the row's key.
        set { _RPCB_ID = value; }
    }

    /// <summary>
    /// Status
    /// </summary>
   #region Details

    [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
 

    #endregion
    public String RPCB_STATUS {
        // The statuses this class sets are "T" on creation, "W" when sent or reprinted, "P" or "E"
        // after refresh, "A" when a reprint is cancelled and "I" when cancelled before print.
        get { return _RPCB_STATUS; }
        // Any string is accepted and written on the next Add or Update.
        set { _RPCB_STATUS = value; }
    }
    /// <summary>
    /// Data de Registro
    /// </summary>
    #region Details

    [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
     [Hidden(false, true, true)]
    [DefaultValue(@"REGDATE")]

    #endregion
    public DateTime RPCB_REGDATE {
        // Written by Add and rewritten by every Update.
        get { return _RPCB_REGDATE; }
        // Changing it on a loaded batch changes the stored registration time on the next Update.
        set { _RPCB_REGDATE = value; }
    }

    /// <summary>
    /// Usuário
    /// </summary>
    #region Details
    [Hidden(false, true, true)]
    [PropertyDetails("Usuário", VarType.String, 20)]
    [DefaultValue(@"REGUSER")]
    #endregion
    public String RPCB_REGUSER {
        // Registering user of the batch, written by Add and rewritten by Update.
        get { return _RPCB_REGUSER; }
        set { _RPCB_REGUSER = value; }
    }
    #region Details

    /// <summary>
    /// The provider id is stored with the batch and joined to PROVIDERS by the listings.
    /// </summary>
    [PropertyDetails("Código Provider", VarType.Decimal, -1)]

    #endregion 
    public Decimal PRV_ID
    {
        // This is the provider given when the batch was created. The Not_Delivered lists join
        // PROVIDERS on it for the delivery post.
        get { return _PRV_ID; }
        // Changing it changes the delivery post shown by the listings after the next Update.
        set { _PRV_ID = value; }
    }
    
    
    


    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]

    #endregion
    public decimal? RPCB_FILTER_CTY_ID {
        // Null means no city filter. Otherwise it holds the city id used in the query.
        get { return _RPCB_FILTER_CTY_ID; }
        set { _RPCB_FILTER_CTY_ID = value; }
    }

    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]

    #endregion
    public decimal? RPCB_FILTER_UT_ID {
        // Null when any user type was allowed, otherwise the type id used.
        get { return _RPCB_FILTER_UT_ID; }
        set { _RPCB_FILTER_UT_ID = value; }
    }

    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]

    #endregion
    public decimal? RPCB_FILTER_INITIAL_USR_ID {
        // Inclusive lower user-id bound, or null when no lower bound was given.
        get { return _RPCB_FILTER_INITIAL_USR_ID; }
        set { _RPCB_FILTER_INITIAL_USR_ID = value; }
    }

    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]

    #endregion
    public decimal? RPCB_FILTER_FINAL_USR_ID {
        // Inclusive upper user-id bound, or null when no upper bound was given.
        get { return _RPCB_FILTER_FINAL_USR_ID; }
        set { _RPCB_FILTER_FINAL_USR_ID = value; }
    }

    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]

    #endregion
    public decimal? RPCB_FILTER_ISS_ID {
        // CreateBatch stores null here in every branch of the serial filter.
        get { return _RPCB_FILTER_ISS_ID; }
        set { _RPCB_FILTER_ISS_ID = value; }
    }

    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]

    #endregion
    public decimal? RPCB_FILTER_CD_ID {
        // CreateBatch stores null here, and the design text goes to RPCB_FILTER_CRD_DESIGN. The
        // extended not-delivered listing inner-joins CARDDESIGN on this column, so a batch with it
        // null is not listed there.
        get { return _RPCB_FILTER_CD_ID; }
        set { _RPCB_FILTER_CD_ID = value; }
    }

    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]

    #endregion
    public decimal? RPCB_FILTER_INITIAL_CRD_SNR {
        // Inclusive lower serial bound as a decimal, or null.
        get { return _RPCB_FILTER_INITIAL_CRD_SNR; }
        set { _RPCB_FILTER_INITIAL_CRD_SNR = value; }
    }

    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]

    #endregion
    public decimal? RPCB_FILTER_FINAL_CRD_SNR {
        // Inclusive upper serial bound as a decimal, or null.
        get { return _RPCB_FILTER_FINAL_CRD_SNR; }
        set { _RPCB_FILTER_FINAL_CRD_SNR = value; }
    }

    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.String, -1)]

    #endregion
    public string RPCB_FILTER_CRD_REGUSER {
        // Registering-user filter text, or null when not used.
        get { return _RPCB_FILTER_CRD_REGUSER; }
        set { _RPCB_FILTER_CRD_REGUSER = value; }
    }

    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.String, -1)]

    #endregion
    public string RPCB_FILTER_CRD_DESIGN {
        // Card design text exactly as the caller passed it.
        get { return _RPCB_FILTER_CRD_DESIGN; }
        set { _RPCB_FILTER_CRD_DESIGN = value; }
    }

    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.String, -1)]

    #endregion
    public string RPCB_FILTER_CI_HLSID {
        // This holds the text "NULL" or "NOT NULL" when a hotlist filter was used, and null for
        // All.
        get { return _RPCB_FILTER_CI_HLSID; }
        // Any string is accepted. CreateBatch writes only the two texts or null.
        set { _RPCB_FILTER_CI_HLSID = value; }
    }

    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]

    #endregion
    public decimal? RPCB_FILTER_RECHARGEINFO {
        // CreateBatch writes null here. Add and Update store whatever value the property holds.
        get { return _RPCB_FILTER_RECHARGEINFO; }
        set { _RPCB_FILTER_RECHARGEINFO = value; }
    }

    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]

    #endregion
    public decimal? RPCB_FILTER_STUDENTS {
        // Written by Add and Update. CreateBatch leaves it null.
        get { return _RPCB_FILTER_STUDENTS; }
        set { _RPCB_FILTER_STUDENTS = value; }
    }

    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]

    #endregion
    public decimal? RPCB_FILTER_HANDICAPPED {
        // Written by Add and Update. CreateBatch leaves it null.
        get { return _RPCB_FILTER_HANDICAPPED; }
        set { _RPCB_FILTER_HANDICAPPED = value; }
    }

    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]

    #endregion
    public decimal? RPCB_FILTER_ELDERLIES {
        // Written by Add and Update. CreateBatch leaves it null.
        get { return _RPCB_FILTER_ELDERLIES; }
        set { _RPCB_FILTER_ELDERLIES = value; }
    }

    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]

    #endregion
    public decimal? RPCB_FILTER_TRANSPORTPROVIDER {
        // Written by Add and Update. CreateBatch leaves it null.
        get { return _RPCB_FILTER_TRANSPORTPROVIDER; }
        set { _RPCB_FILTER_TRANSPORTPROVIDER = value; }
    }

    /// <summary>                                   
    /// Quantidade de Cartões
    /// </summary>
    #region Details

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]

    #endregion
    public decimal RPCB_FILTER_QTD_CARDS
    {
        // This is set to the number of cards selected at creation. The Not_Delivered lists show it
        // as the batch size.
        get { return _RPCB_FILTER_QTD_CARDS; }
        // Stored as a decimal count. For example, a batch of 37 selected cards holds 37.
        set { _RPCB_FILTER_QTD_CARDS = value; }
    }

    /// <summary>
    /// Ordena a lista de impressão.
    /// </summary>
    #region Details

    [PropertyDetails("RPCB_SELECTEDORDERBY", VarType.String,-1)]

    #endregion
    public String RPCB_SELECTEDORDERBY
    {
        // The value is stored on insert and update as given by the caller. This class does not
        // read it to order anything.
        get { return _RPCB_SELECTEDORDERBY; }
        // Loaded by the id constructor and rewritten by every Update.
        set { _RPCB_SELECTEDORDERBY = value; }
    }

    #endregion
  }
  
  
}
