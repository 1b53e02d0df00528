/*
 * Lists queued e-mails from SendMails in an admin grid. Users can filter them by recipient,
 * sender, status and retry count, sort and page them, and set one, several or all of them to
 * Pending or Inactive. The first request fills the status combo and loads page 1, newest
 * registration date first. Later postbacks reach the list through the filter button, the grid's
 * sort and row events, the bulk buttons and the paging control's PopulateSource callback. Rows
 * checked on each page are kept in ViewState under keys starting with CheckedIds_page_. Every
 * status change reloads page 1, which drops those saved checks and restores the default sort.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Data;
using Forms = System.Web.Security.FormsAuthentication;
using System.Web.SessionState;

using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Text;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class EmailManagement : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        /// <summary>
        /// Holds the paging control's page number as read during Page_Load, which runs before the
        /// postback events. Interface_LoadSendMailsList(int) uses it as the key for the rows
        /// checked on the grid that was just posted back.
        /// </summary>
        public int gCurrentPage;

        #region " ControlProperties "
        protected System.Web.Profile.DefaultProfile Profile
        {
            // The cast throws InvalidCastException if the context profile is of another type.
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
        #endregion

        //----- Controla as funções / comportamentos / responsabilidades da tela
        private void Interface_LoadPage()
        {
            // Read outside the try block, so a failure here is not turned into a browser alert.
            this.gCurrentPage = Wuc_Paginacao1.atualpage;

            try
            {
                //----- Inclui extensão para está página
                this.MasterPage.AddJavaScript("Pages/Admin/EmailManagement/EmailManagement.js");

                //----- Controla as configurações
                HasGrid = true;
                base.LoadHeader();

                //----- Carrega a página na primera vez
                if (!Page.IsPostBack)
                {
                    this.LoadComboStatus();
                    this.Interface_LoadSendMails();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above becomes a browser alert instead of an error
                // page.
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Fills the status filter. The first item has an empty value, which
        /// Interface_LoadSendMailsList reads as no status filter. Each other item's value is the
        /// enum member cast to char, the same form that RowDataBound reads back from the status
        /// column with Convert.ToChar.
        /// </summary>
        private void LoadComboStatus()
        {
            // Keeps the items added below when DataBind runs.
            ddlStatus.AppendDataBoundItems = true;
            ddlStatus.Items.Add(new ListItem(" -- Selecione -- ", String.Empty));
            ddlStatus.Items.Add(new ListItem(Enumeration.GetDescription(DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Pending).ToString(), ((char)DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Pending).ToString()));
            ddlStatus.Items.Add(new ListItem(Enumeration.GetDescription(DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Success).ToString(), ((char)DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Success).ToString()));
            ddlStatus.Items.Add(new ListItem(Enumeration.GetDescription(DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Inactive).ToString(), ((char)DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Inactive).ToString()));
            ddlStatus.DataBind();
        }

        //----- Carrega a lista de emails para enviar / do banco
        private void Interface_LoadSendMails()
        {
            // Used by the filter button, the row commands and both bulk actions, so each of them
            // restarts on page 1 with this sort and no saved checks.
            string sortExpression = "SMA_REGDATE DESC";
            ViewState["grdSendEmails_SortExpression"] = sortExpression;

            ClearCheckedIds();
            Interface_LoadSendMailsList(1, sortExpression);
        }

        /// <summary>
        /// Removes every per-page checked-ID entry from ViewState, so a fresh list starts with
        /// nothing selected.
        /// </summary>
        private void ClearCheckedIds()
        {
            var sKeys = string.Empty;
            foreach (string key in ViewState.Keys)
            {
                if (key.StartsWith("CheckedIds"))
                {
                    // Keys are gathered first and removed in a second loop, so ViewState.Keys is
                    // not changed while it is being enumerated. The leading ";" gives an empty
                    // first item that the check below skips.
                    sKeys += ";" + key;
                }
            }

            foreach (var key in sKeys.Split(';'))
            {
                if (!String.IsNullOrEmpty(key))
                    ViewState.Remove(key);
            }
        }

        /// <summary>
        /// Joins the IDs saved for every page except the one now shown, because the bulk actions
        /// read the shown page from its live checkboxes. Example: saved page 1 = ";5;7" and page 2
        /// = ";9", shown page 2 gives ";;5;7", which splits into "", "", "5", "7". Callers must
        /// skip the empty items.
        /// </summary>
        private string[] GetCheckedIds()
        {
            var sIds = string.Empty;
            foreach (string key in ViewState.Keys)
            {
                if (key.StartsWith("CheckedIds"))
                {
                    if (key != "CheckedIds_page_" + Wuc_Paginacao1.atualpage.ToString())
                    {
                        sIds += ";" + ViewState[key].ToString();
                    }
                }
            }


            return sIds.Split(';');
        }

        /// <summary>
        /// Used when changing page. Before the grid is rebound, it saves the IDs of the rows
        /// checked on the posted grid under the page they were shown on. It then reloads with the
        /// stored sort, or with none.
        /// </summary>
        private void Interface_LoadSendMailsList(int pPage)
        {
            string ids = string.Empty;
            foreach (GridViewRow rows in grdSendMails.Rows)
            {
                if (rows.RowType == DataControlRowType.DataRow)
                {
                    if (((CheckBox)rows.FindControl("chkAdd")).Checked)
                    {
                        // Cell 11 holds SMA_ID, written there by grdSendMails_RowDataBound.
                        // Example: rows 5 and 7 checked gives ";5;7".
                        ids += ";" + rows.Cells[11].Text;
                    }
                }
            }

            // An empty string is stored when nothing is checked, so checks cleared on a page are
            // forgotten too.
            ViewState["CheckedIds_page_" + gCurrentPage] = ids;

            if (ViewState["grdSendEmails_SortExpression"] != null)
                Interface_LoadSendMailsList(pPage, ViewState["grdSendEmails_SortExpression"].ToString());
            else
                Interface_LoadSendMailsList(pPage, String.Empty);
        }

        //----- Carrega a lista de emails para enviar / do banco
        private void Interface_LoadSendMailsList(int pPage, String pSortExpression)
        {
            OperationResult result = new OperationResult();
            DataFieldCollection RuleParameters = new DataFieldCollection();

            // A filter is added only for a non-blank box, with the trimmed text. The retry count
            // is passed as text without a numeric check here.
            if (!String.IsNullOrEmpty(txtEmailTo.Text.Trim()))
                RuleParameters.Add(TableDefinitions.SendMailsTd._SMA_TO, txtEmailTo.Text.Trim());

            if (!String.IsNullOrEmpty(txtEmailFrom.Text.Trim()))
                RuleParameters.Add(TableDefinitions.SendMailsTd._SMA_FROM, txtEmailFrom.Text.Trim());

            // The blank first combo item skips this filter; any other value is the status char
            // from LoadComboStatus.
            if (!String.IsNullOrEmpty(ddlStatus.SelectedValue.Trim()))
                RuleParameters.Add(TableDefinitions.SendMailsTd._SMA_STATUS, ddlStatus.SelectedValue);

            if (!String.IsNullOrEmpty(txtNbrOfRetries.Text.Trim()))
                RuleParameters.Add(TableDefinitions.SendMailsTd._SMA_NBROFRETRIES, txtNbrOfRetries.Text.Trim());


            // With no sort expression the overload without a sort argument is used.
            if (!String.IsNullOrEmpty(pSortExpression))
                result = DataObjects.WebAdminExternalInterfaces.SendMails.List(LocalInstance.ConnectionInfo, pSortExpression, RuleParameters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            else
                result = DataObjects.WebAdminExternalInterfaces.SendMails.List(LocalInstance.ConnectionInfo, RuleParameters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (result.IsValid)
            {
                // The filters are kept only after a successful list, so "all" actions in
                // btnSendMails_Click and btnInactiveMails_Click run on the set of filters that was
                // last shown. They stay in the session, not in ViewState, whose copy of the
                // collection holds copies of the DataField keys that SendMails.List does not find.
                Session["GridSelectedFilters"] = RuleParameters;
                // The paged list returns a Data object holding the page's rows and its paging
                // state.
                Data data = (Data)result.ReturnObject;

                grdSendMails.DataSource = data.dataTable;
                grdSendMails.DataBind();

                // The CheckAll script and the pager are built only when the page has rows; with
                // none, both the pager and the grid are hidden.
                if (data.dataTable.Rows.Count > 0)
                {
                    this.FunctionsCheckAll();
                    Wuc_Paginacao1.Visible = true;
                    Wuc_Paginacao1.Paging(data.paging);
                }
                else
                    Wuc_Paginacao1.Visible = false;

                //----- Mostra o Grid
                if (data.dataTable.Rows.Count == 0)
                    grdSendMails.Visible = false;
                else
                    grdSendMails.Visible = true;
            }
            else
            {
                this.MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
        }

        /// <summary>
        /// Emits a CheckAll(checktype) script that sets every data-row checkbox on the current page
        /// to checktype, addressed by ClientID. Example: three rows give three getElementById
        /// assignments. Registering again under the same type and key within one request has no
        /// further effect.
        /// </summary>
        private void FunctionsCheckAll()
        {
            string checkAllScript = @"<script language=""javascript"">" +
                                     "function CheckAll(checktype){";
            foreach (GridViewRow admRow in grdSendMails.Rows)
                if (admRow.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
                    checkAllScript += "document.getElementById('" + ((CheckBox)admRow.FindControl("chkAdd")).ClientID + "').checked = checktype;";

            checkAllScript += "}</script>";
            Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "CheckAll", checkAllScript);
        }

        #region " Events "

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        //----- Evento do Botão de Pesquisar
        protected void btnFilter_Click(Object sender, EventArgs e)
        {
            Interface_LoadSendMails();
        }

        //----- Evento de voltar para a página que chamou
        protected void btnBack_Click(object sender, EventArgs e)
        {
            base.GoBackPage();
        }

        //----- Evento que dispara um evento 
        protected void grdSendMails_RowCommand(Object sender, GridViewCommandEventArgs e)
        {
            // Sort commands carry no row ID. Every other command must carry a numeric argument, or
            // Convert.ToDecimal throws.
            decimal id = 0;
            bool load = false;

            //----- Identifica o ID do e-mail
            if (e.CommandName != "Sort")
                id = Convert.ToDecimal(e.CommandArgument);

            if (e.CommandName == "SendMail")
            {
                DataObjects.WebAdminExternalInterfaces.SendMails.UpdateStatus(LocalInstance.ConnectionInfo, id, DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Pending);
                load = true;
            }
            else if (e.CommandName == "InactiveMail")
            {
                DataObjects.WebAdminExternalInterfaces.SendMails.UpdateStatus(LocalInstance.ConnectionInfo, id, DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Inactive);
                load = true;
            }

            // Commands other than SendMail and InactiveMail change nothing and do not reload.
            if (load)
            {
                //Recarregar grid
                Interface_LoadSendMails();
            }
        }

        protected void grdSendMails_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            // The header checkbox calls the CheckAll script. Each row checkbox calls
            // ReviewCheckAll with the header checkbox's client ID.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                ((CheckBox)e.Row.FindControl("chkAddAll")).Attributes.Add("onclick", "javascript:CheckAll(this.checked);");
            }
            else if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ((CheckBox)e.Row.FindControl("chkAdd")).Attributes.Add
                (
                    "onclick",
                    "javascript:ReviewCheckAll(this.checked, '" + grdSendMails.HeaderRow.FindControl("chkAddAll").ClientID + "');"
                );
            }

            // DataItem is set only for rows bound from data, so header and footer rows skip the
            // rest.
            if (e.Row.DataItem != null)
            {
                var ids = string.Empty;
                DataRowView rowView = (DataRowView)e.Row.DataItem;

                // Writes SMA_ID into cell 11, where the page-change and bulk handlers read it back
                // after a postback.
                e.Row.Cells[11].Text = rowView[TableDefinitions.SendMailsTd._SMA_ID.Name].ToString();

                // The status column must hold a single character; Convert.ToChar throws on a
                // longer string.
                DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus statusEmail = (DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus)Convert.ToChar(rowView[TableDefinitions.SendMailsTd._SMA_STATUS.Name]);

                // Cell 6 gets fixed text only when SMA_ERROR is empty; otherwise it keeps its
                // bound content. An Inactive row with no error shows "Erro indefinido".
                if ((statusEmail == DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Pending) && (rowView[TableDefinitions.SendMailsTd._SMA_ERROR.Name].ToString() == String.Empty))
                {
                    e.Row.Cells[6].Text = "Não enviado";
                }
                if ((statusEmail == DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Success) && (rowView[TableDefinitions.SendMailsTd._SMA_ERROR.Name].ToString() == String.Empty))
                {
                    e.Row.Cells[6].Text = "Enviado com sucesso";
                }
                if ((statusEmail == DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Inactive) && (rowView[TableDefinitions.SendMailsTd._SMA_ERROR.Name].ToString() == String.Empty))
                {
                    e.Row.Cells[6].Text = "Erro indefinido";
                }

                HiddenField hidRowId = (HiddenField)e.Row.FindControl("hidRowId");
                
                ImageButton imbSendMail = (ImageButton)e.Row.FindControl("imbSendMail");
                imbSendMail.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");

                // Re-sending is disabled for e-mails already waiting to be sent, because SendMail
                // only sets them back to Pending.
                if (statusEmail != DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Pending)
                {
                    imbSendMail.ImageUrl = "~/Images/bt_email.png";
                    imbSendMail.Attributes.Add("OnClick", "ViewReport('');");
                }
                else
                {
                    imbSendMail.ImageUrl = "~/Images/bt_email_disabled.png";
                    imbSendMail.Enabled = false;
                }

                // The same variable is reused for the inactivate button, which is disabled once
                // the e-mail is already Inactive.
                imbSendMail = (ImageButton)e.Row.FindControl("imbInactiveMail");
                imbSendMail.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");

                if (statusEmail != DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Inactive)
                {
                    imbSendMail.ImageUrl = "~/Images/bt_excluir.png";
                    imbSendMail.Attributes.Add("OnClick", "ViewReport('');");
                }
                else
                {
                    imbSendMail.ImageUrl = "~/Images/icon-delete-disabled.gif";
                    imbSendMail.Enabled = false;
                }

                // Restores the checks saved for the page being shown. Example: saved ";5;7"
                // re-checks the rows with SMA_ID 5 and 7.
                if (ViewState["CheckedIds_page_" + Wuc_Paginacao1.atualpage.ToString()] != null)
                    ids = ViewState["CheckedIds_page_" + Wuc_Paginacao1.atualpage.ToString()].ToString();

                foreach (var key in ids.Split(';'))
                {
                    if (key == rowView[TableDefinitions.SendMailsTd._SMA_ID.Name].ToString())
                    {
                        ((CheckBox)e.Row.FindControl("chkAdd")).Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Toggles direction by comparing the clicked column with the stored expression. Example:
        /// the stored value is "SMA_REGDATE DESC" and SMA_TO is clicked, giving "SMA_TO". A second
        /// click gives "SMA_TO DESC", and a third gives "SMA_TO" again, because "SMA_TO DESC" no
        /// longer matches.
        /// </summary>
        protected void grdSendEmails_OnSorting(Object sender, GridViewSortEventArgs e)
        {
            string sortExpression = string.Empty;

            if (ViewState["grdSendEmails_SortExpression"] != null)
            {
                if (e.SortExpression == ViewState["grdSendEmails_SortExpression"].ToString())
                    sortExpression = e.SortExpression + " DESC";
                else
                    sortExpression = e.SortExpression;
            }
            else
                sortExpression = e.SortExpression;

            ViewState["grdSendEmails_SortExpression"] = sortExpression;

            // Stays on the current page and leaves the saved checks untouched.
            Interface_LoadSendMailsList(Wuc_Paginacao1.atualpage, sortExpression);
        }

        protected void btnSendMails_Click(Object sender, EventArgs e)
        {
            // With the header box checked, every row matching the filters last shown is set to
            // Pending, not just the checked ones. That includes rows on pages never opened. The
            // unpaged List overload returns a DataTable directly.
            if (((CheckBox)this.grdSendMails.HeaderRow.FindControl("chkAddAll")).Checked)
            {
                DataFieldCollection filters = (DataFieldCollection)Session["GridSelectedFilters"];
                DataTable dt = (DataTable)DataObjects.WebAdminExternalInterfaces.SendMails.List(LocalInstance.ConnectionInfo, filters).ReturnObject;

                foreach (DataRow dr in dt.Rows)
                    DataObjects.WebAdminExternalInterfaces.SendMails.UpdateStatus(LocalInstance.ConnectionInfo, DataObjects.Extensions.DBToDecimal(dr["SMA_ID"]), DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Pending);
            }
            else
            {
                //----- Verifica se todos os Ids das páginas estão marcados
                string[] sIds = this.GetCheckedIds();

                // Covers the IDs saved for other pages; empty items from GetCheckedIds are
                // skipped.
                foreach (var key in sIds)
                {
                    if (!String.IsNullOrEmpty(key))
                        DataObjects.WebAdminExternalInterfaces.SendMails.UpdateStatus(LocalInstance.ConnectionInfo, Convert.ToDecimal(key), DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Pending);
                }


                //----- Verifica se os Ids da última página estão marcados
                foreach (GridViewRow rows in grdSendMails.Rows)
                {
                    if (rows.RowType == DataControlRowType.DataRow)
                    {
                        if (((CheckBox)rows.FindControl("chkAdd")).Checked)
                        {
                            DataObjects.WebAdminExternalInterfaces.SendMails.UpdateStatus(LocalInstance.ConnectionInfo, Convert.ToDecimal(rows.Cells[11].Text), DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Pending);
                        }
                    }
                }
            }

            // Reloading page 1 drops all saved checks after the update.
            this.Interface_LoadSendMails();
        }

        /// <summary>
        /// Same flow as btnSendMails_Click, but it sets Inactive instead of Pending.
        /// </summary>
        protected void btnInactiveMails_Click(Object sender, EventArgs e)
        {
            // A checked header box inactivates every row matching the filters last shown.
            if (((CheckBox)this.grdSendMails.HeaderRow.FindControl("chkAddAll").FindControl("chkAddAll")).Checked)
            {
                DataFieldCollection filters = (DataFieldCollection)Session["GridSelectedFilters"];
                DataTable dt = (DataTable)DataObjects.WebAdminExternalInterfaces.SendMails.List(LocalInstance.ConnectionInfo, filters).ReturnObject;

                foreach (DataRow dr in dt.Rows)
                    DataObjects.WebAdminExternalInterfaces.SendMails.UpdateStatus(LocalInstance.ConnectionInfo, DataObjects.Extensions.DBToDecimal(dr["SMA_ID"]), DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Inactive);
            }
            else
            {
                // The IDs saved for pages other than the one shown.
                string[] sIds = this.GetCheckedIds();

                foreach (var key in sIds)
                {
                    if (!String.IsNullOrEmpty(key))
                        DataObjects.WebAdminExternalInterfaces.SendMails.UpdateStatus(LocalInstance.ConnectionInfo, Convert.ToDecimal(key), DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Inactive);
                }

                //----- Verifica se os Ids da última página estão marcados
                foreach (GridViewRow rows in grdSendMails.Rows)
                {
                    if (rows.RowType == DataControlRowType.DataRow)
                    {
                        if (((CheckBox)rows.FindControl("chkAdd")).Checked)
                        {
                            DataObjects.WebAdminExternalInterfaces.SendMails.UpdateStatus(LocalInstance.ConnectionInfo, Convert.ToDecimal(rows.Cells[11].Text), DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus.Inactive);
                        }
                    }
                }
            }

            // Reloads page 1 and clears the saved checks.
            Interface_LoadSendMails();
        }

        //----- Carrega a página solicitada pela paginação
        public void PopulateSource(Data.Paging paging)
        {
            // Ignores the paging argument and reads the new page from the paging control. It goes
            // through the one-argument overload so the checks on the page being left are saved
            // first.
            this.Interface_LoadSendMailsList(this.Wuc_Paginacao1.atualpage);
        }
        #endregion
    }
}
