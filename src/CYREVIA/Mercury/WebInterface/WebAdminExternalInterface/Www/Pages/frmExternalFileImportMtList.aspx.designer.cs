// Controls of frmExternalFileImportMtList.aspx that the code-behind uses (no designer file came with this page).
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmExternalFileImportMtList
    {
        protected global::System.Web.UI.WebControls.TextBox txtDateEfid;
        protected global::System.Web.UI.WebControls.TextBox txtLot;
        protected global::System.Web.UI.WebControls.GridView gvExternalFileImportMt;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
    }
}
