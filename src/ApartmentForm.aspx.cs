/*
 * Creates or edits one apartment record. On the first request, a non-empty RowEditId query value
 * selects update mode; otherwise the page is in insert mode. The combos are filled before either
 * mode runs, so update mode can select stored values in them. The record id is carried across
 * postbacks in the hidden field hidRowEditId. On confirm, the form values go into a
 * DataFieldCollection and then to Apartment.Save. Saving an existing id redirects to the list
 * page, while a new insert keeps the returned id and switches the page to update mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

using CYREVIA.Mercury.DataObjects;

using System.Data.SqlClient;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

public partial class ApartmentForm : BaseSeltefenPage
{
    #region "Variables"
    /// <summary>
    /// Holds the record id for the current request only. It is set from the query string in
    /// LoadEditMode or from the new id after an insert. On later postbacks the id is read from
    /// hidRowEditId instead.
    /// </summary>
    private int gRowEditId;
    
    #region PROPERTIES
    /// <summary>
    /// Get the user definition for session
    /// </summary>
    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }
    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    #endregion
    public ApartmentForm()
    {
    }
    #endregion

    #region "Methods"

    #region Auxiliaries

    /// <summary>
    /// Load combo "Condominium" 
    /// </summary>
    private void LoadComboCondominium()
    {
        //**************************************************
        OperationResult operationResult = new OperationResult();
        DataFieldCollection dataFieldCollection = new DataFieldCollection();
        //**************************************************

        try
        {
            // The status text from the local resource "StatusActive" is passed as the filter,
            // whereas the list page passes an empty string.
            operationResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Condo.List(LocalInstance.ConnectionInfo, GetLocalResourceObject("StatusActive").ToString());

            if (operationResult.IsValid)
            {
                ddlCondominium.Items.Clear();
                // Clearing first keeps repeated calls from duplicating entries.
                // AppendDataBoundItems lets DataBind add the rows after the manual placeholder
                // instead of replacing it.
                ddlCondominium.AppendDataBoundItems = true;
                ddlCondominium.DataTextField = TableDefinitions.CondoTd._CND_DESC.Name;
                ddlCondominium.DataValueField = TableDefinitions.CondoTd._CND_ID.Name;
                // Interface_SaveRegister treats this "-1" placeholder as no condominium chosen and
                // leaves CND_ID out of the save.
                ddlCondominium.Items.Add(new ListItem((string)GetLocalResourceObject("SelectItemDropDownList"), "-1"));
                ddlCondominium.DataSource = ((DataTable)operationResult.ReturnObject);
                ddlCondominium.DataBind();
            }
            else
            {
                // On failure the combo is left as it was, and the errors are shown as a browser
                // alert.
                MasterPage.JavaScriptAlert(operationResult.GetErrorMessages());
            }
        }
        catch (Exception ex)
        {
            MasterPage.JavaScriptAlert(ex.Message);
        }
    }

    /// <summary>
    /// Load combo "Freightage" 
    /// </summary>
    private void LoadComboFreightage()
    {
        // The values "1" and "0" are what PrepareToUpdate matches against the stored
        // AP_FREIGHTENABLED value through SelectedValue.
        ddlFreightage.Items.Clear();
        ddlFreightage.Items.Add(new ListItem((string)GetLocalResourceObject("Enabled"), "1"));
        ddlFreightage.Items.Add(new ListItem((string)GetLocalResourceObject("Disabled"), "0"));
    }

    /// <summary>
    /// This method load the content of page
    /// </summary>
    private void Interface_LoadPage()
    {
        try
        {
            // The flags and LoadHeader run on every request, postbacks included. Only the data
            // loading is limited to the first request, because view state keeps the control values
            // afterwards.
            this.HasMaskedInput = true;
            this.LoadHeader();

            if (!Page.IsPostBack)
            {
                LoadEditMode();

            }
        }
        catch (Exception ex)
        {
            MasterPage.JavaScriptAlert(ex.Message);
        }
    }

    /// <summary>
    /// Load the page in edit mode (update, delete)
    /// </summary>
    private void LoadEditMode()
    {
        // For example, ?RowEditId=42 gives gRowEditId 42, hidRowEditId "42" and update mode, while
        // a missing or empty value stores "0" for insert mode. A non-numeric value makes
        // Convert.ToInt32 throw; the catch in Interface_LoadPage shows that as an alert.
        bool feedRegister = false;

        //**************************************************
        if (Request.QueryString["RowEditId"] == null ||
            String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
        {
            feedRegister = false;
            hidRowEditId.Value = 0.ToString();
        }
        else
        {
            feedRegister = true;
            gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);
            hidRowEditId.Value = gRowEditId.ToString();
        }

        //**************************************************
        LoadComboCondominium();
        // Both combos must be loaded before PrepareToUpdate, which sets SelectedValue on them.
        LoadComboFreightage();

        //**************************************************
        if (feedRegister)
        {
            // Passing false makes PrepareToUpdate read the row from the database rather than only
            // relabel the button.
            PrepareToUpdate(false);
        }
        else
        {
            PrepareToInsert();
        }
    }

    /// <summary>
    /// Prepara os parametros da tela para realizar o processo de insert.
    /// </summary>
    private void PrepareToInsert()
    {
        //**************************************************
        btnConfirm.Text = GetLocalResourceObject("btnConfirm.Insert.Text").ToString();
        txtRGI.Text = String.Empty;
        // Index 0 is the "-1" placeholder for condominium and "Enabled" ("1") for freightage.
        ddlCondominium.SelectedIndex = 0;
        txtNumber.Text = String.Empty;
        ddlFreightage.SelectedIndex = 0;
        ddlCondominium.Focus();
    }

    /// <summary>
    /// Faz a recuperação e exibição das informações do registro informado.
    /// Caso o paramentro pAfterInsert seja verdadeiro, apenas altera o botão para update (após o insert, para não perder referencia).
    /// </summary>
    /// <param name="pAfterInsert"></param>
    private void PrepareToUpdate(bool pAfterInsert)
    {
        //**************************************************
        btnConfirm.Text = GetLocalResourceObject("btnConfirm.Update.Text").ToString();

        //**************************************************
        if (!pAfterInsert)
        {
            //**************************************************
            OperationResult operationResult = CYREVIA.Mercury.DataObjects.DataObjects.Apartment.GetRow(LocalInstance.ConnectionInfo, gRowEditId);

            //**************************************************
            if (operationResult.IsValid)
            {
                // This code runs only when pAfterInsert is false; after an insert the fields
                // already hold the saved values, so only the button text changes. ReturnObject is
                // expected to be a DataRow, and null means no row has that id.
                DataRow dataRow = (DataRow)operationResult.ReturnObject;

                if (dataRow != null)
                {
                    //**************************************************
                    txtRGI.Text = dataRow[TableDefinitions.ApartmentTd._AP_APARTMENTRGI.Name].ToString();
                    ddlCondominium.SelectedValue = dataRow[TableDefinitions.ApartmentTd._CND_ID.Name].ToString();
                    txtNumber.Text = dataRow[TableDefinitions.ApartmentTd._AP_APARTMENTNUMBER.Name].ToString();
                    txtIdentification.Text = dataRow[TableDefinitions.ApartmentTd._AP_REFERENCENAME.Name].ToString();
                    ddlFreightage.SelectedValue = dataRow[TableDefinitions.ApartmentTd._AP_FREIGHTENABLED.Name].ToString();
                    ddlCondominium.Focus();
                }
                else
                {
                    // A missing row leaves the fields empty and the button still labelled for
                    // update.
                    MasterPage.JavaScriptAlert((string)GetLocalResourceObject("REGISTER_NON_EXISTS"));
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(operationResult.GetErrorMessages());
            }
        }
    }

    /// <summary>
    /// Adds optional fields only when they have content, upper-cases text, and always sends the
    /// freightage value plus the audit and status fields. For example, hidRowEditId "0" leads to an
    /// insert, while "42" adds AP_ID 42 and leads to an update. Any exception is shown as an alert.
    /// </summary>
    private void Interface_SaveRegister()
    {
        try
        {
            //**************************************************
            OperationResult operationResult;
            bool canUpdate = false;
            DataFieldCollection dataFieldCollection = new DataFieldCollection();

            //**************************************************
            if (ddlCondominium.SelectedValue != "-1")
            {
                dataFieldCollection.Add(TableDefinitions.ApartmentTd._CND_ID, ddlCondominium.SelectedValue);
            }

            // Trim is used only to test for emptiness, so " ab " is stored as " AB ".
            if (txtRGI.Text.Trim() != String.Empty)
            {
                dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_APARTMENTRGI, txtRGI.Text.ToUpper());
            }

            if (txtNumber.Text.Trim() != String.Empty)
            {
                dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_APARTMENTNUMBER, txtNumber.Text.ToUpper());
            }

            if (txtIdentification.Text.Trim() != String.Empty)
            {
                dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_REFERENCENAME, txtIdentification.Text.ToUpper());
            }

            // This field is always sent, because the freightage combo has no placeholder entry.
            dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_FREIGHTENABLED, ddlFreightage.SelectedValue);

            //**************************************************
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                // An id greater than zero in the hidden field is what turns this save into an
                // update.
                dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_ID, hidRowEditId.Value.DBToDecimal());
                canUpdate = true;
            }

            // Inserts and updates both stamp the date and user and force the status to Active.
            // FL_UPDONLYSTATUS "0" marks a full save, while the list page's status toggle sends
            // "1".
            dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_REGDATE, DateTime.Now);
            dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_REGUSER, SessionUser.TruncName);
            dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_STATUS, CYREVIA.Mercury.DataObjects.RegStatus.Active.ToString());
            dataFieldCollection.Add(TableDefinitions.ApartmentTd._FL_UPDONLYSTATUS, "0");

            //**************************************************
            operationResult = CYREVIA.Mercury.DataObjects.DataObjects.Apartment.Save(LocalInstance.ConnectionInfo, dataFieldCollection);

            //**************************************************
            if (operationResult.IsValid)
            {
                //**************************************************
                MasterPage.JavaScriptAlert(operationResult.GetOperationMessages(), 1);

                //**************************************************
                if (canUpdate)
                {
                    // After an update, control returns to the list page.
                    Response.Redirect(MasterPage.BaseURL + "Seltefen/Admin/Apartment/ApartmentList.aspx");
                }
                else
                {
                    // After an insert, ReturnObject holds the new id. Storing it here makes the
                    // next confirm update this record instead of inserting a second one.
                    hidRowEditId.Value = operationResult.ReturnObject.ToString();
                    gRowEditId = Convert.ToInt32(operationResult.ReturnObject);
                    this.PrepareToUpdate(true);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(operationResult.GetErrorMessages());
            }
        }
        catch (Exception ex)
        {
            MasterPage.JavaScriptAlert(ex.Message);
        }
    }

    #endregion

    #endregion

    #region "Events"

    /// <summary>
    /// Event ocurrs when page is loaded 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // All page setup goes through Interface_LoadPage.
        Interface_LoadPage();
    }

    /// <summary>
    /// Btn Confirm Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnConfirm_Click(object sender, EventArgs e)
    {
        // Saving is triggered only by this button.
        Interface_SaveRegister();
    }

    /// <summary>
    /// Btn Cancel Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Cancel leaves without saving, and unsaved changes are dropped.
        Response.Redirect(MasterPage.BaseURL + "Seltefen/Admin/Apartment/ApartmentList.aspx");
    }

    #endregion
}
