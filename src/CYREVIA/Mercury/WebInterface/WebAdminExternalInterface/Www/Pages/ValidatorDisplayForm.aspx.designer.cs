//------------------------------------------------------------------------------
// Controls of ValidatorDisplayForm.aspx that the code-behind uses (this copy came without its designer file).
//------------------------------------------------------------------------------

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ValidatorDisplayForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.WebControls.DropDownList ddlBackgroundImage;
        protected global::System.Web.UI.WebControls.DropDownList ddlConfig;
        protected global::System.Web.UI.WebControls.DropDownList ddlConfigDtDispFont;
        protected global::System.Web.UI.WebControls.HiddenField hidConfigs;
        protected global::System.Web.UI.WebControls.HiddenField hidDsFontDefault;
        protected global::System.Web.UI.WebControls.HiddenField hidIdFontDefault;
        protected global::System.Web.UI.WebControls.HiddenField hidRowId;
        protected global::System.Web.UI.WebControls.TextBox txtDesc;
        protected global::System.Web.UI.WebControls.TextBox txtId;
        protected global::System.Web.UI.HtmlControls.HtmlSelect SelDynamicField;
    }
}
