//------------------------------------------------------------------------------
// Controls of ValidatorSysForm.aspx that the code-behind uses (this copy came without its designer file).
//------------------------------------------------------------------------------

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ValidatorSysForm
    {
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.DropDownList ddlIssuer;
        protected global::System.Web.UI.WebControls.DropDownList ddlKeyType;
        protected global::System.Web.UI.WebControls.DropDownList ddlSecType;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.TextBox txtID;
        protected global::System.Web.UI.WebControls.TextBox txtMoreInf;
        protected global::System.Web.UI.WebControls.TextBox txtPriority;
        protected global::System.Web.UI.WebControls.TextBox txtSector;
        protected global::System.Web.UI.WebControls.TextBox txtSlot;
    }
}
