// Controls of frmExternalFileImportDtList.aspx that the code-behind uses (no designer file came with this page).
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmExternalFileImportDtList
    {
        protected global::System.Web.UI.WebControls.TextBox txtEfiFileName;
        protected global::System.Web.UI.WebControls.TextBox txtEfiType;
        protected global::System.Web.UI.WebControls.TextBox txtEfiExtCode;
        protected global::System.Web.UI.WebControls.TextBox txtEfiRegQty;
        protected global::System.Web.UI.WebControls.TextBox txtEfiRegDate;
        protected global::System.Web.UI.WebControls.Button btnProcess;
        protected global::System.Web.UI.WebControls.GridView gvExternalFileImportDt;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
    }
}
