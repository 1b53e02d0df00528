namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class EmailManagement
    {
        protected global::System.Web.UI.WebControls.Literal litEmailFrom;
        protected global::System.Web.UI.WebControls.TextBox txtEmailFrom;
        protected global::System.Web.UI.WebControls.Literal litEmailTo;
        protected global::System.Web.UI.WebControls.TextBox txtEmailTo;
        protected global::System.Web.UI.WebControls.Literal litStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.Literal litNbrOfRetries;
        protected global::System.Web.UI.WebControls.TextBox txtNbrOfRetries;
        protected global::System.Web.UI.WebControls.Button btnFilter;
        protected global::System.Web.UI.WebControls.GridView grdSendMails;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.WebControls.Button btnSendMails;
        protected global::System.Web.UI.WebControls.Button btnInactiveMails;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
