// Controls of the page that the code-behind uses (no designer came with this copy).
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_ReceiptText_Form
    {
        protected global::System.Web.UI.WebControls.TextBox txtID;

        protected global::System.Web.UI.WebControls.TextBox txtText;

        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

        protected global::System.Web.UI.WebControls.RadioButtonList rblHeaderFooterFlag;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
    }
}
