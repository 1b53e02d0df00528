// Control fields of LineDetailsSearchPopUp (no designer file came with the page): the controls its code-behind uses.
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    public partial class LineDetailsSearchPopUp {
        
        protected global::System.Web.UI.WebControls.TextBox txtTranspProvider;
        
        protected global::System.Web.UI.WebControls.TextBox txtCode;
        
        protected global::System.Web.UI.WebControls.TextBox txtName;
        
        protected global::System.Web.UI.WebControls.GridView grdLineDetails;
    }
}
