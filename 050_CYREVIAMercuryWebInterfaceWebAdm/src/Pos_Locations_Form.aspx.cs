/*
 * Lets a user create or edit one POS location record and choose which active products are linked
 * to it. On the first request, the page fills the status and site dropdowns and the list of
 * available products. It then picks insert or edit mode from the RowEditId query value. Across
 * postbacks the record id travels in the hidFtRowEditId hidden field, because the gRowEditId field
 * lives only for one request. Product moves between the two list boxes rebuild the available list
 * from the database and then drop whatever is already in the selected list. Saving sends the
 * location fields plus one field collection per linked product to Insert or Update, depending on
 * whether the hidden id is above zero.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Resources;
using System.Xml.Linq;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Security;
using System.Web.Profile;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Locations_Form : BaseSeltefenPage
    {
        #region ClassAttributes

        protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
        /// <summary>
        /// Record id for the current request only, set from the query string in LoadEditMode or
        /// from the insert result in Interface_SaveRegister; PrepareToUpdate reads it, so it must
        /// be set earlier in the same request.
        /// </summary>
        decimal gRowEditId;

        #endregion

        #region CombosAndLoadMethods

        /// <summary>
        /// Insert-mode status list: index 0 is the empty-value "all" entry, index 1 is "A", index 2
        /// is "I"; an empty value is saved as DBNull.
        /// </summary>
        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusAll").ToString(), string.Empty));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        /// <summary>
        /// Update-mode status list with no empty entry, so a record can only be shown or saved as A
        /// or I.
        /// </summary>
        private void LoadComboStatusUpdate()
        {
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        private void LoadComboLocations()
        {
            try
            {
                this.ddlLocation.Items.Clear();
                // AppendDataBoundItems keeps the prompt item added below ahead of the bound rows;
                // without it DataBind would discard the prompt, and index 0 would no longer mean
                // "no site chosen".
                ddlLocation.AppendDataBoundItems = true;
                ddlLocation.DataValueField = LocationsTd._LOC_CODE.Name;
                ddlLocation.DataTextField = LocationsTd._LOC_DESC.Name;
                ddlLocation.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
                ddlLocation.DataSource = (DataTable)Locations.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
                ddlLocation.DataBind();
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, (byte)JavaScriptAlertMessageType.Error);
            }
        }

        #endregion

        #region IntefaceEvents

        private void Interface_LoadPage()
        {
            try
            {
                // The header loads on every request, but the lists load only on the first GET; on
                // postbacks view state restores them and keeps the user's current choices.
                LoadHeader();
                if (!this.Page.IsPostBack)
                {
                    LoadComboStatus();
                    LoadComboLocations();
                    LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, (byte)JavaScriptAlertMessageType.Error);
            }
        }

        private void LoadEditMode()
        {
            // The full active product list is bound before the mode is chosen, so PrepareToUpdate
            // can subtract the products already linked.
            LoadListProducts();

            lstProducts.SelectionMode = ListSelectionMode.Multiple;
            lstProductsSelected.SelectionMode = ListSelectionMode.Multiple;

            bool edit = false;

            // A missing or empty RowEditId means a new record, and the hidden id starts at 0.
            if ((Request.QueryString["RowEditId"] == null) || (string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString())))
            {
                edit = false;
                hidRowEditId.Value = (0).ToString();
            }
            else
            {
                edit = true;
                gRowEditId = Request.QueryString["RowEditId"].ToString().DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (edit)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            txtID.Text = string.Empty;
            hidRowEditId.Value = txtID.Text;
            txtDescription.Text = string.Empty;
            txtLongDescription.Text = string.Empty;
            txtType.Text = string.Empty;
            // Index 0 is the empty-value prompt, so a new record starts with no site and saves
            // DBNull unless the user picks one.
            ddlLocation.SelectedIndex = 0;
            ddlStatus.ClearSelection();
            // The dropdown is enabled just long enough to select index 1 ("A" in the insert list),
            // then disabled, so new records default to Active and the user cannot change it.
            ddlStatus.Enabled = true;
            ddlStatus.SelectedIndex = 1;
            ddlStatus.Enabled = false;

            lstProductsSelected.Items.Clear();

            // Products can only be linked after the first save, when PrepareToUpdate makes this
            // panel visible.
            pnlProducts.Visible = false;
            txtID.Enabled = false;
        }

        /// <summary>
        /// Loads the record whose code is gRowEditId and fills the form from the first returned
        /// row. No rows gives an info alert, and a failed query gives an error alert. Exceptions
        /// are not caught here and reach the caller's catch block.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            LoadComboStatusUpdate();

            DataTable dt;
            OperationResult or;
            DataFieldCollection coldf = new DataFieldCollection();
            coldf.Add(PosLocationsTd._PL_CODE, gRowEditId);
            or = PosLocations.List(LocalInstance.ConnectionInfo, coldf);
            if (or.IsValid)
            {
                dt = (DataTable)or.ReturnObject;
                if (dt.Rows.Count > 0)
                {
                    txtID.Text = dt.Rows[0][PosLocationsTd._PL_CODE.Name].ToString();
                    // Assigning a SelectedValue that is not in the list throws, so a stored status
                    // outside A/I ends in the error alert; an unlisted site code is added to the list.
                    ddlStatus.SelectedValue = dt.Rows[0][PosLocationsTd._PL_STATUS.Name].ToString();
                    txtDescription.Text = dt.Rows[0][PosLocationsTd._PL_SHORTDESC.Name].ToString();
                    txtLongDescription.Text = dt.Rows[0][PosLocationsTd._PL_LONGDESC.Name].ToString();
                    txtType.Text = dt.Rows[0][PosLocationsTd._PL_TYPE.Name].ToString();
                    string locCode = dt.Rows[0][PosLocationsTd._LOC_CODE.Name].ToString();
                    // A stored site code that the active list did not return is added with the
                    // code as its text, so the following SelectedValue assignment can succeed.
                    if (ddlLocation.Items.FindByValue(locCode) == null)
                        ddlLocation.Items.Add(new ListItem(locCode, locCode));
                    ddlLocation.SelectedValue = locCode;

                    LoadListProductsSelected();
                    // ListItem equality compares both Value and Text: a product linked as
                    // ("7","Bolt") is removed from the available side only if it is listed there
                    // as ("7","Bolt") too.
                    foreach (ListItem li in lstProductsSelected.Items)
                    {
                        if (lstProducts.Items.Contains(li))
                            lstProducts.Items.Remove(li);
                    }

                    pnlProducts.Visible = true;

                    ddlLocation.Visible = true;
                    txtID.Enabled = false;
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), (byte)JavaScriptAlertMessageType.Info);
                }
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(or.GetErrorMessages(), (byte)JavaScriptAlertMessageType.Error);
            }
        }

        /// <summary>
        /// Gathers the form into one location field collection and one collection per selected
        /// product. It inserts when the hidden id is not above zero and updates otherwise.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult or;
            DataFieldCollection datafCol;
            List<DataFieldCollection> productsCollection;
            DataFieldCollection productCol;
            bool edit = false;

            try
            {
                datafCol = new DataFieldCollection();
                datafCol.Add(PosLocationsTd._PL_SHORTDESC, txtDescription.Text);
                datafCol.Add(PosLocationsTd._PL_LONGDESC, txtLongDescription.Text);
                datafCol.Add(PosLocationsTd._PL_TYPE, txtType.Text);

                // An empty selected value is stored as DBNull rather than an empty string; the
                // same rule applies to the site below.
                if (ddlStatus.SelectedValue.ToString() != string.Empty)
                    datafCol.Add(PosLocationsTd._PL_STATUS, ddlStatus.SelectedValue.ToString());
                else
                    datafCol.Add(PosLocationsTd._PL_STATUS, DBNull.Value);

                if (ddlLocation.SelectedValue.ToString() != string.Empty)
                    datafCol.Add(PosLocationsTd._LOC_CODE, ddlLocation.SelectedValue.ToString());
                else
                    datafCol.Add(PosLocationsTd._LOC_CODE, DBNull.Value);
                
                //-- User and Date
                datafCol.Add(PosLocationsTd._PL_REGDATE, DateTime.Now);
                datafCol.Add(PosLocationsTd._PL_REGUSER, base.SessionUser.TruncName);

                // Each selected product becomes its own collection; the location code is added to
                // it only when editing an existing record with an id above zero.
                productsCollection = new List<DataFieldCollection>();
                for (int i = 0; i < lstProductsSelected.Items.Count; i++)
                {
                    productCol = new DataFieldCollection();
                    productCol.Add(PosLocationsXPosProductsTd._PP_CODE, lstProductsSelected.Items[i].Value.DBToDecimal());
                    if (Convert.ToDecimal(hidRowEditId.Value.ToString()) > 0)
                    {
                        productCol.Add(PosLocationsXPosProductsTd._PL_CODE, Convert.ToDecimal(hidRowEditId.Value.ToString()));
                    }
                    productsCollection.Add(productCol);
                }


                // A hidden id above zero switches to Update and adds the code so the matching
                // record is targeted.
                if (hidRowEditId.Value.DBToDecimal() > 0)
                {
                    datafCol.Add(PosLocationsTd._PL_CODE, hidRowEditId.Value.DBToDecimal());
                    or = PosLocations.Update(LocalInstance.ConnectionInfo, datafCol, productsCollection);
                    edit = true;
                }
                else
                    or = PosLocations.Insert(LocalInstance.ConnectionInfo, datafCol, productsCollection);

                if (or.IsValid)
                {
                    if (!edit)
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(or.GetOperationMessages(), (byte)JavaScriptAlertMessageType.Info);
                        // The new record id is read from the first child result of the insert,
                        // stored in both id holders, and used to reload the form in edit mode so
                        // products can then be linked.
                        gRowEditId = or.ChildOperationResults[0].ReturnObject.DBToDecimal();
                        hidRowEditId.Value = gRowEditId.ToString().Trim();
                        PrepareToUpdate();
                    }
                    else
                        Response.Redirect("Pos_Locations_List.aspx");
                        
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(or.GetErrorMessages(), (byte)JavaScriptAlertMessageType.Error);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, (byte)JavaScriptAlertMessageType.Error);
            }
        }

        /// <summary>
        /// The same ListItem objects are copied into the selected list. ReloadListBoxs then rebinds
        /// the available list and removes every match, leaving it empty.
        /// </summary>
        private void Interface_InsertAllProducts()
        {
            lstProductsSelected.Items.Clear();

            foreach (ListItem li in lstProducts.Items)
            {
                lstProductsSelected.Items.Add(li);
            }

            ReloadListBoxs();
        }

        private void Interface_RemoveAllProducts()
        {
            lstProductsSelected.Items.Clear();

            ReloadListBoxs();
        }

        /// <summary>
        /// Only highlighted items with a non-empty value that are not already selected are moved;
        /// ReloadListBoxs then removes them from the available side.
        /// </summary>
        private void Interface_InsertSelectedProducts()
        {
            foreach (ListItem li in lstProducts.Items)
            {
                if (li.Selected)
                {
                    if (!string.IsNullOrEmpty(li.Value))
                    {
                        if (!lstProductsSelected.Items.Contains(li))
                            lstProductsSelected.Items.Add(li);
                    }
                }
            }

            ReloadListBoxs();
        }

        private void Interface_RemoveSelectedProducts()
        {
            // After a removal the following items shift down one index, so i is stepped back to
            // check that position again. For example, with items 0 and 1 both highlighted,
            // removing 0 moves the old 1 to index 0.
            for (int i = 0; i < lstProductsSelected.Items.Count; i++)
            {
                if (lstProductsSelected.Items[i].Selected)
                {
                    lstProductsSelected.Items.Remove(lstProductsSelected.Items[i]);
                    i--;
                }
            }

            ReloadListBoxs();
        }

        /// <summary>
        /// The available list is rebuilt from the database on each move, so products removed from
        /// the selected side reappear; the selected list itself keeps its contents through view
        /// state.
        /// </summary>
        private void ReloadListBoxs()
        {
            lstProducts.Items.Clear();
            LoadListProducts();
            foreach (ListItem li in lstProductsSelected.Items)
            {
                if (lstProducts.Items.Contains(li))
                    lstProducts.Items.Remove(li);
            }
        }

        private void LoadListProducts()
        {
            try
            {
                this.lstProducts.Items.Clear();
                // The available list has no prompt item, so every entry is a real product code.
                lstProducts.DataValueField = PosProductsTd._PP_CODE.Name;
                lstProducts.DataTextField = PosProductsTd._PP_SHORTDESC.Name;
                lstProducts.DataSource = (DataTable)PosProducts.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
                lstProducts.DataBind();
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, (byte)JavaScriptAlertMessageType.Error);
            }
        }

        /// <summary>
        /// Binds the products linked to the record whose code is in hidFtRowEditId, so that field
        /// must hold the id before the call. The returned rows must carry the product code and
        /// short description columns used as value and text.
        /// </summary>
        private void LoadListProductsSelected()
        {
            try
            {
                this.lstProductsSelected.Items.Clear();
                DataFieldCollection datafCol = new DataFieldCollection();
                datafCol.Add(PosLocationsXPosProductsTd._PL_CODE, Convert.ToDecimal(hidRowEditId.Value.ToString()));
                lstProductsSelected.DataValueField = PosProductsTd._PP_CODE.Name;
                lstProductsSelected.DataTextField = PosProductsTd._PP_SHORTDESC.Name;
                lstProductsSelected.DataSource = (DataTable)PosLocationsXPosProducts.ListByEusrId(LocalInstance.ConnectionInfo, datafCol).ReturnObject;
                lstProductsSelected.DataBind();
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, (byte)JavaScriptAlertMessageType.Error);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// On postbacks Page_Load runs before the button handlers below, which then work on lists
        /// restored from view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Inserting stays on this page in edit mode; updating returns to the location list.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Leaves without saving; unsaved changes on the form are discarded.
            Response.Redirect("Pos_Locations_List.aspx");
        }

        /// <summary>
        /// The four image buttons only move items between the two list boxes; nothing is written to
        /// the database until Save.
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
