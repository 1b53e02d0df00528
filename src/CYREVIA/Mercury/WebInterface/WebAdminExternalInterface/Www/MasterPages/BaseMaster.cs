using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages
{
    /// <summary>
    /// Base of the site's master pages: the scripts, style sheets, start-up calls and alerts the pages ask for,
    /// written into the page when it renders.
    /// </summary>
    public class BaseMaster : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Kind of message shown by JavaScriptAlert (callers also pass the number: 0 error, 1 information).
        /// </summary>
        public enum JavaScriptAlertType
        {
            Error = 0,
            Information = 1,
            Success = 1,
            Warning = 2,
            CloseWindow = 3,
            GoTo = 4
        }

        private const string _JavaScriptFolder = "Js/";
        private const string _CSSFolder = "Skin/";

        private readonly List<string> gCSS = new List<string>();
        private readonly StringBuilder gBodyOnLoad = new StringBuilder();
        private readonly StringBuilder gAlerts = new StringBuilder();
        private string gPageH3 = string.Empty;
        private bool gMasterPageHidden;

        #region Properties

        /// <summary>
        /// Heading of the content page, shown by the master.
        /// </summary>
        public string PageH3
        {
            get { return this.gPageH3; }
            set { this.gPageH3 = value; }
        }

        /// <summary>
        /// True for pop-up pages: the master leaves out its header and menu.
        /// </summary>
        public bool MasterPageHidden
        {
            get { return this.gMasterPageHidden; }
            set { this.gMasterPageHidden = value; }
        }

        /// <summary>
        /// Address of the site root, ending with "/".
        /// </summary>
        public string BaseURL
        {
            get { return GetBaseURL(); }
        }

        /// <summary>
        /// Skin of the signed-in user, else the one of the logon settings.
        /// </summary>
        public string SkinFolder
        {
            get
            {
                SystemUserSession lSessionUser = (this.Session == null) ? null : this.Session["_SessionUser"] as SystemUserSession;
                if (lSessionUser != null && !string.IsNullOrEmpty(lSessionUser.SkinFolder))
                    return lSessionUser.SkinFolder;
                return LocalInstance.ValidatedSettings.WebAdminLogonSettings.SkinFolder;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Site root address: the SSL app setting, when set, names the scheme.
        /// </summary>
        public static string GetBaseURL()
        {
            HttpRequest lRequest = HttpContext.Current.Request;
            string lVirtualFolder = lRequest.ApplicationPath.Equals("/") ? string.Empty : lRequest.ApplicationPath;
            string lScheme = WebConfigurationManager.AppSettings["SSL"];
            if (string.IsNullOrEmpty(lScheme))
                lScheme = "http";
            return string.Format("{2}://{0}{1}/", lRequest.ServerVariables["HTTP_HOST"], lVirtualFolder, lScheme);
        }

        /// <summary>
        /// Adds a script of the Js folder (e.g. "Pages/SearchPopUp.js"); each once. It is registered at once, so
        /// that it comes before the script blocks the page's events register (a pop-up opened by a click).
        /// </summary>
        public void AddJavaScript(string pFile)
        {
            this.Page.ClientScript.RegisterClientScriptInclude(typeof(BaseMaster), pFile, this.BaseURL + _JavaScriptFolder + pFile);
        }

        /// <summary>
        /// Adds a style sheet of the Skin folder (e.g. SkinFolder + "/Form.css"); each once.
        /// </summary>
        public void AddCSS(string pFile)
        {
            if (!this.gCSS.Contains(pFile))
                this.gCSS.Add(pFile);
        }

        /// <summary>
        /// Adds a call run when the browser has loaded the page (e.g. "PageInit();").
        /// </summary>
        public void AddJavaScriptBodyOnLoad(string pScript)
        {
            this.gBodyOnLoad.AppendLine(pScript);
        }

        public void JavaScriptAlert(string pMessage)
        {
            this.JavaScriptAlert(new string[] { pMessage }, JavaScriptAlertType.Error);
        }

        public void JavaScriptAlert(string pMessage, int pType)
        {
            this.JavaScriptAlert(new string[] { pMessage }, (JavaScriptAlertType)pType);
        }

        public void JavaScriptAlert(string pMessage, byte pType)
        {
            this.JavaScriptAlert(new string[] { pMessage }, (JavaScriptAlertType)pType);
        }

        public void JavaScriptAlert(string[] pMessages, byte pType)
        {
            this.JavaScriptAlert(pMessages, (JavaScriptAlertType)pType);
        }

        public void JavaScriptAlert(string pMessage, JavaScriptAlertType pType)
        {
            this.JavaScriptAlert(new string[] { pMessage }, pType);
        }

        public void JavaScriptAlert(string[] pMessages)
        {
            this.JavaScriptAlert(pMessages, JavaScriptAlertType.Error);
        }

        public void JavaScriptAlert(string[] pMessages, int pType)
        {
            this.JavaScriptAlert(pMessages, (JavaScriptAlertType)pType);
        }

        /// <summary>
        /// Shows the messages, one a line, in a browser alert once the page has loaded; CloseWindow then closes
        /// the (pop-up) window.
        /// </summary>
        public void JavaScriptAlert(string[] pMessages, JavaScriptAlertType pType)
        {
            this.gAlerts.Append("alert(\"").Append(HttpUtility.JavaScriptStringEncode(string.Join("\n", pMessages))).AppendLine("\");");
            if (pType == JavaScriptAlertType.CloseWindow)
                this.gAlerts.AppendLine("window.close();");
        }

        #endregion

        #region Rendering

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            string lBaseURL = this.BaseURL;
            if (this.Page.Header != null)
            {
                foreach (string lCSS in this.gCSS)
                {
                    HtmlLink lLink = new HtmlLink();
                    lLink.Href = lBaseURL + _CSSFolder + lCSS;
                    lLink.Attributes["rel"] = "stylesheet";
                    lLink.Attributes["type"] = "text/css";
                    this.Page.Header.Controls.Add(lLink);
                }
            }

            // The alerts have a load handler of their own: a page's load call whose script is not in the sources
            // (PageIni) stops only its own handler.
            foreach (StringBuilder lCalls in new[] { this.gBodyOnLoad, this.gAlerts })
                if (lCalls.Length > 0)
                    this.Page.ClientScript.RegisterStartupScript(typeof(BaseMaster), lCalls == this.gAlerts ? "Alerts" : "BodyOnLoad",
                        "window.addEventListener(\"load\", function () {\n" + lCalls.ToString() + "});\n", true);
        }

        #endregion
    }
}
