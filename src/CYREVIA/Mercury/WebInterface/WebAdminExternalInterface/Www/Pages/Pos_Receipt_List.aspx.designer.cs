// Controls of the page that the code-behind uses (no designer came with this copy).
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Receipt_List
    {
        protected global::System.Web.UI.WebControls.TextBox txtID;

        protected global::System.Web.UI.WebControls.TextBox txtShortDescription;

        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

        protected global::System.Web.UI.WebControls.GridView grdPos_Receipt;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
    }
}
