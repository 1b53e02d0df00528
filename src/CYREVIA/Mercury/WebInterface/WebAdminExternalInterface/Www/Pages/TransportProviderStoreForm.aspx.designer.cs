//------------------------------------------------------------------------------
// Designer part of TransportProviderStoreForm.aspx.cs: the server controls its code-behind uses, as declared in the page's .aspx.
//------------------------------------------------------------------------------
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class TransportProviderStoreForm
    {
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected global::System.Web.UI.WebControls.HiddenField hidTranspProviderId;
        protected global::System.Web.UI.WebControls.ImageButton imgTranspProviderSearch;
        protected global::System.Web.UI.WebControls.LinkButton lnkDefaultCalendar;
        protected global::System.Web.UI.WebControls.LinkButton lnkPeriodsExceptions;
        protected global::System.Web.UI.WebControls.TextBox txtAddress;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.TextBox txtTranspProvider;
    }
}
