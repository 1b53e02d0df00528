/*
 * Provides SQL text for listing applications, in Oracle variants, which concatenate with ||, and
 * SQL Server variants, which use +. The combo queries read APPLICATIONS alone. The list queries
 * join POS_CARDACTIONSXAPPLICATIONS and use DISTINCT to fold the repeated rows that the join
 * produces. Each query builds the same derived display columns: for ISS_ID 2 and APP_ID 15, IssApp
 * is '2|15' and AppIdDesc is '15 - ' followed by the short description. Queries ending in WHERE 1
 * = 1 let a caller append AND conditions without checking whether a first condition exists.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    public static class ApplicationQd
    {
        /// <summary>
        /// Only active applications that have at least one POS card action; DISTINCT removes the
        /// duplicates the join produces for each action. IssApp and AppIdDesc are what
        /// Applications.List orders by and the card action form binds.
        /// </summary>
        public static string qListApplication
        {
            get
            {
                return " " +
                       @"               SELECT DISTINCT  
                                APPLICATIONS.APP_ID, 
                                APPLICATIONS.APP_DESCSHORT,
                                (APPLICATIONS.ISS_ID || '|' || APPLICATIONS.APP_ID) AS IssApp,
                                (APPLICATIONS.APP_ID || ' - ' || APPLICATIONS.APP_DESCSHORT) AppIdDesc
                             FROM 
                                APPLICATIONS
                       INNER JOIN  
                                POS_CARDACTIONSXAPPLICATIONS PCA ON
                                                                  APPLICATIONS.APP_ID = PCA.APP_ID 
                            WHERE
                                APP_STATUS = 'A' ";
            }
        }

        /// <summary>
        /// Reads APPLICATIONS with no join, so applications without any card action are listed too.
        /// DISTINCT here drops only rows identical in every selected column. ISS_ID is also
        /// returned on its own, next to the combined IssApp key.
        /// </summary>
        public static string qListApplicationComboOracle
        {
            get
            {
                return " " +
                       @" 
                                 SELECT DISTINCT  
                                APP_ID, 
                                APP_DESCSHORT,
                                ISS_ID,
                                (ISS_ID || '|' || APP_ID) AS IssApp,
                                (APP_ID || ' - ' || APP_DESCSHORT) AppIdDesc                                  
			                 FROM 
                                APPLICATIONS
                             WHERE
                                1 = 1";
            }
        }

        /// <summary>
        /// Returns applications whose AF_ID is in {ValuedApps}, with APP_FREE set to 1 when AF_ID
        /// is also in {FreeApps} and to 0 otherwise. The string is verbatim, not interpolated, so
        /// both brace tokens must be replaced in the text before execution. With ValuedApps '1, 4'
        /// and FreeApps '4', an AF_ID 4 row comes back with APP_FREE 1 and an AF_ID 1 row with 0.
        /// Both lists must be non-empty, since IN () is not valid SQL.
        /// </summary>
        public static string qListCorrelationApplicationOracle
        {
            get
            {
                return @" SELECT ISS_ID,
                                 APP_ID, 
                                 ISS_ID_ORIG,
                                 APP_ID_ORIG,
                                 AF_ID,
                                 APP_DESCSHORT,
                                 APP_DESCLONG,
                                 APP_STATUS, 
                                 CASE WHEN AF_ID IN ({FreeApps}) THEN 1 ELSE 0 END AS APP_FREE
			                FROM APPLICATIONS
                           WHERE AF_ID IN ( {ValuedApps} )";
            }
        }

        /// <summary>
        /// SQL Server counterpart of qListApplicationComboOracle: the same columns and open WHERE 1
        /// = 1, with + in place of || for concatenation.
        /// </summary>
        public static string qListApplicationComboSql
        {
            get
            {
                return " " +
                       @" 
                                 SELECT DISTINCT  
                                APP_ID, 
                                APP_DESCSHORT,
                                ISS_ID,
                                (ISS_ID + '|' + APP_ID) AS IssApp,
                                (APP_ID + ' - ' + APP_DESCSHORT) AppIdDesc                                
			                 FROM 
                                APPLICATIONS
                             WHERE
                                1 = 1";
            }
        }

        /// <summary>
        /// Uses the same card-action join as qListApplication but places no APP_STATUS restriction,
        /// so inactive applications are listed as well. It adds ISS_ID and APP_DESC, which pairs
        /// the issuer with the short description: for ISS_ID 2 that is '2 - ' followed by the
        /// description.
        /// </summary>
        public static string qListApplicationOracle
        {
            get
            {
                return " " +
                       @" 
                              SELECT DISTINCT
                                  APPLICATIONS.APP_ID, 
                                  APPLICATIONS.APP_DESCSHORT,
                                  APPLICATIONS.ISS_ID,
                                  (APPLICATIONS.ISS_ID || '|' || APPLICATIONS.APP_ID) AS IssApp,
                                  (APPLICATIONS.APP_ID || ' - ' || APPLICATIONS.APP_DESCSHORT) AppIdDesc,
                                  (APPLICATIONS.ISS_ID || ' - ' || APPLICATIONS.APP_DESCSHORT) APP_DESC  
                            FROM 
                                  APPLICATIONS
                      INNER JOIN  
                                  POS_CARDACTIONSXAPPLICATIONS PCA ON
                                                                    APPLICATIONS.APP_ID = PCA.APP_ID 
                                               
                           WHERE
                              1 = 1 ";
            }
        }

        /// <summary>
        /// SQL Server form of qListApplicationOracle; the columns, join and open WHERE match, and
        /// only the concatenation operator differs.
        /// </summary>
        public static string qListApplicationSql
        {
            get
            {
                return " " +
                       @" 
                                 SELECT DISTINCT 
                                  APPLICATIONS.APP_ID, 
                                  APPLICATIONS.APP_DESCSHORT,
                                  APPLICATIONS.ISS_ID,
                                  (APPLICATIONS.ISS_ID + '|' + APPLICATIONS.APP_ID) AS IssApp,
                                  (APPLICATIONS.APP_ID + ' - ' + APPLICATIONS.APP_DESCSHORT) AppIdDesc,
                                  (APPLICATIONS.ISS_ID + ' - ' + APPLICATIONS.APP_DESCSHORT) APP_DESC                                  
                            FROM 
                                  APPLICATIONS
                      INNER JOIN  
                                  POS_CARDACTIONSXAPPLICATIONS PCA ON
                                                                    APPLICATIONS.APP_ID = PCA.APP_ID 
                          WHERE
                               1 = 1 ";
            }
        }
    }
}
