 #pragma warning disable 1591

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    
    
    /// <summary>
    /// Classe ValidatorSysXDisplaysMTForm.
    /// </summary>
    /// <remarks>
    /// Classe gerada automaticamente. NÃO EDITAR.
    /// </remarks>
    public partial class ValidatorSysXDisplaysMTForm : global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BaseSeltefenPage, global::System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// Controle hidVsDm.
        /// </summary>
        /// <remarks>
        /// Campo auto-gerado.
        /// Para modificar, mova a declaração de campo do seu arquivo designer para o arquivo code-behind.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidVsDm;
        
        /// <summary>
        /// Controle tabMain.
        /// </summary>
        /// <remarks>
        /// Campo auto-gerado.
        /// Para modificar, mova a declaração de campo do seu arquivo designer para o arquivo code-behind.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlTable tabMain;
        
        /// <summary>
        /// Controle btnSave.
        /// </summary>
        /// <remarks>
        /// Campo auto-gerado.
        /// Para modificar, mova a declaração de campo do seu arquivo designer para o arquivo code-behind.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button btnSave;
        
        /// <summary>
        /// Controle fdsMainForm.
        /// </summary>
        /// <remarks>
        /// Campo auto-gerado.
        /// Para modificar, mova a declaração de campo do seu arquivo designer para o arquivo code-behind.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
        
        /// <summary>
        /// Propriedade Profile.
        /// </summary>
        /// <remarks>
        /// Propriedade com tipo de retorno específico para a página.
        /// </remarks>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            // Casts the context profile to DefaultProfile so page code gets the typed profile; the
            // cast fails if the context holds another profile type.
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Propriedade ApplicationInstance.
        /// </summary>
        /// <remarks>
        /// Propriedade com tipo de retorno específico para a página.
        /// </remarks>
        protected new global::System.Web.HttpApplication ApplicationInstance {
            // Casts to HttpApplication, which every ASP.NET context application instance derives
            // from, so the cast only narrows the declared type.
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
    }
}
