/*
 * Drives a single web form that creates or edits a point-of-sale location and its related
 * products. On the first request, the query string decides the mode. Insert mode shows an empty
 * form with the product panel hidden. Update mode loads the record and fills two list boxes:
 * available active products and products already related to this location. The hidden field
 * hidRowEditId carries the record code across postbacks. Saving sends the fields and the related
 * product codes to PosLocations.Insert or Update, and a successful insert switches the form to
 * update mode.
 */
#region Using Directives

using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Requests session state so SessionUser can supply the registering user name when saving.
    /// </summary>
    public class Pos_Locations_Form : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        #region Controls

        protected System.Web.UI.WebControls.Literal litID;

        protected System.Web.UI.WebControls.TextBox txtID;

        protected System.Web.UI.WebControls.Literal litStatus;

        protected System.Web.UI.WebControls.DropDownList ddlStatus;

        protected System.Web.UI.WebControls.Literal litDescription;

        protected System.Web.UI.WebControls.TextBox txtDescription;

        protected System.Web.UI.WebControls.Literal litType;

        protected System.Web.UI.WebControls.TextBox txtType;

        protected System.Web.UI.WebControls.Literal litLongDescription;

        protected System.Web.UI.WebControls.TextBox txtLongDescription;

        protected System.Web.UI.WebControls.Literal litLocation;

        protected System.Web.UI.WebControls.DropDownList ddlLocation;

        protected System.Web.UI.WebControls.Button btnSave;

        protected System.Web.UI.WebControls.Button btnBack;

        /// <summary>
        /// Keeps the location code between postbacks; a value greater than zero means an existing
        /// record is being edited, otherwise a new one is inserted.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField hidRowEditId;

        protected System.Web.UI.WebControls.Literal litRelactionProduct;

        protected System.Web.UI.WebControls.Literal litAvailable;

        protected System.Web.UI.WebControls.Literal litRelated;

        protected System.Web.UI.WebControls.ListBox lstProducts;

        protected System.Web.UI.WebControls.ImageButton btnInsertSelected;

        protected System.Web.UI.WebControls.ImageButton btnInsertAll;

        protected System.Web.UI.WebControls.ImageButton btnRemoveAll;

        protected System.Web.UI.WebControls.ImageButton btnRemoveSelected;

        protected System.Web.UI.WebControls.ListBox lstProductsSelected;

        protected System.Web.UI.HtmlControls.HtmlGenericControl divProducts;

        protected System.Web.UI.WebControls.Panel pnlProducts;

        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;

        #endregion

        #region Properties

        /// <summary>
        /// Casts the current context's profile, so the configured profile type must be
        /// DefaultProfile or the cast throws.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)System.Web.HttpContext.Current.Profile; }
        }

        protected new HttpApplication ApplicationInstance
        {
            get { return System.Web.HttpContext.Current.ApplicationInstance; }
        }

        #endregion

        #region Variables

        /// <summary>
        /// Holds the location code only within the current request; it is set by LoadEditMode on
        /// the first load or after an insert, while postbacks rely on hidRowEditId.
        /// </summary>
        private decimal gRowEditId;

        #endregion

        #region Methods

        #region LoadCombos

        /// <summary>
        /// Filter-style status list whose first entry has an empty value; Interface_SaveRegister
        /// turns that empty value into DBNull.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();

            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusAll").ToString(), string.Empty));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        /// <summary>
        /// Drops the empty entry so a stored status of "A" or "I" can be selected directly in
        /// PrepareToUpdate.
        /// </summary>
        private void LoadComboStatusUpdate()
        {
            ddlStatus.Items.Clear();

            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        private void LoadComboLocations()
        {
            try
            {
                ddlLocation.Items.Clear();

                // Keeps the placeholder item added below when DataBind appends the active
                // locations after it.
                ddlLocation.AppendDataBoundItems = true;
                ddlLocation.DataValueField = TableDefinitions.LocationsTd._LOC_CODE.Name;
                ddlLocation.DataTextField = TableDefinitions.LocationsTd._LOC_DESC.Name;

                // The placeholder has an empty value, which saving stores as a DBNull location
                // code.
                ddlLocation.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
                ddlLocation.DataSource = Locations.ActiveList(LocalInstance.ConnectionInfo).ReturnObject as DataTable;
                ddlLocation.DataBind();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Information);
            }
        }

        #endregion

        #region Load

        /// <summary>
        /// Errors from any step are shown as an alert instead of failing the page.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                LoadHeader();

                // On postbacks only the header is rebuilt; combos and list boxes keep their items
                // from view state so button handlers see the user's choices.
                if (!Page.IsPostBack)
                {

                    LoadComboStatus();

                    LoadComboLocations();

                    // Must run after the combos are filled, because both prepare methods select
                    // items in them.
                    LoadEditMode();

                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Information);
            }
        }

        private void LoadEditMode()
        {
            // Available products are loaded before the mode is chosen, so PrepareToUpdate can
            // remove those already related to the location.
            LoadListProducts();

            lstProducts.SelectionMode = ListSelectionMode.Multiple;
            lstProductsSelected.SelectionMode = ListSelectionMode.Multiple;

            var soShowUpdateForm = false;

            // A missing or empty RowEditId selects insert mode; PrepareToInsert later replaces the
            // "0" with the empty ID text.
            if ((Request.QueryString["RowEditId"] == null) || (string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString())))
            {
                soShowUpdateForm = false;
                hidRowEditId.Value = new decimal(0).ToString();
            }
            else
            {
                soShowUpdateForm = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (soShowUpdateForm)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        /// <summary>
        /// The code field is blank and disabled because the code comes back from the insert.
        /// </summary>
        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtID.Text = string.Empty;
            hidRowEditId.Value = txtID.Text;
            txtDescription.Text = string.Empty;
            txtLongDescription.Text = string.Empty;
            txtType.Text = string.Empty;

            ddlLocation.SelectedIndex = 0;

            ddlStatus.ClearSelection();
            ddlStatus.Enabled = true;
            // Index 1 of the three-item list from LoadComboStatus is Active, so a new record
            // starts active and the user cannot change it.
            ddlStatus.SelectedIndex = 1;
            ddlStatus.Enabled = false;

            lstProductsSelected.Items.Clear();

            // Product relations can be edited only after the record exists, when PrepareToUpdate
            // shows the panel.
            pnlProducts.Visible = false;
            txtID.Enabled = false;
        }

        /// <summary>
        /// Reads the record whose code is in gRowEditId, so callers must set it and hidRowEditId
        /// first.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            LoadComboStatusUpdate();

            DataTable loRegisterInfo;

            var loDataFieldCollection = new DataFieldCollection
                {
                    {TableDefinitions.PosLocationsTd._PL_CODE, gRowEditId}
                };

            var loCallResult = PosLocations.List(LocalInstance.ConnectionInfo, loDataFieldCollection);

            if (loCallResult.IsValid)
            {
                loRegisterInfo = (DataTable)loCallResult.ReturnObject;
                if (loRegisterInfo.Rows.Count > 0)
                {
                    txtID.Text = loRegisterInfo.Rows[0][TableDefinitions.PosLocationsTd._PL_CODE.Name].ToString();
                    ddlStatus.SelectedValue = loRegisterInfo.Rows[0][TableDefinitions.PosLocationsTd._PL_STATUS.Name].ToString();
                    txtDescription.Text = loRegisterInfo.Rows[0][TableDefinitions.PosLocationsTd._PL_SHORTDESC.Name].ToString();
                    txtLongDescription.Text = loRegisterInfo.Rows[0][TableDefinitions.PosLocationsTd._PL_LONGDESC.Name].ToString();
                    txtType.Text = loRegisterInfo.Rows[0][TableDefinitions.PosLocationsTd._PL_TYPE.Name].ToString();

                    string loLocCode = loRegisterInfo.Rows[0][TableDefinitions.PosLocationsTd._LOC_CODE.Name].ToString();
                    // If the stored location is not among the active ones, its code is added as
                    // its own text so that setting SelectedValue does not throw for an unknown
                    // value.
                    if (ddlLocation.Items.FindByValue(loLocCode) == null)
                        ddlLocation.Items.Add(new ListItem(loLocCode, loLocCode));
                    ddlLocation.SelectedValue = loLocCode;

                    LoadListProductsSelected();

                    {
                        // Removes each related product from the available list; ListItem equality
                        // compares both value and text, so an item stays available if its
                        // description differs between the two queries.
                        foreach (ListItem productSelected in lstProductsSelected.Items)
                        {
                            if (lstProducts.Items.Contains(productSelected))
                                lstProducts.Items.Remove(productSelected);
                        }
                    }

                    pnlProducts.Visible = true;
                    ddlLocation.Visible = true;


                    txtID.Enabled = false;
                }
                else
                {
                    // An empty result for a valid call means no location has this code.
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Warning);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(loCallResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Builds one field collection for the location and one per related product, then picks
        /// Update or Insert from the hidden code.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult loOperationResult;

            var liUpdate = false;

            try
            {
                DataFieldCollection loRegisterInfo = new DataFieldCollection {
                        {TableDefinitions.PosLocationsTd._PL_SHORTDESC, txtDescription.Text},
                        {TableDefinitions.PosLocationsTd._PL_LONGDESC, txtLongDescription.Text},
                        {TableDefinitions.PosLocationsTd._PL_TYPE, txtType.Text}
                };

                // The empty "all" status entry becomes DBNull rather than an empty string.
                if (ddlStatus.SelectedValue.ToString() != string.Empty)
                    loRegisterInfo.Add(TableDefinitions.PosLocationsTd._PL_STATUS, ddlStatus.SelectedValue.ToString());
                else
                    loRegisterInfo.Add(TableDefinitions.PosLocationsTd._PL_STATUS, DBNull.Value);

                if (ddlLocation.SelectedValue.ToString() != string.Empty)
                    loRegisterInfo.Add(TableDefinitions.PosLocationsTd._LOC_CODE, ddlLocation.SelectedValue.ToString());
                else
                    loRegisterInfo.Add(TableDefinitions.PosLocationsTd._LOC_CODE, DBNull.Value);


                // Registration date and user are stamped on every save, both insert and update.
                loRegisterInfo.Add(TableDefinitions.PosLocationsTd._PL_REGDATE, DateTime.Now);
                loRegisterInfo.Add(TableDefinitions.PosLocationsTd._PL_REGUSER, SessionUser.TruncName);


                List<DataFieldCollection> loPosProducts = new List<DataFieldCollection>();
                // For example, editing location 12 with products 3 and 7 selected gives
                // {PP_CODE=3, PL_CODE=12} and {PP_CODE=7, PL_CODE=12}; on insert, PL_CODE is left
                // out of each entry.
                for (int i = 0; i < lstProductsSelected.Items.Count; i++)
                {
                    var loRegisterProduct = new DataFieldCollection {
                    {TableDefinitions.PosLocationsXPosProductsTd._PP_CODE, lstProductsSelected.Items[i].Value.DBToDecimal()}
                    };
                    if (Convert.ToDecimal(hidRowEditId.Value.ToString()) > 0)
                        loRegisterProduct.Add(TableDefinitions.PosLocationsXPosProductsTd._PL_CODE, Convert.ToDecimal(hidRowEditId.Value.ToString()));

                    loPosProducts.Add(loRegisterProduct);
                }

                // A positive hidden code adds PL_CODE to the location fields so Update can find
                // the row.
                if (hidRowEditId.Value.DBToDecimal() > 0)
                {
                    loRegisterInfo.Add(TableDefinitions.PosLocationsTd._PL_CODE, hidRowEditId.Value.DBToDecimal());
                    loOperationResult = PosLocations.Update(LocalInstance.ConnectionInfo, loRegisterInfo, loPosProducts);
                    liUpdate = true;
                }
                else
                {
                    loOperationResult = PosLocations.Insert(LocalInstance.ConnectionInfo, loRegisterInfo, loPosProducts);
                }

                if (loOperationResult.IsValid)
                {
                    if (!liUpdate)
                    {
                        MasterPage.JavaScriptAlert(loOperationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Warning);
                        // The new location code is read from the first child result of the insert
                        // and stored in both places, so PrepareToUpdate reloads the record and
                        // shows the product panel.
                        gRowEditId = loOperationResult.ChildOperationResults[0].ReturnObject.DBToDecimal();
                        hidRowEditId.Value = gRowEditId.ToString().Trim();
                        PrepareToUpdate();
                    }
                    else
                    {
                        // A successful update leaves the form and returns to the list page, while
                        // a successful insert stays here in edit mode.
                        Response.Redirect("Pos_Locations_List.aspx");

                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert(loOperationResult.GetErrorMessages(),
                                               MasterPages.BaseMaster.JavaScriptAlertType.Information);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Information);
            }
        }

        #endregion

        #region Insert and Remove Products

        /// <summary>
        /// Reloads the active products from the database first, so every active product is selected
        /// even if the available list was stale.
        /// </summary>
        private void Interface_InsertAllProducts()
        {

            lstProductsSelected.Items.Clear();
            LoadListProducts();

            foreach (ListItem item in lstProducts.Items)
            {
                lstProductsSelected.Items.Add(item);
            }

            // Every active product is now selected, so none is left available. (ReloadListBoxs
            // would run the same query again only to remove every item.)
            lstProducts.Items.Clear();
        }

        /// <summary>
        /// Emptying the selected list and rebuilding puts every active product back as available.
        /// </summary>
        private void Interface_RemoveAllProducts()
        {

            lstProductsSelected.Items.Clear();

            ReloadListBoxs();
        }

        /// <summary>
        /// Copies only highlighted items with a non-empty value that are not already in the
        /// selected list, then rebuilds the available list without them.
        /// </summary>
        private void Interface_InsertSelectedProducts()
        {
            foreach (ListItem item in lstProducts.Items)
            {
                if (item.Selected && !string.IsNullOrEmpty(item.Value))
                    if (!lstProductsSelected.Items.Contains(item))
                    {
                        lstProductsSelected.Items.Add(item);
                    }
            }

            ReloadListBoxs();
        }

        private void Interface_RemoveSelectedProducts()
        {
            // Walks by index because items are removed during the loop.
            for (var i = 0; i < lstProductsSelected.Items.Count; i++)
            {
                if (lstProductsSelected.Items[i].Selected)
                {
                    lstProductsSelected.Items.Remove(lstProductsSelected.Items[i]);
                    // For example, with items A and B both highlighted, removing A at index 0
                    // moves B to index 0; stepping back to -1 makes the next pass check index 0
                    // again.
                    i = i - 1; //Efeito cascata da remoção.
                }
            }

            ReloadListBoxs();
        }

        /// <summary>
        /// The available list always ends as the active products from the database minus those in
        /// the selected list, matched by value and text.
        /// </summary>
        private void ReloadListBoxs()
        {
            lstProducts.Items.Clear();
            LoadListProducts();

            foreach (ListItem productSelected in lstProductsSelected.Items)
            {
                if (lstProducts.Items.Contains(productSelected))
                    lstProducts.Items.Remove(productSelected);
            }
        }

        #endregion


        #region LoadList

        /// <summary>
        /// Binds product code as value and short description as text; the selected list uses the
        /// same columns so items from both lists compare equal.
        /// </summary>
        private void LoadListProducts()
        {
            try
            {
                lstProducts.Items.Clear();

                lstProducts.DataValueField = TableDefinitions.PosProductsTd._PP_CODE.Name;
                lstProducts.DataTextField = TableDefinitions.PosProductsTd._PP_SHORTDESC.Name;
                lstProducts.DataSource = PosProducts.ActiveList(LocalInstance.ConnectionInfo).ReturnObject as DataTable;
                lstProducts.DataBind();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Information);
            }
        }

        /// <summary>
        /// Filters by the code in hidRowEditId, so that field must hold a number before this runs,
        /// as it does after LoadEditMode or a successful insert.
        /// </summary>
        private void LoadListProductsSelected()
        {
            try
            {
                lstProductsSelected.Items.Clear();

                DataFieldCollection loFilter;

                loFilter = new DataFieldCollection();

                loFilter.Add(TableDefinitions.PosLocationsXPosProductsTd._PL_CODE, Convert.ToDecimal(hidRowEditId.Value.ToString()));

                lstProductsSelected.DataValueField = TableDefinitions.PosProductsTd._PP_CODE.Name;
                lstProductsSelected.DataTextField = TableDefinitions.PosProductsTd._PP_SHORTDESC.Name;
                // The returned table must expose the PosProducts code and short description
                // columns, because those names are used as the bound fields.
                lstProductsSelected.DataSource = PosLocationsXPosProducts.ListByEusrId(LocalInstance.ConnectionInfo, loFilter).ReturnObject as DataTable;
                lstProductsSelected.DataBind();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Information);
            }
        }

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Runs before the click handlers on each postback, and on those requests it only rebuilds
        /// the header.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        /// Leaves without saving, so any unsaved field or product changes are lost.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("Pos_Locations_List.aspx");
        }

        /// <summary>
        /// The four product buttons only change the list boxes on the page; nothing reaches the
        /// database until Save.
        /// </summary>
        protected void btnInsertSelected_Click(object sender, ImageClickEventArgs e)
        {
            Interface_InsertSelectedProducts();
        }

        protected void btnInsertAll_Click(object sender, ImageClickEventArgs e)
        {
            Interface_InsertAllProducts();
        }

        protected void btnRemoveAll_Click(object sender, ImageClickEventArgs e)
        {
            Interface_RemoveAllProducts();
        }

        protected void btnRemoveSelected_Click(object sender, ImageClickEventArgs e)
        {
            Interface_RemoveSelectedProducts();
        }

        #endregion
    }
}
