// Control declarations of the UsagePlanBonusDtForm page (its designer file was not in the source): only the controls the code-behind uses.
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    public partial class UsagePlanBonusDtForm {
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected global::System.Web.UI.WebControls.HiddenField hidUpbmtId;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.DropDownList ddlReferenceType;
        protected global::System.Web.UI.WebControls.DropDownList ddlReferenceValueType;
        protected global::System.Web.UI.WebControls.TextBox txtMinValue;
        protected global::System.Web.UI.WebControls.TextBox txtMaxValue;
        protected global::System.Web.UI.WebControls.TextBox txtReturnValue;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
