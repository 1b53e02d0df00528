/*
 * Holds the SQL that reads the links between card templates and applications. One query lists the
 * links of every active template together with the next external template version to use. The
 * other reads the links of a single template by >>CTE_ID.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    #region 02/09/2015
    public static class CardTemplateXApplicationQd
    {
        /// <summary>
        /// Takes no parameters. Because the joins are inner, a link is dropped when its template is
        /// not 'A', when it has no matching application for the same issuer, or when that
        /// application's KT_CODE has no KEYTYPES row. The KEYTYPES join only filters and adds no
        /// columns. ECTE_VERSION is the maximum existing version plus 1, across all issuers since
        /// only CTE_ID is matched, or 1 when none exists; e.g. existing versions 1 and 2 give 3.
        /// </summary>
        public static string qCardTemplatesXApplicationsByCardTemplatesActiveList
        {
            get
            {
                return @"
                        SELECT
                            APP.APP_COUNTERSAMTYPE, 
                            CTXA.CTE_ID,
                            CTXA.ISS_ID,
                            CTXA.APP_ID,
                            CTXA.PUT_ID,
                            CTXA.TG_ID,
                            CTXA.VP_ID,
                            CTXA.LG_ID,
                            CTXA.LM_ID,
                            CTXA.VT_ID,
                            CTXA.DS_ID,
                            CTXA.CTA_VALDATEQTY,
                            CTXA.CTA_PERUSELIMIT,
                            CTXA.CTA_RESTRICT,    
                           NVL((SELECT MAX(ECT.ECTE_VERSION) + 1 FROM EXTERNALCARDTEMPLATE ECT WHERE ECT.CTE_ID = CTXA.CTE_ID),1) ECTE_VERSION 
                        FROM 
                                        CARDTEMPLATESXAPPLICATIONS CTXA 
                            INNER JOIN  CARDTEMPLATES CT                    ON CT.CTE_ID    = CTXA.CTE_ID   AND CT.CTE_STATUS = 'A'
                            INNER JOIN  APPLICATIONS APP                    ON CTXA.APP_ID  = APP.APP_ID    AND CTXA.ISS_ID = APP.ISS_ID    
                            INNER JOIN  KEYTYPES     KT                     ON  APP.KT_CODE = KT.KT_CODE
                        ";
            }
        }

        /// <summary>
        /// Unlike the list query, this one does not check the template's status, so the links of an
        /// inactive template are returned too.
        /// </summary>
        public static string qCardTemplatesXApplicationsByCteId
        {
            get
            {
                return @"
                        SELECT
                            CTE_ID,
                            ISS_ID,
                            APP_ID,
                            PUT_ID,
                            TG_ID, 
                            VP_ID,
                            LG_ID,
                            LM_ID,
                            VT_ID,
                            DS_ID,
                            CTA_VALDATEQTY,
                            CTA_PERUSELIMIT, 
                            CTA_RESTRICT
                        FROM
                            CARDTEMPLATESXAPPLICATIONS  
                        WHERE
                            CTE_ID = >>CTE_ID
                        ";
            }
        }
    }
    #endregion
}
