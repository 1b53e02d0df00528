//------------------------------------------------------------------------------
// Controls of DeviceSupplierList.aspx that the code-behind uses (this copy came without its designer file).
//------------------------------------------------------------------------------

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class DeviceSupplierList
    {
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.WebControls.Button btnInsert;
        protected global::System.Web.UI.WebControls.GridView grdDeviceSupplier;
        protected global::System.Web.UI.WebControls.TextBox txtDSU_CODE;
        protected global::System.Web.UI.WebControls.TextBox txtDSU_NAME;
    }
}
