namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class OrderReactivation
    {
        protected global::System.Web.UI.WebControls.Literal litCard;
        protected global::System.Web.UI.WebControls.TextBox txtCard;
        protected global::System.Web.UI.WebControls.Button btnFilter;
        protected global::System.Web.UI.WebControls.Button btnClear;
        protected global::System.Web.UI.WebControls.Literal litName;
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.Literal litDocument;
        protected global::System.Web.UI.WebControls.Label lblDocument;
        protected global::System.Web.UI.WebControls.Literal litBirthDate;
        protected global::System.Web.UI.WebControls.Label lblBirthDate;
        protected global::System.Web.UI.WebControls.GridView grdOrders;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCardInfo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
