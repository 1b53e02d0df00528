/*
 * Edits one product condition: its description and the set of products linked to it. On the first
 * request, a RowEditId query value puts the page in update mode and loads the stored condition;
 * without one it starts an empty insert form. The two list boxes hold available and chosen
 * products, and every move between them ends in ReloadListBoxs, so no product appears in both
 * lists. The condition's code is kept in hidRowEditId between postbacks. Saving reads that code to
 * choose Update or Insert, and sends the description together with one link record per chosen
 * product.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Utility;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{

    public partial class Pos_ProductsConditions_Form : BaseSeltefenPage
    {
        #region Class constants and variables

        /// <summary>
        /// Holds the condition code for the current request only, because page fields start fresh
        /// on every postback; it is set from the query string on first load or from the insert
        /// result, while hidRowEditId carries the code between requests.
        /// </summary>
        decimal gRowEditId;

        #endregion

        #region Interface functions

        /// <summary>
        /// The header is loaded on every request, but the lists and edit mode only on the first;
        /// later postbacks keep the list contents from view state, so rebinding here would undo the
        /// user's moves.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.LoadHeader();
                if (!this.Page.IsPostBack)
                {
                    this.LoadEditMode();

                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// The available list must be bound before PrepareToUpdate runs, because that method
        /// removes the already linked products from it.
        /// </summary>
        private void LoadEditMode()
        {
            this.LoadListProducts();
            this.lstProducts.SelectionMode = ListSelectionMode.Multiple;
            this.lstProductsSelected.SelectionMode = ListSelectionMode.Multiple;

            bool lHasEditMode;
            // For example, ?RowEditId=12 gives gRowEditId 12 and the hidden field "12" and selects
            // update mode; a missing or empty value stores "0", which Interface_SaveRegister reads
            // as an insert.
            if (this.Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(this.Request.QueryString["RowEditId"].ToString()))
            {
                lHasEditMode = true;
                this.gRowEditId = this.Request.QueryString["RowEditId"].DBToDecimal();
                this.hidRowEditId.Value = this.gRowEditId.ToString();
            }
            else
            {
                this.hidRowEditId.Value = "0";
                lHasEditMode = false;
            }

            if (lHasEditMode)
            {
                this.PrepareToUpdate();
            }
            else
            {
                this.PrepareToInsert();
            }
        }

        /// <summary>
        /// Hiding the product panel means no products can be chosen before the condition exists, so
        /// a first insert sends an empty link list.
        /// </summary>
        private void PrepareToInsert()
        {
            this.btnSave.Text = this.GetLocalResourceObject("btnSave.Insert.Text").ToString();
            this.txtID.Text = string.Empty;
            this.txtDescription.Text = string.Empty;
            this.lstProductsSelected.Items.Clear();

            this.hidRowEditId.Value = "0";
            this.pnlProducts.Visible = false;
        }

        /// <summary>
        /// Needs both gRowEditId and hidRowEditId set first: the first drives the header query
        /// below and the second drives LoadListProductsSelected.
        /// </summary>
        private void PrepareToUpdate()
        {
            DataTable dtConditions = new DataTable();

            this.btnSave.Text = this.GetLocalResourceObject("btnSave.Update.Text").ToString();
            DataFieldCollection searchFinder = new DataFieldCollection();
            searchFinder.Add(TableDefinitions.PosProductsConditionsTd._PPC_CODE, this.gRowEditId);
            OperationResult gOperationResult = PosProductsConditions.List(LocalInstance.ConnectionInfo, searchFinder);
            if (gOperationResult.IsValid)
            {
                dtConditions = (DataTable)gOperationResult.ReturnObject;

                if (dtConditions.Rows.Count > 0)
                {

                    this.txtID.Text = dtConditions.Rows[0][TableDefinitions.PosProductsConditionsTd._PPC_CODE.Name].ToString();
                    this.txtDescription.Text = dtConditions.Rows[0][TableDefinitions.PosProductsConditionsTd._PPC_DESCRIPTION.Name].ToString();

                    // After the linked products load, each one is removed from the available list;
                    // ListItem equality matches items by value and text.
                    LoadListProductsSelected();
                    foreach (ListItem li in lstProductsSelected.Items)
                    {
                        if (lstProducts.Items.Contains(li))
                        {
                            lstProducts.Items.Remove(li);
                        }
                    }

                    // The product panel is shown only when the condition row exists, so an unknown
                    // code leaves products hidden and only the alert shows.
                    pnlProducts.Visible = true;
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(this.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Information);
                }
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(gOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Decides insert or update from the hidden field: a value above 0 updates that code, and 0
        /// inserts a new one.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult lOperationResult;

            bool isInsert = false;
            DataFieldCollection lDataFields = new DataFieldCollection();
            lDataFields.Add(TableDefinitions.PosProductsConditionsTd._PPC_DESCRIPTION, this.txtDescription.Text);
            List<DataFieldCollection> conditionProdsList = new List<DataFieldCollection>();
            // Builds one field collection per chosen product; with none chosen, an empty list is
            // sent.
            for (int i = 0; i < this.lstProductsSelected.Items.Count; i++)
            {
                DataFieldCollection lDataProdXCond = new DataFieldCollection();
                lDataProdXCond.Add(TableDefinitions.PosProductsXPosProdConditionsTd._PP_CODE, this.lstProductsSelected.Items[i].Value.DBToDecimal());
                // The condition code is added to each link only for an existing condition; on
                // insert the code is not known yet.
                if (this.hidRowEditId.Value.DBToDecimal() > 0)
                    lDataProdXCond.Add(TableDefinitions.PosProductsXPosProdConditionsTd._PPC_CODE, this.hidRowEditId.Value.DBToDecimal());
                conditionProdsList.Add(lDataProdXCond);
            }
            if (this.hidRowEditId.Value.DBToDecimal() > 0)
            {
                lDataFields.Add(TableDefinitions.PosProductsConditionsTd._PPC_CODE, this.hidRowEditId.Value.DBToDecimal());
                lOperationResult = PosProductsConditions.Update(LocalInstance.ConnectionInfo, lDataFields, conditionProdsList);
                // The flag is set only on the update path, so a successful update redirects to the
                // list page and a successful insert stays on this form.
                isInsert = true;
            }
            else
            {
                lOperationResult = PosProductsConditions.Insert(LocalInstance.ConnectionInfo, lDataFields, conditionProdsList);
            }

            if (lOperationResult.IsValid)
            {
                if (!isInsert)
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(lOperationResult.GetOperationMessages(),
                    BaseMaster.JavaScriptAlertType.Information);

                    // The new code is taken from the first child result and stored in both the
                    // field and the hidden field before PrepareToUpdate, which needs both; this
                    // reloads the form in update mode and shows the product panel.
                    this.gRowEditId = lOperationResult.ChildOperationResults[0].ReturnObject.DBToDecimal();
                    this.hidRowEditId.Value = this.gRowEditId.ToString().Trim();
                    this.PrepareToUpdate();
                }

                else
                {
                    this.Response.Redirect("Pos_ProductsConditions_List.aspx");
                }
            }
            else
                ((BaseMaster)this.MasterPage).JavaScriptAlert(lOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
        }

        /// <summary>
        /// Copies every available item into the chosen list; ReloadListBoxs then removes them all
        /// from the available list, leaving it empty.
        /// </summary>
        private void Interface_InsertAllProducts()
        {
            this.lstProductsSelected.Items.Clear();
            foreach (ListItem li in this.lstProducts.Items)
            {
                this.lstProductsSelected.Items.Add(li);
            }

            this.ReloadListBoxs();
        }

        private void Interface_RemoveAllProducts()
        {
            this.lstProductsSelected.Items.Clear();

            this.ReloadListBoxs();
        }

        /// <summary>
        /// Adds only highlighted items that have a non-empty value and are not already chosen, then
        /// rebuilds the available list.
        /// </summary>
        private void Interface_InsertSelectedProducts()
        {
            foreach (ListItem li in this.lstProducts.Items)
            {
                if (li.Selected)
                {
                    if (!string.IsNullOrEmpty(li.Value) && !this.lstProductsSelected.Items.Contains(li))
                        this.lstProductsSelected.Items.Add(li);
                }
            }

            this.ReloadListBoxs();
        }

        private void Interface_RemoveSelectedProducts()
        {
            // Stepping i back after a removal rechecks the item that moved into that slot: with [A
            // selected, B selected, C], removing A at i=0 gives [B, C], and i goes back to 0 so B
            // is removed too.
            for (int i = 0; i < this.lstProductsSelected.Items.Count; i++)
            {
                if (this.lstProductsSelected.Items[i].Selected)
                {
                    this.lstProductsSelected.Items.Remove(this.lstProductsSelected.Items[i]);
                    i--;
                }
            }

            this.ReloadListBoxs();
        }

        /// <summary>
        /// Rebinds the available list from the database and drops every chosen item; it is called
        /// after every move so the two lists stay disjoint.
        /// </summary>
        private void ReloadListBoxs()
        {
            this.lstProducts.Items.Clear();
            this.LoadListProducts();
            foreach (ListItem li in this.lstProductsSelected.Items)
            {
                if (this.lstProducts.Items.Contains(li))
                {
                    this.lstProducts.Items.Remove(li);
                }
            }
        }

        /// <summary>
        /// Fills the available list with active products only, valued by product code and showing
        /// the short description; any exception is shown as an alert and leaves the list as far as
        /// it got.
        /// </summary>
        private void LoadListProducts()
        {
            try
            {
                this.lstProducts.Items.Clear();

                lstProducts.DataValueField = TableDefinitions.PosProductsTd._PP_CODE.Name;
                lstProducts.DataTextField = TableDefinitions.PosProductsTd._PP_SHORTDESC.Name;

                lstProducts.DataSource = (DataTable)PosProducts.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
                lstProducts.DataBind();
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void LoadListProductsSelected()
        {
            try
            {
                lstProductsSelected.Items.Clear();
                DataFieldCollection lDataFilters = new DataFieldCollection();
                // Filters links by the hidden field, so hidRowEditId must already hold the
                // condition code.
                lDataFilters.Add(TableDefinitions.PosProductsXPosProdConditionsTd._PPC_CODE, this.hidRowEditId.Value.DBToDecimal());

                // The value and text columns are named from the products table, so the link
                // query's result must expose those columns.
                lstProductsSelected.DataValueField = TableDefinitions.PosProductsTd._PP_CODE.Name;
                lstProductsSelected.DataTextField = TableDefinitions.PosProductsTd._PP_SHORTDESC.Name;

                // A page size of -1 returns every row, so every linked product is loaded into the
                // selected list.
                lstProductsSelected.DataSource = ((Data)PosProductsXPosProdConditions.ListByPosProductId(LocalInstance.ConnectionInfo, lDataFilters, 1, -1).ReturnObject).dataTable;
                lstProductsSelected.DataBind();
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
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
            this.GoBackPage();
        }

        protected void btnInsertSelected_Click(object sender, ImageClickEventArgs e)
        {
            this.Interface_InsertSelectedProducts();
        }

        protected void btnInsertAll_Click(object sender, ImageClickEventArgs e)
        {
            this.Interface_InsertAllProducts();
        }

        protected void btnRemoveAll_Click(object sender, ImageClickEventArgs e)
        {
            this.Interface_RemoveAllProducts();
        }

        protected void btnRemoveSelected_Click(object sender, ImageClickEventArgs e)
        {
            this.Interface_RemoveSelectedProducts();
        }
        #endregion
    }
}
