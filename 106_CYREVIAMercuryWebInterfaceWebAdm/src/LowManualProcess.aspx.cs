/*
 * Shows the owner and the recharge requests of one card, and lets the user settle a request.
 * Page_Load needs CARDNUMBER and ISSUEDATE in the session, both set by LowManual.aspx. On the
 * first load InitializeComponent splits the card number into ISS_ID, CD_ID and CRD_SNR, looks up
 * the owner and binds the grid. Eligible rows get a confirm-guarded link. Its command runs
 * ExecuteLowManual, which sets CAC_STATUS to "C" on the card account, then ROD_STATUS to "2" on
 * the recharge order detail, and then rebinds. Both updates take their keys from the grid's
 * DataKeys by column name.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LowManualProcess : BaseSeltefenPage , IPaging
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // If either key is missing, the user is sent back to the search page.
            if (Session["CARDNUMBER"] == null || Session["ISSUEDATE"] == null)
            {
                Response.Redirect("LowManual.aspx");
            }

            // Any exception during page setup is shown as an alert instead of an error page.
            try
            {
                HasGrid = true;
                HasCalendar = true;
                HasMaskedInput = true;
                this.LoadHeader();
                this.MasterPage.AddJavaScript("Pages/Admin/LowManualProcess.js");
                this.MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                this.MasterPage.PageH3 = GetLocalResourceObject("PageResource.Title").ToString();

                // Queries run only on the first load. On postbacks the text boxes, the grid and
                // its DataKeys come back from view state, and ExecuteLowManual depends on that.
                if (!IsPostBack)
                {
                    InitializeComponent();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Write("<script>location.href=\"LowManual.aspx\"</script>");
            return;
        }

        protected void dgdRequest_OnRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            System.Data.DataRowView cardRow = (System.Data.DataRowView)e.Row.DataItem;
            LinkButton link = (LinkButton)e.Row.FindControl("lbtnAction");

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Cells[7] holds the raw numeric status at this point. The settle link is set up
                // only for codes 1, 2 or 5 when CAC_STATUS is not "C", so a row whose card account
                // is already settled cannot be settled twice. Other rows keep the link as declared
                // in markup.
                if ((e.Row.Cells[7].Text.Equals("1") || e.Row.Cells[7].Text.Equals("2") || e.Row.Cells[7].Text.Equals("5")) && !cardRow.Row["CAC_STATUS"].Equals("C"))
                {
                    link.Text = "Baixar";
                    link.CommandName = "SelectCard";
                    // The row's DataItemIndex is carried as the command argument. ExecuteLowManual
                    // uses it to pick the row's DataKey.
                    link.CommandArgument = e.Row.DataItemIndex.ToString();
                    link.OnClientClick = "return confirm('" + GetLocalResourceObject("MessageConfirmLow").ToString() + "')";

                }

                // This must run after the eligibility check, because it replaces the numeric code
                // with a label. Codes outside 0 to 7 become blank.
                switch (e.Row.Cells[7].Text)
                {
                    case "0":
                        e.Row.Cells[7].Text = "Novo";
                        break;
                    case "1":
                        e.Row.Cells[7].Text = "Liberado";
                        break;
                    case "2":
                        e.Row.Cells[7].Text = "Carregado";
                        break;
                    case "3":
                        e.Row.Cells[7].Text = "Candidato a Reembolso";
                        break;
                    case "4":
                        e.Row.Cells[7].Text = "Reembolsado";
                        break;
                    case "5":
                        e.Row.Cells[7].Text = "Transferido";
                        break;
                    case "6":
                        e.Row.Cells[7].Text = "Candidato a Cancelamento";
                        break;
                    case "7":
                        e.Row.Cells[7].Text = "Cancelado";
                        break;
                    default:
                        e.Row.Cells[7].Text = "";
                        break;
                }
            }
        }

        protected void dgdRequest_OnRowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The argument is parsed before the command name is checked. Any command whose
                // argument is not an integer ends in the catch and is shown as an alert.
                Int32 index = Int32.Parse(e.CommandArgument.ToString());
                string command = e.CommandName;
                switch (command)
                {
                    case "SelectCard":
                        hidIndex.Value = index.ToString();
                        ExecuteLowManual(index);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception err)
            {
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "message", "<script type=\"text/javascript\">alert('" + err.Message + "')</script>");
            }
        }

        /// <summary>
        /// Example: "03.07.00012345" splits into 3, 7 and 12345, since int.Parse drops the leading
        /// zeros. The extract link's card number is URL-encoded and then JavaScript-string-encoded,
        /// because it sits inside an inline window.open call. If an owner row is found, the name is
        /// filled and the grid is bound. If none is found, the request literal and extract link are
        /// hidden and MessageInvalidCard is shown. A failed lookup alerts the exception message.
        /// </summary>
        private void InitializeComponent()
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection parameters = new DataFieldCollection();

            txtCardNumber.Text = Session["CARDNUMBER"].ToString();
            lnkExtract.OnClientClick = "javascript:window.open('" + ConfigurationManager.AppSettings["WebSiteWebAdmin"] + @"Reports/wfm_CardExtract.aspx?CARDNUMBER=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(txtCardNumber.Text)) + "','popup', 'height=220,width=205,status=no,location=no,resizable=no,menubar=no,toolbar=no,titlebar=no,');return false;";

            String[] InfoParam = txtCardNumber.Text.Split('.');
            parameters.Add(TableDefinitions.CardsxUsersTd._ISS_ID, int.Parse(InfoParam[0]));
            parameters.Add(TableDefinitions.CardsxUsersTd._CD_ID, int.Parse(InfoParam[1]));
            parameters.Add(TableDefinitions.CardsxUsersTd._CRD_SNR, int.Parse(InfoParam[2]));

            oResult = Cards.GetCardOwner(LocalInstance.ConnectionInfo, parameters);

            if (oResult.IsValid)
            {
                DataTable dt = (DataTable)oResult.ReturnObject;
                if (dt.Rows.Count > 0)
                {
                    txtName.Text = dt.Rows[0]["USR_NAME"].ToString();
                    populateDgdRequest(Uc_Paginacao1.atualpage);
                }
                else
                {
                    litRequest.Visible = false;
                    lnkExtract.Visible = false;
                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "message", "<script type=\"text/javascript\">alert('" + GetLocalResourceObject("MessageInvalidCard").ToString() + "');</script>");
                }
            }
            else
            {
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "message", "<script type=\"text/javascript\">alert('" + oResult.OperationException.Message + "');</script>");
            }
        }

        private void populateDgdRequest(int pPage)
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection parameters = new DataFieldCollection();

            // The number comes from the text box restored by view state, not from the session, so
            // postbacks and paging keep using it.
            string cardNumber = txtCardNumber.Text;
            String[] InfoParam = cardNumber.Split('.');

            parameters.Add(TableDefinitions.CardsxUsersTd._ISS_ID, int.Parse(InfoParam[0]));
            parameters.Add(TableDefinitions.CardsxUsersTd._CD_ID, int.Parse(InfoParam[1]));
            parameters.Add(TableDefinitions.CardsxUsersTd._CRD_SNR, int.Parse(InfoParam[2]));

            // The three parsed keys, the requested page and the configured page size go to the
            // query.
            oResult = CardAccount.ListAllRequestByCard(LocalInstance.ConnectionInfo, parameters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (oResult.IsValid)
            {
                Data data = (Data)oResult.ReturnObject;
                dgdRequest.DataSource = data.dataTable;
                dgdRequest.DataBind();

                // The pager is updated even for an empty page. An empty result then hides both the
                // pager and litRequest. If the query is not valid, the page shows nothing.
                Uc_Paginacao1.Paging(data.paging);

                if (data.dataTable.Rows.Count > 0)
                {
                    Uc_Paginacao1.Visible = true;
                }
                else
                {
                    Uc_Paginacao1.Visible = false;
                    litRequest.Visible = false;
                }
            }
        }

        /// <summary>
        /// Marks the detail row identified by ROM_TRANID, PRV_ID, ROM_SEQNBR and ROD_SEQNBR with
        /// ROD_STATUS "2". A failure only produces an alert, and the caller rebinds the grid either
        /// way.
        /// </summary>
        private void InterfaceUpdate_RechargeOrderDT(DataKey pCardRow)
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection parameters = new DataFieldCollection();

            parameters.Add(TableDefinitions.RechargeOrderDtTd._ROM_TRANID, pCardRow["ROM_TRANID"].ToString());
            parameters.Add(TableDefinitions.RechargeOrderDtTd._PRV_ID, pCardRow["PRV_ID"].ToString());
            parameters.Add(TableDefinitions.RechargeOrderDtTd._ROM_SEQNBR, pCardRow["ROM_SEQNBR"].ToString());
            parameters.Add(TableDefinitions.RechargeOrderDtTd._ROD_SEQNBR, pCardRow["ROD_SEQNBR"].ToString());
            parameters.Add(TableDefinitions.RechargeOrderDtTd._ROD_STATUS, "2");

            oResult = CardAccount.UpdateRechargeOrderDT(LocalInstance.ConnectionInfo, parameters);

            if (!oResult.IsValid)
            {
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "message", "<script type=\"text/javascript\">alert('" + oResult.GetErrorMessages() + "')</script>");
            }
        }

        /// <summary>
        /// Nine key columns from the DataKey together select the card account row, and only
        /// CAC_STATUS is set to "C". The result is returned so the caller decides whether the
        /// second update runs.
        /// </summary>
        private OperationResult InterfaceUpdate_CardAccount(DataKey pCardRow)
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection whereParameters = new DataFieldCollection();
            DataFieldCollection updateParameters = new DataFieldCollection();

            whereParameters.Add(TableDefinitions.CardAccountTd._ISS_ID, pCardRow["ISS_ID"].ToString());
            whereParameters.Add(TableDefinitions.CardAccountTd._CD_ID, pCardRow["CD_ID"].ToString());
            whereParameters.Add(TableDefinitions.CardAccountTd._CRD_SNR, pCardRow["CRD_SNR"].ToString());
            whereParameters.Add(TableDefinitions.CardAccountTd._USR_ID, pCardRow["USR_ID"].ToString());
            whereParameters.Add(TableDefinitions.CardAccountTd._CI_ID, pCardRow["CI_ID"].ToString());
            whereParameters.Add(TableDefinitions.CardAccountTd._APP_ISS_ID, pCardRow["APP_ISS_ID"].ToString());
            whereParameters.Add(TableDefinitions.CardAccountTd._APP_ID, pCardRow["APP_ID"].ToString());
            whereParameters.Add(TableDefinitions.CardAccountTd._CIAPP_SEQNBR, pCardRow["CIAPP_SEQNBR"].ToString());
            whereParameters.Add(TableDefinitions.CardAccountTd._CAC_SEQNBR, pCardRow["CAC_SEQNBR"].ToString());

            updateParameters.Add(TableDefinitions.CardAccountTd._CAC_STATUS, "C");

            oResult = CardAccount.UpdateCardAccount(LocalInstance.ConnectionInfo, updateParameters, whereParameters);

            return oResult;
        }

        private void ExecuteLowManual(int pIndex)
        {
            // A negative index is ignored.
            if (pIndex >= 0)
            {
                OperationResult oResult = new OperationResult();
                DataKey cardRow = dgdRequest.DataKeys[pIndex];

                // The card account is updated first. Only if that succeeds is the recharge order
                // detail updated and the grid rebound, where the row then loses its link because
                // CAC_STATUS is now "C".
                oResult = InterfaceUpdate_CardAccount(cardRow);

                if (oResult.IsValid)
                {
                    InterfaceUpdate_RechargeOrderDT(cardRow);
                    populateDgdRequest(Uc_Paginacao1.atualpage);
                }
                else
                {
                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "message", "<script type=\"text/javascript\">alert('" + oResult.GetErrorMessages() + "')</script>");
                }
            }
        }

        /// <summary>
        /// Called by the pager. It ignores the paging argument and rebinds using
        /// Uc_Paginacao1.atualpage.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            populateDgdRequest(Uc_Paginacao1.atualpage);
        }
    }
}
