/*
 * Builds a web admin page that sets, per application, how many random fingers to ask for and
 * whether a fingerprint is requested, plus the global equipment type, the allowed try count and a
 * list of recognition-accuracy records. The application grid's state lives in a session DataTable
 * under "ApplicationFingers". UpdateApplicationFingers copies checkbox and textbox edits into that
 * table before each insert or delete rebinds the grid, and RowDataBound turns the table back into
 * control state. Save writes every grid row and two system parameters inside one Transaction and
 * commits only if every step reports valid. FingerConfig.xml under the site's base directory
 * supplies equipment types, the try-finger key and the information text.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class FingerConfigForm : BaseSeltefenPage
    {
        #region Page_Load event

        /// <summary>
        /// HasValidation and LoadHeader run on every request. InterfaceLoadPage runs only on the
        /// first GET, because it clears the session table and rebinds the controls, which would
        /// throw away the user's edits on a postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            HasValidation = true;
            LoadHeader();

            if (!IsPostBack)
            {
                InterfaceLoadPage();
            }
        }

        #endregion Page_Load event

        #region Events

        /// <summary>
        /// Maps one session-table row onto its grid row. APP_RANDOMFINGER sets the number-finger
        /// checkbox and textbox. The solicit checkbox is ticked when a stored validator-condition
        /// row exists for the application, or when FlgInt marks an unsaved tick. Example:
        /// APP_RANDOMFINGER 3 gives a checked box, text "3" and an enabled textbox. Null or 0 gives
        /// text "0" and a disabled textbox.
        /// </summary>
        protected void grdApplicationFinger_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drView = ((DataRowView)(e.Row.DataItem));
                HtmlInputCheckBox chkNumberFinger = (HtmlInputCheckBox)e.Row.FindControl("chkNumberFinger");
                TextBox txtNumFinger = (TextBox)e.Row.FindControl("txtNumberFingers");
                // A DBNull value has an empty ToString, so the string test keeps null cells out of
                // the decimal comparison.
                if (!String.IsNullOrEmpty(drView.Row["APP_RANDOMFINGER"].ToString()) && drView.Row["APP_RANDOMFINGER"].DBToDecimal() > 0)
                {
                    chkNumberFinger.Checked = true;
                    txtNumFinger.Text = drView["APP_RANDOMFINGER"].ToString();
                    txtNumFinger.Enabled = true;
                }
                else
                {
                    txtNumFinger.Text = "0";
                    txtNumFinger.Enabled = false;
                }

                // Client IDs exist only once the row's controls are created, so the EnableText
                // call has to be built separately for each row.
                chkNumberFinger.Attributes.Add("onclick", "EnableText('" + txtNumFinger.ClientID + "','" + chkNumberFinger.ClientID + "')");

                // Rows with an empty VC_ID skip the database lookup, and their solicit checkbox
                // stays unticked.
                if (!String.IsNullOrEmpty(drView.Row["VC_ID"].ToString()))
                {
                    var ops = new OperationResult();
                    var dataFields = new DataFieldCollection()
                                         {
                                             {
                                                 TableDefinitions.ApplicationXValidatorConditionsTd._APP_ID,
                                                 e.Row.Cells[0].Text.DBToDecimal()
                                             },
                                             {
                                                 TableDefinitions.ApplicationXValidatorConditionsTd._VC_ID,
                                                 drView.Row["VC_ID"].DBToDecimal()
                                             }
                                         };
                    ops = DataObjects.DataObjects.ApplicationXValidatorConditions.List(dataFields, LocalInstance.ConnectionInfo);
                    if (ops.IsValid && ops.ReturnObject != null)
                    {
                        DataTable dtbl = (DataTable)ops.ReturnObject;
                        if (dtbl.Rows.Count > 0)
                        {
                            // The variable is reused for the second checkbox; the number-finger
                            // checkbox has already been set above.
                            chkNumberFinger = (HtmlInputCheckBox)e.Row.FindControl("chkSolicitFinger");
                            chkNumberFinger.Checked = true;
                        }
                        else
                        {
                            // FlgInt is 1 only when UpdateApplicationFingers recorded a solicit
                            // tick that is not saved yet. This keeps that tick visible after an
                            // insert or delete rebinds the grid. A decimal 1 prints as "1", so the
                            // string comparison matches.
                            if (drView["FlgInt"].ToString() == "1")
                            {
                                chkNumberFinger = (HtmlInputCheckBox)e.Row.FindControl("chkSolicitFinger");
                                chkNumberFinger.Checked = true;
                            }
                        }
                    }
                }

                ImageButton imgDelete = (ImageButton)e.Row.FindControl("imgDelete");

                // Returning false from the confirm dialog cancels the postback, so the delete
                // command never reaches the server.
                imgDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        /// <summary>
        /// Adds the application typed as "id-description" to the session table and rebinds the
        /// grid. Example: "12 - Payments" splits into APP_ID 12 and APP_DESCSHORT "Payments" after
        /// trimming.
        /// </summary>
        protected void btnInsertApp_Click(object sender, EventArgs e)
        {
            var operationResult = new OperationResult();
            if (!String.IsNullOrEmpty(txtApplication.Value))
            {
                // Grid edits are copied into the session table first, so rows already shown keep
                // their unsaved values after the rebind.
                DataTable dtblApplications = UpdateApplicationFingers();

                string[] appSplit = txtApplication.Value.Split('-');

                // A table that already has rows reuses its schema. Otherwise a new table is built
                // with the five columns that RowDataBound and the save read.
                if (dtblApplications.Rows.Count > 0)
                {
                    bool exist = false;
                    foreach (DataRow appRow in dtblApplications.Rows)
                    {
                        // Ids are compared as decimals, so "012" and "12" count as the same
                        // application and trigger the already-exists alert.
                        if (appSplit[0].DBToDecimal() == appRow["APP_ID"].DBToDecimal())
                        {
                            exist = true;
                            break;
                        }
                    }

                    if (!exist)
                    {
                        DataRow drApp = dtblApplications.NewRow();
                        drApp["APP_ID"] = appSplit[0].Trim();
                        drApp["APP_DESCSHORT"] = appSplit[1].Trim();
                        // The new row gets the validator-condition id, so RowDataBound runs the
                        // stored-condition query for it. FlgInt 0 leaves its solicit box unticked
                        // unless a stored row exists. APP_RANDOMFINGER is left null, which
                        // RowDataBound shows as "0" with the textbox disabled.
                        drApp["VC_ID"] = DataObjects.DataObjects.ApplicationXValidatorConditions.GetValConditionByBinID(16777216, LocalInstance.ConnectionInfo);
                        drApp["FlgInt"] = 0;

                        dtblApplications.Rows.Add(drApp);

                        // The session is written directly here, which has the same effect as
                        // LoadGridSession.
                        Session["ApplicationFingers"] = dtblApplications;

                        grdApplicationFinger.DataSource = dtblApplications;
                        grdApplicationFinger.DataBind();
                        txtApplication.Value = string.Empty;
                    }
                    else
                        ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("AlreadyExistApp").ToString(), 0);
                }
                else
                {
                    //inicializando o datatable
                    DataTable dtblApplications2 = new DataTable();
                    DataColumn column;

                    //cria a coluna do APP_ID
                    column = new DataColumn();
                    column.DataType = Type.GetType("System.Decimal");
                    column.ColumnName = "APP_ID";
                    dtblApplications2.Columns.Add(column);

                    //cria a coluna da APP_DESCSHORT
                    column = new DataColumn();
                    column.DataType = Type.GetType("System.String");
                    column.ColumnName = "APP_DESCSHORT";
                    dtblApplications2.Columns.Add(column);

                    //cria a coluna da APP_RANDOMFINGER
                    column = new DataColumn();
                    column.DataType = Type.GetType("System.Decimal");
                    column.ColumnName = "APP_RANDOMFINGER";
                    dtblApplications2.Columns.Add(column);

                    //cria a coluna da VC_ID
                    column = new DataColumn();
                    column.DataType = Type.GetType("System.Decimal");
                    column.ColumnName = "VC_ID";
                    dtblApplications2.Columns.Add(column);

                    // FlgInt carries an unsaved solicit tick between postbacks. It is not a
                    // database column.
                    column = new DataColumn();
                    column.DataType = Type.GetType("System.Decimal");
                    column.ColumnName = "FlgInt";
                    dtblApplications2.Columns.Add(column);

                    DataRow drApp2 = dtblApplications2.NewRow();
                    // The trimmed string is converted to decimal when it is assigned to the typed
                    // column.
                    drApp2["APP_ID"] = appSplit[0].Trim();
                    drApp2["APP_DESCSHORT"] = appSplit[1].Trim();
                    // Set to 0 on this path, while the existing-table path leaves it null. Both
                    // render as "0" with the textbox disabled.
                    drApp2["APP_RANDOMFINGER"] = 0;
                    drApp2["VC_ID"] = DataObjects.DataObjects.ApplicationXValidatorConditions.GetValConditionByBinID(16777216, LocalInstance.ConnectionInfo);
                    drApp2["FlgInt"] = 0;

                    dtblApplications2.Rows.Add(drApp2);
                    txtApplication.Value = string.Empty;
                    // LoadGridSession stores the new table in session and binds it, so later
                    // postbacks find it there.
                    LoadGridSession(dtblApplications2);
                }
            }
        }

        /// <summary>
        /// Saves the whole page in one transaction. For each grid row it writes the random-finger
        /// count, makes sure the validator-action link exists, and adds or removes the validator
        /// condition to match the solicit checkbox. It then stores the equipment type and the try
        /// count. Any invalid result or exception rolls everything back.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (grdApplicationFinger.Rows.Count > 0)
            {
                if (String.IsNullOrEmpty(txtNumberUtil.Value))
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("NotNumberUtil").ToString(), 0);
                    return;
                }
                else
                {
                    // Counts above 6 are rejected. Example: 7 shows the MaxTryFinger alert and
                    // nothing is written, while 6 continues.
                    int count = int.Parse(txtNumberUtil.Value);
                    if (count > 6)
                    {
                        ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("MaxTryFinger").ToString(), 0);
                        return;
                    }
                    else
                    {
                        OperationResult operationResult = new OperationResult();
                        // Created before the try block, so the catch can roll it back.
                        Transaction pTransaction = new Transaction(Instance.CreateDatabase(LocalInstance.ConnectionInfo));

                        try
                        {
                            foreach (GridViewRow gvRow in grdApplicationFinger.Rows)
                            {
                                // Checks the result left by the previous row's last step, so a
                                // failure stops the loop before the next row is touched.
                                if (!operationResult.IsValid)
                                    break;
                                if (gvRow.RowType == DataControlRowType.DataRow)
                                {
                                    // Stays 0 when the number-finger box is unticked, so
                                    // UpdateRandomFinger clears the stored count for that
                                    // application.
                                    decimal randomfinger = 0;
                                    decimal app_id = gvRow.Cells[0].Text.DBToDecimal();
                                    bool flgNumberFinger = ((HtmlInputCheckBox)gvRow.FindControl("chkNumberFinger")).Checked;
                                    bool flgSolitFinger = ((HtmlInputCheckBox)gvRow.FindControl("chkSolicitFinger")).Checked;

                                    if (flgNumberFinger)
                                    {
                                        // A ticked box with an empty, zero or negative count is
                                        // rejected for the whole save, not just this row.
                                        if (!String.IsNullOrEmpty(((TextBox)gvRow.FindControl("txtNumberFingers")).Text) && ((TextBox)gvRow.FindControl("txtNumberFingers")).Text.DBToDecimal() > 0)
                                        {
                                            randomfinger = ((TextBox)gvRow.FindControl("txtNumberFingers")).Text.DBToDecimal();
                                            ((TextBox)gvRow.FindControl("txtNumberFingers")).Enabled = true;
                                        }
                                        else
                                        {
                                            ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("RequiredQtdTransaction").ToString(), 0);
                                            // The transaction is rolled back before returning,
                                            // and no later row is processed.
                                            pTransaction.Rollback();
                                            return;
                                        }
                                    }

                                    // Each row's update runs inside the shared transaction, so it
                                    // is undone if a later row or step fails.
                                    operationResult = Applications.UpdateRandomFinger(app_id, randomfinger, LocalInstance.ConnectionInfo, pTransaction);

                                    // ISS_ID is read for each row, and this read is not passed the
                                    // transaction.
                                    decimal iss_id = DataObjects.Select.SystemParameter("GENERAL", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject.DBToDecimal();

                                    if (operationResult.IsValid)
                                    {
                                        // A returned id of 0 is treated as not found. The
                                        // exception reaches the catch below, which rolls back.
                                        decimal val_id = DataObjects.DataObjects.ApplicationsXValidatorActions.GetValidatorActionByBINID(16, LocalInstance.ConnectionInfo, pTransaction);

                                        if (val_id == 0)
                                            throw new Exception(GetLocalResourceObject("ErrorGetVA_ID").ToString());

                                        DataFieldCollection parValidatorActions = new DataFieldCollection
                                            {
                                                {TableDefinitions.ApplicationXValidatorActionTd._APP_ID, app_id},
                                                {TableDefinitions.ApplicationXValidatorActionTd._VA_ID, val_id},
                                                {TableDefinitions.ApplicationXValidatorActionTd._ISS_ID, iss_id}
                                            };

                                        // The link is inserted only when the List call finds none,
                                        // so repeated saves do not add duplicate link rows.
                                        operationResult = DataObjects.DataObjects.ApplicationsXValidatorActions.List(parValidatorActions, LocalInstance.ConnectionInfo, pTransaction);
                                        if (operationResult.IsValid)
                                        {
                                            DataTable dtValidatorActions = (DataTable)operationResult.ReturnObject;

                                            if (dtValidatorActions.Rows.Count == 0)
                                            {
                                                operationResult = DataObjects.DataObjects.ApplicationsXValidatorActions.Insert(iss_id, app_id, val_id, LocalInstance.ConnectionInfo, pTransaction);
                                            }
                                        }
                                    }

                                    if (operationResult.IsValid)
                                    {
                                        // Condition rows are synced only when the random-finger
                                        // and action steps succeeded.
                                        decimal vc_id = DataObjects.DataObjects.ApplicationXValidatorConditions.GetValConditionByBinID(16777216, LocalInstance.ConnectionInfo, pTransaction);

                                        if (vc_id == 0)
                                            throw new Exception(GetLocalResourceObject("ErrorGetVC_ID").ToString());

                                        DataFieldCollection parValidatorConditions = new DataFieldCollection
                                            {
                                                {TableDefinitions.ApplicationXValidatorConditionsTd._ISS_ID, iss_id},
                                                {TableDefinitions.ApplicationXValidatorConditionsTd._APP_ID, app_id},
                                                {TableDefinitions.ApplicationXValidatorConditionsTd._VC_ID, vc_id}
                                            };

                                        // The stored condition is made to match the checkbox.
                                        // Ticked and absent inserts it; unticked and present
                                        // deletes it. In the other two cases the List result stays
                                        // as this row's outcome.
                                        operationResult = DataObjects.DataObjects.ApplicationXValidatorConditions.List(parValidatorConditions, LocalInstance.ConnectionInfo, pTransaction);
                                        if (operationResult.IsValid)
                                        {
                                            DataTable dtValidatorConditions = (DataTable)operationResult.ReturnObject;

                                            if (flgSolitFinger)
                                            {
                                                if (dtValidatorConditions.Rows.Count == 0)
                                                {
                                                    operationResult = DataObjects.DataObjects.ApplicationXValidatorConditions.Insert(iss_id, app_id, vc_id, LocalInstance.ConnectionInfo, pTransaction);
                                                }
                                            }
                                            else
                                            {
                                                if (dtValidatorConditions.Rows.Count > 0)
                                                {
                                                    operationResult = DataObjects.DataObjects.ApplicationXValidatorConditions.Delete(app_id, iss_id, vc_id, LocalInstance.ConnectionInfo, pTransaction);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The loop stops at the first failed grid row. If a row failed, the
                            // system-parameter steps are skipped and the whole transaction is
                            // rolled back.
                            var dfc = new DataFieldCollection();

                            // The FINGERPRINTTYPE parameter is first inserted with full audit
                            // columns. If the insert fails for any reason, an update keyed by type
                            // and code writes the value instead, so the parameter ends up set
                            // whether or not it existed.
                            if (operationResult.IsValid)
                            {
                                dfc.Add(TableDefinitions.SystemParameterTd._SP_TYPE, "GENERAL");
                                dfc.Add(TableDefinitions.SystemParameterTd._SP_CODE, "FINGERPRINTTYPE");
                                dfc.Add(TableDefinitions.SystemParameterTd._SP_VALUE, ddlEquipamentType.SelectedValue);
                                dfc.Add(TableDefinitions.SystemParameterTd._SP_REGDATE, DateTime.Now);
                                dfc.Add(TableDefinitions.SystemParameterTd._SP_REGUSER, "WEBADMIN");
                                dfc.Add(TableDefinitions.SystemParameterTd._SP_DATATYPE, "STRING");
                                dfc.Add(TableDefinitions.SystemParameterTd._SP_STATUS, "A");
                                dfc.Add(TableDefinitions.SystemParameterTd._SP_CERTIFICATE, 0);

                                operationResult = SystemParameterDo.Insert(Instance.CreateDatabase(LocalInstance.ConnectionInfo), pTransaction, dfc);
                                if (!operationResult.IsValid)
                                {
                                    dfc.Clear();
                                    dfc.Add(TableDefinitions.SystemParameterTd._SP_TYPE, "GENERAL");
                                    dfc.Add(TableDefinitions.SystemParameterTd._SP_CODE, "FINGERPRINTTYPE");
                                    dfc.Add(TableDefinitions.SystemParameterTd._SP_VALUE, ddlEquipamentType.SelectedValue);

                                    operationResult = SystemParameterDo.Update(dfc, Instance.CreateDatabase(LocalInstance.ConnectionInfo), pTransaction);
                                }
                            }

                            if (operationResult.IsValid)
                            {
                                dfc.Clear();

                                // The PARAMBUSVAL value has the form key$count, and the LIKE
                                // pattern key$% picks the row to overwrite. Example: key "TF" and
                                // count 3 write "TF$3" over the row matching "TF$%".
                                // GetFingerNumber reads the count back from the same format.
                                dfc.Add(TableDefinitions.SystemParameterTd._SP_TYPE, "PARAMBUSVAL");
                                dfc.Add(TableDefinitions.SystemParameterTd._SP_VALUE, GetTryFingerXML().ToString() + "$" + txtNumberUtil.Value);
                                dfc.Add(TableDefinitions.SystemParameterTd._SP_VALUE_LIKE, GetTryFingerXML().ToString() + "$%");

                                operationResult = SystemParameterDo.UpdateParamBusVal(Instance.CreateDatabase(LocalInstance.ConnectionInfo), pTransaction, dfc);                            
                            }


                            // Commit happens only when the last parameter step and every earlier
                            // step kept the result valid.
                            if (operationResult.IsValid)
                            {
                                pTransaction.Commit();
                                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("RecordSucesfuly").ToString(), 1);
                            }
                            else
                            {
                                pTransaction.Rollback();
                                ((BaseMaster)MasterPage).JavaScriptAlert(operationResult.GetErrorMessages(), 0);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Also handles the exceptions thrown above for a missing action or
                            // condition id.
                            pTransaction.Rollback();
                            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
                        }
                    }
                }
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("NotApplications").ToString(), 0);
            }
        }
        #endregion

        /// <summary>
        /// The "NEW" fpamid opens the accuracy page for creating a record rather than editing one.
        /// </summary>
        protected void btnNewPrecision_Click1(object sender, EventArgs e)
        {
            Response.Redirect("FingerAccuracy.aspx?fpamid=NEW");
        }

        /// <summary>
        /// EditCommand opens the accuracy page for the record whose id is in the command argument.
        /// DeleteRow deletes that master record and, on success, reloads the repeater so the
        /// deleted item disappears.
        /// </summary>
        protected void parentRepeater_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "EditCommand")
            {
                Response.Redirect(String.Format("FingerAccuracy.aspx?fpamid={0}",e.CommandArgument.ToString()));
            }

            if (e.CommandName == "DeleteRow")
            {
                OperationResult opResult = new OperationResult();

                opResult = DataObjects.DataObjects.FingerPrintAccuracyMt.Delete(e.CommandArgument.DBToDecimal(),LocalInstance.ConnectionInfo);

                if (opResult.IsValid)
                {
                    LoadRecognitionAccuracyGrid();
                    ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("DeleteSucessfuly").ToString(), 1);
                }
                else
                    ((BaseMaster)MasterPage).JavaScriptAlert(opResult.GetErrorMessages(), 0);
            }
              
        }

        protected void parentRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Every item type other than the header gets the confirm script, so each one has to
            // contain an imgDelete control.
            if (e.Item.ItemType != ListItemType.Header)
            {
                ImageButton imgDelete = (ImageButton)e.Item.FindControl("imgDelete");
                imgDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        #region private Methods
        /// <summary>
        /// Resets the page on the first load. The session table is removed first, so
        /// LoadApplicationsGrid starts from the stored data. Save is enabled here. GetFingerNumber,
        /// called afterwards, disables it again when the PARAMBUSVAL row cannot be read.
        /// </summary>
        private void InterfaceLoadPage()
        {
            Session.Remove("ApplicationFingers");
            PopulateComboEquipmentType();
            EnablebntSave(true);
            topMessage.Title = GetInformationText();
            litNumberFingerText.Text = GetLocalResourceObject("NumberFingerText").ToString();
            txtNumberUtil.Value = GetFingerNumber().ToString();
            LoadApplicationsGrid();
            LoadRecognitionAccuracyGrid();
        }


        /// <summary>
        /// Loads the active accuracy master rows and active detail rows into one DataSet, linked on
        /// FPAM_ID, then binds the masters to the repeater so each master row can reach its details
        /// through the relation.
        /// </summary>
        private void LoadRecognitionAccuracyGrid()
        {
            OperationResult opResult = new OperationResult();

            DataFieldCollection dtbParam = new DataFieldCollection();

            dtbParam.Add(TableDefinitions.FingerPrintAccuracyMtTd._FPAM_STATUS, "A");

            Transaction pTransaction = new Transaction(Instance.CreateDatabase(LocalInstance.ConnectionInfo));

            opResult = DataObjects.DataObjects.FingerPrintAccuracyMt.List(dtbParam, LocalInstance.ConnectionInfo, pTransaction);

            if (opResult.IsValid)
            {
                DataSet dsDataSet = new DataSet();

                DataTable dtAccuracyMt = (DataTable)opResult.ReturnObject;

                // The table names are the keys used below for the relation and for the data
                // source.
                dtAccuracyMt.TableName = "FINGERPRINTACCURACYMT";

                // Copy is added because a DataTable that already belongs to a DataSet cannot be
                // added to another one.
                dsDataSet.Tables.Add(dtAccuracyMt.Copy());

                dtbParam.Clear();

                dtbParam.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_STATUS, "A");

                opResult = DataObjects.DataObjects.FingerPrintAccuracyDt.List(dtbParam, LocalInstance.ConnectionInfo, pTransaction);

                DataTable dtAccuracyDt = (DataTable)opResult.ReturnObject;

                dtAccuracyDt.TableName = "FINGERPRINTACCURACYDT";

                dsDataSet.Tables.Add(dtAccuracyDt.Copy());

                // The relation adds a foreign-key constraint, so any active detail row whose
                // FPAM_ID has no active master row makes this Add throw.
                dsDataSet.Relations.Add("myrelation",
                        dsDataSet.Tables["FINGERPRINTACCURACYMT"].Columns["FPAM_ID"],
                        dsDataSet.Tables["FINGERPRINTACCURACYDT"].Columns["FPAM_ID"]);

                parentRepeater.DataSource = dsDataSet.Tables["FINGERPRINTACCURACYMT"];
                parentRepeater.DataBind();
            }

            // The transaction is committed whether or not the list succeeded; only reads ran in
            // it.
            pTransaction.Commit();



        }

        /// <summary>
        /// Fills the equipment dropdown from two fixed codes, using descriptions from the XML file.
        /// Each type's information text goes into a hidden field, and the stored FINGERPRINTTYPE
        /// parameter selects the current entry.
        /// </summary>
        private void PopulateComboEquipmentType()
        {
            string[] typeName = { "FT_TERMICAL", "FT_FIM10" };
            DataObjects.DataObjects.EquipmentType eqType;
            foreach (string pTypeName in typeName)
            {
                eqType = GetEquipmentTypeXML(pTypeName);
                ddlEquipamentType.Items.Add(new ListItem(eqType.Description, pTypeName));
                // Any code other than FT_TERMICAL goes to the optical field; with this array that
                // is only FT_FIM10.
                if (pTypeName == "FT_TERMICAL")
                {
                    hdnThermical.Value = eqType.InformationText;
                }
                else
                {
                    hdnOptical.Value = eqType.InformationText;
                }
            }

            // The title is set after the selection so it shows the information text of the stored
            // type.
            ddlEquipamentType.SelectedValue = Select.SystemParameter("GENERAL", "FINGERPRINTTYPE", LocalInstance.ConnectionInfo).ReturnObject.DBToString();
            EquipmentInfo.Title = GetEquipmentTypeXML(ddlEquipamentType.SelectedValue).InformationText;
        }

        /// <summary>
        /// Looks up one equipment type in the XML file by its dbvalue attribute, ignoring case. A
        /// missing file or no matching node returns an empty EquipmentType, and any exception while
        /// loading or reading disables Save.
        /// </summary>
        private DataObjects.DataObjects.EquipmentType GetEquipmentTypeXML(string pTypeName)
        {
            DataObjects.DataObjects.EquipmentType eqType = new DataObjects.DataObjects.EquipmentType();
            try
            {
                string arqXML = AppDomain.CurrentDomain.BaseDirectory + "\\" + "\\Seltefen\\Admin\\Finger\\FingerConfig.xml";
                if (File.Exists(arqXML))
                {
                    System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                    xmldoc.Load(arqXML);

                    // The file is expected to contain finger/equipmenttypes with child nodes that
                    // carry a dbvalue attribute and id, description and information elements.
                    System.Xml.XmlNodeList nodelist = xmldoc["finger"]["equipmenttypes"].ChildNodes;
                    foreach (System.Xml.XmlNode node in nodelist)
                    {
                        if (node.Attributes["dbvalue"].Value.ToUpper() == pTypeName.ToUpper())
                        {
                            eqType.Id = node["id"].InnerText.DBToDecimal();
                            eqType.Description = node["description"].InnerText;
                            eqType.InformationText = node["information"].InnerText;

                            break;
                        }
                    }
                }
            }
            catch
            {
                EnablebntSave(false);
            }
            // On error it returns whatever fields were filled before the failure.
            return eqType;
        }

        /// <summary>
        /// Keeps the session table and the grid's data source the same object, which
        /// UpdateApplicationFingers and RemoveAppSession rely on.
        /// </summary>
        private void LoadGridSession(DataTable pDataApplications)
        {
            Session["ApplicationFingers"] = pDataApplications;
            grdApplicationFinger.DataSource = pDataApplications;
            grdApplicationFinger.DataBind();
        }

        /// <summary>
        /// Loads the applications linked to the validator action for bin id 16 as the grid's
        /// starting data.
        /// </summary>
        private void LoadApplicationsGrid()
        {
            OperationResult or = new OperationResult();
            or = DataObjects.DataObjects.ApplicationsXValidatorActions.ListApplicationByBinId(16, LocalInstance.ConnectionInfo);
            if (or.IsValid)
            {
                DataTable dtblApps = (DataTable)or.ReturnObject;
                //Adiciona campo para indicar quem deve ser check ao carregar
                DataColumn column = new DataColumn();
                // The added FlgInt column starts as DBNull for every row, so RowDataBound's "1"
                // test fails until the user ticks a solicit box.
                column.DataType = Type.GetType("System.Decimal");
                column.ColumnName = "FlgInt";
                dtblApps.Columns.Add(column);

                // Session.Add replaces any value already stored under the key.
                Session.Add("ApplicationFingers", dtblApps);

                grdApplicationFinger.DataSource = dtblApps;
                grdApplicationFinger.DataBind();
            }
        }

        /// <summary>
        /// Returns the text of finger/tryfinger, which is used as the key prefix of the PARAMBUSVAL
        /// value. It returns an empty string when the file is missing.
        /// </summary>
        private string GetTryFingerXML()
        {
            string ret = String.Empty;
            string arqXML = AppDomain.CurrentDomain.BaseDirectory + "\\" + "\\Seltefen\\Admin\\Finger\\FingerConfig.xml";
            if (File.Exists(arqXML))
            {
                System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                xmldoc.Load(arqXML);

                ret = xmldoc["finger"]["tryfinger"].InnerText;
            }

            return ret;
        }

        /// <summary>
        /// Returns the text of finger/informationtext for the page title, or an empty string when
        /// the file is missing.
        /// </summary>
        private string GetInformationText()
        {
            string ret = String.Empty;
            string arqXML = AppDomain.CurrentDomain.BaseDirectory + "\\" + "\\Seltefen\\Admin\\Finger\\FingerConfig.xml";
            if (File.Exists(arqXML))
            {
                System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                xmldoc.Load(arqXML);

                ret = xmldoc["finger"]["informationtext"].InnerText;
            }

            return ret;
        }

        /// <summary>
        /// Reads the try count from the PARAMBUSVAL row whose value starts with the try-finger key
        /// followed by "$". Example: "TF$4" gives 4. When the query fails or finds no row, the user
        /// is alerted, Save is disabled and 0 is returned.
        /// </summary>
        private decimal GetFingerNumber()
        {
            decimal ret = 0;
            string strQuery = string.Empty;
            string[] splitParamBusVal;

            try
            {
                // Single quotes in the key are doubled so they stay inside the SQL string literal.
                strQuery = Select.Scalar(LocalInstance.ConnectionInfo, "SELECT SP_VALUE FROM SYSTEMPARAMETERS WHERE SP_TYPE = 'PARAMBUSVAL' AND SP_VALUE LIKE '" + GetTryFingerXML().ToString().Replace("'", "''") + "$%'").ToString();
            }
            catch
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("NotexistsPARAMBUSVAL").ToString(), 0);
                btnSave.Enabled = false;
                return ret;
            }


            // The part after the first "$" is the count. An empty part leaves the result at 0.
            splitParamBusVal = strQuery.Split('$');
            if (!String.IsNullOrEmpty(splitParamBusVal[1]))
            {
                ret = splitParamBusVal[1].DBToDecimal();
            }

            return ret;
        }

        public void EnablebntSave(bool pEnable)
        {
            btnSave.Enabled = pEnable;
        }

        /// <summary>
        /// Grid edits are saved into the session table before the delete, so the rows that remain
        /// keep them after the rebind.
        /// </summary>
        protected void grdApplicationFinger_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteRow")
            {
                UpdateApplicationFingers();
                decimal AppId = e.CommandArgument.DBToDecimal();

                DeleteApp(AppId);

            }
        }

        /// <summary>
        /// Removes one application from the fingerprint setup. It deletes its validator-action link
        /// and validator condition, resets its random-finger count to 0, and then drops it from the
        /// session grid. All database steps share one transaction.
        /// </summary>
        private void DeleteApp(decimal pAppId)
        {
            // Database rows are deleted only when the application appears in the stored
            // list. Otherwise it is removed from the session list alone.
            DataTable dtbl = (DataTable)DataObjects.DataObjects.ApplicationsXValidatorActions.ListApplicationByBinId(16, LocalInstance.ConnectionInfo).ReturnObject;
            OperationResult operationResult = new OperationResult();
            Transaction pTransaction = new Transaction(Instance.CreateDatabase(LocalInstance.ConnectionInfo));

            try
            {
                // With no stored applications, nothing is written, and the unused transaction is
                // rolled back.
                if (dtbl.Rows.Count == 0)
                {
                    RemoveAppSession(pAppId);
                    pTransaction.Rollback();
                }
                else
                {
                    // ISS_ID is part of the delete filters, so rows stored under another issuer
                    // are not touched.
                    decimal iss_id = DataObjects.Select.SystemParameter("GENERAL", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject.DBToDecimal();
                    foreach (DataRow row in dtbl.Rows)
                    {
                        if (row["APP_ID"].DBToDecimal() == pAppId)
                        {
                            DataFieldCollection filter = new DataFieldCollection
                                {
                                    {TableDefinitions.ApplicationXValidatorActionTd._APP_ID, pAppId},
                                    {TableDefinitions.ApplicationXValidatorActionTd._ISS_ID, iss_id},
                                    {
                                        TableDefinitions.ApplicationXValidatorActionTd._VA_ID,
                                        row["VA_ID"].DBToDecimal()
                                    }
                                };

                            // If the action delete fails, the loop stops and the condition delete
                            // is skipped, leaving the failed result to trigger the rollback below.
                            operationResult = DataObjects.DataObjects.ApplicationsXValidatorActions.Delete(pTransaction, filter);
                            if (!operationResult.IsValid)
                                break;

                            filter.Clear();
                            //Delete Conditions
                            decimal conditionid = DataObjects.DataObjects.ApplicationXValidatorConditions.GetValConditionByBinID(16777216, LocalInstance.ConnectionInfo, pTransaction);
                            filter.Add(TableDefinitions.ApplicationXValidatorConditionsTd._APP_ID, pAppId);
                            filter.Add(TableDefinitions.ApplicationXValidatorConditionsTd._ISS_ID, iss_id);
                            filter.Add(TableDefinitions.ApplicationXValidatorConditionsTd._VC_ID, conditionid);
                            operationResult = DataObjects.DataObjects.ApplicationXValidatorConditions.Delete(pTransaction, filter);
                            // Stops after the first matching application, so the condition-delete
                            // result decides whether the next step runs.
                            break;
                        }
                    }
                    if (operationResult.IsValid)
                    {
                        // Clears the stored count, so the application no longer asks for random
                        // fingers.
                        operationResult = Applications.UpdateRandomFinger(pAppId, 0, LocalInstance.ConnectionInfo, pTransaction);
                    }

                    if (operationResult.IsValid)
                    {
                        pTransaction.Commit();
                        // The session row is removed only after the commit, so the grid keeps the
                        // application while it is still stored.
                        RemoveAppSession(pAppId);
                        ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("DeleteSuccess").ToString(), 1);
                    }
                    else
                    {
                        pTransaction.Rollback();
                        ((BaseMaster)MasterPage).JavaScriptAlert(operationResult.GetErrorMessages(), 0);
                    }
                }
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Removes the first row with the given id from the session table and rebinds the grid. The
        /// break leaves the loop right after the removal, because changing Rows while a foreach is
        /// still enumerating it throws an InvalidOperationException.
        /// </summary>
        private void RemoveAppSession(decimal pAppId)
        {
            DataTable dtblApplications = (DataTable)Session["ApplicationFingers"];

            foreach (DataRow appRow in dtblApplications.Rows)
            {
                if (appRow["APP_ID"].DBToDecimal() == pAppId)
                {
                    dtblApplications.Rows.Remove(appRow);
                    break;
                }
            }
            LoadGridSession(dtblApplications);
        }

        #endregion private methods



        /// <summary>
        /// Updates the information title to match the newly selected equipment type.
        /// </summary>
        protected void ddlEquipamentType_SelectedIndexChanged(object sender, EventArgs e)
        {
            EquipmentInfo.Title = GetEquipmentTypeXML(ddlEquipamentType.SelectedValue).InformationText;
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// Runs two independent steps. First it builds the external card template and sends it as a
        /// download. Then it writes an encrypted finger-accuracy XML file to the configured path. A
        /// failure in the first step is reported, and the second still runs.
        /// </summary>
        protected void btnGenerateFiles_Click(object sender, EventArgs e)
        {
            byte[] returnArray = null;
            try
            {
                OperationResult opResult = new OperationResult();

                //template de card externo
                opResult = ExternalCardTemplate.Process(LocalInstance.ConnectionInfo);
                if (opResult.IsValid)
                {
                    if (opResult.ReturnObject != null)
                    {
                        ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("TemplateGenerationSuccess").ToString(), 1);
                        // The bytes replace the buffered page output and are sent as an attachment
                        // named cardtemplate.perstemplate, with an explicit length.
                        returnArray = (byte[]) opResult.ReturnObject;
                        Response.Clear();
                        Response.AddHeader("Content-Disposition", "attachment; filename=cardtemplate.perstemplate");
                        Response.AddHeader("Content-Length", returnArray.Length.ToString());
                        Response.ContentType = "application/octet-stream";
                        Response.BinaryWrite(returnArray);
                    }
                    else
                    {
                        ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("TemplateGenerationError").ToString(), 0);
                    }
                }
                else
                    ((BaseMaster)MasterPage).JavaScriptAlert(opResult.GetErrorMessages(), 0);

                // The output path comes from the FingerAccuracyOutput app setting. Any existing
                // file is deleted before the new one is generated.
                String fileFingerAccuracy = ConfigurationSettings.AppSettings["FingerAccuracyOutput"].ToString();
                if (File.Exists(fileFingerAccuracy))
                {
                    File.Delete(fileFingerAccuracy);
                }

                opResult = DataObjects.DataObjects.Finger.FingerAccuracy.GenerateFingerAccuracyXML(fileFingerAccuracy, LocalInstance.ConnectionInfo);
                if (opResult.IsValid)
                {
                    var fingerAccuracyXml = new System.Xml.XmlDocument();
                    fingerAccuracyXml = (System.Xml.XmlDocument) opResult.ReturnObject;

                    var fileFingerAccuracyWriter = new StreamWriter(fileFingerAccuracy);
                    // The whole XML is encrypted and written as one line, then the writer is
                    // closed.
                    fileFingerAccuracyWriter.WriteLine(Framework.Encryption.Crypto.Encrypt(fingerAccuracyXml.InnerXml));
                    fileFingerAccuracyWriter.Close();

                    ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("GenerateFingerAccSuccess").ToString(), 1);
                }
                else
                    ((BaseMaster)MasterPage).JavaScriptAlert(opResult.GetErrorMessages(), 0);
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
            }

            // Response.End runs only after a download was written, so no page markup follows the
            // file bytes. It throws a ThreadAbortException, which is why it sits outside the try,
            // where the catch would otherwise report it as an error.
            if (returnArray != null)
                Response.End();
        }

        /// <summary>
        /// Copies each grid row's edits into the matching session-table row by APP_ID and returns
        /// the table. A ticked solicit box sets FlgInt to 1; an unticked one leaves FlgInt
        /// unchanged. A ticked number box with a positive count writes it to APP_RANDOMFINGER;
        /// otherwise the old value stays. Example: app 7 with solicit ticked and number "2" ends up
        /// with FlgInt 1 and APP_RANDOMFINGER 2.
        /// </summary>
        private DataTable UpdateApplicationFingers()
        {
            DataTable applicationFingerDt = (DataTable)Session["ApplicationFingers"];

            foreach (GridViewRow gvRow in grdApplicationFinger.Rows)
            {
                if (gvRow.RowType == DataControlRowType.DataRow)
                {
                    decimal appId = gvRow.Cells[0].Text.DBToDecimal();
                    bool flgNumberFinger = ((HtmlInputCheckBox)gvRow.FindControl("chkNumberFinger")).Checked;

                    foreach (DataRow appRow in applicationFingerDt.Rows)
                    {
                        if (appId == appRow["APP_ID"].DBToDecimal())
                        {
                            bool flgSolicitFinger = ((HtmlInputCheckBox)gvRow.FindControl("chkSolicitFinger")).Checked;
                            if (flgSolicitFinger)
                                appRow["FlgInt"] = 1;

                            if (flgNumberFinger)
                            {
                                if (!String.IsNullOrEmpty(((TextBox)gvRow.FindControl("txtNumberFingers")).Text) && ((TextBox)gvRow.FindControl("txtNumberFingers")).Text.DBToDecimal() > 0)
                                {
                                    appRow["APP_RANDOMFINGER"] = ((TextBox)gvRow.FindControl("txtNumberFingers")).Text.DBToDecimal();
                                }
                                else
                                {
                                    // This break leaves the inner loop just like the one after it,
                                    // so an invalid count is simply not copied.
                                    break;
                                }
                            }

                            break;
                        }
                    }
                }
            }
            // The table is already the session object, and storing it again keeps the key set even
            // if it was changed elsewhere.
            Session["ApplicationFingers"] = applicationFingerDt;

            return applicationFingerDt;
        }

    }
}
