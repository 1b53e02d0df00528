/*
 * Pop-up master page on BaseSeltefenMaster with the same profile and application accessors as
 * SeltefenMaster, but without its end-purchase redirect.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages
{
    public class SeltefenPopUpMaster : BaseSeltefenMaster
    {
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // As in SeltefenMaster, a profile of another type throws InvalidCastException
                // here.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        public void Page_Load(object sender, System.EventArgs e)
        {
        }
    }
}
