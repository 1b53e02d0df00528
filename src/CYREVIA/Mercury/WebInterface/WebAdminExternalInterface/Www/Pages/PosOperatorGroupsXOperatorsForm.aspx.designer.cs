// Controls of the page that the code-behind uses (no designer came with this copy).
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class PosOperatorGroupsXOperatorsForm
    {
        protected global::System.Web.UI.WebControls.Literal litPOG_DESC;

        protected global::System.Web.UI.WebControls.ListBox lstAllOperators;

        protected global::System.Web.UI.WebControls.HiddenField hidSelOperators;
    }
}
