namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ExternalUserForm
    {
        protected global::System.Web.UI.WebControls.Literal litLoginType;
        protected global::System.Web.UI.WebControls.DropDownList ddlLoginType;
        protected global::System.Web.UI.WebControls.Literal litLogin;
        protected global::System.Web.UI.WebControls.TextBox txtLogin;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pLogin;
        protected global::System.Web.UI.WebControls.Literal litEmail;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.Literal litStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.Literal litUser;
        protected global::System.Web.UI.WebControls.TextBox txtUser;
        protected global::System.Web.UI.WebControls.ImageButton imbUserSearch;
        protected global::System.Web.UI.WebControls.HiddenField hidUserId;
        protected global::System.Web.UI.WebControls.Literal litPassword;
        protected global::System.Web.UI.WebControls.TextBox txtPassword;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pPassword;
        protected global::System.Web.UI.WebControls.Literal litPasswordConf;
        protected global::System.Web.UI.WebControls.TextBox txtPasswordConf;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pPasswordConf;
        protected global::System.Web.UI.WebControls.LinkButton lnkNewPasswordRequest;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pNewPasswordRequest;
        protected global::System.Web.UI.WebControls.Literal litWebProduct;
        protected global::System.Web.UI.WebControls.DropDownList ddlWebProduct;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pWebProducts;
        protected global::System.Web.UI.WebControls.Literal litTransProv;
        protected global::System.Web.UI.WebControls.ListBox lstTransProv;
        protected global::System.Web.UI.WebControls.ImageButton btnInsertSelected;
        protected global::System.Web.UI.WebControls.ImageButton btnInsertAll;
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveAll;
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveSelected;
        protected global::System.Web.UI.WebControls.ListBox lstTransProvSelected;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divTransProv;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
