namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    
    public partial class Pos_ReceiptText_Form {
        
        /// <summary>
        /// txtID control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtID;
        
        /// <summary>
        /// ddlStatus control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        
        /// <summary>
        /// txtText control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtText;
        
        /// <summary>
        /// rblHeaderFooterFlag control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButtonList rblHeaderFooterFlag;
        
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
