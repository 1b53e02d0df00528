namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    
    /// <summary>
    /// Classe frmRequestReportList_Async.
    /// </summary>
    public partial class frmRequestReportList_Async {
        
        /// <summary>
        /// Controle gvRequestedReports.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.WebControls.GridView gvRequestedReports;
        
        /// <summary>
        /// Controle DivMain.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivMain;
        
        /// <summary>
        /// Controle form1.
        /// </summary>
        /// <remarks>
        /// Campo gerado automaticamente.
        /// 
        /// Para modificar, mova a declaração do campo do arquivo de designer para o arquivo de códigos.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
