/*
 * Drives a page that filters users for card generation and turns that filter into one of three
 * outputs: a preview report, a pending-list report, or an actual card batch. Each button handler
 * rereads the same controls (user type, city, pre-registration local, date range, initial-letter
 * range and the transaction-type radio buttons) and converts them into the same set of values.
 * Those values go to a data-layer call, into a report URL opened in a new window, or to both. The
 * avulso radio buttons add a user list, which must be filled through PreviewBatch before its
 * selected ids can feed those calls. Filter lists are bound only on the first request, so later
 * postbacks keep the user's choices, and most failures end as JavaScript alerts.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class BatchList : BaseSeltefenPage
    {
        #region Events

        /// <summary>
        /// Runs before the click and change handlers of a postback, so the avulso panel visibility
        /// set during this call reflects the radio state as posted, not any change those handlers
        /// make afterwards.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// Only data rows carry a DataRowView; header, footer and pager rows are left untouched.
        /// </summary>
        protected void grdBatch_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView data           = (DataRowView)e.Row.DataItem;
                // The record quantity is read as text and parsed, so a null or non-numeric value
                // throws here and stops the row binding.
                int         quantityRecord = int.Parse(data["PRS_RECORDQTY"].ToString());

                HtmlInputCheckBox chk = (HtmlInputCheckBox)e.Row.FindControl("chkRowBatch");
                // The checkbox value carries the row's record count rather than an id; for
                // example, a row with 250 records posts the value 250 when checked.
                chk.Value = quantityRecord.ToString();

                // Any status text containing APROVADO (case-sensitive substring match) locks the
                // row as checked, so it cannot be unselected.
                if (data["PRB_LIBERADO"].ToString().Contains("APROVADO"))
                {
                    chk.Checked  = true;
                    chk.Disabled = true;
                }
            }
        }

        protected void btnPreview_OnClick(object sender, EventArgs e)
        {
            Interface_LoadPreviewList();
        }

        protected void btnPendency_OnClick(object sender, EventArgs e)
        {
            Interface_LoadPendingList();
        }

        protected void btnBatch_OnClick(object sender, EventArgs e)
        {
            Interface_GenereteBatchCard();
        }

        /// <summary>
        /// A user type is required first because Interface_LoadUserAvulso parses ddlUserType.Value
        /// with int.Parse, which would throw on the blank first entry; the sender is unchecked so
        /// the page does not stay in avulso mode.
        /// </summary>
        protected void rbtAvulso_OnCheckedChanged(object sender, EventArgs e)
        {
            if (ddlUserType.Value == string.Empty)
            {
                MasterPage.JavaScriptAlert("Selecione um tipo de usuário", 1);
                ((RadioButton)sender).Checked = false;
                return;
            }

            // Only a button that has just become checked loads users; an unchecked sender does
            // nothing further.
            if (((RadioButton)sender).Checked)
            {
                Interface_LoadUserAvulso();

                // An empty user list unchecks the button and calls Load_Combos, which rebinds
                // every filter list and replaces its items.
                if (ddlUserAvulso.Items.Count == 0)
                {
                    MasterPage.JavaScriptAlert("Nenhum Usuário Encontrado", 1);
                    ((RadioButton)sender).Checked = false;
                    Load_Combos();
                }
            }
        }

        /// <summary>
        /// The pre-registration local is one of the PreviewBatch filters, so an avulso list already
        /// shown is reloaded for the new local; with neither avulso button checked nothing is
        /// loaded.
        /// </summary>
        protected void ddlPreRegistrationLocal_ServerChange(object sender, EventArgs e)
        {
            if (ddlUserType.Value == string.Empty)
            {
                // Both avulso buttons are cleared here because the sender is the list, not a radio
                // button.
                MasterPage.JavaScriptAlert("Selecione um tipo de usuário", 1);
                rbtAvulso1Via.Checked = false;
                rbtAvulso2Via.Checked = false;
                return;
            }
            

            if (rbtAvulso1Via.Checked || rbtAvulso2Via.Checked)
            {
                Interface_LoadUserAvulso();

                if (ddlUserAvulso.Items.Count == 0)
                {
                    MasterPage.JavaScriptAlert("Nenhum Usuário Encontrado", 1);
                    rbtAvulso1Via.Checked = false;
                    rbtAvulso2Via.Checked = false;
                    Load_Combos();
                }
            }
        }

        #endregion
    
        #region Methods

        /// <summary>
        /// Builds the card preview. InsertPreviewCards is called with the filter values first, and
        /// the report window opens only when that call reports valid; otherwise its error messages
        /// are shown.
        /// </summary>
        private void Interface_LoadPreviewList()
        {
            try
            {
                int      cityId;
                int      preRegistrationLocalId;
                DateTime periodBegin;
                DateTime periodEnd;
                string   regexLetter = "^[A-Z]";
                OperationResult result;
                // Parsed before anything else; a blank user type throws FormatException, which the
                // catch below turns into an alert carrying the exception message.
                int         userTypeId = int.Parse(ddlUserType.Value);
                string      userTypeDescription  = string.Empty;

                // An empty or non-numeric city selection becomes -1, and that value is passed
                // unchanged to the data layer and to the report parameters; the pre-registration
                // local follows the same rule.
                if (!int.TryParse(ddlCities.Value, out cityId))
                {
                    cityId = -1;
                }
                if (!int.TryParse(ddlPreRegistrationLocal.Value, out preRegistrationLocalId))
                {
                    preRegistrationLocalId = -1;
                }

                // TryParse leaves DateTime.MinValue on failure. A blank or invalid begin date
                // therefore becomes ten years before now, and a blank end date becomes the current
                // moment; with both blank, the window is the last ten years.
                DateTime.TryParse(txtBegin.Text, out periodBegin);
                periodBegin = periodBegin == DateTime.MinValue ? DateTime.Now.AddYears(-10) : periodBegin;
                
                DateTime.TryParse(txtEnd.Text, out periodEnd);
                periodEnd = periodEnd == DateTime.MinValue ? DateTime.Now : periodEnd;

                // Both letters are needed; if either is blank, the default pattern ^[A-Z] is kept.
                // For example, a and f give ^[A-F]. The text is only uppercased, so longer input
                // goes into the character class as typed.
                if (txtLetterBegin.Text != "" && txtLetterEnd.Text != "")
                {
                    regexLetter = string.Format("^[{0}-{1}]", txtLetterBegin.Text.ToUpper(), txtLetterEnd.Text.ToUpper());
                }

                int hlrIdChipDead;
                // If HLRIDCHIPDEAD is missing or not numeric, hlrIdChipDead stays 0.
                int.TryParse((string)Select.SystemParameter("VTWEB", "HLRIDCHIPDEAD", LocalInstance.ConnectionInfo).ReturnObject, out hlrIdChipDead);

                string tranType = string.Empty;
                string usrIds   = string.Empty;

                // Each checked button overwrites tranType and its label, so if several were
                // checked the last one in this order would decide. With none checked, tranType
                // stays empty and GetReportName falls to its default report.
                if (rbt1Via.Checked)
                {
                    tranType = "1VIA";
                    userTypeDescription  = "1º Via";
                }
                if (rbt2via.Checked)
                {
                    tranType = "2VIA";
                    userTypeDescription  = "2º Via";
                }
                if (rbt1ViaReimp.Checked)
                {
                    tranType = "1VIAREIMP";
                    userTypeDescription  = "Reimpressão 1º Via";
                }
                if (rbt2ViaReimp.Checked)
                {
                    tranType = "2VIAREIMP";
                    userTypeDescription  = "Reimpressão 2º Via";
                }
                if (rbtAvulso1Via.Checked)
                {
                    tranType = "AVULSO1VIA";
                    userTypeDescription  = "Avulso 1ª Via";
                    // Selected user ids are joined into an anchored alternation; for example, ids
                    // 12 and 40 give ^(12|40|)$. With nothing selected, only )$ is appended to the
                    // empty string.
                    foreach (ListItem item in ddlUserAvulso.Items)
                    {
                        if (item.Selected)
                        {
                            if (String.IsNullOrEmpty(usrIds))
                            {
                                usrIds = "^(";
                            }
                            usrIds += item.Value + "|";
                        }
                    }
                    usrIds += ")$";
                }
                if (rbtAvulso2Via.Checked)
                {
                    tranType = "AVULSO2VIA";
                    userTypeDescription  = "Avulso 2ª Via";
                    // Same id-pattern construction as the first-via avulso case, over the same
                    // user list.
                    foreach (ListItem item in ddlUserAvulso.Items)
                    {
                        if (item.Selected)
                        {
                            if (String.IsNullOrEmpty(usrIds))
                            {
                                usrIds = "^(";
                            }
                            usrIds += item.Value + "|";
                        }
                    }
                    usrIds += ")$";
                }
                if (rbtPagamentoAtrasado.Checked)
                {
                    tranType = "PAGAMENTOATRASADO";
                    userTypeDescription  = "Pagamento Atrasado";
                }
                if (rbtRecadastroEspecial.Checked)
                {
                    tranType = "RECADASTROESPECIAL";
                    userTypeDescription  = "Recadastro Especial";
                }
                if (rbtChipMorto.Checked)
                {
                    tranType = "CHIPMORTO";
                    userTypeDescription  = "Chip Morto";
                }
                if (rbtProvisorio.Checked)
                {
                    tranType = "PROVISORIO";
                    userTypeDescription  = "Provisório";
                }
                if (rbtFuncional.Checked)
                {
                    tranType = "FUNCIONAL";
                    userTypeDescription  = "Funcional (1ª e 2ª Via)";
                }

                // The session user's name and the pre-registration local are passed together with
                // the filter; the report is opened only after this call.
                result = DataObjects.DataObjects.User.InsertPreviewCards(LocalInstance.ConnectionInfo, tranType, cityId, periodBegin, periodEnd, regexLetter, hlrIdChipDead, userTypeId, usrIds, SessionUser.Name, preRegistrationLocalId);

                if (result.IsValid)
                {
                    string reportParameters = string.Empty;
                    // Delayed-payment previews send a reduced parameter set without the HLR id,
                    // transaction type, user-type description or user-id pattern, while every
                    // other type sends the full set. Pairs are written as NAME=value and separated
                    // by §.
                    if(tranType == "PAGAMENTOATRASADO")
                    {
                        reportParameters += "P_CIT_ID=" + cityId;
                        reportParameters += "§P_BEGIN_PERIOD=" + periodBegin.ToString();
                        reportParameters += "§P_END_PERIOD=" + periodEnd.ToString();
                        reportParameters += "§P_REGEX_LETTER=" + regexLetter;
                        reportParameters += "§P_UT_ID=" + userTypeId;
                        reportParameters += "§P_PRL_ID=" + preRegistrationLocalId;
                    } 
                    else
                    {
                        reportParameters += "P_HLR_ID=" + hlrIdChipDead;
                        reportParameters += "§P_TRANTYPE=" + tranType;
                        reportParameters += "§P_CIT_ID=" + cityId;
                        reportParameters += "§P_BEGIN_PERIOD=" + periodBegin.ToString();
                        reportParameters += "§P_END_PERIOD=" + periodEnd.ToString();
                        reportParameters += "§P_UT_ID=" + userTypeId;
                        reportParameters += "§P_REGEX_LETTER=" + regexLetter;
                        // Sends the visible description of the chosen user type, found by its id
                        // in the same list the id was read from.
                        reportParameters += "§P_USERTYPE=" + ddlUserType.Items.FindByValue(userTypeId.ToString()).Text;
                        reportParameters += "§P_TRANSACTIONTYPE=" + userTypeDescription;
                        reportParameters += "§P_REGEX_USRIDS=" + usrIds;
                        reportParameters += "§P_PRL_ID=" + preRegistrationLocalId;
                    }


                    // The .rpt file depends on both the transaction type and the numeric user type
                    // id.
                    var reportName = GetReportName(tranType, userTypeId);
                    var reportTitle = "Previsão de geração de cartão";
                    
                    // The parameter string travels in the viewer page's query string under
                    // Parameters. The whole URL is JavaScript-string-encoded so that quotes cannot
                    // break the window.open literal, which runs on the next body load.
                    var strWindow = MasterPage.BaseURL + "Seltefen/ReportViewer/wfm_ReportViewerPDF.aspx?Report=" + reportName + "&Title=" + reportTitle + "&FileName=ReportPreviewCard&Parameters=" + reportParameters;
                    MasterPage.AddJavaScriptBodyOnLoad("window.open('" + HttpUtility.JavaScriptStringEncode(strWindow) + "')");
                }
                else
                {
                    MasterPage.JavaScriptAlert(result.GetErrorMessages(), 0);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including the parse failures above, ends the action with its
                // message shown as an alert.
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Maps a transaction type and user type id to a report file. The via types, with their
        /// avulso and reprint variants, pick a first- or second-via file, with a user-type suffix
        /// for ids 1 to 4 and the plain via file for other ids. Example: AVULSO2VIA with id 3 gives
        /// PreviewGeneratedCard_2via_idoso.rpt. CHIPMORTO, PROVISORIO and an empty type all fall to
        /// PreviewGeneratedCard_2via.rpt.
        /// </summary>
        private string GetReportName(string pTranType, int pUtId)
        {
            string reportName = string.Empty;

            switch (pTranType)
            {
                case "1VIA":
                case "AVULSO1VIA":
                case "1VIAREIMP":
                    switch (pUtId)
                    {
                        case 1:
                            reportName = "PreviewGeneratedCard_1via_funcional.rpt";
                            break;
                        case 2:
                            reportName = "PreviewGeneratedCard_1via_aluno.rpt";
                            break;
                        case 3:
                            reportName = "PreviewGeneratedCard_1via_idoso.rpt";
                            break;
                        case 4:
                            reportName = "PreviewGeneratedCard_1via_especial.rpt";
                            break;
                        default:
                            reportName = "PreviewGeneratedCard_1via.rpt";
                            break;
                    }
                    break;
                case "2VIA":
                case "AVULSO2VIA":
                case "2VIAREIMP":
                    switch (pUtId)
                    {
                        case 1:
                            reportName = "PreviewGeneratedCard_2via_funcional.rpt";
                            break;
                        case 2:
                            reportName = "PreviewGeneratedCard_2via_aluno.rpt";
                            break;
                        case 3:
                            reportName = "PreviewGeneratedCard_2via_idoso.rpt";
                            break;
                        case 4:
                            reportName = "PreviewGeneratedCard_2via_especial.rpt";
                            break;
                        default:
                            reportName = "PreviewGeneratedCard_2via.rpt";
                            break;
                    }
                    break;
                // FUNCIONAL ignores the user type id and always uses the first-via funcional
                // report.
                case "FUNCIONAL":
                    reportName = "PreviewGeneratedCard_1via_funcional.rpt";
                    break;
                // Only user type 4 gets a dedicated report here; any other id uses the plain
                // second-via file.
                case "RECADASTROESPECIAL":
                    switch (pUtId)
                    {
                        case 4:
                            reportName = "PreviewGeneratedCard_1via_especial.rpt";
                            break;
                        default:
                            reportName = "PreviewGeneratedCard_2via.rpt";
                            break;
                    }
                    break;
                case "PAGAMENTOATRASADO":
                    reportName = "PreviewDelayedPayments.rpt";
                    break;
                default:
                    reportName = "PreviewGeneratedCard_2via.rpt";
                    break;
            }

            return reportName;
        }

        /// <summary>
        /// Reads the same filters as the preview, but makes no data-layer call except the
        /// system-parameter lookup; it only opens PendGeneratedCard.rpt with the full parameter
        /// set. The date defaults, -1 fallbacks and letter pattern behave exactly as in the
        /// preview.
        /// </summary>
        private void Interface_LoadPendingList()
        {
            try
            {
                int      cityId;
                int      preRegistrationLocalId;
                
                DateTime periodBegin;
                DateTime periodEnd;
                string   regexLetter = "^[A-Z]";
                // A blank user type makes int.Parse throw, and the catch below reports the
                // message.
                int         userTypeId = int.Parse(ddlUserType.Value);
                string      userTypeDescription  = string.Empty;

                if (!int.TryParse(ddlCities.Value, out cityId))
                {
                    cityId = -1;
                }
                if (!int.TryParse(ddlPreRegistrationLocal.Value, out preRegistrationLocalId))
                {
                    preRegistrationLocalId = -1;
                }

                DateTime.TryParse(txtBegin.Text, out periodBegin);
                periodBegin = periodBegin == DateTime.MinValue ? DateTime.Now.AddYears(-10) : periodBegin;

                DateTime.TryParse(txtEnd.Text, out periodEnd);
                periodEnd = periodEnd == DateTime.MinValue ? DateTime.Now : periodEnd;

                if (txtLetterBegin.Text != "" && txtLetterEnd.Text != "")
                {
                    regexLetter = string.Format("^[{0}-{1}]", txtLetterBegin.Text.ToUpper(), txtLetterEnd.Text.ToUpper());
                }
                
                int hlrIdChipDead;
                int.TryParse((string)Select.SystemParameter("VTWEB", "HLRIDCHIPDEAD", LocalInstance.ConnectionInfo).ReturnObject, out hlrIdChipDead);

                string tranType = string.Empty;
                string usrIds   = string.Empty;

                if (rbt1Via.Checked)
                {
                    tranType = "1VIA";
                    userTypeDescription  = "1º Via";
                }
                if (rbt2via.Checked)
                {
                    tranType = "2VIA";
                    userTypeDescription  = "2º Via";
                }
                if (rbt1ViaReimp.Checked)
                {
                    tranType = "1VIAREIMP";
                    userTypeDescription  = "Reimpressão 1º Via";
                }
                if (rbt2ViaReimp.Checked)
                {
                    tranType = "2VIAREIMP";
                    userTypeDescription  = "Reimpressão 2º Via";
                }
                if (rbtAvulso1Via.Checked)
                {
                    tranType = "AVULSO1VIA";
                    userTypeDescription  = "Avulso 1ª Via";
                    foreach (ListItem item in ddlUserAvulso.Items)
                    {
                        if (item.Selected)
                        {
                            if (String.IsNullOrEmpty(usrIds))
                            {
                                usrIds = "^(";
                            }
                            usrIds += item.Value + "|";
                        }
                    }
                    usrIds += ")$";
                }
                if (rbtAvulso2Via.Checked)
                {
                    tranType = "AVULSO2VIA";
                    userTypeDescription  = "Avulso 2ª Via";
                    foreach (ListItem item in ddlUserAvulso.Items)
                    {
                        if (item.Selected)
                        {
                            if (String.IsNullOrEmpty(usrIds))
                            {
                                usrIds = "^(";
                            }
                            usrIds += item.Value + "|";
                        }
                    }
                    usrIds += ")$";
                }
                if (rbtPagamentoAtrasado.Checked)
                {
                    tranType = "PAGAMENTOATRASADO";
                    userTypeDescription  = "Pagamento Atrasado";
                }
                if (rbtRecadastroEspecial.Checked)
                {
                    tranType = "RECADASTROESPECIAL";
                    userTypeDescription  = "Recadastro Especial";
                }
                if (rbtChipMorto.Checked)
                {
                    tranType = "CHIPMORTO";
                    userTypeDescription  = "Chip Morto";
                }
                if (rbtProvisorio.Checked)
                {
                    tranType = "PROVISORIO";
                    userTypeDescription  = "Provisório";
                }
                if (rbtFuncional.Checked)
                {
                    tranType = "FUNCIONAL";
                    userTypeDescription  = "Funcional (1ª e 2ª Via)";
                }

                // Always the full parameter set, including for PAGAMENTOATRASADO, unlike the
                // preview, which trims it for that type.
                var reportParameters = string.Empty;
                reportParameters += "P_HLR_ID=" + hlrIdChipDead;
                reportParameters += "§P_TRANTYPE=" + tranType;
                reportParameters += "§P_CIT_ID=" + cityId;
                reportParameters += "§P_BEGIN_PERIOD=" + periodBegin.ToString();
                reportParameters += "§P_END_PERIOD=" + periodEnd.ToString();
                reportParameters += "§P_UT_ID=" + userTypeId;
                reportParameters += "§P_REGEX_LETTER=" + regexLetter;
                reportParameters += "§P_USERTYPE=" + ddlUserType.Items.FindByValue(userTypeId.ToString()).Text;
                reportParameters += "§P_TRANSACTIONTYPE=" + userTypeDescription;
                reportParameters += "§P_REGEX_USRIDS=" + usrIds;
                reportParameters += "§P_PRL_ID=" + preRegistrationLocalId;

                var reportName = "PendGeneratedCard.rpt";  
                var reportTitle = "Usuários com pendências de geração de cartão";

                var strWindow = MasterPage.BaseURL + "Seltefen/ReportViewer/wfm_ReportViewerPDF.aspx?Report=" + reportName + "&Title=" + reportTitle + "&FileName=ReportPreviewCard&Parameters=" + reportParameters;
                MasterPage.AddJavaScriptBodyOnLoad("window.open('" + HttpUtility.JavaScriptStringEncode(strWindow) + "')");

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Fills the avulso user list from PreviewBatch. There is no try block here, so a parse
        /// failure propagates to the caller; both event handlers therefore refuse to call it while
        /// the user type is blank.
        /// </summary>
        private void Interface_LoadUserAvulso()
        {
            int cityId;
            int preRegistrationLocalId;
            DateTime periodBegin;
            DateTime periodEnd;
            string       regexLetter = "^[A-Z]";
            OperationResult result;
            int userTypeId = int.Parse(ddlUserType.Value);
            string userTypeDescription = string.Empty;

            if (!int.TryParse(ddlCities.Value, out cityId))
            {
                cityId = -1;
            }
            // Unlike the other actions, blank dates are not widened: DateTime.MinValue goes
            // straight to PreviewBatch.
            DateTime.TryParse(txtBegin.Text, out periodBegin);
            DateTime.TryParse(txtEnd.Text, out periodEnd);

            if (!int.TryParse(ddlPreRegistrationLocal.Value, out preRegistrationLocalId))
            {
                preRegistrationLocalId = -1;
            }

            if (txtLetterBegin.Text != "" && txtLetterEnd.Text != "")
            {
                regexLetter = string.Format("^[{0}-{1}]", txtLetterBegin.Text.ToUpper(), txtLetterEnd.Text.ToUpper());
            }

            int hlrIdChipDead;
            // The HLR value is read but not part of the PreviewBatch call below.
            int.TryParse((string)Select.SystemParameter("VTWEB", "HLRIDCHIPDEAD", LocalInstance.ConnectionInfo).ReturnObject, out hlrIdChipDead);

            // AVULSO is the value used when neither avulso button is checked.
            string tranType = "AVULSO";
            if (rbtAvulso1Via.Checked)
            {
                tranType = "AVULSO1VIA";
            }
            if (rbtAvulso2Via.Checked)
            {
                tranType = "AVULSO2VIA";
            }

            result = DataObjects.DataObjects.User.PreviewBatch(LocalInstance.ConnectionInfo, tranType, cityId, periodBegin, periodEnd, regexLetter, userTypeId, preRegistrationLocalId);

            // The result table is shown by USR_NAME, with USR_ID as each item's value; those ids
            // are what the other actions collect from the selected items.
            ddlUserAvulso.DataSource = (DataTable)result.ReturnObject;
            ddlUserAvulso.DataTextField = "USR_NAME";
            ddlUserAvulso.DataValueField = "USR_ID";
            ddlUserAvulso.DataBind();
        }

        /// <summary>
        /// Generates the card batch. It reads the filters, loads per-local pairs of numbers from
        /// the PRVENTREGALOTE parameter and enforces two transaction-type rules. It then calls
        /// GenerateCardBatch, which returns the batch count, record count and a batch list through
        /// out parameters.
        /// </summary>
        private void Interface_GenereteBatchCard()
        {
            try
            {
                int cityId;
                int preRegistrationLocalId;
                DateTime periodBegin;
                DateTime periodEnd;
                string regexLetter = "^[A-Z]";
                OperationResult result;
                int userTypeId = int.Parse(ddlUserType.Value);
                string usrIds = string.Empty;
                string comments = txtComment.Text;
                // Stays 0 when the delivery local is not numeric; unlike city and pre-registration
                // local, there is no -1 fallback.
                int deliveryLocalId = 0;
                // One total-and-count pair per PRVENTREGALOTE key, plus the QR-code and Augusta
                // values for key E. All start at 0 and stay 0 for any key missing from the
                // parameter.
                int generatedTotalSta = 0;
                int generatetSta = 0;
                int generatedTotalPa = 0;
                int generatetPa = 0;
                int generatedTotalAa = 0;
                int generatetAa = 0;
                int generatedTotalMa = 0;
                int generatetMa = 0;
                int generatedTotalAp = 0;
                int generatetAp = 0;
                int generatedQRCode = 0;
                int generatedAugusta = 0;

                if (!int.TryParse(ddlCities.Value, out cityId))
                {
                    cityId = -1;
                }
                if (!int.TryParse(ddlPreRegistrationLocal.Value, out preRegistrationLocalId))
                {
                    preRegistrationLocalId = -1;
                }

                int.TryParse(ddlDeliveryLocal.Value, out deliveryLocalId);

                DateTime.TryParse(txtBegin.Text, out periodBegin);
                periodBegin = periodBegin == DateTime.MinValue ? DateTime.Now.AddYears(-10) : periodBegin;

                DateTime.TryParse(txtEnd.Text, out periodEnd);
                periodEnd = periodEnd == DateTime.MinValue ? DateTime.Now : periodEnd;

                if (txtLetterBegin.Text != "" && txtLetterEnd.Text != "")
                {
                    regexLetter = string.Format("^[{0}-{1}]", txtLetterBegin.Text.ToUpper(), txtLetterEnd.Text.ToUpper());
                }

                int hlrIdChipDead;
                int.TryParse((string)Select.SystemParameter("VTWEB", "HLRIDCHIPDEAD", LocalInstance.ConnectionInfo).ReturnObject, out hlrIdChipDead);

                var XMLParameters = Select.SystemParameter("VTWEB", "PRVENTREGALOTE", LocalInstance.ConnectionInfo).ReturnObject;

                // The parameter holds |-separated entries of the form KEY=first=second. Example:
                // A=10=3|E=5=2 sets generatedTotalAa to 10, generatetAa to 3, generatedAugusta to
                // 5 and generatedQRCode to 2.
                if(!string.IsNullOrEmpty(XMLParameters.ToString()))
                {
                    string[] parameterList = XMLParameters.ToString().Split('|');

                    foreach (var parameter in parameterList)
                    {
                        string[] param = parameter.Split('=');

                        // Entries without exactly two = signs are skipped, as are unknown keys in
                        // the switch; a non-numeric number parses to 0.
                        if(param.Length == 3)
                        {
                            var pLocal = param[0];

                            switch (pLocal)
                            {
                                case "A":
                                    int.TryParse(param[1], out generatedTotalAa);
                                    int.TryParse(param[2], out generatetAa);
                                    break;

                                case "B":
                                    int.TryParse(param[1], out generatedTotalSta);
                                    int.TryParse(param[2], out generatetSta);
                                    break;

                                // For E the first number goes to generatedAugusta and the second
                                // to generatedQRCode, instead of the total-then-count order used
                                // by the other keys.
                                case "E":
                                    int.TryParse(param[1], out generatedAugusta);
                                    int.TryParse(param[2], out generatedQRCode);
                                    break;

                                case "J":
                                    int.TryParse(param[1], out generatedTotalPa);
                                    int.TryParse(param[2], out generatetPa);
                                    break;

                                case "M":
                                    int.TryParse(param[1], out generatedTotalAp);
                                    int.TryParse(param[2], out generatetAp);
                                    break;

                                case "MA":
                                    int.TryParse(param[1], out generatedTotalMa);
                                    int.TryParse(param[2], out generatetMa);
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }

                // No labels are needed here because no report is opened; as before, the last
                // checked button in this order decides tranType.
                string tranType = string.Empty;
                if (rbt1Via.Checked)
                {
                    tranType = "1VIA";
                }
                if (rbt2via.Checked)
                {
                    tranType = "2VIA";
                }
                if (rbt1ViaReimp.Checked)
                {
                    tranType = "1VIAREIMP";
                }
                if (rbt2ViaReimp.Checked)
                {
                    tranType = "2VIAREIMP";
                }
                if (rbtAvulso1Via.Checked)
                {
                    tranType = "AVULSO1VIA";
                    foreach (ListItem item in ddlUserAvulso.Items)
                    {
                        if (item.Selected)
                        {
                            if (String.IsNullOrEmpty(usrIds))
                            {
                                usrIds = "^(";
                            }
                            usrIds += item.Value + "|";
                        }
                    }
                    usrIds += ")$";
                }
                if (rbtAvulso2Via.Checked)
                {
                    tranType = "AVULSO2VIA";
                    foreach (ListItem item in ddlUserAvulso.Items)
                    {
                        if (item.Selected)
                        {
                            if (String.IsNullOrEmpty(usrIds))
                            {
                                usrIds = "^(";
                            }
                            usrIds += item.Value + "|";
                        }
                    }
                    usrIds += ")$";
                }
                if (rbtPagamentoAtrasado.Checked)
                {
                    tranType = "PAGAMENTOATRASADO";
                }
                if (rbtRecadastroEspecial.Checked)
                {
                    tranType = "RECADASTROESPECIAL";
                }
                if (rbtChipMorto.Checked)
                {
                    tranType = "CHIPMORTO";
                }
                if (rbtProvisorio.Checked)
                {
                    tranType = "PROVISORIO";
                }
                if (rbtFuncional.Checked)
                {
                    tranType = "FUNCIONAL";
                }

                int quantityBatch      = 0;
                int quantityRecordBath = 0;
                string xmlBatchList     = string.Empty;

                // A chip-morto batch needs a non-zero HLRIDCHIPDEAD value; when that parameter is
                // missing or not numeric it parses to 0, and generation stops with an alert.
                if(tranType == "CHIPMORTO" && hlrIdChipDead == 0)
                {
                    MasterPage.JavaScriptAlert("Por favor selecione um Motivo de Chip Morto", 0);
                    return;
                }

                // A provisório batch is allowed only for the user type named by the WEBSTUDENT
                // UTPERSONNELDETTACARD parameter. Any other selection stops with an alert that
                // names that type's description, looked up in ddlUserType.
                if ((tranType == "PROVISORIO") && (userTypeId != int.Parse(Select.SystemParameter("WEBSTUDENT", "UTPERSONNELDETTACARD", LocalInstance.ConnectionInfo).ReturnObject.ToString())))
                {
                    var UT_DESC = ddlUserType.Items.FindByValue(Select.SystemParameter("WEBSTUDENT", "UTPERSONNELDETTACARD", LocalInstance.ConnectionInfo).ReturnObject.ToString()).Text;
                    MasterPage.JavaScriptAlert("Para geração de cartão provisório selecion o tipo de usuário " + UT_DESC, 0);
                    return;
                }

                // Besides the filter values, the call receives the comment text, delivery local,
                // session user name and id, and all PRVENTREGALOTE numbers. quantityBatch and
                // quantityRecordBath come back through out parameters and decide the outcome
                // below.
                result = DataObjects.DataObjects.User.GenerateCardBatch(LocalInstance.ConnectionInfo, tranType, cityId, periodBegin, periodEnd, regexLetter, hlrIdChipDead, userTypeId, usrIds, SessionUser.Name, comments, deliveryLocalId, generatetSta, generatetAa, generatetPa, generatetAp, generatetMa, generatedQRCode, generatedTotalSta, generatedTotalAa, generatedTotalPa, generatedTotalAp, generatedTotalMa, generatedAugusta, preRegistrationLocalId, SessionUser.Id, out quantityBatch, out quantityRecordBath, out xmlBatchList);


                if (result.IsValid)
                {
                    int pos = ConfigurationManager.AppSettings["WebSiteWebAdmin"].ToString().IndexOf("/", 9) > 0 ? ConfigurationManager.AppSettings["WebSiteWebAdmin"].ToString().IndexOf("/", 9) : ConfigurationManager.AppSettings["WebSiteWebAdmin"].ToString().Length;
                    string baseURL = ConfigurationManager.AppSettings["WebSiteWebAdmin"].Substring(0, pos);

                    // A valid call with zero records is reported as nothing to generate. Only a
                    // positive record count schedules the client pageLoad call, which receives the
                    // base URL, the full setting and the batch count.
                    if (quantityRecordBath > 0)
                    {
                        MasterPage.AddJavaScriptBodyOnLoad("pageLoad('" + baseURL + "', '" + ConfigurationManager.AppSettings["WebSiteWebAdmin"] + "', " + quantityBatch + " );");
                        MasterPage.JavaScriptAlert("Cartões Gerados com sucesso!", 1);
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert("Não há cartões a ser gerado com o filtro utilizado", 0);
                    }
                }

                else
                {
                    MasterPage.JavaScriptAlert(result.GetErrorMessages(), 0);
                }
            }
            catch (Exception ex)
            {
                // A data-layer error whose message contains no data found (case-sensitive) gets
                // the same nothing-to-generate alert as a zero record count.
                if (ex.Message.Contains("no data found"))
                {
                    MasterPage.JavaScriptAlert("Não há cartões a ser gerado com o filtro utilizado", 0);
                }
                else
                {
                    MasterPage.JavaScriptAlert(ex.Message, 0);
                }
            }
        }

        /// <summary>
        /// The page flags are set and the header is loaded on every request. The filter lists are
        /// bound only on the first request, so posted selections survive postbacks.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasMaskedInput = true;
                HasGrid        = true;
                base.SCMMonitoring = false;

                
                LoadHeader();

                if (!Page.IsPostBack)
                {
                    Load_Combos();
                }


                // The avulso user panel is visible only while one of the two avulso buttons is
                // checked.
                if (rbtAvulso1Via.Checked || rbtAvulso2Via.Checked)
                {
                    divAvulso.Visible = true;
                }
                else
                {
                    divAvulso.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Binds the four filter lists, replacing their items each time it is called. User type,
        /// city and pre-registration local each get a leading blank entry that the actions read as
        /// not chosen: a blank user type is refused or throws, while blank city and local become
        /// -1.
        /// </summary>
        private void Load_Combos()
        {
            ddlUserType.DataSource = UserType.List(new DataFieldCollection(), LocalInstance.ConnectionInfo).ReturnObject;
            ddlUserType.DataValueField = "UT_ID";
            ddlUserType.DataTextField = "UT_DESC";
            ddlUserType.DataBind();
            ddlUserType.Items.Insert(0, new ListItem { Text = "", Value = "", Selected = true });

            // Cities are limited to those returned for state code PA.
            var dfc = new DataFieldCollection { { CitiesTd._ST_CODE, "PA" } };
            ddlCities.DataSource = DataObjects.DataObjects.Cities.GetCitiesByState(dfc, LocalInstance.ConnectionInfo).ReturnObject;
            ddlCities.DataValueField = CitiesTd._CIT_ID.Name;
            ddlCities.DataTextField = CitiesTd._CIT_DESC.Name;
            ddlCities.DataBind();
            ddlCities.Items.Insert(0, new ListItem("", "", true));

            ddlPreRegistrationLocal.DataSource = DataObjects.DataObjects.PreRegistrationLocal.ListLocal(LocalInstance.ConnectionInfo, new DataFieldCollection()).ReturnObject;
            ddlPreRegistrationLocal.DataValueField = PreregistrationLocalTd._PRL_ID.Name;
            ddlPreRegistrationLocal.DataTextField = PreregistrationLocalTd._PRL_DESC.Name;
            ddlPreRegistrationLocal.DataBind();
            ddlPreRegistrationLocal.Items.Insert(0, new ListItem("", "", true));

            // The delivery list gets no blank entry.
            ddlDeliveryLocal.DataSource = Provider.ListProviderLocalAt(LocalInstance.ConnectionInfo, new DataFieldCollection()).ReturnObject;
            ddlDeliveryLocal.DataValueField = "PRV_ID";
            ddlDeliveryLocal.DataTextField = "PRV_DESC";
            ddlDeliveryLocal.DataBind();

        }
        #endregion
    }
}
