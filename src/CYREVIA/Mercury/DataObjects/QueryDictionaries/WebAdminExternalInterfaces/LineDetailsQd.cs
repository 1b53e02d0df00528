/*
 * Holds two queries for choosing line details, each reached through the provider, provider-line
 * link, line and line detail chain. The pop-up search filters only on active line details and
 * returns provider columns with them. The section query applies status 'A' at every level and adds
 * the section id and description.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class LineDetailsQd
    {
        /// <summary>
        /// The WHERE clause already holds LD.LD_STATUS = 'A', so any condition appended to this
        /// text starts with AND. A line detail linked to two providers appears once per provider.
        /// </summary>
        public static string qLineDetailsPopUpSearch
        {
            get
            {
                return @"SELECT
                             LD.LD_ID, LD.LD_DESC, TP.TP_DESC, TP.TP_ID
                         FROM
                             TRANSPORTPROVIDERS TP INNER JOIN TRANSPORTPROVIDERSXLINEMT TPLM ON TPLM.TP_ID = TP.TP_ID
                             INNER JOIN LINEMT LM ON LM.LM_ID = TPLM.LM_ID
                             INNER JOIN LINEDETAILS LD ON LD.LM_ID = LM.LM_ID
                         WHERE
                             LD.LD_STATUS = 'A'
                         ";
            }
        }

        /// <summary>
        /// Uses the same joins and filters as
        /// TransportProvidersQd.qTransportProvidersXLineSections, including VST_ID = 0. Because
        /// LS_ID and LS_DESC join the grouping, the result has one row per line section instead of
        /// one per line detail, sorted by line and then by section id.
        /// </summary>
        public static string qLineXSections
        {
            get
            {
                return @" SELECT LD.LD_ID                   ,
                                 LD.LD_EXTCODE              ,
                                 LD.LD_DESCSHORT            ,
                                 LD.LD_DESC                 ,
                                 LS.LS_ID                   ,
                                 LS.LS_DESC
                            FROM TRANSPORTPROVIDERS TP
                           INNER JOIN TRANSPORTPROVIDERSXLINEMT TPLM
                              ON TPLM.TP_ID = TP.TP_ID
                           INNER JOIN LINEMT LM
                              ON TPLM.LM_ID = LM.LM_ID
                           INNER JOIN LINEDETAILS LD
                              ON LD.LM_ID = LM.LM_ID
                           INNER JOIN LINESECTIONS LS
                              ON LS.LD_ID = LD.LD_ID
                           WHERE TP.VST_ID          = 0
                             AND TP.TP_STATUS       = 'A'
                             AND TPLM.TPLM_STATUS   = 'A'
                             AND LM.LM_STATUS       = 'A'
                             AND LD.LD_STATUS       = 'A'
                             AND LS.LS_STATUS       = 'A'
                           GROUP BY LD.LD_ID                ,
                                 LD.LD_EXTCODE              ,
                                 LD.LD_DESCSHORT            ,
                                 LD.LD_DESC                 ,
                                 LS.LS_ID                   ,
                                 LS.LS_DESC
                           ORDER BY LD.LD_DESC              ,
                                 LD.LD_DESCSHORT            ,
                                 LD.LD_EXTCODE              ,
                                 LS.LS_ID                   ,
                                 LS.LS_DESC                 ";
            }
        }
    }
}
