// The EOD jobs of the start, for a scheduler row (SCHEDULER, its SCHEDULEDPROCESS's package):
// the binary generation through EODBinaryGenerator, and the distribution through
// EODBinFileDistributorDo with ClientConnection signing the files (the engine that ran them
// is not in the sources). The database is DataAccess.config's, as for the Library's jobs.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.EOD;
using CYREVIA.Mercury.DataObjects.EOD.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.VtransInterface;

namespace Services
{
    public static class EodJobs
    {
        /// <summary>The user the generator's own overloads register with.</summary>
        private const string gRegUser = "EOD_V2";

        /// <summary>
        /// Generates the binary files of the scheduler's package, last version, as
        /// ControlGenerator(package, SCH_ID) does: general files, then those of each of the
        /// scheduler's operators; the run is an EXECUTEDSCHEDULER row of type B.
        /// </summary>
        public static void Generate(int pSchId)
        {
            ConnectionInfo lConnInfo = CYREVIA.Mercury.Library.DataBase.Instance.GetConnectionInfo();
            EODBinaryGenerator lGenerator = new EODBinaryGenerator(lConnInfo, pSchId);
            if (!lGenerator.ControlGenerator(Package(lConnInfo, pSchId).ToString(), pSchId))
                throw new Exception("EOD generation of scheduler " + pSchId + " failed: " + lGenerator.LogEvent.GetLogFormatted());
        }

        /// <summary>
        /// Distributes the last version of the scheduler's package to the depots of its operators:
        /// in each depot's export location the version's files (general, then the depot operator's)
        /// signed into one file, then the depot's distribution row (status W); the run is an
        /// EXECUTEDSCHEDULER row of type D.
        /// </summary>
        public static void Distribute(int pSchId)
        {
            ConnectionInfo lConnInfo = CYREVIA.Mercury.Library.DataBase.Instance.GetConnectionInfo();
            int lPackage = Package(lConnInfo, pSchId);
            Transaction lTransaction = new Transaction(Instance.CreateDatabase(lConnInfo));
            int lRun = 0;
            try
            {
                string lEviCode = (string)Check(EODBinFileDistributorDo.GetEviCode(lTransaction, lPackage)).ReturnObject;
                int lVersion = Convert.ToInt32(Check(EODBinFileDistributorDo.GetLastVersion(lTransaction, lEviCode)).ReturnObject);
                lRun = Convert.ToInt32(Check(ExecutedSchedulerDo.Start(lConnInfo, pSchId, lEviCode, lVersion, ExecutedSchedulerType.Distribution, gRegUser)).ReturnObject);

                DataTable lDepots = Check(EODBinFileDistributorDo.GetDepots(lTransaction, pSchId)).ReturnObjectDataTable;
                DataTable lLocations = Check(EODBinFileDistributorDo.GetExportLocations(lTransaction, lPackage)).ReturnObjectDataTable;
                string lFileName = Check(EODBinFileDistributorDo.GetFileName(lTransaction, lPackage, lEviCode, lVersion)).ReturnObjectDataTable.Rows[0]["FILENAME"].ToString();
                string lBinFolder = EODControlFile.GetBinFolder(lVersion, lEviCode, lConnInfo);

                foreach (DataRow lDepot in lDepots.Rows)
                {
                    string lTpId = lDepot["TP_ID"].ToString();
                    foreach (DataRow lLocation in lLocations.Select("DP_ID = " + lDepot["DP_ID"]))
                    {
                        ClientConnection lSigner = new ClientConnection(lConnInfo);
                        lSigner.CreateNewSignatureFile(lEviCode, lTpId, lVersion.ToString(), lFileName);
                        foreach (string lFile in VersionFiles(Path.Combine(lBinFolder, lTpId), lBinFolder))
                            lSigner.AddDetail(lFile);
                        lSigner.PathExportLocation = lLocation["EXL_PATH"].ToString();
                        Directory.CreateDirectory(lSigner.PathExportLocation);
                        lSigner.MakeFinalFile();
                    }
                    Check(EODBinFileDistributorDo.GenerateDataDistribution(lTransaction, lEviCode, lVersion,
                        Convert.ToInt32(lDepot["DP_ID"]), Convert.ToInt32(lDepot["TP_ID"]), gRegUser));
                }
                lTransaction.Commit();
            }
            catch
            {
                lTransaction.Rollback();
                if (lRun > 0)
                    ExecutedSchedulerDo.End(lConnInfo, lRun, ExecutedSchedulerStatus.Error, gRegUser);
                throw;
            }
            Check(ExecutedSchedulerDo.End(lConnInfo, lRun, ExecutedSchedulerStatus.Executed, gRegUser));
        }

        /// <summary>The general files of the version's folder, then those of the operator's sub-folder, by name.</summary>
        private static List<string> VersionFiles(string pOperatorFolder, string pBinFolder)
        {
            List<string> lFiles = new List<string>();
            foreach (string lFolder in new string[] { pBinFolder, pOperatorFolder })
            {
                if (!Directory.Exists(lFolder))
                    continue;
                string[] lNames = Directory.GetFiles(lFolder);
                Array.Sort(lNames, StringComparer.Ordinal);
                lFiles.AddRange(lNames);
            }
            return lFiles;
        }

        /// <summary>EPKG_ID of the scheduler's process.</summary>
        private static int Package(ConnectionInfo pConnInfo, int pSchId)
        {
            DataRow lScheduler = (DataRow)Check(Scheduler.GetRow(pConnInfo, pSchId)).ReturnObject;
            DataRow lProcess = (DataRow)Check(ScheduledProcess.GetRow(pConnInfo, Convert.ToDecimal(lScheduler["SCHPRC_ID"]))).ReturnObject;
            return Convert.ToInt32(lProcess["EPKG_ID"]);
        }

        private static OperationResult Check(OperationResult pResult)
        {
            if (!pResult.IsValid)
                throw new Exception(pResult.OperationException != null ? pResult.OperationException.Message : pResult.GetFullErrorMessages());
            return pResult;
        }
    }
}
