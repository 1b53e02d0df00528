namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Locations_Form
    {
        protected global::System.Web.UI.WebControls.Literal litID;
        protected global::System.Web.UI.WebControls.TextBox txtID;
        protected global::System.Web.UI.WebControls.Literal litStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.Literal litDescription;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.Literal litType;
        protected global::System.Web.UI.WebControls.TextBox txtType;
        protected global::System.Web.UI.WebControls.Literal litLongDescription;
        protected global::System.Web.UI.WebControls.TextBox txtLongDescription;
        protected global::System.Web.UI.WebControls.Literal litLocation;
        protected global::System.Web.UI.WebControls.DropDownList ddlLocation;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected global::System.Web.UI.WebControls.Literal litRelactionProduct;
        protected global::System.Web.UI.WebControls.Literal litAvailable;
        protected global::System.Web.UI.WebControls.Literal litRelated;
        protected global::System.Web.UI.WebControls.ListBox lstProducts;
        protected global::System.Web.UI.WebControls.ImageButton btnInsertSelected;
        protected global::System.Web.UI.WebControls.ImageButton btnInsertAll;
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveAll;
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveSelected;
        protected global::System.Web.UI.WebControls.ListBox lstProductsSelected;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divProducts;
        protected global::System.Web.UI.WebControls.Panel pnlProducts;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
    }
}
