/*
 * Supplies two SQL queries that gather card template application data. The first reads the latest
 * stored version of each external card template, together with its application keys, key type,
 * function version and sector settings. The second builds closely aligned rows straight from the
 * application tables for APP_ID 0 of one issuer. In place of stored version and counter index
 * values it uses the constants 1 AS APPVERSION and 0 as CTRINDEX. Neither query takes parameters,
 * and the class holds no state.
 */
using System.Linq;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
	public static class ExternalCardTemplateQd
    {
        /// <summary>
        /// Inner joins link each stored template row to its card template, application, key type
        /// and template-application link, so a row missing any of these is left out. Function
        /// versions and sector settings are left-joined. The first subquery keeps only rows whose
        /// ECTE_VERSION equals the highest version for the same card template. For example, with
        /// versions 1, 2 and 3 stored for template 5, only the version 3 rows survive, one for each
        /// application at that version.
        /// </summary>
        public static string qExternalCardTemplateMaxVersionList
        {
            get
            {
                // The second filter compares AFV columns. When no active function version matches,
                // the left join yields NULL there, the comparison is not true and the row is
                // dropped. In effect, only applications with an active function version appear,
                // each at its highest active AFV_VERSIONNBR. An application with several sector
                // rows for the card type returns one row per sector, ordered last by
                // CTYAPPSEC_SECTOR.
                return @" 
                        SELECT ECT.ECTE_ID,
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
                               AFV.AFV_VERSIONNBR,
                               APP.APP_SECTYPE
                          FROM EXTERNALCARDTEMPLATE ECT
                         INNER JOIN CARDTEMPLATES CT ON ECT.CTE_ID = CT.CTE_ID
                         INNER JOIN APPLICATIONS APP ON ECT.ISS_ID = APP.ISS_ID
                                                    AND ECT.APP_ID = APP.APP_ID
                         INNER JOIN KEYTYPES KT ON APP.KT_CODE = KT.KT_CODE
                         INNER JOIN CARDTEMPLATESXAPPLICATIONS CTAPP ON ECT.CTE_ID = CTAPP.CTE_ID
                                                                    AND CTAPP.ISS_ID = APP.ISS_ID
                                                                    AND APP.APP_ID = CTAPP.APP_ID
                          LEFT JOIN APPLICATIONFUNCTIONVERSIONS AFV ON AFV.AF_ID = APP.AF_ID
                                                                   AND AFV.AFV_STATUS = 'A'
                          LEFT JOIN CARDTYPESXAPPSSECTORS CTYAPPSEC ON APP.ISS_ID = CTYAPPSEC.ISS_ID
                                                                   AND APP.APP_ID = CTYAPPSEC.APP_ID
                                                                   AND CTYAPPSEC.CTY_ID = CT.CTY_ID
                         WHERE ECTE_VERSION = (SELECT MAX(ECT2.ECTE_VERSION)
                                                 FROM EXTERNALCARDTEMPLATE ECT2
                                                WHERE ECT2.CTE_ID = CT.CTE_ID)
                           AND AFV.AFV_VERSIONNBR = (SELECT MAX(AFV1.AFV_VERSIONNBR)
                                                       FROM APPLICATIONFUNCTIONVERSIONS AFV1
                                                      WHERE AFV1.AFV_STATUS = 'A'
                                                        AND AFV1.AF_ID = AFV.AF_ID)
                         ORDER BY ECT.CTE_ID,
                                  ECT.ECTE_VERSION,
                                  ECT.ISS_ID,
                                  ECT.APP_ID,
                                  CTYAPPSEC.CTYAPPSEC_SECTOR
";
            }
        }

        /// <summary>
        /// Starts from APPLICATIONS and reaches every other table through left outer joins. The
        /// application row is therefore returned even without a template link, key type or sector
        /// entry; those columns are then NULL. Only APP_ID 0 qualifies, for the issuer read from
        /// the active GENERAL ISS_ID entry in SYSTEMPARAMETERS. If that subquery finds no entry,
        /// the comparison with NULL matches nothing and no rows come back. If it finds more than
        /// one, the = comparison raises an error.
        /// </summary>
        public static string qApplicationToExportTemplate
        {
            get
            {
                // Here the per-use limit, validity quantity, data structure and related ids come
                // from the template-application link (CTAPP). qExternalCardTemplateMaxVersionList
                // reads the matching columns from the stored external template instead.
                return @" SELECT 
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
                            CTAPP.CTA_RESTRICT,
                            APP.APP_SECTYPE
                        FROM   
                                            APPLICATIONS APP
                            LEFT OUTER JOIN KEYTYPES     KT                  ON  APP.KT_CODE = KT.KT_CODE
                            LEFT OUTER JOIN CARDTEMPLATESXAPPLICATIONS CTAPP ON  APP.ISS_ID  = CTAPP.ISS_ID      AND CTAPP.APP_ID    = APP.APP_ID                                 
                            LEFT OUTER JOIN CARDTEMPLATES CT                 ON  CTAPP.CTE_ID  = CT.CTE_ID
                            LEFT OUTER JOIN CARDTYPESXAPPSSECTORS CTYAPPSEC  ON  APP.ISS_ID  = CTYAPPSEC.ISS_ID  AND APP.APP_ID      = CTYAPPSEC.APP_ID AND CTYAPPSEC.CTY_ID =  CT.CTY_ID
                        WHERE
                            APP.APP_ID = 0 AND APP.ISS_ID = (select SP_VALUE from SYSTEMPARAMETERS where SP_CODE = 'ISS_ID' AND SP_STATUS = 'A' AND SP_TYPE = 'GENERAL')
                        

                        ";
            }
        }
    }
}
