// Control fields of ApartmentForm (no designer file came with the page): the controls its code-behind uses.
public partial class ApartmentForm {
    
    protected global::System.Web.UI.WebControls.Button btnConfirm;

    protected global::System.Web.UI.WebControls.DropDownList ddlCondominium;

    protected global::System.Web.UI.WebControls.DropDownList ddlFreightage;

    protected global::System.Web.UI.WebControls.HiddenField hidRowEditId;

    protected global::System.Web.UI.WebControls.TextBox txtIdentification;

    protected global::System.Web.UI.WebControls.TextBox txtNumber;

    protected global::System.Web.UI.WebControls.TextBox txtRGI;
}
