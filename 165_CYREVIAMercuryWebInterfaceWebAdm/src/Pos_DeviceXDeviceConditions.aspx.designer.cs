namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_DeviceXDeviceConditions
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlCondition;

        protected global::System.Web.UI.WebControls.Button btnInsertCondition;

        protected global::System.Web.UI.WebControls.GridView grdPos_DeviceXDeviceConditions;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
