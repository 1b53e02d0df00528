namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class UserBlockedPayModesForm : System.Web.SessionState.IRequiresSessionState
    {
        protected System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected System.Web.UI.WebControls.Literal litPaymentForm;
        protected System.Web.UI.WebControls.DropDownList ddlPaymentForm;
        protected global::uc_UserSearch ucUserSearch;
        protected System.Web.UI.WebControls.Button btnConfirm;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
