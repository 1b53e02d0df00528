namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LowManualProcess
    {
        protected global::System.Web.UI.WebControls.Literal litName;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.Literal litCardNumber;
        protected global::System.Web.UI.WebControls.TextBox txtCardNumber;
        protected global::System.Web.UI.WebControls.LinkButton lnkExtract;
        protected global::System.Web.UI.WebControls.Literal litRequest;
        protected global::System.Web.UI.WebControls.GridView dgdRequest;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Uc_Paginacao1;
        protected global::System.Web.UI.WebControls.HiddenField hidIndex;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
