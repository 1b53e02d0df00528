/*
 * Lists stored email records in a filtered, sorted and paged grid, and lets the user set each
 * record's status back to NotSent or to Inactive, one at a time or in bulk. Page_Load goes through
 * Interface_LoadPage: the first request fills the status combo and loads page one, while later
 * requests rely on view state. Shared state lives in ViewState: the current sort expression, the
 * filters of the last successful search, and one ";"-joined list of checked ids per page. Paging
 * goes through PopulateSource, which first saves the current page's checks before loading the new
 * page, so bulk actions can reach rows ticked on other pages.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Text;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class EmailManagement : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        #region " Interface"
        private void Interface_LoadPage()
        {
            // Keeps the page number read at load time; the checks saved before a page change are
            // stored under this number, not under the page being loaded.
            this.gCurrentPage = this.Wuc_Paginacao1.atualpage;

            try
            {
                ((BaseMaster)(this.MasterPage)).AddJavaScript("Pages/Admin/EmailManagement/EmailManagement.js");
                this.HasGrid = true;
                this.LoadHeader();

                // The combo and the first grid load run only on the first request, since later
                // postbacks keep their contents in view state; refilling the combo here would add
                // its items again.
                if (!Page.IsPostBack)
                {
                    this.LoadComboStatus();
                    this.Interface_LoadSendMails();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)(this.MasterPage)).JavaScriptAlert(ex.Message, BaseMaster.MessageType.FromException);
            }
        }

        /// <summary>
        /// Carrega o combo de Status
        /// </summary>
        private void LoadComboStatus()
        {
            // Keeps the items added by hand below when DataBind runs, instead of replacing them.
            this.ddlStatus.AppendDataBoundItems = true;

            // The empty value means "no status filter": the list method skips the status filter
            // when the selected value is empty.
            this.ddlStatus.Items.Add(new ListItem(" -- Selecione -- ", string.Empty));

            // Each item's value is the status enum cast to char, the same code that
            // grdSendMails_RowDataBound reads back from the status column with Convert.ToChar.
            this.ddlStatus.Items.Add(new ListItem(Enumeration.GetDescription(SendMails.SendMailsStatus.NotSent).ToString(), ((char)SendMails.SendMailsStatus.NotSent).ToString()));
            this.ddlStatus.Items.Add(new ListItem(Enumeration.GetDescription(SendMails.SendMailsStatus.Success).ToString(), ((char)SendMails.SendMailsStatus.Success).ToString()));
            this.ddlStatus.Items.Add(new ListItem(Enumeration.GetDescription(SendMails.SendMailsStatus.Inactive).ToString(), ((char)SendMails.SendMailsStatus.Inactive).ToString()));
            this.ddlStatus.DataBind(); 
        }

        /// <summary>
        /// Carrega a grid do Resultado de Emails
        /// </summary>
        private void Interface_LoadSendMails()
        {
            // Every fresh load starts from newest registration date first, so a filter or a row
            // action also resets the sort the user chose.
            string strSortExpression = "SMA_REGDATE DESC";

            this.ViewState["grdSendEmails_SortExpression"] = strSortExpression;

            // A new search makes checks from the old result meaningless, so all per-page check
            // lists are dropped before page one is loaded.
            this.ClearCheckedIds();

            Interface_LoadSendMailsList(1, strSortExpression);
        }

        /// <summary>
        /// Limpa CheckBox da Grid
        /// </summary>
        private void ClearCheckedIds()
        {
            // Matching keys are gathered first and removed in a second loop, so the ViewState
            // collection isn't changed while it is being enumerated.
            string ids = string.Empty;

            foreach (string key in this.ViewState.Keys)
            {
                if (key.StartsWith("CheckedIds"))
                    ids = ids + ";" + key;
            }

            // The gathered string starts with ";", so the split yields an empty first entry, which
            // is skipped.
            foreach (string key in ids.Split(';'))
                if (!string.IsNullOrEmpty(key))
                    this.ViewState.Remove(key);
        }
        /// <summary>
        /// Retorna os CheckBoxes selecionados na grid, será utilizado caso o sistema pagine
        /// Ex.: O usuario seleciona os 10 da primeira pagina e passa pra segunda e pega mais 15, validar se serao 25
        /// </summary>
        private string[] GetCheckedIds()
        {
            // Leaves out the current page's key, because the bulk buttons read the current page
            // straight from the grid checkboxes. Example: page 1 saved ";5;7" and the user is on
            // page 2; the result is ";;5;7", which splits into "", "", "5", "7", and callers skip
            // the empty entries.
            string ids = string.Empty;

            foreach (string key in this.ViewState.Keys)
            {
                if (key.StartsWith("CheckedIds") && key != "CheckedIds_page_" + this.Wuc_Paginacao1.atualpage.ToString())
                    ids = ids + ";" + this.ViewState[key].ToString();
            }
            
            return ids.Split(';');
        }

        /// <summary>
        /// Guarda os checkboxes selecionado da grid
        /// </summary>
        private void Interface_LoadSendMailsList(int pPage)
        {
            // Saves the checks of the page being left before the grid is rebound to pPage. It
            // reads the id from cell 11, which grdSendMails_RowDataBound fills with SMA_ID.
            string ids = string.Empty;

            foreach (GridViewRow dataGridRow in this.grdSendMails.Rows)
            {
                if (dataGridRow.RowType == DataControlRowType.DataRow)
                {
                    if (((CheckBox)dataGridRow.FindControl("chkAdd")).Checked)
                        ids = ids + ";" + dataGridRow.Cells[11].Text;
                }
            }

            // Stored under gCurrentPage, the page read at load time. A page with no checks stores
            // an empty string, which replaces its earlier list.
            this.ViewState["CheckedIds_page_" + this.gCurrentPage] = ids;

            // Keeps the user's current sort across page changes; with no stored sort, the list
            // call without a sort expression is used.
            if (this.ViewState["grdSendEmails_SortExpression"] != null)
                this.Interface_LoadSendMailsList(pPage, this.ViewState["grdSendEmails_SortExpression"].ToString());
            else
                this.Interface_LoadSendMailsList(pPage, string.Empty);
        }

        /// <summary>
        /// Preenche o grid
        /// </summary>
        private void Interface_LoadSendMailsList(int pPage, string pSortExpression)
        {
            // Builds one filter for each non-empty search box. Text is trimmed, and the number of
            // retries is passed as the typed text.
            OperationResult lobjResult = new OperationResult();
            DataFieldCollection lobjFilters = new DataFieldCollection();

            if (!String.IsNullOrEmpty(txtEmailTo.Text.Trim()))
                lobjFilters.Add(SendMailsTd._SMA_TO, txtEmailTo.Text.Trim());

            if (!String.IsNullOrEmpty(txtEmailFrom.Text.Trim()))
                lobjFilters.Add(SendMailsTd._SMA_FROM, txtEmailFrom.Text.Trim());

            if (!String.IsNullOrEmpty(ddlStatus.SelectedValue.Trim()))
                lobjFilters.Add(SendMailsTd._SMA_STATUS, ddlStatus.SelectedValue);
            
            if (!String.IsNullOrEmpty(txtNbrOfRetries.Text.Trim()))
                lobjFilters.Add(SendMailsTd._SMA_NBROFRETRIES, txtNbrOfRetries.Text.Trim());

            // An empty sort expression chooses the List overload that takes no sort; page size
            // comes from the validated settings.
            if (!String.IsNullOrEmpty(pSortExpression))
                lobjResult = SendMails.List(LocalInstance.ConnectionInfo, pSortExpression, lobjFilters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            else
                lobjResult = SendMails.List(LocalInstance.ConnectionInfo, lobjFilters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lobjResult.IsValid)
            {
                // The filters are saved only after a successful search, so the bulk buttons run
                // the same query that filled the grid.
                ViewState["GridSelectedFilters"] = lobjFilters;

                Data lobjData = (Data)lobjResult.ReturnObject;

                this.grdSendMails.DataSource = lobjData.dataTable;

                grdSendMails.DataBind();                

                // The CheckAll script is built only when rows exist, and after DataBind, because
                // it needs the client ids of the bound row checkboxes.
                if (lobjData.dataTable.Rows.Count > 0)
                {
                    this.FunctionsCheckAll();
                    this.Wuc_Paginacao1.Visible = true;
                    this.Wuc_Paginacao1.Paging(lobjData.paging);
                }
                else
                {
                    this.Wuc_Paginacao1.Visible = false;
                }

                // An empty result hides both the grid and the paging control.
                if (lobjData.dataTable.Rows.Count == 0)
                    this.grdSendMails.Visible = false;
                else
                    this.grdSendMails.Visible = true;
            }
            else
            {
                ((BaseMaster)(this.MasterPage)).JavaScriptAlert(lobjResult.GetErrorMessages(), BaseMaster.MessageType.FromException);
            }
        }

        /// <summary>
        /// Adiciona a função de Chek/UnCheck no Header e nos Itens da grid
        /// </summary>
        private void FunctionsCheckAll()
        {
            // Writes out a CheckAll function that sets every row checkbox on the current page, by
            // client id, to the state passed in. The header checkbox calls it.
            string jScript = "<script language=\"javascript\">function CheckAll(checktype){";
            foreach (GridViewRow dataGridRow in this.grdSendMails.Rows)
            {
                if (dataGridRow.RowType == DataControlRowType.DataRow)
                {
                    jScript += "document.getElementById('" + ((CheckBox)dataGridRow.FindControl("chkAdd")).ClientID + "').checked = checktype;";
                }
            }
            jScript += "}</" + "script>";
            // Registered under the key "CheckAll" for this page type; once a block with that key
            // is registered in a request, later calls with the same key are ignored.
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "CheckAll", jScript);
        }

        #endregion

        #region " Events"
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadSendMails();
        }
        protected void btnBack_Click(object sender, EventArgs e)
        {
            base.GoBackPage();
        }
        protected void grdSendMails_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Sort clicks also arrive here with a command argument that isn't an id, so the id is
            // parsed only for other commands.
            decimal ldclSendMailsId = 0;

            bool lblnRefreshGrid = false;

            //Id do email da linha
            if (e.CommandName != "Sort")
                ldclSendMailsId = Convert.ToDecimal(e.CommandArgument);

            //Envia o email individualmente
            if (e.CommandName == "SendMail")
            {
                // Sets the record's status back to NotSent.
                SendMails.UpdateStatus(LocalInstance.ConnectionInfo, ldclSendMailsId, SendMails.SendMailsStatus.NotSent);
                lblnRefreshGrid = true;
            }
            //Inativa o email individualmente
            else if (e.CommandName == "InactiveMail")
            {
                SendMails.UpdateStatus(LocalInstance.ConnectionInfo, ldclSendMailsId, SendMails.SendMailsStatus.Inactive);
                lblnRefreshGrid = true;
            }

            // Reloading goes through Interface_LoadSendMails, so a row action also resets the sort
            // to the default and clears all saved checks.
            if (lblnRefreshGrid)
                this.Interface_LoadSendMails();
        }
        /// <summary>
        /// Wires the check scripts, writes the hidden id column, sets status labels, turns the
        /// action buttons on or off by status, and restores the checks saved for the current page.
        /// </summary>
        protected void grdSendMails_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            //Funções de Check/UnCheck
            if (e.Row.RowType == DataControlRowType.Header)
                ((CheckBox)e.Row.FindControl("chkAddAll")).Attributes.Add("onclick", "javascript:CheckAll(this.checked);");
            else if (e.Row.RowType == DataControlRowType.DataRow)
                ((CheckBox)e.Row.FindControl("chkAdd")).Attributes.Add("onclick", "javascript:ReviewCheckAll(this.checked, '" + ((GridView)this.grdSendMails).HeaderRow.FindControl("chkAddAll").ClientID + "');");

            // Header and footer rows have no DataItem, so only data rows get here.
            if (e.Row.DataItem != null)
            {
                string mIds = string.Empty;
                DataRowView drView = (DataRowView)e.Row.DataItem;
                // Cell 11 carries the record id that Interface_LoadSendMailsList and the bulk
                // buttons read back when they gather checked rows.
                e.Row.Cells[11].Text = drView[SendMailsTd._SMA_ID.Name].ToString();

                // The status column holds a single-character code that is converted straight to
                // the enum; a value that isn't one char makes Convert.ToChar throw.
                SendMails.SendMailsStatus Status = (SendMails.SendMailsStatus)Convert.ToChar(drView[SendMailsTd._SMA_STATUS.Name]);

                // The status text in cell 6 is replaced only when the error column is empty;
                // otherwise the bound value stays as it is.
                if (Status == SendMails.SendMailsStatus.NotSent && drView[SendMailsTd._SMA_ERROR.Name].ToString() == string.Empty)
                    e.Row.Cells[6].Text = "Não enviado";

                if (Status == SendMails.SendMailsStatus.Success && drView[SendMailsTd._SMA_ERROR.Name].ToString() == string.Empty)
                    e.Row.Cells[6].Text = "Enviado com sucesso";

                if (Status == SendMails.SendMailsStatus.Inactive && drView[SendMailsTd._SMA_ERROR.Name].ToString() == string.Empty)
                    e.Row.Cells[6].Text = "Erro indefinido";

                HiddenField hidRowId = (HiddenField)e.Row.FindControl("hidRowId");

                ImageButton lImageButton = (ImageButton)e.Row.FindControl("imbSendMail");

                lImageButton.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");

                // The send button is enabled only when the status is not NotSent; NotSent rows get
                // the disabled image and a disabled button.
                if (Status != SendMails.SendMailsStatus.NotSent)
                {
                    lImageButton.ImageUrl = "~/Images/bt_email.png";

                    lImageButton.Attributes.Add("OnClick", "ViewReport('');");
                }
                else
                {
                    lImageButton.ImageUrl = "~/Images/bt_email_disabled.png";
                    lImageButton.Enabled = false;
                }

                lImageButton = (ImageButton)e.Row.FindControl("imbInactiveMail");

                lImageButton.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");

                // The inactivate button is the reverse: it is enabled only for NotSent rows.
                if (Status == SendMails.SendMailsStatus.NotSent)
                {
                    lImageButton.ImageUrl = "~/Images/bt_excluir.png";

                    lImageButton.Attributes.Add("OnClick", "ViewReport('');");
                }
                else
                {
                    lImageButton.ImageUrl = "~/Images/icon-delete-disabled.gif";
                    lImageButton.Enabled = false;
                }

                // When the current page has saved checks, each row whose id is in that list is
                // checked again. A page with no saved list leaves mIds empty, which matches no id.
                if (this.ViewState["CheckedIds_page_" + this.Wuc_Paginacao1.atualpage.ToString()] != null)
                    mIds = this.ViewState["CheckedIds_page_" + this.Wuc_Paginacao1.atualpage.ToString()].ToString();

                foreach (string key in mIds.Split(';'))
                    if (key == drView[SendMailsTd._SMA_ID.Name].ToString())
                        ((CheckBox)e.Row.FindControl("chkAdd")).Checked = true;
            }
        }
        /// <summary>
        /// Clicking the column already sorted ascending gives descending; any other case gives
        /// ascending. Example: stored "SMA_TO", click SMA_TO, get "SMA_TO DESC"; click again, and
        /// "SMA_TO" no longer equals the stored value, so it goes back to "SMA_TO". The default
        /// "SMA_REGDATE DESC" turns ascending on the first click.
        /// </summary>
        protected void grdSendEmails_OnSorting(object sender, GridViewSortEventArgs e)
        {
            string strSortExpression = string.Empty;

            if (this.ViewState["grdSendEmails_SortExpression"] == null || e.SortExpression != this.ViewState["grdSendEmails_SortExpression"].ToString())
                strSortExpression = e.SortExpression;
            else
                strSortExpression = e.SortExpression + " DESC";

            this.ViewState["grdSendEmails_SortExpression"] = strSortExpression;

            // Reloads the same page with the new order; the checks saved for other pages stay.
            this.Interface_LoadSendMailsList(this.Wuc_Paginacao1.atualpage, strSortExpression);
        }

        /// <summary>
        /// Envia todos os emails selecionados
        /// </summary>
        protected void btnSendMails_Click(object sender, EventArgs e)
        {
            //Selecionar todos ou apenas os itens selecionados
            if (((CheckBox)grdSendMails.HeaderRow.FindControl("chkAddAll")).Checked)
            {
                //Selecionar todos da pesquisa
                DataTable lTable = null;
                // With the header box checked, every record that matches the last search is
                // updated, not just the visible page. The filters come from the last successful
                // search, not from the current text boxes.
                DataFieldCollection lobjFilters = (DataFieldCollection)ViewState["GridSelectedFilters"];

                //Seleciona os Emails da pesquisa
                lTable = (DataTable)SendMails.List(LocalInstance.ConnectionInfo, lobjFilters).ReturnObject;

                // This List overload takes no page arguments, and its return value is cast
                // straight to a DataTable.
                foreach (DataRow ldrSendMails in lTable.Rows)
                {
                    SendMails.UpdateStatus(LocalInstance.ConnectionInfo, ldrSendMails["SMA_ID"].DBToDecimal(), SendMails.SendMailsStatus.NotSent);
                }
            }
            else
            {
                //Popula a lista com os elementos da sessão
                string[] lists = GetCheckedIds();

                // Ids checked on other pages come from ViewState; the current page is read from
                // the grid below, since GetCheckedIds leaves it out.
                foreach (string item in lists)
                {
                    if (!string.IsNullOrEmpty(item))
                        SendMails.UpdateStatus(LocalInstance.ConnectionInfo, Convert.ToDecimal(item), SendMails.SendMailsStatus.NotSent);
                }

                foreach (GridViewRow dataGridRow in this.grdSendMails.Rows)
                {
                    if ((dataGridRow.RowType == DataControlRowType.DataRow))
                        if (((CheckBox)dataGridRow.FindControl("chkAdd")).Checked)
                            SendMails.UpdateStatus(LocalInstance.ConnectionInfo, Convert.ToDecimal(dataGridRow.Cells[11].Text), SendMails.SendMailsStatus.NotSent);
                }
            }

            // Reloads from page one with the default sort and no saved checks.
            this.Interface_LoadSendMails();
        }

        /// <summary>
        /// Inativa todos os emails selecionados
        /// </summary>
        protected void btnInactiveMails_Click(object sender, EventArgs e)
        {
            //Selecionar todos ou apenas os itens selecionados
            if (((CheckBox)grdSendMails.HeaderRow.FindControl("chkAddAll").FindControl("chkAddAll")).Checked)
            {
                //Selecionar todos da pesquisa
                DataTable lTable = null;
                // Same path as btnSendMails_Click, but the status set is Inactive.
                DataFieldCollection lobjFilters = (DataFieldCollection)ViewState["GridSelectedFilters"];

                //Seleciona os Emails da pesquisa
                lTable = (DataTable)SendMails.List(LocalInstance.ConnectionInfo, lobjFilters).ReturnObject;

                // Each matching record is updated through its own call.
                foreach (DataRow ldrSendMails in lTable.Rows)
                {
                    SendMails.UpdateStatus(LocalInstance.ConnectionInfo, ldrSendMails["SMA_ID"].DBToDecimal(), SendMails.SendMailsStatus.Inactive);
                }
            }
            else
            {
                //Popula a lista com os elementos da sessão
                string[] lists = GetCheckedIds();

                // Empty entries from the joined id strings are skipped before conversion.
                foreach (string item in lists)
                {
                    if (!string.IsNullOrEmpty(item))
                        SendMails.UpdateStatus(LocalInstance.ConnectionInfo, Convert.ToDecimal(item), SendMails.SendMailsStatus.Inactive);
                }

                // The current page's checks come straight from the row checkboxes, with each id
                // read from cell 11.
                foreach (GridViewRow dataGridRow in this.grdSendMails.Rows)
                {
                    if ((dataGridRow.RowType == DataControlRowType.DataRow))
                        if (((CheckBox)dataGridRow.FindControl("chkAdd")).Checked)
                            SendMails.UpdateStatus(LocalInstance.ConnectionInfo, Convert.ToDecimal(dataGridRow.Cells[11].Text), SendMails.SendMailsStatus.Inactive);
                }
            }

            // Reloads from page one with the default sort and no saved checks.
            this.Interface_LoadSendMails();
        }
        #endregion

        #region " Paging"

        /// <summary>
        /// Set in Interface_LoadPage on each request; used as the key suffix when checks are saved.
        /// </summary>
        public int gCurrentPage = 0;

        /// <summary>
        /// Called through IPaging for a page change. The paging argument is not used; the target
        /// page comes from the paging control, and the current page's checks are saved before the
        /// reload.
        /// </summary>
        public void PopulateSource( CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            this.Interface_LoadSendMailsList(this.Wuc_Paginacao1.atualpage);
        }
        #endregion
    }
}
