/*
 * Builds a monitoring page that shows one tab per active credit series and a legend of threshold
 * ranges for four kinds of threshold. On each request Page_Load calls Interface_LoadPage, which
 * sets flags on the base page and then runs four steps in order: the refresh timer, the legends,
 * the tabs, and LoadHeader. Each data step calls the data-object class that shares this page's
 * name, gets an OperationResult and, when it is valid, reads a DataTable from ReturnObject. The
 * results are written into the protected controls declared below. A single try block covers all
 * steps, so any exception becomes a JavaScript alert and every later step is skipped.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// IRequiresSessionState tells ASP.NET to give this handler read and write access to session
    /// state on every request.
    /// </summary>
    public class SCMMonitoring : BaseSeltefenPage, IRequiresSessionState
    {
        //PageControls
        protected HiddenField hidTimerRefresh;
        /// <summary>
        /// The tab list. LoadTabs appends one li/a pair per credit series, and each a links by href
        /// to the matching panel div appended to divTabs.
        /// </summary>
        protected HtmlGenericControl ulTabs;
        protected HtmlGenericControl divTabs;
        /// <summary>
        /// Each legend row is a triplet. _V holds the threshold as currency, _T holds it as a whole
        /// number and _P holds it as a percentage. Rows exist for Success, Warning and Critical,
        /// and ConfigureSubtitleBalanceFlow fills them.
        /// </summary>
        protected HtmlGenericControl lblFlowSuccessValue_V;
        protected HtmlGenericControl lblFlowSuccessValue_T;
        protected HtmlGenericControl lblFlowSuccessValue_P;
        protected HtmlGenericControl lblFlowWarningValue_V;
        protected HtmlGenericControl lblFlowWarningValue_T;
        protected HtmlGenericControl lblFlowWarningValue_P;
        protected HtmlGenericControl lblFlowCriticalValue_V;
        protected HtmlGenericControl lblFlowCriticalValue_T;
        protected HtmlGenericControl lblFlowCriticalValue_P;
        /// <summary>
        /// Container of the balance-flow legend, which gets only a localized title tooltip.
        /// </summary>
        protected HtmlGenericControl divSubtitleBalanceFlow;
        /// <summary>
        /// Same triplet layout as the flow labels, filled by ConfigureSubtitleM0Balance.
        /// </summary>
        protected HtmlGenericControl lblM0BalanceSuccessValue_V;
        protected HtmlGenericControl lblM0BalanceSuccessValue_T;
        protected HtmlGenericControl lblM0BalanceSuccessValue_P;
        protected HtmlGenericControl lblM0BalanceWarningValue_V;
        protected HtmlGenericControl lblM0BalanceWarningValue_T;
        protected HtmlGenericControl lblM0BalanceWarningValue_P;
        protected HtmlGenericControl lblM0BalanceCriticalValue_V;
        protected HtmlGenericControl lblM0BalanceCriticalValue_T;
        protected HtmlGenericControl lblM0BalanceCriticalValue_P;
        protected HtmlGenericControl divSubtitleM0Balance;
        /// <summary>
        /// Same triplet layout, filled by ConfigureSubtitleM1Balance.
        /// </summary>
        protected HtmlGenericControl lblM1BalanceSuccessValue_V;
        protected HtmlGenericControl lblM1BalanceSuccessValue_T;
        protected HtmlGenericControl lblM1BalanceSuccessValue_P;
        protected HtmlGenericControl lblM1BalanceWarningValue_V;
        protected HtmlGenericControl lblM1BalanceWarningValue_T;
        protected HtmlGenericControl lblM1BalanceWarningValue_P;
        protected HtmlGenericControl lblM1BalanceCriticalValue_V;
        protected HtmlGenericControl lblM1BalanceCriticalValue_T;
        protected HtmlGenericControl lblM1BalanceCriticalValue_P;
        protected HtmlGenericControl divSubtitleM1Balance;
        /// <summary>
        /// Same triplet layout, filled by ConfigureSubtitleM2Balance.
        /// </summary>
        protected HtmlGenericControl lblM2BalanceSuccessValue_V;
        protected HtmlGenericControl lblM2BalanceSuccessValue_T;
        protected HtmlGenericControl lblM2BalanceSuccessValue_P;
        protected HtmlGenericControl lblM2BalanceWarningValue_V;
        protected HtmlGenericControl lblM2BalanceWarningValue_T;
        protected HtmlGenericControl lblM2BalanceWarningValue_P;
        protected HtmlGenericControl lblM2BalanceCriticalValue_V;
        protected HtmlGenericControl lblM2BalanceCriticalValue_T;
        protected HtmlGenericControl lblM2BalanceCriticalValue_P;
        protected HtmlGenericControl divSubtitleM2Balance;

        #region Métodos da interface

        /// <summary>
        /// Runs the page setup in a fixed order. ConfigureTimer, ConfigureSubtitles and LoadTabs
        /// each run their own query and do not read each other's output. Their order still matters
        /// because a throw in one step stops all the steps after it.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.SCMMonitoring = true;
                this.HasJQueryAlert = true;
                this.HasGrid = true;

                // If ConfigureTimer throws, for example on a bad culture or a missing resource,
                // the legends and tabs are not built either.
                ConfigureTimer();
                ConfigureSubtitles();
                LoadTabs();
                LoadHeader();
            }
            catch (Exception ex)
            {
                // Only the exception message reaches the user, through the master page's alert.
                // The page then renders with whatever controls were filled before the failure.
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Adds one tab header and one empty panel per active credit series, numbered in the order
        /// the rows come back. The panels stay empty here and carry crs_id so that content for the
        /// series can be placed into them.
        /// </summary>
        private void LoadTabs()
        {
            DataFieldCollection lHFilter = new DataFieldCollection();
            // The filter keeps only credit series whose status equals the Active enum name as
            // text.
            lHFilter.Add(TableDefinitions.CreditSeriesTd._CRS_STATUS, RegStatus.Active.ToString());
            OperationResult lResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.SCMMonitoring.ListCreditSeries(LocalInstance.ConnectionInfo, lHFilter);

            // An invalid result is ignored without a message, and the page renders with no tabs.
            if (lResult.IsValid)
            {
                DataTable lDataTable = (DataTable)lResult.ReturnObject;
                // Numbering is 1-based for ids and hrefs. The scm_tab_index on the li and the
                // tabIndex on the div are 1-based minus one, so they are 0-based.
                Int64 lIndex = 1;

                foreach (DataRow lCreditSeries in lDataTable.Rows)
                {
                    HtmlGenericControl lLi = new HtmlGenericControl("li");
                    HtmlGenericControl lA = new HtmlGenericControl("a");
                    // href and the div id must match exactly, "#tabs-N" to "tabs-N", or the anchor
                    // will not point at its panel.
                    lA.Attributes.Add("href", "#tabs-" + lIndex);
                    lA.Attributes.Add("id", "a-tab-" + lIndex);
                    // The anchor's tabIndex is 1-based while the li's scm_tab_index and the div's
                    // tabIndex are 0-based. For the third row this gives href "#tabs-3", a
                    // tabIndex 3, li scm_tab_index 2 and div tabIndex 2.
                    lA.Attributes.Add("tabIndex", Convert.ToString(lIndex));
                    lA.Attributes.Add("crs_id", lCreditSeries["CRS_ID"].ToString());
                    // The label comes from the resource key "CreditSeriesType_" plus the row's
                    // credit type. If no resource exists for that type, GetLocalResourceObject
                    // returns null and ToString throws. The catch in Interface_LoadPage then turns
                    // that into an alert, and the remaining tabs and LoadHeader are skipped.
                    lA.InnerText = GetLocalResourceObject("CreditSeriesType_" + lCreditSeries["CRS_CREDITTYPE"].ToString()).ToString();
                    lLi.Attributes.Add("crs_id", lCreditSeries["CRS_ID"].ToString());
                    lLi.Attributes.Add("scm_tab_index", (lIndex - 1).ToString());
                    lLi.Controls.Add(lA);
                    this.ulTabs.Controls.Add(lLi);

                    HtmlGenericControl lDiv = new HtmlGenericControl("div");
                    lDiv.Attributes.Add("id", "tabs-" + lIndex);
                    lDiv.Attributes.Add("crs_id", lCreditSeries["CRS_ID"].ToString());
                    lDiv.Attributes.Add("tabIndex", Convert.ToString(lIndex - 1));
                    // Inline style gives every panel a minimum height and scrolling overflow
                    // whether or not it has content.
                    lDiv.Attributes.Add("style", "min-height:500px;overflow:auto;padding-top:15px;padding-left:10px;");
                    this.divTabs.Controls.Add(lDiv);

                    lIndex++;
                }
            }
        }
        /// <summary>
        /// Reads the active config row whose type id is 1 and converts its refresh time to
        /// milliseconds for the client timer.
        /// </summary>
        private void ConfigureTimer()
        {
            OperationResult lResult;
            DataFieldCollection lHFilter = new DataFieldCollection();
            // The type id is passed as the literal 1 rather than an enum member.
            // ConfigureSubtitles casts the same column to ThresholdTypes.
            lHFilter.Add(TableDefinitions.GenericThresholdConfigTd._GTT_ID, 1);
            lHFilter.Add(TableDefinitions.GenericThresholdConfigTd._GTC_STATUS, RegStatus.Active.ToString());
            lResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.SCMMonitoring.ListThresholdConfig(LocalInstance.ConnectionInfo, lHFilter);

            if (lResult.IsValid)
            {
                DataTable lListThresholdConfigTd = (DataTable)lResult.ReturnObject;
                // Only the first matching row is used. With a refresh time of 30 the hidden field
                // becomes "30000", and with no rows the field keeps its existing value.
                if (lListThresholdConfigTd.Rows.Count > 0)
                    this.hidTimerRefresh.Value = Convert.ToString(lListThresholdConfigTd.Rows[0][TableDefinitions.GenericThresholdConfigTd._GTC_REFRESHTIME.Name].DBToDecimal() * 1000);
            }
        }
        /// <summary>
        /// Fetches every active threshold config, of any type, and passes each row to the legend
        /// filler for its type.
        /// </summary>
        private void ConfigureSubtitles()
        {
            OperationResult lResult;
            DataFieldCollection lHFilter = new DataFieldCollection();
            lHFilter.Add(TableDefinitions.GenericThresholdConfigTd._GTC_STATUS, RegStatus.Active.ToString());
            lResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.SCMMonitoring.ListThresholdConfig(LocalInstance.ConnectionInfo, lHFilter);

            if (lResult.IsValid)
            {
                DataTable lListThresholdConfigTd = (DataTable)lResult.ReturnObject;
                // The configured culture decides the currency symbol, decimal separator and
                // grouping used by {0:c} and {0:N0} in the fillers. An unknown culture name makes
                // the constructor throw.
                System.Globalization.CultureInfo lCultInfo = new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.Culture);

                foreach (DataRow pThresholdConfig in lListThresholdConfigTd.Rows)
                {
                    // The type id is read as UInt16 and cast to ThresholdTypes. Any value without
                    // a case falls to default and is ignored. If two active rows share a type, the
                    // later row overwrites the labels written by the earlier one.
                    switch (((TableDefinitions.GenericThresholdTypesTd.ThresholdTypes)pThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTT_ID.Name].DBToUInt16()))
                    {
                        case TableDefinitions.GenericThresholdTypesTd.ThresholdTypes.SAMBalanceFlow:
                            ConfigureSubtitleBalanceFlow(pThresholdConfig, lCultInfo);
                            break;
                        case TableDefinitions.GenericThresholdTypesTd.ThresholdTypes.SAMM0Stock:
                            ConfigureSubtitleM0Balance(pThresholdConfig, lCultInfo);
                            break;
                        case TableDefinitions.GenericThresholdTypesTd.ThresholdTypes.SAMM1Stock:
                            ConfigureSubtitleM1Balance(pThresholdConfig, lCultInfo);
                            break;
                        case TableDefinitions.GenericThresholdTypesTd.ThresholdTypes.SAMM2Stock:
                            ConfigureSubtitleM2Balance(pThresholdConfig, lCultInfo);
                            break;
                        default: break;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the flow legend from one config row. Critical and Warning use their own column
        /// with a "-" sign and the "litSubtitleTo" text. Success reuses the warning column with a
        /// "+" sign and "litSubtitleHigherThan". With a warning value of 20 in en-US, Warning shows
        /// "- $20.00", "- 20" and "&lt;To&gt; 20%", while Success shows "+ $20.00", "+ 20" and
        /// "&lt;HigherThan&gt; 20%".
        /// </summary>
        private void ConfigureSubtitleBalanceFlow(DataRow lThresholdConfig, System.Globalization.CultureInfo pCultInfo)
        {
            lblFlowCriticalValue_V.InnerText = string.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());
            lblFlowCriticalValue_T.InnerText = string.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());
            // The percent text is built by plain concatenation of the value read as UInt16 and
            // "%", so pCultInfo does not affect it.
            lblFlowCriticalValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " + lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToUInt16() + "%";

            lblFlowWarningValue_V.InnerText = string.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblFlowWarningValue_T.InnerText = string.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblFlowWarningValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " + lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16() + "%";

            // Success has no threshold column of its own. It mirrors the warning value, so
            // changing the warning threshold moves the boundary of both rows.
            lblFlowSuccessValue_V.InnerText = string.Format(pCultInfo, "+ {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblFlowSuccessValue_T.InnerText = string.Format(pCultInfo, "+ {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblFlowSuccessValue_P.InnerText = GetLocalResourceObject("litSubtitleHigherThan").ToString() + " " + lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16() + "%";

            // Attributes.Add sets the tooltip on the legend container from the page's local
            // resources.
            divSubtitleBalanceFlow.Attributes.Add("title", GetLocalResourceObject("divSubtitleBalanceFlow.Title").ToString());
        }

        /// <summary>
        /// Same layout and rules as the flow legend, applied to the M0 labels with the M0 title
        /// key. These four fillers are kept line-for-line parallel, so a change to one usually has
        /// to be made in all four.
        /// </summary>
        private void ConfigureSubtitleM0Balance(DataRow lThresholdConfig, System.Globalization.CultureInfo pCultInfo)
        {
            lblM0BalanceCriticalValue_V.InnerText = string.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());
            lblM0BalanceCriticalValue_T.InnerText = string.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());
            lblM0BalanceCriticalValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " + lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToUInt16() + "%";

            lblM0BalanceWarningValue_V.InnerText = string.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblM0BalanceWarningValue_T.InnerText = string.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblM0BalanceWarningValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " + lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16() + "%";

            lblM0BalanceSuccessValue_V.InnerText = string.Format(pCultInfo, "+ {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblM0BalanceSuccessValue_T.InnerText = string.Format(pCultInfo, "+ {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblM0BalanceSuccessValue_P.InnerText = GetLocalResourceObject("litSubtitleHigherThan").ToString() + " " + lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16() + "%";

            divSubtitleM0Balance.Attributes.Add("title", GetLocalResourceObject("divSubtitleM0Balance.Title").ToString());
        }
        /// <summary>
        /// Same as the M0 filler but writes the M1 labels and the M1 title resource.
        /// </summary>
        private void ConfigureSubtitleM1Balance(DataRow lThresholdConfig, System.Globalization.CultureInfo pCultInfo)
        {
            lblM1BalanceCriticalValue_V.InnerText = string.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());
            lblM1BalanceCriticalValue_T.InnerText = string.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());
            lblM1BalanceCriticalValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " + lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToUInt16() + "%";

            lblM1BalanceWarningValue_V.InnerText = string.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblM1BalanceWarningValue_T.InnerText = string.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblM1BalanceWarningValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " + lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16() + "%";

            lblM1BalanceSuccessValue_V.InnerText = string.Format(pCultInfo, "+ {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblM1BalanceSuccessValue_T.InnerText = string.Format(pCultInfo, "+ {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblM1BalanceSuccessValue_P.InnerText = GetLocalResourceObject("litSubtitleHigherThan").ToString() + " " + lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16() + "%";

            divSubtitleM1Balance.Attributes.Add("title", GetLocalResourceObject("divSubtitleM1Balance.Title").ToString());
        }
        /// <summary>
        /// Same as the M0 filler but writes the M2 labels and the M2 title resource.
        /// </summary>
        private void ConfigureSubtitleM2Balance(DataRow lThresholdConfig, System.Globalization.CultureInfo pCultInfo)
        {
            lblM2BalanceCriticalValue_V.InnerText = string.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());
            lblM2BalanceCriticalValue_T.InnerText = string.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());
            lblM2BalanceCriticalValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " + lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToUInt16() + "%";

            lblM2BalanceWarningValue_V.InnerText = string.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblM2BalanceWarningValue_T.InnerText = string.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblM2BalanceWarningValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " + lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16() + "%";

            lblM2BalanceSuccessValue_V.InnerText = string.Format(pCultInfo, "+ {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblM2BalanceSuccessValue_T.InnerText = string.Format(pCultInfo, "+ {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            lblM2BalanceSuccessValue_P.InnerText = GetLocalResourceObject("litSubtitleHigherThan").ToString() + " " + lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16() + "%";

            divSubtitleM2Balance.Attributes.Add("title", GetLocalResourceObject("divSubtitleM2Balance.Title").ToString());
        }
        #endregion //Métodos da Interface

        #region Eventos da Paǵina

        /// <summary>
        /// There is no IsPostBack check, so the timer, legends and dynamic tabs are queried and
        /// rebuilt on every request, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.Interface_LoadPage();
        }

        #endregion
    }
}
