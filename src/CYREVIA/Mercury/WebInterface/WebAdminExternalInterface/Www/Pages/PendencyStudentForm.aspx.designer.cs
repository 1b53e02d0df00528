// Control fields of PendencyStudentForm (no designer file came with the page): the controls its code-behind uses.
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    public partial class PendencyStudentForm {
        
        protected global::System.Web.UI.WebControls.DropDownList ddlPendencia;

        protected global::System.Web.UI.WebControls.GridView gdvPendencia;

        protected global::System.Web.UI.WebControls.Panel pnlPendencia;

        protected global::System.Web.UI.WebControls.TextBox txtAluno;

        protected global::System.Web.UI.WebControls.TextBox txtInscricao;
    }
}
