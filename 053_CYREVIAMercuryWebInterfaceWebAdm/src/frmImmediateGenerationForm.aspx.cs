/*
 * Backs a page that creates or edits an immediate scheduler entry and links it to a chosen set of
 * transport providers. On first load it fills the process-type and status combos and the
 * available-provider list, and, when a RowEditId query value is given, loads the stored schedule,
 * its active provider links and any VALDATE parameter into the form. Four buttons move items
 * between the two list boxes. Start validates the form, then in one database transaction saves the
 * schedule row and inserts, reactivates or deactivates link rows to match the selected list. The
 * hidden field hidRowEditId carries the edited id across postbacks, with "0" meaning insert mode.
 */
using System;
using System.Globalization;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.EOD;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmImmediateGenerationForm : BaseSeltefenPage
    {

        #region Atributos
        /// <summary>
        /// Set only by LoadEditMode on the first request; a new page instance is built for each
        /// postback, so here it stays 0, and postback code reads hidRowEditId instead.
        /// </summary>
        private decimal gRowEditId;
        #endregion Atributos

        #region Eventos

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included; the first-load work is guarded inside
            // Interface_LoadPage.
            Interface_LoadPage();
        }

        protected void btnInsOne_Click(object sender, EventArgs e)
        {
            // With nothing selected the click only clears the selections below.
            if (lstAvailable.SelectedItem != null)
            {
                // The same ListItem object is moved and keeps its Selected flag, so both
                // selections are reset afterwards to leave no item highlighted in its new list.
                lstSelected.Items.Add(lstAvailable.SelectedItem);
                lstAvailable.Items.Remove(lstAvailable.SelectedItem);
            }

            lstSelected.SelectedIndex = -1;
            lstAvailable.SelectedIndex = -1;
        }

        protected void btnInsAll_Click(object sender, EventArgs e)
        {
            // Every item is copied before the source is cleared, because removing items while
            // enumerating the collection would break the loop.
            foreach (ListItem li in lstAvailable.Items)
            {
                lstSelected.Items.Add(li);
            }
            lstAvailable.Items.Clear();
        }

        protected void btnRemoveOne_Click(object sender, EventArgs e)
        {
            if (lstSelected.SelectedItem != null)
            {
                // Mirror of btnInsOne_Click: the selected item goes back to the available list and
                // both selections are cleared.
                lstAvailable.Items.Add(lstSelected.SelectedItem);
                lstSelected.Items.Remove(lstSelected.SelectedItem);
            }

            lstSelected.SelectedIndex = -1;
            lstAvailable.SelectedIndex = -1;
        }

        protected void btnRemoveAll_Click(object sender, EventArgs e)
        {
            // Mirror of btnInsAll_Click: copy everything back first, then clear, so the loop never
            // enumerates a collection it is changing.
            foreach (ListItem li in lstSelected.Items)
            {
                lstAvailable.Items.Add(li);
            }

            lstSelected.Items.Clear();
        }

        protected void btnStart_Click(object sender, EventArgs e)
        {
            Interface_Start();
        }

        /// <summary>
        /// Runs every check instead of stopping at the first, so several warning alerts can be
        /// queued in one postback; returns false if any check fails.
        /// </summary>
        private bool ValidateFields()
        {
            bool isValid = true;

            // "-1" is the placeholder item that LoadComboType puts first in the type combo.
            if (ddlType.SelectedValue == "-1")
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("InvalidType").ToString(), BaseMaster.JavaScriptAlertType.Warning);
                isValid = false;
            }

            if (lstSelected.Items.Count == 0)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("InvalidItens").ToString(), BaseMaster.JavaScriptAlertType.Warning);
                isValid = false;
            }

            // The date is required only while divValDate is shown, which depends on the selected
            // type (see ddlType_SelectedIndexChanged).
            if ((divValDate.Visible) && (this.txtValDate.Text.ToString() == String.Empty))
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("Required_ValDate").ToString(), BaseMaster.JavaScriptAlertType.Warning);
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Saves the schedule and its provider links. A schedule-save failure is shown as a
        /// warning; a thrown exception is shown by its message. Success alerts and the form reset
        /// happen only after a valid final result and Commit.
        /// </summary>
        private void Interface_Start()
        {
            // columns describes the schedule row; columns2 is reused for every link-row call, with
            // fields added and removed per provider.
            DataFieldCollection columns = new DataFieldCollection();
            DataFieldCollection columns2 = new DataFieldCollection();

            OperationResult OR = new OperationResult();

            if (ValidateFields())
            {
                columns.Add(TableDefinitions.SchedulerTd._SCHPRC_ID, Extensions.DBToDecimal(ddlType.SelectedValue));
                // Fixed value for the scheduler type field; the row has no schedule time or
                // schedule days.
                columns.Add(TableDefinitions.SchedulerTd._SCHT_ID, 5);
                columns.Add(TableDefinitions.SchedulerTd._SCH_SCHEDULETIME, null);
                columns.Add(TableDefinitions.SchedulerTd._SCH_SYNCSTATUS, "W");
                columns.Add(TableDefinitions.SchedulerTd._SCH_STATUS, ddlStatus.SelectedValue);
                columns.Add(TableDefinitions.SchedulerTd._SCH_COMMENT, txtObs.Text);
                columns.Add(TableDefinitions.SchedulerTd._SCH_REGDATE, DateTime.Now);
                columns.Add(TableDefinitions.SchedulerTd._SCH_REGUSER, "ADMIN");
                columns.Add(TableDefinitions.SchedulerTd._SCH_SCHEDULEDAYS, null);

                // Any non-empty date text is stored as "VALDATE=<digits>;" in the parameters list,
                // even while the date box is hidden; PrepareToUpdate reads the digits back as four
                // of year, two of month and two of day.
                if (this.txtValDate.Text.ToString() != String.Empty)
                    columns.Add(TableDefinitions.SchedulerTd._SCH_PARAMETERSLIST, "VALDATE=" + DateTime.ParseExact(this.txtValDate.Text.ToString(), "dd/mm/yyyy", CultureInfo.InvariantCulture).ToString("yyyymmdd").ToString().Replace("/", "") + ";");

                // The id column is added only in edit mode, so an insert lets the save call
                // produce the id.
                if (hidRowEditId.Value != "0")
                    columns.Add(TableDefinitions.SchedulerTd._SCH_ID, Extensions.DBToDecimal(hidRowEditId.Value));

                try
                {
                    // One transaction is shared by the schedule save and every link-row call
                    // below, so they are committed together.
                    Transaction transaction = new Transaction(Instance.CreateDatabase(LocalInstance.ConnectionInfo));

                    if (hidRowEditId.Value == "0")
                        OR = WebAdminExternalInterfaces.Scheduler.SaveRegisterImmediate(LocalInstance.ConnectionInfo, columns, transaction, System.Configuration.ConfigurationManager.AppSettings["PrefixScheduleName"].ToString());
                    else
                        OR = WebAdminExternalInterfaces.Scheduler.UpdateImmediate(LocalInstance.ConnectionInfo, transaction, columns);

                    if (OR.IsValid)
                    {
                        // In both modes the id used for the link rows is read from the save call's
                        // return object.
                        decimal idSchedule = Extensions.DBToDecimal(OR.ReturnObject);

                        if (hidRowEditId.Value == "0")
                        {
                            // Fields shared by every new link row are set once; only TP_ID changes
                            // per provider.
                            columns2.Add(TableDefinitions.SchedulerXTransportProvidersTd._SCH_ID, idSchedule);
                            columns2.Add(TableDefinitions.SchedulerXTransportProvidersTd._SCHTP_REGDATE, DateTime.Now);
                            columns2.Add(TableDefinitions.SchedulerXTransportProvidersTd._SCHTP_REGUSER, "ADMIN");
                            columns2.Add(TableDefinitions.SchedulerXTransportProvidersTd._SCHTP_STATUS, "A");

                            foreach (ListItem li in lstSelected.Items)
                            {
                                // TP_ID is added for this provider and removed after a successful
                                // insert, so the next pass can add it again. On a failed insert
                                // the loop stops with OR invalid, which skips the commit below.
                                columns2.Add(TableDefinitions.SchedulerXTransportProvidersTd._TP_ID, li.Value);
                                OR = WebAdminExternalInterfaces.SchedulerXTransportProviders.Insert(LocalInstance.ConnectionInfo, transaction, columns2);

                                if (OR.IsValid)
                                {
                                    columns2.Remove(TableDefinitions.SchedulerXTransportProvidersTd._TP_ID);
                                }
                                else
                                {
                                    ((BaseMaster)MasterPage).JavaScriptAlert(OR.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Warning);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            bool exist = false;

                            // Only the schedule id is set, so this List returns every existing
                            // link row for the schedule, active or inactive.
                            columns2.Add(TableDefinitions.SchedulerXTransportProvidersTd._SCH_ID, idSchedule);

                            OR = WebAdminExternalInterfaces.SchedulerXTransportProviders.List(transaction, columns2);

                            if (OR.IsValid)
                            {
                                exist = false;
                                DataTable dt = (DataTable)OR.ReturnObject;

                                //update or insert
                                foreach (ListItem li in lstSelected.Items)
                                {
                                    // Compared as text with the row's TP_ID after converting the
                                    // list value to decimal.
                                    decimal recordTPId = Extensions.DBToDecimal(li.Value);

                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        if (dr["TP_ID"].ToString() == recordTPId.ToString())
                                        {
                                            exist = true;
                                            break;
                                        }
                                    }

                                    // With both SCH_ID and TP_ID set, the collection now
                                    // identifies one link row for the List, Insert or Update
                                    // below.
                                    columns2.Add(TableDefinitions.SchedulerXTransportProvidersTd._TP_ID, li.Value);

                                    if (!exist)
                                    {
                                        // Checks again inside the transaction and inserts only
                                        // when no row exists for this pair; if one is found,
                                        // nothing is written and OR stays valid.
                                        OR = WebAdminExternalInterfaces.SchedulerXTransportProviders.List(transaction, columns2);

                                        if (OR.IsValid && ((DataTable)OR.ReturnObject).Rows.Count == 0)
                                        {
                                            columns2.Add(TableDefinitions.SchedulerXTransportProvidersTd._SCHTP_REGDATE, DateTime.Now);
                                            columns2.Add(TableDefinitions.SchedulerXTransportProvidersTd._SCHTP_REGUSER, "ADMIN");
                                            columns2.Add(TableDefinitions.SchedulerXTransportProvidersTd._SCHTP_STATUS, "A");

                                            OR = WebAdminExternalInterfaces.SchedulerXTransportProviders.Insert(LocalInstance.ConnectionInfo, transaction, columns2);
                                        }
                                    }
                                    else
                                    {
                                        // An existing link, possibly inactive, is updated back to
                                        // status "A".
                                        columns2.Add(TableDefinitions.SchedulerXTransportProvidersTd._SCHTP_STATUS, "A");

                                        OR = WebAdminExternalInterfaces.SchedulerXTransportProviders.Update(LocalInstance.ConnectionInfo, transaction, columns2);
                                    }

                                    if (!OR.IsValid)
                                    {
                                        // The first failed link write rolls back the whole
                                        // transaction and ends the loop; OR stays invalid, so the
                                        // commit below is skipped.
                                        transaction.Rollback();
                                        break;
                                    }
                                    else
                                    {
                                        // Removes the per-provider fields so columns2 holds only
                                        // SCH_ID again; Remove is called even for fields this pass
                                        // did not add.
                                        columns2.Remove(TableDefinitions.SchedulerXTransportProvidersTd._TP_ID);
                                        columns2.Remove(TableDefinitions.SchedulerXTransportProvidersTd._SCHTP_REGDATE);
                                        columns2.Remove(TableDefinitions.SchedulerXTransportProvidersTd._SCHTP_REGUSER);
                                        columns2.Remove(TableDefinitions.SchedulerXTransportProvidersTd._SCHTP_STATUS);
                                        exist = false;
                                    }
                                }

                                //delete, because doesn't exist in selected itens
                                exist = false;

                                // Second pass: every stored link whose provider is no longer
                                // selected gets status "I" instead of being deleted.
                                if (OR.IsValid)
                                foreach (DataRow dr in dt.Rows)
                                {
                                    // Reset for each stored row, so a match found for one row
                                    // cannot carry over to the next.
                                    exist = false;
                                    decimal TPID = Extensions.DBToDecimal(dr["TP_ID"]);

                                    //validate if the transport provider is in selected itens.
                                    foreach (ListItem li in lstSelected.Items)
                                    {
                                        if (Extensions.DBToDecimal(li.Value) == TPID)
                                        {
                                            exist = true;
                                            break;
                                        }
                                    }

                                    if (!exist)
                                    {
                                        columns2.Add(TableDefinitions.SchedulerXTransportProvidersTd._SCHTP_STATUS, "I");
                                        columns2.Add(TableDefinitions.SchedulerXTransportProvidersTd._TP_ID, TPID);
                                        OR = WebAdminExternalInterfaces.SchedulerXTransportProviders.Update(LocalInstance.ConnectionInfo, transaction, columns2);
                                    }

                                    // Cleared after each row, whether or not an update ran, so
                                    // only SCH_ID carries into the next row.
                                    columns2.Remove(TableDefinitions.SchedulerXTransportProvidersTd._SCHTP_STATUS);
                                    columns2.Remove(TableDefinitions.SchedulerXTransportProvidersTd._TP_ID);
                                }
                            }
                        }

                        // Reached with the result of the last call made, in either mode.
                        if (OR.IsValid)
                        {
                            transaction.Commit();

                            if (hidRowEditId.Value == "0")
                                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("InsertSucessfuly").ToString(), BaseMaster.JavaScriptAlertType.Success);
                            else
                                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("UpdateSucessfuly").ToString(), BaseMaster.JavaScriptAlertType.Success);

                            // After a successful save the form returns to insert mode, with the
                            // hidden id back to "0", so a further Start creates a new schedule.
                            PrepareToInsert();
                        }
                    }
                    else
                        ((BaseMaster)MasterPage).JavaScriptAlert(OR.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Warning);
                }
                catch (Exception ex)
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
                }
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Returns to the scheduled-process list page without saving.
            Response.Redirect("frmScheduleProcess_Lst.aspx");
        }
        #endregion Eventos

        #region Metodos

        private void Interface_LoadPage()
        {
            try
            {
                // The header is loaded on every request; the combos and lists are filled only on
                // the first, because view state restores them on postback.
                LoadHeader();

                if (!Page.IsPostBack)
                {
                    //Carrega Combo Profile
                    this.LoadComboType();

                    //Carrega Combo Status
                    this.LoadComboStatus();

                    // Must run after both combos are filled, because PrepareToUpdate sets their
                    // SelectedValue from the stored row.
                    this.LoadEditMode();

                    //coloca o status para aguardando envio
                    txtSync.Text = Framework.Text.Enumeration.GetDescription(TableDefinitions.SchedulerTd.SyncStatus.Waitingsend);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }

        private void LoadComboType()
        {
            this.ddlType.Items.Clear();
            // Keeps the "-1" placeholder added below when DataBind appends the process rows, so
            // the placeholder stays first.
            this.ddlType.AppendDataBoundItems = true;
            this.ddlType.DataValueField = TableDefinitions.ScheduledProcessTd._SCHPRC_ID.Name;
            this.ddlType.DataTextField = TableDefinitions.ScheduledProcessTd._SCHPRC_DESC.Name;
            this.ddlType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            // The combo shows each process description and uses its SCHPRC_ID as the value saved
            // on the schedule.
            this.ddlType.DataSource = (DataTable)WebAdminExternalInterfaces.ScheduledProcess.ListCombo(LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlType.DataBind();
        }

        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            // Values "A" and "I" match the status codes the save code writes.
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListAtivo").ToString(), "A"));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListInativo").ToString(), "I"));
        }

        private void FillLists()
        {
            DataTable dt = new DataTable();

            // Each provider is listed with its TP_NAMEONCARD as text and TP_ID as value; the value
            // is what the save code stores as TP_ID.
            dt = (DataTable)TransportProviders.ListNameOnCardActive(LocalInstance.ConnectionInfo).ReturnObject;

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    lstAvailable.Items.Add(new ListItem(dr["TP_NAMEONCARD"].ToString(), dr["TP_ID"].ToString()));
                }
            }
        }

        private void LoadEditMode()
        {
            bool EditMode;

            // A missing or empty RowEditId means insert mode.
            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                EditMode = false;
                // A default decimal prints as "0", the value the save code treats as insert mode.
                hidRowEditId.Value = new decimal().ToString();
            }
            else
            {
                EditMode = true;
                // The query value is converted to decimal and also written to the hidden field, so
                // the id survives postbacks, unlike gRowEditId.
                gRowEditId = Extensions.DBToDecimal(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (EditMode)
            {
                PrepareToUpdate();
            }
            else
            {
                PrepareToInsert();
            }
        }

        private void PrepareToInsert()
        {
            // Selects the "-1" placeholder type and the active status, then refills the available
            // list from the database with nothing selected.
            ddlType.SelectedValue = "-1";
            ddlStatus.SelectedValue = "A";
            lstSelected.Items.Clear();
            lstAvailable.Items.Clear();
            FillLists();
            hidRowEditId.Value = new decimal(0).ToString();
        }

        private void PrepareToUpdate()
        {
            // Fills the available list first so the active linked providers can be moved out of it
            // further down.
            FillLists();

            OperationResult OR = WebAdminExternalInterfaces.Scheduler.GetRow(LocalInstance.ConnectionInfo, gRowEditId);

            try
            {
                if (OR.IsValid)
                {
                    DataRow drScheduler = (DataRow)OR.ReturnObject;

                    ddlType.SelectedValue = drScheduler["SCHPRC_ID"].ToString();

                    // Reads the system parameter whose text lists the type names that use a value
                    // date.
                    OperationResult OR3 = Select.SystemParameter("EODSYSTEM", "WHENUSEVALDATE", LocalInstance.ConnectionInfo);

                    #region [IsVisible ValDate]

                    try
                    {
                        // A match is a case-insensitive substring test of the parameter text
                        // against the selected type's display text. A null parameter value throws
                        // here and is caught by the empty handler below.
                        if (OR3.ReturnObject.ToString().ToUpper().Contains(ddlType.SelectedItem.Text.ToUpper()))
                        {
                            divValDate.Visible = true;

                            if (drScheduler["SCH_PARAMETERSLIST"].ToString().Contains("VALDATE"))
                            {
                                // Takes the text after the first "VALDATE", strips "=" and ";",
                                // and reads the first four characters as the year; the next two
                                // lines read characters 4-5 as month and 6-7 as day. A short or
                                // non-numeric value throws, and the empty catch leaves the date
                                // box unchanged.
                                int iYear = Convert.ToInt16(System.Text.RegularExpressions.Regex.Split(drScheduler["SCH_PARAMETERSLIST"].ToString(), "VALDATE")[1].ToString().Replace("=", "").Replace(";", "").Substring(0, 4));
                                int iMonth = Convert.ToInt16(System.Text.RegularExpressions.Regex.Split(drScheduler["SCH_PARAMETERSLIST"].ToString(), "VALDATE")[1].ToString().Replace("=", "").Replace(";", "").Substring(4, 2));
                                int iDay = Convert.ToInt16(System.Text.RegularExpressions.Regex.Split(drScheduler["SCH_PARAMETERSLIST"].ToString(), "VALDATE")[1].ToString().Replace("=", "").Replace(";", "").Substring(6, 2));
                                DateTime dtDateTime = new DateTime(iYear, iMonth, iDay);

                                // The rebuilt date is shown in the server's short date format.
                                txtValDate.Text = dtDateTime.ToShortDateString();
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //Não faz nada
                    }

                    #endregion [IsVisible ValDate]

                    ddlStatus.SelectedValue = drScheduler["SCH_STATUS"].ToString();

                    txtObs.Text = drScheduler["SCH_COMMENT"].ToString();

                    DataFieldCollection columns = new DataFieldCollection();

                    columns.Add(TableDefinitions.SchedulerXTransportProvidersTd._SCH_ID, gRowEditId);
                    // Only active links are loaded, so inactive providers stay in the available
                    // list.
                    columns.Add(TableDefinitions.SchedulerXTransportProvidersTd._SCHTP_STATUS, "A");

                    OR = WebAdminExternalInterfaces.SchedulerXTransportProviders.List(LocalInstance.ConnectionInfo, columns);

                    if (OR.IsValid)
                    {
                        DataTable dt = (DataTable)OR.ReturnObject;

                        lstSelected.Items.Clear();

                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                // The new ListItem has the same text and value as the one in the
                                // available list; ListItem equality compares both, so the Remove
                                // below drops the matching entry.
                                ListItem li = new ListItem(dr["TP_NAMEONCARD"].ToString(), dr["TP_ID"].ToString());
                                lstSelected.Items.Add(li);
                                lstAvailable.Items.Remove(li);
                            }
                        }
                    }

                    // When the stored row has an ESCH_ID, type, status, list moves, comment and
                    // Start are all disabled; otherwise they are re-enabled.
                    if (drScheduler["ESCH_ID"] != DBNull.Value)
                    {
                        //retira permissão de edição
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
            catch (Exception ex)
            {
                // Any exception after the first load is stored on the result object and the method
                // ends, leaving controls as already set.
                OR.OperationException = new SerializableException(ex);
            }
        }

        protected void ddlType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reads the same value-date parameter as PrepareToUpdate to decide whether the date
            // box is shown for the newly selected type.
            OperationResult OR3 = Select.SystemParameter("EODSYSTEM", "WHENUSEVALDATE", LocalInstance.ConnectionInfo);

            // When the parameter value is null, the date box keeps its current visibility.
            if (OR3.ReturnObject != null)
            {
                if (OR3.ReturnObject.ToString().ToUpper().Contains(this.ddlType.SelectedItem.Text.ToUpper()))
                {
                    divValDate.Visible = true;
                    // The date box is shown when the selected type's text appears, ignoring case,
                    // in the parameter value; for any other type it is hidden.
                    return;
                }
                else
                {
                    divValDate.Visible = false;
                }
            }
        }

        #endregion Metodos
    }
}
