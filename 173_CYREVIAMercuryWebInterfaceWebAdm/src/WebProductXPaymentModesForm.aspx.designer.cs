namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class WebProductXPaymentModesForm
    {
        protected global::System.Web.UI.WebControls.HiddenField hidWPDPM_ID;

        protected global::System.Web.UI.WebControls.HiddenField hidWPD_ID;

        protected global::System.Web.UI.WebControls.Literal litPaymentMode;

        protected global::System.Web.UI.WebControls.DropDownList ddlPaymentMode;

        protected global::System.Web.UI.WebControls.Literal litMinValue;

        protected global::System.Web.UI.WebControls.TextBox txtMinValue;

        protected global::System.Web.UI.WebControls.Literal litMaxValue;

        protected global::System.Web.UI.WebControls.TextBox txtMaxValue;

        protected global::System.Web.UI.WebControls.Literal litMaxQuantity;

        protected global::System.Web.UI.WebControls.TextBox txtMaxQuantity;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnBack;

        protected global::System.Web.UI.WebControls.Button btnCancel;

        protected global::System.Web.UI.WebControls.GridView grdPaymentModes;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainFieldSet;
    }
}
