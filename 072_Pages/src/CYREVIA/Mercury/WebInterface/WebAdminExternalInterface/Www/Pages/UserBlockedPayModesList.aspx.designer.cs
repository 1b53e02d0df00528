namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class UserBlockedPayModesList : System.Web.SessionState.IRequiresSessionState
    {
        protected System.Web.UI.WebControls.Literal litPaymentForm;
        protected System.Web.UI.WebControls.DropDownList ddlPaymentForm;
        protected System.Web.UI.WebControls.Literal litUser;
        protected System.Web.UI.WebControls.TextBox txtUser;
        protected System.Web.UI.WebControls.Literal litCPF;
        protected System.Web.UI.WebControls.TextBox txtCPF;
        protected System.Web.UI.WebControls.Button btnFilter;
        protected System.Web.UI.WebControls.Button btnInsert;
        protected System.Web.UI.WebControls.Button btnBack;
        protected System.Web.UI.WebControls.GridView grdLockPaymentForm;
        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
