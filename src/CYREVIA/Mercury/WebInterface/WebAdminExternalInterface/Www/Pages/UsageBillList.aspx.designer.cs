namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class UsageBillList
    {
        protected global::System.Web.UI.WebControls.Literal litProvider;
        protected global::System.Web.UI.WebControls.TextBox txtProvider;
        protected global::System.Web.UI.WebControls.ImageButton imgProviderSearch;
        protected global::System.Web.UI.WebControls.HiddenField hidProviderId;
        protected global::System.Web.UI.WebControls.Literal litPayLimitDate;
        protected global::System.Web.UI.WebControls.TextBox txtPayLimitDateIni;
        protected global::System.Web.UI.WebControls.Literal litPayLimitDateAte;
        protected global::System.Web.UI.WebControls.TextBox txtPayLimitDateEnd;
        protected global::System.Web.UI.WebControls.Literal litDataFechamento;
        protected global::System.Web.UI.WebControls.TextBox txtClosureDateIni;
        protected global::System.Web.UI.WebControls.Literal litDataFechamentoAte;
        protected global::System.Web.UI.WebControls.TextBox txtClosureDateEnd;
        protected global::System.Web.UI.WebControls.Literal litStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.Button btnFilter;
        protected global::System.Web.UI.WebControls.GridView grdUsagePlanBillClosure;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
