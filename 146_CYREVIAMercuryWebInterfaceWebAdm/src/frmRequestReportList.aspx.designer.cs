namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    
    /// <summary>
    /// Classe frmRequestReportList.
    /// </summary>
    public partial class frmRequestReportList {
        
        /// <summary>
        /// Controle hidExternalSystemId.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidExternalSystemId;
        
        /// <summary>
        /// Controle hidExternalUserId.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidExternalUserId;
        
        /// <summary>
        /// Controle hidIntervalRefresh.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidIntervalRefresh;
        
        /// <summary>
        /// Controle DivGrid.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivGrid;
        
        /// <summary>
        /// Controle ddlQtdRecord.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlQtdRecord;
        
        /// <summary>
        /// Controle fdsFilterArea.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
    }
}
