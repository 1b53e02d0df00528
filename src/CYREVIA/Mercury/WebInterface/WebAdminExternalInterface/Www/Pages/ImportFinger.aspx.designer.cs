namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ImportFinger
    {
        protected global::System.Web.UI.WebControls.Literal litInformation;

        protected global::System.Web.UI.WebControls.Literal litFolderImport;

        protected global::System.Web.UI.HtmlControls.HtmlInputFile upl_Archive;

        protected global::System.Web.UI.WebControls.Button btnImport;

        protected global::System.Web.UI.WebControls.Button btnBack;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
