namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    public partial class SeltefenAdminWschStudentHistoryDetails
    {
        protected global::System.Web.UI.WebControls.Literal litInfo;
        protected global::System.Web.UI.WebControls.Literal litCurrentData;
        protected global::System.Web.UI.WebControls.Literal litStudentName;
        protected global::System.Web.UI.WebControls.Literal litStudentNameValue;
        protected global::System.Web.UI.WebControls.Literal litMotherName;
        protected global::System.Web.UI.WebControls.Literal litMotherNameValue;
        protected global::System.Web.UI.WebControls.Literal litSFatherName;
        protected global::System.Web.UI.WebControls.Literal litSFatherNameValue;
        protected global::System.Web.UI.WebControls.Literal litBirthDate;
        protected global::System.Web.UI.WebControls.Literal litBirthDateValue;
        protected global::System.Web.UI.WebControls.Literal litSchoolCategory;
        protected global::System.Web.UI.WebControls.Literal litSchoolCategoryValue;
        protected global::System.Web.UI.WebControls.Literal litSchoolLevel;
        protected global::System.Web.UI.WebControls.Literal litSchoolLevelValue;
        protected global::System.Web.UI.WebControls.Literal litSchoolPeriod;
        protected global::System.Web.UI.WebControls.Literal litSchoolPeriodValue;
        protected global::System.Web.UI.WebControls.Literal litRegistrationId;
        protected global::System.Web.UI.WebControls.Literal litRegistrationIdValue;
        protected global::System.Web.UI.WebControls.Literal litCourse;
        protected global::System.Web.UI.WebControls.Literal litCourseValue;
        protected global::System.Web.UI.WebControls.Literal litModifiedData;
        protected global::System.Web.UI.WebControls.HiddenField hidPRSTU_ID;
        protected global::System.Web.UI.WebControls.Literal litStudentNameModified;
        protected global::System.Web.UI.WebControls.Literal litStudentNameModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litMotherNameModified;
        protected global::System.Web.UI.WebControls.Literal litMotherNameModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litSFatherNameModified;
        protected global::System.Web.UI.WebControls.Literal litSFatherNameModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litBirthDateModified;
        protected global::System.Web.UI.WebControls.Literal litBirthDateModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litSchoolCategoryModified;
        protected global::System.Web.UI.WebControls.Literal litSchoolCategoryModifiedValue;
        protected global::System.Web.UI.WebControls.HiddenField hidSchoolCategoryIdModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litSchoolLevelModified;
        protected global::System.Web.UI.WebControls.Literal litSchoolLevelModifiedValue;
        protected global::System.Web.UI.WebControls.HiddenField hidSchoolLevelIdModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litSchoolPeriodModified;
        protected global::System.Web.UI.WebControls.Literal litSchoolPeriodModifiedValue;
        protected global::System.Web.UI.WebControls.HiddenField hidSchoolPeriodIdModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litRegistrationIdModified;
        protected global::System.Web.UI.WebControls.Literal litRegistrationIdModifiedValue;
        protected global::System.Web.UI.WebControls.Literal litCourseModified;
        protected global::System.Web.UI.WebControls.Literal litCourseModifiedValue;
        protected global::System.Web.UI.WebControls.Button btnApprove;
        protected global::System.Web.UI.WebControls.Button btnOverrule;
        protected global::System.Web.UI.WebControls.Button btnBack;
    }
}
