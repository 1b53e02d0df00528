// Control fields of UserTemporaryInfoList (no designer file came with the page): the controls its code-behind uses.
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    public partial class UserTemporaryInfoList {
        
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        protected global::System.Web.UI.WebControls.GridView grdUserTemporaryInfo;

        protected global::System.Web.UI.WebControls.TextBox txtCard;

        protected global::System.Web.UI.WebControls.TextBox txtUTI_BIRTHDATE;

        protected global::System.Web.UI.WebControls.TextBox txtUTI_DOCUMENTNBR;

        protected global::System.Web.UI.WebControls.TextBox txtUTI_DOCUMENTNBR2;

        protected global::System.Web.UI.WebControls.TextBox txtUTI_PHONENBR;
    }
}
