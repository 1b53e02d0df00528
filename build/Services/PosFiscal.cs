// The POS fiscal programs (Pos_Fiscal): the export that
// ExportFilesForm starts through the PathServiceExportPOSFiscal setting (PosFiscalExport.sh beside
// this file) and the import of the files LowManual uploads. Folders are App.config settings,
// relative to the checkout root where the job runs.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Class;

namespace Services
{
    public static class PosFiscal
    {
        /// <summary>
        /// Exports the company's sales, cashes and trips of the period (the page's arguments, dates in
        /// the Culture setting's format) into a folder named by the run (RUNNINGSERVICES, RSRT_ID 7)
        /// under PathExportFilesPOSFiscal, zipped beside it. The run's RSR_PROCESS1 and 2 hold the
        /// period and the company, RSR_PROCESS3 at its end the zip's address (UrlExportFilesPOSFiscal),
        /// which ExportFilesForm_Async links once the run is closed (C).
        /// </summary>
        public static void Export(string pStart, string pEnd, string pTpId)
        {
            DateTime lStart = DateTime.Parse(pStart);
            DateTime lEnd = DateTime.Parse(pEnd);

            Pos_Fiscal.StartLogExport();
            try
            {
                Pos_Fiscal.LogExport("1", pStart + " - " + pEnd, EventLogEntryType.Information);
                Pos_Fiscal.LogExport("2", pTpId, EventLogEntryType.Information);
                string lDir = Path.Combine(ConfigurationManager.AppSettings["PathExportFilesPOSFiscal"], Pos_Fiscal._LOG_ID.ToString());
                // A run id the database gives again after a reload: its earlier files are not this run's.
                if (Directory.Exists(lDir)) Directory.Delete(lDir, true);
                File.Delete(lDir + ".zip");
                Directory.CreateDirectory(lDir);
                Pos_Fiscal.Export(lDir, lStart, lEnd, decimal.Parse(pTpId, CultureInfo.InvariantCulture));
                // The address as it is: the run's messages are stored upper-cased, which the link can't take.
                UpdateCommand lUpdate = new UpdateCommand("RUNNINGSERVICES");
                lUpdate.Fields.Add("RSR_PROCESS3", ConfigurationManager.AppSettings["UrlExportFilesPOSFiscal"] + Pos_Fiscal._LOG_ID + ".zip", ItemType.String);
                lUpdate.Condition = " WHERE RSR_ID = <<LOG_ID";
                lUpdate.Conditions.Add("LOG_ID", Pos_Fiscal._LOG_ID, ItemType.Number);
                lUpdate.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), false);
                Pos_Fiscal.StopLog();
            }
            catch (Exception ex)
            {
                Pos_Fiscal.Log("3", ex.Message, EventLogEntryType.Error, Pos_Fiscal.EventLogLevel.Error);
                Pos_Fiscal.StopLogWithError();
                throw;
            }
        }

        /// <summary>
        /// Imports the files waiting in UploadPathFilesPOSFiscal whose names Pos_Fiscal knows: each is
        /// moved into PathProcessFilesPOSFiscal under the name FormatNameToProcess gives (its prefix
        /// sets the order), then ProcessFile reads it into the database. Other files stay where they
        /// are. The run (RSRT_ID 6, opened by the first file) ends E when a file failed, its message
        /// in the run's log.
        /// </summary>
        public static void Import(string pUser)
        {
            DateTime lNow = DateTime.Now;
            string lProcessFolder = ConfigurationManager.AppSettings["PathProcessFilesPOSFiscal"];
            List<string> lFiles = new List<string>();

            Directory.CreateDirectory(lProcessFolder);
            foreach (string lFile in Directory.GetFiles(ConfigurationManager.AppSettings["UploadPathFilesPOSFiscal"]))
            {
                string lName = Pos_Fiscal.FormatNameToProcess(Path.GetFileName(lFile), lNow);
                if (lName.Length == 0)
                    continue;
                lFiles.Add(Path.Combine(lProcessFolder, lName));
                File.Move(lFile, lFiles[lFiles.Count - 1]);
            }
            lFiles.Sort(StringComparer.Ordinal);

            bool lError = false;
            foreach (string lFile in lFiles)
            {
                decimal lResult;
                string lMessage = Pos_Fiscal.ProcessFile(out lResult, lFile, pUser);
                if (lResult == 1)
                {
                    lError = true;
                    Pos_Fiscal.Log("3", Path.GetFileName(lFile) + ": " + lMessage, EventLogEntryType.Error, Pos_Fiscal.EventLogLevel.Error);
                }
            }
            if (lError)
                Pos_Fiscal.StopLogWithError();
            else
                Pos_Fiscal.StopLog();
        }
    }
}
