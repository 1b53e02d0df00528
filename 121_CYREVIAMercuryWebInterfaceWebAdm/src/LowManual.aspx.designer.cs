namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LowManual
    {
        protected global::System.Web.UI.WebControls.Literal litFolderImport;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile upl_Archive;
        protected global::System.Web.UI.HtmlControls.HtmlImage imgAnimatedImage;
        protected global::System.Web.UI.WebControls.Literal litUploading;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl myHiddenDiv;
        protected global::System.Web.UI.WebControls.Button btnProcess;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
