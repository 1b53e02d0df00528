/*
 * Acts as an AJAX endpoint that answers with text fragments for a grid of application rows tied to
 * a profile, rather than with the full page. Page_Load copies query-string values into the
 * g-prefixed fields, binds the application drop-down, gives the row controls row-numbered IDs,
 * then dispatches on Function: 0 returns a blank row, 1 returns the cells of one filled row, 2
 * returns a filled row for each active profile link, and 3 marks a link inactive. The three Load*
 * helpers write into the same template controls and must run in their fixed order, because each
 * appends to the hidden value the one before it set. Every mode ends the response itself, and
 * failures are written as text starting with "ERROR: ".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmEodProfileForm_Async : BaseSeltefenPage
    {
        #region Properties

        /// <summary>
        /// Action selector from the Function parameter; -1 matches no case, so without the
        /// parameter the switch does nothing and the page renders normally.
        /// </summary>
        private int gFunction = -1;
        /// <summary>
        /// Client row number; while it stays at -1, ConfiguresObjects leaves the control IDs and
        /// handlers untouched.
        /// </summary>
        private decimal gRow = -1;
        /// <summary>
        /// Holds an "appId|issuerId" pair, the same form LoadTable builds for the drop-down values,
        /// for example "12|3".
        /// </summary>
        private String gAppIssId = String.Empty;
        /// <summary>
        /// Stays 0 when absent; any value not above 0 makes the loaders read application-level data
        /// instead of profile-level data.
        /// </summary>
        private decimal gProfileId;
        /// <summary>
        /// Id of the profile-application link; mode 3 only acts when it is above 0.
        /// </summary>
        private decimal gProfileXAppId;

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        #endregion

        #region Default Methods

        /// <summary>
        /// Does no postback handling; every request goes through Interface_LoadPage.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Reads only parameters that are present and non-empty, so missing ones keep the field
        /// defaults above.
        /// </summary>
        private void Interface_LoadPage()
        {
            if (!String.IsNullOrEmpty(Page.Request["Function"]))
            {
                gFunction = Page.Request["Function"].ToString().DBToUInt16();
            }
            if (!String.IsNullOrEmpty(Page.Request["Row"]))
            {
                gRow = Page.Request["Row"].ToString().DBToDecimal();
            }
            if (!String.IsNullOrEmpty(Page.Request["AppIss"]))
            {
                gAppIssId = Page.Request["AppIss"].ToString();
            }
            if (!String.IsNullOrEmpty(Page.Request["ProfileXApp"]))
            {
                gProfileXAppId = Page.Request["ProfileXApp"].ToString().DBToDecimal();
            }
            if (!String.IsNullOrEmpty(Page.Request["Profile"]))
            {
                gProfileId = Page.Request["Profile"].ToString().DBToDecimal();
            }
            // Bound before any mode runs because every rendered row contains the drop-down; if
            // binding fails the response is ended here and no mode runs.
            LoadComboApplication();
            // Renames controls for the requested row first; LoadTable renames them again for each
            // row it renders.
            ConfiguresObjects(gRow);
            switch (gFunction)
            {
                case 0:
                    LoadNewRow();
                    break;
                case 1:
                    LoadValuesRow();
                    break;
                case 2:
                    LoadTable();
                    break;
                case 3:
                    InactiveProfileXApplication();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sends back the whole template row, including its tr tag, with nothing selected, for the
        /// client to add as a new row.
        /// </summary>
        private void LoadNewRow()
        {
            try
            {
                Page.Response.Clear();
                // "-1" in both hidden fields marks the row as having no saved link and no loaded
                // rules.
                hidIdAppXValid.Value = "-1";
                hidIdProfileXApp.Value = "-1";
                // The rule and validator icons open detail pages for an existing row, so they are
                // hidden on a blank one.
                imgFareRule.Visible = false;
                imgIntegrationRule.Visible = false;
                imgValAction.Visible = false;
                imgValCondic.Visible = false;
                // Renders the server control into an in-memory string so only this markup is
                // written to the cleared response.
                System.Text.StringBuilder lStrBuiBuilder = new System.Text.StringBuilder();
                System.IO.StringWriter lStrWriter = new System.IO.StringWriter(lStrBuiBuilder);
                HtmlTextWriter lTxWriter = new HtmlTextWriter(lStrWriter);
                trTemplate.RenderControl(lTxWriter);
                Page.Response.Write(lStrBuiBuilder.ToString());
            }
            catch (Exception ex)
            {
                Page.Response.Write("ERROR: " + ex.Message);
                Page.Response.End();
            }
            // Response.End stops the page so the normal page markup is not appended after the
            // fragment.
            Page.Response.End();
        }

        /// <summary>
        /// Returns the cells of a single row filled for the application chosen on the client, with
        /// the tr tags stripped out.
        /// </summary>
        private void LoadValuesRow()
        {
            DataFieldCollection lDFCFilters = new DataFieldCollection();
            OperationResult lOpeResult = new OperationResult();
            try
            {
                Page.Response.Clear();
                // The pair needs at least two parts; for "12|3" the application id is 12 and the
                // issuer id is 3. Anything else falls through to a row with hidden icons.
                if (!String.IsNullOrEmpty(gAppIssId) && (gAppIssId.Split('|').Length > 1))
                {
                    // Conditions run first because they overwrite the hidden value that actions
                    // and rules then append to; each later loader runs only if the previous one
                    // succeeded.
                    lOpeResult = LoadValidatorConditions(gProfileId, gAppIssId.Split('|')[0].DBToDecimal(), gAppIssId.Split('|')[1].DBToDecimal());
                    if (lOpeResult.IsValid)
                    {
                        lOpeResult = LoadValidatorActions(gProfileId, gAppIssId.Split('|')[0].DBToDecimal(), gAppIssId.Split('|')[1].DBToDecimal());
                    }
                    if (lOpeResult.IsValid)
                    {
                        lOpeResult = LoadGeneralRules(gProfileId, gAppIssId.Split('|')[0].DBToDecimal(), gAppIssId.Split('|')[1].DBToDecimal());
                    }
                    if (lOpeResult.IsValid)
                    {
                        // Selects the chosen pair in the drop-down and stores the link id so the
                        // rendered cells reflect this row.
                        ddlApp.Value = gAppIssId;
                        hidIdProfileXApp.Value = gProfileXAppId.ToString();
                    }
                }
                else
                {
                    imgFareRule.Visible = false;
                    imgIntegrationRule.Visible = false;
                    imgValAction.Visible = false;
                    imgValCondic.Visible = false;
                }
                if (lOpeResult.IsValid)
                {
                    System.Text.StringBuilder lStrBuiBuilder = new System.Text.StringBuilder();
                    System.IO.StringWriter lStrWriter = new System.IO.StringWriter(lStrBuiBuilder);
                    HtmlTextWriter lTxWriter = new HtmlTextWriter(lStrWriter);
                    trTemplate.RenderControl(lTxWriter);
                    // The search string must match the rendered opening tag exactly, including the
                    // renamed id and the GridLinha class, otherwise the tag stays in the output.
                    // For gRow 3 it removes <tr id="trTemplate3" class="GridLinha">.
                    lStrBuiBuilder.Replace("<tr id=\"trTemplate" + gRow + "\" class=\"GridLinha\">", String.Empty);
                    // Removes every closing tr, leaving only the cell markup for the client to
                    // place inside its existing row.
                    lStrBuiBuilder.Replace("</tr>", String.Empty);
                    Page.Response.Write(lStrBuiBuilder.ToString());
                }
                else
                {
                    Page.Response.Write("ERROR: " + lOpeResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                Page.Response.Write("ERROR: " + ex.Message);
                Page.Response.End();
            }
            Page.Response.End();
        }

        /// <summary>
        /// Builds the complete set of rows for a profile in one response by rendering the same
        /// template controls again for each link.
        /// </summary>
        private void LoadTable()
        {
            DataFieldCollection lDFCFilters = new DataFieldCollection();
            OperationResult lOpeResult = new OperationResult();
            DataTable ldtbList = new DataTable();
            String lStrTable = String.Empty;
            // Row counter starting at 1, so two links produce rows with IDs trTemplate1 and
            // trTemplate2.
            decimal lDecRow = 1;
            try
            {
                Page.Response.Clear();
                // Only a saved profile has links to list; a profile id of 0 or less gets one blank
                // template row instead.
                if (gProfileId > 0)
                {
                    lDFCFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRF_ID, gProfileId);
                    // Only active links ("A") are listed, so links inactivated by mode 3 no longer
                    // appear.
                    lDFCFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_STATUS, "A");
                    lOpeResult = WebAdminExternalInterfaces.EodProfilesXApplications.List(LocalInstance.ConnectionInfo, lDFCFilters);
                    if (lOpeResult.IsValid)
                    {
                        ldtbList = (DataTable)lOpeResult.ReturnObject;
                        // The same controls are reused on each pass, so values set for one row can
                        // carry into the next unless they are overwritten.
                        foreach (var itmProfXApp in ldtbList.Select())
                        {
                            // lOpeResult is replaced on each call, so the check after the loop
                            // sees only the result of the last call made.
                            lOpeResult = LoadValidatorConditions(gProfileId, itmProfXApp[TableDefinitions.EodProfilesXApplicationsTd._APP_ID.Name].DBToDecimal(), itmProfXApp[TableDefinitions.EodProfilesXApplicationsTd._ISS_ID.Name].DBToDecimal());
                            if (lOpeResult.IsValid)
                            {
                                lOpeResult = LoadValidatorActions(gProfileId, itmProfXApp[TableDefinitions.EodProfilesXApplicationsTd._APP_ID.Name].DBToDecimal(), itmProfXApp[TableDefinitions.EodProfilesXApplicationsTd._ISS_ID.Name].DBToDecimal());
                            }
                            if (lOpeResult.IsValid)
                            {
                                lOpeResult = LoadGeneralRules(gProfileId, itmProfXApp[TableDefinitions.EodProfilesXApplicationsTd._APP_ID.Name].DBToDecimal(), itmProfXApp[TableDefinitions.EodProfilesXApplicationsTd._ISS_ID.Name].DBToDecimal());
                            }
                            if (lOpeResult.IsValid)
                            {
                                // Rebuilds the "appId|issuerId" form used as the drop-down value
                                // so the saved application shows as selected.
                                ddlApp.Value = itmProfXApp[TableDefinitions.EodProfilesXApplicationsTd._APP_ID.Name].ToString() + "|" + itmProfXApp[TableDefinitions.EodProfilesXApplicationsTd._ISS_ID.Name].ToString();
                                hidIdProfileXApp.Value = itmProfXApp[TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_ID.Name].ToString();
                            }
                            // Renames the controls and rewires their client handlers to the
                            // current row number before rendering.
                            ConfiguresObjects(lDecRow);
                            System.Text.StringBuilder lStrBuiBuilder = new System.Text.StringBuilder();
                            System.IO.StringWriter lStrWriter = new System.IO.StringWriter(lStrBuiBuilder);
                            HtmlTextWriter lTxWriter = new HtmlTextWriter(lStrWriter);
                            trTemplate.RenderControl(lTxWriter);
                            // Unlike mode 1, the full tr markup is kept so each row stands on its
                            // own in the concatenated output.
                            lStrTable += lStrBuiBuilder.ToString();
                            lDecRow++;
                        }
                    }
                }
                else
                {
                    imgFareRule.Visible = false;
                    imgIntegrationRule.Visible = false;
                    imgValAction.Visible = false;
                    imgValCondic.Visible = false;
                    System.Text.StringBuilder lStrBuiBuilder = new System.Text.StringBuilder();
                    System.IO.StringWriter lStrWriter = new System.IO.StringWriter(lStrBuiBuilder);
                    HtmlTextWriter lTxWriter = new HtmlTextWriter(lStrWriter);
                    trTemplate.RenderControl(lTxWriter);
                    // Here ConfiguresObjects is not called again, so the row keeps the IDs set
                    // from gRow in Interface_LoadPage.
                    lStrTable = lStrBuiBuilder.ToString();
                }
                if (lOpeResult.IsValid)
                {
                    Page.Response.Write(lStrTable);
                }
                else
                {
                    Page.Response.Write("ERROR: " + lOpeResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                Page.Response.Write("ERROR: " + ex.Message);
                Page.Response.End();
            }
            Page.Response.End();
        }

        /// <summary>
        /// Fills the application drop-down with every application and issuer pair, adding a leading
        /// "select" entry.
        /// </summary>
        private void LoadComboApplication()
        {
            OperationResult lOpeResult = new OperationResult();
            DataTable lDtbList = new DataTable();
            try
            {
                lOpeResult = WebAdminExternalInterfaces.EodProfiles.ListApplications(LocalInstance.ConnectionInfo);
                if (lOpeResult.IsValid)
                {
                    lDtbList = (DataTable)lOpeResult.ReturnObject;
                    DataRow newRow = lDtbList.NewRow();
                    // The placeholder uses value "-1", the same value LoadNewRow's selection and
                    // the client treat as "no application".
                    newRow["ID_APP_ISS"] = "-1";
                    // The placeholder text comes from the page's local resources, so it follows
                    // the request culture.
                    newRow["DS_APP_ISS"] = GetLocalResourceObject("SelectItemDropDownList").ToString();
                    // Inserted at index 0 so the placeholder is the first option.
                    lDtbList.Rows.InsertAt(newRow, 0);
                    this.ddlApp.DataValueField = "ID_APP_ISS";
                    this.ddlApp.DataTextField = "DS_APP_ISS";
                    this.ddlApp.DataSource = lDtbList;
                    this.ddlApp.DataBind();
                    // Starts with the placeholder selected; LoadValuesRow and LoadTable change the
                    // selection later when a row has data.
                    this.ddlApp.Value = "-1";
                }
                else
                {
                    Page.Response.Write("ERROR: " + lOpeResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                Page.Response.Write("ERROR: " + ex.Message);
                Page.Response.End();
            }
            // Ends the response only on failure, so a successful bind lets the chosen mode
            // continue.
            if (!lOpeResult.IsValid)
            {
                Page.Response.End();
            }
        }

        /// <summary>
        /// Gives the template controls unique row-suffixed IDs and wires their client events to
        /// that row, so several rendered rows can live on one client page. Values of 0 or less
        /// leave the controls unchanged.
        /// </summary>
        private void ConfiguresObjects(decimal pRow)
        {
            try
            {
                if (pRow > 0)
                {
                    // For pRow 2 this gives IDs such as trTemplate2, ddlApp2 and
                    // hidIdProfileXApp2.
                    trTemplate.ID = "trTemplate" + pRow.ToString();
                    ddlApp.ID = "ddlApp" + pRow.ToString();
                    lblValCondic.ID = "lblValCondic" + pRow.ToString();
                    imgValCondic.ID = "imgValCondic" + pRow.ToString();
                    lblValAction.ID = "lblValAction" + pRow.ToString();
                    imgValAction.ID = "imgValAction" + pRow.ToString();
                    lblFareRule.ID = "lblFareRule" + pRow.ToString();
                    imgFareRule.ID = "imgFareRule" + pRow.ToString();
                    lblIntegrationRule.ID = "lblIntegrationRule" + pRow.ToString();
                    imgIntegrationRule.ID = "imgIntegrationRule" + pRow.ToString();
                    hidIdAppXValid.ID = "hidIdAppXValid" + pRow.ToString();
                    hidIdProfileXApp.ID = "hidIdProfileXApp" + pRow.ToString();
                    imgFareRule.Src = "~/Images/relat_b.gif";
                    // The fare and integration icons both call OpenPageRule with the row number;
                    // the validator icons call their own pages.
                    imgFareRule.Attributes.Add("onclick", "OpenPageRule(" + pRow + ")");
                    imgFareRule.Style.Add("cursor", "pointer");
                    imgIntegrationRule.Src = "~/Images/relat_b.gif";
                    imgIntegrationRule.Attributes.Add("onclick", "OpenPageRule(" + pRow + ")");
                    imgIntegrationRule.Style.Add("cursor", "pointer");
                    imgValAction.Src = "~/Images/relat_b.gif";
                    imgValAction.Attributes.Add("onclick", "OpenPageValidAction(" + pRow + ")");
                    imgValAction.Style.Add("cursor", "pointer");
                    imgValCondic.Src = "~/Images/relat_b.gif";
                    imgValCondic.Attributes.Add("onclick", "OpenPageValidCond(" + pRow + ")");
                    imgValCondic.Style.Add("cursor", "pointer");
                    // Lets the client reload the row's cells when the application changes, which
                    // arrives here as mode 1.
                    ddlApp.Attributes.Add("onchange", "SelctedApplication(" + pRow + ")");
                }
            }
            catch (Exception ex)
            {
                Page.Response.Write("ERROR: " + ex.Message);
                Page.Response.End();
            }
        }

        /// <summary>
        /// Lists active validator conditions either for the profile's active link (profile id above
        /// 0) or for the application's defaults, shows their descriptions in the label, and puts
        /// their ids into the hidden field. Errors are stored in the returned result rather than
        /// thrown.
        /// </summary>
        private OperationResult LoadValidatorConditions(decimal pProfileId, decimal pAppId, decimal pIssId)
        {
            OperationResult lOpeResult = new OperationResult();
            DataFieldCollection lDFCFilters = new DataFieldCollection();
            DataTable lDatVC = new DataTable();
            String lValueDesc = String.Empty;
            String lValueId = String.Empty;
            // Both separators start null, which C# joins as empty text, so the first item gets no
            // prefix.
            String[] lSeparador = new String[2];
            try
            {
                if (pProfileId > 0)
                {
                    lDFCFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRF_ID, gProfileId);
                    lDFCFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._APP_ID, pAppId);
                    lDFCFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._ISS_ID, pIssId);
                    lDFCFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_STATUS, "A");
                    lDFCFilters.Add(TableDefinitions.ValidatorConditionsTd._VC_STATUS, "A");
                    lOpeResult = WebAdminExternalInterfaces.EodProfilesXAppsXValCond.List(LocalInstance.ConnectionInfo, lDFCFilters);
                    if (lOpeResult.IsValid)
                    {
                        lDatVC = (DataTable)lOpeResult.ReturnObject;
                    }
                }
                else
                {
                    lDFCFilters.Add(TableDefinitions.AppsXValidatorConditionsTd._APP_ID, pAppId);
                    lDFCFilters.Add(TableDefinitions.AppsXValidatorConditionsTd._ISS_ID, pIssId);
                    lDFCFilters.Add(TableDefinitions.ValidatorConditionsTd._VC_STATUS, "A");
                    lOpeResult = WebAdminExternalInterfaces.AppsXValidatorConditions.List(LocalInstance.ConnectionInfo, lDFCFilters);
                    if (lOpeResult.IsValid)
                    {
                        lDatVC = (DataTable)lOpeResult.ReturnObject;
                    }
                }
                // If the list call failed the table stays empty, the label is cleared, and the
                // invalid result goes back to the caller.
                foreach (DataRow lDatRow in lDatVC.Select())
                {
                    // Rows (5,"X") and (7,"Y") give the description "-X<br/>-Y" and the ids "5;7".
                    lValueDesc = lValueDesc + lSeparador[0] + "-" + lDatRow[TableDefinitions.ValidatorConditionsTd._VC_DESC.Name].ToString();
                    lValueId = lValueId + lSeparador[1] + lDatRow[TableDefinitions.ValidatorConditionsTd._VC_ID.Name].ToString();
                    lSeparador[0] = "<br/>";
                    lSeparador[1] = ";";
                }
                lblValCondic.InnerHtml = lValueDesc;
                // Overwrites the hidden value, starting the segment chain that the actions and
                // rules loaders extend.
                hidIdAppXValid.Value = lValueId;
            }
            catch (Exception ex)
            {
                lOpeResult.OperationException = new SerializableException(ex);
            }
            return lOpeResult;
        }

        /// <summary>
        /// Same pattern as LoadValidatorConditions, but for validator actions, read from the
        /// profile link or from the application.
        /// </summary>
        private OperationResult LoadValidatorActions(decimal pProfileId, decimal pAppId, decimal pIssId)
        {
            OperationResult lOpeResult = new OperationResult();
            DataFieldCollection lDFCFilters = new DataFieldCollection();
            DataTable lDatVA = new DataTable();
            String lValueDesc = String.Empty;
            String lValueId = String.Empty;
            String[] lSeparador = new String[2];
            try
            {
                if (pProfileId > 0)
                {
                    lDFCFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRF_ID, gProfileId);
                    lDFCFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._APP_ID, pAppId);
                    lDFCFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._ISS_ID, pIssId);
                    lDFCFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_STATUS, "A");
                    lDFCFilters.Add(TableDefinitions.ValidatorActionsTd._VA_STATUS, "A");
                    lOpeResult = WebAdminExternalInterfaces.EodProfilesXAppsXValAct.List(LocalInstance.ConnectionInfo, lDFCFilters);
                    if (lOpeResult.IsValid)
                    {
                        lDatVA = (DataTable)lOpeResult.ReturnObject;
                    }
                }
                else
                {
                    lDFCFilters.Add(TableDefinitions.AppsXValidatorActionsTd._APP_ID, pAppId);
                    lDFCFilters.Add(TableDefinitions.AppsXValidatorActionsTd._ISS_ID, pIssId);
                    lDFCFilters.Add(TableDefinitions.ValidatorActionsTd._VA_STATUS, "A");
                    lOpeResult = WebAdminExternalInterfaces.AppsXValidatorActions.List(LocalInstance.ConnectionInfo, lDFCFilters);
                    if (lOpeResult.IsValid)
                    {
                        lDatVA = (DataTable)lOpeResult.ReturnObject;
                    }
                }
                // Descriptions are joined with "<br/>" and each gets a leading "-"; ids are joined
                // with ";".
                foreach (DataRow lDatRow in lDatVA.Select())
                {
                    lValueDesc = lValueDesc + lSeparador[0] + "-" + lDatRow[TableDefinitions.ValidatorActionsTd._VA_DESC.Name].ToString();
                    lValueId = lValueId + lSeparador[1] + lDatRow[TableDefinitions.ValidatorActionsTd._VA_ID.Name].ToString();
                    lSeparador[0] = "<br/>";
                    lSeparador[1] = ";";
                }
                lblValAction.InnerHtml = lValueDesc;
                // Appends a second segment, so conditions "5;7" and actions "2" give "5;7|2"; this
                // relies on the conditions loader having run first.
                hidIdAppXValid.Value = hidIdAppXValid.Value + "|" + lValueId;
            }
            catch (Exception ex)
            {
                lOpeResult.OperationException = new SerializableException(ex);
            }
            return lOpeResult;
        }

        /// <summary>
        /// Reads the stored general rule and grace period, from the profile link when a profile is
        /// given or else from the application, and shows them as fare and integration rule texts.
        /// </summary>
        private OperationResult LoadGeneralRules(decimal pProfileId, decimal pAppId, decimal pIssId)
        {
            OperationResult lOpeResult = new OperationResult();
            DataFieldCollection lDFCFilters = new DataFieldCollection();
            DataTable lDatApp = new DataTable();
            // -1 is kept when no row is found, and is still written into the hidden value.
            decimal lDecFaGen = -1;
            decimal lDecInGen = -1;
            String lDesc = String.Empty;
            String lDescFare = String.Empty;
            String lDescInte = String.Empty;
            try
            {
                if (pProfileId > 0)
                {
                    lDFCFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRF_ID, gProfileId);
                    lDFCFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._APP_ID, pAppId);
                    lDFCFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._ISS_ID, pIssId);
                    lDFCFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_STATUS, "A");
                    // These hold column names, not values, so the same lookup code below works for
                    // both tables.
                    lDescFare = TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_FARERULE.Name;
                    lDescInte = TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_FAREGRACEPERIOD.Name;
                    lOpeResult = WebAdminExternalInterfaces.EodProfilesXApplications.List(LocalInstance.ConnectionInfo, lDFCFilters);
                    if (lOpeResult.IsValid)
                    {
                        lDatApp = (DataTable)lOpeResult.ReturnObject;
                    }
                }
                else
                {
                    lDFCFilters.Add(TableDefinitions.ApplicationTd._APP_ID, pAppId);
                    lDFCFilters.Add(TableDefinitions.ApplicationTd._ISS_ID, pIssId);
                    lDFCFilters.Add(TableDefinitions.ApplicationTd._APP_STATUS, "A");
                    lDescFare = TableDefinitions.ApplicationTd._APP_FARERULE.Name;
                    lDescInte = TableDefinitions.ApplicationTd._APP_FAREGRACEPERIOD.Name;
                    lOpeResult = WebAdminExternalInterfaces.EodProfiles.ListApplications(LocalInstance.ConnectionInfo, lDFCFilters);
                    if (lOpeResult.IsValid)
                    {
                        lDatApp = (DataTable)lOpeResult.ReturnObject;
                    }
                }
                // Only the first returned row is used.
                if (lDatApp.Rows.Count > 0)
                {
                    // Splits the one stored rule value into two parts: the first out value is the
                    // integration rule and the second is the fare rule.
                    WebAdminExternalInterfaces.EodProfiles.ConvertGeneralRuleToTypeRule(lDatApp.Rows[0][lDescFare].DBToDecimal(), out lDecInGen, out lDecFaGen);
                    lDesc = lDatApp.Rows[0][lDescInte].ToString();
                    // The resource key is built from the part value, for example fare part 2 gives
                    // "DS_GENERAL_RULE_2", and the grace period is placed into its {0} slot.
                    lblIntegrationRule.InnerHtml = String.Format(GetLocalResourceObject("DS_GENERAL_RULE_" + lDecInGen.ToString()).ToString(), lDesc);
                    lblFareRule.InnerHtml = String.Format(GetLocalResourceObject("DS_GENERAL_RULE_" + lDecFaGen.ToString()).ToString(), lDesc);
                }
                // Completes the hidden value as conditions|actions|fare|integration|grace period;
                // with no row found the last three segments are -1, -1 and empty.
                hidIdAppXValid.Value = hidIdAppXValid.Value + "|" + lDecFaGen + "|" + lDecInGen + "|" + lDesc;
            }
            catch (Exception ex)
            {
                lOpeResult.OperationException = new SerializableException(ex);
            }
            return lOpeResult;
        }

        /// <summary>
        /// Marks one profile-application link as inactive ('I') and answers with plain "OK" or an
        /// error text.
        /// </summary>
        private void InactiveProfileXApplication()
        {
            DataFieldCollection lDfcFilters = new DataFieldCollection();
            OperationResult lOpeResult = new OperationResult();
            try
            {
                // With no positive link id nothing is saved and the response ends empty.
                if (gProfileXAppId > 0)
                {
                    lDfcFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_ID, gProfileXAppId);
                    lDfcFilters.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_STATUS, 'I');
                    // Only the id and the new status are passed, so Save is given just these two
                    // fields for the link.
                    lOpeResult = WebAdminExternalInterfaces.EodProfilesXApplications.Save(LocalInstance.ConnectionInfo, lDfcFilters);
                    if (lOpeResult.IsValid)
                    {
                        Page.Response.Write("OK");
                    }
                    else
                    {
                        Page.Response.Write("ERROR: " + lOpeResult.GetErrorMessages());
                    }
                }
            }
            catch (Exception ex)
            {
                Page.Response.Write("ERROR: " + ex.Message);
                Page.Response.End();
            }
            Page.Response.End();
        }

        #endregion
    }
}
