namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SCMMonitoring
    {
        protected System.Web.UI.WebControls.HiddenField hidTimerRefresh;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ulTabs;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divTabs;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblFlowSuccessValue_V;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblFlowSuccessValue_T;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblFlowSuccessValue_P;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblFlowWarningValue_V;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblFlowWarningValue_T;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblFlowWarningValue_P;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblFlowCriticalValue_V;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblFlowCriticalValue_T;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblFlowCriticalValue_P;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divSubtitleBalanceFlow;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM0BalanceSuccessValue_V;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM0BalanceSuccessValue_T;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM0BalanceSuccessValue_P;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM0BalanceWarningValue_V;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM0BalanceWarningValue_T;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM0BalanceWarningValue_P;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM0BalanceCriticalValue_V;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM0BalanceCriticalValue_T;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM0BalanceCriticalValue_P;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divSubtitleM0Balance;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM1BalanceSuccessValue_V;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM1BalanceSuccessValue_T;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM1BalanceSuccessValue_P;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM1BalanceWarningValue_V;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM1BalanceWarningValue_T;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM1BalanceWarningValue_P;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM1BalanceCriticalValue_V;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM1BalanceCriticalValue_T;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM1BalanceCriticalValue_P;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divSubtitleM1Balance;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM2BalanceSuccessValue_V;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM2BalanceSuccessValue_T;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM2BalanceSuccessValue_P;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM2BalanceWarningValue_V;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM2BalanceWarningValue_T;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM2BalanceWarningValue_P;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM2BalanceCriticalValue_V;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM2BalanceCriticalValue_T;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblM2BalanceCriticalValue_P;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divSubtitleM2Balance;
    }
}
