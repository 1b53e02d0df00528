// Controls of frmExternalRecordCardMtList.aspx that the code-behind uses (no designer file came with this page).
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmExternalRecordCardMtList
    {
        protected global::System.Web.UI.WebControls.TextBox txtDateERCM;
        protected global::System.Web.UI.WebControls.TextBox txtLot;
        protected global::System.Web.UI.WebControls.GridView gvExternalRecordCardMt;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
    }
}
