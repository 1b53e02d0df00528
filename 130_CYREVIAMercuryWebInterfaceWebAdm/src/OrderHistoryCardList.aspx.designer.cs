namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class OrderHistoryCardList
    {
        protected global::System.Web.UI.WebControls.Literal litCard;

        protected global::System.Web.UI.WebControls.TextBox txtCardNumber;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rqdCardNumber;

        protected global::System.Web.UI.WebControls.CustomValidator cstCardDigit;

        protected global::System.Web.UI.WebControls.Button btnRsearch;

        protected global::System.Web.UI.WebControls.GridView grdOrderHistory;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
