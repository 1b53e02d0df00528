/*
 * Reads call-center views of card data through static queries: balance and validity rows for one
 * card, recent usages for every active card linked to a customer, and a customer's top-up history.
 * Each public method builds a SelectCommand from a private constant SQL text and passes values
 * through Fields.Add under the same names as the text's >>NAME placeholders. It then runs the
 * command with ReturnData against a database object obtained from
 * DataBase.Instance.CreateDatabase(). The methods share no mutable state and need no call order.
 * Only LastUsageRegistryFromUser branches on the database type and sends several queries, merging
 * the per-card tables into one result.
 */
using System;
using System.Linq;
using System.Data;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class.CallCenter
{
    /// <summary>
    /// Classe CardUsage
    /// </summary>
    public class CardUsage
    {
        /// <summary>
        /// Balance and validity of one card. Only balance rows that have a matching
        /// card-user-application row and an application row appear. If the card has no such rows,
        /// the result is an empty table.
        /// </summary>
        private const string QUERYLASTUSAGEREGISTRY = @"SELECT CB.ISS_ID
	                                                        , CB.CD_ID
	                                                        , CB.CRD_SNR
	                                                        , CB.APP_ID
	                                                        , CB.APP_ISS_ID
	                                                        , APP.AF_ID                                                            
	                                                        , CB_PURSEAVALUE
	                                                        , CB_PURSEADATE
	                                                        , CB_PURSEASERIE
	                                                        , CB_PURSEBVALUE
	                                                        , CB_PURSEBDATE
	                                                        , CB_PURSEBSERIE
	                                                        , CB.CB_LASTDATEUSE
                                                            , CASE WHEN APP.APP_EXPQTYDAYS IS NULL THEN NULL ELSE CB.CB_PURSEADATE + APP.APP_EXPQTYDAYS END AS APP_PURSEADATE_EXPQTYDATE
                                                            , CASE WHEN APP.APP_EXPQTYDAYS IS NULL THEN NULL ELSE CB.CB_PURSEBDATE + APP.APP_EXPQTYDAYS END AS APP_PURSEBDATE_EXPQTYDATE
                                                            , CASE WHEN APP.APP_REVALIDATIONPERIOD IS NULL THEN NULL ELSE CB.CB_PURSEADATE + APP.APP_REVALIDATIONPERIOD END AS APP_PURSEADATE_REVALIDATIONPERIOD
                                                            , CASE WHEN APP.APP_REVALIDATIONPERIOD IS NULL THEN NULL ELSE CB.CB_PURSEBDATE + APP.APP_REVALIDATIONPERIOD END AS APP_PURSEBDATE_REVALIDATIONPERIOD
                                                            , CRDUSRAPP.CRDUSRAPP_PERUSELIMIT
                                                            , CRDUSRAPP.CRDUSRAPP_VALENDDATE  
                                                         FROM CARDBALANCE CB
                                                        INNER JOIN CARDSXUSERSXAPPLICATIONS CRDUSRAPP
                                                           ON CRDUSRAPP.ISS_ID = CB.ISS_ID
                                                          AND CRDUSRAPP.CD_ID = CB.CD_ID 
                                                          AND CRDUSRAPP.ISS_ID = CB.ISS_ID
                                                          AND CRDUSRAPP.USR_ID = CB.USR_ID 
                                                          AND CRDUSRAPP.CI_ID = CB.CI_ID
                                                          AND CRDUSRAPP.APP_ISS_ID = CB.APP_ISS_ID 
                                                          AND CRDUSRAPP.APP_ID = CB.APP_ID
                                                          AND CRDUSRAPP.CIAPP_SEQNBR = CB.CIAPP_SEQNBR	
                                                        INNER JOIN APPLICATIONS APP
                                                           ON APP.ISS_ID = CB.ISS_ID
                                                          AND APP.APP_ID = CB.APP_ID
                                                        WHERE CB.ISS_ID  = >>ISS_ID 
                                                          AND CB.CD_ID   = >>CD_ID 
                                                          AND CB.CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Picks, per application, the balance row with the highest transaction sequence number,
        /// taken across CARDBALANCE and CARDACCOUNT. CARDACCOUNT purse values are divided by 100,
        /// while CARDBALANCE values are used as stored. A stored 1250 therefore reads as 12.5 from
        /// one source and 1250 from the other.
        /// </summary>
        private const string ORACLEQUERYLASTUSAGEREGISTRY = @"select saldoMaxtsn.iss_id,saldoMaxtsn.cd_id, saldoMaxtsn.crd_snr, saldoMaxtsn.app_id,
                             saldoMaxtsn.APP_ISS_ID, 
                             saldoMaxtsn.AF_ID, 
                             saldoMaxtsn.CAC_PURSEAVALUE , 
                             saldoMaxtsn.CAC_PURSEADATE, 
                             saldoMaxtsn.CAC_PURSEASERIE, 
                             saldoMaxtsn.CAC_PURSEBVALUE , 
                             saldoMaxtsn.CAC_PURSEBDATE, 
                             saldoMaxtsn.CAC_PURSEBSERIE, 
                             saldoMaxtsn.cu_datetime
from 
( select tsn.iss_id,
         tsn.cd_id,
         tsn.crd_snr,
         tsn.app_id,
         max(tsn.tsn) as MAXtsn
   
  from (select cu.iss_id,
               cu.cd_id,
               cu.crd_snr,
               cu.app_id,
               max(cu.CB_LASTTSN) as tsn
        from CARDBALANCE cu inner join APPLICATIONS APP 
                          on APP.APP_ID = cu.APP_ID 
                             AND APP.ISS_ID = APP_ISS_ID
        INNER JOIN CARDUSAGE CB
        ON CU.ISS_ID = CB.ISS_ID
        AND CU.CD_ID = CB.CD_ID
        AND CU.ISS_ID = CB.ISS_ID
        where cu.iss_id      = >>MAX_ISS_ID
              and cu.cd_id   = >>MAX_CD_ID
              and cu.crd_snr = >>MAX_CRD_SNR
              and CB.cut_id in (1,2)
              and app.AF_ID IN (5,6,28,29) 
        group by cu.iss_id,
                 cu.cd_id,
                 cu.crd_snr,
                 cu.app_id

        union all

        select iss_id,
               cd_id,
               crd_snr,
               app_id,
               max(cac_tsn) as tsn
        from cardaccount
        where iss_id = >>MAX_ISS_ID
              and cd_id = >>MAX_CD_ID
              and crd_snr = >>MAX_CRD_SNR
        group by iss_id,
                 cd_id,
                 crd_snr,
                 app_id
      ) Tsn
  group by tsn.iss_id,
           tsn.cd_id,
           tsn.crd_snr,
           tsn.app_id
) MaxTsn inner join ( SELECT 
                            
                            CB.iss_id,
                             CB.cd_id,
                             CB.crd_snr,
                             CB.app_id,
                             CB.CB_LASTTSN as tsn,
                             CB.APP_ISS_ID, 
                             app.AF_ID, 
                             NVL(CB.CB_PURSEAVALUE, 0) CAC_PURSEAVALUE , 
                             CB.CB_PURSEADATE CAC_PURSEADATE, 
                             CB.CB_PURSEASERIE CAC_PURSEASERIE, 
                             NVL(CB.CB_PURSEBVALUE, 0) CAC_PURSEBVALUE , 
                             CB.CB_PURSEBDATE CAC_PURSEBDATE, 
                             CB.CB_PURSEBSERIE CAC_PURSEBSERIE, 
                             CB.CB_LASTDATEUSE cu_datetime
                            
                            FROM cardbalance CB 
                            inner join APPLICATIONS APP 
                                       on APP.APP_ID = CB.APP_ID 
                                       AND APP.ISS_ID = APP_ISS_ID
                                       
                            
                            
                            where CB.iss_id = >>MAX_ISS_ID
                            and CB.cd_id = >>MAX_CD_ID
                            and CB.crd_snr = >>MAX_CRD_SNR
                            --and cu.cut_id in (1,2)
                            and app.AF_ID IN (5,6,28,29)
                      
                      union all

                      select iss_id,
                             cd_id,
                             crd_snr,
                             app_id,
                             cac_tsn as tsn,
                             0,
                             APP_ISS_ID, 
                             NVL(Cac_PURSEAVALUE/100, 0) CAC_PURSEAVALUE  , 
                             cac_PURSEADATE CAC_PURSEADATE, 
                             cac_PURSEASERIE CAC_PURSEASERIE, 
                             NVL(cac_PURSEBVALUE/100, 0) CAC_PURSEBVALUE , 
                             cac_PURSEBDATE CAC_PURSEBDATE, 
                             cac_PURSEBSERIE CAC_PURSEBSERIE, 
                             cac_Trandate cu_datetime
                      from cardaccount
                      where iss_id = >>MAX_ISS_ID
                            and cd_id = >>MAX_CD_ID
                            and crd_snr = >>MAX_CRD_SNR
                      
                                    
                    ) SaldoMAXTsn on Maxtsn.iss_id      = SaldoMaxtsn.iss_id
                                     and Maxtsn.cd_id   = SaldoMaxtsn.cd_id
                                     and Maxtsn.crd_snr = SaldoMaxtsn.crd_snr
                                     and Maxtsn.app_id  = SaldoMaxtsn.app_id
                                     and Maxtsn.MAXtsn  = SaldoMaxtsn.tsn    
                                     WHERE saldoMaxtsn.AF_ID IN (5,6,28,29)";


        /// <summary>
        /// Follows the same highest-sequence-number selection as the Oracle query, but reads
        /// CARDUSAGE, limited to usage types 1 and 2, instead of CARDBALANCE. This query has no
        /// closing AF_ID filter, so CARDACCOUNT rows with AF_ID 0 can still appear.
        /// </summary>
        private const string SQLQUERYLASTUSAGEREGISTRY = @"select saldoMaxtsn.iss_id,saldoMaxtsn.cd_id, saldoMaxtsn.crd_snr, saldoMaxtsn.app_id,
                             saldoMaxtsn.APP_ISS_ID, 
                             saldoMaxtsn.AF_ID, 
                             saldoMaxtsn.CAC_PURSEAVALUE , 
                             saldoMaxtsn.CAC_PURSEADATE, 
                             saldoMaxtsn.CAC_PURSEASERIE, 
                             saldoMaxtsn.CAC_PURSEBVALUE , 
                             saldoMaxtsn.CAC_PURSEBDATE, 
                             saldoMaxtsn.CAC_PURSEBSERIE, 
                             saldoMaxtsn.cu_datetime
from 
( select tsn.iss_id,
         tsn.cd_id,
         tsn.crd_snr,
         tsn.app_id,
         max(tsn.tsn) as MAXtsn
   
  from (select cu.iss_id,
               cu.cd_id,
               cu.crd_snr,
               cu.app_id,
               max(cu.cu_tsn) as tsn
        from cardusage cu inner join APPLICATIONS APP 
                          on APP.APP_ID = cu.APP_ID 
                             AND APP.ISS_ID = APP_ISS_ID
        where cu.iss_id      = >>MAX_ISS_ID
              and cu.cd_id   = >>MAX_CD_ID
              and cu.crd_snr = >>MAX_CRD_SNR
              and cu.cut_id in (1,2)
              and app.AF_ID IN (5,6,28,29) 
        group by cu.iss_id,
                 cu.cd_id,
                 cu.crd_snr,
                 cu.app_id

        union all

        select iss_id,
               cd_id,
               crd_snr,
               app_id,
               max(cac_tsn) as tsn
        from cardaccount
        where iss_id = >>MAX_ISS_ID
              and cd_id = >>MAX_CD_ID
              and crd_snr = >>MAX_CRD_SNR
        group by iss_id,
                 cd_id,
                 crd_snr,
                 app_id
      ) Tsn
  group by tsn.iss_id,
           tsn.cd_id,
           tsn.crd_snr,
           tsn.app_id
) MaxTsn inner join ( select cu.iss_id,
                             cu.cd_id,
                             cu.crd_snr,
                             cu.app_id,
                             cu.cu_tsn as tsn,
                             cu.APP_ISS_ID, 
                             app.AF_ID, 
                             (case cu.CU_PURSEAVALUE when null then 0 else cu.CU_PURSEAVALUE end) CAC_PURSEAVALUE ,
                             cu.CU_PURSEADATE CAC_PURSEADATE, 
                             cu.CU_PURSEASERIE CAC_PURSEASERIE, 
                             (case cu.CU_PURSEBVALUE when null then 0 else cu.CU_PURSEBVALUE end) CAC_PURSEBVALUE ,
                             cu.CU_PURSEBDATE CAC_PURSEBDATE, 
                             cu.CU_PURSEBSERIE CAC_PURSEBSERIE, 
                             cu.CU_DATETIME cu_datetime
                      from cardusage cu inner join APPLICATIONS APP 
                                        on APP.APP_ID = cu.APP_ID 
                                           AND APP.ISS_ID = APP_ISS_ID
                      where cu.iss_id = >>MAX_ISS_ID
                            and cu.cd_id = >>MAX_CD_ID
                            and cu.crd_snr = >>MAX_CRD_SNR
                            and cu.cut_id in (1,2)
                            and app.AF_ID IN (5,6,28,29)
                      
                      union all

                      select iss_id,
                             cd_id,
                             crd_snr,
                             app_id,
                             cac_tsn as tsn,
                             0,
                             APP_ISS_ID, 
                             (case Cac_PURSEAVALUE when null then 0 else Cac_PURSEAVALUE/100 end) CAC_PURSEAVALUE ,
                             cac_PURSEADATE CAC_PURSEADATE, 
                             cac_PURSEASERIE CAC_PURSEASERIE, 
                             (case cac_PURSEBVALUE when null then 0 else cac_PURSEBVALUE/100 end) CAC_PURSEBVALUE ,
                             cac_PURSEBDATE CAC_PURSEBDATE, 
                             cac_PURSEBSERIE CAC_PURSEBSERIE, 
                             cac_Trandate cu_datetime
                      from cardaccount
                      where iss_id = >>MAX_ISS_ID
                            and cd_id = >>MAX_CD_ID
                            and crd_snr = >>MAX_CRD_SNR
                      
                                    
                    ) SaldoMAXTsn on Maxtsn.iss_id      = SaldoMaxtsn.iss_id
                                     and Maxtsn.cd_id   = SaldoMaxtsn.cd_id
                                     and Maxtsn.crd_snr = SaldoMaxtsn.crd_snr
                                     and Maxtsn.app_id  = SaldoMaxtsn.app_id
                                     and Maxtsn.MAXtsn  = SaldoMaxtsn.tsn ";
        /// <summary>
        /// Merges valid taps, invalid taps and online usage into one set. Online rows are left out
        /// when their sequence number already exists among valid taps, so the same tap is not
        /// counted twice. The merged set is sorted newest first and then limited to the first 10
        /// rows.
        /// </summary>
        private const string QUERYLASTUSAGEREGISTRYFORMUSERORACLE = @"SELECT CU.*,
       VM.MSG_DESC,
       TP.TP_DESC
  FROM ( SELECT CU2.*
           FROM (SELECT CU1.*
                   FROM (SELECT CUVP.ISS_ID,
                                CUVP.CD_ID,
                                CUVP.CRD_SNR,
                                CUVP.APP_ISS_ID,
                                CUVP.APP_ID,
                                CUVP.CU_TSN,
                                CUVP.CUT_ID,
                                CUVP.BS_ID,
                                CUVP.SWT_ID,
                                CUVP.CU_SECIDENTRY,
                                CUVP.CU_SECIDEXIT,
                                CUVP.UDTM_ID,
                                CUVP.CU_FAREVALUE,
                                CUVP.CU_PARTFAREVALUE,
                                CUVP.CU_PURSEADATE,
                                CUVP.CU_PURSEARSN,
                                CUVP.CU_PURSEASERIE,
                                CUVP.CU_PURSEAVALUE,
                                CUVP.CU_PURSEBDATE,
                                CUVP.CU_PURSEBRSN,
                                CUVP.CU_PURSEBSERIE,
                                CUVP.CU_PURSEBVALUE,
                                CUVP.CU_DATETIME,
                                NULL CU_INTERRORCODE,
                                NULL AS TP_ID,
                                NULL AS LD_ID,
                                NULL AS VEH_ID
                           FROM CARDUSAGEVALIDPASSENGERS CUVP
                          WHERE CUVP.ISS_ID = >>ISS_ID
                            AND CUVP.CD_ID = >>CD_ID
                            AND CUVP.CRD_SNR = >>CRD_SNR
                          UNION ALL
                         SELECT CUIP.ISS_ID,
                                CUIP.CD_ID,
                                CUIP.CRD_SNR,
                                CUIP.APP_ISS_ID,
                                CUIP.APP_ID,
                                CUIP.CU_TSN,
                                CUIP.CUT_ID,
                                CUIP.BS_ID,
                                0 SWT_ID,
                                CUIP.CU_SECIDENTRY,
                                CUIP.CU_SECIDEXIT,
                                CUIP.UDTM_ID,
                                CUIP.CU_FAREVALUE,
                                CUIP.CU_PARTFAREVALUE,
                                CUIP.CU_PURSEADATE,
                                CUIP.CU_PURSEARSN,
                                CUIP.CU_PURSEASERIE,
                                CUIP.CU_PURSEAVALUE,
                                CUIP.CU_PURSEBDATE,
                                CUIP.CU_PURSEBRSN,
                                CUIP.CU_PURSEBSERIE,
                                CUIP.CU_PURSEBVALUE,
                                CUIP.CU_DATETIME,
                                CUIP.CU_INTERRORCODE,
                                NULL AS TP_ID,
                                NULL AS LD_ID,
                                NULL AS VEH_ID
                           FROM CARDUSAGEINVALIDPASSENGERS CUIP
                          WHERE CUIP.ISS_ID = >>ISS_ID
                            AND CUIP.CD_ID = >>CD_ID
                            AND CUIP.CRD_SNR = >>CRD_SNR
                            
                            UNION ALL
                                                 
                         SELECT       
                                C.ISS_ID,
                                C.CD_ID, 
                                C.CRD_SNR,
                                CUA.APP_ISS_ID,
                                CUA.APP_ID,
                                COU.CUO_TSN,
                                1,          
                                0,          
                                NULL,       
                                NULL,       
                                NULL,       
                                NULL,       
                                COU.CUO_TRANSACTIONVALUE AS CU_FAREVALUE,
                                COU.CUO_TRANSACTIONVALUE AS CU_PARTFAREVALUE, 
                                COU.CUO_PURSE_A_DATE,
                                COU.CUO_RSN AS CU_PURSEARSN, 
                                COU.CUO_PURSE_A_SERIE,
                                COU.CUO_PURSE_A_BALANCE,                        
                                COU.CUO_PURSE_B_DATE,
                                COU.CUO_RSN AS CU_PURSEBRSN, 
                                COU.CUO_PURSE_B_SERIE,
                                COU.CUO_PURSE_B_BALANCE,
                                COU.CUO_TRANSACTIONDATE,
                                NULL,        
                                COU.CUO_TP_ID AS TP_ID,
                                COU.CUO_LINE_ID AS LD_ID,
                                COU.CUO_VEH_CODE AS VEH_ID
             
                    FROM CARDS C      
                    JOIN CARDSXUSERSXAPPLICATIONS CUA 
                        ON (CUA.ISS_ID      = C.ISS_ID 
                            AND CUA.CD_ID   = C.CD_ID 
                            AND CUA.CRD_SNR = C.CRD_SNR 
                            AND CUA.CRDUSRAPP_STATUS IN ( 'A', 'H', 'X' ))
                    JOIN APPLICATIONS A 
                        ON (A.APP_ID        = CUA.APP_ID
                            AND A.ISS_ID    = C.ISS_ID
                            )
                    JOIN MCCCARDUSAGEONLINE COU
                        ON (COU.CUO_CRD_INTSNR = C.CRD_INTSNR
                            AND COU.CUO_ISS_ID = C.ISS_ID
                            AND COU.CUO_APP_ID = CUA.APP_ID)
                        WHERE (CUA.ISS_ID, CUA.CD_ID, CUA.CRD_SNR, COU.CUO_TSN) NOT IN ( SELECT ISS_ID, CD_ID, CRD_SNR, CU_TSN FROM CARDUSAGEVALIDPASSENGERS)
                        AND C.ISS_ID = >>ISS_ID
                            AND C.CD_ID = >>CD_ID
                            AND C.CRD_SNR = >>CRD_SNR
                            ) CU1
                          ORDER BY CU1.CU_DATETIME DESC ) CU2
                 WHERE ROWNUM <=10 
                  ) CU 
  LEFT JOIN USAGEDATATRIPMT UDTM
    ON CU.UDTM_ID = UDTM.UDTM_ID
  LEFT JOIN USAGEDATASERVICE UDS
    ON UDTM.UDS_ID = UDS.UDS_ID
  LEFT JOIN USAGEDATAFILE UDF
    ON UDS.UDF_ID = UDF.UDF_ID
  LEFT JOIN VALIDATORMESSAGES VM
    ON CU.CU_INTERRORCODE = VM.MSG_ID
  JOIN TRANSPORTPROVIDERS TP
    ON TP.TP_ID = NVL(UDF.TP_ID, CU.TP_ID)
 ORDER BY CU.CU_DATETIME DESC";

        /// <summary>
        /// Returns the 30 newest usages of one card. Because TRANSPORTPROVIDERS is inner-joined
        /// through the device log, a usage without a device-log match is excluded. The column set
        /// differs from the Oracle variant.
        /// </summary>
        private const string QUERYLASTUSAGEREGISTRYFORMUSERSQL = @"SELECT
	                                                                    TOP 30
	                                                                    CU.ISS_ID,
	                                                                    CU.CD_ID,
	                                                                    CU.CRD_SNR,
	                                                                    CU.CU_DATETIME,
	                                                                    VM.MSG_DESC,
	                                                                    TRANSPORTPROVIDERS.TP_DESC
                                                                    FROM
	                                                                    CARDUSAGE CU
		                                                                    LEFT JOIN DEVICELOGMT D ON D.DLMT_ID = CU.DLMT_ID AND D.DLF_ID = CU.DLF_ID AND D.PB_ID = CU.PB_ID
		                                                                    LEFT JOIN VALIDATORMESSAGES VM ON CU.CU_INTERRORCODE = VM.MSG_ID
		                                                                    JOIN TRANSPORTPROVIDERS ON D.TP_ID = TRANSPORTPROVIDERS.TP_ID
                                                                    WHERE
	                                                                    ISS_ID = >>ISS_ID AND
	                                                                    CD_ID = >>CD_ID AND
	                                                                    CRD_SNR = >>CRD_SNR
                                                                    ORDER BY CU.CU_DATETIME DESC";

        /// <summary>
        /// CAC_EFECTVALUE is divided by 100, so a stored 500 is returned as 5. Top-ups are listed
        /// only for cards whose status is 'A'.
        /// </summary>
        private const string QUERYHISTORYCARDACCOUNT = @"SELECT CA.ISS_ID, CA.CD_ID, CA.CRD_SNR, CA.CAC_RSN, CA.CAC_STATUS, CA.CAC_EFECTDATE, CA.CAC_EFECTVALUE / 100 AS CAC_EFECTVALUE, C.CRD_STATUS
                                                            FROM CARDACCOUNT CA
                                                            INNER JOIN CARDS C
                                                            ON CA.ISS_ID = C.ISS_ID
                                                            AND CA.CD_ID = C.CD_ID
                                                            AND CA.CRD_SNR = C.CRD_SNR
                                                            WHERE CA.USR_ID = >>USR_ID
                                                            AND C.CRD_STATUS = 'A'";

        /// <summary>
        /// Retorna a última utilização do passe
        /// </summary>
        /// <param name="pISS_ID">ISS_ID do passe</param>
        /// <param name="pCD_ID">CD_ID do passe</param>
        /// <param name="pCRD_SNR">CRD_SNR do passe</param>
        /// <returns>Datatable com os dados</returns>
        public static DataTable LastUsageRegistry(Decimal pISS_ID, Decimal pCD_ID, Decimal pCRD_SNR)
        {
            // Uses the query with the fixed column set and runs on the default database without
            // checking the database type.
            SelectCommand Cmd;
            // The text's WHERE clause ANDs three placeholders, ISS_ID, CD_ID and CRD_SNR, which
            // together pick out one card. All three must be added below. Leaving one out would
            // leave its placeholder in the SQL text.
            Cmd = new SelectCommand(QUERYLASTUSAGEREGISTRY);
            // ItemType.Number is passed for each key, as HistoryCardAccount does for its key. The
            // Decimal argument is handed over as given, with no range check.
            Cmd.Fields.Add("ISS_ID", pISS_ID, ItemType.Number);
            // CD_ID narrows the issuer's cards to one card range. ISS_ID alone would match the
            // balances of every card of that issuer.
            Cmd.Fields.Add("CD_ID", pCD_ID, ItemType.Number);
            // CRD_SNR completes the card key. The same serial under another issuer or CD_ID is a
            // different card and is not returned.
            Cmd.Fields.Add("CRD_SNR", pCRD_SNR, ItemType.Number);
            // The result has one row per matching balance row, so a card with balances in two
            // applications yields two rows. The four computed date columns stay null when the
            // application has no APP_EXPQTYDAYS or APP_REVALIDATIONPERIOD. With APP_EXPQTYDAYS =
            // 30, APP_PURSEADATE_EXPQTYDATE holds CB_PURSEADATE + 30. A fresh database object is
            // created inline for this one call.
            return Cmd.ReturnData(DataBase.Instance.CreateDatabase());
        }


        /// <summary>
        /// Retorna as últimas utilizações dos passes do cliente
        /// </summary>
        /// <param name="pUSR_ID">USR_ID do cliente</param>
        /// <returns>Datatable com os dados</returns>
        public static DataTable LastUsageRegistryFromUser(Decimal pUSR_ID)
        {
            // Dt is created only inside the loop, by cloning the first card's result. A customer
            // with one active card and no usages therefore gets an empty table that has the
            // columns, not null.
            DataTable Dt = null;
            // This single database object serves the card lookup and every per-card query. Its
            // DataBaseType decides which query text the whole call uses.
            CYREVIA.Framework.DataBase.DataBase DB = DataBase.Instance.CreateDatabase();
            // Picks the query text once per call from the database type. Every card then runs with
            // that same text.
            string strQuery = (DB.DataBaseType == DataBaseType.Oracle) ? QUERYLASTUSAGEREGISTRYFORMUSERORACLE : QUERYLASTUSAGEREGISTRYFORMUSERSQL;

            // Limits the lookup to card links whose status is 'A'.
            string strCmd = "SELECT * FROM CARDSXUSERS WHERE USR_ID = >>USR_ID and crdusr_status = 'A'";

            // Selects the customer's card links. Each returned row must carry CRD_SNR, CD_ID and
            // ISS_ID, because the loop below reads those three columns by name.
            SelectCommand CmdCardsXUser = new SelectCommand(strCmd);
            // Binds the customer id to the >>USR_ID placeholder. Unlike the other Fields.Add calls
            // in this class, this one passes no ItemType argument.
            CmdCardsXUser.Fields.Add("USR_ID", pUSR_ID);
            //Recupera os cartões
            foreach (DataRow drCardXUsers in CmdCardsXUser.ReturnData(DB).Rows)
            {
                // A new SelectCommand is built for every card, so each card's three parameter
                // values sit in their own Fields collection rather than piling up on one command.
                SelectCommand Cmd;
                // On Oracle each card returns at most 10 rows, because ROWNUM is applied after
                // ordering by CU_DATETIME. The ROWNUM limit is applied before the joins, and
                // TRANSPORTPROVIDERS is inner-joined on NVL(UDF.TP_ID, CU.TP_ID), so fewer than 10
                // rows can remain. The other variant returns at most 30 rows per card. Three
                // active cards on Oracle therefore give at most 30 merged rows.
                Cmd = new SelectCommand(strQuery);
                // The parameter names match the placeholders that appear in both query variants.
                Cmd.Fields.Add("CRD_SNR", Convert.ToDecimal(drCardXUsers["CRD_SNR"]));
                // Convert.ToDecimal throws InvalidCastException if the column holds DBNull, so a
                // card link with a null CD_ID ends the whole call with an exception.
                Cmd.Fields.Add("CD_ID", Convert.ToDecimal(drCardXUsers["CD_ID"]));
                // The fields are added in a different order from the placeholders' order in the
                // SQL. The text pairs each value with its placeholder by name only.
                Cmd.Fields.Add("ISS_ID", Convert.ToDecimal(drCardXUsers["ISS_ID"]));
                // Runs one query per card. For a customer with N active cards, that makes N+1
                // database calls.
                DataTable dt = Cmd.ReturnData(DB);
                // copia as linhas de cada cartão para a tabela de retorno
                if (Dt == null)
                    Dt = dt.Clone();
                // The rows of one card are copied in the order its query returned them, which is
                // newest first in both variants.
                foreach (DataRow Rows in dt.Rows)
                {
                    // NewRow gives a row with Dt's columns, taken from the first card's table.
                    // Because every card runs the same query text, each per-card row has the same
                    // column count and order, and the ItemArray assignment below depends on that.
                    DataRow newRows = Dt.NewRow();
                    // Copies the values into a row owned by Dt. A DataRow cannot be added to a
                    // second table.
                    newRows.ItemArray = Rows.ItemArray;
                    // Each card's rows are appended after the rows of earlier cards. The merged
                    // table is grouped by card in the order CARDSXUSERS returned the links and is
                    // not re-sorted by date across cards.
                    Dt.Rows.Add(newRows);
                }
            }
            // Returns null, not an empty table, when the customer has no active cards.
            return Dt;
        }
        /// <summary>
        /// Retorna histórico de carregamentos
        /// </summary>
        /// <param name="pUSR_ID">USR_ID do cliente</param>
        /// <returns>Datatable com os dados</returns>
        public static DataTable HistoryCardAccount(Decimal pUSR_ID)
        {
            // A database object is created for this call alone. The query runs on it whatever its
            // DataBaseType, with no variant chosen.
            CYREVIA.Framework.DataBase.DataBase DB = DataBase.Instance.CreateDatabase();
            // The query selects top-up rows by the USR_ID stored on CARDACCOUNT itself, not
            // through CARDSXUSERS. The inner join to CARDS then keeps only cards whose CRD_STATUS
            // is 'A'. A card with any other status contributes no rows, even if its account rows
            // carry this customer's id.
            SelectCommand Cmd = new SelectCommand(QUERYHISTORYCARDACCOUNT);
            // Binds the customer id as a number to >>USR_ID, the only placeholder in
            // QUERYHISTORYCARDACCOUNT.
            Cmd.Fields.Add("USR_ID", pUSR_ID, ItemType.Number);
            // The query has no ORDER BY, so row order is whatever the database returns. A customer
            // with no matching rows gets a table with no rows.
            return Cmd.ReturnData(DB);
        }

    }
}
