namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmMonitoringList_Async
    {
        protected System.Web.UI.WebControls.GridView gvExecutedScheduler;

        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        protected System.Web.UI.WebControls.Panel pnlGrid;

        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
