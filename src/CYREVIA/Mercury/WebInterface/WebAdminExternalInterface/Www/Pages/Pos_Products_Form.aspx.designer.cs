//------------------------------------------------------------------------------
// Controls of Pos_Products_Form.aspx that the code-behind uses (this copy came without its designer file).
//------------------------------------------------------------------------------

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Products_Form
    {
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Uc_Paginacao1;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.DropDownList ddlCardApplicationAction;
        protected global::System.Web.UI.WebControls.DropDownList ddlCondition;
        protected global::System.Web.UI.WebControls.DropDownList ddlGroup;
        protected global::System.Web.UI.WebControls.DropDownList ddlLocation;
        protected global::System.Web.UI.WebControls.DropDownList ddlMainGroup;
        protected global::System.Web.UI.WebControls.DropDownList ddlRechargeApplication;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.GridView grdPos_DeviceXDeviceConditions;
        protected global::System.Web.UI.WebControls.GridView grdPos_LocationsXProducts;
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected global::System.Web.UI.WebControls.Panel pnlTabs;
        protected global::System.Web.UI.WebControls.TextBox txtID;
        protected global::System.Web.UI.WebControls.TextBox txtLongDescription;
        protected global::System.Web.UI.WebControls.TextBox txtPrice;
        protected global::System.Web.UI.WebControls.TextBox txtSellMaxValue;
        protected global::System.Web.UI.WebControls.TextBox txtSellMinValue;
        protected global::System.Web.UI.WebControls.TextBox txtShortDescription;
    }
}
