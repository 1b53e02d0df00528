namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    
    public partial class Pos_Products_List {
        
        /// <summary>
        /// btnInsertPosProduct control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnInsertPosProduct;
        
        /// <summary>
        /// txtID control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtID;
        
        /// <summary>
        /// ddlStatus control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        
        /// <summary>
        /// txtDescription control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        
        /// <summary>
        /// btnFilter control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnFilter;
        
        /// <summary>
        /// grdPos_Products control.
        /// </summary>
        protected global::System.Web.UI.WebControls.GridView grdPos_Products;
        
        /// <summary>
        /// Wuc_Paginacao control.
        /// </summary>
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao;
        
        /// <summary>
        /// fdsFilterArea control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
