/*
 * Reads the applications that belong to an active provider application group, and doubles as the
 * record type for one such application. The static methods count a group's active links and return
 * its rows ordered by priority. The instance methods join to APPLICATIONS for display data and
 * return it as a DataTable, as a typed list, or filtered to a comma-separated set of ids. Every
 * method opens the library's default database and binds or formats the group id; failures come
 * back as a rethrown or wrapped exception.
 */
using System;
using System.Data;
using System.Globalization;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    ///     Group Access Privileges Entity.
    /// </summary>
    public sealed class ProviderApplicationGroupXApps : Base.Object
    {
        /// <summary>
        ///     Type of search / return results from the database
        /// </summary>
        public enum SelectType
        {
            /// <summary>
            ///     Select active group account by provider
            /// </summary>
            Groups_By_Provider = 0,

            /// <summary>
            ///     Select groups
            /// </summary>
            Groups = 1,

            /// <summary>
            ///     Select groups and status description
            /// </summary>
            Groups_Desc_Status_By_Provider = 2,

            /// <summary>
            ///     Select groups and status description
            /// </summary>
            Groups_Everyone = 3,

            /// <summary>
            ///     Select groups and status description
            /// </summary>
            Groups_By_Provider_Group = 4
        }

        /// <summary>
        /// Members take character values, so their numbers are the character codes: Active is 65,
        /// Everyone 69 and Inactive 73.
        /// </summary>
        public enum StatusGroupsType
        {
            Everyone = 'E',
            Active = 'A',
            Inactive = 'I'
        }

        /// <summary>
        /// These five properties match the columns of QUERY_ACTIVE_APPS_FROMGROUPAPPLICATION, and
        /// GetListApplicationsFromActiveGroup fills them one row per instance.
        /// </summary>
        public int APP_ID {
            get { return mAPP_ID; }
            set { mAPP_ID = value; }
        }

        public int ISS_ID
        {
            get { return mISS_ID; }
            set { mISS_ID = value; }
        }

        public string APP_DESCSHORT
        {
            get { return mAPP_DESCSHORT; }
            set { mAPP_DESCSHORT = value; }
        }

        public int PAG_ID
        {
            get { return mPAG_ID; }
            set { mPAG_ID = value; }
        }

        public string DESC_APP
        {
            get { return mDESC_APP; }
            set { mDESC_APP = value; }
        }

        /// <summary>
        /// Counts only links with PAGAPP_STATUS 'A' in the group bound to &gt;&gt;PAG_ID.
        /// </summary>
        private const string QUERY_GROUPS_COUNT = @"SELECT COUNT(*) FROM PROVIDERAPPLICATIONGROUPXAPPS WHERE PAGAPP_STATUS = 'A' AND PAG_ID = >>PAG_ID";

        /// <summary>
        /// The ORDER BY on PAGAPP_PRIORITYORDER makes GetAppsByGroup return the group's apps in
        /// priority sequence.
        /// </summary>
        const string gQueryGetAppsIdByGroupRows =
        @"SELECT * FROM PROVIDERAPPLICATIONGROUPXAPPS WHERE PAGAPP_STATUS = 'A' AND PAG_ID = >>PAG_ID ORDER BY PAGAPP_PRIORITYORDER";

        /// <summary>
        /// DESC_APP is built from the issuer, the app id and the short name: ISS_ID 3, APP_ID 15
        /// and short name X give 3.15 - X. DISTINCT applies to the whole selected row despite the
        /// parentheses, so one APP_ID can appear once per different ISS_ID.
        /// </summary>
        const string QUERY_ACTIVE_APPS_FROMGROUPAPPLICATION =
            @"SELECT DISTINCT(PAGXA.APP_ID) AS APP_ID, 
                                                                                PAGXA.ISS_ID AS ISS_ID,
                                                                                APP.APP_DESCSHORT AS APP_DESCSHORT,
                                                                                PAG_ID , 
                                                                                CONCAT(CONCAT(CONCAT(PAGXA.ISS_ID, '.'), CONCAT(PAGXA.APP_ID ,' - ' )) , APP.APP_DESCSHORT)  AS DESC_APP
                                                                        FROM  PROVIDERAPPLICATIONGROUPXAPPS PAGXA 
                                                                        JOIN  APPLICATIONS APP ON APP.APP_ID = PAGXA.APP_ID 
                                                                        WHERE  PAGAPP_STATUS = 'A' AND PAG_ID = >>PAG_ID ";
             /// <summary>
             /// Backing fields for the properties above, set only through them.
             /// </summary>
             private int mAPP_ID;
        private int mISS_ID;
        private string mAPP_DESCSHORT;
        private int mPAG_ID;
        private string mDESC_APP;

        // <summary>
        /// Count Active Group of Apps
        /// </summary>
        public static int CountAppsByGroup(decimal pPAG_ID)
        {
            int count = 0;

            try
            {
                var query = new SelectCommand(QUERY_GROUPS_COUNT);
                // The field name must match the >>PAG_ID placeholder in QUERY_GROUPS_COUNT.
                query.Fields.Add("PAG_ID", pPAG_ID);

                count = Convert.ToInt32(query.ReturnScalar(Library.DataBase.Instance.CreateDatabase()));
            }
            catch (Exception e)
            {

                // Rethrows whatever the count query raised; no default count is returned on
                // failure.
                throw e;
            }

            return count;
        }

        /// <summary>
        /// Consulta os aplicativos ativos do grupo informado    
        /// </summary>
        public DataTable GetApplicationsFromActiveGroup(decimal pPAG_ID)
        {
            try
            {
                var query = new SelectCommand(QUERY_ACTIVE_APPS_FROMGROUPAPPLICATION);
                query.Fields.Add("PAG_ID", pPAG_ID);

                return query.ReturnData(Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Every failure is wrapped with a fixed message, and the original is kept as the
                // inner exception.
                throw new Exception( "Erro consultar aplicativos do grupo informado.", ex);
            }
        }

        public DataTable GetSupportedApplicationsFromActiveGroup(decimal pPAG_ID, string pSupportedAPP_ID)
        {
            try
            {
                var supportedIds = new System.Collections.Generic.List<string>();
                // A null id list is treated as empty. Example: " 12, x ,7" keeps 12 and 7 and
                // drops x.
                foreach (string item in (pSupportedAPP_ID ?? string.Empty).Split(','))
                {
                    decimal appId;
                    // NumberStyles.Integer accepts only digits with an optional sign and
                    // surrounding spaces, and the value is rewritten with the invariant culture.
                    // The only text joined into the IN list is therefore digits and signs.
                    if (decimal.TryParse(item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out appId))
                        supportedIds.Add(appId.ToString(CultureInfo.InvariantCulture));
                }

                // If no item parses, the list is empty and the statement ends in IN (), which the
                // database rejects. The call then ends in the wrapped exception below.
                string query = @"
                           SELECT DISTINCT(PAGXA.APP_ID) AS APP_ID, 
                                    PAGXA.ISS_ID AS ISS_ID,
                                    APP.APP_DESCSHORT AS APP_DESCSHORT,
                                    PAG_ID , 
                                    CONCAT(CONCAT(CONCAT(PAGXA.ISS_ID, '.'), CONCAT(PAGXA.APP_ID ,' - ' )) , APP.APP_DESCSHORT)  AS DESC_APP
                            FROM  PROVIDERAPPLICATIONGROUPXAPPS PAGXA 
                            JOIN  APPLICATIONS APP ON APP.APP_ID = PAGXA.APP_ID 
                           WHERE  PAGAPP_STATUS = 'A'
                             AND  PAG_ID = {0} 
                             AND  PAGXA.APP_ID IN (" + string.Join(",", supportedIds) + ")";

                // Formatting happens after the id list is joined in; that list holds no braces, so
                // {0} is the only placeholder string.Format sees.
                query = string.Format(query, pPAG_ID);

                var cmd = new SelectCommand(query);
                return cmd.ReturnData(Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception e)
            {
                throw new Exception("Erro consultar aplicativos do grupo informado.", e);
            }
        }

        public System.Collections.Generic.List<ProviderApplicationGroupXApps> GetListApplicationsFromActiveGroup(decimal pPAG_ID)
        {
            try
            {
                 var query = new SelectCommand(QUERY_ACTIVE_APPS_FROMGROUPAPPLICATION);
                query.Fields.Add("PAG_ID", pPAG_ID);

                var resultados = new System.Collections.Generic.List<ProviderApplicationGroupXApps>();
                var resultTable = query.ReturnData(Library.DataBase.Instance.CreateDatabase());

                foreach (DataRow row in resultTable.Rows)
                {
                    // Each row becomes a new instance; the instance this method is called on is
                    // left unchanged.
                    var consulta = new ProviderApplicationGroupXApps();
                    // A DBNull in a numeric column throws here and is wrapped by the catch below.
                    consulta.APP_ID = Convert.ToInt32(row["APP_ID"]);
                    consulta.ISS_ID = Convert.ToInt32(row["ISS_ID"]);
                    consulta.APP_DESCSHORT = Convert.ToString(row["APP_DESCSHORT"]);
                    consulta.PAG_ID = Convert.ToInt32(row["PAG_ID"]);
                    consulta.DESC_APP = Convert.ToString(row["DESC_APP"]);
                    resultados.Add(consulta);
                }

                return resultados;
            }
            catch (Exception ex)
            {
                throw new Exception( "Erro consultar aplicativos do grupo informado.", ex);
            }
        }

        /// <summary>
        ///     Consulta os APP_IDs do grupo informado
        /// </summary>
        public static DataTable GetAppsByGroup(decimal pPAG_ID)
        {
            // Returns every column of the group's active links; the caller reads them by column
            // name.
            try
            {
                var query = new SelectCommand(gQueryGetAppsIdByGroupRows);
                query.Fields.Add("PAG_ID", pPAG_ID);

                return query.ReturnData(Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception( "Erro consultar aplicativos do grupo informado.", ex);
            }
        }
    }
}
