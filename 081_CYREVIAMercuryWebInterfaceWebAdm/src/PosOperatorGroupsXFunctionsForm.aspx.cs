/*
 * Edits which active POS functions belong to the operator group whose ID arrives as the POG_ID
 * query string. On the first request the page fills a list of active functions and writes the
 * group's currently assigned function IDs into the hidden field hidSelFunctions as a
 * semicolon-separated string. On save that field is split back into IDs, one row per ID is built,
 * and the whole set is handed to PosOperatorGroupsXFunctions.Save together with the group ID.
 * Success redirects to the group list, and failures are shown through the master page's JavaScript
 * alert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class PosOperatorGroupsXFunctionsForm : BaseSeltefenPage
    {
        #region Methods

        void Interface_LoadPage()
        {
            try
            {
                LoadHeader();
                
                // Loading only on the first request keeps the selection posted back in
                // hidSelFunctions; running LoadForm on a postback would append the stored IDs to
                // that posted value again.
                if (!Page.IsPostBack)
                {
                    LoadListFunctions();
                    LoadForm();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        void LoadForm()
        {
            try
            {
                // A POG_ID that is absent from the query string makes the indexer return null, and
                // the resulting failure is caught below and shown as an alert.
                OperationResult objResult = PosOperatorGroups.GetRow(LocalInstance.ConnectionInfo, Request.QueryString["POG_ID"].DBToDecimal());

                if (objResult.IsValid)
                {
                    litPOG_DESC.Text = ((DataRow) objResult.ReturnObject)[TableDefinitions.PosOperatorGroupsTd._POG_DESC.Name].ToString();

                    // objResult is reassigned here, so the check further down reports whichever of
                    // the two calls failed, the group lookup or the assignment list.
                    objResult = PosOperatorGroupsXFunctions.ListByGroup(LocalInstance.ConnectionInfo, Request.QueryString["POG_ID"].DBToDecimal());

                    if (objResult.IsValid)
                    {
                        DataTable objTable = (DataTable) objResult.ReturnObject;

                        // Builds the semicolon-joined list, for example rows with POSF_ID 3 and 7
                        // give "3;7", with no separator before the first ID.
                        foreach (DataRow objRow in objTable.Rows)
                        {
                            if (hidSelFunctions.Value == string.Empty)
                            {
                                hidSelFunctions.Value = objRow[TableDefinitions.PosFunctionsTd._POSF_ID.Name].ToString();
                            }
                            else
                            {
                                hidSelFunctions.Value = hidSelFunctions.Value + ";" + objRow[TableDefinitions.PosFunctionsTd._POSF_ID.Name].ToString();
                            }
                        }
                    }
                }

                if (!objResult.IsValid)
                    ((BaseMaster)MasterPage).JavaScriptAlert(objResult.GetErrorMessages());
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        void LoadListFunctions()
        {
            OperationResult objResult = new OperationResult();

            try
            {
                DataFieldCollection objColumns = new DataFieldCollection();

                // Filters the function list to rows whose status equals RegStatus.Active, so
                // inactive functions cannot be offered for selection.
                objColumns.Add(TableDefinitions.PosFunctionsTd._POSF_STATUS, RegStatus.Active.ToString());

                objResult = PosFunctions.List(LocalInstance.ConnectionInfo, objColumns);

                if (objResult.IsValid)
                {
                    // Clearing first keeps a repeated bind from leaving earlier items in the list.
                    lstAllFunctions.Items.Clear();
                    lstAllFunctions.DataTextField = TableDefinitions.PosFunctionsTd._POSF_DESCRIPTION.Name;
                    lstAllFunctions.DataValueField = TableDefinitions.PosFunctionsTd._POSF_ID.Name;
                    lstAllFunctions.DataSource = (DataTable)objResult.ReturnObject;
                    lstAllFunctions.DataBind();
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(objResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        void Interface_SaveRegister()
        {
            OperationResult objResult;
            List<DataFieldCollection> lstInsert = new List<DataFieldCollection>();
            String strURL;
            
            // With an empty field no rows are built, but Save is still called with the empty list
            // for this group.
            if (!string.IsNullOrEmpty(hidSelFunctions.Value))
            {
                // "3;7" splits into "3" and "7", and each value becomes one row pairing the group
                // ID with that function ID.
                string[] sSelectedValues = hidSelFunctions.Value.Split(';');

                DataFieldCollection objColumns;

                foreach (string sID in sSelectedValues)
                {
                    objColumns = new DataFieldCollection();

                    // The group ID is stored here as the raw query string text, while Save
                    // receives the same value converted to decimal.
                    objColumns.Add(TableDefinitions.PosOperatorGroupsXFunctionsTd._POG_ID, Request.QueryString["POG_ID"]);
                    objColumns.Add(TableDefinitions.PosOperatorGroupsXFunctionsTd._POSF_ID, sID);

                    lstInsert.Add(objColumns);
                }
            }
           
            // The group ID is passed separately from the rows, so an empty list still names the
            // group being saved.
            objResult = PosOperatorGroupsXFunctions.Save(LocalInstance.ConnectionInfo, Request.QueryString["POG_ID"].DBToDecimal(), lstInsert);

            if (objResult.IsValid)
            {
                strURL = ((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/PosOperatorGroups/PosOperatorGroupsList.aspx";

                Response.Redirect(strURL);
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(objResult.GetErrorMessages());
            }
        }

        #endregion Methods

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
            String strURL = ((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/PosOperatorGroups/PosOperatorGroupsList.aspx";
            Response.Redirect(strURL);
        }
    }   
}
