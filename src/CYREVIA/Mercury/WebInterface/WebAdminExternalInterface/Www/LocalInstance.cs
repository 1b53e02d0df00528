/*
 * Supplies the site's database connection and its Web.config appSettings. ConnectionInfo builds a
 * new connection description on every read from the DataBaseType, ConnectionString and DBCulture
 * settings, and takes the culture from the shared ValidatedSettings instance. ValidatedSettings
 * stores no values: each property reads appSettings again whenever it is accessed.
 */
using System;
using System.Globalization;
using System.Web.Configuration;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    /// <summary>
    /// The site's own instance: the database connection and the settings of Web.config (appSettings).
    /// </summary>
    public static class LocalInstance
    {
        /// <summary>
        /// One instance serves every caller. It holds no data of its own, so sharing it across
        /// requests carries no state.
        /// </summary>
        private static readonly ValidatedSettings gValidatedSettings = new ValidatedSettings();

        /// <summary>
        /// Connection to the Mercury database, from the appSettings ConnectionString, DataBaseType and DBCulture.
        /// </summary>
        public static ConnectionInfo ConnectionInfo
        {
            get
            {
                string lDataBaseType = WebConfigurationManager.AppSettings["DataBaseType"];
                // An empty or missing DataBaseType falls back to Oracle. Otherwise the name is
                // parsed ignoring case, so "oracle" and "Oracle" give the same value, while a name
                // the enum lacks makes Enum.Parse throw.
                DataBaseType lType = string.IsNullOrEmpty(lDataBaseType) ? DataBaseType.Oracle : (DataBaseType)Enum.Parse(typeof(DataBaseType), lDataBaseType, true);
                // A missing DBCulture becomes the empty string, which CultureInfo takes as the
                // invariant culture. The database type is passed as its integer value.
                return new ConnectionInfo(WebConfigurationManager.AppSettings["ConnectionString"], (int)lType, new CultureInfo(gValidatedSettings.DBCulture ?? string.Empty));
            }
        }

        public static ValidatedSettings ValidatedSettings
        {
            get { return gValidatedSettings; }
        }
    }

    /// <summary>
    /// Settings of the site read from Web.config appSettings.
    /// </summary>
    public class ValidatedSettings
    {
        private const string _WebAdminLogonSettings = "WebAdminLogonSettings";

        private static string Setting(string pKey)
        {
            // A key absent from appSettings gives null, so every property below returns null for a
            // missing setting.
            return WebConfigurationManager.AppSettings[pKey];
        }

        public string PageSize { get { return Setting("PageSize"); } }
        /// <summary>
        /// The property names differ from their keys here and on the next line: each key carries a
        /// "Config" suffix.
        /// </summary>
        public string DateOutPut { get { return Setting("DateOutPutConfig"); } }
        public string DateTimeOutPut { get { return Setting("DateTimeOutPutConfig"); } }
        public string UICulture { get { return Setting("UICulture"); } }
        public string Culture { get { return Setting("Culture"); } }
        public string DBCulture { get { return Setting("DBCulture"); } }
        public string TaskUserAuthentication { get { return Setting("TaskUserAuthentication"); } }
        public string FolderConfigServiceGarvaRo { get { return Setting("FolderConfigServiceGarvaRo"); } }
        public string FolderExeServiceGarvaRo { get { return Setting("FolderExeServiceGarvaRo"); } }
        public string PathServiceExportPOSFiscal { get { return Setting("PathServiceExportPOSFiscal"); } }
        public string UploadPathFilesPOSFiscal { get { return Setting("UploadPathFilesPOSFiscal"); } }
        public string SecondRefreshPageExportPOSFiscal { get { return Setting("SecondRefreshPageExportPOSFiscal"); } }
        public string UploadPathImportFinger { get { return Setting("UploadPathImportFinger"); } }
        public string Iss_id { get { return Setting("Iss_id"); } }
        public string App_id { get { return Setting("App_id"); } }
        public string App_Iss_id { get { return Setting("App_Iss_id"); } }
        public string URLBilletImages { get { return Setting("URLBilletImages"); } }
        public string LogoImageBillet { get { return Setting("LogoImageBillet"); } }

        /// <summary>
        /// Portal settings of the administration logon (section WebAdminLogonSettings of Web.config).
        /// </summary>
        public PortalSettings WebAdminLogonSettings
        {
            // A new PortalSettings is built with this section name on every read.
            get { return new PortalSettings(_WebAdminLogonSettings); }
        }
    }
}
