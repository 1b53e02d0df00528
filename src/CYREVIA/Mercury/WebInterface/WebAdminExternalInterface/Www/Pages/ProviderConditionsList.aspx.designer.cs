namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProviderConditionsList
    {
        protected global::System.Web.UI.WebControls.HiddenField hidSoftwareId;

        protected global::System.Web.UI.WebControls.HiddenField hdnModulo;

        protected global::System.Web.UI.WebControls.Literal litDescripition;

        protected global::System.Web.UI.WebControls.TextBox txtDescription;

        protected global::System.Web.UI.WebControls.Button btnFilter;

        protected global::System.Web.UI.WebControls.GridView grdProviderConditions;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        protected global::System.Web.UI.WebControls.Button btnBack;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
