namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class DTDIExternalLinesForm
    {
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;

        protected global::System.Web.UI.WebControls.Literal litIssId;

        protected global::System.Web.UI.WebControls.DropDownList ddlIssId;

        protected global::System.Web.UI.WebControls.Literal litLineId;

        protected global::System.Web.UI.WebControls.TextBox txtLineId;

        protected global::System.Web.UI.WebControls.Literal litLineDesc;

        protected global::System.Web.UI.WebControls.TextBox txtLineDesc;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnClean;

        protected global::System.Web.UI.WebControls.Button btnBack;

        protected global::System.Web.UI.WebControls.GridView grdDTDIExternalLines;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
