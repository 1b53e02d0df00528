/*
 * Shows one imported batch as read-only header fields above a paged grid of its detail records. On
 * the first request the batch id is taken from the RowId query string and stored in the hidden
 * field hidRowReadId. That field is the shared key for the header query, for every later page
 * request and for the reject redirect, because postbacks skip the query-string step. The header
 * loads before the grid, so a missing batch throws before the grid query runs. Every exception on
 * that path is shown as a JavaScript alert. Row binding turns raw dates and status codes into
 * display text.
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
/// Lista dos registros de um lote importado no modulo de intregação.
/// </summary>

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmExternalRecordCardDtList : BaseSeltefenPage, IPaging
    {

        /// <summary>
        /// Set only during the first request; ASP.NET builds a new page instance for each request,
        /// so later requests read the id from hidRowReadId instead.
        /// </summary>
        private Decimal gUSREB_Id;

        #region Action Events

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
                // The header, the grid flag and the PageIni startup script are set up on every
                // request, postbacks included, before the IsPostBack check.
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
                    // Writing the parsed value back normalises the id text, and the hidden field
                    // carries it across postbacks for paging and the reject button.
                    this.hidRowReadId.Value = this.gUSREB_Id.ToString();

                    // The header must load first: when it throws, control jumps to the catch below
                    // and the grid is never queried.
                    LoadExternalRecordCardMt();
                    Interface_LoadExternalRecordCardDtList();
                }
            }
            catch (Exception ex)
            {
                // Catches the missing-RowId exception and "Lote inexistente." alike, so the user
                // sees an alert instead of an error page.
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        #endregion

        #region Ajax Functions

        /// <summary>
        /// Reloads whatever page the pager control currently holds, which is its start page on the
        /// first request.
        /// </summary>
        private void Interface_LoadExternalRecordCardDtList() { Interface_LoadExternalRecordCardDtList(Wuc_Paginacao1.atualpage); }

        #endregion

        private void LoadExternalRecordCardMt()
        {
            OperationResult OperationResult = new OperationResult();
            DataFieldCollection pMasterFieldsChecked;
            DataTable dTableMaster;

            pMasterFieldsChecked = new DataFieldCollection();
            pMasterFieldsChecked.Add(TableDefinitions.ExternalRecordCardMtTd._ERCM_ID, hidRowReadId.Value);
            // Filters the master query by _ERCM_ID equal to the hidden field text, so this depends
            // on hidRowReadId having been filled first.
            dTableMaster = Select.TableFrom(QueryDictionaries.GarvaRo.ExternalRecordCardMtQd.qExternalRecordCardMtById, pMasterFieldsChecked, LocalInstance.ConnectionInfo);

            if (dTableMaster.Rows.Count <= 0) { throw new Exception("Lote inexistente."); }

            txtErcmFileName.Text = dTableMaster.Rows[0][TableDefinitions.ExternalRecordCardMtTd._ERCM_FILENAME.Name].ToString();
            // The external code box shows the batch id itself, not a separate column.
            txtErcmExtCode.Text = dTableMaster.Rows[0][TableDefinitions.ExternalRecordCardMtTd._ERCM_ID.Name].ToString();
            txtErcmRegQty.Text = dTableMaster.Rows[0][TableDefinitions.ExternalRecordCardMtTd._ERCM_REGQTY.Name].ToString();
            // The display format string comes from the DateTimeOutPutConfig app setting.
            txtErcmRegDate.Text = Convert.ToDateTime(dTableMaster.Rows[0][TableDefinitions.ExternalRecordCardMtTd._ERCM_DATE.Name]).ToString(ConfigurationManager.AppSettings["DateTimeOutPutConfig"].ToString());
        }

        #region Method Functions

        private void Interface_LoadExternalRecordCardDtList(int pPage)
        {
            OperationResult OperationResult = new OperationResult();

            // Asks for one page of detail rows for the batch, using the page size from the
            // validated settings. On success ReturnObject holds a Data whose dataTable feeds the
            // grid and whose paging feeds the pager.
            OperationResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ExternalRecordCardDt.List(LocalInstance.ConnectionInfo, this.hidRowReadId.Value, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (OperationResult.IsValid)
            {
                Data gDataTable = (Data)OperationResult.ReturnObject;

                this.gvExternalRecordCardDt.DataSource = gDataTable.dataTable;
                this.gvExternalRecordCardDt.DataBind();

                // The pager is refreshed from the paging info returned with the same query, so its
                // page count matches the rows just bound.
                Wuc_Paginacao1.Paging(gDataTable.paging);

            }
            else
            {
                MasterPage.JavaScriptAlert(OperationResult.GetErrorMessages());
            }
        }

        #endregion

        #region Propriedade de Paginação

        /// <summary>
        /// IPaging callback raised by the pager; the paging argument is ignored and the current
        /// page is read from Wuc_Paginacao1.atualpage.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        { Interface_LoadExternalRecordCardDtList(Wuc_Paginacao1.atualpage); }

        #endregion

        # region Components

        protected void btnBack_Click(object sender, EventArgs e)
        {
            string gUrl;

            gUrl = MasterPage.BaseURL + @"Seltefen/IntegrZalriTro/frmExternalRecordCardMtList.aspx";

            Response.Redirect(gUrl);
        }

        /// <summary>
        /// Runs once per bound row; header and footer rows are skipped. Each of the three blocks
        /// below has its own try, so a failure in one does not stop the next.
        /// </summary>
        protected void gvExternalRecordCardDt_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Validando a linha de registro da grid
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Trata a data de registro
                Label _colERCD_REGDATE = null;
                try
                {
                    // An empty date leaves the label as the template bound it; a value that cannot
                    // be converted goes to the catch, which blanks the label.
                    string dataToFormat = DataBinder.Eval(e.Row.DataItem, "ERCD_REGDATE").ToString();
                    _colERCD_REGDATE = (Label)e.Row.FindControl("colERCD_REGDATE");
                    if (!string.IsNullOrEmpty(dataToFormat)) _colERCD_REGDATE.Text = Convert.ToDateTime(dataToFormat).ToString(ConfigurationManager.AppSettings["DateTimeOutPutConfig"].ToString());
                }
                catch(Exception ex)
                {
                    _colERCD_REGDATE.Text = string.Empty;
                }

                // Trata a data de nascimento
                Label _colERCD_BIRTHDATE = _colERCD_REGDATE;
                try
                {
                    string dataToFormat = DataBinder.Eval(e.Row.DataItem, "ERCD_USR_BIRTHDATE").ToString();
                    _colERCD_BIRTHDATE = (Label)e.Row.FindControl("colERCD_BIRTHDATE");
                    // Birth dates use the DateOutPutConfig setting rather than the
                    // DateTimeOutPutConfig used for the registration date.
                    if (!string.IsNullOrEmpty(dataToFormat)) _colERCD_BIRTHDATE.Text = Convert.ToDateTime(dataToFormat).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"].ToString());
                }
                catch (Exception ex)
                {
                    _colERCD_BIRTHDATE.Text = string.Empty;
                }

                // Trata a linha que mostra o status e a linha que mostra o link de erro.
                try
                {
                    LinkButton _btnStatus = ((LinkButton)e.Row.FindControl("btnStatus"));

                    string iSTATUS = DataBinder.Eval(e.Row.DataItem, "ERCD_STATUS").ToString();
                    Label _colSTATUS = (Label)e.Row.FindControl("colERCD_STATUS");

                    if (_colSTATUS != null)
                    {
                        // The row index is stored on the button so RowCommand can find the row
                        // again; the button starts hidden and only the error status shows it.
                        _btnStatus.CommandArgument = e.Row.RowIndex.ToString();
                        _btnStatus.Visible = false;

                        // Status codes map to labels: "A" Ativo, "T" Pronto, "R" Tratado, "I"
                        // Cancelado, anything else Desconhecido.
                        if (iSTATUS == "A") { _colSTATUS.Text = "Ativo"; }
                        else if (iSTATUS == "T") { _colSTATUS.Text = "Pronto"; }
                        else if (iSTATUS == "R") { _colSTATUS.Text = "Tratado"; }
                        else if (iSTATUS == "I") { _colSTATUS.Text = "Cancelado"; }
                        else if (iSTATUS == "E")
                        {
                            // For status "E" the text label is swapped for the button that raises
                            // the "Reject" command.
                            _colSTATUS.Visible = false;
                            _btnStatus.Visible = true;
                        }
                        else { _colSTATUS.Text = "Desconhecido"; }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Only the "Reject" command does anything. The redirect uses the batch id from
        /// hidRowReadId, not the clicked row's data: for batch 42 the target gets RowId=E42.
        /// </summary>
        protected void gvExternalRecordCardDt_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Reject")
            {
                int index = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = gvExternalRecordCardDt.Rows[index];
                HiddenField _hidRowReadId = hidRowReadId;
                string gUrl;
                gUrl = MasterPage.BaseURL + @"Seltefen/IntegrZalriTro/frmExternalRejectCardList.aspx?RowId=E" + _hidRowReadId.Value;  
                Response.Redirect(gUrl);
            }

        }
        # endregion
    }
}
