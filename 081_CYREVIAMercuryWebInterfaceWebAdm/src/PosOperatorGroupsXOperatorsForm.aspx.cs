/*
 * Edits which operators belong to the POS operator group named by the POG_ID query value. On the
 * first request, LoadListOperators binds the rows from
 * PersonnelXPosUserLevels.ListByPosOperatorGroup to lstAllOperators, with the name as text and
 * PRS_ID as value. LoadForm then shows the group description and writes the PRS_IDs of rows
 * already tied to this group into hidSelOperators as a semicolon list. Saving turns that posted
 * list back into one row per operator and passes it with the group id to UpdatePosOperatorGroup,
 * then returns to the group list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class PosOperatorGroupsXOperatorsForm : BaseSeltefenPage
    {
        #region Events/Methods

        private void Interface_LoadPage()
        {
            #region //Try

            try
            {
                this.LoadHeader();

                // Both loaders run only on the first request; on postback the list and hidden
                // field keep their posted state for the save.
                if (!this.Page.IsPostBack)
                {
                    this.LoadListOperators();
                    this.LoadForm();
                }
            }
            #endregion

            #region //Catch

            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
            #endregion
        }
        private void LoadForm()
        {
            try
            {
                // Reads the group row only to show its description; the id is parsed from the
                // query string again on each call.
                OperationResult lResult = WebAdminExternalInterfaces.PosOperatorGroups.GetRow(LocalInstance.ConnectionInfo, DataObjects.Extensions.DBToDecimal(Request.QueryString["POG_ID"]));
                if (lResult.IsValid)
                {
                    DataRow row = (DataRow)lResult.ReturnObject;
                    this.litPOG_DESC.Text = row[TableDefinitions.PosOperatorGroupsTd._POG_DESC.Name].ToString();

                    // lResult is reused, so the check after this block reports whichever call
                    // failed: the group lookup or the operator list.
                    lResult = WebAdminExternalInterfaces.PersonnelXPosUserLevels.ListByPosOperatorGroup(LocalInstance.ConnectionInfo, DataObjects.Extensions.DBToDecimal(Request.QueryString["POG_ID"]));
                    if (lResult.IsValid)
                    {
                        DataTable operatorgroups = (DataTable)lResult.ReturnObject;
                        // Keeps only rows whose POG_ID equals this group. The id is formatted with
                        // the invariant culture so the filter expression uses a dot as decimal
                        // separator, e.g. "12.5" rather than "12,5".
                        DataRow[] profiles = operatorgroups.Select(TableDefinitions.PersonnelXPosUserLevelsTd._POG_ID.Name + " = " + DataObjects.Extensions.DBToDecimal(Request.QueryString["POG_ID"]).ToString(CultureInfo.InvariantCulture));

                        foreach (DataRow item in profiles)
                        {
                            // The first id is written alone and later ones get a ";" prefix, so
                            // ids 3, 7 and 9 give "3;7;9" with no leading separator.
                            if (this.hidSelOperators.Value == string.Empty)
                            {
                                this.hidSelOperators.Value = item[TableDefinitions.PersonnelXPosUserLevelsTd._PRS_ID.Name].ToString(); 
                            }
                            else
                            {
                                this.hidSelOperators.Value = this.hidSelOperators.Value + ";" + item[TableDefinitions.PersonnelXPosUserLevelsTd._PRS_ID.Name].ToString();
                            }
                        }
                    }
                }
                if (!lResult.IsValid)
                {
                    MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), 0);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }
        private void LoadListOperators()
        {
            OperationResult lResult = new OperationResult();

            try
            {
                lResult = WebAdminExternalInterfaces.PersonnelXPosUserLevels.ListByPosOperatorGroup(LocalInstance.ConnectionInfo, DataObjects.Extensions.DBToDecimal(Request.QueryString["POG_ID"]));

                if (lResult.IsValid)
                {
                    this.lstAllOperators.Items.Clear();
                    // Text and value columns are set before DataBind; one result supplies both
                    // operator names and PRS_IDs.
                    this.lstAllOperators.DataTextField = TableDefinitions.UserTd._USR_NAME.Name;
                    this.lstAllOperators.DataValueField = TableDefinitions.PersonnelXPosUserLevelsTd._PRS_ID.Name;
                    this.lstAllOperators.DataSource = (DataTable)lResult.ReturnObject;
                    this.lstAllOperators.DataBind();
                }
                else
                {
                    MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), 0);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }
        private void Interface_SaveRegister()
        {
            OperationResult lResult;

            List<DataFieldCollection> lRows = new List<DataFieldCollection>();

            // An empty hidden field yields an empty list, so the group is sent with no operators
            // rather than with one blank id.
            if (!string.IsNullOrEmpty(this.hidSelOperators.Value))
            {
                foreach (string rows in this.hidSelOperators.Value.Split(';'))
                {
                    DataFieldCollection row = new DataFieldCollection();

                    // Each entry pairs the raw POG_ID query text with one PRS_ID, e.g. "3;7" gives
                    // two rows; the call below passes the group id in decimal form.
                    row.Add(TableDefinitions.PersonnelXPosUserLevelsTd._POG_ID, Request.QueryString["POG_ID"]);
                    row.Add(TableDefinitions.PersonnelXPosUserLevelsTd._PRS_ID, rows);

                    lRows.Add(row);
                }
            }

            // The whole selection is sent in one call together with the group id.
            lResult = WebAdminExternalInterfaces.PersonnelXPosUserLevels.UpdatePosOperatorGroup(LocalInstance.ConnectionInfo, DataObjects.Extensions.DBToDecimal(Request.QueryString["POG_ID"]), lRows);

            if (lResult.IsValid)
            {
                Response.Redirect(MasterPage.BaseURL + @"Seltefen/Admin/PosOperatorGroups/PosOperatorGroupsList.aspx");
            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), 0);
            }
        }

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Returns to the list without saving the selection.
            Response.Redirect(MasterPage.BaseURL + @"Seltefen/Admin/PosOperatorGroups/PosOperatorGroupsList.aspx");
        }
        #endregion
    }
}
