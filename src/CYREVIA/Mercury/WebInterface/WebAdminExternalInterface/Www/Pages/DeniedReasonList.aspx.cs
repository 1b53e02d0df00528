/*
 * Runs a web admin page that lists card usages that were denied, filtered by vehicle, card number,
 * a date and hour range, denial mode and denial reason. On the first request Page_Load fills the
 * two drop-downs and resets the filter fields. Later postbacks keep the entered values. The Filter
 * button validates the dates, turns the controls into a key/value filter dictionary, and asks
 * CardUsageQueries for one page of rows, which is bound to the grid and to the pager control.
 * Changing the mode drop-down reloads the reason drop-down, and the pager comes back through
 * PopulateSource to reload the current page.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using System.Configuration;

    /// <summary>
    /// Session access is requested through IRequiresSessionState, and IPaging exposes
    /// PopulateSource so the paging user control can ask the page to reload a given page.
    /// </summary>
    public class DeniedReasonList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        protected global::System.Web.UI.WebControls.Literal litVehicle;
        protected global::System.Web.UI.WebControls.TextBox txtVehicle;
        protected global::System.Web.UI.WebControls.Literal litCard;
        protected global::System.Web.UI.WebControls.TextBox txtCard;
        protected global::System.Web.UI.WebControls.Literal litStartDate;
        protected global::System.Web.UI.WebControls.TextBox txtStartDate;
        protected global::System.Web.UI.WebControls.TextBox txtStartHour;
        protected global::System.Web.UI.WebControls.Literal litEndDate;
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;
        protected global::System.Web.UI.WebControls.TextBox txtEndHour;
        protected global::System.Web.UI.WebControls.Literal litDeniedReasonMode;
        protected global::System.Web.UI.WebControls.DropDownList ddlDeniedReasonMode;
        protected global::System.Web.UI.WebControls.Literal litDeniedReason;
        protected global::System.Web.UI.WebControls.DropDownList ddlDeniedReason;
        protected global::System.Web.UI.WebControls.Button btnFilter;
        protected global::System.Web.UI.WebControls.Button btnClear;
        protected global::System.Web.UI.WebControls.GridView grdDeniedReasonList;
        /// <summary>
        /// Paging user control; its atualpage value is the page number used when the list is
        /// reloaded outside the Filter button.
        /// </summary>
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;

        /// <summary>
        /// Hides the base Profile property and returns the context profile cast to DefaultProfile.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; } }
        protected System.Web.HttpApplication ApplicationInstance { get { return base.Context.ApplicationInstance; } }

        #region Interface_LoadList

        /// <summary>
        /// Carrega a lista de utilizações negadas da pagina atual.
        /// </summary>
        private void Interface_LoadList()
        {
            // Reloads whichever page the pager currently shows, so the same filters are reapplied
            // to the same page.
            this.Interface_LoadList(this.Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Carrega a lista de utilizações negadas
        /// </summary>
        /// <param name="pPage">página a ser carregada na lista</param>
        private void Interface_LoadList(int pPage)
        {
            // Date validation comes first; when it reports errors, the messages are shown in one
            // alert and no query runs.
            var validateFields = ValidateFields();

            if (validateFields.IsValid)
            {
                var filters = GetFilters();
                // A null result means GetFilters already showed its own alert, so nothing more is
                // reported here.
                if (filters == null)
                    return;

                try
                {
                    var cardNumber = txtCard.Text;
                    var cardNumberArray = cardNumber.Split('.');

                    // Page size comes from the validated settings as a string converted to int.
                    // The query receives the filter dictionary and the requested page number.
                    OperationResult ret = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.CardUsageQueries.ListUsageWithDeniedReason(LocalInstance.ConnectionInfo,
                                                                                       filters,
                                                                                       pPage,
                                                                                       Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                    if (ret.IsValid)
                    {
                        // A successful result carries a Data object holding both the rows and the
                        // paging details for the pager.
                        var data = (Data)ret.ReturnObject;

                        grdDeniedReasonList.DataSource = data.dataTable;
                        grdDeniedReasonList.DataBind();
                        grdDeniedReasonList.Visible = true;

                        Wuc_Paginacao1.Paging(data.paging);
                        // The pager is shown only when the current page returned at least one row,
                        // while the grid stays visible even when it is empty.
                        Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(ret.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                catch (Exception ex)
                {
                    this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            else
            {
                this.MasterPage.JavaScriptAlert(validateFields.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// All four date and hour boxes are required. If any is empty, only NoDateFilterSelected is
        /// reported and the individual parse checks are skipped.
        /// </summary>
        private OperationResult ValidateFields()
        {
            OperationResult ret = new OperationResult();

            if (string.IsNullOrEmpty(txtStartDate.Text)
                || string.IsNullOrEmpty(txtStartHour.Text)
                || string.IsNullOrEmpty(txtEndDate.Text)
                || string.IsNullOrEmpty(txtEndHour.Text))
            {
                ret.AddErrorMessage("NoDateFilterSelected");
            }
            else
            {
                DateTime startDate;
                if (!DateTime.TryParse(txtStartDate.Text, out startDate))
                    ret.AddErrorMessage("InvalidStartDate");

                TimeSpan endHour;
                // The start hour is parsed into a variable named endHour. Later lines use that
                // variable to build the start timestamp.
                if (!TimeSpan.TryParse(txtStartHour.Text, out endHour))
                    ret.AddErrorMessage("InvalidStartHour");

                DateTime endDate;
                if (!DateTime.TryParse(txtEndDate.Text, out endDate))
                    ret.AddErrorMessage("InvalidEndDate");

                TimeSpan endHoras;
                // ":59" is appended so the end hour covers its whole last minute. For example,
                // "18:30" becomes 18:30:59.
                if (!TimeSpan.TryParse(txtEndHour.Text + ":59", out endHoras))
                    ret.AddErrorMessage("InvalidEndHour");

                // Each date is rebuilt as "dd/MM/yyyy" followed by its TimeSpan and then parsed
                // back, so the check compares full timestamps. For example, a start of 08:00 and
                // an end of 07:00:59 on the same day gives InvalidDate.
                string dateTimeInicio = startDate.ToString("dd/MM/yyyy") + " " + endHour;
                string dateTimeFinal = endDate.ToString("dd/MM/yyyy") + " " + endHoras;

                if (DateTime.Parse(dateTimeFinal) < DateTime.Parse(dateTimeInicio))
                {
                    ret.AddErrorMessage("InvalidDate");
                }
            }

            return ret;
        }

        #endregion

        #region Interface_LoadPage

        /// <summary>
        /// Runs on every request. The grid, masked-input and calendar flags are set before
        /// LoadHeader each time.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                HasMaskedInput = true;
                HasCalendar = true;

                LoadHeader();

                // Only the first request loads the drop-downs and clears the fields. The reason
                // list is loaded after the mode list because it reads the selected mode.
                if (!Page.IsPostBack)
                {
                    LoadComboDeniedReasonMode();
                    LoadComboDeniedReason();

                    Interface_ClearFields();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region GetFilters

        /// <summary>
        /// Builds the dictionary the list query expects, using column-style keys. Vehicle and card
        /// are added only when filled. Both dates receive their hour text, and the end date gets
        /// ":59" just as in ValidateFields.
        /// </summary>
        private Dictionary<string, object> GetFilters()
        {
            Dictionary<string, object> filters = new Dictionary<string, object>();

            try
            {
                var cardNumber = txtCard.Text;
                var cardNumberArray = cardNumber.Split('.');

                if (!string.IsNullOrEmpty(txtVehicle.Text))
                    filters.Add("VEH_ID", txtVehicle.Text);

                if (!string.IsNullOrEmpty(txtCard.Text))
                {
                    // The card number is expected as three dot-separated parts, such as "A.B.C-D".
                    // Everything after the first '-' in the third part is dropped. With fewer than
                    // three parts the index throws, and the catch below shows the message and
                    // returns no filters, so no query runs.
                    filters.Add("ISS_ID", cardNumberArray[0].ToString());
                    filters.Add("CD_ID", cardNumberArray[1].ToString());
                    filters.Add("CRD_SNR", cardNumberArray[2].ToString().Split('-')[0].ToString());
                }
                if (!string.IsNullOrEmpty(txtStartDate.Text))
                    filters.Add("STARTDATE", Convert.ToDateTime(txtStartDate.Text + " " + txtStartHour.Text));

                if (!string.IsNullOrEmpty(txtEndDate.Text))
                    filters.Add("ENDDATE", Convert.ToDateTime(txtEndDate.Text + " " + txtEndHour.Text + ":59"));

                if (ddlDeniedReasonMode.SelectedValue == "Todos")
                    filters.Add("DRM_ID", null);
                else
                    filters.Add("DRM_ID", ddlDeniedReasonMode.Text);

                if (ddlDeniedReason.SelectedValue == "Todos")
                    filters.Add("DR_ID", null);
                else
                    filters.Add("DR_ID", ddlDeniedReason.Text);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
                filters = null;
            }

            return filters;
        }

        /// <summary>
        /// Strips dots, dashes, parentheses and spaces, so "(12) 345-6.7" becomes "12345667".
        /// </summary>
        private string ClearMask(string pValue)
        {
            return pValue.Replace(".", string.Empty).Replace("-", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Replace(" ", string.Empty);
        }

        #endregion

        #region Interface_ClearFields

        /// <summary>
        /// Resets every filter to its default. The hour boxes take their default text from the
        /// page's local resources, the grid is unbound and hidden, and the pager is hidden.
        /// </summary>
        private void Interface_ClearFields()
        {
            try
            {
                txtVehicle.Text = string.Empty;
                txtCard.Text = string.Empty;
                txtStartDate.Text = string.Empty;
                txtStartHour.Text = GetLocalResourceObject("StartHour").ToString();
                txtEndDate.Text = string.Empty;
                txtEndHour.Text = GetLocalResourceObject("EndHour").ToString();
                ddlDeniedReasonMode.SelectedValue = "Todos";
                ddlDeniedReason.SelectedValue = "Todos";

                grdDeniedReasonList.DataSource = null;

                grdDeniedReasonList.DataBind();
                grdDeniedReasonList.Visible = false;
                Wuc_Paginacao1.Visible = false;
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion


        #region LoadComboDeniedReasonMode

        /// <summary>
        /// Rebuilds the mode list from scratch. Clearing first and using AppendDataBoundItems keeps
        /// the single leading resource item ahead of the database rows.
        /// </summary>
        private void LoadComboDeniedReasonMode()
        {
            this.ddlDeniedReasonMode.Items.Clear();
            this.ddlDeniedReasonMode.AppendDataBoundItems = true;
            this.ddlDeniedReasonMode.DataTextField = TableDefinitions.DeniedReasonModeTd._DRM_DESCRIPTION.Name;
            this.ddlDeniedReasonMode.DataValueField = TableDefinitions.DeniedReasonTd._DRM_ID.Name;
            this.ddlDeniedReasonMode.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), null));
            this.ddlDeniedReasonMode.DataSource = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.DeniedReason.LoadComboDeniedReasonMode(LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlDeniedReasonMode.DataBind();
        }

        #endregion

        #region LoadComboDeniedReason

        private void LoadComboDeniedReason()
        {
            OperationResult ret;
            var filters = new DataFieldCollection();

            if (ddlDeniedReasonMode.SelectedValue != null && ddlDeniedReasonMode.SelectedValue != "Todos")
            {
                filters.Add(TableDefinitions.DeniedReasonTd._DRM_ID, ddlDeniedReasonMode.SelectedValue);
            }

            ret = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.DeniedReason.ListDeniedReason(LocalInstance.ConnectionInfo, filters);
            if (ret.IsValid)
            {

                // The list is cleared before the leading item is added. Without this,
                // AppendDataBoundItems would pile the new reasons on top of the old ones each time
                // the mode changes.
                this.ddlDeniedReason.Items.Clear();
                this.ddlDeniedReason.AppendDataBoundItems = true;
                this.ddlDeniedReason.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), null));
                this.ddlDeniedReason.DataSource = (DataTable)ret.ReturnObject;
                this.ddlDeniedReason.DataValueField = "DR_ID";
                this.ddlDeniedReason.DataTextField = "DR_DESCRIPTION";
                this.ddlDeniedReason.DataBind();
            }
            else
            {
                // On failure the drop-down is rebound to whatever the result carries, and the
                // error messages are shown.
                this.ddlDeniedReason.DataSource = (DataTable)ret.ReturnObject;
                this.ddlDeniedReason.DataBind();
                this.MasterPage.JavaScriptAlert(ret.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion


        #region Events

        /// <summary>
        /// Refreshes the reason choices whenever the mode selection changes, so the reasons follow
        /// the chosen mode.
        /// </summary>
        protected void ddlDeniedReasonMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadComboDeniedReason();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // Always starts at page 1, so a new filter never opens on a page number left over from
            // an earlier search.
            Interface_LoadList(1);
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearFields();
        }

        protected void grdDeniedReasonList_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                System.Data.DataRowView dataRowView = ((System.Data.DataRowView)e.Row.DataItem);
                // The cell bound to the timestamp gets text in the format from the DateOutPutConfig
                // app setting. A DBNull value is not equal to null, so it still reaches
                // Convert.ToDateTime.
                if (dataRowView["CU_DATETIME"] != null)
                {
                    // Each cell is checked to see whether it belongs to a BoundField on
                    // CU_DATETIME. Cells from other field types fail the as-casts and are left
                    // untouched.
                    foreach (System.Web.UI.WebControls.TableCell objCell in e.Row.Cells)
                    {
                        System.Web.UI.WebControls.DataControlFieldCell objFieldCell = objCell as System.Web.UI.WebControls.DataControlFieldCell;
                        System.Web.UI.WebControls.BoundField objBound = objFieldCell != null ? objFieldCell.ContainingField as System.Web.UI.WebControls.BoundField : null;
                        if (objBound != null && objBound.DataField == "CU_DATETIME")
                            objCell.Text = Convert.ToDateTime(dataRowView["CU_DATETIME"]).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"]);
                    }
                }
            }
        }

        #endregion

        #region IPaging Members

        /// <summary>
        /// The paging argument is not read. The list is reloaded from the pager's current page, so
        /// validation and filters are rebuilt from the current control values.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            this.Interface_LoadList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
