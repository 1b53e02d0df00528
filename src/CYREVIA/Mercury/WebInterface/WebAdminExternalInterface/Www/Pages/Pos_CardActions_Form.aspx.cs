/*
 * A create/edit form for a card action. The action can be linked to one application and one
 * product. On the first request, Interface_LoadPage fills the status, application and product
 * lists. LoadEditMode then reads the RowEditId query string and chooses PrepareToInsert or
 * PrepareToUpdate. The hidden field hidRowEditId carries the record code across postbacks, with 0
 * meaning "new". The gRowEditId field lives only for the current request. On save,
 * Interface_SaveRegister builds one field collection for the card action and one-item lists for
 * the application and product links. It then calls Update or Insert depending on the hidden code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_CardActions_Form : BaseSeltefenPage
    {
        /// <summary>
        /// Record code for this request, taken from the query string or from a successful insert;
        /// PrepareToUpdate filters the card action lookup by it.
        /// </summary>
        decimal gRowEditId;

        #region Private Methods

        /// <summary>
        /// Offers only Active and Inactive, using the Status enum names as item values, so stored
        /// status codes match them directly.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(base.GetLocalResourceObject("SelectStatusActive").ToString(), Status.A.ToString()));
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(base.GetLocalResourceObject("SelectStatusInactive").ToString(), Status.I.ToString()));
        }

        /// <summary>
        /// Binds every application under a leading "-1" placeholder item; AppendDataBoundItems
        /// keeps that placeholder when DataBind adds the rows. Any exception is shown as an alert,
        /// not thrown.
        /// </summary>
        private void LoadComboApplications()
        {
            try
            {
                ddlApplication.Items.Clear();
                ddlApplication.AppendDataBoundItems = true;
                ddlApplication.DataValueField = "IssApp";
                ddlApplication.DataTextField = "AppIdDesc";
                ddlApplication.Items.Add(new System.Web.UI.WebControls.ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                // The empty DataFieldCollection means no filter is applied.
                ddlApplication.DataSource = (DataTable)DataObjects.Applications.List(new DataFieldCollection(), LocalInstance.ConnectionInfo).ReturnObject;
                ddlApplication.DataBind();
            }
            catch (Exception Err)
            {
                MasterPage.JavaScriptAlert(Err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Binds only products returned by ActiveList, under the same "-1" placeholder, keyed by
        /// the product code column.
        /// </summary>
        private void LoadComboProducts()
        {
            try
            {
                ddlProduct.Items.Clear();
                ddlProduct.AppendDataBoundItems = true;
                ddlProduct.DataValueField = DataObjects.TableDefinitions.PosProductsTd._PP_CODE.Name;
                ddlProduct.DataTextField = "PPCodeDesc";
                ddlProduct.Items.Add(new System.Web.UI.WebControls.ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlProduct.DataSource = (DataTable)DataObjects.PosProducts.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
                ddlProduct.DataBind();
            }
            catch (Exception Err)
            {
                MasterPage.JavaScriptAlert(Err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// The header loads on every request. The lists and edit mode load only on the first GET,
        /// so selections made by the user survive postbacks through view state.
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
                    
                    // Must run after the three lists are filled, because PrepareToUpdate selects
                    // values inside them.
                    this.LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// A missing or empty RowEditId means insert mode and stores "0" in the hidden field. Any
        /// other value is converted with DBToDecimal and stored, so later saves become updates.
        /// </summary>
        private void LoadEditMode()
        {
            bool mIsUpdate;
            bool mEditMode = Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString());

            if (mEditMode == false)
            {
                mIsUpdate = false;
                this.hidRowEditId.Value = 0.ToString();
            }
            else
            {
                mIsUpdate = true;
                gRowEditId = DataObjects.Extensions.DBToDecimal(Request.QueryString["RowEditId"]);
                this.hidRowEditId.Value = gRowEditId.ToString();
            }

            if (mIsUpdate == true) this.PrepareToUpdate();
            else this.PrepareToInsert();
        }

        /// <summary>
        /// Resets the inputs for a new record. Status is forced to Active and the list is then
        /// disabled, so new card actions always start Active.
        /// </summary>
        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtID.Text = string.Empty;
            txtDescription.Text = string.Empty;
            ddlStatus.ClearSelection();
            ddlApplication.ClearSelection();
            ddlProduct.ClearSelection();
            ddlStatus.Enabled = true;
            ddlStatus.SelectedValue = Status.A.ToString(); //Ativo
            ddlStatus.Enabled = false;
        }

        /// <summary>
        /// Loads the record and selects its stored status, application and product. The card action
        /// filter uses gRowEditId, and the product-link filter uses hidRowEditId. Both must already
        /// hold the same code before this runs, as LoadEditMode and the insert path ensure.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            DataFieldCollection mFilters = new DataFieldCollection();
            DataFieldCollection mFilterCollectionPosProducts = new DataFieldCollection();
            DataTable mDataTable;
            DataTable mDataTableIssApp;
            DataTable mDataTableProds;

            mFilters.Add(TableDefinitions.PosCardActionsTd._PCA_CODE, gRowEditId);
            mFilterCollectionPosProducts.Add(TableDefinitions.PosProductsXCardActionsTd._CA_CODE, DataObjects.Extensions.DBToDecimal(hidRowEditId.Value));

            OperationResult operationResult = DataObjects.PosCardActions.List(LocalInstance.ConnectionInfo, mFilters);

            if (operationResult.IsValid == true)
            {
                mDataTable = (DataTable)operationResult.ReturnObject;
                // The application lookup reuses the card action filter, which is keyed by the card
                // action code.
                mDataTableIssApp = (DataTable)DataObjects.Applications.List(mFilters, LocalInstance.ConnectionInfo).ReturnObject;
                mDataTableProds = (DataTable)DataObjects.PosProducts.ListCardActionsXProducts(mFilterCollectionPosProducts, LocalInstance.ConnectionInfo).ReturnObject;

                if (mDataTable.Rows.Count > 0)
                {
                    txtID.Text = mDataTable.Rows[0][TableDefinitions.PosCardActionsTd._PCA_CODE.Name].ToString();
                    txtDescription.Text = mDataTable.Rows[0][TableDefinitions.PosCardActionsTd._PCA_DESC.Name].ToString();
                    ddlStatus.SelectedValue = mDataTable.Rows[0][TableDefinitions.PosCardActionsTd._PCA_STATUS.Name].ToString();

                    // The first application row's "IssApp" value is selected, which matches the
                    // DataValueField bound in LoadComboApplications.
                    ddlApplication.SelectedValue = mDataTableIssApp.Rows[0]["IssApp"].ToString();
                    ddlProduct.SelectedValue = mDataTableProds.Rows[0][TableDefinitions.PosProductsTd._PP_CODE.Name].ToString();
                }
                else
                {
                    // An empty result shows the "register does not exist" message and leaves the
                    // form fields as they were.
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Success);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Collects the inputs, reporting each missing required field with an alert. The database
        /// call happens only when the description, an application and a product are all present;
        /// otherwise the alerts are all the user sees. After a successful update, the page
        /// redirects to the list. After a successful insert, the form switches into update mode on
        /// the same page.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult operationResult;
            DataFieldCollection mFieldCollectionSave = new DataFieldCollection();
            List<DataFieldCollection> mFieldCollectionPosApplications;
            DataFieldCollection mFieldCollectionPosApplication = new DataFieldCollection();
            List<DataFieldCollection> mFieldCollectionPosProducts;
            DataFieldCollection mFieldCollectionPosProduct = new DataFieldCollection();
            string[] mValues;
            string[] mValuesPosProducts;

            mFieldCollectionSave = new DataFieldCollection();
            // A blank or whitespace-only description adds no description field. It is checked
            // again before saving.
            if (!txtDescription.Text.Trim().Equals(""))
            {
                mFieldCollectionSave.Add(TableDefinitions.PosCardActionsTd._PCA_DESC, txtDescription.Text);
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("Required_PCA_DESC").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
            // Registration date and user are stamped on every save, including updates.
            mFieldCollectionSave.Add(TableDefinitions.PosCardActionsTd._PCA_REGDATE, DateTime.Now.DBToDateTime());
            mFieldCollectionSave.Add(TableDefinitions.PosCardActionsTd._PCA_REGUSER, SessionUser.Name.DBToString());

            if (ddlStatus.SelectedValue.ToString() != "-1")
                mFieldCollectionSave.Add(TableDefinitions.PosCardActionsTd._PCA_STATUS, ddlStatus.SelectedValue.ToString());
            else
                mFieldCollectionSave.Add(TableDefinitions.PosCardActionsTd._PCA_STATUS, null);

            mFieldCollectionPosApplications = new List<DataFieldCollection>();
            if (ddlApplication.SelectedValue.ToString() != "-1")
            {
                mFieldCollectionPosApplication = new DataFieldCollection();
                // The application value is split on '|': a value of "3|7" gives ISS_ID "3" and
                // APP_ID "7".
                mValues = ddlApplication.SelectedValue.Split('|');
                mFieldCollectionPosApplication.Add(TableDefinitions.PosCardActionsXApplicationsTd._ISS_ID, mValues[0]);
                mFieldCollectionPosApplication.Add(TableDefinitions.PosCardActionsXApplicationsTd._APP_ID, mValues[1]);
                //cuidar o hiddenfield do DataKeyValue
                if ((Convert.ToDecimal(hidRowEditId.Value) > 0))
                    mFieldCollectionPosApplication.Add(TableDefinitions.PosCardActionsXApplicationsTd._PCA_CODE, hidRowEditId.Value.DBToDecimal());
                // Only one application link is ever added, so the list passed to Update or Insert
                // holds either zero or one entry.
                mFieldCollectionPosApplications.Add(mFieldCollectionPosApplication);                
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("Required_APP_ID").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

            // Multiplo vinculo de produto - ação de cartão.
            mFieldCollectionPosProducts = new List<DataFieldCollection>();
            if (ddlProduct.SelectedValue.ToString() != "-1")
            {              
                // Only the text before the first '-' is used as the product code: "12-ABC" gives
                // "12".
                mValuesPosProducts = ddlProduct.SelectedValue.Split('-');
                mFieldCollectionPosProduct.Add(TableDefinitions.PosProductsXCardActionsTd._PP_CODE, mValuesPosProducts[0]);
                //cuidar o hiddenfield do DataKeyValue
                if ((Convert.ToDecimal(hidRowEditId.Value) > 0))
                    mFieldCollectionPosProduct.Add(TableDefinitions.PosProductsXCardActionsTd._CA_CODE, hidRowEditId.Value.DBToDecimal());
                // As with applications, the product list holds either zero or one entry.
                mFieldCollectionPosProducts.Add(mFieldCollectionPosProduct);                
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("Required_PP_CODE").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

            // A hidden code above zero means the record exists, so the code is added as PCA_CODE
            // and Update is called. A code of 0 means Insert.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                if (mFieldCollectionPosApplications.Count > 0 && mFieldCollectionPosProducts.Count > 0)
                {
                    if (!txtDescription.Text.Trim().Equals(""))
                    {
                        mFieldCollectionSave.Add(TableDefinitions.PosCardActionsTd._PCA_CODE, hidRowEditId.Value.DBToDecimal());
                        operationResult = DataObjects.PosCardActions.Update(LocalInstance.ConnectionInfo, mFieldCollectionSave, mFieldCollectionPosApplications, mFieldCollectionPosProducts);
                        if (operationResult.IsValid == true)
                        {
                            Response.Redirect("Pos_CardActions_List.aspx");
                        }
                        else
                        {
                            MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                        }
                    }                   
                }
            }
            else
            {
                if (mFieldCollectionPosApplications.Count > 0 && mFieldCollectionPosProducts.Count > 0)
                {
                    if (!txtDescription.Text.Trim().Equals(""))
                    {
                        // The link collections carry no card action code here, because the hidden
                        // value is 0 and the guarded adds above were skipped.
                        operationResult = DataObjects.PosCardActions.Insert(LocalInstance.ConnectionInfo, mFieldCollectionSave, mFieldCollectionPosApplications, mFieldCollectionPosProducts);
                        if (operationResult.IsValid == true)
                        {                            
                            MasterPage.JavaScriptAlert(operationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Success);
                            // The new code is read from the first child operation result. Writing
                            // it to the hidden field makes the next click on Save run the update
                            // branch.
                            gRowEditId = DataObjects.Extensions.DBToDecimal(operationResult.ChildOperationResults[0].ReturnObject);
                            hidRowEditId.Value = this.gRowEditId.ToString();
                            // Reloads the saved record and relabels the button for updating.
                            this.PrepareToUpdate();
                        }
                        else
                        {
                            MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                        }
                    }                    
                }
            }
        }

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #endregion
    }
}
