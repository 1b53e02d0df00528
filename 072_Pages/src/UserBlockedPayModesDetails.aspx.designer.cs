public partial class UserBlockedPayModesDetails : System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.WebControls.Literal litUserName;
    protected System.Web.UI.WebControls.GridView grdUserBlockedPayModesDetails;
    protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
    protected System.Web.UI.WebControls.Button btnBack;
    protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
}
