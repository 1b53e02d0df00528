/*
 * Lets the user move validator conditions for one application and issuer between an available list
 * and a selected list. Each request copies the row, application, issuer and selected-condition ids
 * from the query string into hidden fields. On the first load, PreparePage checks that the
 * application and issuer pair exists and shows its description. It then fills both list boxes from
 * the same base query, one excluding the selected ids and one restricted to them. Errors from each
 * step are reported through the master page's JavaScript alert instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using CYREVIA.Mercury.DataObjects;
using QueryDictionaries = CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using DataObject = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using System.Data;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmEodProfileCondValidForm : BaseSeltefenPage
    {

        public frmEodProfileCondValidForm() { }
        private string gAppDesc = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        private void Interface_LoadPage()
        {
            try
            {
                this.LoadHeader();

                // A missing or empty parameter leaves the hidden field with the value it already
                // holds, so posted values survive a postback whose URL lacks the parameter.
                if (!String.IsNullOrEmpty(Request["Row"]))
                {
                    hidRow.Value = Request["Row"].ToString();
                }
                if (!String.IsNullOrEmpty(Request["App"]))
                {
                    hidApplicationId.Value = Request["App"].ToString();
                }
                if (!String.IsNullOrEmpty(Request["Iss"]))
                {
                    hidIssuerId.Value = Request["Iss"].ToString();
                }
                if (!String.IsNullOrEmpty(Request["VC"]))
                {
                    hidVC.Value = Request["VC"].ToString();
                }

                // The lists and the description are loaded only on the first request and are not
                // reloaded on postbacks.
                if (!Page.IsPostBack)
                {
                    this.PreparePage();
                }

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Turns a semicolon- or comma-separated id string into a comma-separated list of
        /// invariant-culture decimals for an SQL IN clause. Items that do not parse are dropped, so
        /// " 12; 7,abc" gives "12,7". An input with no valid item gives "-1", so the clause never
        /// becomes an empty IN (). Each kept value is reformatted from a parsed decimal, so no raw
        /// request text is copied into the query.
        /// </summary>
        private static string ToIdList(string pValues)
        {
            List<string> ids = new List<string>();

            foreach (string item in pValues.Split(new char[] { ';', ',' }))
            {
                decimal id;
                if (decimal.TryParse(item.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out id))
                {
                    ids.Add(id.ToString(CultureInfo.InvariantCulture));
                }
            }

            return ids.Count > 0 ? string.Join(",", ids) : "-1";
        }

        /// <summary>
        /// Fills lstAll with the conditions from the base query minus those already selected,
        /// ordered by description.
        /// </summary>
        private void LoadListConditionsAvaliable(decimal pApplicationId, decimal pIssuerId, string pVcSelected)
        {
            CYREVIA.Framework.DataBase.FieldList fields = new FieldList();
            CYREVIA.Framework.DataBase.SelectCommand query;
            string _SQLCommand = string.Empty;

            try
            {

                _SQLCommand = ValidatorConditionsQd.qValidatorCond;
                
                // With nothing selected, or with the "-1" placeholder, no exclusion is added and
                // every condition of the base query is listed. The appended AND requires the base
                // query to end in a condition that it can extend.
                if (!String.IsNullOrEmpty(pVcSelected) && pVcSelected != "-1")
                {
                    _SQLCommand = _SQLCommand + " AND " + TableDefinitions.ValidatorConditionsTd.TableAlias + "." + TableDefinitions.ValidatorConditionsTd._VC_ID.Name + " NOT IN (" + ToIdList(pVcSelected) + ")";
                }
                
                _SQLCommand = _SQLCommand + " ORDER BY VC.VC_DESC ";

                query = new CYREVIA.Framework.DataBase.SelectCommand(_SQLCommand);

                query.Fields.AddRange(fields);

                lstAll.DataTextField = "VC_DESC";
                lstAll.DataValueField = "VC_ID";
                lstAll.DataSource = query.ReturnData(Instance.CreateDatabase(LocalInstance.ConnectionInfo));

                lstAll.DataBind();

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);

            }

        }

        /// <summary>
        /// Fills lstIns with just the selected conditions, ordered by description; within the base
        /// query it is the complement of lstAll.
        /// </summary>
        private void LoadListConditionsSelected(decimal pApplicationId, decimal pIssuerId, string pVcSelected)
        {
            CYREVIA.Framework.DataBase.FieldList fields = new FieldList();
            CYREVIA.Framework.DataBase.SelectCommand query;
            string _SQLCommand = string.Empty;

            try
            {

                _SQLCommand = ValidatorConditionsQd.qValidatorCond;
 
                // An empty selection becomes IN (-1), the same clause ToIdList produces when no id
                // parses, so both cases list only rows whose id is -1.
                if (String.IsNullOrEmpty(pVcSelected))
                {
                    _SQLCommand = _SQLCommand + " AND " + TableDefinitions.ValidatorConditionsTd.TableAlias + "." + TableDefinitions.ValidatorConditionsTd._VC_ID.Name + " IN (-1)";
                }
                else
                {
                    _SQLCommand = _SQLCommand + " AND " + TableDefinitions.ValidatorConditionsTd.TableAlias + "." + TableDefinitions.ValidatorConditionsTd._VC_ID.Name + " IN (" + ToIdList(pVcSelected) + ")";
                }

                _SQLCommand = _SQLCommand + " ORDER BY VC.VC_DESC ";

                query = new CYREVIA.Framework.DataBase.SelectCommand(_SQLCommand);

                query.Fields.AddRange(fields);

                lstIns.DataTextField = "VC_DESC";
                lstIns.DataValueField = "VC_ID";
                lstIns.DataSource = query.ReturnData(Instance.CreateDatabase(LocalInstance.ConnectionInfo));

                lstIns.DataBind();
                
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Requires Interface_LoadPage to fill the hidden fields first. It reads them back as
        /// decimals for the lookup and passes the raw VC string to the two list loaders.
        /// </summary>
        private void PreparePage()
        {
            OperationResult results;
            DataFieldCollection fields = new DataFieldCollection();
            
            try
            {
                fields.Add(TableDefinitions.ApplicationTd._APP_ID, hidApplicationId.Value.DBToDecimal());
                fields.Add(TableDefinitions.ApplicationTd._ISS_ID, hidIssuerId.Value.DBToDecimal());

                results = DataObject.EodProfiles.ListApplications(LocalInstance.ConnectionInfo, fields);
                if (results.IsValid)
                {
                    DataTable _Result = (DataTable)results.ReturnObject;

                    if (_Result.Rows.Count > 0)
                    {
                        litDescAplication.Text = _Result.Rows[0]["DS_APP_ISS"].ToString();

                        LoadListConditionsAvaliable(hidApplicationId.Value.DBToDecimal(), hidIssuerId.Value.DBToDecimal(), hidVC.Value);
                        LoadListConditionsSelected(hidApplicationId.Value.DBToDecimal(), hidIssuerId.Value.DBToDecimal(), hidVC.Value);

                        // Update is disabled only when both lists are empty, since there is then
                        // nothing to move between them.
                        if (lstAll.Items.Count <= 0 && lstIns.Items.Count <= 0)
                        {
                            btnUpdate.Enabled = false;
                        }
                        else
                        {
                            btnUpdate.Enabled = true;
                        }
                    }
                    else
                    {
                        // An unknown application and issuer pair shows the two ids in the
                        // localized message and uses the CloseWindow alert type.
                        MasterPage.JavaScriptAlert(String.Format(GetLocalResourceObject("INVALID_APP_ISS").ToString(), hidApplicationId.Value, hidIssuerId.Value), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.CloseWindow);
                    }

                }
                else
                {
                    MasterPage.JavaScriptAlert(results.GetErrorMessages(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.CloseWindow);
                    return;
                }

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);

            }
        }
    }
}
