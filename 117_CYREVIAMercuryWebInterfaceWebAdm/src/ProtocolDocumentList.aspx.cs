/*
 * Lists document protocols in a paged grid and lets the user filter them by card design, protocol
 * type and status. On the first load, Page_Load fills the three drop-downs, selects the active
 * status and shows page 1. Later loads come from the search button, the cancel button, or the
 * pager calling PopulateSource. Each of these goes through Interface_LoadDocumentProtocolList,
 * which reads the current drop-down selections as filters. Grid commands and the insert button
 * redirect to ProtocolDocumentEdit.aspx; adding RowEditId opens an existing row.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProtocolDocumentList : BaseSeltefenPage, IPaging
    {       
        protected void Page_Load(object sender, EventArgs e)
        {
            // These run on every request, postbacks included, so the header and script are present
            // on each render.
            HasGrid = true;
            LoadHeader();

            MasterPage.AddJavaScript("Pages/SearchPopUp.js");

            if (!IsPostBack)
            {
                //Carregando ComboBox Desenho do cartão.
                LoadComboCardDesign();

                //Carregando ComboBox Tipo de protocolo.
                LoadTypeProtocolCombo();

                //Carregando ComboBox Status.
                LoadComboStatus();

                // This must come after LoadComboStatus. The selected value only takes if
                // RegStatus.Active.ToString() matches one of the item values added there ("A" or
                // "I").
                ddlStatus.SelectedValue = RegStatus.Active.ToString();

                Interface_LoadDocumentProtocolList(1);
            }
        }

        #region Eventos de Interface

        /// <summary>
        /// Called through IPaging when the pager changes page. It ignores the paging argument and
        /// reads the page number from the pager control.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadDocumentProtocolList(Wuc_Paginacao1.atualpage);
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // A new search always starts again at page 1, because the previous page number may lie
            // past the end of the filtered results.
            Interface_LoadDocumentProtocolList(1);
        }

        /// <summary>
        /// Método responsável por listar
        /// </summary>
        private void Interface_LoadDocumentProtocolList(int pPage)
        {
            OperationResult lObjResult = new OperationResult();
            DataFieldCollection lObjDFC = new DataFieldCollection();

            #region Filtros
            // A filter is added only for a non-empty selection. Each combo's placeholder item has
            // an empty value, so choosing it leaves that column unfiltered. For example, status
            // "A" with no card design or type gives a single DOCP_STATUS filter.
            if (!String.IsNullOrEmpty(ddlCardDesign.SelectedValue.Trim()))
                lObjDFC.Add(TableDefinitions.DocumentProtocolTd._CD_ID, ddlCardDesign.SelectedValue.Trim());

            if (!String.IsNullOrEmpty(ddlStatus.SelectedValue.Trim()))
                lObjDFC.Add(TableDefinitions.DocumentProtocolTd._DOCP_STATUS, ddlStatus.SelectedValue.Trim());

            if (!String.IsNullOrEmpty(ddlTypeProtocol.SelectedValue.Trim()))
                lObjDFC.Add(TableDefinitions.DocumentProtocolTd._DOCPT_ID, ddlTypeProtocol.SelectedValue.Trim());
            #endregion

            // The page size comes from settings as text and is converted here, which throws if the
            // setting is not numeric.
            lObjResult = DocumentProtocol.List(LocalInstance.ConnectionInfo, lObjDFC,
                                               pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lObjResult.IsValid)
            {
                #region Exibir resultados…

                // On success ReturnObject is a Data object that carries both the page of rows and
                // the paging details for the pager.
                var result = (Data)lObjResult.ReturnObject;

                grdDocumentProtocol.DataSource = result.dataTable;
                grdDocumentProtocol.DataBind();

                Wuc_Paginacao1.Paging(result.paging);
                // The pager is hidden when the current page has no rows.
                Wuc_Paginacao1.Visible = result.dataTable.Rows.Count > 0;

                #endregion
            }
            else
            {
                // A failed list leaves the grid and pager exactly as they were and only shows the
                // error messages.
                MasterPage.JavaScriptAlert(lObjResult.GetErrorMessages(), JavaScriptAlertOption.Undefined);
            }
        }

        protected void grdDocumentProtocol_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                // The row's CommandArgument is expected to hold its numeric id, which is passed to
                // the edit page as RowEditId.
                int lIntRowEditId = Convert.ToInt32(e.CommandArgument);
                string lStrPage = MasterPage.BaseURL + "Seltefen/Admin/ProtocolDocument/ProtocolDocumentEdit.aspx" + "?RowEditId=" + lIntRowEditId.ToString();
                Response.Redirect(lStrPage);
            }
        }

        protected void grdDocumentProtocol_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            #region Modificando a descrição do campo Status
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Cell index 2 is taken to hold the raw status code, so the grid's column order
                // must keep status in third place. Codes other than "A" or "I" are shown
                // unchanged.
                if (e.Row.Cells[2].Text == "A")
                {
                    e.Row.Cells[2].Text = GetLocalResourceObject("ValueActiveDropDownListStatus").ToString();
                }
                else if (e.Row.Cells[2].Text == "I")
                {
                    e.Row.Cells[2].Text = GetLocalResourceObject("ValueInactiveDropDownListStatus").ToString();
                }
            }
            #endregion
        } 

        #endregion

        #region Eventos de Interface (Combos)

        /// <summary>
        /// Método responsável por popular a combo de Desenho do Cartão
        /// </summary>
        private void LoadComboCardDesign()
        {
            OperationResult lObjResult = new OperationResult();
            DataFieldCollection lObjDFC = new DataFieldCollection();

            try
            {
                // Only active card designs are offered here, so an inactive design cannot be
                // chosen as a filter.
                lObjDFC.Add(TableDefinitions.CardDesignTd._CD_STATUS, RegStatus.Active);
                lObjResult = CardDesign.List(lObjDFC, LocalInstance.ConnectionInfo);

                if (lObjResult.IsValid)
                {
                    ddlCardDesign.Items.Clear();
                    // AppendDataBoundItems keeps the placeholder added before DataBind as the
                    // first entry, ahead of the bound rows.
                    ddlCardDesign.AppendDataBoundItems = true;
                    ddlCardDesign.DataTextField = TableDefinitions.CardDesignTd._CD_DESC.Name;
                    ddlCardDesign.DataValueField = TableDefinitions.CardDesignTd._CD_ID.Name;
                    ddlCardDesign.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), String.Empty));
                    ddlCardDesign.DataSource = (DataTable)lObjResult.ReturnObject;
                    ddlCardDesign.DataBind();
                }
                else
                {
                    MasterPage.JavaScriptAlert(lObjResult.GetErrorMessages(), JavaScriptAlertOption.Undefined);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown as an alert instead of thrown, so the page still renders with
                // the combo left as it was.
                MasterPage.JavaScriptAlert(ex.Message, JavaScriptAlertOption.Undefined);
            }
        }

        /// <summary>
        /// Método responsável por popular a combo de Tipo de Protocolo.
        /// </summary>
        private void LoadTypeProtocolCombo()
        {
            OperationResult lObjResult = new OperationResult();
            DataFieldCollection lObjDFC = new DataFieldCollection();

            try
            {
                // Unlike the card design filter, the status here is passed as a string.
                lObjDFC.Add(TableDefinitions.DocumentProtocolTypeTd._DOCPT_STATUS, RegStatus.Active.ToString());
                lObjResult = DocumentProtocolType.List(lObjDFC, LocalInstance.ConnectionInfo);

                if (lObjResult.IsValid)
                {
                    ddlTypeProtocol.Items.Clear();
                    ddlTypeProtocol.AppendDataBoundItems = true;
                    ddlTypeProtocol.DataTextField = TableDefinitions.DocumentProtocolTypeTd._DOCPT_DESC.Name;
                    ddlTypeProtocol.DataValueField = TableDefinitions.DocumentProtocolTypeTd._DOCPT_ID.Name;
                    // The placeholder has an empty value, which the list method reads as "no type
                    // filter".
                    ddlTypeProtocol.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), String.Empty));
                    ddlTypeProtocol.DataSource = (DataTable)lObjResult.ReturnObject;
                    ddlTypeProtocol.DataBind();
                }
                else
                {
                    MasterPage.JavaScriptAlert(lObjResult.GetErrorMessages(), JavaScriptAlertOption.Undefined);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, JavaScriptAlertOption.Undefined);
            }
        }

        /// <summary>
        /// Método que carrega a ComboBox de Status
        /// </summary>
        private void LoadComboStatus()
        {
            DataFieldCollection lObjDFC = new DataFieldCollection();
            try
            {
                //Limpa ComboBox
                ddlStatus.Items.Clear();

                //Adiciona valor "Selecione" a comboBox
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), String.Empty));
                // The item values "A" and "I" are the status codes that the list filter sends and
                // that RowDataBound turns back into text.
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("ValueActiveDropDownListStatus").ToString(), "A"));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("ValueInactiveDropDownListStatus").ToString(), "I"));

                // No DataSource is set, so this bind keeps the three fixed items as they are.
                ddlStatus.DataBind();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, JavaScriptAlertOption.Undefined);
            }
        } 

        #endregion

        /// <summary>
        /// Método responsável por limpar os campos da página e apresenta novamento os documentos não filtrados.
        /// </summary>
        private void Interface_ClearPage()
        {
            try
            {
                // Setting null clears the selection, so the drop-down falls back to its first
                // item, the empty placeholder, and no filter is applied.
                ddlCardDesign.SelectedValue = null;
                ddlTypeProtocol.SelectedValue = null;
                ddlStatus.SelectedValue = RegStatus.Active.ToString();

                // Reloads from page 1 with the reset filters, so the grid matches the state of a
                // first visit.
                Interface_LoadDocumentProtocolList(1);
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, JavaScriptAlertOption.Undefined);
            }
        }

        #region Page_Click Events

        protected void btnInsertProtocolConfirmation_Click(object sender, EventArgs e)
        {
            // No RowEditId is appended, unlike the grid's Edit command.
            string lStrPage = MasterPage.BaseURL + "Seltefen/Admin/ProtocolDocument/ProtocolDocumentEdit.aspx";
            Response.Redirect(lStrPage);
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel only resets the filters and reloads the list; it does not leave the page.
            Interface_ClearPage();
        } 
        #endregion
    }
}
