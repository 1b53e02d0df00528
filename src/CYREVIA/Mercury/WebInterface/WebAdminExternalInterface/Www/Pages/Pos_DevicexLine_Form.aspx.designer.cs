// Controls of the page that the code-behind uses (no designer came with this copy).
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_DevicexLine_Form
    {
        protected global::System.Web.UI.WebControls.TextBox txtTerminal;

        protected global::System.Web.UI.WebControls.Literal litTerminalSelected;

        protected global::System.Web.UI.WebControls.GridView grdTerminal;

        protected global::System.Web.UI.WebControls.Literal litLine;

        protected global::System.Web.UI.WebControls.GridView grdLine;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        protected global::System.Web.UI.WebControls.Button btnInsert;
    }
}
