/*
 * Holds status codes and a type enum for running services. ReturnData loads the active service
 * types as id and description pairs.
 */
using System;
using System.Data;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.IO;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Utility;

namespace CYREVIA.Mercury.Library.Class.Services
{
    public class RunningServicesTypes
    {
        #region Status
        public static class RunningServicesStatus
        {
            /// <summary>
            /// Single-letter status codes for open, closed and error.
            /// </summary>
            public const String Open = "O";
            public const String Closed = "C";
            public const String Error = "E";
        }
        #endregion

        #region Enums
        public enum RunningServicesType
        {
            InvoiceEmission = 15
        }
        #endregion

        #region SQLs
        /// <summary>
        /// Lists only types with status 'A', in database order, since the query has no ORDER BY.
        /// </summary>
        private const String QUERYRUNNINGSERVICESCOMBO = "SELECT RSRT_ID, RSRT_DESC FROM RUNNINGSERVICESTYPES WHERE RSRT_STATUS = 'A'";
        #endregion

        public static DataTable ReturnData()
        {
            SelectCommand dComm = new SelectCommand(QUERYRUNNINGSERVICESCOMBO);

            // Each call opens its own database through Instance.CreateDatabase and returns the
            // full result table.
            return dComm.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }
    }
}
