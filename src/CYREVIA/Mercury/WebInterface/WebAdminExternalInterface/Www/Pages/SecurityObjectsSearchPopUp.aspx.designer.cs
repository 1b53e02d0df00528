namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public partial class SecurityObjectsSearchPopUp
    {
        protected Literal litCode;
        protected TextBox txtCode;
        protected Literal litName;
        protected TextBox txtName;
        protected Button btnFilter;
        protected Button btnClear;
        protected GridView grdObject;
        protected HtmlGenericControl fdsSearchList;
    }
}
