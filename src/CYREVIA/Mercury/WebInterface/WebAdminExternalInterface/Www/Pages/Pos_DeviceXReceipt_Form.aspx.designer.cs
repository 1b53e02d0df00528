// Controls of the page that the code-behind uses (no designer came with this copy).
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_DeviceXReceipt_Form
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlReceipt;

        protected global::System.Web.UI.WebControls.TextBox txtBeginDate;

        protected global::System.Web.UI.WebControls.TextBox txtBeginHour;

        protected global::System.Web.UI.WebControls.TextBox txtEndDate;

        protected global::System.Web.UI.WebControls.TextBox txtEndHour;

        protected global::System.Web.UI.WebControls.CheckBox chkSunday;

        protected global::System.Web.UI.WebControls.CheckBox chkMonday;

        protected global::System.Web.UI.WebControls.CheckBox chkTuesday;

        protected global::System.Web.UI.WebControls.CheckBox chkWednesday;

        protected global::System.Web.UI.WebControls.CheckBox chkThursday;

        protected global::System.Web.UI.WebControls.CheckBox chkFriday;

        protected global::System.Web.UI.WebControls.CheckBox chkSaturday;

        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
    }
}
