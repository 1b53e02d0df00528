namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class UsagePlanBillClosureList
    {
        protected global::System.Web.UI.WebControls.Literal litIdUser;

        protected global::System.Web.UI.WebControls.TextBox txtIdUser;

        protected global::System.Web.UI.WebControls.Literal litPayLimitDate;

        protected global::System.Web.UI.WebControls.TextBox txtPayLimitDateStart;

        protected global::System.Web.UI.WebControls.Literal litUntil;

        protected global::System.Web.UI.WebControls.TextBox txtPayLimitDateEnd;

        protected global::System.Web.UI.WebControls.Button btnFilter;

        protected global::System.Web.UI.WebControls.GridView grdUsagePlanBillClosure;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        protected global::System.Web.UI.WebControls.Button btnBack;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
