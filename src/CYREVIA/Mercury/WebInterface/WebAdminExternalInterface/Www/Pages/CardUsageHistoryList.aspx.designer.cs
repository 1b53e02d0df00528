// Control declarations of the CardUsageHistoryList page (its designer file was not in the source): only the controls the code-behind uses.
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    public partial class CardUsageHistoryList {
        protected global::System.Web.UI.WebControls.TextBox txtUserId;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        protected global::System.Web.UI.WebControls.DropDownList ddlMonth;
        protected global::System.Web.UI.WebControls.DropDownList ddlYear;
        protected global::System.Web.UI.WebControls.GridView grdUsagePlanClosure;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
    }
}
