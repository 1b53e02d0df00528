/*
 * Lists record card batches in a paged grid that can be filtered by registration date and by lot
 * id, and opens the detail page of a chosen batch. The first load fills the grid at the pager's
 * current page. After that, the search button restarts at page 1 and the paging control reloads
 * through PopulateSource. Both read the filter text boxes, so the filters apply to every page. A
 * date that fails to parse is cleared, and that search runs without the date filter.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.GarvaRo;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmExternalRecordCardMtList : BaseSeltefenPage, IPaging
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, including postbacks from search, paging and grid commands.
            Interface_LoadPage();
        }

        /// <summary>
        /// Carrega a página.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                MasterPage.AddJavaScript("Pages/frmExternalRecordCardMtList.js");

                this.HasGrid = true;
                this.LoadHeader();

                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                if (!this.Page.IsPostBack)
                {
                    // Only the first request fills the grid; postbacks rely on view state until a
                    // handler reloads it.
                    Interface_LoadExternalRecordCardMtList();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Popula o grid atribuindo resultado da Select.
        /// </summary>
        private void Interface_LoadExternalRecordCardMtList()
        {
            Interface_LoadExternalRecordCardMtList(Wuc_Paginacao1.atualpage);
        }

        private void Interface_LoadExternalRecordCardMtList(int pPage)
        {
            OperationResult _result = new OperationResult();
            DataFieldCollection parameters = new DataFieldCollection();

            // The date must match day/month/four-digit year exactly. Any other text throws, and
            // the catch empties the box so the search runs without that filter.
            if (!string.IsNullOrEmpty(txtDateERCM.Text.Trim()))
            {
                try
                {
                    DateTime regDateIni = DateTime.ParseExact(txtDateERCM.Text, "dd/MM/yyyy", null);
                    parameters.Add(TableDefinitions.ExternalRecordCardMtTd._ERCM_REGDATE, regDateIni);
                }
                catch (Exception)
                {
                    txtDateERCM.Text = string.Empty;
                }
            }

            // The lot filter is passed as typed, without trimming, against the batch id.
            if (!string.IsNullOrEmpty(txtLot.Text.Trim())) parameters.Add(TableDefinitions.ExternalRecordCardMtTd._ERCM_ID, this.txtLot.Text);

            // Sends the collected filters, which may be none, to the data layer with the requested
            // page and the configured PageSize.
            _result = WebAdminExternalInterfaces.ExternalRecordCardMt.List(LocalInstance.ConnectionInfo, parameters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (_result.IsValid)
            {
                Data data = (Data)_result.ReturnObject;
                gvExternalRecordCardMt.DataSource = data.dataTable;
                gvExternalRecordCardMt.DataBind();
                Wuc_Paginacao1.Paging(data.paging);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(_result));
            }
        }
        //--------------------------------------------------------------------
        // Chamado da interface Paginação
        //--------------------------------------------------------------------
        /// <summary>
        /// Atualiza o conteúdo do grid relacionado dependendo do Estado de Paginação
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            // Reached through IPaging; the argument is ignored and the current filters are
            // reapplied at the pager's own page.
            Interface_LoadExternalRecordCardMtList(Wuc_Paginacao1.atualpage);
        }

        protected void btnResearch_Click(object sender, EventArgs e)
        {
            // A new search starts at page 1, so a smaller result set cannot leave the pager on a
            // page that no longer exists.
            Interface_LoadExternalRecordCardMtList(1);
        }

        /// <summary>
        /// Evento DataBind do grid. Formata as datas.
        /// </summary>
        protected void gvExternalRecordCardMt_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    string sDate;

                    sDate = DataBinder.Eval(e.Row.DataItem, "ERCM_DATE").ToString();
                    Label lblDate = (Label)e.Row.FindControl("colERCM_DATE");
                    // Uses the DateOutPutConfig app setting, a different key from the one used for
                    // detail line dates.
                    if (!string.IsNullOrEmpty(sDate)) lblDate.Text = Convert.ToDateTime(sDate).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"].ToString());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        protected void gvExternalRecordCardMt_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Consultar")
            {
                // CommandArgument is read as an index into the grid's current rows.
                int index = Convert.ToInt32(e.CommandArgument);
                GridViewRow gridItem = gvExternalRecordCardMt.Rows[index];

                HiddenField hidRowEditId = (HiddenField)gridItem.FindControl("hidRowId");

                String sAspxPage;

                // Passes the batch id from the row's hidden field as RowId to the detail list
                // page.
                sAspxPage = MasterPage.BaseURL + "Seltefen/IntegrZalriTro/frmExternalRecordCardDtList.aspx?RowId=" + hidRowEditId.Value;

                Response.Redirect(sAspxPage);
            }
        }
    }
}
