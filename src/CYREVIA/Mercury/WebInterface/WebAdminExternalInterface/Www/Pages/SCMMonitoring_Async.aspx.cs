/*
 * Builds one credit series' SAM monitoring panel and returns it as a JSON reply. Page_Load reads
 * CRS_ID from the query string, GetSCMMonitoringData fetches three data tables through the
 * external interface, and FillData with the Configure helpers sets labels, bar widths, colour
 * classes and onclick handlers on the page's controls. The filled form is then rendered to an HTML
 * string and put in a JSONContent object along with a return code, the TABINDEX value and a
 * timestamp. Interface_LoadPage serializes that object, writes it and ends the response.
 * ConfigureCTCSubtitle must run before the grid is bound, because grdSamAccount_RowDataBound reads
 * the thresholds and number format it leaves in page fields.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Data;
using System.Web.UI;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// The page never renders normally: only frmMain is rendered, by hand, into the JSON content,
    /// and the response ends inside Page_Load.
    /// </summary>
    public class SCMMonitoring_Async : System.Web.UI.Page
    {
        /// <summary>
        /// These server controls are bound to page markup elements by ID. Before frmMain is
        /// rendered, the code fills their text, inline width and margin styles, class attributes
        /// and onclick handlers.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblTitle;
        protected System.Web.UI.WebControls.Literal litLastUpdate;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblLastUpdateValue;
        protected System.Web.UI.WebControls.Literal litActualSerie;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblActualSerieValue;
        protected System.Web.UI.WebControls.Literal litAvaiableBalance;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblAvaiableBalanceValue;
        protected System.Web.UI.WebControls.Literal litLastRequest;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblLastRequestValue;
        protected System.Web.UI.WebControls.GridView grdSamAccount;
        protected System.Web.UI.WebControls.Literal litSubtitleCTC;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblCTCWarningValue;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblCTCCriticalValue;
        protected System.Web.UI.WebControls.Literal litBalanceFlow;
        protected System.Web.UI.HtmlControls.HtmlImage imgHelpSubtitleBalanceFlow;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblTotalCredit;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divBalanceFlow;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divBalanceFlowMain;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divBalanceFlowValue;
        protected System.Web.UI.WebControls.Literal litCreditSeriesGeneralData;
        protected System.Web.UI.WebControls.Literal litSerieStock;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblTotalEmitted;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divSerieStockConsumed;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divSerieStockM2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divSerieStockM1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divSerieStockM0;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblSerieStockConsumedValue;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblSerieStockM2Value;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblSerieStockM1Value;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblSerieStockM0Value;
        protected System.Web.UI.WebControls.Literal litChipsStock;
        protected System.Web.UI.WebControls.Literal litChipM0;
        protected System.Web.UI.HtmlControls.HtmlImage imgHelpSubtitleM0Balance;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblChipM0TotalCredit;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divChipM0;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divChipM0Balance;
        protected System.Web.UI.WebControls.Literal litChipM1;
        protected System.Web.UI.HtmlControls.HtmlImage imgHelpSubtitleM1Balance;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblChipM1TotalCredit;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divChipM1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divChipM1Balance;
        protected System.Web.UI.WebControls.Literal litChipM2;
        protected System.Web.UI.HtmlControls.HtmlImage imgHelpSubtitleM2Balance;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblChipM2TotalCredit;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divChipM2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divChipM2Balance;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divContent;
        protected System.Web.UI.HtmlControls.HtmlForm frmMain;

        /// <summary>
        /// Typed accessors over Context; the cast in Profile throws InvalidCastException when the
        /// configured profile is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
        protected System.Web.HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
        /// <summary>
        /// Composite format string chosen per credit type in FillData, used as String.Format's
        /// format with the value as {0}; the grid's row handler also reads it, so it must be set
        /// before DataBind.
        /// </summary>
        private string gNumberFormat;

        #region Page initialization

        /// <summary>
        /// Every request, postback or not, goes straight to the JSON reply; there is no IsPostBack
        /// check.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Two separate try blocks: the first turns data failures into ReturnId "1" inside the JSON
        /// object, and the second guards serialization itself. Whatever happens, something is
        /// written, flushed and the response ended.
        /// </summary>
        private void Interface_LoadPage()
        {
            string lJSONContent = string.Empty;
            System.Web.Script.Serialization.JavaScriptSerializer lJsonSerializer;
            JSONContent lJSONSCMMonitoring = new JSONContent();
            // CRS_ID is parsed as Int16: a missing parameter gives 0, non-numeric text throws
            // FormatException and values beyond 32767 throw OverflowException; the catch below
            // turns each of these into ReturnId "1".
            try
            {
                // Computes and returns the amount of credits available in otw by credit series
                lJSONSCMMonitoring = GetSCMMonitoringData(System.Convert.ToInt16(Request.QueryString["CRS_ID"]));
            }
            catch (Exception lEx)
            {
                // coloca o codigo de retorno informando erro de processamento da pagina
                lJSONSCMMonitoring.ReturnId = "1";
                // Only the exception message travels back; the stack trace and inner exceptions
                // are dropped.
                lJSONSCMMonitoring.ReturnMsg = lEx.Message;
            }

            try
            {
                // serializa as informações necessárias para montar a página
                lJsonSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                lJsonSerializer.MaxJsonLength = Int32.MaxValue; // aumenta o tamanho dos dados a serem serializados. 
                // Every reply carries a timestamp, error or not, taken from the server clock and
                // formatted with the configured output pattern.
                lJSONSCMMonitoring.DateTime = System.DateTime.Now.ToString(WebAdminExternalInterface.Www.LocalInstance.ValidatedSettings.DateTimeOutPut);
                lJSONContent = lJsonSerializer.Serialize(lJSONSCMMonitoring);
            }
            catch (Exception lEx)
            {
                // If serialization fails, the bare exception message is written instead, so the
                // client receives plain text rather than JSON.
                lJSONContent = lEx.Message;
            }

            // After the flush, Response.End stops processing, so the page's own markup is never
            // appended after the JSON.
            Response.Write(lJSONContent);
            Response.Flush();
            Response.End();
        }

        /// <summary>
        /// Returns ReturnId "0" with the rendered form HTML on success. It returns "1" with a
        /// message when the data call is invalid or anything in filling or rendering throws;
        /// Content and RequestGroup stay unset on failure.
        /// </summary>
        private JSONContent GetSCMMonitoringData(int pCRS_ID)
        {
            JSONContent lJSONCreditMonitoring = new JSONContent();

            try
            {
                OperationResult lOpRes;

                DataFieldCollection lDFCData = new DataFieldCollection();                
                // The credit series id is the only filter passed to the data call.
                lDFCData.Add(TableDefinitions.CreditSeriesTd._CRS_ID, pCRS_ID);   

                // ReturnObject is cast to a DataTableCollection that FillData reads as: table 0
                // the credit series row, table 1 the SAM accounts, table 2 the threshold
                // configuration.
                lOpRes = WebAdminExternalInterfaces.SCMMonitoring.GetSCMMonitoringData(LocalInstance.ConnectionInfo, lDFCData);

                // When the operation result is not valid, no form is rendered and the reply
                // carries ReturnId "1" with the call's error.
                if (lOpRes.IsValid) FillData((DataTableCollection)lOpRes.ReturnObject);
                else
                {
                    lJSONCreditMonitoring.ReturnId = "1";
                    lJSONCreditMonitoring.ReturnMsg = lOpRes.GetFullErrorMessages();
                    return lJSONCreditMonitoring;
                }

                StringBuilder lStringBuilder = new StringBuilder();
                StringWriter lStringWriter = new StringWriter(lStringBuilder);
                HtmlTextWriter lhtmlTextWriter = new HtmlTextWriter(lStringWriter);

                // Rendering comes after FillData so the markup carries the filled texts, styles
                // and bound grid rows. Only the form subtree is written, into the StringBuilder
                // behind the writer, and Content below reads it back through InnerWriter.
                frmMain.RenderControl(lhtmlTextWriter);

                // The success code is set only after rendering has completed without throwing.
                lJSONCreditMonitoring.ReturnId = "0";
                // TABINDEX is echoed unchanged from the query string and is null when absent.
                lJSONCreditMonitoring.RequestGroup = Request.QueryString["TABINDEX"];
                lJSONCreditMonitoring.Content = lhtmlTextWriter.InnerWriter.ToString();
                
            }
            catch (Exception lEx)
            {
                // Exceptions from FillData, the Configure helpers or rendering land here, e.g. an
                // empty table 0, a missing column, or a threshold type column that is not exactly
                // one character.
                lJSONCreditMonitoring.ReturnId = "1";
                lJSONCreditMonitoring.ReturnMsg = lEx.Message;
            }
            return lJSONCreditMonitoring;
        }

        /// <summary>
        /// Every series-level value comes from row 0 of table 0, so an empty table 0 throws and the
        /// reply becomes ReturnId "1". Call order matters: gNumberFormat and the CTC threshold
        /// fields are set before DataBind because the row handler reads them for each row.
        /// </summary>
        private void FillData(DataTableCollection pDataTableCollection)
        {
            //CreditSeries Information
            DataRow lDTCreditSerie = pDataTableCollection[0].Rows[0];
            // This configured culture shapes the number text and the currency symbol. The CSS
            // widths elsewhere use the thread's culture through decimal.ToString(), hence their
            // comma-to-dot replacement.
            CultureInfo lCultInfo = new CultureInfo(LocalInstance.ValidatedSettings.Culture);            

            // The resource key is built from the credit type, e.g. type V reads
            // CreditSeriesType_V_NumberFormat. The same key without the suffix gives the type name
            // placed into the title format on the next line.
            gNumberFormat = GetLocalResourceObject("CreditSeriesType_"+lDTCreditSerie["CRS_CREDITTYPE"].ToString()+"_NumberFormat").ToString();

            lblTitle.InnerText = String.Format(this.GetLocalResourceObject("CreditSeriesTitle").ToString(), GetLocalResourceObject("CreditSeriesType_"+lDTCreditSerie["CRS_CREDITTYPE"].ToString()));

            //Date and Time Last Update (application server time)
            lblLastUpdateValue.InnerText = System.DateTime.Now.ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);

            //Credit Series
            lblActualSerieValue.InnerText = lDTCreditSerie["CRS_ID"].ToString();

            //Last Request
            lblLastRequestValue.InnerText = lDTCreditSerie["CRS_REGDATE"].DBToDateTime().ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);

            //Available Balance
            lblAvaiableBalanceValue.InnerText = String.Format(lCultInfo, gNumberFormat, lDTCreditSerie["SAMACC_PHYSICALBALANCE"].DBToDecimal());

            //Total Credit in SAM. Used to calc the otw and loaded cash balance in SAM. 
            lblTotalCredit.InnerText = String.Format(lCultInfo, gNumberFormat, lDTCreditSerie["SAMACC_TOTALCREDIT"].DBToDecimal());

            //Totao Emitted in this Credit Serie. Used to calc the SCS (Credit Serie stock) rate.
            lblTotalEmitted.InnerText = String.Format(lCultInfo, gNumberFormat, lDTCreditSerie["CRS_TOTALEMITTED"].DBToDecimal());

            //Function was created to keep load screen code clean. 
            ConfigureCreditSerieStock(pDataTableCollection[0].Rows[0], lCultInfo);

            //Function was created to keep load screen code clean. 
            ConfigureCTCSubtitle(pDataTableCollection[2]);

            //SAM and CTC Information
            grdSamAccount.DataSource = pDataTableCollection[1];
            // DataBind raises grdSamAccount_RowDataBound once per SAM account row, which rewrites
            // the cells using gNumberFormat and the CTC fields set just above.
            grdSamAccount.DataBind();

            //Function was created to keep load screen code clean. 
            ConfigureBalanceFlow(pDataTableCollection, lCultInfo);
            
            //Function was created to keep load screen code clean. 
            ConfigureM0Balance(pDataTableCollection, lCultInfo);

            //Function was created to keep load screen code clean. 
            ConfigureM1Balance(pDataTableCollection, lCultInfo);

            //Function was created to keep load screen code clean. 
            ConfigureM2Balance(pDataTableCollection, lCultInfo);

            // Only credit type V gets the configured culture's currency symbol appended to these
            // three section headings. The helpers have already run, so only the heading text
            // changes.
            if (lDTCreditSerie["CRS_CREDITTYPE"].ToString() == "V")
            {
                //Adding currency symbol to the controls that in V type credit, shows only value
                litBalanceFlow.Text = litBalanceFlow.Text + " ("+lCultInfo.NumberFormat.CurrencySymbol+")";
                litChipsStock.Text = litChipsStock.Text + " (" + lCultInfo.NumberFormat.CurrencySymbol + ")";
                litSerieStock.Text = litSerieStock.Text + " (" + lCultInfo.NumberFormat.CurrencySymbol + ")";
            }
        }

        /// <summary>
        /// Replaces the bound cell texts of each SAM account row and colours its CTC cell from the
        /// thresholds stored by ConfigureCTCSubtitle.
        /// </summary>
        protected void grdSamAccount_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are left as bound.
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                DataRowView lDRV = (DataRowView)e.Row.DataItem;
                CultureInfo lCultInfo = new CultureInfo(LocalInstance.ValidatedSettings.Culture);
                // The identifier is issuer, type and serial, zero-padded when the columns hold
                // numbers: ISS_ID 3, STP_ID 12, SAM_SNR 4567 give "03.12.00004567".
                e.Row.Cells[0].Text = String.Format("{0:00}.{1:00}.{2:00000000}", lDRV["ISS_ID"], lDRV["STP_ID"], lDRV["SAM_SNR"]);
                e.Row.Cells[1].Text = lDRV["SAMACC_PHYSICALCTC"].ToString();
                // Balance uses the same per-type format and culture as the summary labels.
                e.Row.Cells[2].Text = String.Format(lCultInfo, gNumberFormat, lDRV["SAMACC_PHYSICALBALANCE"].DBToDecimal());
                
                //Getting the CTC and SAM Credit index critical values
                if (gCTCValueType == TableDefinitions.GenericThresholdConfigTd.ValueTypes.Absolute)
                {
                    // The absolute check compares the raw CTC with strict greater-than, critical
                    // first. A CTC equal to a limit does not reach that class, and a CTC under
                    // both limits keeps no class.
                    if (lDRV["SAMACC_PHYSICALCTC"].DBToDecimal() > gCTCCriticalValue) e.Row.Cells[1].CssClass = "div-danger";
                    else if (lDRV["SAMACC_PHYSICALCTC"].DBToDecimal() > gCTCWarningValue) e.Row.Cells[1].CssClass = "div-warning";
                }
                else
                {
                    // For non-absolute thresholds the CTC is scaled by 0.0001 before comparing.
                    // Example: CTC 5000 gives index 0.5, which is div-danger against a critical
                    // limit of 0.4.
                    decimal lCTCIndex = Convert.ToDecimal(0.0001) * lDRV["SAMACC_PHYSICALCTC"].DBToDecimal();
                    if (lCTCIndex > gCTCCriticalValue) e.Row.Cells[1].CssClass = "div-danger";
                    else if (lCTCIndex > gCTCWarningValue) e.Row.Cells[1].CssClass = "div-warning";
                }                
            }
        }
        #endregion

        #region Sub Region
        /// <summary>
        /// Draws the series stock as four bars sharing 100%: the M0, M1 and M2 balances each as a
        /// percent of total emitted, and the consumed bar taking the percent left over. Example:
        /// emitted 1000 with M0 200, M1 300, M2 100 gives widths 20%, 30%, 10% and consumed 40%,
        /// labelled with amount 400.
        /// </summary>
        private void ConfigureCreditSerieStock(DataRow lDTCreditSerie, CultureInfo pCultInfo)
        {
            decimal lWidth = 0;
            decimal lWidthDefault = 100; //base widht of 100% to calculate consumed stock
            // With nothing emitted, no share is computed and every width stays 0.
            decimal lTotalEmitted = lDTCreditSerie["CRS_TOTALEMITTED"].DBToDecimal();
            
            //Sum of balances from SAMs in M0
            if (lTotalEmitted > Convert.ToDecimal(0))
                lWidth = (Convert.ToDecimal(100) / lTotalEmitted) * lDTCreditSerie["TOTALBALANCE_M0"].DBToDecimal();
            // decimal.ToString() follows the thread culture, so a comma decimal separator is
            // turned into a dot for the CSS width value.
            divSerieStockM0.Style.Add("width", lWidth.ToString().Replace(",", ".") + "%");
            lblSerieStockM0Value.InnerText = GetLocalResourceObject("SerieStockM0").ToString() + " " + String.Format(pCultInfo, gNumberFormat, lDTCreditSerie["TOTALBALANCE_M0"].DBToDecimal());
            // lWidthDefault loses each mode's share in turn, so after M2 it holds the consumed
            // percentage.
            lWidthDefault -= lWidth; //calculates the remaining space
            
            //Sum of balances from SAMs in M1
            if (lTotalEmitted > Convert.ToDecimal(0))
                lWidth = (Convert.ToDecimal(100) / lTotalEmitted) * lDTCreditSerie["TOTALBALANCE_M1"].DBToDecimal();
            divSerieStockM1.Style.Add("width", lWidth.ToString().Replace(",", ".") + "%");
            lblSerieStockM1Value.InnerText = GetLocalResourceObject("SerieStockM1").ToString() + " " + String.Format(pCultInfo, gNumberFormat, lDTCreditSerie["TOTALBALANCE_M1"].DBToDecimal());
            lWidthDefault -= lWidth; //calculates the remaining space

            //Sum of balances from SAMs in M2
            if (lTotalEmitted > Convert.ToDecimal(0))
                lWidth = (Convert.ToDecimal(100) / lTotalEmitted) * lDTCreditSerie["TOTALBALANCE_M2"].DBToDecimal();
            divSerieStockM2.Style.Add("width", lWidth.ToString().Replace(",", ".") + "%");
            lblSerieStockM2Value.InnerText = GetLocalResourceObject("SerieStockM2").ToString() + " " + String.Format(pCultInfo, gNumberFormat, lDTCreditSerie["TOTALBALANCE_M2"].DBToDecimal());
            lWidthDefault -= lWidth; //calculates the remaining space

            //Consumed stock
            lWidth = lDTCreditSerie["CRS_TOTALEMITTED"].DBToDecimal();
            // From here on, lWidth holds an amount, not a percent: emitted minus the three mode
            // balances, used only for the consumed label.
            lWidth -= lDTCreditSerie["TOTALBALANCE_M0"].DBToDecimal();
            lWidth -= lDTCreditSerie["TOTALBALANCE_M1"].DBToDecimal();
            lWidth -= lDTCreditSerie["TOTALBALANCE_M2"].DBToDecimal();
            // With total emitted 0, no share is subtracted, so the consumed bar width stays at the
            // full 100%.
            divSerieStockConsumed.Style.Add("width", lWidthDefault.ToString().Replace(",", ".") + "%");
            lblSerieStockConsumedValue.InnerText = GetLocalResourceObject("SerieStockConsumed").ToString() + " " + String.Format(pCultInfo, gNumberFormat, lWidth);
        }

        /// <summary>
        /// Draws the available balance as a percent of the SAM total credit, places its value
        /// label, and colours the bar from the SAMBalanceFlow threshold row of table 2. Example:
        /// total credit 2000 and balance 500 give width 25%.
        /// </summary>
        private void ConfigureBalanceFlow(DataTableCollection pDataTables, CultureInfo pCultInfo)
        {
            decimal lWidth = Convert.ToDecimal(0);
            decimal lMarginLeft;

            if (pDataTables[0].Rows[0]["SAMACC_TOTALCREDIT"].DBToDecimal() > Convert.ToDecimal(0))
                lWidth = (Convert.ToDecimal(100) / pDataTables[0].Rows[0]["SAMACC_TOTALCREDIT"].DBToDecimal()) * pDataTables[0].Rows[0]["SAMACC_PHYSICALBALANCE"].DBToDecimal();

            divBalanceFlow.Style.Add("width", lWidth.ToString().Replace(",", ".") + "%");
            // Success is the default class and stays when no threshold row matches; each later Add
            // for "class" overwrites it.
            divBalanceFlow.Attributes.Add("class", "bar bar-success");
            // The label margin is a third of the bar width, capped at 29.3%: width 60 gives 20%,
            // while width 90 gives 30, cut to 29.3.
            lMarginLeft = lWidth / Convert.ToDecimal(3);
            if (lMarginLeft > Convert.ToDecimal(29.3)) lMarginLeft = Convert.ToDecimal(29.3);

            divBalanceFlowValue.InnerText = String.Format(pCultInfo, gNumberFormat, pDataTables[0].Rows[0]["SAMACC_PHYSICALBALANCE"].DBToDecimal());
            divBalanceFlowValue.Style.Add("margin-left", lMarginLeft.ToString().Replace(",", ".") + "%");

            //Getting the Credit Balance threshold
            DataRow[] lDR = pDataTables[2].Select(TableDefinitions.GenericThresholdConfigTd._GTT_ID.Name + " = "+ ((int)TableDefinitions.GenericThresholdTypesTd.ThresholdTypes.SAMBalanceFlow) );
            if (lDR.Length > 0)
            {                
                // Absolute thresholds are compared with the balance amount, any other value type
                // with the bar percentage. The checks use <=, critical first, so a value equal to
                // the critical limit is danger. Example: with percent type, critical 10 and
                // warning 25, width 25 is warning and 25.01 is success.
                if (lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString() == Convert.ToChar(TableDefinitions.GenericThresholdConfigTd.ValueTypes.Absolute).ToString())
                {
                    if (pDataTables[0].Rows[0]["SAMACC_PHYSICALBALANCE"].DBToDecimal() <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal())
                        divBalanceFlow.Attributes.Add("class", "bar bar-danger");
                    else if (pDataTables[0].Rows[0]["SAMACC_PHYSICALBALANCE"].DBToDecimal() <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal())
                        divBalanceFlow.Attributes.Add("class", "bar bar-warning");
                    else
                        divBalanceFlow.Attributes.Add("class", "bar bar-success");
                }
                else
                {
                    if (lWidth <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal())
                        divBalanceFlow.Attributes.Add("class", "bar bar-danger");
                    else if (lWidth <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal())
                        divBalanceFlow.Attributes.Add("class", "bar bar-warning");
                    else
                        divBalanceFlow.Attributes.Add("class", "bar bar-success");
                }

                // lType keeps the threshold value type when it is Percent and otherwise becomes
                // the credit type, then goes into the client-side ShowSubtitle call.
                // Convert.ToChar throws unless the column text is exactly one character.
                string lType = lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString();

                //If is a absolute,  put the credit type to show which type of credit in subtitle
                if (Convert.ToChar(lType) != Convert.ToChar(TableDefinitions.GenericThresholdConfigTd.ValueTypes.Percent)) lType = pDataTables[0].Rows[0]["CRS_CREDITTYPE"].ToString();

                //Configuring the function when clicked on subtitle, to show the correct subtitle and section
                imgHelpSubtitleBalanceFlow.Attributes.Add("onclick", "ShowSubtitle(this, 'divSubtitleBalanceFlow','" + lType + "')");
            }
        }

        /// <summary>
        /// Same bar, margin and colouring rules as the balance flow, but for M0: TOTALBALANCE_M0
        /// against TOTALCREDIT_M0 and the SAMM0Stock threshold, with the total credit shown in its
        /// own label. Example: credit 400 and balance 100 give width 25% and margin about 8.33%.
        /// </summary>
        private void ConfigureM0Balance(System.Data.DataTableCollection pDataTables, System.Globalization.CultureInfo pCultInfo)
        {
            decimal lWidth = Convert.ToDecimal(0);
            decimal lMarginLeft;

            // When TOTALCREDIT_M0 is zero or below, the width stays 0, avoiding a division by
            // zero; a percent threshold then compares 0 and colours the bar danger whenever the
            // critical limit is 0 or above.
            if (pDataTables[0].Rows[0]["TOTALCREDIT_M0"].DBToDecimal() > Convert.ToDecimal(0))
                lWidth = (Convert.ToDecimal(100) / pDataTables[0].Rows[0]["TOTALCREDIT_M0"].DBToDecimal()) * pDataTables[0].Rows[0]["TOTALBALANCE_M0"].DBToDecimal();

            lblChipM0TotalCredit.InnerText = String.Format(pCultInfo, gNumberFormat, pDataTables[0].Rows[0]["TOTALCREDIT_M0"].DBToDecimal());
            divChipM0.Style.Add("width", lWidth.ToString().Replace(",", ".") + "%");
            divChipM0.Attributes.Add("class", "bar bar-success");
            lMarginLeft = lWidth / Convert.ToDecimal(3);
            if (lMarginLeft > Convert.ToDecimal(29.3)) lMarginLeft = Convert.ToDecimal(29.3);

            divChipM0Balance.InnerText = String.Format(pCultInfo, gNumberFormat, pDataTables[0].Rows[0]["TOTALBALANCE_M0"].DBToDecimal());
            divChipM0Balance.Style.Add("margin-left", lMarginLeft.ToString().Replace(",", ".") + "%");
            
            //Getting the Credit Balance threshold
            DataRow[] lDR = pDataTables[2].Select(TableDefinitions.GenericThresholdConfigTd._GTT_ID.Name + " = "+ ((int)TableDefinitions.GenericThresholdTypesTd.ThresholdTypes.SAMM0Stock) );
            if (lDR.Length > 0)
            {
                // Absolute compares the M0 balance amount; any other type compares the width
                // computed above.
                if (lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString() == Convert.ToChar(TableDefinitions.GenericThresholdConfigTd.ValueTypes.Absolute).ToString())
                {
                    if (pDataTables[0].Rows[0]["TOTALBALANCE_M0"].DBToDecimal() <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal())
                        divChipM0.Attributes.Add("class", "bar bar-danger");
                    else if (pDataTables[0].Rows[0]["TOTALBALANCE_M0"].DBToDecimal() <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal())
                        divChipM0.Attributes.Add("class", "bar bar-warning");
                    else
                        divChipM0.Attributes.Add("class", "bar bar-success");
                }
                else
                {
                    if (lWidth <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal())
                        divChipM0.Attributes.Add("class", "bar bar-danger");
                    else if (lWidth <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal())
                        divChipM0.Attributes.Add("class", "bar bar-warning");
                    else
                        divChipM0.Attributes.Add("class", "bar bar-success");
                }

                // Same subtitle choice as the balance flow, pointed at the M0 subtitle section.
                string lType = lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString();

                //If is a absolute,  put the credit type to show which type of credit in subtitle
                if (Convert.ToChar(lType) != Convert.ToChar(TableDefinitions.GenericThresholdConfigTd.ValueTypes.Percent)) lType = pDataTables[0].Rows[0]["CRS_CREDITTYPE"].ToString();

                //Configuring the function when clicked on subtitle, to show the correct subtitle and section
                imgHelpSubtitleM0Balance.Attributes.Add("onclick", "ShowSubtitle(this, 'divSubtitleM0Balance','" + lType + "')");
            }
        }

        /// <summary>
        /// Same rules as ConfigureM0Balance, applied to the M1 columns, the SAMM1Stock threshold
        /// and the M1 controls.
        /// </summary>
        private void ConfigureM1Balance(System.Data.DataTableCollection pDataTables, System.Globalization.CultureInfo pCultInfo)
        {
            decimal lWidth = Convert.ToDecimal(0);
            decimal lMarginLeft;

            // Zero or negative M1 total credit leaves the width at 0 instead of dividing.
            if (pDataTables[0].Rows[0]["TOTALCREDIT_M1"].DBToDecimal() > Convert.ToDecimal(0))
                lWidth = (Convert.ToDecimal(100) / pDataTables[0].Rows[0]["TOTALCREDIT_M1"].DBToDecimal()) * pDataTables[0].Rows[0]["TOTALBALANCE_M1"].DBToDecimal();

            lblChipM1TotalCredit.InnerText = String.Format(pCultInfo, gNumberFormat, pDataTables[0].Rows[0]["TOTALCREDIT_M1"].DBToDecimal());
            divChipM1.Style.Add("width", lWidth.ToString().Replace(",", ".") + "%");
            divChipM1.Attributes.Add("class", "bar bar-success");
            lMarginLeft = lWidth / Convert.ToDecimal(3);
            if (lMarginLeft > Convert.ToDecimal(29.3)) lMarginLeft = Convert.ToDecimal(29.3);

            divChipM1Balance.InnerText = String.Format(pCultInfo, gNumberFormat, pDataTables[0].Rows[0]["TOTALBALANCE_M1"].DBToDecimal());
            divChipM1Balance.Style.Add("margin-left", lMarginLeft.ToString().Replace(",", ".") + "%");
            
            //Getting the Credit Balance threshold
            DataRow[] lDR = pDataTables[2].Select(TableDefinitions.GenericThresholdConfigTd._GTT_ID.Name + " = " + ((int)TableDefinitions.GenericThresholdTypesTd.ThresholdTypes.SAMM1Stock));
            if (lDR.Length > 0)
            {
                // Absolute compares the M1 balance amount, otherwise the M1 width, with the same
                // <= order.
                if (lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString() == Convert.ToChar(TableDefinitions.GenericThresholdConfigTd.ValueTypes.Absolute).ToString())
                {
                    if (pDataTables[0].Rows[0]["TOTALBALANCE_M1"].DBToDecimal() <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal())
                        divChipM1.Attributes.Add("class", "bar bar-danger");
                    else if (pDataTables[0].Rows[0]["TOTALBALANCE_M1"].DBToDecimal() <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal())
                        divChipM1.Attributes.Add("class", "bar bar-warning");
                    else
                        divChipM1.Attributes.Add("class", "bar bar-success");
                }
                else
                {
                    if (lWidth <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal())
                        divChipM1.Attributes.Add("class", "bar bar-danger");
                    else if (lWidth <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal())
                        divChipM1.Attributes.Add("class", "bar bar-warning");
                    else
                        divChipM1.Attributes.Add("class", "bar bar-success");
                }

                // Same subtitle choice, pointed at the M1 subtitle section.
                string lType = lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString();

                //If is a absolute,  put the credit type to show which type of credit in subtitle
                if (Convert.ToChar(lType) != Convert.ToChar(TableDefinitions.GenericThresholdConfigTd.ValueTypes.Percent)) lType = pDataTables[0].Rows[0]["CRS_CREDITTYPE"].ToString();

                //Configuring the function when clicked on subtitle, to show the correct subtitle and section
                imgHelpSubtitleM1Balance.Attributes.Add("onclick", "ShowSubtitle(this, 'divSubtitleM1Balance','" + lType + "')");
            }
        }

        /// <summary>
        /// Same rules as ConfigureM0Balance, applied to the M2 columns, the SAMM2Stock threshold
        /// and the M2 controls.
        /// </summary>
        private void ConfigureM2Balance(System.Data.DataTableCollection pDataTables, System.Globalization.CultureInfo pCultInfo)
        {
            decimal lWidth = Convert.ToDecimal(0);
            decimal lMarginLeft;

            // Zero or negative M2 total credit leaves the width at 0 instead of dividing.
            if (pDataTables[0].Rows[0]["TOTALCREDIT_M2"].DBToDecimal() > Convert.ToDecimal(0))
                lWidth = (Convert.ToDecimal(100) / pDataTables[0].Rows[0]["TOTALCREDIT_M2"].DBToDecimal()) * pDataTables[0].Rows[0]["TOTALBALANCE_M2"].DBToDecimal();

            lblChipM2TotalCredit.InnerText = String.Format(pCultInfo, gNumberFormat, pDataTables[0].Rows[0]["TOTALCREDIT_M2"].DBToDecimal());
            divChipM2.Style.Add("width", lWidth.ToString().Replace(",", ".") + "%");
            divChipM2.Attributes.Add("class", "bar bar-success");
            lMarginLeft = lWidth / Convert.ToDecimal(3);
            if (lMarginLeft > Convert.ToDecimal(29.3)) lMarginLeft = Convert.ToDecimal(29.3);

            divChipM2Balance.InnerText = String.Format(pCultInfo, gNumberFormat, pDataTables[0].Rows[0]["TOTALBALANCE_M2"].DBToDecimal());
            divChipM2Balance.Style.Add("margin-left", lMarginLeft.ToString().Replace(",", ".") + "%");
            
            //Getting the Credit Balance threshold
            DataRow[] lDR = pDataTables[2].Select(TableDefinitions.GenericThresholdConfigTd._GTT_ID.Name + " = " + ((int)TableDefinitions.GenericThresholdTypesTd.ThresholdTypes.SAMM2Stock));
            if (lDR.Length > 0)
            {
                // Absolute compares the M2 balance amount, otherwise the M2 width, with the same
                // <= order.
                if (lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString() == Convert.ToChar(TableDefinitions.GenericThresholdConfigTd.ValueTypes.Absolute).ToString())
                {
                    if (pDataTables[0].Rows[0]["TOTALBALANCE_M2"].DBToDecimal() <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal())
                        divChipM2.Attributes.Add("class", "bar bar-danger");
                    else if (pDataTables[0].Rows[0]["TOTALBALANCE_M2"].DBToDecimal() <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal())
                        divChipM2.Attributes.Add("class", "bar bar-warning");
                    else
                        divChipM2.Attributes.Add("class", "bar bar-success");
                }
                else
                {
                    if (lWidth <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal())
                        divChipM2.Attributes.Add("class", "bar bar-danger");
                    else if (lWidth <= lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal())
                        divChipM2.Attributes.Add("class", "bar bar-warning");
                    else
                        divChipM2.Attributes.Add("class", "bar bar-success");
                }

                // Same subtitle choice, pointed at the M2 subtitle section.
                string lType = lDR[0][TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString();

                //If is a absolute,  put the credit type to show which type of credit in subtitle
                if (Convert.ToChar(lType) != Convert.ToChar(TableDefinitions.GenericThresholdConfigTd.ValueTypes.Percent)) lType = pDataTables[0].Rows[0]["CRS_CREDITTYPE"].ToString();

                //Configuring the function when clicked on subtitle, to show the correct subtitle and section
                imgHelpSubtitleM2Balance.Attributes.Add("onclick", "ShowSubtitle(this, 'divSubtitleM2Balance','" + lType + "')");
            }
        }

        /// <summary>
        /// CTC threshold state shared with the row handler. It stays zero and Absolute until
        /// ConfigureCTCSubtitle finds a SAMCTC row, so with no such row every CTC above 0 is marked
        /// div-danger.
        /// </summary>
        decimal gCTCWarningValue = 0;
        decimal gCTCCriticalValue = 0;
        TableDefinitions.GenericThresholdConfigTd.ValueTypes gCTCValueType = TableDefinitions.GenericThresholdConfigTd.ValueTypes.Absolute;
        
        /// <summary>
        /// Fills the CTC legend from the first SAMCTC threshold row and copies its type and limits
        /// into the page fields used while grid rows are bound. With no matching row, the labels
        /// and fields keep their defaults.
        /// </summary>
        private void ConfigureCTCSubtitle(DataTable pDTThresholdConfig)
        {            
            DataRow[] lDTGenThreshholdConfig = pDTThresholdConfig.Select(TableDefinitions.GenericThresholdConfigTd._GTT_ID.Name + " = " + ((int)TableDefinitions.GenericThresholdTypesTd.ThresholdTypes.SAMCTC));
            if (lDTGenThreshholdConfig.Length > 0)
            {
                DataRow lDR = lDTGenThreshholdConfig[0];
                if (lDR[TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name].ToString() == Convert.ToChar(TableDefinitions.GenericThresholdConfigTd.ValueTypes.Absolute).ToString())
                {
                    // N0 rounds to a whole number with the thread culture's group separator, then
                    // commas become dots: 12345 shows as 12.345 under a culture that groups with
                    // commas.
                    lblCTCCriticalValue.InnerText = GetLocalResourceObject("litSubtitleHigherThan").ToString() + " " + lDR[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal().ToString("N0").Replace(",",".");
                    lblCTCWarningValue.InnerText = GetLocalResourceObject("litSubtitleHigherThan").ToString() + " " + lDR[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal().ToString("N0").Replace(",", ".");
                }
                else
                {
                    // Non-absolute limits are shown through DBToUInt16 with a percent sign, while
                    // the row check compares the unrounded decimal against the CTC scaled by
                    // 0.0001.
                    lblCTCCriticalValue.InnerText = GetLocalResourceObject("litSubtitleHigherThan").ToString() + " " + lDR[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToUInt16() + "%";
                    lblCTCWarningValue.InnerText = GetLocalResourceObject("litSubtitleHigherThan").ToString() + " " + lDR[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16() + "%";
                }

                //Getting the CTC and SAM Credit index critical and warning values
                gCTCValueType = (TableDefinitions.GenericThresholdConfigTd.ValueTypes)Convert.ToChar(lDR[TableDefinitions.GenericThresholdConfigTd._GTC_THRESHOLDVALUETYPE.Name]);
                // The enum is cast from the type column's single character, and both limits are
                // stored as decimals for the row comparison.
                gCTCWarningValue = lDR[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal();
                gCTCCriticalValue = lDR[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal();
            }
        }

        /// <summary>
        /// Returns the first threshold row whose GTT_ID equals pGTT_ID, or null when none matches.
        /// It filters on the literal column name instead of the TableDefinitions constant used by
        /// the other lookups.
        /// </summary>
        private DataRow GetThresholdConfig(DataTable pDTThresholdConfig, int pGTT_ID)
        {
            DataRow lDR;
            DataRow[] lDTGenThreshholdConfig = pDTThresholdConfig.Select("GTT_ID = " + pGTT_ID);
            if (lDTGenThreshholdConfig.Length > 0) lDR = lDTGenThreshholdConfig[0];
            else lDR = null;
            return lDR;
        }
       
        #endregion
        
    }
}
