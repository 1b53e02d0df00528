/*
 * Assigns operators to a single POS operator group, identified by POG_ID in the query string. On
 * the first request, LoadListOperators binds every operator row returned for the group into
 * lstAllOperators. LoadForm then shows the group description and writes the ids of the operators
 * already in the group into hidSelOperators as a ';'-joined string. On save, that string is split
 * into one DataFieldCollection per operator and passed with the group id to
 * PersonnelXPosUserLevels.UpdatePosOperatorGroup. After a successful save the page returns to the
 * group list.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Data;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
    using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

    /// <summary>
    /// Code Behind for PosOperatorGroupsXOperatorsForm page
    /// </summary>
    public partial class PosOperatorGroupsXOperatorsForm : BaseSeltefenPage
    {
        /// <summary>
        /// Load controls and its properties before page rendered.
        /// </summary>
        private void Interface_LoadPage()
        {
            // Any exception is shown as an error alert instead of ending the request.
            try
            {
                LoadHeader();

                if (!this.Page.IsPostBack)
                {
                    // The list is bound before LoadForm builds the selection. Both run only on the
                    // first request, and on postbacks hidSelOperators carries the posted
                    // selection.
                    LoadListOperators();
                    LoadForm();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        
        /// <summary>
        /// Method that Load controls and its properties before page rendered.
        /// </summary>
        private void LoadForm()
        {
            try
            {
                // The POG_ID query value is converted with Extensions.DBToDecimal, and the same
                // conversion is repeated for every later call on this page.
                OperationResult objOperationResult = PosOperatorGroups.GetRow(LocalInstance.ConnectionInfo, Extensions.DBToDecimal(Request.QueryString["POG_ID"]));

                if (objOperationResult.IsValid)
                {
                    // If ReturnObject is null, indexing it throws a NullReferenceException, which
                    // the catch below turns into an alert.
                    litPOG_DESC.Text = ((System.Data.DataRow)objOperationResult.ReturnObject)[TableDefinitions.PosOperatorGroupsTd._POG_DESC.Name].ToString();

                    // The result variable is reused, so the check further down reports whichever
                    // call failed, the description lookup or this list.
                    objOperationResult = PersonnelXPosUserLevels.ListByPosOperatorGroup(LocalInstance.ConnectionInfo, Extensions.DBToDecimal(Request.QueryString["POG_ID"]));

                    if (objOperationResult.IsValid)
                    {
                        System.Data.DataTable dtb = (System.Data.DataTable)objOperationResult.ReturnObject;
                        System.Data.DataRow[] rows;
                        // The invariant culture keeps the number in the plain form that a
                        // DataTable.Select expression parses. For example, 12 gives the column
                        // name followed by " = 12", which keeps only the rows of this group.
                        rows = dtb.Select(TableDefinitions.PersonnelXPosUserLevelsTd._POG_ID.Name + " = " + Extensions.DBToDecimal(Request.QueryString["POG_ID"]).ToString(CultureInfo.InvariantCulture));
                        foreach (System.Data.DataRow dr in rows)
                        {
                            // Joins the PRS_IDs with ';'. For example, operators 5 and 9 give
                            // "5;9", the same form Interface_SaveRegister splits.
                            if (hidSelOperators.Value == string.Empty)
                                hidSelOperators.Value = dr[TableDefinitions.PersonnelXPosUserLevelsTd._PRS_ID.Name].ToString();
                            else
                                hidSelOperators.Value = hidSelOperators.Value + ";" + dr[TableDefinitions.PersonnelXPosUserLevelsTd._PRS_ID.Name].ToString();
                        }
                    }
                }

                if (!objOperationResult.IsValid)
                ((BaseMaster)base.MasterPage).JavaScriptAlert(objOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Method that Load controls and its properties before page rendered.
        /// </summary>
        private void LoadListOperators()
        {
            OperationResult objOperationResult = new OperationResult();

            try
            {
                // This is the same call LoadForm makes. Every returned row becomes an option, with
                // USR_NAME as the text and PRS_ID as the value.
                objOperationResult = PersonnelXPosUserLevels.ListByPosOperatorGroup(LocalInstance.ConnectionInfo, Extensions.DBToDecimal(Request.QueryString["POG_ID"]));

                if (objOperationResult.IsValid)
                {
                    this.lstAllOperators.Items.Clear();
                    this.lstAllOperators.DataTextField = TableDefinitions.UserTd._USR_NAME.Name;
                    this.lstAllOperators.DataValueField = TableDefinitions.PersonnelXPosUserLevelsTd._PRS_ID.Name;
                    this.lstAllOperators.DataSource = (System.Data.DataTable)objOperationResult.ReturnObject;
                    this.lstAllOperators.DataBind();
                }
                else
                {
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(objOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Method that saves the operators selected for the group
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult objOperationResult;
            List<DataFieldCollection> pLstData = new List<DataFieldCollection>();
            DataFieldCollection objDataFieldCollection;

            // An empty selection adds no items, but the update below still runs with an empty
            // list.
            if (!string.IsNullOrEmpty(hidSelOperators.Value))
            {
                foreach (string strItem in hidSelOperators.Value.Split(';'))
                {
                    objDataFieldCollection = new DataFieldCollection();
                    // The group id is added as the raw query-string text, while the update call
                    // below receives the converted decimal.
                    objDataFieldCollection.Add(TableDefinitions.PersonnelXPosUserLevelsTd._POG_ID, Request.QueryString["POG_ID"]);
                    objDataFieldCollection.Add(TableDefinitions.PersonnelXPosUserLevelsTd._PRS_ID, strItem);
                    pLstData.Add(objDataFieldCollection);
                }
            }

            // The group id and the full list of selected operators go to a single call.
            objOperationResult = PersonnelXPosUserLevels.UpdatePosOperatorGroup(LocalInstance.ConnectionInfo, Extensions.DBToDecimal(Request.QueryString["POG_ID"]), pLstData);

            if (objOperationResult.IsValid)
            {
                string strPage;
                strPage = MasterPage.BaseURL + "Seltefen/Admin/PosOperatorGroups/PosOperatorGroupsList.aspx";
                // Returns to the list only on success. On failure the page stays and shows the
                // errors.
                Response.Redirect(strPage);
            }
            else
            {
                MasterPage.JavaScriptAlert(objOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #region Events
        /// <summary>
        /// Page load event
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Save event realized by btnSave.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        /// Back button event where the method is responsible for driving the page to PosOperatorGroupsList.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Returns to the list without saving the selection.
            string strPage = ((BaseMaster)base.MasterPage).BaseURL + "Seltefen/Admin/PosOperatorGroups/PosOperatorGroupsList.aspx";
            Response.Redirect(strPage);
        }
        #endregion
    }
}
