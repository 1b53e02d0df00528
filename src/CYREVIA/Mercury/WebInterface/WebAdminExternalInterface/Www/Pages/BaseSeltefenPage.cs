using System;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Base of the pages of signed-in users: a request without a session user is refused before the page loads.
    /// </summary>
    public class BaseSeltefenPage : BasePage
    {
        protected override void OnPreInit(EventArgs e)
        {
            if (!this.IsNotAuthenticated && this.SessionUser == null)
                this.RefuseNotAuthenticated();
            base.OnPreInit(e);
        }
    }
}
