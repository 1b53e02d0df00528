/*
 * Manages the schedule-hour entries of one transport provider store, whose id comes from the
 * TPS_ID query-string parameter, through a paged grid and a date-and-group form. On the first
 * request Page_Load sets up the page, fills the group combo and binds the grid. After that, the
 * buttons, the grid row commands and the paging control's PopulateSource callback drive the page.
 * The hidden field hidTsHdId carries state between requests: empty means the form inserts, a value
 * means it edits that entry. Interface_ClearFields and the EditRow command switch between the two
 * button sets. Saving and deleting both reload the current grid page afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Globalization;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class TransportProviderStoreScheduleHoursDaysForm : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        /// <summary>
        /// Id of the entry being edited, set by the EditRow command; empty puts
        /// Interface_SaveRegister into insert mode.
        /// </summary>
        protected HiddenField hidTsHdId;
        /// <summary>
        /// Store id copied from the query string when the list loads, used by btnBack to return to
        /// the store form.
        /// </summary>
        protected HiddenField hidTpsId;
        protected Literal litTpsHoursDaysDate;
        protected TextBox txtTpsHoursDaysDate;
        protected Label lblTpsHoursDaysDate_Rqd;
        protected HtmlGenericControl pTpsHoursDaysDate;
        protected Literal litScheduledHoursGroup;
        protected DropDownList ddlScheduledHoursGroup;
        protected HtmlGenericControl pScheduledHoursGroup;
        protected Button btnInsert;
        protected Button btnBack;
        /// <summary>
        /// Update button, visible only in edit mode together with btnCancel, while btnInsert and
        /// btnBack are hidden.
        /// </summary>
        protected Button btnUpate;
        protected Button btnCancel;
        protected GridView grdTpsScheduleHoursDays;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        /// <summary>
        /// Private procedure to load the ScheduledHoursGroup combo.
        /// </summary>
        private void LoadComboScheduleHoursGroup()
        {
            // Clearing first and then appending data-bound items keeps a single "-1" placeholder
            // ahead of the group rows on each reload.
            ddlScheduledHoursGroup.Items.Clear();
            ddlScheduledHoursGroup.AppendDataBoundItems = true;
            ddlScheduledHoursGroup.DataTextField = ScheduledHoursGroupTd._SHOG_DESC.Name;
            ddlScheduledHoursGroup.DataValueField = ScheduledHoursGroupTd._SHOG_ID.Name;
            ddlScheduledHoursGroup.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlScheduledHoursGroup.DataSource = (DataTable)ScheduledHoursGroup.List(LocalInstance.ConnectionInfo).ReturnObject;
            ddlScheduledHoursGroup.DataBind();
        }        
        
        /// <summary>
        /// Private procedure to load the list.
        /// </summary>
        private void Interface_LoadTpsScheduleHoursDays()
        {
            // Reloads whichever page the paging control currently shows, so after a save or delete
            // the user stays on that page.
            this.Interface_LoadTpsScheduleHoursDays(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Private procedure to load the list.
        /// </summary>
        private void Interface_LoadTpsScheduleHoursDays(int pPage)
        {
            OperationResult opResult = new OperationResult();
            DataFieldCollection tpsScheduleHoursDays = new DataFieldCollection();
            Data tpsScheduleHoursDaysList;

            // Without a store id in the query string nothing is bound and only the not-found alert
            // is shown.
            if (!String.IsNullOrEmpty(Request.QueryString[TpsScheduleHoursDaysTd._TPS_ID.Name]))
            {
                if (Request.QueryString[TpsScheduleHoursDaysTd._TPS_ID.Name] != null)
                    hidTpsId.Value = Request.QueryString[TpsScheduleHoursDaysTd._TPS_ID.Name].ToString();

                // The store id is the only filter, so the grid shows this store's entries alone.
                tpsScheduleHoursDays.Add(TpsScheduleHoursDaysTd._TPS_ID, Request.QueryString[TpsScheduleHoursDaysTd._TPS_ID.Name].DBToDecimal());

                // Requests page pPage, sized by the PageSize setting converted to int.
                opResult = TpsScheduleHoursDays.List(LocalInstance.ConnectionInfo, tpsScheduleHoursDays, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                if (opResult.IsValid)
                {
                    tpsScheduleHoursDaysList = (Data)opResult.ReturnObject;
                    grdTpsScheduleHoursDays.DataSource = tpsScheduleHoursDaysList.dataTable;
                    grdTpsScheduleHoursDays.DataBind();
                    Wuc_Paginacao1.Paging(tpsScheduleHoursDaysList.paging);
                    // A successful load sets the insert-mode buttons, whatever mode the form was
                    // in.
                    btnInsert.Visible = true;
                    btnBack.Visible = true;
                    btnUpate.Visible = false;
                    btnCancel.Visible = false;
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(opResult.GetErrorMessages(), TypeAlert.OK);
                }
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("TransportProviderStoreNotFound").ToString(), TypeAlert.OK);
            }
        }

        /// <summary>
        /// Private procedure to Page Settings
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // Scripts and page flags are registered on every request, postbacks included; the
                // combo and grid are filled only on the first request, and later reloads come from
                // the event handlers.
                this.MasterPage.AddJavaScript("Pages/TransportProvider/TpsScheduleHoursDays.js");
                this.HasCalendar = true;
                this.HasMaskedInput = true;
                this.HasGrid = true;
                this.LoadHeader();
                this.MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                if (!Page.IsPostBack)
                {
                    this.LoadComboScheduleHoursGroup();
                    Interface_LoadTpsScheduleHoursDays();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, TypeAlert.OK);
            }
        }

        /// <summary>
        /// Private procedure to clear fields.
        /// </summary>
        private void Interface_ClearFields()
        {
            // Returns the form to insert mode: the id and date are emptied and the group is reset
            // to the "-1" placeholder.
            hidTsHdId.Value = string.Empty;
            txtTpsHoursDaysDate.Text = string.Empty;
            ddlScheduledHoursGroup.SelectedValue = "-1";
            btnInsert.Visible = true;
            btnBack.Visible = true;
            btnUpate.Visible = false;
            btnCancel.Visible = false;
        }

        /// <summary>
        /// Private procedure to save data.
        /// </summary>
        private void Interface_SaveRegister()
        {
            decimal tpsId = 0;
            OperationResult opResult = new OperationResult();
            // Dates typed in the form are parsed with the UICulture setting, both for the lookup
            // and for the saved value.
            CultureInfo cultureDataBase = new CultureInfo(LocalInstance.ValidatedSettings.UICulture);
            DataFieldCollection updateFields = new DataFieldCollection();
            DataFieldCollection whereFields = new DataFieldCollection();

            try
            {
                if (!String.IsNullOrEmpty(Request.QueryString[TpsScheduleHoursDaysTd._TPS_ID.Name]))
                {
                    tpsId = Request.QueryString[TpsScheduleHoursDaysTd._TPS_ID.Name].DBToDecimal();

                    // A non-empty hidTsHdId means an edit started by the EditRow command, so that
                    // entry's id is sent with the save.
                    if (!String.IsNullOrEmpty(hidTsHdId.Value))
                        updateFields.Add(TpsScheduleHoursDaysTd._TSHD_ID, (decimal)hidTsHdId.Value.DBToDecimal());
                    else
                    {
                        // For an insert, the code first looks for an entry with the same store,
                        // date and group.
                        whereFields.Add(TpsScheduleHoursDaysTd._TPS_ID, tpsId);
                        // Unlike the later parse, a date that fails here is not caught locally and
                        // ends in the outer catch's alert.
                        whereFields.Add(TpsScheduleHoursDaysTd._TSHD_DATE, Convert.ToDateTime(txtTpsHoursDaysDate.Text, cultureDataBase));
                        whereFields.Add(TpsScheduleHoursDaysTd._SHOG_ID, ddlScheduledHoursGroup.SelectedValue);

                        TpsScheduleHoursDays scheduleWasDeleted = TpsScheduleHoursDays.ReturnRegisterExists(whereFields, LocalInstance.ConnectionInfo);

                        // A match whose status is not "A" has its id carried into updateFields,
                        // just as an edit would, and the status is set back to "A" below.
                        if (whereFields != null && scheduleWasDeleted.Tshd_id != 0 && scheduleWasDeleted.Tshd_status != "A")
                            updateFields.Add(TpsScheduleHoursDaysTd._TSHD_ID, (decimal)scheduleWasDeleted.Tshd_id);
                    }
                    
                    updateFields.Add(TpsScheduleHoursDaysTd._TPS_ID, tpsId);
                    updateFields.Add(TpsScheduleHoursDaysTd._SHOG_ID, ddlScheduledHoursGroup.SelectedValue);

                    // A date that fails to parse is recorded as an invalid field on opResult
                    // instead of throwing; the IsValid checks below then decide whether to save.
                    try
                    {
                        updateFields.Add(TpsScheduleHoursDaysTd._TSHD_DATE, Convert.ToDateTime(txtTpsHoursDaysDate.Text, cultureDataBase));
                    }
                    catch (Exception)
                    {
                        opResult.InvalidField(TpsScheduleHoursDaysTd._TSHD_DATE.Name, "Invalid", TpsScheduleHoursDaysTd._TSHD_DATE.ToString());
                    }

                    if (opResult.IsValid)
                    {
                        // Every save stamps status "A", the current time and the session user's
                        // TruncName.
                        updateFields.Add(TpsScheduleHoursDaysTd._TSHD_STATUS, "A");
                        updateFields.Add(TpsScheduleHoursDaysTd._TSHD_REGDATE, DateTime.Now);
                        updateFields.Add(TpsScheduleHoursDaysTd._TSHD_REGUSER, base.SessionUser.TruncName);

                        opResult = TpsScheduleHoursDays.SaveRegister(updateFields, LocalInstance.ConnectionInfo);
                    }

                    // On success the alert keeps the user on the page, the form returns to insert
                    // mode and the current grid page is reloaded.
                    if (opResult.IsValid)
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(opResult.GetOperationMessages(), TypeAlert.STAY_ON_THE_POST);
                        Interface_ClearFields();
                        Interface_LoadTpsScheduleHoursDays();
                    }
                    else
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(opResult.GetErrorMessages(), TypeAlert.OK);
                    }
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("TransportProviderStoreNotFound").ToString(), TypeAlert.OK);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, TypeAlert.OK);
            }
        }

        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Page_Load method.
        /// </summary>    
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// btnInsert_Click method.
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Uses hidTpsId, which is filled only when the list loaded with a store id.
            Response.Redirect("TransportProviderStoreForm.aspx?RowEditId=" + hidTpsId.Value);
        }

        /// <summary>
        /// btnUpdate_Click method.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }


        /// <summary>
        /// btnCancel_Click method.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Interface_ClearFields();
        }

        /// <summary>
        /// grdTpsScheduleHoursDays RowCommand method.
        /// </summary>
        protected void grdTpsScheduleHoursDays_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string[] dataRow;
            decimal tpsSchHoursDaysId;
            OperationResult opResult;
            DataFieldCollection tpsScheduleHoursDays;

            if (e.CommandName == "EditRow")
            {
                // The EditRow argument holds id, date and group id separated by ";", for example
                // "12;<date>;3" splits into three parts. Any other part count leaves the form
                // unchanged.
                dataRow = e.CommandArgument.ToString().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

                if (dataRow.Length == 3)
                {
                    hidTsHdId.Value = dataRow[0].ToString();
                    // The grid date is parsed with the Culture setting and rewritten in the
                    // DateOutPut format, which is the text Interface_SaveRegister later parses
                    // with UICulture.
                    txtTpsHoursDaysDate.Text = Convert.ToDateTime(dataRow[1].ToString(), new CultureInfo(LocalInstance.ValidatedSettings.Culture)).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                    ddlScheduledHoursGroup.SelectedValue = dataRow[2].ToString();

                    // Switches to edit mode: Update and Cancel replace Insert and Back, and focus
                    // moves to the date box.
                    btnInsert.Visible = false;
                    btnBack.Visible = false;
                    btnUpate.Visible = true;
                    btnCancel.Visible = true;
                    txtTpsHoursDaysDate.Focus();
                }
            }
            else if (e.CommandName == "DeleteRow")
            {
                opResult = new OperationResult();
                tpsScheduleHoursDays = new DataFieldCollection();

                // The DeleteRow argument must parse as a decimal entry id; otherwise Delete is not
                // called and opResult carries a REGISTER_NON_EXISTS exception.
                if (decimal.TryParse(e.CommandArgument.ToString(), out tpsSchHoursDaysId))
                {
                    tpsScheduleHoursDays.Add(TpsScheduleHoursDaysTd._TSHD_ID, tpsSchHoursDaysId);
                    // The delete is stamped with the current time and the session user's
                    // TruncName.
                    tpsScheduleHoursDays.Add(TpsScheduleHoursDaysTd._TSHD_REGDATE, DateTime.Now);
                    tpsScheduleHoursDays.Add(TpsScheduleHoursDaysTd._TSHD_REGUSER, base.SessionUser.TruncName);
                    opResult = TpsScheduleHoursDays.Delete(tpsScheduleHoursDays, LocalInstance.ConnectionInfo);
                }
                else
                {
                    opResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (opResult.IsValid)
                {
                    // The form is cleared after a delete too, so an edit in progress is dropped.
                    Interface_ClearFields();
                    Interface_LoadTpsScheduleHoursDays();

                    ((BaseMaster)this.MasterPage).JavaScriptAlert(opResult.GetOperationMessages(), TypeAlert.STAY_ON_THE_POST);
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(opResult.GetErrorMessages(), TypeAlert.OK);
                }
            }
        }

        protected void grdTpsScheduleHoursDays_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;
                CultureInfo cultureDataBase = new CultureInfo(LocalInstance.ValidatedSettings.DBCulture);

                ImageButton imbDelete = (ImageButton)e.Row.FindControl("imbDelete");
                // The confirm text comes from the DeleteMessageConfirm resource; when the user
                // declines, the click script returns false and the postback is cancelled.
                imbDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        /// <summary>
        /// PopulateSource method.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            // The paging argument is not read; the page number comes from
            // Wuc_Paginacao1.atualpage.
            Interface_LoadTpsScheduleHoursDays(Wuc_Paginacao1.atualpage);
        }
    }
}
