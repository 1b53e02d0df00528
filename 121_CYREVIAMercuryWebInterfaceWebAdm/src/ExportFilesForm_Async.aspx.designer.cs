namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ExportFilesForm_Async
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.DataGrid grdListFiles;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
