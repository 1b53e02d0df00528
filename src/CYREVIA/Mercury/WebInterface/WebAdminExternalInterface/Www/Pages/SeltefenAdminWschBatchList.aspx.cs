/*
 * Shows a provider's period summary and paged batches, and approves the selected batches within
 * the period's remaining quota. The provider comes from a numeric PRV_ID in the request, kept as
 * gPrvId with the filter hidden, or from the dropdown when gPrvId is 0. Interface_LoadBatchList
 * runs ListPeriodBatch for the header, hidden remaining total and gPrliID, then ListBatch for the
 * batch grid and pager. Row binding stores each batch's record count in its checkbox.
 * btnLiberar_Click sums the newly checked counts against a freshly read quota, approves each batch
 * through LiberarBatch, reloads and opens a receipt report.
 */
#region Usings
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using DataObjectsTd = CYREVIA.Mercury.DataObjects.DataObjectsTd;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class SeltefenAdminWschBatchList : BaseSeltefenPage, CYREVIA.Framework.DataBase.IPaging
    {
        protected Literal litNameSchool;
        protected HtmlSelect ddlNameSchool;
        protected Button btnFilter;
        protected Literal litCity;
        protected Literal litServiceStation;
        protected Literal ltrPeriodo;
        protected GridView grdPeriod;
        protected HtmlInputHidden hdnValoreRestante;
        protected Literal ltrSchoolData;
        protected GridView grdBatch;
        protected UserControls.uc_Paging Wuc_Paginacao1;
        protected Button btnLiberar;
        protected Button btnBack;

        /// <summary>
        /// Period id from the first ListPeriodBatch row, kept in view state across postbacks so
        /// LiberarBatch can send it; it is 0 until a list has loaded.
        /// </summary>
        private int gPrliID
        {
            get
            {
                if (ViewState["PrliID"] != null)
                    return int.Parse(ViewState["PrliID"].ToString());
                else
                    return 0;
            }
            set { ViewState["PrliID"] = value; }
        }
        /// <summary>
        /// Provider id taken from the request's PRV_ID and kept in view state; 0 means the dropdown
        /// filter supplies the provider instead.
        /// </summary>
        private int gPrvId
        {
            get
            {
                if (ViewState["gPrvId"] != null)
                    return int.Parse(ViewState["gPrvId"].ToString());
                else
                    return 0;
            }
            set { ViewState["gPrvId"] = value; }
        }

        private void Interface_LoadBatchList()
        {
            Interface_LoadBatchList(1);
        }
        private void Interface_LoadBatchList(int pPage)
        {
            try
            {
                // Variavel que recebe o retorno de sucesso/falha da Operação
                OperationResult result = new OperationResult();

                // Inicializa a coleção de campos da tabela
                DataFieldCollection dataField = new DataFieldCollection();

                // Colocando os campos selecionado com opção na tela
                if (gPrvId == 0)
                {
                    // Only the dropdown path needs a choice; if the empty first item is still
                    // selected, the load stops after an alert.
                    if (String.IsNullOrEmpty(ddlNameSchool.Value))
                    {
                        this.MasterPage.JavaScriptAlert("Por favor preencha um dos campos do filtro", MasterPages.BaseMaster.JavaScriptAlertType.Error);
                        return;
                    }

                    // The approve button and period label appear only once a provider has been
                    // chosen through the filter.
                    btnLiberar.Visible = true;
                    ltrPeriodo.Visible = true;

                    if (!String.IsNullOrEmpty(ddlNameSchool.Value))
                        dataField.Add(ProviderTd._PRV_ID, ddlNameSchool.Value);
                }
                else
                {
                    dataField.Add(ProviderTd._PRV_ID, gPrvId);
                }

                // The header values below all come from row 0, so an empty result throws there and
                // ends in the catch alert, which also skips the batch list.
                result = DataObjects.DataObjects.Batch.ListPeriodBatch(LocalInstance.ConnectionInfo, dataField);

                if (result.IsValid)
                {
                    grdPeriod.DataSource = result.ReturnObject;
                    grdPeriod.DataBind();

                    DataTable temp = (DataTable)result.ReturnObject;
                    
                    litCity.Text = "CIDADE: " + temp.Rows[0]["CIDADE"].ToString();
                    hdnValoreRestante.Value = temp.Rows[0]["TOTAL_RESTANTE"].ToString();
                    litServiceStation.Text = "POSTO DE ATENDIMENTO: " + temp.Rows[0]["POSTOTRABALHO"].ToString();
                    ltrSchoolData.Text = temp.Rows[0]["PRV_ID"].ToString() + " - " + temp.Rows[0]["PRV_DESC"].ToString();
                    // Kept for LiberarBatch, which runs on a later postback.
                    gPrliID = int.Parse(temp.Rows[0]["PRLI_ID"].ToString());
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }

                // Uses the same provider field as the period query, with page pPage and 10 rows
                // per page; the result carries both the rows and ready-made paging data.
                result = DataObjects.DataObjects.Batch.ListBatch(LocalInstance.ConnectionInfo, dataField, pPage, 10);

                if (result.IsValid)
                {
                    Data data = (Data)result.ReturnObject;
                    
                    grdBatch.DataSource = data.dataTable;
                    grdBatch.DataBind();

                    Wuc_Paginacao1.Paging(data.paging);
                    Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }

            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        private void Interface_LoadPage()
        {
            try
            {
                HasMaskedInput = true;
                HasGrid = true;
                HasMaskedInput = true;

                LoadHeader();

                if (!Page.IsPostBack)
                {
                    int tempPRVID;
                    // A missing PRV_ID becomes an empty string and fails the parse, as does a
                    // non-numeric one, so the page starts in filter mode with the pager hidden
                    // until a search.
                    if (!Int32.TryParse(Request["PRV_ID"] != null ? Request["PRV_ID"].ToString() : "", out tempPRVID))
                    {
                        Wuc_Paginacao1.Visible = false;

                        // Carregando lista de escolas
                        ddlNameSchool.DataSource = DataObjects.Provider.ListIdAndDesc(LocalInstance.ConnectionInfo, new DataFieldCollection()).ReturnObject;
                        ddlNameSchool.DataValueField = "PRV_ID";
                        ddlNameSchool.DataTextField = "ESCOLA";
                        ddlNameSchool.DataBind();

                        // Inserindo opção vazia
                        ddlNameSchool.Items.Insert(0, new ListItem { Text = "", Value = "", Selected = true });
                    }
                    else
                    {
                        // A valid PRV_ID fixes the provider: it is kept in view state, the list
                        // loads at once and the filter controls are hidden.
                        this.gPrvId = tempPRVID;
                        this.Interface_LoadBatchList(1);
                        
                        // Ocultando filtro
                        this.ddlNameSchool.Visible = false;
                        this.litNameSchool.Visible = false;
                        this.btnFilter.Visible = false;
                    }

                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        /// Re-reads TOTAL_RESTANTE from the database at approval time instead of using the hidden
        /// field; a failed query throws, and btnLiberar_Click turns that into an alert.
        /// </summary>
        private int GetRemainingQuota()
        {
            DataFieldCollection dataField = new DataFieldCollection();

            if (gPrvId == 0)
                dataField.Add(ProviderTd._PRV_ID, ddlNameSchool.Value);
            else
                dataField.Add(ProviderTd._PRV_ID, gPrvId);

            OperationResult result = DataObjects.DataObjects.Batch.ListPeriodBatch(LocalInstance.ConnectionInfo, dataField);

            if (!result.IsValid)
                throw new Exception(result.GetFullErrorMessages());

            DataTable temp = (DataTable)result.ReturnObject;
            return int.Parse(temp.Rows[0]["TOTAL_RESTANTE"].ToString());
        }
        private void LiberarBatch(int pBatchId)
        {
            // Variavel que recebe o retorno de sucesso/falha da Operação
            OperationResult result = new OperationResult();
            try
            {
                // Inicializa a coleção de campos da tabela
                DataFieldCollection dataField = new DataFieldCollection();
                // Sends the batch id, current time, session user name, status 'O' and gPrliID to
                // UpdateBatch for this one batch.
                dataField.Add(DataObjectsTd.BatchTd._PRB_ID, pBatchId);
                dataField.Add(DataObjectsTd.BatchTd._PRB_REGDATE, DateTime.Now);
                dataField.Add(DataObjectsTd.BatchTd._PRB_REGUSER, SessionUser.Name);
                dataField.Add(DataObjectsTd.BatchTd._PRB_STATUS, 'O');
                // BatchDo finds PRLI_ID by name and the number type (0), which the one-argument DataField lacks
                dataField.Add(new DataField("PRLI_ID", DataFieldType.Number), gPrliID);
                // Atualizando Registro
                result = DataObjects.DataObjects.Batch.UpdateBatch(LocalInstance.ConnectionInfo, dataField);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
            // A failed update is passed on to the caller, so the batches are not reported approved.
            if (!result.IsValid)
                throw new InvalidOperationException(result.GetFullErrorMessages());
        }

        #region Events
        protected void grdBatch_OnRowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "imbDetailBatch")
            {
                // The command argument is the batch id, parsed as an integer for the details page
                // query string.
                int countSelected = Convert.ToInt32(e.CommandArgument);

                string UrlSelected = this.MasterPage.BaseURL + "Seltefen/Admin/WSCH/BatchDetails.aspx?BatchId=" + countSelected;

                Response.Redirect(UrlSelected);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadBatchList();
        }
        protected void btnBack_Click(object sender, EventArgs e)
        {
            base.GoBackPage();
        }
        protected void grdBatch_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;

                // The checkbox value carries the batch's record quantity, which btnLiberar_Click
                // reads back to total the selection.
                int recordQty = int.Parse(drv["PRS_RECORDQTY"].ToString());
                var chkRowBatch = (HtmlInputCheckBox)e.Row.FindControl("chkRowBatch");
                var imbDetailBatch = (ImageButton)e.Row.FindControl("imbDetailBatch");

                chkRowBatch.Value = recordQty.ToString();

                // Batches whose PRB_LIBERADO text contains APROVADO show as checked and disabled,
                // with no details button, and both approval loops skip disabled boxes.
                if (drv["PRB_LIBERADO"].ToString().Contains("APROVADO"))
                {
                    chkRowBatch.Checked = true;
                    chkRowBatch.Disabled = true;
                    imbDetailBatch.Visible = false;
                }
            }
        }
        protected void btnLiberar_Click(object sender, EventArgs e)
        {
            try
            {
                #region Validando se o Total do Período é compativel com a somatória dos Lotes
                // Example: with 50 remaining, newly checked batches of 20 and 25 leave 5 and
                // approval goes ahead, while batches of 20 and 40 leave -10 and nothing is
                // approved.
                int resto = GetRemainingQuota();

                foreach (GridViewRow row in grdBatch.Rows)
                {
                    var chkRowBatch = (HtmlInputCheckBox)row.FindControl("chkRowBatch");

                    // Disabled rows are already approved, so they are left out rather than counted
                    // against the quota a second time.
                    if (chkRowBatch.Checked && !chkRowBatch.Disabled)
                        resto -= int.Parse(chkRowBatch.Value);
                }
                #endregion

                if (resto >= 0)
                {
                    // LiberarBatch throws on a failed update, which stops this loop; batches
                    // updated earlier in the loop stay updated, and the catch below shows the
                    // error.
                    foreach (GridViewRow row in grdBatch.Rows)
                    {
                        var chkRowBatch = (HtmlInputCheckBox)row.FindControl("chkRowBatch");

                        if (chkRowBatch.Checked && !chkRowBatch.Disabled)
                        {
                            int BatchId;

                            // The id comes from the grid's DataKeys for the row; a value that does
                            // not parse leaves BatchId at 0.
                            int.TryParse(grdBatch.DataKeys[row.RowIndex].Value.ToString(), out BatchId);

                            LiberarBatch(BatchId);
                        }
                    }

                    // Reloading page 1 rebinds the grid, so newly approved batches now show as
                    // disabled.
                    Interface_LoadBatchList(1);

                    this.MasterPage.JavaScriptAlert("Lotes Aprovados com sucesso.", MasterPages.BaseMaster.JavaScriptAlertType.Information);

                    // Imprimindo Relatorio propriamente dito
                    string PRV_ID = ddlNameSchool.Value;
                    string PRV_LOCAL = this.litServiceStation.Text;
                    string PRV_DESC = ddlNameSchool.Items.FindByValue(ddlNameSchool.Value).Text;
                    string userName = this.SessionUser.Name;

                    // Report parameters are joined as name=value pairs separated by §, then
                    // URL-encoded together as a single query value.
                    string Parameters = string.Empty;

                    Parameters += "P_PRV_ID=" + PRV_ID;
                    Parameters += "§P_USER_NAME=" + userName;
                    Parameters += "§P_PRV_DESC=" + PRV_DESC;
                    Parameters += "§P_PRL_LOCAL=" + PRV_LOCAL;

                    var nameReport = "ReceiveConfirm.rpt";
                    var titleReport = "Relatório de Confirmação de Recebimento";
                    var urlReport = this.MasterPage.BaseURL + "Seltefen/ReportViewer/wfm_ReportViewerPDF.aspx?Report=" + nameReport + "&Title=" + HttpUtility.UrlEncode(titleReport) + "&FileName=ReportPreviewCard&Parameters=" + HttpUtility.UrlEncode(Parameters);

                    // The report opens in a new window on page load; JavaScriptStringEncode
                    // escapes the URL so it fits inside the single-quoted script string.
                    this.MasterPage.AddJavaScriptBodyOnLoad("window.open('" + HttpUtility.JavaScriptStringEncode(urlReport) + "')");
                }
                else
                {
                    this.MasterPage.JavaScriptAlert("Quantidade de alunos no lote ultrapassa o limite permitido.", MasterPages.BaseMaster.JavaScriptAlertType.Information);
                }

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        /// <summary>
        /// Explicit interface implementation called by the paging control; it ignores the argument
        /// and reloads at the control's atualpage.
        /// </summary>
        void IPaging.PopulateSource(Data.Paging paging)
        {
            try
            {
                this.Interface_LoadBatchList(this.Wuc_Paginacao1.atualpage);
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
    }
}
