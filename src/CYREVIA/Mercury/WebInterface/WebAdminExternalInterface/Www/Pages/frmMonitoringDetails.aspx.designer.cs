namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    
    public partial class frmMonitoringDetails {
        
        /// <summary>
        /// hidEditId control.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField hidEditId;
        
        /// <summary>
        /// hidProcessId control.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField hidProcessId;
        
        /// <summary>
        /// pnlGenerationFiles control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnlGenerationFiles;
        
        /// <summary>
        /// pnlGenerationVersion control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnlGenerationVersion;
        
        /// <summary>
        /// litProvider control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal litProvider;
        
        /// <summary>
        /// ddlProviders control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlProviders;
        
        /// <summary>
        /// btnFilter control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnFilter;
        
        /// <summary>
        /// btnClear control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnClear;
        
        /// <summary>
        /// btnBack control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnBack;
        
        /// <summary>
        /// pnlXml control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnlXml;
        
        /// <summary>
        /// pnlDistribution control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnlDistribution;
        
        /// <summary>
        /// fdsFilterArea control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
        
        /// <summary>
        /// litInformationText control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal litInformationText;
        
        /// <summary>
        /// InformationText control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl InformationText;
    }
}
