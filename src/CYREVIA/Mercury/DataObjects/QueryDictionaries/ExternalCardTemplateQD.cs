/*
 * Supplies the SQL text used to export card template data; nothing here runs a query, since each
 * getter only returns a fixed statement for a caller to execute. One query reads the stored export
 * rows and enriches them with application keys, key type, template restriction, an active function
 * version number and optional sector data. The other builds rows of a similar shape straight from
 * the template–application link for application 0, with fixed application version 1 and counter
 * index 0. It does not return the export id or the function version number. The two share no state
 * and need no call order.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Holds no fields, so each property returns the same verbatim text on every read, and the
    /// class can be used from any thread without setup.
    /// </summary>
    public static class ExternalCardTemplateQd
    {
        /// <summary>
        /// Lists every exported template version with its application keys, sector data and active
        /// function version.
        /// </summary>
        public static string qExternalCardTemplateMaxVersionList
        {
            // Inner joins drop an export row when its template, application, key type or
            // template–application link is missing, and when its application function has no
            // version with status 'A'. The sector join is outer, so a card type with no sector row
            // still gives one row, with null sector columns, while one with two sector rows gives
            // two. If the function has two active versions, each export row appears twice, because
            // AFV_VERSIONNBR is grouped. Sorting by template, version, issuer and application
            // keeps all applications of one template version together.
            get {
                // CARDTEMPLATESXAPPLICATIONS is joined by template and application, so each row
                // carries the restriction of its own application; GROUP BY over all
                // selected columns then removes exact duplicates.
                return @" 

                            SELECT 
                                ECT.ECTE_ID,
                                ECT.APP_ID,
                                ECT.CTE_ID,
                                ECT.DS_ID,
                                ECT.ECTE_APPVERSION,
                                ECT.ECTE_CTRINDEX,
                                ECT.ECTE_PERUSELIMIT,
                                ECT.ECTE_VALDATEQTY,
                                ECT.ECTE_VERSION,
                                ECT.ISS_ID,
                                ECT.PUT_ID,
                                ECT.TG_ID,
                                ECT.VT_ID,
                                APP.AF_ID,
                                APP.APP_ALGID,
                                APP.APP_KID,
                                APP.APP_STRING,
                                APP.APP_KEYBITMASKA,
                                APP.APP_KEYBITMASKB,
                                KT.KT_EODCODE,
                                APP.APP_KEYLEVELA,
                                APP.APP_KEYLEVELB,
                                CTYAPPSEC.CTYAPPSEC_SECBU,
                                CTYAPPSEC.CTYAPPSEC_SECTOR,
                                CTAPP.CTA_RESTRICT,
                                AFV.AFV_VERSIONNBR
                            FROM   
                                            EXTERNALCARDTEMPLATE ECT
                                INNER JOIN  CARDTEMPLATES CT                    ON  ECT.CTE_ID  = CT.CTE_ID                
                                INNER JOIN  APPLICATIONS APP                    ON  ECT.ISS_ID  = APP.ISS_ID        AND ECT.APP_ID  = APP.APP_ID
                                INNER JOIN  KEYTYPES     KT                     ON  APP.KT_CODE = KT.KT_CODE                                
                                INNER JOIN  CARDTEMPLATESXAPPLICATIONS CTAPP    ON  ECT.CTE_ID  = CTAPP.CTE_ID      AND ECT.ISS_ID  = CTAPP.ISS_ID      AND ECT.APP_ID  = CTAPP.APP_ID
                                INNER JOIN APPLICATIONFUNCTIONVERSIONS AFV ON AFV.AF_ID = APP.AF_ID AND AFV.AFV_STATUS = 'A'
                                LEFT OUTER JOIN  CARDTYPESXAPPSSECTORS CTYAPPSEC     ON  APP.ISS_ID  = CTYAPPSEC.ISS_ID  AND APP.APP_ID  = CTYAPPSEC.APP_ID AND CTYAPPSEC.CTY_ID =  CT.CTY_ID
                            
                            GROUP BY
                                ECT.ECTE_ID,
                                ECT.APP_ID,
                                ECT.CTE_ID,
                                ECT.DS_ID,
                                ECT.ECTE_APPVERSION,
                                ECT.ECTE_CTRINDEX,
                                ECT.ECTE_PERUSELIMIT,
                                ECT.ECTE_VALDATEQTY,
                                ECT.ECTE_VERSION,
                                ECT.ISS_ID,
                                ECT.PUT_ID,
                                ECT.TG_ID,
                                ECT.VT_ID,
                                APP.AF_ID,
                                APP.APP_ALGID,
                                APP.APP_KID,
                                APP.APP_STRING,
                                APP.APP_KEYBITMASKA,
                                APP.APP_KEYBITMASKB,
                                KT.KT_EODCODE,
                                APP.APP_KEYLEVELA,
                                APP.APP_KEYLEVELB,
                                CTYAPPSEC.CTYAPPSEC_SECBU,
                                CTYAPPSEC.CTYAPPSEC_SECTOR,
                                CTAPP.CTA_RESTRICT,
                                AFV.AFV_VERSIONNBR
                            ORDER BY
                                ECT.CTE_ID,
                                ECT.ECTE_VERSION,
                                ECT.ISS_ID,
                                ECT.APP_ID
                           ";
            }
        }

        /// <summary>
        /// Returns the template columns for application 0 only, with application version fixed at 1
        /// and counter index at 0.
        /// </summary>
        public static string qApplicationToExportTemplate
        {
            // APPVERSION and CTRINDEX are literals, so they can stay out of GROUP BY, while every
            // other selected column is grouped to collapse exact duplicate rows. The filter tests
            // APP_ID alone, so application 0 is returned once per issuer that has it; two issuers
            // with one template link each give two rows. Each template link, and each sector of
            // that template's card type, adds a row. With no ORDER BY, the row order is left to
            // the database.
            get
            {
                // All joins are outer, so application 0 yields a row even with no key type,
                // template or sector; the template columns are then null.
                return @" 

                        SELECT 
                            APP.APP_ID,
                            CT.CTE_ID,    
                            CTAPP.DS_ID,
                            1 AS APPVERSION, 
                            0 as CTRINDEX,
                            CTAPP.CTA_PERUSELIMIT,
                            CTAPP.CTA_VALDATEQTY,    
                            CTAPP.ISS_ID,
                            CTAPP.PUT_ID,
                            CTAPP.TG_ID,
                            CTAPP.VT_ID,   
                            APP.AF_ID,
                            APP.APP_ALGID,
                            APP.APP_KID,
                            APP.APP_STRING,
                            APP.APP_KEYBITMASKA,
                            APP.APP_KEYBITMASKB,
                            KT.KT_EODCODE,
                            APP.APP_KEYLEVELA,
                            APP.APP_KEYLEVELB,    
                            CTYAPPSEC.CTYAPPSEC_SECBU,
                            CTYAPPSEC.CTYAPPSEC_SECTOR,
                            CTAPP.CTA_RESTRICT
                                                            
                        FROM   
                                                APPLICATIONS APP
                            LEFT OUTER JOIN     KEYTYPES     KT                     ON  APP.KT_CODE = KT.KT_CODE
                            LEFT OUTER JOIN     CARDTEMPLATESXAPPLICATIONS CTAPP    ON  APP.ISS_ID  = CTAPP.ISS_ID      AND CTAPP.APP_ID    = APP.APP_ID                                 
                            LEFT OUTER JOIN     CARDTEMPLATES CT                    ON  CTAPP.CTE_ID  = CT.CTE_ID
                            LEFT OUTER JOIN     CARDTYPESXAPPSSECTORS CTYAPPSEC     ON  APP.ISS_ID  = CTYAPPSEC.ISS_ID  AND APP.APP_ID      = CTYAPPSEC.APP_ID AND CTYAPPSEC.CTY_ID =  CT.CTY_ID
                             

                        WHERE
                            APP.APP_ID = 0

                        GROUP BY
                            APP.APP_ID,
                            CT.CTE_ID,
                            CTAPP.DS_ID,
                            CTAPP.CTA_PERUSELIMIT,
                            CTAPP.CTA_VALDATEQTY,    
                            CTAPP.ISS_ID,
                            CTAPP.PUT_ID,
                            CTAPP.TG_ID,
                            CTAPP.VT_ID,   
                            APP.AF_ID,
                            APP.APP_ALGID,
                            APP.APP_KID,
                            APP.APP_STRING,
                            APP.APP_KEYBITMASKA,
                            APP.APP_KEYBITMASKB,
                            KT.KT_EODCODE,
                            APP.APP_KEYLEVELA,
                            APP.APP_KEYLEVELB,    
                            CTYAPPSEC.CTYAPPSEC_SECBU,
                            CTYAPPSEC.CTYAPPSEC_SECTOR,
                            CTAPP.CTA_RESTRICT

                        ";
            }
        }
    }
}
