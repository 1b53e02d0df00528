namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProviderUsagePlanForm
    {
        protected System.Web.UI.WebControls.HiddenField hidPrvUpId;
        protected System.Web.UI.WebControls.HiddenField hidPrvId;
        protected System.Web.UI.WebControls.Literal litUsagePlan;
        protected System.Web.UI.WebControls.DropDownList ddlUsagePlan;
        protected System.Web.UI.WebControls.Literal litApplication;
        protected System.Web.UI.WebControls.DropDownList ddlApplication;
        protected System.Web.UI.WebControls.Literal litUsagePlanBonusMT;
        protected System.Web.UI.WebControls.DropDownList ddlUsagePlanBonusMT;
        protected System.Web.UI.WebControls.Literal litPayDayOption;
        protected System.Web.UI.WebControls.DropDownList ddlPayDayOption;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnBack;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
