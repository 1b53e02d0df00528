/*
 * Holds SQL text for reading WEBCONTENT entries, either alone or joined to SOFTWARES,
 * WEBCONTENTTYPE and WEBCONTENTGROUP, and every query keeps only rows with WC_STATUS 'A'. Two
 * placeholder styles appear: qWebContentList carries >>NAME markers, while qGetWebContent and
 * qGetWebContentHelp carry positional {0}-style slots in composite format syntax.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class WebContentQd
    {
        #region WebContent

        /// <summary>
        /// Takes no parameter and returns the full column set for all rows in status 'A'.
        /// </summary>
        public static string qWebContentListById
        {
            get
            {
                return @"
                        SELECT WC.WC_ID,                                
                               WC.WC_DESC, 
                               WC.SF_ID,
							   WCT_ID,
							   WCG_ID,
                               WC.WC_TITLE, 
                               WC.WC_TEXT,
                               WC.WC_PRIORITY,
                               WC.WC_FORMNAME,
							   WC_STARTDATE,
							   WC_ENDDATE,
							   WC_STATUS,
							   WC_REGDATE,
							   WC_REGUSER
                          FROM WEBCONTENT WC  
                         WHERE WC.WC_STATUS = 'A'
						";
            }
        }

        /// <summary>
        /// Selects entries for one software that are in effect at &gt;&gt;DT_REFERENCE; both date
        /// bounds are inclusive, so content starting or ending exactly at that value is listed. The
        /// type and group markers sit inside IN (...), so each can stand for a comma-separated list
        /// of ids.
        /// </summary>
        public static string qWebContentList
        {
            get
            {
                return @"
                        SELECT
                            WC.WC_ID, WC.WC_TITLE
                        FROM
                            WEBCONTENT WC  
                        WHERE
                                WC.SF_ID    = >>SF_ID
                           AND  WC.WCT_ID   IN (>>WCT_ID)
                           AND  WC.WCG_ID   IN (>>WCG_ID)
                           AND  WC.WC_STATUS     = 'A'
                           AND  WC.WC_STARTDATE <= >>DT_REFERENCE
                           AND  WC.WC_ENDDATE   >= >>DT_REFERENCE
                           
						";
            }
        }

        /// <summary>
        /// An entry is found only if its software and its group are also in status 'A'; the type
        /// table has no status test. {0} to {2} are placed bare, as numbers, while {3} sits inside
        /// quotes and is compared as text to WC_FORMNAME.
        /// </summary>
        public static string qGetWebContent
        {
            get
            {
                return @"
                            SELECT 
                                WC.WC_ID, 
                                WC.WC_FORMNAME, 
                                WC.WC_TITLE, 
                                WC.WC_TEXT, 
                                SF.SF_DESC, 
                                WCT.WCT_DESC, 
                                WCG.WCG_DESC

                            FROM 
                                WEBCONTENT WC, SOFTWARES SF, WEBCONTENTTYPE WCT, WEBCONTENTGROUP WCG

                            WHERE 
                                    WC.SF_ID = SF.SF_ID
                                AND WC.WCT_ID = WCT.WCT_ID
                                AND WC.WCG_ID = WCG.WCG_ID
                                AND WC.WC_STATUS = 'A'
                                AND SF.SF_STATUS = 'A'
                                AND WCG.WCG_STATUS = 'A'
                                AND SF.SF_ID = {0}
                                AND WCT.WCT_ID = {1}
                                AND WCG.WCG_ID = {2}
                                AND WC.WC_FORMNAME = '{3}'                               
                        ";
            }
        }

        /// <summary>
        /// Tests WCG_ID directly on WEBCONTENT without the type and group tables. WC_FORMNAME is
        /// upper-cased but {2} is not, so the supplied form name must already be upper case: 'HOME'
        /// matches a stored 'Home', but 'Home' does not.
        /// </summary>
        public static string qGetWebContentHelp
        {
            get
            {
                return @"
                            SELECT 
                                WC.WC_ID, 
                                WC.WC_FORMNAME, 
                                WC.WC_TITLE, 
                                WC.WC_TEXT, 
                                SF.SF_DESC
                            FROM 
                                WEBCONTENT WC, SOFTWARES SF
                            WHERE 
                                    WC.SF_ID = SF.SF_ID
                                    AND WC.WC_STATUS = 'A'
                                    AND SF.SF_STATUS = 'A'
                                    AND SF.SF_ID = {0}
                                    AND WC.WCG_ID = {1}
                                    AND UPPER(WC.WC_FORMNAME) = '{2}'                               
                        ";
            }
        }

        /// <summary>
        /// Returns id, description and date window for all rows in status 'A', with no date or
        /// software filter.
        /// </summary>
        public static string qWebContentGridList
        {
            get
            {
                return @"
                        SELECT WC.WC_ID, 
                               WC.WC_DESC, 
                               WC.WC_STARTDATE, 
                               WC.WC_ENDDATE
                          FROM WEBCONTENT WC  
                         WHERE WC.WC_STATUS = 'A'";
            }
        }

        #endregion
    }
}
