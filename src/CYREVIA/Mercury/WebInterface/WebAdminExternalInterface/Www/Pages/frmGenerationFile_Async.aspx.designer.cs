// Control fields of frmGenerationFile_Async (no designer file came with this copy): the controls its code-behind uses.
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    public partial class frmGenerationFile_Async {
        
        protected global::System.Web.UI.WebControls.Literal litTypeValue;
        
        protected global::System.Web.UI.WebControls.Literal litStatusValue;
        
        protected global::System.Web.UI.WebControls.Literal litStartGenerationValue;
        
        protected global::System.Web.UI.WebControls.Literal litEndGenerationValue;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivMain;
    }
}
