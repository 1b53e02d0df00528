// Control declarations of the ExternalTranspPassengersList page (its designer file was not in the source): only the controls the code-behind uses.
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    public partial class ExternalTranspPassengersList {
        protected global::System.Web.UI.WebControls.DropDownList ddlPeriod;
        protected global::System.Web.UI.WebControls.DropDownList ddlTransportProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlCreditType;
        protected global::System.Web.UI.WebControls.GridView grdExternalTranspPassengers;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
    }
}
