/*
 * Web admin page that searches records of processed usage data files by criteria and shows the
 * matches in a paged, sortable grid. Page_Load runs Interface_LoadPage, which fills the drop-downs
 * and lists on the first request and, when a DATE query value is given, runs a search for that
 * single day at once. The filter button, column sorting and the paging control all go through
 * Interface_LoadFileStatusList. That method will only query when both dates or a file name are
 * filled in. It packs the filled fields into a DataFieldCollection, sends it to UsageDataFile.List
 * with the current page and the configured page size, and binds the result.
 * grdUsageDataFile_RowDataBound then turns status, error-type and size values into display text,
 * while ViewState keeps the last sort column and direction between postbacks.
 */
using System;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Configuration;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury;
using CYREVIA.Mercury.DataObjects;
using System.Text;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class FileStatusList : BasePage, IPaging
    {
        protected global::System.Web.UI.WebControls.Literal litStartDate;
        protected global::System.Web.UI.WebControls.TextBox txtStartDate;
        protected global::System.Web.UI.WebControls.Literal litEndDate;
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;
        protected global::System.Web.UI.WebControls.Literal litFileName;
        protected global::System.Web.UI.WebControls.TextBox txtFilename;
        protected global::System.Web.UI.WebControls.Literal litDeviceType;
        protected global::System.Web.UI.WebControls.DropDownList ddlDeviceType;
        protected global::System.Web.UI.WebControls.Literal litDevice;
        protected global::System.Web.UI.WebControls.TextBox txtDevice;
        protected global::System.Web.UI.WebControls.Literal litTransportProvider;
        protected global::System.Web.UI.WebControls.DropDownList ddlTransportProvider;
        protected global::System.Web.UI.WebControls.Literal litDepot;
        protected global::System.Web.UI.WebControls.TextBox txtDepot;
        protected global::System.Web.UI.WebControls.Literal litLocation;
        protected global::System.Web.UI.WebControls.TextBox txtLocation;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.DropDownList lstStatus;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.ListBox lstErrors;
        protected global::System.Web.UI.WebControls.Literal litSerial;
        protected global::System.Web.UI.WebControls.TextBox txtSerial;
        protected global::System.Web.UI.WebControls.Button btnFilter;
        protected global::System.Web.UI.WebControls.Button btnClear;
        protected global::System.Web.UI.WebControls.GridView grdUsageDataFile;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl rqdInitDate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl rqdEndDate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl rqdFileName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl rqdAllEmpty;
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;




        #region Propriedades

        /// <summary>
        /// Casts the request's profile to the default profile type, hiding the inherited Profile
        /// member.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)base.Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return base.Context.ApplicationInstance; }
        }
        #endregion

        #region Métodos Locais

        private void LoadComboDeviceTypes()
        {					
            // Clearing first stops a second call from adding a second copy of the placeholder and
            // the rows.
            ddlDeviceType.Items.Clear();
            // Keeps the "-1" placeholder added below when DataBind adds the device types, so the
            // placeholder stays at index 0 and the filter can skip it with SelectedIndex > 0.
            ddlDeviceType.AppendDataBoundItems = true;
            ddlDeviceType.DataTextField = TableDefinitions.DeviceTypesTd._DVT_DESC.Name;
            ddlDeviceType.DataValueField = TableDefinitions.DeviceTypesTd._DVT_ID.Name;
            ddlDeviceType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlDeviceType.DataSource = DeviceTypes.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlDeviceType.DataBind();
        }

        private void LoadComboTransportProvider()
        {
            ddlTransportProvider.Items.Clear();
            // Same scheme as the device-type combo: the "-1" placeholder stays at index 0,
            // followed by the providers that LoadCombo returns for the name-on-card field.
            ddlTransportProvider.AppendDataBoundItems = true;
            ddlTransportProvider.DataTextField = TableDefinitions.TransportProvidersTd._TP_NAMEONCARD.Name;
            ddlTransportProvider.DataValueField = TableDefinitions.TransportProvidersTd._TP_ID.Name;
            ddlTransportProvider.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            DataTable LteDataTable;
            LteDataTable = (DataTable)TransportProviders.LoadCombo(LocalInstance.ConnectionInfo, TableDefinitions.TransportProvidersTd._TP_NAMEONCARD).ReturnObject;
            ddlTransportProvider.DataSource = LteDataTable;
            ddlTransportProvider.DataBind();
        }

        private void LoadListError()
        {
            // The values are fixed error-type codes. Selected ones are wrapped in UPPER('...') for
            // the error filter, and the grid maps the same codes back to Portuguese labels.
            lstErrors.Items.Clear();
            lstErrors.AppendDataBoundItems = true;            
            lstErrors.Items.Add(new ListItem("Regra de negócio", "Rule"));
            lstErrors.Items.Add(new ListItem("Geral", "General"));
            lstErrors.Items.Add(new ListItem("Sintáxe SQL", "SQL"));
            lstErrors.Items.Add(new ListItem("Estrutura", "Structural"));
            lstErrors.Items.Add(new ListItem("Arquivo já existente", "FileAlreadyExists"));            
        }

        private void LoadListStatus()
        {
            lstStatus.Items.Clear();
            lstStatus.AppendDataBoundItems = true;                        
            // "C" and "E" are the two stored status codes. "-1" means all statuses, and it also
            // makes the search add the NoError type to the error filter.
            lstStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusC").ToString(), "C"));
            lstStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusNull").ToString(), "E"));
            lstStatus.Items.Add(new ListItem("Todos", "-1"));
        }

        // disable ListErrors when Status equals to C
        protected void onChangeProcessStatus(object sender, EventArgs e)        
        {
            // Uses the same test as the error-filter block in Interface_LoadFileStatusList. Error
            // types can be picked only for status "E" or "-1", which are the only cases where they
            // are sent.
            if(lstStatus.SelectedValue.ToString() == "E" || lstStatus.SelectedValue.ToString() == "-1")
            {
                lstErrors.Visible = true;
            }
            else
            {
                lstErrors.Visible = false;
            }
        }

        private void Interface_LoadFileStatusList()
        {
            // Reloads the paging control's current page with no sort, as used by the filter
            // button.
            Interface_LoadFileStatusList(Wuc_Paginacao1.atualpage, String.Empty);
        }

        private void Interface_LoadFileStatusList(string pSortExpression)
        {
            Interface_LoadFileStatusList(Wuc_Paginacao1.atualpage, pSortExpression);
        }

        /// <summary>
        /// pDate is set only by the DATE query-string path. It fills both date boxes, so the search
        /// covers that single day.
        /// </summary>
        private void Interface_LoadFileStatusList(int pPage, string pSortExpression, string pDate = null)
        {
            OperationResult lResult = new OperationResult();
            DataFieldCollection lValues;
            Data ldata;
            StringBuilder lFilterError = new StringBuilder();

            lValues = new DataFieldCollection();
            if(!String.IsNullOrEmpty(pDate))
            {
                txtStartDate.Text = pDate;
                txtEndDate.Text = pDate; // If date is supplied, means this search was requested off another form using the calendar.
            }

            // Hides all four validation messages before the inputs are checked again, so a message
            // from an earlier postback does not stay on screen.
            rqdFileName.Visible = false;
            rqdEndDate.Visible = false;
            rqdInitDate.Visible = false;
            rqdAllEmpty.Visible = false;

            // && binds tighter than ||, so a search runs when both dates are filled in, or when a
            // file name is filled in with or without dates.
            if (!string.IsNullOrEmpty(txtStartDate.Text) &&
                !string.IsNullOrEmpty(txtEndDate.Text) ||
                !string.IsNullOrEmpty(txtFilename.Text))
            {
                grdUsageDataFile.Visible = true;
                Wuc_Paginacao1.Visible = true;

                // From here each filter is added only when it has a value. Text boxes are trimmed
                // for the test, but the untrimmed text is the value that gets sent.
                if (!string.IsNullOrEmpty(txtStartDate.Text.Trim()))
                    lValues.Add(TableDefinitions.UsageDataFileTd._UDF_FILEDATE_START,txtStartDate.Text);

                if (!string.IsNullOrEmpty(txtEndDate.Text.Trim()))
                    lValues.Add(TableDefinitions.UsageDataFileTd._UDF_FILEDATE_END, txtEndDate.Text);

                if (!string.IsNullOrEmpty(txtFilename.Text.Trim()))
                    lValues.Add(TableDefinitions.UsageDataFileTd._UDF_FILENAME,txtFilename.Text);

                // Index 0 is the "-1" placeholder, so only a real device type is sent.
                if (ddlDeviceType.SelectedIndex > 0)
                    lValues.Add(TableDefinitions.UsageDataFileTd._DVT_ID, ddlDeviceType.SelectedValue);

                if (!string.IsNullOrEmpty(txtDevice.Text.Trim()))
                    lValues.Add(TableDefinitions.UsageDataFileTd._DV_ID, txtDevice.Text);

                if (ddlTransportProvider.SelectedIndex > 0)
                    lValues.Add(TableDefinitions.UsageDataFileTd._TP_ID, ddlTransportProvider.SelectedValue);

                if (!string.IsNullOrEmpty(txtDepot.Text.Trim()))
                    lValues.Add(TableDefinitions.UsageDataFileTd._DP_ID, txtDepot.Text);

                if (!string.IsNullOrEmpty(txtLocation.Text.Trim()))
                    lValues.Add(TableDefinitions.UsageDataFileTd._VEH_ID, txtLocation.Text);

                if (!string.IsNullOrEmpty(txtSerial.Text.Trim()))
                    lValues.Add(TableDefinitions.DevicesTd._DV_SERIAL, txtSerial.Text);

                if (!string.IsNullOrEmpty(lstStatus.SelectedValue.Trim()))
                {
                    lValues.Add(TableDefinitions.UsageDataFileTd._UDF_STATUS, lstStatus.SelectedValue);

                    if(lstStatus.SelectedValue.ToString() == "E" || lstStatus.SelectedValue.ToString() == "-1")
                    {
                        // For "-1" the list begins with the no-error type, so records without
                        // errors match alongside the selected error types.
                        if(lstStatus.SelectedValue.ToString() == "-1")
                        {
                            lFilterError.Append("UPPER('NoError')");
                        }
                        foreach (ListItem error in lstErrors.Items)
                        {
                            // Builds a comma-separated list. For example, status "E" with Rule and
                            // SQL selected gives "UPPER('Rule'), UPPER('SQL')". Status "-1" with
                            // General selected gives "UPPER('NoError'), UPPER('General')".
                            if (error.Selected)
                                lFilterError.Append(lFilterError.ToString() == string.Empty ? "UPPER('" + error.Value + "')" : ", UPPER('" + error.Value + "')");
                        }
                    }                    
                }
                // No error-type filter is sent for status "C", or for "E" with no error type
                // selected.
                if (lFilterError.ToString() != string.Empty )
                    lValues.Add(TableDefinitions.UsageDataFileTd._UDF_ERRORTYPE, lFilterError.ToString());

                // The page size is converted from the validated settings on each call, and
                // pSortExpression is passed in the form "column ASC|DESC", or empty.
                lResult = WebAdminExternalInterfaces.UsageDataFile.List(LocalInstance.ConnectionInfo, lValues, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize), pSortExpression);

                if (lResult.IsValid)
                {
                    ldata = (Data)lResult.ReturnObject;
                    grdUsageDataFile.DataSource = ldata.dataTable;
                    grdUsageDataFile.DataBind();
                    // The paging control gets the paging data returned with this page, and it
                    // hides itself when the page has no rows.
                    Wuc_Paginacao1.Paging(ldata.paging);

                    if (ldata.dataTable.Rows.Count > 0)
                        Wuc_Paginacao1.Visible = true;
                    else
                        Wuc_Paginacao1.Visible = false;

                }
                else
                    base.MasterPage.JavaScriptAlert(lResult.GetErrorMessages(),MasterPages.BaseMaster.JavaScriptAlertType.Error);

            }
            else
            {
                Wuc_Paginacao1.Visible = false;
                grdUsageDataFile.Visible = false;
                // The file name is always empty in this branch, so the general message appears
                // only when both dates are blank. Otherwise exactly one date is missing, and that
                // date's message is shown.
                if (!string.IsNullOrEmpty(txtFilename.Text) || (string.IsNullOrEmpty(txtStartDate.Text) && string.IsNullOrEmpty(txtEndDate.Text)))
                {
                    rqdAllEmpty.Visible = true;
                    rqdEndDate.Visible = false;
                    rqdInitDate.Visible = false;
                    rqdFileName.Visible = false;
                }
                else
                {
                    rqdAllEmpty.Visible = false;
                    if (string.IsNullOrEmpty(txtStartDate.Text))
                    {
                        rqdInitDate.Visible = true;
                    }
                    if (string.IsNullOrEmpty(txtEndDate.Text))
                    {
                        rqdEndDate.Visible = true;
                    }
                    if (!string.IsNullOrEmpty(txtFilename.Text) || (string.IsNullOrEmpty(txtStartDate.Text) && string.IsNullOrEmpty(txtEndDate.Text)))
                    {
                        rqdFileName.Visible = true;
                    }
                }
            } 
        }

        /// <summary>
        /// Clicking the same column again switches between ascending and descending. Clicking a
        /// different column starts at ascending. For example, a first click on a column gives "col
        /// ASC", a second click gives "col DESC", and a click on another column gives "other ASC".
        /// </summary>
        protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e)
        {

            String lstrDirection = "ASC";

            // The first sort has no stored expression, so it skips this branch and the cast of
            // SortDirection below never meets a null.
            if (ViewState["SortExpression"] != null && ViewState["SortExpression"].ToString() == e.SortExpression)
            {
                if ((SortDirection)ViewState["SortDirection"] == SortDirection.Ascending)
                {
                    lstrDirection = "DESC";
                    ViewState["SortDirection"] = SortDirection.Descending;
                }
                else
                {
                    lstrDirection = "ASC";
                    ViewState["SortDirection"] = SortDirection.Ascending;
                }
            }
            else
            {
                ViewState["SortDirection"] = SortDirection.Ascending;
            }
            // Stored after the direction is chosen, so the next click is compared against this
            // column.
            ViewState["SortExpression"] = e.SortExpression;

            lstrDirection = e.SortExpression + " " + lstrDirection;

            // Re-runs the search on the paging control's current page with the new ordering.
            Interface_LoadFileStatusList(lstrDirection);
        }

        private void Interface_Clear()
        {
            txtStartDate.Text = string.Empty;
            txtEndDate.Text = string.Empty;
            txtFilename.Text = string.Empty;
            // -1 clears the selection, so each drop-down goes back to its first item, the
            // placeholder.
            ddlDeviceType.SelectedIndex = -1;
            ddlTransportProvider.SelectedIndex = -1;
            txtDevice.Text = string.Empty;
            txtDepot.Text = string.Empty;
            // Goes back to status "C". The grid is not reloaded, so the earlier results stay until
            // the next filter.
            lstStatus.SelectedValue = "C";
            txtSerial.Text = string.Empty;
            txtLocation.Text = string.Empty;
            
            rqdFileName.Visible = false;
            rqdEndDate.Visible = false;
            rqdInitDate.Visible = false;
            rqdAllEmpty.Visible = false;
        }

        private void Interface_LoadPage()
        {
            try
            {
                // When the session has no user, a new SystemUserSession is stored under
                // "_SessionUser", built from the connection and the web admin logon settings.
                if (base.SessionUser == null)
                {
                    SystemUserSession lSessionUser = new SystemUserSession(LocalInstance.ConnectionInfo, LocalInstance.ValidatedSettings.WebAdminLogonSettings);
                    Session["_SessionUser"] = lSessionUser;
                }

                // These flags are set before LoadHeader, which runs on every request, postbacks
                // included.
                base.HasGrid = true;
                base.HasMaskedInput = true;
                base.HasCalendar = true;
                base.LoadHeader();
                if (!Page.IsPostBack)
                {
                    // A DATE value in the query string means the page was opened from another
                    // page's calendar. The back button is hidden and the search runs at once for
                    // that date.
                    if (Request.QueryString["DATE"] != null)
                    {
                        btnBack.Visible = false;
                        LoadComboDeviceTypes();
                        LoadComboTransportProvider();
                        LoadListStatus();
                        LoadListError();
                        Interface_LoadFileStatusList(Wuc_Paginacao1.atualpage, String.Empty, Request.QueryString["DATE"]);
                    }
                    else
                    {
                        LoadComboDeviceTypes();
                        LoadComboTransportProvider();
                        LoadListStatus();
                        LoadListError();

                        // With no search yet, the paging control stays hidden until a filter
                        // produces rows.
                        Wuc_Paginacao1.Visible = false;
                    }
                }

                // Runs on every request so the client script handleProcessStatusField runs again
                // after each postback.
                ClientScript.RegisterStartupScript(GetType(), "Javascript", "javascript:handleProcessStatusField();", true);
            }
            catch (Exception Ex)
            {
                // An exception during loading becomes an error alert instead of an error page.
                base.MasterPage.JavaScriptAlert(Ex.Message,MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }
        #endregion

        #region Eventos

        protected void Page_Load(object sender, System.EventArgs e)
        {
            Interface_LoadPage();
        }


        protected void btnFilter_Click (object sender, System.EventArgs e)
        {
            Interface_LoadFileStatusList();
        }

        /// <summary>
        /// Only data rows are changed. Header and footer rows pass through untouched, and the code
        /// relies on the grid's column order: status in cell 2, error type in cell 4 and size in
        /// cell 5.
        /// </summary>
        protected void grdUsageDataFile_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                String lstOpenValue;

                DataRowView drv = (DataRowView)e.Row.DataItem;


                //  transform into specified string 
                switch (drv[TableDefinitions.UsageDataFileTd._UDF_STATUS.Name].ToString())
                {
                    case "C":
                        e.Row.Cells[2].Text = GetLocalResourceObject("StatusC").ToString();
                        break;
                    case "E":
                        e.Row.Cells[2].Text = GetLocalResourceObject("StatusNull").ToString();
                        break;
                    default:
                        break;
                }

                //  transform into specified string 
                switch (drv[TableDefinitions.UsageDataFileTd._UDF_ERRORTYPE.Name].ToString())
                {
                    // Matched in the upper-case form NOERROR, which is how the no-error type is
                    // written for the filter. Unknown codes keep their bound text.
                    case "NOERROR":
                        e.Row.Cells[4].Text = "Sem erro";
                        break;
                    case "Rule":
                        e.Row.Cells[4].Text = "Regras de negócio";
                        break;
                    case "General":
                        e.Row.Cells[4].Text = "Geral";
                        break;
                    case "SQL":
                        e.Row.Cells[4].Text = "Sintáxe SQL";
                        break;
                    case "Structural":
                        e.Row.Cells[4].Text = "Estrutura";
                        break;
                    case "FileAlreadyExists":
                        e.Row.Cells[4].Text = "Arquivo já existente";
                        break;
                    default:
                        break;
                }

                // Converts bytes to kilobytes with one decimal place. For example, 2560 bytes
                // becomes 2.5 and shows as "2.5 Kb".
                lstOpenValue = String.Format("{0:0.0}", drv[TableDefinitions.UsageDataFileTd._UDF_FILESIZE.Name].DBToDecimal() / 1024) ;
                e.Row.Cells[5].Text = lstOpenValue+ " Kb";

            }

        }

        protected void btnClear_Click(object sender, System.EventArgs e)
        {
            Interface_Clear();
        }

        protected void btnBack_Click(object sender, System.EventArgs e)
        {
            // Redirects to the URL in the UrlUDPFileStatus app setting.
            Response.Redirect(ConfigurationSettings.AppSettings["UrlUDPFileStatus"].ToString());
        }
            
        #endregion

        #region IPaging Members

        /// <summary>
        /// Called when the paging control changes page. The sort expression passed is empty, so the
        /// ordering stored in ViewState is not applied to the new page.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadFileStatusList(Wuc_Paginacao1.atualpage, String.Empty);
        }
        #endregion

    }
}
