/*
 * Pop-up counterpart of the main master page. It offers the same typed profile and
 * application-instance getters, but has no button handler, and its Page_Load does nothing.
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
    public class SeltefenPopUpMaster : BaseSeltefenMaster
    {
        protected DefaultProfile Profile
        {
            get
            {
                // Fails at runtime with InvalidCastException if the profile is not a
                // DefaultProfile.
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
    }        
}
