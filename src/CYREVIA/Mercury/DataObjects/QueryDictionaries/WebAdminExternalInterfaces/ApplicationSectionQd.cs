/*
 * Holds the SQL that lists application sections with their issuer, key type, both key bitmask and
 * key level pairs, and the section function linked to each.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class ApplicationSectionQd
    {
        #region Queries

        public static string qLoadCombo
        {
            get
            {
                // The LEFT JOIN keeps sections whose ASF_ID matches no APPLICATIONSECTIONFUNCTION
                // row, with ASF_ID and ASF_LONGDESC null. WHERE 1 = 1 accepts appended AND
                // conditions.
                return @"
                        SELECT APS.AS_ID                        ,
                               APS.ISS_ID                       ,
                               APS.AS_DESCRIPTION               ,
                               APS.KT_CODE                      ,
                               APS.AS_KEYBITMASK_A              ,
                               APS.AS_KEYLEVEL_A                ,
                               APS.AS_KEYBITMASK_B              ,
                               APS.AS_KEYLEVEL_B                ,
                               ASF.ASF_ID                       ,
                               ASF.ASF_LONGDESC
                          FROM APPLICATIONSECTION APS
                          LEFT JOIN APPLICATIONSECTIONFUNCTION ASF
                            ON APS.ASF_ID = ASF.ASF_ID
                         WHERE 1 = 1
						";
            }
        }

        #endregion
    }
}
