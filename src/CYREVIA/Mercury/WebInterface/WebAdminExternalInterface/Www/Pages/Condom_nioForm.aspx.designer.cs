// Control fields of CondomínioForm (no designer file came with the page): the controls its code-behind uses.
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    public partial class CondomínioForm {
        
        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;

        protected global::System.Web.UI.WebControls.TextBox txtDescription;
    }
}
