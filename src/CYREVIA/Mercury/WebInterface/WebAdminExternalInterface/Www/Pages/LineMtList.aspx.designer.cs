namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LineMtList
    {
        protected global::System.Web.UI.WebControls.Button btnInsertLines;
        protected global::System.Web.UI.WebControls.Literal litID;
        protected global::System.Web.UI.WebControls.TextBox txtID;
        protected global::System.Web.UI.WebControls.Literal litBasicDesc;
        protected global::System.Web.UI.WebControls.TextBox txtBasicDesc;
        protected global::System.Web.UI.WebControls.Literal litDesc;
        protected global::System.Web.UI.WebControls.TextBox txtDesc;
        protected global::System.Web.UI.WebControls.Literal litLineTypes;
        protected global::System.Web.UI.WebControls.DropDownList ddlLineTypes;
        protected global::System.Web.UI.WebControls.Literal litLocation;
        protected global::System.Web.UI.WebControls.DropDownList ddlLocation;
        protected global::System.Web.UI.WebControls.Literal litRoute;
        protected global::System.Web.UI.WebControls.TextBox txtRoute;
        protected global::System.Web.UI.WebControls.Literal litStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.Literal litScope;
        protected global::System.Web.UI.WebControls.DropDownList ddlScope;
        protected global::System.Web.UI.WebControls.Literal litSection;
        protected global::System.Web.UI.WebControls.DropDownList ddlSection;
        protected global::System.Web.UI.WebControls.Literal litEmission;
        protected global::System.Web.UI.WebControls.DropDownList ddlEmission;
        protected global::System.Web.UI.WebControls.Literal litExternalCode;
        protected global::System.Web.UI.WebControls.TextBox txtExternalCode;
        protected global::System.Web.UI.WebControls.Literal litLinesGroupValidator;
        protected global::System.Web.UI.WebControls.DropDownList ddlLinesGroupValidator;
        protected global::System.Web.UI.WebControls.Literal litGroupLineIntegration;
        protected global::System.Web.UI.WebControls.DropDownList ddlGroupLineIntegration;
        protected global::System.Web.UI.WebControls.Button btnFilter;
        protected global::System.Web.UI.WebControls.GridView grdLines;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
