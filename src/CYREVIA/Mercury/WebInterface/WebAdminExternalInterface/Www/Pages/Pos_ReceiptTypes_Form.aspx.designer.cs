namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    
    public partial class Pos_ReceiptTypes_Form {
        
        /// <summary>
        /// litId control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal litId;
        
        /// <summary>
        /// txtID control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtID;
        
        /// <summary>
        /// litStatus control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal litStatus;
        
        /// <summary>
        /// ddlStatus control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        
        /// <summary>
        /// litShortDescription control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal litShortDescription;
        
        /// <summary>
        /// txtShortDescription control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtShortDescription;
        
        /// <summary>
        /// litLongDescription control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal litLongDescription;
        
        /// <summary>
        /// txtLongDescription control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtLongDescription;
        
        /// <summary>
        /// btnSave control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnSave;
        
        /// <summary>
        /// btnBack control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnBack;
        
        /// <summary>
        /// hidRowEditId control.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
        
        /// <summary>
        /// fdsMainForm control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
