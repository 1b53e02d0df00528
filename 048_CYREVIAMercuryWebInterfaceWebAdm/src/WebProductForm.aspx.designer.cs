namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class WebProductForm
    {
        protected global::System.Web.UI.WebControls.Literal litDescription;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pDescription;
        protected global::System.Web.UI.WebControls.Literal litShortDescription;
        protected global::System.Web.UI.WebControls.TextBox txtShortDescription;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pShortDescription;
        protected global::System.Web.UI.WebControls.Literal litApplication;
        protected global::System.Web.UI.WebControls.DropDownList ddlApplication;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pApplication;
        protected global::System.Web.UI.WebControls.Literal litCardDesign;
        protected global::System.Web.UI.WebControls.DropDownList ddlCardDesign;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pCardDesign;
        protected global::System.Web.UI.WebControls.Literal litUserType;
        protected global::System.Web.UI.WebControls.DropDownList ddlUserType;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pUserType;
        protected global::System.Web.UI.WebControls.Literal litCardTemplate;
        protected global::System.Web.UI.WebControls.DropDownList ddlCardTemplate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pCardTemplate;
        protected global::System.Web.UI.WebControls.Literal litProvider;
        protected global::System.Web.UI.WebControls.TextBox txtProvider;
        protected global::System.Web.UI.WebControls.ImageButton imgProviderSearch;
        protected global::System.Web.UI.WebControls.HiddenField hidProviderId;
        protected global::System.Web.UI.WebControls.HiddenField hiddenTxtProvider;
        protected global::System.Web.UI.WebControls.Literal litSkin;
        protected global::System.Web.UI.WebControls.DropDownList ddlSkin;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pSkin;
        protected global::System.Web.UI.WebControls.Literal litMinFirstSellValue;
        protected global::System.Web.UI.WebControls.TextBox txtMinFirstSellValue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pMinFirstSellValue;
        protected global::System.Web.UI.WebControls.Literal litMinSellValue;
        protected global::System.Web.UI.WebControls.TextBox txtMinSellValue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pMinSellValue;
        protected global::System.Web.UI.WebControls.Literal litMaxSellValue;
        protected global::System.Web.UI.WebControls.TextBox txtMaxSellValue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pMaxSellValue;
        protected global::System.Web.UI.WebControls.Literal litCardValue;
        protected global::System.Web.UI.WebControls.TextBox txtCardValue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pCardValue;
        protected global::System.Web.UI.WebControls.Literal litSecondCardValue;
        protected global::System.Web.UI.WebControls.TextBox txtSecondCardValue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pSecondCardValue;
        protected global::System.Web.UI.WebControls.Literal litUrlLogin;
        protected global::System.Web.UI.WebControls.TextBox txtUrlLogin;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pUrlLogin;
        protected global::System.Web.UI.WebControls.Button btnConditions;
        protected global::System.Web.UI.WebControls.Button btnRechargeTemplate;
        protected global::System.Web.UI.WebControls.Button btnSecurity;
        protected global::System.Web.UI.WebControls.Button btnAdminTax;
        protected global::System.Web.UI.WebControls.Button btnPaymentModes;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pLinks;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
