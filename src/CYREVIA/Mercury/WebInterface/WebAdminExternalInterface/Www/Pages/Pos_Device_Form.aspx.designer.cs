// Controls of the page that the code-behind uses (no designer came with this page).
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Device_Form
    {
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging DevXLineWuc_Paginacao1;

        protected global::System.Web.UI.WebControls.TextBox DeviceXParameters_Ins_TxtId;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList2;

        protected global::System.Web.UI.WebControls.HiddenField HiddenField1;

        protected global::System.Web.UI.WebControls.HiddenField HiddenField2;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging WUC_PAGINACAOPAYMENTS;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_PaginacaoCondition;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_PaginacaoParameters;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_PaginacaoTransportProvider;

        protected global::System.Web.UI.WebControls.Button btnInsertParam;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnSaveReceipt;

        protected global::System.Web.UI.WebControls.CheckBox chkSunday;

        protected global::System.Web.UI.WebControls.CheckBox chkMonday;

        protected global::System.Web.UI.WebControls.CheckBox chkTuesday;

        protected global::System.Web.UI.WebControls.CheckBox chkWednesday;

        protected global::System.Web.UI.WebControls.CheckBox chkThursday;

        protected global::System.Web.UI.WebControls.CheckBox chkFriday;

        protected global::System.Web.UI.WebControls.CheckBox chkSaturday;

        protected global::System.Web.UI.WebControls.DropDownList ddlCondition;

        protected global::System.Web.UI.WebControls.DropDownList ddlDeviceType;

        protected global::System.Web.UI.WebControls.DropDownList ddlIssuer;

        protected global::System.Web.UI.WebControls.DropDownList ddlLines;

        protected global::System.Web.UI.WebControls.DropDownList ddlLocation;

        protected global::System.Web.UI.WebControls.DropDownList ddlOperationType;

        protected global::System.Web.UI.WebControls.DropDownList ddlPaymentMode;

        protected global::System.Web.UI.WebControls.DropDownList ddlReceipt;

        protected global::System.Web.UI.WebControls.DropDownList ddlSAMNumber;

        protected global::System.Web.UI.WebControls.DropDownList ddlSAMType;

        protected global::System.Web.UI.WebControls.DropDownList ddlSCMDeviceType;

        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

        protected global::System.Web.UI.WebControls.DropDownList ddlTransportProvider;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divInsertLine;

        protected global::System.Web.UI.WebControls.GridView grdLine;

        protected global::System.Web.UI.WebControls.GridView grdPos_DeviceXDeviceConditions;

        protected global::System.Web.UI.WebControls.GridView grdPos_DeviceXPaymentModes;

        protected global::System.Web.UI.WebControls.GridView grdPos_DeviceXReceipt;

        protected global::System.Web.UI.WebControls.GridView grdScm_DeviceParameters;

        protected global::System.Web.UI.WebControls.GridView grdTransportProvider;

        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;

        protected global::System.Web.UI.WebControls.Literal litLine;

        protected global::System.Web.UI.WebControls.Panel pnlDeviceXParameters_Forms;

        protected global::System.Web.UI.WebControls.Panel pnlDeviceXParameters_Ins;

        protected global::System.Web.UI.WebControls.Panel pnlDeviceXReceipt_List;

        protected global::System.Web.UI.WebControls.Panel pnlReceiptXDevice_Form;

        protected global::System.Web.UI.WebControls.Panel pnlTabs;

        protected global::System.Web.UI.WebControls.TextBox txtBeginDate;

        protected global::System.Web.UI.WebControls.TextBox txtBeginHour;

        protected global::System.Web.UI.WebControls.TextBox txtDataType;

        protected global::System.Web.UI.WebControls.TextBox txtDescription;

        protected global::System.Web.UI.WebControls.TextBox txtEndDate;

        protected global::System.Web.UI.WebControls.TextBox txtEndHour;

        protected global::System.Web.UI.WebControls.TextBox txtEndTime;

        protected global::System.Web.UI.WebControls.TextBox txtID;

        protected global::System.Web.UI.WebControls.TextBox txtScmDeviceID;

        protected global::System.Web.UI.WebControls.TextBox txtStartTime;

        protected global::System.Web.UI.WebControls.TextBox txtValue;
    }
}
