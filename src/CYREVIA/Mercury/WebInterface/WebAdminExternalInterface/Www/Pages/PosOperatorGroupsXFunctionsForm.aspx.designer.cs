namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class PosOperatorGroupsXFunctionsForm
    {
        protected global::System.Web.UI.WebControls.HiddenField hidSelFunctions;

        protected global::System.Web.UI.WebControls.Literal litGroup;

        protected global::System.Web.UI.WebControls.Literal litPOG_DESC;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblPOG_DESC;

        protected global::System.Web.UI.WebControls.Literal litAvaiableFunctions;

        protected global::System.Web.UI.WebControls.ListBox lstAllFunctions;

        protected global::System.Web.UI.WebControls.Literal litSelectedFunctions;

        protected global::System.Web.UI.WebControls.ListBox lstSelFunctions;

        protected global::System.Web.UI.WebControls.Button btnFilter;

        protected global::System.Web.UI.WebControls.Button btnBack;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
