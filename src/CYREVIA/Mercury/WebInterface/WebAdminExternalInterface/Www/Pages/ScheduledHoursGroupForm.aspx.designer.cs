namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ScheduledHoursGroupForm
    {
        protected global::System.Web.UI.WebControls.HiddenField hidShogId;
        protected global::System.Web.UI.WebControls.Literal litShogDesc;
        protected global::System.Web.UI.WebControls.TextBox txtShogDesc;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pShogDesc;
        protected global::System.Web.UI.WebControls.Button btnInsert;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.WebControls.Button btnUpate;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.GridView grdScheduledHoursGroup;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
