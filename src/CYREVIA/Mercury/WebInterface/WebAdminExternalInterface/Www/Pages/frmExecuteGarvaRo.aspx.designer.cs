// Controls of frmExecuteGarvaRo.aspx that the code-behind uses (no designer file came with this page).
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmExecuteGarvaRo
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
