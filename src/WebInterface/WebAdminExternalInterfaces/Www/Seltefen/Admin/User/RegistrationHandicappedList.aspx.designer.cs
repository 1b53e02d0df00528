namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.User
{
    public partial class RegistrationHandicappedList
    {
        protected global::System.Web.UI.WebControls.Label litName;

        protected global::System.Web.UI.WebControls.TextBox txtName;

        protected global::System.Web.UI.WebControls.Label litNameMother;

        protected global::System.Web.UI.WebControls.TextBox txtNameMother;

        protected global::System.Web.UI.WebControls.Label litBirthDate;

        protected global::System.Web.UI.WebControls.TextBox txtBirthDate;

        protected global::System.Web.UI.WebControls.Button btnFilter;

        protected global::System.Web.UI.WebControls.GridView grdHistory;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
    }
}
