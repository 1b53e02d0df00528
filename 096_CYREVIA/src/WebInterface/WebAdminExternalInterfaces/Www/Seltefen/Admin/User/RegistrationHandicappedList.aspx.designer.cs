using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.User
{
    public partial class RegistrationHandicappedList
    {
        protected Label litName;
        protected TextBox txtName;
        protected Label litNameMother;
        protected TextBox txtNameMother;
        protected Label litBirthDate;
        protected TextBox txtBirthDate;
        protected Button btnFilter;
        protected GridView grdHistory;
        protected uc_Paging Wuc_Paginacao1;
    }
}
