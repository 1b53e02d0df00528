// Control fields of PendingDocList (no designer file came with the page): the controls its code-behind uses.
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    public partial class PendingDocList {
        
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        protected global::System.Web.UI.WebControls.Button btnInsert;

        protected global::System.Web.UI.WebControls.GridView gvPendingDoc;

        protected global::System.Web.UI.WebControls.TextBox txtPEND_DESCRIPTION;
    }
}
