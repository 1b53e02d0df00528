// The start of ProcessEodDbSync: StartProcessByProc runs procedure EOD_DBSYNC_PROCESS on a
// background thread and returns at once, and the thread dies with the process. The procedure
// records its run in RUNNINGSERVICES (RSRT_ID 10), so the start waits, through the class's own
// DataProcess (latest type-10 runs), until a run newer than the last one before the start is no
// longer open (status O), or gives up after Timeout.
using System;
using System.Data;
using System.Threading;
using CYREVIA.Mercury.Library.Class;
using RunningServicesStatus = CYREVIA.Mercury.Library.Class.Services.RunningServicesTypes.RunningServicesStatus;

namespace Services
{
    public static class EodDbSync
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromMinutes(5);

        private static DataRow LastRun()
        {
            DataTable lRuns = ProcessEodDbSync.DataProcess();
            return lRuns.Rows.Count > 0 ? lRuns.Rows[0] : null;
        }

        public static void Run()
        {
            DataRow lBefore = LastRun();
            decimal lLastId = lBefore == null ? 0 : Convert.ToDecimal(lBefore["RSR_ID"]);
            DateTime lGiveUp = DateTime.Now + Timeout;

            ProcessEodDbSync.StartProcessByProc();

            while (true)
            {
                DataRow lRun = LastRun();
                if (lRun != null && Convert.ToDecimal(lRun["RSR_ID"]) > lLastId && lRun["RSR_STATUS"].ToString() != RunningServicesStatus.Open)
                {
                    Console.WriteLine("EOD_DBSYNC_PROCESS: run " + lRun["RSR_ID"] + " status " + lRun["RSR_STATUS"] + ": " + lRun["RSR_PROCESS1"]);
                    return;
                }
                if (DateTime.Now > lGiveUp)
                    throw new TimeoutException("EOD_DBSYNC_PROCESS recorded no finished run (RSRT_ID 10) in " + Timeout);
                Thread.Sleep(500);
            }
        }
    }
}
