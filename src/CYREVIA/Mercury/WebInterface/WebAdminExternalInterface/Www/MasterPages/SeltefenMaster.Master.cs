/*
 * Master page for the main site pages. It exposes the current profile and application instance
 * through typed getters, and sends the user to the purchase list page when the end-purchase button
 * is clicked.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Profile;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages
{
	public class SeltefenMaster : BaseSeltefenMaster
	{
        protected DefaultProfile Profile
        {
            get
            {
                // Throws InvalidCastException if the profile is not a DefaultProfile.
                return (DefaultProfile)(object)Context.Profile;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return base.Context.ApplicationInstance; }
        }

        public void Page_Load(object sender, EventArgs e)
        {
        }

		protected void btnEndPurchase_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("OrderSessionBuyList.aspx");
		}
    }
}
