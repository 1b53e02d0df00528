// Controls of the page that the code-behind uses (no designer came with this copy).
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_DeviceXPaymentModes
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlPaymentMode;

        protected global::System.Web.UI.WebControls.GridView grdPos_DeviceXPaymentModes;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao;
    }
}
