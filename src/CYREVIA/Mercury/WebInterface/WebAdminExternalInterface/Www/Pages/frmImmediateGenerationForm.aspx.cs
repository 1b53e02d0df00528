/*
 * Registers or edits an immediate scheduler entry for a chosen process type and links it to a set
 * of transport providers. On first load it fills the type and status lists, then reads the
 * RowEditId query value to pick insert or edit mode, and stores that mode in the hidRowEditId
 * hidden field, where "0" means insert. Two list boxes trade provider items through four button
 * handlers. Start validates the form, then writes the scheduler row and its provider links inside
 * one transaction, committing only when the last step reported success, and then resets the form
 * for a new insert.
 */
using System;
using System.Data;
using System.Web;
using System.Configuration;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Text;
using CYREVIA.Mercury;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using SchedulerTd = CYREVIA.Mercury.DataObjects.TableDefinitions.SchedulerTd;
using SchedulerXTransportProvidersTd = CYREVIA.Mercury.DataObjects.TableDefinitions.SchedulerXTransportProvidersTd;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class frmImmediateGenerationForm : BaseSeltefenPage
    {
        protected Literal litType;
        protected DropDownList ddlType;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Literal litSync;
        protected TextBox txtSync;
        protected Literal litValDate;
        protected TextBox txtValDate;
        /// <summary>
        /// Container for the validation-date input. ValidateFields reads its Visible flag to decide
        /// whether the date is required, so any code that toggles it also changes validation.
        /// </summary>
        protected HtmlGenericControl divValDate;
        protected Literal litProviders;
        protected Literal litAvailable;
        protected Literal litSelected;
        protected ListBox lstAvailable;
        protected HtmlInputButton btnInsOne;
        protected HtmlInputButton btnInsAll;
        protected HtmlInputButton btnRemoveOne;
        protected HtmlInputButton btnRemoveAll;
        protected ListBox lstSelected;
        protected HtmlTableRow GridTR;
        protected Literal litObs;
        protected TextBox txtObs;
        protected Button btnStart;
        protected Button btnBack;
        /// <summary>
        /// Holds the edited scheduler id as text across postbacks, or "0" in insert mode.
        /// Interface_Start compares it with "0" to choose between the insert and update paths.
        /// </summary>
        protected HiddenField hidRowEditId;
        protected HtmlGenericControl fdsFilterArea;
        /// <summary>
        /// Set from the query string only in LoadEditMode on first load, and read by
        /// PrepareToUpdate in that same request. It is not restored on postbacks, so later code
        /// relies on hidRowEditId instead.
        /// </summary>
        private Decimal gRowEditId;

        /// <summary>
        /// Casts Context.Profile to DefaultProfile, so a profile of another type throws
        /// InvalidCastException here.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Runs on every request, postbacks included; Interface_LoadPage itself decides what
        /// happens only on first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        /// <summary>
        /// Moves only SelectedItem, the first selected entry, even if the list allows several
        /// selections. The same ListItem object is added to one list and removed from the other, so
        /// its text and value carry over unchanged.
        /// </summary>
        protected void btnInsOne_Click(object sender, EventArgs e)
        {            
            if (lstAvailable.SelectedItem != null)
            {
                ListItem selectedItem = lstAvailable.SelectedItem;
                lstSelected.Items.Add(selectedItem);
                lstAvailable.Items.Remove(selectedItem);
            }
            // The moved ListItem keeps its Selected flag, so both selections are cleared to avoid
            // leaving a highlighted item in either list.
            lstSelected.SelectedIndex = -1;
            lstAvailable.SelectedIndex = -1;
        }
        protected void btnInsAll_Click(object sender, EventArgs e)
        {
            // Items are only read during the loop and the source is cleared afterwards; removing
            // them inside the foreach would change the collection being enumerated.
            foreach (ListItem item in lstAvailable.Items)
            {
                lstSelected.Items.Add(item);
            }
            lstAvailable.Items.Clear();
        }
        protected void btnRemoveOne_Click(object sender, EventArgs e)
        {
            if (lstSelected.SelectedItem != null)
            {
                ListItem selectedItem = lstSelected.SelectedItem;
                lstAvailable.Items.Add(selectedItem);
                lstSelected.Items.Remove(selectedItem);
            }
            lstSelected.SelectedIndex = -1;
            lstAvailable.SelectedIndex = -1;
        }
        protected void btnRemoveAll_Click(object sender, EventArgs e)
        {
            // Same pattern as btnInsAll_Click in the opposite direction: copy every item first,
            // then clear the source.
            foreach (ListItem item in lstSelected.Items)
            {
                lstAvailable.Items.Add(item);
            }
            lstSelected.Items.Clear();
        }
        protected void btnStart_Click(object sender, EventArgs e)
        {
            Interface_Start();
        }
        /// <summary>
        /// Returns true only when all three checks pass, so errors holds true for a valid form. The
        /// checks do not stop at the first failure, so each failing check raises its own alert in
        /// the same postback.
        /// </summary>
        private Boolean ValidateFields()
        {
            Boolean errors = true;
            // "-1" is the placeholder value added by LoadComboType, so this detects that no
            // process type was chosen.
            if (ddlType.SelectedValue == "-1" )
            {
                this.MasterPage.JavaScriptAlert(GetLocalResourceObject("InvalidType").ToString(), BaseMaster.JavaScriptAlertType.Error);
                errors = false;
            }
            if (lstSelected.Items.Count <= 0 )
            {
                this.MasterPage.JavaScriptAlert(GetLocalResourceObject("InvalidItens").ToString(), BaseMaster.JavaScriptAlertType.Error);
                errors = false;
            }
            // The date is required only while the date panel is shown; a hidden panel skips this
            // check.
            if (divValDate.Visible == true && txtValDate.Text.ToString() == String.Empty)
            {
                this.MasterPage.JavaScriptAlert( GetLocalResourceObject("Required_ValDate").ToString() , BaseMaster.JavaScriptAlertType.Error);
                errors = false;
            }
            return errors;
        }
        /// <summary>
        /// Builds the scheduler field collection, then inserts or updates it and writes the
        /// provider links on one shared transaction. Each step replaces opr, and the final commit
        /// depends only on the last opr value.
        /// </summary>
        private void Interface_Start()
        {
            DataFieldCollection dataSchedule = new DataFieldCollection();
            DataFieldCollection dataScheduleXTransportProvider = new DataFieldCollection();
            DataTable transportProviders;
            OperationResult opr = new OperationResult();
            Transaction tran;
            Decimal idSchedule;
            Decimal result;
            Decimal tpId;

            if (ValidateFields() == true)
            {
                ///adiciona informações na tabela scheduler
                dataSchedule.Add(SchedulerTd._SCHPRC_ID, Extensions.DBToDecimal(ddlType.SelectedValue));
                dataSchedule.Add(SchedulerTd._SCHT_ID, 5);
                dataSchedule.Add(SchedulerTd._SCH_SCHEDULETIME, null);
                // The sync status is always written as "W". txtSync is display only and is not
                // read here.
                dataSchedule.Add(SchedulerTd._SCH_SYNCSTATUS, "W");
                dataSchedule.Add(SchedulerTd._SCH_STATUS, ddlStatus.SelectedValue.ToString());
                dataSchedule.Add(SchedulerTd._SCH_COMMENT, txtObs.Text.ToString());
                dataSchedule.Add(SchedulerTd._SCH_REGDATE, DateTime.Now);
                dataSchedule.Add(SchedulerTd._SCH_REGUSER, "ADMIN");
                dataSchedule.Add(SchedulerTd._SCH_SCHEDULEDAYS, null);
                // Any non-empty date text adds a VALDATE entry, even when the date panel is
                // hidden. The text is parsed with the invariant culture and rewritten as a digit
                // string. PrepareToUpdate reads it back by character position after "VALDATE".
                if (txtValDate.Text.ToString() != String.Empty)
                    dataSchedule.Add(SchedulerTd._SCH_PARAMETERSLIST, 
                        "VALDATE=" + DateTime.ParseExact(txtValDate.Text.ToString(), "dd/mm/yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyymmdd").ToString().Replace("/","") + ";" );
                // In edit mode SCH_ID is added so the update targets that row. In insert mode it
                // is left out for SaveRegisterImmediate.
                if (hidRowEditId.Value != "0")
                    dataSchedule.Add(SchedulerTd._SCH_ID, Extensions.DBToDecimal(hidRowEditId.Value));

                /// adiciona informações na tabela scheduler_transportprovider
                try
                {
                    // One transaction covers the scheduler write and every provider-link write, so
                    // the commit below applies them together.
                    tran = new Transaction(DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo));
                    // The insert path passes the PrefixScheduleName app setting. If that setting
                    // is missing, ToString throws, and the catch below shows the message as an
                    // alert.
                    if (hidRowEditId.Value == "0")
                        opr = Scheduler.SaveRegisterImmediate(LocalInstance.ConnectionInfo, dataSchedule, tran, ConfigurationManager.AppSettings["PrefixScheduleName"].ToString() );
                    else
                        opr = Scheduler.UpdateImmediate(LocalInstance.ConnectionInfo, tran, dataSchedule);
                        
                    if (opr.IsValid)
                    {
                        // ReturnObject from either call is taken as the schedule id that the link
                        // rows are keyed by.
                        idSchedule = Extensions.DBToDecimal(opr.ReturnObject);
                        if (hidRowEditId.Value == "0")
                        {
                            // SCH_ID, date, user and status stay in the collection for the whole
                            // loop. Only TP_ID is added and removed for each provider, so each
                            // Insert sees exactly one provider. For example, selected providers 3
                            // and 7 give two inserts with the same SCH_ID and status "A".
                            dataScheduleXTransportProvider.Add(SchedulerXTransportProvidersTd._SCH_ID, idSchedule);
                            dataScheduleXTransportProvider.Add(SchedulerXTransportProvidersTd._SCHTP_REGDATE, DateTime.Now);
                            dataScheduleXTransportProvider.Add(SchedulerXTransportProvidersTd._SCHTP_REGUSER, "ADMIN");
                            dataScheduleXTransportProvider.Add(SchedulerXTransportProvidersTd._SCHTP_STATUS, "A");

                            foreach (ListItem item1 in lstSelected.Items)
                            {
                                dataScheduleXTransportProvider.Add(SchedulerXTransportProvidersTd._TP_ID, item1.Value);
                                opr = SchedulerXTransportProviders.Insert(LocalInstance.ConnectionInfo, tran, dataScheduleXTransportProvider);
                                if (opr.IsValid)
                                {
                                    dataScheduleXTransportProvider.Remove(SchedulerXTransportProvidersTd._TP_ID);
                                }
                                else
                                {
                                    // After a failed insert the loop stops and opr stays invalid,
                                    // so the commit below is skipped.
                                    this.MasterPage.JavaScriptAlert(opr.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Edit mode reconciles the stored links with the selection. For
                            // example, with existing links {3,5} and selection {3,7}: 3 is updated
                            // to "A", 7 is inserted, and 5 is updated to "I".
                            dataScheduleXTransportProvider.Add(SchedulerXTransportProvidersTd._SCH_ID, idSchedule);
                            // The filter holds only SCH_ID at this point. transportProviders is
                            // the reference set for both passes below.
                            opr = SchedulerXTransportProviders.List(tran, dataScheduleXTransportProvider);
                            if (opr.IsValid)
                            {
                                result = 0;
                                transportProviders = (DataTable)opr.ReturnObject;
                                foreach (ListItem item1 in lstSelected.Items)
                                {
                                    foreach (DataRow dr in transportProviders.Rows)
                                    {
                                        // TP_ID text is compared with the item value after that
                                        // value has gone through DBToDecimal and back to a string.
                                        // A match sets result to 1 and stops the inner search.
                                        if (dr["TP_ID"].ToString() == Extensions.DBToDecimal(item1.Value).ToString())
                                        {
                                            result = 1;
                                            break;
                                        }
                                    }
                                    // TP_ID is added before branching, so the second List and the
                                    // later Update or Insert are all keyed by schedule and
                                    // provider.
                                    dataScheduleXTransportProvider.Add(SchedulerXTransportProvidersTd._TP_ID, item1.Value);
                                    if (result == 0)
                                    {
                                        // A second lookup keyed by schedule and provider. The
                                        // insert happens only when it returns no rows. Otherwise
                                        // nothing is written, and opr keeps the valid List result,
                                        // so the loop goes on.
                                        opr = SchedulerXTransportProviders.List(tran, dataScheduleXTransportProvider);
                                        if (opr.IsValid && ((DataTable)opr.ReturnObject).Rows.Count == 0 )
                                        {
                                            dataScheduleXTransportProvider.Add(SchedulerXTransportProvidersTd._SCHTP_REGDATE, DateTime.Now);
                                            dataScheduleXTransportProvider.Add(SchedulerXTransportProvidersTd._SCHTP_REGUSER, "ADMIN");
                                            dataScheduleXTransportProvider.Add(SchedulerXTransportProvidersTd._SCHTP_STATUS, "A");
                                            opr = SchedulerXTransportProviders.Insert(LocalInstance.ConnectionInfo, tran, dataScheduleXTransportProvider);
                                        }
                                    }
                                    else
                                    {
                                        dataScheduleXTransportProvider.Add(SchedulerXTransportProvidersTd._SCHTP_STATUS, "A");
                                        opr = SchedulerXTransportProviders.Update(LocalInstance.ConnectionInfo, tran, dataScheduleXTransportProvider);
                                    }
                                    // On failure the transaction is rolled back and the loop ends.
                                    // opr stays invalid, so the deactivation pass and the commit
                                    // are both skipped.
                                    if (!opr.IsValid)
                                    {
                                        tran.Rollback();
                                        break;
                                    }
                                    // Every optional field is removed after each item, so the next
                                    // item starts with only SCH_ID in the collection. result is
                                    // reset so the next item does not inherit this item's match.
                                    dataScheduleXTransportProvider.Remove(SchedulerXTransportProvidersTd._TP_ID);
                                    dataScheduleXTransportProvider.Remove(SchedulerXTransportProvidersTd._SCHTP_REGDATE);
                                    dataScheduleXTransportProvider.Remove(SchedulerXTransportProvidersTd._SCHTP_REGUSER);
                                    dataScheduleXTransportProvider.Remove(SchedulerXTransportProvidersTd._SCHTP_STATUS);
                                    result = 0;
                                }
                                result = 0;
                                // The deactivation pass runs only when the first pass ended valid.
                                // It compares decimal values rather than strings.
                                if (opr.IsValid)
                                foreach (DataRow dr in transportProviders.Rows)
                                {
                                    result = 0;
                                    tpId = Extensions.DBToDecimal(dr["TP_ID"]);
                                    foreach (ListItem item1 in lstSelected.Items)
                                    {
                                        if (Extensions.DBToDecimal(item1.Value) == tpId)
                                        {
                                            result = 1;
                                            break;
                                        }
                                    }
                                    if (result == 0)
                                    {
                                        // A stored provider that is missing from the selection is
                                        // updated to status "I". STATUS and TP_ID are removed
                                        // after every row, whether or not an update was made.
                                        dataScheduleXTransportProvider.Add(SchedulerXTransportProvidersTd._SCHTP_STATUS, "I");
                                        dataScheduleXTransportProvider.Add(SchedulerXTransportProvidersTd._TP_ID, tpId);
                                        opr = SchedulerXTransportProviders.Update(LocalInstance.ConnectionInfo, tran, dataScheduleXTransportProvider);
                                    }
                                    dataScheduleXTransportProvider.Remove(SchedulerXTransportProvidersTd._SCHTP_STATUS);
                                    dataScheduleXTransportProvider.Remove(SchedulerXTransportProvidersTd._TP_ID);
                                }
                            }
                        }
                        // Commits only when the last operation succeeded. PrepareToInsert then
                        // resets hidRowEditId to "0", so the next Start creates a new schedule
                        // rather than updating this one.
                        if (opr.IsValid)
                        {
                            tran.Commit();
                            if (hidRowEditId.Value == "0")
                                this.MasterPage.JavaScriptAlert(GetLocalResourceObject("InsertSucessfuly").ToString(), BaseMaster.JavaScriptAlertType.Success);
                            else
                                this.MasterPage.JavaScriptAlert(GetLocalResourceObject("UpdateSucessfuly").ToString(), BaseMaster.JavaScriptAlertType.Success);
                            PrepareToInsert();
                        }
                    }
                    else
                    {
                        // Reached when the scheduler insert or update itself failed; no provider
                        // links were written in this request.
                        this.MasterPage.JavaScriptAlert(opr.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception thrown inside the try block, including from the transaction
                    // calls, is shown to the user as an error alert.
                    this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Leaves the form for the schedule list page without saving.
            Response.Redirect("frmScheduleProcess_Lst.aspx");
        }
        /// <summary>
        /// The header loads on every request. The combos, the edit mode and the sync text load only
        /// on first load, because the controls keep their values across postbacks.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {                
                /// Carrega o Header Padrão da aplicação
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    /// Carrega dados do select List 
                    LoadComboType();
                    LoadComboStatus();
                    LoadEditMode();
                    // Display only; Interface_Start writes its own sync status and does not read
                    // this box.
                    txtSync.Text = Enumeration.GetDescription(TableDefinitions.SchedulerTd.SyncStatus.Waiting);

                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        ///  Carga da combo Tipo de Processo
        /// </summary>
        private void LoadComboType()
        {
            
            // The new DataTable is replaced by the ListCombo result. Items.Clear stops repeated
            // calls from duplicating entries. AppendDataBoundItems keeps the "-1" placeholder,
            // which is added before DataBind; without it, binding would discard the placeholder.
            DataTable div = new DataTable();
            ddlType.Items.Clear();
            ddlType.AppendDataBoundItems = true;
            ddlType.DataValueField = TableDefinitions.ScheduledProcessTd._SCHPRC_ID.Name;
            ddlType.DataTextField = TableDefinitions.ScheduledProcessTd._SCHPRC_DESC.Name;
            ddlType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            div = (DataTable)ScheduledProcess.ListCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlType.DataSource = div;
            ddlType.DataBind();
            
            
        }
        private void LoadComboStatus()
        {
            // The list offers exactly two values, "A" and "I", and these are written as
            // SCH_STATUS.
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListAtivo").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListInativo").ToString(), "I")); 
        }
        /// <summary>
        /// Appends active providers to lstAvailable, using the name as text and TP_ID as value. It
        /// does not clear the list first: PrepareToInsert clears before calling it, and
        /// PrepareToUpdate runs only on first load.
        /// </summary>
        private void FillLists()
        {
            DataTable div = new DataTable();
            div  = (DataTable) TransportProviders.ListNameOnCardActive(LocalInstance.ConnectionInfo).ReturnObject;
            if (div.Rows.Count > 0)
            {
                foreach (DataRow dr in div.Rows)
                {
                    lstAvailable.Items.Add(new ListItem(dr["TP_NAMEONCARD"].ToString(), dr["TP_ID"].ToString()));
                }
            }
        }
        /// <summary>
        /// A non-empty RowEditId query value selects edit mode and stores the id both in gRowEditId
        /// and in the hidden field. Otherwise the hidden field gets DBToDecimal(0) as text, which
        /// Interface_Start compares with "0".
        /// </summary>
        private void LoadEditMode()
        {
            Boolean isEditMode;
            if (Request.QueryString["RowEditId"] != null && !String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                isEditMode = true;
                ///valor só é destidado qdo estiver em modo de atualizaçãoo
                gRowEditId = Extensions.DBToDecimal(Request.QueryString["RowEditId"]);
                /// mantem o controle de que esta em modo de edição ou não. Mais do que isso
                /// mantem o controle do chave de edição do registro  => "CODIGO"
                hidRowEditId.Value = gRowEditId.ToString();
            }
            else
            {
                isEditMode = false;
                hidRowEditId.Value = Extensions.DBToDecimal(0).ToString();

            }
            /// monta a tela
            if (isEditMode)
                this.PrepareToUpdate();
            else
                this.PrepareToInsert();
        }       
        /// <summary>
        /// Also used after a successful save. It returns the form to insert mode, restores the type
        /// placeholder and status "A", and refills lstAvailable with every active provider.
        /// </summary>
        private void PrepareToInsert()
        {
            ddlType.SelectedValue = "-1";
            ddlStatus.SelectedValue = "A";
            lstSelected.Items.Clear();
            lstAvailable.Items.Clear();
            FillLists();
            hidRowEditId.Value = Extensions.DBToDecimal(0).ToString();
            
        }
        private void PrepareToUpdate()
        {
            // The available list is filled first, so providers already linked can then be removed
            // from it.
            FillLists();

            OperationResult opr = Scheduler.GetRow(LocalInstance.ConnectionInfo, gRowEditId);
            try
            {
                if (opr.IsValid)
                {
                    DataRow dr = (DataRow)opr.ReturnObject;
                    ddlType.SelectedValue = dr["SCHPRC_ID"].ToString();
                    // The WHENUSEVALDATE parameter text controls the date panel. The panel is
                    // shown when that text contains the selected type's display text, ignoring
                    // case.
                    OperationResult paramResult = Select.SystemParameter("EODSYSTEM", "WHENUSEVALDATE", LocalInstance.ConnectionInfo);
                    try
                    {
                        if (paramResult.ReturnObject.ToString().ToUpper().Contains(ddlType.SelectedItem.Text.ToUpper()))
                        {
                            divValDate.Visible = true;
                            if (dr["SCH_PARAMETERSLIST"].ToString().Contains("VALDATE"))
                            {
                                // Splits on "VALDATE", takes the part after it, and strips "=" and
                                // ";". Characters 0-3 of the rest become the year, 4-5 the month
                                // and 6-7 the day, matching the digit string written by
                                // Interface_Start.
                                int year = Convert.ToInt16(System.Text.RegularExpressions.Regex.Split(dr["SCH_PARAMETERSLIST"].ToString(), "VALDATE")[1].ToString().Replace("=", "").Replace(";", "").Substring(0, 4));
                                int month = Convert.ToInt16(System.Text.RegularExpressions.Regex.Split(dr["SCH_PARAMETERSLIST"].ToString(), "VALDATE")[1].ToString().Replace("=", "").Replace(";", "").Substring(4, 2));
                                int day = Convert.ToInt16(System.Text.RegularExpressions.Regex.Split(dr["SCH_PARAMETERSLIST"].ToString(), "VALDATE")[1].ToString().Replace("=", "").Replace(";", "").Substring(6, 2));
                                DateTime dt = new DateTime(year ,month, day);                                                                
                                txtValDate.Text = dt.ToShortDateString();
                            }
                        }
                    }
                    catch (Exception )
                    {
                    }
                    ddlStatus.SelectedValue = dr["SCH_STATUS"].ToString();
                    txtObs.Text = dr["SCH_COMMENT"].ToString();
                    // Only links with status "A" are shown as selected. This read uses the
                    // connection info, not a transaction.
                    DataFieldCollection divergence = new DataFieldCollection();
                    divergence.Add(TableDefinitions.SchedulerXTransportProvidersTd._SCH_ID, gRowEditId);
                    divergence.Add(TableDefinitions.SchedulerXTransportProvidersTd._SCHTP_STATUS, "A");
                    opr = SchedulerXTransportProviders.List(LocalInstance.ConnectionInfo, divergence);
                    if (opr.IsValid)
                    {
                        DataTable transportProvider = (DataTable)opr.ReturnObject;
                        lstSelected.Items.Clear();
                        if (transportProvider.Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in transportProvider.Rows)
                            {
                                ListItem item = new ListItem(dr1["TP_NAMEONCARD"].ToString(), dr1["TP_ID"].ToString());
                                lstSelected.Items.Add(item);
                                // ListItem equality compares both Text and Value, so this new item
                                // removes the matching entry from lstAvailable even though it is a
                                // different object.
                                lstAvailable.Items.Remove(item);
                            }
                        }
                    }
                    // A non-null ESCH_ID locks the form: type, status, the move buttons, the
                    // comment box and Start are all disabled. Otherwise they are all enabled.
                    if (dr["ESCH_ID"] != System.DBNull.Value)
                    {
                        ddlType.Enabled = false;
                        ddlStatus.Enabled = false;
                        btnInsOne.Disabled = true;
                        btnInsAll.Disabled = true;
                        btnRemoveAll.Disabled = true;
                        btnRemoveOne.Disabled = true;
                        txtObs.Enabled = false;
                        btnStart.Enabled = false;
                    }
                    else
                    {
                        ddlType.Enabled = true;
                        ddlStatus.Enabled = true;
                        btnInsOne.Disabled = false;
                        btnInsAll.Disabled = false;
                        btnRemoveAll.Disabled = false;
                        btnRemoveOne.Disabled = false;
                        txtObs.Enabled = true;
                        btnStart.Enabled = true;
                    }
                }
            }
            catch (Exception exc)
            {
                opr.OperationException = new SerializableException(exc);
            }
        }

        /// <summary>
        /// Recomputes date panel visibility when the type changes. If the parameter lookup returns
        /// a null ReturnObject, the panel keeps its current visibility.
        /// </summary>
        protected void ddlType_SelectedIndexChanged(object sender, EventArgs e)
        {
            OperationResult paramResult = Select.SystemParameter("EODSYSTEM", "WHENUSEVALDATE", LocalInstance.ConnectionInfo);
            if (paramResult.ReturnObject != null)
            {
                if (paramResult.ReturnObject.ToString().ToUpper().Contains(ddlType.SelectedItem.Text.ToUpper()))
                {
                    divValDate.Visible = true;
                }
                else
                {
                    divValDate.Visible = false;
                }
            }

        }
    }
}
