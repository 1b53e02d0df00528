/*
 * Lists cards that have open recharge requests for manual settlement, filtered by a memo date, and
 * passes the chosen card and date to LowManualProcess.aspx through the session keys CARDNUMBER and
 * ISSUEDATE. On first load both keys are cleared and the date box is prefilled from a system
 * parameter. A search does one of two things: with a typed card number it redirects at once,
 * otherwise it fills the paged grid through PopulateDgdOpenCards, which the paging control also
 * calls back. Each grid row's link button shows a formatted card number, and the row command
 * copies that text into the session before navigating.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using System.Data;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LowManual : BaseSeltefenPage, IPaging
    {

        #region Eventos circulares de página

        /// <summary>
        /// Rotina de execução especifica da página junto com o Page_Load padrão
        /// </summary>
        private void Interface_LoadPage()
        {
            HasGrid = true;
            HasCalendar = true;
            HasMaskedInput = true;
            LoadHeader();
            MasterPage.PageH3 = "Pedidos > > Baixa Manual";
            // Only the first request clears the session and prefills the date; on postbacks the
            // date box keeps its posted value.
            if (!Page.IsPostBack)
            {
                // Clearing both keys means a card chosen on an earlier visit is not carried into
                // LowManualProcess.aspx unless this page sets the keys again.
                Session.Remove("CARDNUMBER");
                Session.Remove("ISSUEDATE");
                MasterPage.AddJavaScript("Pages/Admin/LowManualProcess.js");
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");
                InitializeComponent();
            }
        }

        #endregion

        #region Métodos de carregamento de informações

        /// <summary>
        /// Método que realiza todos os métodos de carregamento dos combos desta tela
        /// </summary>
        private void InitializeComponent()
        {
            OperationResult Result = new OperationResult();
            Result = Select.SystemParameter("VTWEB", "PRVEXPIREDATE", LocalInstance.ConnectionInfo);
            if (Result.IsValid)
            {
                txtIssueDate.Text = DateTime.Now.AddDays(-double.Parse(Result.ReturnObject.ToString())).ToString("dd/MM/yyyy");
            }

        }

        /// <summary>
        /// Método que popula a grid de cartões com pedidos em aberto
        /// </summary>

        private void PopulateDgdOpenCards(int pPage)
        {
            OperationResult Result = new OperationResult();
            DataFieldCollection parameter = new DataFieldCollection();



            // The date text is parsed with the thread's current culture; text that doesn't parse
            // throws a FormatException, and this method does not catch it.
            parameter.Add(TableDefinitions.RechargeOrderMtTd._ROM_MEMODATE, Convert.ToDateTime(txtIssueDate.Text));

            // Asks for page pPage using the configured page size; the ReturnObject is cast below
            // to Data, which carries both the rows and the paging information.
            Result = CardAccount.ListOpenRequest(LocalInstance.ConnectionInfo, parameter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (Result.IsValid)
            {
                CYREVIA.Framework.DataBase.Data Dados = (CYREVIA.Framework.DataBase.Data)Result.ReturnObject;

                dgdOpenCards.DataSource = Dados.dataTable;
                dgdOpenCards.DataBind();

                // When there are rows, the pager is shown and given Dados.paging so it can render
                // its page links; when there are none, the pager is hidden and an alert script is
                // registered instead.
                if (Dados.dataTable.Rows.Count > 0)
                {
                    Wuc_Paginacao1.Visible = true;
                    Wuc_Paginacao1.Paging(Dados.paging);
                }
                else
                {
                    Wuc_Paginacao1.Visible = false;
                    // The alert text comes from the page resource MessageEmptyGridview and is
                    // placed inside the single quotes of the alert call.
                    Page.ClientScript.RegisterClientScriptBlock(base.GetType(), "Message", "<script type=\"text/javascript\">alert('" + GetLocalResourceObject("MessageEmptyGridview").ToString() + "')</script>");
                }

                // The grid is hidden when the result is empty, so only the alert is left on
                // screen.
                if (Dados.dataTable.Rows.Count == 0) { dgdOpenCards.Visible = false; } else { dgdOpenCards.Visible = true; }
            }
            else
            {
                // On failure, the grid and pager keep whatever they showed before this call.
                MasterPage.JavaScriptAlert(Result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                return;
            }
        }

        #endregion


        #region Eventos gerais de página

        /// <summary>
        /// evento executado sempre que a página for carregada
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }


        /// <summary>
        /// Index 1 means the user types a card number, so the box is shown and its required
        /// validator is turned on. Any other index hides the box and turns the validator off, so it
        /// cannot block a date-only search.
        /// </summary>
        protected void rdbSelectCard_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (rdbSelectCard.SelectedIndex == 1)
            {
                lblCardNumber.Visible = true;
                txtCardNumber.Visible = true;
                rfvCardNumber.Enabled = true;
                txtCardNumber.Focus();


            }
            else
            {
                lblCardNumber.Visible = false;
                txtCardNumber.Visible = false;
                rfvCardNumber.Enabled = false;
            }

        }

        protected void btnSeach_Click(object sender, EventArgs e)
        {

            // Only an empty date is rejected here; a badly formed date is caught only when
            // PopulateDgdOpenCards parses it.
            if (txtIssueDate.Text.Length>0)
            {
                if (rdbSelectCard.SelectedIndex == 1)
                {
                    // With a typed card number, the grid is not queried; the card and date are
                    // stored for LowManualProcess.aspx and the browser is redirected.
                    Session["CARDNUMBER"] = txtCardNumber.Text;
                    Session["ISSUEDATE"] = txtIssueDate.Text;
                    Response.Redirect("LowManualProcess.aspx");
                }
                else
                {
                    // A new search always starts on the first page.
                    PopulateDgdOpenCards(1);
                }
            }
            else
            {
                Page.ClientScript.RegisterClientScriptBlock(base.GetType(), "Message", "<script type=\"text/javascript\">alert('" + GetLocalResourceObject("rqdDate.ErrorMessage").ToString() + "')</script>");

            }
        }

        protected void dgdOpenCards_RowCommand(object source, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            try
            {
                // The command source is cast to LinkButton; any other source throws
                // InvalidCastException, which the catch below shows as an error alert.
                LinkButton dgi = (LinkButton)e.CommandSource;

                switch (e.CommandName)
                {
                    case "SelectCard":

                        // The stored card number is the link's formatted text built in
                        // dgdOpenCards_RowDataBound, not a raw column value.
                        Session["CARDNUMBER"] = dgi.Text;
                        Session["ISSUEDATE"] = txtIssueDate.Text;

                        // Navigation is done by a script written into the response rather than a
                        // server redirect, so the browser changes location only when that script
                        // runs.
                        Response.Write(string.Format("<script>location.href={0}</script>", "\"LowManualProcess.aspx\""));
                        break;
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        protected void dgdOpenCards_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            System.Data.DataRowView drv = (System.Data.DataRowView)e.Row.DataItem;
            LinkButton btnMem = (LinkButton)e.Row.FindControl("lbtnCard");

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Example: ISS_ID 1, CD_ID 5 and CRD_SNR 1234 give "01.05.00001234"; PadLeft never
                // shortens values that are already longer.
                btnMem.Text = drv["ISS_ID"].ToString().PadLeft(2, '0') + "."
                    + drv["CD_ID"].ToString().PadLeft(2, '0') + "."
                    + drv["CRD_SNR"].ToString().PadLeft(8, '0');
                // This must match the "SelectCard" case in dgdOpenCards_RowCommand for a click to
                // be handled.
                btnMem.CommandName = "SelectCard";
            }
        }

        protected void LinkButton_Click(object sender, EventArgs e)
        {
            string test = ((LinkButton)sender).Text;
        }
        #endregion

        #region IPaging Members

        /// <summary>
        /// Método que pagina o datagrid
        /// </summary>
        /// <param name="paging">Objeto Paginacao utilizado para carregar a grid/combo</param>
        public void PopulateSource(Data.Paging paging)
        {
            // The paging argument is ignored; the grid is reloaded at the pager's current page,
            // still filtered by the date in txtIssueDate.
            PopulateDgdOpenCards(Wuc_Paginacao1.atualpage);
        }



        #endregion
    }
}
