/*
 * Shows the validator conditions of one application and issuer pair in two list boxes: those not
 * yet selected (lstAll) and those already selected (lstIns). Every request copies the row,
 * application, issuer and selected condition ids from the query string into hidden fields. Only
 * the first request then looks up the pair and fills both lists. The selected ids come from one
 * ';'-separated string in hidVC, which ToIdList turns into the comma list used in NOT IN for
 * lstAll and IN for lstIns, so the two lists complement each other. Failures are shown as
 * JavaScript alerts through the master page.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.OracleClient;
using System.Collections.Generic;


using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Controllers;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Framework.Text;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmEodProfileCondValidForm : BaseSeltefenPage
    {
        private string gAppDesc = string.Empty;

        # region Events

        /// <summary>
        /// Runs on every request, postbacks included, so the hidden fields are refreshed from the
        /// query string each time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        # endregion

        # region Methods

        /// <summary>
        /// Functions to the interface work with validators.
        /// </summary>
        private void Interface_LoadPage()
        {
            // Any exception from the header, the query values or PreparePage becomes a warning
            // alert and does not propagate.
            try
            {
                //Loads app header.
                LoadHeader();

                // Only non-empty query values overwrite a hidden field; when a key is missing, the
                // field keeps its posted or markup value.
                if (!String.IsNullOrEmpty(Page.Request["Row"]))
                    hidRow.Value = Page.Request["Row"].ToString();

                if (!String.IsNullOrEmpty(Page.Request["App"]))
                    hidApplicationId.Value = Page.Request["App"].ToString();

                if (!String.IsNullOrEmpty(Page.Request["Iss"]))
                    hidIssuerId.Value = Page.Request["Iss"].ToString();

                // hidVC holds the ';'-separated ids of the selected conditions, and both list
                // loaders read it.
                if (!String.IsNullOrEmpty(Page.Request["VC"]))
                    hidVC.Value = Page.Request["VC"].ToString();

                // The lists are bound from the database only on the first request, not on
                // postbacks.
                if (!Page.IsPostBack)
                {
                    PreparePage();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }

        /// <summary>
        /// Turns a ';' separated list of ids into a ',' separated list holding numeric ids only.
        /// </summary>
        private static string ToIdList(string pVcSelected)
        {
            // Each piece is trimmed and parsed as an integer-style decimal with the invariant
            // culture, and pieces that fail are dropped: " 12;abc; 7 ;" gives "12,7".
            List<string> ids = new List<string>();

            foreach (string item in pVcSelected.Split(';'))
            {
                decimal id;
                if (decimal.TryParse(item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    ids.Add(id.ToString(CultureInfo.InvariantCulture));
            }

            // When nothing parses, "-1" is returned so the IN (...) clause built from the result
            // is never empty.
            return ids.Count > 0 ? string.Join(",", ids) : "-1";
        }

        /// <summary>
        /// Binds lstAll to the base condition query with the selected ids excluded and the rows
        /// sorted by description.
        /// </summary>
        private void LoadListConditionsAvaliable(decimal pApplicationId, decimal pIssuerId, string pVcSelected)
        {
            FieldList selectFields = new FieldList();
            SelectCommand sCmd;
            string lstConditions = string.Empty;
                        
            try
            {
                //Load Condition Avaliable List.
                lstConditions = ValidatorConditionsQd.qValidatorCond;

                // An empty selection or the literal "-1" adds no filter, so every condition from
                // the base query is listed; "3;5" appends " AND <alias>.<VC_ID column> NOT IN
                // (3,5)".
                if (!String.IsNullOrEmpty(pVcSelected) && pVcSelected != "-1")
                    lstConditions = 
                        lstConditions 
                        + " AND " + ValidatorConditionsTd.TableAlias + "." 
                        + ValidatorConditionsTd._VC_ID.Name 
                        + " NOT IN (" + ToIdList(pVcSelected) + ")";

                // Only " AND ..." is appended, so the base query must already end in a WHERE
                // clause; ORDER BY comes last so the filter stays before it, and it names the
                // literal alias VC.
                lstConditions = lstConditions + " ORDER BY VC.VC_DESC ";

                sCmd = new SelectCommand(lstConditions);
                    
                sCmd.Fields.AddRange(selectFields);

                // These names must match the columns returned by the base query.
                lstAll.DataTextField = "VC_DESC";
                lstAll.DataValueField = "VC_ID";

                lstAll.DataSource = sCmd.ReturnData(DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo));

                lstAll.DataBind();
            }
            catch (Exception e)                                        
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(e.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }

        /// <summary>
        /// Binds lstIns to the conditions whose ids are in the selected set, sorted by description.
        /// </summary>
        private void LoadListConditionsSelected(decimal pApplicationId, decimal pIssuerId, string pVcSelected)
        {
            FieldList selectFields = new FieldList();
            SelectCommand sCmd;
            string lstConditions = string.Empty;

            try
            {
                //Load Condition Selected List.
                lstConditions = ValidatorConditionsQd.qValidatorCond;

                // An empty selection gives IN (-1); the string "-1" takes the else branch, where
                // ToIdList parses it as -1 and yields the same IN (-1).
                if (String.IsNullOrEmpty(pVcSelected))
                    lstConditions =
                        lstConditions
                        + " AND " + ValidatorConditionsTd.TableAlias + "."
                        + ValidatorConditionsTd._VC_ID.Name
                        + " IN (-1)";
                else
                    lstConditions =
                        lstConditions
                        + " AND " + ValidatorConditionsTd.TableAlias + "."
                        + ValidatorConditionsTd._VC_ID.Name
                        + " IN (" + ToIdList(pVcSelected) + ")";

                lstConditions = lstConditions + " ORDER BY VC.VC_DESC ";

                sCmd = new SelectCommand(lstConditions);

                sCmd.Fields.AddRange(selectFields);

                lstIns.DataTextField = "VC_DESC";
                lstIns.DataValueField = "VC_ID";

                lstIns.DataSource = sCmd.ReturnData(DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo));

                lstIns.DataBind();
            }
            catch (Exception e)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(e.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }

        /// <summary>
        /// Filters the application list by the application and issuer ids in the hidden fields and,
        /// when a row is found, shows its description and fills both condition lists.
        /// </summary>
        private void PreparePage()
        {
            OperationResult result;
            DataFieldCollection filter = new DataFieldCollection();

            try
            {
                filter.Add(ApplicationTd._APP_ID, hidApplicationId.Value.DBToDecimal());
                filter.Add(ApplicationTd._ISS_ID, hidIssuerId.Value.DBToDecimal());

                result = EodProfiles.ListApplications(LocalInstance.ConnectionInfo, filter);
                if (result.IsValid)
                {
                    DataTable dtApplication = (DataTable)result.ReturnObject;

                    // With no matching row, the INVALID_APP_ISS resource is formatted with the raw
                    // hidden field values and shown as an error alert.
                    if (dtApplication.Rows.Count > 0)
                    {
                        // Loads the details selected.
                        litDescAplication.Text = dtApplication.Rows[0]["DS_APP_ISS"].ToString();

                        // Loads the condition selected.
                        LoadListConditionsAvaliable(hidApplicationId.Value.DBToDecimal(), hidIssuerId.Value.DBToDecimal(), hidVC.Value);
                        // Both loaders get the same hidVC string, so a condition appears in only
                        // one of the two lists.
                        LoadListConditionsSelected(hidApplicationId.Value.DBToDecimal(), hidIssuerId.Value.DBToDecimal(), hidVC.Value);

                        // Disable Button Update if lists are empty.
                        if (lstAll.Items.Count <= 0 && lstIns.Items.Count <= 0)
                            btnUpdate.Enabled = false;
                        else
                            btnUpdate.Enabled = true;
                    }
                    else
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(String.Format(GetLocalResourceObject("INVALID_APP_ISS").ToString(),
                            hidApplicationId.Value, hidIssuerId.Value), BaseMaster.JavaScriptAlertType.Error);
                }
                else
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(result), BaseMaster.JavaScriptAlertType.Error);
            }
            catch (Exception e)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(e.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }

        # endregion
    }
}
