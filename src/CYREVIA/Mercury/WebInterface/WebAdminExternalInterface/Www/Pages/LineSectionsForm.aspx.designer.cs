namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LineSectionsForm
    {
        protected System.Web.UI.WebControls.Literal litTranspProvider;
        
        protected System.Web.UI.WebControls.TextBox txtTranspProvider;

        protected System.Web.UI.HtmlControls.HtmlImage imgTranspProviderSearch;
        
        protected System.Web.UI.HtmlControls.HtmlImage imgTranspProviderClear;

        protected System.Web.UI.WebControls.HiddenField hidTranspProviderId;

        protected System.Web.UI.WebControls.Literal litLine;
        
        protected System.Web.UI.WebControls.TextBox txtLine;

        protected System.Web.UI.HtmlControls.HtmlImage imgLineDetailsSearch;
        
        protected System.Web.UI.HtmlControls.HtmlImage imgLineClear;

        protected System.Web.UI.WebControls.HiddenField hidLineDetailsId;
        
        protected System.Web.UI.WebControls.Literal litDesc;

        protected System.Web.UI.WebControls.TextBox txtDesc;

        protected System.Web.UI.HtmlControls.HtmlGenericControl pLineSection;
        
        protected System.Web.UI.WebControls.Button btnSave;
        
        protected System.Web.UI.WebControls.Button btnBack;

        protected System.Web.UI.WebControls.HiddenField hidRowEditLdId;
        
        protected System.Web.UI.WebControls.HiddenField hidRowEditLsId;

        protected System.Web.UI.WebControls.HiddenField HiddenValPointId;

        protected System.Web.UI.WebControls.HiddenField hidPointInfraId;

        protected System.Web.UI.WebControls.Literal litInfraStructureTab;
        
        protected System.Web.UI.WebControls.Literal litConnectionTab;

        protected System.Web.UI.WebControls.Literal litValPoint;
        
        protected System.Web.UI.WebControls.TextBox txtValPointDesc;
        
        protected System.Web.UI.WebControls.Button btnSaveValPoint;
        
        protected System.Web.UI.WebControls.Button btnNewValPoint;

        protected System.Web.UI.HtmlControls.HtmlGenericControl pValidationPoint;

        protected System.Web.UI.WebControls.Literal litNewDevice;

        protected System.Web.UI.WebControls.Literal litPointInfraSeq;
        
        protected System.Web.UI.WebControls.Literal litPointInfraPosition;
        
        protected System.Web.UI.WebControls.Literal litDeviceMode;
        
        protected System.Web.UI.WebControls.DropDownList ddlDeviceMode;
        
        protected System.Web.UI.WebControls.Button btnSavePointInfra;

        protected System.Web.UI.HtmlControls.HtmlGenericControl pPointInfra;
        
        protected System.Web.UI.WebControls.GridView grdPointInfra;

        protected System.Web.UI.WebControls.Literal litInfraStructAndDevicesList;
        
        protected System.Web.UI.WebControls.Repeater rptValPoint;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;

        protected System.Web.UI.WebControls.Literal litTranspProviderDest;
        
        protected System.Web.UI.WebControls.TextBox txtTranspProviderDest;

        protected System.Web.UI.HtmlControls.HtmlImage imgTranspProviderDestSearch;
        
        protected System.Web.UI.HtmlControls.HtmlImage imgTranspProviderDestClear;

        protected System.Web.UI.WebControls.HiddenField hidTranspProviderDestId;

        protected System.Web.UI.WebControls.Literal litLineDest;
        
        protected System.Web.UI.WebControls.TextBox txtLineDest;

        protected System.Web.UI.HtmlControls.HtmlImage imgLineDetailsDestSearch;
        
        protected System.Web.UI.HtmlControls.HtmlImage imgLineDetailsDestClear;

        protected System.Web.UI.WebControls.HiddenField hidLineDetailsDestId;
        
        protected System.Web.UI.WebControls.Button btnFilterConnectionFare;
        
        protected System.Web.UI.WebControls.Button btnFilter;
        
        protected System.Web.UI.WebControls.Button btnClearFilter;
        
        protected System.Web.UI.WebControls.Repeater rptFares;

        protected System.Web.UI.WebControls.Button btnInsertFare;

        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
