namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Scm_DeviceParameters_List
    {
        protected global::System.Web.UI.WebControls.Button btnInsertParameter;

        protected global::System.Web.UI.WebControls.GridView grdScm_DeviceParameters;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
