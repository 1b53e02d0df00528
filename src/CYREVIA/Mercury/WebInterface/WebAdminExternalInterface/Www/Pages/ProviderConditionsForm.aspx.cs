/*
 * Code-behind for an ASP.NET Web Forms page that creates or edits one provider-condition record
 * for the software named in the "Software" query string. On each load, GetSoftware looks up that
 * software's id and stores it in hidSoftwareId. On the first request, the page fills two
 * drop-downs for SaudeFacil, sets the heading and chooses insert or update from the "RowEditId"
 * query string. Saving collects the form into a DataFieldCollection and calls
 * ProviderConditions.Save. The page object is recreated on every request, so gSoftware and
 * gRowEditId are rebuilt each time; the hidden fields carry the record and software ids across
 * postbacks. GetSoftware must run before any code that calls gSoftware.Contains.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using System.Data;
using DataObjectsTd = CYREVIA.Mercury.DataObjects.DataObjectsTd;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProviderConditionsForm : BaseSeltefenPage
    {
        /// <summary>
        /// Id of the record being edited, parsed from "RowEditId" or set from the id that Save
        /// returns; it lives only for the current request.
        /// </summary>
        private int gRowEditId;
        /// <summary>
        /// Raw "Software" query-string value. The checks against it use Contains, so they are
        /// substring matches, not equality.
        /// </summary>
        private string gSoftware;

        #region "Global Declarations"

        /// <summary>
        /// Profile that will be used in the Page (Autentication).
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            // Casts the request's profile to the default profile type so the page can read it with
            // that type.
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// The <see cref="HttpApplication"/> instance for the current request.
        /// </summary>
        /// <returns> The <see cref="HttpApplication"/> instance for the current request.</returns>
        /// <remarks>
        /// The <see cref="P:System.Web.HttpContext.ApplicationInstance"/> property
        /// is a convenient way to access the current
        /// <see cref="HttpApplication"/> instance from a child control through the
        /// <see cref="HttpContext" /> class, including <see cref="HttpContext.Current" />.
        /// </remarks>
        protected new HttpApplication ApplicationInstance
        {
            get { return base.Context.ApplicationInstance; }
        }

        #endregion

        /// <summary>
        /// Carrega a página e seus respectivos componentes.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {

                // Check Page attributes.
                HasGrid = true;
                HasMaskedInput = true;

                // Control's Initialize
                LoadHeader();

                // Runs on postbacks as well, so gSoftware and hidSoftwareId are refreshed before
                // btnSave_Click uses them in Interface_SaveRegister.
                GetSoftware();

                // Lists and field values load only on the first request, so a postback does not
                // reset what the user typed or selected.
                if (!Page.IsPostBack)
                {

                    // Only SaudeFacil gets the interval-type and payment-mode lists. They must be
                    // bound before LoadEditMode, because PrepareToUpdate selects values from them.
                    if (gSoftware.Contains(CYREVIA.Mercury.Library.Class.Softwares.Software_SF_COD.SaudeFacil.ToString()))
                    {
                        LoadComboProviderConditionsIntervalType();
                        LoadComboProviderConditionsPaymentMode();
                    }

                    ChangeResourceH3();

                    // Runs last, after the lists are bound and the heading is set.
                    LoadEditMode();

                }

            }
            catch (Exception ex)
            {
                // Any exception during loading is shown to the user as an error alert instead of
                // failing the request.
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Fill H3 label according to the current software.
        /// </summary>
        private void ChangeResourceH3()
        {
            // Uses the "PageH3" resource for SaudeFacil and "PageH3Corporate" for every other
            // software value.
            if (gSoftware.Contains(CYREVIA.Mercury.Library.Class.Softwares.Software_SF_COD.SaudeFacil.ToString()))
                MasterPage.PageH3 = this.GetLocalResourceObject("PageH3").ToString();
            else
                MasterPage.PageH3 = this.GetLocalResourceObject("PageH3Corporate").ToString();
        }

        /// <summary>
        /// Carrega o tipo de intervalos de regra de carência (Mercury Financeiro)
        /// </summary>
        private void LoadComboProviderConditionsIntervalType()
        {
            try
            {
                //Clear any exist Items in DropDownList.
                ddlIntervalType.Items.Clear();
                // Makes the list and its label visible, since only SaudeFacil uses them.
                ddlIntervalType.Visible = true;
                litIntervalType.Visible = true;

                // Set needed config's at the DropDownList routine operation.
                ddlIntervalType.AppendDataBoundItems = true;
                // Binds the display text and the value to the description and id columns of the
                // interval-type table.
                ddlIntervalType.DataTextField = DataObjectsTd.ProviderConditionsIntervalTypeTd._PCIT_DESCRIPTION.Name;
                ddlIntervalType.DataValueField = DataObjectsTd.ProviderConditionsIntervalTypeTd._PCIT_ID.Name;
                // The "-1" prompt item marks "nothing chosen". AppendDataBoundItems keeps it at
                // index 0 when DataBind appends the rows, and Interface_SaveRegister skips any
                // list still set to "-1".
                ddlIntervalType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1")); // Set Select Item.

                //Call Method to fill ComboBox.
                DataFieldCollection DataFilter = new DataFieldCollection();
                // The filter is empty, so the list holds whatever rows List returns for it.
                OperationResult operationResult = DataObjects.DataObjects.ProviderConditionsIntervalType.List(LocalInstance.ConnectionInfo, DataFilter);
                if (operationResult.IsValid)
                {
                    ddlIntervalType.DataSource = (DataTable)operationResult.ReturnObject;
                    ddlIntervalType.DataBind();
                }
                else
                {
                    // On a failed query, the list keeps only the prompt item and the error
                    // messages are shown.
                    MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }

            }
            catch (Exception ex)
            {

                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }

        }

        /// <summary>
        /// Carrega o tipo de utilização da cobertura (Mercury Financeiro)
        /// </summary>
        private void LoadComboProviderConditionsPaymentMode()
        {
            try
            {
                //Clear any exist Items in DropDownList.
                ddlTypeOfCollection.Items.Clear();
                ddlTypeOfCollection.Visible = true;
                // Hides the label here; on the insert path, PrepareToInsert makes it visible again
                // for SaudeFacil.
                litTypeOfCollection.Visible = false;

                // Set needed config's at the DropDownList routine operation.
                ddlTypeOfCollection.AppendDataBoundItems = true;
                ddlTypeOfCollection.DataTextField = DataObjectsTd.ProviderConditionsPaymentModeTd._PCPM_DESCRIPTION.Name;
                ddlTypeOfCollection.DataValueField = DataObjectsTd.ProviderConditionsPaymentModeTd._PCPM_ID.Name;
                // Same "-1" prompt convention as the interval-type list.
                ddlTypeOfCollection.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1")); // Set Select Item.

                //Call Method to fill ComboBox.
                DataFieldCollection DataFilter = new DataFieldCollection();
                OperationResult operationResult = DataObjects.DataObjects.ProviderConditionsPaymentMode.List(LocalInstance.ConnectionInfo, DataFilter);
                if (operationResult.IsValid)
                {
                    ddlTypeOfCollection.DataSource = (DataTable)operationResult.ReturnObject;
                    ddlTypeOfCollection.DataBind();
                }
                else
                {
                    MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }

            }
            catch (Exception ex)
            {

                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }

        }

        /// <summary>
        /// Loads Edit mode (New or Update Insert)
        /// </summary>
        private void LoadEditMode()
        {
            try
            {
                bool loadUpdate;

                // A missing or empty "RowEditId" means a new record; any other value is parsed as
                // the id to edit.
                if ((Request.QueryString["RowEditId"] == null) || (string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString())))
                {
                    loadUpdate = false;
                    // "0" in the hidden field is what later makes Interface_SaveRegister treat the
                    // save as an insert.
                    hidRowEditId.Value = ((decimal)0).ToString();
                }
                else
                {
                    loadUpdate = true;
                    // A non-numeric RowEditId makes Convert.ToInt32 throw, and the catch below
                    // shows it as an alert.
                    gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);
                    // Copied into the hidden field so the id survives the postback that btnSave
                    // triggers.
                    hidRowEditId.Value = gRowEditId.ToString();
                }

                if (loadUpdate) // Many actions.
                {
                    PrepareToUpdate(false);
                }
                else // Only once action.
                {
                    PrepareToInsert();
                }

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Prepares to insert new operation.
        /// </summary>
        private void PrepareToInsert()
        {
            try
            {

                //Set Button action's to Insert.
                btnSave.Text = GetLocalResourceObject("btnSave.Text").ToString();

                // Set fields to incializy them.
                txtID.Text = string.Empty;
                txtDescription.Text = string.Empty;
                txtPriority.Text = string.Empty;

                // Shows both lists and resets them to index 0, the "-1" prompt item, so a new
                // record starts with no interval type or payment mode.
                if (gSoftware.Contains(CYREVIA.Mercury.Library.Class.Softwares.Software_SF_COD.SaudeFacil.ToString()))
                {
                    litTypeOfCollection.Visible = true;
                    litIntervalType.Visible = true;
                    ddlIntervalType.Visible = true;
                    ddlTypeOfCollection.Visible = true;

                    ddlIntervalType.SelectedIndex = 0;
                    ddlTypeOfCollection.SelectedIndex = 0;
                }



                txtDescription.Focus();

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Prepares to update operation.
        /// </summary>
        /// <param name="pAfterInsert">If true, print only edition text label.</param>
        private void PrepareToUpdate(bool pAfterInsert)
        {
            // Re-reads the software value from the query string before the update work starts.
            if (!String.IsNullOrEmpty(Request.QueryString["Software"]))
            {
                gSoftware = Request.QueryString["Software"];
            }

            try
            {

                //Set Button action's to  Update.
                btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

                // After an insert, the form already shows the user's values, so only the new id
                // from the hidden field is displayed; no reload from the database is needed.
                if (pAfterInsert)
                {
                    txtID.Text = hidRowEditId.Value.ToString();

                    txtDescription.Focus();
                }
                else
                {

                    // Refreshes hidSoftwareId; the filter below needs it as a number.
                    GetSoftware();

                    //Call Method to load the register.
                    DataFieldCollection DataFilter = new DataFieldCollection();
                    // Filters by record id and software id, so a record that belongs to another
                    // software is treated as not found.
                    DataFilter.Add(DataObjectsTd.ProviderConditionsTd._PC_ID, gRowEditId);
                    // An empty hidSoftwareId makes Convert.ToInt32 throw, which ends in the
                    // catch-block alert.
                    DataFilter.Add(DataObjectsTd.ProviderConditionsTd._SF_ID, Convert.ToInt32(hidSoftwareId.Value));

                    OperationResult operationResult = DataObjects.DataObjects.ProviderConditions.List(LocalInstance.ConnectionInfo, DataFilter);
                    if (operationResult.IsValid)
                    {
                        DataTable dt = (DataTable)operationResult.ReturnObject;

                        // This line test if current register exist in database.
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // Only the first returned row is used to fill the form.
                            txtID.Text = dt.Rows[0][DataObjectsTd.ProviderConditionsTd._PC_ID.Name].ToString();
                            txtDescription.Text = dt.Rows[0][DataObjectsTd.ProviderConditionsTd._PC_DESCRIPTION.Name].ToString();
                            txtPriority.Text = dt.Rows[0][DataObjectsTd.ProviderConditionsTd._PC_PRIORITY.Name].ToString();
                            // Assigning SelectedValue picks the list item whose value equals the
                            // stored id.
                            ddlIntervalType.SelectedValue = dt.Rows[0][DataObjectsTd.ProviderConditionsTd._PCIT_ID.Name].ToString();
                            ddlIntervalType.Enabled = true;
                            ddlTypeOfCollection.SelectedValue = dt.Rows[0][DataObjectsTd.ProviderConditionsTd._PCPM_ID.Name].ToString();
                            ddlTypeOfCollection.Enabled = true;

                            txtDescription.Focus();
                        }
                        else
                        {
                            // Neither the query nor an exception failed, but no row matched the id
                            // and software filter.
                            MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Error);
                        }
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                    }
                }

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Save operation.
        /// </summary>
        private void Interface_SaveRegister()
        {
            try
            {
                OperationResult operationResult;
                // Set to true only on the update path (hidden id above zero); a true value makes a
                // successful save redirect back to the list page.
                bool bNew = false;

                DataFieldCollection dataFieldCollection = new DataFieldCollection();

                // Blank or whitespace-only input is not sent at all. Non-blank text is sent
                // untrimmed.
                if (!string.IsNullOrEmpty(txtDescription.Text.Trim()))
                {
                    dataFieldCollection.Add(DataObjectsTd.ProviderConditionsTd._PC_DESCRIPTION, txtDescription.Text);
                }
                if (!string.IsNullOrEmpty(txtPriority.Text.Trim()))
                {
                    dataFieldCollection.Add(DataObjectsTd.ProviderConditionsTd._PC_PRIORITY, txtPriority.Text);
                }
                // For SaudeFacil, a list still on "-1" is left out of the collection, so no value
                // is sent for that column.
                if (gSoftware.Contains(CYREVIA.Mercury.Library.Class.Softwares.Software_SF_COD.SaudeFacil.ToString()))
                {
                    if (ddlIntervalType.SelectedValue != "-1")
                    {
                        dataFieldCollection.Add(DataObjectsTd.ProviderConditionsTd._PCIT_ID, ddlIntervalType.SelectedValue);
                    }
                    if (ddlTypeOfCollection.SelectedValue != "-1")
                    {
                        dataFieldCollection.Add(DataObjectsTd.ProviderConditionsTd._PCPM_ID, ddlTypeOfCollection.SelectedValue);
                    }
                }
                else
                {
                    // Every other software value sends both foreign keys explicitly as DBNull.
                    dataFieldCollection.Add(DataObjectsTd.ProviderConditionsTd._PCIT_ID, DBNull.Value);
                    dataFieldCollection.Add(DataObjectsTd.ProviderConditionsTd._PCPM_ID, DBNull.Value);
                }

                // Every save carries the software id that GetSoftware looked up.
                dataFieldCollection.Add(DataObjectsTd.ProviderConditionsTd._SF_ID, Convert.ToInt32(hidSoftwareId.Value));

                // A hidden value above zero means an existing record. Example: "0", set by
                // LoadEditMode for a new record, skips this block; "15" adds PC_ID 15 so Save
                // updates that row.
                if (hidRowEditId.Value.DBToDecimal() > 0) // Do Update
                {
                    dataFieldCollection.Add(DataObjectsTd.ProviderConditionsTd._PC_ID, hidRowEditId.Value.DBToDecimal());
                    bNew = true;
                }

                // Each save writes the record as Active, stamps it with the server's current local
                // time and the trimmed session user name, and sets the two flag columns to 1 and
                // 0.
                dataFieldCollection.Add(DataObjectsTd.ProviderConditionsTd._PC_STATUS, RegStatus.Active.ToString());
                dataFieldCollection.Add(DataObjectsTd.ProviderConditionsTd._PC_REGDATE, DateTime.Now);
                dataFieldCollection.Add(DataObjectsTd.ProviderConditionsTd._PC_REGUSER, SessionUser.TruncName.Trim());
                dataFieldCollection.Add(DataObjectsTd.ProviderConditionsTd._PC_UPDATEABLE, 1);
                dataFieldCollection.Add(DataObjectsTd.ProviderConditionsTd._FL_UPDONLYSTATUS, 0);

                // Calls routine that saves the register.
                operationResult = DataObjects.DataObjects.ProviderConditions.Save(LocalInstance.ConnectionInfo, dataFieldCollection);
                if (operationResult.IsValid)
                {
                    // Shows the operation messages before the branch below redirects or switches
                    // the form to update mode.
                    MasterPage.JavaScriptAlert(operationResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);


                    // Do rebind operation.
                    if (bNew)
                    {
                        // The same "Software" value is passed back so the list page opens for the
                        // same software.
                        string redirectUrl = MasterPage.BaseURL + "Seltefen/Admin/ProviderConditions/ProviderConditionsList.aspx?" + "Software=" + gSoftware;
                        Response.Redirect(redirectUrl);
                    }
                    else
                    {
                        // Save's return object holds the new record id. Storing it makes the next
                        // click take the update path: the hidden id is above zero, so that save
                        // redirects to the list.
                        hidRowEditId.Value = operationResult.ReturnObject.ToString();
                        gRowEditId = Convert.ToInt32(operationResult.ReturnObject);

                        // Re-sets the heading and switches the button and the ID box to update
                        // mode without reloading the record.
                        ChangeResourceH3();

                        PrepareToUpdate(true);
                    }

                }
                else
                {
                    // On failure, the form stays as it is with the error shown, so the user can
                    // correct the input and save again.
                    MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Método responsável em carregar a página.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Each request, first or postback, goes through Interface_LoadPage.
            Interface_LoadPage();
        }

        /// <summary>
        /// Método responsável em salvar o registro.
        /// </summary>
        /// <param name="sender">Objeto que disparou o método.</param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        /// Método para sair da página e ir para a tela de consulta.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns to the list page, passing the current software value.
                string redirectUrl = MasterPage.BaseURL + "Seltefen/Admin/ProviderConditions/ProviderConditionsList.aspx?" + "Software=" + gSoftware;
                Response.Redirect(redirectUrl);
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Get software
        /// </summary>
        private void GetSoftware()
        {
            // Does nothing if "Software" is missing or empty; gSoftware and hidSoftwareId then
            // keep their current values.
            if (!String.IsNullOrEmpty(Request.QueryString["Software"]))
            {
                gSoftware = Request.QueryString["Software"];

                DataFieldCollection dataFieldCollection = new DataFieldCollection();

                // CorporateFacil is checked first, so a value that contains both codes filters by
                // CorporateFacil. If neither matches, the filter stays empty and the first row
                // returned is used.
                if (gSoftware.Contains(CYREVIA.Mercury.Library.Class.Softwares.Software_SF_COD.CorporateFacil.ToString()))
                {
                    dataFieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.SoftwaresTd._SF_COD, CYREVIA.Mercury.Library.Class.Softwares.Software_SF_COD.CorporateFacil.ToString());
                }
                else if (gSoftware.Contains(CYREVIA.Mercury.Library.Class.Softwares.Software_SF_COD.SaudeFacil.ToString()))
                {
                    dataFieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.SoftwaresTd._SF_COD, CYREVIA.Mercury.Library.Class.Softwares.Software_SF_COD.SaudeFacil.ToString());
                }

                OperationResult operationResult = CYREVIA.Mercury.DataObjects.Softwares.List(dataFieldCollection, LocalInstance.ConnectionInfo);
                if (operationResult.IsValid)
                {
                    DataTable table = (DataTable)operationResult.ReturnObject;

                    if (table!= null && table.Rows.Count > 0)
                    {
                        // The first column of the first matching row is stored as the software id.
                        // If no row comes back, the hidden field keeps its previous value.
                        hidSoftwareId.Value = table.Rows[0].ItemArray[0].ToString();
                    } 
                }
            }
        }
    }
}
