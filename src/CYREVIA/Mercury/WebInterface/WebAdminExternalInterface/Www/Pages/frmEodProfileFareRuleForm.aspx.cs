/*
 * Renders a fare-rule editing form for one application and issuer pair. On every request it copies
 * the Row, App, Iss, Fr, Ir and Data query-string values into hidden fields, but only when they
 * are non-empty. On the first load only, PreparePage looks up the pair. It shows the pair's
 * description, fills two rule list boxes with the requested selections and puts the Data value in
 * the grace-period text box. Any failure is shown as a JavaScript alert instead of being thrown.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using CYREVIA.Mercury.DataObjects;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

    public class frmEodProfileFareRuleForm : BaseSeltefenPage
    {
        protected Button btnClose;
        protected Button btnUpdate;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
        protected Literal litApplication;
        protected Literal litDays;
        protected Literal litDescAplication;
        protected Literal litFareGracePeriod;
        protected Literal litFR;
        protected Literal litIR;
        protected ListBox lstFR;
        protected ListBox lstIR;
        protected HtmlInputHidden hidApplicationId;
        protected HtmlInputHidden hidData;
        protected HtmlInputHidden hidFR;
        protected HtmlInputHidden hidHtmllstFR;
        protected HtmlInputHidden hidHtmllstIR;
        protected HtmlInputHidden hidIR;
        protected HtmlInputHidden hidIssuerId;
        protected HtmlInputHidden hidRow;
        protected TextBox txtFareGracePeriod;


        /// <summary>
        /// Runs for every request, postbacks included. The hidden fields are refreshed from the
        /// query string first because PreparePage reads them. A missing or empty parameter leaves
        /// its field unchanged. Any exception, from LoadHeader or from PreparePage, becomes an
        /// alert with code 0.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                base.LoadHeader();
                if (!string.IsNullOrEmpty(base.Page.Request["Row"]))
                {
                    this.hidRow.Value = base.Page.Request["Row"].ToString();
                }
                if (!string.IsNullOrEmpty(base.Page.Request["App"]))
                {
                    this.hidApplicationId.Value = base.Page.Request["App"].ToString();
                }
                if (!string.IsNullOrEmpty(base.Page.Request["Iss"]))
                {
                    this.hidIssuerId.Value = base.Page.Request["Iss"].ToString();
                }
                if (!string.IsNullOrEmpty(base.Page.Request["Fr"]))
                {
                    this.hidFR.Value = base.Page.Request["Fr"].ToString();
                }
                if (!string.IsNullOrEmpty(base.Page.Request["Ir"]))
                {
                    this.hidIR.Value = base.Page.Request["Ir"].ToString();
                }
                if (!string.IsNullOrEmpty(base.Page.Request["Data"]))
                {
                    this.hidData.Value = base.Page.Request["Data"].ToString();
                }
                // The lookup and list binding happen only on the first GET, so a postback keeps
                // the list selections the user made.
                if (!base.Page.IsPostBack)
                {
                    this.PreparePage();
                }
            }
            catch (Exception exception)
            {
                this.MasterPage.JavaScriptAlert(exception.Message, 0);
            }
        }

        /// <summary>
        /// Builds one three-row table and binds it to both list boxes, so FR and IR offer the same
        /// choices. Each row's RULEID is its index 0, 1 or 2. Its text is the resource
        /// DS_GENERAL_RULE_i with {0} replaced by litFareGracePeriod's text in parentheses. For
        /// example, a literal text of "7" inserts "(7)".
        /// </summary>
        private void LoadListsRule(string pFRSelected, string pIRSelected)
        {
            DataTable table = new DataTable();
            try
            {
                table.Columns.Add("RULEID");
                table.Columns.Add("RULEDS");
                for (int i = 0; i < 3; i++)
                {
                    table.Rows.Add(new object[0]);
                    // Rows.Add with an empty array creates a row with all columns null, and this
                    // line and the next then fill it through index i.
                    table.Rows[i]["RULEDS"] = string.Format(base.GetLocalResourceObject("DS_GENERAL_RULE_" + i).ToString(), "(" + this.litFareGracePeriod.Text + ")");
                    table.Rows[i]["RULEID"] = i;
                }
                this.lstFR.DataTextField = "RULEDS";
                this.lstFR.DataValueField = "RULEID";
                this.lstFR.DataSource = table;
                this.lstFR.DataBind();
                this.lstIR.DataTextField = "RULEDS";
                this.lstIR.DataValueField = "RULEID";
                this.lstIR.DataSource = table;
                this.lstIR.DataBind();
                // The selections are set only after both DataBind calls, because SelectedValue is
                // matched against the values of the bound items, "0" to "2".
                this.lstIR.SelectedValue = pIRSelected;
                this.lstFR.SelectedValue = pFRSelected;
                this.lstFR.Style.Add(HtmlTextWriterStyle.Width, "500px !important");
                this.lstIR.Style.Add(HtmlTextWriterStyle.Width, "500px !important");
            }
            catch (Exception exception)
            {
                this.MasterPage.JavaScriptAlert(exception.Message, 0);
            }
        }

        /// <summary>
        /// Looks up the application and issuer from the hidden fields. Only when the call succeeds
        /// and returns at least one row are the description, rule lists and grace period filled in.
        /// Otherwise an alert with code 1 is shown.
        /// </summary>
        private void PreparePage()
        {
            OperationResult result;
            DataFieldCollection pFilters = new DataFieldCollection();
            try
            {
                // Both IDs are converted with DBToDecimal before going into the filter collection,
                // keyed by the ApplicationTd column definitions.
                pFilters[TableDefinitions.ApplicationTd._APP_ID] = Extensions.DBToDecimal(this.hidApplicationId.Value);
                pFilters[TableDefinitions.ApplicationTd._ISS_ID] = Extensions.DBToDecimal(this.hidIssuerId.Value);
                result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.EodProfiles.ListApplications(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, pFilters);
                if (result.IsValid)
                {
                    DataTable returnObject = (DataTable)result.ReturnObject;
                    if (returnObject.Rows.Count > 0)
                    {
                        // Only the first row is used, even if the filter matches more than one.
                        this.litDescAplication.Text = returnObject.Rows[0]["DS_APP_ISS"].ToString();
                        this.LoadListsRule(this.hidFR.Value, this.hidIR.Value);
                        this.txtFareGracePeriod.Text = this.hidData.Value;
                    }
                    else
                    {
                        // The INVALID_APP_ISS message is formatted with the converted application
                        // ID as {0} and the issuer ID as {1}.
                        this.MasterPage.JavaScriptAlert(string.Format(base.GetLocalResourceObject("INVALID_APP_ISS").ToString(), Extensions.DBToDecimal(this.hidApplicationId.Value), Extensions.DBToDecimal(this.hidIssuerId.Value)), 1);
                    }
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), 1);
                }
            }
            catch (Exception exception)
            {
                this.MasterPage.JavaScriptAlert(exception.Message, 0);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }
    }
}
