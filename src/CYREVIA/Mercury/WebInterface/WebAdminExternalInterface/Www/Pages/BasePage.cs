using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Configuration;
using System.Web.Profile;
using System.Web.UI.WebControls;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Base of the site's pages: header (scripts by the Has* flags), master, session user, permissions and the
    /// way back. A page needs a signed-in user unless it sets IsNotAuthenticated (LoginRedirect).
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        private const string _SessionUser = "_SessionUser";
        private const string _SecuritySet = "_SecuritySet";
        private const string _BackPage = "BackPage";
        private const string _ViewStateBackPage = "_BackPage";

        #region Properties

        public bool IsNotAuthenticated { get; set; }
        public bool HasGrid { get; set; }
        public bool HasMaskedInput { get; set; }
        public bool HasCalendar { get; set; }
        public bool HasValidation { get; set; }
        public bool HasJQueryAlert { get; set; }
        public bool HasMasterPageHidden { get; set; }
        public bool HasLookup { get; set; }
        public bool HasTreeView { get; set; }
        public bool HasAutoComplete { get; set; }
        public bool SCMMonitoring { get; set; }

        /// <summary>
        /// The page's back button; LoadHeader makes it go back (GoBackPage).
        /// </summary>
        public IButtonControl BackPageButton { get; set; }

        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)this.Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// The page's master.
        /// </summary>
        public BaseMaster MasterPage
        {
            get { return (BaseMaster)this.Master; }
        }

        public BaseMaster BaseMaster
        {
            get { return this.MasterPage; }
        }

        /// <summary>
        /// The signed-in user (Session "_SessionUser"), null when none.
        /// </summary>
        public SystemUserSession SessionUser
        {
            get { return (SystemUserSession)this.Session[_SessionUser]; }
        }

        /// <summary>
        /// Permissions of the signed-in user over the security objects (Session "_SecuritySet").
        /// </summary>
        public SystemUserPermissions Permissions
        {
            get
            {
                SystemUserPermissions lPermissions = new SystemUserPermissions();
                lPermissions.DataTableSecurity = this.Session[_SecuritySet] as DataTable;
                return lPermissions;
            }
        }

        protected ConnectionInfo ConnectionInfo
        {
            get { return LocalInstance.ConnectionInfo; }
        }

        /// <summary>
        /// Address of the site root, ending with "/".
        /// </summary>
        public string BaseURL
        {
            get { return BaseMaster.GetBaseURL(); }
        }

        #endregion

        #region Methods

        public BaseMaster getMasterPage()
        {
            return this.MasterPage;
        }

        /// <summary>
        /// Refuses the request of a page that needs a signed-in user: sends the browser to the system that signs
        /// users in (app setting WebSiteWebAdmin), or answers 401 when none is set.
        /// </summary>
        protected void RefuseNotAuthenticated()
        {
            string lSignIn = WebConfigurationManager.AppSettings["WebSiteWebAdmin"];
            if (!string.IsNullOrEmpty(lSignIn))
                this.Response.Redirect(lSignIn, true);
            this.Response.StatusCode = 401;
            this.Response.SuppressContent = true;
            this.Response.End();
        }

        /// <summary>
        /// Prepares the page's header: checks the session user, includes the scripts and style sheets the Has*
        /// flags ask for and wires the back button. Pages call it in Page_Load after setting the flags.
        /// </summary>
        public void LoadHeader()
        {
            if (!this.IsNotAuthenticated && this.SessionUser == null)
                this.RefuseNotAuthenticated();

            if (!this.IsPostBack && this.Request.UrlReferrer != null && this.Request.UrlReferrer.AbsolutePath != this.Request.Url.AbsolutePath)
                this.ViewState[_ViewStateBackPage] = this.Request.UrlReferrer.ToString();

            if (this.BackPageButton != null)
                this.BackPageButton.Click += new EventHandler(this.BackPageButton_Click);

            BaseMaster lMaster = this.MasterPage;
            if (lMaster == null)
                return;

            lMaster.MasterPageHidden = this.HasMasterPageHidden;
            lMaster.AddCSS(lMaster.SkinFolder + "/Style.css");
            lMaster.AddJavaScript("jquery/js/jquery.js");
            lMaster.AddJavaScript("Framework.js");
            if (this.HasGrid)
                lMaster.AddJavaScript("Grid.js");
            if (this.HasMaskedInput)
                lMaster.AddJavaScript("jquery/js/jquery.maskedinput.js");
            if (this.HasCalendar)
                lMaster.AddJavaScript("Calendar.js");
            if (this.HasValidation)
                lMaster.AddJavaScript("Validation.js");
            if (this.HasJQueryAlert)
            {
                lMaster.AddJavaScript("jquery/js/jquery.alerts.js");
                lMaster.AddCSS(lMaster.SkinFolder + "/jquery.alerts.css");
            }
            if (this.HasLookup)
                lMaster.AddJavaScript("Lookup.js");
            if (this.HasTreeView)
                lMaster.AddJavaScript("jquery/js/jquery.treeview.js");
            if (this.HasAutoComplete)
                lMaster.AddJavaScript("jquery/js/jquery.autocomplete.js");
        }

        /// <summary>
        /// Puts a page on the session's stack of pages to go back to (Session "BackPage").
        /// </summary>
        public void PushBackPage(string pUrl)
        {
            Stack<string> lBackPages = this.Session[_BackPage] as Stack<string>;
            if (lBackPages == null)
            {
                lBackPages = new Stack<string>();
                this.Session[_BackPage] = lBackPages;
            }
            lBackPages.Push(pUrl);
        }

        /// <summary>
        /// Goes back to the page this one was opened from; without one, to the last page put on the session's
        /// stack (the page of the system the user came from).
        /// </summary>
        public void GoBackPage()
        {
            string lUrl = this.ViewState[_ViewStateBackPage] as string;
            if (string.IsNullOrEmpty(lUrl))
            {
                Stack<string> lBackPages = this.Session[_BackPage] as Stack<string>;
                if (lBackPages != null && lBackPages.Count > 0)
                    lUrl = lBackPages.Peek();
            }
            if (!string.IsNullOrEmpty(lUrl))
                this.Response.Redirect(lUrl);
        }

        private void BackPageButton_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }

        #endregion
    }
}
