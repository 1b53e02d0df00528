/*
 * Edits one line group rate record for a transport provider. The record has a header with a
 * description and a status, a grid of lines picked from a combo, and a grid of dated rate-percent
 * validity periods. The query string supplies the provider, the TPR value and, when editing, the
 * record ID; hidden fields keep these across postbacks. The combo and both grids work on
 * DataTables held in Session under the keys ddlLine, ListLineGroupRateDT and
 * ListLineGroupRateValidity, so PrepareToInsert or PrepareToUpdate must fill those keys before any
 * grid command, insert or save runs. Interface_Save turns the header and every row of both tables
 * into field collections and passes them together to one save call, then resets the form or
 * redirects back to the list page.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Class;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// IRequiresSessionState gives the page read-write session state, which every handler below
    /// depends on because the combo and grid tables live in Session.
    /// </summary>
    public class frmLineGroupRatesForm : BaseSeltefenPage, IRequiresSessionState
    {
        //--------------------------------
        // CONTROLS
        //--------------------------------
        protected HtmlInputHidden hidTP_ID;
        /// <summary>
        /// An empty hidLGRM_ID means the form is inserting a new record, and a filled one means it
        /// is editing. Interface_Save and Interface_btnBack both read these hidden values.
        /// </summary>
        protected HtmlInputHidden hidLGRM_ID;
        protected HtmlInputHidden hidTPR_ID;
        /// <summary>
        /// Set to T after an action on the line grid and to F after an action on the validity grid,
        /// so it records which grid the last action touched.
        /// </summary>
        protected HtmlInputHidden hidFlTabLineVisible;
        protected Literal litTranportProvider;
        protected Literal litDescTranportProvider;
        protected Literal litId;
        protected TextBox txtId;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Literal litDescription;
        protected TextBox txtDescription;
        protected Literal litValidity;
        protected Literal litTabLine;
        protected Literal litStartDate;
        protected TextBox txtStartDate;
        protected Literal litEndDate;
        protected TextBox txtEndDate;
        protected Literal litValuePercent;
        protected TextBox txtValuePercent;
        protected Button btnInsertValidity;
        protected GridView grdValidity;
        protected HtmlGenericControl Fieldset1;
        protected Literal litLine;
        protected DropDownList ddlLine;
        protected Button btnInsertLine;
        protected GridView grdLine;
        protected HtmlGenericControl Fieldset2;
        protected Button btnSave;
        protected Button btnBack;
        protected HtmlGenericControl fdsGroupLines_Ins;

        //--------------------------------
        // PROPERTY'S SECTION
        //--------------------------------
        protected DefaultProfile Profile
        {
            // The explicit cast throws if the context profile is not a DefaultProfile.
            get { return (DefaultProfile)Context.Profile; }
        }

        //APPLICATION_INSTANCE
        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        //--------------------------------
        // PAGE EVENTS
        //--------------------------------
        //Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            //serve para fazer o Carregamento em tela do componente Calendario
            HasCalendar = true;

            HasGrid = true;

            HasMaskedInput = true;

            LoadHeader();

            MasterPage.AddJavaScript("js_FEntrada.js");

            // Query-string values are copied into the hidden fields only on the first request; on
            // postbacks the hidden fields, not the query string, hold them.
            if (!Page.IsPostBack)
            {
                if (!String.IsNullOrEmpty(Page.Request["TP_ID"]))
                {
                    hidTP_ID.Value = Page.Request["TP_ID"];
                }
                else
                {
                    hidTP_ID.Value = String.Empty;
                }

                if (!String.IsNullOrEmpty(Page.Request["TPR_ID"]))
                {
                    hidTPR_ID.Value = Page.Request["TPR_ID"];
                }
                else
                {
                    hidTPR_ID.Value = String.Empty;
                }

                if (!String.IsNullOrEmpty(Page.Request["LGRM_ID"]))
                {
                    hidLGRM_ID.Value = Page.Request["LGRM_ID"];
                }
                else
                {
                    hidLGRM_ID.Value = String.Empty;
                }

                // TP_ID and TPR_ID are both required. Without either one, the form is reset to
                // empty tables, every button that adds rows or saves is disabled, and
                // PARAMS_IS_EMPTY is shown. LGRM_ID is optional and only chooses update over
                // insert.
                if ((String.IsNullOrEmpty(hidTP_ID.Value as string)) ||
                    (String.IsNullOrEmpty(hidTPR_ID.Value as string)))
                {
                    //Controle de Botoes
                    this.PrepareToInsert();
                    btnSave.Enabled = false;
                    btnInsertLine.Enabled = false;
                    btnInsertValidity.Enabled = false;

                    MasterPage.JavaScriptAlert(this.GetLocalResourceObject("PARAMS_IS_EMPTY").ToString());
                }
                else
                {
                    //Controle de Botoes
                    btnSave.Enabled = true;
                    btnInsertLine.Enabled = true;
                    btnInsertValidity.Enabled = true;

                    //Preenche o Desc da transportadora
                    CYREVIA.Mercury.Library.Class.TransportProviders entity = new CYREVIA.Mercury.Library.Class.TransportProviders(hidTP_ID.Value.DBToDecimal());
                    // The provider entity is built from the hidden TP_ID only to show its
                    // description in the header.
                    litDescTranportProvider.Text = entity.TP_DESC.ToString();

                    //Fazendo o Load dos Status
                    this.LoadComboStatus();

                    //Checando a Operacao
                    if (!String.IsNullOrEmpty(hidLGRM_ID.Value.ToString()))
                    {
                        // A non-empty LGRM_ID means an existing record. PrepareToUpdate loads it,
                        // and falls back to PrepareToInsert itself if the record is not found.
                        // LoadComboStatus must run first, because PrepareToUpdate selects the
                        // stored status in ddlStatus.
                        this.PrepareToUpdate();
                    }
                    else
                    {
                        this.PrepareToInsert();
                    }
                }
            }

            txtValuePercent.Attributes.Add("onKeyPress", "return(ApenasTeclasNumericas())");
            txtValuePercent.Attributes.Add("onKeyDown", "FormataValorCom4Decimal(this,7,event);");
        }

        #region GridView

        /// <summary>
        /// Handles the UpdateStatus command of the validity grid by editing the session table and
        /// rebinding the grid from it; other command names are ignored. Any exception, such as a
        /// missing session table or an out-of-range index, ends as a JavaScript alert.
        /// </summary>
        protected void grdValidity_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "UpdateStatus")
                {
                    hidFlTabLineVisible.Value = "F";

                    //Popula DataTable como os itens da grid
                    DataTable ListItems = (DataTable)Session["ListLineGroupRateValidity"];

                    // With an empty table there is nothing to act on, so the command does nothing.
                    if (ListItems.Rows.Count > 0)
                    {
                        //Adquirindo a linha onde sera alterado o flag de Status
                        int lineDataTable = Convert.ToInt32(e.CommandArgument);
                        // CommandArgument is used as the row index into the session table. It
                        // lines up only while the grid shows that table's rows in the same order.
                        // Removing a row shifts the indexes of later rows, so the grid is rebound
                        // right after.
                        DataRow row = ListItems.Rows[lineDataTable];

                        //Validando o Delete de Linhas
                        //  E ou Inclusao (Nao tem ID)
                        if (string.IsNullOrEmpty(row[TableDefinitions.LineGroupRateValidityTd._LGRV_ID.Name].ToString()))
                        {
                            // A row with no LGRV_ID was added on this page and never saved, so it
                            // is dropped outright. A DBNull ID gives an empty string in the test.
                            ListItems.Rows.Remove(row);
                        }
                        //  E ou Alterar o Status para Inativo
                        else
                        {
                            // A saved period stays in the table, marked inactive, so
                            // Interface_Save still sends it with its ID and the new status. The
                            // RowDataBound handler then grays it and hides its button. The overlap
                            // filter in Interface_InsertValidity only matches status A.
                            row[TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS.Name] = RegStatus.Inactive.ToString();
                        }


                        //Alterando a sESSAO
                        Session["ListLineGroupRateValidity"] = ListItems;

                        this.grdValidity.DataSource = ListItems;
                        this.grdValidity.DataBind();
                    }

                }
            }
            catch (Exception err)
            {
                MasterPage.JavaScriptAlert(err.Message.ToString());
            }
        }

        /// <summary>
        /// Formats each bound data row: the percent, the start date and the end date. It then grays
        /// out rows whose status is not active and hides their imbStatus button, so they cannot be
        /// removed again. Header and footer rows are skipped.
        /// </summary>
        protected void grdValidity_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // Cells 1, 2 and 3 are taken as percent, start date and end date, so this
                    // depends on the grid's column order. The percent is rewritten with the format
                    // 00.0000 in the current culture, so a rate of 5.5 becomes 05.5000 %.
                    if (e.Row.DataItem != null)
                    {
                        //Cast para recuperar a Linha
                        DataRowView gridLines = ((DataRowView)e.Row.DataItem);

                        //Datas no formato conforme o web.config
                        e.Row.Cells[1].Text = string.Format("{0:00.0000} %", e.Row.Cells[1].Text.DBToDecimal());
                        // Dates are rewritten with the DateOutPutConfig app setting. If that
                        // setting is absent, ToString on the null value throws, and the exception
                        // ends as an alert.
                        e.Row.Cells[2].Text = e.Row.Cells[2].Text.DBToDateTime().ToString(ConfigurationSettings.AppSettings["DateOutPutConfig"].ToString());

                        // A cell whose text converts to DateTime.MinValue is taken as having no
                        // end date and is left unformatted.
                        if (e.Row.Cells[3].Text.DBToDateTime() != DateTime.MinValue)
                        {
                            e.Row.Cells[3].Text = e.Row.Cells[3].Text.DBToDateTime().ToString(ConfigurationSettings.AppSettings["DateOutPutConfig"].ToString());
                        }

                        //Escondendo o Botao delete conforme o Status
                        if (gridLines.Row[TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS.Name].ToString() != DataObjects.RegStatus.Active.ToString())
                        {
                            // The FindControl result is cast and used directly, so a row without
                            // an imbStatus control throws, and the exception ends as an alert.
                            ImageButton imbStatus = (ImageButton)e.Row.FindControl("imbStatus");
                            imbStatus.Visible = false;

                            e.Row.ForeColor = Color.Gray;
                        }

                    }

                }
            }
            catch (Exception err)
            {
                MasterPage.JavaScriptAlert(err.Message.ToString());
            }
        }

        /// <summary>
        /// Handles UpdateStatus on the line grid the same way the validity handler does. First,
        /// though, it puts the line back into the session combo table so it can be chosen again.
        /// The line goes back to the combo even when its row stays in the grid as inactive.
        /// </summary>
        protected void grdLine_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "UpdateStatus")
                {
                    hidFlTabLineVisible.Value = "T";

                    //Popula DataTable como os itens da grid
                    DataTable ListItems = (DataTable)Session["ListLineGroupRateDT"];

                    if (ListItems.Rows.Count > 0)
                    {
                        //Adquirindo a linha onde sera alterado o flag de Status
                        int lineDataTable = Convert.ToInt32(e.CommandArgument);
                        DataRow row = ListItems.Rows[lineDataTable];


                        //Retornando para a combo a linha retirada
                        DataTable ddlLineTable = (DataTable)Session["ddlLine"];

                        // The returned combo row copies LM_ID, description, LT_CODE and sequence
                        // number from the grid row, and takes TP_ID from the hidden field. It is
                        // appended at the end of the combo table, so the combo order can differ
                        // from the original load.
                        DataRow newRow = ddlLineTable.NewRow();
                        newRow[TableDefinitions.LineMtTd._LM_ID.Name] = row[TableDefinitions.LineMtTd._LM_ID.Name].DBToDecimal();
                        newRow[TableDefinitions.LineMtTd._LM_DESC.Name] = row[TableDefinitions.LineMtTd._LM_DESC.Name].ToString();
                        newRow[TableDefinitions.LineMtTd._LT_CODE.Name] = row[TableDefinitions.LineMtTd._LT_CODE.Name].ToString();
                        newRow[TableDefinitions.TransportProvidersTd._TP_ID.Name] = hidTP_ID.Value.DBToDecimal();
                        // The sequence number is read through the TransportProvidersXLineMtTd name
                        // and written through the LineGroupRatesDTTd name, so both names must
                        // resolve to columns that exist in the grid and combo tables.
                        newRow[TableDefinitions.LineGroupRatesDTTd._TPLM_SEQNBR.Name] = row[TableDefinitions.TransportProvidersXLineMtTd._TPLM_SEQNBR.Name].DBToDecimal();
                        ddlLineTable.Rows.Add(newRow);


                        //Validando o Delete de Linhas
                        //  E ou Inclusao (Nao tem ID)
                        if (string.IsNullOrEmpty(row[TableDefinitions.LineGroupRatesDTTd._LGRD_ID.Name].ToString()))
                        {
                            // A line with no LGRD_ID was added on this page and is dropped. A
                            // saved one is kept and marked inactive so that Interface_Save sends
                            // the status change.
                            ListItems.Rows.Remove(row);
                        }
                        //  E ou Alterar o Status para Inativo
                        else
                        {
                            row[TableDefinitions.LineGroupRatesDTTd._LGRD_STATUS.Name] = RegStatus.Inactive.ToString();
                        }


                        //Alterando a sESSAO
                        Session["ListLineGroupRateDT"] = ListItems;
                        // Both tables are written back and both controls rebound, which keeps the
                        // combo, the grid and the session in step. Interface_InsertLine relies on
                        // this, because it indexes the combo table by the combo's selected index.
                        Session["ddlLine"] = ddlLineTable;

                        this.ddlLine.DataSource = ddlLineTable;
                        this.ddlLine.DataBind();

                        this.grdLine.DataSource = ListItems;
                        this.grdLine.DataBind();

                    }

                }
            }
            catch (Exception err)
            {
                MasterPage.JavaScriptAlert(err.Message.ToString());
            }
        }

        /// <summary>
        /// Grays any line row whose status is not active and hides its imbStatus button, so an
        /// inactive line cannot be removed a second time. Header and footer rows are skipped.
        /// </summary>
        protected void grdLine_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    if (e.Row.DataItem != null)
                    {
                        //Cast para recuperar a Linha
                        DataRowView gridLines = ((DataRowView)e.Row.DataItem);

                        //Escondendo o Botao delete conforme o Status
                        if (gridLines.Row[TableDefinitions.LineGroupRatesDTTd._LGRD_STATUS.Name].ToString() != DataObjects.RegStatus.Active.ToString())
                        {
                            ImageButton imbStatus = (ImageButton)e.Row.FindControl("imbStatus");
                            imbStatus.Visible = false;

                            e.Row.ForeColor = Color.Gray;
                        }

                    }

                }
            }
            catch (Exception err)
            {
                MasterPage.JavaScriptAlert(err.Message.ToString());
            }
        }

        #endregion

        #region Buttons None GridView

        /// <summary>
        /// Interface_btnBack catches its own exceptions; this handler is also not the only caller,
        /// because Interface_Save uses it after a successful update.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                Interface_btnBack();
            }
            catch (Exception exc)
            {
                MasterPage.JavaScriptAlert(exc.Message);
            }
        }

        /// <summary>
        /// Save, line insert and validity insert each catch their own exceptions and show them as
        /// alerts, so these handlers need no try block.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            this.Interface_Save();
        }

        protected void btnInsertLine_Click(object sender, EventArgs e)
        {
            this.Interface_InsertLine();
        }

        protected void btnInsertValidity_Click(object sender, EventArgs e)
        {
            this.Interface_InsertValidity();
        }

        #endregion

        #region Metodos
        //--------------------------------
        // MÉTODOS
        //--------------------------------
        private void LoadComboStatus()
        {
            try
            {
                ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownListActive").ToString(), "A"));
                ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownListInactive").ToString(), "I"));
                ddlStatus.SelectedValue = "A";
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Fills the line combo with the lines offered for the current provider and stores the same
        /// DataTable under ddlLine in Session. Later inserts and removals therefore edit the table
        /// the combo is bound to. On a failed result the combo stays empty and the session key
        /// keeps whatever table it held before.
        /// </summary>
        private void LoadLineCombo()
        {
            try
            {
                ddlLine.Items.Clear();

                OperationResult objResult = DataObjects.DataObjects.LineGroupRatesDT.ListLoadComboLines(LocalInstance.ConnectionInfo,
                    hidTP_ID.Value.DBToDecimal());

                if (objResult.IsValid)
                {
                    // LM_ID becomes the item value and LM_DESC the item text. Interface_InsertLine
                    // reads both back from the selected item.
                    ddlLine.DataValueField = TableDefinitions.LineMtTd._LM_ID.Name;
                    ddlLine.DataTextField = TableDefinitions.LineMtTd._LM_DESC.Name;

                    Session["ddlLine"] = (DataTable)objResult.ReturnObject;
                    ddlLine.DataSource = (DataTable)objResult.ReturnObject;
                    ddlLine.DataBind();
                }
                else
                {
                    MasterPage.JavaScriptAlert(objResult.GetErrorMessages());
                }

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Loads the record named by hidLGRM_ID in three steps: the header, then its active lines,
        /// then its active validity periods. Each result is stored in Session and bound to its
        /// grid, and each step runs only if the one before it succeeded.
        /// </summary>
        private void PrepareToUpdate()
        {
            try
            {
                // The save button gets the update caption, and PrepareToInsert sets the insert
                // caption, so the caption shows which mode is active.
                btnSave.Text = this.GetLocalResourceObject("btnSaveResource1.Update.Text").ToString();

                //Carregando a combo de linhas com os itens da Transportadra
                this.LoadLineCombo();

                //Busca Master
                OperationResult objResultMaster;
                DataTable dtMaster;

                DataFieldCollection dataFields = new DataFieldCollection();
                // The header is looked up by its ID alone, and only the first returned row is
                // used.
                dataFields.Add(TableDefinitions.LineGroupRatesMTTd._LGRM_ID, hidLGRM_ID.Value.DBToDecimal());

                objResultMaster = DataObjects.DataObjects.LineGroupRatesMT.List(LocalInstance.ConnectionInfo, dataFields);

                if (objResultMaster.IsValid)
                {
                    dtMaster = (DataTable)objResultMaster.ReturnObject;

                    if (dtMaster.Rows.Count > 0)
                    {
                        //Load Master
                        txtId.Text = dtMaster.Rows[0][TableDefinitions.LineGroupRatesMTTd._LGRM_ID.Name].ToString();
                        txtDescription.Text = dtMaster.Rows[0][TableDefinitions.LineGroupRatesMTTd._LGRM_DESC.Name].ToString();
                        ddlStatus.SelectedValue = dtMaster.Rows[0][TableDefinitions.LineGroupRatesMTTd._LGRM_STATUS.Name].ToString();
                        // TPR_ID from the stored header replaces the one taken from the query
                        // string, so Interface_Save and the back redirect use the record's own
                        // value.
                        hidTPR_ID.Value = dtMaster.Rows[0][TableDefinitions.LineGroupRatesMTTd._TPR_ID.Name].ToString();

                        //Load Grid Lines
                        dataFields = new DataFieldCollection();
                        dataFields.Add(TableDefinitions.LineGroupRatesDTTd._LGRM_ID, hidLGRM_ID.Value.DBToDecimal());
                        // Only active lines are loaded, so lines made inactive by earlier saves
                        // are neither shown nor sent again.
                        dataFields.Add(TableDefinitions.LineGroupRatesDTTd._LGRD_STATUS, RegStatus.Active.ToString());

                        objResultMaster = DataObjects.DataObjects.LineGroupRatesDT.ListGridLine(LocalInstance.ConnectionInfo, dataFields);

                        if (objResultMaster.IsValid)
                        {
                            grdLine.Visible = true;
                            grdLine.DataSource = (DataTable)objResultMaster.ReturnObject;
                            // The same DataTable is bound to the grid and stored in Session, so
                            // later edits made through the session reference appear in the grid on
                            // the next rebind.
                            Session["ListLineGroupRateDT"] = (DataTable)objResultMaster.ReturnObject;
                            grdLine.DataBind();

                            //Load Grid Validity
                            dataFields = new DataFieldCollection();
                            dataFields.Add(TableDefinitions.LineGroupRateValidityTd._LGRM_ID, hidLGRM_ID.Value.DBToDecimal());
                            dataFields.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS, RegStatus.Active.ToString());

                            objResultMaster = DataObjects.DataObjects.LineGroupRateValidity.ListGridValidity(LocalInstance.ConnectionInfo, dataFields);

                            if (objResultMaster.IsValid)
                            {
                                grdValidity.Visible = true;
                                grdValidity.DataSource = (DataTable)objResultMaster.ReturnObject;
                                Session["ListLineGroupRateValidity"] = (DataTable)objResultMaster.ReturnObject;
                                grdValidity.DataBind();
                            }
                        }

                        // objResultMaster now holds the last lookup that ran. If the line lookup
                        // failed, the validity lookup was skipped and the line error is shown. If
                        // the lines loaded but the validity lookup failed, the validity error is
                        // shown instead.
                        if (!objResultMaster.IsValid)
                        {
                            MasterPage.JavaScriptAlert(objResultMaster.GetErrorMessages());
                        }
                    }
                    else
                    {
                        //Caso a pesquisa não retorne nada

                        //Alert para o usuario informando o codigo buscado
                        MasterPage.JavaScriptAlert(
                            string.Format(this.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(),
                            hidLGRM_ID.Value), MasterPages.BaseMaster.JavaScriptAlertType.Information);

                        //Preparar Para inserir
                        hidLGRM_ID.Value = string.Empty;
                        // When no header matches, the ID is shown in the REGISTER_NON_EXISTS
                        // message and cleared from the hidden field. The form then switches to
                        // insert mode, so a later save sends no LGRM_ID.
                        this.PrepareToInsert();
                    }

                }
                else
                {
                    // A failed header lookup leaves both grids unbound and the session tables as
                    // they were.
                    MasterPage.JavaScriptAlert(objResultMaster.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Resets the form to insert mode. It clears the text boxes, selects status A, reloads the
        /// line combo from the database, and replaces both session grid tables with new empty
        /// tables. Their columns are the ones the grid handlers and Interface_Save read.
        /// </summary>
        private void PrepareToInsert()
        {
            try
            {
                //Despreparando os controles
                btnSave.Text = this.GetLocalResourceObject("btnSaveResource1.Text").ToString();
                txtId.Text = String.Empty;
                txtDescription.Text = String.Empty;
                ddlStatus.SelectedValue = "A";
                txtValuePercent.Text = String.Empty;
                txtStartDate.Text = String.Empty;
                txtEndDate.Text = String.Empty;

                //Criando Data Table Line Validity
                DataTable dtLineValidity = new DataTable();
                // The columns are typed, so values assigned to later rows are converted to decimal
                // or DateTime, and a value that cannot convert throws.
                dtLineValidity.Columns.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_ID.Name, typeof(decimal));
                dtLineValidity.Columns.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_RATEPERCENT.Name, typeof(decimal));
                dtLineValidity.Columns.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name, typeof(DateTime));
                dtLineValidity.Columns.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name, typeof(DateTime));
                dtLineValidity.Columns.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS.Name, typeof(string));
                // Storing the new table discards any unsaved periods left from the previous
                // record.
                Session["ListLineGroupRateValidity"] = dtLineValidity;
                this.grdValidity.DataSource = dtLineValidity;
                this.grdValidity.DataBind();

                //Criando Data Table Line
                this.LoadLineCombo();

                DataTable dtLine = new DataTable();
                // The line columns mix names from three table definitions. Interface_Save reads
                // LM_ID through the LineGroupRatesDTTd name and the sequence number through the
                // TransportProvidersXLineMtTd name, so those must resolve to the same column names
                // used here.
                dtLine.Columns.Add(TableDefinitions.LineGroupRatesDTTd._LGRD_ID.Name, typeof(decimal));
                dtLine.Columns.Add(TableDefinitions.LineMtTd._LM_ID.Name, typeof(decimal));
                dtLine.Columns.Add(TableDefinitions.LineMtTd._LM_DESC.Name, typeof(string));
                dtLine.Columns.Add(TableDefinitions.LineGroupRatesDTTd._LGRD_STATUS.Name, typeof(string));
                dtLine.Columns.Add(TableDefinitions.LineGroupRatesDTTd._TPLM_SEQNBR.Name, typeof(decimal));
                dtLine.Columns.Add(TableDefinitions.LineMtTd._LT_CODE.Name, typeof(string));
                Session["ListLineGroupRateDT"] = dtLine;
                this.grdLine.DataSource = dtLine;
                this.grdLine.DataBind();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Moves the selected combo line into the line grid as a new unsaved row, with an empty
        /// LGRD_ID and active status, then removes it from the combo table. The selected index is
        /// used both for the DropDownList and for the session combo table, which holds only while
        /// the combo is bound to that table in the same order.
        /// </summary>
        private void Interface_InsertLine()
        {
            try
            {
                hidFlTabLineVisible.Value = "T";

                //Criar Linha
                DataTable ListItems = (DataTable)Session["ListLineGroupRateDT"];

                //Retirando a Linha que foi adquirida da combo
                DataTable ddlLineTable = (DataTable)Session["ddlLine"];


                //Criando a nova Linha
                DataRow newRow = ListItems.NewRow();
                newRow[TableDefinitions.LineGroupRatesDTTd._LGRD_ID.Name] = System.DBNull.Value;
                newRow[TableDefinitions.LineMtTd._LM_ID.Name] = DataObjects.Extensions.DBToDecimal(ddlLine.SelectedValue);
                // An empty combo has no selected item, so this throws before either table changes,
                // and the exception ends as an alert.
                newRow[TableDefinitions.LineMtTd._LM_DESC.Name] = ddlLine.SelectedItem.Text;
                newRow[TableDefinitions.LineGroupRatesDTTd._LGRD_STATUS.Name] = RegStatus.Active.ToString();
                // The sequence number and LT_CODE are not in the combo items, so they are read
                // from the matching row of the session combo table.
                newRow[TableDefinitions.LineGroupRatesDTTd._TPLM_SEQNBR.Name] = ddlLineTable.Rows[ddlLine.SelectedIndex][TableDefinitions.TransportProvidersXLineMtTd._TPLM_SEQNBR.Name].DBToDecimal();

                //Atribuindo Service Type para a Grid
                newRow[TableDefinitions.LineMtTd._LT_CODE.Name] = ddlLineTable.Rows[ddlLine.SelectedIndex][TableDefinitions.LineMtTd._LT_CODE.Name].ToString();

                ListItems.Rows.Add(newRow);

                this.grdLine.DataSource = ListItems;
                this.grdLine.DataBind();

                //Alterar a Session
                Session["ListLineGroupRateDT"] = ListItems;

                //Remove a Linha na Combo
                ddlLineTable.Rows.RemoveAt(ddlLine.SelectedIndex);
                // The row leaves the combo table only after it has been added to the grid table. A
                // failure while building the grid row therefore leaves the combo unchanged.
                ddlLine.DataSource = ddlLineTable;
                ddlLine.DataBind();
                Session["ddlLine"] = ddlLineTable;
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Adds a validity period from the percent, start date and optional end date boxes. It
        /// first checks that both required boxes are filled, that the end date falls after the
        /// start date, and that no active period in the session table overlaps. Any failed check
        /// ends as an alert and leaves the table unchanged.
        /// </summary>
        private void Interface_InsertValidity()
        {
            try
            {
                hidFlTabLineVisible.Value = "F";

                //Checa os Campos Required
                if ((!String.IsNullOrEmpty(txtValuePercent.Text))
                    && (!String.IsNullOrEmpty(txtStartDate.Text)))
                {
                    //Checa se a data final e maior que a data inicial
                    if (!String.IsNullOrEmpty(txtEndDate.Text))
                    {
                        // The end date must be strictly later, so an end equal to the start date
                        // is refused.
                        if (txtEndDate.Text.DBToDateTime() <= txtStartDate.Text.DBToDateTime())
                        {
                            throw new Exception(this.GetLocalResourceObject("END_DATE_GREATER_THAN_START_DATE").ToString());
                        }
                    }


                    //Checa se a Linha Esta dentro da Grid
                    DataTable ListItems = (DataTable)Session["ListLineGroupRateValidity"];

                    // An empty table has nothing to overlap, so the filter is skipped.
                    if (ListItems.Rows.Count > 0)
                    {
                        //Montando o Select
                        string SelectClause = string.Empty;

                        // The filter only considers rows with status A, so periods already marked
                        // inactive do not block a new one.
                        SelectClause += TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS.Name + " = 'A'";

                        if (!String.IsNullOrEmpty(txtEndDate.Text))
                        {
                            // With an end date, a row conflicts if it covers the whole new range,
                            // starts inside it, or ends inside it. Dates are quoted strings
                            // formatted with the table's Locale. For example, take an active
                            // period from day 1 to day 10 and a new one from day 5 to day 20: the
                            // existing end, day 10, lies between 5 and 20, so the last branch
                            // matches and the insert is refused.
                            SelectClause = SelectClause + " AND (" +
                                                        "        (" + TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name + " <= '" + txtStartDate.Text.DBToDateTime().ToString(ListItems.Locale) + "'" +
                                                        "           AND (" + TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name + " IS NULL " +
                                                        "            OR  " + TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name + " >= '" + txtEndDate.Text.DBToDateTime().ToString(ListItems.Locale) + "'" +
                                                        "               )" +
                                                        "        )" +
                                                        "     OR (" + TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name + " >= '" + txtStartDate.Text.DBToDateTime().ToString(ListItems.Locale) + "'" +
                                                        "           AND " + TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name + " <= '" + txtEndDate.Text.DBToDateTime().ToString(ListItems.Locale) + "'" +
                                                        "        )" +
                                                        "     OR (" + TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name + " >= '" + txtStartDate.Text.DBToDateTime().ToString(ListItems.Locale) + "'" +
                                                        "           AND " + TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name + " <= '" + txtEndDate.Text.DBToDateTime().ToString(ListItems.Locale) + "'" +
                                                        "        )" +
                                                        "     )";
                        }
                        else
                        {
                            // Without an end date, the start-date test matches any non-null start,
                            // so a row conflicts when its end date is null or on or after the new
                            // start. For example, an active period ending on day 10 blocks an
                            // open-ended period starting on day 8, but not one starting on day 11.
                            SelectClause = SelectClause + " AND (" +
                                                        "        (" +
                                                        "               (" + TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name + " <= '" + txtStartDate.Text.DBToDateTime().ToString(ListItems.Locale) + "'" +
                                                        "            OR  " + TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name + " >= '" + txtStartDate.Text.DBToDateTime().ToString(ListItems.Locale) + "'" +
                                                        "               )" +
                                                        "           AND (" + TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name + " IS NULL " +
                                                        "            OR  " + TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name + " >= '" + txtStartDate.Text.DBToDateTime().ToString(ListItems.Locale) + "'" +
                                                        "               )" +
                                                        "        )" +
                                                        "     )";
                        }

                        // Select returns the matching rows, and any match aborts with the
                        // EXISTS_LINEGROUPRATEVALIDITY message.
                        if (ListItems.Select(SelectClause).Length > 0)
                        {
                            throw new Exception(this.GetLocalResourceObject("EXISTS_LINEGROUPRATEVALIDITY").ToString());
                        }
                    }

                    //Criando a nova Linha
                    DataRow newRow = ListItems.NewRow();
                    newRow[TableDefinitions.LineGroupRateValidityTd._LGRV_ID.Name] = System.DBNull.Value;
                    newRow[TableDefinitions.LineGroupRateValidityTd._LGRV_RATEPERCENT.Name] = Convert.ToDouble(txtValuePercent.Text);
                    newRow[TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name] = Convert.ToDateTime(txtStartDate.Text);
                    newRow[TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS.Name] = RegStatus.Active.ToString();

                    // An empty end date is stored as DBNull, which the overlap filter reads as an
                    // open-ended period through its IS NULL tests.
                    if (String.IsNullOrEmpty(txtEndDate.Text))
                    {
                        newRow[TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name] = DBNull.Value;
                    }
                    else
                    {
                        newRow[TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name] = Convert.ToDateTime(txtEndDate.Text);
                    }

                    ListItems.Rows.Add(newRow);

                    // The grid is rebound and the inputs cleared only after the row is added, so
                    // any earlier failure leaves the boxes as the user typed them.
                    this.grdValidity.DataSource = ListItems;
                    this.grdValidity.DataBind();

                    //Alterar a Session
                    Session["ListLineGroupRateValidity"] = ListItems;

                    //Limpar os Campos
                    txtStartDate.Text = string.Empty;
                    txtValuePercent.Text = string.Empty;
                    txtEndDate.Text = string.Empty;
                }
                else
                {
                    // Reached when the percent or the start date is blank; the end date alone may
                    // be left empty.
                    MasterPage.JavaScriptAlert(this.GetLocalResourceObject("VALUE_PERCENT__AND__START_DATE__Required").ToString());
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Builds one field collection for the header and one for each row of both session tables,
        /// then passes all three to LineGroupRatesMT.Save in a single call. Every row is sent,
        /// including rows marked inactive, so status changes made through the grids reach the save
        /// call.
        /// </summary>
        private void Interface_Save()
        {
            OperationResult objResult;
            DataTable dtMaster;

            DataFieldCollection dtMasterFields = new DataFieldCollection();
            DataFieldCollection dtMasterFieldsLine;
            DataFieldCollection dtMasterFieldsValidity;

            List<DataFieldCollection> DataFields_Line = new List<DataFieldCollection>();
            List<DataFieldCollection> DataFields_Validity = new List<DataFieldCollection>();


            try
            {
                //MASTER
                if (!String.IsNullOrEmpty(hidLGRM_ID.Value))
                {
                    dtMasterFields.Add(TableDefinitions.LineGroupRatesMTTd._LGRM_ID, hidLGRM_ID.Value.DBToDecimal());
                }
                if (!String.IsNullOrEmpty(txtDescription.Text))
                {
                    dtMasterFields.Add(TableDefinitions.LineGroupRatesMTTd._LGRM_DESC, txtDescription.Text);
                }
                // TPR_ID, status, registration time and user are always set, while an empty
                // description is left out of the collection rather than sent as empty text.
                dtMasterFields.Add(TableDefinitions.LineGroupRatesMTTd._TPR_ID, hidTPR_ID.Value.DBToDecimal());
                dtMasterFields.Add(TableDefinitions.LineGroupRatesMTTd._LGRM_STATUS, ddlStatus.SelectedValue);
                dtMasterFields.Add(TableDefinitions.LineGroupRatesMTTd._LGRM_REGDATE, DateTime.Now);
                dtMasterFields.Add(TableDefinitions.LineGroupRatesMTTd._LGRM_REGUSER, SessionUser.TruncName);


                //Validity

                dtMaster = (DataTable)Session["ListLineGroupRateValidity"];

                // Select() with no filter returns every row of the table, so the loop sees active
                // and inactive rows alike.
                foreach (DataRow row in dtMaster.Select())
                {
                    dtMasterFieldsValidity = new DataFieldCollection();

                    //Foi Selecionado uma mercadoria por Default
                    if (!String.IsNullOrEmpty(hidLGRM_ID.Value))
                    {
                        dtMasterFieldsValidity.Add(TableDefinitions.LineGroupRateValidityTd._LGRM_ID, hidLGRM_ID.Value.DBToDecimal());
                    }
                    // Rows loaded from the database carry their LGRV_ID and rows added on this
                    // page do not, so the ID field is present only for saved periods.
                    if (!String.IsNullOrEmpty(row[TableDefinitions.LineGroupRateValidityTd._LGRV_ID.Name].ToString()))
                    {
                        dtMasterFieldsValidity.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_ID, row[TableDefinitions.LineGroupRateValidityTd._LGRV_ID.Name].DBToDecimal());
                    }
                    dtMasterFieldsValidity.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE, row[TableDefinitions.LineGroupRateValidityTd._LGRV_STARTDATE.Name].DBToDateTime());
                    // An end date that converts to DateTime.MinValue is treated as absent and left
                    // out of the collection.
                    if (row[TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name].DBToDateTime() != DateTime.MinValue)
                    {
                        dtMasterFieldsValidity.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE, row[TableDefinitions.LineGroupRateValidityTd._LGRV_ENDDATE.Name].DBToDateTime());
                    }
                    dtMasterFieldsValidity.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_RATEPERCENT, row[TableDefinitions.LineGroupRateValidityTd._LGRV_RATEPERCENT.Name].DBToDecimal());
                    dtMasterFieldsValidity.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS, row[TableDefinitions.LineGroupRateValidityTd._LGRV_STATUS.Name].ToString());
                    dtMasterFieldsValidity.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_REGDATE, DateTime.Now);
                    dtMasterFieldsValidity.Add(TableDefinitions.LineGroupRateValidityTd._LGRV_REGUSER, SessionUser.TruncName);

                    DataFields_Validity.Add(dtMasterFieldsValidity);
                }

                // The same variable is reused for the line table, after the validity collections
                // are built.
                dtMaster = (DataTable)Session["ListLineGroupRateDT"];

                foreach (DataRow row in dtMaster.Select())
                {
                    dtMasterFieldsLine = new DataFieldCollection();

                    //Foi Selecionado uma mercadoria por Default
                    if (!String.IsNullOrEmpty(hidLGRM_ID.Value))
                    {
                        dtMasterFieldsLine.Add(TableDefinitions.LineGroupRatesDTTd._LGRM_ID, hidLGRM_ID.Value.DBToDecimal());
                    }
                    if (!String.IsNullOrEmpty(row[TableDefinitions.LineGroupRatesDTTd._LGRD_ID.Name].ToString()))
                    {
                        dtMasterFieldsLine.Add(TableDefinitions.LineGroupRatesDTTd._LGRD_ID, row[TableDefinitions.LineGroupRatesDTTd._LGRD_ID.Name].DBToDecimal());
                    }
                    // LM_ID and the sequence number come from the row, while TP_ID comes from the
                    // hidden field, so every line is saved under the current provider.
                    dtMasterFieldsLine.Add(TableDefinitions.LineGroupRatesDTTd._LM_ID, row[TableDefinitions.LineGroupRatesDTTd._LM_ID.Name].DBToDecimal());
                    dtMasterFieldsLine.Add(TableDefinitions.LineGroupRatesDTTd._TP_ID, hidTP_ID.Value.DBToDecimal());
                    dtMasterFieldsLine.Add(TableDefinitions.LineGroupRatesDTTd._TPLM_SEQNBR, row[TableDefinitions.TransportProvidersXLineMtTd._TPLM_SEQNBR.Name].DBToDecimal());
                    dtMasterFieldsLine.Add(TableDefinitions.LineGroupRatesDTTd._LGRD_STATUS, row[TableDefinitions.LineGroupRatesDTTd._LGRD_STATUS.Name].ToString());
                    dtMasterFieldsLine.Add(TableDefinitions.LineGroupRatesDTTd._LGRD_REGDATE, DateTime.Now);
                    dtMasterFieldsLine.Add(TableDefinitions.LineGroupRatesDTTd._LGRD_REGUSER, SessionUser.TruncName);

                    DataFields_Line.Add(dtMasterFieldsLine);
                }


                // Header, lines and validity periods go to the data layer together in one call;
                // the page writes none of them separately.
                objResult = DataObjects.DataObjects.LineGroupRatesMT.Save(LocalInstance.ConnectionInfo, dtMasterFields, DataFields_Line, DataFields_Validity);

                if (objResult.IsValid)
                {
                    // After a successful update the page returns to the list. After an insert it
                    // resets to a blank form and reports INSERT_SUCCESS, staying on this page for
                    // the next record.
                    if (!String.IsNullOrEmpty(hidLGRM_ID.Value))
                    {
                        this.Interface_btnBack();
                    }
                    else
                    {
                        this.PrepareToInsert();
                        MasterPage.JavaScriptAlert(this.GetLocalResourceObject("INSERT_SUCCESS").ToString());
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert(objResult.GetErrorMessages());
                }

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message.ToString());
            }

        }

        /// <summary>
        /// Drops the three session tables, then redirects to the list page with TP_ID and TPR_ID in
        /// the _Params query value. With TP_ID 3 and TPR_ID 7, for example, _Params becomes
        /// TP_ID=3,TPR_ID=7.
        /// </summary>
        private void Interface_btnBack()
        {
            try
            {
                //Remover a Sessions
                Session.Remove("ListLineGroupRateValidity");
                Session.Remove("ListLineGroupRateDT");
                Session.Remove("ddlLine");

                //Retorna para a tela de Listagem
                Response.Redirect("frmLineGroupRatesList.aspx?_Params=TP_ID=" + hidTP_ID.Value.ToString() + ",TPR_ID=" + hidTPR_ID.Value.ToString());

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message.ToString());
            }
        }
        #endregion
    }
}
