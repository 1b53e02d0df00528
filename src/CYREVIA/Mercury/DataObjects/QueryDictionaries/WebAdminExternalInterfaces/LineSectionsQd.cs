/*
 * Provides two queries over line sections. One lists sections with their line and provider and
 * accepts appended filters through WHERE 1 = 1. The other looks up the existing section ids of one
 * line detail.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class LineSectionsQd
    {
        public static string qLineSectionsList
        {
            get
            {
                return @"
                        SELECT
                            TP.TP_DESC, TP.TP_ID, LD.LD_DESC, LS.LS_DESC, LS.LD_ID, LS.LS_ID
                        FROM
                            TRANSPORTPROVIDERS TP INNER JOIN TRANSPORTPROVIDERSXLINEMT TPLM ON TPLM.TP_ID = TP.TP_ID
                            INNER JOIN LINEMT LM ON LM.LM_ID = TPLM.LM_ID
                            INNER JOIN LINEDETAILS LD ON LD.LM_ID = LM.LM_ID
                            INNER JOIN LINESECTIONS LS ON LS.LD_ID = LD.LD_ID
                        WHERE
                            1 = 1
						";
            }
        }



        /// <summary>
        /// Returns the LS_ID values of the line detail named by the &gt;&gt;LD_ID marker, in
        /// ascending order; the marker must be replaced before execution. A line detail with no
        /// sections yields no rows.
        /// </summary>
        public static string qGetNextLsId
        {
            get
            {
                return @"
                        SELECT
                            LS_ID
                        FROM
                            LINESECTIONS
                        WHERE
                            LD_ID = >>LD_ID
                        ORDER BY
                            LS_ID ASC
						";
            }
        }
    }
}
