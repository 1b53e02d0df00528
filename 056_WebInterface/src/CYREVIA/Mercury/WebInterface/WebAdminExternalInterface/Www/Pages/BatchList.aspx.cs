/*
 * Lists a school's period rows and its batches, and lets the user approve selected batches within
 * the remaining quota. The school comes from one of two places: the PRV_ID request value, which
 * hides the filter and loads at once, or the dropdown plus the filter button.
 * Interface_LoadBatchList fills the period grid and the header literals from the first period row
 * and stores PRLI_ID in ViewState, then loads one page of batches; grdBatch_RowDataBound puts each
 * batch's record count into its checkbox. btnLiberar_Click sums the checked counts against a fresh
 * TOTAL_RESTANTE, updates each batch through LiberarBatch, reloads the list and opens a receipt
 * PDF.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using BaseMaster = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using DataObjects = CYREVIA.Mercury.DataObjects.DataObjects;
    using DataObjectsTd = CYREVIA.Mercury.DataObjects.DataObjectsTd;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

    /// <summary>
    /// Interface de Apoio para a Lista de Lotes
    /// </summary>
    public class BatchList : CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BaseSeltefenPage, CYREVIA.Framework.DataBase.IPaging
    {
        #region Controls TableDefinitions

        protected System.Web.UI.WebControls.Literal litNameSchool;
        protected System.Web.UI.HtmlControls.HtmlSelect ddlNameSchool;
        protected System.Web.UI.WebControls.Button btnFilter;

        protected System.Web.UI.WebControls.Literal litCity;
        protected System.Web.UI.WebControls.Literal litServiceStation;
        protected System.Web.UI.WebControls.Literal ltrPeriodo;

        protected System.Web.UI.WebControls.GridView grdPeriod;
        protected HtmlInputHidden hdnValoreRestante;

        protected System.Web.UI.WebControls.Literal ltrSchoolData;
        protected System.Web.UI.WebControls.GridView grdBatch;
        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        protected System.Web.UI.WebControls.Button btnLiberar;

        protected System.Web.UI.WebControls.Button btnBack;

        #endregion

        #region Private Properties

        /// <summary>
        /// Limit id taken from the first period row of the last load. It is kept in ViewState so
        /// LiberarBatch still has it on the approve postback, and it reads as 0 when no load has
        /// set it.
        /// </summary>
        private int gPrliID
        {
            get
            {
                if (this.ViewState["PrliID"] != null)
                    return int.Parse(this.ViewState["PrliID"].ToString());
                else
                    return 0;
            }
            set
            {
                this.ViewState["PrliID"] = value;
            }
        }

        /// <summary>
        /// School id from the PRV_ID request value; 0 means the school is chosen from ddlNameSchool
        /// instead, which every branch on gPrvId in this class checks.
        /// </summary>
        private int gPrvId
        {
            get
            {
                if (this.ViewState["gPrvId"] != null)
                    return int.Parse(this.ViewState["gPrvId"].ToString());
                else
                    return 0;
            }
            set
            {
                this.ViewState["gPrvId"] = value;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Loads the first page; the filter button uses it, so a new search always starts at page
        /// 1.
        /// </summary>
        private void Interface_LoadBatchList()
        {
            Interface_LoadBatchList(1);
        }

        /// <summary>
        /// Both queries use the same PRV_ID parameter: the period query fills the header and sets
        /// gPrliID, and the batch query fetches page pPage with 10 rows per page. A failed period
        /// query is alerted but the batch query still runs, and any exception ends the method with
        /// an alert.
        /// </summary>
        private void Interface_LoadBatchList(int pPage)
        {
            try
            {
                OperationResult vOutPut = new OperationResult();
                DataFieldCollection vWoParam = new DataFieldCollection();

                if (gPrvId == 0)
                {
                    // In dropdown mode an empty selection stops here, before the approve button
                    // and the period label are made visible.
                    if (String.IsNullOrEmpty(ddlNameSchool.Value))
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert("Por favor preencha um dos campos do filtro");
                        return;
                    }

                    btnLiberar.Visible = true;
                    ltrPeriodo.Visible = true;

                    if (!string.IsNullOrEmpty(ddlNameSchool.Value))
                    {
                        vWoParam.Add(TableDefinitions.ProviderTd._PRV_ID, ddlNameSchool.Value);
                    }
                }
                else
                {
                    vWoParam.Add(TableDefinitions.ProviderTd._PRV_ID, gPrvId);
                }


                vOutPut = DataObjects.Batch.ListPeriodBatch(Www.LocalInstance.ConnectionInfo, vWoParam);
                if (vOutPut.IsValid)
                {
                    grdPeriod.DataSource = vOutPut.ReturnObject;
                    grdPeriod.DataBind();
                    // Header values come only from row 0; if the period table has no rows the
                    // indexer throws and the catch below alerts the message.
                    var dt = (DataTable)vOutPut.ReturnObject;

                    this.litCity.Text = "CIDADE: " + dt.Rows[0]["CIDADE"];
                    this.hdnValoreRestante.Value = dt.Rows[0]["TOTAL_RESTANTE"].ToString();
                    this.litServiceStation.Text = "POSTO DE ATENDIMENTO: " + dt.Rows[0]["POSTOTRABALHO"];
                    this.ltrSchoolData.Text = dt.Rows[0]["PRV_ID"] + " - " + dt.Rows[0]["PRV_DESC"];
                    // LiberarBatch sends gPrliID as PRLI_ID, so approvals are tied to the period
                    // loaded here.
                    this.gPrliID = int.Parse(dt.Rows[0]["PRLI_ID"].ToString());
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(vOutPut.GetErrorMessages());
                }

                vOutPut = DataObjects.Batch.ListBatch(Www.LocalInstance.ConnectionInfo, vWoParam, pPage, 10);

                if (vOutPut.IsValid)
                {
                    Data data = (Data)vOutPut.ReturnObject;
                    this.grdBatch.DataSource = data.dataTable;
                    this.grdBatch.DataBind();
                    Wuc_Paginacao1.Paging(data.paging);
                    // The pager is hidden when the current page has no batches.
                    Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;
                }
                else
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(vOutPut.GetErrorMessages());

            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Runs on every request to set the page flags and the header; the school selection and the
        /// first load happen only on the first request, not on postbacks.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasMaskedInput = true;
                this.HasGrid = true;

                this.HasMaskedInput = true;
                this.LoadHeader();
                if (!Page.IsPostBack)
                {

                    int escolaId;
                    // A missing or non-numeric PRV_ID, for example "abc", fails TryParse and
                    // leaves the page in dropdown mode.
                    string id = Request["PRV_ID"] != null ? Request["PRV_ID"].ToString() : "";
                    if (!int.TryParse(id, out escolaId))
                    {

                        Wuc_Paginacao1.Visible = false;

                        this.ddlNameSchool.DataSource = CYREVIA.Mercury.DataObjects.Provider.ListIdAndDesc(Www.LocalInstance.ConnectionInfo, new DataFieldCollection()).ReturnObject;
                        this.ddlNameSchool.DataValueField = "PRV_ID";
                        this.ddlNameSchool.DataTextField = "ESCOLA";
                        this.ddlNameSchool.DataBind();

                        // The empty first item is selected, so the user must pick a school before
                        // filtering, which Interface_LoadBatchList enforces.
                        this.ddlNameSchool.Items.Insert(0, new ListItem() { Text = "", Value = "", Selected = true });
                    }
                    else
                    {
                        // gPrvId must be stored before loading, since Interface_LoadBatchList
                        // reads it to skip the dropdown check; the filter controls are then hidden
                        // because the school is fixed.
                        gPrvId = escolaId;
                        Interface_LoadBatchList(1);
                        ddlNameSchool.Visible = false;
                        litNameSchool.Visible = false;
                        btnFilter.Visible = false;
                    }


                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Marks one batch with status 'O', the current time and the session user, tied to gPrliID.
        /// An exception is alerted, and any invalid result is then thrown to the caller.
        /// </summary>
        private void LiberarBatch(int pBatchId)
        {
            OperationResult vOutPut = new OperationResult();
            try
            {
                DataFieldCollection vWoParam = new DataFieldCollection();

                vWoParam.Add(DataObjectsTd.BatchTd._PRB_ID, pBatchId);
                vWoParam.Add(DataObjectsTd.BatchTd._PRB_REGDATE, DateTime.Now);
                vWoParam.Add(DataObjectsTd.BatchTd._PRB_REGUSER, SessionUser.Name);
                vWoParam.Add(DataObjectsTd.BatchTd._PRB_STATUS, 'O');
                vWoParam.Add(new DataField("PRLI_ID", 0), gPrliID);

                vOutPut = DataObjects.Batch.UpdateBatch(Www.LocalInstance.ConnectionInfo, vWoParam);
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
            // A failed update is passed on to the caller, so the batches are not reported approved.
            if (!vOutPut.IsValid)
                throw new InvalidOperationException(vOutPut.GetFullErrorMessages());
        }


        #endregion

        #region Events

        /// <summary>
        /// The command argument is the batch id, which is passed as BatchId to the details page.
        /// </summary>
        protected void grdBatch_OnRowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "imbDetailBatch")
            {
                int vIndex = Convert.ToInt32(e.CommandArgument);
                string vURL = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/WSCH/BatchDetails.aspx?BatchId=" + vIndex;
                Response.Redirect(vURL);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadBatchList();
        }
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// The checkbox value carries the batch's PRS_RECORDQTY, so btnLiberar_Click can sum it
        /// without another query.
        /// </summary>
        protected void grdBatch_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var vRowView = (DataRowView)e.Row.DataItem;
                var recordQty = int.Parse(vRowView["PRS_RECORDQTY"].ToString());
                var cbRow = (HtmlInputCheckBox)e.Row.FindControl("chkRowBatch");
                var imbBatchDetails = (ImageButton)e.Row.FindControl("imbDetailBatch");
                cbRow.Value = recordQty.ToString();
                // Batches whose PRB_LIBERADO text contains APROVADO show as checked but disabled
                // and lose the details button. The approve handler skips disabled boxes, so their
                // counts are not subtracted again and they are not updated twice.
                if (vRowView["PRB_LIBERADO"].ToString().Contains("APROVADO"))
                {
                    cbRow.Checked = true;
                    cbRow.Disabled = true;
                    imbBatchDetails.Visible = false;
                }
            }
        }

        /// <summary>
        /// Rereads TOTAL_RESTANTE from the database instead of using the page value, subtracts the
        /// record counts of newly checked batches, and approves only if the result is not negative.
        /// Example: remaining 50 with checked counts 20 and 25 leaves 5, so both are approved;
        /// counts 30 and 25 leave -5, and nothing is updated.
        /// </summary>
        protected void btnLiberar_Click(object sender, EventArgs e)
        {
            try
            {

                DataFieldCollection vRestParam = new DataFieldCollection();
                if (gPrvId == 0)
                    vRestParam.Add(TableDefinitions.ProviderTd._PRV_ID, ddlNameSchool.Value);
                else
                    vRestParam.Add(TableDefinitions.ProviderTd._PRV_ID, gPrvId);

                OperationResult vRestOut = DataObjects.Batch.ListPeriodBatch(Www.LocalInstance.ConnectionInfo, vRestParam);
                if (!vRestOut.IsValid)
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(vRestOut.GetErrorMessages());
                    return;
                }

                int vRestante = int.Parse(((DataTable)vRestOut.ReturnObject).Rows[0]["TOTAL_RESTANTE"].ToString());
                foreach (GridViewRow vCheckRow in grdBatch.Rows)
                {
                    var vCheck = (System.Web.UI.HtmlControls.HtmlInputCheckBox)vCheckRow.FindControl("chkRowBatch");
                    if (vCheck.Checked && !vCheck.Disabled)
                        vRestante -= int.Parse(vCheck.Value);
                }

                if (vRestante >= 0)
                {
                    // LiberarBatch throws on an invalid result, so the first failing batch stops
                    // the loop and earlier batches stay updated. The reload, success alert and PDF
                    // are then skipped in favour of the catch alert.
                    foreach (GridViewRow vRow in grdBatch.Rows)
                    {
                        if (((System.Web.UI.HtmlControls.HtmlInputCheckBox)vRow.FindControl("chkRowBatch")).Checked && !((System.Web.UI.HtmlControls.HtmlInputCheckBox)vRow.FindControl("chkRowBatch")).Disabled)
                        {
                            int vPrbId;
                            // The grid's data key holds the batch id; a value that does not parse
                            // leaves vPrbId at 0.
                            int.TryParse(this.grdBatch.DataKeys[vRow.RowIndex].Value.ToString(), out vPrbId);
                            LiberarBatch(vPrbId);
                        }
                    }

                    // Reloading at page 1 rebinds the grid, so approved rows come back disabled.
                    Interface_LoadBatchList(1);

                    ((BaseMaster)this.MasterPage).JavaScriptAlert("Lotes Aprovados com sucesso.", isError: true);

                    #region GERAR O PDF DO COMPROVANTE DE RECIMENTO DOS LOTES

                    var vWschProvider = ddlNameSchool.Value;
                    var vWschName = litServiceStation.Text;
                    // The receipt uses the dropdown's selected value and text as the school id and
                    // description, and the service station literal as the location.
                    var vLocal = ddlNameSchool.Items.FindByValue(ddlNameSchool.Value).Text;
                    var vUserName = SessionUser.Name;

                    var Parameters = string.Empty;
                    // Report parameters are name=value pairs joined by §, for example
                    // P_PRV_ID=12§P_USER_NAME=...; the whole string is URL-encoded below.
                    Parameters = Parameters + "P_PRV_ID=" + vWschProvider;
                    Parameters = Parameters + "§P_USER_NAME=" + vUserName;
                    Parameters = Parameters + "§P_PRV_DESC=" + vLocal;
                    Parameters = Parameters + "§P_PRL_LOCAL=" + vWschName;

                    const string vReport = "ReceiveConfirm.rpt";
                    const string vTitle = "Relatório de Confirmação de Recebimento";

                    string vURL = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/ReportViewer/wfm_ReportViewerPDF.aspx?Report=" + HttpUtility.UrlEncode(vReport) + "&Title=" + HttpUtility.UrlEncode(vTitle) + "&FileName=ReportPreviewCard&Parameters=" + HttpUtility.UrlEncode(Parameters);

                    ((BaseMaster)this.MasterPage).AddJavaScriptBodyOnLoad("window.open('" + HttpUtility.JavaScriptStringEncode(vURL) + "')");
                    #endregion
                }
                else
                    ((BaseMaster)this.MasterPage).JavaScriptAlert("Quantidade de alunos no lote ultrapassa o limite permitido.", isError: true);

            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        #endregion

        #region Page Methods
        /// <summary>
        /// The paging argument is not read; the current page comes from the pager control's
        /// atualpage.
        /// </summary>
        void IPaging.PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            try
            {
                this.Interface_LoadBatchList(Wuc_Paginacao1.atualpage);
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        #endregion
    }
}
