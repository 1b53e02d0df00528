// Control fields of ApartmentList (no designer file came with the page): the controls its code-behind uses.
public partial class ApartmentList {
    
    protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

    protected global::System.Web.UI.WebControls.DropDownList ddlCondominium;

    protected global::System.Web.UI.WebControls.DropDownList ddlFreightage;

    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

    protected global::System.Web.UI.WebControls.GridView grdApartment;

    protected global::System.Web.UI.WebControls.TextBox txtIdentification;

    protected global::System.Web.UI.WebControls.TextBox txtNumber;

    protected global::System.Web.UI.WebControls.TextBox txtRGI;
}
