namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Products_Form
    {
        protected System.Web.UI.WebControls.TextBox txtID;
        protected System.Web.UI.WebControls.DropDownList ddlStatus;
        protected System.Web.UI.WebControls.DropDownList ddlGroup;
        protected System.Web.UI.WebControls.DropDownList ddlMainGroup;
        protected System.Web.UI.WebControls.TextBox txtShortDescription;
        protected System.Web.UI.WebControls.TextBox txtLongDescription;
        protected System.Web.UI.WebControls.DropDownList ddlCardApplicationAction;
        protected System.Web.UI.WebControls.DropDownList ddlRechargeApplication;
        protected System.Web.UI.WebControls.TextBox txtPrice;
        protected System.Web.UI.WebControls.TextBox txtSellMinValue;
        protected System.Web.UI.WebControls.TextBox txtSellMaxValue;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnBack;
        protected System.Web.UI.WebControls.Literal locationsTab;
        protected System.Web.UI.WebControls.Literal ConditionsTab;
        protected System.Web.UI.WebControls.DropDownList ddlLocation;
        protected System.Web.UI.WebControls.Button btnInsertLocation;
        protected System.Web.UI.WebControls.GridView grdPos_LocationsXProducts;
        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
        protected System.Web.UI.WebControls.DropDownList ddlCondition;
        protected System.Web.UI.WebControls.Button btnInsertCondition;
        protected System.Web.UI.WebControls.GridView grdPos_DeviceXDeviceConditions;
        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Uc_Paginacao1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
        protected System.Web.UI.WebControls.Panel pnlTabs;
        protected System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
