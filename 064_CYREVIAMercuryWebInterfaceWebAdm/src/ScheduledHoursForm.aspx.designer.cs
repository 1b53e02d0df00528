namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ScheduledHoursForm
    {
        protected global::System.Web.UI.WebControls.Literal litScheduledHoursGroup;
        protected global::System.Web.UI.WebControls.DropDownList ddlScheduledHoursGroup;
        protected global::System.Web.UI.WebControls.Literal litHours;
        protected global::System.Web.UI.WebControls.TextBox txtHours;
        protected global::System.Web.UI.WebControls.Literal litMaxQtde;
        protected global::System.Web.UI.WebControls.TextBox txtMaxQtde;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
