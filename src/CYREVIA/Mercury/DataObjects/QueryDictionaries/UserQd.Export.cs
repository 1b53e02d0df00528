/*
 * Supplies SQL text for looking up one user and for building lists of users to export. Each
 * property returns a fixed string containing >>NAME placeholder tokens, which have to be replaced
 * with values before the text is valid SQL. The three export queries use nearly the same column
 * list and the same joins to documents, addresses, telephones, emails and the USEREXPORT table.
 * They differ in whether an active CPF document row is required, in how users are picked, and in
 * whether a ROWNUM cap limits the result.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static partial class UserQd
    {
        #region PUBLIC PROPERTIES
        /// <summary>
        /// Selects every column of the single USERS row whose USR_ID matches the substituted value;
        /// a value with no matching row yields an empty result.
        /// </summary>
        public static string qUserbyUserId
        {
            get
            {
                // The >>USR_ID token sits where a literal is expected, so the substituted text
                // must be a bare numeric value or the statement will not parse.
                return "SELECT * FROM USERS WHERE USR_ID = >>USR_ID";
            }
        }

        /// <summary>
        /// Export list that only includes users who have an active CPF document row (DT_ID = 6),
        /// because that join is INNER. Users are also kept only if their USR_EXPORTDATE is null,
        /// their status is 'A', they have at least one RECHARGEINFO row with status 'A' and a
        /// CARDSXUSERS row whose CD_ID is in the substituted list.
        /// </summary>
        public static string qUserExportListWithCPF
        {
            // The >>CD_ID token is placed inside IN ( ), so it takes a comma-separated list, for
            // example 3, 7 for two card ids. The >>USR_USERDATE token is compared with a print
            // date, so it must render as a date expression.
            get
            {
                // The query is nested three deep because of how ROWNUM works. LEG filters and
                // deduplicates, the middle level adds the earliest print date over all of the
                // user's CARDSXUSERS rows and sorts, and only the outer level applies ROWNUM.
                // ROWNUM is counted before an ORDER BY at the same level, so the cap has to sit
                // outside the sorted subquery to return the first N sorted rows. For example, with
                // >>ROWNUM set to 500, the result holds at most the first 500 rows ordered by CPF
                // number, then latest print date, then USR_ID.
                return @"
                        SELECT * 
                        FROM 
                            (
                            SELECT LEG.*,
                                   (SELECT MIN(CRDUSR_DATEPRINT) FROM CARDSXUSERS CXU WHERE LEG.USR_ID   =  CXU.USR_ID ) CRDUSR_DATEPRINT 
                            FROM 
                                (
                                SELECT DISTINCT
                                    USR.USR_ID,
                                    USR.USR_NAME,
                                    USR.USR_BIRTHDATE,
                                    USR.USR_NAMEMOTHER,
                                    USR.USR_GENDER,
                                    USR.CS_ID,
                                    UDOCCPF.USRDOC_NUMBER AS USRDOC_DOCNUMBER_CPF,
                                    UDOCRG.USRDOC_NUMBER  AS USRDOC_DOCNUMBER_RG,
                                    UDOCRG.USRDOC_EMISSIONDATE  AS USRDOC_EMISSIONDATE,
                                    UDOCRG.USRDOC_INSTITUTION  AS USRDOC_INSTITUTION,
                                    UDOCRG.ST_CODE  AS ST_CODE_RG,
                                    USR.NAT_ID,
                                    USR.USR_NAMEFATHER,
                                    UADD.USRADD_ADDRESS,
                                    UADD.USRADD_ADDNBR,
                                    UADD.USRADD_ADDCOMP,
                                    UADD.USRADD_DISTRICT,
                                    UADD.USRADD_CITY,
                                    UADD.USRADD_ZIP,    
                                    UADD.ST_CODE AS ST_CODE_ADD,
                                    UTEL.USRTEL_AREACODE AS USRTEL_AREACODE_CEL,
                                    UTEL.USRTEL_NUMBER AS USRTEL_NUMBER_CEL,
                                    UTELRES.USRTEL_AREACODE AS USRTEL_AREACODE_RES,
                                    UTELRES.USRTEL_NUMBER AS USRTEL_NUMBER_RES,   
                                    UEM.USREM_ACCOUNT,
                                    UADDCOM.USRADD_ADDRESS AS USRADD_ADDRESS_COM,
                                    UADDCOM.USRADD_ADDNBR AS USRADD_ADDNBR_COM,
                                    UADDCOM.USRADD_ADDCOMP AS USRADD_ADDCOMP_COM,
                                    UADDCOM.USRADD_DISTRICT AS USRADD_DISTRICT_COM,
                                    UADDCOM.USRADD_CITY AS USRADD_CITY_COM,
                                    UADDCOM.USRADD_ZIP AS USRADD_ZIP_COM,    
                                    UADDCOM.ST_CODE AS ST_CODE_ADDCOM,
                                    UTELCOM.USRTEL_AREACODE AS USRTEL_AREACODE_COM,
                                    UTELCOM.USRTEL_NUMBER AS USRTEL_NUMBER_COM,   
                                    USR.USR_PERSONALGAIN*100 USR_PERSONALGAIN,
                                    USRE.USRE_RECSTATUS
                                FROM
                                                    USERS           USR
                                    INNER      JOIN CARDSXUSERS     CUSR    ON  USR.USR_ID   =  CUSR.USR_ID
                                    INNER      JOIN RECHARGEINFO    RI      ON  USR.USR_ID   = RI.USR_ID        AND RI.RI_STATUS = 'A'
                                    INNER      JOIN USERDOCUMENTS   UDOCCPF ON  USR.USR_ID   =  UDOCCPF.USR_ID  AND UDOCCPF.USRDOC_STATUS   = 'A'   AND UDOCCPF.DT_ID   = 6                
                                    LEFT OUTER JOIN USERDOCUMENTS   UDOCRG  ON  USR.USR_ID   =  UDOCRG.USR_ID   AND UDOCRG.USRDOC_STATUS    = 'A'   AND UDOCRG.DT_ID    = 1
                                    LEFT OUTER JOIN USERADDRESSES   UADD    ON  USR.USR_ID   =  UADD.USR_ID     AND UADD.USRADD_STATUS      = 'A'   AND UADD.AT_ID      = 1
                                    LEFT OUTER JOIN USERADDRESSES   UADDCOM ON  USR.USR_ID   =  UADDCOM.USR_ID  AND UADDCOM.USRADD_STATUS   = 'A'   AND UADDCOM.AT_ID   = 2
                                    LEFT OUTER JOIN USERTELEPHONES  UTEL    ON  USR.USR_ID   =  UTEL.USR_ID     AND UTEL.USRTEL_STATUS      = 'A'   AND UTEL.TT_ID      = 3         
                                    LEFT OUTER JOIN USERTELEPHONES  UTELRES ON  USR.USR_ID   =  UTELRES.USR_ID  AND UTELRES.USRTEL_STATUS   = 'A'   AND UTELRES.TT_ID   = 1
                                    LEFT OUTER JOIN USERTELEPHONES  UTELCOM ON  USR.USR_ID   =  UTELCOM.USR_ID  AND UTELCOM.USRTEL_STATUS   = 'A'   AND UTELCOM.TT_ID   = 2    
                                    LEFT OUTER JOIN USEREMAILS      UEM     ON  USR.USR_ID   =  UEM.USR_ID      AND UEM.USREM_STATUS        = 'A'                                
                                    LEFT OUTER JOIN USEREXPORT      USRE    ON  USRE.USRE_DOCNUMBER_CPF = UDOCCPF.USRDOC_NUMBER AND USRE.USRE_RECSTATUS      = 'A' and usres_id != 4
                                WHERE    
                                        USR.USR_EXPORTDATE              IS NULL
                                    AND USR.USR_STATUS                  = 'A'
                                    AND CRDUSR_DATEPRINT   <=  >>USR_USERDATE
                                    AND CUSR.CD_ID                      IN  (>>CD_ID)
                                    AND 1 = 1
                                ORDER BY USR_ID
                                ) LEG 
                            ORDER BY USRDOC_DOCNUMBER_CPF, CRDUSR_DATEPRINT DESC, USR_ID)
                        WHERE
                            ROWNUM  <= >>ROWNUM
                        ";
            }
        }

        /// <summary>
        /// Same columns, filters, ordering and ROWNUM cap as the CPF-only list, except that the CPF
        /// document join is LEFT OUTER. Users without an active DT_ID = 6 document are therefore
        /// also returned, with USRDOC_DOCNUMBER_CPF null.
        /// </summary>
        public static string qUserExportListWithoutCPF
        {
            // USEREXPORT is matched by CPF number, not by USR_ID. When a user has no CPF row, the
            // join compares against null and never matches, so USRE_RECSTATUS is null for that
            // user.
            get
            {
                // DISTINCT only removes repeats that come from several card or recharge rows,
                // since none of their columns are selected. A user with two active emails or two
                // active addresses of one type still yields two rows, and each row counts toward
                // the ROWNUM cap.
                return @"
                        SELECT * 
                        FROM 
                            (
                            SELECT LEG.*,
                                   (SELECT MIN(CRDUSR_DATEPRINT) FROM CARDSXUSERS CXU WHERE LEG.USR_ID   =  CXU.USR_ID ) CRDUSR_DATEPRINT 
                            FROM 
                                (
                                SELECT DISTINCT
                                    USR.USR_ID,
                                    USR.USR_NAME,
                                    USR.USR_BIRTHDATE,
                                    USR.USR_NAMEMOTHER,
                                    USR.USR_GENDER,
                                    USR.CS_ID,
                                    UDOCCPF.USRDOC_NUMBER AS USRDOC_DOCNUMBER_CPF,
                                    UDOCRG.USRDOC_NUMBER  AS USRDOC_DOCNUMBER_RG,
                                    UDOCRG.USRDOC_EMISSIONDATE  AS USRDOC_EMISSIONDATE,
                                    UDOCRG.USRDOC_INSTITUTION  AS USRDOC_INSTITUTION,
                                    UDOCRG.ST_CODE  AS ST_CODE_RG,
                                    USR.NAT_ID,
                                    USR.USR_NAMEFATHER,
                                    UADD.USRADD_ADDRESS,
                                    UADD.USRADD_ADDNBR,
                                    UADD.USRADD_ADDCOMP,
                                    UADD.USRADD_DISTRICT,
                                    UADD.USRADD_CITY,
                                    UADD.USRADD_ZIP,    
                                    UADD.ST_CODE AS ST_CODE_ADD,
                                    UTEL.USRTEL_AREACODE AS USRTEL_AREACODE_CEL,
                                    UTEL.USRTEL_NUMBER AS USRTEL_NUMBER_CEL,
                                    UTELRES.USRTEL_AREACODE AS USRTEL_AREACODE_RES,
                                    UTELRES.USRTEL_NUMBER AS USRTEL_NUMBER_RES,   
                                    UEM.USREM_ACCOUNT,
                                    UADDCOM.USRADD_ADDRESS AS USRADD_ADDRESS_COM,
                                    UADDCOM.USRADD_ADDNBR AS USRADD_ADDNBR_COM,
                                    UADDCOM.USRADD_ADDCOMP AS USRADD_ADDCOMP_COM,
                                    UADDCOM.USRADD_DISTRICT AS USRADD_DISTRICT_COM,
                                    UADDCOM.USRADD_CITY AS USRADD_CITY_COM,
                                    UADDCOM.USRADD_ZIP AS USRADD_ZIP_COM,    
                                    UADDCOM.ST_CODE AS ST_CODE_ADDCOM,
                                    UTELCOM.USRTEL_AREACODE AS USRTEL_AREACODE_COM,
                                    UTELCOM.USRTEL_NUMBER AS USRTEL_NUMBER_COM,   
                                    USR.USR_PERSONALGAIN*100 USR_PERSONALGAIN,
                                    USRE.USRE_RECSTATUS
                                FROM
                                                    USERS           USR
                                    INNER      JOIN CARDSXUSERS     CUSR    ON  USR.USR_ID   =  CUSR.USR_ID
                                    INNER      JOIN RECHARGEINFO    RI      ON  USR.USR_ID   = RI.USR_ID        AND RI.RI_STATUS = 'A'
                                    LEFT OUTER JOIN USERDOCUMENTS   UDOCCPF ON  USR.USR_ID   =  UDOCCPF.USR_ID  AND UDOCCPF.USRDOC_STATUS   = 'A'   AND UDOCCPF.DT_ID   = 6                
                                    LEFT OUTER JOIN USERDOCUMENTS   UDOCRG  ON  USR.USR_ID   =  UDOCRG.USR_ID   AND UDOCRG.USRDOC_STATUS    = 'A'   AND UDOCRG.DT_ID    = 1
                                    LEFT OUTER JOIN USERADDRESSES   UADD    ON  USR.USR_ID   =  UADD.USR_ID     AND UADD.USRADD_STATUS      = 'A'   AND UADD.AT_ID      = 1
                                    LEFT OUTER JOIN USERADDRESSES   UADDCOM ON  USR.USR_ID   =  UADDCOM.USR_ID  AND UADDCOM.USRADD_STATUS   = 'A'   AND UADDCOM.AT_ID   = 2
                                    LEFT OUTER JOIN USERTELEPHONES  UTEL    ON  USR.USR_ID   =  UTEL.USR_ID     AND UTEL.USRTEL_STATUS      = 'A'   AND UTEL.TT_ID      = 3         
                                    LEFT OUTER JOIN USERTELEPHONES  UTELRES ON  USR.USR_ID   =  UTELRES.USR_ID  AND UTELRES.USRTEL_STATUS   = 'A'   AND UTELRES.TT_ID   = 1
                                    LEFT OUTER JOIN USERTELEPHONES  UTELCOM ON  USR.USR_ID   =  UTELCOM.USR_ID  AND UTELCOM.USRTEL_STATUS   = 'A'   AND UTELCOM.TT_ID   = 2    
                                    LEFT OUTER JOIN USEREMAILS      UEM     ON  USR.USR_ID   =  UEM.USR_ID      AND UEM.USREM_STATUS        = 'A'                                
                                    LEFT OUTER JOIN USEREXPORT      USRE    ON  USRE.USRE_DOCNUMBER_CPF = UDOCCPF.USRDOC_NUMBER AND USRE.USRE_RECSTATUS      = 'A' and usres_id != 4
                                WHERE    
                                        USR.USR_EXPORTDATE              IS NULL
                                    AND USR.USR_STATUS                  = 'A'
                                    AND CRDUSR_DATEPRINT   <=  >>USR_USERDATE
                                    AND CUSR.CD_ID                      IN  (>>CD_ID)
                                    AND 1 = 1
                                ORDER BY USR_ID
                                ) LEG 
                            ORDER BY USRDOC_DOCNUMBER_CPF, CRDUSR_DATEPRINT DESC, USR_ID)
                        WHERE
                            ROWNUM  <= >>ROWNUM
                        ";
            }
        }

        /// <summary>
        /// Export query for an explicit set of users. The WHERE clause keeps only the USR_ID values
        /// substituted into the IN list, with no export-date, status, card or print-date filters.
        /// It also returns USRE.USREB_ID and has no ROWNUM cap, so every matching row comes back.
        /// </summary>
        public static string qUserExportListWithoutCPFOffLine
        {
            // The RECHARGEINFO join here has no status condition, so a user needs any recharge row
            // at all, rather than one with status 'A', to appear in the result.
            get
            {
                // The >>USR_ID token must expand to a comma-separated id list, such as 10, 42.
                // Rows are still sorted by CPF number, then latest print date, then USR_ID, with
                // the same correlated MIN print date added per user.
                return @"
                        SELECT * 
                        FROM 
                            (
                            SELECT LEG.*,
                                   (SELECT MIN(CRDUSR_DATEPRINT) FROM CARDSXUSERS CXU WHERE LEG.USR_ID   =  CXU.USR_ID ) CRDUSR_DATEPRINT 
                            FROM 
                                (
                                SELECT DISTINCT
                                    USRE.USREB_ID,
                                    USR.USR_ID,
                                    USR.USR_NAME,
                                    USR.USR_BIRTHDATE,
                                    USR.USR_NAMEMOTHER,
                                    USR.USR_GENDER,
                                    USR.CS_ID,
                                    UDOCCPF.USRDOC_NUMBER AS USRDOC_DOCNUMBER_CPF,
                                    UDOCRG.USRDOC_NUMBER  AS USRDOC_DOCNUMBER_RG,
                                    UDOCRG.USRDOC_EMISSIONDATE  AS USRDOC_EMISSIONDATE,
                                    UDOCRG.USRDOC_INSTITUTION  AS USRDOC_INSTITUTION,
                                    UDOCRG.ST_CODE  AS ST_CODE_RG,
                                    USR.NAT_ID,
                                    USR.USR_NAMEFATHER,
                                    UADD.USRADD_ADDRESS,
                                    UADD.USRADD_ADDNBR,
                                    UADD.USRADD_ADDCOMP,
                                    UADD.USRADD_DISTRICT,
                                    UADD.USRADD_CITY,
                                    UADD.USRADD_ZIP,    
                                    UADD.ST_CODE AS ST_CODE_ADD,
                                    UTEL.USRTEL_AREACODE AS USRTEL_AREACODE_CEL,
                                    UTEL.USRTEL_NUMBER AS USRTEL_NUMBER_CEL,
                                    UTELRES.USRTEL_AREACODE AS USRTEL_AREACODE_RES,
                                    UTELRES.USRTEL_NUMBER AS USRTEL_NUMBER_RES,   
                                    UEM.USREM_ACCOUNT,
                                    UADDCOM.USRADD_ADDRESS AS USRADD_ADDRESS_COM,
                                    UADDCOM.USRADD_ADDNBR AS USRADD_ADDNBR_COM,
                                    UADDCOM.USRADD_ADDCOMP AS USRADD_ADDCOMP_COM,
                                    UADDCOM.USRADD_DISTRICT AS USRADD_DISTRICT_COM,
                                    UADDCOM.USRADD_CITY AS USRADD_CITY_COM,
                                    UADDCOM.USRADD_ZIP AS USRADD_ZIP_COM,    
                                    UADDCOM.ST_CODE AS ST_CODE_ADDCOM,
                                    UTELCOM.USRTEL_AREACODE AS USRTEL_AREACODE_COM,
                                    UTELCOM.USRTEL_NUMBER AS USRTEL_NUMBER_COM,   
                                    USR.USR_PERSONALGAIN*100 USR_PERSONALGAIN,
                                    USRE.USRE_RECSTATUS
                                FROM
                                                    USERS           USR
                                    INNER      JOIN CARDSXUSERS     CUSR    ON  USR.USR_ID   =  CUSR.USR_ID
                                    INNER      JOIN RECHARGEINFO    RI      ON  USR.USR_ID   = RI.USR_ID
                                    LEFT OUTER JOIN USERDOCUMENTS   UDOCCPF ON  USR.USR_ID   =  UDOCCPF.USR_ID  AND UDOCCPF.USRDOC_STATUS   = 'A'   AND UDOCCPF.DT_ID   = 6                
                                    LEFT OUTER JOIN USERDOCUMENTS   UDOCRG  ON  USR.USR_ID   =  UDOCRG.USR_ID   AND UDOCRG.USRDOC_STATUS    = 'A'   AND UDOCRG.DT_ID    = 1
                                    LEFT OUTER JOIN USERADDRESSES   UADD    ON  USR.USR_ID   =  UADD.USR_ID     AND UADD.USRADD_STATUS      = 'A'   AND UADD.AT_ID      = 1
                                    LEFT OUTER JOIN USERADDRESSES   UADDCOM ON  USR.USR_ID   =  UADDCOM.USR_ID  AND UADDCOM.USRADD_STATUS   = 'A'   AND UADDCOM.AT_ID   = 2
                                    LEFT OUTER JOIN USERTELEPHONES  UTEL    ON  USR.USR_ID   =  UTEL.USR_ID     AND UTEL.USRTEL_STATUS      = 'A'   AND UTEL.TT_ID      = 3         
                                    LEFT OUTER JOIN USERTELEPHONES  UTELRES ON  USR.USR_ID   =  UTELRES.USR_ID  AND UTELRES.USRTEL_STATUS   = 'A'   AND UTELRES.TT_ID   = 1
                                    LEFT OUTER JOIN USERTELEPHONES  UTELCOM ON  USR.USR_ID   =  UTELCOM.USR_ID  AND UTELCOM.USRTEL_STATUS   = 'A'   AND UTELCOM.TT_ID   = 2    
                                    LEFT OUTER JOIN USEREMAILS      UEM     ON  USR.USR_ID   =  UEM.USR_ID      AND UEM.USREM_STATUS        = 'A'                                
                                    LEFT OUTER JOIN USEREXPORT      USRE    ON  USRE.USRE_DOCNUMBER_CPF = UDOCCPF.USRDOC_NUMBER AND USRE.USRE_RECSTATUS      = 'A' and usres_id != 4
                                WHERE                                                                                
                                    USR.USR_ID in (>>USR_ID)
                                ORDER BY USR_ID
                                ) LEG 
                            ORDER BY USRDOC_DOCNUMBER_CPF, CRDUSR_DATEPRINT DESC, USR_ID)                        
                        ";
            }
        }
        #endregion PUBLIC PROPERTIES
    }
}
