/*
 * Shows, for one application and issuer pair, two list boxes of validator actions: those not yet
 * chosen and those already chosen. On every request the query-string values Row, App, Iss and VA
 * are copied into hidden fields. On first load only, PreparePage checks the pair through
 * EodProfiles.ListApplications and shows its description. It then fills both lists from the same
 * base query, split by whether each action id is in the semicolon-separated VA list. Errors are
 * shown as JavaScript alerts through the master page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Collections.Generic;
using System.Globalization;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.EOD;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

using CYREVIA.Mercury.WebInterface.ExternalInterface;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class frmEodProfileActionValidForm : BaseSeltefenPage
    {
        /// <summary>
        /// Hidden fields carry the query-string values, so PreparePage and any postback can read
        /// them from the posted form.
        /// </summary>
        protected HtmlInputHidden hidRow;
        protected HtmlInputHidden hidApplicationId;
        protected HtmlInputHidden hidIssuerId;
        protected HtmlInputHidden hidVA;
        protected HtmlInputHidden hidHtmlTableList;
        protected Literal litApplication;
        protected Literal litDescAplication;
        protected Literal litAvailable;
        protected ListBox lstAll;
        protected Literal litSelected;
        protected ListBox lstIns;
        protected Panel pnlList;
        protected HtmlTable TablesList;
        protected Button btnUpdate;
        protected Button btnClose;
        protected HtmlGenericControl fdsFilterArea;

        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)this.Context.Profile;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }      
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        private void Interface_LoadPage()
        {
            {
                try
                {
                    this.LoadHeader();

                    // Each hidden field is written only when its parameter is present. A request
                    // without that parameter keeps the value already posted back in the field.
                    if (!String.IsNullOrEmpty(this.Page.Request["Row"]))
                        hidRow.Value = this.Page.Request["Row"].ToString();

                    if (!String.IsNullOrEmpty(this.Page.Request["App"]))
                        hidApplicationId.Value = this.Page.Request["App"].ToString();

                    if (!String.IsNullOrEmpty(this.Page.Request["Iss"]))
                        hidIssuerId.Value = this.Page.Request["Iss"].ToString();

                    if (!String.IsNullOrEmpty(this.Page.Request["VA"]))
                        hidVA.Value = this.Page.Request["VA"].ToString();


                    // PreparePage reads the hidden fields, so they must be filled first. On
                    // postback the lists keep their items through view state.
                    if (!IsPostBack)
                    {
                        PreparePage();
                    }
                }
                catch (Exception ex)
                {
                    this.MasterPage.JavaScriptAlert(ex.Message);
                }
            }
        }

        /// <summary>
        /// Splits on ';', trims each piece and keeps only pieces that parse as a decimal,
        /// re-formatted in invariant culture and joined with commas. For example, "3; 7;x;12"
        /// becomes "3,7,12". When nothing parses, the result is "-1", so the IN list is never
        /// empty. Callers check for null or empty before calling, because Split on null would
        /// throw.
        /// </summary>
        private static string ToSafeIdList(string pValues)
        {
            List<string> ids = new List<string>();

            foreach (string item in pValues.Split(';'))
            {
                decimal id;
                // NumberStyles.Number accepts a decimal point and thousands separators in
                // invariant culture. So "1,000" is kept as 1000.
                if (decimal.TryParse(item.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out id))
                    ids.Add(id.ToString(CultureInfo.InvariantCulture));
            }

            return ids.Count > 0 ? string.Join(",", ids) : "-1";
        }

        /// <summary>
        /// Fills lstAll. With no VA list, or the literal "-1", no filter is added and every action
        /// from the base query is listed. Otherwise the chosen ids are excluded.
        /// </summary>
        private void LoadListActionAvaliable(decimal pApplicationId, decimal pIssuerId, string pVaSelected)
        {
            FieldList fields = new FieldList();

            string lSql = string.Empty;

            try
            {
                lSql = ValidatorActionsQd.qValidatorAction;

                if (!(string.IsNullOrEmpty(pVaSelected) || pVaSelected == "-1"))
                {
                    lSql = lSql + " AND " + ValidatorActionsTd.TableAlias + "." + ValidatorActionsTd._VA_ID.Name + " NOT IN (" + ToSafeIdList(pVaSelected) + ")";
                }

                lSql = lSql + " ORDER BY VA.VA_DESC ";

                SelectCommand selectCommand = new SelectCommand(lSql);

                selectCommand.Fields.AddRange(fields);

                // These names must match the columns that qValidatorAction returns, for both list
                // boxes.
                lstAll.DataTextField = "VA_DESC";
                lstAll.DataValueField = "VA_ID";
                lstAll.DataSource = selectCommand.ReturnData(Instance.CreateDatabase(LocalInstance.ConnectionInfo));
                lstAll.DataBind();

            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Fills lstIns, the counterpart of lstAll. An empty VA list becomes IN (-1), and "-1"
        /// gives the same clause through ToSafeIdList. Together with lstAll, each action from the
        /// base query shows in exactly one list.
        /// </summary>
        private void LoadListActionSelected(decimal pApplicationId, decimal pIssuerId, string pVaSelected)
        {
            FieldList fields = new FieldList();

            string lSql = string.Empty;

            try
            {
                lSql = ValidatorActionsQd.qValidatorAction;

                if (string.IsNullOrEmpty(pVaSelected))
                {
                    lSql = lSql + " AND " + ValidatorActionsTd.TableAlias + "." + ValidatorActionsTd._VA_ID.Name + " IN (-1)";

                }
                else
                {
                    lSql = lSql + " AND " + ValidatorActionsTd.TableAlias + "." + ValidatorActionsTd._VA_ID.Name + " IN (" + ToSafeIdList(pVaSelected) + ")";
                }

                lSql = lSql + " ORDER BY VA.VA_DESC ";


                SelectCommand selectCommand = new SelectCommand(lSql);

                selectCommand.Fields.AddRange(fields);

                lstIns.DataTextField = "VA_DESC";
                lstIns.DataValueField = "VA_ID";
                lstIns.DataSource = selectCommand.ReturnData(Instance.CreateDatabase(LocalInstance.ConnectionInfo));
                lstIns.DataBind();

            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Looks up the application and issuer. Only when at least one row comes back does it fill
        /// the description and both lists.
        /// </summary>
        private void PreparePage()
        {
            OperationResult result;
            DataFieldCollection dfCollection = new DataFieldCollection();

            try
            {
                dfCollection.Add(ApplicationTd._APP_ID, hidApplicationId.Value.DBToDecimal());
                dfCollection.Add(ApplicationTd._ISS_ID, hidIssuerId.Value.DBToDecimal());

                result = EodProfiles.ListApplications(LocalInstance.ConnectionInfo, dfCollection);

                if (result.IsValid)
                {
                    DataTable dtApp = (DataTable)result.ReturnObject;

                    if (dtApp.Rows.Count > 0)
                    {
                        // Only the first returned row supplies the description.
                        litDescAplication.Text = dtApp.Rows[0]["DS_APP_ISS"].ToString();
                        LoadListActionAvaliable(hidApplicationId.Value.DBToDecimal(), hidIssuerId.Value.DBToDecimal(), hidVA.Value);
                        LoadListActionSelected(hidApplicationId.Value.DBToDecimal(), hidIssuerId.Value.DBToDecimal(), hidVA.Value);

                        // Update is enabled when at least one list has an item. It is disabled
                        // when both are empty.
                        if (lstAll.Items.Count == 0 && lstIns.Items.Count == 0)
                            btnUpdate.Enabled = false;
                        else
                            btnUpdate.Enabled = true;
                    }
                    else {
                        // The INVALID_APP_ISS resource is formatted with the application id as {0}
                        // and the issuer id as {1}.
                        this.MasterPage.JavaScriptAlert(string.Format(GetLocalResourceObject("INVALID_APP_ISS").ToString(), hidApplicationId.Value, hidIssuerId.Value),
                            MessageType.Warning);
                    }
                }
                else
                {
                    // A failed lookup shows the messages from the result as a warning, and the
                    // lists stay unfilled.
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), MessageType.Warning);

                }

            }

            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

}
}
