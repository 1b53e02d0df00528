/*
 * Shows one imported file batch with its header fields and a paged grid of its detail lines, and
 * lets the user resend chosen error lines for processing. On first load the batch id comes from
 * the RowId query value and is kept in hidRowEditId, so later requests read it there instead of
 * from the query string. The header query runs before the grid, so an unknown id raises an
 * exception and the grid is never filled. RowDataBound decides per line which status label, reject
 * link and selection checkbox appear. btnProcess_Click later relies on the checkbox visibility set
 * there to know which lines may be sent.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.GarvaRo;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using QueryDictionaries = CYREVIA.Mercury.DataObjects.QueryDictionaries;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmExternalFileImportDtList : BaseSeltefenPage, IPaging
    {
        /// <summary>
        /// Set only during the first load; the page object is rebuilt on every request, so
        /// postbacks read the id from hidRowEditId instead.
        /// </summary>
        private decimal gEFI_Id;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, including postbacks from the grid, the paging control and the
            // buttons.
            Interface_LoadPage();
        }

        /// <summary>
        /// Carrega a página.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // The script, grid flag, header and PageIni call are added on every request, so
                // postbacks keep the client-side setup.
                MasterPage.AddJavaScript("Pages/frmExternalFileImportDtList.js");

                this.HasGrid = true;
                this.LoadHeader();

                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");
                
                if (!this.Page.IsPostBack)
                {
                    // A missing or blank RowId aborts the first load, and the catch below shows
                    // the exception message as an alert.
                    if (Request.QueryString["RowId"] == null || string.IsNullOrEmpty(Request.QueryString["RowId"].ToString()))
                    {
                        throw new Exception("");
                    }

                    //Brinda correção do valor da chave tipo Decimal. Necessário ao inserir "1.896". Sem essa alteração ele entende como string
                    this.gEFI_Id = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(Request.QueryString["RowId"]);

                    //Carrega Id da Arquivo Mãe em controle Hidden
                    hidRowEditId.Value = gEFI_Id.ToString();

                    // The header must load before the grid, because RowDataBound compares each row
                    // against the txtEfiType text set here.
                    LoadExternalFileImportMt();

                    Interface_LoadExternalFileImportDtList();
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
        private void Interface_LoadExternalFileImportDtList()
        {
            // Reloads whatever page the paging control currently holds.
            Interface_LoadExternalFileImportDtList(Wuc_Paginacao1.atualpage);
        }

        private void LoadExternalFileImportMt()
        {
            OperationResult _result = new OperationResult();
            DataFieldCollection parameters = new DataFieldCollection();

            // Filters by the id kept in the hidden field rather than by gEFI_Id.
            parameters.Add(TableDefinitions.ExternalFileImportMtTd._EFI_ID, this.hidRowEditId.Value);
            DataTable navigationTable = Select.TableFrom(QueryDictionaries.GarvaRo.ExternalFileImportMtQd.qExternalFileImportMtById, parameters, LocalInstance.ConnectionInfo);

            // An id with no matching batch throws; Interface_LoadPage catches it and alerts, and
            // the grid stays unloaded.
            if (!(navigationTable.Rows.Count > 0)) throw new Exception("Lote inexistente.");

            this.txtEfiFileName.Text = navigationTable.Rows[0][TableDefinitions.ExternalFileImportMtTd._EFI_FILENAME.Name].ToString();
            // The stored EFI_TYPE number is used as an index into MeldaNexBr.gListTypeFile, and
            // the text found there is shown.
            this.txtEfiType.Text = MeldaNexBr.gListTypeFile[int.Parse(navigationTable.Rows[0][TableDefinitions.ExternalFileImportMtTd._EFI_TYPE.Name].ToString())];
            this.txtEfiExtCode.Text = navigationTable.Rows[0][TableDefinitions.ExternalFileImportMtTd._EFI_EXTCODE.Name].ToString();
            this.txtEfiRegQty.Text = navigationTable.Rows[0][TableDefinitions.ExternalFileImportMtTd._EFI_REGQTY.Name].ToString();
            this.txtEfiRegDate.Text = navigationTable.Rows[0][TableDefinitions.ExternalFileImportMtTd._EFI_REGDATE.Name].ToString();
        }

        private void Interface_LoadExternalFileImportDtList(int pPage)
        {
            OperationResult _result = new OperationResult();

            // Asks the data layer for one page of detail lines for the batch, sized by the
            // configured PageSize.
            _result = WebAdminExternalInterfaces.ExternalFileImportDt.List(LocalInstance.ConnectionInfo, hidRowEditId.Value, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (_result.IsValid)
            {
                Data data = (Data)_result.ReturnObject;
                gvExternalFileImportDt.DataSource = data.dataTable;
                gvExternalFileImportDt.DataBind();
                // Passes the returned paging state to the pager so its page links match the data.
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
            // The pager calls this through IPaging; the argument is ignored and the pager's own
            // current page is reloaded.
            Interface_LoadExternalFileImportDtList(Wuc_Paginacao1.atualpage);
        }

        

        /// <summary>
        /// Evento DataBind do grid. Formata as datas.
        /// </summary>
        protected void gvExternalFileImportDt_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkButton lBtnStatus = (LinkButton)e.Row.FindControl("btnStatus");
                CheckBox chk = (CheckBox)e.Row.FindControl("chkadd");
                string sStatus = DataBinder.Eval(e.Row.DataItem, "EFID_STATUS").ToString();
                Label lblStatus = (Label)e.Row.FindControl("colEFID_STATUS");
                string sDate = DataBinder.Eval(e.Row.DataItem, "EFID_REGDATE").ToString();
                Label lblDate = (Label)e.Row.FindControl("colEFID_REGDATE");

                // Dates are reformatted with the pattern in the DateTimeOutPutConfig app setting;
                // an empty value keeps the label's bound text.
                if(!string.IsNullOrEmpty(sDate)) lblDate.Text = Convert.ToDateTime(sDate).ToString(ConfigurationManager.AppSettings["DateTimeOutPutConfig"].ToString());

                // Stores the row index so RowCommand can find the row again through Rows[index].
                lBtnStatus.CommandArgument = e.Row.RowIndex.ToString();

                // Both controls start hidden and are shown only for the statuses handled below.
                chk.Visible = false;
                lBtnStatus.Visible = false;

                
                // R shows a link to the rejection details instead of the status label; E, W and A
                // show fixed labels, and any other code is shown as unknown.
                if (sStatus == "R")//Linha Rejeitada
                {
                    lBtnStatus.CommandName = "Reject";
                    lBtnStatus.Text = "Rejeitado";
                    lBtnStatus.Visible = true;
                    lblStatus.Visible = false;

                }
                else if (sStatus == "E")//Linha com Erro
                {
                    lblStatus.Text = "Erro";

                    // Error lines can be selected for resending only when the batch type differs
                    // from the first entry of gListTypeFile. btnProcess becomes visible as soon as
                    // one such row is bound.
                    if (txtEfiType.Text != MeldaNexBr.gListTypeFile[0])//aplica correção se não for BELVEVEX
                    {
                        chk.Visible = true;
                        btnProcess.Visible = true;
                    }
                }
                else if (sStatus == "W")//Linha aguardando
                {
                    lblStatus.Text = "Aguardando";

                }
                else if (sStatus == "A")//Linha concluída
                {
                    lblStatus.Text = "Concluído";

                }
                else//Desconhecido
                {
                    lblStatus.Text = "Desconhecido";

                }
            }
            else // Header.
            {
                // Runs for every non-data row, such as the header, and fixes the ninth column to a
                // narrow width with no wrapping.
                gvExternalFileImportDt.Columns[8].ItemStyle.Width = 30;
                gvExternalFileImportDt.Columns[8].ItemStyle.Wrap = false;
            }
        }

        protected void gvExternalFileImportDt_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Reject")
            {
                //Recuperando a linha (GrideView.Row) que foi clicada pelo usuário e na qual o confirmar será efetuado
                int index = Convert.ToInt32(e.CommandArgument);
                // The index comes from the CommandArgument set in RowDataBound.
                GridViewRow gridItem = gvExternalFileImportDt.Rows[index];

                // Reads the clicked row's own hidRowId, which is a different control from the
                // page-level hidden field of the same name.
                HiddenField hidRowEditId = (HiddenField)gridItem.FindControl("hidRowId");

                String sAspxPage;

                // Opens the rejection list for that single line, passing its id as RowId.
                sAspxPage = MasterPage.BaseURL + "Seltefen/IntegrZalriTro/frmExternalRejectCardList.aspx?RowId=" + hidRowEditId.Value;

                Response.Redirect(sAspxPage);
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            String sAspxPage;

            // Returns to the batch list page.
            sAspxPage = MasterPage.BaseURL + "Seltefen/IntegrZalriTro/frmExternalFileImportMtList.aspx";

            Response.Redirect(sAspxPage);
        }

        /// <summary>
        /// Sends every checked error line for reprocessing and then reloads the grid.
        /// </summary>
        protected void btnProcess_Click(object sender, EventArgs e)
        {
            DataFieldCollection parameters;
            OperationResult _result = null;

            try
            {
                // The checkbox states come from the posted grid rows, so the grid rebuilt from
                // view state is read before it is rebound.
                foreach (GridViewRow gridItem in gvExternalFileImportDt.Rows)
                {
                    if (gridItem.RowType == DataControlRowType.DataRow)
                    {
                        CheckBox chk = (CheckBox)gridItem.FindControl("chkadd");

                        // Only checkboxes that RowDataBound made visible count; Visible is
                        // restored from view state on the postback.
                        if (chk.Visible)
                        {
                            if (chk.Checked)
                            {
                                parameters = new DataFieldCollection();

                                // The line id comes from the grid's DataKeys for that row index
                                // rather than from a hidden field.
                                parameters.Add(TableDefinitions.ExternalFileImportDtTd._EFID_ID, this.gvExternalFileImportDt.DataKeys[gridItem.RowIndex].Value.ToString());
                                parameters.Add(TableDefinitions.ExternalFileImportDtTd._EFID_REGUSER, "ZALRITRO");

                                // One call per selected line, so a failure alerts for that line
                                // and the loop carries on with the rest.
                                _result = WebAdminExternalInterfaces.ExternalFileImportDt.TreatProcessLineError(LocalInstance.ConnectionInfo, parameters);

                                if (!_result.IsValid) this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(_result));
                            }
                        }
                    }
                }

                // Returns to page 1 after processing so the updated statuses are shown from the
                // start of the list.
                Interface_LoadExternalFileImportDtList(1);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
    }
}
