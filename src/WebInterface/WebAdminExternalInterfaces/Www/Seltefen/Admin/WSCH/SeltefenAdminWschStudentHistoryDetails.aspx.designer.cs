//------------------------------------------------------------------------------
// Designer part of SeltefenAdminWschStudentHistoryDetails.aspx.cs: the server controls its code-behind uses, as declared in the page's .aspx.
//------------------------------------------------------------------------------
namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    public partial class SeltefenAdminWschStudentHistoryDetails
    {
        protected global::System.Web.UI.WebControls.HiddenField hidPRSTU_ID;
        protected global::System.Web.UI.WebControls.HiddenField hidSchoolCategoryIdModifiedValue;
        protected global::System.Web.UI.WebControls.HiddenField hidSchoolLevelIdModifiedValue;
        protected global::System.Web.UI.WebControls.HiddenField hidSchoolPeriodIdModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litBirthDateModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litBirthDateValue;
        protected global::System.Web.UI.WebControls.Literal litCourseModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litCourseValue;
        protected global::System.Web.UI.WebControls.Literal litMotherNameModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litMotherNameValue;
        protected global::System.Web.UI.WebControls.Literal litRegistrationIdModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litRegistrationIdValue;
        protected global::System.Web.UI.WebControls.Literal litSFatherNameModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litSFatherNameValue;
        protected global::System.Web.UI.WebControls.Literal litSchoolCategoryModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litSchoolCategoryValue;
        protected global::System.Web.UI.WebControls.Literal litSchoolLevelModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litSchoolLevelValue;
        protected global::System.Web.UI.WebControls.Literal litSchoolPeriodModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litSchoolPeriodValue;
        protected global::System.Web.UI.WebControls.Literal litStudentNameModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litStudentNameValue;
    }
}
