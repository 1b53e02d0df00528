/*
 * Backs an admin web form that creates or edits one finger-accuracy detail record, made of a
 * register accuracy, a request accuracy and the user types and conditions linked to it. On the
 * first request the query string picks the mode: an existing detail id loads its values and splits
 * each pair of list boxes into available and linked items, while "NEW" loads only the available
 * lists. The hidden fields carry the detail id, the master id and the comma-separated selections
 * across postbacks. Saving validates both accuracy fields, builds one field set for the detail
 * plus one per selected link, then inserts or updates and reloads the page in update mode.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Session state is required because saving stamps each row with the name of the current
    /// session user.
    /// </summary>
    public class FingerAccuracyDetails : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        #region Controls

        /// <summary>
        /// Holds the detail id being edited, or "0" for a new record; btnSave_Click treats any
        /// value above zero as an update.
        /// </summary>
        protected HiddenField hdnIsUpdate;
        /// <summary>
        /// Comma-separated user type ids posted back by the page, for example "3,7"; an empty value
        /// links no user types.
        /// </summary>
        protected HiddenField hdnUserTypesSelected;
        /// <summary>
        /// Comma-separated condition ids, read the same way as the user type selection.
        /// </summary>
        protected HiddenField hdnConditionsSeleted;
        /// <summary>
        /// Master id taken from the query string, used both as the detail's parent key on save and
        /// to build the back link.
        /// </summary>
        protected HiddenField hdnFingerPrintMT;
        protected Literal litRegisterAccuracy;
        protected TextBox txtRegisterAccuracy;
        protected Literal litRequestAccuracy;
        protected TextBox txtRequestAccuracy;
        protected Literal litUserType;
        protected ListBox lstUserTypes;
        protected ListBox lstUserTypesXFingerAccuracy;
        protected Literal litCondition;
        protected ListBox lstConditions;
        protected ListBox lstConditionsXFingerAccuracy;
        protected Button btnSave;
        protected Button btnBack;
        protected HtmlGenericControl Fieldset1;

        #endregion

        #region Attributes

        /// <summary>
        /// Casts the request's profile to the default profile type, so another profile type would
        /// make the cast throw.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// Returns the application object handling the current request.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        #endregion

        /// <summary>
        /// The header loads on every request, but the query string is read only on the first GET,
        /// because on postbacks the hidden fields and list contents come back through view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.LoadHeader();
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["fpadid"].ToString()))
                {
                    // Stored before the mode split, so both new and existing records keep the
                    // master id for saving and for the back link.
                    hdnFingerPrintMT.Value = Request.QueryString["fpamid"].ToString();
                    // Any value other than "NEW" is taken as a detail id, for example "15" edits
                    // record 15, while "NEW" sets the id to "0" so the save goes down the insert
                    // path.
                    if (Request.QueryString["fpadid"].ToString() != "NEW")
                    {
                        hdnIsUpdate.Value = Request.QueryString["fpadid"].ToString();
                        PrepareToUpdate();
                    }
                    else
                    {
                        hdnIsUpdate.Value = "0";
                        PrepareToInsert();
                    }
                } 
            }
            
        }

        /// <summary>
        /// Fills the available-conditions list with every condition, since the filter collection
        /// stays empty; a failed query leaves the list untouched.
        /// </summary>
        private void LoadListConditions()
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection vFilters = new DataFieldCollection();

            oResult = DataObjects.DataObjects.FingerPrintAccuracyCondition.List(vFilters, LocalInstance.ConnectionInfo, null);
            if (oResult.IsValid)
            {
                lstConditions.DataValueField = TableDefinitions.FingerPrintAccuracyConditionTd._FPAC_ID.Name;
                lstConditions.DataTextField = TableDefinitions.FingerPrintAccuracyConditionTd._FPAC_DESC.Name;
                lstConditions.DataSource = (DataTable)oResult.ReturnObject;
                lstConditions.DataBind();
              
            }
        }

        /// <summary>
        /// Fills the available user types list with every user type, binding the id as value and
        /// the description as text.
        /// </summary>
        private void LoadListUserTypes()
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection vFilters = new DataFieldCollection();
            
            oResult = UserType.List(vFilters, LocalInstance.ConnectionInfo);
            if (oResult.IsValid)
            {
                lstUserTypes.DataValueField = TableDefinitions.UserTypesTd._UT_ID.Name;
                lstUserTypes.DataTextField = TableDefinitions.UserTypesTd._UT_DESC.Name;
                lstUserTypes.DataSource = (DataTable)oResult.ReturnObject;
                lstUserTypes.DataBind();
            }
        }

        /// <summary>
        /// Both available lists must be bound before the linked lists load, because the linked
        /// loaders remove their items from the available lists and would find nothing to remove
        /// otherwise.
        /// </summary>
        private void PrepareToUpdate()
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection vFilters = new DataFieldCollection();
            // Only the detail lookup below runs in this transaction; the list loads it calls pass
            // null.
            Transaction oTransaction = new Transaction(DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo));

            LoadListUserTypes();
            LoadListConditions();

            // Reads the id back from the hidden field, so the field must hold a decimal string
            // here, whether set from the query string or from a save result.
            decimal vFPAD_ID = Convert.ToDecimal(hdnIsUpdate.Value);

            vFilters.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_ID, vFPAD_ID);

            oResult = DataObjects.DataObjects.FingerPrintAccuracyDt.List(vFilters, LocalInstance.ConnectionInfo, oTransaction);

            if (oResult.IsValid)
            {
                DataTable dtFingerPrintAccuracyDt = (DataTable)oResult.ReturnObject;
                // With no matching row the text boxes stay as they were and neither linked list is
                // loaded, leaving all items available.
                if (dtFingerPrintAccuracyDt.Rows.Count > 0)
                {
                    txtRegisterAccuracy.Text = dtFingerPrintAccuracyDt.Rows[0][TableDefinitions.FingerPrintAccuracyDtTd._FPAD_REGISTERACCURACY.Name].ToString();
                    txtRequestAccuracy.Text = dtFingerPrintAccuracyDt.Rows[0][TableDefinitions.FingerPrintAccuracyDtTd._FPAD_REQUESTACCURACY.Name].ToString();

                    LoadFingerAccuracyXUserType(vFPAD_ID);
                    LoadFingerAccuracyXConditions(vFPAD_ID);
                }  
            }
        }

        /// <summary>
        /// Loads only links with status "A" for this detail and moves them out of the
        /// available-conditions list, so each condition shows on just one side.
        /// </summary>
        private void LoadFingerAccuracyXConditions(decimal pFPAD_ID)
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection vFilters = new DataFieldCollection();

            vFilters.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAD_ID, pFPAD_ID);
            vFilters.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAFPAC_STATUS, "A");

            oResult = DataObjects.DataObjects.FingerPrintAccDtXCondition.List(vFilters, LocalInstance.ConnectionInfo, null);

            if (oResult.IsValid)
            {
                // The text column name comes from the condition table definition, so the link
                // query's result must include the condition description column for binding to
                // work.
                lstConditionsXFingerAccuracy.DataTextField = TableDefinitions.FingerPrintAccuracyConditionTd._FPAC_DESC.Name;
                lstConditionsXFingerAccuracy.DataValueField = TableDefinitions.FingerPrintAccDtXConditionTd._FPAC_ID.Name;
                lstConditionsXFingerAccuracy.DataSource = (DataTable)oResult.ReturnObject;
                lstConditionsXFingerAccuracy.DataBind();

                // ListItemCollection.Contains compares value and text, so an available item is
                // removed only when both its id and description match the linked item; the loop
                // enumerates the linked list, so removing from the other list is allowed.
                foreach(ListItem oLstItem in lstConditionsXFingerAccuracy.Items){
                    if (lstConditions.Items.Contains(oLstItem))
                    {
                        lstConditions.Items.Remove(oLstItem);
                    }   
                }
            }
            
        }

        /// <summary>
        /// Mirrors the condition loader for user types: active links are bound on the right and
        /// their matches are removed from the available user types.
        /// </summary>
        private void LoadFingerAccuracyXUserType(decimal pFPAD_ID)
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection vFilters = new DataFieldCollection();

            vFilters.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPAD_ID, pFPAD_ID);
            vFilters.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_STATUS, "A");

            oResult = DataObjects.DataObjects.FingerPrintAccuracyDtXUserType.List(vFilters, LocalInstance.ConnectionInfo, null);

            if (oResult.IsValid)
            {
                lstUserTypesXFingerAccuracy.DataTextField = TableDefinitions.UserTypesTd._UT_DESC.Name;
                lstUserTypesXFingerAccuracy.DataValueField = TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._UT_ID.Name;
                lstUserTypesXFingerAccuracy.DataSource = (DataTable)oResult.ReturnObject;
                lstUserTypesXFingerAccuracy.DataBind();

                foreach (ListItem oLstItem in lstUserTypesXFingerAccuracy.Items)
                {
                    if (lstUserTypes.Items.Contains(oLstItem))
                    {
                        lstUserTypes.Items.Remove(oLstItem);
                    }
                }
            }
        }

        /// <summary>
        /// A new record starts with every user type and condition available and nothing linked.
        /// </summary>
        private void PrepareToInsert()
        {
            LoadListUserTypes();
            LoadListConditions();

           
        }

        /// <summary>
        /// Returns to the list page for the same master id, for example fpamid=4 redirects to
        /// FingerAccuracy.aspx?fpamid=4.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect(string.Format("FingerAccuracy.aspx?fpamid={0}", hdnFingerPrintMT.Value));
        }

        /// <summary>
        /// Builds one field collection for the detail and one per selected link, then calls either
        /// Update or Insert; on success the page switches to update mode with the returned id.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection vFields;
            List<DataFieldCollection> vInsertData = new List<DataFieldCollection>();
            List<DataFieldCollection> vUpdateData = new List<DataFieldCollection>();
            // The mode is decided here: "0" gives 0 and the insert branch, while "15" gives 15 and
            // the update branch.
            decimal vFPAD_ID = Convert.ToDecimal(hdnIsUpdate.Value);

            oResult = ValidateFields();

            // If validation fails nothing is written and oResult still holds the validation
            // messages, which the error alert at the end shows.
            if (oResult.IsValid) 
            {
                vFields = new DataFieldCollection();

                // These five fields are shared by both branches; the branch then adds either the
                // detail id or the active status.
                vFields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAM_ID, hdnFingerPrintMT.Value.DBToDecimal());
                vFields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_REGISTERACCURACY, txtRegisterAccuracy.Text.DBToDecimal());
                vFields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_REQUESTACCURACY, txtRequestAccuracy.Text.DBToDecimal());
                vFields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_REGUSER, SessionUser.TruncName);
                vFields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_REGDATE, DateTime.Now.DBToDateTime());

                // In the update branch every link row also carries the detail id, so the rows can
                // be tied to the existing record.
                if (vFPAD_ID > 0)
                {
                    vFields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_ID, vFPAD_ID);
                    // Each comma-separated piece becomes its own row, so "3,7" yields two user
                    // type rows with ids 3 and 7, all with status "A" and the same user and
                    // timestamp.
                    if (!string.IsNullOrEmpty(hdnUserTypesSelected.Value))
                    {
                        string vstrUsers = hdnUserTypesSelected.Value;
                        string[] vstrAllUsers = vstrUsers.Split(',');

                        for (int i = 0; i < vstrAllUsers.Length; i++)
                        {
                            String vString = vstrAllUsers[i];

                            DataFieldCollection vInsertField = new DataFieldCollection();

                            vInsertField.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._UT_ID, vString.DBToDecimal());
                            vInsertField.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPAD_ID, vFPAD_ID);
                            vInsertField.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_STATUS, "A");
                            vInsertField.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_REGDATE, DateTime.Now.DBToDateTime());
                            vInsertField.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_REGUSER, SessionUser.TruncName);
                            vInsertData.Add(vInsertField);

                        }
                    }

                    // Condition rows are built the same way but collected in vUpdateData, while
                    // user type rows go to vInsertData; both lists reach the data layer in that
                    // argument order.
                    if (!string.IsNullOrEmpty(hdnConditionsSeleted.Value))
                    {
                        string vstrConditions = hdnConditionsSeleted.Value;
                        string[] vstrAllConditions = vstrConditions.Split(',');

                        for (int i = 0; i < vstrAllConditions.Length; i++)
                        {
                            String vString = vstrAllConditions[i];

                            DataFieldCollection vInsertField = new DataFieldCollection();

                            vInsertField.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAC_ID, vString.DBToDecimal());
                            vInsertField.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAD_ID, vFPAD_ID);
                            vInsertField.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAFPAC_STATUS, "A");
                            vInsertField.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAFPAC_REGDATE, DateTime.Now.DBToDateTime());
                            vInsertField.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAFPAC_REGUSER, SessionUser.TruncName);
                            vUpdateData.Add(vInsertField);

                        }

                    }

                    // The detail fields, condition rows and user type rows are passed in one call,
                    // so the data layer receives the whole save at once.
                    oResult = DataObjects.DataObjects.FingerPrintAccuracyDt.Update(vFields, vUpdateData, vInsertData, LocalInstance.ConnectionInfo, null);
                }
                else
                {
                    // New details are created with status "A"; the update branch leaves the stored
                    // status as it is.
                    vFields.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_STATUS, "A");
                    if (!string.IsNullOrEmpty(hdnUserTypesSelected.Value))
                    {
                        string vstrUsers = hdnUserTypesSelected.Value;
                        string[] vstrAllUsers = vstrUsers.Split(',');

                        for (int i = 0; i < vstrAllUsers.Length; i++)
                        {
                            String vString = vstrAllUsers[i];

                            DataFieldCollection vInsertField = new DataFieldCollection();

                            // Unlike the update branch, insert link rows carry no detail id, since
                            // none exists yet on this page.
                            vInsertField.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._UT_ID, vString.DBToDecimal());
                            vInsertField.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_STATUS, "A");
                            vInsertField.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_REGDATE, DateTime.Now.DBToDateTime());
                            vInsertField.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_REGUSER, SessionUser.TruncName);
                            vInsertData.Add(vInsertField);

                        }
                    }

                    if (!string.IsNullOrEmpty(hdnConditionsSeleted.Value))
                    {
                        string vstrConditions = hdnConditionsSeleted.Value;
                        string[] vstrAllConditions = vstrConditions.Split(',');

                        for (int i = 0; i < vstrAllConditions.Length; i++)
                        {
                            String vString = vstrAllConditions[i];

                            DataFieldCollection vInsertField = new DataFieldCollection();

                            vInsertField.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAC_ID, vString.DBToDecimal());
                            vInsertField.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAFPAC_STATUS, "A");
                            vInsertField.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAFPAC_REGDATE, DateTime.Now.DBToDateTime());
                            vInsertField.Add(TableDefinitions.FingerPrintAccDtXConditionTd._FPAFPAC_REGUSER, SessionUser.TruncName);
                            vUpdateData.Add(vInsertField);

                        }

                    }

                    // The same argument order as Update, with condition rows before user type
                    // rows.
                    oResult = DataObjects.DataObjects.FingerPrintAccuracyDt.Insert(vFields, vUpdateData, vInsertData, LocalInstance.ConnectionInfo, null);

                }
            }

            if (oResult.IsValid){
                // ReturnObject is taken as the detail id and stored, so after a first insert later
                // saves on this page take the update branch.
                hdnIsUpdate.Value = oResult.ReturnObject.ToString();
                // Reloads the text boxes and rebinds all four lists from the database, so the page
                // shows what was actually stored.
                PrepareToUpdate();
                // The first operation message is used as a resource key and resolved through the
                // page's local resources before it is shown.
                MasterPage.JavaScriptAlert(GetLocalResourceObject(oResult.OperationMessages[0]).ToString(), (byte)BaseMaster.JavaScriptAlertType.Information);
            }else{
                // Shows either the validation messages or the errors returned by Insert or Update.
                MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), (byte)BaseMaster.JavaScriptAlertType.Error);
            } 
        }

        /// <summary>
        /// Collects all messages rather than stopping at the first, so the user sees every problem
        /// at once, and the result is invalid when any message was added.
        /// </summary>
        private OperationResult ValidateFields()
        {
            OperationResult oResult = new OperationResult();

            if (string.IsNullOrEmpty(txtRegisterAccuracy.Text))
                oResult.AddErrorMessage(GetLocalResourceObject("RegisterAccuracyNotNull").ToString());

            if (string.IsNullOrEmpty(txtRequestAccuracy.Text))
                oResult.AddErrorMessage(GetLocalResourceObject("RequestAccuracyNotNull").ToString());
           
            // The numeric check runs only when both fields are filled, because Convert.ToDecimal
            // would throw on an empty string. Text that is not a number gets the limit message.
            if(oResult.IsValid)
            {
                decimal vRegisterAccuracy, vRequestAccuracy;
                // Only the upper bound is tested: 100 passes while 100.5 gets the limit message,
                // and the two fields are checked independently.
                if (!decimal.TryParse(txtRegisterAccuracy.Text, out vRegisterAccuracy) || vRegisterAccuracy > 100)
                    oResult.AddErrorMessage(GetLocalResourceObject("RegisterAccuracyLimit").ToString());

                if (!decimal.TryParse(txtRequestAccuracy.Text, out vRequestAccuracy) || vRequestAccuracy > 100)
                    oResult.AddErrorMessage(GetLocalResourceObject("RequestAccuracyLimit").ToString());

            }

            return oResult;
        }
    }
}
