//------------------------------------------------------------------------------
// Designer part of ListLimits.aspx.cs: the server controls its code-behind uses, as declared in the page's .aspx.
//------------------------------------------------------------------------------
public partial class Seltefen_Admin_WSCH_ListLimits
{
    protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
    protected global::System.Web.UI.HtmlControls.HtmlSelect ddlLocal;
    protected global::System.Web.UI.WebControls.GridView grdLimits;
    protected global::System.Web.UI.WebControls.TextBox txtIdLimits;
}
