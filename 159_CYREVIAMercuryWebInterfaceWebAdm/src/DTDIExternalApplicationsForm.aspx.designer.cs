namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class DTDIExternalApplicationsForm
    {
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected global::System.Web.UI.WebControls.Literal litIssuerOrig;
        protected global::System.Web.UI.WebControls.DropDownList ddlIssuerOrig;
        protected global::System.Web.UI.WebControls.Literal litApplicationOrig;
        protected global::System.Web.UI.WebControls.TextBox txtApplicationOrig;
        protected global::System.Web.UI.WebControls.Literal litIssuerDest;
        protected global::System.Web.UI.WebControls.DropDownList ddlIssuerDest;
        protected global::System.Web.UI.WebControls.Literal litApplicationDest;
        protected global::System.Web.UI.WebControls.TextBox txtApplicationDest;
        protected global::System.Web.UI.WebControls.Literal litItgQty;
        protected global::System.Web.UI.WebControls.TextBox txtItgQty;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnClear;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.WebControls.GridView grdExternalApps;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
