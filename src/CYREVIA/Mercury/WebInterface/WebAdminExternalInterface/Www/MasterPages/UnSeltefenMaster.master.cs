namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages
{
    #region

    using System;
    using System.Web;
    using System.Web.Profile;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    #endregion

    /// <summary>
    /// Class: Without Authentication Master Page 
    /// </summary>
    public class UnSeltefenMaster : BaseMaster
    {
        #region Controls

        /// <summary>
        /// The page head.
        /// </summary>
        protected HtmlHead Head1;

        /// <summary>
        /// The content place holder.
        /// </summary>
        protected ContentPlaceHolder ContentPlaceHolder1;

        /// <summary>
        /// The page form.
        /// </summary>
        protected HtmlForm form1;

        #endregion

        #region Properties

        /// <summary>
        /// Gets Profile.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                // The cast assumes the configured profile provider produces DefaultProfile; any
                // other profile type throws here.
                return (DefaultProfile)this.Context.Profile;
            }
        }

        /// <summary>
        /// Gets ApplicationInstance.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// The Page_Load Event.
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Method: Get Window Title.
        /// </summary>
        /// <returns>String containing the window title.</returns>
        public string GetWindowTitle()
        {
            try
            {
                string returnstr = string.Empty;
                // The resource key joins a fixed prefix with the active skin folder, so each skin
                // needs its own entry in the page's local resources; a skin named "Blue" reads
                // "WindowTitle_Blue".
                returnstr = this.GetLocalResourceObject("WindowTitle_" + this.SkinFolder).ToString();
                return returnstr;
            }
            catch (Exception)
            {
                // Any failure, including a missing key whose null result throws on ToString,
                // yields empty text so the page still renders without a title.
                return string.Empty;
            }
        }

        /// <summary>
        /// Method: Get H2 Title.
        /// </summary>
        /// <returns>String containing the H2 title.</returns>
        public string GetH2Title()
        {
            try
            {
                string returnstr = string.Empty;
                // Same scheme as the window title, with the "H2Title_" prefix, so a skin lacking
                // this entry gets an empty heading.
                returnstr = this.GetLocalResourceObject("H2Title_" + this.SkinFolder).ToString();
                return returnstr;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
