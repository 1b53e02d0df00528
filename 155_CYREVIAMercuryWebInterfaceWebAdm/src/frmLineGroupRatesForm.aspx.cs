/*
 * Edits one LGRM record together with two child lists: lines and rate validity periods. On the
 * first request the page copies TP_ID, TPR_ID and LGRM_ID from the query string into hidden
 * fields, then opens in edit mode when LGRM_ID is present and in insert mode when it is not.
 * Between postbacks the child lists live as DataTables in Session under "ListLineGroupRateDT" and
 * "ListLineGroupRateValidity", and the lines still free to add live under "ddlLine". Grid commands
 * and the insert buttons only change these Session tables and rebind the controls. Save turns the
 * header fields and every table row into DataFieldCollections and passes them to
 * LineGroupRatesMT.Save in one call; Back clears the three Session keys and redirects to the list
 * page.
 */
#region System
using CYREVIA.Mercury.DataObjects.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System;
using System.Collections.Generic;
using System.Data;
using System.Configuration;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Classe responsável por criar o Form para LineGroupRatesM 
    /// </summary>
    public partial class frmLineGroupRatesForm : BaseSeltefenPage
    {
        #region Events

        #region Page_Load
        /// <summary>
        /// Runs on every request, but parameter handling and data loading happen only on the first
        /// one. After that the hidden fields and Session tables carry the page state.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.HasCalendar = true;
            this.HasGrid = true;
            HasMaskedInput = true;
            LoadHeader();

            ((BaseMaster)this.Master).AddJavaScript("js_FEntrada.js");

            CYREVIA.Mercury.Library.Class.TransportProviders transportproviders;

            // Limited to the first request because reloading on a postback would rebuild the
            // Session tables and throw away rows the user added or deactivated in the grids.
            if (this.IsPostBack == false)
            {
                // trata os parametros
                this.hidTP_ID.Value = "";
                // A missing or empty parameter leaves the hidden field as "". The checks below and
                // the later methods treat "" as "not supplied".
                if (Page.Request["TP_ID"] != null && Page.Request["TP_ID"] != "")
                {
                    this.hidTP_ID.Value = Page.Request["TP_ID"];
                }

                this.hidTPR_ID.Value = "";
                if (Page.Request["TPR_ID"] != null && Page.Request["TPR_ID"] != "")
                {
                    this.hidTPR_ID.Value = Page.Request["TPR_ID"];
                }

                this.hidLGRM_ID.Value = "";
                if (Page.Request["LGRM_ID"] != null && Page.Request["LGRM_ID"] != "")
                {
                    this.hidLGRM_ID.Value = Page.Request["LGRM_ID"];
                }
                // fim do tratamento dos parametros

                if ((this.hidTP_ID.Value != "") && (this.hidTPR_ID.Value != ""))
                {
                    // Editing is allowed only when both TP_ID and TPR_ID were supplied; LGRM_ID
                    // alone only decides between edit and insert mode.
                    this.btnSave.Enabled = true;
                    this.btnInsertLine.Enabled = true;
                    this.btnInsertValidity.Enabled = true;

                    // TP_ID is converted with DBToDecimal to load the record whose TP_DESC is
                    // shown as a label on the form.
                    transportproviders = new TransportProviders(this.hidTP_ID.Value.DBToDecimal());
                    this.litDescTranportProvider.Text = transportproviders.TP_DESC.ToString();

                    // The status combo is filled before PrepareToUpdate or PrepareToInsert runs,
                    // because both of them set ddlStatus.SelectedValue. LoadComboStatus adds items
                    // without clearing the list, so it must run only once.
                    LoadComboStatus();

                    // A non-empty LGRM_ID loads the stored record and its active child rows.
                    // Otherwise a blank form with empty Session tables is built.
                    if (this.hidLGRM_ID.Value.ToString() != "")
                    {
                        this.PrepareToUpdate();
                    }
                    else
                    {
                        this.PrepareToInsert();
                    }
                }
                else
                {
                    // With a parameter missing, the three action buttons are disabled, an empty
                    // form is built and an error alert is shown.
                    this.btnSave.Enabled = false;
                    this.btnInsertLine.Enabled = false;
                    this.btnInsertValidity.Enabled = false;

                    this.PrepareToInsert();

                    ((BaseMaster)this.Master).JavaScriptAlert(GetLocalResourceObject("PARAMS_IS_EMPTY").ToString(), CYREVIA.Framework.Primitive.AlertType.Error);
                }


            }

            // These client-side key handlers are attached outside the IsPostBack check, so they
            // are added on every request, postbacks included.
            this.txtValuePercent.Attributes.Add("onKeyPress", "return(ApenasTeclasNumericas())");
            this.txtValuePercent.Attributes.Add("onKeyDown", "FormataValorCom4Decimal(this,7,event);");
        }
        #endregion

        #region btnBack_Click
        /// <summary>
        /// Leaves the form through Interface_btnBack; any exception raised there is shown as an
        /// error alert.
        /// </summary>
        protected void btnBack_Click(object sender, System.EventArgs e)
        {
            try
            {
                Interface_btnBack();
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.Master).JavaScriptAlert(ex.Message, CYREVIA.Framework.Primitive.AlertType.Error);
            }
        }
        #endregion

        #region btnSave_Click
        /// <summary>
        /// Delegates to Interface_Save, which catches and reports its own errors.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_Save();
        }
        #endregion

        #region btnInsertLine_Click
        /// <summary>
        /// Delegates to Interface_InsertLine, which moves the selected combo line into the lines
        /// table.
        /// </summary>
        protected void btnInsertLine_Click(object sender, EventArgs e)
        {
            Interface_InsertLine();
        }
        #endregion

        #region btnInsertValidity_Click
        /// <summary>
        /// Delegates to Interface_InsertValidity, which validates the inputs and appends a new
        /// validity period.
        /// </summary>
        protected void btnInsertValidity_Click(object sender, EventArgs e)
        {
            Interface_InsertValidity();
        }
        #endregion

        #region grdValidity_RowCommand
        /// <summary>
        /// Handles the status button on a validity row. CommandArgument is the row's position in
        /// the grid and is used directly as an index into the Session table. This works because the
        /// grid is always bound to that same table in the same order: clicking the third row gives
        /// "2", which selects dtValidity.Rows[2].
        /// </summary>
        protected void grdValidity_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "UpdateStatus")
                {
                    // Records which list the last action touched: "F" after validity actions and
                    // "T" after line actions.
                    this.hidFlTabLineVisible.Value = "F";

                    DataTable dtValidity = (System.Data.DataTable)Session["ListLineGroupRateValidity"];

                    if (dtValidity.Rows.Count > 0)
                    {
                        int index = Convert.ToInt32(e.CommandArgument);
                        DataRow row = dtValidity.Rows[index];

                        // An empty LGRV_ID marks a row added in this session, since
                        // Interface_InsertValidity stores DBNull there and its ToString() is "".
                        // Such a row is dropped outright. A stored row is kept but marked
                        // Inactive, so Save sends the status change and RowDataBound greys it out.
                        if (row[TableDefinitions.LineGroupRateValidityTd._LGRV_ID.Name].ToString() == "")
                        {
                            dtValidity.Rows.Remove(row);
                        }
                        else
                        {
                            row[TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS.Name] = RegStatus.Inactive.ToString();
                        }

                        // The changed table is written back to Session and rebound, so the grid
                        // and the table stay index-aligned for the next command.
                        Session["ListLineGroupRateValidity"] = dtValidity;

                        this.grdValidity.DataSource = dtValidity;
                        this.grdValidity.DataBind();
                    }
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.Master).JavaScriptAlert(ex.Message, CYREVIA.Framework.Primitive.AlertType.Error);
            }
        }
        #endregion

        #region grdValidity_RowDataBound
        /// <summary>
        /// Formats validity cells by column position, so it depends on the grid's column order. For
        /// example, cell 1 holding 5.5 becomes "05.5000 %" and 12.34567 becomes "12.3457 %". The
        /// dates in cells 2 and 3 use the DateOutPutConfig app setting.
        /// </summary>
        protected void grdValidity_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    if (e.Row.DataItem != null)
                    {
                        System.Data.DataRowView DataRowView = (System.Data.DataRowView)e.Row.DataItem;
                        e.Row.Cells[1].Text = String.Format("{0:00.0000} %", e.Row.Cells[1].Text.DBToDecimal());
                        e.Row.Cells[2].Text = e.Row.Cells[2].Text.DBToDateTime().ToString(ConfigurationManager.AppSettings["DateOutPutConfig"].ToString());

                        // The end-date cell is reformatted only when it converts to a date other
                        // than DateTime.MinValue. An empty end date is therefore left as the grid
                        // rendered it.
                        if (e.Row.Cells[3].Text.DBToDateTime() != DateTime.MinValue)
                            e.Row.Cells[3].Text = e.Row.Cells[3].Text.DBToDateTime().ToString(ConfigurationManager.AppSettings["DateOutPutConfig"].ToString());

                        // Rows that are not Active lose their status button, so an already
                        // deactivated period cannot be deactivated again, and they are drawn in
                        // grey.
                        if (DataRowView.Row[TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS.Name].ToString() != RegStatus.Active.ToString())
                        {
                            System.Web.UI.WebControls.ImageButton objImageButton = (System.Web.UI.WebControls.ImageButton)e.Row.FindControl("imbStatus");
                            objImageButton.Visible = false;
                            e.Row.ForeColor = System.Drawing.Color.Gray;
                        }

                    }
                } //If criado para Verificar se esta dentro de uma linha Datagrid
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.Master).JavaScriptAlert(ex.Message, CYREVIA.Framework.Primitive.AlertType.Error);
            }
        }
        #endregion

        #region grdLine_RowCommand
        /// <summary>
        /// Handles the status button on a line row and undoes Interface_InsertLine. A new row built
        /// from the grid row is appended to the Session "ddlLine" table, so the line can be chosen
        /// again. Because it is added at the end, the combo order can differ from the order
        /// LoadLineCombo loaded. As in the validity grid, CommandArgument indexes the Session table
        /// directly.
        /// </summary>
        protected void grdLine_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "UpdateStatus")
                {
                    this.hidFlTabLineVisible.Value = "T";

                    DataTable dtLine = (System.Data.DataTable)Session["ListLineGroupRateDT"];

                    if (dtLine.Rows.Count > 0)
                    {
                        int index = Convert.ToInt32(e.CommandArgument);
                        DataRow row = dtLine.Rows[index];

                        // This table is the one LoadLineCombo stored and the combo is bound to.
                        // The new row must fill the columns that Interface_InsertLine later reads
                        // from it by SelectedIndex.
                        DataTable dtLinesCab = (System.Data.DataTable)Session["ddlLine"];
                        DataRow rowCab = dtLinesCab.NewRow();

                        rowCab[TableDefinitions.LineMtTd._LM_ID.Name] = row[TableDefinitions.LineMtTd._LM_ID.Name].DBToDecimal();
                        rowCab[TableDefinitions.LineMtTd._LM_DESC.Name] = row[TableDefinitions.LineMtTd._LM_DESC.Name].ToString();
                        rowCab[TableDefinitions.LineMtTd._LT_CODE.Name] = row[TableDefinitions.LineMtTd._LT_CODE.Name].ToString();
                        // TP_ID comes from the hidden field, not from the grid row, because the
                        // lines table has no TP_ID column.
                        rowCab[TableDefinitions.TransportProvidersTd._TP_ID.Name] = hidTP_ID.Value.DBToDecimal();
                        // TPLM_SEQNBR is read using TransportProvidersXLineMtTd's column name.
                        // Interface_InsertLine and Interface_Save use the same name for this
                        // table's column.
                        rowCab[TableDefinitions.LineGroupRatesDTTd._TPLM_SEQNBR.Name] = row[TableDefinitions.TransportProvidersXLineMtTd._TPLM_SEQNBR.Name].DBToDecimal();
                        dtLinesCab.Rows.Add(rowCab);

                        // An empty LGRD_ID marks a line added in this session, so it is removed
                        // outright. A stored line is marked Inactive so that Save persists the
                        // change.
                        if (row[TableDefinitions.LineGroupRatesDTTd._LGRD_ID.Name].ToString() == "")
                        {
                            dtLine.Rows.Remove(row);
                        }
                        else
                        {
                            row[TableDefinitions.LineGroupRatesDTTd._LGRD_STATUS.Name] = RegStatus.Inactive.ToString();
                        }
                        // Both Session tables are stored back, and both controls are rebound from
                        // them. This keeps combo item i matching row i of the "ddlLine" table.
                        Session["ListLineGroupRateDT"] = dtLine;
                        Session["ddlLine"] = dtLinesCab;

                        this.ddlLine.DataSource = dtLinesCab;
                        this.ddlLine.DataBind();

                        this.grdLine.DataSource = dtLine;
                        this.grdLine.DataBind();

                    }

                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.Master).JavaScriptAlert(ex.Message, CYREVIA.Framework.Primitive.AlertType.Error);
            }
        }
        #endregion

        #region grdLine_RowDataBound
        /// <summary>
        /// Hides the status button on lines that are not Active and greys those rows, matching the
        /// validity grid.
        /// </summary>
        protected void grdLine_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    if (e.Row.DataItem != null)
                    {
                        System.Data.DataRowView DataRowView = (System.Data.DataRowView)e.Row.DataItem;
                        if (DataRowView.Row[TableDefinitions.LineGroupRatesDTTd._LGRD_STATUS.Name].ToString() != RegStatus.Active.ToString())
                        {
                            System.Web.UI.WebControls.ImageButton objImageButton = (System.Web.UI.WebControls.ImageButton)e.Row.FindControl("imbStatus");
                            objImageButton.Visible = false;
                            e.Row.ForeColor = System.Drawing.Color.Gray;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.Master).JavaScriptAlert(ex.Message, CYREVIA.Framework.Primitive.AlertType.Error);
            }
        }
        #endregion

        #region ComboBox

        #region LoadComboStatus
        /// <summary>
        /// Fills the status combo with the two fixed values "A" and "I", using localized texts, and
        /// preselects "A". Interface_Save sends the selected value as LGRM_STATUS.
        /// </summary>
        private void LoadComboStatus()
        {
            try
            {
                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListActive").ToString(), "A"));
                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListInactive").ToString(), "I"));
                this.ddlStatus.SelectedValue = "A";
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.Master).JavaScriptAlert(ex.Message, CYREVIA.Framework.Primitive.AlertType.Error);
            }
        }
        #endregion

        #region LoadLineCombo
        /// <summary>
        /// Loads the lines available for the current TP_ID. The result table is stored in Session
        /// "ddlLine", and the combo is bound to that same table, so combo item index and table row
        /// index match. Interface_InsertLine and grdLine_RowCommand depend on that. On a failed
        /// query, an alert is shown and the Session key is left unchanged.
        /// </summary>
        private void LoadLineCombo()
        {
            try
            {
                // Cleared first, so a failed load leaves the combo empty rather than holding the
                // previous list.
                this.ddlLine.Items.Clear();
                OperationResult optResult = CYREVIA.Mercury.DataObjects.DataObjects.LineGroupRatesDT.ListLoadComboLines(LocalInstance.ConnectionInfo, this.hidTP_ID.Value.DBToDecimal());

                if (optResult.IsValid)
                {
                    // DataValueField and DataTextField are set before DataBind, which makes LM_ID
                    // the item value and LM_DESC the visible text.
                    this.ddlLine.DataValueField = TableDefinitions.LineMtTd._LM_ID.Name;
                    this.ddlLine.DataTextField = TableDefinitions.LineMtTd._LM_DESC.Name;
                    Session["ddlLine"] = (DataTable)optResult.ReturnObject;

                    this.ddlLine.DataSource = (DataTable)optResult.ReturnObject;
                    this.ddlLine.DataBind();
                }
                else
                {
                    ((BaseMaster)this.Master).JavaScriptAlert(optResult.GetErrorMessages(), CYREVIA.Framework.Primitive.AlertType.Error);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.Master).JavaScriptAlert(ex.Message, CYREVIA.Framework.Primitive.AlertType.Error);
            }
        }
        #endregion 

        #endregion

        #endregion

        #region Methods

        #region PrepareToUpdate()
        /// <summary>
        /// Loads an existing record in three chained queries: the header by LGRM_ID, then its
        /// Active lines, then its Active validity periods. Each query runs only if the previous one
        /// succeeded. Only Active child rows are loaded, so the grids start with no inactive rows.
        /// When the header is not found, the page falls back to insert mode.
        /// </summary>
        private void PrepareToUpdate()
        {
            try
            {
                // The save button is relabeled for update mode; PrepareToInsert sets the insert
                // label back.
                this.btnSave.Text = GetLocalResourceObject("btnSaveResource1.Update.Text").ToString();

                // The line combo is loaded before the header query, so it is filled even if the
                // record turns out not to exist.
                LoadLineCombo();

                DataFieldCollection dfc = new DataFieldCollection();

                dfc.Add(TableDefinitions.LineGroupRatesMTTd._LGRM_ID, this.hidLGRM_ID.Value.DBToDecimal());
                OperationResult optResult = CYREVIA.Mercury.DataObjects.DataObjects.LineGroupRatesMT.List(LocalInstance.ConnectionInfo, dfc);

                if (optResult.IsValid)
                {
                    DataTable dtLineGroupRate = (System.Data.DataTable)optResult.ReturnObject;

                    if (dtLineGroupRate.Rows.Count > 0)
                    {
                        this.txtId.Text = dtLineGroupRate.Rows[0][TableDefinitions.LineGroupRatesMTTd._LGRM_ID.Name].ToString();
                        this.txtDescription.Text = dtLineGroupRate.Rows[0][TableDefinitions.LineGroupRatesMTTd._LGRM_DESC.Name].ToString();
                        this.ddlStatus.SelectedValue = dtLineGroupRate.Rows[0][TableDefinitions.LineGroupRatesMTTd._LGRM_STATUS.Name].ToString();
                        // TPR_ID is overwritten with the stored value. Save and the redirect back
                        // then use the record's TPR_ID rather than the one from the query string.
                        this.hidTPR_ID.Value = dtLineGroupRate.Rows[0][TableDefinitions.LineGroupRatesMTTd._TPR_ID.Name].ToString();

                        dfc = new Mercury.DataObjects.DataFieldCollection();
                        dfc.Add(TableDefinitions.LineGroupRatesDTTd._LGRM_ID, this.hidLGRM_ID.Value.DBToDecimal());
                        dfc.Add(TableDefinitions.LineGroupRatesDTTd._LGRD_STATUS, RegStatus.Active.ToString());
                        optResult = CYREVIA.Mercury.DataObjects.DataObjects.LineGroupRatesDT.ListGridLine(LocalInstance.ConnectionInfo, dfc);

                        if (optResult.IsValid)
                        {
                            this.grdLine.Visible = true;
                            this.grdLine.DataSource = (DataTable)optResult.ReturnObject;
                            // The query result becomes the Session lines table. The grid commands,
                            // InsertLine and Save all work on it, so its columns must match the
                            // ones PrepareToInsert creates by hand.
                            Session["ListLineGroupRateDT"] = (DataTable)optResult.ReturnObject;
                            this.grdLine.DataBind();

                            dfc = new Mercury.DataObjects.DataFieldCollection();
                            dfc.Add(TableDefinitions.LineGroupRateValidityTd._LGRM_ID, this.hidLGRM_ID.Value.DBToDecimal());
                            dfc.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS, RegStatus.Active.ToString());
                            optResult = CYREVIA.Mercury.DataObjects.DataObjects.LineGroupRateValidity.ListGridValidity(LocalInstance.ConnectionInfo, dfc);

                            if (optResult.IsValid)
                            {
                                this.grdValidity.Visible = true;
                                this.grdValidity.DataSource = (DataTable)optResult.ReturnObject;
                                // Stored under the same key as the table PrepareToInsert builds,
                                // so the validity handlers behave the same in both modes.
                                Session["ListLineGroupRateValidity"] = (DataTable)optResult.ReturnObject;
                                this.grdValidity.DataBind();
                            }

                        }

                        // optResult holds the last call made. If the lines query failed, it is
                        // that result; otherwise it is the validity result. So this single check
                        // reports a failure from either query.
                        if (!optResult.IsValid)
                        {
                            ((BaseMaster)this.Master).JavaScriptAlert(optResult.GetErrorMessages(), CYREVIA.Framework.Primitive.AlertType.Error);
                        }

                    }
                    else
                    {
                        ((BaseMaster)this.Master).JavaScriptAlert(string.Format(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), this.hidLGRM_ID.Value), CYREVIA.Framework.Primitive.AlertType.Alert);

                        // LGRM_ID is cleared so that a later Save does not send an LGRM_ID for the
                        // missing record. The form is then reset to insert mode.
                        this.hidLGRM_ID.Value = string.Empty;
                        this.PrepareToInsert();
                    }
                }
                else
                {
                    ((BaseMaster)this.Master).JavaScriptAlert(optResult.GetErrorMessages(), CYREVIA.Framework.Primitive.AlertType.Error);
                }

            }
            catch (Exception ex)
            {
                ((BaseMaster)this.Master).JavaScriptAlert(ex.Message, CYREVIA.Framework.Primitive.AlertType.Error);
            }

        }
        #endregion

        #region PrepareToInsert()
        /// <summary>
        /// Resets every input and replaces both Session child tables with empty tables. These
        /// tables have the columns the grids, the insert methods and Save read. Their column names
        /// and types must stay in line with the tables PrepareToUpdate gets from the list queries,
        /// because the same handlers operate on either.
        /// </summary>
        private void PrepareToInsert()
        {
            try
            {
                this.btnSave.Text = GetLocalResourceObject("btnSaveResource1.Text").ToString();

                this.txtId.Text = String.Empty;
                this.txtDescription.Text = String.Empty;
                // Status defaults to "A", the value the status combo was loaded with.
                this.ddlStatus.SelectedValue = "A";
                this.txtValuePercent.Text = string.Empty;
                this.txtStartDate.Text = string.Empty;
                this.txtEndDate.Text = string.Empty;

                System.Data.DataTable dt;
                dt = new DataTable();
                // LGRV_ID is a nullable decimal column. New rows leave it as DBNull, and that
                // empty value is how the row handlers and Save tell unsaved rows apart.
                dt.Columns.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_ID.Name, typeof(decimal));
                dt.Columns.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_RATEPERCENT.Name, typeof(decimal));
                dt.Columns.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name, typeof(DateTime));
                dt.Columns.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name, typeof(DateTime));
                dt.Columns.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS.Name, typeof(string));
                Session["ListLineGroupRateValidity"] = dt;
                this.grdValidity.DataSource = dt;
                this.grdValidity.DataBind();

                // Reloading the combo restores lines that earlier inserts removed from Session
                // "ddlLine", so a fresh form starts with the full list.
                LoadLineCombo();

                dt = new DataTable();
                dt.Columns.Add(TableDefinitions.LineGroupRatesDTTd._LGRD_ID.Name, typeof(decimal));
                dt.Columns.Add(TableDefinitions.LineMtTd._LM_ID.Name, typeof(decimal));
                dt.Columns.Add(TableDefinitions.LineMtTd._LM_DESC.Name, typeof(string));
                dt.Columns.Add(TableDefinitions.LineGroupRatesDTTd._LGRD_STATUS.Name, typeof(string));
                dt.Columns.Add(TableDefinitions.LineGroupRatesDTTd._TPLM_SEQNBR.Name, typeof(decimal));
                dt.Columns.Add(TableDefinitions.LineMtTd._LT_CODE.Name, typeof(string));

                Session["ListLineGroupRateDT"] = dt;
                this.grdLine.DataSource = dt;
                this.grdLine.DataBind();

            }
            catch (Exception ex)
            {
                ((BaseMaster)this.Master).JavaScriptAlert(ex.Message, CYREVIA.Framework.Primitive.AlertType.Error);
            }
        }
        #endregion

        #region Interface_InsertLine
        /// <summary>
        /// Moves the selected combo line into the lines table as a new Active row, then removes it
        /// from the combo table so the same line cannot be added twice. SelectedIndex indexes both
        /// the combo and the Session "ddlLine" table: with index 3 selected, TPLM_SEQNBR and
        /// LT_CODE come from dtLine.Rows[3], and RemoveAt(3) drops that row. If the combo is empty,
        /// SelectedItem is null and the method throws before adding a row; the catch shows the
        /// message.
        /// </summary>
        private void Interface_InsertLine()
        {
            try
            {
                // Marks the lines list as the one last acted on, the counterpart of "F" in the
                // validity handlers.
                this.hidFlTabLineVisible.Value = "T";

                System.Data.DataTable dt = (System.Data.DataTable)Session["ListLineGroupRateDT"];
                System.Data.DataTable dtLine = (System.Data.DataTable)Session["ddlLine"];

                DataRow row = dt.NewRow();
                // DBNull marks the row as unsaved. grdLine_RowCommand tests this to delete the row
                // instead of deactivating it, and Save omits the LGRD_ID key for such rows.
                row[TableDefinitions.LineGroupRatesDTTd._LGRD_ID.Name] = System.DBNull.Value;
                row[TableDefinitions.LineMtTd._LM_ID.Name] = this.ddlLine.SelectedValue.DBToDecimal();
                row[TableDefinitions.LineMtTd._LM_DESC.Name] = this.ddlLine.SelectedItem.Text;
                row[TableDefinitions.LineGroupRatesDTTd._LGRD_STATUS.Name] = RegStatus.Active.ToString();
                row[TableDefinitions.LineGroupRatesDTTd._TPLM_SEQNBR.Name] = dtLine.Rows[this.ddlLine.SelectedIndex][TableDefinitions.TransportProvidersXLineMtTd._TPLM_SEQNBR.Name].DBToDecimal();
                row[TableDefinitions.LineMtTd._LT_CODE.Name] = dtLine.Rows[this.ddlLine.SelectedIndex][TableDefinitions.LineMtTd._LT_CODE.Name].ToString();
                dt.Rows.Add(row);

                // The lines grid is rebound before the combo row is removed, since both steps read
                // from the Session tables fetched above.
                this.grdLine.DataSource = dt;
                this.grdLine.DataBind();
                Session["ListLineGroupRateDT"] = dt;

                dtLine.Rows.RemoveAt(this.ddlLine.SelectedIndex);
                this.ddlLine.DataSource = dtLine;
                this.ddlLine.DataBind();
                Session["ddlLine"] = dtLine;
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.Master).JavaScriptAlert(ex.Message, CYREVIA.Framework.Primitive.AlertType.Error);
            }

        }
        #endregion

        #region Interface_InsertValidity
        /// <summary>
        /// Adds a validity period. A rate and a start date are required. The end date is optional,
        /// but when given it must be later than the start date. The period must not overlap any
        /// Active period already in the Session table. Inactive rows are ignored by the overlap
        /// test, so a deactivated period can be replaced with the same dates.
        /// </summary>
        private void Interface_InsertValidity()
        {
            try
            {
                this.hidFlTabLineVisible.Value = "F";

                if (!(String.IsNullOrEmpty(this.txtValuePercent.Text)) && !(String.IsNullOrEmpty(this.txtStartDate.Text)))
                {

                    if (!String.IsNullOrEmpty(this.txtEndDate.Text))
                    {
                        // Equal dates are rejected too; for example, a start and end on the same
                        // day raise the END_DATE_GREATER_THAN_START_DATE error.
                        if (this.txtEndDate.Text.DBToDateTime() <= this.txtStartDate.Text.DBToDateTime())
                            throw new Exception(GetLocalResourceObject("END_DATE_GREATER_THAN_START_DATE").ToString());
                    }

                    System.Data.DataTable dt = (System.Data.DataTable)Session["ListLineGroupRateValidity"];

                    // With an empty table there is nothing to overlap, and the filter is skipped.
                    if (dt.Rows.Count > 0)
                    {
                        // Builds a DataTable.Select filter in which dates are inserted as quoted
                        // text formatted with the table's Locale. Only rows with status 'A' can
                        // match.
                        string sWhere = string.Empty;
                        sWhere = sWhere + TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS.Name + " = 'A'";

                        // With an end date, an active row conflicts in three cases: it starts on
                        // or before the new start and is open or ends on or after the new end; it
                        // starts within the new period; or it ends within it. For example, against
                        // an existing 01–10, a new 05–20 matches the third case; against an
                        // existing 15–30, it matches the second.
                        if (!(String.IsNullOrEmpty(this.txtEndDate.Text)))
                        {
                            sWhere = sWhere + " AND (";
                            sWhere = sWhere + "        (" + TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name + " <= '" + this.txtStartDate.Text.DBToDateTime().ToString(dt.Locale) + "'";
                            sWhere = sWhere + "           AND (" + TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name + " IS NULL ";
                            sWhere = sWhere + "            OR  " + TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name + " >= '" + this.txtEndDate.Text.DBToDateTime().ToString(dt.Locale) + "'";
                            sWhere = sWhere + "               )";
                            sWhere = sWhere + "        )";
                            sWhere = sWhere + "     OR (" + TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name + " >= '" + this.txtStartDate.Text.DBToDateTime().ToString(dt.Locale) + "'";
                            sWhere = sWhere + "           AND " + TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name + " <= '" + this.txtEndDate.Text.DBToDateTime().ToString(dt.Locale) + "'";
                            sWhere = sWhere + "        )";
                            sWhere = sWhere + "     OR (" + TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name + " >= '" + this.txtStartDate.Text.DBToDateTime().ToString(dt.Locale) + "'";
                            sWhere = sWhere + "           AND " + TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name + " <= '" + this.txtEndDate.Text.DBToDateTime().ToString(dt.Locale) + "'";
                            sWhere = sWhere + "        )";
                            sWhere = sWhere + "     )";
                        }
                        else
                        {
                            // Without an end date the new period is open-ended. The inner start
                            // test (<= start OR >= start) holds for any row with a start date, so
                            // every active row that is open or ends on or after the new start
                            // conflicts. For example, an existing 01–10 blocks a new open period
                            // from 10 but not one from 11.
                            sWhere = sWhere + " AND (";
                            sWhere = sWhere + "        (";
                            sWhere = sWhere + "               (" + TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name + " <= '" + this.txtStartDate.Text.DBToDateTime().ToString(dt.Locale) + "'";
                            sWhere = sWhere + "            OR  " + TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name + " >= '" + this.txtStartDate.Text.DBToDateTime().ToString(dt.Locale) + "'";
                            sWhere = sWhere + "               )";
                            sWhere = sWhere + "           AND (" + TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name + " IS NULL ";
                            sWhere = sWhere + "            OR  " + TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name + " >= '" + this.txtStartDate.Text.DBToDateTime().ToString(dt.Locale) + "'";
                            sWhere = sWhere + "               )";
                            sWhere = sWhere + "        )";
                            sWhere = sWhere + "     )";
                        }

                        // Any matching row aborts the insert through the catch below, and the
                        // inputs are kept for correction.
                        if (dt.Select(sWhere).Length > 0)
                        {
                            throw (new Exception(GetLocalResourceObject("EXISTS_LINEGROUPRATEVALIDITY").ToString()));
                        }
                    }

                    DataRow row = dt.NewRow();
                    row[TableDefinitions.LineGroupRateValidityTd._LGRV_ID.Name] = System.DBNull.Value;
                    // The rate and dates are parsed with Convert, which uses the current culture.
                    // Text that does not parse throws, and the catch reports it.
                    row[TableDefinitions.LineGroupRateValidityTd._LGRV_RATEPERCENT.Name] = Convert.ToDouble(this.txtValuePercent.Text);
                    row[TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name] = Convert.ToDateTime(this.txtStartDate.Text);
                    row[TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS.Name] = RegStatus.Active.ToString();

                    // An empty end date is stored as DBNull, which the overlap filter treats as an
                    // open period through its IS NULL tests.
                    if (String.IsNullOrEmpty(this.txtEndDate.Text))
                        row[TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name] = System.DBNull.Value;
                    else
                        row[TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name] = Convert.ToDateTime(this.txtEndDate.Text);

                    dt.Rows.Add(row);

                    this.grdValidity.DataSource = dt;
                    this.grdValidity.DataBind();
                    Session["ListLineGroupRateValidity"] = dt;

                    // The inputs are cleared only after a successful add.
                    this.txtStartDate.Text = string.Empty;
                    this.txtValuePercent.Text = string.Empty;
                    this.txtEndDate.Text = string.Empty;
                }
                else
                {
                    ((BaseMaster)this.Master).JavaScriptAlert(GetLocalResourceObject("VALUE_PERCENT__AND__START_DATE__Required").ToString(), CYREVIA.Framework.Primitive.AlertType.Error);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.Master).JavaScriptAlert(ex.Message, CYREVIA.Framework.Primitive.AlertType.Error);
            }
        }
        #endregion

        #region Interface_Save
        /// <summary>
        /// Sends the whole form to LineGroupRatesMT.Save in one call: one header collection plus
        /// one collection per row of each Session table. Optional keys (LGRM_ID, description, child
        /// IDs, end date) are added only when they have a value, so a new record or new child row
        /// is sent without its ID key. dtFieldCollectionLGRM receives the line rows and
        /// dtFieldCollectionLGRV the validity rows.
        /// </summary>
        private void Interface_Save()
        {
            OperationResult optResult;
            DataTable dtGrid;

            DataFieldCollection dtFieldCollConfig = new DataFieldCollection();
            List<DataFieldCollection> dtFieldCollectionLGRM = new List<DataFieldCollection>();
            List<DataFieldCollection> dtFieldCollectionLGRV = new List<DataFieldCollection>();

            try
            {

                //inicialização dos parametros
                if (!string.IsNullOrEmpty(this.hidLGRM_ID.Value))
                    dtFieldCollConfig.Add(TableDefinitions.LineGroupRatesMTTd._LGRM_ID, this.hidLGRM_ID.Value.DBToDecimal());

                if (!string.IsNullOrEmpty(this.txtDescription.Text))
                    dtFieldCollConfig.Add(TableDefinitions.LineGroupRatesMTTd._LGRM_DESC, this.txtDescription.Text);

                // TPR_ID is always sent, converted from the hidden field that PrepareToUpdate may
                // have overwritten with the stored value.
                dtFieldCollConfig.Add(TableDefinitions.LineGroupRatesMTTd._TPR_ID, this.hidTPR_ID.Value.DBToDecimal());
                dtFieldCollConfig.Add(TableDefinitions.LineGroupRatesMTTd._LGRM_STATUS, ddlStatus.SelectedValue);
                // Every collection gets the server's current time and the session user's TruncName
                // as registration data, the child rows included.
                dtFieldCollConfig.Add(TableDefinitions.LineGroupRatesMTTd._LGRM_REGDATE, DateTime.Now);
                dtFieldCollConfig.Add(TableDefinitions.LineGroupRatesMTTd._LGRM_REGUSER, this.SessionUser.TruncName);

                //Infomações da grid de VALIDADE
                dtGrid = (System.Data.DataTable)Session["ListLineGroupRateValidity"];
                // Every row is sent, including Inactive ones, so deactivations are persisted. Rows
                // removed from the table before saving are not sent at all.
                foreach (DataRow rowValidity in dtGrid.Select())
                {
                    DataFieldCollection dtFieldCollItem = new DataFieldCollection();

                    if (!string.IsNullOrEmpty(this.hidLGRM_ID.Value))
                        dtFieldCollItem.Add(TableDefinitions.LineGroupRateValidityTd._LGRM_ID, this.hidLGRM_ID.Value.DBToDecimal());
                    // An empty LGRV_ID marks a period added in this session, so no ID key is sent
                    // for it.
                    if (!string.IsNullOrEmpty(rowValidity[TableDefinitions.LineGroupRateValidityTd._LGRV_ID.Name].ToString()))
                        dtFieldCollItem.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_ID, rowValidity[TableDefinitions.LineGroupRateValidityTd._LGRV_ID.Name].DBToDecimal());

                    dtFieldCollItem.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE, rowValidity[TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name].DBToDateTime());

                    // A converted end date of DateTime.MinValue is treated as "no end date", and
                    // the key is left out.
                    if (rowValidity[TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name].DBToDateTime() != DateTime.MinValue)
                        dtFieldCollItem.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE, rowValidity[TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name].DBToDateTime());

                    dtFieldCollItem.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_RATEPERCENT, rowValidity[TableDefinitions.LineGroupRateValidityTd._LGRV_RATEPERCENT.Name].DBToDecimal());
                    dtFieldCollItem.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS, rowValidity[TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS.Name].ToString());
                    dtFieldCollItem.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_REGDATE, DateTime.Now);
                    dtFieldCollItem.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_REGUSER, this.SessionUser.TruncName);

                    dtFieldCollectionLGRV.Add(dtFieldCollItem);
                }


                //Infomações da grid de LINHAS
                dtGrid = (System.Data.DataTable)Session["ListLineGroupRateDT"];
                // Iterates the lines table, despite the loop variable's name. Each row becomes one
                // collection with the line, TP_ID, sequence number and status.
                foreach (DataRow rowValidity in dtGrid.Select())
                {
                    DataFieldCollection dtFieldCollItem = new DataFieldCollection();

                    if (!string.IsNullOrEmpty(this.hidLGRM_ID.Value))
                        dtFieldCollItem.Add(TableDefinitions.LineGroupRatesDTTd._LGRM_ID, this.hidLGRM_ID.Value.DBToDecimal());

                    if (!string.IsNullOrEmpty(rowValidity[TableDefinitions.LineGroupRatesDTTd._LGRD_ID.Name].ToString()))
                        dtFieldCollItem.Add(TableDefinitions.LineGroupRatesDTTd._LGRD_ID, rowValidity[TableDefinitions.LineGroupRatesDTTd._LGRD_ID.Name].DBToDecimal());

                    dtFieldCollItem.Add(TableDefinitions.LineGroupRatesDTTd._LM_ID, rowValidity[TableDefinitions.LineGroupRatesDTTd._LM_ID.Name].DBToDecimal());
                    // TP_ID comes from the hidden field, because the lines table has no TP_ID
                    // column.
                    dtFieldCollItem.Add(TableDefinitions.LineGroupRatesDTTd._TP_ID, this.hidTP_ID.Value.DBToDecimal());
                    dtFieldCollItem.Add(TableDefinitions.LineGroupRatesDTTd._TPLM_SEQNBR, rowValidity[TableDefinitions.TransportProvidersXLineMtTd._TPLM_SEQNBR.Name].DBToDecimal());
                    dtFieldCollItem.Add(TableDefinitions.LineGroupRatesDTTd._LGRD_STATUS, rowValidity[TableDefinitions.LineGroupRatesDTTd._LGRD_STATUS.Name].ToString());
                    dtFieldCollItem.Add(TableDefinitions.LineGroupRatesDTTd._LGRD_REGDATE, DateTime.Now);
                    dtFieldCollItem.Add(TableDefinitions.LineGroupRatesDTTd._LGRD_REGUSER, this.SessionUser.TruncName);

                    dtFieldCollectionLGRM.Add(dtFieldCollItem);
                }

                //grava as informações
                optResult = CYREVIA.Mercury.DataObjects.DataObjects.LineGroupRatesMT.Save(LocalInstance.ConnectionInfo, dtFieldCollConfig, dtFieldCollectionLGRM, dtFieldCollectionLGRV);

                //Retorno
                if (optResult.IsValid)
                {
                    // On success, editing an existing record returns to the list page. A new
                    // insert instead resets the form for the next entry and shows the
                    // INSERT_SUCCESS text.
                    if (!string.IsNullOrEmpty(this.hidLGRM_ID.Value))
                    {
                        Interface_btnBack();
                    }
                    else
                    {
                        PrepareToInsert();
                        ((BaseMaster)this.Master).JavaScriptAlert(GetLocalResourceObject("INSERT_SUCCESS").ToString(), CYREVIA.Framework.Primitive.AlertType.Error);
                    }
                }
                else
                {
                    ((BaseMaster)this.Master).JavaScriptAlert(optResult.GetErrorMessages(), CYREVIA.Framework.Primitive.AlertType.Error);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.Master).JavaScriptAlert(ex.Message, CYREVIA.Framework.Primitive.AlertType.Error);
            }
        }
        #endregion

        #region Interface_btnBack
        /// <summary>
        /// Removes the three Session tables so the next opening of the form starts from fresh data,
        /// then redirects to the list page.
        /// </summary>
        private void Interface_btnBack()
        {
            try
            {
                Session.Remove("ListLineGroupRateValidity");
                Session.Remove("ListLineGroupRateDT");
                Session.Remove("ddlLine");

                // Both values travel in a single comma-separated _Params value. For example, TP_ID
                // 12 and TPR_ID 3 give "_Params=TP_ID=12,TPR_ID=3".
                string sParams = "TP_ID=" + this.hidTP_ID.Value.ToString() + ",";
                sParams += "TPR_ID=" + this.hidTPR_ID.Value.ToString();
                Response.Redirect("frmLineGroupRatesList.aspx?_Params=" + sParams);
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.Master).JavaScriptAlert(ex.Message, CYREVIA.Framework.Primitive.AlertType.Error);
            }
        }
        #endregion

        #endregion

    }

}
