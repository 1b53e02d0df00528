/*
 * Edits a single POS card action record. On first load it fills the status, application and
 * product dropdowns. If the query string carries RowEditId it loads that record into the form;
 * otherwise it blanks the form for a new record. The record key travels between requests in the
 * hidRowEditId hidden field, while gRowEditId is only set in the request that reads the query
 * string or completes an insert. Saving gathers the description, status, one application link and
 * one product link, then calls PosCardActions.Update when the hidden key is above zero and Insert
 * otherwise. A successful update redirects to the list page, and a successful insert switches the
 * same form into update mode for the new key.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Collections.Generic;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_CardActions_Form : BaseSeltefenPage
    {
        #region Fields
        /// <summary>
        /// Card action code for the current request; it stays zero unless LoadEditMode read it from
        /// the query string or an insert just returned a new code.
        /// </summary>
        private decimal gRowEditId;
        #endregion

        /// <summary>
        /// Offers only active (A) and inactive (I), with no -1 "all" entry, so a new record is
        /// always given a real status.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }        

        private void LoadComboApplications()
        {
            try
            {
                this.ddlApplication.Items.Clear();
                // AppendDataBoundItems keeps the -1 prompt item added below in front of the bound
                // rows, so DataBind does not replace it.
                this.ddlApplication.AppendDataBoundItems = true;
                this.ddlApplication.DataValueField = "IssApp";
                this.ddlApplication.DataTextField = "AppIdDesc";
                this.ddlApplication.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                // The list is unfiltered (empty collection), and each item's value is the IssApp
                // column, which Interface_SaveRegister later splits on '|' into two ids.
                this.ddlApplication.DataSource = (DataTable)Applications.List(new DataFieldCollection(), LocalInstance.ConnectionInfo).ReturnObject;
                this.ddlApplication.DataBind();
            }
            catch (Exception e)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(e.Message, FrameworkEnumerators.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Binds only the active products, valued by the product code column, with the same -1
        /// prompt item placed first.
        /// </summary>
        private void LoadComboProducts()
        {
            try
            {
                this.ddlProduct.Items.Clear();
                this.ddlProduct.AppendDataBoundItems = true;
                this.ddlProduct.DataValueField = TableDefinitions.PosProductsTd._PP_CODE.Name;
                this.ddlProduct.DataTextField = "PPCodeDesc";
                this.ddlProduct.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                this.ddlProduct.DataSource = (DataTable)PosProducts.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
                this.ddlProduct.DataBind();
            }
            catch (Exception e)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(e.Message, FrameworkEnumerators.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// The header loads on every request, but the combos and the record load only on the first
        /// GET, so a postback does not refill the controls and reset what the user selected.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    LoadComboApplications();
                    LoadComboProducts();
                    // Must run after the three combos are filled, because PrepareToUpdate sets
                    // SelectedValue on them and the items must already exist.
                    LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, FrameworkEnumerators.JavaScriptAlertType.Error);
            }
        }

        private void LoadEditMode()
        {
            // A present, non-empty RowEditId means edit mode; copying it into hidRowEditId lets
            // later postbacks, where gRowEditId is back to zero, still know which record to save.
            if (Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                gRowEditId = ((object)Request.QueryString["RowEditId"]).DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();

                PrepareToUpdate();
            }
            else
            {
                // A zero in the hidden field is what Interface_SaveRegister treats as an insert.
                hidRowEditId.Value = (new Decimal(0)).ToString();

                PrepareToInsert();
            }
        }

        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            this.txtID.Text = string.Empty;
            this.txtDescription.Text = string.Empty;
            this.ddlStatus.ClearSelection();
            this.ddlApplication.ClearSelection();
            this.ddlProduct.ClearSelection();

            // Status is selected as active and then locked, so a new card action starts as A and
            // the user cannot change it on this form.
            this.ddlStatus.Enabled = true;
            this.ddlStatus.SelectedValue = "A";
            //Disable ddlStatus
            this.ddlStatus.Enabled = false;
        }

        /// <summary>
        /// Loads the record into the form with three queries: the card action by gRowEditId, the
        /// application using that same code-filtered collection, and the linked product through the
        /// products-by-card-action query keyed by hidRowEditId. The first row of each result fills
        /// the text boxes and selects the matching dropdown entries.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            DataTable _dtPosCardActions;
            DataTable _dtApplications;
            DataTable _dtProducts;
            OperationResult oResult;

            DataFieldCollection loColl = new DataFieldCollection();
            DataFieldCollection loCollCA = new DataFieldCollection();

            loColl.Add(TableDefinitions.PosCardActionsTd._PCA_CODE, gRowEditId);
            loCollCA.Add(TableDefinitions.PosProductsXCardActionsTd._CA_CODE, hidRowEditId.Value.DBToDecimal());

            oResult = PosCardActions.List(LocalInstance.ConnectionInfo, loColl);
            if (oResult.IsValid)
            {
                _dtPosCardActions = (DataTable)oResult.ReturnObject;
                _dtApplications = (DataTable)Applications.List(loColl, LocalInstance.ConnectionInfo).ReturnObject;
                _dtProducts = (DataTable)PosProducts.ListCardActionsXProducts(loCollCA, LocalInstance.ConnectionInfo).ReturnObject;
                // When no card action row matches, an information alert is shown and the fields
                // keep whatever PrepareToUpdate has not yet set.
                if (_dtPosCardActions.Rows.Count > 0)
                {
                    txtID.Text = _dtPosCardActions.Rows[0][TableDefinitions.PosCardActionsTd._PCA_CODE.Name].ToString();
                    txtDescription.Text = _dtPosCardActions.Rows[0][TableDefinitions.PosCardActionsTd._PCA_DESC.Name].ToString();
                    this.ddlStatus.SelectedValue = _dtPosCardActions.Rows[0][TableDefinitions.PosCardActionsTd._PCA_STATUS.Name].ToString();
                    this.ddlApplication.SelectedValue = _dtApplications.Rows[0]["IssApp"].ToString();
                    this.ddlProduct.SelectedValue = _dtProducts.Rows[0][TableDefinitions.PosProductsTd._PP_CODE.Name].ToString();
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), FrameworkEnumerators.JavaScriptAlertType.Information);
                }
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(oResult.GetErrorMessages(), FrameworkEnumerators.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// A missing description, application or product each raises its own error alert, but
        /// building continues. The insert or update call only runs when the description is
        /// non-blank and both link lists hold an entry, so any missing input leaves nothing saved.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult oResult;
            DataFieldCollection loCollPCA;
            DataFieldCollection loCollPCAA;

            List<DataFieldCollection> loListPCAA = new List<DataFieldCollection>();
            DataFieldCollection loCollPCPCA;
            List<DataFieldCollection> loListPCPCA = new List<DataFieldCollection>();

            loCollPCA = new DataFieldCollection();
            if (!this.txtDescription.Text.Trim().Equals(""))
                loCollPCA.Add(TableDefinitions.PosCardActionsTd._PCA_DESC, this.txtDescription.Text);
            else
                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("Required_PCA_DESC").ToString(), FrameworkEnumerators.JavaScriptAlertType.Error);
            // Registration date and user are written on both insert and update.
            loCollPCA.Add(TableDefinitions.PosCardActionsTd._PCA_REGDATE, DateTime.Now.DBToDateTime());
            loCollPCA.Add(TableDefinitions.PosCardActionsTd._PCA_REGUSER, SessionUser.Name.DBToString());
            if (this.ddlStatus.SelectedValue.ToString() != "-1")
                loCollPCA.Add(TableDefinitions.PosCardActionsTd._PCA_STATUS, this.ddlStatus.SelectedValue.ToString());
            else
                loCollPCA.Add(TableDefinitions.PosCardActionsTd._PCA_STATUS, null);

            loListPCAA = new List<DataFieldCollection>();
            if (this.ddlApplication.SelectedValue.ToString() != "-1")
            {
                loCollPCAA = new DataFieldCollection();
                // Application values hold two ids joined by '|'; for "7|12", dataApp[0] "7"
                // becomes ISS_ID and dataApp[1] "12" becomes APP_ID.
                string[] dataApp = this.ddlApplication.SelectedValue.Split('|');
                loCollPCAA.Add(TableDefinitions.PosCardActionsXApplicationsTd._ISS_ID, dataApp[0]);
                loCollPCAA.Add(TableDefinitions.PosCardActionsXApplicationsTd._APP_ID, dataApp[1]);
                // The card action code is attached to the link only when editing; on insert it is
                // left out because no code exists yet.
                if (Convert.ToDecimal(hidRowEditId.Value) > 0)
                {
                    loCollPCAA.Add(TableDefinitions.PosCardActionsXApplicationsTd._PCA_CODE, hidRowEditId.Value.DBToDecimal());
                }
                loListPCAA.Add(loCollPCAA);
            }
            else
                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("Required_APP_ID").ToString(), FrameworkEnumerators.JavaScriptAlertType.Error);

            loListPCPCA = new List<DataFieldCollection>();
            if (this.ddlProduct.SelectedValue.ToString() != "-1")
            {
                loCollPCPCA = new DataFieldCollection();
                // Only the part before the first '-' is used as the product code, so a value
                // "P1-X" yields "P1".
                string[] dataApp = this.ddlProduct.SelectedValue.Split('-');
                loCollPCPCA.Add(TableDefinitions.PosProductsXCardActionsTd._PP_CODE, dataApp[0]);
                if (Convert.ToDecimal(hidRowEditId.Value) > 0)
                {
                    loCollPCPCA.Add(TableDefinitions.PosProductsXCardActionsTd._CA_CODE, hidRowEditId.Value.DBToDecimal());
                }
                loListPCPCA.Add(loCollPCPCA);
            }
            else
                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("Required_PP_CODE").ToString(), FrameworkEnumerators.JavaScriptAlertType.Error);

            // It is an Update
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                if (loListPCAA.Count > 0 && loListPCPCA.Count > 0 && !this.txtDescription.Text.Trim().Equals(""))
                {
                    // Add, as last, an DataField to filter the Dynamic Update method criteria
                    loCollPCA.Add(TableDefinitions.PosCardActionsTd._PCA_CODE, hidRowEditId.Value.DBToDecimal()); //CardActionID

                    // Sends the record and both link lists in one call; on success, control leaves
                    // this page for the list.
                    oResult = PosCardActions.Update(LocalInstance.ConnectionInfo, loCollPCA, loListPCAA, loListPCPCA);
                    if (oResult.IsValid)
                    {
                        Response.Redirect("Pos_CardActions_List.aspx");
                    }
                    else
                    {
                        ((BaseMaster)MasterPage).JavaScriptAlert(oResult.GetErrorMessages(), FrameworkEnumerators.JavaScriptAlertType.Error);
                    }
                }
            }
            else
            {
                // It is an Insert
                if (loListPCAA.Count > 0 && loListPCPCA.Count > 0 && !this.txtDescription.Text.Trim().Equals(""))
                {
                    oResult = PosCardActions.Insert(LocalInstance.ConnectionInfo, loCollPCA, loListPCAA, loListPCPCA);
                    if (oResult.IsValid)
                    {
                        ((BaseMaster)MasterPage).JavaScriptAlert(oResult.GetOperationMessages(), FrameworkEnumerators.JavaScriptAlertType.Information);
                        // The new code is read from the first child result and stored in
                        // hidRowEditId, then PrepareToUpdate reloads the form in edit mode, so
                        // pressing Save again updates this record instead of inserting another.
                        gRowEditId = ((object)oResult.ChildOperationResults[0].ReturnObject).DBToDecimal();

                        hidRowEditId.Value = gRowEditId.ToString();

                        PrepareToUpdate();
                    }
                    else
                    {
                        ((BaseMaster)MasterPage).JavaScriptAlert(oResult.GetErrorMessages(), FrameworkEnumerators.JavaScriptAlertType.Error);
                    }
                }
            }
        }


        protected void Page_Load(object sender, System.EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, System.EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
    }
}
