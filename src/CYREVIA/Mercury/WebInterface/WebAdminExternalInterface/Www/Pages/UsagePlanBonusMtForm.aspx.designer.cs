namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class UsagePlanBonusMtForm
    {
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected global::System.Web.UI.WebControls.Literal litDescription;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.Literal litPlanBonus;
        protected global::System.Web.UI.WebControls.DropDownList ddlPlanBonus;
        protected global::System.Web.UI.WebControls.Literal litStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.Literal litValidityQtyDay;
        protected global::System.Web.UI.WebControls.TextBox txtValidityQtyDay;
        protected global::System.Web.UI.WebControls.Literal litValidity;
        protected global::System.Web.UI.WebControls.TextBox txtValidityStart;
        protected global::System.Web.UI.WebControls.Literal litUntil;
        protected global::System.Web.UI.WebControls.TextBox txtValidityEnd;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.WebControls.Button btnNewRangeBonus;
        protected global::System.Web.UI.WebControls.GridView grdRangeBonus;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
