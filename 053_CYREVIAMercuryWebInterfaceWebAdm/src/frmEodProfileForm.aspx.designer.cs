namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmEodProfileForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidLoadTableApp;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidProfileId;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidIdApps;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidIdAppXValid;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidHtmlTable;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidHtmlTableList;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidIdsLstIns;
        protected global::System.Web.UI.WebControls.Literal litCode;
        protected global::System.Web.UI.WebControls.TextBox txtCode;
        protected global::System.Web.UI.WebControls.Literal litStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.Literal litDescription;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.Literal litHeadApplication;
        protected global::System.Web.UI.WebControls.Literal litHeadConditionValidator;
        protected global::System.Web.UI.WebControls.Literal litHeadActionValidator;
        protected global::System.Web.UI.WebControls.Literal litHeadGeneralUsageRule_Fare;
        protected global::System.Web.UI.WebControls.Literal litHeadGeneralUsageRule_Integration;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trHeadApplication;
        protected global::System.Web.UI.HtmlControls.HtmlTable tblAplicacao;
        protected global::System.Web.UI.WebControls.Literal litGeneralParameters;
        protected global::System.Web.UI.WebControls.Literal litTimout;
        protected global::System.Web.UI.WebControls.TextBox txtTimeout;
        protected global::System.Web.UI.WebControls.Literal litSecond;
        protected global::System.Web.UI.WebControls.Literal litCompany;
        protected global::System.Web.UI.WebControls.Literal litAvailable;
        protected global::System.Web.UI.WebControls.Literal litSelected;
        protected global::System.Web.UI.WebControls.ListBox lstAll;
        protected global::System.Web.UI.WebControls.ListBox lstIns;
        protected global::System.Web.UI.WebControls.Panel pnlList;
        protected global::System.Web.UI.HtmlControls.HtmlTable TablesList;
        protected global::System.Web.UI.WebControls.Button btnInsert;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
