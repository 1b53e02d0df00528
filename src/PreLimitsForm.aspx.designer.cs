// Controls of PreLimitsForm.aspx that the code-behind uses (no designer file came with this page).
public partial class Seltefen_Admin_WSCH_PreLimitsForm
{
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox txtRegistry;
    protected global::System.Web.UI.HtmlControls.HtmlSelect ddlTransportProvider;
    protected global::System.Web.UI.HtmlControls.HtmlSelect ddlFunction;
    protected global::System.Web.UI.WebControls.TextBox txtQtyGenerated;
    protected global::System.Web.UI.WebControls.FileUpload fUpload;
    protected global::System.Web.UI.WebControls.Button btnSalvar;
    protected global::System.Web.UI.WebControls.Button btnBack;
}
