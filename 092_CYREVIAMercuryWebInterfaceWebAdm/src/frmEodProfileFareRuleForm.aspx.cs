/*
 * Shows the general usage rules for one application and issuer pair in two list boxes, plus a
 * grace-period text box. Each request copies the Row, App, Iss, Fr, Ir and Data query-string
 * values into hidden fields, so the values survive postbacks that carry no query string. Only the
 * first request runs PreparePage. PreparePage checks through ListApplications that the pair
 * exists, then calls LoadListsRule to bind both lists and preselect the Fr and Ir values. Any
 * error ends in a browser alert instead of an exception.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CYREVIA.Framework;
using CYREVIA.Framework.Text;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmEodProfileFareRuleForm : BaseSeltefenPage
    {
        #region Methods

        #region Profile Property
        /// <summary>
        /// Hides the base Profile with a typed view; the cast throws if the context profile is not
        /// a DefaultProfile.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)(Context.Profile); }
        }
        #endregion

        #region ApplicationInstance Property
        /// <summary>
        /// Hides the inherited member and returns the application instance of the current request's
        /// context.
        /// </summary>
        protected new HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
        #endregion
        #endregion

        #region Controller

        #region Events

        #region Page Events
        /// <summary>
        /// Load Page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(Object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }
        #endregion

        #endregion

        #region Action
        #region Interface_LoadPage

        /// <summary>
        /// Interface_LoadPage
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // Runs before any query-string handling, on postbacks as well as on the first
                // request.
                LoadHeader();

                // A missing or empty parameter leaves the hidden field as it was posted back, so
                // values set on the first request persist.
                if (!string.IsNullOrEmpty(Page.Request["Row"]))
                    this.hidRow.Value = Page.Request["Row"].ToString();

                if (!string.IsNullOrEmpty(Page.Request["App"]))
                    this.hidApplicationId.Value = Page.Request["App"].ToString();

                if (!string.IsNullOrEmpty(Page.Request["Iss"]))
                    this.hidIssuerId.Value = Page.Request["Iss"].ToString();

                if (!string.IsNullOrEmpty(Page.Request["Fr"]))
                    this.hidFR.Value = Page.Request["Fr"].ToString();

                if (!string.IsNullOrEmpty(Page.Request["Ir"]))
                    this.hidIR.Value = Page.Request["Ir"].ToString();

                if (!string.IsNullOrEmpty(Page.Request["Data"]))
                    this.hidData.Value = Page.Request["Data"].ToString();

                // The lists and the text box are filled only on the first request; on postbacks
                // the controls keep what the user posted.
                if (!IsPostBack)
                {
                    PreparePage();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        private void LoadListsRule(string pFRSelected, string pIRSelected)
        {
            // Built fresh on each call and bound to both lists, so the two lists offer the same
            // three entries.
            DataTable resultTable = new DataTable();
            try
            {
                resultTable.Columns.Add("RULEID");
                resultTable.Columns.Add("RULEDS");

                // Three rules with IDs 0, 1 and 2. The resource keys DS_GENERAL_RULE_0 to
                // DS_GENERAL_RULE_2 must exist, or ToString on a null resource throws and the
                // catch shows the alert.
                for (int i = 0; i < 3; i++)
                {
                    resultTable.Rows.Add();
                    // The literal's text is wrapped in parentheses and fills the {0} slot, so a
                    // resource "Rule {0}" with literal text "5 days" becomes "Rule (5 days)".
                    resultTable.Rows[i]["RULEDS"] = string.Format(GetLocalResourceObject("DS_GENERAL_RULE_" + i).ToString(), "(" + this.litFareGracePeriod.Text + ")");
                    resultTable.Rows[i]["RULEID"] = i;
                }

                this.lstFR.DataTextField = "RULEDS";
                this.lstFR.DataValueField = "RULEID";
                this.lstFR.DataSource = resultTable;
                this.lstFR.DataBind();

                this.lstIR.DataTextField = "RULEDS";
                this.lstIR.DataValueField = "RULEID";
                this.lstIR.DataSource = resultTable;
                this.lstIR.DataBind();

                // Selection must come after DataBind because the items do not exist before it. A
                // value that matches no item makes the list control throw, and because IR is set
                // first, such a failure on IR also leaves FR unselected.
                this.lstIR.SelectedValue = pIRSelected;
                this.lstFR.SelectedValue = pFRSelected;

                // The width goes into the inline style attribute with !important, so it wins over
                // stylesheet rules that lack that flag.
                this.lstFR.Style.Add(HtmlTextWriterStyle.Width, "500px !important");
                this.lstIR.Style.Add(HtmlTextWriterStyle.Width, "500px !important");

            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// prepare the page to accept update
        /// </summary>
        private void PreparePage()
        {
            OperationResult result;
            DataFieldCollection filter = new DataFieldCollection();

            try
            {
                // Both IDs come from the hidden fields filled in Interface_LoadPage, so the query
                // string must have carried App and Iss on the first request.
                filter.Add(TableDefinitions.ApplicationTd._APP_ID, hidApplicationId.Value.DBToDecimal());
                filter.Add(TableDefinitions.ApplicationTd._ISS_ID, hidIssuerId.Value.DBToDecimal());

                result = WebAdminExternalInterfaces.EodProfiles.ListApplications(LocalInstance.ConnectionInfo, filter);

                // Three outcomes: a failed call shows its error messages, an empty table shows
                // INVALID_APP_ISS with both IDs, and only a found pair fills the form.
                if (result.IsValid)
                {
                    DataTable dt = (DataTable)result.ReturnObject;

                    if (dt.Rows.Count > 0)
                    {
                        // Only the first matching row is used.
                        this.litDescAplication.Text = dt.Rows[0]["DS_APP_ISS"].ToString();
                        this.LoadListsRule(hidFR.Value, hidIR.Value);
                        // The grace period shown is the raw Data parameter, not a value read from
                        // the lookup.
                        this.txtFareGracePeriod.Text = hidData.Value;
                    }
                    else
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("INVALID_APP_ISS").ToString(), hidApplicationId.Value, hidIssuerId.Value), BaseMaster.MessageType.Alert);
                    }
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetErrorMessages(), BaseMaster.MessageType.Alert);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
