//------------------------------------------------------------------------------
// Controls of DeviceGenericLog.aspx that the code-behind uses (this copy came without its designer file).
//------------------------------------------------------------------------------

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class DeviceGenericLog
    {
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.WebControls.DropDownList ddlApplication;
        protected global::System.Web.UI.WebControls.DropDownList ddlTransportProvider;
        protected global::System.Web.UI.WebControls.GridView grdDeviceGenericList;
        protected global::System.Web.UI.WebControls.TextBox txtCard;
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;
        protected global::System.Web.UI.WebControls.TextBox txtEndHour;
        protected global::System.Web.UI.WebControls.TextBox txtStartDate;
        protected global::System.Web.UI.WebControls.TextBox txtStartHour;
        protected global::System.Web.UI.WebControls.TextBox txtVehicle;
    }
}
