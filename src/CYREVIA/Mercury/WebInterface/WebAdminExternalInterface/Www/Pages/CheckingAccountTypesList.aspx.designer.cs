// Control declarations of the CheckingAccountTypesList page (its designer file was not in the source): only the controls the code-behind uses.
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    public partial class CheckingAccountTypesList {
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.DropDownList ddlDebitCredit;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.GridView grdCheckingAccountTypes;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
    }
}
