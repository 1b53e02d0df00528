namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class InvoiceList
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Literal litOrderId;
        protected global::System.Web.UI.WebControls.TextBox txtOrderId;
        protected global::System.Web.UI.WebControls.Literal litIssuedInvoice;
        protected global::System.Web.UI.WebControls.TextBox txtIssuedInvoice;
        protected global::System.Web.UI.WebControls.Literal litId;
        protected global::System.Web.UI.WebControls.TextBox txtId;
        protected global::System.Web.UI.WebControls.Literal litStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.Literal litStartDate;
        protected global::System.Web.UI.WebControls.TextBox txtStartDate;
        protected global::System.Web.UI.WebControls.Literal litEndDate;
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;
        protected global::System.Web.UI.WebControls.Literal litStartEmissionDate;
        protected global::System.Web.UI.WebControls.TextBox txtStartEmissionDate;
        protected global::System.Web.UI.WebControls.Literal litEndEmissionDate;
        protected global::System.Web.UI.WebControls.TextBox txtEndEmissionDate;
        protected global::System.Web.UI.WebControls.Button btnFilter;
        protected global::System.Web.UI.WebControls.Button btnExport;
        protected global::System.Web.UI.WebControls.Literal litResult;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
        protected global::System.Web.UI.WebControls.GridView grdInvoice;
        protected global::System.Web.UI.WebControls.Label lbltext;
        protected global::System.Web.UI.WebControls.Literal litConfirmStatusChange;
        protected global::System.Web.UI.WebControls.Literal litConfirmStatusResend;
    }
}
