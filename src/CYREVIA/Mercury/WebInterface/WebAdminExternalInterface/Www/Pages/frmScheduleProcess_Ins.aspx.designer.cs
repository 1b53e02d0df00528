namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmScheduleProcess_Ins
    {
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected global::System.Web.UI.WebControls.ValidationSummary vs;
        protected global::System.Web.UI.WebControls.Literal litType;
        protected global::System.Web.UI.WebControls.DropDownList ddlType;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rdType;
        protected global::System.Web.UI.WebControls.Literal litStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.Literal litTime;
        protected global::System.Web.UI.WebControls.TextBox txtTime;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rqTime;
        protected global::System.Web.UI.WebControls.Literal litSync;
        protected global::System.Web.UI.WebControls.TextBox txtSync;
        protected global::System.Web.UI.WebControls.Literal litExecutionType;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdbExecTypeDaily;
        protected global::System.Web.UI.WebControls.Literal litExecTypeDaily;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdbExecTypeEventual;
        protected global::System.Web.UI.WebControls.Literal litExecTypeEventual;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdbExecTypeMonthly;
        protected global::System.Web.UI.WebControls.Literal litExecTypeMonthly;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdbExecTypeWeekly;
        protected global::System.Web.UI.WebControls.Literal litExecTypeWeekly;
        protected global::System.Web.UI.WebControls.Literal litExecEventualDate;
        protected global::System.Web.UI.WebControls.TextBox txtExecEventualDate;
        protected global::System.Web.UI.WebControls.Literal litExecMonthlyDays;
        protected global::System.Web.UI.WebControls.TextBox txtExecMonthlyDays;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkDay1;
        protected global::System.Web.UI.WebControls.Literal litDay1;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkDay2;
        protected global::System.Web.UI.WebControls.Literal litDay2;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkDay3;
        protected global::System.Web.UI.WebControls.Literal litDay3;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkDay4;
        protected global::System.Web.UI.WebControls.Literal litDay4;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkDay5;
        protected global::System.Web.UI.WebControls.Literal litDay5;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkDay6;
        protected global::System.Web.UI.WebControls.Literal litDay6;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkDay7;
        protected global::System.Web.UI.WebControls.Literal litDay7;
        protected global::System.Web.UI.WebControls.Literal litObservation;
        protected global::System.Web.UI.WebControls.TextBox txtObservation;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
