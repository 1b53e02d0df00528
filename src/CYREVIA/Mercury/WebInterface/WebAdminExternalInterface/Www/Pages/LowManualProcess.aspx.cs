/*
 * Lists the requests for one card, whose number comes from session, and offers a "Baixar" action
 * on rows that qualify. Page_Load sends the user back to LowManual.aspx when the session lacks the
 * card number or issue date. On first load, InitializeComponent looks up the card owner and fills
 * the grid through populateDgdRequest. A row command passes the row index to ExecuteLowManual,
 * which sets the card account status to "C", then sets the recharge order detail status to "2" and
 * reloads the grid. Both steps key on that row's DataKey.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;

    public partial class LowManualProcess : BaseSeltefenPage, IPaging
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The one-argument Response.Redirect ends the response, so nothing below runs when
            // either session value is missing.
            if (null == Session["CARDNUMBER"] || null == Session["ISSUEDATE"])
            {
                Response.Redirect("LowManual.aspx");
            }

            try
            {
                HasGrid = true;
                HasCalendar = true;
                HasMaskedInput = true;
                LoadHeader();
                MasterPage.AddJavaScript("Pages/Admin/LowManualProcess.js");
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");
                MasterPage.PageH3 = GetLocalResourceObject("PageResource.Title").ToString();
                // Only the first request reads session and queries the owner. On postbacks the
                // grid and text boxes come back from view state and posted data, and
                // populateDgdRequest reads the card number back from txtCardNumber.
                if (!IsPostBack)
                {
                    InitializeComponent(); 
                }
            }
            catch (Exception ex)
            {
                // Any exception here becomes a browser alert, including a malformed card number
                // from InitializeComponent.
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // The concatenation yields location.href="LowManual.aspx", so the browser navigates
            // after this postback.
            Response.Write(string.Format("<script>location.href={0}</script>", '"'+ "LowManual.aspx" + '"'));
        }

        protected void dgdRequest_OnRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // DataItem is null for header and footer rows, so rowView and lbtnAction are only used
            // inside the DataRow check.
            DataRowView rowView = (DataRowView)e.Row.DataItem;
            LinkButton lbtnAction = (LinkButton)e.Row.FindControl("lbtnAction");

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Cell 7 still holds the raw status code here, because the switch below overwrites
                // it with a label. The action is offered only for codes 1, 2 and 5, and only while
                // CAC_STATUS is not "C", which is the value InterfaceUpdate_CardAccount writes.
                if (e.Row.Cells[7].Text.Equals("1") || e.Row.Cells[7].Text.Equals("2") || e.Row.Cells[7].Text.Equals("5"))
                {
                    if (!rowView.Row["CAC_STATUS"].Equals("C"))
                    {
                        lbtnAction.Text = "Baixar";
                        lbtnAction.CommandName = "SelectCard";
                        // This index is read back in dgdRequest_OnRowCommand and used to pick the
                        // row's entry in dgdRequest.DataKeys.
                        lbtnAction.CommandArgument = e.Row.DataItemIndex.ToString();
                        lbtnAction.OnClientClick = "return confirm('" + GetLocalResourceObject("MessageConfirmLow").ToString() + "')";
                    }
                }
                
                // Maps the code to a display label; for example "3" becomes "Candidato a
                // Reembolso". Any unlisted code shows as an empty cell.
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
            int index;
            string sclCommand;

            // int.Parse throws on a non-numeric CommandArgument, and that error is shown as an
            // alert. Only "SelectCard" has any effect.
            try
            {
                // Recupera os valores do evento RowCommand
                index = int.Parse(e.CommandArgument.ToString());
                sclCommand = e.CommandName;

                switch (sclCommand)
                {
                    case "SelectCard":
                        {
                            // Records the selected row index in a hidden field before the update
                            // runs.
                            hidIndex.Value = index.ToString();
                            ExecuteLowManual(index);
                            break;
                        } 
                }
            }
            catch (Exception ex)
            {
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "message", "<script type=\"text/javascript\">alert('" + ex.Message + "')</script>");
            }
        }

        /// <summary>
        /// Copies the session card number into txtCardNumber and builds the extract popup link with
        /// that number in the query string. It splits the number on '.' into three integers, so
        /// "12.34.567" gives 12, 34 and 567. With fewer than three parts, or a non-integer part, it
        /// throws into Page_Load's catch. If the owner query returns a row, it shows USR_NAME and
        /// loads the pager's current page. If it returns no row, it hides the request label and
        /// extract link and alerts an invalid card. A failed query alerts the exception message.
        /// </summary>
        private void InitializeComponent()
        {
            OperationResult operationResult = new OperationResult();
            DataFieldCollection dataFields = new DataFieldCollection();
            txtCardNumber.Text = Session["CARDNUMBER"].ToString();
            
            DataTable dtbInfo;
            string applicationHost = System.Configuration.ConfigurationManager.AppSettings["WebSiteWebAdmin"];
            lnkExtract.OnClientClick = "javascript:window.open('" + applicationHost + "Reports/wfm_CardExtract.aspx?CARDNUMBER=" + txtCardNumber.Text + "','popup', 'height=220,width=205,status=no,location=no,resizable=no,menubar=no,toolbar=no,titlebar=no,');return false;";

            string[] arrCardNumber = txtCardNumber.Text.Split('.');

            dataFields.Add(TableDefinitions.CardsxUsersTd._ISS_ID, int.Parse(arrCardNumber[0]));
            dataFields.Add(TableDefinitions.CardsxUsersTd._CD_ID, int.Parse(arrCardNumber[1]));
            dataFields.Add(TableDefinitions.CardsxUsersTd._CRD_SNR, int.Parse(arrCardNumber[2]));

            operationResult = CYREVIA.Mercury.DataObjects.Cards.GetCardOwner(LocalInstance.ConnectionInfo, dataFields);

            if (operationResult.IsValid)
            {
                dtbInfo = (DataTable)operationResult.ReturnObject;

                if (dtbInfo.Rows.Count > 0)
                {
                    this.txtName.Text = dtbInfo.Rows[0]["USR_NAME"].ToString();
                    this.populateDgdRequest(this.Uc_Paginacao1.atualpage);
                }
                else
                {
                    this.litRequest.Visible = false;
                    this.lnkExtract.Visible = false;
                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "message", "<script type=\"text/javascript\">alert('" + GetLocalResourceObject("MessageInvalidCard").ToString() + "');</script>");
                }
            }
            else
            {
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "message", "<script type=\"text/javascript\">alert('" + operationResult.OperationException.Message + "');</script>");
            }
        }

        /// <summary>
        /// Rebuilds the same three-part key from txtCardNumber and fetches one page of requests,
        /// using the page size from settings.
        /// </summary>
        private void populateDgdRequest(Int32 pPage)
        {
            OperationResult operationResult = new OperationResult();
            DataFieldCollection dataFields = new DataFieldCollection();

            string[] arrCardNumber = txtCardNumber.Text.Split('.');

            dataFields.Add(TableDefinitions.CardsxUsersTd._ISS_ID, int.Parse(arrCardNumber[0]));
            dataFields.Add(TableDefinitions.CardsxUsersTd._CD_ID, int.Parse(arrCardNumber[1]));
            dataFields.Add(TableDefinitions.CardsxUsersTd._CRD_SNR, int.Parse(arrCardNumber[2]));

            operationResult = CardAccount.ListAllRequestByCard(LocalInstance.ConnectionInfo, dataFields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (operationResult.IsValid)
            {
                CYREVIA.Framework.DataBase.Data dtvResult = (CYREVIA.Framework.DataBase.Data)operationResult.ReturnObject;
                this.dgdRequest.DataSource = dtvResult.dataTable;
                dgdRequest.DataBind();
                // The pager gets the paging data even when the page is empty.
                Uc_Paginacao1.Paging(dtvResult.paging);

                // With no rows, the pager and the request label are both hidden.
                if (dtvResult.dataTable.Rows.Count > 0)
                {
                    this.Uc_Paginacao1.Visible = true;
                }
                else
                {
                    this.Uc_Paginacao1.Visible = false;
                    this.litRequest.Visible = false;
                }
            }
        }

        /// <summary>
        /// Sets ROD_STATUS to "2" on the recharge order detail row identified by four values from
        /// the grid's DataKey. It returns nothing, and a failure is only alerted. ExecuteLowManual
        /// calls it after the card account update has already succeeded.
        /// </summary>
        private void InterfaceUpdate_RechargeOrderDT(DataKey pCardRow)
        {
            OperationResult operationResult = new OperationResult();
            DataFieldCollection dataFields = new DataFieldCollection();

            dataFields.Add(TableDefinitions.RechargeOrderDtTd._ROM_TRANID, pCardRow["ROM_TRANID"].ToString());
            dataFields.Add(TableDefinitions.RechargeOrderDtTd._PRV_ID, pCardRow["PRV_ID"].ToString());
            dataFields.Add(TableDefinitions.RechargeOrderDtTd._ROM_SEQNBR, pCardRow["ROM_SEQNBR"].ToString());
            dataFields.Add(TableDefinitions.RechargeOrderDtTd._ROD_SEQNBR, pCardRow["ROD_SEQNBR"].ToString());
            dataFields.Add(TableDefinitions.RechargeOrderDtTd._ROD_STATUS, "2");
            operationResult = CardAccount.UpdateRechargeOrderDT(LocalInstance.ConnectionInfo, dataFields);

            if (!operationResult.IsValid)
            {
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "message", "<script type=\"text/javascript\">alert('" + operationResult.GetErrorMessages() + "')</script>");
            }
        }

        /// <summary>
        /// dataFieldsW carries nine key values from the row's DataKey, and dataFieldsK carries the
        /// new CAC_STATUS "C". Each name read here, and in InterfaceUpdate_RechargeOrderDT, must be
        /// one of the grid's data key names; otherwise the lookup gives null and ToString throws.
        /// </summary>
        private OperationResult InterfaceUpdate_CardAccount(DataKey pCardRow)
        {
            OperationResult operationResult = new OperationResult();
            DataFieldCollection dataFieldsW = new DataFieldCollection();
            DataFieldCollection dataFieldsK = new DataFieldCollection();

            dataFieldsW.Add(TableDefinitions.CardAccountTd._ISS_ID, pCardRow["ISS_ID"].ToString());
            dataFieldsW.Add(TableDefinitions.CardAccountTd._CD_ID, pCardRow["CD_ID"].ToString());
            dataFieldsW.Add(TableDefinitions.CardAccountTd._CRD_SNR, pCardRow["CRD_SNR"].ToString());
            dataFieldsW.Add(TableDefinitions.CardAccountTd._USR_ID, pCardRow["USR_ID"].ToString());
            dataFieldsW.Add(TableDefinitions.CardAccountTd._CI_ID, pCardRow["CI_ID"].ToString());
            dataFieldsW.Add(TableDefinitions.CardAccountTd._APP_ISS_ID, pCardRow["APP_ISS_ID"].ToString());
            dataFieldsW.Add(TableDefinitions.CardAccountTd._APP_ID, pCardRow["APP_ID"].ToString());
            dataFieldsW.Add(TableDefinitions.CardAccountTd._CIAPP_SEQNBR, pCardRow["CIAPP_SEQNBR"].ToString());
            dataFieldsW.Add(TableDefinitions.CardAccountTd._CAC_SEQNBR, pCardRow["CAC_SEQNBR"].ToString());

            dataFieldsK.Add(TableDefinitions.CardAccountTd._CAC_STATUS, "C");

            operationResult = CardAccount.UpdateCardAccount(LocalInstance.ConnectionInfo, dataFieldsK, dataFieldsW);

            return operationResult;
        }

        private void ExecuteLowManual(int pIndex)
        {
            // A negative index does nothing.
            if (pIndex >= 0)
            {
                OperationResult operationResult;

                DataKey key = dgdRequest.DataKeys[pIndex];
                
                operationResult = InterfaceUpdate_CardAccount(key);

                // The recharge order update and the grid reload run only after the card account
                // update succeeds. The reload then hides the action for that row, since its
                // CAC_STATUS is now "C".
                if (operationResult.IsValid)
                {
                    InterfaceUpdate_RechargeOrderDT(key);
                    this.populateDgdRequest(this.Uc_Paginacao1.atualpage);
                }
                else
                {
                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "message", "<script type=\"text/javascript\">alert('" + operationResult.GetErrorMessages() + "')</script>");
                }
            }
        }

        #region Paging

        /// <summary>
        /// Ignores the paging argument and reloads the page number held by Uc_Paginacao1.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            this.populateDgdRequest(this.Uc_Paginacao1.atualpage);
        }

        #endregion Paging
    }
}
