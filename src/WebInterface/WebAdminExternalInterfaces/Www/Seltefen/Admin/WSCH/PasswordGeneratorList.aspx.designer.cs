//------------------------------------------------------------------------------
// Designer part of PasswordGeneratorList.aspx.cs: the server controls its code-behind uses, as declared in the page's .aspx.
//------------------------------------------------------------------------------
namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    public partial class SeltefenAdminWschPasswordGeneratorList
    {
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.WebControls.Button btnPassGeneration;
        protected global::System.Web.UI.WebControls.DropDownList ddlCidade;
        protected global::System.Web.UI.HtmlControls.HtmlSelect ddlNameSchool;
        protected global::System.Web.UI.WebControls.GridView grdSendMails;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnAppPath;
    }
}
