public partial class Seltefen_Admin_WSCH_ListLimits
{
    protected global::System.Web.UI.WebControls.Label litIdLimits;

    protected global::System.Web.UI.WebControls.TextBox txtIdLimits;

    protected global::System.Web.UI.WebControls.Label litLocal;

    protected global::System.Web.UI.HtmlControls.HtmlSelect ddlLocal;

    protected global::System.Web.UI.WebControls.Button btnFilter;

    protected global::System.Web.UI.WebControls.Button btnNovo;

    protected global::System.Web.UI.WebControls.GridView grdLimits;

    protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
}
