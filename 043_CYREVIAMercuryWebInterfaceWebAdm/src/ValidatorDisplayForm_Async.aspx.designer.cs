namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ValidatorDisplayForm_Async
    {
        /// <summary>
        /// Validator LED settings grid.
        /// </summary>
        protected global::System.Web.UI.WebControls.GridView grdValidLedSettingsDt;

        /// <summary>
        /// Page form.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
