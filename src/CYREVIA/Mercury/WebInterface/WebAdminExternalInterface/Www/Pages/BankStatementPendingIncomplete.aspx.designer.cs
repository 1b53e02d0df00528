// Control fields of BankStatementPendingIncomplete (no designer file came with the page): the controls its code-behind uses.
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    public partial class BankStatementPendingIncomplete {
        
        protected global::System.Web.UI.WebControls.GridView grdScheduledPaymentsInfo;
        
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_PaginacaoSPI;
    }
}
