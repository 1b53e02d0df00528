// Controls of the page that the code-behind uses (no designer came with this copy).
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_ReceiptText_List
    {
        protected global::System.Web.UI.WebControls.GridView grdPos_ReceiptText;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
    }
}
