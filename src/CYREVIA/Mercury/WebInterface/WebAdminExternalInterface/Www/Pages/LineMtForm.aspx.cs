/*
 * Runs an admin form that creates or edits a line record, its child line details, each detail's
 * frequencies, and the transport providers linked to the line. On the first request,
 * Interface_LoadPage fills every drop-down and the provider list from data-object List calls, most
 * of them filtered to active rows. LoadEditMode then reads RowEditId from the query string and
 * chooses an empty insert form or a filled update form. Hidden fields carry state across
 * postbacks: hidRowEditId holds the line ID ("0" for a new line), and hidLineDetailsID and
 * hidLineDetailFrequencyID hold the detail and frequency being edited. Grid row commands load a
 * row into its sub-form, and each save button builds a DataFieldCollection, calls the matching
 * Save, alerts through MasterPage and refreshes the related grid.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
    using Extensions = global::Extensions;

    public partial class LineMtForm : BaseSeltefenPage
    {
        /// <summary>
        /// Line ID for this request only. It is set from the query string in LoadEditMode or from
        /// the new key after an insert. A plain field does not survive a postback, so the save and
        /// load methods read hidRowEditId instead.
        /// </summary>
        private int gRowEditId;

        /// <summary>
        /// Casts the request's profile to DefaultProfile. The cast throws InvalidCastException if
        /// the configured profile is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        /// <summary>
        /// Exposes the HttpApplication instance that is handling the current request.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// Called from Page_Load on every request, so it runs before any button or grid event
        /// handler in the same postback. Header loading and ConfigureControlsDisplay run every
        /// time. Lists and edit mode are loaded only on the first request, because rebinding on a
        /// postback would reset the selections the user just posted.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.HasMaskedInput = true;
                this.LoadHeader();
                this.ConfigureControlsDisplay();
                // Every list must be filled before LoadEditMode. PrepareToInsert and
                // PrepareToUpdate set SelectedIndex or SelectedValue on these lists, and those
                // setters throw when no item matches.
                if (!this.Page.IsPostBack)
                {
                    this.LoadComboStatus();
                    this.LoadComboIssuer();
                    this.LoadComboLineTypes();
                    this.LoadComboLocations();
                    this.LoadComboScope();
                    this.LoadComboLineDetailScope();
                    this.LoadComboLineSection();
                    this.LoadComboLineGroups();
                    this.LoadComboLineDetailType();
                    this.LoadComboFrequencyTypes();
                    this.LoadComboLineSelectGroup();
                    this.LoadListTransportProviders();
                    this.LoadEditMode();
                }
                // Runs after LoadEditMode so the heading reflects the hidRowEditId value it has
                // just written. On later postbacks the value comes back from the hidden field.
                this.SetPageH3();
            }
            catch (Exception ex)
            {
                // Any exception from the steps above is shown as an error alert and the page still
                // renders. Steps after the failing one in this try block are skipped.
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// decimal.Zero.ToString() yields "0". A trimmed hidRowEditId of "0" gives the insert
        /// heading, and any other text gives the edit heading: "42" gives edit, and so does an
        /// empty string.
        /// </summary>
        private void SetPageH3()
        {
            if (this.hidRowEditId.Value.ToString().Trim() != decimal.Zero.ToString())
            {
                this.MasterPage.PageH3 = this.GetLocalResourceObject("PageH3Edit").ToString();
            }
            else
            {
                this.MasterPage.PageH3 = this.GetLocalResourceObject("PageH3Insert").ToString();
            }
        }

        /// <summary>
        /// Runs on every request, before event handlers. With no detail loaded, it hides the
        /// frequency tab and the detail ID block and captions the detail save button for insert.
        /// With no frequency loaded, it hides the frequency status block and captions that save
        /// button for insert. Handlers that later load a row, such as PrepareToUpdateLineDetails,
        /// set these styles back to "block" for the same response.
        /// </summary>
        private void ConfigureControlsDisplay()
        {
            if (string.IsNullOrEmpty(this.hidLineDetailsID.Value))
            {
                this.LineDetailFrequencyTab.Attributes.CssStyle.Add("display", "none");
                this.divDetailID.Attributes.CssStyle.Add("display", "none");
                this.divFrequencyStatus.Attributes.Add("display", "none");
                this.btnSaveLineDetails.Text = this.GetLocalResourceObject("btnLineDetailSave.Insert.Text").ToString();
            }
            if (string.IsNullOrEmpty(this.hidLineDetailFrequencyID.Value))
            {
                this.divFrequencyStatus.Attributes.CssStyle.Add("display", "none");
                this.btnLineDetailFrequencySave.Text = this.GetLocalResourceObject("btnLineDetailFrequencySave.Insert.Text").ToString();
            }
        }

        /// <summary>
        /// Gives the line, detail and frequency status lists the same two items. Their values are
        /// RegStatus.Active and RegStatus.Inactive as strings, the same strings the saves write and
        /// the detail grid compares against.
        /// </summary>
        private void LoadComboStatus()
        {
            List<DropDownList> lstDropDownList = new List<DropDownList>();
            lstDropDownList.Add(this.ddlStatus);
            lstDropDownList.Add(this.ddlLineDetailStatus);
            lstDropDownList.Add(this.ddlFrequencyStatus);
            try
            {
                foreach (DropDownList ddl in lstDropDownList)
                {
                    // Clearing first keeps a repeated call from doubling the two items.
                    ddl.Items.Clear();
                    ddl.Items.Add(new ListItem(this.GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
                    ddl.Items.Add(new ListItem(this.GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Binds active issuers, with the short description as text and the ID as value. No
        /// placeholder is added, so the first issuer is item 0, which PrepareToInsert selects by
        /// default.
        /// </summary>
        private void LoadComboIssuer()
        {
            DataFieldCollection whereClause = new DataFieldCollection();
            OperationResult result = new OperationResult();
            try
            {
                whereClause.Add(TableDefinitions.IssuerTd._ISS_STATUS, RegStatus.Active.ToString());
                result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Issuer.List(whereClause, LocalInstance.ConnectionInfo);
                // An invalid result leaves the list as it was and shows the result's error
                // messages instead.
                if (result.IsValid)
                {
                    this.ddlIssuer.Items.Clear();
                    // AppendDataBoundItems keeps any items added before DataBind. The preceding
                    // Clear makes sure nothing from an earlier bind remains.
                    this.ddlIssuer.AppendDataBoundItems = true;
                    this.ddlIssuer.DataTextField = TableDefinitions.IssuerTd._ISS_DESCSHORT.Name;
                    this.ddlIssuer.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
                    this.ddlIssuer.DataSource = (DataTable)result.ReturnObject;
                    this.ddlIssuer.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Binds active line types by code. The first type becomes the insert default, and
        /// PrepareToUpdate matches the row's LT_CODE against these values.
        /// </summary>
        private void LoadComboLineTypes()
        {
            DataFieldCollection whereClause = new DataFieldCollection();
            OperationResult result = new OperationResult();
            try
            {
                whereClause.Add(TableDefinitions.LineTypesTd._LT_STATUS, RegStatus.Active.ToString());
                result = CYREVIA.Mercury.DataObjects.LineTypes.List(whereClause, LocalInstance.ConnectionInfo);
                if (result.IsValid)
                {
                    this.ddlLineType.Items.Clear();
                    this.ddlLineType.AppendDataBoundItems = true;
                    this.ddlLineType.DataTextField = TableDefinitions.LineTypesTd._LT_DESC.Name;
                    this.ddlLineType.DataValueField = TableDefinitions.LineTypesTd._LT_CODE.Name;
                    this.ddlLineType.DataSource = (DataTable)result.ReturnObject;
                    this.ddlLineType.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Binds active locations by code, in the same way as line types. This List overload takes
        /// the connection first and the filter second.
        /// </summary>
        private void LoadComboLocations()
        {
            DataFieldCollection whereClause = new DataFieldCollection();
            OperationResult result = new OperationResult();
            try
            {
                whereClause.Add(TableDefinitions.LocationsTd._LOC_STATUS, RegStatus.Active.ToString());
                result = Locations.List(LocalInstance.ConnectionInfo, whereClause);
                if (result.IsValid)
                {
                    this.ddlLocation.Items.Clear();
                    this.ddlLocation.AppendDataBoundItems = true;
                    this.ddlLocation.DataTextField = TableDefinitions.LocationsTd._LOC_DESC.Name;
                    this.ddlLocation.DataValueField = TableDefinitions.LocationsTd._LOC_CODE.Name;
                    this.ddlLocation.DataSource = (DataTable)result.ReturnObject;
                    this.ddlLocation.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Binds every line range with no status filter. An invalid result leaves the list
        /// untouched and raises no alert; only exceptions are reported.
        /// </summary>
        private void LoadComboScope()
        {
            OperationResult result = new OperationResult();
            try
            {
                result = CYREVIA.Mercury.DataObjects.LineRange.List(LocalInstance.ConnectionInfo);
                if (result.IsValid)
                {
                    this.ddlScope.Items.Clear();
                    this.ddlScope.AppendDataBoundItems = true;
                    this.ddlScope.DataTextField = TableDefinitions.LineRangeTd._LR_DESC.Name;
                    this.ddlScope.DataValueField = TableDefinitions.LineRangeTd._LR_ID.Name;
                    this.ddlScope.DataSource = (DataTable)result.ReturnObject;
                    this.ddlScope.DataBind();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Binds active detail ranges after a placeholder item whose value is "-1".
        /// AppendDataBoundItems keeps that placeholder first. Interface_SaveLineDetails leaves
        /// LDRNG_ID out while "-1" is selected.
        /// </summary>
        private void LoadComboLineDetailScope()
        {
            DataFieldCollection whereClause = new DataFieldCollection();
            OperationResult result = new OperationResult();
            try
            {
                whereClause.Add(TableDefinitions.LineDetailRangeTd._LDRNG_STATUS, RegStatus.Active.ToString());
                result = CYREVIA.Mercury.DataObjects.LineDetailRange.List(LocalInstance.ConnectionInfo, whereClause);
                if (result.IsValid)
                {
                    this.ddlLineDetailScope.Items.Clear();
                    this.ddlLineDetailScope.AppendDataBoundItems = true;
                    this.ddlLineDetailScope.DataTextField = TableDefinitions.LineDetailRangeTd._LDRNG_DESC.Name;
                    this.ddlLineDetailScope.DataValueField = TableDefinitions.LineDetailRangeTd._LDRNG_ID.Name;
                    // Added after Clear but before DataBind, so the bound rows are appended after
                    // it.
                    this.ddlLineDetailScope.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    this.ddlLineDetailScope.DataSource = (DataTable)result.ReturnObject;
                    this.ddlLineDetailScope.DataBind();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Binds active frequency types by ID with no placeholder. After
        /// PrepareToInsertLineDetailFrequency resets SelectedIndex to 0, the first active type is
        /// preselected.
        /// </summary>
        private void LoadComboFrequencyTypes()
        {
            DataFieldCollection whereClause = new DataFieldCollection();
            OperationResult result = new OperationResult();
            try
            {
                whereClause.Add(TableDefinitions.LineDetailFrequencyTypesTd._LDFT_STATUS, RegStatus.Active.ToString());
                result = CYREVIA.Mercury.DataObjects.LineDetailFrequencyTypes.List(LocalInstance.ConnectionInfo, whereClause);
                if (result.IsValid)
                {
                    this.ddlFrequencyType.Items.Clear();
                    this.ddlFrequencyType.AppendDataBoundItems = true;
                    this.ddlFrequencyType.DataTextField = TableDefinitions.LineDetailFrequencyTypesTd._LDFT_DESC.Name;
                    this.ddlFrequencyType.DataValueField = TableDefinitions.LineDetailFrequencyTypesTd._LDFT_ID.Name;
                    this.ddlFrequencyType.DataSource = (DataTable)result.ReturnObject;
                    this.ddlFrequencyType.DataBind();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Fixed two-item list whose values are "0" and "1". Interface_SaveRegister writes the
        /// chosen value to LM_SECTION, and PrepareToUpdate selects the stored value back.
        /// </summary>
        private void LoadComboLineSection()
        {
            try
            {
                this.ddlSection.Items.Clear();
                this.ddlSection.Items.Add(new ListItem(this.GetLocalResourceObject("SectionNormal").ToString(), "0"));
                this.ddlSection.Items.Add(new ListItem(this.GetLocalResourceObject("SectionSeccionada").ToString(), "1"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Fills ddlLineGroupValidator from the line select groups, behind a "-1" placeholder.
        /// While the placeholder is chosen, Interface_SaveRegister omits LSG_ID.
        /// </summary>
        private void LoadComboLineSelectGroup()
        {
            OperationResult result = new OperationResult();
            try
            {
                result = CYREVIA.Mercury.DataObjects.LineSelectGroups.List(LocalInstance.ConnectionInfo);
                if (result.IsValid)
                {
                    this.ddlLineGroupValidator.Items.Clear();
                    this.ddlLineGroupValidator.AppendDataBoundItems = true;
                    this.ddlLineGroupValidator.DataTextField = TableDefinitions.LineSelectGroupsTd._LSG_DESC.Name;
                    this.ddlLineGroupValidator.DataValueField = TableDefinitions.LineSelectGroupsTd._LSG_ID.Name;
                    this.ddlLineGroupValidator.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    this.ddlLineGroupValidator.DataSource = (DataTable)result.ReturnObject;
                    this.ddlLineGroupValidator.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Fills ddlLineGroupIntegration from active line groups, behind a "-1" placeholder. While
        /// the placeholder is chosen, Interface_SaveRegister omits LG_ID_INTEG.
        /// </summary>
        private void LoadComboLineGroups()
        {
            DataFieldCollection whereClause = new DataFieldCollection();
            OperationResult result = new OperationResult();
            try
            {
                whereClause.Add(TableDefinitions.LineGroupsTd._LG_STATUS, RegStatus.Active.ToString());
                result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineGroups.List(LocalInstance.ConnectionInfo, whereClause);
                if (result.IsValid)
                {
                    this.ddlLineGroupIntegration.Items.Clear();
                    this.ddlLineGroupIntegration.AppendDataBoundItems = true;
                    this.ddlLineGroupIntegration.DataTextField = TableDefinitions.LineGroupsTd._LG_DESC.Name;
                    this.ddlLineGroupIntegration.DataValueField = TableDefinitions.LineGroupsTd._LG_ID.Name;
                    this.ddlLineGroupIntegration.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    this.ddlLineGroupIntegration.DataSource = (DataTable)result.ReturnObject;
                    this.ddlLineGroupIntegration.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Binds active detail types by code behind a "-1" placeholder. While the placeholder is
        /// chosen, Interface_SaveLineDetails omits LDT_CODE.
        /// </summary>
        private void LoadComboLineDetailType()
        {
            DataFieldCollection whereClause = new DataFieldCollection();
            OperationResult result = new OperationResult();
            try
            {
                whereClause.Add(TableDefinitions.LineDetailTypesTd._LDT_STATUS, RegStatus.Active.ToString());
                result = CYREVIA.Mercury.DataObjects.LineDetailTypes.List(whereClause, LocalInstance.ConnectionInfo);
                if (result.IsValid)
                {
                    this.ddlLineDetailType.Items.Clear();
                    this.ddlLineDetailType.AppendDataBoundItems = true;
                    this.ddlLineDetailType.DataTextField = TableDefinitions.LineDetailTypesTd._LDT_DESC.Name;
                    this.ddlLineDetailType.DataValueField = TableDefinitions.LineDetailTypesTd._LDT_CODE.Name;
                    this.ddlLineDetailType.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    this.ddlLineDetailType.DataSource = (DataTable)result.ReturnObject;
                    this.ddlLineDetailType.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Fills lstAllProvider with every provider the LoadCombo call returns. The line's chosen
        /// providers are not held in this list; they are held as a string in hidListProvidersSel.
        /// </summary>
        private void LoadListTransportProviders()
        {
            OperationResult result = new OperationResult();
            try
            {
                result = CYREVIA.Mercury.DataObjects.TransportProviders.LoadCombo(LocalInstance.ConnectionInfo);
                if (result.IsValid)
                {
                    this.lstAllProvider.Items.Clear();
                    this.lstAllProvider.AppendDataBoundItems = true;
                    this.lstAllProvider.DataTextField = TableDefinitions.TransportProvidersTd._TP_DESC.Name;
                    this.lstAllProvider.DataValueField = TableDefinitions.TransportProvidersTd._TP_ID.Name;
                    this.lstAllProvider.DataSource = (DataTable)result.ReturnObject;
                    this.lstAllProvider.DataBind();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Asks for the providers linked to line pLM_ID and stores the returned string in
        /// hidListProvidersSel. Interface_SaveTransportProviderxLineMt later splits that same field
        /// on ';' into provider IDs, so the stored and posted values must use that separator.
        /// </summary>
        private void LoadListSelectedTransportProviders(string pLM_ID)
        {
            DataFieldCollection whereClause = new DataFieldCollection();
            OperationResult result = new OperationResult();
            try
            {
                whereClause.Add(TableDefinitions.TransportProvidersXLineMtTd._LM_ID, pLM_ID);
                result = CYREVIA.Mercury.DataObjects.TransportProvidersXLineMt.GetStringListOfTransportProvidersByLmID(whereClause, LocalInstance.ConnectionInfo);
                if (result.IsValid)
                {
                    this.hidListProvidersSel.Value = result.ReturnObject.ToString();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Copies the insert captions of the two sub-form save buttons into hidden fields, so they
        /// travel with the page. The QtyMaxSelectedPermissionList resource is copied only when it
        /// exists and is non-empty; otherwise the hidden field keeps the value from the markup.
        /// </summary>
        private void LoadEditMode()
        {
            this.hidSaveLineDetailFrequencyInsertText.Value = this.GetLocalResourceObject("btnLineDetailFrequencySave.Insert.Text").ToString();
            this.hidSaveLineDetailInsertText.Value = this.GetLocalResourceObject("btnLineDetailSave.Insert.Text").ToString();
            if (this.GetLocalResourceObject("QtyMaxSelectedPermissionList") != null && !string.IsNullOrEmpty(this.GetLocalResourceObject("QtyMaxSelectedPermissionList").ToString()))
            {
                this.hidQtyMaxSelectedPermissionList.Value = this.GetLocalResourceObject("QtyMaxSelectedPermissionList").ToString();
            }
            // blnInsertMode is set true when an ID was supplied, and that case leads to
            // PrepareToUpdate.
            bool blnInsertMode;
            if (this.Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(this.Request.QueryString["RowEditId"].ToString()))
            {
                blnInsertMode = false;
                this.hidRowEditId.Value = decimal.Zero.ToString();
            }
            else
            {
                blnInsertMode = true;
                gRowEditId = Convert.ToInt32(this.Request.QueryString["RowEditId"]);
                this.hidRowEditId.Value = gRowEditId.ToString();
            }
            if (blnInsertMode)
            {
                this.PrepareToUpdate(false);
            }
            else
            {
                this.PrepareToInsert();
            }
        }

        /// <summary>
        /// Resets the line form for a new record. Each list is set to its first item, and status is
        /// locked at Active so a new line is saved active. The tabs are hidden, because details and
        /// providers need a line ID that does not exist yet.
        /// </summary>
        private void PrepareToInsert()
        {
            try
            {
                this.btnSave.Text = this.GetLocalResourceObject("btnSave.Insert.Text").ToString();
                this.txtBasicDescription.Text = string.Empty;
                this.txtDescription.Text = string.Empty;
                this.txtRoute.Text = string.Empty;
                this.txtRoute.Text = string.Empty;
                this.ddlLineType.SelectedIndex = 0;
                this.ddlLocation.SelectedIndex = 0;
                this.ddlStatus.Enabled = false;
                this.ddlStatus.SelectedValue = RegStatus.Active.ToString();
                this.ddlScope.SelectedIndex = 0;
                this.ddlSection.SelectedIndex = 0;
                this.ddlIssuer.SelectedIndex = 0;
                this.ddlLineGroupValidator.SelectedIndex = 0;
                this.ddlLineGroupIntegration.SelectedIndex = 0;
                // Visible = false keeps the tabs out of the rendered HTML entirely, not merely
                // hidden by style.
                this.tabs.Visible = false;
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Resets the detail sub-form to insert state. Clearing hidLineDetailsID makes the next
        /// detail save leave LD_ID out, and it makes ConfigureControlsDisplay keep the frequency
        /// tab hidden on later postbacks. Status is locked at Active, as for new lines.
        /// </summary>
        private void PrepareToInsertLineDetails()
        {
            try
            {
                this.btnSaveLineDetails.Text = this.GetLocalResourceObject("btnLineDetailSave.Insert.Text").ToString();
                this.txtLine.Text = string.Empty;
                this.txtLineDetailDescription.Text = string.Empty;
                this.txtTPIntCode.Text = string.Empty;
                this.txtSectionQty.Text = string.Empty;
                this.txtPBMultFact.Text = string.Empty;
                this.txtLineDetailExtCode.Text = string.Empty;
                this.ddlLineDetailType.SelectedIndex = 0;
                this.ddlLineDetailStatus.Enabled = false;
                this.ddlLineDetailStatus.SelectedValue = RegStatus.Active.ToString();
                this.hidAction.Value = string.Empty;
                this.hidLineDetailsID.Value = string.Empty;
                this.LineDetailFrequencyTab.Attributes.CssStyle.Add("display", "none");
                this.divDetailID.Attributes.CssStyle.Add("display", "none");
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Resets the frequency sub-form to insert state. Clearing hidLineDetailFrequencyID makes
        /// the next save leave LDF_ID out. Hiding the status block makes
        /// Interface_SaveLineDetailFrequency write Active rather than the dropdown's value.
        /// </summary>
        private void PrepareToInsertLineDetailFrequency()
        {
            try
            {
                this.btnLineDetailFrequencySave.Text = this.GetLocalResourceObject("btnLineDetailFrequencySave.Insert.Text").ToString();
                this.ddlFrequencyType.SelectedIndex = 0;
                this.txtStartDate.Text = string.Empty;
                this.txtEndDate.Text = string.Empty;
                this.txtFrequency.Text = string.Empty;
                this.hidLineDetailFrequencyID.Value = string.Empty;
                this.divFrequencyStatus.Attributes.CssStyle.Add("display", "none");
                this.btnLineDetailFrequencyCancel.Attributes.CssStyle.Add("display", "none");
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Switches the page to editing the line in hidRowEditId. With pAfterInsert false, the row
        /// is read and copied into the controls. With true, called right after an insert, the
        /// controls already hold the values just saved, so no reload is done. Either way it then
        /// lists details page 1, loads the linked providers and shows the tabs.
        /// </summary>
        private void PrepareToUpdate(bool pAfterInsert)
        {
            try
            {
                // Resets the detail sub-form first, so no detail from an earlier edit remains
                // selected when a line is opened.
                this.PrepareToInsertLineDetails();
                this.btnSave.Text = this.GetLocalResourceObject("btnSave.Update.Text").ToString();
                if (!pAfterInsert)
                {
                    OperationResult result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineMT.GetRow(LocalInstance.ConnectionInfo, Convert.ToInt32(this.hidRowEditId.Value));
                    if (result.IsValid)
                    {
                        // The row read here can be null even when the call succeeds. That case is
                        // reported as REGISTER_NON_EXISTS, and the details and tabs are still
                        // shown.
                        DataRow dr = (DataRow)result.ReturnObject;
                        if (dr != null)
                        {
                            this.txtBasicDescription.Text = dr[TableDefinitions.LineMtTd._LM_DESCSHORT.Name].ToString();
                            this.txtDescription.Text = dr[TableDefinitions.LineMtTd._LM_DESC.Name].ToString();
                            // A stored value with no matching list item makes the SelectedValue
                            // setter throw. The catch below then skips the detail grid, providers
                            // and tabs for this request.
                            this.ddlLineType.SelectedValue = dr[TableDefinitions.LineMtTd._LT_CODE.Name].ToString();
                            this.ddlLocation.SelectedValue = dr[TableDefinitions.LineMtTd._LOC_CODE.Name].ToString();
                            this.txtRoute.Text = dr[TableDefinitions.LineMtTd._LM_VIADESC.Name].ToString();
                            this.ddlScope.SelectedValue = dr[TableDefinitions.LineMtTd._LR_ID.Name].ToString();
                            this.ddlIssuer.SelectedValue = dr[TableDefinitions.LineMtTd._ISS_ID.Name].ToString();
                            this.txtExtCode.Text = dr[TableDefinitions.LineMtTd._LM_EXTCODE.Name].ToString();
                            this.ddlLineGroupValidator.SelectedValue = dr[TableDefinitions.LineMtTd._LSG_ID.Name].ToString();
                            this.ddlLineGroupIntegration.SelectedValue = dr[TableDefinitions.LineMtTd._LG_ID_INTEG.Name].ToString();
                            this.ddlSection.SelectedValue = dr[TableDefinitions.LineMtTd._LM_SECTION.Name].ToString();
                            this.ddlStatus.SelectedValue = dr[TableDefinitions.LineMtTd._LM_STATUS.Name].ToString();
                        }
                        else
                        {
                            this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                        }
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                // Always page 1, so after an insert the grid starts on the first page of the new
                // line's details.
                this.Interface_LoadLineDetails(1);
                this.LoadListSelectedTransportProviders(this.hidRowEditId.Value);
                this.tabs.Visible = true;
                this.SetPageH3();
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Loads detail pLD_ID into the detail sub-form. It stores the detail's ID in
        /// hidLineDetailsID, which later saves use to update that row and which the frequency grid
        /// filters on. It then lists the detail's frequencies, resets the frequency sub-form and
        /// shows the frequency tab.
        /// </summary>
        private void PrepareToUpdateLineDetails(int pLD_ID)
        {
            try
            {
                OperationResult result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineDetails.GetRow(LocalInstance.ConnectionInfo, pLD_ID);
                if (result.IsValid)
                {
                    DataRow dr = (DataRow)result.ReturnObject;
                    if (dr != null)
                    {
                        this.btnSaveLineDetails.Text = this.GetLocalResourceObject("btnLineDetailSave.Update.Text").ToString();
                        // Shows the parent line's ID in a text box beside the detail ID.
                        this.txtLM_ID.Text = this.hidRowEditId.Value.ToString();
                        this.hidLineDetailsID.Value = dr[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString();
                        this.txtLD_ID.Text = dr[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString();
                        this.txtLine.Text = dr[TableDefinitions.LineDetailsTd._LD_DESCSHORT.Name].ToString();
                        // The detail type and range are selected only when the row holds a value.
                        // An empty one keeps whatever the list already had selected, rather than
                        // forcing a value the list may not contain.
                        if (!string.IsNullOrEmpty(dr[TableDefinitions.LineDetailsTd._LDT_CODE.Name].ToString()))
                        {
                            this.ddlLineDetailType.SelectedValue = dr[TableDefinitions.LineDetailsTd._LDT_CODE.Name].ToString();
                        }
                        this.txtLineDetailDescription.Text = dr[TableDefinitions.LineDetailsTd._LD_DESC.Name].ToString();
                        this.txtTPIntCode.Text = dr[TableDefinitions.LineDetailsTd._LD_TPINTCODE.Name].ToString();
                        this.txtSectionQty.Text = dr[TableDefinitions.LineDetailsTd._LD_SECTIONSQTY.Name].ToString();
                        // Status becomes editable only for an existing detail; new details are
                        // always saved active.
                        this.ddlLineDetailStatus.Enabled = true;
                        this.ddlLineDetailStatus.SelectedValue = dr[TableDefinitions.LineDetailsTd._LD_STATUS.Name].ToString();
                        this.txtPBMultFact.Text = dr[TableDefinitions.LineDetailsTd._LD_PBMULTFACT.Name].ToString();
                        this.txtLineDetailExtCode.Text = dr[TableDefinitions.LineDetailsTd._LD_EXTCODE.Name].ToString();
                        this.txtDistanceOutward.Text = dr[TableDefinitions.LineDetailsTd._LD_DISTANCEOUTWARD.Name].ToString();
                        this.txtDistanceBackward.Text = dr[TableDefinitions.LineDetailsTd._LD_DISTANCEBACKWARD.Name].ToString();
                        if (!string.IsNullOrEmpty(dr[TableDefinitions.LineDetailsTd._LDRNG_ID.Name].ToString()))
                        {
                            this.ddlLineDetailScope.SelectedValue = dr[TableDefinitions.LineDetailsTd._LDRNG_ID.Name].ToString();
                        }
                        // Must come after hidLineDetailsID is set.
                        // Interface_LoadLineDetailFrequency converts that field with
                        // Convert.ToInt32, which throws on an empty string.
                        this.Interface_LoadLineDetailFrequency(1);
                        this.PrepareToInsertLineDetailFrequency();
                        // "block" overrides the "none" that ConfigureControlsDisplay set earlier
                        // in the same request.
                        this.LineDetailFrequencyTab.Attributes.CssStyle.Add("display", "block");
                        this.divDetailID.Attributes.CssStyle.Add("display", "block");
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Loads frequency pLDF_ID into the frequency sub-form. Storing its ID in
        /// hidLineDetailFrequencyID turns the next save into an update. The status block and cancel
        /// button are shown, and the status block being visible is what lets the save send the
        /// dropdown's status.
        /// </summary>
        private void PrepareToUpdateLineDetailFrequency(int pLDF_ID)
        {
            try
            {
                OperationResult result = CYREVIA.Mercury.DataObjects.LineDetailFrequency.GetRow(LocalInstance.ConnectionInfo, pLDF_ID);
                if (result.IsValid)
                {
                    DataRow dr = (DataRow)result.ReturnObject;
                    if (dr != null)
                    {
                        this.btnLineDetailFrequencySave.Text = this.GetLocalResourceObject("btnLineDetailFrequencySave.Update.Text").ToString();
                        this.hidLineDetailFrequencyID.Value = dr[TableDefinitions.LineDetailFrequencyTd._LDF_ID.Name].ToString();
                        if (!string.IsNullOrEmpty(dr[TableDefinitions.LineDetailFrequencyTd._LDFT_ID.Name].ToString()))
                        {
                            this.ddlFrequencyType.SelectedValue = dr[TableDefinitions.LineDetailFrequencyTd._LDFT_ID.Name].ToString();
                        }
                        // Only the time of day is shown: a stored start of 07:05 appears as
                        // "07:05". The save adds the fixed date prefix and ":00" back. A null time
                        // makes Convert.ToDateTime throw, and the catch reports it.
                        this.txtStartDate.Text = Convert.ToDateTime(dr[TableDefinitions.LineDetailFrequencyTd._LDF_TIMESTART.Name]).ToString("HH:mm");
                        this.txtEndDate.Text = Convert.ToDateTime(dr[TableDefinitions.LineDetailFrequencyTd._LDF_TIMEEND.Name]).ToString("HH:mm");
                        this.txtFrequency.Text = dr[TableDefinitions.LineDetailFrequencyTd._LDF_VEHICLEQTY.Name].ToString();
                        // The dropdown is preset to Active whatever status the row holds, so
                        // saving without changing it writes Active.
                        this.ddlFrequencyStatus.SelectedValue = RegStatus.Active.ToString();
                        this.divFrequencyStatus.Attributes.CssStyle.Add("display", "block");
                        this.btnLineDetailFrequencyCancel.Attributes.CssStyle.Add("display", "inline");
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #region Interface_SaveRegister

        /// <summary>
        /// Builds the line record from the form and saves it. Text fields are sent upper-cased and
        /// only when non-empty. The lists are always sent, except the two group lists while their
        /// "-1" placeholder is selected. Registration date and user are stamped on every save.
        /// FL_UPDONLYSTATUS is sent as "0" each time.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult result;
            bool blnIsUpdate = false;
            try
            {
                DataFieldCollection dataFields = new DataFieldCollection();
                if (!string.IsNullOrEmpty(this.txtBasicDescription.Text))
                {
                    dataFields.Add(TableDefinitions.LineMtTd._LM_DESCSHORT, this.txtBasicDescription.Text.ToUpper());
                }
                if (!string.IsNullOrEmpty(this.txtDescription.Text))
                {
                    dataFields.Add(TableDefinitions.LineMtTd._LM_DESC, this.txtDescription.Text.ToUpper());
                }
                dataFields.Add(TableDefinitions.LineMtTd._LT_CODE, this.ddlLineType.SelectedValue);
                dataFields.Add(TableDefinitions.LineMtTd._LOC_CODE, this.ddlLocation.SelectedValue);
                if (!string.IsNullOrEmpty(this.txtRoute.Text))
                {
                    dataFields.Add(TableDefinitions.LineMtTd._LM_VIADESC, this.txtRoute.Text.ToUpper());
                }
                dataFields.Add(TableDefinitions.LineMtTd._LR_ID, this.ddlScope.SelectedValue);
                dataFields.Add(TableDefinitions.LineMtTd._ISS_ID, this.ddlIssuer.SelectedValue);
                if (!string.IsNullOrEmpty(this.txtExtCode.Text))
                {
                    dataFields.Add(TableDefinitions.LineMtTd._LM_EXTCODE, this.txtExtCode.Text.ToUpper());
                }
                if (this.ddlLineGroupValidator.SelectedValue != "-1")
                {
                    dataFields.Add(TableDefinitions.LineMtTd._LSG_ID, this.ddlLineGroupValidator.SelectedValue);
                }
                if (this.ddlLineGroupIntegration.SelectedValue != "-1")
                {
                    dataFields.Add(TableDefinitions.LineMtTd._LG_ID_INTEG, this.ddlLineGroupIntegration.SelectedValue);
                }
                dataFields.Add(TableDefinitions.LineMtTd._LM_SECTION, this.ddlSection.SelectedValue);
                dataFields.Add(TableDefinitions.LineMtTd._LM_REGDATE, DateTime.Now);
                dataFields.Add(TableDefinitions.LineMtTd._LM_REGUSER, SessionUser.TruncName);
                // Status is written from ddlStatus, which is preset to Active while inserting.
                dataFields.Add(TableDefinitions.LineMtTd._LM_STATUS, this.ddlStatus.SelectedValue);
                dataFields.Add(TableDefinitions.LineMtTd._FL_UPDONLYSTATUS, "0");
                // hidRowEditId decides insert versus update. For example, "0" converts to 0, so no
                // LM_ID is sent and the row is inserted; "42" sends LM_ID 42 and marks the save as
                // an update.
                if (Convert.ToDecimal(this.hidRowEditId.Value) > 0)
                {
                    dataFields.Add(TableDefinitions.LineMtTd._LM_ID, this.hidRowEditId.Value);
                    blnIsUpdate = true;
                }
                result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineMT.Save(LocalInstance.ConnectionInfo, dataFields);
                if (result.IsValid)
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetOperationMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
                    // An update returns to the line list page. An insert stays on the form and
                    // switches it to edit mode, so details and providers can be added next.
                    if (blnIsUpdate)
                    {
                        this.Response.Redirect(this.MasterPage.BaseURL + "Seltefen/Admin/Line/LineMtList.aspx");
                    }
                    else
                    {
                        // On an insert the code takes ReturnObject as the new line's ID. It is
                        // stored in the hidden field before PrepareToUpdate runs, because the
                        // detail and provider loads read that field.
                        this.hidRowEditId.Value = result.ReturnObject.ToString();
                        gRowEditId = Convert.ToInt32(result.ReturnObject);
                        this.PrepareToUpdate(true);
                    }
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Interface_SaveLineDetails

        /// <summary>
        /// Builds a detail record for the line in hidRowEditId and saves it. Optional values are
        /// sent only when filled, and "-1" placeholders are treated as unfilled. Codes and
        /// descriptions are upper-cased; numeric text is passed as typed. LD_ID is sent only when
        /// hidLineDetailsID holds a value, so an empty field inserts and a set one updates.
        /// </summary>
        private void Interface_SaveLineDetails()
        {
            try
            {
                OperationResult result;
                DataFieldCollection dataFields = new DataFieldCollection();
                if (!string.IsNullOrEmpty(this.txtLine.Text))
                {
                    dataFields.Add(TableDefinitions.LineDetailsTd._LD_DESCSHORT, this.txtLine.Text.ToUpper());
                }
                if (!string.IsNullOrEmpty(this.txtLineDetailDescription.Text))
                {
                    dataFields.Add(TableDefinitions.LineDetailsTd._LD_DESC, this.txtLineDetailDescription.Text.ToUpper());
                }
                if (this.ddlLineDetailType.SelectedValue != "-1")
                {
                    dataFields.Add(TableDefinitions.LineDetailsTd._LDT_CODE, this.ddlLineDetailType.SelectedValue);
                }
                if (!string.IsNullOrEmpty(this.txtTPIntCode.Text))
                {
                    dataFields.Add(TableDefinitions.LineDetailsTd._LD_TPINTCODE, this.txtTPIntCode.Text);
                }
                if (!string.IsNullOrEmpty(this.txtSectionQty.Text))
                {
                    dataFields.Add(TableDefinitions.LineDetailsTd._LD_SECTIONSQTY, this.txtSectionQty.Text);
                }
                dataFields.Add(TableDefinitions.LineDetailsTd._LD_STATUS, this.ddlLineDetailStatus.SelectedValue);
                if (!string.IsNullOrEmpty(this.txtPBMultFact.Text))
                {
                    dataFields.Add(TableDefinitions.LineDetailsTd._LD_PBMULTFACT, this.txtPBMultFact.Text);
                }
                if (!string.IsNullOrEmpty(this.txtLineDetailExtCode.Text))
                {
                    dataFields.Add(TableDefinitions.LineDetailsTd._LD_EXTCODE, this.txtLineDetailExtCode.Text.ToUpper());
                }
                if (!string.IsNullOrEmpty(this.txtDistanceOutward.Text))
                {
                    dataFields.Add(TableDefinitions.LineDetailsTd._LD_DISTANCEOUTWARD, this.txtDistanceOutward.Text);
                }
                if (!string.IsNullOrEmpty(this.txtDistanceBackward.Text))
                {
                    dataFields.Add(TableDefinitions.LineDetailsTd._LD_DISTANCEBACKWARD, this.txtDistanceBackward.Text);
                }
                if (this.ddlLineDetailScope.SelectedValue != "-1")
                {
                    dataFields.Add(TableDefinitions.LineDetailsTd._LDRNG_ID, this.ddlLineDetailScope.SelectedValue);
                }
                dataFields.Add(TableDefinitions.LineDetailsTd._LD_REGDATE, DateTime.Now);
                dataFields.Add(TableDefinitions.LineDetailsTd._LD_REGUSER, SessionUser.TruncName);
                // Always links the detail to the current line, so this save needs a real line ID
                // in hidRowEditId. The detail tab is shown only once PrepareToUpdate has run.
                dataFields.Add(TableDefinitions.LineDetailsTd._LM_ID, this.hidRowEditId.Value);
                if (!string.IsNullOrEmpty(this.hidLineDetailsID.Value))
                {
                    dataFields.Add(TableDefinitions.LineDetailsTd._LD_ID, this.hidLineDetailsID.Value);
                }
                dataFields.Add(TableDefinitions.LineDetailsTd._FL_UPDONLYSTATUS, "0");
                result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineDetails.Save(LocalInstance.ConnectionInfo, dataFields);
                if (result.IsValid)
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetOperationMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
                    // Reloads page 1 and then resets the sub-form. The reset clears
                    // hidLineDetailsID and hides the frequency tab, so the next detail save is an
                    // insert.
                    this.Interface_LoadLineDetails(1);
                    this.PrepareToInsertLineDetails();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Interface_SaveLineDetailFrequency

        /// <summary>
        /// Builds a frequency record for the detail in hidLineDetailsID and saves it. Start and end
        /// times are sent as text with a fixed date prefix: "08:30" becomes that date followed by "
        /// 08:30:00". LDF_ID is sent only when hidLineDetailFrequencyID is set, which turns the
        /// save into an update.
        /// </summary>
        private void Interface_SaveLineDetailFrequency()
        {
            try
            {
                OperationResult result;
                DataFieldCollection dataFields = new DataFieldCollection();
                if (this.ddlFrequencyType.SelectedValue != "-1")
                {
                    dataFields.Add(TableDefinitions.LineDetailFrequencyTd._LDFT_ID, this.ddlFrequencyType.SelectedValue);
                }
                if (!string.IsNullOrEmpty(this.txtStartDate.Text))
                {
                    dataFields.Add(TableDefinitions.LineDetailFrequencyTd._LDF_TIMESTART, "01/01/1900 " + this.txtStartDate.Text + ":00");
                }
                if (!string.IsNullOrEmpty(this.txtEndDate.Text))
                {
                    dataFields.Add(TableDefinitions.LineDetailFrequencyTd._LDF_TIMEEND, "01/01/1900 " + this.txtEndDate.Text + ":00");
                }
                if (!string.IsNullOrEmpty(this.txtFrequency.Text))
                {
                    dataFields.Add(TableDefinitions.LineDetailFrequencyTd._LDF_VEHICLEQTY, this.txtFrequency.Text);
                }
                // The status block's display is "block" only after
                // PrepareToUpdateLineDetailFrequency has loaded a row. ConfigureControlsDisplay
                // and PrepareToInsertLineDetailFrequency set it to "none", in which case Active is
                // written.
                if (this.divFrequencyStatus.Attributes.CssStyle["display"] == "block")
                {
                    dataFields.Add(TableDefinitions.LineDetailFrequencyTd._LDF_STATUS, this.ddlFrequencyStatus.SelectedValue);
                }
                else
                {
                    dataFields.Add(TableDefinitions.LineDetailFrequencyTd._LDF_STATUS, RegStatus.Active.ToString());
                }
                dataFields.Add(TableDefinitions.LineDetailFrequencyTd._LDF_REGDATE, DateTime.Now);
                dataFields.Add(TableDefinitions.LineDetailFrequencyTd._LDF_REGUSER, SessionUser.TruncName);
                dataFields.Add(TableDefinitions.LineDetailFrequencyTd._LD_ID, this.hidLineDetailsID.Value);
                if (!string.IsNullOrEmpty(this.hidLineDetailFrequencyID.Value))
                {
                    dataFields.Add(TableDefinitions.LineDetailFrequencyTd._LDF_ID, this.hidLineDetailFrequencyID.Value);
                }
                dataFields.Add(TableDefinitions.LineDetailFrequencyTd._FL_UPDONLYSTATUS, "0");
                result = CYREVIA.Mercury.DataObjects.LineDetailFrequency.Save(LocalInstance.ConnectionInfo, dataFields);
                if (result.IsValid)
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetOperationMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
                    // The reset comes before the reload, and it leaves hidLineDetailsID alone, so
                    // the grid still lists the same detail's frequencies.
                    this.PrepareToInsertLineDetailFrequency();
                    this.Interface_LoadLineDetailFrequency(1);
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Interface_SaveTransportProviderxLineMt

        /// <summary>
        /// Turns hidListProvidersSel into one link row per provider ID and saves them in one call
        /// with the line ID. Each row carries bus quantity 0, Active status, the registration date
        /// and user, and flag "0".
        /// </summary>
        private void Interface_SaveTransportProviderxLineMt()
        {
            OperationResult result;
            List<DataFieldCollection> lstDataFields = new List<DataFieldCollection>();
            try
            {
                DataFieldCollection tpLmDataFields;
                // Empty pieces are skipped, so a trailing or doubled separator adds no row. For
                // example, "3;7;" splits into "3", "7" and "" and yields two rows. An empty field
                // yields an empty list, which is still passed to Save along with the line ID.
                string[] selectedItems = this.hidListProvidersSel.Value.Split(';');
                foreach (string str in selectedItems)
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        tpLmDataFields = new DataFieldCollection();
                        tpLmDataFields.Add(TableDefinitions.TransportProvidersXLineMtTd._LM_ID, this.hidRowEditId.Value);
                        tpLmDataFields.Add(TableDefinitions.TransportProvidersXLineMtTd._TP_ID, str);
                        tpLmDataFields.Add(TableDefinitions.TransportProvidersXLineMtTd._TPLM_BUSQTY, 0);
                        tpLmDataFields.Add(TableDefinitions.TransportProvidersXLineMtTd._TPLM_REGDATE, DateTime.Now);
                        tpLmDataFields.Add(TableDefinitions.TransportProvidersXLineMtTd._TPLM_REGUSER, SessionUser.TruncName);
                        tpLmDataFields.Add(TableDefinitions.TransportProvidersXLineMtTd._TPLM_STATUS, RegStatus.Active.ToString());
                        tpLmDataFields.Add(TableDefinitions.TransportProvidersXLineMtTd._FL_UPDONLYSTATUS, "0");
                        lstDataFields.Add(tpLmDataFields);
                    }
                }
                result = CYREVIA.Mercury.DataObjects.TransportProvidersXLineMt.Save(LocalInstance.ConnectionInfo, lstDataFields, Convert.ToInt32(this.hidRowEditId.Value));
                if (result.IsValid)
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetOperationMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Interface_LoadLineDetails

        /// <summary>
        /// Lists one page of ten active details for the line in hidRowEditId. ReturnObject is taken
        /// as a Data object whose dataTable feeds the grid and whose paging info drives the pager.
        /// The pager is hidden when the page has no rows.
        /// </summary>
        private void Interface_LoadLineDetails(int pPage)
        {
            DataFieldCollection whereClause = new DataFieldCollection();
            OperationResult result = new OperationResult();
            try
            {
                whereClause.Add(TableDefinitions.LineDetailsTd._LM_ID, Convert.ToInt32(this.hidRowEditId.Value));
                // Only active details are asked for, so a detail saved as inactive no longer
                // appears in the grid after the reload.
                whereClause.Add(TableDefinitions.LineDetailsTd._LD_STATUS, RegStatus.Active.ToString());
                result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineDetails.List(LocalInstance.ConnectionInfo, whereClause, pPage, 10);
                if (result.IsValid)
                {
                    CYREVIA.Framework.DataBase.Data data = (CYREVIA.Framework.DataBase.Data)result.ReturnObject;
                    this.grdLineDetails.DataSource = data.dataTable;
                    this.grdLineDetails.DataBind();
                    this.Wuc_Paginacao1.Paging(data.paging);
                    this.Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Interface_LoadLineDetailFrequency

        /// <summary>
        /// Lists one page of ten active frequencies for the detail in hidLineDetailsID, with the
        /// same grid and pager handling as Interface_LoadLineDetails. An empty hidLineDetailsID
        /// makes Convert.ToInt32 throw, and the catch shows it as an alert.
        /// </summary>
        private void Interface_LoadLineDetailFrequency(int pPage)
        {
            DataFieldCollection whereClause = new DataFieldCollection();
            OperationResult result = new OperationResult();
            try
            {
                whereClause.Add(TableDefinitions.LineDetailFrequencyTd._LD_ID, Convert.ToInt32(this.hidLineDetailsID.Value));
                whereClause.Add(TableDefinitions.LineDetailFrequencyTd._LDF_STATUS, RegStatus.Active.ToString());
                result = CYREVIA.Mercury.DataObjects.LineDetailFrequency.List(LocalInstance.ConnectionInfo, whereClause, pPage, 10);
                if (result.IsValid)
                {
                    CYREVIA.Framework.DataBase.Data data = (CYREVIA.Framework.DataBase.Data)result.ReturnObject;
                    this.grdLineDetailFrequency.DataSource = data.dataTable;
                    this.grdLineDetailFrequency.DataBind();
                    this.Wuc_paginacao_Frequency.Paging(data.paging);
                    this.Wuc_paginacao_Frequency.Visible = data.dataTable.Rows.Count > 0;
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region GridEvents

        /// <summary>
        /// CommandArgument is used as an index into the grid's current Rows. The detail ID is read
        /// from the hidRowId hidden field in that row, not from the argument itself.
        /// </summary>
        protected void grdLineDetails_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "EditLineDetails")
            {
                int rowIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = this.grdLineDetails.Rows[rowIndex];
                HiddenField hidRowId = (HiddenField)row.FindControl("hidRowId");
                // Sets hidAction to "Insert" before loading the detail.
                this.hidAction.Value = "Insert";
                this.PrepareToUpdateLineDetails(Convert.ToInt32(hidRowId.Value));
            }
        }

        /// <summary>
        /// Replaces the sixth cell's text with the localized status label. Any stored value other
        /// than the Active string is shown with the inactive label.
        /// </summary>
        protected void grdLineDetails_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;
                if (drv[TableDefinitions.LineDetailsTd._LD_STATUS.Name].ToString() == RegStatus.Active.ToString())
                {
                    e.Row.Cells[5].Text = this.GetLocalResourceObject("status_A").ToString();
                }
                else
                {
                    e.Row.Cells[5].Text = this.GetLocalResourceObject("status_I").ToString();
                }
            }
        }

        /// <summary>
        /// Same lookup as grdLineDetails_RowCommand: the argument is used as a row index, and the
        /// frequency ID is read from that row's hidRowId field.
        /// </summary>
        protected void grdLineDetailFrequency_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "EditLineDetailFrequency")
            {
                int rowIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = this.grdLineDetailFrequency.Rows[rowIndex];
                HiddenField hidRowId = (HiddenField)row.FindControl("hidRowId");
                this.hidAction.Value = "Insert";
                this.PrepareToUpdateLineDetailFrequency(Convert.ToInt32(hidRowId.Value));
            }
        }

        /// <summary>
        /// Rewrites the second and third cells as HH:mm, so the date part stored with each time is
        /// not shown. A null time makes Convert.ToDateTime throw here.
        /// </summary>
        protected void grdLineDetailFrequency_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;
                e.Row.Cells[1].Text = Convert.ToDateTime(drv[TableDefinitions.LineDetailFrequencyTd._LDF_TIMESTART.Name]).ToString("HH:mm");
                e.Row.Cells[2].Text = Convert.ToDateTime(drv[TableDefinitions.LineDetailFrequencyTd._LDF_TIMEEND.Name]).ToString("HH:mm");
            }
        }

        #endregion

        #region ButtonEvents

        /// <summary>
        /// Every request, postbacks included, goes through Interface_LoadPage before the clicked
        /// control's handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        /// <summary>
        /// A successful save has already cleared hidLineDetailFrequencyID and hidden the cancel
        /// button. A failed insert leaves the ID empty, so the button is hidden here too. After a
        /// failed update the ID is kept and the button stays as it was.
        /// </summary>
        protected void btnLineDetailFrequencySave_Click(object sender, EventArgs e)
        {
            this.Interface_SaveLineDetailFrequency();
            if (string.IsNullOrEmpty(this.hidLineDetailFrequencyID.Value))
            {
                this.btnLineDetailFrequencyCancel.Attributes.CssStyle.Add("display", "none");
            }
        }

        protected void btnSaveLineDetails_Click(object sender, EventArgs e)
        {
            this.Interface_SaveLineDetails();
        }

        /// <summary>
        /// Saves the provider links posted in hidListProvidersSel for the current line.
        /// </summary>
        protected void btnSaveTransportProviderxLineMt(object sender, EventArgs e)
        {
            this.Interface_SaveTransportProviderxLineMt();
        }

        /// <summary>
        /// Returns to the line list page without saving anything on the form.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            this.Response.Redirect(this.MasterPage.BaseURL + "Seltefen/Admin/Line/LineMtList.aspx");
        }

        #endregion
    }
}
