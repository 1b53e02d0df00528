/*
 * Reads named values from one configuration section of the web application's root configuration;
 * the section name is given to the constructor. On every get, each property opens the
 * configuration again, casts the section to AppSettingsSection and returns the value for its key.
 * Nothing is cached between reads. Every failure is caught, including a missing section or key:
 * string properties then return an empty string and ContentSoftwareId returns -1.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI.WebControls;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebSales;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    public class PortalSettings
    {
        #region Configuration settings from Web.config
        // these constants should matched the settings on web.config
        private const string _SkinFolder = "SkinFolder";
        private const string _ContentSoftwareId = "ContentSoftwareId";
        private const string _ContentTypeNewsId = "ContentTypeNewsId";
        private const string _ContentTypeEmailBodyId = "ContentTypeEmailBodyId";
        private const string _ContentGroupId = "ContentGroupId";
        private const string _EmailFrom = "EmailFrom";
        // Constants for web content flagging
        private const string _WebContent_EmailBodyPasswordChange = "WebContent_EmailBodyPasswordChange";

        public string SkinFolder { get
            {
                try
                {
                    // A missing section gives null and a section of another type fails the cast; a
                    // missing key makes Settings[key] null, so reading .Value throws. The catch
                    // below turns each of these into an empty string.
                    AppSettingsSection appConfig = (AppSettingsSection)(System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~").Sections[this._Section]);
                    return appConfig.Settings[_SkinFolder].Value;
                }
                catch (Exception) { return String.Empty; }
            } }

        public decimal ContentSoftwareId
        {
            get
            {
                try
                {
                    AppSettingsSection appConfig = (AppSettingsSection)(System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~").Sections[this._Section]);
                    string s_contentsoftwareid = appConfig.Settings[_ContentSoftwareId].Value;
                    decimal contentsoftwareid;
                    // Text that does not parse, such as "abc", also gives -1, so callers cannot
                    // tell a malformed value from a missing one. Valid text such as "12" returns
                    // 12.
                    if (!decimal.TryParse(s_contentsoftwareid, out contentsoftwareid))
                        contentsoftwareid = -1;
                    return contentsoftwareid;
                }
                catch (Exception) { return -1; }
            }
        }

        /// <summary>
        /// These ids are returned as raw text and never parsed, so a missing key and an empty value
        /// both come back as an empty string.
        /// </summary>
        public string ContentTypeNewsId
        {
            get
            {
                try
                {
                    AppSettingsSection appConfig = (AppSettingsSection)(System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~").Sections[this._Section]);
                    return appConfig.Settings[_ContentTypeNewsId].Value;
                }
                catch (Exception) { return string.Empty; }
            }
        }

        public string ContentTypeEmailBodyId
        {
            get
            {
                try
                {
                    AppSettingsSection appConfig = (AppSettingsSection)(System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~").Sections[this._Section]);
                    return appConfig.Settings[_ContentTypeEmailBodyId].Value;
                }
                catch (Exception) { return string.Empty; }
            }
        }

        public string ContentGroupId
        {
            get
            {
                try
                {
                    AppSettingsSection appConfig = (AppSettingsSection)(System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~").Sections[this._Section]);
                    return appConfig.Settings[_ContentGroupId].Value;
                }
                catch (Exception) { return string.Empty; }
            }
        }

        public string WebContent_EmailBodyPasswordChange
        {
            get
            {
                try
                {
                    AppSettingsSection appConfig = (AppSettingsSection)(System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~").Sections[this._Section]);
                    // Same open-cast-lookup pattern: a missing key yields an empty string rather
                    // than an error.
                    return appConfig.Settings[_WebContent_EmailBodyPasswordChange].Value;

                }
                catch (Exception) { return string.Empty; }
            }
        }

        public string EmailFrom
        {
            get
            {
                try
                {
                    AppSettingsSection appConfig = (AppSettingsSection)(System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~").Sections[this._Section]);
                    return appConfig.Settings[_EmailFrom].Value;
                }
                catch (Exception) { return string.Empty; }
            }
        }
        #endregion

        #region Private definitions

        // Variable to store section
        private string _Section = string.Empty;

        #endregion

        /// <summary>
        /// The section name is not checked here; a wrong or null name only shows up later, as empty
        /// strings or -1 from every property.
        /// </summary>
        public PortalSettings(string pSection)
        {
            _Section = pSection;
        }
    }
}
