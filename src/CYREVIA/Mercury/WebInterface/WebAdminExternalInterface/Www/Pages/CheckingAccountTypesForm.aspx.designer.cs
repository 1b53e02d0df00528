// Control declarations of the CheckingAccountTypesForm page (its designer file was not in the source): only the controls the code-behind uses.
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    public partial class CheckingAccountTypesForm {
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.DropDownList ddlDebitCredit;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divStatus;
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
