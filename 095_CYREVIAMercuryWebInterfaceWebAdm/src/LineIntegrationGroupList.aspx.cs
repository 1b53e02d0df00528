/*
 * Lists integration groups 10 rows at a time, filtered by ID, description and status, and links
 * each row to the edit form. The first request fills the status combo and shows page 1; the Filter
 * button reloads from page 1 with the current filters. The page implements IPaging, so the pager
 * Wuc_Paginacao1 calls PopulateSource to load the page it holds, reading the filter controls again
 * each time. An Edit command opens LineIntegrationGroupForm with RowEditId set, and RowDataBound
 * replaces status codes with localized labels.
 */
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LineIntegrationGroupList : BaseSeltefenPage, IPaging
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #region Methods

        /// <summary>
        /// LoadPage
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.HasMaskedInput = true;
                this.LoadHeader();

                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    // On first load the status combo shows its empty item, so page 1 is loaded
                    // without a status filter.
                    Interface_LoadLineIntegrationGroupList(1);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Carregar o GridView
        /// </summary>
        /// <param name="pPage">Página que será carregada</param>
        private void Interface_LoadLineIntegrationGroupList(int pPage)
        {
            OperationResult loOperationResult = new OperationResult();
            try
            {
                DataFieldCollection dataFieldCollection = new DataFieldCollection();
                // Each filter is added only when it has a value. The description is upper-cased to
                // match the form, which stores descriptions in upper case.
                if (!string.IsNullOrEmpty(txtID.Text))
                    dataFieldCollection.Add(TableDefinitions.LineIntegrationGroupsTd._LIG_ID, txtID.Text);
                if (!string.IsNullOrEmpty(txtDescription.Text))
                    dataFieldCollection.Add(TableDefinitions.LineIntegrationGroupsTd._LIG_DESC, txtDescription.Text.ToUpper());
                if (!string.IsNullOrEmpty(ddlStatus.SelectedValue))
                    dataFieldCollection.Add(TableDefinitions.LineIntegrationGroupsTd._LIG_STATUS, ddlStatus.SelectedValue);

                // The page number and a fixed size of 10 rows go to the data layer, which returns
                // the rows together with paging data.
                loOperationResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineIntegrationGroups.List(LocalInstance.ConnectionInfo, dataFieldCollection, pPage, 10);

                if (loOperationResult.IsValid)
                {
                    Data loData = (Data)loOperationResult.ReturnObject;
                    grdLineIntegrationGroup.DataSource = loData.dataTable;
                    grdLineIntegrationGroup.DataBind();
                    // The pager is hidden when the page has no rows, but it still receives the
                    // paging data.
                    Wuc_Paginacao1.Visible = loData.dataTable.Rows.Count > 0 ? true : false;
                    Wuc_Paginacao1.Paging(loData.paging);
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(loOperationResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Seta a combo de Status
        /// </summary>
        private void LoadComboStatus()
        {
            try
            {
                ddlStatus.Items.Clear();
                // The first item has an empty value, which Interface_LoadLineIntegrationGroupList
                // reads as "no status filter".
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        #endregion

        #region Events

        protected void grdLineIntegrationGroup_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                // The command argument is parsed as the group ID and passed as RowEditId, which
                // the form reads to open in edit mode.
                int lRowEditId = Convert.ToInt32(e.CommandArgument);
                string LinkUrl = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/LineIntegrationGroup/LineIntegrationGroupForm.aspx?RowEditId=" + lRowEditId.ToString();
                Response.Redirect(LinkUrl);
            }
        }

        protected void grdLineIntegrationGroup_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
                {
                    // The third cell is treated as the status column: stored RegStatus names are
                    // replaced by localized labels, and any other text is left as it is.
                    if (e.Row.Cells[2].Text == RegStatus.Active.ToString())
                    {
                        e.Row.Cells[2].Text = GetLocalResourceObject("status_A").ToString();
                    }
                    else if (e.Row.Cells[2].Text == RegStatus.Inactive.ToString())
                    {
                        e.Row.Cells[2].Text = GetLocalResourceObject("status_I").ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter always starts again from page 1.
            Interface_LoadLineIntegrationGroupList(1);
        }

        protected void btnInsertLineIntegrationGroup_Click(object sender, EventArgs e)
        {
            var LinkUrl = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/LineIntegrationGroup/LineIntegrationGroupForm.aspx";
            Response.Redirect(LinkUrl);
        }

        #endregion

        #region Interfaces

        public void PopulateSource(Data.Paging paging)
        {
            // The page number comes from the pager's atualpage, not from the paging argument, and
            // the filters come from the current values of the controls.
            Interface_LoadLineIntegrationGroupList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
