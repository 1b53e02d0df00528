//------------------------------------------------------------------------------
// Controls of Pos_MainGroups_List.aspx that the code-behind uses (this copy came without its designer file).
//------------------------------------------------------------------------------

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_MainGroups_List
    {
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.GridView grdPos_MainGroups;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.TextBox txtID;
        protected global::System.Web.UI.WebControls.TextBox txtLongDescription;
    }
}
