/*
 * Code-behind for an edit form that maintains one line section, identified by a line-detail id and
 * a section id, together with its validation points, the infrastructure devices of each point and
 * the fare connections from this section to destination sections. Page_Load runs
 * Interface_LoadPage, where LoadEditMode rebuilds the current ids on every request from the query
 * string or, failing that, from hidRowEditLdId and hidRowEditLsId; in edit mode PrepareToUpdate
 * then fills the header fields and locks them. Hidden fields carry the state across postbacks: the
 * section ids, the selected validation point in HiddenValPointId and the device row being edited
 * in hidPointInfraId. Button, grid and repeater handlers save through the
 * WebAdminExternalInterfaces classes and then reload the lists they changed. On the fare tab, a
 * filter first binds candidate connections into rptFares, and Interface_InsertFare later reads
 * back the values bound into each repeater row.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using QueryDictionaries = CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LineSectionsForm : BaseSeltefenPage
    {
        #region Methods
        /// <summary>
        /// Does all per-request setup: it registers scripts, sets the base page flags, resolves
        /// edit mode and then refreshes the provider and line descriptions from their hidden ids.
        /// Page_Load runs it before any control event handler, so the handlers see the ids that
        /// LoadEditMode restored.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                base.HasValidation = true;
                base.HasGrid = true;
                base.HasCalendar = true;
                base.HasMaskedInput = true;
                base.LoadHeader();
                MasterPage.AddJavaScript("Pages/LineConnection/LineConnectionsForm.js");

                LoadEditMode();
                // The descriptions are re-read from the ids on every request, postbacks included,
                // so the text boxes match ids that a search popup may have written on the client.
                // When an id matches no row, the posted text is left as it is.
                if (!string.IsNullOrEmpty(hidTranspProviderId.Value)) LoadTranspProviderDesc();
                if (!string.IsNullOrEmpty(hidLineDetailsId.Value)) LoadLineDetailsDesc();
                
                // Passes a CSS id selector, '#' plus the client id of hidRowEditLdId, to
                // SetPageSettings when the page body loads.
                MasterPage.AddJavaScriptBodyOnLoad("SetPageSettings('#" + hidRowEditLdId.ClientID + "');");
            }
            catch (Exception e)
            {
                // Any exception raised during setup is shown as a browser alert with its message
                // instead of propagating, so the page still renders with whatever state was
                // reached.
                MasterPage.JavaScriptAlert(e.Message);
            }
        }
        /// <summary>
        /// Line-detail id of the section being edited. A page instance does not survive between
        /// requests, so LoadEditMode rebuilds this field on every request and
        /// Interface_SaveRegister sets it after a successful save.
        /// </summary>
        private decimal gRowEditLdId;
        /// <summary>
        /// Section id paired with gRowEditLdId. PrepareToUpdate reads both fields, so they must be
        /// set before it runs.
        /// </summary>
        private decimal gRowEditLsId;
        /// <summary>
        /// Decides whether the page edits an existing section. Both query string values must be
        /// present and non-empty; otherwise both hidden fields must convert to values above zero.
        /// Example: RowEditLdId=5 and RowEditLsId=9 in the URL set both fields and both hidden
        /// fields to 5 and 9. If the query string lacks them, hidden fields already holding 5 and 9
        /// still select edit mode.
        /// </summary>
        private void LoadEditMode()
        {
            // Each search and clear image takes its icon from the folder of the current skin. All
            // four pairs are set again on every request.
            imgTranspProviderSearch.Src = "~/Skin/" + MasterPage.SkinFolder + "/Img/ico_lista.gif";
            imgTranspProviderClear.Src = "~/Skin/" + MasterPage.SkinFolder + "/Img/textfield_delete.png";
            
            imgLineDetailsSearch.Src = "~/Skin/" + MasterPage.SkinFolder + "/Img/ico_lista.gif";
            imgLineClear.Src = "~/Skin/" + MasterPage.SkinFolder + "/Img/textfield_delete.png";

            imgTranspProviderDestSearch.Src = "~/Skin/" + MasterPage.SkinFolder + "/Img/ico_lista.gif";
            imgTranspProviderDestClear.Src = "~/Skin/" + MasterPage.SkinFolder + "/Img/textfield_delete.png";

            imgLineDetailsDestSearch.Src = "~/Skin/" + MasterPage.SkinFolder + "/Img/ico_lista.gif";
            imgLineDetailsDestClear.Src = "~/Skin/" + MasterPage.SkinFolder + "/Img/textfield_delete.png";

            bool vbEditMode;

            // Only the first request clears the destination filter and the fare list, so filter
            // values and bound fares survive postbacks.
            if (!IsPostBack) Interface_ClearFilter();

            // The device mode list is bound once. On postbacks the control's own state keeps its
            // items and the user's selection.
            if (!IsPostBack) LoadComboDeviceMode();

                // The query string takes precedence over the hidden fields, and both of its ids
                // must be present for it to count.
                if (Request.QueryString["RowEditLdId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditLdId"].ToString()) 
                    && Request.QueryString["RowEditLsId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditLsId"].ToString()))
                {
                    vbEditMode = true;

                    gRowEditLdId = Request.QueryString["RowEditLdId"].DBToDecimal();
                    hidRowEditLdId.Value = gRowEditLdId.ToString();
                    gRowEditLsId = Request.QueryString["RowEditLsId"].DBToDecimal();
                    hidRowEditLsId.Value = gRowEditLsId.ToString();
                }
                else 
                {
                    // After Interface_SaveRegister has stored the new ids in the hidden fields,
                    // this branch keeps later postbacks in edit mode. The hidden fields only count
                    // if both convert to values above zero.
                    if (hidRowEditLdId.Value.DBToDecimal() > 0 && hidRowEditLsId.Value.DBToDecimal() > 0)
                    {
                        gRowEditLdId = hidRowEditLdId.Value.DBToDecimal();
                        gRowEditLsId = hidRowEditLsId.Value.DBToDecimal();
                        vbEditMode = true;
                    }
                    else vbEditMode = false;
                }

            // These three buttons start disabled on every request, and only PrepareToUpdate
            // enables them after the section row is found. A section that has not been saved yet
            // therefore cannot get validation points or devices.
            btnSaveValPoint.Enabled = false;
            btnNewValPoint.Enabled = false;
            btnSavePointInfra.Enabled = false;
            // The position literal gets an empty value until UpdateNextPointInfraPosition or a
            // grid edit supplies a number.
            litPointInfraPosition.Text = string.Format(GetLocalResourceObject("litPointInfraPosition.Text").ToString(), string.Empty);

            if (vbEditMode) PrepareToUpdate();
        }
        
        /// <summary>
        /// Puts the form in insert state: the save button shows the insert caption, the description
        /// is emptied and the validation point save button is disabled.
        /// </summary>
        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtDesc.Text = string.Empty;
            btnSaveValPoint.Enabled = false;
        }

        /// <summary>
        /// Looks up the section by both ids and copies provider, line and description from the
        /// first row. The result row carries columns named after the transport provider and line
        /// detail tables as well as the section table. If no row is found, an information alert is
        /// shown; if the result is invalid, its error messages are shown. In both of those cases
        /// the buttons stay disabled.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            DataTable ldtLineSections;
            OperationResult loLineSections;
            DataFieldCollection loDataFildsCollection = new DataFieldCollection();
            // The filter uses gRowEditLdId and gRowEditLsId, not the hidden fields, so callers
            // must set those fields first.
            loDataFildsCollection.Add(TableDefinitions.LineSectionsTd._LD_ID, this.gRowEditLdId);
            loDataFildsCollection.Add(TableDefinitions.LineSectionsTd._LS_ID, this.gRowEditLsId);
            
            loLineSections = WebAdminExternalInterfaces.LineSections.List(LocalInstance.ConnectionInfo, loDataFildsCollection);
            if (loLineSections.IsValid)
            {
                ldtLineSections = (DataTable)loLineSections.ReturnObject;

                if (ldtLineSections.Rows.Count > 0)
                {
                    hidTranspProviderId.Value = ldtLineSections.Rows[0][TableDefinitions.TransportProvidersTd._TP_ID.Name].ToString();
                    txtTranspProvider.Text = ldtLineSections.Rows[0][TableDefinitions.TransportProvidersTd._TP_DESC.Name].ToString();
                    txtLine.Text = ldtLineSections.Rows[0][TableDefinitions.LineDetailsTd._LD_DESC.Name].ToString();
                    hidLineDetailsId.Value = ldtLineSections.Rows[0][TableDefinitions.LineDetailsTd._LD_ID.Name].ToString();

                    // The description is copied only on the first request, so text typed before a
                    // postback is not overwritten with the stored value.
                    if (!IsPostBack)
                    {
                        txtDesc.Text = ldtLineSections.Rows[0][TableDefinitions.LineSectionsTd._LS_DESC.Name].ToString();
                    }
                    // Hides the search and clear images so that the provider and line of an
                    // existing section cannot be changed from the form.
                    imgLineClear.Visible = false;
                    imgLineDetailsSearch.Visible = false;

                    imgTranspProviderClear.Visible = false;
                    imgTranspProviderSearch.Visible = false;
                    
                    // The repeater is bound only on the first request. Handlers that change
                    // validation points or devices call LoadValPointRepeater themselves.
                    if (!IsPostBack) LoadValPointRepeater();
                    btnSaveValPoint.Enabled = true;
                    btnNewValPoint.Enabled = true;
                    // Saving a device needs a selected validation point, so its button is enabled
                    // only when HiddenValPointId is set.
                    if (!string.IsNullOrEmpty(HiddenValPointId.Value)) btnSavePointInfra.Enabled = true;
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Information);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(loLineSections.GetErrorMessages());
            }
        }
        
        /// <summary>
        /// Fills the provider text box from the row matching hidTranspProviderId. If no row
        /// matches, the text box keeps its current text.
        /// </summary>
        private void LoadTranspProviderDesc()
        {
            DataTable ldtTransportProviders;
            DataFieldCollection loDataFildsCollection = new DataFieldCollection();
            loDataFildsCollection.Add(TableDefinitions.TransportProvidersTd._TP_ID, hidTranspProviderId.Value);
            ldtTransportProviders = (DataTable)TransportProvider.List(LocalInstance.ConnectionInfo, loDataFildsCollection).ReturnObject;

            if(ldtTransportProviders.Rows.Count != 0)
                txtTranspProvider.Text = ldtTransportProviders.Rows[0][TableDefinitions.TransportProvidersTd._TP_DESC.Name].ToString();
        }

        /// <summary>
        /// Same lookup as LoadTranspProviderDesc, but for the line: it filters LineDetails by
        /// hidLineDetailsId and copies the description of the first row.
        /// </summary>
        private void LoadLineDetailsDesc()
        {
            DataTable ldtLineDetails;
            DataFieldCollection loDataFildsCollection = new DataFieldCollection();
            loDataFildsCollection.Add(TableDefinitions.LineDetailsTd._LD_ID, hidLineDetailsId.Value);
            ldtLineDetails = (DataTable)WebAdminExternalInterfaces.LineDetails.List(LocalInstance.ConnectionInfo, loDataFildsCollection).ReturnObject;

            if (ldtLineDetails.Rows.Count != 0)
                txtLine.Text = ldtLineDetails.Rows[0][TableDefinitions.LineDetailsTd._LD_DESC.Name].ToString();
            
        }

        

        /// <summary>
        /// Saves the section header from the form. On success it stores the ids in the hidden
        /// fields and the page fields, then reloads the form through PrepareToUpdate. On failure it
        /// shows the error messages and leaves the state as it was.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult loLineSections;
            DataFieldCollection loDataFildsCollection = new DataFieldCollection();

            // Either branch takes the line-detail id from hidLineDetailsId. LD_ID is left out only
            // when hidRowEditLdId is not positive and hidLineDetailsId does not convert to a
            // positive value either.
            if(this.hidRowEditLdId.Value.DBToDecimal() > 0) loDataFildsCollection.Add(TableDefinitions.LineSectionsTd._LD_ID, this.hidLineDetailsId.Value.DBToDecimal());
            else if (hidLineDetailsId.Value.DBToDecimal() > 0) loDataFildsCollection.Add(TableDefinitions.LineSectionsTd._LD_ID, this.hidLineDetailsId.Value.DBToDecimal());
            
            // LS_ID is sent only when a positive section id is already held. A first save
            // therefore goes without one, and its ReturnObject is then taken as the section id.
            if (this.hidRowEditLsId.Value.DBToDecimal() > 0) loDataFildsCollection.Add(TableDefinitions.LineSectionsTd._LS_ID, this.hidRowEditLsId.Value.DBToDecimal());
            loDataFildsCollection.Add(TableDefinitions.LineSectionsTd._LS_DESC, txtDesc.Text);
            // Every save of the section sets status "A", the current server time and the session
            // user's truncated name.
            loDataFildsCollection.Add(TableDefinitions.LineSectionsTd._LS_STATUS, "A");
            loDataFildsCollection.Add(TableDefinitions.LineSectionsTd._LS_REGDATE, DateTime.Now);
            loDataFildsCollection.Add(TableDefinitions.LineSectionsTd._LS_REGUSER, SessionUser.TruncName);
            
            loLineSections = WebAdminExternalInterfaces.LineSections.SaveRegister(LocalInstance.ConnectionInfo, loDataFildsCollection);
            
            if (loLineSections.IsValid)
            {
                // Example: hidLineDetailsId "12" and a returned object of 34 give hidRowEditLdId
                // "12" and hidRowEditLsId "34". The page fields then become 12 and 34, and
                // PrepareToUpdate lists the section with LD_ID 12 and LS_ID 34.
                hidRowEditLdId.Value = hidLineDetailsId.Value;
                hidRowEditLsId.Value = loLineSections.ReturnObject.ToString();

                gRowEditLdId = hidRowEditLdId.Value.DBToDecimal();
                gRowEditLsId = hidRowEditLsId.Value.DBToDecimal();

                MasterPage.JavaScriptAlert(loLineSections.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);

                // PrepareToUpdate runs during a postback here, so it keeps the typed description
                // and does not rebind the validation point repeater.
                this.PrepareToUpdate();
            }
            else
            {
                MasterPage.JavaScriptAlert(loLineSections.GetErrorMessages());
            }
        }

        /// <summary>
        /// Saves the validation point typed in txtValPointDesc under the current section, which is
        /// identified by the hidden row-edit ids. On success the point becomes the selected one and
        /// the device position and the repeater are refreshed.
        /// </summary>
        private void Interface_SaveValPointRegister()
        {
            OperationResult loOr;
            DataFieldCollection loDataFildsCollection = new DataFieldCollection();

            // VPT_ID is sent only when a point is selected, either after a save or after choosing
            // one in the repeater. A blank HiddenValPointId saves without it.
            if(!string.IsNullOrEmpty(HiddenValPointId.Value))loDataFildsCollection.Add(TableDefinitions.ValidationPointTd._VPT_ID, HiddenValPointId.Value);
            loDataFildsCollection.Add(TableDefinitions.ValidationPointTd._LD_ID, hidRowEditLdId.Value);
            loDataFildsCollection.Add(TableDefinitions.ValidationPointTd._LS_ID, hidRowEditLsId.Value);
            loDataFildsCollection.Add(TableDefinitions.ValidationPointTd._VPT_DESC, txtValPointDesc.Text);
            loDataFildsCollection.Add(TableDefinitions.ValidationPointTd._VPT_STATUS, "A");
            loDataFildsCollection.Add(TableDefinitions.ValidationPointTd._VPT_REGDATE, DateTime.Now);
            loDataFildsCollection.Add(TableDefinitions.ValidationPointTd._VPT_REGUSER, SessionUser.TruncName);

            loOr = WebAdminExternalInterfaces.ValidationPoint.SaveRegister(LocalInstance.ConnectionInfo, loDataFildsCollection);

            if (loOr.IsValid)
            {
                MasterPage.JavaScriptAlert(loOr.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                // Keeping the returned id makes the next save of this form send this point's
                // VPT_ID. It also gives the device saves the VPT_ID they attach to.
                HiddenValPointId.Value = loOr.ReturnObject.ToString();
                btnSavePointInfra.Enabled = true;
                // This must run after HiddenValPointId is set, because it queries the next
                // sequence for that id.
                UpdateNextPointInfraPosition();
                LoadValPointRepeater();
            }
            else
            {
                MasterPage.JavaScriptAlert(loOr.GetErrorMessages());
            }
        }

        /// <summary>
        /// Clears the selected validation point so that the next save goes without a VPT_ID. It
        /// also empties the device grid and resets the device mode list.
        /// </summary>
        private void Interface_NewValPoint()
        {
            HiddenValPointId.Value = string.Empty;
            txtValPointDesc.Text = string.Empty;
            txtValPointDesc.Focus();
            grdPointInfra.DataSource = null;
            grdPointInfra.DataBind();
            // Index 0 is the placeholder item that LoadComboDeviceMode adds before binding.
            ddlDeviceMode.SelectedIndex = 0;
            
            // Runs with an empty HiddenValPointId, so the shown position is whatever
            // GetNextSequence returns for that empty filter.
            UpdateNextPointInfraPosition();
        }
        /// <summary>
        /// Binds the device modes with active status to ddlDeviceMode, showing their description
        /// and using their id as the value.
        /// </summary>
        private void LoadComboDeviceMode()
        {
            DataFieldCollection ródFieldsCollection = new DataFieldCollection();

            ddlDeviceMode.Items.Clear();
            // AppendDataBoundItems keeps the placeholder item added just before DataBind, and
            // Items.Clear removes anything left from earlier. Without these calls, the placeholder
            // would be lost or items would be duplicated.
            ddlDeviceMode.AppendDataBoundItems = true;
            ddlDeviceMode.DataTextField = TableDefinitions.DeviceModeTd._DVM_DESC.Name;
            ddlDeviceMode.DataValueField = TableDefinitions.DeviceModeTd._DVM_ID.Name;
            // The placeholder has an empty value, so a save with nothing selected sends an empty
            // DVM_ID.
            ddlDeviceMode.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
            ródFieldsCollection.Add(TableDefinitions.DeviceModeTd._DVM_STATUS, RegStatus.Active);
            ddlDeviceMode.DataSource = (DataTable)WebAdminExternalInterfaces.DeviceMode.List(LocalInstance.ConnectionInfo, ródFieldsCollection).ReturnObject;

            ddlDeviceMode.DataBind();
        }

        /// <summary>
        /// Inserts or updates one device of the selected validation point. On success it returns
        /// the form to insert state and reloads the grid, the next position and the repeater; on
        /// failure it only shows the error messages.
        /// </summary>
        private void Interface_SavePointInfraRegister()
        {
            OperationResult loOr;
            DataFieldCollection loDataFildsCollection = new DataFieldCollection();

            // PTI_ID is present only after an EditRow command in grdPointInfra has filled
            // hidPointInfraId.
            if (!string.IsNullOrEmpty(hidPointInfraId.Value)) loDataFildsCollection.Add(TableDefinitions.PointInfrastructureTd._PTI_ID, hidPointInfraId.Value);
            loDataFildsCollection.Add(TableDefinitions.PointInfrastructureTd._DVM_ID, ddlDeviceMode.SelectedValue);
            // Every device is saved with the fixed description "DEFAULT". The device mode and the
            // validation point are the only values taken from the user.
            loDataFildsCollection.Add(TableDefinitions.PointInfrastructureTd._PTI_DESC, "DEFAULT");
            loDataFildsCollection.Add(TableDefinitions.PointInfrastructureTd._PTI_REGDATE, DateTime.Now);
            loDataFildsCollection.Add(TableDefinitions.PointInfrastructureTd._PTI_STATUS, "A");
            loDataFildsCollection.Add(TableDefinitions.PointInfrastructureTd._PTI_REGUSER, SessionUser.TruncName);
            // Ties the device to HiddenValPointId. The save button is enabled only when that field
            // is set, or right after a validation point save.
            loDataFildsCollection.Add(TableDefinitions.PointInfrastructureTd._VPT_ID, HiddenValPointId.Value);

            loOr = WebAdminExternalInterfaces.PointInfrastructure.SaveRegister(LocalInstance.ConnectionInfo, loDataFildsCollection);

            if (loOr.IsValid)
            {
                MasterPage.JavaScriptAlert(loOr.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                btnSavePointInfra.Enabled = true;
                // Clearing hidPointInfraId, resetting the list and restoring the insert caption
                // make the next click add a new device instead of changing the one just edited.
                hidPointInfraId.Value = string.Empty;
                ddlDeviceMode.SelectedIndex = 0;
                LoadPointInfraGrid();
                UpdateNextPointInfraPosition();
                LoadValPointRepeater();
                btnSavePointInfra.Text = GetLocalResourceObject("btnSavePointInfra.Insert.Text").ToString();
            }
            else
            {
                MasterPage.JavaScriptAlert(loOr.GetErrorMessages());
            }
        }

        /// <summary>
        /// Asks PointInfrastructure.GetNextSequence for the next position under the selected
        /// validation point and places the number into the localized position text.
        /// </summary>
        private void UpdateNextPointInfraPosition()
        {
            DataFieldCollection loDataFildsCollection = new DataFieldCollection();
            loDataFildsCollection.Add(TableDefinitions.PointInfrastructureTd._VPT_ID, HiddenValPointId.Value);
            decimal loNextPositionResult = WebAdminExternalInterfaces.PointInfrastructure.GetNextSequence(LocalInstance.ConnectionInfo, loDataFildsCollection);

            litPointInfraPosition.Text = string.Format(GetLocalResourceObject("litPointInfraPosition.Text").ToString(), loNextPositionResult.ToString());
        }

        /// <summary>
        /// Binds grdPointInfra to the devices whose VPT_ID matches HiddenValPointId. An invalid
        /// result shows its errors and leaves the grid bound as it was.
        /// </summary>
        private void LoadPointInfraGrid()
        {
            OperationResult loOr = new OperationResult();
            DataFieldCollection loDataFildsCollection = new DataFieldCollection();
            
            loDataFildsCollection.Add(TableDefinitions.PointInfrastructureTd._VPT_ID, HiddenValPointId.Value);

            loOr = WebAdminExternalInterfaces.PointInfrastructure.List(LocalInstance.ConnectionInfo, loDataFildsCollection);
            if (loOr.IsValid)
            {
                DataTable ldtPointInfra = (DataTable)loOr.ReturnObject;

                grdPointInfra.DataSource = ldtPointInfra;
                grdPointInfra.DataBind();
            }
            else
            {
                MasterPage.JavaScriptAlert(loOr.GetErrorMessages());
            }
        }

        /// <summary>
        /// Binds the validation points of the current section, using the hidden row-edit ids.
        /// rptValPoint_ItemDataBound then fills the nested device grid of each item with a query of
        /// its own.
        /// </summary>
        private void LoadValPointRepeater()
        {
            DataTable ldtValPoint;
            DataFieldCollection loDataFildsCollection = new DataFieldCollection();
            loDataFildsCollection.Add(TableDefinitions.ValidationPointTd._LD_ID, hidRowEditLdId.Value);
            loDataFildsCollection.Add(TableDefinitions.ValidationPointTd._LS_ID, hidRowEditLsId.Value);
            ldtValPoint = (DataTable)WebAdminExternalInterfaces.ValidationPoint.List(LocalInstance.ConnectionInfo, loDataFildsCollection).ReturnObject;

            rptValPoint.DataSource = ldtValPoint;
            rptValPoint.DataBind();
        }

        /// <summary>
        /// Loads the validation point chosen in the repeater into the edit area: its description,
        /// an enabled device button and its device grid. If no row matches, none of these change.
        /// </summary>
        private void LoadValPointEdit()
        {
            OperationResult loOr = new OperationResult();
            DataFieldCollection loDataFildsCollection = new DataFieldCollection();
            loDataFildsCollection.Add(TableDefinitions.ValidationPointTd._VPT_ID, HiddenValPointId.Value);

            loOr = WebAdminExternalInterfaces.ValidationPoint.List(LocalInstance.ConnectionInfo, loDataFildsCollection);
            if (loOr.IsValid)
            {
                DataTable ldtValPoint = (DataTable)loOr.ReturnObject;

                if (ldtValPoint.Rows.Count > 0)
                {
                    txtValPointDesc.Text = ldtValPoint.Rows[0][TableDefinitions.ValidationPointTd._VPT_DESC.Name].ToString();
                    btnSavePointInfra.Enabled = true;
                    LoadPointInfraGrid();
                }
            }
        }

        /// <summary>
        /// Destination counterpart of LoadLineDetailsDesc: it fills txtLineDest from
        /// hidLineDetailsDestId.
        /// </summary>
        private void LoadLineDetailsDescDest()
        {
            DataTable ldtLineDetails;
            DataFieldCollection loDataFildsCollection = new DataFieldCollection();
            loDataFildsCollection.Add(TableDefinitions.LineDetailsTd._LD_ID, hidLineDetailsDestId.Value);
            ldtLineDetails = (DataTable)WebAdminExternalInterfaces.LineDetails.List(LocalInstance.ConnectionInfo, loDataFildsCollection).ReturnObject;

            if (ldtLineDetails.Rows.Count != 0)
                txtLineDest.Text = ldtLineDetails.Rows[0][TableDefinitions.LineDetailsTd._LD_DESC.Name].ToString();

        }

        /// <summary>
        /// Destination counterpart of LoadTranspProviderDesc: it fills txtTranspProviderDest from
        /// hidTranspProviderDestId.
        /// </summary>
        private void LoadTranspProviderDescDest()
        {
            DataTable ldtTransportProviders;
            DataFieldCollection loDataFildsCollection = new DataFieldCollection();
            loDataFildsCollection.Add(TableDefinitions.TransportProvidersTd._TP_ID, hidTranspProviderDestId.Value);
            ldtTransportProviders = (DataTable)TransportProvider.List(LocalInstance.ConnectionInfo, loDataFildsCollection).ReturnObject;

            if (ldtTransportProviders.Rows.Count != 0)
                txtTranspProviderDest.Text = ldtTransportProviders.Rows[0][TableDefinitions.TransportProvidersTd._TP_DESC.Name].ToString();
        }

        /// <summary>
        /// Resets the destination filter. It empties both destination boxes and their ids, unbinds
        /// the fare list and hides the insert button, so fares cannot be saved until a filter is
        /// run again.
        /// </summary>
        private void Interface_ClearFilter()
        {
            txtTranspProviderDest.Text = string.Empty;
            txtLineDest.Text = string.Empty;

            hidLineDetailsDestId.Value = string.Empty;
            hidTranspProviderDestId.Value = string.Empty;
            rptFares.DataSource = null;
            rptFares.DataBind();
            btnInsertFare.Visible = false;
        }

        /// <summary>
        /// Lists destination candidates for a fare connection through LineConnection.ListDest. Each
        /// field is added only when its hidden value is non-empty.
        /// </summary>
        private void Interface_Filter()
        {
            DataFieldCollection loDataFieldsCollection = new DataFieldCollection();
            // The second collection identifies the current section by LD_ID and LS_ID. The first
            // collection carries the destination filters and the origin keys of the connection.
            DataFieldCollection loDataFieldsCollection2 = new DataFieldCollection();

            if (!string.IsNullOrEmpty(hidTranspProviderDestId.Value)) loDataFieldsCollection.Add(TableDefinitions.TransportProvidersTd._TP_ID, hidTranspProviderDestId.Value);
            if (!string.IsNullOrEmpty(hidLineDetailsDestId.Value)) loDataFieldsCollection.Add(TableDefinitions.LineSectionsTd._LD_ID, hidLineDetailsDestId.Value);

            //Origem
            if (!string.IsNullOrEmpty(hidLineDetailsId.Value)) loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_LDIDORIG, hidLineDetailsId.Value);
            if (!string.IsNullOrEmpty(hidRowEditLsId.Value))
            {
                // The section id doubles as the origin station id of the connection.
                loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_STATIONIDORIG, hidRowEditLsId.Value);
                loDataFieldsCollection2.Add(TableDefinitions.LineSectionsTd._LS_ID, hidRowEditLsId.Value);
            }
            if (!string.IsNullOrEmpty(hidRowEditLdId.Value)) loDataFieldsCollection2.Add(TableDefinitions.LineSectionsTd._LD_ID, hidRowEditLdId.Value);

            OperationResult loOrDest = WebAdminExternalInterfaces.LineConnection.ListDest(LocalInstance.ConnectionInfo, loDataFieldsCollection, loDataFieldsCollection2);

            rptFares.DataSource = (DataTable)loOrDest.ReturnObject;
            rptFares.DataBind();
            // The insert button is only ever made visible here. An empty result leaves it in
            // whatever state it had before.
            if (((DataTable)loOrDest.ReturnObject).Rows.Count > 0) btnInsertFare.Visible = true;

        }

        /// <summary>
        /// Lists the existing connections that start from this section through
        /// LineConnection.ListOrig. It does nothing unless provider, line and section are all set,
        /// in which case the fare list keeps its previous contents.
        /// </summary>
        private void Interface_FilterConnectionFare()
        {
            DataFieldCollection loDataFieldsCollection = new DataFieldCollection();

            //Origem
            if (!string.IsNullOrEmpty(hidTranspProviderId.Value) && !string.IsNullOrEmpty(hidLineDetailsId.Value) && !string.IsNullOrEmpty(hidRowEditLsId.Value))
            {
                loDataFieldsCollection.Add(TableDefinitions.TransportProvidersTd._TP_ID, hidTranspProviderId.Value);
                loDataFieldsCollection.Add(TableDefinitions.LineSectionsTd._LD_ID, hidLineDetailsId.Value);
                loDataFieldsCollection.Add(TableDefinitions.LineSectionsTd._LS_ID, hidRowEditLsId.Value);

                OperationResult loOrDest = WebAdminExternalInterfaces.LineConnection.ListOrig(LocalInstance.ConnectionInfo, loDataFieldsCollection);

                rptFares.DataSource = (DataTable)loOrDest.ReturnObject;
                rptFares.DataBind();
                if (((DataTable)loOrDest.ReturnObject).Rows.Count > 0) btnInsertFare.Visible = true;
            }
        }
        

        /// <summary>
        /// Saves the fares typed into rptFares. For each filled row, it first closes the connection
        /// the row came from, if any, and then adds a new active connection from this section to
        /// the row's destination.
        /// </summary>
        private void Interface_InsertFare()
        {
            OperationResult loOr = new OperationResult();
            SqlQuery loQuery;
            DataTable loDt;
            // A single collection is reused for every call and is cleared before each use, so no
            // fields carry over from one row or call to the next.
            DataFieldCollection loDataFieldsCollection = new DataFieldCollection();
            foreach (RepeaterItem loItem in rptFares.Items)
            {
                // This variable is not read anywhere in the loop.
                decimal loPrvIdOrig = 0;

                TextBox txtPrice = (TextBox)loItem.FindControl("txtPrice");
                TextBox txtStartDate = (TextBox)loItem.FindControl("txtStartDate");
                TextBox txtTimeoutFare = (TextBox)loItem.FindControl("txtTimeoutFare");
                TextBox txtTimeConnection = (TextBox)loItem.FindControl("txtTimeConnection");

                Literal litLCO_IDValue = (Literal)loItem.FindControl("lLCO_IDValue");
                Literal litLD_IDDestValue = (Literal)loItem.FindControl("lLD_IDDestValue");
                Literal litLS_IDDestValue = (Literal)loItem.FindControl("lLS_IDDestValue");
                Literal litEntDestValue = (Literal)loItem.FindControl("lEntityDestValue");
                Literal litPRV_IDDestValue = (Literal)loItem.FindControl("lPRV_IDDestValue");

                // A row is processed only when price, start date, fare timeout and connection time
                // are all filled. Other rows are skipped without a message.
                if (!string.IsNullOrEmpty(txtPrice.Text) && !string.IsNullOrEmpty(txtStartDate.Text) && !string.IsNullOrEmpty(txtTimeoutFare.Text) && !string.IsNullOrEmpty(txtTimeConnection.Text))
                {
                    // lLCO_IDValue is filled only for rows that came from an existing connection
                    // (see rptFares_OnItemDataBound). Rows built from a plain section carry an
                    // empty id and skip the closing step.
                    if (!string.IsNullOrEmpty(litLCO_IDValue.Text))
                    {
                        loDataFieldsCollection.Clear();
                        loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_ID, litLCO_IDValue.Text.DBToDecimal());
                        loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_STATUS, RegStatus.Inactive);
                        // The old connection ends on the day before the new start. For example, a
                        // start date on the 10th gives the old connection an end date on the 9th,
                        // so the two date ranges do not overlap.
                        loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_ENDDATE, txtStartDate.Text.DBToDateTime().AddDays(-1));
                        loOr = WebAdminExternalInterfaces.LineConnection.SaveRegister(LocalInstance.ConnectionInfo, loDataFieldsCollection);
                        if (!loOr.IsValid)
                        {
                            MasterPage.JavaScriptAlert(loOr.GetErrorMessages());
                            // If the old connection cannot be closed, the row is skipped, so no
                            // new connection is added next to one that is still open.
                            continue;
                        }
                    }

                    loDataFieldsCollection.Clear();
                    // The destination keys come from the literals bound in
                    // rptFares_OnItemDataBound. The origin keys come from the hidden fields of
                    // this section.
                    loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_LDIDDEST, litLD_IDDestValue.Text.DBToDecimal());
                    loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_STATIONIDDEST, litLS_IDDestValue.Text.DBToDecimal());
                    loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_ENTITYDEST, litEntDestValue.Text.DBToDecimal());
                    loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_PRVIDDEST, litPRV_IDDestValue.Text.DBToDecimal());

                    loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_LDIDORIG, hidLineDetailsId.Value.DBToDecimal());

                    loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_PRICE, txtPrice.Text.DBToDecimal());
                    loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_STARTDATE, txtStartDate.Text.DBToDateTime());
                    loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_STATIONIDORIG, hidRowEditLsId.Value.DBToDecimal());
                    loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_TIME, txtTimeConnection.Text.DBToDecimal());
                    loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_TIMEOUTFARE, txtTimeoutFare.Text.DBToDecimal());

                    // Looks up the origin provider. It appends to the stored query a condition
                    // comparing the TP_ID column of the transport provider alias with the
                    // parameter of the same name, which is added on the next line with the value
                    // of hidTranspProviderId.
                    loQuery = new SqlQuery(Instance.CreateDatabase(LocalInstance.ConnectionInfo), QueryDictionaries.TransportProviderQd.qTransportProviderWithProviderEntity);
                    loQuery.Query +=
                        " AND " + TableDefinitions.TransportProvidersTd.TableAlias + "." + TableDefinitions.TransportProvidersTd._TP_ID.Name + "=" +
                        ">>" + TableDefinitions.TransportProvidersTd._TP_ID.Name;
                    loQuery.AddParameter(TableDefinitions.TransportProvidersTd._TP_ID.Name, hidTranspProviderId.Value.DBToDecimal());
                    loDt = loQuery.ExecuteDataTable();

                    // LCO_PRVIDORIG is added only when the provider query returns a row. Otherwise
                    // the connection is saved without it.
                    if (loDt.Rows.Count > 0)
                    {
                        loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_PRVIDORIG, loDt.Rows[0][TableDefinitions.ProviderTd._PRV_ID.Name].DBToDecimal());
                    }

                    loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_STATUS, "A");
                    loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_REGDATE, DateTime.Now);
                    loDataFieldsCollection.Add(TableDefinitions.LineConnectionTd._LCO_REGUSER, SessionUser.TruncName);

                    loOr = WebAdminExternalInterfaces.LineConnection.SaveRegister(LocalInstance.ConnectionInfo, loDataFieldsCollection);

                    // A failed insert is reported, and the loop goes on to the next row.
                    if (!loOr.IsValid) MasterPage.JavaScriptAlert(loOr.GetErrorMessages());
                }

            }
            // loOr holds only the last operation done in the loop. The success alert and the
            // clearing of the filter therefore depend on that final call.
            if (loOr.IsValid) 
            { 
                MasterPage.JavaScriptAlert(loOr.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                this.Interface_ClearFilter();
            }
        }
        #endregion Methods

        #region Events
        /// <summary>
        /// Every request runs the shared setup first; for postbacks this happens before the button
        /// and grid handlers run.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        /// <summary>
        /// Clears only the line; the chosen provider stays.
        /// </summary>
        protected void imgLineClear_Click(object sender, EventArgs e)
        {
            txtLine.Text = string.Empty;
            hidLineDetailsId.Value = string.Empty;
        }
        
        /// <summary>
        /// Clearing the provider also clears the line, because the line popup is opened filtered by
        /// the provider id.
        /// </summary>
        protected void imgTranspProviderClear_Click(object sender, EventArgs e)
        {
            txtTranspProvider.Text = string.Empty;
            hidTranspProviderId.Value = string.Empty;
            hidLineDetailsId.Value = string.Empty;
            txtLine.Text = string.Empty;
        }
        
        /// <summary>
        /// Emits a script that opens the line search popup. It passes the client ids of the hidden
        /// id field and the text box the popup is to fill, together with the provider fields.
        /// </summary>
        protected void imgLineDetailsSearch_Click(object sender, EventArgs e)
        {
            decimal liProvider;

            // -1 is sent when no provider is chosen.
            if (string.IsNullOrEmpty(hidTranspProviderId.Value))
                liProvider = -1;
            else
                liProvider = Convert.ToDecimal(hidTranspProviderId.Value);

            string script = string.Empty;

            script = "<script type='text/javascript'>";
            script += "popUpSearchList('LineDetailsSearchPopUp.aspx" +
                        "?ParentFieldId=" + hidLineDetailsId.ClientID +
                        "&ParentFieldText=" + txtLine.ClientID +
                        "&TranspProviderId=" + liProvider + 
                        "&ParentTransportProviderFieldId=" + hidTranspProviderId.ClientID +
                        "&ParentTransportProviderFieldDesc=" + txtTranspProvider.ClientID +
                        "','LineDetailsSearchPopUp');";

            script += "</script>";
            // ClientScript registers only the first block for a given type and key per request.
            // Both search handlers use the key "Close".
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "Close", script);
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        protected void btnSaveValPoint_Click(object sender, EventArgs e)
        {
            this.Interface_SaveValPointRegister();
        }

        protected void btnSavePointInfra_Click(object sender, EventArgs e)
        {
            this.Interface_SavePointInfraRegister();
        }

        protected void btnNewValPoint_Click(object sender, EventArgs e)
        {
            this.Interface_NewValPoint();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }

        /// <summary>
        /// Handles the edit and delete buttons of grdPointInfra. CommandArgument is read as an
        /// index into grdPointInfra.Rows.
        /// </summary>
        protected void grdPointInfra_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = Convert.ToInt32(e.CommandArgument);
            GridViewRow row = grdPointInfra.Rows[index];

            if (e.CommandName == "EditRow")
            {
                // Shows the row's position, taken from the text of its second cell, in place of
                // the next free position.
                litPointInfraPosition.Text = string.Format(GetLocalResourceObject("litPointInfraPosition.Text").ToString(), row.Cells[1].Text);
                HiddenField loHiddenField = (HiddenField)row.FindControl("hidDvmId");
                // Setting SelectedValue throws if the stored device mode is not among the list
                // items, for example when that mode is no longer active.
                ddlDeviceMode.SelectedValue = loHiddenField.Value;
                loHiddenField = (HiddenField)row.FindControl("hidRowId");
                // Filling hidPointInfraId makes the next Interface_SavePointInfraRegister send
                // PTI_ID for this row.
                hidPointInfraId.Value = loHiddenField.Value;
                
                btnSavePointInfra.Text = GetLocalResourceObject("btnSavePointInfra.Update.Text").ToString();
                btnSavePointInfra.Enabled = true;                
            }

            else if (e.CommandName == "DeleteRow")//Recupera o ID
            {
                // Deletes the device and then calls UpdatePositionsByValPointId for the selected
                // validation point; this call takes its arguments in the reverse order. The grid
                // and the repeater are reloaded only when both calls succeed.
                OperationResult loOr = new OperationResult();
                HiddenField loHiddenField = (HiddenField)row.FindControl("hidRowId");

                DataFieldCollection loDataFildsCollection = new DataFieldCollection();
                loDataFildsCollection.Add(TableDefinitions.PointInfrastructureTd._PTI_ID, loHiddenField.Value);
                loDataFildsCollection.Add(TableDefinitions.PointInfrastructureTd._PTI_REGUSER, SessionUser.TruncName);

                loOr = WebAdminExternalInterfaces.PointInfrastructure.Delete(LocalInstance.ConnectionInfo, loDataFildsCollection);
                if (loOr.IsValid)
                {
                    DataFieldCollection loDataFildsCollection2 = new DataFieldCollection();
                    loDataFildsCollection2.Add(TableDefinitions.PointInfrastructureTd._VPT_ID, HiddenValPointId.Value);
                    loOr = WebAdminExternalInterfaces.PointInfrastructure.UpdatePositionsByValPointId(loDataFildsCollection2, LocalInstance.ConnectionInfo);
                    if (loOr.IsValid)
                    {
                        LoadPointInfraGrid();
                        LoadValPointRepeater();
                        MasterPage.JavaScriptAlert(loOr.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                    }
                    else MasterPage.JavaScriptAlert(loOr.GetErrorMessages());
                }
                else
                {
                    MasterPage.JavaScriptAlert(loOr.GetErrorMessages());
                }
            }
        }

        protected void grdPointInfra_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
            }
        }


        /// <summary>
        /// For each validation point item, it writes the encoded description and binds the item's
        /// nested grdPointInfraRpt to that point's devices.
        /// </summary>
        protected void rptValPoint_ItemDataBound(object Sender, RepeaterItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                // Columns are read by position: column 0 is used as the validation point id and
                // column 1 as its description. Changing the column order of the ValidationPoint
                // list would change both.
                System.Data.DataRowView drv = (System.Data.DataRowView)e.Item.DataItem;
                Label label;
                label = (Label)e.Item.FindControl("lblValPointDesc");
                label.Text = HttpUtility.HtmlEncode(drv[1].ToString());


                OperationResult loOr = new OperationResult();
                DataFieldCollection loDataFildsCollection = new DataFieldCollection();
                // Each bound item runs its own PointInfrastructure.List query, so the number of
                // queries grows with the number of validation points.
                loDataFildsCollection.Add(TableDefinitions.PointInfrastructureTd._VPT_ID, drv[0].ToString());

                loOr = WebAdminExternalInterfaces.PointInfrastructure.List(LocalInstance.ConnectionInfo, loDataFildsCollection);
                if (loOr.IsValid)
                {
                    DataTable ldtPointInfraRpt = (DataTable)loOr.ReturnObject;
                    GridView loGrid = (GridView)e.Item.FindControl("grdPointInfraRpt");

                    loGrid.DataSource = ldtPointInfraRpt;
                    loGrid.DataBind();
                }
            }
        }
        /// <summary>
        /// CommandArgument carries the validation point id. An empty argument leaves the current
        /// selection unchanged.
        /// </summary>
        protected void rptValPoint_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandArgument.ToString() != string.Empty)
            {
                HiddenValPointId.Value = e.CommandArgument.ToString();
                LoadValPointEdit();
            }
        }
        protected void btnFilterConnectionFare_Click(object sender, EventArgs e)
        {
            Interface_FilterConnectionFare();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_Filter();
        }

        protected void btnClearFilter_Click(object sender, EventArgs e)
        {
            Interface_ClearFilter();
        }

        /// <summary>
        /// Writes the display values of each fare row, HTML-encoding the text columns, and fills
        /// the key literals that Interface_InsertFare reads back when saving.
        /// </summary>
        protected void rptFares_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                System.Data.DataRowView drv = (System.Data.DataRowView)e.Item.DataItem;

                ((Literal)e.Item.FindControl("lTPDescValue")).Text = HttpUtility.HtmlEncode(drv[TableDefinitions.TransportProvidersTd._TP_DESC.Name].ToString());
                ((Literal)e.Item.FindControl("lLineValue")).Text = HttpUtility.HtmlEncode(drv[TableDefinitions.LineDetailsTd._LD_DESC.Name].ToString());
                ((Literal)e.Item.FindControl("lLineSection")).Text = HttpUtility.HtmlEncode(drv[TableDefinitions.LineSectionsTd._LS_DESC.Name].ToString());
                ((Literal)e.Item.FindControl("lTimeConnection")).Text = drv[TableDefinitions.LineConnectionTd._LCO_TIME.Name].ToString();
                ((Literal)e.Item.FindControl("lPrice")).Text = drv[TableDefinitions.LineConnectionTd._LCO_PRICE.Name].ToString();
                ((Literal)e.Item.FindControl("lTimeoutFare")).Text = drv[TableDefinitions.LineConnectionTd._LCO_TIMEOUTFARE.Name].ToString();
                
                // A row that has a connection id came from an existing connection, so its
                // destination keys are the connection's own columns. Otherwise the row is a plain
                // destination section: its keys come from the section and provider columns and the
                // EN_ENTID column, and the empty connection id tells Interface_InsertFare that
                // there is nothing to close.
                if (!string.IsNullOrEmpty(drv[TableDefinitions.LineConnectionTd._LCO_ID.Name].ToString()))
                {
                    ((Literal)e.Item.FindControl("lLS_IDDestValue")).Text = drv[TableDefinitions.LineConnectionTd._LCO_STATIONIDDEST.Name].ToString();
                    ((Literal)e.Item.FindControl("lLD_IDDestValue")).Text = drv[TableDefinitions.LineConnectionTd._LCO_LDIDDEST.Name].ToString();
                    ((Literal)e.Item.FindControl("lLCO_IDValue")).Text = drv[TableDefinitions.LineConnectionTd._LCO_ID.Name].ToString();
                    ((Literal)e.Item.FindControl("lEntityDestValue")).Text = drv[TableDefinitions.LineConnectionTd._LCO_ENTITYDEST.Name].ToString();
                    ((Literal)e.Item.FindControl("lPRV_IDDestValue")).Text = drv[TableDefinitions.LineConnectionTd._LCO_PRVIDDEST.Name].ToString();
                }
                else
                {
                    ((Literal)e.Item.FindControl("lLS_IDDestValue")).Text = drv[TableDefinitions.LineSectionsTd._LS_ID.Name].ToString();
                    ((Literal)e.Item.FindControl("lLD_IDDestValue")).Text = drv[TableDefinitions.LineSectionsTd._LD_ID.Name].ToString();
                    ((Literal)e.Item.FindControl("lLCO_IDValue")).Text = string.Empty;
                    ((Literal)e.Item.FindControl("lEntityDestValue")).Text = drv["EN_ENTID"].ToString();
                    ((Literal)e.Item.FindControl("lPRV_IDDestValue")).Text = drv[TableDefinitions.TransportProvidersTd._PRV_ID.Name].ToString();
                }
            }
        }

        /// <summary>
        /// Same popup as imgLineDetailsSearch_Click, but for the destination fields. Only the line
        /// id and text field ids are passed back, not the provider fields.
        /// </summary>
        protected void imgLineDetailsDestSearch_Click(object sender, EventArgs e)
        {
            decimal liProvider;

            if (string.IsNullOrEmpty(hidTranspProviderDestId.Value))
                liProvider = -1;
            else
                liProvider = Convert.ToDecimal(hidTranspProviderDestId.Value);

            string script = string.Empty;

            script = "<script type='text/javascript'>";
            script += "popUpSearchList('LineDetailsSearchPopUp.aspx" +
                        "?ParentFieldId=" + hidLineDetailsDestId.ClientID +
                        "&ParentFieldText=" + txtLineDest.ClientID +
                        "&TranspProviderId=" + liProvider +
                        "','LineDetailsSearchPopUp');";

            script += "</script>";
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "Close", script);
        }

        protected void btnInsertFare_Click(object sender, EventArgs e)
        {
            this.Interface_InsertFare();
        }
        #endregion Events
    }
}
