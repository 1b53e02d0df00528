// Control fields of CardsxUsersList (no designer file came with the page): the controls its code-behind uses.
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    public partial class CardsxUsersList {
        
        protected global::System.Web.UI.WebControls.GridView gdCards;
    }
}
