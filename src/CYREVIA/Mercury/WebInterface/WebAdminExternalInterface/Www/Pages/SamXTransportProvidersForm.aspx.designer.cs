namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SamXTransportProvidersForm
    {
        protected global::System.Web.UI.WebControls.Literal litSELECTTP;
        protected global::System.Web.UI.WebControls.Literal litISS_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddlISS_ID;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fldISS_ID;
        protected global::System.Web.UI.WebControls.Literal litSTP_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddlSTP_ID;
        protected global::System.Web.UI.WebControls.Literal litSAM_SNRSTART;
        protected global::System.Web.UI.WebControls.TextBox txtSAM_SNRSTART;
        protected global::System.Web.UI.WebControls.Literal litSAM_SNREND;
        protected global::System.Web.UI.WebControls.TextBox txtSAM_SNREND;
        protected global::System.Web.UI.WebControls.Literal litSAM_INTSNR;
        protected global::System.Web.UI.WebControls.TextBox txtSAM_INTSNR;
        protected global::System.Web.UI.WebControls.Button btnFilter;
        protected global::System.Web.UI.WebControls.Literal litSAM_AVAILABLE;
        protected global::System.Web.UI.WebControls.CheckBox chkSAM_SELECTALL;
        protected global::System.Web.UI.WebControls.ListBox lstSAM_AVAILABLE;
        protected global::System.Web.UI.WebControls.ImageButton btnAssociateAll;
        protected global::System.Web.UI.WebControls.ImageButton btnAssociateSelected;
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveSelected;
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveAll;
        protected global::System.Web.UI.WebControls.Literal litSAM_LINKED;
        protected global::System.Web.UI.WebControls.Literal litTP_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddlTP_ID;
        protected global::System.Web.UI.WebControls.ListBox lstSAM_LINKED;
        protected global::System.Web.UI.WebControls.HiddenField hidAvailable;
        protected global::System.Web.UI.WebControls.HiddenField hidLinked;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
