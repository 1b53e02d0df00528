namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ExternalExpensesForm
    {
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected global::System.Web.UI.WebControls.Literal litPeriod;
        protected global::System.Web.UI.WebControls.DropDownList ddlPeriod;
        protected global::System.Web.UI.WebControls.Literal LitTransportProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlTransportProvider;
        protected global::System.Web.UI.WebControls.Literal litDate;
        protected global::System.Web.UI.WebControls.TextBox txtDate;
        protected global::System.Web.UI.WebControls.Literal litValue;
        protected global::System.Web.UI.WebControls.TextBox txtValue;
        protected global::System.Web.UI.WebControls.Label lblValue_Rqd;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
