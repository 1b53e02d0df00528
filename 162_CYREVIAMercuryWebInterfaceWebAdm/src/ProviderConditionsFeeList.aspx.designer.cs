namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProviderConditionsFeeList
    {
        protected global::System.Web.UI.WebControls.Button btnInsert;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pBtnInsert;
        protected global::System.Web.UI.WebControls.Literal litID;
        protected global::System.Web.UI.WebControls.TextBox txtID;
        protected global::System.Web.UI.WebControls.Literal litModality;
        protected global::System.Web.UI.WebControls.DropDownList ddlModality;
        protected global::System.Web.UI.WebControls.Literal litStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.Button btnFilter;
        protected global::System.Web.UI.WebControls.GridView grdProviderConditionsFeeList;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
