/*
 * Lists credit groups in a paged grid, filtered by description and classification, and hands off
 * to the edit form for inserts and edits. On the first request it fills the classification list
 * and loads the pager's current page. The filter button restarts at page 1, and PopulateSource,
 * the IPaging member, reloads the pager's current page. Each load passes the filter, page number
 * and configured page size to ClrCreditGroups.List, binds the returned table and hands its paging
 * data to the pager. Row edits pass the id from the grid's first cell to the form as RowEditId.
 */
#region NameSpaces

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using static CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance;
using ClrCreditGroups = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ClrCreditGroups;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class CreditGroupsList : BaseSeltefenPage, IPaging
    {
        #region PRIVATE METHODS

        /// <summary>
        /// Carrega combo com os itens
        /// </summary>
        private void LoadComboCreditClassType()
        {
            DataFieldCollection Filter = new DataFieldCollection();
          
            try
            {
                ddlClassification.Items.Clear();
                // Keeps the "-1" placeholder added below when the data rows are appended by
                // DataBind.
                ddlClassification.AppendDataBoundItems = true;
                ddlClassification.DataValueField = "CLRCCT_ID";
                ddlClassification.DataTextField = "CLRCCT_DESC";
                ddlClassification.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                // Passes true as LoadCombo's second argument where the edit form passes false.
                ddlClassification.DataSource = (System.Data.DataTable)
                                                        ClrCreditClassType.LoadCombo(ConnectionInfo
                                                                                     , true
                                                                                     ).ReturnObject;
                ddlClassification.DataBind();
      
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Carrega a lista de grupos de crédito
        /// </summary>
        private void Interface_LoadCreditGroupsList()
        {
            // Uses the pager's current page, so a reload keeps the user's position.
            Interface_LoadCreditGroupsList(this.Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Carrega a lista de grupos de crédito
        /// </summary>
        private void Interface_LoadCreditGroupsList(int pPage)
        {
            OperationResult Result = new OperationResult();
            DataFieldCollection Filter = new DataFieldCollection();

            try
            {
                // The description filter applies only when text is typed, and the classification
                // filter only when a real option other than "-1" is chosen. With neither, the
                // filter is empty.
                if (!string.IsNullOrEmpty(txtDesc.Text))
                    Filter.Add(TableDefinitions.ClrCreditGroupsTd._CLRCG_DESC, txtDesc.Text);

                if (ddlClassification.SelectedValue != "-1")
                    Filter.Add(TableDefinitions.ClrCreditGroupsTd._CLRCCT_ID, ddlClassification.SelectedValue);

                // The page size setting is converted with Convert.ToInt32 on each call. Here
                // ReturnObject is a Data holder carrying dataTable and paging, unlike the plain
                // DataTable the edit form receives from List.
                Result = ClrCreditGroups.List(ConnectionInfo
                                              , Filter
                                              , pPage
                                              , Convert.ToInt32(ValidatedSettings.PageSize)
                                              );
                if (Result.IsValid)
                {
                    Data creditGroupRetValue = (Data)Result.ReturnObject;

                    this.grdCreditGroup.DataSource = creditGroupRetValue.dataTable;
                    this.grdCreditGroup.DataBind();


                    // The pager is hidden when the page comes back empty, for example when a
                    // filter matches nothing. Otherwise it receives the paging data returned with
                    // the rows.
                    if (creditGroupRetValue.dataTable.Rows.Count > 0)
                    {
                        this.Wuc_Paginacao1.Visible = true;
                        this.Wuc_Paginacao1.Paging(creditGroupRetValue.paging);
                    }
                    else
                    {
                        this.Wuc_Paginacao1.Visible = false;
                    }
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(Result.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Efetua as chamadas das funções para carregar a página
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.HasValidation = true;

                this.LoadHeader();

                // Only the first request fills the combo and grid; postbacks reload the grid only
                // through the filter button or paging.
                if (!Page.IsPostBack)
                {
                    LoadComboCreditClassType();

                    Interface_LoadCreditGroupsList();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        #endregion


        protected void grdCreditGroup_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // CommandArgument holds the row index within the current grid page. Cell 0's text
                // is taken as the id and passed as the form's RowEditId query value.
                if (e.CommandName == "Edit")
                {
                    int RowIndex = Convert.ToInt32(e.CommandArgument);
                    GridViewRow row = this.grdCreditGroup.Rows[RowIndex];
                    string url = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/ClrCreditGroups/CreditGroupsForm.aspx?RowEditId=" + row.Cells[0].Text;
                    Response.Redirect(url);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }


        protected void grdCreditGroup_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                // Only data rows are reformatted. Cell 3 is parsed as a date from its bound text
                // and rewritten in the DateOutPut format; text that fails to parse ends in an
                // alert.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    e.Row.Cells[3].Text
                                                        = Convert.ToDateTime(e.Row.Cells[3].Text)
                                                                 .ToString(ValidatedSettings.DateOutPut);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }


        /// <summary>
        /// Starts at page 1, so results for a new filter show from the first page.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadCreditGroupsList(1);
        }


        protected void btnInsert_Click(object sender, EventArgs e)
        {
            try
            {
                string url = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/ClrCreditGroups/CreditGroupsForm.aspx";
                Response.Redirect(url);
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// The paging argument is not read; the page number comes from Wuc_Paginacao1.atualpage.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadCreditGroupsList(this.Wuc_Paginacao1.atualpage);
        }
    }
}
