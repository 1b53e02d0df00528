// Controls of frmExternalRecordCardDtList.aspx that the code-behind uses (no designer file came with this page).
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmExternalRecordCardDtList
    {
        protected global::System.Web.UI.WebControls.TextBox txtErcmFileName;
        protected global::System.Web.UI.WebControls.TextBox txtErcmExtCode;
        protected global::System.Web.UI.WebControls.TextBox txtErcmRegQty;
        protected global::System.Web.UI.WebControls.TextBox txtErcmRegDate;
        protected global::System.Web.UI.WebControls.GridView gvExternalRecordCardDt;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.WebControls.HiddenField hidRowReadId;
    }
}
