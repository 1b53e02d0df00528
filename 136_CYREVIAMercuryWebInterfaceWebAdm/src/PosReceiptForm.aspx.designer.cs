namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Receipt_Form
    {
        protected System.Web.UI.WebControls.Literal litID;
        protected System.Web.UI.WebControls.TextBox txtID;
        protected System.Web.UI.WebControls.Literal litStatus;
        protected System.Web.UI.WebControls.DropDownList ddlStatus;
        protected System.Web.UI.WebControls.Literal litShortDescription;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnBack;
        protected System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected System.Web.UI.WebControls.HiddenField hidRowEditLdId;
        protected System.Web.UI.WebControls.Literal linesTab;
        protected System.Web.UI.WebControls.Literal DevicesTab;
        protected System.Web.UI.WebControls.Button btnInsertPosReceiptText;
        protected System.Web.UI.WebControls.GridView grdPos_ReceiptText;
        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected System.Web.UI.WebControls.Panel pnlLines;
        protected System.Web.UI.WebControls.TextBox ReceiptText_ID;
        protected System.Web.UI.WebControls.DropDownList DropDownList1;
        protected System.Web.UI.WebControls.TextBox ReceiptText_text;
        protected System.Web.UI.WebControls.Label lblHeader;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton rblHeader;
        protected System.Web.UI.WebControls.Label lblFooter;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton rblFooter;
        protected System.Web.UI.WebControls.Panel pnlRdb;
        protected System.Web.UI.WebControls.Button ReceiptText_btnSave;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.HiddenField ReceiptText_RowEditID;
        protected System.Web.UI.WebControls.Panel pnlLinesIns;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
        protected System.Web.UI.WebControls.ListBox lstAvaliableDevices;
        protected System.Web.UI.WebControls.ImageButton btnInsertSelected;
        protected System.Web.UI.WebControls.ImageButton btnInsertAll;
        protected System.Web.UI.WebControls.ImageButton btnRemoveAll;
        protected System.Web.UI.WebControls.ImageButton btnRemoveSelected;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divDevices;
        protected System.Web.UI.WebControls.ListBox lstRelatedDevices;
        protected System.Web.UI.WebControls.TextBox TextStartDate;
        protected System.Web.UI.WebControls.TextBox TextStartHour;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected System.Web.UI.WebControls.TextBox txtEndHour;
        protected System.Web.UI.WebControls.CheckBox chkMonday;
        protected System.Web.UI.WebControls.CheckBox chkTuesday;
        protected System.Web.UI.WebControls.CheckBox chkWednesday;
        protected System.Web.UI.WebControls.CheckBox chkThursday;
        protected System.Web.UI.WebControls.CheckBox chkFriday;
        protected System.Web.UI.WebControls.CheckBox chkSaturday;
        protected System.Web.UI.WebControls.CheckBox chkSunday;
        protected System.Web.UI.WebControls.Button btnConfirm;
        protected System.Web.UI.WebControls.Button Button3;
        protected System.Web.UI.WebControls.HiddenField HiddenField2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset2;
        protected System.Web.UI.WebControls.Panel pnlTabs;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
