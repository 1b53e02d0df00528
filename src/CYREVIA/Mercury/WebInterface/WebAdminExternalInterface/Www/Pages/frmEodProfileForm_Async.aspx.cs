/*
 * Answers asynchronous requests from a profile editing screen by rendering or updating rows of a
 * profile-to-application grid and writing raw HTML or text to the response. Page_Load hands off to
 * Interface_LoadPage, which reads request values into the private fields, binds the application
 * drop-down, renames the row template's controls for the requested row, and then dispatches on the
 * Function value. The condition, action and general-rule loaders must run in that order, because
 * each one adds its part to the same hidden field. Each dispatched method ends the response
 * itself, and failures come back as text starting with "ERROR: ".
 */
#region Using Directives

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

#endregion Using Directives

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Session state is available to these requests through IRequiresSessionState. The controls
    /// below form a single grid-row template that is reconfigured and rendered once per returned
    /// row, rather than a full page.
    /// </summary>
    public class frmEodProfileForm_Async : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        #region Controls

        /// <summary>
        /// Holds the profile-application link id for the row. LoadNewRow sets it to "-1", and the
        /// value loaders set it to the id from the request or from the data row.
        /// </summary>
        protected HtmlInputHidden hidIdProfileXApp;
        /// <summary>
        /// Built up across the three loaders. Condition ids are joined by ';', then come '|' and
        /// the action ids, then '|' typeRule '|' rule '|' grace. For example, conditions 3 and 7,
        /// action 12, typeRule 2, rule 1 and grace 30 give "3;7|12|2|1|30".
        /// </summary>
        protected HtmlInputHidden hidIdAppXValid;
        /// <summary>
        /// Option values have the form "appId|issId", plus a "-1" placeholder option that
        /// LoadComboApplication inserts first.
        /// </summary>
        protected HtmlSelect ddlApp;
        /// <summary>
        /// Each label/image pair shows a text summary, and its image opens a popup through the
        /// client script that ConfiguresObjects attaches.
        /// </summary>
        protected HtmlGenericControl lblValCondic;
        protected HtmlImage imgValCondic;
        protected HtmlGenericControl lblValAction;
        protected HtmlImage imgValAction;
        protected HtmlGenericControl lblFareRule;
        protected HtmlImage imgFareRule;
        protected HtmlGenericControl lblIntegrationRule;
        protected HtmlImage imgIntegrationRule;
        /// <summary>
        /// The row that is rendered to a string and written out. The response carries only this
        /// row's markup, not the whole form.
        /// </summary>
        protected HtmlTableRow trTemplate;
        protected HtmlTable tblTemplate;
        protected HtmlGenericControl RowTemplate;
        protected HtmlForm form1;

        #endregion

        #region Private Vars

        /// <summary>
        /// Stays -1 when Function is absent, so no case in the dispatch matches.
        /// </summary>
        private int gFunction = -1;
        /// <summary>
        /// Stays -1 when Row is absent, so ConfiguresObjects leaves the markup IDs unchanged.
        /// </summary>
        private decimal gRow = -1;
        /// <summary>
        /// Expected in the form "appId|issId", the same format as the drop-down values.
        /// </summary>
        private string gAppIssId = string.Empty;
        /// <summary>
        /// Zero (the default) makes the loaders read an application's default conditions, actions
        /// and rules instead of profile-specific rows.
        /// </summary>
        private decimal gProfileId = 0;
        /// <summary>
        /// Zero (the default) makes InactiveProfileXApplication do nothing.
        /// </summary>
        private decimal gProfileXAppId = 0;

        #endregion

        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
        protected System.Web.HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

        #region Page Events

        /// <summary>
        /// The page's only entry point; all of the work happens in Interface_LoadPage.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #endregion

        #region Methods

        #region Basic Methods

        /// <summary>
        /// Each request value overrides its field only when present and non-empty. Page.Request
        /// looks the name up across the query string, form, cookies and server variables.
        /// </summary>
        private void Interface_LoadPage()
        {
            if (!string.IsNullOrEmpty(Page.Request["Function"])) gFunction = Page.Request["Function"].DBToUInt16();
            if (!string.IsNullOrEmpty(Page.Request["Row"])) gRow = Page.Request["Row"].DBToDecimal();
            if (!string.IsNullOrEmpty(Page.Request["AppIss"])) gAppIssId = Page.Request["AppIss"];
            if (!string.IsNullOrEmpty(Page.Request["ProfileXApp"])) gProfileXAppId = Page.Request["ProfileXApp"].DBToDecimal();
            if (!string.IsNullOrEmpty(Page.Request["Profile"])) gProfileId = Page.Request["Profile"].DBToDecimal();

            // The drop-down has to be bound before any loader sets ddlApp.Value. When the listing
            // fails, this call ends the response, so no dispatched method runs.
            LoadComboApplication();
            // Applies the request's row number once. LoadTable calls ConfiguresObjects again for
            // each row it renders.
            ConfiguresObjects(gRow);

            // For a value that matches no case, nothing is dispatched and this method does not end
            // the response.
            switch (gFunction)
            {
                case (int)ProfileXApp_Methods.LoadNewRow: LoadNewRow(); break; //-----------Metodo ObterNovoRegistro
                case (int)ProfileXApp_Methods.LoadValuesRow: LoadValuesRow(); break; //------Metodo ObterValoresDoRegistro
                case (int)ProfileXApp_Methods.RenderTable: LoadTable(); break; //------Metodo ObterTabelaRegulas
                case (int)ProfileXApp_Methods.InactiveProfileXApp: InactiveProfileXApplication(); break; //------Metodo InativarRegistroPerfXApp
            }
        }

        #endregion

        #region Interface Methods

        /// <summary>
        /// Returns an empty row for the client to append. The hidden ids are "-1", the four icons
        /// are hidden, and the drop-down is left on the "-1" placeholder that LoadComboApplication
        /// selected.
        /// </summary>
        private void LoadNewRow()
        {
            try
            {
                Page.Response.Clear();

                hidIdAppXValid.Value = "-1";
                hidIdProfileXApp.Value = "-1";
                imgFareRule.Visible = false;
                imgIntegrationRule.Visible = false;
                imgValAction.Visible = false;
                imgValCondic.Visible = false;

                StringBuilder strBuilder = new StringBuilder();
                StringWriter stringWrite = new StringWriter(strBuilder);
                HtmlTextWriter htmWrite = new HtmlTextWriter(stringWrite);
                // Rendering into a StringBuilder, rather than into the page, lets the row markup
                // be written to the response by itself.
                trTemplate.RenderControl(htmWrite);

                Page.Response.Write(strBuilder.ToString());
            }
            catch (Exception ex)
            {
                Page.Response.Write("ERROR: " + ex.Message);
                Page.Response.End();
            }

            Page.Response.End();
        }
        /// <summary>
        /// Fills one existing row for the application in gAppIssId and returns only the row's inner
        /// cells, so the client can replace the contents of a row it already shows.
        /// </summary>
        private void LoadValuesRow()
        {
            DataFieldCollection dfWhere = new DataFieldCollection();
            OperationResult OpResult = new OperationResult();

            try
            {
                Page.Response.Clear();

                // Needs at least two '|' parts. For "5|2", app 5 and issuer 2 are passed to each
                // loader. Without them, the icons are hidden and the cells render blank.
                if (!string.IsNullOrEmpty(gAppIssId) && gAppIssId.Split('|').Length > 1)
                {
                    //Carregando condições validadoras
                    OpResult = LoadValidatorConditions(gProfileId, gAppIssId.Split('|')[0].DBToDecimal(), gAppIssId.Split('|')[1].DBToDecimal());
                    // Each later loader runs only after the previous one succeeded. The order also
                    // matters because the actions and rules append to the hidden value that the
                    // conditions loader starts.
                    if (OpResult.IsValid)
                    {
                        //Carregando ações validadoras
                        OpResult = LoadValidatorActions(gProfileId, gAppIssId.Split('|')[0].DBToDecimal(), gAppIssId.Split('|')[1].DBToDecimal());
                    }

                    //Carregando as regras gerais
                    if (OpResult.IsValid)
                    {
                        OpResult = LoadGeneralRules(gProfileId, gAppIssId.Split('|')[0].DBToDecimal(), gAppIssId.Split('|')[1].DBToDecimal());
                    }

                    if (OpResult.IsValid)
                    {
                        // The selection is made after binding, so the drop-down shows the row's
                        // application. The link id comes from the request.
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

                if (OpResult.IsValid)
                {
                    StringBuilder strBuilder = new StringBuilder();
                    StringWriter stringWrite = new StringWriter(strBuilder);
                    HtmlTextWriter htmWrite = new HtmlTextWriter(stringWrite);

                    trTemplate.RenderControl(htmWrite);
                    // Strips the row's opening tag by exact text match, which depends on
                    // RenderControl writing the id and class attributes in this form. For gRow 4,
                    // the text removed is <tr id="trTemplate4" class="GridLinha">. Every "</tr>"
                    // in the output is removed as well.
                    strBuilder.Replace("<tr id=\"trTemplate" + gRow + "\" class=\"GridLinha\">", string.Empty);
                    strBuilder.Replace("</tr>", string.Empty);

                    Page.Response.Write(strBuilder.ToString());
                }
                else
                {
                    Page.Response.Write("ERROR: " + OpResult.GetErrorMessages());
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
        /// Renders one row for each active link of gProfileId, numbered from 1, and concatenates
        /// them. Without a profile, it returns one blank row whose IDs come from gRow.
        /// </summary>
        private void LoadTable()
        {
            DataFieldCollection dfWhere = new DataFieldCollection();
            OperationResult OpResult = new OperationResult();
            DataTable dtObject = new DataTable();
            string html = string.Empty;
            decimal indexRow = 1;

            try
            {
                Page.Response.Clear();

                if (gProfileId > 0)
                {
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRF_ID, gProfileId);
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_STATUS, "A");
                    // Only links with status "A" are listed, so inactivated links drop out of the
                    // table.
                    OpResult = EodProfilesXApplications.List(LocalInstance.ConnectionInfo, dfWhere);

                    if (OpResult.IsValid)
                    {
                        dtObject = (DataTable)OpResult.ReturnObject;
                        DataRow[] drList = dtObject.Select();

                        for (int i = 0; i < drList.Length; i++)
                        {
                            DataRow dr = drList[i];

                            //Carregando condições validadoras
                            OpResult = LoadValidatorConditions(gProfileId, dr[TableDefinitions.EodProfilesXApplicationsTd._APP_ID.Name].DBToDecimal(), dr[TableDefinitions.EodProfilesXApplicationsTd._ISS_ID.Name].DBToDecimal());
                            //Carregando ações validadoras
                            if (OpResult.IsValid) OpResult = LoadValidatorActions(gProfileId, dr[TableDefinitions.EodProfilesXApplicationsTd._APP_ID.Name].DBToDecimal(), dr[TableDefinitions.EodProfilesXApplicationsTd._ISS_ID.Name].DBToDecimal());
                            //Carregando as regras gerais
                            if (OpResult.IsValid) OpResult = LoadGeneralRules(gProfileId, dr[TableDefinitions.EodProfilesXApplicationsTd._APP_ID.Name].DBToDecimal(), dr[TableDefinitions.EodProfilesXApplicationsTd._ISS_ID.Name].DBToDecimal());
                            // The first row whose loaders fail stops the loop. The check below
                            // then writes the error instead of the HTML gathered so far.
                            if (!OpResult.IsValid) break;

                            if (OpResult.IsValid)
                            {
                                ddlApp.Value = dr[TableDefinitions.EodProfilesXApplicationsTd._APP_ID.Name].ToString() + "|" + dr[TableDefinitions.EodProfilesXApplicationsTd._ISS_ID.Name].ToString();
                                hidIdProfileXApp.Value = dr[TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_ID.Name].ToString();
                            }

                            // Renumbers the control IDs and client handlers for this row, so the
                            // first row renders as trTemplate1 with OpenPageRule(1), the second as
                            // trTemplate2, and so on.
                            ConfiguresObjects(indexRow);

                            StringBuilder strBuilder = new StringBuilder();
                            StringWriter stringWrite = new StringWriter(strBuilder);
                            HtmlTextWriter htmWrite = new HtmlTextWriter(stringWrite);

                            trTemplate.RenderControl(htmWrite);

                            // Unlike LoadValuesRow, the full tr markup is kept here, because these
                            // rows are new to the client.
                            html += strBuilder.ToString();
                            indexRow++;
                        }
                    }
                }
                else
                {
                    // With no profile there are no links to list, so a single empty row is
                    // returned with its icons hidden.
                    imgFareRule.Visible = false;
                    imgIntegrationRule.Visible = false;
                    imgValAction.Visible = false;
                    imgValCondic.Visible = false;

                    StringBuilder strBuilder = new StringBuilder();
                    StringWriter stringWrite = new StringWriter(strBuilder);
                    HtmlTextWriter htmWrite = new HtmlTextWriter(stringWrite);
                    trTemplate.RenderControl(htmWrite);
                    html = strBuilder.ToString();
                }

                // Only the last OpResult is checked here. It comes from the first row whose loads
                // failed, else from the last row's loads, or from the listing itself when there are no rows.
                if (OpResult.IsValid)
                {
                    Page.Response.Write(html);
                }
                else
                {
                    Page.Response.Write("ERROR: " + OpResult.GetErrorMessages());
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

        #region Utils Methods

        /// <summary>
        /// Binds the drop-down to the application listing. Values come from ID_APP_ISS and texts
        /// from DS_APP_ISS, with a localized "select" entry on top.
        /// </summary>
        private void LoadComboApplication()
        {
            OperationResult OpResult = new OperationResult();
            DataTable dtObject = new DataTable();

            try
            {
                OpResult = EodProfiles.ListApplications(LocalInstance.ConnectionInfo);

                if (OpResult.IsValid)
                {
                    dtObject = (DataTable)OpResult.ReturnObject;
                    DataRow drNew = dtObject.NewRow();
                    drNew["ID_APP_ISS"] = "-1";
                    drNew["DS_APP_ISS"] = GetLocalResourceObject("SelectItemDropDownList").ToString();
                    dtObject.Rows.InsertAt(drNew, 0);
                    ddlApp.DataValueField = "ID_APP_ISS";
                    ddlApp.DataTextField = "DS_APP_ISS";
                    ddlApp.DataSource = dtObject;
                    ddlApp.DataBind();
                    ddlApp.Value = "-1";
                }
                else
                {
                    Page.Response.Write("ERROR: " + OpResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                Page.Response.Write("ERROR: " + ex.Message);
                Page.Response.End();
            }

            // Covers the failure branch above, which wrote an error but did not end the response.
            if (!OpResult.IsValid)
                Page.Response.End();
        }
        /// <summary>
        /// Suffixes every control ID with the row number, so several rows rendered into one client
        /// table keep distinct element IDs. The script handlers also receive that number. For pRow
        /// 3, the IDs include "ddlApp3" and the fare icon gets onclick "OpenPageRule(3)". A row of
        /// zero or less leaves all IDs and attributes as they are in the markup.
        /// </summary>
        private void ConfiguresObjects(decimal pRow)
        {
            try
            {
                if (pRow > 0)
                {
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

                    // The fare and integration icons both call OpenPageRule, while the action and
                    // condition icons open their own popups.
                    imgFareRule.Src = "~/Images/relat_b.gif";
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
        /// Lists active validator conditions. When a profile id is given, they come from the
        /// profile's active link to the application; otherwise they come from the application's
        /// defaults. The filter uses the field gProfileId, and every caller here passes that same
        /// value. The method overwrites the hidden field, so it must be the first of the three
        /// loaders to run.
        /// </summary>
        private OperationResult LoadValidatorConditions(decimal pProfileId, decimal pAppId, decimal pIssId)
        {
            OperationResult OpResult = new OperationResult();
            DataFieldCollection dfWhere = new DataFieldCollection();
            DataTable dtObject = new DataTable();
            string textCondic = string.Empty;
            string textIdCondic = string.Empty;
            // Both separators start as null and concatenate as nothing, so only items after the
            // first get a prefix. Descriptions "A" and "B" with ids 3 and 7 give "-A<br/>-B" and
            // "3;7".
            string[] arraySeparadores = new string[2];

            try
            {
                if (pProfileId > 0)
                {
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRF_ID, gProfileId);
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._APP_ID, pAppId);
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._ISS_ID, pIssId);
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_STATUS, "A");
                    dfWhere.Add(TableDefinitions.ValidatorConditionsTd._VC_STATUS, "A");
                    OpResult = EodProfilesXAppsXValCond.List(LocalInstance.ConnectionInfo, dfWhere);

                    if (OpResult.IsValid)
                    {
                        dtObject = (DataTable)OpResult.ReturnObject;
                    }
                }
                else
                {
                    dfWhere.Add(TableDefinitions.AppsXValidatorConditionsTd._APP_ID, pAppId);
                    dfWhere.Add(TableDefinitions.AppsXValidatorConditionsTd._ISS_ID, pIssId);
                    dfWhere.Add(TableDefinitions.ValidatorConditionsTd._VC_STATUS, "A");
                    OpResult = AppsXValidatorConditions.List(LocalInstance.ConnectionInfo, dfWhere);

                    if (OpResult.IsValid)
                        dtObject = (DataTable)OpResult.ReturnObject;
                }

                // When the listing failed, dtObject stays empty, so the label and hidden value are
                // cleared and the failed result is returned.
                DataRow[] drList = dtObject.Select();

                for (int i = 0; i < drList.Length; i++)
                {
                    DataRow dr = drList[i];
                    textCondic += arraySeparadores[0] + "-" + dr[TableDefinitions.ValidatorConditionsTd._VC_DESC.Name].ToString();
                    textIdCondic += arraySeparadores[1] + dr[TableDefinitions.ValidatorConditionsTd._VC_ID.Name].ToString();
                    arraySeparadores[0] = "<br/>";
                    arraySeparadores[1] = ";";
                }

                lblValCondic.InnerHtml = textCondic;
                hidIdAppXValid.Value = textIdCondic;
            }
            catch (Exception ex)
            {
                // Exceptions are stored on the returned result rather than thrown, and the callers
                // decide what to do through IsValid.
                OpResult.OperationException = new SerializableException(ex);
            }

            return OpResult;
        }
        /// <summary>
        /// Uses the same two sources as LoadValidatorConditions, but for validator actions. It
        /// appends to the hidden field instead of replacing it, so the conditions must already be
        /// loaded.
        /// </summary>
        private OperationResult LoadValidatorActions(decimal pProfileId, decimal pAppId, decimal pIssId)
        {
            OperationResult OpResult = new OperationResult();
            DataFieldCollection dfWhere = new DataFieldCollection();
            DataTable dtObject = new DataTable();
            string textAct = string.Empty;
            string textIdAct = string.Empty;
            string[] arraySeparadores = new string[2];

            try
            {
                if (pProfileId > 0)
                {
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRF_ID, gProfileId);
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._APP_ID, pAppId);
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._ISS_ID, pIssId);
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_STATUS, "A");
                    dfWhere.Add(TableDefinitions.ValidatorActionsTd._VA_STATUS, "A");
                    OpResult = EodProfilesXAppsXValAct.List(LocalInstance.ConnectionInfo, dfWhere);

                    if (OpResult.IsValid)
                    {
                        dtObject = (DataTable)OpResult.ReturnObject;
                    }
                }
                else
                {
                    dfWhere.Add(TableDefinitions.AppsXValidatorActionsTd._APP_ID, pAppId);
                    dfWhere.Add(TableDefinitions.AppsXValidatorActionsTd._ISS_ID, pIssId);
                    dfWhere.Add(TableDefinitions.ValidatorActionsTd._VA_STATUS, "A");
                    OpResult = AppsXValidatorActions.List(LocalInstance.ConnectionInfo, dfWhere);

                    if (OpResult.IsValid)
                        dtObject = (DataTable)OpResult.ReturnObject;
                }

                DataRow[] drList = dtObject.Select();

                for (int i = 0; i < drList.Length; i++)
                {
                    DataRow dr = drList[i];
                    textAct += arraySeparadores[0] + "-" + dr[TableDefinitions.ValidatorActionsTd._VA_DESC.Name].ToString();
                    textIdAct += arraySeparadores[1] + dr[TableDefinitions.ValidatorActionsTd._VA_ID.Name].ToString();
                    arraySeparadores[0] = "<br/>";
                    arraySeparadores[1] = ";";
                }

                lblValAction.InnerHtml = textAct;
                // With conditions "3;7" and action 12, the hidden value becomes "3;7|12". With no
                // actions, it becomes "3;7|".
                hidIdAppXValid.Value = hidIdAppXValid.Value + '|' + textIdAct;
            }
            catch (Exception ex)
            {
                OpResult.OperationException = new SerializableException(ex);
            }

            return OpResult;
        }
        /// <summary>
        /// Reads the fare rule and grace period from the first matching row.
        /// ConvertGeneralRuleToTypeRule splits the rule into rule and typeRule, and each one
        /// selects a localized format string "DS_GENERAL_RULE_n" with the grace as its argument.
        /// </summary>
        private OperationResult LoadGeneralRules(decimal pProfileId, decimal pAppId, decimal pIssId)
        {
            OperationResult OpResult = new OperationResult();
            DataFieldCollection dfWhere = new DataFieldCollection();
            DataTable dtObject = new DataTable();
            decimal rule = -1;
            decimal typeRule = -1;
            string grace = string.Empty;
            string ruleName = string.Empty;
            string graceName = string.Empty;

            try
            {
                if (pProfileId > 0)
                {
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRF_ID, gProfileId);
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._APP_ID, pAppId);
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._ISS_ID, pIssId);
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_STATUS, "A");
                    // The column names are picked per source, because the link table and the
                    // application table name these fields differently.
                    ruleName = TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_FARERULE.Name;
                    graceName = TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_FAREGRACEPERIOD.Name;
                    OpResult = EodProfilesXApplications.List(LocalInstance.ConnectionInfo, dfWhere);

                    if (OpResult.IsValid)
                    {
                        dtObject = (DataTable)OpResult.ReturnObject;
                    }
                }
                else
                {
                    dfWhere.Add(TableDefinitions.ApplicationTd._APP_ID, pAppId);
                    dfWhere.Add(TableDefinitions.ApplicationTd._ISS_ID, pIssId);
                    dfWhere.Add(TableDefinitions.ApplicationTd._APP_STATUS, "A");
                    ruleName = TableDefinitions.ApplicationTd._APP_FARERULE.Name;
                    graceName = TableDefinitions.ApplicationTd._APP_FAREGRACEPERIOD.Name;
                    OpResult = EodProfiles.ListApplications(LocalInstance.ConnectionInfo, dfWhere);

                    if (OpResult.IsValid)
                        dtObject = (DataTable)OpResult.ReturnObject;
                }

                // With no matching row, rule and typeRule stay -1, grace stays empty, and the
                // labels keep whatever text they already had.
                if (dtObject.Rows.Count > 0)
                {
                    EodProfiles.ConvertGeneralRuleToTypeRule(dtObject.Rows[0][ruleName].DBToDecimal(), out rule, out typeRule);
                    grace = dtObject.Rows[0][graceName].ToString();
                    lblIntegrationRule.InnerHtml = string.Format(GetLocalResourceObject("DS_GENERAL_RULE_" + rule.ToString()).ToString(), grace);
                    lblFareRule.InnerHtml = string.Format(GetLocalResourceObject("DS_GENERAL_RULE_" + typeRule.ToString()).ToString(), grace);
                }

                // The values are appended as typeRule first and rule second. With no row, the
                // hidden value gets "|-1|-1|".
                hidIdAppXValid.Value = hidIdAppXValid.Value + "|" + typeRule.ToString() + "|" + rule.ToString() + "|" + grace;
            }
            catch (Exception ex)
            {
                OpResult.OperationException = new SerializableException(ex);
            }

            return OpResult;
        }
        /// <summary>
        /// Sets the link in gProfileXAppId to status 'I' and writes "OK" on success, which removes
        /// it from LoadTable's active listing. With no link id, nothing is written before the
        /// response ends.
        /// </summary>
        private void InactiveProfileXApplication()
        {
            DataFieldCollection dfWhere = new DataFieldCollection();
            OperationResult OpResult = new OperationResult();

            try
            {
                if (gProfileXAppId > 0)
                {
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_ID, gProfileXAppId);
                    dfWhere.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_STATUS, 'I');

                    // The same collection carries both the link id and the new status.
                    OpResult = EodProfilesXApplications.Save(LocalInstance.ConnectionInfo, dfWhere);

                    if (OpResult.IsValid)
                        Page.Response.Write("OK");
                    else
                        Page.Response.Write("ERROR: " + OpResult.GetErrorMessages());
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

        #endregion
    }
}
