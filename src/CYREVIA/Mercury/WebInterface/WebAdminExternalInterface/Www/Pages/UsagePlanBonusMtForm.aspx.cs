/*
 * Edits one usage-plan bonus header record and lists its detail rows in a paged grid. On each
 * request Page_Load calls Interface_LoadPage. On the first request it fills both combos, then
 * either clears the form for an insert or loads the stored record and its grid, depending on the
 * RowEditId query string. The header id travels between postbacks in the hidRowEditId hidden
 * field, and a successful save writes the returned id back into it. The detail grid's edit, new
 * and delete actions work from that hidden id: edit and new redirect to the detail form with the
 * id stored in Session, and delete reloads the grid in place.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Security;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.DataObjects;
using UsagePlanBonusDt = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.UsagePlanBonusDt;
using System.Web.Profile;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    // class definition
    public partial class UsagePlanBonusMtForm : BaseSeltefenPage
    {
        #region Instance Variables

        /// <summary>
        /// Set only while handling the current request, because the page object is rebuilt on every
        /// request. Across postbacks the id survives only through hidRowEditId, which is why the
        /// grid loader and the save read the hidden field instead.
        /// </summary>
        private decimal gRowEditId;

        #endregion Instance Variables

        #region Properties

        /// <summary>
        /// Casts the request's profile to DefaultProfile, so a profile of any other type throws
        /// InvalidCastException when this property is read.
        /// </summary>
        protected DefaultProfile Profile { get { return (DefaultProfile)(this.Context.Profile); } }
        protected HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }

        #endregion Properties

        #region Private Methods

        // loading combo
        private void LoadComboUsagePlan()
        {
            // Fills the plan combo with plans filtered by UP_STATUS "A". Items.Clear stops
            // repeated calls from piling up items. AppendDataBoundItems keeps the "-1" placeholder
            // added before DataBind, so the bound plans follow it instead of replacing it.
            DataFieldCollection Parameters = new DataFieldCollection();

            ddlPlanBonus.Items.Clear();
            ddlPlanBonus.AppendDataBoundItems = true;

            ddlPlanBonus.DataValueField = "UP_ID";
            ddlPlanBonus.DataTextField = "UP_DESC";
            ddlPlanBonus.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanTd._UP_STATUS, "A");

            ddlPlanBonus.DataSource = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.UsagePlan.List(LocalInstance.ConnectionInfo, Parameters).ReturnObject;
            ddlPlanBonus.DataBind();
        }
        /// <summary>
        /// The values "A" and "I" are what the save sends as UPBMT_STATUS and what LoadFormUpdate
        /// selects from the stored row; only the labels come from resources.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("status_A").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("status_I").ToString(), "I"));
        }

        // saving register
        void Interface_SaveRegister()
        {
            // Builds one parameter per column, sending null for each blank input, then stamps
            // audit fields and calls SaveRegister once.
            OperationResult Result = new OperationResult();
            DataFieldCollection Parameters = new DataFieldCollection();

            // primary key
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                // The key is added only when the hidden id is above zero, so in insert mode, where
                // LoadFormInsert left "0", no UPBMT_ID is sent.
                Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_ID, hidRowEditId.Value.DBToDecimal());
            }

            // description of plan bonus
            if (!string.IsNullOrEmpty(txtDescription.Text.Trim())) 
	        {
                // The blank test trims the text, but the stored value is the untrimmed text, so "
                // Promo " is saved with its spaces while "   " becomes null.
                Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_DESC, txtDescription.Text);
	        }
            else
            {
                Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_DESC, null);
            }

            // plan qty day
            if (!string.IsNullOrEmpty(txtValidityQtyDay.Text.Trim()))
            {
                // Unlike the dates below, the day count is passed as raw text with no numeric
                // conversion here.
                Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_VALIDITYQTYDAY, txtValidityQtyDay.Text);
            }
            else
            {
                Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_VALIDITYQTYDAY, null);
            }

            // start date
            if (!string.IsNullOrEmpty(txtValidityStart.Text.Trim()))
            {
                // Non-blank dates are converted with DBToDateTime before being added; a blank box
                // sends null.
                Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_VALIDITYSTART, txtValidityStart.Text.DBToDateTime());
            }
            else
            {
                Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_VALIDITYSTART, null);
            }

            // end date
            if (!string.IsNullOrEmpty(txtValidityEnd.Text.Trim()))
            {
                Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_VALIDITYEND, txtValidityEnd.Text.DBToDateTime());
            }
            else
            {
                Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_VALIDITYEND, null);
            }

            // drop down list
            if (ddlPlanBonus.SelectedIndex >= 0 && ddlPlanBonus.SelectedValue != "-1")
            {
                // Both "no selection" and the "-1" placeholder map to a null plan id.
                Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UP_ID, ddlPlanBonus.SelectedValue.ToString());
            }
            else
            {
                Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UP_ID, null);
            }

            // drop down list
            if (ddlStatus.SelectedIndex.ToString() != "-1")
            {
                Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_STATUS, ddlStatus.SelectedValue.ToString());
            }
            else
            {
                Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_STATUS, null);
            }

            //userInfo
            Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_REGDATE, DateTime.Now);
            // The registration date and user are overwritten with the current time and session
            // user on every save, insert or update alike.
            Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_REGUSER, SessionUser.Name);

            Result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.UsagePlanBonusMt.SaveRegister(LocalInstance.ConnectionInfo, Parameters);

            // On success ReturnObject is treated as the saved header id. For example, an insert
            // returning 42 sets the hidden field to "42", so the next save from this page sends
            // UPBMT_ID 42 and the new-range button becomes usable.
            if (Result.IsValid)
            {
                // assignment value to session variable
                this.Session[CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_ID.Name] = Result.ReturnObject.ToString();

                gRowEditId = Convert.ToDecimal(Result.ReturnObject);
                hidRowEditId.Value = gRowEditId.ToString();
                btnNewRangeBonus.Enabled = true;

                MasterPage.JavaScriptAlert(Result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
            }
            else
            {
                MasterPage.JavaScriptAlert(Result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        // loading page
        private void Interface_LoadPage()
        {
            // Script, grid/calendar/mask flags, header and the PageIni() body-onload call are
            // registered on every request, postbacks included. Only combo filling and form loading
            // are gated by IsPostBack, so values the user posted are not overwritten.
            try
            {
                // java script
                MasterPage.AddJavaScript("Pages/UsagePlanBonus/UsagePlanBonusMtForm.js");

                HasGrid = true;
                HasCalendar = true;
                HasMaskedInput = true;
                LoadHeader();

                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                // The combos are filled before either form loader runs, because LoadFormUpdate
                // selects the stored plan and status among their items.
                if (!Page.IsPostBack)
                {
                    LoadComboUsagePlan();
                    LoadComboStatus();

                    // loading form
                    if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
                    {
                        // A missing or empty RowEditId means insert mode, with id 0 in both the
                        // field and the hidden input.
                        gRowEditId = 0;
                        hidRowEditId.Value = 0.ToString();

                        LoadFormInsert();
                    }
                    else
                    {
                        // The parsed id goes into the hidden field before LoadFormUpdate, whose
                        // grid load reads the id from there.
                        gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                        hidRowEditId.Value = gRowEditId.ToString();

                        LoadFormUpdate();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during loading is shown as an alert instead of an error page.
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        
        // load information for update
        private void LoadFormUpdate()
        {
            // Controls are cleared first, so if the record is not found the form stays blank.
            // Unlike insert mode, the status combo and the new-range button are enabled.
            btnSave.Text = this.GetLocalResourceObject("btnSave.Update.Text").ToString();

            txtDescription.Text = string.Empty;
            txtValidityEnd.Text = string.Empty;
            txtValidityStart.Text = string.Empty;
            txtValidityQtyDay.Text = string.Empty;
            ddlPlanBonus.SelectedIndex = -1;
            ddlStatus.SelectedValue = "A";
            ddlStatus.Enabled = true;
            btnNewRangeBonus.Enabled = true;

            DataFieldCollection Parameters = new DataFieldCollection();

            Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_ID, gRowEditId);

            // Lists header rows filtered by the id; only the first returned row is used.
            OperationResult Result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.UsagePlanBonusMt.List(LocalInstance.ConnectionInfo, Parameters);

            if (Result.IsValid)
            {
                DataTable dtbl = (DataTable)Result.ReturnObject;

                if (dtbl.Rows.Count > 0)
                {
                    txtDescription.Text = dtbl.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_DESC.Name].ToString();
                    txtValidityQtyDay.Text = dtbl.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_VALIDITYQTYDAY.Name].ToString();
                    string startText = dtbl.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_VALIDITYSTART.Name].ToString();
                    string endText = dtbl.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_VALIDITYEND.Name].ToString();
                    // A null column yields an empty string, giving an empty box. Otherwise the
                    // stored date is parsed and reformatted with the configured DateOutPut format.
                    txtValidityStart.Text = string.IsNullOrEmpty(startText) ? string.Empty :
                        Convert.ToDateTime(startText).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                    txtValidityEnd.Text = string.IsNullOrEmpty(endText) ? string.Empty :
                        Convert.ToDateTime(endText).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                    // A plan not in the list, for example one no longer active, is added as an
                    // item so it stays selected and is kept on save.
                    string planId = dtbl.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UP_ID.Name].ToString();
                    if (!string.IsNullOrEmpty(planId) && ddlPlanBonus.Items.FindByValue(planId) == null)
                    {
                        // The added item uses the plan id as its text as well as its value, since
                        // only the id is read from this row.
                        ddlPlanBonus.Items.Add(new ListItem(planId, planId));
                    }
                    // An empty plan id selects the "-1" placeholder, which saves as a null plan.
                    ddlPlanBonus.SelectedValue = string.IsNullOrEmpty(planId) ? "-1" : planId;
                    ddlStatus.SelectedValue = dtbl.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_STATUS.Name].ToString();
                    // The grid is loaded at the pager's current page for the header id set in the
                    // hidden field by the caller.
                    LoadGridPlanBonusDT(Wuc_Paginacao1.atualpage);
                }
                else
                {
                    MasterPage.JavaScriptAlert(this.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Success);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(Result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        // form insert
        private void LoadFormInsert()
        {
            // A new header has no id yet, so status is fixed at "A" and locked, and detail ranges
            // cannot be added until a save returns an id.
            btnSave.Text = this.GetLocalResourceObject("btnSave.Insert.Text").ToString();

            txtDescription.Text = string.Empty;
            txtValidityEnd.Text = string.Empty;
            txtValidityStart.Text = string.Empty;
            txtValidityQtyDay.Text = string.Empty;
            ddlPlanBonus.SelectedIndex = -1;
            ddlStatus.SelectedValue = "A";
            ddlStatus.Enabled = false;

            btnNewRangeBonus.Enabled = false;
        }
        #endregion Private Methods

        #region Methods
        // grid plan bonus (DT)
        private void LoadGridPlanBonusDT(int pPage)
        {
            // Reads the header id from the hidden field rather than gRowEditId, so it also works
            // on postbacks such as after a delete. Only detail rows with UPBDT_STATUS "A" are
            // listed, with the page size taken from settings.
            OperationResult Result;
            DataFieldCollection Parameters = new DataFieldCollection();

            Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_ID, hidRowEditId.Value.DBToDecimal());
            Parameters.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusDtTd._UPBDT_STATUS, "A");

            Result = UsagePlanBonusDt.List(LocalInstance.ConnectionInfo, Parameters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (Result.IsValid)
            {
                Data dados = (Data)Result.ReturnObject;

                grdRangeBonus.DataSource = dados.dataTable;
                grdRangeBonus.DataBind();

                // The pager receives paging data only when the page has rows; an empty result
                // hides it.
                if (dados.dataTable.Rows.Count > 0)
                {
                    Wuc_Paginacao1.Paging(dados.paging);
                }
                else
                {
                    Wuc_Paginacao1.Visible = false;
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(Result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion Methods

        #region Grid Events

        /// <summary>
        /// For "Edit", CommandArgument is read as an index into the grid's current rows, and the
        /// detail id comes from that row's hidRowId hidden field. The header id is put in Session
        /// before the redirect to the detail form.
        /// </summary>
        protected void grdRangeBonus_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                int rowIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = grdRangeBonus.Rows[rowIndex];
                HiddenField hidRowId = (HiddenField)row.FindControl("hidRowId");

                this.Session[CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusDtTd._UPBMT_ID.Name] = hidRowEditId.Value.DBToDecimal();

                string url = MasterPage.BaseURL + "Seltefen/CityBus/UsagePlanBonus/UsagePlanBonusDtForm.aspx?RowEditId=" + hidRowId.Value;
                Response.Redirect(url);
            }
            else if (e.CommandName == "DeleteRow")
            {
                // For "DeleteRow", CommandArgument is the detail id itself, not a row index as in
                // "Edit".
                decimal _rowEditId; // same as a row id
                OperationResult Result = new OperationResult();

                if (decimal.TryParse(e.CommandArgument.ToString(), out _rowEditId))
                {
                    DataFieldCollection dtValues = new DataFieldCollection();

                    dtValues.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusDtTd._UPBDT_ID, _rowEditId);
                    dtValues.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusDtTd._UPBDT_REGDATE, DateTime.Now);
                    dtValues.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusDtTd._UPBDT_REGUSER, base.SessionUser.TruncName);

                    // Deletion carries an audit date and the truncated session user name along
                    // with the detail id.
                    Result = UsagePlanBonusDt.Delete(dtValues, LocalInstance.ConnectionInfo);
                }
                else
                {
                    // An argument that does not parse as a decimal skips Delete and records an
                    // exception with the text "REGISTER_NON_EXISTS" on the result.
                    Result.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (Result.IsValid)
                {
                    // After a successful delete the grid is rebuilt at the current page so the
                    // removed row disappears.
                    LoadGridPlanBonusDT(Wuc_Paginacao1.atualpage);
                    MasterPage.JavaScriptAlert(Result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    MasterPage.JavaScriptAlert(Result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }
        /// <summary>
        /// Cell 3 is formatted by the row's UPBRVT_ID value. A value of 1 shows it as currency, so
        /// "12.5" becomes "$12.50" under en-US. Any other value divides it by 100, because the "p"
        /// format multiplies by 100, so "15" becomes 0.15 and shows as "15.00%" under en-US.
        /// </summary>
        protected void grdRangeBonus_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView dr = (DataRowView)e.Row.DataItem;

                if (dr[CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusDtTd._UPBRVT_ID.Name].DBToDecimal() == 1)
                {
                    e.Row.Cells[3].Text = string.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", Convert.ToDecimal(e.Row.Cells[3].Text));
                }
                else
                {
                    e.Row.Cells[3].Text = string.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:p}", 
                        e.Row.Cells[3].Text.DBToDecimal() / 100);
                }

                // The resource text is placed inside a single-quoted JavaScript string. If the
                // user cancels the confirm dialog, the browser gets false and no delete postback
                // is sent.
                ImageButton linkButton = (ImageButton)e.Row.FindControl("imbDelete");
                // ask for confirmation before deleting
                linkButton.OnClientClick = "return confirm('" + this.GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before any button or grid handler on a postback, so the non-gated load steps
            // always precede a save or delete.
            Interface_LoadPage();
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Returns to the bonus list page without saving.
            string url = MasterPage.BaseURL + "Seltefen/CityBus/UsagePlanBonus/UsagePlanBonusList.aspx";
            Response.Redirect(url);
        }
        protected void btnNewRangeBonus_Click(object sender, EventArgs e)
        {
            string url = string.Empty;

            try
            {
                // Stores the current header id, as text from the hidden field, in Session. The
                // redirect URL carries no RowEditId, so the detail form gets the header only
                // through Session.
                this.Session[CYREVIA.Mercury.DataObjects.TableDefinitions.UsagePlanBonusMtTd._UPBMT_ID.Name] = hidRowEditId.Value.ToString();

                url = MasterPage.BaseURL + "Seltefen/CityBus/UsagePlanBonus/UsagePlanBonusDtForm.aspx";
                Response.Redirect(url);
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion
    }
}
