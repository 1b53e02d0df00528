/*
 * Creates or edits a product condition: a description plus the set of products linked to it. On
 * the first request, LoadEditMode reads RowEditId from the query string and puts the id in
 * hidRowEditId. Zero means insert mode; otherwise PrepareToUpdate loads the record. That hidden
 * field carries the id across postbacks, and the save and the selected-products load both read it.
 * Two list boxes hold available and selected products. After each move, ReloadListBoxs rebinds the
 * available list from the active products and subtracts the selected ones. Saving sends the
 * description and one detail row per selected product to Insert or Update.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

    public class Pos_ProductsConditions_Form : BaseSeltefenPage
    {
        #region Controls

        protected Literal litID;
        protected TextBox txtID;
        protected Literal litDescription;
        protected TextBox txtDescription;
        protected Button btnSave;
        protected Button btnBack;
        protected HiddenField hidRowEditId;
        protected ListBox lstProducts;
        protected ImageButton btnInsertSelected;
        protected ImageButton btnInsertAll;
        protected ImageButton btnRemoveAll;
        protected ImageButton btnRemoveSelected;
        protected ListBox lstProductsSelected;
        protected HtmlGenericControl divProducts;
        protected Panel pnlProducts;
        protected HtmlGenericControl fdsMainForm;

        #endregion

        #region MyProperties

        /// <summary>
        /// Hides the inherited Profile with a typed view of the request profile; the explicit cast
        /// throws InvalidCastException if the profile is some other type.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get
            {
                return ((DefaultProfile)this.Context.Profile);
            }
        }

        protected new HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        #endregion

        #region Local Variables

        /// <summary>
        /// Set only while a request runs, in LoadEditMode or after an insert. Its value is not kept
        /// between postbacks, which is why the id is also copied into hidRowEditId.
        /// </summary>
        decimal gRowEditId;

        #endregion

        #region Interface

        private void Interface_LoadPage()
        {
            try
            {
                base.LoadHeader();
                
                // The form is filled only on the first request. Postbacks keep the list boxes and
                // inputs as the user left them.
                if (!Page.IsPostBack)
                {
                    LoadEditMode();
                }
            }
            catch (Exception lException)
            {
                MasterPage.JavaScriptAlert(lException.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void LoadEditMode()
        {                       
            // Available products are bound before PrepareToUpdate runs, so the linked products can
            // then be removed from this list.
            LoadListProducts();
            lstProducts.SelectionMode = ListSelectionMode.Multiple;

            lstProductsSelected.SelectionMode = ListSelectionMode.Multiple;

            // A missing or empty RowEditId means insert mode. Any other value is converted with
            // Extensions.DBToDecimal and stored in both gRowEditId and the hidden field.
            bool liEditMode = Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString());

            if (!liEditMode)
            {
                liEditMode = false;
                hidRowEditId.Value = (0).ToString();
            }
            else
            {
                liEditMode = true;
                gRowEditId = Extensions.DBToDecimal(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = gRowEditId.ToString();
            }
            
            if (liEditMode)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            txtID.Text = string.Empty;

            txtDescription.Text = string.Empty;

            lstProductsSelected.Items.Clear();

            hidRowEditId.Value = "0";

            // The product panel stays hidden until the condition has an id, so on a first save the
            // selected list is empty and products are picked afterwards.
            pnlProducts.Visible = false;
        }

        /// <summary>
        /// Needs gRowEditId and hidRowEditId to already hold the same id. The query uses the field,
        /// while LoadListProductsSelected reads the hidden field.
        /// </summary>
        private void PrepareToUpdate()
        {
            DataTable ldtCardActions = new DataTable();

            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            OperationResult lrOpResult;
            DataFieldCollection ldfTemp = new DataFieldCollection();

            ldfTemp.Add(TableDefinitions.PosProductsConditionsTd._PPC_CODE, gRowEditId);

            lrOpResult = PosProductsConditions.List(LocalInstance.ConnectionInfo, ldfTemp);

            if (lrOpResult.IsValid)
            {
                // This two-argument List overload's result is cast to a DataTable, not to the
                // paged Data object the list page uses.
                ldtCardActions = (DataTable)lrOpResult.ReturnObject;

                if (ldtCardActions.Rows.Count > 0)
                {
                    txtID.Text = ldtCardActions.Rows[0][TableDefinitions.PosProductsConditionsTd._PPC_CODE.Name].ToString();

                    txtDescription.Text = ldtCardActions.Rows[0][TableDefinitions.PosProductsConditionsTd._PPC_DESCRIPTION.Name].ToString();

                    // Removes every linked product from the available list. ListItem equality
                    // compares value and text, so a product appears in only one list box.
                    LoadListProductsSelected();
                    foreach (ListItem item in lstProductsSelected.Items)
                    {                        
                        if (lstProducts.Items.Contains(item))
                            lstProducts.Items.Remove(item);                        
                    }

                    pnlProducts.Visible = true;
                }
                else
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Success);
            }
            else
                MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(lrOpResult), MasterPages.BaseMaster.JavaScriptAlertType.Error);
        }

        /// <summary>
        /// Builds one master collection holding the description and one detail collection per
        /// selected product. The list-box value is the product code.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult lrOpResult;
            DataFieldCollection ldfMaster;
            List<DataFieldCollection> ldfDetail;
            DataFieldCollection ldfDetailRow;                        
            Boolean lbEdit = false;
            ldfMaster = new DataFieldCollection();                       

            ldfMaster.Add(TableDefinitions.PosProductsConditionsTd._PPC_DESCRIPTION, txtDescription.Text);

            ldfDetail = new List<DataFieldCollection>();
            
            for (int i = 0; i < lstProductsSelected.Items.Count; i++)
            {
                ldfDetailRow = new DataFieldCollection();

                ldfDetailRow.Add(TableDefinitions.PosProductsXPosProdConditionsTd._PP_CODE, Extensions.DBToDecimal(lstProductsSelected.Items[i].Value));
                
                // In edit mode, each detail row also carries the condition id. On insert it has
                // none, because the id does not exist yet.
                if (Extensions.DBToDecimal(hidRowEditId.Value) > 0)
                    ldfDetailRow.Add(TableDefinitions.PosProductsXPosProdConditionsTd._PPC_CODE, Extensions.DBToDecimal(hidRowEditId.Value));

                ldfDetail.Add(ldfDetailRow);
            }
            

            // An id greater than 0 in the hidden field chooses Update, with the id added to the
            // master; 0 chooses Insert.
            if (Extensions.DBToDecimal(hidRowEditId.Value) > 0)
            {
                ldfMaster.Add(TableDefinitions.PosProductsConditionsTd._PPC_CODE, Extensions.DBToDecimal(hidRowEditId.Value));
                lrOpResult = PosProductsConditions.Update(LocalInstance.ConnectionInfo, ldfMaster, ldfDetail);

                lbEdit = true;
            }
            else
                lrOpResult = PosProductsConditions.Insert(LocalInstance.ConnectionInfo, ldfMaster, ldfDetail);

            if (lrOpResult.IsValid)
            {
                if (!lbEdit)
                {
                    MasterPage.JavaScriptAlert(global::Extensions.GetOperationMessages(lrOpResult), MasterPages.BaseMaster.JavaScriptAlertType.Success);

                    // After an insert, the new id is read from the first child result. It is
                    // stored in both the field and the hidden field so PrepareToUpdate can reload
                    // the form in edit mode and show the product panel.
                    gRowEditId = Extensions.DBToDecimal(lrOpResult.ChildOperationResults[0].ReturnObject);

                    hidRowEditId.Value = gRowEditId.ToString().Trim();

                    PrepareToUpdate();
                }
                else
                    Response.Redirect("Pos_ProductsConditions_List.aspx");
            }
            else
            {
                MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(lrOpResult), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void Interface_InsertAllProducts()
        {
            // Adds every item still available. The reload then subtracts them all, so the
            // available list ends up empty.
            foreach (ListItem item in lstProducts.Items)
            {
                lstProductsSelected.Items.Add(item);
            }

            ReloadListBoxs();
        }

        private void Interface_RemoveAllProducts()
        {
            // Clearing the selection and reloading brings every active product back into the
            // available list.
            lstProductsSelected.Items.Clear();
            
            ReloadListBoxs();
        }

        private void Interface_InsertSelectedProducts()
        {                          
            foreach (ListItem item in lstProducts.Items)
            {
                // Skips items with an empty value and items already in the selected list, so
                // nothing is added twice.
                if (item.Selected && !string.IsNullOrEmpty(item.Value) && !lstProductsSelected.Items.Contains(item))
                {
                    lstProductsSelected.Items.Add(item);
                }
            }

            ReloadListBoxs();
        }

        private void Interface_RemoveSelectedProducts()
        {
            for (int i = 0; i < lstProductsSelected.Items.Count; i++)
            {
                if (lstProductsSelected.Items[i].Selected)
                {
                    lstProductsSelected.Items.Remove(lstProductsSelected.Items[i]);
                    // Steps back after a removal because the next item shifts into index i. For
                    // example, with items 0 and 1 both selected, removing item 0 moves item 1 to
                    // index 0, and i-- then ++ checks index 0 again.
                    i--;
                }                
            }

            ReloadListBoxs();
        }
        
        /// <summary>
        /// Rebuilds the available list from the database and not from the current list-box
        /// contents, so removed products return there. Products that are selected stay out of it.
        /// </summary>
        private void ReloadListBoxs()
        {
            lstProducts.Items.Clear();
            LoadListProducts();
            foreach (ListItem item in lstProductsSelected.Items)
            {
                if (lstProducts.Items.Contains(item))
                    lstProducts.Items.Remove(item);
            }
        }

        private void LoadListProducts()
        {
            try
            {
                lstProducts.Items.Clear();
                DataFieldCollection ldfTemp = new DataFieldCollection(); 
                lstProducts.DataValueField = TableDefinitions.PosProductsTd._PP_CODE.Name;
                lstProducts.DataTextField = TableDefinitions.PosProductsTd._PP_SHORTDESC.Name;                
                // Only active products are offered. A failing call is caught and shown as an
                // alert, leaving the list empty.
                lstProducts.DataSource = (DataTable)PosProducts.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
                lstProducts.DataBind();
            }
            catch (Exception lException)
            {
                MasterPage.JavaScriptAlert(lException.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void LoadListProductsSelected()
        {
            try
            {
                lstProductsSelected.Items.Clear();
                DataFieldCollection ldfTemp = new DataFieldCollection();
                ldfTemp.Add(TableDefinitions.PosProductsXPosProdConditionsTd._PPC_CODE, Extensions.DBToDecimal(hidRowEditId.Value));
                lstProductsSelected.DataValueField = TableDefinitions.PosProductsTd._PP_CODE.Name;
                lstProductsSelected.DataTextField = TableDefinitions.PosProductsTd._PP_SHORTDESC.Name;
                // Reads every linked product (a page size of -1 is all rows) for the condition id
                // in the hidden field, since a save replaces the whole set.
                lstProductsSelected.DataSource = ((Data)PosProductsXPosProdConditions.ListByPosProductId(LocalInstance.ConnectionInfo, ldfTemp, 1, -1).ReturnObject).dataTable;
                lstProductsSelected.DataBind();
            }
            catch (Exception lException)
            {
                MasterPage.JavaScriptAlert(lException.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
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
            GoBackPage();
        }
                
        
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
