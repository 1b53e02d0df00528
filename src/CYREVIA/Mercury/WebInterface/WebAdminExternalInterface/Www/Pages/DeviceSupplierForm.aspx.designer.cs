//------------------------------------------------------------------------------
// Controls of DeviceSupplierForm.aspx that the code-behind uses (this copy came without its designer file).
//------------------------------------------------------------------------------

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class DeviceSupplierForm
    {
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.DropDownList ddlDSU_STATUS;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDSU_STATUS;
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected global::System.Web.UI.WebControls.TextBox txtDSU_CODE;
        protected global::System.Web.UI.WebControls.TextBox txtDSU_NAME;
    }
}
