/*
 * Bundles a query text with its connection details and its conditional parameter collection into
 * one plain holder, filled through setters or the three-argument constructor.
 */
using CYREVIA.Mercury.DataObjects;
using System.Data.OracleClient;
using CYREVIA.Mercury.Exceptions;

namespace CYREVIA.Mercury.DataObjects
{
    public class QueryInfo
    {
        string query=null;
        ConnectionInfo connectionInfo=null;
        DataFieldCollection conditionalParams=null;

        public string Query
        {
            get { return query; }
            set { query = value; }
        }

        public ConnectionInfo ConnectionInfo
        {
            get { return connectionInfo; }
            set { connectionInfo = value; }
        }

        public DataFieldCollection ConditionalParams
        {
            get { return conditionalParams; }
            set { conditionalParams = value; }
        }
        /// <summary>
        /// Leaves the query, connection and parameters null until they are set.
        /// </summary>
        public QueryInfo()
        {

        }
        /// <summary>
        /// Stores each argument as given through its property, with no null checks.
        /// </summary>
        public QueryInfo(string pQuery,ConnectionInfo pInfo, DataFieldCollection pConditionalParams)
        {
            Query = pQuery;
            this.ConnectionInfo = pInfo;
            ConditionalParams = pConditionalParams;
        }
    }
}
