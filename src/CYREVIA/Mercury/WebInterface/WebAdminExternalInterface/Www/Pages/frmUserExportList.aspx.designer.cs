// Controls of frmUserExportList.aspx that the code-behind uses (no designer file came with this page).
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmUserExportList
    {
        protected global::System.Web.UI.WebControls.TextBox txtUsrebFileName;
        protected global::System.Web.UI.WebControls.TextBox txtUsrebExtCode;
        protected global::System.Web.UI.WebControls.TextBox txtUsrebRegQty;
        protected global::System.Web.UI.WebControls.TextBox txtUsrebRegDate;
        protected global::System.Web.UI.WebControls.GridView gvUserExport;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.WebControls.HiddenField hidRowReadId;
    }
}
