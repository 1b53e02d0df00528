/*
 * Search page that lists checking-account types in a paged grid. On the first request it fills the
 * debit/credit and status filter combos and loads the grid at the pager's current page; the Filter
 * button and the pager's PopulateSource callback reload it with the description text and combos as
 * filters. Each grid row's Edit command opens the form page with the id from the row's first cell,
 * and RowDataBound reformats the date and status columns for display.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Web;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

using CYREVIA.Framework.DataBase;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{

    /// <summary>
    /// Classe de interface de Tipos de Conta Corrente
    /// </summary>
    public partial class CheckingAccountTypesList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {

        #region "Popula Combos"


        /// Popula o combo de Debito ou Crédito        
        private void LoadComboDebitCredit()
        {

            // "-1" means "no filter"; Interface_LoadCheckingAccountTypesList adds no debit/credit
            // field for it.
            ddlDebitCredit.Items.Clear();

            ddlDebitCredit.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlDebitCredit.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("CLRCAT_DEBITCREDIT_DEBIT").ToString(), "D"));
            ddlDebitCredit.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("CLRCAT_DEBITCREDIT_CREDIT").ToString(), "C"));

        }


        // Popula o combo de status        
        private void LoadComboStatus()
        {

            ddlStatus.Items.Clear();

            // Here status also gets a "-1" entry so the list can show both active and inactive
            // types.
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("status_A").ToString(), "A"));
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("status_I").ToString(), "I"));

        }


        #endregion


        #region "Métodos"

        /// <summary>
        /// O método é responsável por carregar na planilha a lista dos tipos de conta corrente cadastrados
        /// </summary>
        private void Interface_LoadCheckingAccountTypesList()
        {

            // Uses the current page of the pager control Wuc_Paginacao1.
            this.Interface_LoadCheckingAccountTypesList(Wuc_Paginacao1.atualpage);

        }


        /// <summary>
        /// O método é responsável por carregar na planilha a lista dos tipos de conta corrente cadastrados
        /// </summary>
        private void Interface_LoadCheckingAccountTypesList(int pPage)
        {

            OperationResult OpResult = new OperationResult();

            // Lista que passaremos com as opções de filtro
            DataFieldCollection pObj = new DataFieldCollection();

            // A blank description adds no filter; a non-blank one is sent untrimmed.
            if (!String.IsNullOrEmpty(txtDescription.Text.Trim())) pObj.Add(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DESC, txtDescription.Text);
            if (ddlDebitCredit.SelectedValue != "-1") pObj.Add(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_DEBITCREDIT, ddlDebitCredit.SelectedValue);
            if (ddlStatus.SelectedValue != "-1") pObj.Add(TableDefinitions.ClrCheckingAccountTypesTd._CLRCAT_STATUS, ddlStatus.SelectedValue);

            // Page size comes from settings, converted to int for the list call.
            OpResult = ClrCheckingAccountTypes.List(LocalInstance.ConnectionInfo, pObj, pPage, System.Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (OpResult.IsValid)
            {

                Data data = (Data)OpResult.ReturnObject;

                grdCheckingAccountTypes.DataSource = data.dataTable;
                grdCheckingAccountTypes.DataBind();


                // The pager is refreshed with the paging data returned alongside the table.
                Wuc_Paginacao1.Paging(data.paging);
                
            }
            else
            {

                MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(OpResult), 0);

            }

        }

        /// <summary>
        /// Carrega a página com todas as configurações necessárias.
        /// </summary>
        private void Interface_LoadPage()
        {

            try
            {

                this.HasGrid = true;

                this.LoadHeader();

                // Combos and grid are set on the first request only; on postbacks view state keeps
                // them and the event handlers reload the grid.
                if (!Page.IsPostBack)
                {

                    this.LoadComboDebitCredit();
                    this.LoadComboStatus();

                    this.Interface_LoadCheckingAccountTypesList();

                }


            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }

        }

        #endregion


        #region "Eventos da Página"

        protected void Page_Load(object sender, EventArgs e)
        {

            this.Interface_LoadPage();

        }


        protected void btnFilter_Click(object sender, EventArgs e)
        {

            // Reloads with the new filters at the pager's current page, not at page one.
            this.Interface_LoadCheckingAccountTypesList();

        }


        protected void btnInsert_Click(object sender, EventArgs e)
        {

            // No RowEditId in the query string, so the form opens in insert mode.
            Response.Redirect("CheckingAccountTypesForm.aspx");

        }


        protected void grdCheckingAccountTypes_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {

            if (e.CommandName == "Edit")
            {
                // CommandArgument is the row index, e.g. "2" picks the third grid row; cell 0 of
                // that row must hold the id.
                int index = System.Convert.ToInt32(e.CommandArgument);
                System.Web.UI.WebControls.GridViewRow EditRow = grdCheckingAccountTypes.Rows[index];

                var link = this.MasterPage.BaseURL + "Seltefen/Admin/ClrCheckingAccountTypes/CheckingAccountTypesForm.aspx?RowEditId=" + EditRow.Cells[0].Text;
                Response.Redirect(link);


            }

        }


        protected void grdCheckingAccountTypes_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {

            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {

                // Cell 4 text is parsed as a date and rewritten in the DateOutPut format; cell 3
                // "A" shows the active label and any other value the inactive label.
                e.Row.Cells[4].Text = System.Convert.ToDateTime(e.Row.Cells[4].Text).ToString(LocalInstance.ValidatedSettings.DateOutPut);

                if (e.Row.Cells[3].Text == "A") e.Row.Cells[3].Text = GetLocalResourceObject("status_A").ToString(); else e.Row.Cells[3].Text = GetLocalResourceObject("status_I").ToString();

            }


        }


        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }


        #endregion


        #region "Métodos da Interface IPaging"

        /// <summary>
        /// Carrega a página baseado na página do paging atual
        /// De uma forma que a paginação e a desformatação de dados acontecem.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {

            // The paging argument is not used; the page number is read back from the pager
            // control.
            this.Interface_LoadCheckingAccountTypesList(Wuc_Paginacao1.atualpage);

        }

        #endregion

    }
}
