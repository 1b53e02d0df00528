// Control fields of CondomínioList (no designer file came with the page): the controls its code-behind uses.
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    public partial class CondomínioList {
        
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        protected global::System.Web.UI.WebControls.GridView grdCondo;

        protected global::System.Web.UI.WebControls.TextBox txtDesc;
    }
}
