namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    
    /// <summary>
    /// Classe frmDetailsReport.
    /// </summary>
    public partial class frmDetailsReport {
        
        /// <summary>
        /// Controle litFiltersTitle.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Literal litFiltersTitle;
        
        /// <summary>
        /// Controle litFiltersContent.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Literal litFiltersContent;
        
        /// <summary>
        /// Controle DivHeader.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivHeader;
        
        /// <summary>
        /// Controle litEmailsTitle.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Literal litEmailsTitle;
        
        /// <summary>
        /// Controle litEmailsContent.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Literal litEmailsContent;
        
        /// <summary>
        /// Controle DivDest.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivDest;
        
        /// <summary>
        /// Controle litErrorGridTitle.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Literal litErrorGridTitle;
        
        /// <summary>
        /// Controle gvErrors.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.WebControls.GridView gvErrors;
        
        /// <summary>
        /// Controle DivErrors.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivErrors;
        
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
