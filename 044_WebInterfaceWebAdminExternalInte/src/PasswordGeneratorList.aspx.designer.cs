namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{


    public partial class SeltefenAdminWschPasswordGeneratorList
    {
        protected global::System.Web.UI.WebControls.Label lblCity;

        protected global::System.Web.UI.WebControls.DropDownList ddlCidade;

        protected global::System.Web.UI.WebControls.Label litNameSchool;

        protected global::System.Web.UI.HtmlControls.HtmlSelect ddlNameSchool;

        protected global::System.Web.UI.WebControls.Button btnFilter;

        protected global::System.Web.UI.WebControls.Button btnBlockPeriod;

        protected global::System.Web.UI.WebControls.Button btnExportar;

        protected global::System.Web.UI.WebControls.Button btnPassGeneration;

        protected global::System.Web.UI.WebControls.Button btnPassGenerationAll;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnAppPath;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblLoading;

        protected global::System.Web.UI.WebControls.GridView grdSendMails;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
    }
}
