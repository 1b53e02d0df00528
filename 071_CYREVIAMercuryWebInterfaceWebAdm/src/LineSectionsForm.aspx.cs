/*
 * Serves an admin page for one line section of a transport line: it edits the section's
 * description, its validation points and each point's infrastructure devices, and it sets fares
 * for connections from this section to other line sections. Page_Load runs Interface_LoadPage,
 * which calls LoadEditMode to work out which section is open and, if there is one, PrepareToUpdate
 * to fill the form. Button and grid handlers then call the save, list and filter methods. The
 * section pair (hidRowEditLdId, hidRowEditLsId), the selected validation point (HiddenValPointId)
 * and the infrastructure row being edited (hidPointInfraId) are kept in hidden fields across
 * postbacks, and the g fields copy the pair for the current request. Steps unlock in order: a
 * saved section enables the validation point buttons, and a saved or selected validation point
 * enables saving infrastructure.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
  using System;
  using System.Data;
  using System.Web;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using CYREVIA.Framework.DataBase;
  using CYREVIA.Mercury.DataObjects;
  using CYREVIA.Mercury.DataObjects.TableDefinitions;
  using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
  using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
  using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

  /// <summary>
  /// Implements IRequiresSessionState so its handlers can read the session, which supplies
  /// SessionUser.TruncName as the registering user on every save.
  /// </summary>
  public class LineSectionsForm : BaseSeltefenPage, IRequiresSessionState
  {
    #region Controls

    protected Literal litTranspProvider;
    protected TextBox txtTranspProvider;
    protected HtmlImage imgTranspProviderSearch;
    protected HtmlImage imgTranspProviderClear;
    protected HiddenField hidTranspProviderId;
    protected Literal litLine;
    protected TextBox txtLine;
    protected HtmlImage imgLineDetailsSearch;
    protected HtmlImage imgLineClear;
    protected HiddenField hidLineDetailsId;
    protected Literal litDesc;
    protected TextBox txtDesc;
    protected HtmlGenericControl pLineSection;
    protected Button btnSave;
    protected Button btnBack;
    protected HiddenField hidRowEditLdId;
    protected HiddenField hidRowEditLsId;
    protected HiddenField HiddenValPointId;
    protected HiddenField hidPointInfraId;
    protected Literal litInfraStructureTab;
    protected Literal litConnectionTab;
    protected Literal litValPoint;
    protected TextBox txtValPointDesc;
    protected Button btnSaveValPoint;
    protected Button btnNewValPoint;
    protected HtmlGenericControl pValidationPoint;
    protected Literal litNewDevice;
    protected Literal litPointInfraSeq;
    protected Literal litPointInfraPosition;
    protected Literal litDeviceMode;
    protected DropDownList ddlDeviceMode;
    protected Button btnSavePointInfra;
    protected HtmlGenericControl pPointInfra;
    protected GridView grdPointInfra;
    protected Literal litInfraStructAndDevicesList;
    protected Repeater rptValPoint;
    protected HtmlGenericControl Fieldset1;
    protected Literal litTranspProviderDest;
    protected TextBox txtTranspProviderDest;
    protected HtmlImage imgTranspProviderDestSearch;
    protected HtmlImage imgTranspProviderDestClear;
    protected HiddenField hidTranspProviderDestId;
    protected Literal litLineDest;
    protected TextBox txtLineDest;
    protected HtmlImage imgLineDetailsDestSearch;
    protected HtmlImage imgLineDetailsDestClear;
    protected HiddenField hidLineDetailsDestId;
    protected Button btnFilterConnectionFare;
    protected Button btnFilter;
    protected Button btnClearFilter;
    protected Repeater rptFares;
    protected Button btnInsertFare;
    protected HtmlGenericControl fdsMainForm;

    #endregion

    #region Fields

    /// <summary>
    /// Line id of the section being edited, taken from the query string or the hidden field on each
    /// request; it stays zero when neither holds a valid pair.
    /// </summary>
    private decimal gRowEditLdId;
    /// <summary>
    /// Section id paired with gRowEditLdId and set by the same rules; together the two identify the
    /// open line section.
    /// </summary>
    private decimal gRowEditLsId;

    #endregion

    #region Properties

    /// <summary>
    /// Casts the context profile to DefaultProfile, so the cast throws if the configured profile is
    /// of another type.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
      get
      {
        return (System.Web.Profile.DefaultProfile)this.Context.Profile;
      }
    }

    /// <summary>
    /// Gives the page the HttpApplication that is serving the current request.
    /// </summary>
    protected HttpApplication ApplicationInstance
    {
      get
      {
        return this.Context.ApplicationInstance;
      }
    }

    #endregion

    /// <summary>
    /// Runs on every request, first load and postback alike, before control event handlers fire, so
    /// the edit state it sets up is ready when a button handler runs. Any exception is shown to the
    /// user as a script alert and does not propagate.
    /// </summary>
    private void Interface_LoadPage()
    {
      try
      {
        ((BaseMaster)this.MasterPage).AddJavaScript("Pages/SearchPopUp.js");
        this.HasValidation = true;
        this.HasGrid = true;
        this.HasCalendar = true;
        this.HasMaskedInput = true;
        this.LoadHeader();

        ((BaseMaster)this.MasterPage).AddJavaScript("Pages/LineConnection/LineConnectionsForm.js");

        // Must run before the description lookups below, because for an existing section
        // PrepareToUpdate writes the provider and line ids into the hidden fields those lookups
        // read.
        this.LoadEditMode();

        // FILL DESCRIPTION IF ID IS FILLED
        if (!string.IsNullOrEmpty(this.hidTranspProviderId.Value))
        {
          this.LoadTranspProviderDesc();
        }

        if (!string.IsNullOrEmpty(this.hidLineDetailsId.Value))
        {
          this.LoadLineDetailsDesc();
        }

        ((BaseMaster)this.MasterPage).AddJavaScriptBodyOnLoad("SetPageSettings('#" + this.hidRowEditLdId.ClientID + "');");
      }
      catch (Exception error)
      {
        ((BaseMaster)MasterPage).JavaScriptAlert(error.Message);
      }
    }

    /// <summary>
    /// Sets skin-based icon paths, resets the fare filter and device list on first load only, works
    /// out which section is being edited, and turns on edit mode when a valid pair is found.
    /// </summary>
    private void LoadEditMode()
    {
      // Image paths are built from the master page's skin folder, so each icon follows the active
      // skin; search icons and clear icons use different files.
      this.imgTranspProviderSearch.Src = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/ico_lista.gif";
      this.imgTranspProviderClear.Src = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/textfield_delete.png";
      this.imgLineDetailsSearch.Src = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/ico_lista.gif";
      this.imgLineClear.Src = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/textfield_delete.png";

      this.imgTranspProviderDestSearch.Src = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/ico_lista.gif";
      this.imgTranspProviderDestClear.Src = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/textfield_delete.png";
      this.imgLineDetailsDestSearch.Src = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/ico_lista.gif";
      this.imgLineDetailsDestClear.Src = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/textfield_delete.png";

      // On postbacks the cleared filter and the bound device list come back from view state, so
      // rebinding them here would undo the user's choices.
      if (!this.IsPostBack)
      {
        this.Interface_ClearFilter();
      }

      if (!this.IsPostBack)
      {
        this.LoadComboDeviceMode();
      }

      bool isValidLineSection;
      // The query string wins when it has both ids and neither is empty; otherwise the pair saved
      // in the hidden fields by an earlier request is used.
      if (this.Request.QueryString["RowEditLdId"] == null || string.IsNullOrEmpty(this.Request.QueryString["RowEditLdId"].ToString())
        || this.Request.QueryString["RowEditLsId"] == null || string.IsNullOrEmpty(this.Request.QueryString["RowEditLsId"].ToString()))
      {
        // Both hidden ids must convert to values above zero; if either is missing or not positive,
        // no section is loaded and the form stays in insert state.
        if (this.hidRowEditLdId.Value.DBToDecimal() > 0 && this.hidRowEditLsId.Value.DBToDecimal() > 0)
        {
          this.gRowEditLdId = this.hidRowEditLdId.Value.DBToDecimal();
          this.gRowEditLsId = this.hidRowEditLsId.Value.DBToDecimal();
          isValidLineSection = true;
        }
        else
        {
          isValidLineSection = false;
        }
      }
      else
      {
        // Example: ?RowEditLdId=5&RowEditLsId=12 sets the g fields to 5 and 12 and copies both
        // values into the hidden fields, so handlers that read the hidden fields see the same
        // pair.
        isValidLineSection = true;
        this.gRowEditLdId = this.Request.QueryString["RowEditLdId"].DBToDecimal();
        this.hidRowEditLdId.Value = this.gRowEditLdId.ToString();
        this.gRowEditLsId = this.Request.QueryString["RowEditLsId"].DBToDecimal();
        this.hidRowEditLsId.Value = this.gRowEditLsId.ToString();
      }

      // These buttons start disabled on every request, and only PrepareToUpdate turns them back on
      // when the section exists. The position label is formatted with an empty value until a
      // validation point's next sequence is known.
      this.btnSaveValPoint.Enabled = false;
      this.btnNewValPoint.Enabled = false;
      this.btnSavePointInfra.Enabled = false;
      this.litPointInfraPosition.Text = string.Format(this.GetLocalResourceObject("litPointInfraPosition.Text").ToString(), string.Empty);

      if (isValidLineSection)
      {
        this.PrepareToUpdate();
      }
    }

    /// <summary>
    /// Puts the form back in insert state: sets the insert caption, clears the description and
    /// disables validation point saving.
    /// </summary>
    private void PrepareToInsert()
    {
      this.btnSave.Text = this.GetLocalResourceObject("btnSave.Insert.Text").ToString();
      this.txtDesc.Text = string.Empty;
      this.btnSaveValPoint.Enabled = false;
    }

    /// <summary>
    /// Loads the section for the current g-field pair and fills the form. The row also carries
    /// provider and line columns, which set both the visible texts and the hidden ids.
    /// </summary>
    private void PrepareToUpdate()
    {
      this.btnSave.Text = this.GetLocalResourceObject("btnSave.Update.Text").ToString();

      DataFieldCollection parameters = new DataFieldCollection();
      parameters.Add(LineSectionsTd._LD_ID, this.gRowEditLdId);
      parameters.Add(LineSectionsTd._LS_ID, this.gRowEditLsId);

      OperationResult result = LineSections.List(Www.LocalInstance.ConnectionInfo, parameters);
      if (result.IsValid)
      {
        DataTable data = (DataTable)result.ReturnObject;
        if (data.Rows.Count > 0)
        {
          this.hidTranspProviderId.Value = data.Rows[0][TransportProvidersTd._TP_ID.Name].ToString();
          this.txtTranspProvider.Text = data.Rows[0][TransportProvidersTd._TP_DESC.Name].ToString();
          this.txtLine.Text = data.Rows[0][LineDetailsTd._LD_DESC.Name].ToString();
          this.hidLineDetailsId.Value = data.Rows[0][LineDetailsTd._LD_ID.Name].ToString();

          // The description is copied only on first load, so text the user has typed is not
          // overwritten when the form posts back.
          if (!this.IsPostBack)
          {
             this.txtDesc.Text = data.Rows[0][LineSectionsTd._LS_DESC.Name].ToString();
          }

          // An existing section keeps its provider and line, so their search and clear icons are
          // hidden.
          this.imgLineClear.Visible = false;
          this.imgLineDetailsSearch.Visible = false;
          this.imgTranspProviderClear.Visible = false;
          this.imgTranspProviderSearch.Visible = false;

          // After the first load the repeater is rebuilt from view state, and the save handlers
          // rebind it themselves after any change.
          if (!this.IsPostBack)
          {
            this.LoadValPointRepeater();
          }

          this.btnSaveValPoint.Enabled = true;
          this.btnNewValPoint.Enabled = true;
          // Infrastructure can only be saved against a selected validation point, so that button
          // is enabled only when HiddenValPointId holds one.
          if (!string.IsNullOrEmpty(this.HiddenValPointId.Value))
          {
            this.btnSavePointInfra.Enabled = true;
          }
        }
        else
        {
          ((BaseMaster)MasterPage).JavaScriptAlert(this.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), InfoIcon.Success);
        }
      }
      else
      {
        ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetErrorMessages());
      }
    }

    /// <summary>
    /// Looks up the provider by its hidden id and copies its description into the text box; if no
    /// row comes back the text box is left as it was.
    /// </summary>
    private void LoadTranspProviderDesc()
    {
      var parameters = new DataFieldCollection();
      parameters.Add(TransportProvidersTd._TP_ID, this.hidTranspProviderId.Value);
      DataTable data = (DataTable)TransportProvider.List(Www.LocalInstance.ConnectionInfo, parameters).ReturnObject;
      if (data.Rows.Count != 0)
      {
        txtTranspProvider.Text = data.Rows[0][TransportProvidersTd._TP_DESC.Name].ToString();
      }
    }

    /// <summary>
    /// Same as the provider lookup, but for the selected line: when a row is found, its description
    /// replaces the line text.
    /// </summary>
    private void LoadLineDetailsDesc()
    {
      var parameters = new DataFieldCollection();
      parameters.Add(LineDetailsTd._LD_ID, this.hidLineDetailsId.Value);
      DataTable data = (DataTable)LineDetails.List(Www.LocalInstance.ConnectionInfo, parameters).ReturnObject;
      if (data.Rows.Count != 0)
      {
        txtLine.Text = data.Rows[0][LineDetailsTd._LD_DESC.Name].ToString();
      }
    }

    /// <summary>
    /// Saves the section's description under the selected line. LS_ID is sent only when an existing
    /// section is open, and the id returned in ReturnObject is then treated as the section id.
    /// </summary>
    private void Interface_SaveRegister()
    {
      var result = new OperationResult();

      DataFieldCollection parameters = new DataFieldCollection();

      // Both branches send the selected line id as LD_ID; when neither the edit id nor the
      // selected line id is above zero, no LD_ID is sent at all.
      if (hidRowEditLdId.Value.DBToDecimal() > 0)
      {
        parameters.Add(LineSectionsTd._LD_ID, hidLineDetailsId.Value.DBToDecimal());
      }
      else if (hidLineDetailsId.Value.DBToDecimal() > 0)
      {
        parameters.Add(LineSectionsTd._LD_ID, hidLineDetailsId.Value.DBToDecimal());
      }

      if (hidRowEditLsId.Value.DBToDecimal() > 0)
      {
        parameters.Add(LineSectionsTd._LS_ID, hidRowEditLsId.Value.DBToDecimal());
      }

      parameters.Add(LineSectionsTd._LS_DESC, txtDesc.Text);
      // Every saved row is marked with status "A", the current server time and the session user's
      // name.
      parameters.Add(LineSectionsTd._LS_STATUS, "A");
      parameters.Add(LineSectionsTd._LS_REGDATE, DateTime.Now);
      parameters.Add(LineSectionsTd._LS_REGUSER, this.SessionUser.TruncName);

      result = LineSections.SaveRegister(Www.LocalInstance.ConnectionInfo, parameters);

      if (result.IsValid)
      {
        hidRowEditLdId.Value = hidLineDetailsId.Value;
        hidRowEditLsId.Value = result.ReturnObject.ToString();
        this.gRowEditLdId = this.hidRowEditLdId.Value.DBToDecimal();
        this.gRowEditLsId = this.hidRowEditLsId.Value.DBToDecimal();

        ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetOperationMessages(), InfoIcon.Success);
        this.PrepareToUpdate();
      }
      else
      {
        ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetErrorMessages());
      }
    }

    /// <summary>
    /// Saves a validation point under the open section pair taken from the hidden fields. VPT_ID is
    /// sent only when a point is selected, so an empty HiddenValPointId sends the point without
    /// one.
    /// </summary>
    private void Interface_SaveValPointRegister()
    {
      var result = new OperationResult();

      DataFieldCollection parameters = new DataFieldCollection();

      if (!string.IsNullOrEmpty(HiddenValPointId.Value))
      {
        parameters.Add(ValidationPointTd._VPT_ID, HiddenValPointId.Value);
      }

      parameters.Add(ValidationPointTd._LD_ID, this.hidRowEditLdId.Value);
      parameters.Add(ValidationPointTd._LS_ID, this.hidRowEditLsId.Value);
      parameters.Add(ValidationPointTd._VPT_DESC, this.txtValPointDesc.Text);
      parameters.Add(ValidationPointTd._VPT_STATUS, "A");
      parameters.Add(ValidationPointTd._VPT_REGDATE, DateTime.Now);
      parameters.Add(ValidationPointTd._VPT_REGUSER, this.SessionUser.TruncName);

      result = ValidationPoint.SaveRegister(Www.LocalInstance.ConnectionInfo, parameters);

      // The returned id becomes the selected point, which enables infrastructure saving, refreshes
      // the next-position label and rebinds the point list so the change appears at once.
      if (result.IsValid)
      {
        ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetOperationMessages(), InfoIcon.Success);
        HiddenValPointId.Value = result.ReturnObject.ToString();
        this.btnSavePointInfra.Enabled = true;
        this.UpdateNextPointInfraPosition();
        this.LoadValPointRepeater();
      }
      else
      {
        ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetErrorMessages());
      }
    }

    /// <summary>
    /// Clears the point selection, so the next save sends no VPT_ID; it also empties the
    /// infrastructure grid, resets the device list to its placeholder and recomputes the position
    /// label for the empty selection.
    /// </summary>
    private void Interface_NewValPoint()
    {
      this.HiddenValPointId.Value = string.Empty;
      this.txtValPointDesc.Text = string.Empty;
      this.txtValPointDesc.Focus();
      this.grdPointInfra.DataSource = null;
      this.grdPointInfra.DataBind();
      this.ddlDeviceMode.SelectedIndex = 0;
      this.UpdateNextPointInfraPosition();
    }

    /// <summary>
    /// Fills the device-mode list with active modes after a placeholder item with an empty value.
    /// AppendDataBoundItems keeps the placeholder when DataBind adds the rows, and clearing the
    /// items first stops repeated calls from adding duplicates.
    /// </summary>
    private void LoadComboDeviceMode()
    {
      var parameters = new DataFieldCollection();
      this.ddlDeviceMode.Items.Clear();
      this.ddlDeviceMode.AppendDataBoundItems = true;
      this.ddlDeviceMode.DataTextField = DeviceModeTd._DVM_DESC.Name;
      this.ddlDeviceMode.DataValueField = DeviceModeTd._DVM_ID.Name;
      this.ddlDeviceMode.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
      parameters.Add(DeviceModeTd._DVM_STATUS, RegStatus.Active);
      this.ddlDeviceMode.DataSource = (DataTable)DeviceMode.List(Www.LocalInstance.ConnectionInfo, parameters).ReturnObject;
      this.ddlDeviceMode.DataBind();
    }

    /// <summary>
    /// Saves one infrastructure device row for the selected validation point. PTI_ID is sent only
    /// while a grid row is being edited (set by the EditRow command); the description is always the
    /// constant "DEFAULT".
    /// </summary>
    private void Interface_SavePointInfraRegister()
    {
      var result = new OperationResult();

      DataFieldCollection parameters = new DataFieldCollection();

      if (!string.IsNullOrEmpty(this.hidPointInfraId.Value))
      {
        parameters.Add(PointInfrastructureTd._PTI_ID, this.hidPointInfraId.Value);
      }

      parameters.Add(PointInfrastructureTd._DVM_ID, this.ddlDeviceMode.SelectedValue);
      parameters.Add(PointInfrastructureTd._PTI_DESC, "DEFAULT");
      parameters.Add(PointInfrastructureTd._PTI_REGDATE, DateTime.Now);
      parameters.Add(PointInfrastructureTd._PTI_STATUS, "A");
      parameters.Add(PointInfrastructureTd._PTI_REGUSER, this.SessionUser.TruncName);
      parameters.Add(PointInfrastructureTd._VPT_ID, this.HiddenValPointId.Value);

      result = PointInfrastructure.SaveRegister(Www.LocalInstance.ConnectionInfo, parameters);

      // After saving, the editor returns to insert state: the row id is cleared, the device list
      // goes back to its placeholder and the caption changes. The grid, the position label and the
      // point list are all reloaded, because the point list shows each point's devices as well.
      if (result.IsValid)
      {
        ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetOperationMessages(), InfoIcon.Success);
        this.btnSavePointInfra.Enabled = true;
        this.hidPointInfraId.Value = string.Empty;
        this.ddlDeviceMode.SelectedIndex = 0;
        this.LoadPointInfraGrid();
        this.UpdateNextPointInfraPosition();
        this.LoadValPointRepeater();
        this.btnSavePointInfra.Text = this.GetLocalResourceObject("btnSavePointInfra.Insert.Text").ToString();
      }
      else
      {
        ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetErrorMessages());
      }
    }

    /// <summary>
    /// Asks the data layer for the next sequence of the selected validation point and puts it into
    /// the localized position text as the first format argument.
    /// </summary>
    private void UpdateNextPointInfraPosition()
    {
      DataFieldCollection parameters = new DataFieldCollection();

      parameters.Add(PointInfrastructureTd._VPT_ID, this.HiddenValPointId.Value);

      decimal nextSeq = PointInfrastructure.GetNextSequence(Www.LocalInstance.ConnectionInfo, parameters);

      this.litPointInfraPosition.Text = string.Format(this.GetLocalResourceObject("litPointInfraPosition.Text").ToString(), nextSeq.ToString());
    }

    /// <summary>
    /// Binds the selected validation point's infrastructure rows to the editing grid; on failure
    /// the grid is left as it was and the errors are shown.
    /// </summary>
    private void LoadPointInfraGrid()
    {
      OperationResult result = new OperationResult();

      DataFieldCollection parameters = new DataFieldCollection();

      parameters.Add(PointInfrastructureTd._VPT_ID, this.HiddenValPointId.Value);

      result = PointInfrastructure.List(Www.LocalInstance.ConnectionInfo, parameters);

      if (result.IsValid)
      {
        DataTable dados = (DataTable)result.ReturnObject;

        this.grdPointInfra.DataSource = dados;
        this.grdPointInfra.DataBind();
      }
      else
      {
        ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetErrorMessages());
      }
    }

    /// <summary>
    /// Lists the validation points of the open section pair from the hidden fields. Binding raises
    /// rptValPoint_ItemDataBound for each item, and each of those calls runs one more
    /// infrastructure query.
    /// </summary>
    private void LoadValPointRepeater()
    {
      OperationResult result = new OperationResult();

      DataFieldCollection parameters = new DataFieldCollection();

      parameters.Add(ValidationPointTd._LD_ID, this.hidRowEditLdId.Value);
      parameters.Add(ValidationPointTd._LS_ID, this.hidRowEditLsId.Value);

      result = ValidationPoint.List(Www.LocalInstance.ConnectionInfo, parameters);

      DataTable dados = (DataTable)result.ReturnObject;

      this.rptValPoint.DataSource = dados;
      this.rptValPoint.DataBind();
    }

    /// <summary>
    /// Reloads the selected validation point into the editor: it fills the description, enables
    /// infrastructure saving and binds its device grid. If the query fails or returns no row, the
    /// editor is left unchanged.
    /// </summary>
    private void LoadValPointEdit()
    {
      OperationResult result = new OperationResult();

      DataFieldCollection parameters = new DataFieldCollection();

      parameters.Add(ValidationPointTd._VPT_ID, this.HiddenValPointId.Value);

      result = ValidationPoint.List(Www.LocalInstance.ConnectionInfo, parameters);

      if (result.IsValid)
      {
        DataTable dados = (DataTable)result.ReturnObject;

        if (dados.Rows.Count > 0)
        {
          this.txtValPointDesc.Text = dados.Rows[0][ValidationPointTd._VPT_DESC.Name].ToString();
          this.btnSavePointInfra.Enabled = true;
          this.LoadPointInfraGrid();
        }
      }
    }

    /// <summary>
    /// Same lookup as LoadLineDetailsDesc, but fills the destination line text from the destination
    /// filter's hidden id.
    /// </summary>
    private void LoadLineDetailsDescDest()
    {
      var parameters = new DataFieldCollection();
      parameters.Add(LineDetailsTd._LD_ID, this.hidLineDetailsDestId.Value);
      DataTable data = (DataTable)LineDetails.List(Www.LocalInstance.ConnectionInfo, parameters).ReturnObject;
      if (data.Rows.Count != 0)
      {
        this.txtLineDest.Text = data.Rows[0][LineDetailsTd._LD_DESC.Name].ToString();
      }
    }

    /// <summary>
    /// Same lookup as LoadTranspProviderDesc, but for the destination provider filter field.
    /// </summary>
    private void LoadTranspProviderDescDest()
    {
      var parameters = new DataFieldCollection();
      parameters.Add(TransportProvidersTd._TP_ID, this.hidTranspProviderDestId.Value);
      DataTable data = (DataTable)TransportProvider.List(Www.LocalInstance.ConnectionInfo, parameters).ReturnObject;
      if (data.Rows.Count != 0)
      {
        txtTranspProviderDest.Text = data.Rows[0][TransportProvidersTd._TP_DESC.Name].ToString();
      }
    }

    /// <summary>
    /// Resets the destination filter, empties the fares repeater and hides the insert button. It
    /// also runs after a successful fare insert, so the saved rows leave the screen.
    /// </summary>
    private void Interface_ClearFilter()
    {
      this.txtTranspProviderDest.Text = string.Empty;
      this.txtLineDest.Text = string.Empty;
      this.hidLineDetailsDestId.Value = string.Empty;
      this.hidTranspProviderDestId.Value = string.Empty;
      this.rptFares.DataSource = null;
      this.rptFares.DataBind();
      this.btnInsertFare.Visible = false;
    }

    /// <summary>
    /// Lists destination candidates for connections from this section. filtro holds destination and
    /// origin criteria, filtroLS identifies the open section, and each criterion is added only when
    /// its hidden field is not empty, so empty fields widen the search.
    /// </summary>
    private void Interface_Filter()
    {
      var filtro = new DataFieldCollection();
      var filtroLS = new DataFieldCollection();

      if (!string.IsNullOrEmpty(this.hidTranspProviderDestId.Value))
      {
        filtro.Add(TransportProvidersTd._TP_ID, this.hidTranspProviderDestId.Value);
      }

      if (!string.IsNullOrEmpty(this.hidLineDetailsDestId.Value))
      {
        filtro.Add(LineSectionsTd._LD_ID, this.hidLineDetailsDestId.Value);
      }

      if (!string.IsNullOrEmpty(this.hidLineDetailsId.Value))
      {
        filtro.Add(LineConnectionTd._LCO_LDIDORIG, this.hidLineDetailsId.Value);
      }

      if (!string.IsNullOrEmpty(this.hidRowEditLsId.Value))
      {
        // The section id fills two filters: in filtro it is the origin station of the connection,
        // and in filtroLS it identifies the line section itself.
        filtro.Add(LineConnectionTd._LCO_STATIONIDORIG, this.hidRowEditLsId.Value);
        filtroLS.Add(LineSectionsTd._LS_ID, this.hidRowEditLsId.Value);
      }

      if (!string.IsNullOrEmpty(this.hidRowEditLdId.Value))
      {
        filtroLS.Add(LineSectionsTd._LD_ID, this.hidRowEditLdId.Value);
      }

      var result = LineConnection.ListDest(Www.LocalInstance.ConnectionInfo, filtro, filtroLS);

      this.rptFares.DataSource = (DataTable)result.ReturnObject;
      this.rptFares.DataBind();

      // The insert button is shown only when at least one row is returned; an empty result leaves
      // its visibility as it already was.
      if (((DataTable)result.ReturnObject).Rows.Count > 0)
      {
        this.btnInsertFare.Visible = true;
      }
    }

    /// <summary>
    /// Lists the existing connections that start from this section. It runs only when provider,
    /// line and section are all set; otherwise nothing happens and the repeater keeps its current
    /// rows.
    /// </summary>
    private void Interface_FilterConnectionFare()
    {
      var filtro = new DataFieldCollection();

      if (!string.IsNullOrEmpty(this.hidTranspProviderId.Value) &&
        !string.IsNullOrEmpty(this.hidLineDetailsId.Value) &&
        !string.IsNullOrEmpty(this.hidRowEditLsId.Value))
      {
        filtro.Add(TransportProvidersTd._TP_ID, this.hidTranspProviderId.Value);
        filtro.Add(LineSectionsTd._LD_ID, this.hidLineDetailsId.Value);
        filtro.Add(LineSectionsTd._LS_ID, this.hidRowEditLsId.Value);

        var result = LineConnection.ListOrig(Www.LocalInstance.ConnectionInfo, filtro);

        this.rptFares.DataSource = (DataTable)result.ReturnObject;
        this.rptFares.DataBind();

        if (((DataTable)result.ReturnObject).Rows.Count > 0)
        {
          this.btnInsertFare.Visible = true;
        }
      }
    }

    /// <summary>
    /// Saves a fare for each repeater row whose price, start date, fare timeout and connection time
    /// are all filled in. Rows with any of the four empty are skipped.
    /// </summary>
    private void Interface_InsertFare()
    {
      OperationResult result = new OperationResult();
      SqlQuery qComut = null;
      DataTable dados = null;

      var filtro = new DataFieldCollection();

      foreach (RepeaterItem item in rptFares.Items)
      {
        var txtPrice = (TextBox)item.FindControl("txtPrice");
        var txtStartDate = (TextBox)item.FindControl("txtStartDate");
        var txtTimeoutFare = (TextBox)item.FindControl("txtTimeoutFare");
        var txtTimeConnection = (TextBox)item.FindControl("txtTimeConnection");
        var lLCO_IDValue = (Literal)item.FindControl("lLCO_IDValue");
        var lLD_IDDestValue = (Literal)item.FindControl("lLD_IDDestValue");
        var lLS_IDDestValue = (Literal)item.FindControl("lLS_IDDestValue");
        var lEntityDestValue = (Literal)item.FindControl("lEntityDestValue");
        var lPRV_IDDestValue = (Literal)item.FindControl("lPRV_IDDestValue");

        if (!string.IsNullOrEmpty(txtPrice.Text) && 
          !string.IsNullOrEmpty(txtStartDate.Text) &&
          !string.IsNullOrEmpty(txtTimeoutFare.Text) &&
          !string.IsNullOrEmpty(txtTimeConnection.Text))
        {
          // A row that already has a connection id first has that connection made inactive, ending
          // the day before the new start date. Example: a new start of 10 March gives the old
          // connection an end date of 9 March.
          if (!string.IsNullOrEmpty(lLCO_IDValue.Text))
          {
            // The collection is reused across rows and steps, so it is cleared before each save to
            // drop the earlier values.
            filtro.Clear();
            filtro.Add(LineConnectionTd._LCO_ID, lLCO_IDValue.Text.DBToDecimal());
            filtro.Add(LineConnectionTd._LCO_STATUS, RegStatus.Inactive);
            filtro.Add(LineConnectionTd._LCO_ENDDATE, txtStartDate.Text.DBToDateTime().AddDays(-1));

            LineConnection.SaveRegister(Www.LocalInstance.ConnectionInfo, filtro);
          }

          filtro.Clear();

          // INFORMAÇÕES DE DESTINO
          filtro.Add(LineConnectionTd._LCO_LDIDDEST, lLD_IDDestValue.Text.DBToDecimal());
          filtro.Add(LineConnectionTd._LCO_STATIONIDDEST, lLS_IDDestValue.Text.DBToDecimal());
          filtro.Add(LineConnectionTd._LCO_ENTITYDEST, lEntityDestValue.Text.DBToDecimal());
          filtro.Add(LineConnectionTd._LCO_PRVIDDEST, lPRV_IDDestValue.Text.DBToDecimal());

          // INFORMAÇÕES DA ORIGEM
          filtro.Add(LineConnectionTd._LCO_LDIDORIG, hidLineDetailsId.Value.DBToDecimal());

          // INFORMAÇÕES DA TARIFA
          filtro.Add(LineConnectionTd._LCO_PRICE, txtPrice.Text.DBToDecimal());
          filtro.Add(LineConnectionTd._LCO_STARTDATE, txtStartDate.Text.DBToDateTime());

          filtro.Add(LineConnectionTd._LCO_STATIONIDORIG, hidRowEditLsId.Value.DBToDecimal());
          filtro.Add(LineConnectionTd._LCO_TIME, txtTimeConnection.Text.DBToDecimal());
          filtro.Add(LineConnectionTd._LCO_TIMEOUTFARE, txtTimeoutFare.Text.DBToDecimal());

          // Finds the provider record for the page's selected transport provider. The appended
          // condition refers to the named parameter that is added next, and the PRV_ID of the
          // first row becomes the origin provider; no origin provider is sent if no row is found.
          qComut = new SqlQuery(Instance.CreateDatabase(Www.LocalInstance.ConnectionInfo), QueryDictionaries.TransportProviderQd.qTransportProviderWithProviderEntity);
          qComut.Query += " AND " +
            TransportProvidersTd.TableAlias + "." + TransportProvidersTd._TP_ID.Name + "=" +
            ">>" + TransportProvidersTd._TP_ID.Name;

          qComut.AddParameter(TransportProvidersTd._TP_ID.Name, this.hidTranspProviderId.Value.DBToDecimal());
          dados = qComut.ExecuteDataTable();
          if (dados.Rows.Count > 0)
          {
            filtro.Add(LineConnectionTd._LCO_PRVIDORIG, dados.Rows[0][ProviderTd._PRV_ID.Name].DBToDecimal());
          }

          filtro.Add(LineConnectionTd._LCO_STATUS, "A");
          filtro.Add(LineConnectionTd._LCO_REGDATE, DateTime.Now);
          filtro.Add(LineConnectionTd._LCO_REGUSER, this.SessionUser.TruncName);

          result = LineConnection.SaveRegister(Www.LocalInstance.ConnectionInfo, filtro);

          // A failed row raises its own alert and the loop goes on with the remaining rows.
          if (!result.IsValid)
          {
            ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetErrorMessages());
          }
        }
      }

      // result holds only the last saved row's outcome, so the success alert and the filter reset
      // depend on that row alone.
      if (result.IsValid)
      {
        ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetOperationMessages(), InfoIcon.Success);
        Interface_ClearFilter();
      }
    }
    #region Events

    /// <summary>
    /// Every request goes through Interface_LoadPage before any control event handler runs.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
      Interface_LoadPage();
    }

    /// <summary>
    /// Clears only the line selection and leaves the provider in place.
    /// </summary>
    protected void imgLineClear_Click(object sender, EventArgs e)
    {
      txtLine.Text = string.Empty;
      hidLineDetailsId.Value = string.Empty;
    }

    /// <summary>
    /// Clears the line together with the provider, so no line stays selected once its provider is
    /// gone.
    /// </summary>
    protected void imgTranspProviderClear_Click(object sender, EventArgs e)
    {
      txtTranspProvider.Text = string.Empty;
      hidTranspProviderId.Value = string.Empty;
      hidLineDetailsId.Value = string.Empty;
      txtLine.Text = string.Empty;
    }

    /// <summary>
    /// Registers a script that opens the line search popup. The query string carries the client ids
    /// of the fields to fill and the selected provider id, or -1 when none is selected. A
    /// non-numeric provider id makes Convert.ToDecimal throw.
    /// </summary>
    protected void imgLineDetailsSearch_Click(object sender, EventArgs e)
    {
      decimal tranpProviderId;
      if (string.IsNullOrEmpty(this.hidTranspProviderId.Value))
      {
        tranpProviderId = -1;
      }
      else
      {
        tranpProviderId = Convert.ToDecimal(this.hidTranspProviderId.Value);
      }

      string scriptMessage = string.Empty;
      scriptMessage = "<script type='text/javascript'>";
      scriptMessage += "popUpSearchList('" + @"LineDetailsSearchPopUp.aspx" +
        @"?ParentFieldId=" + hidLineDetailsId.ClientID +
        @"&ParentFieldText=" + txtLine.ClientID +
        @"&TranspProviderId=" + tranpProviderId +
        @"&ParentTransportProviderFieldId=" + hidTranspProviderId.ClientID +
        @"&ParentTransportProviderFieldDesc=" + txtTranspProvider.ClientID +
        @"','LineDetailsSearchPopUp');";
      scriptMessage += "</script>";

      // The block is registered under the key "Close", which the destination search also uses, and
      // it is written into this response so the popup opens when the page reloads.
      this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "Close", scriptMessage);
    }

    /// <summary>
    /// Saves the section, and on success switches the page to edit state.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
      this.Interface_SaveRegister();

    }

    /// <summary>
    /// Saves the validation point being edited, or a new one when none is selected.
    /// </summary>
    protected void btnSaveValPoint_Click(object sender, EventArgs e)
    {
      this.Interface_SaveValPointRegister();
    }

    /// <summary>
    /// Saves the infrastructure row for the selected validation point.
    /// </summary>
    protected void btnSavePointInfra_Click(object sender, EventArgs e)
    {
      this.Interface_SavePointInfraRegister();
    }

    /// <summary>
    /// Clears the editor for a new validation point.
    /// </summary>
    protected void btnNewValPoint_Click(object sender, EventArgs e)
    {
      this.Interface_NewValPoint();
    }

    /// <summary>
    /// Leaves this page by way of the base page's GoBackPage.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
      this.GoBackPage();
    }

    /// <summary>
    /// CommandArgument is read as the index of a row in the grid's current Rows collection, and it
    /// is parsed before the command name is checked.
    /// </summary>
    protected void grdPointInfra_RowCommand(object sender, GridViewCommandEventArgs e)
    {
      int i = Convert.ToInt32(e.CommandArgument);

      GridViewRow Row = this.grdPointInfra.Rows[i];

      // Puts the chosen row into the editor: the second cell's text becomes the shown position,
      // the row's hidden device mode and row id are loaded, and the caption changes to update.
      if (e.CommandName == "EditRow")
      {
        this.litPointInfraPosition.Text = string.Format(this.GetLocalResourceObject("litPointInfraPosition.Text").ToString(), Row.Cells[1].Text);

        HiddenField hidDvmId = ((HiddenField)Row.FindControl("hidDvmId"));
        this.ddlDeviceMode.SelectedValue = hidDvmId.Value;

        HiddenField hidRowId = ((HiddenField)Row.FindControl("hidRowId"));
        this.hidPointInfraId.Value = hidRowId.Value;

        this.btnSavePointInfra.Text = this.GetLocalResourceObject("btnSavePointInfra.Update.Text").ToString();
        this.btnSavePointInfra.Enabled = true;
      }

      // Deletes the row and then renumbers the remaining positions of the selected validation
      // point. The grid and point list are reloaded only when both steps succeed; otherwise the
      // failing step's errors are shown.
      if (e.CommandName == "DeleteRow")
      {
        OperationResult result = new OperationResult();

        HiddenField hidRowId = ((HiddenField)Row.FindControl("hidRowId"));

        DataFieldCollection parameters = new DataFieldCollection();

        parameters.Add(PointInfrastructureTd._PTI_ID, hidRowId.Value);
        parameters.Add(PointInfrastructureTd._PTI_REGUSER, this.SessionUser.TruncName);

        result = PointInfrastructure.Delete(Www.LocalInstance.ConnectionInfo, parameters);

        if (result.IsValid)
        {
          DataFieldCollection parameters2 = new DataFieldCollection();

          parameters2.Add(PointInfrastructureTd._VPT_ID, this.HiddenValPointId.Value);

          result = PointInfrastructure.UpdatePositionsByValPointId(parameters2, Www.LocalInstance.ConnectionInfo);

          if (result.IsValid)
          {
            this.LoadPointInfraGrid();
            this.LoadValPointRepeater();
            ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetOperationMessages(), InfoIcon.Success);
          }
          else
          {
            ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetErrorMessages());
          }
        }
        else
        {
          ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetErrorMessages());
        }
      }
    }

    protected void grdPointInfra_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }

    /// <summary>
    /// Handles only data items, so header and footer templates are skipped. Columns are read by
    /// position (0 as the point id, 1 as its description), so this depends on the column order of
    /// ValidationPoint.List.
    /// </summary>
    protected void rptValPoint_ItemDataBound(Object Sender, RepeaterItemEventArgs e)
    {
      if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
      {
        DataRowView rowView = (DataRowView)e.Item.DataItem;

        Label lblValPointDesc = (Label)e.Item.FindControl("lblValPointDesc");
        lblValPointDesc.Text = rowView[1].ToString();

        OperationResult result = new OperationResult();

        DataFieldCollection parameters = new DataFieldCollection();

        // Each point runs its own infrastructure query to fill the nested grid in its template; a
        // failed query leaves that nested grid unbound.
        parameters.Add(PointInfrastructureTd._VPT_ID, rowView[0].ToString());

        result = PointInfrastructure.List(Www.LocalInstance.ConnectionInfo, parameters);

        if (result.IsValid)
        {
          DataTable dados = (DataTable)result.ReturnObject;

          GridView grdPointInfraRpt = (GridView)e.Item.FindControl("grdPointInfraRpt");

          grdPointInfraRpt.DataSource = dados;
          grdPointInfraRpt.DataBind();
        }
      }
    }

    /// <summary>
    /// CommandArgument carries the validation point id; a non-empty value selects that point and
    /// loads it into the editor.
    /// </summary>
    protected void rptValPoint_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
      if (e.CommandArgument.ToString() != string.Empty)
      {
        this.HiddenValPointId.Value = e.CommandArgument.ToString();
        this.LoadValPointEdit();
      }
    }

    /// <summary>
    /// Shows the existing connections from this section.
    /// </summary>
    protected void btnFilterConnectionFare_Click(object sender, EventArgs e)
    {
      this.Interface_FilterConnectionFare();
    }

    /// <summary>
    /// Searches for destination candidates using the filter fields.
    /// </summary>
    protected void btnFilter_Click(object sender, EventArgs e)
    {
      this.Interface_Filter();
    }

    /// <summary>
    /// Clears the destination filter and the fare list.
    /// </summary>
    protected void btnClearFilter_Click(object sender, EventArgs e)
    {
      this.Interface_ClearFilter();
    }

    /// <summary>
    /// Fills the visible columns of each fare row and the hidden literals that Interface_InsertFare
    /// later reads back as destination keys. Which columns supply those keys depends on whether the
    /// row is an existing connection.
    /// </summary>
    protected void rptFares_OnItemDataBound(object sender, RepeaterItemEventArgs e)
    {
      if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
      {
        // CORTE (ORIGEM)
        DataRowView rowView = (DataRowView)e.Item.DataItem;
        Literal lTPDescValue = (Literal)e.Item.FindControl("lTPDescValue");
        lTPDescValue.Text = rowView[TransportProvidersTd._TP_DESC.Name].ToString();
        Literal lLineValue = (Literal)e.Item.FindControl("lLineValue");
        lLineValue.Text = rowView[LineDetailsTd._LD_DESC.Name].ToString();
        Literal lLineSection = (Literal)e.Item.FindControl("lLineSection");
        lLineSection.Text = rowView[LineSectionsTd._LS_DESC.Name].ToString();
        Literal lTimeConnection = (Literal)e.Item.FindControl("lTimeConnection");
        lTimeConnection.Text = rowView[LineConnectionTd._LCO_TIME.Name].ToString();
        
        Literal lPrice = (Literal)e.Item.FindControl("lPrice");
        lPrice.Text = rowView[LineConnectionTd._LCO_PRICE.Name].ToString();
        Literal lTimeoutFare = (Literal)e.Item.FindControl("lTimeoutFare");
        lTimeoutFare.Text = rowView[LineConnectionTd._LCO_TIMEOUTFARE.Name].ToString();

        // A row with LCO_ID is an existing connection, so its destination comes from the
        // connection's own columns, and its id is kept so that saving a new fare makes it
        // inactive.
        if (!string.IsNullOrEmpty(rowView[LineConnectionTd._LCO_ID.Name].ToString()))
        {
          // SE DESTINO JÁ CONHECIDO
          Literal lLS_IDDestValue = (Literal)e.Item.FindControl("lLS_IDDestValue");
          lLS_IDDestValue.Text = rowView[LineConnectionTd._LCO_STATIONIDDEST.Name].ToString();
          Literal lLD_IDDestValue = (Literal)e.Item.FindControl("lLD_IDDestValue");
          lLD_IDDestValue.Text = rowView[LineConnectionTd._LCO_LDIDDEST.Name].ToString();
          Literal lLCO_IDValue = (Literal)e.Item.FindControl("lLCO_IDValue");
          lLCO_IDValue.Text = rowView[LineConnectionTd._LCO_ID.Name].ToString();
          Literal lEntityDestValue = (Literal)e.Item.FindControl("lEntityDestValue");
          lEntityDestValue.Text = rowView[LineConnectionTd._LCO_ENTITYDEST.Name].ToString();
          Literal lPRV_IDDestValue = (Literal)e.Item.FindControl("lPRV_IDDestValue");
          lPRV_IDDestValue.Text = rowView[LineConnectionTd._LCO_PRVIDDEST.Name].ToString();
        }
        else
        { 
          // SE DESTINO AINDA NÃO CONHECIDO
          Literal lLS_IDDestValue = (Literal)e.Item.FindControl("lLS_IDDestValue");
          lLS_IDDestValue.Text = rowView[LineSectionsTd._LS_ID.Name].ToString();
          Literal lLD_IDDestValue = (Literal)e.Item.FindControl("lLD_IDDestValue");
          lLD_IDDestValue.Text = rowView[LineSectionsTd._LD_ID.Name].ToString();
          Literal lLCO_IDValue = (Literal)e.Item.FindControl("lLCO_IDValue");
          lLCO_IDValue.Text = string.Empty;
          Literal lEntityDestValue = (Literal)e.Item.FindControl("lEntityDestValue");
          lEntityDestValue.Text = rowView["EN_ENTID"].ToString();
          Literal lPRV_IDDestValue = (Literal)e.Item.FindControl("lPRV_IDDestValue");
          lPRV_IDDestValue.Text = rowView[TransportProvidersTd._PRV_ID.Name].ToString();
        }
      }
    }

    /// <summary>
    /// Opens the same line search popup for the destination filter, passing -1 when no destination
    /// provider is selected. Unlike the origin search, it sends only the destination line fields'
    /// client ids.
    /// </summary>
    protected void imgLineDetailsDestSearch_Click(object sender, EventArgs e)
    {
      decimal tranpProviderId;
      if (string.IsNullOrEmpty(this.hidTranspProviderDestId.Value))
      {
        tranpProviderId = -1;
      }
      else
      {
        tranpProviderId = Convert.ToDecimal(this.hidTranspProviderDestId.Value);
      }

      string scriptMessage = string.Empty;
      scriptMessage = "<script type='text/javascript'>";
      scriptMessage += "popUpSearchList('" + @"LineDetailsSearchPopUp.aspx" +
        @"?ParentFieldId=" + hidLineDetailsDestId.ClientID +
        @"&ParentFieldText=" + txtLineDest.ClientID +
        @"&TranspProviderId=" + tranpProviderId +
        @"','LineDetailsSearchPopUp');";
      scriptMessage += "</script>";

      this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "Close", scriptMessage);
    }

    /// <summary>
    /// Saves the fares entered in the fare list.
    /// </summary>
    protected void btnInsertFare_Click(object sender, EventArgs e)
    {
      Interface_InsertFare();
    }
    #endregion
  }
}
