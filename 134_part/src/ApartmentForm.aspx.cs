/*
 * Code-behind for a page that creates or edits one apartment record. On the first request
 * Page_Load reads an optional RowEditId from the query string and fills the condominium and
 * freight dropdowns. It then either clears the fields for a new record or loads the stored row
 * into them. Across postbacks the record id is kept only in the hidRowEditId hidden field, because
 * gRowEditId is set anew on each request. Confirming builds a field collection from the inputs and
 * passes it to DataObjects.Apartment.Save, while Cancel returns to ApartmentList.aspx.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

public partial class ApartmentForm : CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BaseSeltefenPage
{
    /// <summary>
    /// Id of the record being edited in this request. It is set from the query string or from a
    /// save result and read by PrepareToUpdate, but it is not kept across postbacks.
    /// </summary>
    int gRowEditId;

    private void LoadComboCondominium()
    {
        var result = new OperationResult();
        var filter = new DataFieldCollection();

        try
        {
            // Only condominiums matching the StatusActive resource value are offered here.
            // ApartmentList passes an empty string for the same argument.
            result = WebAdminExternalInterfaces.Condo.List(LocalInstance.ConnectionInfo, GetLocalResourceObject("StatusActive").ToString());

            if (result.IsValid)
            {
                ddlCondominium.Items.Clear();
                // AppendDataBoundItems keeps the "-1" placeholder added below ahead of the bound
                // rows. Interface_SaveRegister treats "-1" as no choice and leaves the condominium
                // field out.
                ddlCondominium.AppendDataBoundItems = true;
                ddlCondominium.DataTextField = TableDefinitions.CondoTd._CND_DESC.Name;
                ddlCondominium.DataValueField = TableDefinitions.CondoTd._CND_ID.Name;
                ddlCondominium.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlCondominium.DataSource = (DataTable)result.ReturnObject;
                ddlCondominium.DataBind();
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), 0x00);
            }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0x00);
        }
    }

    private void LoadComboFreightage()
    {
        // Values "1" and "0" are what is written to and read back from the freight-enabled column.
        // Index 0 is Enabled, which PrepareToInsert picks as the default.
        ddlFreightage.Items.Clear();
        ddlFreightage.Items.Add(new ListItem(GetLocalResourceObject("Enabled").ToString(), "1"));
        ddlFreightage.Items.Add(new ListItem(GetLocalResourceObject("Disabled").ToString(), "0"));
    }

    private void Interface_LoadPage()
    {
        try
        {
            HasMaskedInput = true;
            LoadHeader();
            // Loading only on the first request keeps user input and dropdown state on postbacks.
            // Refilling here would reset the selections before btnConfirm_Click reads them.
            if (!Page.IsPostBack)
            {
                LoadEditMode();
            }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0x00);
        }
    }

    private void LoadEditMode()
    {
        bool EditMode;
        if ((Request.QueryString["RowEditId"] == null) || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
        {
            EditMode = false;
            // A new record stores "0" in the hidden field, which Interface_SaveRegister reads as
            // not above zero.
            hidRowEditId.Value = new decimal().ToString();
        }
        else
        {
            EditMode = true;
            // A non-numeric RowEditId makes Convert.ToInt32 throw, and the catch in
            // Interface_LoadPage turns that into an alert.
            gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);
            hidRowEditId.Value = gRowEditId.ToString();
        }

        // The dropdowns must be filled before PrepareToUpdate or PrepareToInsert, since both set
        // SelectedValue or SelectedIndex on them.
        LoadComboCondominium();
        LoadComboFreightage();

        if (EditMode)
            PrepareToUpdate(false);
        else
            PrepareToInsert();
    }

    private void PrepareToInsert()
    {
        btnConfirm.Text = this.GetLocalResourceObject("btnConfirm.Insert.Text").ToString();

        txtRGI.Text = string.Empty;
        ddlCondominium.SelectedIndex = 0;
        txtNumber.Text = string.Empty;
        ddlFreightage.SelectedIndex = 0;

        ddlCondominium.Focus();
    }

    /// <summary>
    /// With pAfterInsert true only the button caption changes, because the fields already hold what
    /// was just saved.
    /// </summary>
    private void PrepareToUpdate(bool pAfterInsert)
    {
        btnConfirm.Text = this.GetLocalResourceObject("btnConfirm.Update.Text").ToString();

        OperationResult result;
        DataRow reg;

        if (!pAfterInsert)
        {
            result = DataObjects.Apartment.GetRow(LocalInstance.ConnectionInfo, gRowEditId);
            if (result.IsValid)
            {
                reg = (DataRow)result.ReturnObject;
                if (reg != null)
                {
                    txtRGI.Text = reg[TableDefinitions.ApartmentTd._AP_APARTMENTRGI.Name].ToString();
                    // If the stored condominium is not among the listed items, setting
                    // SelectedValue throws, and the alert then comes from the catch in
                    // Interface_LoadPage.
                    ddlCondominium.SelectedValue = reg [TableDefinitions.ApartmentTd._CND_ID.Name].ToString();
                    txtNumber.Text = reg[TableDefinitions.ApartmentTd._AP_APARTMENTNUMBER.Name].ToString();
                    txtIdentification.Text = reg[TableDefinitions.ApartmentTd._AP_REFERENCENAME.Name].ToString();
                    ddlFreightage.SelectedValue = reg[TableDefinitions.ApartmentTd._AP_FREIGHTENABLED.Name].ToString();

                    ddlCondominium.Focus();
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(this.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), 0x00);
                }
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), 0x00);
            }
        }
    }

    private void Interface_SaveRegister()
    {
        try
        {
            OperationResult result;
            var isInsert = false;
            var tableFields = new DataFieldCollection();
            string strUrl;

            // Blank text boxes and the placeholder are left out of the collection rather than sent
            // as empty values. Text values are upper-cased before saving.
            if (ddlCondominium.SelectedValue != "-1") tableFields.Add(TableDefinitions.ApartmentTd._CND_ID, ddlCondominium.SelectedValue);
            if (txtRGI.Text.Trim() != string.Empty) tableFields.Add(TableDefinitions.ApartmentTd._AP_APARTMENTRGI, txtRGI.Text.ToUpper());
            if (txtNumber.Text.Trim() != string.Empty) tableFields.Add(TableDefinitions.ApartmentTd._AP_APARTMENTNUMBER, txtNumber.Text.ToUpper());
            if (txtIdentification.Text.Trim() != string.Empty) tableFields.Add(TableDefinitions.ApartmentTd._AP_REFERENCENAME, txtIdentification.Text.ToUpper());

            tableFields.Add(TableDefinitions.ApartmentTd._AP_FREIGHTENABLED, ddlFreightage.SelectedValue);

            // A stored id above zero adds AP_ID so that Save acts on that row. isInsert then
            // becomes true, which leads to the redirect below.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                tableFields.Add(TableDefinitions.ApartmentTd._AP_ID, hidRowEditId.Value.DBToDecimal());
                isInsert = true;
            }
            // Audit fields and status are set on every save, so saving through this form also
            // marks the record active.
            tableFields.Add(TableDefinitions.ApartmentTd._AP_REGDATE, DateTime.Now);
            tableFields.Add(TableDefinitions.ApartmentTd._AP_REGUSER, base.SessionUser.TruncName);
            tableFields.Add(TableDefinitions.ApartmentTd._AP_STATUS, RegStatus.Active.ToString());
            tableFields.Add(TableDefinitions.ApartmentTd._FL_UPDONLYSTATUS, "0");//flag que indica que não é para atualizar somente o status

            result = DataObjects.Apartment.Save(LocalInstance.ConnectionInfo, tableFields);

            if (result.IsValid)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(result.GetOperationMessages(), 0x01);

                // Example: editing id 12 and saving redirects to the list. Saving a new record
                // instead keeps the user on the form, holding the id that Save returned.
                if (isInsert)
                {
                    strUrl = ((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/Apartment/ApartmentList.aspx";
                    Response.Redirect(strUrl);
                }
                else
                {
                    // Storing the returned id in the hidden field makes the next confirm on this
                    // page update that record instead of adding another.
                    hidRowEditId.Value = result.ReturnObject.ToString();
                    gRowEditId = Convert.ToInt32(result.ReturnObject);
                    PrepareToUpdate(true);
                }
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), 0x00);
            }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0x00);
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Interface_LoadPage();
    }

    protected void btnConfirm_Click(object sender, EventArgs e)
    {
        this.Interface_SaveRegister();
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        string url = ((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/Apartment/ApartmentList.aspx";
        Response.Redirect(url);
    }
}
