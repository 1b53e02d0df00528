namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_DevicexLine_List
    {
        protected global::System.Web.UI.WebControls.Literal litLine;

        protected global::System.Web.UI.WebControls.DropDownList ddlLines;

        protected global::System.Web.UI.WebControls.Button btnInsertLine;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divInsertLine;

        protected global::System.Web.UI.WebControls.GridView grdLine;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
