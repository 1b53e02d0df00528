// The GarvaRo program that frmExecuteGarvaRo starts with
// "now web" through the FolderExeServiceGarvaRo setting (GarvaRo.sh beside this file). It reads the
// .config the page writes (FolderConfigServiceGarvaRo: an appSettings section per
// MeldaNexBr.gSessionList entry) and runs every enabled section whose code is in the sources, then
// records the section's LastProcess there. Only UserExport's code is (UserBr, UserExportBr);
// an enabled section without code is only named on the output (the README lists them).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.GarvaRo;
using CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects;

namespace Services
{
    public static class GarvaRo
    {
        /// <summary>The program's SP_TYPE in SYSTEMPARAMETERS (as CardBr names it), also its user.</summary>
        private const string gApplication = "GARVARO";

        public static void Run()
        {
            ExeConfigurationFileMap lMap = new ExeConfigurationFileMap();
            lMap.ExeConfigFilename = ConfigurationManager.AppSettings["FolderConfigServiceGarvaRo"];
            Configuration lConfiguration = ConfigurationManager.OpenMappedExeConfiguration(lMap, ConfigurationUserLevel.None);

            foreach (string lName in MeldaNexBr.gSessionList)
            {
                AppSettingsSection lSection = (AppSettingsSection)lConfiguration.GetSection(lName);
                if (lSection == null || !bool.Parse(lSection.Settings[MeldaNexBr.gEnable].Value))
                    continue;
                if (lName != "UserExport")
                {
                    Console.WriteLine(lName + ": its code is not in the sources; not run.");
                    continue;
                }
                UserExport(lSection);
                // The format frmExecuteGarvaRo reads back; saved in full, since Mono's Save leaves out
                // the sections read but not changed.
                lSection.Settings[MeldaNexBr.gLastProcess].Value = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
                lConfiguration.Save(ConfigurationSaveMode.Full);
            }
        }

        /// <summary>The error of a data object's result: its messages, or else its exception.</summary>
        private static Exception Failure(OperationResult pResult)
        {
            return new Exception(pResult.GetFullErrorMessages() + " " + pResult.OperationException);
        }

        /// <summary>
        /// The users to export (at most MaxQtyExport, FileFilterUser added to the query), if any, go
        /// into a new export batch (USEREXPORTBATCH, USEREXPORT, USERS.USR_EXPORTDATE), committed
        /// together.
        /// </summary>
        private static void UserExport(AppSettingsSection pSection)
        {
            ConnectionInfo lInfo = CYREVIA.Mercury.Library.DataBase.Instance.GetConnectionInfo();
            OperationResult lUsers = UserBr.ReturnUserToExport(gApplication, lInfo, int.Parse(pSection.Settings[MeldaNexBr.gMaxQtyExport].Value), pSection.Settings[MeldaNexBr.gFileFilterUser].Value);
            if (!lUsers.IsValid)
                throw Failure(lUsers);
            if (((DataTable)lUsers.ReturnObject).Rows.Count == 0)
            {
                Console.WriteLine("UserExport: no user to export.");
                return;
            }

            Transaction lTransaction = new Transaction(CYREVIA.Mercury.DataObjects.Instance.CreateDatabase(lInfo));
            List<string> lCpfs = new List<string>();
            List<string> lExported = new List<string>();
            OperationResult lBatch = UserExportBr.CreateUserExportBatch(DateTime.Now, (DataTable)lUsers.ReturnObject, gApplication, lInfo, lTransaction, 0, ref lCpfs, ref lExported);
            if (!lBatch.IsValid)
            {
                lTransaction.Rollback();
                throw Failure(lBatch);
            }
            lTransaction.Commit();
            Console.WriteLine("UserExport: " + lExported.Count + " user(s) in batch " + lBatch.ChildOperationResults[0].ReturnObject + ".");
        }
    }
}
