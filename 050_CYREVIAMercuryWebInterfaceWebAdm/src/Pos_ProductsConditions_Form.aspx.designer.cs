namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{


    public partial class Pos_ProductsConditions_Form
    {

        /// <summary>
        /// litID control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Literal litID;

        /// <summary>
        /// txtID control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtID;

        /// <summary>
        /// litDescription control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Literal litDescription;

        /// <summary>
        /// txtDescription control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtDescription;

        /// <summary>
        /// btnSave control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button btnSave;

        /// <summary>
        /// btnBack control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button btnBack;

        /// <summary>
        /// hidRowEditId control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;

        /// <summary>
        /// lstProducts control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.ListBox lstProducts;

        /// <summary>
        /// btnInsertSelected control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.ImageButton btnInsertSelected;

        /// <summary>
        /// btnInsertAll control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.ImageButton btnInsertAll;

        /// <summary>
        /// btnRemoveAll control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveAll;

        /// <summary>
        /// btnRemoveSelected control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveSelected;

        /// <summary>
        /// lstProductsSelected control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.ListBox lstProductsSelected;

        /// <summary>
        /// divProducts control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divProducts;

        /// <summary>
        /// pnlProducts control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Panel pnlProducts;

        /// <summary>
        /// fdsMainForm control.
        /// </summary>
        /// <remarks>
        /// Gerado automaticamente.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
