/*
 * Backs an admin form that creates or edits one fingerprint accuracy detail record: a register
 * accuracy, a request accuracy, and the user types and conditions linked to it. Page_Load reads
 * the query string once and stores the state in hidden fields. hdnFingerPrintMT holds the parent
 * id and hdnIsUpdate holds "0" for a new record or the detail id for an existing one. Each setup
 * path fills the "available" list boxes, and the update path also loads the assigned lists and
 * removes their items from the available ones. btnSave_Click validates the text boxes, builds
 * field collections from the inputs and hidden id lists, then inserts or updates depending on
 * hdnIsUpdate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.App;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Description: Finger print accuracy details page
    /// </summary>   
    public partial class FingerAccuracyDetails : BaseSeltefenPage
    {
        #region Page_Events

        /// <summary>
        /// Event when the page is loading
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so the header is rebuilt each time;
            // everything below runs only on the first GET.
            LoadHeader();

            // On postback the controls keep their values from view state, so reloading here would
            // overwrite what the user entered or selected.
            if (!IsPostBack)
                //Id allow send to page details
                if (!string.IsNullOrEmpty(Request.QueryString["fpadid"]))
                {
                    // The parent id is kept in a hidden field so the save and back handlers can
                    // still use it after postbacks, when the query string is no longer read.
                    this.hdnFingerPrintMT.Value = Request.QueryString["fpamid"].ToString();
                    //If the Id is new record go to page prepare to insert
                    if (Request.QueryString["fpadid"].ToString() == "NEW")
                    {
                        // "0" marks insert mode; btnSave_Click converts this value to decimal and
                        // treats anything not greater than zero as a new record.
                        this.hdnIsUpdate.Value = "0";
                        PrepareToInsert();
                    }
                    else
                        //If is comming from list page update page
                    {
                        // The detail id from the query string becomes the update key;
                        // PrepareToUpdate and btnSave_Click both parse it with Convert.ToDecimal.
                        this.hdnIsUpdate.Value = Request.QueryString["fpadid"].ToString();
                        PrepareToUpdate();
                    }

                }
        }

        /// <summary>
        /// Event button back click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Returns to the list page filtered by the same parent id that arrived in the fpamid
            // query parameter.
            Response.Redirect(String.Format("FingerAccuracy.aspx?fpamid={0}", this.hdnFingerPrintMT.Value));
        }

        /// <summary>
        /// Event button save click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            //Operation Result to validate operation
            OperationResult lOperationResult = new OperationResult();
            
            //id
            decimal lFPAD_ID = Convert.ToDecimal(hdnIsUpdate.Value);

            //validate fields
            lOperationResult = ValidateFields();
            //Validated operation is OK
            if (lOperationResult.IsValid)
            {

                // One collection holds the detail row's columns; the same collection serves the
                // insert and the update, and the update path adds the key afterward.
                DataFieldCollection lDataFields = new DataFieldCollection();


                lDataFields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAM_ID, hdnFingerPrintMT.Value.DBToDecimal());
                lDataFields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_REGISTERACCURACY, txtRegisterAccuracy.Text.DBToDecimal());
                lDataFields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_REQUESTACCURACY, txtRequestAccuracy.Text.DBToDecimal());

                lDataFields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_REGUSER, this.SessionUser.TruncName);
                // The registration user and timestamp are overwritten on every save, so an update
                // records who changed the row last.
                lDataFields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_REGDATE, DateTime.Now.DBToDateTime());

                // lValues collects user-type link rows and lConditions collects condition link
                // rows; they are passed to the data layer as separate lists in that order.
                List<DataFieldCollection> lValues = new List<DataFieldCollection>();
                List<DataFieldCollection> lConditions = new List<DataFieldCollection>();

                //If id > 0 update record
                if (lFPAD_ID > 0)
                {
                    // The primary key is added only in update mode, so the update routine knows
                    // which detail row to change.
                    lDataFields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_ID, lFPAD_ID);

                    //accuracy x user types table
                    if (!String.IsNullOrEmpty(hdnUserTypesSelected.Value))
                    {
                        // The hidden field carries a comma-separated id list posted back from the
                        // page; for example "3,7" yields two link rows with user type ids 3 and 7,
                        // each given status "A".
                        foreach (var lId in hdnUserTypesSelected.Value.Split(','))
                        {
                            DataFieldCollection lFingerPrintAccuracyDtXUserType = new DataFieldCollection();

                            lFingerPrintAccuracyDtXUserType.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._UT_ID, lId.DBToDecimal());
                            // In update mode the detail id is already known, so each link row
                            // carries it directly.
                            lFingerPrintAccuracyDtXUserType.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPAD_ID, lFPAD_ID);
                            lFingerPrintAccuracyDtXUserType.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_STATUS, "A");
                            lFingerPrintAccuracyDtXUserType.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_REGDATE, DateTime.Now.DBToDateTime());
                            lFingerPrintAccuracyDtXUserType.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_REGUSER, this.SessionUser.TruncName);

                            lValues.Add(lFingerPrintAccuracyDtXUserType);
                        }

                    }

                    //accuracy x condition table
                    if (!String.IsNullOrEmpty(hdnConditionsSeleted.Value))
                    {
                        // Same pattern for conditions: each id in the posted comma-separated list
                        // becomes one active link row for this detail record.
                        foreach (var lId in hdnConditionsSeleted.Value.Split(','))
                        {
                            DataFieldCollection lFingerPrintAccDtXCondition = new DataFieldCollection();

                            lFingerPrintAccDtXCondition.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAC_ID, lId.DBToDecimal());
                            lFingerPrintAccDtXCondition.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAD_ID, lFPAD_ID);
                            lFingerPrintAccDtXCondition.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAFPAC_STATUS, "A");
                            lFingerPrintAccDtXCondition.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAFPAC_REGDATE, DateTime.Now.DBToDateTime());
                            lFingerPrintAccDtXCondition.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAFPAC_REGUSER, this.SessionUser.TruncName);

                            lConditions.Add(lFingerPrintAccDtXCondition);
                        }
                    }

                    //update operation
                    lOperationResult = DataObjects.DataObjects.FingerPrintAccuracyDt.Update(lDataFields, lConditions, lValues, LocalInstance.ConnectionInfo, null);
                }
                else
                {

                    // New detail rows start with status "A", the same value the link listings
                    // filter on when the record is reloaded.
                    lDataFields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_STATUS, "A");

                    //accuracy x user types table
                    if (!String.IsNullOrEmpty(hdnUserTypesSelected.Value))
                    {

                        // Unlike the update branch, these link rows carry no detail id, because
                        // none exists until the insert runs; they are handed to Insert together
                        // with the detail row.
                        foreach (var lId in hdnUserTypesSelected.Value.Split(','))
                        {
                            DataFieldCollection lFingerPrintAccuracyDtXUserType = new DataFieldCollection();

                            lFingerPrintAccuracyDtXUserType.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._UT_ID, lId.DBToDecimal());
                            lFingerPrintAccuracyDtXUserType.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_STATUS, "A");
                            lFingerPrintAccuracyDtXUserType.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_REGDATE, DateTime.Now.DBToDateTime());
                            lFingerPrintAccuracyDtXUserType.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_REGUSER, this.SessionUser.TruncName);

                            lValues.Add(lFingerPrintAccuracyDtXUserType);
                        }

                    }

                    //accuracy x condition table
                    if (!String.IsNullOrEmpty(hdnConditionsSeleted.Value))
                    {
                        // Condition link rows for a new record are built the same way, also
                        // without a detail id.
                        foreach (var lId in hdnConditionsSeleted.Value.Split(','))
                        {
                            DataFieldCollection lFingerPrintAccDtXCondition = new DataFieldCollection();

                            lFingerPrintAccDtXCondition.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAC_ID, lId.DBToDecimal());
                            lFingerPrintAccDtXCondition.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAFPAC_STATUS, "A");
                            lFingerPrintAccDtXCondition.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAFPAC_REGDATE, DateTime.Now.DBToDateTime());
                            lFingerPrintAccDtXCondition.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAFPAC_REGUSER, this.SessionUser.TruncName);

                            lConditions.Add(lFingerPrintAccDtXCondition);
                        }
                    }

                    //insert operation
                    lOperationResult = DataObjects.DataObjects.FingerPrintAccuracyDt.Insert(lDataFields, lConditions, lValues, LocalInstance.ConnectionInfo, null);
                }
            }
            //Operation succeeded
            if (lOperationResult.IsValid)
            {
                // The operation's return value becomes the new hdnIsUpdate. For example, an insert
                // that returns 15 switches the page to update mode, so a second Save updates row
                // 15 instead of inserting again.
                hdnIsUpdate.Value = lOperationResult.ReturnObject.ToString();
                // Reloads the text boxes and both pairs of list boxes from the database so the
                // form shows what was stored.
                PrepareToUpdate();
                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject(lOperationResult.OperationMessages[0]).ToString(), (byte)JavaScriptAlertType.Success);
            }
            else
                //Code to show errors operation
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(lOperationResult.GetErrorMessages(), (byte)JavaScriptAlertType.Error);
            }

        }

        #endregion Page_Events

        #region Local_Methods

        /// <summary>
        /// Load list of conditions
        /// </summary>
        private void LoadListConditions()
        {
            // Loads every condition with an empty filter so the available list starts complete;
            // assigned items are removed later by LoadFingerAccuracyXConditions.
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lFilterFields = new DataFieldCollection();

            // The result is used only when IsValid is true; on failure the list box is left
            // unbound and no message is shown.
            lOperationResult = DataObjects.DataObjects.FingerPrintAccuracyCondition.List(lFilterFields, LocalInstance.ConnectionInfo, null);

            if (lOperationResult.IsValid)
            {
                // The column names come from the table definitions, so the option values are
                // condition ids and the option texts are descriptions.
                lstConditions.DataValueField = TableDefinitions.FingerPrintAccuracyConditionTd._FPAC_ID.Name;
                lstConditions.DataTextField = TableDefinitions.FingerPrintAccuracyConditionTd._FPAC_DESC.Name;
                lstConditions.DataSource = (DataTable)lOperationResult.ReturnObject;
                lstConditions.DataBind();
            }

        }

        /// <summary>
        /// Load list of user types
        /// </summary>
        private void LoadListUserTypes()
        {
            // Loads every user type with an empty filter to fill the available user-type list.
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lFilterFields = new DataFieldCollection();
            
            // This List call takes no transaction argument, unlike the other listing calls in this
            // page.
            lOperationResult = DataObjects.UserType.List(lFilterFields, LocalInstance.ConnectionInfo);

            if (lOperationResult.IsValid)
            {
                // Option values are user type ids, which must match the ids the link listing
                // returns so the duplicate removal can find them.
                lstUserTypes.DataValueField = TableDefinitions.UserTypesTd._UT_ID.Name;
                lstUserTypes.DataTextField = TableDefinitions.UserTypesTd._UT_DESC.Name;
                lstUserTypes.DataSource = (DataTable)lOperationResult.ReturnObject;
                lstUserTypes.DataBind();
            }

        }

        /// <summary>
        /// Prepare page to update
        /// </summary>
        private void PrepareToUpdate()
        {
            // Rebuilds the whole edit view from the id in hdnIsUpdate; it is called on first load
            // for an existing record and again after each successful save.
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lFilterFields = new DataFieldCollection();


            // The detail read goes through this transaction object; the link listings below pass
            // null instead.
            Transaction lTransaction = new Transaction(Instance.CreateDatabase(LocalInstance.ConnectionInfo));
            // The full lists must be bound before the assigned lists are loaded, because the
            // assigned-list loaders remove matching items from these full lists.
            LoadListUserTypes();
            LoadListConditions();

            decimal lFPAD_ID = Convert.ToDecimal(hdnIsUpdate.Value);

            lFilterFields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_ID, lFPAD_ID);

            lOperationResult = DataObjects.DataObjects.FingerPrintAccuracyDt.List(lFilterFields, LocalInstance.ConnectionInfo, lTransaction);

            if (lOperationResult.IsValid)
            {
                DataTable lDataTable = (DataTable)lOperationResult.ReturnObject;
                // With no row for the id, the text boxes stay as they are and the assigned lists
                // are not loaded, so only the full available lists are shown.
                if (lDataTable.Rows.Count > 0)
                {
                    this.txtRegisterAccuracy.Text = lDataTable.Rows[0][TableDefinitions.FingerPrintAccuracyDtTd._FPAD_REGISTERACCURACY.Name].ToString();
                    this.txtRequestAccuracy.Text = lDataTable.Rows[0][TableDefinitions.FingerPrintAccuracyDtTd._FPAD_REQUESTACCURACY.Name].ToString();


                    // Runs only after the detail row is confirmed to exist.
                    LoadFingerAccuracyXUserType(lFPAD_ID);
                    LoadFingerAccuracyXConditions(lFPAD_ID);
                }

            }



        }

        /// <summary>
        /// Load finger accuracy condition table
        /// </summary>
        /// <param name="pFPAD_ID"></param>
        private void LoadFingerAccuracyXConditions(decimal pFPAD_ID)
        {
            // Fills the assigned-conditions list with the condition links of one detail record and
            // removes those conditions from the available list.
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lFilterFields = new DataFieldCollection();

            lFilterFields.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAD_ID, pFPAD_ID);
            // Only links with status "A" are shown, matching the status the save handler writes.
            lFilterFields.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAFPAC_STATUS, "A");

            lOperationResult = DataObjects.DataObjects.FingerPrintAccDtXCondition.List(lFilterFields, LocalInstance.ConnectionInfo, null);

            if (lOperationResult.IsValid)
            {
                // Text comes from the condition table's description column while values come from
                // the link's condition id, so the link listing's result must include that
                // description column for binding to succeed.
                lstConditionsXFingerAccuracy.DataTextField = TableDefinitions.FingerPrintAccuracyConditionTd._FPAC_DESC.Name;
                lstConditionsXFingerAccuracy.DataValueField = TableDefinitions.FingerPrintAccDtXConditionTd._FPAC_ID.Name;
                lstConditionsXFingerAccuracy.DataSource = (DataTable)lOperationResult.ReturnObject;
                lstConditionsXFingerAccuracy.DataBind();

                //remove duplicated options
                foreach (ListItem lItem in lstConditionsXFingerAccuracy.Items)
                    if (lstConditions.Items.Contains(lItem))
                        lstConditions.Items.Remove(lItem);

            }

        }

        /// <summary>
        /// Load finger accuracy user type
        /// </summary>
        /// <param name="pFPAD_ID"></param>
        private void LoadFingerAccuracyXUserType(decimal pFPAD_ID)
        {
            // Mirror of LoadFingerAccuracyXConditions for user types: loads active links for the
            // record and strips them from the available user types.
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lFilterFields = new DataFieldCollection();

            lFilterFields.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPAD_ID, pFPAD_ID);
            lFilterFields.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_STATUS, "A");

            lOperationResult = DataObjects.DataObjects.FingerPrintAccuracyDtXUserType.List(lFilterFields, LocalInstance.ConnectionInfo, null);

            if (lOperationResult.IsValid)
            {
                // Binds the description from the user-types table and the user type id from the
                // link table, so the listing has to return both columns.
                lstUserTypesXFingerAccuracy.DataTextField = TableDefinitions.UserTypesTd._UT_DESC.Name;
                lstUserTypesXFingerAccuracy.DataValueField = TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._UT_ID.Name;
                lstUserTypesXFingerAccuracy.DataSource = (DataTable)lOperationResult.ReturnObject;
                lstUserTypesXFingerAccuracy.DataBind();

                //remove duplicated options
                foreach (ListItem lItem in lstUserTypesXFingerAccuracy.Items)
                    if (lstUserTypes.Items.Contains(lItem))
                        lstUserTypes.Items.Remove(lItem);

            }

        }

        /// <summary>
        /// Prepare page to Insert
        /// </summary>
        private void PrepareToInsert()
        {
            // A new record has no links, so only the full available lists are filled and the text
            // boxes stay empty.
            LoadListUserTypes();
            LoadListConditions();
        }

        /// <summary>
        /// Validate fields
        /// </summary>
        /// <returns></returns>
        private OperationResult ValidateFields()
        {
            // Collects every error rather than stopping at the first, so the alert can report both
            // fields at once.
            OperationResult lOperationResult = new OperationResult();

            if (String.IsNullOrEmpty(txtRegisterAccuracy.Text))
                lOperationResult.AddErrorMessage(GetLocalResourceObject("RegisterAccuracyNotNull").ToString());

            if (String.IsNullOrEmpty(txtRequestAccuracy.Text))
                lOperationResult.AddErrorMessage(GetLocalResourceObject("RequestAccuracyNotNull").ToString());

            // The numeric checks run only when both boxes are non-empty, so an empty box reports
            // only its "NotNull" message.
            if (lOperationResult.IsValid)
            {
                decimal lRegisterAccuracy;
                // Text that does not parse as decimal, or any value above 100, fails; for example
                // "100" passes and "100.5" or "abc" fails. The check has no lower bound.
                if (!decimal.TryParse(txtRegisterAccuracy.Text, out lRegisterAccuracy) || lRegisterAccuracy > 100)
                    lOperationResult.AddErrorMessage(GetLocalResourceObject("RegisterAccuracyLimit").ToString());

                decimal lRequestAccuracy;
                if (!decimal.TryParse(txtRequestAccuracy.Text, out lRequestAccuracy) || lRequestAccuracy > 100)
                    lOperationResult.AddErrorMessage(GetLocalResourceObject("RequestAccuracyLimit").ToString());
            }
             
                

            // btnSave_Click saves nothing when this result is not valid and shows its error
            // messages instead.
            return lOperationResult;
        }

#endregion Local_Methods
}
}
