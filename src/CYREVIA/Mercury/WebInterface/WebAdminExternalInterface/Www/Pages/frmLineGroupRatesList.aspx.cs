/*
 * Lists line-group rate records for one pair of ids, TP_ID and TPR_ID, which are read from the
 * "_Params" request value on first load and then kept in hidden fields. A search builds a
 * DataFieldCollection from the filter controls plus TPR_ID, asks LineGroupRatesMT.List for one
 * page, binds the result to the grid and passes the paging data to the paging control. That
 * control's page changes come back through PopulateSource. Insert and row edit redirect to the
 * form page with both ids, and edit also sends the row's LGRM_ID. Each handler catches exceptions
 * and shows them as a JavaScript alert through the master page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class frmLineGroupRatesList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {
        #region Controles da Página
        /// <summary>
        /// Filled only on first load. As hidden inputs they are posted back with each request, so
        /// later searches and redirects read the ids from here and do not parse the request again.
        /// </summary>
        protected HtmlInputHidden hidTP_ID;
        protected HtmlInputHidden hidTPR_ID;
        protected Literal litId;
        protected TextBox txtId;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Literal litDesc;
        protected TextBox txtDesc;
        protected Button btnSearch;
        protected Button btnClear;
        protected Button btnInsert;
        protected GridView gvList;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;
        #endregion

        #region Propriedades da Página
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected HttpApplication ApplicationInstance
        {
            get
            { return Context.ApplicationInstance; }
        }
        #endregion

        #region Eventos de Página

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            try
            {
                // Both ids go into the URL as stored. When either id was missing on load, this
                // button was disabled.
                String paramsSend = this.MasterPage.BaseURL + "Seltefen/Admin/ClrTransportProvidersRates/frmLineGroupRatesForm.aspx?TP_ID=" + hidTP_ID.Value.ToString() + "&TPR_ID=" + hidTPR_ID.Value.ToString();
                Response.Redirect(paramsSend);
            }
            catch (Exception ex)
            {
               this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Restarts at page 1 because changed filters can change how many pages there are.
                Interface_LoadGroupInteration(1);
            }
            catch (Exception ex)
            {
               this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                txtId.Text = string.Empty;
                txtDesc.Text = string.Empty;
                // "-1" is the placeholder item added by LoadComboStatus, and it means no status
                // filter.
                ddlStatus.SelectedValue = "-1";
                Interface_LoadGroupInteration();
            }
            catch (Exception ex)
            {
               this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        protected void gvList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Only the "EditStatus" command is handled. Any other command name does nothing.
                if (e.CommandName == "EditStatus")
                {
                    // The command argument is used as an index into gvList.Rows. The first cell's
                    // text is read as the record id. For example, if row 2 shows "15" in its first
                    // cell, the redirect carries LGRM_ID=15. This relies on column 0 showing the
                    // id as plain text.
                    int SelectedRow = Convert.ToInt32(e.CommandArgument);
                    decimal id = gvList.Rows[SelectedRow].Cells[0].Text.DBToDecimal();
                    
                    String paramsSend = this.MasterPage.BaseURL + "Seltefen/Admin/ClrTransportProvidersRates/frmLineGroupRatesForm.aspx?TP_ID=" + hidTP_ID.Value.ToString() + "&TPR_ID=" + hidTPR_ID.Value.ToString() + "&LGRM_ID=" + id.ToString();
                    Response.Redirect(paramsSend);
                    
                }
            }
            catch (Exception ex)
            {
               this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    if (e.Row.DataItem != null)
                    {
                        DataRowView drv = (DataRowView)e.Row.DataItem;
                        Label lblStatus = (Label)e.Row.FindControl("lblStatus");

                        // Maps the stored status code to the same localized texts used in the
                        // status dropdown. A code other than "A" or "I" leaves the label as the
                        // template set it.
                        switch (drv[LineGroupRatesMTTd._LGRM_STATUS.Name].ToString())
                        {
                            case "A":
                                {
                                    lblStatus.Text = GetLocalResourceObject("SelectItemDropDownListActive").ToString();
                                    break;
                                }
                            case "I":
                                {
                                    lblStatus.Text = GetLocalResourceObject("SelectItemDropDownListInactive").ToString();
                                    break;
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
               this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Implements the paging interface. It ignores the paging argument and reloads using the
        /// paging control's own atualpage value.
        /// </summary>
        public void PopulateSource(  CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadGroupInteration(Wuc_Paginacao1.atualpage);
        }

        #endregion

        #region Metodos
        private void Interface_LoadPage()
        {
            try
            {
                // Set on every request, before LoadHeader is called.
                base.HasGrid = true;
                base.LoadHeader();

                // The ids are parsed only on the first request. Postbacks depend on the values
                // already stored in the hidden fields.
                if (!Page.IsPostBack)
                {
                    hidTP_ID.Value = string.Empty;
                    hidTPR_ID.Value = string.Empty;

                    //==================
                    // load a controles
                    //==================
                    //Get TP_ID e TPR_ID
                
                    if (!string.IsNullOrEmpty(Page.Request["_Params"]))
                    {
                        // The value is URL-decoded, split on ',' into name=value pairs, and each
                        // pair is split on '='. For example, "TP_ID=3,TPR_ID=7" gives hidTP_ID "3"
                        // and hidTPR_ID "7". Pairs with any other name are ignored.
                        string systarg = Server.UrlDecode(Page.Request["_Params"]);
                        string[] reqs = systarg.Split(',');
                        foreach (string req in reqs)
                        {
                            string[] parm = req.Split('=');
                            switch (parm[0])
                            {
                                case "TP_ID":
                                    hidTP_ID.Value = parm[1];
                                    break;
                                case "TPR_ID":
                                    hidTPR_ID.Value = parm[1];
                                    break;
                            }
                        }
                    }


                    // Both ids are required. If either is empty, insert is disabled, the status
                    // list stays unfilled and the grid is not loaded; only the localized error
                    // alert is shown.
                    if (string.IsNullOrEmpty(hidTP_ID.Value) || string.IsNullOrEmpty(hidTPR_ID.Value))
                    {
                        this.btnInsert.Enabled = false;
                        this.MasterPage.JavaScriptAlert(GetLocalResourceObject("PARAMS_IS_EMPTY").ToString(), BaseMaster.JavaScriptAlertType.Error);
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
               this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        /// Default entry point, which always loads the first page.
        /// </summary>
        private void Interface_LoadGroupInteration()
        {
            Interface_LoadGroupInteration(1);
        }
        /// <summary>
        /// Builds the search fields from the page. Each filter box adds a field only when its
        /// trimmed text is non-empty, but the untrimmed text is what gets passed. The status filter
        /// is added only when it is not "-1". The page size comes from the validated settings.
        /// </summary>
        private void Interface_LoadGroupInteration(int pPage)
        {
            CYREVIA.Framework.DataBase.Data oDataLocal;
            OperationResult opResult = new OperationResult();

            DataFieldCollection SearchFields = new DataFieldCollection();
            try
            {
                if (!string.IsNullOrEmpty(txtId.Text.Trim()))
                {
                    SearchFields.Add(LineGroupRatesMTTd._LGRM_ID, this.txtId.Text);
                }
                if (!string.IsNullOrEmpty(txtDesc.Text.Trim()))
                {
                    SearchFields.Add(LineGroupRatesMTTd._LGRM_DESC, this.txtDesc.Text);
                }
                if (this.ddlStatus.SelectedValue != "-1")
                {
                    SearchFields.Add(LineGroupRatesMTTd._LGRM_STATUS, this.ddlStatus.SelectedValue);
                }
                //Parâmetros necessários para filtrar grupos
                if (!string.IsNullOrEmpty(hidTPR_ID.Value))
                {
                    // Only TPR_ID filters the list, converted to decimal. TP_ID is used just in
                    // the redirect URLs.
                    SearchFields.Add(LineGroupRatesMTTd._TPR_ID, hidTPR_ID.Value.DBToDecimal());
                }
                // On success, ReturnObject holds a Data object carrying both the rows for the
                // requested page and the paging information.
                opResult = CYREVIA.Mercury.DataObjects.DataObjects.LineGroupRatesMT.List(LocalInstance.ConnectionInfo, SearchFields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                if (opResult.IsValid)
                {
                    oDataLocal = (CYREVIA.Framework.DataBase.Data)opResult.ReturnObject;

                    this.gvList.DataSource = oDataLocal.dataTable;
                    this.gvList.DataBind();
                    // Passes the returned paging data to the paging control, which later calls
                    // PopulateSource with its own page number.
                    this.Wuc_Paginacao1.Paging(oDataLocal.paging);
                }
                else
                {
                    (this.MasterPage as BaseMaster).JavaScriptAlert(opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
                // Hides the paging control whenever the grid ends up with no rows.
                this.Wuc_Paginacao1.Visible = (gvList.Rows.Count > 0);
            }
            catch (Exception ex)
            {
               this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        private void LoadComboStatus()
        {
            try
            {
                // Clearing first keeps the list from collecting duplicate items. The values "-1",
                // "A" and "I" match the checks in the search filter and in gvList_RowDataBound.
                ddlStatus.Items.Clear();
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListActive").ToString(), "A"));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListInactive").ToString(), "I"));
            }
            catch (Exception ex)
            {
               this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

    }
}
