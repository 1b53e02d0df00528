using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SAPIntegrationLogList
    {
        protected Literal litTripId;
        protected Literal litTripIdValue;
        protected Literal litDate;
        protected Literal litDateValue;
        protected Literal litLine;
        protected Literal litLineValue;
        protected Literal litDriver;
        protected Literal litDriverValue;
        protected Literal litVehicle;
        protected Literal litVehicleValue;
        protected Literal litDirection;
        protected Literal litDirectionValue;
        protected Literal litStatus;
        protected Literal litStatusValue;
        protected HtmlGenericControl logSIDT;
        protected Literal litStart;
        protected Literal litStartValue;
        protected Literal litSuccess;
        protected Literal litSuccessValue;
        protected Literal litEnd;
        protected Literal litEndValue;
        protected Literal litError;
        protected Literal litErrorValue;
        protected Literal litDuration;
        protected Literal litDurationValue;
        protected Literal litTotal;
        protected Literal litTotalValue;
        protected HtmlGenericControl logSIMT;
        protected Literal litPageSize;
        protected TextBox txtPageSize;
        protected Button btnRefresh;
        protected Button btnBack;
        protected GridView grdSAPIntegrationLog;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;
    }
}
