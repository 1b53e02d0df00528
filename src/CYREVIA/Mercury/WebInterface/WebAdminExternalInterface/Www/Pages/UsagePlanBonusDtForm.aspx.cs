/*
 * An ASP.NET Web Forms page that inserts or edits one detail row of a usage plan bonus, tied to
 * the master row whose id is held in session. On the first request it fills the three drop-down
 * lists and then reads the RowEditId query string to pick edit or insert mode; in edit mode it
 * loads the row into the controls. The hidden fields hidUpbmtId and hidRowEditId carry the master
 * id and the edited row id across postbacks. Saving gathers the controls into a field collection
 * for UsagePlanBonusDt.SaveRegister, and the back button redirects to the master form for the
 * session's master id.
 */
#region Imports

using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System;

#endregion


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
  public partial class UsagePlanBonusDtForm : BaseSeltefenPage
  {
    #region Objects & Variables
    /// <summary>
    /// Set only by LoadEditMode on the first request and read by PrepareToUpdate; it is not
    /// restored on postback, so saving reads hidRowEditId instead.
    /// </summary>
    private decimal gRowEditId;
    #endregion

    #region LoadCombos
    private void LoadComboStatus()
    {
      ddlStatus.Items.Clear();
      // PrepareToUpdate selects by the stored status code. A code other than "A" or "I" makes the
      // SelectedValue setter throw, and LoadEditMode's catch then shows the message as an alert.
      ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
      ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("status_A").ToString(), "A"));
      ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("status_I").ToString(), "I"));
    }

    private void LoadComboReferenceType()
    {
      DataFieldCollection objParams = new DataFieldCollection();

      ddlReferenceType.Items.Clear();
      // Keeps the "-1" placeholder added below when DataBind appends the rows. Without it, binding
      // would drop the placeholder and SelectedIndex = 0 in PrepareToInsert would select the first
      // real type.
      ddlReferenceType.AppendDataBoundItems = true;
      ddlReferenceType.DataValueField = TableDefinitions.UsagePlanBonusReferenceTypeTd._UPBRT_ID.Name;
      ddlReferenceType.DataTextField = TableDefinitions.UsagePlanBonusReferenceTypeTd._UPBRT_DESC.Name;
      ddlReferenceType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

      // Only reference types with status "A" are listed.
      objParams.Add(TableDefinitions.UsagePlanBonusReferenceTypeTd._UPBRT_STATUS, "A");

      // The DataValueField and DataTextField names set above must match columns of this returned
      // DataTable.
      ddlReferenceType.DataSource = (System.Data.DataTable)UsagePlanBonusReferenceType.List(LocalInstance.ConnectionInfo, objParams).ReturnObject;
      ddlReferenceType.DataBind();
    }

    /// <summary>
    /// Same pattern as LoadComboReferenceType, applied to the reference value types.
    /// </summary>
    private void LoadComboReferenceValueType()
    {
      DataFieldCollection objParams = new DataFieldCollection();

      ddlReferenceValueType.Items.Clear();
      ddlReferenceValueType.AppendDataBoundItems = true;
      ddlReferenceValueType.DataValueField = TableDefinitions.UsagePlanBonusReferenceValueTypeTd._UPBRVT_ID.Name;
      ddlReferenceValueType.DataTextField = TableDefinitions.UsagePlanBonusReferenceValueTypeTd._UPBRVT_DESC.Name;
      ddlReferenceValueType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

      objParams.Add(TableDefinitions.UsagePlanBonusReferenceValueTypeTd._UPBRVT_STATUS, "A");

      ddlReferenceValueType.DataSource = (System.Data.DataTable)UsagePlanBonusReferenceValueType.List(LocalInstance.ConnectionInfo, objParams).ReturnObject;
      ddlReferenceValueType.DataBind();
    }
    #endregion


    #region Write

    private void Interface_LoadPage()
    {
      try
      {
        // The script and the PageIni body-onload call are registered on every request, postbacks
        // included.
        MasterPage.AddJavaScript("Pages/UsagePlanBonus/UsagePlanBonusDtForm.js");
        HasValidation = true;
        LoadHeader();
        MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

        // On postback, ViewState keeps the user's entries; re-running this block would overwrite
        // them before btnSave_Click reads the controls.
        if (!Page.IsPostBack)
        {
          // The combos must be filled before LoadEditMode, because the prepare methods select
          // items by index or value.
          LoadComboReferenceType();
          LoadComboReferenceValueType();
          LoadComboStatus();

          LoadEditMode();
        }
      }
      catch (Exception ex)
      {
        MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
      }
    }

    private void LoadEditMode()
    {
      try
      {
        // If the session key is missing, Session returns null and ToString throws; the catch below
        // shows that as an error alert.
        hidUpbmtId.Value = Session[TableDefinitions.UsagePlanBonusDtTd._UPBMT_ID.Name].ToString();
        bool boolEditMode;

        // A present, non-empty RowEditId means edit mode. For example, ?RowEditId=15 gives
        // gRowEditId 15 and hidRowEditId "15", while no parameter gives "0".
        if (Request.QueryString["RowEditId"] != null && string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()) == false)
        {
          boolEditMode = true;
          gRowEditId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(Request.QueryString["RowEditId"]);
          hidRowEditId.Value = gRowEditId.ToString();
        }
        else
        {
          boolEditMode = false;
          hidRowEditId.Value = decimal.Zero.ToString();
        }

        if (boolEditMode == true)
          PrepareToUpdate();
        else
          PrepareToInsert();
      }
      catch (Exception ex)
      {
        MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
      }
    }

    /// <summary>
    /// PrepareToInsert
    /// </summary>
    private void PrepareToInsert()
    {
      btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

      txtDescription.Text = string.Empty;

      // Index 0 is the "-1" placeholder in both combos, because AppendDataBoundItems keeps it
      // ahead of the bound rows.
      ddlReferenceType.SelectedIndex = 0;
      ddlReferenceValueType.SelectedIndex = 0;
      txtMinValue.Text = string.Empty;
      txtMaxValue.Text = string.Empty;
      txtReturnValue.Text = string.Empty;

      ddlStatus.SelectedValue = "A";
    }
    
    /// <summary>
    /// PrepareToUpdate
    /// </summary>
    private void PrepareToUpdate()
    {
      btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

      DataFieldCollection objParams = new DataFieldCollection();
      // Filters by the row id; only the first returned row is used.
      objParams.Add(TableDefinitions.UsagePlanBonusDtTd._UPBDT_ID, gRowEditId);

      OperationResult objData;
      System.Data.DataTable dataTable;

      objData = UsagePlanBonusDt.List(LocalInstance.ConnectionInfo, objParams);

      if (objData.IsValid)
      {
        dataTable = (System.Data.DataTable)objData.ReturnObject;
        if (dataTable.Rows.Count > 0)
        {
          txtDescription.Text = dataTable.Rows[0][TableDefinitions.UsagePlanBonusDtTd._UPBDT_DESC.Name].ToString();
          ddlReferenceType.SelectedValue = dataTable.Rows[0][TableDefinitions.UsagePlanBonusDtTd._UPBRT_ID.Name].ToString();
          ddlReferenceValueType.SelectedValue = dataTable.Rows[0][TableDefinitions.UsagePlanBonusDtTd._UPBRVT_ID.Name].ToString();
          txtMinValue.Text = dataTable.Rows[0][TableDefinitions.UsagePlanBonusDtTd._UPBDT_MINVALUE.Name].ToString();
          txtMaxValue.Text = dataTable.Rows[0][TableDefinitions.UsagePlanBonusDtTd._UPBDT_MAXVALUE.Name].ToString();
          // "{0:f}" formats with the UI culture's decimal digits and separator. For example, 12.5
          // becomes "12.50" under en-US or "12,50" in a comma-decimal culture. A DBNull value
          // makes Convert.ToDecimal throw.
          txtReturnValue.Text = string.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:f}", Convert.ToDecimal(dataTable.Rows[0][TableDefinitions.UsagePlanBonusDtTd._UPBDT_RETURNVALUE.Name]));
          ddlStatus.SelectedValue = dataTable.Rows[0][TableDefinitions.UsagePlanBonusDtTd._UPBDT_STATUS.Name].ToString();
        }
        else
        {
          MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), (byte)1);
        }
      }
      else
      {
        MasterPage.JavaScriptAlert(objData.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
      }
    }

    /// <summary>
    /// Insert & Update
    /// </summary>
    private void Interface_SaveRegister()
    {
      OperationResult objData;
      DataFieldCollection objParams = new DataFieldCollection();


      // The master id comes from the hidden field filled at first load, not from the current
      // session value.
      objParams.Add(TableDefinitions.UsagePlanBonusDtTd._UPBMT_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidUpbmtId.Value));

      // In insert mode hidRowEditId is "0", so no row id is sent and SaveRegister receives only
      // the master id and field values. In edit mode, for example, "15" is sent as UPBDT_ID.
      if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value) > decimal.Zero)
        objParams.Add(TableDefinitions.UsagePlanBonusDtTd._UPBDT_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value));


      // Selected values are passed as strings; if the user leaves a combo on the placeholder, "-1"
      // is passed unchanged.
      objParams.Add(TableDefinitions.UsagePlanBonusDtTd._UPBRT_ID, ddlReferenceType.SelectedValue);
      objParams.Add(TableDefinitions.UsagePlanBonusDtTd._UPBRVT_ID, ddlReferenceValueType.SelectedValue);
      objParams.Add(TableDefinitions.UsagePlanBonusDtTd._UPBDT_STATUS, ddlStatus.SelectedValue);
      objParams.Add(TableDefinitions.UsagePlanBonusDtTd._UPBDT_DESC, txtDescription.Text);
      objParams.Add(TableDefinitions.UsagePlanBonusDtTd._UPBDT_MINVALUE, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(txtMinValue.Text));
      objParams.Add(TableDefinitions.UsagePlanBonusDtTd._UPBDT_MAXVALUE, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(txtMaxValue.Text));
      objParams.Add(TableDefinitions.UsagePlanBonusDtTd._UPBDT_RETURNVALUE, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(txtReturnValue.Text));

      // The registration date and user are overwritten on every save, insert or update alike.
      objParams.Add(TableDefinitions.UsagePlanBonusDtTd._UPBDT_REGDATE, DateTime.Now);
      objParams.Add(TableDefinitions.UsagePlanBonusDtTd._UPBDT_REGUSER, SessionUser.TruncName);
      

      objData = UsagePlanBonusDt.SaveRegister(LocalInstance.ConnectionInfo, objParams);

      if (objData.IsValid)
      {
        MasterPage.JavaScriptAlert(objData.GetOperationMessages(), (byte)1);
        // After a successful save the form is reset to insert mode, and the hidden edit id is
        // cleared so that the next save from the same page inserts a new row.
        hidRowEditId.Value = decimal.Zero.ToString();
        PrepareToInsert();
      }
      else
      {
        MasterPage.JavaScriptAlert(objData.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
      }
    }

    #endregion

    #region PAGE_LOAD

    /// <summary>
    /// Runs on every request, and in the page lifecycle it runs before the postback event handlers
    /// such as btnSave_Click.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
      Interface_LoadPage();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
      Interface_SaveRegister();
    }

    #endregion

    protected void btnBack_Click(object sender, EventArgs e)
    {
      // Uses the session's master id rather than hidUpbmtId, so the two can differ if the session
      // value changed after this page loaded.
      string strURL = string.Concat(MasterPage.BaseURL, "Seltefen/CityBus/UsagePlanBonus/UsagePlanBonusMtForm.aspx?RowEditId=", Session[TableDefinitions.UsagePlanBonusMtTd._UPBMT_ID.Name]);
      Response.Redirect(strURL);
    }

  }
}
