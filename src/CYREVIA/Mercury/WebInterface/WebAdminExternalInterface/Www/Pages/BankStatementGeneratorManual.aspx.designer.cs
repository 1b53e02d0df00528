// Control fields of BankStatementGeneratorManual (no designer file came with the page): the controls its code-behind uses.
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    public partial class BankStatementGeneratorManual {
        
        protected global::System.Web.UI.WebControls.DropDownList ddlCED_ID;
        
        protected global::System.Web.UI.WebControls.TextBox txtSTARTDATE;
        
        protected global::System.Web.UI.WebControls.TextBox txtENDDATE;
        
        protected global::System.Web.UI.WebControls.Button btnProcess;
    }
}
