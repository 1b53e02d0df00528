/*
 * Holds SQL that reads the application settings attached to card templates, either for every
 * active template or for one template id.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class CardTemplateXApplicationQd
    {
        #region Queries
        public static string qCardTemplatesXApplicationsByCardTemplatesActiveList
        {
            get
            {
                // ECTE_VERSION is the next external template version: the template's highest
                // EXTERNALCARDTEMPLATE version plus one, or 1 when there is none; versions 1 to 3
                // give 4. Links are dropped when their application has no APPLICATIONS row for the
                // same issuer or its KT_CODE has no KEYTYPES row, though no KEYTYPES column is
                // read.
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
        public static string qCardTemplatesXApplicationsByCteId
        {
            get
            {
                // Returns every link of >>CTE_ID, with no check on the template's status or on the
                // application existing.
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

		#endregion
    }
}
