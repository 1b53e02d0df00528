/*
 * Reads and updates rows of RUNNINGSERVICES, which records runs of background services, and reads
 * its command table. Every method is static and keeps no state: each builds its own SelectCommand
 * or UpdateCommand with named parameters and runs it on a fresh database object from
 * Instance.CreateDatabase. UpdateStatus writes a run's RSRC_ID, and GetStatus reads that column
 * back. ReturnProcessingData looks up the open run of a given type.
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
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class.Services
{
    public class RunningServices
    {
        #region SQLs
        /// <summary>
        /// Newest runs first, assuming RSR_ID grows with each run.
        /// </summary>
        private const String QUERYRUNNINGSERVICESBYTYPE = "SELECT * FROM RUNNINGSERVICES WHERE RSRT_ID = >>RSRT_ID ORDER BY RSR_ID DESC";

        private const String QUERYRUNNINGSERVICESCOMMANDS = "SELECT * FROM RUNNINGSERVICESCOMMANDS";

        private const String QUERY_RUNNINGSERVICES = "SELECT RSRC_ID FROM RUNNINGSERVICES WHERE RSR_ID = >>RSR_ID";

        /// <summary>
        /// Open runs of a type that have no end time yet, meaning runs still going.
        /// </summary>
        private const String QUERY_RUNNINGSERVICES_2 = "SELECT * FROM RUNNINGSERVICES WHERE RSR_STATUS = 'O' AND RSR_END IS NULL AND RSRT_ID = >>RSRT_ID";
        #endregion

        public static DataTable ReturnData(Decimal RSRT_ID)
        {
            SelectCommand dComm = new SelectCommand(QUERYRUNNINGSERVICESBYTYPE);

            // The name given here must match the parameter marker in the SQL text, so changing one
            // means changing the other.
            dComm.Fields.Add("RSRT_ID", RSRT_ID, ItemType.Number);

            // The returned table holds every run of the type, not just open ones.
            return dComm.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        public static DataTable ReturnDataCommand()
        {
            SelectCommand dComm = new SelectCommand(QUERYRUNNINGSERVICESCOMMANDS);

            return dComm.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        public static void UpdateStatus(Decimal RSR_ID, Decimal RSRC_ID)
        {
            UpdateCommand updateComm = new UpdateCommand("RUNNINGSERVICES");

            // The condition text is added to the generated UPDATE, and its marker is filled from
            // the Conditions entry added next.
            updateComm.Condition = " WHERE RSR_ID = <<RSR_ID";
            updateComm.Conditions.Add("RSR_ID", RSR_ID, ItemType.Number);

            // Only RSRC_ID is set. RSR_STATUS and RSR_END stay as they were, so an open run still
            // matches QUERY_RUNNINGSERVICES_2 after this update.
            updateComm.Fields.Add("RSRC_ID", RSRC_ID, ItemType.Number);

            updateComm.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Returns the run's RSRC_ID, or 4 when the column is null.
        /// </summary>
        public static Decimal GetStatus(Decimal RSR_ID)
        {
            SelectCommand dComm = new SelectCommand(QUERY_RUNNINGSERVICES);

            dComm.Fields.Add("RSR_ID", RSR_ID);

            object ItemO = dComm.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            if (ItemO == DBNull.Value)
                ItemO = 4;

            return Convert.ToDecimal(ItemO);
        }

        /// <summary>
        /// Any failure, including a query error, gives null, so callers cannot tell an error from
        /// no open run.
        /// </summary>
        public static DataRow ReturnProcessingData(Decimal RSRT_ID)
        {
            try
            {
                SelectCommand dComm = new SelectCommand(QUERY_RUNNINGSERVICES_2);

                dComm.Fields.Add("RSRT_ID", RSRT_ID);

                // Only one row comes back, so callers see a single open run per type.
                return dComm.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch
            {
                return null;
            }
        }
    }
}
