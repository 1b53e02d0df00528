/*
 * Lists SAP integration runs in a paged grid that can be filtered by a date text box and a run
 * status. On the first request, Interface_LoadPage fills the status combo, loads the grid and can
 * show a success alert driven by the ManualRequest or Cancel query values. Interface_LoadList
 * validates the date first; only if it is valid does it build the filter and call
 * SAPIntegration.List with the page number and page size. The filter button restarts at page 1,
 * while the pager callback reloads the current page. RowDataBound reformats counts, type,
 * arguments and status, and adds a cancel image to runs whose status is W or O.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SAPIntegrationList : BaseSeltefenPage, IPaging
    {
        #region Private Methods

        #region ApplyPermissions
        /// <summary>
        /// Has no body; it is called on every request.
        /// </summary>
        private void ApplyPermissions()
        {
        }
        #endregion

        #region LoadComboStatus
        /// <summary>
        /// An empty value means no status filter. The item values are the same codes RowDataBound
        /// turns into SIMT_STATUS_ labels, so the filter and the grid show the same text.
        /// </summary>
        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_all").ToString(), string.Empty));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIMT_STATUS_W").ToString(), "W"));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIMT_STATUS_O").ToString(), "O"));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIMT_STATUS_S").ToString(), "S"));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIMT_STATUS_C").ToString(), "C"));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIMT_STATUS_E").ToString(), "E"));
        }
        #endregion

        #region Interface_LoadList
        /// <summary>
        /// Used on the first load; it takes the page the pager currently holds.
        /// </summary>
        private void Interface_LoadList()
        {
            Interface_LoadList(this.Wuc_Paginacao1.atualpage);
        }

        private void Interface_LoadList(int pPage)
        {
            OperationResult objOperationResult = new OperationResult();
            DataFieldCollection fields = new DataFieldCollection();

            try
            {

                // Validation runs before any filter is built. An invalid date shows an error
                // alert, and the query is not run.
                objOperationResult = this.ValidateFields();

                if (objOperationResult.IsValid)
                {
                    // The date filter is added only when the box holds non-blank text. The text is
                    // passed as typed, and is the same text ValidateFields parsed.
                    if (!string.IsNullOrEmpty(this.txtDate.Text.Trim()))
                    {
                        fields.Add(TableDefinitions.SAPIntegrationMtTd._SIMT_REGDATE, this.txtDate.Text);
                    }
                    if (!string.IsNullOrEmpty(this.ddlStatus.SelectedValue))
                    {
                        fields.Add(TableDefinitions.SAPIntegrationMtTd._SIMT_STATUS, this.ddlStatus.SelectedValue);
                    }

                    // The page size comes from the validated settings, and a valid result carries
                    // the rows plus the paging state as a Data object.
                    objOperationResult = SAPIntegration.List(LocalInstance.ConnectionInfo, fields, pPage, (Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize)));

                    if (objOperationResult.IsValid)
                    {
                        Data data = (Data)objOperationResult.ReturnObject;
                        this.grdSAPIntegration.DataSource = data.dataTable;
                        this.grdSAPIntegration.DataBind();
                        this.Wuc_Paginacao1.Paging(data.paging);
                        // Hides the pager when the returned page has no rows.
                        this.Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(objOperationResult.GetErrorMessages(), (int)BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(objOperationResult.GetErrorMessages(), (int)BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, (int)BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region ValidateFields
        /// <summary>
        /// An empty date passes. Non-empty text must parse with DateTime.TryParse under the current
        /// culture, or the "InvalidDate" message is added. The parsed value itself is discarded.
        /// </summary>
        private OperationResult ValidateFields()
        {
            OperationResult objOperationResult = new OperationResult();
            DateTime dtDate;

            // DATE
            if (!string.IsNullOrEmpty(this.txtDate.Text) && !DateTime.TryParse(this.txtDate.Text, out dtDate))
            {
                objOperationResult.AddErrorMessage("InvalidDate");
            }

            return objOperationResult;
        }
        #endregion

        #region Interface_LoadPage
        /// <summary>
        /// The flags, LoadHeader and ApplyPermissions run on every request. The combo, the grid and
        /// the query-string alerts run only on the first request.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.HasMaskedInput = true;
                this.HasCalendar = true;

                this.LoadHeader();
                this.ApplyPermissions();
                if (!Page.IsPostBack)
                {
                    this.LoadComboStatus();
                    Interface_LoadList();
                    // A ManualRequest or Cancel value of exactly "0" shows the matching success
                    // alert. Both alerts can appear together, and any other value or a missing key
                    // shows nothing.
                    if (Request.QueryString["ManualRequest"] == "0")
                    {
                        this.MasterPage.JavaScriptAlert(GetLocalResourceObject("ManualRequestSuccess").ToString(), (int)BaseMaster.JavaScriptAlertType.Success);
                    }
                    if (Request.QueryString["Cancel"] == "0")
                    {
                        this.MasterPage.JavaScriptAlert(GetLocalResourceObject("CancelSuccess").ToString(), (int)BaseMaster.JavaScriptAlertType.Success);
                    }
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, (int)BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #endregion

        #region Protected Methods
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        /// <summary>
        /// Passes 1 so that a new filter starts from the first page.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadList(1);
        }

        protected void grdSAPIntegration_RowCommand(object sender, GridViewCommandEventArgs e)
        {
        }

        /// <summary>
        /// Cell indexes follow the grid's column order in the markup. Runs with status W get "-" in
        /// cells 0 and 1.
        /// </summary>
        protected void grdSAPIntegration_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;

                if (drv["SIMT_STATUS"].ToString() == "W")
                {
                    e.Row.Cells[0].Text = "-";
                    e.Row.Cells[1].Text = "-";
                }

                // Cell 4 keeps its bound value when executed equals the total. Otherwise it shows
                // both numbers, so 7 successes and 1 error out of 10 gives "8 de 10".
                int executed = Convert.ToUInt16(drv["SIMT_SUCCESS"]) + Convert.ToUInt16(drv["SIMT_ERROR"]);
                int total = Convert.ToUInt16(drv["SIMT_TOTAL"]);
                if (executed != total)
                {
                    e.Row.Cells[4].Text = string.Format("{0} de {1}", executed, total);
                }

                // The type label comes from resource key "SIMT_TYPE_" plus the row's type code.
                e.Row.Cells[5].Text = GetLocalResourceObject("SIMT_TYPE_" + drv["SIMT_TYPE"].ToString()).ToString();

                // SIMT_ARGS holds semicolon-separated values, and only the first two are shown.
                // For example, "A;B;C" renders as "A&nbsp|&nbspB", with the third part dropped.
                String args = drv["SIMT_ARGS"].ToString();
                if (!string.IsNullOrEmpty(args))
                {
                    e.Row.Cells[6].Text = args.Split(';')[0] + "&nbsp|&nbsp" + args.Split(';')[1];
                }
                e.Row.Cells[7].Text = GetLocalResourceObject("SIMT_STATUS_" + drv["SIMT_STATUS"].ToString()).ToString();

                // For runs with status W or O, an image is appended to the status cell. Clicking
                // it calls the client-side cancelExecution with the row's SIMT_ID.
                if(drv["SIMT_STATUS"].ToString() == "W" || drv["SIMT_STATUS"].ToString() == "O") {
                    e.Row.Cells[7].Text += "<img class='imgCancel' src='../../../Images/bt_excluir.png' title='Cancelar' onclick='cancelExecution(" + drv["SIMT_ID"].ToString() + ");' />";
                }                
            }
        }

        /// <summary>
        /// Navigation is left to the base page's GoBackPage.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }
        #endregion

        #region IPaging Members
        /// <summary>
        /// Ignores the paging argument and reloads at the pager's atualpage.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            this.Interface_LoadList(this.Wuc_Paginacao1.atualpage);
        }
        #endregion
    }
}
