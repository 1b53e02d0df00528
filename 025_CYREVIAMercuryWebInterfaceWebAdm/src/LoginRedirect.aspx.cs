/*
 * Handles a login hand-off. On first load it reads a redirect target, a back page, an encrypted
 * user name and password, and extra parameters from the request, then calls LoginHub to log the
 * user in. On success it stores the session user and their permission set in session state and
 * redirects. On failure it renders the header and shows the error messages as a script alert.
 * IsLocalRedirect filters the redirect target, and BaseURL builds the site root that is put in
 * front of the back page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Authorization;
using System.Collections.Generic;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Business;
using CYREVIA.Mercury.DataObjects;
using System.Web.Helpers;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LoginRedirect : BasePage
    {
        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; } }
        protected System.Web.HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }
        private void LogUser(string pUser, string pPassword, string pPageRedirect, string pPageBack)
        {

        }
        private bool ValidUser(String pLogin, String pPassword)
        {
            return false;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_PageLoad();
        }


        private string VirtualFolder()
        {
            return HttpContext.Current.Request.ApplicationPath;
        }
        private bool IsLocalRedirect(string pUrl)
        {
            if (string.IsNullOrEmpty(pUrl))
                return true;
            foreach (char _Char in pUrl)
            {
                if (char.IsControl(_Char))
                    return false;
            }
            string _Url = pUrl.Trim().Replace('\\', '/');
            Uri _Uri;
            if (!Uri.TryCreate(_Url, UriKind.RelativeOrAbsolute, out _Uri))
                return false;
            if (!_Uri.IsAbsoluteUri)
                return !_Url.StartsWith("//");
            return (_Uri.Scheme == Uri.UriSchemeHttp || _Uri.Scheme == Uri.UriSchemeHttps)
                && string.Equals(_Uri.Host, HttpContext.Current.Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }
        private string BaseURL()
        {
            try
            {
                if (!string.IsNullOrEmpty(System.Web.Configuration.WebConfigurationManager.AppSettings["SSL"]))
                    return string.Format("{2}://{0}{1}/", HttpContext.Current.Request.ServerVariables["HTTP_HOST"], VirtualFolder().Equals("/") ? string.Empty : VirtualFolder(), System.Web.Configuration.WebConfigurationManager.AppSettings["SSL"]);
                else
                    return string.Format("http://{0}{1}/", HttpContext.Current.Request.ServerVariables["HTTP_HOST"], VirtualFolder().Equals("/") ? string.Empty : VirtualFolder());

            }
            catch
            {
                return null;
            }
        }

        #region Interface Events

        private void Interface_PageLoad()
        {
            String _PageRedirect = "";
            String _PageBack = "";
            String _User = "";
            String _Password = "";
            String _Params = "";
            OperationResult _OperationResult = new OperationResult();
            // This is set on every request, postbacks included.
            base.IsNotAuthenticated = true;
            if (!this.Page.IsPostBack)
            {
                // Clears any earlier BackPage before a new one may be pushed below.
                if (this.Session["BackPage"] != null)
                    this.Session.Remove("BackPage");

                // A missing or rejected target leaves _PageRedirect empty, so the redirect below
                // is built from the query string alone.
                if ((Request["_PageRedirect"] != null) && IsLocalRedirect((Request["_PageRedirect"]).ToString()))
                {
                    _PageRedirect = (Request["_PageRedirect"]).ToString();
                }

                // The back page is taken as relative to the site root from BaseURL.
                if (((Request["_PageBack"] != null)) && (!string.IsNullOrEmpty(Request["_PageBack"].ToString())))
                {
                    _PageBack = BaseURL() + (Request["_PageBack"]).ToString();
                }

                if (((Request["_user"] != null)))
                {
                    _User = (Request["_user"]).ToString();
                    // The value must be valid Base64. Convert.FromBase64String throws
                    // FormatException otherwise, and nothing here catches it.
                    _User = Cryptography.DecryptString(Convert.FromBase64String(_User), "CRYPTO_KEY_PLACEHOLDER");
                }

                if (((Request["_password"] != null)))
                {
                    _Password = (Request["_password"]).ToString();
                    _Password = Cryptography.DecryptString(Convert.FromBase64String(_Password), "CRYPTO_KEY_PLACEHOLDER");
                }

                if (((Request["_params"] != null)))
                {
                    // The value is upper-cased before URL-encoding, so it travels in the redirect
                    // query in upper case.
                    _Params = Server.UrlEncode((Request["_params"] == null ? "" : Request["_params"]).ToString().ToUpper());
                }

                // If _user or _password is absent, an empty string is passed in its place.
                _OperationResult = LoginHub.LogUser(_User, _Password, "A", LocalInstance.ValidatedSettings.WebAdminLogonSettings);



                if (_OperationResult.IsValid)
                {
                    this.Session["_SessionUser"] = ((WebAdminExternalInterface.Www.SystemUserSession)(_OperationResult.ReturnObject));
                    DataObjects.SystemUser _SystemUserBs = new DataObjects.SystemUser();
                    // This must run after _SessionUser is stored, because permissions are looked
                    // up by base.SessionUser.Id.
                    this.Session["_SecuritySet"] = _SystemUserBs.GetPermissions(LocalInstance.ConnectionInfo, base.SessionUser.Id).ReturnObject;
                    
                    // With no back page, the RequestBackPage flag "1" is set instead of pushing an
                    // entry.
                    if (!string.IsNullOrEmpty(_PageBack))
                        base.PushBackPage(_PageBack);
                    else
                        this.Session["RequestBackPage"] = "1";
                    
                    // _PageBack and _Params are always appended, even when they are empty.
                    Response.Redirect(_PageRedirect + "?_PageBack=" + _PageBack + "&_Params=" + _Params);
                    base.LoadHeader();
                    base.MasterPage.AddJavaScriptBodyOnLoad("PageInit();");

                }
                else
                {
                    
                    base.LoadHeader();

                    base.MasterPage.AddJavaScriptBodyOnLoad("PageInit();");
                    // Every error message from the failed login is shown in a single alert.
                    string[] _ErrorMessages = _OperationResult.GetErrorMessages();
                    base.MasterPage.JavaScriptAlert(_ErrorMessages, DataObjects.MessageType.Error);

                }
            }
        }
        #endregion



    }
}
