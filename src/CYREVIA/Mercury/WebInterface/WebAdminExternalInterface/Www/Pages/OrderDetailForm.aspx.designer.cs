namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class OrderDetailForm
    {
        protected global::System.Web.UI.WebControls.Literal litProviderID;
        protected global::System.Web.UI.WebControls.Label lblProviderID;
        protected global::System.Web.UI.WebControls.Literal litProvider;
        protected global::System.Web.UI.WebControls.Label lblProviderDesc;
        protected global::System.Web.UI.WebControls.Literal litOrderNumber;
        protected global::System.Web.UI.WebControls.Label lblOrderNumber;
        protected global::System.Web.UI.WebControls.Literal litDate;
        protected global::System.Web.UI.WebControls.Label lblDate;
        protected global::System.Web.UI.WebControls.Literal litDayPay;
        protected global::System.Web.UI.WebControls.Label lblDayPay;
        protected global::System.Web.UI.WebControls.Literal litMemoDate;
        protected global::System.Web.UI.WebControls.Label lblMemoDate;
        protected global::System.Web.UI.WebControls.Literal litValue;
        protected global::System.Web.UI.WebControls.Label lblValue;
        protected global::System.Web.UI.WebControls.Literal litValuePay;
        protected global::System.Web.UI.WebControls.Label lblValuePay;
        protected global::System.Web.UI.WebControls.Literal litStatus;
        protected global::System.Web.UI.WebControls.Label lblStatus;
        protected global::System.Web.UI.WebControls.Literal litBilletValue;
        protected global::System.Web.UI.WebControls.Label lblBilletValue;
        protected global::System.Web.UI.WebControls.Literal litAdminTax;
        protected global::System.Web.UI.WebControls.Label lblAdminTax;
        protected global::System.Web.UI.WebControls.Literal litBilletTax;
        protected global::System.Web.UI.WebControls.Label lblBilletTax;
        protected global::System.Web.UI.WebControls.Literal litRechargeTitle;
        protected global::System.Web.UI.WebControls.GridView grdRechargeOrder;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_PaginacaoRechargeOrder;
        protected global::System.Web.UI.WebControls.Literal litCardTitle;
        protected global::System.Web.UI.WebControls.GridView grdCardOrder;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_PaginacaoCardOrder;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainRechargeOrder;
    }
}
