/*
 * Holds fixed SQL text for reading transport provider rows. Each static read-only property returns
 * a verbatim string and builds nothing at run time. Six of the seven queries keep only providers
 * with status 'A'; they differ in the columns returned and the sort order. Two strings carry
 * composite-format slots and one carries a {PARAMETERS} token, so those three are incomplete SQL
 * until a caller substitutes text into them. The class keeps no state, so the properties can be
 * read in any order.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    internal class TransportProvidersQd
    {
        /// <summary>
        /// Returns the id, description and name on card of active providers, sorted by description.
        /// </summary>
        public static string qLoadCombo
        {
            get
            {
                return @"SELECT 
                             TP_ID, TP_DESC, TP_NAMEONCARD
                         FROM 
                             TRANSPORTPROVIDERS
                         WHERE
                             TP_STATUS = 'A'
                         ORDER BY
                             TP_DESC ASC
						";
            }
        }

        /// <summary>
        /// Adds a computed display column that joins the id and the name on card with ' | ', after
        /// LTRIM strips leading spaces from the name. For id 12 and name '  Metro' the column reads
        /// '12 | Metro'. Rows sort by name on card, not by description.
        /// </summary>
        public static string qLoadComboIntegration
        {
            get
            {
                return @"SELECT 
                             TP_ID, TP_DESC, TP_NAMEONCARD, TP_ID || ' | ' || LTRIM(TP_NAMEONCARD) AS TP_ID_NAMEONCARD
                         FROM 
                             TRANSPORTPROVIDERS
                         WHERE
                             TP_STATUS = 'A'
                         ORDER BY
                             TP_NAMEONCARD ASC
						";
            }
        }

        /// <summary>
        /// {0} is a composite-format slot in the second select position, so the string must be
        /// formatted before execution. Sorting stays on TP_DESC whatever column is placed there.
        /// </summary>
        public static string qLoadComboDynamicDescription
        {
            get
            {
                return @"SELECT 
                             TP_ID, {0}
                         FROM 
                             TRANSPORTPROVIDERS
                         WHERE
                             TP_STATUS = 'A'
                         ORDER BY
                             TP_DESC ASC
						";
            }
        }

        /// <summary>
        /// Narrower than qLoadCombo: it returns only the id and the name on card, sorted by name on
        /// card in the default ascending order.
        /// </summary>
        public static string qPopulateComboAllNameOnCardActive
        {
            get
            {
                return @"SELECT 
                                 TP_ID,TP_NAMEONCARD
                             FROM 
                                 TRANSPORTPROVIDERS
                             WHERE 
                                 TP_STATUS = 'A'
                             ORDER BY 
                                 TP_NAMEONCARD
                             ";
            }
        }

        /// <summary>
        /// Lists line details reachable through active providers whose VST_ID is 0, with every
        /// joined level also required to have status 'A'. The LINESECTIONS join only demands that
        /// an active section exists. A line detail with several sections would repeat, so GROUP BY
        /// on every selected column collapses them to one row per line detail.
        /// </summary>
        public static string qTransportProvidersXLineSections
        {
            get
            {
                return @" SELECT LD.LD_ID                   ,
                                 LD.LD_EXTCODE              ,
                                 LD.LD_DESCSHORT            ,
                                 LD.LD_DESC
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
                                 LD.LD_DESC
                           ORDER BY LD.LD_DESC              ,
                                 LD.LD_DESCSHORT            ,
                                 LD.LD_EXTCODE              ";
            }
        }

        /// <summary>
        /// Like qLoadComboDynamicDescription, but {1} also supplies the ORDER BY expression, so
        /// both slots must be filled. With TP_NAMEONCARD in both slots, the result matches
        /// qPopulateComboAllNameOnCardActive.
        /// </summary>
        public static string qLoadComboDynamicDescriptionOrder
        {
            get
            {
                return @"SELECT 
                             TP_ID, {0}
                         FROM 
                             TRANSPORTPROVIDERS
                         WHERE
                             TP_STATUS = 'A'
                         ORDER BY
                             {1} ASC
						";
            }
        }

        /// <summary>
        /// No status filter applies here: any provider whose id appears in the list that replaces
        /// {PARAMETERS} is returned. The token is not composite-format syntax, so it must be
        /// replaced by plain text substitution with a comma-separated id list. IN (...) needs at
        /// least one entry to parse.
        /// </summary>
        public static string qLoadComboTrip
        {
            get
            {
                return @"SELECT TP_ID, 
                                TP_DESC 
                           FROM TRANSPORTPROVIDERS
                          WHERE TP_ID 
                             IN ({PARAMETERS})
                       ORDER BY TP_DESC";
            }
        }
    }
}
