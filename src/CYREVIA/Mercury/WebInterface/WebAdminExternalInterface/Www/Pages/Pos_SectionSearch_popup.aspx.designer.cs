namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_SectionSearch_popup
    {
        protected global::System.Web.UI.WebControls.GridView grdSectionSearch;

        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        protected global::System.Web.UI.WebControls.Button btnSelect;

        protected global::System.Web.UI.WebControls.HiddenField hidLD_ID;

        protected global::System.Web.UI.WebControls.HiddenField hidPDLD_ID;

        protected global::System.Web.UI.WebControls.HiddenField hidPD_CODE;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
