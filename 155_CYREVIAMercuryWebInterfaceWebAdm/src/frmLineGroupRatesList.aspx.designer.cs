namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmLineGroupRatesList
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidTP_ID;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidTPR_ID;

        protected global::System.Web.UI.WebControls.Literal litId;

        protected global::System.Web.UI.WebControls.TextBox txtId;

        protected global::System.Web.UI.WebControls.Literal litStatus;

        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

        protected global::System.Web.UI.WebControls.Literal litDesc;

        protected global::System.Web.UI.WebControls.TextBox txtDesc;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.Button btnClear;

        protected global::System.Web.UI.WebControls.Button btnInsert;

        protected global::System.Web.UI.WebControls.GridView gvList;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
