/*
 * Lists open requests for an issue date, or passes one chosen card and that date to
 * LowManualProcess.aspx through the session keys CARDNUMBER and ISSUEDATE. On the first load it
 * clears those keys and prefills the date from the VTWEB/PRVEXPIREDATE system parameter. The
 * search button either redirects straight away with a typed card number or fills the grid through
 * PopulateDgdOpenCards. Clicking a card link in the grid stores that row's formatted number in the
 * session and moves the browser on. The pager calls back through PopulateSource to rebind the
 * current page.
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
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LowManual : BaseSeltefenPage , IPaging
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void rdbSelectCard_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 means the user types one card number. Any other index hides that field and
            // disables its required validator, so a date-only search can post without a card.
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
            // With an empty date neither path runs, and the localized rqdDate message is shown as
            // a browser alert.
            if (txtIssueDate.Text.Length > 0)
            {
                if (rdbSelectCard.SelectedIndex == 1)
                {
                    // LowManualProcess reads these two keys and sends the user back here if either
                    // is missing.
                    Session["CARDNUMBER"] = txtCardNumber.Text;
                    Session["ISSUEDATE"] = txtIssueDate.Text;
                    Response.Redirect("LowManualProcess.aspx");
                }
                else
                {
                    PopulateDgdOpenCards(Wuc_Paginacao1.atualpage);
                }
            }
            else
            {
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "Message", "<script type=\"text/javascript\">alert('" + GetLocalResourceObject("rqdDate.ErrorMessage").ToString() + "')</script>");
            }

        }

        protected void dgdOpenCards_RowCommand(object source, GridViewCommandEventArgs e)
        {
            try
            {
                // The link's Text is the formatted card number built in dgdOpenCards_RowDataBound,
                // so it can be stored as is.
                LinkButton LinkButton1 = (LinkButton)e.CommandSource;
                switch (e.CommandName)
                {
                    case "SelectCard":
                        Session["CARDNUMBER"] = LinkButton1.Text;
                        Session["ISSUEDATE"] = txtIssueDate.Text;
                        // Navigation happens in the browser once this response arrives, not
                        // through a server redirect.
                        Response.Write("<script>location.href=\"LowManualProcess.aspx\"</script>");
                        break;
                    default:
                        break;
                }
            }
            catch (Exception err)
            {
                this.MasterPage.JavaScriptAlert(err.Message);
            }
        }

        protected void dgdOpenCards_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            // DataItem and FindControl run for every row type. Their results are only used inside
            // the data-row check below.
            System.Data.DataRowView cardRow = (System.Data.DataRowView)e.Row.DataItem;
            LinkButton link = (LinkButton)e.Row.FindControl("lbtnCard");

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Example: ISS_ID 3, CD_ID 7, CRD_SNR 12345 become "03.07.00012345".
                // LowManualProcess splits this on '.' to get the three keys back.
                link.Text = cardRow["ISS_ID"].ToString().PadLeft(2,'0') + "." + cardRow["CD_ID"].ToString().PadLeft(2, '0') + "." + cardRow["CRD_SNR"].ToString().PadLeft(8, '0');
                link.CommandName = "SelectCard";
            }
        }

        protected void LinkButton_Click(object sender, EventArgs e)
        {
            String myValue = ((LinkButton)sender).Text;
        }

        private void Interface_LoadPage()
        {
            HasGrid = true;
            HasCalendar = true;
            HasMaskedInput = true;
            this.LoadHeader();

            this.MasterPage.PageH3 = "Pedidos > > Baixa Manual";

            // Only the first request clears the session keys and loads the default date, so
            // postbacks keep what the user typed.
            if (!this.Page.IsPostBack)
            {
                Session.Remove("CARDNUMBER");
                Session.Remove("ISSUEDATE");
                this.MasterPage.AddJavaScript("Pages/Admin/LowManualProcess.js");
                this.MasterPage.AddJavaScriptBodyOnLoad("PageIni();");
                InitializeComponent();
            }
        }

        /// <summary>
        /// Takes PRVEXPIREDATE as a number of days and subtracts it from today. For example, 10 on
        /// 20/05 gives "10/05/yyyy". If the lookup fails, the date field stays empty.
        /// </summary>
        private void InitializeComponent()
        {
            OperationResult oResult = new OperationResult();
            oResult = Select.SystemParameter("VTWEB", "PRVEXPIREDATE", LocalInstance.ConnectionInfo);

            if (oResult.IsValid)
            {
                txtIssueDate.Text = DateTime.Now.AddDays(-double.Parse(oResult.ReturnObject.ToString())).ToString("dd/MM/yyyy");
            }
        }

        private void PopulateDgdOpenCards(Int32 pPage)
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection parameters = new DataFieldCollection();

            // Convert.ToDateTime parses the text with the current culture. The date is the only
            // filter on ROM_MEMODATE.
            parameters.Add(TableDefinitions.RechargeOrderMtTd._ROM_MEMODATE, Convert.ToDateTime(txtIssueDate.Text));

            oResult = CardAccount.ListOpenRequest(LocalInstance.ConnectionInfo, parameters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (oResult.IsValid)
            {
                Data data = (Data)oResult.ReturnObject;
                dgdOpenCards.DataSource = data.dataTable;
                dgdOpenCards.DataBind();

                // An empty result hides the pager and shows the localized MessageEmptyGridview
                // alert. The grid's own visibility follows the same row count.
                if (data.dataTable.Rows.Count > 0)
                {
                    Wuc_Paginacao1.Visible = true;
                    Wuc_Paginacao1.Paging(data.paging);
                    
                }
                else
                {
                    Wuc_Paginacao1.Visible = false;
                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "Message", "<script type=\"text/javascript\">alert('" + GetLocalResourceObject("MessageEmptyGridview").ToString() + "')</script>");
                }

                if (data.dataTable.Rows.Count == 0)
                    dgdOpenCards.Visible = false;
                else
                    dgdOpenCards.Visible = true;
            }
            else
                this.MasterPage.JavaScriptAlert(oResult.GetErrorMessages());
        }

        /// <summary>
        /// The pager's paging argument is ignored. The page number is read again from
        /// Wuc_Paginacao1.atualpage.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            PopulateDgdOpenCards(Wuc_Paginacao1.atualpage);
        }
    }
}
