namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SecurityObjectsXProviderCondForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidProviderConditionId;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidProviderConditionName;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidProviderSecurityObject;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidSOIds;
        protected global::System.Web.UI.WebControls.Literal litDescGroup;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl litVlGroup;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivTreeView;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
