/*
 * Runs the card batch page: it reads the filter controls (user type, city, pre-registration local,
 * date range, initial-letter range, transaction type and, for the "Avulso" types, the chosen
 * users), turns them into parameters, and either opens a PDF report or asks the data layer to
 * generate a card batch. The preview, pending and generate actions each re-read every control
 * independently, so a change to filter handling has to be made in all three methods and in
 * Interface_LoadUserAvulso. Report parameters travel as one "Parameters" query value made of
 * name=value pairs separated by "§". Dropdowns are bound once on first load; the "Avulso" user
 * list is rebound whenever an "Avulso" radio button or the pre-registration local changes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
	public partial class BatchList : BaseSeltefenPage
    {
        /// <summary>
        /// Builds the card-generation preview: it calls InsertPreviewCards with the filters, then,
        /// only if that succeeds, opens the report chosen by GetReportName in a new window when the
        /// page body loads. No preview rows are read back here; the report is given the same
        /// filters through its parameter string.
        /// </summary>
        private void Interface_LoadPreviewList()
        {
            // Any exception, including a failed parse or a missing dropdown item below, ends up as
            // an error alert instead of breaking the page.
            try
            {
                int lCityId;
                int lPreRegLocalId;
                DateTime lBegin;
                DateTime lEnd;
                // Default letter filter is a regex matching any name that starts with an
                // upper-case A to Z, so leaving the letter boxes empty applies no letter
                // restriction.
                string lLetter = "^[A-Z]";
                int lblockedHotListId;
                // Int32.Parse throws when the blank first item is selected, so the preview cannot
                // run without a user type; the catch turns this into an alert.
                int lUserType = Int32.Parse(ddlUserType.Value);
                string lTransTypeText = string.Empty;

                // The blank first item of each dropdown fails TryParse, so -1 is passed for "no
                // city" and "no pre-registration local".
                if (!Int32.TryParse(ddlCities.Value, out lCityId)) lCityId = -1;
                if (!Int32.TryParse(ddlPreRegistrationLocal.Value, out lPreRegLocalId)) lPreRegLocalId = -1;

                // An empty or unparsable begin date leaves lBegin at DateTime.MinValue, which is
                // replaced by ten years before now.
                DateTime.TryParse(this.txtBegin.Text, out lBegin);
                lBegin = (lBegin == DateTime.MinValue) ? DateTime.Now.AddYears(-10) : lBegin;

                // An empty or unparsable end date likewise becomes the current moment, so an empty
                // range covers the last ten years.
                DateTime.TryParse(this.txtEnd.Text, out lEnd);
                lEnd = (lEnd == DateTime.MinValue) ? DateTime.Now : lEnd;

                // The range is only used when both boxes are filled; for example "b" and "d" give
                // "^[B-D]". With one box empty the A to Z default stays.
                if (this.txtLetterBegin.Text != "" && this.txtLetterEnd.Text != "")
                {
                    lLetter = string.Format("^[{0}-{1}]", this.txtLetterBegin.Text.ToUpper(), this.txtLetterEnd.Text.ToUpper());
                }

                // Hot list id is read from a system parameter, not from the page; if its value
                // does not parse as an integer, TryParse leaves 0.
                Int32.TryParse((string)Select.SystemParameter("VTWEB", "HLRIDCHIPDEAD", LocalInstance.ConnectionInfo).ReturnObject, out lblockedHotListId);
                               
                string lTransType = string.Empty;
                string lAvulsoUsersId = string.Empty;

                // Each radio button check overwrites lTransType and its display text, so if
                // several were checked the last one in this sequence wins; with none checked both
                // stay empty strings.
                if (this.rbt1Via.Checked)
                {
                    lTransType = "1VIA";
                    lTransTypeText = "1º Via";
                }
                if (this.rbt2via.Checked)
                {
                    lTransType = "2VIA";
                    lTransTypeText = "2º Via";
                }
                if (this.rbt1ViaReimp.Checked)
                {
                    lTransType = "1VIAREIMP";
                    lTransTypeText = "Reimpressão 1º Via";
                }
                if (this.rbt2ViaReimp.Checked)
                {
                    lTransType = "2VIAREIMP";
                    lTransTypeText = "Reimpressão 2º Via";
                }
                // For the "Avulso" types the selected users become an anchored alternation regex:
                // selecting users with values 12 and 15 gives "^(12|15|)$". With nothing selected
                // only ")$" is appended to the empty string.
                if (this.rbtAvulso1Via.Checked)
                {
                    lTransType = "AVULSO1VIA";
                    lTransTypeText = "Avulso 1ª Via";

                    foreach (System.Web.UI.WebControls.ListItem userAvulso in ddlUserAvulso.Items)
                    {
                        if (userAvulso.Selected)
                        {
                            if (string.IsNullOrEmpty(lAvulsoUsersId))
                            {
                                lAvulsoUsersId = "^(";
                            }

                            lAvulsoUsersId = lAvulsoUsersId + userAvulso.Value + "|";
                        }
                    }

                    lAvulsoUsersId = lAvulsoUsersId + ")$";
                }
                // Same regex building as the first-copy "Avulso" branch; both branches use
                // lAvulsoUsersId, which starts empty, so they do not accumulate across each other
                // within one call.
                if (this.rbtAvulso2Via.Checked)
                {
                    lTransType = "AVULSO2VIA";
                    lTransTypeText = "Avulso 2ª Via";

                    foreach (System.Web.UI.WebControls.ListItem userAvulso in ddlUserAvulso.Items)
                    {
                        if (userAvulso.Selected)
                        {
                            if (string.IsNullOrEmpty(lAvulsoUsersId))
                            {
                                lAvulsoUsersId = "^(";
                            }

                            lAvulsoUsersId = lAvulsoUsersId + userAvulso.Value + "|";
                        }
                    }

                    lAvulsoUsersId = lAvulsoUsersId + ")$";
                }
                if (this.rbtPagamentoAtrasado.Checked)
                {
                    lTransType = "PAGAMENTOATRASADO";
                    lTransTypeText = "Pagamento Atrasado";
                }
                if (this.rbtRecadastroEspecial.Checked)
                {
                    lTransType = "RECADASTROESPECIAL";
                    lTransTypeText = "Recadastro Especial";
                }
                if (this.rbtChipMorto.Checked)
                {
                    lTransType = "CHIPMORTO";
                    lTransTypeText = "Chip Morto";
                }
                if (this.rbtProvisorio.Checked)
                {
                    lTransType = "PROVISORIO";
                    lTransTypeText = "Provisório";
                }
                if (this.rbtFuncional.Checked)
                {
                    lTransType = "FUNCIONAL";
                    lTransTypeText = "Funcional (1ª e 2ª Via)";
                }

                // Inserts preview data for this filter set and records the logged-in user's name;
                // the report opened below reads the result through its own parameters.
                OperationResult lResult = DataObjects.DataObjects.User.InsertPreviewCards(LocalInstance.ConnectionInfo
                                                                                            , lTransType
                                                                                            , lCityId
                                                                                            , lBegin
                                                                                            , lEnd
                                                                                            , lLetter
                                                                                            , lblockedHotListId
                                                                                            , lUserType
                                                                                            , lAvulsoUsersId
                                                                                            , this.SessionUser.Name
                                                                                            , lPreRegLocalId);

                // The report is only opened when the insert reports success; otherwise the error
                // messages collected in the result are shown.
                if (lResult.IsValid)
                {
                    string lQueryStringParameters = string.Empty;
                    // The delayed-payment report takes a shorter parameter list: no hot list id,
                    // transaction type, user-type text or user-id regex.
                    if (lTransType == "PAGAMENTOATRASADO")
                    {
                        lQueryStringParameters += "P_CIT_ID=" + lCityId;
                        // DateTime.ToString() uses the current culture's format, so the report
                        // side receives dates in whatever format the server culture produces.
                        lQueryStringParameters += "§P_BEGIN_PERIOD=" + lBegin.ToString();
                        lQueryStringParameters += "§P_END_PERIOD=" + lEnd.ToString();
                        lQueryStringParameters += "§P_REGEX_LETTER=" + lLetter;
                        lQueryStringParameters += "§P_UT_ID=" + lUserType;
                        lQueryStringParameters += "§P_PRL_ID=" + lPreRegLocalId;
                    }
                    else
                    {
                        // Full parameter list for the card reports, in the same order as
                        // Interface_LoadPendingList builds it.
                        lQueryStringParameters += "P_HLR_ID=" + lblockedHotListId;
                        lQueryStringParameters += "§P_TRANTYPE=" + lTransType;
                        lQueryStringParameters += "§P_CIT_ID=" + lCityId;
                        lQueryStringParameters += "§P_BEGIN_PERIOD=" + lBegin.ToString();
                        lQueryStringParameters += "§P_END_PERIOD=" + lEnd.ToString();
                        lQueryStringParameters += "§P_UT_ID=" + lUserType;
                        lQueryStringParameters += "§P_REGEX_LETTER=" + lLetter;
                        // Looks up the display text of the chosen user type; FindByValue returns
                        // null when no item has that value, and reading Text then throws into the
                        // catch.
                        lQueryStringParameters += "§P_USERTYPE=" + this.ddlUserType.Items.FindByValue(lUserType.ToString()).Text;
                        lQueryStringParameters += "§P_TRANSACTIONTYPE=" + lTransTypeText;
                        lQueryStringParameters += "§P_REGEX_USRIDS=" + lAvulsoUsersId;
                        lQueryStringParameters += "§P_PRL_ID=" + lPreRegLocalId;
                    }

                    // The report file depends on both the transaction type and the user type.
                    string lReportName = GetReportName(lTransType, lUserType);

                    string lReportTitle = "Previsão de geração de cartão";

                    // URL of the PDF viewer page: report file, title, output file name and the
                    // "§"-joined parameter string.
                    string lScript = this.MasterPage.BaseURL + "Seltefen/ReportViewer/wfm_ReportViewerPDF.aspx?" +
                                    "Report=" + lReportName +
                                    "&Title=" + lReportTitle +
                                    "&FileName=ReportPreviewCard" +
                                    "&Parameters=" + lQueryStringParameters;

                    // The window is opened by script run on the next page load in the browser, not
                    // from the server.
                    this.MasterPage.AddJavaScriptBodyOnLoad("window.open('" + lScript + "')");
                }
                else
                {
                    // Shows every error collected in the failed OperationResult.
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(lResult), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Picks the .rpt file for a transaction type and user type id. First-copy types ("1VIA",
        /// "AVULSO1VIA", "1VIAREIMP") and second-copy types each have variants per user type with a
        /// generic fallback; for example "2VIAREIMP" with the Idoso user type gives
        /// "PreviewGeneratedCard_2via_idoso.rpt", while any user type outside the four listed gives
        /// "PreviewGeneratedCard_2via.rpt".
        /// </summary>
        private string GetReportName(string pTranType, int pUtId)
        {
            string lReport = string.Empty;

            switch (pTranType)
            {
                case "1VIA":
                case "AVULSO1VIA":
                case "1VIAREIMP":

                    switch (pUtId)
                    {
                        case (int)UserType.Id.Funcional:
                            lReport = "PreviewGeneratedCard_1via_funcional.rpt";
                            break;
                        case (int)UserType.Id.Aluno:
                            lReport = "PreviewGeneratedCard_1via_aluno.rpt";
                            break;
                        case (int)UserType.Id.Idoso:
                            lReport = "PreviewGeneratedCard_1via_idoso.rpt";
                            break;
                        case (int)UserType.Id.Especial:
                            lReport = "PreviewGeneratedCard_1via_especial.rpt";
                            break;
                        default:
                            lReport = "PreviewGeneratedCard_1via.rpt";
                            break;
                    }

                    break;
                case "2VIA":
                case "AVULSO2VIA":
                case "2VIAREIMP":

                    switch (pUtId)
                    {
                        case (int)UserType.Id.Funcional:
                            lReport = "PreviewGeneratedCard_2via_funcional.rpt";
                            break;
                        case (int)UserType.Id.Aluno:
                            lReport = "PreviewGeneratedCard_2via_aluno.rpt";
                            break;
                        case (int)UserType.Id.Idoso:
                            lReport = "PreviewGeneratedCard_2via_idoso.rpt";
                            break;
                        case (int)UserType.Id.Especial:
                            lReport = "PreviewGeneratedCard_2via_especial.rpt";
                            break;
                        default:
                            lReport = "PreviewGeneratedCard_2via.rpt";
                            break;
                    }

                    break;
                // "FUNCIONAL" ignores the user type and always uses the first-copy funcional
                // report.
                case "FUNCIONAL":
                    lReport = "PreviewGeneratedCard_1via_funcional.rpt";
                    break;
                // "RECADASTROESPECIAL" uses the first-copy especial report only for the Especial
                // user type; every other user type gets the generic second-copy report.
                case "RECADASTROESPECIAL":
                    switch (pUtId)
                    {
                        case (int)UserType.Id.Especial:
                            lReport = "PreviewGeneratedCard_1via_especial.rpt";
                            break;
                        default:
                            lReport = "PreviewGeneratedCard_2via.rpt";
                            break;
                    }
                    break;
                case "PAGAMENTOATRASADO":
                    lReport = "PreviewDelayedPayments.rpt";
                    break;
                // "CHIPMORTO", "PROVISORIO", an empty string and any other unlisted value all fall
                // back to the generic second-copy report.
                default:
                    lReport = "PreviewGeneratedCard_2via.rpt";
                    break;
            }

            return lReport;
        }

        /// <summary>
        /// Opens the pending-cards report for the current filters. Unlike the preview, it makes no
        /// database call first: the filters are read the same way and passed straight to a fixed
        /// report file.
        /// </summary>
        private void Interface_LoadPendingList()
        {
            try
            {
                int lCityId;
                int lPreRegLocalId;
                DateTime lBegin;
                DateTime lEnd;
                string lLetter = "^[A-Z]";
                int lblockedHotListId;
                // Throws for the blank user type item; the catch reports it as an alert.
                int lUserType = Int32.Parse(ddlUserType.Value);
                string lTransTypeText = string.Empty;

                if (!Int32.TryParse(ddlCities.Value, out lCityId)) lCityId = -1;
                if (!Int32.TryParse(ddlPreRegistrationLocal.Value, out lPreRegLocalId)) lPreRegLocalId = -1;

                // Same date defaults as the preview: ten years ago up to now when the boxes are
                // empty or invalid.
                DateTime.TryParse(this.txtBegin.Text, out lBegin);
                lBegin = (lBegin == DateTime.MinValue) ? DateTime.Now.AddYears(-10) : lBegin;

                DateTime.TryParse(this.txtEnd.Text, out lEnd);
                lEnd = (lEnd == DateTime.MinValue) ? DateTime.Now : lEnd;

                if (this.txtLetterBegin.Text != "" && this.txtLetterEnd.Text != "")
                {
                    lLetter = string.Format("^[{0}-{1}]", this.txtLetterBegin.Text.ToUpper(), this.txtLetterEnd.Text.ToUpper());
                }

                // Hot list id comes from the same system parameter as in the preview, 0 when it
                // does not parse.
                Int32.TryParse((string)Select.SystemParameter("VTWEB", "HLRIDCHIPDEAD", LocalInstance.ConnectionInfo).ReturnObject, out lblockedHotListId);


                string lTransType = string.Empty;
                string lAvulsoUsersId = string.Empty;

                // Same overwrite chain as the preview: the last checked radio button decides
                // lTransType and its display text.
                if (this.rbt1Via.Checked)
                {
                    lTransType = "1VIA";
                    lTransTypeText = "1º Via";
                }
                if (this.rbt2via.Checked)
                {
                    lTransType = "2VIA";
                    lTransTypeText = "2º Via";
                }
                if (this.rbt1ViaReimp.Checked)
                {
                    lTransType = "1VIAREIMP";
                    lTransTypeText = "Reimpressão 1º Via";
                }
                if (this.rbt2ViaReimp.Checked)
                {
                    lTransType = "2VIAREIMP";
                    lTransTypeText = "Reimpressão 2º Via";
                }
                // Builds the same "^(id|id|)$" user regex as the preview for the selected "Avulso"
                // users.
                if (this.rbtAvulso1Via.Checked)
                {
                    lTransType = "AVULSO1VIA";
                    lTransTypeText = "Avulso 1ª Via";

                    foreach (System.Web.UI.WebControls.ListItem userAvulso in ddlUserAvulso.Items)
                    {
                        if (userAvulso.Selected)
                        {
                            if (string.IsNullOrEmpty(lAvulsoUsersId))
                            {
                                lAvulsoUsersId = "^(";
                            }

                            lAvulsoUsersId = lAvulsoUsersId + userAvulso.Value + "|";
                        }
                    }

                    lAvulsoUsersId = lAvulsoUsersId + ")$";
                }
                if (this.rbtAvulso2Via.Checked)
                {
                    lTransType = "AVULSO2VIA";
                    lTransTypeText = "Avulso 2ª Via";

                    foreach (System.Web.UI.WebControls.ListItem userAvulso in ddlUserAvulso.Items)
                    {
                        if (userAvulso.Selected)
                        {
                            if (string.IsNullOrEmpty(lAvulsoUsersId))
                            {
                                lAvulsoUsersId = "^(";
                            }

                            lAvulsoUsersId = lAvulsoUsersId + userAvulso.Value + "|";
                        }
                    }

                    lAvulsoUsersId = lAvulsoUsersId + ")$";
                }
                if (this.rbtPagamentoAtrasado.Checked)
                {
                    lTransType = "PAGAMENTOATRASADO";
                    lTransTypeText = "Pagamento Atrasado";
                }
                if (this.rbtRecadastroEspecial.Checked)
                {
                    lTransType = "RECADASTROESPECIAL";
                    lTransTypeText = "Recadastro Especial";
                }
                if (this.rbtChipMorto.Checked)
                {
                    lTransType = "CHIPMORTO";
                    lTransTypeText = "Chip Morto";
                }
                if (this.rbtProvisorio.Checked)
                {
                    lTransType = "PROVISORIO";
                    lTransTypeText = "Provisório";
                }
                if (this.rbtFuncional.Checked)
                {
                    lTransType = "FUNCIONAL";
                    lTransTypeText = "Funcional (1ª e 2ª Via)";
                }


                // Always the full parameter list, including for "PAGAMENTOATRASADO", since this
                // report has no special case.
                string lQueryStringParameters = string.Empty;

                lQueryStringParameters += "P_HLR_ID=" + lblockedHotListId;
                lQueryStringParameters += "§P_TRANTYPE=" + lTransType;
                lQueryStringParameters += "§P_CIT_ID=" + lCityId;
                lQueryStringParameters += "§P_BEGIN_PERIOD=" + lBegin.ToString();
                lQueryStringParameters += "§P_END_PERIOD=" + lEnd.ToString();
                lQueryStringParameters += "§P_UT_ID=" + lUserType;
                lQueryStringParameters += "§P_REGEX_LETTER=" + lLetter;
                // FindByValue returns null for a value missing from the list, and the Text access
                // then throws into the catch.
                lQueryStringParameters += "§P_USERTYPE=" + this.ddlUserType.Items.FindByValue(lUserType.ToString()).Text;
                lQueryStringParameters += "§P_TRANSACTIONTYPE=" + lTransTypeText;
                lQueryStringParameters += "§P_REGEX_USRIDS=" + lAvulsoUsersId;
                lQueryStringParameters += "§P_PRL_ID=" + lPreRegLocalId;

                // Report file and title are fixed; only the parameters vary with the filters.
                string lReportName = "PendGeneratedCard.rpt";

                string lReportTitle = "Usuários com pendências de geração de cartão";
                
                string lScript = this.MasterPage.BaseURL + "Seltefen/ReportViewer/wfm_ReportViewerPDF.aspx?" +
                                 "Report=" + lReportName +
                                 "&Title=" + lReportTitle +
                                 "&FileName=ReportPreviewCard" +
                                 "&Parameters=" + lQueryStringParameters;

                 // Opened on the next browser load, like the preview.
                 this.MasterPage.AddJavaScriptBodyOnLoad("window.open('" + lScript + "')");
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Fills the "Avulso" user list from PreviewBatch using the current filters. It has no
        /// try/catch, so callers check first that a user type is selected, because Int32.Parse
        /// below throws on the blank item.
        /// </summary>
        private void Interface_LoadUserAvulso()
        {
            int lCityId;
            int lPreRegLocalId;
            DateTime lBegin;
            DateTime lEnd;
            string lLetter = "^[A-Z]";
            int lblockedHotListId;
            int lUserType = Int32.Parse(ddlUserType.Value);
                        
            if (!Int32.TryParse(ddlCities.Value, out lCityId)) lCityId = -1;

            // Unlike the other methods, unparsable or empty dates are not defaulted here and stay
            // DateTime.MinValue when passed to PreviewBatch.
            DateTime.TryParse(this.txtBegin.Text, out lBegin);
            DateTime.TryParse(this.txtEnd.Text, out lEnd);

            if (!Int32.TryParse(ddlPreRegistrationLocal.Value, out lPreRegLocalId)) lPreRegLocalId = -1;

            if (this.txtLetterBegin.Text != "" && this.txtLetterEnd.Text != "")
            {
                lLetter = string.Format("^[{0}-{1}]", this.txtLetterBegin.Text.ToUpper(), this.txtLetterEnd.Text.ToUpper());
            }

            // Read the same way as in the other methods.
            Int32.TryParse((string)Select.SystemParameter("VTWEB", "HLRIDCHIPDEAD", LocalInstance.ConnectionInfo).ReturnObject, out lblockedHotListId);

            // "AVULSO" is only sent if neither "Avulso" radio button is checked; the second check
            // wins if both are.
            string lTransType = "AVULSO";

            if (this.rbtAvulso1Via.Checked)
                lTransType = "AVULSO1VIA";
            if (this.rbtAvulso2Via.Checked) 
                lTransType = "AVULSO2VIA";

            // Returns a DataTable of candidate users for the chosen filters.
            OperationResult lResult = DataObjects.DataObjects.User.PreviewBatch(LocalInstance.ConnectionInfo
                                                                                , lTransType
                                                                                , lCityId
                                                                                , lBegin
                                                                                , lEnd
                                                                                , lLetter
                                                                                , lUserType
                                                                                , lPreRegLocalId);

            // Binds names as text and ids as values; those ids are what the other methods later
            // join into the user-id regex.
            this.ddlUserAvulso.DataSource = (DataTable)lResult.ReturnObject;
            this.ddlUserAvulso.DataTextField = "USR_NAME";
            this.ddlUserAvulso.DataValueField = "USR_ID";
            this.ddlUserAvulso.DataBind();
        }

        /// <summary>
        /// Generates a card batch for the filters. It parses the batch characteristics parameter
        /// into per-category quantities, checks preconditions for "CHIPMORTO" and "PROVISORIO",
        /// calls GenerateCardBatch, and on success with at least one card calls the page's pageLoad
        /// script with the new batch id.
        /// </summary>
        private void Interface_GenereteBatchCard()
        {
            try
            {
                int lCityId;
                int lPreRegLocalId;
                DateTime lBegin;
                DateTime lEnd;
                string lLetter = "^[A-Z]";
                int lblockedHotListId;
                int lUserType = Int32.Parse(ddlUserType.Value);
                string lUserId = string.Empty;
                // Free-text comment passed with the batch.
                string lDealerCatComment = txtComment.Text;
                Int32 lProviderId = 0;

                //CARACTERISTICAS DO LOTE
                int pDealerCat01PercQty = 0;
                // Twelve counters, a percentage and a value per category, filled from a system
                // parameter below; any category missing from it is passed as 0.
                int pDealerCat01ValQty = 0;
                int pDealerCat02PercQty = 0;
                int pDealerCat02ValQty = 0;
                int pDealerCat03PercQty = 0;
                int pDealerCat03ValQty = 0;
                int pDealerCat04PercQty = 0;
                int pDealerCat04ValQty = 0;
                int pDealerCat05PercQty = 0; 
                int pDealerCat05ValQty = 0;
                int pDealerCatMunicipio01PercQty = 0;
                int pDealerCatMunicipio01ValQty = 0;

                if (!Int32.TryParse(ddlCities.Value, out lCityId)) lCityId = -1;
                if (!Int32.TryParse(ddlPreRegistrationLocal.Value, out lPreRegLocalId)) lPreRegLocalId = -1;
                // The delivery local list has no blank item, so this normally parses the first
                // listed provider; if it does not parse, lProviderId is 0.
                Int32.TryParse(ddlDeliveryLocal.Value, out lProviderId);

                // Same date defaults as the preview: ten years ago up to now.
                DateTime.TryParse(this.txtBegin.Text, out lBegin);
                lBegin = (lBegin == DateTime.MinValue) ? DateTime.Now.AddYears(-10) : lBegin;

                DateTime.TryParse(this.txtEnd.Text, out lEnd);
                lEnd = (lEnd == DateTime.MinValue) ? DateTime.Now : lEnd;

                if (this.txtLetterBegin.Text != "" && this.txtLetterEnd.Text != "")
                {
                    lLetter = string.Format("^[{0}-{1}]", this.txtLetterBegin.Text.ToUpper(), this.txtLetterEnd.Text.ToUpper());
                }

                Int32.TryParse((string)Select.SystemParameter("VTWEB", "HLRIDCHIPDEAD", LocalInstance.ConnectionInfo).ReturnObject, out lblockedHotListId);

                // ToString() on a null ReturnObject throws, which the catch reports as an alert.
                string lcaracteristicaLote = Select.SystemParameter("VTWEB", "PRVENTREGALOTE", LocalInstance.ConnectionInfo).ReturnObject.ToString();

                if (!string.IsNullOrEmpty(lcaracteristicaLote))
                {
                    // The value is a "|"-separated list of "key=percentage=value" items; for
                    // example "A=10=5|MA=20=3" sets category 01 to 10 and 5 and the Municipio01
                    // category to 20 and 3.
                    string[] itens = lcaracteristicaLote.Split('|');
                    foreach (string s in itens)
                    {
                        string[] itenCarateristica = s.Split('=');
                        // Items that do not split into exactly three parts are skipped, and
                        // unknown keys fall through the switch, so they leave their counters at 0.
                        if (itenCarateristica.Length == 3)
                        {
                            switch (itenCarateristica[0])
                            {
                                // Key letters do not follow the numeric order: A is 01, B is 02, J
                                // is 03, M is 04 and E is 05; a number that fails TryParse sets
                                // its counter to 0.
                                case "A":
                                    Int32.TryParse(itenCarateristica[1], out pDealerCat01PercQty);
                                    Int32.TryParse(itenCarateristica[2], out pDealerCat01ValQty);
                                    break;
                                case "B":
                                    Int32.TryParse(itenCarateristica[1], out pDealerCat02PercQty);
                                    Int32.TryParse(itenCarateristica[2], out pDealerCat02ValQty);
                                    break;
                                case "E":
                                    Int32.TryParse(itenCarateristica[1], out pDealerCat05PercQty);
                                    Int32.TryParse(itenCarateristica[2], out pDealerCat05ValQty);
                                    break;
                                case "J":
                                    Int32.TryParse(itenCarateristica[1], out pDealerCat03PercQty);
                                    Int32.TryParse(itenCarateristica[2], out pDealerCat03ValQty);
                                    break;
                                case "M":
                                    Int32.TryParse(itenCarateristica[1], out pDealerCat04PercQty);
                                    Int32.TryParse(itenCarateristica[2], out pDealerCat04ValQty);
                                    break;
                                case "MA":
                                    Int32.TryParse(itenCarateristica[1], out pDealerCatMunicipio01PercQty);
                                    Int32.TryParse(itenCarateristica[2], out pDealerCatMunicipio01ValQty);
                                    break;
                            }
                        }
                    }
                }

                // Same overwrite chain as the other methods, without display texts; the last
                // checked radio button wins.
                string lTransType = string.Empty;

                if (this.rbt1Via.Checked)
                    lTransType = "1VIA";
                if (this.rbt2via.Checked)
                    lTransType = "2VIA";
                if (this.rbt1ViaReimp.Checked)
                    lTransType = "1VIAREIMP";
                if (this.rbt2ViaReimp.Checked)
                    lTransType = "2VIAREIMP";
                // For "Avulso" the selected user ids become "^(id|id|)$" in lUserId; for every
                // other type lUserId stays empty.
                if (this.rbtAvulso1Via.Checked)
                {
                    lTransType = "AVULSO1VIA";
                    foreach (System.Web.UI.WebControls.ListItem userAvulso in ddlUserAvulso.Items)
                    {
                        if (userAvulso.Selected)
                        {
                            if (string.IsNullOrEmpty(lUserId))
                            {
                                lUserId = "^(";
                            }

                            lUserId = lUserId + userAvulso.Value + "|";
                        }
                    }

                    lUserId = lUserId + ")$";
                }
                if (this.rbtAvulso2Via.Checked)
                {
                    lTransType = "AVULSO2VIA";
                    foreach (System.Web.UI.WebControls.ListItem userAvulso in ddlUserAvulso.Items)
                    {
                        if (userAvulso.Selected)
                        {
                            if (string.IsNullOrEmpty(lUserId))
                            {
                                lUserId = "^(";
                            }

                            lUserId = lUserId + userAvulso.Value + "|";
                        }
                    }

                    lUserId = lUserId + ")$";
                }
                if (this.rbtPagamentoAtrasado.Checked)
                    lTransType = "PAGAMENTOATRASADO";
                if (this.rbtRecadastroEspecial.Checked)
                    lTransType = "RECADASTROESPECIAL";
                if (this.rbtChipMorto.Checked)
                    lTransType = "CHIPMORTO";
                if (this.rbtProvisorio.Checked)
                {
                    lTransType = "PROVISORIO";
                }
                if (this.rbtFuncional.Checked)
                {
                    lTransType = "FUNCIONAL";
                }

                // Filled by GenerateCardBatch through out parameters.
                Int32 lNewBatchID = 0;
                Int32 lNewBatchQTY = 0;
                string lNewBatchMessage = string.Empty;

                // "CHIPMORTO" needs the hot list id from the system parameter; when it parsed as
                // 0, generation stops with an alert before the database call.
                if (lTransType == "CHIPMORTO" && lblockedHotListId == 0)
                {
                    this.MasterPage.JavaScriptAlert("Por favor selecione um Motivo de Chip Morto", BaseMaster.JavaScriptAlertType.Error);
                    return;
                }

                // "PROVISORIO" is only allowed for the user type id stored in the WEBSTUDENT
                // parameter; for any other type the alert names the allowed type using its
                // dropdown text. Int32.Parse throws into the catch if that parameter is not
                // numeric.
                if (lTransType == "PROVISORIO")
                {
                    if (lUserType != Int32.Parse(Select.SystemParameter("WEBSTUDENT", "UTPERSONNELDETTACARD", LocalInstance.ConnectionInfo).ReturnObject.ToString()))
                    {
                        string lUtDesc = ddlUserType.Items.FindByValue(Select.SystemParameter("WEBSTUDENT", "UTPERSONNELDETTACARD", LocalInstance.ConnectionInfo).ReturnObject.ToString()).Text;
                        this.MasterPage.JavaScriptAlert("Para geração de cartão provisório selecion o tipo de usuário " + lUtDesc, BaseMaster.JavaScriptAlertType.Error);
                        return;
                    }
                }

                // Arguments are positional: the value quantities go in the order 02, 01, 03, 04,
                // Municipio01, 05, and the percentages follow in that same order, so a reorder
                // here silently swaps categories.
                OperationResult lResult = DataObjects.DataObjects.User.GenerateCardBatch(LocalInstance.ConnectionInfo        
                        , lTransType
                        , lCityId
                        , lBegin
                        , lEnd
                        , lLetter
                        , lblockedHotListId
                        , lUserType
                        , lUserId
                        , this.SessionUser.Name
                        , lDealerCatComment
                        , lProviderId
                        , pDealerCat02ValQty
                        , pDealerCat01ValQty
                        , pDealerCat03ValQty
                        , pDealerCat04ValQty
                        , pDealerCatMunicipio01ValQty
                        , pDealerCat05ValQty
                        , pDealerCat02PercQty
                        , pDealerCat01PercQty
                        , pDealerCat03PercQty
                        , pDealerCat04PercQty
                        , pDealerCatMunicipio01PercQty
                        , pDealerCat05PercQty
                        , lPreRegLocalId
                        , this.SessionUser.Id
                        , out lNewBatchID
                        , out lNewBatchQTY
                        , out lNewBatchMessage);

                // A valid result can still contain zero cards, so the quantity is checked
                // separately.
                if (lResult.IsValid)
                {
                    int index = ConfigurationManager.AppSettings["WebSiteWebAdmin"].ToString().IndexOf("/", 9) > 0 ? ConfigurationManager.AppSettings["WebSiteWebAdmin"].ToString().IndexOf("/", 9) : ConfigurationManager.AppSettings["WebSiteWebAdmin"].ToString().Length;
                    string lSite = ConfigurationManager.AppSettings["WebSiteWebAdmin"].Substring(0, index);

                    // pageLoad gets the site root, the full setting and the new batch id, and runs
                    // on the next browser load.
                    if (lNewBatchQTY > 0)
                    {
                        this.MasterPage.AddJavaScriptBodyOnLoad("pageLoad('" + lSite + "', '" + ConfigurationManager.AppSettings["WebSiteWebAdmin"] + "', " + lNewBatchID + " );");
                        this.MasterPage.JavaScriptAlert("Cartões Gerados com sucesso!", BaseMaster.JavaScriptAlertType.Information);
                    }
                    else
                    {
                        // Zero cards generated is shown as an error alert, not as success.
                        this.MasterPage.JavaScriptAlert("Não há cartões a ser gerado com o filtro utilizado", BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(lResult), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch(Exception ex)
            {
                // A database "no data found" message is treated as an empty batch and gets the
                // same alert as a zero quantity; every other exception shows its own message.
                if(ex.Message.Contains("no data found"))
                    this.MasterPage.JavaScriptAlert("Não há cartões a ser gerado com o filtro utilizado", BaseMaster.JavaScriptAlertType.Error);
                else
                    this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

		/// <summary>
		/// Runs on every request: sets the base page's flags, writes the header, binds the
		/// dropdowns only on the first load, and shows the "Avulso" user section only while one of
		/// the two "Avulso" radio buttons is checked.
		/// </summary>
		private void Interface_LoadPage()
		{
			try
			{
				this.HasMaskedInput = true;
				this.HasGrid = true;
				this.SCMMonitoring = false;
				LoadHeader();

				// Binding only on the first request keeps the posted selections, which the
				// handlers and action methods read.
				if (!Page.IsPostBack)
				{										
                    Load_Combos();
				}

                // Recomputed on each request, so the section follows the radio buttons after any
                // postback, including when a handler unchecks them.
                if (this.rbtAvulso1Via.Checked || this.rbtAvulso2Via.Checked)
                {
                    this.divAvulso.Visible = true;
                }
                else
                {
                    this.divAvulso.Visible = false;
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Binds the four filter dropdowns from the data layer. Three of them get a blank first
        /// item that the action methods read as "none" (city and pre-registration local) or reject
        /// (user type); the delivery local list gets no blank item.
        /// </summary>
        private void Load_Combos()
        {
            this.ddlUserType.DataSource = UserType.List(new DataFieldCollection(), LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlUserType.DataValueField = "UT_ID";
            this.ddlUserType.DataTextField = "UT_DESC";
            this.ddlUserType.DataBind();
            // Blank item at index 0 is the initial "no user type" choice that the "Avulso"
            // handlers check for.
            this.ddlUserType.Items.Insert(0, new System.Web.UI.WebControls.ListItem("", "", true));

            // Only cities with state code "PA" are listed.
            var lCityFilters = new DataFieldCollection { { TableDefinitions.CitiesTd._ST_CODE, "PA" } };
            this.ddlCities.DataSource = DataObjects.DataObjects.Cities.GetCitiesByState(lCityFilters, LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlCities.DataValueField = TableDefinitions.CitiesTd._CIT_ID.Name;
            this.ddlCities.DataTextField = TableDefinitions.CitiesTd._CIT_DESC.Name;
            this.ddlCities.DataBind();
            this.ddlCities.Items.Insert(0, new System.Web.UI.WebControls.ListItem("", "", true));

            this.ddlPreRegistrationLocal.DataSource = DataObjects.DataObjects.PreRegistrationLocal.ListLocal(LocalInstance.ConnectionInfo, new DataFieldCollection()).ReturnObject;
            this.ddlPreRegistrationLocal.DataValueField = PreregistrationLocalTd._PRL_ID.Name;
            this.ddlPreRegistrationLocal.DataTextField = PreregistrationLocalTd._PRL_DESC.Name;
            this.ddlPreRegistrationLocal.DataBind();
            this.ddlPreRegistrationLocal.Items.Insert(0, new System.Web.UI.WebControls.ListItem("", "", true));

            // No blank item here, so a provider is always selected when the list is not empty.
            this.ddlDeliveryLocal.DataSource = Provider.ListProviderLocalAt(LocalInstance.ConnectionInfo, new DataFieldCollection()).ReturnObject;
            this.ddlDeliveryLocal.DataValueField = "PRV_ID";
            this.ddlDeliveryLocal.DataTextField = "PRV_DESC";
            this.ddlDeliveryLocal.DataBind();
        }

        #region == EVENTS ==
        /// <summary>
        /// All setup is delegated to Interface_LoadPage, which runs before any button or change
        /// handler of the same postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
		{
			Interface_LoadPage();
        }

        /// <summary>
        /// Goes back using the base page's navigation.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

		/// <summary>
		/// For data rows only, stores the row's record quantity in the row checkbox's value and,
		/// for rows whose PRB_LIBERADO text contains "APROVADO", checks and disables the box so it
		/// cannot be cleared.
		/// </summary>
		protected void grdBatch_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                DataRowView lItem = (System.Data.DataRowView)e.Row.DataItem;

                // int.Parse throws if PRS_RECORDQTY is empty or not an integer, as this handler
                // has no catch.
                int lPrsRecordQty = int.Parse(lItem["PRS_RECORDQTY"].ToString());

                // The checkbox is a plain HTML input with runat, found by its id in the row
                // template.
                System.Web.UI.HtmlControls.HtmlInputCheckBox lblChecked = (System.Web.UI.HtmlControls.HtmlInputCheckBox)e.Row.FindControl("chkRowBatch");
                lblChecked.Value = lPrsRecordQty.ToString();

                if (lItem["PRB_LIBERADO"].ToString().Contains("APROVADO"))
                {
                    lblChecked.Checked = true;
                    lblChecked.Disabled = true;
                }
            }
        }


        /// <summary>
        /// Preview report for the current filters.
        /// </summary>
        protected void btnPreview_OnClick(object sender, EventArgs e)
        {
            this.Interface_LoadPreviewList();
        }

        /// <summary>
        /// Pending-cards report for the current filters.
        /// </summary>
        protected void btnPendency_OnClick(object sender, EventArgs e)
        {
            this.Interface_LoadPendingList();
        }

        /// <summary>
        /// Card batch generation for the current filters.
        /// </summary>
        protected void btnBatch_OnClick(object sender, EventArgs e)
        {
            this.Interface_GenereteBatchCard();
        }

        /// <summary>
        /// Shared by both "Avulso" radio buttons. It needs a user type first because
        /// Interface_LoadUserAvulso parses it without a catch; it unchecks the button that fired
        /// when there is no user type or no matching user.
        /// </summary>
        protected void rbtAvulso_OnCheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the sender keeps divAvulso hidden, since Interface_LoadPage already ran
            // for this postback with the button checked.
            if (this.ddlUserType.Value == string.Empty)
            {
                this.MasterPage.JavaScriptAlert("Selecione um tipo de usuário", BaseMaster.JavaScriptAlertType.Information);
                ((System.Web.UI.WebControls.RadioButton)sender).Checked = false;
                return;
            }
            // Only loads users when the button became checked; the event also fires when it is
            // cleared.
            if (((System.Web.UI.WebControls.RadioButton)sender).Checked)
            {
                this.Interface_LoadUserAvulso();
                // An empty result unchecks the button and reloads every dropdown.
                if (ddlUserAvulso.Items.Count == 0)
                {
                    this.MasterPage.JavaScriptAlert("Nenhum Usuário Encontrado", BaseMaster.JavaScriptAlertType.Information);
                    ((System.Web.UI.WebControls.RadioButton)sender).Checked = false;
                    this.Load_Combos();
                }
            }
        }

        /// <summary>
        /// The user list depends on the pre-registration local, so it is reloaded when the local
        /// changes while an "Avulso" type is selected. Without a user type, both "Avulso" buttons
        /// are cleared instead.
        /// </summary>
        protected void ddlPreRegistrationLocal_ServerChange(object sender, EventArgs e)
        {
            if (this.ddlUserType.Value == string.Empty)
            {
                this.MasterPage.JavaScriptAlert("Selecione um tipo de usuário", BaseMaster.JavaScriptAlertType.Information);
                this.rbtAvulso1Via.Checked = false;
                this.rbtAvulso2Via.Checked = false;
                return;
            }
            // Nothing is reloaded unless an "Avulso" radio button is checked.
            if (this.rbtAvulso1Via.Checked || this.rbtAvulso2Via.Checked)
            {
                this.Interface_LoadUserAvulso();
                // No users for the new local: both "Avulso" buttons are cleared and all dropdowns
                // are reloaded, as in rbtAvulso_OnCheckedChanged.
                if (ddlUserAvulso.Items.Count == 0)
                {
                    this.MasterPage.JavaScriptAlert("Nenhum Usuário Encontrado", BaseMaster.JavaScriptAlertType.Information);
                    this.rbtAvulso1Via.Checked = false;
                    this.rbtAvulso2Via.Checked = false;
                    this.Load_Combos();
                }
            }
        }

        #endregion
    }
}
