/*
 * Web admin page for fingerprint settings: which applications get validator action and condition
 * links, how many random fingers each asks for, the equipment type, the allowed number of tries,
 * and a list of recognition accuracy records. On first load it reads equipment types and texts
 * from FingerConfig.xml under the application base directory, reads stored parameters, and binds
 * the applications grid from the database, keeping the grid's data in the session key
 * ApplicationFingers. UpdateApplicationFingers copies grid edits back into that session table
 * before any action that rebinds the grid, so inserts and deletes keep unsaved checkbox and count
 * values. Save writes every grid row and two parameters in one transaction that is rolled back on
 * the first failure. Row deletion runs its own transaction and updates the session table after it
 * commits. A separate button produces a card template download and an encrypted accuracy XML file.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Configuration;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Xml;
    using System.Xml.Serialization;

    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
    using CYREVIA.Mercury.DataObjects.DataObjects.Finger;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

    /// <summary>
    /// Interação lógica para classe FingerConfigForm
    /// </summary>
    public class FingerConfigForm : BaseSeltefenPage
    {
        protected HtmlAnchor topMessage;
        protected Literal litEquipType;
        protected DropDownList ddlEquipamentType;
        protected HtmlAnchor EquipmentInfo;
        /// <summary>
        /// Holds the information text of the equipment type that is not FT_TERMICAL, filled by
        /// PopulateComboEquipmentType, so the texts of both types are in the page whichever one is
        /// selected.
        /// </summary>
        protected HiddenField hdnOptical;
        protected HiddenField hdnThermical;
        protected Literal litNumberUtil;
        /// <summary>
        /// Allowed number of tries. It is shown from the PARAMBUSVAL parameter on first load, and
        /// save accepts it only as an integer no greater than 6.
        /// </summary>
        protected HtmlInputText txtNumberUtil;
        protected Literal litNumberFingerText;
        protected Literal lilInsertApp;
        protected HtmlInputText txtApplication;
        protected Button btnInsertApp;
        /// <summary>
        /// Bound from the session table ApplicationFingers. The first cell of each data row holds
        /// APP_ID, which RowDataBound, save and UpdateApplicationFingers read as the row key.
        /// </summary>
        protected GridView grdApplicationFinger;
        protected Button btnNewPrecision;
        protected Repeater parentRepeater;
        protected Button btnGenerateFiles;
        protected Button btnSave;
        protected Button btnBack;

        /// <summary>
        /// Typed view of the request's profile, cast from Context.Profile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)Context.Profile;
            }
        } 

        /// <summary>
        /// Exposes the request's HttpApplication so the template download can end the request with
        /// CompleteRequest.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }        
        
        /// <summary>
        /// Carrega a página.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both base-page settings are applied on every request, postbacks included, before the
            // first-load branch.
            this.HasValidation = true;
            this.LoadHeader();

            // Data is loaded only on the first request. On postback the handlers work from the
            // controls' posted state and from the session table ApplicationFingers.
            if (!IsPostBack)
            {
                InterfaceLoadPage();
            }
        }

        /// <summary>
        /// Grid Application Fingers
        /// </summary>
        protected void grdApplicationFinger_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows carry a DataRowView and the row controls, so header and footer rows
            // are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView rowTable = (DataRowView)e.Row.DataItem;
                HtmlInputCheckBox checkBox;
                TextBox txtNumberFinger;
                // A random finger count above zero checks chkNumberFinger and fills and enables
                // the count box. An empty (DBNull) or zero count shows 0 in a disabled box.
                // Example: APP_RANDOMFINGER 3 shows a checked box and an enabled 3; a newly
                // inserted row with no count shows a disabled 0.
                if (!String.IsNullOrEmpty(rowTable.Row["APP_RANDOMFINGER"].ToString()) && rowTable.Row["APP_RANDOMFINGER"].DBToDecimal() > 0)
                {
                    checkBox = (HtmlInputCheckBox) e.Row.FindControl("chkNumberFinger");
                    txtNumberFinger = (TextBox) e.Row.FindControl("txtNumberFingers");
                    checkBox.Checked = true;
                    txtNumberFinger.Text = rowTable.Row["APP_RANDOMFINGER"].ToString();
                    txtNumberFinger.Enabled = true;
                }
                else
                {
                    txtNumberFinger = (TextBox) e.Row.FindControl("txtNumberFingers");
                    txtNumberFinger.Text = "0";
                    txtNumberFinger.Enabled = false;
                }

                // The checkbox is looked up again here because only the first branch found it. The
                // onclick call gets the client IDs of this row's own text box and checkbox.
                checkBox = (HtmlInputCheckBox) e.Row.FindControl("chkNumberFinger");
                checkBox.Attributes.Add("onclick","EnableText('" + txtNumberFinger.ClientID + "','" + checkBox.ClientID + "')");

                // The solicit box is checked only when VC_ID is present and either a stored
                // condition row exists for this APP_ID and VC_ID, or FlgInt is 1. A stored row
                // takes precedence, so FlgInt decides only for applications without one. Rows
                // loaded from the database have an empty FlgInt, which never equals "1".
                if (!String.IsNullOrEmpty(rowTable.Row["VC_ID"].ToString()))
                {
                    var operationResult = new OperationResult();
                    // APP_ID is read from the first cell's text, not from the DataRowView. This
                    // query runs once for every bound row, without a transaction.
                    var fields = new DataFieldCollection { { TableDefinitions.ApplicationXValidatorConditionsTd._APP_ID, e.Row.Cells[0].Text.DBToDecimal() }, { TableDefinitions.ApplicationXValidatorConditionsTd._VC_ID, rowTable.Row["VC_ID"].DBToDecimal() } };
                    operationResult = DataObjects.DataObjects.ApplicationXValidatorConditions.List(fields, LocalInstance.ConnectionInfo, (Transaction)null);
                    if (operationResult.IsValid)
                    {
                        if (operationResult.ReturnObject != null)
                        {
                            DataTable tbListApp = (DataTable) operationResult.ReturnObject;
                            if (tbListApp.Rows.Count > 0)
                            {
                                checkBox = (HtmlInputCheckBox) e.Row.FindControl("chkSolicitFinger");
                                checkBox.Checked = true;
                            }
                            else if (rowTable["FlgInt"].ToString() == "1") 
                            {
                                checkBox = (HtmlInputCheckBox) e.Row.FindControl("chkSolicitFinger");
                                checkBox.Checked = true;                                    
                            }
                        }
                    }
                }
                // Every data row must contain imgDelete. The DeleteMessageConfirm resource text is
                // placed inside a single-quoted script string.
                ImageButton imgDelete = (ImageButton)e.Row.FindControl("imgDelete");
                imgDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        /// <summary>
        /// Insere aplicação no grid
        /// </summary>
        protected void btnInsertApp_Click(object sender, EventArgs e)
        {
            var operationResult = new OperationResult();

            // Empty input does nothing.
            if (!String.IsNullOrEmpty(txtApplication.Value))
            {
                // Grid edits are copied into the session table first because the grid is rebound
                // from that table below, and unsaved checkbox and count values would otherwise be
                // lost.
                var tbApplications = UpdateApplicationFingers();

                // The input is expected as "id-description"; text without '-' is ignored, and a
                // description that contains '-' keeps only its part before the second '-'.
                string[] splitApp = txtApplication.Value.Split('-');
                // Example: "12 - Payroll" splits into "12 " and " Payroll", which are stored
                // trimmed as APP_ID 12 and description Payroll.
                if (splitApp.Length < 2)
                    return;

                // When the session table has rows, the new row is appended to it. When it has
                // none, a fresh table with five columns is built instead.
                if (tbApplications.Rows.Count > 0)
                {                
                    var exists = false;
                    foreach (DataRow dr in tbApplications.Rows)
                    {
                        // Duplicates are found by APP_ID only. A match shows the AlreadyExistApp
                        // alert and leaves the grid and input unchanged.
                        if (splitApp[0].DBToDecimal() == dr["APP_ID"].DBToDecimal())
                        {
                            exists = true;
                            break;
                        }             
                    }

                    if (!exists)
                    {
                        DataRow drApp = tbApplications.NewRow();
                        // APP_RANDOMFINGER is left unset here, so RowDataBound shows a disabled 0.
                        // FlgInt 0 leaves the solicit box to the stored-condition check.
                        drApp["APP_ID"] = splitApp[0].Trim();
                        drApp["APP_DESCSHORT"] = splitApp[1].Trim();
                        // VC_ID is looked up with the same fixed argument that save and delete
                        // use, so RowDataBound can query the stored condition for the new row.
                        drApp["VC_ID"] = 
                            DataObjects.DataObjects.ApplicationXValidatorConditions.GetValConditionByBinID(16777216, LocalInstance.ConnectionInfo, (Transaction)null);
                        drApp["FlgInt"] = 0;
                        tbApplications.Rows.Add(drApp);
                        // This branch sets the session and binds the grid itself, the same two
                        // steps LoadGridSession performs for the other branch.
                        Session["ApplicationFingers"] = tbApplications;

                        grdApplicationFinger.DataSource = tbApplications;
                        grdApplicationFinger.DataBind();

                        txtApplication.Value = string.Empty;
                    }
                    else
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("AlreadyExistApp").ToString());
                }
                else
                {
                    // The columns match what RowDataBound and UpdateApplicationFingers read. VA_ID
                    // is not among them because DeleteApp reads it from the database list.
                    var tb = new DataTable();
                    var col1 = new DataColumn {DataType = System.Type.GetType("System.Decimal"), ColumnName = "APP_ID"};
                    tb.Columns.Add(col1);

                    var col2 = new DataColumn {DataType = System.Type.GetType("System.String"), ColumnName = "APP_DESCSHORT"};
                    tb.Columns.Add(col2);

                    var col3 = new DataColumn {DataType = System.Type.GetType("System.Decimal"), ColumnName = "APP_RANDOMFINGER"};
                    tb.Columns.Add(col3);

                    var col4 = new DataColumn {DataType = System.Type.GetType("System.Decimal"), ColumnName = "VC_ID"};
                    tb.Columns.Add(col4);

                    var col5 = new DataColumn { DataType = System.Type.GetType("System.Decimal"), ColumnName = "FlgInt" };
                    tb.Columns.Add(col5);


                    DataRow dr = tb.NewRow();
                    dr["APP_ID"] = splitApp[0].Trim();
                    dr["APP_DESCSHORT"] = splitApp[1].Trim();
                    // Unlike the append branch, the count starts at an explicit 0.
                    dr["APP_RANDOMFINGER"] = 0;
                    dr["VC_ID"] =
                        DataObjects.DataObjects.ApplicationXValidatorConditions.GetValConditionByBinID(16777216, LocalInstance.ConnectionInfo, (Transaction)null);
                    dr["FlgInt"] = 0;
                    tb.Rows.Add(dr);

                    txtApplication.Value = string.Empty;
                    LoadGridSession(tb);
                }
            }
        }

        /// <summary>
        /// Salva alteracoes.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Checks run in order: at least one grid row, then a non-empty tries value, then the
            // range check. Each failure shows its own resource alert and writes nothing.
            if (grdApplicationFinger.Rows.Count > 0)
            {
                if (!string.IsNullOrEmpty(txtNumberUtil.Value))
                {

                    // The allowed number of tries is capped at 6. Non-numeric text is treated as
                    // out of range.
                    int tryCount;
                    // Example: "4" passes, and "7" shows the MaxTryFinger alert.
                    if (int.TryParse(txtNumberUtil.Value, out tryCount) && tryCount <= 6)
                    {
                        var operationResult = new OperationResult();
                        // One transaction covers every row update and both parameter writes. Each
                        // path out of the try block ends in Commit or Rollback.
                        var transation = new Transaction(DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo));

                        try
                        {
                            // Rows are processed in grid order. The first invalid result breaks
                            // the loop and leaves operationResult invalid, which skips the
                            // parameter writes and rolls everything back.
                            foreach (GridViewRow row in grdApplicationFinger.Rows)
                            {
                                if (row.RowType == DataControlRowType.DataRow)
                                {
                                    // An unchecked row saves 0 random fingers, which RowDataBound
                                    // later shows as an unchecked, disabled box.
                                    decimal numberFingers = 0;
                                    decimal appId = row.Cells[0].Text.DBToDecimal();
                                    bool chkNumberFingerChecked = ((HtmlInputCheckBox)row.FindControl("chkNumberFinger")).Checked;
                                    bool chkSolicitConditionChecked = ((HtmlInputCheckBox)row.FindControl("chkSolicitFinger")).Checked;

                                    // Update Random finger, only if is checked.
                                    if (chkNumberFingerChecked)
                                    {
                                        if (!string.IsNullOrEmpty(((TextBox) row.FindControl("txtNumberFingers")).Text) &&
                                            ((TextBox) row.FindControl("txtNumberFingers")).Text.DBToDecimal() > 0)
                                        {
                                            numberFingers = ((TextBox) row.FindControl("txtNumberFingers")).Text.DBToDecimal();
                                            ((TextBox) row.FindControl("txtNumberFingers")).Enabled = true;
                                        }
                                        else
                                        {
                                            MasterPage.JavaScriptAlert(GetLocalResourceObject("RequiredQtdTransaction").ToString());
                                            // A checked row with an empty or zero count stops the
                                            // whole save; rows already updated in this loop are
                                            // rolled back.
                                            transation.Rollback();
                                            return;
                                        }
                                    }

                                    // The random finger count is written for every row, whether
                                    // its box is checked or not.
                                    operationResult = Applications.UpdateRandomFinger(appId, numberFingers,LocalInstance.ConnectionInfo, transation);
                                    // ISS_ID is read for each row, outside the transaction. It
                                    // scopes both link lookups below.
                                    decimal issId = DataObjects.Select.SystemParameter("GENERAL", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject.DBToDecimal();

                                    if (operationResult.IsValid)
                                    {
                                        // The validator action id comes from a lookup with a fixed
                                        // argument. A result of 0 means none was found and throws,
                                        // and the catch turns that into a rollback and an alert.
                                        decimal vaId =
                                            DataObjects.DataObjects.ApplicationsXValidatorActions.GetValidatorActionByBINID(
                                                16,
                                                LocalInstance.
                                                    ConnectionInfo,
                                                transation);

                                        if (vaId == 0)
                                            throw new Exception(GetLocalResourceObject("ErrorGetVA_ID").ToString());

                                        // Check exists information in BD
                                        var fields = new DataFieldCollection { { TableDefinitions.ApplicationXValidatorActionTd._APP_ID, appId }, { TableDefinitions.ApplicationXValidatorActionTd._VA_ID, vaId }, {TableDefinitions.ApplicationXValidatorActionTd._ISS_ID, issId} };
                                        // The action link is inserted only when no row matches
                                        // APP_ID, VA_ID and ISS_ID, so saving twice does not add a
                                        // second link.
                                        operationResult = DataObjects.DataObjects.ApplicationsXValidatorActions.List(fields, LocalInstance.ConnectionInfo, transation);

                                        if (operationResult.IsValid)
                                        {   
                                            DataTable tbValidatorActionApp = (DataTable)operationResult.ReturnObject;
                                            if (tbValidatorActionApp.Rows.Count == 0)
                                                operationResult = DataObjects.DataObjects.ApplicationsXValidatorActions.Insert(issId, appId, vaId, LocalInstance.ConnectionInfo, transation);
                                        }
                                    }

                                    if (operationResult.IsValid)
                                    {
                                        // This step runs only while results are still valid. The
                                        // condition link follows the solicit checkbox: checked
                                        // inserts a missing row, unchecked deletes an existing
                                        // one, and otherwise nothing changes.
                                        decimal vcId =DataObjects.DataObjects.ApplicationXValidatorConditions.GetValConditionByBinID(16777216, LocalInstance.ConnectionInfo,transation);

                                        if (vcId == 0)
                                            throw new Exception(GetLocalResourceObject("ErrorGetVC_ID").ToString());

                                        // Check exists information in BD
                                        var fields = new DataFieldCollection { { TableDefinitions.ApplicationXValidatorConditionsTd._ISS_ID, issId }, { TableDefinitions.ApplicationXValidatorConditionsTd._APP_ID, appId }, { TableDefinitions.ApplicationXValidatorConditionsTd._VC_ID, vcId } };
                                        operationResult = DataObjects.DataObjects.ApplicationXValidatorConditions.List(fields, LocalInstance.ConnectionInfo, transation);

                                        if (operationResult.IsValid)
                                        {
                                            DataTable tableValidatorConditions = (DataTable)operationResult.ReturnObject;

                                            if (chkSolicitConditionChecked)
                                            {
                                                if (tableValidatorConditions.Rows.Count == 0)
                                                    operationResult = DataObjects.DataObjects.ApplicationXValidatorConditions.Insert(issId, appId, vcId, LocalInstance.ConnectionInfo, transation);
                                            }
                                            else
                                            {
                                                if (tableValidatorConditions.Rows.Count > 0)
                                                    operationResult = DataObjects.DataObjects.ApplicationXValidatorConditions.Delete(appId, issId, vcId, LocalInstance.ConnectionInfo, transation);
                                            }
                                        }
                                    }

                                    if (!operationResult.IsValid)
                                        break;
                                }
                            }

                            //Grava/Atualiza TryFinger
                            var fieldsTryFinger = new DataFieldCollection();
                            // FINGERPRINTTYPE is first written with an insert. If the insert
                            // fails, the row is taken to exist and only its value is updated from
                            // the dropdown.
                            if (operationResult.IsValid)
                            {
                                fieldsTryFinger.Add(TableDefinitions.SystemParameterTd._SP_TYPE, "GENERAL");
                                fieldsTryFinger.Add(TableDefinitions.SystemParameterTd._SP_CODE, "FINGERPRINTTYPE");
                                fieldsTryFinger.Add(TableDefinitions.SystemParameterTd._SP_VALUE, ddlEquipamentType.SelectedValue);
                                fieldsTryFinger.Add(TableDefinitions.SystemParameterTd._SP_REGDATE, DateTime.Now);
                                fieldsTryFinger.Add(TableDefinitions.SystemParameterTd._SP_REGUSER, "ADMINUSER");
                                fieldsTryFinger.Add(TableDefinitions.SystemParameterTd._SP_DATATYPE, "STRING");
                                fieldsTryFinger.Add(TableDefinitions.SystemParameterTd._SP_STATUS, "A");
                                fieldsTryFinger.Add(TableDefinitions.SystemParameterTd._SP_CERTIFICATE, 0);
                         
                                operationResult = SystemParameterDo.Insert(DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo), transation, fieldsTryFinger);

                                if (!operationResult.IsValid)
                                {
                                    fieldsTryFinger.Clear();
                                    fieldsTryFinger.Add(TableDefinitions.SystemParameterTd._SP_TYPE, "GENERAL");
                                    fieldsTryFinger.Add(TableDefinitions.SystemParameterTd._SP_CODE, "FINGERPRINTTYPE");
                                    fieldsTryFinger.Add(TableDefinitions.SystemParameterTd._SP_VALUE, ddlEquipamentType.SelectedValue);
                                    operationResult = SystemParameterDo.Update(fieldsTryFinger, DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo), transation);
                                }
                            }

                            if (operationResult.IsValid)
                            {
                                fieldsTryFinger.Clear();
                                fieldsTryFinger.Add(TableDefinitions.SystemParameterTd._SP_TYPE, "PARAMBUSVAL");
                                // The tries value is stored as the XML tryfinger text, a dollar
                                // sign and the number, and the row is found with LIKE on that
                                // prefix. Example: tryfinger text X and 3 tries give the value X$3
                                // and the pattern X$%. GetFingerNumber reads it back by the same
                                // prefix.
                                fieldsTryFinger.Add(TableDefinitions.SystemParameterTd._SP_VALUE, GetTryFingerXML() + "$" + txtNumberUtil.Value);
                                fieldsTryFinger.Add(TableDefinitions.SystemParameterTd._SP_VALUE_LIKE, GetTryFingerXML() + "$%");

                                operationResult = DataObjects.SystemParameterDo.UpdateParamBusVal(DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo), transation, fieldsTryFinger);
                            }

                            if (operationResult.IsValid)
                            {
                                transation.Commit();
                                MasterPage.JavaScriptAlert(GetLocalResourceObject("RecordSucesfuly").ToString(), 1);
                            }
                            else
                            {
                                // Rollback undoes any rows already written, and the error messages
                                // gathered in operationResult are shown.
                                transation.Rollback();
                                ((BaseMaster) MasterPage).JavaScriptAlert(operationResult.GetErrorMessages());
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions from the lookups, including the zero-id checks above, end
                            // up here and undo the whole save.
                            transation.Rollback();
                            MasterPage.JavaScriptAlert(ex.Message);
                        }
                    }
                    else
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("MaxTryFinger").ToString());                  
                }
                else
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("NotNumberUtil").ToString());
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NotApplications").ToString());
            }
        }

        /// <summary>
        /// Carrega
        /// </summary>
        private void InterfaceLoadPage()
        {
            // Reset Session
            Session.Remove("ApplicationFingers");
            // Order matters here. The session key is cleared before LoadApplicationsGrid adds it
            // again. GetFingerNumber runs after save is enabled, so if it disables save on a
            // missing PARAMBUSVAL row, that stays in effect.
            PopulateComboEquipmentType();

            // Enable Save Button
            EnablebntSave(true);
            topMessage.Title = GetInformationText();
            litNumberFingerText.Text = GetLocalResourceObject("NumberFingerText").ToString();
            // Shows the count part of the stored PARAMBUSVAL value, or 0 when it cannot be read.
            txtNumberUtil.Value = GetFingerNumber().ToString();
            LoadApplicationsGrid();
            LoadRecognitionAccuracyGrid();
        }

        /// <summary>
        /// Carrega grid de precisao de reconhecimento.
        /// </summary>
        private void LoadRecognitionAccuracyGrid()
        {
            var operationResult = new OperationResult();
            // Only master rows with FPAM_STATUS A are listed, and further down only detail rows
            // with FPAD_STATUS A.
            var fields = new DataFieldCollection { { TableDefinitions.FingerPrintAccuracyMtTd._FPAM_STATUS, "A" } };

            // Both lists share this transaction. It only reads and is committed at the end,
            // whether or not the first list succeeded.
            Transaction transation = new Transaction(DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo));

            operationResult = DataObjects.DataObjects.FingerPrintAccuracyMt.List(fields, LocalInstance.ConnectionInfo, transation);

            if (operationResult.IsValid)
            {
                var ds = new DataSet();
                var dt = (DataTable) operationResult.ReturnObject;
                dt.TableName = "FINGERPRINTACCURACYMT";
                // Copies are added because a DataTable can belong to only one DataSet at a time.
                ds.Tables.Add(dt.Copy());

                fields.Clear();
                fields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_STATUS, "A");
                operationResult = DataObjects.DataObjects.FingerPrintAccuracyDt.List(fields, LocalInstance.ConnectionInfo, transation);

                dt = (DataTable)operationResult.ReturnObject;
                dt.TableName = "FINGERPRINTACCURACYDT";
                ds.Tables.Add(dt.Copy());

                // The relation links each master row to the detail rows with the same FPAM_ID.
                // This overload creates constraints, so every listed detail FPAM_ID must match a
                // listed master row, or the Add throws.
                ds.Relations.Add("myrelation", ds.Tables["FINGERPRINTACCURACYMT"].Columns["FPAM_ID"], ds.Tables["FINGERPRINTACCURACYDT"].Columns["FPAM_ID"]);

                // Only the master table is bound. The detail rows stay reachable from each master
                // row through the relation.
                parentRepeater.DataSource = ds.Tables["FINGERPRINTACCURACYMT"];
                parentRepeater.DataBind();
            }

            transation.Commit();
        }


        /// <summary>
        /// Preenche o comboBox com tipos de equipamentos homologados leitores de impressao digital.
        /// </summary>
        private void PopulateComboEquipmentType()
        {
            // These two values are the only choices. Each is added even when the XML has no entry
            // for it. FT_TERMICAL's information text goes to hdnThermical and the other's to
            // hdnOptical.
            var equipmentTypesDbValue = new[] { "FT_TERMICAL", "FT_FIM10" };

            foreach (var dbValue in equipmentTypesDbValue)
            {
                var equipmentType = GetEquipmentTypeXML(dbValue);
                ddlEquipamentType.Items.Add(new ListItem() { Text = equipmentType.Description, Value = dbValue });

                if (dbValue == "FT_TERMICAL") 
                    hdnThermical.Value = equipmentType.InformationText;
                else
                    hdnOptical.Value = equipmentType.InformationText;
            }

            // The stored GENERAL FINGERPRINTTYPE value selects the item, so it must be one of the
            // two values above. Save writes it back from this dropdown.
            ddlEquipamentType.SelectedValue = DataObjects.Select.SystemParameter("GENERAL", "FINGERPRINTTYPE", LocalInstance.ConnectionInfo).ReturnObject.DBToString();
            // The tooltip reads the XML again for the selected value instead of reusing the result
            // from the loop.
            EquipmentInfo.Title = GetEquipmentTypeXML(ddlEquipamentType.SelectedValue).InformationText;
        }

        /// <summary>
        /// Retorna Tipos de Equipamento.
        /// </summary>
        /// <param name="pTypeName">Nome do tipo.</param>
        /// <returns>Objeto do tipo EquipmentType.</returns>
        private DataObjects.DataObjects.EquipmentType GetEquipmentTypeXML(string pTypeName)
        {
            // If the file is missing, has no matching entry, or fails to read, this object is
            // returned with only the values filled before that point.
            var equipmentType = new DataObjects.DataObjects.EquipmentType();
            try
            {
                // GetTryFingerXML and GetInformationText build the same path, so moving the file
                // means changing all three.
                var path = AppDomain.CurrentDomain.BaseDirectory + "\\\\Seltefen\\Admin\\Finger\\FingerConfig.xml";

                if (File.Exists(path))
                {
                    var xmlEquipmentType = new XmlDocument();
                    xmlEquipmentType.Load(path);

                    // Expected shape: a finger root with an equipmenttypes element whose children
                    // carry a dbvalue attribute and id, description and information child
                    // elements. A child missing any of these throws into the catch below.
                    XmlNodeList nodeEquipmentType = xmlEquipmentType["finger"]["equipmenttypes"].ChildNodes;
                    foreach (XmlNode node in nodeEquipmentType)
                    {
                        // dbvalue is compared without regard to case through ToUpper, so ft_fim10
                        // matches FT_FIM10. The first match wins.
                        if (node.Attributes["dbvalue"].Value.ToUpper() == pTypeName.ToUpper())
                        {
                            equipmentType.Id = node["id"].InnerText.DBToDecimal();
                            equipmentType.Description = node["description"].InnerText;
                            equipmentType.InformationText = node["information"].InnerText;
                            break;
                        }
                    }
                }
            }
            catch
            {
               // On first load this is undone by EnablebntSave(true), which InterfaceLoadPage
               // calls after PopulateComboEquipmentType. On a dropdown postback save stays
               // disabled.
               EnablebntSave(false);
            }

            return equipmentType;
        }

        /// <summary>
        /// Carrega GridView e Session.
        /// </summary>
        /// <param name="pDataApplications">DataTable com Aplicacoes.</param>
        private void LoadGridSession(DataTable pDataApplications)
        {
            // Keeps the session table and the grid in step; the table passed in becomes the new
            // grid source.
            Session["ApplicationFingers"] = pDataApplications;

            grdApplicationFinger.DataSource = pDataApplications;
            grdApplicationFinger.DataBind();                
        }

        /// <summary>
        /// Carrega as aplicacoes que utilizam impressao digital.
        /// </summary>
        private void LoadApplicationsGrid()
        {
            var operationResult = new OperationResult();
            // Lists the applications linked through the fixed argument that save and delete also
            // use. If this fails, the grid stays unbound and the session key stays unset.
            operationResult = DataObjects.DataObjects.ApplicationsXValidatorActions.ListApplicationByBinId(16, LocalInstance.ConnectionInfo);

            if (operationResult.IsValid)
            {
                var dt = (DataTable)operationResult.ReturnObject;
                // The query does not return FlgInt. It is added empty so RowDataBound and
                // UpdateApplicationFingers can read and set it.
                var col1 = new DataColumn { DataType = System.Type.GetType("System.Decimal"), ColumnName = "FlgInt" };
                dt.Columns.Add(col1);

                // Session.Add overwrites any existing value under the same key.
                Session.Add("ApplicationFingers", dt);
                grdApplicationFinger.DataSource = dt;
                grdApplicationFinger.DataBind();

            }
        }

        /// <summary>
        /// Returns the tryfinger text of the XML file, or an empty string when the file is absent.
        /// XML errors are not caught here. Save and GetFingerNumber both use this text as the
        /// PARAMBUSVAL prefix before the dollar sign, so an empty result makes the pattern $%.
        /// </summary>
        private string GetTryFingerXML()
        {
            string tryFinger = string.Empty;
            var path = AppDomain.CurrentDomain.BaseDirectory + "\\\\Seltefen\\Admin\\Finger\\FingerConfig.xml";

            if (File.Exists(path))
            {
                var xmlEquipmentType = new XmlDocument();
                xmlEquipmentType.Load(path);

                tryFinger = xmlEquipmentType["finger"]["tryfinger"].InnerText;
            }

            return tryFinger;
        }

        /// <summary>
        /// Returns the informationtext element's text for the top message tooltip, or an empty
        /// string when the file is absent.
        /// </summary>
        private string GetInformationText()
        {
            string temp = string.Empty;
            var path = AppDomain.CurrentDomain.BaseDirectory + "\\\\Seltefen\\Admin\\Finger\\FingerConfig.xml";

            if (File.Exists(path))
            {
                var xmlEquipmentType = new XmlDocument();
                xmlEquipmentType.Load(path);

                temp = xmlEquipmentType["finger"]["informationtext"].InnerText;
            }

            return temp;
        }


        /// <summary>
        /// Finds the PARAMBUSVAL row by the tryfinger prefix and returns the number after the
        /// dollar sign. Example: X$3 gives 3, and X$ with an empty count part gives 0.
        /// </summary>
        private decimal GetFingerNumber()
        {
            decimal retVal = 0;
            string tryFinger = string.Empty;
            try
            {
                // Single quotes in the prefix are doubled for the SQL literal. Any exception from
                // the query or its conversion shows the NotexistsPARAMBUSVAL alert, disables save
                // and returns 0.
                tryFinger = Select.Scalar(LocalInstance.ConnectionInfo, "SELECT SP_VALUE FROM SYSTEMPARAMETERS WHERE SP_TYPE = 'PARAMBUSVAL' AND SP_VALUE LIKE '" + GetTryFingerXML().Replace("'", "''") + "$%'").ToString();
            }
            catch
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NotexistsPARAMBUSVAL").ToString());
                btnSave.Enabled = false;
                return retVal;
            }

            string[] tryFinger1;
            // Only the second part is used. Example: X$3$9 gives 3.
            tryFinger1 = tryFinger.Split('$');
            if (!string.IsNullOrEmpty(tryFinger1[1]))
            {
                retVal = tryFinger1[1].DBToDecimal();
            }

            return retVal;
        }

        /// <summary>
        /// Habilita ou desabilita o botao save
        /// </summary>
        /// <param name="pEnable">true ou false</param>
        public void EnablebntSave(bool pEnable)
        {
            btnSave.Enabled = pEnable;
        }

        protected void grdApplicationFinger_RowCommand(object sender, GridViewCommandEventArgs e)
        {            
            // Only DeleteRow is handled. Grid edits are copied into the session table first so the
            // rebind in RemoveAppSession keeps them. CommandArgument is read as the row's APP_ID.
            if (e.CommandName == "DeleteRow")
            {
                var tbApplications = UpdateApplicationFingers();
                decimal app_id = e.CommandArgument.DBToDecimal();

                DeleteApp(app_id);    
            }
        }

        /// <summary>
        /// Removes an application's action and condition links and resets its random finger count
        /// in one transaction, then drops it from the session table and grid.
        /// </summary>
        private void DeleteApp(decimal pAppId)
        {
            // All linked applications are loaded, so any stored application is matched and its
            // action and condition rows are deleted.
            var data = (DataTable)DataObjects.DataObjects.ApplicationsXValidatorActions.ListApplicationByBinId(16, LocalInstance.ConnectionInfo).ReturnObject;
            var operationResult = new OperationResult();
            var transation = new Transaction(DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo));

            try
            {
                // When no applications are stored, only the session row is removed, after the
                // unused transaction is rolled back.
                if (data.Rows.Count == 0)
                {
                    transation.Rollback();
                    this.RemoveAppSession(pAppId);
                }
                else
                {
                    // ISS_ID is read outside the transaction and scopes both deletes.
                    decimal issId = DataObjects.Select.SystemParameter("GENERAL", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject.DBToDecimal();
                    foreach (DataRow row in data.Rows)
                    {
                        if (row["APP_ID"].DBToDecimal() == pAppId)
                        {
                            DataFieldCollection fields = new DataFieldCollection();
                            // Delete Association Issur x Application
                            fields.Add(TableDefinitions.ApplicationXValidatorActionTd._APP_ID, pAppId);
                            fields.Add(TableDefinitions.ApplicationXValidatorActionTd._ISS_ID, issId);
                            // VA_ID is taken from the database row, which is why the session table
                            // does not need that column.
                            fields.Add(TableDefinitions.ApplicationXValidatorActionTd._VA_ID, row["VA_ID"].DBToDecimal());

                            operationResult = DataObjects.DataObjects.ApplicationsXValidatorActions.Delete(transation, fields);

                            if (operationResult.IsValid)
                            {
                                fields.Clear();
                                // The condition id uses the same fixed lookup argument as insert
                                // and save.
                                decimal vc_Id = DataObjects.DataObjects.ApplicationXValidatorConditions.GetValConditionByBinID(16777216, LocalInstance.ConnectionInfo, transation);
                                fields.Add(TableDefinitions.ApplicationXValidatorConditionsTd._APP_ID, pAppId);
                                fields.Add(TableDefinitions.ApplicationXValidatorConditionsTd._ISS_ID, issId);
                                fields.Add(TableDefinitions.ApplicationXValidatorConditionsTd._VC_ID, vc_Id);

                                operationResult = DataObjects.DataObjects.ApplicationXValidatorConditions.Delete(transation, fields);
                            }
                            
                            // Only the first matching row is handled.
                            break;
                        }
                    }

                    // The random finger count is reset to 0 in the same transaction, after the
                    // links are removed.
                    if (operationResult.IsValid)
                        operationResult = DataObjects.Applications.UpdateRandomFinger(pAppId, 0, LocalInstance.ConnectionInfo, transation);

                    if (operationResult.IsValid)
                    {
                        // The session row is removed only after commit, so a failed delete leaves
                        // the grid unchanged.
                        transation.Commit();
                        RemoveAppSession(pAppId);
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("DeleteSuccess").ToString(), 1); 
                    }
                     else
                    {
                        transation.Rollback();
                        MasterPage.JavaScriptAlert(operationResult.GetErrorMessages());
                    }
                }
            }
            catch (Exception ex)
            {
                transation.Rollback();
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Remove Application Session
        /// </summary>
        /// <param name="pAppId">App_Id que sera removido.</param>
        private void RemoveAppSession(decimal pAppId)
        {
            // Expects the session table to be present. The loop stops after a removal because
            // changing the row collection during foreach makes the next enumeration step throw.
            var dataTableApplication = (DataTable)Session["ApplicationFingers"];
            foreach (DataRow row in dataTableApplication.Rows)
            {
                if (row["APP_ID"].DBToDecimal() == pAppId)
                {
                    dataTableApplication.Rows.Remove(row);
                    break;
                }
            }
            // The grid is rebound even when no row matched.
            LoadGridSession(dataTableApplication);
        }

        protected void ddlEquipamentType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refreshes the equipment tooltip from the XML for the new selection. The choice is
            // written to the database only by save.
            var equipmentType = GetEquipmentTypeXML(ddlEquipamentType.SelectedValue);
            EquipmentInfo.Title = equipmentType.InformationText;
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        protected void btnGenerateFiles_Click(object sender, EventArgs e)
        {
            try
            {
                var operationResult = new OperationResult();
                byte[] templatebytes = null;
                // The template comes back as a byte array in ReturnObject. A valid result with a
                // null object shows TemplateGenerationError instead.
                operationResult = ExternalCardTemplate.Process(LocalInstance.ConnectionInfo);

                if (operationResult.IsValid)
                {
                    if (operationResult.ReturnObject != null)
                    {
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("TemplateGenerationSuccess").ToString(), 1);
                        templatebytes = (byte[])operationResult.ReturnObject;

                        // The template is written as a download in the current response; the page
                        // output, including the alert registered above, is suppressed after it.
                        Response.Clear();

                        // The download file name is fixed, and Content-Length is the length of the
                        // byte array.
                        Response.AddHeader("Content-Disposition", "attachment; filename=cardtemplate.perstemplate");

                        Response.AddHeader("Content-Length", templatebytes.Length.ToString());

                        Response.ContentType = "application/octet-stream";

                        Response.BinaryWrite(templatebytes);
                        Response.Flush();
                        Response.SuppressContent = true;
                        // CompleteRequest skips the rest of the pipeline but does not stop this
                        // method, so the accuracy file below is still generated after a download.
                        ApplicationInstance.CompleteRequest();
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("TemplateGenerationError").ToString());
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert(operationResult.GetErrorMessages());
                }

                // The output path comes from the appSettings key FingerAccuracyOutput, and a
                // missing key throws on ToString into the catch. Any existing file is deleted
                // first, so a failed generation leaves no file behind.
                var accuracyFile = ConfigurationSettings.AppSettings["FingerAccuracyOutput"].ToString();
                if (File.Exists(accuracyFile)) File.Delete(accuracyFile);

                operationResult = DataObjects.DataObjects.Finger.FingerAccuracy.GenerateFingerAccuracyXML(accuracyFile, LocalInstance.ConnectionInfo);
                if (operationResult.IsValid)
                {
                    var fingerAccuracyDoc = new XmlDocument();
                    // The new XmlDocument is replaced at once by the returned one.
                    fingerAccuracyDoc = (XmlDocument) operationResult.ReturnObject;
                    var streamw = new StreamWriter(accuracyFile);
                    // The XML text is passed through Crypto.Encrypt and written as one line,
                    // creating or overwriting the file.
                    streamw.WriteLine(CYREVIA.Mercury.Utility.Crypto.Encrypt(fingerAccuracyDoc.InnerXml));
                    streamw.Close();
                    ((BaseMaster) MasterPage).JavaScriptAlert(
                        GetLocalResourceObject("GenerateFingerAccSuccess").ToString(), 1);
                }
                else
                {
                    ((BaseMaster) MasterPage).JavaScriptAlert(operationResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                // Shows errors from either step. An exception in the template step skips the
                // accuracy file.
                MasterPage.JavaScriptAlert(ex.Message);
            }

        }

        /// <summary>
        /// Atualiza a coleção de aplicações com os valores do grid.
        /// </summary>
        /// <returns>Retorna DataTable com os valores alterados.</returns>
        private DataTable UpdateApplicationFingers()
        {
            // Copies the checkbox and count state from the posted grid rows into the session table
            // ApplicationFingers and stores it back, so a later rebind keeps unsaved edits.
            var tbApplications = (DataTable)Session["ApplicationFingers"];

            foreach (GridViewRow row in grdApplicationFinger.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    decimal numberFingers = 0;
                    // Rows are matched by the APP_ID in the grid's first cell. A grid row with no
                    // matching table row is skipped.
                    decimal appId = row.Cells[0].Text.DBToDecimal();
                    bool chkNumberFingerChecked = ((HtmlInputCheckBox)row.FindControl("chkNumberFinger")).Checked;

                    foreach (DataRow dr in tbApplications.Rows)
                    {
                        if (appId == dr["APP_ID"].DBToDecimal())
                        {
                            // FlgInt records the solicit checkbox as 1 or 0. RowDataBound uses it
                            // to check the box again for applications that have no stored
                            // condition.
                            bool chkSolicitConditionChecked = ((HtmlInputCheckBox)row.FindControl("chkSolicitFinger")).Checked;

                            // Verifica a Condicão de Reconhecimento
                            if (chkSolicitConditionChecked) dr["FlgInt"] = 1;
                            else dr["FlgInt"] = 0;
                            
                            // Random finger
                            if (chkNumberFingerChecked)
                            {
                                // A checked box with a positive count stores that count. A checked
                                // box with an empty or zero count keeps the previous value, and an
                                // unchecked box stores 0. Example: checked with 5 stores 5, while
                                // checked with 0 leaves an earlier 3 as 3.
                                if (!string.IsNullOrEmpty(((TextBox)row.FindControl("txtNumberFingers")).Text) && ((TextBox)row.FindControl("txtNumberFingers")).Text.DBToDecimal() > 0)
                                {
                                    dr["APP_RANDOMFINGER"] = ((TextBox)row.FindControl("txtNumberFingers")).Text.DBToDecimal();
                                }
                            }
                            else
                            {
                                dr["APP_RANDOMFINGER"] = 0;
                            }

                            break;
                        }
                    }
                }
            }
            Session["ApplicationFingers"] = tbApplications;

            return tbApplications;
        }

        protected void btnNewPrecision_Click1(object sender, EventArgs e)
        {
            // fpamid NEW opens the accuracy page for a new record, whereas edit passes the
            // record's id.
            Response.Redirect("FingerAccuracy.aspx?fpamid=NEW");
        }

        protected void parentRepeater_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "EditCommand")
            {
                // The master id for editing comes from CommandArgument.
                Response.Redirect(string.Format("FingerAccuracy.aspx?fpamid={0}", e.CommandArgument.ToString())); 
            }
            
            if (e.CommandName == "DeleteRow")
            {
                var operationResult = new OperationResult();
                // Deletes the master record by its id without a transaction, then reloads the
                // repeater from the database on success.
                operationResult = DataObjects.DataObjects.FingerPrintAccuracyMt.Delete(e.CommandArgument.DBToDecimal(), LocalInstance.ConnectionInfo, (Transaction)null);
                if (operationResult.IsValid) { this.LoadRecognitionAccuracyGrid();
                    ((BaseMaster) MasterPage).JavaScriptAlert(GetLocalResourceObject("DeleteSucessfuly").ToString(), 1);
                }
                else
                {
                    ((BaseMaster) MasterPage).JavaScriptAlert(operationResult.GetErrorMessages());
                }
                
                
            }
        }

        protected void parentRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Every item except the header gets the confirm, so every other template, including
            // footer and separator, must contain imgDelete.
            if (e.Item.ItemType != ListItemType.Header)
            {
                ImageButton imgDelete = (ImageButton)e.Item.FindControl("imgDelete");
                imgDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }
    }
}
