/*
 * Lists the active associations between a POS device and lines, and lets the user add a line, open
 * a section search popup for a row, or set a row's status to "I". Every request runs
 * Interface_LoadPage, which reads the RowEditId query string into hidIdRowEdit; the grid loader
 * and the insert both read that hidden field. The dropdown and grid page 1 are bound only on the
 * first load. After that the grid is rebound only by the row commands or by the pager through
 * PopulateSource. Errors are shown as warning alerts through the master page.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_DevicexLine_List : BaseSeltefenPage, IPaging
    {

        #region Events

        /// <summary>
        /// Evento Page_Load da página
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks as well, so the insert panel and the hidden id are set again from
            // the query string on every request.
            Interface_LoadPage();
        }

        /// <summary>
        /// Evento de click no grid principal no botão "select id
        /// </summary>
        protected void grdLine_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Commands named "Page" are ignored. For the others, the row index adds the
                // command argument to the configured page size times the grid page index; for
                // example, PageSize 10, PageIndex 2 and argument 3 give 23.
                if (e.CommandName != "Page")
                {
                    // Calculcar o índice correto da linha clicada
                    int rowIndex = Int32.Parse(ConfigurationManager.AppSettings["PageSize"]) * grdLine.PageIndex + Convert.ToInt32(e.CommandArgument);

                    // Passes the text of the row's first cell as Value1 and the row's PDLD_ID data
                    // key as Value2 to the popup.
                    if (e.CommandName.Equals("OpenLine"))
                    {
                        string lineId = grdLine.Rows[rowIndex].Cells[0].Text;
                        DataKey pdldId = grdLine.DataKeys[rowIndex];

                        String script = "popUpSearchList('Pos_SectionSearch_popup.aspx?Value1="+ lineId +"&Value2="+ pdldId["PDLD_ID"].ToString() + "', 'SectionSearch');";
                        // Uses the key "SectionSearch", and the final true makes the framework
                        // wrap the script in script tags.
                        ScriptManager.RegisterClientScriptBlock((Page)this, GetType(), "SectionSearch", script, true);
                    }                                        

                    // The record is not deleted: its status is set to "I" by an update. The grid
                    // then reloads at page 1 only if that update succeeds.
                    if (e.CommandName.Equals("ExcludeLine"))
                    {
                        decimal lineId = 0;
                        DataKey cdCouponSecurity = grdLine.DataKeys[rowIndex];
                        lineId = Convert.ToDecimal(cdCouponSecurity["PDLD_ID"]);

                        if (this.InterfaceUpdate_PosDevicexLineDetails("I", lineId))
                            this.Populate_grdLine(1);
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows any failure in either command, such as a parse or index error, as a
                // warning alert.
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }

        /// <summary>
        /// Evento de click no botão "Inserir Linha"
        /// </summary>
        protected void btnInsertLine_Click(object sender, EventArgs e)
        {
            // On failure the insert method has already shown its own warning alert, so the else
            // branch adds a second message.
            if (this.InterfaceInclude_PosDevicexLineDetails())
            {
                ScriptManager.RegisterClientScriptBlock((Page)this, GetType(), "Message", "alert('" + "Inserte concluído com sucesso." + "');", true);
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock((Page)this, GetType(), "Message", "alert('" + "Ocorreu um erro na operação de inserte." + "');", true);
            }
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Carrega os elementos visuais da página
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.MasterPage.AddJavaScript("Pages/SearchPopUp.js");

                base.HasGrid = true;

                base.LoadHeader();

                // Removes this session entry on every request, postbacks included.
                Session.Remove("_TABLESECTION");

                // When RowEditId is present, the insert panel is shown and the value is kept in
                // hidRowEditId. Without it the field stays empty, the grid is not filtered by
                // device, and the insert fails when parsing the empty value.
                if (Request.QueryString["RowEditId"] != null)
                {
                    divInsertLine.Visible = true;
                    hidRowEditId.Value = Request.QueryString["RowEditId"].ToString();
                }
                else { this.divInsertLine.Visible = false; }

                if (!Page.IsPostBack)
                {
                    // Popular o dropdown de linhas
                    this.Populate_ddlLines();

                    Populate_grdLine(1);
                }


                // Checked after any binding on this request, so the header literal and the pager
                // are hidden when the current page has no rows.
                if (this.grdLine.Rows.Count > 0)
                {
                    this.litLine.Visible = true;
                    this.Wuc_Paginacao1.Visible = true;
                }
                else
                {
                    this.litLine.Visible = false;
                    this.Wuc_Paginacao1.Visible = false;
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }

        /// <summary>
        /// Popula o grid principal
        /// </summary>
        /// <param name="pPage">Número da página a ser exibida</param>
        private void Populate_grdLine(int pPage)
        {
            DataFieldCollection dataFields = new DataFieldCollection();
            // Only rows with status "A" are listed, which is why rows set to "I" drop out of the
            // grid. The device filter is added only when the hidden field has a value, and
            // decimal.Parse throws if that value is not numeric.
            dataFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, "A");
            if (!string.IsNullOrEmpty(hidRowEditId.Value))
                dataFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, decimal.Parse(hidRowEditId.Value));
                    
            // ReturnObject is cast to Data, which carries both the page of rows and the paging
            // state handed to the pager below.
            OperationResult opResult = PosDevicexLineDetails.List(LocalInstance.ConnectionInfo, dataFields, pPage, Int32.Parse(ConfigurationManager.AppSettings["PageSize"].ToString()));
            DataTable dtResult = ((Data)opResult.ReturnObject).dataTable;
            this.grdLine.DataSource = dtResult;
            this.grdLine.DataBind();
            this.Wuc_Paginacao1.Paging(((Data)opResult.ReturnObject).paging);
        }

        /// <summary>
        /// IPaging callback used by the pager. It takes the page number from the pager's atualpage
        /// and does not use the paging argument.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            this.Populate_grdLine(this.Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Popula o dropdown de acordo com uma consulta
        /// </summary>
        private void Populate_ddlLines()
        {
            DataFieldCollection dataFields = new DataFieldCollection();
            // The value 0 is passed as it stands to List_LineDetails.
            decimal pdId = 0;

            OperationResult opResult = PosDevicexLineDetails.List_LineDetails(LocalInstance.ConnectionInfo, pdId);

            // If the query fails, the dropdown is left unbound and no alert is shown.
            if (opResult.OperationException == null)
            {
                this.ddlLines.DataSource = (DataTable)opResult.ReturnObject;
                // The shown text is LD_DESC, and the value is LD_ID, which the insert parses as
                // the line id.
                this.ddlLines.DataTextField = TableDefinitions.LineDetailsTd._LD_DESC.Name;
                this.ddlLines.DataValueField = TableDefinitions.LineDetailsTd._LD_ID.Name;
                this.ddlLines.DataBind();
            }
        }

        /// <summary>
        /// Chama a lógica do insert de linha
        /// </summary>
        /// <returns>Verdadeiro ou falso, se a operação ocorreu ou não</returns>
        private bool InterfaceInclude_PosDevicexLineDetails()
        {
            try
            {
                DataFieldCollection dataFields = new DataFieldCollection();
                OperationResult opResult = new OperationResult();

                // Both parses throw on an empty or non-numeric value, which the catch below turns
                // into an alert and a false result.
                decimal lineId = decimal.Parse(this.ddlLines.SelectedValue);
                decimal posId = decimal.Parse(hidRowEditId.Value);


                dataFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._LD_ID, lineId);
                dataFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, posId);                
                // The insert records the fixed user "ADMIN", while the status update records the
                // session user's TruncName.
                dataFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGDATE, DateTime.Now);
                dataFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGUSER, "ADMIN");
                dataFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, "A");

                opResult = PosDevicexLineDetails.Insert(LocalInstance.ConnectionInfo, dataFields);

                // An invalid result is turned into an exception so it follows the same alert path.
                // If no exception came back, a generic message is used.
                if (!opResult.IsValid)
                {
                    Exception exception = new Exception(opResult.OperationException != null ? opResult.OperationException.Message : "Erro nao identificado");
                    throw exception;
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
                return false;

            }

            return true;
        }
                
        
        /// <summary>
        /// Chama a lógica de atualização do status da linha
        /// </summary>
        /// <returns>Verdadeiro ou falso, se a operação ocorreu ou não</returns>
        private bool InterfaceUpdate_PosDevicexLineDetails(string pStatus, decimal pPDLD_ID)
        {
            try
            {
                DataFieldCollection dataFields = new DataFieldCollection();
                OperationResult opResult = new OperationResult();

                decimal lineId = decimal.Parse(this.ddlLines.SelectedValue);

                // The update is keyed by PDLD_ID and writes a new registration date, user and
                // status.
                dataFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_ID, pPDLD_ID);
                dataFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGDATE, DateTime.Now);
                dataFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGUSER, base.SessionUser.TruncName);
                dataFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, pStatus);

                opResult = PosDevicexLineDetails.Update(LocalInstance.ConnectionInfo, dataFields);

                if (!opResult.IsValid)
                {
                    Exception exception = new Exception(opResult.OperationException != null ? opResult.OperationException.Message : "Erro nao identificado");
                    throw exception;
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
                return false;
            }

            return true;
        }
        #endregion
    }
}
