namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_ReceiptTypes_Form
    {
        protected global::System.Web.UI.WebControls.Literal litId;

        protected global::System.Web.UI.WebControls.TextBox txtID;

        protected global::System.Web.UI.WebControls.Literal litStatus;

        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

        protected global::System.Web.UI.WebControls.Literal litShortDescription;

        protected global::System.Web.UI.WebControls.TextBox txtShortDescription;

        protected global::System.Web.UI.WebControls.Literal litLongDescription;

        protected global::System.Web.UI.WebControls.TextBox txtLongDescription;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnBack;

        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
