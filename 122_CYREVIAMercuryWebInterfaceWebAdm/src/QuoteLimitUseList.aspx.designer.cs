#pragma warning disable 1591

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    
    public partial class QuoteLimitUseList : BaseSeltefenPage, global::System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidSF_ID;
        
        protected global::System.Web.UI.WebControls.Literal litApplication;
        
        protected global::System.Web.UI.WebControls.DropDownList ddlApplication;
        
        protected global::System.Web.UI.WebControls.Literal litStatus;
        
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        
        protected global::System.Web.UI.WebControls.Literal litMonth;
        
        protected global::System.Web.UI.WebControls.DropDownList ddlMonths;
        
        protected global::System.Web.UI.WebControls.Literal litQuoteType;
        
        protected global::System.Web.UI.WebControls.DropDownList ddlQuoteType;
        
        protected global::System.Web.UI.WebControls.Button btnSearch;
        
        protected global::System.Web.UI.WebControls.Button btnClear;
        
        protected global::System.Web.UI.WebControls.Button btnInsert;
        
        protected global::System.Web.UI.WebControls.GridView grdList;
        
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}

#pragma warning restore 1591
