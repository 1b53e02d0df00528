/*
 * Shows one user-export batch as read-only header fields above a paged grid of its exported user
 * records. On the first request the batch id comes from the RowId query string and is kept in
 * hidRowReadId. That hidden field is the key for the header query, for paging postbacks and for
 * the reject redirect. The header loads before the list, so a missing batch throws before the list
 * query runs. Each exception on that path becomes a JavaScript alert. Row binding formats dates
 * and turns two separate status columns into labels, with a button for the rejected case.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.GarvaRo;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using QueryDictionaries = CYREVIA.Mercury.DataObjects.QueryDictionaries;

/// <summary>
/// Lista de arquivos com os dados importados do usuário na pagina
/// de exportação do modulo de intregação.
/// </summary>

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmUserExportList : BaseSeltefenPage, IPaging
    {


        #region Action Events

        /// <summary>
        /// Holds the parsed id only for the first request; later requests read it back from
        /// hidRowReadId because the page object is rebuilt on each request.
        /// </summary>
        private Decimal gUSREB_Id;

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        private void Interface_LoadPage()
        {
            try
            {
                // Trata a base das paginas de forma dinamica
                MasterPage.AddJavaScript("Pages/frmUserExportList.js");
                //Adiciona a grid a pagina e inicia a mesma
                HasGrid = true;
                // LoadHeader and the PageIni startup script run on every request, before the
                // IsPostBack check.
                LoadHeader();
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");
                //Inicializa alguns campos com valores padrões
                if (!Page.IsPostBack)
                {
                    // Obtém a variável QueryString, e valida o conteúdo retornado.
                    if (Request.QueryString["RowId"] == null || string.IsNullOrEmpty(Request.QueryString["RowId"].ToString()))
                    {
                        // A QueryString informada não é válida!
                        throw new Exception("");
                    }

                    // Converte a QueryString para o formato correto.
                    this.gUSREB_Id = Request.QueryString["RowId"].DBToDecimal();
                    // The normalised id goes into the hidden field so postbacks and the reject
                    // command can reuse it.
                    this.hidRowReadId.Value = this.gUSREB_Id.ToString();

                    // Order matters: when the batch lookup throws, the catch below stops the list
                    // from loading.
                    LoadUserExportBatch();
                    Interface_LoadUserExportList();



                }
            }
            catch (Exception ex)
            {
                // The missing-RowId exception and "Lote inexistente." both end here as a browser
                // alert.
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        #endregion

        #region Ajax Functions

        /// <summary>
        /// Uses the pager control's current page, which is its start page on the first request.
        /// </summary>
        private void Interface_LoadUserExportList() { Interface_LoadUserExportList(Wuc_Paginacao1.atualpage); }

        #endregion

        private void LoadUserExportBatch()
        {
            OperationResult OperationResult = new OperationResult();
            DataFieldCollection pMasterFieldsChecked;
            DataTable dTableMaster;

            pMasterFieldsChecked = new DataFieldCollection();
            pMasterFieldsChecked.Add(TableDefinitions.UserExportBatchTd._USREB_ID, hidRowReadId.Value);
            // Filters the batch query by _USREB_ID equal to the hidden field text.
            dTableMaster = Select.TableFrom(QueryDictionaries.GarvaRo.UserExportBatchQd.qUserExportBatchByUserExportBatch, pMasterFieldsChecked, LocalInstance.ConnectionInfo);

            // A batch id with no matching row stops the load with "Lote inexistente.".
            if (dTableMaster.Rows.Count <= 0) { throw new Exception("Lote inexistente."); }

            txtUsrebFileName.Text = dTableMaster.Rows[0][TableDefinitions.UserExportBatchTd._USREB_FILENAME.Name].ToString();
            // The external code box shows the batch id column itself.
            txtUsrebExtCode.Text = dTableMaster.Rows[0][TableDefinitions.UserExportBatchTd._USREB_ID.Name].ToString();
            txtUsrebRegQty.Text = dTableMaster.Rows[0][TableDefinitions.UserExportBatchTd._USREB_REGQTY.Name].ToString();
            // Formats the batch date with the DateTimeOutPutConfig app setting.
            txtUsrebRegDate.Text = Convert.ToDateTime(dTableMaster.Rows[0][TableDefinitions.UserExportBatchTd._USREB_DATE.Name]).ToString(ConfigurationManager.AppSettings["DateTimeOutPutConfig"].ToString());
        }

        #region Method Functions

        private void Interface_LoadUserExportList(int pPage)
        {
            OperationResult OperationResult = new OperationResult();

            // Requests one page of export rows for the batch, with the page size taken from the
            // validated settings. On success ReturnObject is a Data holding the table and its
            // paging info.
            OperationResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.UserExport.List(LocalInstance.ConnectionInfo, this.hidRowReadId.Value, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (OperationResult.IsValid)
            {
                Data gDataTable = (Data)OperationResult.ReturnObject;

                this.gvUserExport.DataSource = gDataTable.dataTable;
                this.gvUserExport.DataBind();

                // Updates the pager from the paging info returned with these rows, keeping page
                // numbers consistent with the grid.
                Wuc_Paginacao1.Paging(gDataTable.paging);

            }
            else
            {
                // On failure the error messages are only alerted; the grid is not bound again.
                MasterPage.JavaScriptAlert(OperationResult.GetErrorMessages());
            }
        }


        #endregion

        #region Propriedade de Paginação

        /// <summary>
        /// IPaging callback: the argument is ignored and the page number is read from
        /// Wuc_Paginacao1.atualpage.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        { Interface_LoadUserExportList(Wuc_Paginacao1.atualpage); }

        #endregion

        # region Components

        protected void btnBack_Click(object sender, EventArgs e)
        {
            string gUrl;

            gUrl = MasterPage.BaseURL + @"Seltefen/IntegrZalriTro/frmUserExportBatchList.aspx";

            Response.Redirect(gUrl);
        }

        /// <summary>
        /// Formats each data row; header and footer rows are skipped. The date blocks and the
        /// status block each have their own try.
        /// </summary>
        protected void gvUserExport_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Validando a linha de registro da grid
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Trata a data de retorno para o HCM
                Label _colUSRE_RETURNDATE = null;
                try
                {
                    string dataToFormat = DataBinder.Eval(e.Row.DataItem, "USRE_RETURNDATE").ToString();
                    _colUSRE_RETURNDATE = (Label)e.Row.FindControl("colUSRE_RETURNDATE");
                    // The return date uses the date-only DateOutPutConfig format. An empty value
                    // leaves the label unchanged; an unparsable one is blanked in the catch.
                    if (!string.IsNullOrEmpty(dataToFormat)) _colUSRE_RETURNDATE.Text = Convert.ToDateTime(dataToFormat).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"].ToString());
                }
                catch (Exception ex)
                {
                    _colUSRE_RETURNDATE.Text = string.Empty;
                }

                // Trata a data de nascimento
                Label _colUSRE_BIRTHDATE = _colUSRE_RETURNDATE;
                try
                {
                    string dataToFormat = DataBinder.Eval(e.Row.DataItem, "USRE_BIRTHDATE").ToString();
                    _colUSRE_BIRTHDATE = (Label)e.Row.FindControl("colUSRE_BIRTHDATE");
                    // The birth date uses the same DateOutPutConfig format as the return date.
                    if (!string.IsNullOrEmpty(dataToFormat)) _colUSRE_BIRTHDATE.Text = Convert.ToDateTime(dataToFormat).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"].ToString());
                }
                catch (Exception ex)
                {
                    _colUSRE_BIRTHDATE.Text = string.Empty;
                }

                // Trata a linha que mostra o status e a linha que mostra o link de erro.
                try
                {
                    LinkButton _btnStatus = ((LinkButton)e.Row.FindControl("btnStatus"));

                    // The review status is read from USRES_ID as text, so the comparisons below
                    // match the strings "1" to "4".
                    string iSTATUS = DataBinder.Eval(e.Row.DataItem, "USRES_ID").ToString();
                    Label _colSTATUS = (Label)e.Row.FindControl("colUSRES_DESC");

                    // The button is hidden by default and keeps the row index for RowCommand.
                    // Status "4" is the only case that shows it in place of the label.
                    _btnStatus.CommandArgument = e.Row.RowIndex.ToString();
                    _btnStatus.Visible = false;

                    // Codes map as "1" Em Analise, "2" Aprovado, "3" Negado, and anything else
                    // Desconhecido.
                    if (iSTATUS == "1") { _colSTATUS.Text = "Em Analise"; }
                    else if (iSTATUS == "2") { _colSTATUS.Text = "Aprovado"; }
                    else if (iSTATUS == "3") { _colSTATUS.Text = "Negado"; }
                    else if (iSTATUS == "4")
                    {
                        _colSTATUS.Visible = false;
                        _btnStatus.Visible = true;
                    }
                    else { _colSTATUS.Text = "Desconhecido"; }

                    // The record status sits in a separate column from the review status. It is
                    // still set when the review status is "4".
                    Label _colRECSTATUS = (Label)e.Row.FindControl("colUSRE_RECSTATUS");

                    string iRECSTATUS = DataBinder.Eval(e.Row.DataItem, "USRE_RECSTATUS").ToString();

                    // Record status codes map as "A" Ativo, "R" Tratado, "I" Cancelado, anything
                    // else Desconhecido. If a control lookup here fails, the empty catch skips the
                    // rest of this block for that row.
                    if (iRECSTATUS == "A") { _colRECSTATUS.Text = "Ativo"; }
                    else if (iRECSTATUS == "R") { _colRECSTATUS.Text = "Tratado"; }
                    else if (iRECSTATUS == "I") { _colRECSTATUS.Text = "Cancelado"; }
                    else { _colRECSTATUS.Text = "Desconhecido"; }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Only "Reject" is handled. The target uses the batch id from hidRowReadId with an "L"
        /// prefix: for batch 42 it gets RowId=L42, whichever row was clicked.
        /// </summary>
        protected void gvUserExport_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Reject")
            {
                int index = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = gvUserExport.Rows[index];
                HiddenField _hidRowReadId = hidRowReadId;
                string gUrl;

                gUrl = MasterPage.BaseURL + @"Seltefen/IntegrZalriTro/frmExternalRejectCardList.aspx?RowId=L" + _hidRowReadId.Value;

                Response.Redirect(gUrl);
            }

        }
        # endregion
    }
}
