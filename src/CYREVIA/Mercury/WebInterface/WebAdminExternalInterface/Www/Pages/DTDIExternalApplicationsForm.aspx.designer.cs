namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class DTDIExternalApplicationsForm
    {
        protected System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected System.Web.UI.WebControls.Literal litIssuerOrig;
        protected System.Web.UI.WebControls.DropDownList ddlIssuerOrig;
        protected System.Web.UI.WebControls.Literal litApplicationOrig;
        protected System.Web.UI.WebControls.TextBox txtApplicationOrig;
        protected System.Web.UI.WebControls.Literal litIssuerDest;
        protected System.Web.UI.WebControls.DropDownList ddlIssuerDest;
        protected System.Web.UI.WebControls.Literal litApplicationDest;
        protected System.Web.UI.WebControls.TextBox txtApplicationDest;
        protected System.Web.UI.WebControls.Literal litItgQty;
        protected System.Web.UI.WebControls.TextBox txtItgQty;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnClear;
        protected System.Web.UI.WebControls.Button btnBack;
        protected System.Web.UI.WebControls.GridView grdExternalApps;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
