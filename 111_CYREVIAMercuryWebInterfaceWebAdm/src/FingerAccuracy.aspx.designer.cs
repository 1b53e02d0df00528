namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class FingerAccuracy
    {
        protected global::System.Web.UI.WebControls.Literal litId;
        protected global::System.Web.UI.WebControls.TextBox txtId;
        protected global::System.Web.UI.WebControls.Literal litDescription;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.Literal litQtyMinAttempts;
        protected global::System.Web.UI.WebControls.TextBox txtQtyMinAttempts;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkAllowSystemAlter;
        protected global::System.Web.UI.WebControls.Literal litAlterPrecision;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnInsertPrecision;
        protected global::System.Web.UI.WebControls.GridView grdDetails;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.WebControls.HiddenField hdnIsUpdate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
    }
}
