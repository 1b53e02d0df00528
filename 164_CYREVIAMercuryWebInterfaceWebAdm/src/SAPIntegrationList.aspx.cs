/*
 * Lists SAP integration runs in a paged grid that can be filtered by registration date and status.
 * Page_Load goes through Interface_LoadPage, which on the first request fills the status combo and
 * loads the current page. Later loads come from the filter button or from the pager control
 * calling PopulateSource. Each load validates the date text, builds a DataFieldCollection of
 * filters, asks SAPIntegration.List for one page and binds the returned table, and RowDataBound
 * then rewrites cells row by row. Failures at any step surface as a JavaScript error alert from
 * the master page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SAPIntegrationList : BaseSeltefenPage, IPaging
    {
        /// <summary>
        /// Hides the base Profile with a typed view of the request's profile; the cast throws if
        /// the configured profile is not a DefaultProfile.
        /// </summary>
        protected new DefaultProfile Profile { get { return (DefaultProfile)this.Context.Profile; } }
        protected new HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }

        private void ApplyPermissions()
        {
            
        }

        private void LoadComboStatus()
        {
            // Clearing first keeps the items from doubling if this runs again. The first item's
            // empty value means no status filter, which Interface_LoadList checks before adding
            // the status condition.
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_all").ToString(), string.Empty));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIMT_STATUS_W").ToString(), "W"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIMT_STATUS_O").ToString(), "O"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIMT_STATUS_S").ToString(), "S"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIMT_STATUS_C").ToString(), "C"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIMT_STATUS_E").ToString(), "E"));
        }

        /// <summary>
        /// Takes the page number the pager control currently holds, so the filter button reloads
        /// that page rather than resetting to the first.
        /// </summary>
        private void Interface_LoadList()
        {
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }
        private void Interface_LoadList(int pPage)
        {
            OperationResult operation;
            DataFieldCollection filterCollection = new DataFieldCollection();

            try
            {
                // Validation runs first; if the date text fails, the list is not queried and the
                // grid keeps what it showed before.
                operation = ValidateFields();
                if (operation.IsValid)
                {
                    // The filter receives the raw text typed in the box, not a parsed DateTime;
                    // ValidateFields only ensures that the text parses.
                    if(!String.IsNullOrEmpty(txtDate.Text.Trim()))
                        filterCollection.Add(TableDefinitions.SAPIntegrationMtTd._SIMT_REGDATE, txtDate.Text);
                    if(!String.IsNullOrEmpty(ddlStatus.SelectedValue))
                        filterCollection.Add(TableDefinitions.SAPIntegrationMtTd._SIMT_STATUS, ddlStatus.SelectedValue);

                    // Page size comes from settings through Convert.ToInt32. ReturnObject is a
                    // Data carrying both the page's table and the paging state for the pager.
                    operation = SAPIntegration.List(LocalInstance.ConnectionInfo, filterCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
                    if (operation.IsValid)
                    {
                        Data data = (Data)operation.ReturnObject;
                        grdSAPIntegration.DataSource = data.dataTable;
                        grdSAPIntegration.DataBind();
                        Wuc_Paginacao1.Paging(data.paging);
                        // The pager is hidden when the requested page comes back with no rows.
                        Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;
                    }
                    else
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(operation.GetErrorMessages(), MessagesForms.error);
                    }
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(operation.GetErrorMessages(), MessagesForms.error);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MessagesForms.error);
            }
        }

        private OperationResult ValidateFields()
        {
            OperationResult operation = new OperationResult();
            DateTime dtParsed;

            // An empty box is accepted and means no date filter. Any other text must parse with
            // DateTime.TryParse under the current culture; otherwise the key InvalidDate is added
            // to the result.
            if (!String.IsNullOrEmpty(txtDate.Text))
            {
                if (!DateTime.TryParse(txtDate.Text, out dtParsed)) operation.AddErrorMessage("InvalidDate");
            }            

            return operation;
        }

        #region Interface Methods

        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                HasMaskedInput = true;
                HasCalendar = true;
                this.LoadHeader();
                this.ApplyPermissions();

                // The combo and list are loaded only on the first request. On postbacks, view
                // state keeps the combo's items and selection, and reloads come from the filter
                // button or the pager.
                if (!Page.IsPostBack)
                {
                    this.LoadComboStatus();
                    this.Interface_LoadList();
                    // A query value of exactly "0" for ManualRequest or Cancel shows the matching
                    // success message after the list has loaded. Any other value, or none, shows
                    // nothing.
                    if (Request.QueryString["ManualRequest"] == "0") ((BaseMaster)this.MasterPage).JavaScriptAlert(this.GetLocalResourceObject("ManualRequestSuccess").ToString(), MessagesForms.info);
                    if (Request.QueryString["Cancel"] == "0") ((BaseMaster)this.MasterPage).JavaScriptAlert(this.GetLocalResourceObject("CancelSuccess").ToString(), MessagesForms.info);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MessagesForms.error);
            }
        }

        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadList();
        }

        protected void grdSAPIntegration_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            switch (e.CommandArgument.ToString())
            {
                case "Details":
                    break;
            }
        }

        protected void grdSAPIntegration_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;

                // Rows with status W get a dash in their first two cells instead of the bound
                // values.
                if (drv["SIMT_STATUS"].ToString() == "W")
                {
                    e.Row.Cells[0].Text = "-";
                    e.Row.Cells[1].Text = "-";
                }

                // The count compared with the total is SIMT_SUCCESS plus SIMT_ERROR. For example,
                // 3 plus 1 against a total of 10 writes "4 de 10" into the fifth cell, while 6
                // plus 4 against 10 leaves the bound text unchanged.
                Int32 intSuccess = Convert.ToUInt16(drv["SIMT_SUCCESS"]) + Convert.ToUInt16(drv["SIMT_ERROR"]);
                Int32 intTotal = Convert.ToUInt16(drv["SIMT_TOTAL"]);
                if (intSuccess != intTotal) e.Row.Cells[4].Text = String.Format("{0} de {1}", intSuccess, intTotal);

                // Type and status cells are replaced by local resources whose keys are the prefix
                // plus the raw code, so every code stored in the data needs a matching resource
                // entry.
                e.Row.Cells[5].Text = this.GetLocalResourceObject("SIMT_TYPE_" + drv["SIMT_TYPE"].ToString()).ToString();

                // SIMT_ARGS is read as semicolon-separated text, and its first two parts are shown
                // joined by a bar between non-breaking spaces. A manual request stores its date
                // and vehicle count this way, so "date;12" shows the date, a bar, then 12.
                String pArgs = drv["SIMT_ARGS"].ToString();
                if(!String.IsNullOrEmpty(pArgs))
                    e.Row.Cells[6].Text = pArgs.Split(';')[0] + "&nbsp|&nbsp" + pArgs.Split(';')[1];

                e.Row.Cells[7].Text = this.GetLocalResourceObject("SIMT_STATUS_" + drv["SIMT_STATUS"].ToString()).ToString();

                // Runs with status W or O also get a clickable image that calls the client-side
                // cancelExecution function with the row's SIMT_ID.
                if (drv["SIMT_STATUS"].ToString() == "W" || drv["SIMT_STATUS"].ToString() == "O") e.Row.Cells[7].Text += "<img class='imgCancel' src='../../../Images/bt_excluir.png' title='Cancelar' onclick='cancelExecution(" + drv["SIMT_ID"].ToString() + ");' />";
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }

        #endregion

        #region Paging

        //Classe para implementar a interface de Paginacao (obrigatório)
        /// <summary>
        /// Interface do Paging
        /// </summary>
        /// <param name="paging">Paging do objeto DataSet</param>
        public void PopulateSource(Data.Paging paging)
        {
            // The paging argument is not read. The page number comes from the pager control, and
            // all filters are rebuilt from the current form values.
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
