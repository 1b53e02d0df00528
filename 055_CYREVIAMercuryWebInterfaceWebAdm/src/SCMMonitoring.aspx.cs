/*
 * Builds the SCM monitoring page on every load from configuration read through the data-object
 * SCMMonitoring list calls over the local instance connection. The active threshold row of type 1
 * sets the client refresh interval, in milliseconds, in a hidden field. Every active threshold row
 * fills the critical, warning and success legend of its own panel. Every active credit series
 * becomes one tab link in ulTabs and one content div in divTabs. The steps run in sequence inside
 * a single try block, so an exception in one skips the rest and shows its message as an error
 * alert.
 */
using System;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    #region Using Directives
    using System.Data;
    using System.Globalization;
    using System.Web.UI.HtmlControls;

    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    #endregion

    /// <summary>
    /// Tela de monitoração SCM
    /// </summary>
    public partial class SCMMonitoring : BaseSeltefenPage
    {
        #region Properties
        /// <summary>
        /// Retorna o profile do usuário
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
        /// <summary>
        /// Retorna a ApplicationInstance para uso de propriedades salvas e compartilhadas
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }
        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the base page flags, then configures the timer, the subtitles, the tabs and the
        /// header, in that order. The master page is cast to BaseMaster only inside the catch, and
        /// only to raise the JavaScript error alert, so a failure in ConfigureTimer also leaves the
        /// subtitles, the tabs and the header unbuilt.
        /// </summary>
        private void Interface_LoadPage() {
            try {
                this.SCMMonitoring = true;
                this.HasJQueryAlert = true;
                this.HasGrid = true;

                this.ConfigureTimer();
                this.ConfigureSubtitles();
                this.LoadTabs();

                // Controles gerais da página
                this.LoadHeader();
            }
            catch (Exception ex) {
                ((Www.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(ex.Message, JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Lists the credit series and emits, for each row, an li holding an anchor into ulTabs
        /// plus a matching div into divTabs. An invalid result builds no tabs and sets no message,
        /// so the page renders with an empty tab strip. An empty table gives the same empty result.
        /// </summary>
        private void LoadTabs() {
            // Busca as contas de crédito cadastradas
            DataFieldCollection criteria = new DataFieldCollection();
            // Only series whose status column equals the text of RegStatus.Active are listed. The
            // rows arrive in the order the list call returns them, and that order becomes the tab
            // order.
            criteria.Add(TableDefinitions.CreditSeriesTd._CRS_STATUS, RegStatus.Active.ToString());
            OperationResult oCS = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.SCMMonitoring.ListCreditSeries(Www.LocalInstance.ConnectionInfo, criteria);
            if (oCS.IsValid) {
                DataTable dtCS = (DataTable)oCS.ReturnObject;

                HtmlGenericControl Li;
                HtmlGenericControl Link;
                HtmlGenericControl tabs;
                // The counter is 1-based and ties the three elements of one row together. For the
                // first row, href is "#tabs-1", the anchor id is "a-tab-1" and the div id is
                // "tabs-1". Its li scm_tab_index and its div tabIndex are both 0.
                int i = 1;
                foreach (DataRow drow in dtCS.Rows) {
                    // Cria o elemento <li>
                    Li = new HtmlGenericControl("li");
                    // Cria o elemento para os links de acesso ás tabs
                    Link = new HtmlGenericControl("a");
                    // Atribui a propriedade href ao controle
                    Link.Attributes.Add("href", "#tabs-" + i.ToString());
                    // The anchor id embeds the same 1-based counter as the div id, so "a-tab-3"
                    // always pairs with "tabs-3".
                    Link.Attributes.Add("id", "a-tab-" + i.ToString());
                    // The anchor's tabIndex keeps the 1-based value, while the li and the div
                    // below carry i - 1. The second tab therefore has anchor tabIndex 2, li
                    // scm_tab_index 1 and div tabIndex 1.
                    Link.Attributes.Add("tabIndex", i.ToString());
                    // The CRS_ID is copied onto the anchor, the li and the div, so each of the
                    // three elements carries the series id. The tab label comes from a local
                    // resource key built from CRS_CREDITTYPE. A credit type with no matching
                    // resource entry would fail on the ToString call and abort the page build in
                    // the catch.
                    Link.Attributes.Add("crs_id", drow["CRS_ID"].ToString());                    
                    // Atribui o texto ao link
                    Link.InnerText = GetLocalResourceObject("CreditSeriesType_" + drow["CRS_CREDITTYPE"].ToString()).ToString();

                    // Faz o link ao elemento li
                    Li.Attributes.Add("crs_id", drow["CRS_ID"].ToString());
                    // This zero-based index is the position of the li among the generated tabs. It
                    // matches the div's tabIndex for the same series.
                    Li.Attributes.Add("scm_tab_index", (i - 1).ToString());
                    // The anchor must be nested in the li before the li goes into ulTabs, so the
                    // link renders inside its list item.
                    Li.Controls.Add(Link);
                    // Adiciona no local correto
                    ulTabs.Controls.Add(Li);

                    // Cria o DIV correspondente aos tabs
                    tabs = new HtmlGenericControl("div");
                    // Define o ID do elemento
                    tabs.Attributes.Add("id", "tabs-" + i.ToString());
                    // The div gets the same crs_id as the li and the anchor of its row, so tab and
                    // content can be matched either by id suffix or by series id.
                    tabs.Attributes.Add("crs_id", drow["CRS_ID"].ToString());
                    tabs.Attributes.Add("tabIndex", (i - 1).ToString());
                    // Every content div gets the same fixed inline style: a 500px minimum height,
                    // scrolling overflow and top and left padding.
                    tabs.Attributes.Add("style", "min-height:500px;overflow:auto;padding-top:15px;padding-left:10px;");

                    // Acrescenta o DIV na página
                    divTabs.Controls.Add(tabs);
                    // The counter advances only after the li, the anchor and the div of the
                    // current row have all been added. All three elements of one row therefore
                    // share the same i.
                    ++i;
                }
            }
        }

        /// <summary>
        /// Reads the active threshold configuration of type 1 and stores its refresh time in
        /// hidTimerRefresh. If the call is invalid or returns no rows, the hidden field keeps
        /// whatever value the markup gave it.
        /// </summary>
        private void ConfigureTimer() {
            // Configura o timer de recarrega de página
            DataFieldCollection criteria = new DataFieldCollection();            
            // The filter selects threshold type id 1 only. The other types are handled in
            // ConfigureSubtitles, not here.
            criteria.Add(TableDefinitions.GenericThresholdConfigTd._GTT_ID, 1);
            criteria.Add(TableDefinitions.GenericThresholdConfigTd._GTC_STATUS, RegStatus.Active.ToString());
            OperationResult oTC = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.SCMMonitoring.ListThresholdConfig(Www.LocalInstance.ConnectionInfo, criteria);
            if (oTC.IsValid) {
                DataTable dtTC = (DataTable)oTC.ReturnObject;
                if (dtTC.Rows.Count > 0) {
                    // Only the first returned row is used, even if several match. The refresh time
                    // is multiplied by 1000 to give milliseconds, so a stored 30 becomes "30000".
                    // Convert.ToString formats that decimal with the thread's current culture.
                    hidTimerRefresh.Value = Convert.ToString(dtTC.Rows[0][TableDefinitions.GenericThresholdConfigTd._GTC_REFRESHTIME.Name].DBToDecimal() * 1000);
                }
            }
        }

        /// <summary>
        /// Loads every active threshold configuration and dispatches each row by its type id to the
        /// subtitle method for that panel. Type ids outside BalanceFlow, M0, M1 and M2 fall through
        /// the switch and are ignored. If two active rows share a type, the later row overwrites
        /// the labels written by the earlier one.
        /// </summary>
        private void ConfigureSubtitles() {
            // Busca as configurações de threshold
            DataFieldCollection criteria = new DataFieldCollection();
            criteria.Add(TableDefinitions.GenericThresholdConfigTd._GTC_STATUS, RegStatus.Active.ToString());
            OperationResult oTC = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.SCMMonitoring.ListThresholdConfig(Www.LocalInstance.ConnectionInfo, criteria);
            if (oTC.IsValid) {
                DataTable dtTC = (DataTable)oTC.ReturnObject;
                // The culture comes from the validated instance settings and is built once for all
                // rows. It decides currency symbol, separators and grouping in every legend. An
                // unknown culture name makes this constructor throw, which lands in the catch of
                // Interface_LoadPage.
                CultureInfo ci = new CultureInfo(Www.LocalInstance.ValidatedSettings.Culture);
                foreach (DataRow drow in dtTC.Rows) {
                    // The type column is read as UInt16 and cast to the enum. A numeric value with
                    // no named member is still a valid enum value; it simply matches no case.
                    switch ((TableDefinitions.GenericThresholdTypesTd.ThresholdTypes)(drow[TableDefinitions.GenericThresholdConfigTd._GTT_ID.Name].DBToUInt16())) {
                        case TableDefinitions.GenericThresholdTypesTd.ThresholdTypes.BalanceFlow:
                            this.ConfigureSubtitleBalanceFlow(drow, ci);
                            break;
                        case TableDefinitions.GenericThresholdTypesTd.ThresholdTypes.M0: 
                            this.ConfigureSubtitleM0Balance(drow, ci); 
                            break;
                        case TableDefinitions.GenericThresholdTypesTd.ThresholdTypes.M1:
                            this.ConfigureSubtitleM1Balance(drow, ci);
                            break;
                        case TableDefinitions.GenericThresholdTypesTd.ThresholdTypes.M2:
                            this.ConfigureSubtitleM2Balance(drow, ci);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Fills the balance-flow legend with three rows: critical, warning and success. Each row
        /// has a currency form (_V), a whole-number form (_T) and a percentage form (_P). All three
        /// forms come from the same threshold column, so a change to the column alters all three
        /// together.
        /// </summary>
        private void ConfigureSubtitleBalanceFlow(DataRow lThresholdConfig, CultureInfo pCultInfo) {

            #region Critical

            //Subtitle Values - Critical
            lblFlowCriticalValue_V.InnerText = String.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());
            // The N0 form drops decimals with grouping. In en-US culture, a critical value of
            // 1234.4 shows as "- $1,234.40" in the _V label above and "- 1,234" here.
            lblFlowCriticalValue_T.InnerText = String.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());

            //Subtitle Percentage - Critical
            lblFlowCriticalValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " +
                Convert.ToString(lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToUInt16()) + "%";
            #endregion

            #region Warning

            //Subtitle Values - Warning
            this.lblFlowWarningValue_V.InnerText = String.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            // The warning row repeats the critical pattern with the warning threshold column. It
            // keeps the "- " prefix and the litSubtitleTo text.
            this.lblFlowWarningValue_T.InnerText = String.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());

            //Subtitle Percentage - Warning
            lblFlowWarningValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " +
                Convert.ToString(lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16()) + "%";

            #endregion

            #region Success
            //Subtitle Values - Sucesso
            this.lblFlowSuccessValue_V.InnerText = String.Format(pCultInfo, "+ {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            // The success row has no column of its own and reuses the warning threshold. It swaps
            // the prefix to "+ " and uses the litSubtitleHigherThan text, so success starts where
            // warning ends. With a warning value of 500 in en-US, this label shows "+ 500".
            this.lblFlowSuccessValue_T.InnerText = String.Format(pCultInfo, "+ {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());

            //Subtitle Percentage - Sucesso
            lblFlowSuccessValue_P.InnerText = GetLocalResourceObject("litSubtitleHigherThan").ToString() + " " +
                Convert.ToString(lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16()) + "%";
            #endregion

            //Div Title
            divSubtitleBalanceFlow.Attributes.Add("title", GetLocalResourceObject("divSubtitleBalanceFlow.Title").ToString());
        }
        /// <summary>
        /// Writes the M0 legend with the same structure as BalanceFlow. Critical and warning rows
        /// use their own columns, and the success row reuses the warning value with "+ " and
        /// litSubtitleHigherThan. The panel's tooltip comes from the divSubtitleM0Balance.Title
        /// resource.
        /// </summary>
        private void ConfigureSubtitleM0Balance(DataRow lThresholdConfig, CultureInfo pCultInfo) {

            #region Critical

            //Subtitle Values - Critical
            lblM0BalanceCriticalValue_V.InnerText = String.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());
            lblM0BalanceCriticalValue_T.InnerText = String.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());

            //Subtitle Percentage - Critical
            lblM0BalanceCriticalValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " +
                Convert.ToString(lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToUInt16()) + "%";
            #endregion            

            #region Warning

            //Subtitle Values - Warning
            this.lblM0BalanceWarningValue_V.InnerText = String.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            this.lblM0BalanceWarningValue_T.InnerText = String.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());

            //Subtitle Percentage - Warning
            lblM0BalanceWarningValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " +
                Convert.ToString(lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16()) + "%";

            #endregion

            #region Success
            //Subtitle Values - Sucesso
            this.lblM0BalanceSuccessValue_V.InnerText = String.Format(pCultInfo, "+ {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            this.lblM0BalanceSuccessValue_T.InnerText = String.Format(pCultInfo, "+ {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());

            //Subtitle Percentage - Sucesso
            lblM0BalanceSuccessValue_P.InnerText = GetLocalResourceObject("litSubtitleHigherThan").ToString() + " " +
                Convert.ToString(lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16()) + "%";
            #endregion

            //Div Title
            divSubtitleM0Balance.Attributes.Add("title", this.GetLocalResourceObject("divSubtitleM0Balance.Title").ToString());            
        }
        /// <summary>
        /// Writes the M1 legend with the same column mapping as M0: success again mirrors the
        /// warning threshold. Only the target labels and the divSubtitleM1Balance.Title tooltip key
        /// differ.
        /// </summary>
        private void ConfigureSubtitleM1Balance(DataRow lThresholdConfig, CultureInfo pCultInfo) {

            #region Critical

            //Subtitle Values - Critical
            lblM1BalanceCriticalValue_V.InnerText = String.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());
            lblM1BalanceCriticalValue_T.InnerText = String.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());

            //Subtitle Percentage - Critical
            lblM1BalanceCriticalValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " +
                Convert.ToString(lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToUInt16()) + "%";
            #endregion

            #region Warning

            //Subtitle Values - Warning
            this.lblM1BalanceWarningValue_V.InnerText = String.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            this.lblM1BalanceWarningValue_T.InnerText = String.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());

            //Subtitle Percentage - Warning
            lblM1BalanceWarningValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " +
                Convert.ToString(lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16()) + "%";

            #endregion

            #region Success
            //Subtitle Values - Sucesso
            this.lblM1BalanceSuccessValue_V.InnerText = String.Format(pCultInfo, "+ {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            this.lblM1BalanceSuccessValue_T.InnerText = String.Format(pCultInfo, "+ {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());

            //Subtitle Percentage - Sucesso
            lblM1BalanceSuccessValue_P.InnerText = GetLocalResourceObject("litSubtitleHigherThan").ToString() + " " +
                Convert.ToString(lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16()) + "%";
            #endregion

            //Div Title
            divSubtitleM1Balance.Attributes.Add("title", this.GetLocalResourceObject("divSubtitleM1Balance.Title").ToString());
        }
        /// <summary>
        /// Writes the M2 legend with the same column mapping as M0 and M1, including success
        /// reusing the warning value. The tooltip comes from the divSubtitleM2Balance.Title
        /// resource.
        /// </summary>
        private void ConfigureSubtitleM2Balance(DataRow lThresholdConfig, CultureInfo pCultInfo) {

            #region Critical

            //Subtitle Values - Critical
            lblM2BalanceCriticalValue_V.InnerText = String.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());
            lblM2BalanceCriticalValue_T.InnerText = String.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToDecimal());

            //Subtitle Percentage - Critical
            lblM2BalanceCriticalValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " +
                Convert.ToString(lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_CRITICALTHRESHOLDVALUE.Name].DBToUInt16()) + "%";
            #endregion

            #region Warning

            //Subtitle Values - Warning
            this.lblM2BalanceWarningValue_V.InnerText = String.Format(pCultInfo, "- {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            this.lblM2BalanceWarningValue_T.InnerText = String.Format(pCultInfo, "- {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());

            //Subtitle Percentage - Warning
            lblM2BalanceWarningValue_P.InnerText = GetLocalResourceObject("litSubtitleTo").ToString() + " " +
                Convert.ToString(lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16()) + "%";

            #endregion

            #region Success
            //Subtitle Values - Sucesso
            this.lblM2BalanceSuccessValue_V.InnerText = String.Format(pCultInfo, "+ {0:c}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());
            this.lblM2BalanceSuccessValue_T.InnerText = String.Format(pCultInfo, "+ {0:N0}", lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToDecimal());

            //Subtitle Percentage - Sucesso
            lblM2BalanceSuccessValue_P.InnerText = GetLocalResourceObject("litSubtitleHigherThan").ToString() + " " +
                Convert.ToString(lThresholdConfig[TableDefinitions.GenericThresholdConfigTd._GTC_WARNINGTHRESHOLDVALUE.Name].DBToUInt16()) + "%";
            #endregion

            //Div Title
            divSubtitleM2Balance.Attributes.Add("title", this.GetLocalResourceObject("divSubtitleM2Balance.Title").ToString());
        }
        #endregion

        #region Events

        /// <summary>
        /// Evento de inicialização da tela de monitoração SCM
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e) {
            // Runs the full build on every request, postbacks included, because there is no
            // IsPostBack check. Dynamically created tab elements are not restored from view state,
            // so this rebuild is what keeps them on the page after a postback.
            this.Interface_LoadPage();
        }
        #endregion

    }
}
