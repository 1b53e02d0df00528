namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_PaymentModes_Form
    {
        protected global::System.Web.UI.WebControls.Literal litID;

        protected global::System.Web.UI.WebControls.TextBox txtID;

        protected global::System.Web.UI.WebControls.Literal litStatus;

        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

        protected global::System.Web.UI.WebControls.Literal litShortDescription;

        protected global::System.Web.UI.WebControls.TextBox txtShortDescription;

        protected global::System.Web.UI.WebControls.Literal litLongDescription;

        protected global::System.Web.UI.WebControls.TextBox txtLongDescription;

        protected global::System.Web.UI.WebControls.TextBox txtPPM_OPENDRAWER;

        protected global::System.Web.UI.WebControls.TextBox txtPPM_CALCCHANGE;

        protected global::System.Web.UI.WebControls.TextBox txtPPM_VALIDTOTAL;

        protected global::System.Web.UI.WebControls.TextBox txtPPM_NEEDCONFIRMATION;

        protected global::System.Web.UI.WebControls.TextBox txtPDPM_AMNTMIN;

        protected global::System.Web.UI.WebControls.TextBox txtPDPM_AMNTMAX;

        protected global::System.Web.UI.WebControls.TextBox txtPDPM_CERTIFICATE;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnBack;

        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;

        protected global::System.Web.UI.WebControls.ListBox lstDevices;

        protected global::System.Web.UI.WebControls.ImageButton btnInsertSelected;

        protected global::System.Web.UI.WebControls.ImageButton btnInsertAll;

        protected global::System.Web.UI.WebControls.ImageButton btnRemoveAll;

        protected global::System.Web.UI.WebControls.ImageButton btnRemoveSelected;

        protected global::System.Web.UI.WebControls.ListBox lstDevicesSelected;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDevices;

        protected global::System.Web.UI.WebControls.Panel pnlDevices;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
