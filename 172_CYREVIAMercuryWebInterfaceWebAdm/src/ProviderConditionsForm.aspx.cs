/*
 * Code-behind of an ASP.NET Web Forms page that creates or edits one provider-conditions record
 * for the software named in the query string. Page_Load resolves the software id into a hidden
 * field on every request. On the first request only, it fills the interval-type and payment-mode
 * lists for the View software, sets the page heading and chooses insert or update mode from the
 * RowEditId query value. The save button gathers the form into a DataFieldCollection and saves it,
 * then either redirects to the list page or reloads the form in update mode with the returned id.
 * The hidden fields hidSoftwareId and hidRowEditId carry state between requests, and failures are
 * shown through the master page's JavaScript alert instead of being rethrown.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.Library.Class;
    using WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using Softwares = CYREVIA.Mercury.Library.Class.Softwares;

    public partial class ProviderConditionsForm : BaseSeltefenPage
    {
        #region Properties

        /// <summary>
        /// Hides the inherited Profile with one typed as DefaultProfile, cast from the current
        /// HttpContext's profile; the cast throws InvalidCastException if the configured profile is
        /// of another type.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile => (System.Web.Profile.DefaultProfile)this.Context.Profile;

        /// <summary>
        /// Hides the inherited ApplicationInstance and reads it straight from the current
        /// HttpContext.
        /// </summary>
        protected new System.Web.HttpApplication ApplicationInstance => this.Context.ApplicationInstance;

        #endregion

        #region Interface Methods

        /// <summary>
        /// Grid and masked-input flags, header and software id are set on every request, while the
        /// lists, heading and edit mode are loaded only when the request is not a postback.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.HasMaskedInput = true;
                this.LoadHeader();
                // GetSoftware must run before the Contains checks below, because it sets gSoftware
                // from the query string and stores the software id that PrepareToUpdate and the
                // save filter read from hidSoftwareId.
                this.GetSoftware();

                if (!this.Page.IsPostBack)
                {
                    // Contains is a substring test, so any Software value whose text includes the
                    // View code counts as View; other softwares get no interval-type or
                    // payment-mode lists.
                    if (this.gSoftware.Contains(Softwares.Software_SF_COD.View.ToString()))
                    {
                        this.LoadComboProviderConditionsIntervalType();
                        this.LoadComboProviderConditionsPaymentMode();
                    }

                    ////Tratando recursos das telas para softwares View
                    this.ChangeResourceH3();
                    this.LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Picks the page heading from local resources: PageH3 for the View software,
        /// PageH3Corporate for any other value.
        /// </summary>
        private void ChangeResourceH3()
        {
            if (this.gSoftware.Contains(Softwares.Software_SF_COD.View.ToString()))
            {
                ((BaseMaster)this.MasterPage).PageH3 = base.GetLocalResourceObject("PageH3").ToString();
            }
            else
            {
                ((BaseMaster)this.MasterPage).PageH3 = base.GetLocalResourceObject("PageH3Corporate").ToString();
            }
        }

        /// <summary>
        /// Refills the interval-type list from the database. AppendDataBoundItems keeps the
        /// placeholder item added before DataBind, so the list ends up as the "-1" prompt followed
        /// by one item per row, with text from the description column and value from the id column.
        /// </summary>
        private void LoadComboProviderConditionsIntervalType()
        {
            try
            {
                this.ddlIntervalType.Items.Clear();
                this.ddlIntervalType.Visible = true;
                this.litIntervalType.Visible = true;
                this.ddlIntervalType.AppendDataBoundItems = true;
                this.ddlIntervalType.DataTextField = DataObjectsTd.ProviderConditionsIntervalTypeTd._PCIT_DESCRIPTION.Name;
                this.ddlIntervalType.DataValueField = DataObjectsTd.ProviderConditionsIntervalTypeTd._PCIT_ID.Name;
                // The "-1" value marks that nothing is chosen; Interface_SaveRegister leaves the
                // field out of the save when it sees it.
                this.ddlIntervalType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                // No filter is added to the collection passed here.
                var value = DataObjects.ProviderConditionsIntervalType.List(LocalInstance.ConnectionInfo, new DataFieldCollection());
                // On an invalid result the list keeps only the placeholder and the error messages
                // are shown.
                if (value.IsValid)
                {
                    this.ddlIntervalType.DataSource = (DataTable)value.ReturnObject;
                    this.ddlIntervalType.DataBind();
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(value.GetErrorMessages(), 0);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Same pattern as the interval-type loader, for the payment-mode list; here the label is
        /// hidden while the list is shown, and PrepareToInsert makes the label visible again for
        /// View.
        /// </summary>
        private void LoadComboProviderConditionsPaymentMode()
        {
            try
            {
                this.ddlTypeOfCollection.Items.Clear();
                this.ddlTypeOfCollection.Visible = true;
                this.litTypeOfCollection.Visible = false;
                this.ddlTypeOfCollection.AppendDataBoundItems = true;
                this.ddlTypeOfCollection.DataTextField = DataObjectsTd.ProviderConditionsPaymentModeTd._PCPM_DESCRIPTION.Name;
                this.ddlTypeOfCollection.DataValueField = DataObjectsTd.ProviderConditionsPaymentModeTd._PCPM_ID.Name;
                this.ddlTypeOfCollection.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                var value = DataObjects.ProviderConditionsPaymentMode.List(LocalInstance.ConnectionInfo, new DataFieldCollection());
                if (value.IsValid)
                {
                    this.ddlTypeOfCollection.DataSource = (DataTable)value.ReturnObject;
                    this.ddlTypeOfCollection.DataBind();
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(value.GetErrorMessages(), 0);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Chooses the mode from the RowEditId query value: missing or empty means insert, anything
        /// else means update.
        /// </summary>
        private void LoadEditMode()
        {
            try
            {
                bool isEditing = this.Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(this.Request.QueryString["RowEditId"].ToString());
                if (!isEditing)
                {
                    // Stores "0" so that the save step, which treats only a value above zero as an
                    // existing id, sees a new record.
                    this.hidRowEditId.Value = decimal.Zero.ToString();
                }
                else
                {
                    // Convert.ToInt32 throws a FormatException for non-numeric text, for example
                    // RowEditId=abc; the catch below turns it into an alert and no mode is
                    // prepared.
                    this.gRowEditId = Convert.ToInt32(this.Request.QueryString["RowEditId"]);
                    this.hidRowEditId.Value = this.gRowEditId.ToString();
                }

                if (isEditing)
                {
                    ////Modo alteração de registro
                    this.PrepareToUpdate(false);
                }
                else
                {
                    ////Modo inserção de registro
                    this.PrepareToInsert();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Clears the form for a new record and sets the save caption; for View the two lists and
        /// their labels are shown and reset to the prompt.
        /// </summary>
        private void PrepareToInsert()
        {
            try
            {
                this.btnSave.Text = base.GetLocalResourceObject("btnSave.Text").ToString();
                this.txtID.Text = string.Empty;
                this.txtDescription.Text = string.Empty;
                this.txtPriority.Text = string.Empty;

                if (this.gSoftware.Contains(Softwares.Software_SF_COD.View.ToString()))
                {
                    this.litTypeOfCollection.Visible = true;
                    this.litIntervalType.Visible = true;
                    this.ddlIntervalType.Visible = true;
                    this.ddlTypeOfCollection.Visible = true;
                    // Index 0 is the "-1" placeholder, since both loaders add it before binding
                    // and run earlier in the same request.
                    this.ddlIntervalType.SelectedIndex = 0;
                    this.ddlTypeOfCollection.SelectedIndex = 0;
                }

                this.txtDescription.Focus();
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Prepara para atualização de registro
        /// </summary>
        /// <param name="pAfterInsert">Atualização depois de Inserção = true</param>
        private void PrepareToUpdate(bool pAfterInsert)
        {
            ////Recuperando o SF_COD do software na QueryString
            if (!string.IsNullOrEmpty(this.Request.QueryString["Software"]))
            {
                // Sets gSoftware again from the query string; on the after-save path this is the
                // only refresh here, since GetSoftware is called only in the else branch below.
                this.gSoftware = this.Request.QueryString["Software"];
            }

            try
            {
                this.btnSave.Text = base.GetLocalResourceObject("btnSave.Update.Text").ToString();

                // After a save the form already holds the entered values, so only the ID box is
                // filled from hidRowEditId and no database read is made.
                if (pAfterInsert)
                {
                    this.txtID.Text = this.hidRowEditId.Value.ToString();
                    this.txtDescription.Focus();
                }
                else
                {
                    // GetSoftware refreshes hidSoftwareId, which the filter below converts with
                    // Convert.ToInt32; an empty hidden field throws there and lands in the catch.
                    this.GetSoftware();

                    DataFieldCollection filters = new DataFieldCollection();
                    // The record is looked up by both its id and the software id, so an id stored
                    // under another software returns no rows and shows REGISTER_NON_EXISTS.
                    filters.Add(DataObjectsTd.ProviderConditionsTd._PC_ID, this.gRowEditId);
                    filters.Add(DataObjectsTd.ProviderConditionsTd._SF_ID, Convert.ToInt32(this.hidSoftwareId.Value));
                    var value = DataObjects.ProviderConditions.List(LocalInstance.ConnectionInfo, filters);
                    if (value.IsValid)
                    {
                        DataTable data = (DataTable)value.ReturnObject;
                        if (data != null && data.Rows.Count > 0)
                        {
                            // Only the first row is read; columns are addressed by the names from
                            // the table definitions.
                            this.txtID.Text = data.Rows[0][DataObjectsTd.ProviderConditionsTd._PC_ID.Name].ToString();
                            this.txtDescription.Text = data.Rows[0][DataObjectsTd.ProviderConditionsTd._PC_DESCRIPTION.Name].ToString();
                            this.txtPriority.Text = data.Rows[0][DataObjectsTd.ProviderConditionsTd._PC_PRIORITY.Name].ToString();

                            // SelectedValue has to match an item already in the list; the lists
                            // are loaded for View only, earlier in the same first request.
                            this.ddlIntervalType.SelectedValue = data.Rows[0][DataObjectsTd.ProviderConditionsTd._PCIT_ID.Name].ToString();
                            this.ddlIntervalType.Enabled = true;

                            this.ddlTypeOfCollection.SelectedValue = data.Rows[0][DataObjectsTd.ProviderConditionsTd._PCPM_ID.Name].ToString();
                            this.ddlTypeOfCollection.Enabled = true;

                            this.txtDescription.Focus();
                        }
                        else
                        {
                            ((BaseMaster)this.MasterPage).JavaScriptAlert(base.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), 0);
                        }
                    }
                    else
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(value.GetErrorMessages(), 0);
                    }
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        #endregion

        #region Action Methods

        /// <summary>
        /// Builds one DataFieldCollection from the form and hands it to ProviderConditions.Save;
        /// the collection carries _PC_ID only when hidRowEditId holds a positive id.
        /// </summary>
        private void Interface_SaveRegister()
        {
            try
            {
                OperationResult value = new OperationResult();
                bool isInsert = false;

                DataFieldCollection filters = new DataFieldCollection();
                // A blank description or priority is left out of the collection instead of being
                // sent as empty text; when present, the untrimmed text is sent.
                if (!string.IsNullOrEmpty(this.txtDescription.Text.Trim()))
                {
                    filters.Add(DataObjectsTd.ProviderConditionsTd._PC_DESCRIPTION, this.txtDescription.Text);
                }

                if (!string.IsNullOrEmpty(this.txtPriority.Text.Trim()))
                {
                    filters.Add(DataObjectsTd.ProviderConditionsTd._PC_PRIORITY, this.txtPriority.Text);
                }

                ////Se software Corporativo, não informa interval Type e PaymentMode
                if (this.gSoftware.Contains(Softwares.Software_SF_COD.View.ToString()))
                {
                    // The "-1" prompt means no choice, so the field is left out of the collection.
                    if (this.ddlIntervalType.SelectedValue != "-1")
                    {
                        filters.Add(DataObjectsTd.ProviderConditionsTd._PCIT_ID, this.ddlIntervalType.SelectedValue);
                    }

                    if (this.ddlTypeOfCollection.SelectedValue != "-1")
                    {
                        filters.Add(DataObjectsTd.ProviderConditionsTd._PCPM_ID, this.ddlTypeOfCollection.SelectedValue);
                    }
                }
                else
                {
                    // For software other than View, both ids are sent explicitly as DBNull.Value.
                    filters.Add(DataObjectsTd.ProviderConditionsTd._PCIT_ID, DBNull.Value);
                    filters.Add(DataObjectsTd.ProviderConditionsTd._PCPM_ID, DBNull.Value);
                }

                // hidSoftwareId is filled by GetSoftware; Convert.ToInt32 throws if it is empty,
                // and the catch shows the message.
                filters.Add(DataObjectsTd.ProviderConditionsTd._SF_ID, Convert.ToInt32(this.hidSoftwareId.Value));

                // The hidden value, passed through DBToDecimal, is compared with zero;
                // LoadEditMode stores "0" for a new record, so only an id from RowEditId or from
                // an earlier save passes this test and sets isInsert.
                if (this.hidRowEditId.Value.DBToDecimal() > decimal.Zero)
                {
                    filters.Add(DataObjectsTd.ProviderConditionsTd._PC_ID, this.hidRowEditId.Value.DBToDecimal());
                    isInsert = true;
                }

                // Each save also sends Active status, the local time from DateTime.Now, the
                // trimmed session user name, and the fixed values 1 and 0 for the last two fields.
                filters.Add(DataObjectsTd.ProviderConditionsTd._PC_STATUS, RegStatus.Active.ToString());
                filters.Add(DataObjectsTd.ProviderConditionsTd._PC_REGDATE, DateTime.Now);
                filters.Add(DataObjectsTd.ProviderConditionsTd._PC_REGUSER, SessionUser.TruncName.Trim());
                filters.Add(DataObjectsTd.ProviderConditionsTd._PC_UPDATEABLE, (int)1);
                filters.Add(DataObjectsTd.ProviderConditionsTd._FL_UPDONLYSTATUS, (int)0);

                value = DataObjects.ProviderConditions.Save(LocalInstance.ConnectionInfo, filters);

                if (value.IsValid)
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(value.GetOperationMessages(), 1);

                    // When isInsert is set, meaning the record already had an id, a successful
                    // save redirects to the list page for the same software; otherwise the form
                    // stays and switches to update mode.
                    if (isInsert)
                    {
                        string webSitePath = ((BaseMaster)this.MasterPage).BaseURL;
                        string pageToGo = webSitePath + "Seltefen/Admin/ProviderConditions/ProviderConditionsList.aspx?Software=" + this.gSoftware;
                        Response.Redirect(pageToGo);
                    }
                    else
                    {
                        // ReturnObject is taken as the record id: a return of 42 sets hidRowEditId
                        // to "42", so the next save sends _PC_ID 42 and takes the redirect branch.
                        this.hidRowEditId.Value = value.ReturnObject.ToString();
                        this.gRowEditId = Convert.ToInt32(value.ReturnObject);
                        this.ChangeResourceH3();
                        // Passing true keeps the entered values and only fills the ID box and sets
                        // the update caption.
                        this.PrepareToUpdate(true);
                    }
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(value.GetErrorMessages(), 0);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Every request, first load or postback, goes through Interface_LoadPage.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) => this.Interface_LoadPage();

        /// <summary>
        /// Page_Load runs before this handler, so GetSoftware has already refreshed gSoftware and
        /// hidSoftwareId for the save.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e) => this.Interface_SaveRegister();

        /// <summary>
        /// Returns to the list page, passing gSoftware on so the list keeps the same software.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                string webSitePath = ((BaseMaster)this.MasterPage).BaseURL;
                string pageToGo = webSitePath + "Seltefen/Admin/ProviderConditions/ProviderConditionsList.aspx?Software=" + this.gSoftware;
                Response.Redirect(pageToGo);
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }
        #endregion

        #region Database access

        /// <summary>
        /// Resolves the Software query value to a software id kept in hidSoftwareId; when the value
        /// is missing or empty nothing runs, and both gSoftware and the hidden field keep what they
        /// held.
        /// </summary>
        private void GetSoftware()
        {
            if (!string.IsNullOrEmpty(this.Request.QueryString["Software"]))
            {
                this.gSoftware = this.Request.QueryString["Software"];
                var parameters = new DataFieldCollection();
                // Pesquiza is tested first, so a value whose text contains both codes is looked up
                // as Pesquiza; if neither code is contained, no _SF_COD filter is added.
                if (this.gSoftware.Contains(Softwares.Software_SF_COD.Pesquiza.ToString()))
                {
                    parameters.Add(TableDefinitions.SoftwaresTd._SF_COD, Softwares.Software_SF_COD.Pesquiza.ToString());
                }
                else if (this.gSoftware.Contains(Softwares.Software_SF_COD.View.ToString()))
                {
                    parameters.Add(TableDefinitions.SoftwaresTd._SF_COD, Softwares.Software_SF_COD.View.ToString());
                }

                var value = CYREVIA.Mercury.DataObjects.Softwares.List(parameters, LocalInstance.ConnectionInfo);
                if (value.IsValid)
                {
                    DataTable data = (DataTable)value.ReturnObject;

                    if (data != null && data.Rows.Count > 0)
                    {
                        // The id is read from the first column of the first row; if no row comes
                        // back or the result is invalid, hidSoftwareId is left unchanged and no
                        // alert is shown.
                        this.hidSoftwareId.Value = data.Rows[0].ItemArray[0].ToString();
                    }
                }
            }
        }
        #endregion
    }
}
