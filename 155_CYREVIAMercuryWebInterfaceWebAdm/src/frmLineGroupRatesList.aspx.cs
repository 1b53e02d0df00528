/*
 * Lists line group rate records that belong to one transport provider rate, with optional filters
 * on id, description and status and a paging control below the grid. On the first request,
 * Page_Load hands off to Interface_LoadPage, which reads TP_ID and TPR_ID from the URL-encoded
 * "_Params" query value into hidden fields. If both are present, it enables insertion, fills the
 * status combo and loads page 1. Search, clear and the paging callback all go through
 * Interface_LoadGroupInteration(int), which builds the filter and binds the grid. Insert and row
 * edit redirect to the form page with the ids from the hidden fields, and each handler reports
 * exceptions as a JavaScript alert through the master page instead of letting them propagate.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmLineGroupRatesList : BaseSeltefenPage
    {
        #region Propriedades

        /// <summary>
        /// Valor da propriedade Profile
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; } }

        /// <summary>
        /// Valor da propriedade ApplicationInstance
        /// </summary>
        protected new HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }

        #endregion Propriedades

        #region Eventos

        /// <summary>
        /// Evento Page_Load
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on every request, postbacks included, but Interface_LoadPage only parses
            // parameters and loads data when the request is not a postback.
            Interface_LoadPage();
        }

        #endregion Eventos

        #region Implementação dos Botões

        /// <summary>
        /// Evento btnInsert_Click.
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            try
            {
                string url = ((BaseMaster)this.MasterPage).BaseURL +
                                "Seltefen/Admin/ClrTransportProvidersRates/frmLineGroupRatesForm.aspx?TP_ID=" + this.hidTP_ID.Value.ToString() + "&TPR_ID=" + this.hidTPR_ID.Value.ToString() ;
                Response.Redirect(url);
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MessageType.Exclamation);
            }
        }

        /// <summary>
        /// Evento btnSearch_Click
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // A new search always restarts at page 1, so a narrower filter cannot leave the
                // grid on a page beyond the new result count.
                Interface_LoadGroupInteration(1);
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MessageType.Exclamation);
            }

        }

        /// <summary>
        /// evento btnClear_Click
        /// </summary>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                this.txtId.Text = string.Empty;
                this.txtDesc.Text = string.Empty;
                // "-1" is the value of the placeholder item added in LoadComboStatus, and the
                // filter builder treats it as no status filter; the value must stay the same in
                // both places.
                this.ddlStatus.SelectedValue = "-1";
                // Reloads from page 1, now filtered only by the TPR_ID kept in the hidden field.
                this.Interface_LoadGroupInteration();
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MessageType.Exclamation);
            }

        }

        #endregion Implementação dos Botões

        #region Implementação do GridView

        /// <summary>
        /// Evento gvList_RowCommand.
        /// </summary>
        protected void gvList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "EditStatus")
                {
                    // The command argument is read as an index into gvList.Rows, which holds only
                    // the rows of the page currently shown.
                    int rowIndex = Convert.ToInt32(e.CommandArgument);
                    // The record id is taken from the text of the first cell, so the grid's first
                    // column must show LGRM_ID for this parse to work.
                    Decimal lGRM_ID = this.gvList.Rows[rowIndex].Cells[0].Text.ToString().DBToDecimal();
                    // This URL matches the insert URL but adds LGRM_ID, which identifies the
                    // selected record to the form page.
                    string url = ((BaseMaster)this.MasterPage).BaseURL +
                            "Seltefen/Admin/ClrTransportProvidersRates/frmLineGroupRatesForm.aspx?TP_ID=" + this.hidTP_ID.Value.ToString() + "&TPR_ID=" + this.hidTPR_ID.Value.ToString()+"&LGRM_ID="+lGRM_ID.ToString();
                    Response.Redirect(url);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MessageType.Exclamation);
            }
        }

        /// <summary>
        /// Evento gvList_RowDataBound
        /// </summary>
        protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                // Header, footer and pager rows have no data item, so only data rows are
                // translated.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    if (e.Row.DataItem != null)
                    {
                        DataRowView rowView = (DataRowView)e.Row.DataItem;
                        Label lblStatus = (Label)e.Row.FindControl("lblStatus");
 
                        // Maps the stored status code to the same localized texts the status combo
                        // uses, e.g. "A" becomes the SelectItemDropDownListActive resource; any
                        // other code leaves the label text unchanged.
                        switch (rowView[TableDefinitions.LineGroupRatesMTTd._LGRM_STATUS.Name].ToString())
                        {
                            case "A":
                                lblStatus.Text = GetLocalResourceObject("SelectItemDropDownListActive").ToString();
                                break;
                            case "I":
                                lblStatus.Text = GetLocalResourceObject("SelectItemDropDownListInactive").ToString();
                                break;
                        }
 
                    }
 
 
                }
 
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MessageType.Exclamation);
            }
 
        }

        #endregion Implementação do GridView

        #region Implementação dos UserControls

        /// <summary>
        /// Ignores the paging argument it receives and reloads using the page number held by
        /// Wuc_Paginacao1.atualpage.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadGroupInteration(Wuc_Paginacao1.atualpage);
        }

        #endregion Implementação dos UserControls

        #region Rotinas

        /// <summary>
        /// Instancia Page.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;

                LoadHeader();

                // Parameters are parsed only on the first request; on postbacks the hidden inputs
                // get their values back from the posted form.
                if (!this.Page.IsPostBack)
                {
                     //Iniciar as Variaveis
                    this.hidTP_ID.Value = string.Empty;
                    this.hidTPR_ID.Value = String.Empty;

                    if (!string.IsNullOrEmpty(this.Page.Request["_Params"]))
                    {
                        // The decoded value is a comma-separated list of name=value pairs, e.g.
                        // "TP_ID=5,TPR_ID=12" sets hidTP_ID to "5" and hidTPR_ID to "12"; unknown
                        // names are ignored.
                        string _Params = Server.UrlDecode(this.Page.Request["_Params"]);
                        foreach (string _Param in _Params.Split(','))
                        {
                            string[] _ValParam = _Param.Split('=');

                            // A recognized name with no '=' after it makes _ValParam[1] throw an
                            // index exception, which the outer catch shows as an alert; a value
                            // that itself contains '=' is cut at that character.
                            switch (_ValParam[0])
                            {

                                case "TP_ID":
                                    this.hidTP_ID.Value = _ValParam[1];
                                    break;

                                case "TPR_ID":
                                    this.hidTPR_ID.Value = _ValParam[1];
                                    break;
                            }

                        }
                     }
                      
                    // Both ids are required; when either is missing, the status combo and the grid
                    // are never loaded, so the page shows only the alert.
                    if (string.IsNullOrEmpty(this.hidTP_ID.Value) || string.IsNullOrEmpty(this.hidTPR_ID.Value))
                    {
                        this.btnInsert.Enabled = false;
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("PARAMS_IS_EMPTY").ToString(), MessageType.Exclamation);
                    }
                    else
                    {
                        this.btnInsert.Enabled = true;
                        LoadComboStatus();
                        Interface_LoadGroupInteration();
                    }
                 }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MessageType.Exclamation);
            }
        }

        /// <summary>
        /// Iniciar a table LINE_GROUP_RATES_MT.
        /// </summary>
        private void Interface_LoadGroupInteration()
        {
            Interface_LoadGroupInteration(1);
        }

        /// <summary>
        /// Iniciar a table LINE_GROUP_RATES_MT.
        /// </summary>
        private void Interface_LoadGroupInteration(int pPage)
        {
            // pPage is a 1-based page number; every caller in this page passes 1 or the paging
            // control's current page.
            CYREVIA.Framework.DataBase.Data _Data;
            OperationResult _OperationResult = new OperationResult();
            DataFieldCollection _DataFilter = new DataFieldCollection();

            try
            {
                // Blank or whitespace-only input adds no filter, but a value that passes the check
                // is added untrimmed, e.g. " 7" is passed as " 7".
                if (!String.IsNullOrEmpty(this.txtId.Text.Trim()))
                    _DataFilter.Add(TableDefinitions.LineGroupRatesMTTd._LGRM_ID, txtId.Text);

                if (!String.IsNullOrEmpty(this.txtDesc.Text.Trim()))
                    _DataFilter.Add(TableDefinitions.LineGroupRatesMTTd._LGRM_DESC, txtDesc.Text);

                if (this.ddlStatus.SelectedValue != "-1")
                    _DataFilter.Add(TableDefinitions.LineGroupRatesMTTd._LGRM_STATUS, this.ddlStatus.SelectedValue);

                // This filter ties the list to the transport provider rate taken from _Params,
                // converted from text with DBToDecimal.
                if (!string.IsNullOrEmpty(this.hidTPR_ID.Value))
                    _DataFilter.Add(TableDefinitions.LineGroupRatesMTTd._TPR_ID, this.hidTPR_ID.Value.DBToDecimal());

                // The page size comes from the validated settings, and on success ReturnObject
                // holds a Data object carrying both the page's rows and its paging information.
                _OperationResult = CYREVIA.Mercury.DataObjects.DataObjects.LineGroupRatesMT.List(LocalInstance.ConnectionInfo, _DataFilter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                if (_OperationResult.IsValid)
                {
                    _Data = (CYREVIA.Framework.DataBase.Data)_OperationResult.ReturnObject;

                    this.gvList.DataSource = _Data.dataTable;
                    this.gvList.DataBind();

                    // The paging control receives the paging information from the same result, so
                    // its page count matches the rows just bound.
                    Wuc_Paginacao1.Paging(_Data.paging);
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(_OperationResult.GetErrorMessages(), MessageType.Exclamation);
                }
                // This runs after both branches, so the pager's visibility follows whatever rows
                // the grid holds at this point.
                Wuc_Paginacao1.Visible = gvList.Rows.Count > 0;
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MessageType.Exclamation);
            }
        }

        /// <summary>
        /// Iniciar os valores Do Combo Status.
        /// </summary>
        private void LoadComboStatus()
        {
            try
            {
                // The list is cleared first so that calling this method again does not add the
                // three items twice; the values "-1", "A" and "I" must match the filter builder
                // and gvList_RowDataBound.
                this.ddlStatus.Items.Clear();
                this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListActive").ToString(), "A"));
                this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListInactive").ToString(), "I"));
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MessageType.Exclamation);
            }
        }


        #endregion Rotinas
    }
}
