/*
 * Logs a user in from values passed on the request and sends them on to another page. On the first
 * load it reads an optional redirect target, back page, encrypted user name and password, and
 * extra parameters. It then calls LoginHub.LogUser. On success it stores the session user and
 * permission set in the session and redirects. On failure it renders the page and shows the login
 * errors as a JavaScript alert.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.Configuration;
using System.Web.Profile;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Authorization;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LoginRedirect : BasePage, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Casts the request's profile to DefaultProfile, so it throws if the configured profile
        /// type is different.
        /// </summary>
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        private void LogUser(string pUser, string pPassword, string pPageRedirect, string pPageBack)
        { 
        }

        private bool ValidUser(string pLogin, string pPassword)
        {
            return false;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_PageLoad();
        }

        /// <summary>
        /// Accepts empty values. It rejects any control character. Absolute URLs pass only with an
        /// http or https scheme and a host matching the current request's host, ignoring case. Any
        /// other string, such as "Pages/Home.aspx", counts as local.
        /// </summary>
        private bool IsLocalRedirect(string pUrl)
        {
            if (string.IsNullOrEmpty(pUrl))
                return true;
            foreach (char c in pUrl)
            {
                if (char.IsControl(c))
                    return false;
            }
            // Browsers read these prefixes as pointing at another host, so they are refused before
            // the absolute-URL check.
            if (pUrl.StartsWith("//") || pUrl.StartsWith("/\\") || pUrl.StartsWith("\\"))
                return false;
            Uri absolute;
            if (Uri.TryCreate(pUrl, UriKind.Absolute, out absolute))
                return (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps)
                    && string.Equals(absolute.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
            return true;
        }

        private string VirtualFolder()
        {
            return HttpContext.Current.Request.ApplicationPath;
        }

        private string BaseURL()
        {
            try
            {
                if (!string.IsNullOrEmpty(WebConfigurationManager.AppSettings["SSL"]))
                {
                    return string.Format
                    (
                        "{2}://{0}{1}/",
                        HttpContext.Current.Request.ServerVariables["HTTP_HOST"],
                        (VirtualFolder().Equals("/") ? string.Empty : VirtualFolder()),
                        WebConfigurationManager.AppSettings["SSL"]
                    );
                }
                else
                {
                    return string.Format
                    (
                        "http://{0}{1}/",
                        HttpContext.Current.Request.ServerVariables["HTTP_HOST"],
                        (VirtualFolder().Equals("/") ? string.Empty : VirtualFolder())
                    );
                }
            }
            catch 
            {
                return null;
            }
        }

        private void Interface_PageLoad()
        {
            string user = "";
            string password = "";
            string PageRedirect = "";
            string PageBack = "";
            string _params = "";
            DataObjects.OperationResult retObj = new DataObjects.OperationResult();

            IsNotAuthenticated = true;


            // Login and redirect run only on the initial GET, not on postbacks.
            if (!Page.IsPostBack)
            {
                if (this.Session["BackPage"] != null)
                    this.Session.Remove("BackPage");

                // A missing or rejected target leaves PageRedirect empty, so the redirect URL
                // starts with just the query string.
                if (Request["_PageRedirect"] != null && IsLocalRedirect(Request["_PageRedirect"].ToString()))
                    PageRedirect = Request["_PageRedirect"].ToString();

                // If BaseURL returns null, string concatenation treats it as empty, leaving the
                // raw _PageBack value.
                if (Request["_PageBack"] != null && !String.IsNullOrEmpty(Request["_PageBack"].ToString()))
                    PageBack = BaseURL() + Request["_PageBack"].ToString();

                if (Request["_user"] != null)
                {
                    user = Request["_user"].ToString();
                    // The value must be valid Base64, or Convert.FromBase64String throws before
                    // decryption.
                    user = DataObjects.Cryptography.DecryptString(Convert.FromBase64String(user), "YOUR_DECRYPTION_KEY");
                }

                if (Request["_password"] != null)
                {
                    password = Request["_password"].ToString();
                    password = DataObjects.Cryptography.DecryptString(Convert.FromBase64String(password), "YOUR_DECRYPTION_KEY");
                }

                if (Request["_params"] != null)
                {
                    // The value is upper-cased, then URL-encoded so it can be embedded in the
                    // redirect query string.
                    _params = Server.UrlEncode((Request["_params"] == null ? "" : Request["_params"]).ToString().ToUpper());
                }

                // Runs even when no credentials were sent, with empty strings; the result's
                // IsValid decides which branch follows.
                retObj = LoginHub.LogUser
                (
                    user,
                    password,
                    "A",
                    LocalInstance.ValidatedSettings.WebAdminLogonSettings
                );

                if (retObj.IsValid == true)
                {
                    this.Session["_SessionUser"] = (SystemUserSession)retObj.ReturnObject;
                    DataObjects.SystemUser userData = new SystemUser();
                    this.Session["_SecuritySet"] = userData.GetPermissions(LocalInstance.ConnectionInfo, this.SessionUser.Id).ReturnObject;
                    // A given back page is pushed; otherwise RequestBackPage is flagged with "1".
                    if (!String.IsNullOrEmpty(PageBack))
                        PushBackPage(PageBack);
                    else
                        this.Session["RequestBackPage"] = "1";
                    Response.Redirect(PageRedirect + "?_PageBack=" + PageBack + "&_Params=" + _params);
                    LoadHeader();
                    MasterPage.AddJavaScriptBodyOnLoad("PageInit();");
                }
                else
                {
                    LoadHeader();
                    MasterPage.AddJavaScriptBodyOnLoad("PageInit();");
                    // Every error message from the failed login is passed to a single alert.
                    string[] messages = retObj.GetErrorMessages();
                    MasterPage.JavaScriptAlert(messages, 0);
                }
            }
        }
    }
}
