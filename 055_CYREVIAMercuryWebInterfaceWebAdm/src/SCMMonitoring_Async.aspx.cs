/*
 * Answers an asynchronous request for credit-series monitoring. It reads CRS_ID from the query
 * string, loads the series data through SCMMonitoring.GetSCMMonitoringData and fills the page's
 * server controls, then renders frmMain to an HTML string and writes it inside a serialized
 * JSONContent reply instead of a normal page. FillData fills things in a fixed order: the shared
 * number format first, then the series labels and stock bar, then the SAM-account threshold
 * fields, then the account grid (whose RowDataBound handler reads those fields), then the
 * balance-flow and per-chip bars. Table 0 holds one summary row, table 1 the SAM accounts and
 * table 2 the threshold rows keyed by GTT_ID. Any failure becomes ReturnId "1" with a message, and
 * success is ReturnId "0".
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data;
using System.Globalization;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SCMMonitoring_Async : System.Web.UI.Page
    {
        /// <summary>
        /// CTC thresholds for the SAM-account grid, filled by ConfigureCTCSubtitle from the
        /// SamAccountCTC threshold row; they stay 0 when no such row exists, and then every CTC
        /// above 0 is marked danger in the grid.
        /// </summary>
        private decimal gCTCWarningValue;
        private decimal gCTCCriticalValue;
        /// <summary>
        /// Composite format read from the credit-type resource in FillData and passed to every
        /// string.Format call here, so it must hold a {0} placeholder and must be set before any
        /// Configure method or the grid binding runs.
        /// </summary>
        private string gNumberFormat;
        /// <summary>
        /// Starts as absolute comparison; ConfigureCTCSubtitle replaces it with the type from the
        /// threshold row, and that decides which branch grdSamAccount_RowDataBound uses for each
        /// CTC.
        /// </summary>
        private TableDefinitions.GenericThresholdConfigTd.ValueTypes gCTCValueType = TableDefinitions.GenericThresholdConfigTd.ValueTypes.absoluteValue;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Every load, postbacks included, answers with the JSON reply built by
            // Interface_LoadPage.
            Interface_LoadPage();
        }

        private void Interface_LoadPage()
        {
            string lResult = string.Empty;

            System.Web.Script.Serialization.JavaScriptSerializer lJSONSerializer;
            JSONContent lJSONContent = new JSONContent();

            try
            {
                // A missing CRS_ID converts to 0. Text that is not a number, or lies outside the
                // Int16 range, throws and lands in the catch below, giving ReturnId "1" with the
                // exception message.
                lJSONContent = GetSCMMonitoringData(Convert.ToInt16(Request.QueryString["CRS_ID"]));
            }
            catch (Exception ex)
            {
                lJSONContent.ReturnId = "1";
                lJSONContent.ReturnMsg = ex.Message;
            }

            // Serialization has its own try, so error replies from the first step still get a
            // timestamp and are serialized; if serialization itself fails, the plain exception
            // message is written instead of JSON.
            try
            {
                lJSONSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                // Raised to int.MaxValue because Content carries the whole rendered form, which
                // can exceed the serializer's default length limit.
                lJSONSerializer.MaxJsonLength = int.MaxValue;
                lJSONContent.DateTime = DateTime.Now.ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
                lResult = lJSONSerializer.Serialize(lJSONContent);
            }
            catch (Exception ex)
            {
                lResult = ex.Message;
            }

            // Only the serialized reply is sent; Response.End stops the request so the page's own
            // markup is not appended after it.
            Response.Write(lResult);
            Response.Flush();
            Response.End();
        }

        private JSONContent GetSCMMonitoringData(int pCRS_ID)
        {
            JSONContent lRetJSONContent = new JSONContent();

            try
            {
                OperationResult lReturnOriginalSerie;
                DataFieldCollection lRequestFields = new DataFieldCollection();
                // The request carries only the series id, under the CreditSeries CRS_ID field.
                lRequestFields.Add(TableDefinitions.CreditSeriesTd._CRS_ID, pCRS_ID);

                lReturnOriginalSerie = SCMMonitoring.GetSCMMonitoringData(LocalInstance.ConnectionInfo, lRequestFields);
                // When the data call is not valid, FillData is skipped, no form is rendered and
                // the reply carries ReturnId "1" with the call's error.
                if (lReturnOriginalSerie.IsValid)
                {
                    // FillData expects ReturnObject to be a DataTableCollection with at least
                    // three tables and a row in table 0; any exception it raises is caught below
                    // and reported as ReturnId "1".
                    FillData((DataTableCollection)lReturnOriginalSerie.ReturnObject);
                }
                else
                {
                    lRetJSONContent.ReturnId = "1";
                    lRetJSONContent.ReturnMsg = lReturnOriginalSerie.GetFullErrorMessages();
                    return lRetJSONContent;
                }

                // Only frmMain is rendered, into an in-memory writer, so the returned HTML is the
                // filled form without the surrounding page.
                StringBuilder lSB = new StringBuilder();
                System.IO.StringWriter lSW = new System.IO.StringWriter(lSB);
                HtmlTextWriter lHtmlWriter = new HtmlTextWriter(lSW);
                frmMain.RenderControl(lHtmlWriter);

                lRetJSONContent.ReturnId = "0";
                // TABINDEX is echoed back unchanged as RequestGroup; it is null when the query
                // string lacks it.
                lRetJSONContent.RequestGroup = Request.QueryString["TABINDEX"];
                lRetJSONContent.Content = lHtmlWriter.InnerWriter.ToString();
            }
            catch (Exception ex)
            {
                lRetJSONContent.ReturnId = "1";
                lRetJSONContent.ReturnMsg = ex.Message;
            }

            return lRetJSONContent;
        }

        private void FillData(DataTableCollection pDataTableCollection)
        {
            // All series-level values come from the first row of table 0; an empty table throws
            // here.
            DataRow lDataRow = pDataTableCollection[0].Rows[0];
            // Every number label is formatted with the culture from settings, so separators and
            // the currency symbol follow that setting rather than the server's.
            CultureInfo lCultInfo = new CultureInfo(LocalInstance.ValidatedSettings.Culture);

            // The resource key is built from the credit type, e.g. type V reads
            // CreditSeriesType_V_NumberFormat; storing it in gNumberFormat first lets every later
            // formatting step use it.
            gNumberFormat = GetLocalResourceObject("CreditSeriesType_" + lDataRow["CRS_CREDITTYPE"].ToString() + "_NumberFormat").ToString();

            //Cria Titulo da tela
            lblTitle.InnerText = string.Format(this.GetLocalResourceObject("CreditSeriesTitle").ToString(), this.GetLocalResourceObject("CreditSeriesType_" + lDataRow["CRS_CREDITTYPE"].ToString()));

            // Monta SubTitle
            lblLastUpdateValue.InnerText = DateTime.Now.ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);

            // Monta Credit Serie e CTCs
            lblActualSerieValue.InnerText = lDataRow["CRS_ID"].ToString();
            // The last-request time comes from the series registration date and uses the same
            // output pattern as the last-update label.
            lblLastRequestValue.InnerText = Extensions.DBToDateTime(lDataRow["CRS_REGDATE"]).ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
            lblAvaiableBalanceValue.InnerText = string.Format(lCultInfo, gNumberFormat, Extensions.DBToDecimal(lDataRow["SAMACC_PHYSICALBALANCE"]));
            lblTotalCredit.InnerText = string.Format(lCultInfo, gNumberFormat, Extensions.DBToDecimal(lDataRow["SAMACC_TOTALCREDIT"]));
            lblTotalEmitted.InnerText = string.Format(lCultInfo, gNumberFormat, Extensions.DBToDecimal(lDataRow["CRS_TOTALEMITTED"]));

            // Monta Credit Serie Stock
            ConfigureCreditSerieStock(pDataTableCollection[0].Rows[0], lCultInfo);

            // ConfigureCTCSubtitle must run before grdSamAccount.DataBind, because the grid's
            // RowDataBound handler colours CTC cells from the threshold fields it sets.
            ConfigureCTCSubtitle(pDataTableCollection[2]);

            // Table 1 supplies one grid row per SAM account, and grdSamAccount_RowDataBound
            // formats each one.
            grdSamAccount.DataSource = pDataTableCollection[1];
            grdSamAccount.DataBind();

            //Monta Balance Flow
            ConfigureBalanceFlow(pDataTableCollection, lCultInfo);

            // Monta Chips Stock
            ConfigureM0Balance(pDataTableCollection, lCultInfo);
            // Each chip method reads the same summary row and its own threshold row from table 2,
            // so their order among themselves does not matter.
            ConfigureM1Balance(pDataTableCollection, lCultInfo);
            ConfigureM2Balance(pDataTableCollection, lCultInfo);

            // For credit type V the three section headings get the culture's currency symbol, e.g.
            // " ($)" under en-US. This runs after the Configure calls and only appends to the
            // literal text.
            if (lDataRow["CRS_CREDITTYPE"].ToString() == "V")
            {
                litBalanceFlow.Text += " (" + lCultInfo.NumberFormat.CurrencySymbol + ")";
                litChipsStock.Text += " (" + lCultInfo.NumberFormat.CurrencySymbol + ")";
                litSerieStock.Text += " (" + lCultInfo.NumberFormat.CurrencySymbol + ")";
            }
        }

        protected void grdSamAccount_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows are changed; header and footer rows keep their default text.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView lDataRow = (DataRowView)e.Row.DataItem;
                CultureInfo lCultInfo = new CultureInfo(LocalInstance.ValidatedSettings.Culture);

                // Builds a dotted identifier with zero padding, e.g. ISS_ID 3, STP_ID 12 and
                // SAM_SNR 4567 give 03.12.00004567.
                e.Row.Cells[0].Text = string.Format("{0:00}.{1:00}.{2:00000000}", lDataRow["ISS_ID"], lDataRow["STP_ID"], lDataRow["SAM_SNR"]);
                e.Row.Cells[1].Text = lDataRow["SAMACC_PHYSICALCTC"].ToString();
                e.Row.Cells[2].Text = String.Format(lCultInfo, gNumberFormat, Extensions.DBToDecimal(lDataRow["SAMACC_PHYSICALBALANCE"]));

                // Absolute thresholds compare the raw CTC. A cell is marked only when it is
                // strictly above a threshold, critical is checked first, and cells at or below
                // warning keep no class, so here high values are the alarming ones.
                if (gCTCValueType == TableDefinitions.GenericThresholdConfigTd.ValueTypes.absoluteValue)
                {
                    if (Extensions.DBToDecimal(lDataRow["SAMACC_PHYSICALCTC"]) > gCTCCriticalValue)
                    {
                        e.Row.Cells[1].CssClass = "div-danger";
                    }
                    else if (Extensions.DBToDecimal(lDataRow["SAMACC_PHYSICALCTC"]) > gCTCWarningValue)
                    {
                        e.Row.Cells[1].CssClass = "div-warning";
                    }
                }
                else
                {
                    // Every type other than absoluteValue comes here, and the CTC is scaled by
                    // 0.0001 before the comparison, e.g. CTC 350000 gives 35, which is marked
                    // danger against a critical value of 30.
                    decimal lPercent = Convert.ToDecimal(0.0001) * Extensions.DBToDecimal(lDataRow["SAMACC_PHYSICALCTC"]);
                    
                    if (lPercent > gCTCCriticalValue)
                    {
                        e.Row.Cells[1].CssClass = "div-danger";
                    }
                    else if (lPercent > gCTCWarningValue)
                    {
                        e.Row.Cells[1].CssClass = "div-warning";
                    }
                }
            }
        }

        /// <summary>
        /// Splits the emitted total into M0, M1, M2 and consumed segments of one stacked bar whose
        /// widths add up to 100%.
        /// </summary>
        private void ConfigureCreditSerieStock(DataRow lDTCreditSerie, CultureInfo pCultInfo)
        {
            decimal lResult;
            decimal lResTotal = 100;

            // Each width is 100 / CRS_TOTALEMITTED × balance, e.g. 1000 emitted with 250 on M0
            // gives 25%. A zero emitted total raises DivideByZeroException, which
            // GetSCMMonitoringData reports as ReturnId "1".
            lResult = 100 / Extensions.DBToDecimal(lDTCreditSerie["CRS_TOTALEMITTED"]) * Extensions.DBToDecimal(lDTCreditSerie["TOTALBALANCE_M0"]);
            // decimal.ToString uses the current thread culture, which may write a comma as the
            // decimal separator; the Replace turns it into a dot so the CSS width stays valid.
            divSerieStockM0.Style.Add("width", lResult.ToString().Replace(",", ".") + "%");
            lblSerieStockM0Value.InnerText = GetLocalResourceObject("SerieStockM0").ToString() + " " + string.Format(pCultInfo, gNumberFormat, (Extensions.DBToDecimal(lDTCreditSerie["TOTALBALANCE_M0"])));
            lResTotal -= lResult;

            lResult = 100 / Extensions.DBToDecimal(lDTCreditSerie["CRS_TOTALEMITTED"]) * Extensions.DBToDecimal(lDTCreditSerie["TOTALBALANCE_M1"]);
            divSerieStockM1.Style.Add("width", lResult.ToString().Replace(",", ".") + "%");
            lblSerieStockM1Value.InnerText = GetLocalResourceObject("SerieStockM1").ToString() + " " + string.Format(pCultInfo, gNumberFormat, (Extensions.DBToDecimal(lDTCreditSerie["TOTALBALANCE_M1"])));
            lResTotal -= lResult;

            lResult = 100 / Extensions.DBToDecimal(lDTCreditSerie["CRS_TOTALEMITTED"]) * Extensions.DBToDecimal(lDTCreditSerie["TOTALBALANCE_M2"]);
            divSerieStockM2.Style.Add("width", lResult.ToString().Replace(",", ".") + "%");
            lblSerieStockM2Value.InnerText = GetLocalResourceObject("SerieStockM2").ToString() + " " + string.Format(pCultInfo, gNumberFormat, Extensions.DBToDecimal(lDTCreditSerie["TOTALBALANCE_M2"]));
            lResTotal -= lResult;

            // The consumed label shows an amount (emitted minus the three balances), while its bar
            // uses the leftover percentage lResTotal, e.g. 1000 emitted with 250, 300 and 150 left
            // gives a 30% bar labelled 300.
            lResult = Extensions.DBToDecimal(lDTCreditSerie["CRS_TOTALEMITTED"]);
            lResult -= Extensions.DBToDecimal(lDTCreditSerie["TOTALBALANCE_M0"]);
            lResult -= Extensions.DBToDecimal(lDTCreditSerie["TOTALBALANCE_M1"]);
            lResult -= Extensions.DBToDecimal(lDTCreditSerie["TOTALBALANCE_M2"]);
            divSerieStockConsumed.Style.Add("width", lResTotal.ToString().Replace(",", ".") + "%");
            lblSerieStockConsumedValue.InnerText = GetLocalResourceObject("SerieStockConsumed").ToString() + " " + string.Format(pCultInfo,gNumberFormat, lResult);
        }

        /// <summary>
        /// Sets the balance-flow bar to the physical balance as a share of total credit, places the
        /// value label along it and colours the bar from the CreditSerieBalance threshold row.
        /// </summary>
        private void ConfigureBalanceFlow(DataTableCollection pDataTables, CultureInfo pCultInfo)
        {
            decimal lResult = 0;

            // With total credit at 0 or below, the share stays 0, giving an empty bar instead of a
            // division.
            if (Extensions.DBToDecimal(pDataTables[0].Rows[0]["SAMACC_TOTALCREDIT"]) > 0)
            {
                lResult = 100 / Extensions.DBToDecimal(pDataTables[0].Rows[0]["SAMACC_TOTALCREDIT"]) * Extensions.DBToDecimal(pDataTables[0].Rows[0]["SAMACC_PHYSICALBALANCE"]);
            }

            divBalanceFlow.Style.Add("width", lResult.ToString().Replace(",", ".") + "%");
            // bar-success is the class the bar keeps when no threshold row matches.
            divBalanceFlow.Attributes.Add("class", "bar bar-success");

            // The value label is offset by a third of the bar percentage, capped at 29.3%, e.g.
            // 60% gives 20% and 95% gives 29.3%.
            decimal lPosition = lResult / 3;
            lPosition = (lPosition > (decimal)29.3 ? (decimal)29.3 : lPosition);

            divBalanceFlowValue.InnerText = String.Format(pCultInfo, gNumberFormat, Extensions.DBToDecimal(pDataTables[0].Rows[0]["SAMACC_PHYSICALBALANCE"]));
            divBalanceFlowValue.Style.Add("margin-left", lPosition.ToString().Replace(",", ".") + "%");

            //Configuração do Threshold da série de créditos
            DataRow[] pDataRow = pDataTables[2].Select(TableDefinitions.GenericThresholdConfigTd._GTT_ID.Name + " = " + Convert.ToString((short)TableDefinitions.ThresholdTypes.CreditSerieBalance));
            if (pDataRow.Length > 0)
            {
                DataRow lDataRow = pDataRow[0];

                // Type A compares the absolute physical balance, any other type compares the share
                // in lResult. At or below critical is danger, at or below warning is warning, else
                // success, so low values are the alarming ones, e.g. a balance of 500 against a
                // critical 1000 gives bar-danger.
                if (lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString() == 'A'.ToString())
                {
                    if (Extensions.DBToDecimal(pDataTables[0].Rows[0]["SAMACC_PHYSICALBALANCE"]) <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name]))
                    {
                        divBalanceFlow.Attributes.Add("class", "bar bar-danger");
                    }
                    else if (Extensions.DBToDecimal(pDataTables[0].Rows[0]["SAMACC_PHYSICALBALANCE"]) <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name]))
                    {
                        divBalanceFlow.Attributes.Add("class", "bar bar-warning");
                    }
                    else
                    {
                        divBalanceFlow.Attributes.Add("class", "bar bar-success");
                    }
                }
                else
                {
                    if (lResult <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name]))
                    {
                        divBalanceFlow.Attributes.Add("class", "bar bar-danger");
                    }
                    else if (lResult <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name]))
                    {
                        divBalanceFlow.Attributes.Add("class", "bar bar-warning");
                    }
                    else
                    {
                        divBalanceFlow.Attributes.Add("class", "bar bar-success");
                    }
                }

                string lTHResholdValueType;
                lTHResholdValueType = lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString();
                // The help subtitle gets the percent type code when the threshold is a percentage,
                // else the series credit type; Convert.ToChar throws unless the stored type is
                // exactly one character.
                if (Convert.ToChar(lTHResholdValueType) != (char)TableDefinitions.GenericThresholdConfigTd.ValueTypes.percent)
                {
                    lTHResholdValueType = pDataTables[0].Rows[0]["CRS_CREDITTYPE"].ToString();
                }
                // The id and type are spliced into an inline ShowSubtitle call, which receives the
                // clicked element, the subtitle div id and that code.
                imgHelpSubtitleBalanceFlow.Attributes.Add("onclick", "ShowSubtitle(this, 'divSubtitleBalanceFlow','" + lTHResholdValueType + "')");
            }
        }

        /// <summary>
        /// Same pattern as ConfigureBalanceFlow for M0 chips: TOTALBALANCE_M0 against
        /// TOTALCREDIT_M0, the M0ChipsCreditSeries threshold row and the M0 controls.
        /// </summary>
        private void ConfigureM0Balance(DataTableCollection pDataTables, CultureInfo pCultInfo)
        {
            decimal lResult = 0;
            decimal lPosition = 0;

            // e.g. total credit 400 with balance 100 gives a 25% bar and a label offset of 25 / 3,
            // about 8.33%.
            if (Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALCREDIT_M0"]) > 0)
            {
                lResult = 100 / Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALCREDIT_M0"]) * Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALBALANCE_M0"]);
            }

            // The label shows the total credit, while the bar shows the balance share and the
            // moving label shows the balance amount.
            lblChipM0TotalCredit.InnerText = string.Format(pCultInfo, gNumberFormat, Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALCREDIT_M0"]));
            divChipM0.Style.Add("width", lResult.ToString().Replace(",", ".") + "%");
            divChipM0.Attributes.Add("class", "bar bar-success");

            lPosition = lResult / 3;
            lPosition = (lPosition > (decimal)29.3 ? (decimal)29.3 : lPosition);

            divChipM0Balance.InnerText = String.Format(pCultInfo, gNumberFormat, Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALBALANCE_M0"])); ;
            divChipM0Balance.Style.Add("margin-left", lPosition.ToString().Replace(",", ".") + "%");

            //Configuração do Threshold dos chips M0
            DataRow[] pDataRow = pDataTables[2].Select(TableDefinitions.GenericThresholdConfigTd._GTT_ID.Name + " = " + Convert.ToString((short)TableDefinitions.ThresholdTypes.M0ChipsCreditSeries));
            if (pDataRow.Length > 0)
            {
                DataRow lDataRow = pDataRow[0];

                // Type A checks the absolute M0 balance, e.g. balance 100 with warning 150 and
                // critical 50 gives bar-warning.
                if (lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString() == 'A'.ToString())
                {
                    if (Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALBALANCE_M0"]) <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name]))
                    {
                        divChipM0.Attributes.Add("class", "bar bar-danger");
                    }
                    else if (Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALBALANCE_M0"]) <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name]))
                    {
                        divChipM0.Attributes.Add("class", "bar bar-warning");
                    }
                    else
                    {
                        divChipM0.Attributes.Add("class", "bar bar-success");
                    }
                }
                else
                {
                    if (lResult <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name]))
                    {
                        divChipM0.Attributes.Add("class", "bar bar-danger");
                    }
                    else if (lResult <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name]))
                    {
                        divChipM0.Attributes.Add("class", "bar bar-warning");
                    }
                    else
                    {
                        divChipM0.Attributes.Add("class", "bar bar-success");
                    }
                }

                string lTHResholdValueType;
                lTHResholdValueType = lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString();
                // As in the balance-flow bar, the percent code or else the credit type is handed
                // to the M0 help subtitle.
                if (Convert.ToChar(lTHResholdValueType) != (char)TableDefinitions.GenericThresholdConfigTd.ValueTypes.percent)
                {
                    lTHResholdValueType = pDataTables[0].Rows[0]["CRS_CREDITTYPE"].ToString();
                }
                imgHelpSubtitleM0Balance.Attributes.Add("onclick", "ShowSubtitle(this, 'divSubtitleM0Balance','" + lTHResholdValueType + "')");
            }
        }

        /// <summary>
        /// Mirrors ConfigureM0Balance with the M1 columns, the M1ChipsCreditSeries threshold row
        /// and the M1 controls.
        /// </summary>
        private void ConfigureM1Balance(DataTableCollection pDataTables, CultureInfo pCultInfo)
        {
            decimal lResult = 0;
            decimal lPosition = 0;

            // A total credit of 0 leaves the bar at 0% and the balance label at the left edge.
            if (Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALCREDIT_M1"]) > 0)
            {
                lResult = 100 / Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALCREDIT_M1"]) * Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALBALANCE_M1"]);
            }

            lblChipM1TotalCredit.InnerText = string.Format(pCultInfo, gNumberFormat ,Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALCREDIT_M1"]));
            divChipM1.Style.Add("width", lResult.ToString().Replace(",", ".") + "%");
            divChipM1.Attributes.Add("class", "bar bar-success");

            lPosition = lResult / 3;
            lPosition = (lPosition > (decimal)29.3 ? (decimal)29.3 : lPosition);

            divChipM1Balance.InnerText = String.Format(pCultInfo, gNumberFormat, Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALBALANCE_M1"])); ;
            divChipM1Balance.Style.Add("margin-left", lPosition.ToString().Replace(",", ".") + "%");

            //Configuração do Threshold dos chips M1
            DataRow[] pDataRow = pDataTables[2].Select(TableDefinitions.GenericThresholdConfigTd._GTT_ID.Name + " = " + Convert.ToString((short)TableDefinitions.ThresholdTypes.M1ChipsCreditSeries));
            if (pDataRow.Length > 0)
            {
                DataRow lDataRow = pDataRow[0];

                if (lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString() == 'A'.ToString())
                {
                    if (Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALBALANCE_M1"]) <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name]))
                    {
                        divChipM1.Attributes.Add("class", "bar bar-danger");
                    }
                    else if (Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALBALANCE_M1"]) <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name]))
                    {
                        divChipM1.Attributes.Add("class", "bar bar-warning");
                    }
                    else
                    {
                        divChipM1.Attributes.Add("class", "bar bar-success");
                    }
                }
                else
                {
                    // For types other than A the share is compared, e.g. 12% with critical 10 and
                    // warning 20 gives bar-warning.
                    if (lResult <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name]))
                    {
                        divChipM1.Attributes.Add("class", "bar bar-danger");
                    }
                    else if (lResult <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name]))
                    {
                        divChipM1.Attributes.Add("class", "bar bar-warning");
                    }
                    else
                    {
                        divChipM1.Attributes.Add("class", "bar bar-success");
                    }
                }

                string lTHResholdValueType;
                lTHResholdValueType = lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString();
                if (Convert.ToChar(lTHResholdValueType) != (char)TableDefinitions.GenericThresholdConfigTd.ValueTypes.percent)
                {
                    lTHResholdValueType = pDataTables[0].Rows[0]["CRS_CREDITTYPE"].ToString();
                }
                imgHelpSubtitleM1Balance.Attributes.Add("onclick", "ShowSubtitle(this, 'divSubtitleM1Balance','" + lTHResholdValueType + "')");
            }
        }

        /// <summary>
        /// Mirrors ConfigureM0Balance with the M2 columns, the M2ChipsCreditSeries threshold row
        /// and the M2 controls.
        /// </summary>
        private void ConfigureM2Balance(DataTableCollection pDataTables, CultureInfo pCultInfo)
        {
            decimal lResult = 0;
            decimal lPosition = 0;

            if (Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALCREDIT_M2"]) > 0)
            { 
                lResult = 100 / Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALCREDIT_M2"]) * Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALBALANCE_M2"]);
            }

            lblChipM2TotalCredit.InnerText = string.Format(pCultInfo, gNumberFormat, Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALCREDIT_M2"]));
            divChipM2.Style.Add("width", lResult.ToString().Replace(",", ".") + "%");
            divChipM2.Attributes.Add("class", "bar bar-success");

            // Same one-third offset capped at 29.3% as the other bars, e.g. a 90% bar puts the
            // label at 29.3%.
            lPosition = lResult / 3;
            lPosition = (lPosition > (decimal)29.3 ? (decimal)29.3 : lPosition);

            divChipM2Balance.InnerText = String.Format(pCultInfo, gNumberFormat, Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALBALANCE_M2"])); ;
            divChipM2Balance.Style.Add("margin-left", lPosition.ToString().Replace(",", ".") + "%");

            //Configuração do Threshold dos chips M2
            DataRow[] pDataRow = pDataTables[2].Select(TableDefinitions.GenericThresholdConfigTd._GTT_ID.Name + " = " + Convert.ToString((short)TableDefinitions.ThresholdTypes.M2ChipsCreditSeries));
            if (pDataRow.Length > 0)
            {
                DataRow lDataRow = pDataRow[0];

                // Type A compares the raw M2 balance; a value equal to a threshold already counts
                // as that level, since the comparisons use <=.
                if (lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString() == 'A'.ToString())
                {
                    if (Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALBALANCE_M2"]) <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name]))
                    {
                        divChipM2.Attributes.Add("class", "bar bar-danger");
                    }
                    else if (Extensions.DBToDecimal(pDataTables[0].Rows[0]["TOTALBALANCE_M2"]) <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name]))
                    {
                        divChipM2.Attributes.Add("class", "bar bar-warning"); ;
                    }
                    else
                    {
                        divChipM2.Attributes.Add("class", "bar bar-success");
                    }
                }
                else
                {
                    if (lResult <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name]))
                    {
                        divChipM2.Attributes.Add("class", "bar bar-danger");
                    }
                    else if (lResult <= Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name]))
                    {
                        divChipM2.Attributes.Add("class", "bar bar-warning");
                    }
                    else
                    {
                        divChipM2.Attributes.Add("class", "bar bar-success");
                    }
                }

                string lTHResholdValueType;
                lTHResholdValueType = lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString();
                // Non-percent thresholds hand the series credit type to the M2 help subtitle
                // instead of the value type.
                if (Convert.ToChar(lTHResholdValueType) != (char)TableDefinitions.GenericThresholdConfigTd.ValueTypes.percent)
                {
                    lTHResholdValueType = pDataTables[0].Rows[0]["CRS_CREDITTYPE"].ToString();
                }
                imgHelpSubtitleM2Balance.Attributes.Add("onclick", "ShowSubtitle(this, 'divSubtitleM2Balance','" + lTHResholdValueType + "')");
            }
        }

        /// <summary>
        /// Fills the CTC legend labels and stores the thresholds and value type that
        /// grdSamAccount_RowDataBound later reads; without a SamAccountCTC row nothing changes and
        /// the field defaults apply.
        /// </summary>
        private void ConfigureCTCSubtitle(DataTable pDTThresholdConfig)
        {
            //Configuração do Threshold do CTC das contas SAM
            DataRow[] pDataRow = pDTThresholdConfig.Select(TableDefinitions.GenericThresholdConfigTd._GTT_ID.Name + " = " + Convert.ToString((short)TableDefinitions.ThresholdTypes.SamAccountCTC));
            if (pDataRow.Length > 0)
            {
                DataRow lDataRow = pDataRow[0];

                if (lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString() == 'A'.ToString())
                {
                    // Absolute values are formatted with N0 under the current thread culture, then
                    // commas become dots, e.g. 15000 shown as 15,000 becomes 15.000.
                    lblCTCCriticalValue.InnerText = string.Concat(this.GetLocalResourceObject("litSubtitleHigherThan").ToString(), " ", string.Format("{0:N0}", Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name])).Replace(",", "."));
                    lblCTCWarningValue.InnerText = string.Concat(this.GetLocalResourceObject("litSubtitleHigherThan").ToString(), " ", string.Format("{0:N0}", Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name])).Replace(",", "."));
                }
                else
                {
                    // Percent thresholds are shown as whole numbers with a percent sign, through
                    // DBToUInt16.
                    lblCTCCriticalValue.InnerText = string.Concat(this.GetLocalResourceObject("litSubtitleHigherThan").ToString(), " ", Extensions.DBToUInt16(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name]) + "%");
                    lblCTCWarningValue.InnerText = string.Concat(this.GetLocalResourceObject("litSubtitleHigherThan").ToString(), " ", Extensions.DBToUInt16(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name]) + "%");
                }

                // The stored type character is cast straight to the enum, so it must be one of the
                // ValueTypes codes; the grid treats anything other than absoluteValue as a
                // percentage.
                gCTCValueType = (TableDefinitions.GenericThresholdConfigTd.ValueTypes)Convert.ToChar(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name]);
                gCTCWarningValue = Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name]);
                gCTCCriticalValue = Extensions.DBToDecimal(lDataRow[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name]);
            }
        }
    }
}
