/*
 * Master page built on BaseSeltefenMaster that exposes the request's profile and application
 * instance, and sends the user to the order buy list when purchase is ended.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages
{
    public class SeltefenMaster : BaseSeltefenMaster
    {
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // The cast throws InvalidCastException if the profile is not a DefaultProfile; a
                // null profile comes back as null.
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

        protected void btnEndPurchase_Click(object sender, EventArgs e)
        {
            // The relative URL resolves against the current page's folder, and this overload ends
            // the response.
            Response.Redirect("OrderSessionBuyList.aspx");
        }
    }
}
