/*
 * Lists provider application groups, with optional filters on description, status and id, in pages
 * whose size comes from the validated settings. The first request fills the status filter and
 * loads the pager's current page. The filter button restarts at page 1, and the pager control
 * calls PopulateSource through IPaging when the user changes page. The Edit command sends the
 * row's id, description and status text to the form page in the query string.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.DataBase.Data;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProviderApplicationGroupsList : BaseSeltefenPage, IPaging
    {
        #region Methods

        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();

        }

        #endregion

        #region Events


        /// <summary>
        /// CommandArgument is the row index. The description cell is HTML-encoded by RowDataBound,
        /// so it is decoded before URL encoding to send the raw text. The status sent is the
        /// localized text shown in the cell.
        /// </summary>
        protected void grdProviderAppGroup_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            if (e.CommandName == "Edit")
            {
                string redirect = ((BaseMaster)base.MasterPage).BaseURL;
                redirect += "Seltefen/Admin/ProviderApplicationGroups/ProviderApplicationGroupsForm.aspx?RowEditId=";
                redirect += grdProviderAppGroup.Rows[Convert.ToInt16(e.CommandArgument)].Cells[0].Text;
                redirect += "&RowDesc=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(grdProviderAppGroup.Rows[Convert.ToInt16(e.CommandArgument)].Cells[1].Text));
                redirect += "&RowStatus=" + grdProviderAppGroup.Rows[Convert.ToInt16(e.CommandArgument)].Cells[2].Text;
                Response.Redirect(redirect);
            }

        }
        /// <summary>
        /// Fills cells 0 to 2 with id, encoded description and status text. The Edit command then
        /// reads its query string values back from these cells.
        /// </summary>
        protected void grdProviderAppGroup_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView rowView = (DataRowView)e.Row.DataItem;

                e.Row.Cells[0].Text = rowView[TableDefinitions.ProviderApplicationGroupTd._PAG_ID.Name].ToString();
                e.Row.Cells[1].Text = HttpUtility.HtmlEncode(rowView[TableDefinitions.ProviderApplicationGroupTd._PAG_DESC.Name].ToString());
                // Any stored status other than the Active value is shown with the Inactive label.
                e.Row.Cells[2].Text = (rowView[TableDefinitions.ProviderApplicationGroupTd._PAG_STATUS.Name].ToString() ==
                    RegStatus.Active.ToString()) ? base.GetLocalResourceObject("status_A").ToString() : base.GetLocalResourceObject("status_I").ToString();

                ImageButton btnEdit = (ImageButton)e.Row.FindControl("btnEdit");
            }
        }

        /// <summary>
        /// The form opens without RowEditId, so it starts in insert mode.
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("ProviderApplicationGroupsForm.aspx");
        }

        /// <summary>
        /// A new filter restarts at page 1, so the list does not ask for a page beyond the filtered
        /// result.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadList(1);
        }


        /// <summary>
        /// Called by the pager control; it loads the page the control now holds as current and
        /// ignores the argument.
        /// </summary>
        public void PopulateSource(Paging paging)
        {
            this.Interface_LoadList(Wuc_Paginacao1.atualpage);
        }

        #endregion


        #region DataBind


        /// <summary>
        /// The status combo and the list are loaded only on the first request. On postback, the
        /// grid and the filter values come from view state.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {

                HasGrid = true;
                HasMaskedInput = true;
                HasCalendar = true;
                base.LoadHeader();

                if (!Page.IsPostBack)
                {

                    LoadComboStatus();

                    Interface_LoadList();

                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        private void Interface_LoadList()
        {
            // Uses the pager's current page (the first page on the first request).
            this.Interface_LoadList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Adds to the filter set only the fields the user filled in, then asks for page pPage.
        /// Failures, including exceptions, are shown as a script alert.
        /// </summary>
        private void Interface_LoadList(Int32 pPage)
        {
            OperationResult operation;
            DataFieldCollection row = new DataFieldCollection();

            try
            {

                #region filters
                if (!string.IsNullOrEmpty(this.txtPAG_DESC.Text))
                    row.Add(TableDefinitions.ProviderApplicationGroupTd._PAG_DESC, this.txtPAG_DESC.Text);
              
                // "-1" is the placeholder value from LoadComboStatus and means any status.
                if(ddlStatus.SelectedValue != "-1")
                    row.Add(TableDefinitions.ProviderApplicationGroupTd._PAG_STATUS, this.ddlStatus.SelectedValue);

                if (!string.IsNullOrEmpty(this.txtPAG_ID.Text))
                    row.Add(TableDefinitions.ProviderApplicationGroupTd._PAG_ID, this.txtPAG_ID.Text);

                #endregion




                operation = WebAdminExternalInterfaces.ProviderApplicationGroup.List(LocalInstance.ConnectionInfo, 
                        row, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                if (operation.IsValid)
                {
                    Data data = (Data)operation.ReturnObject;
                    this.grdProviderAppGroup.DataSource = data.dataTable;
                    this.grdProviderAppGroup.DataBind();

                    //Populando o Paginação.
                    Wuc_Paginacao1.Paging(data.paging);
                    // The pager is shown only when the current page has rows.
                    Wuc_Paginacao1.Visible = (data.dataTable.Rows.Count > 0);
                }
                else
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(operation.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);


            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }

        }


        /// <summary>
        /// The placeholder uses "-1" as its value so Interface_LoadList can leave the status filter
        /// out.
        /// </summary>
        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new ListItem((base.GetLocalResourceObject("SelectItemDropDownList")).ToString(), "-1"));
            this.ddlStatus.Items.Add(new ListItem((base.GetLocalResourceObject("status_A")).ToString(), RegStatus.Active.ToString()));
            this.ddlStatus.Items.Add(new ListItem((base.GetLocalResourceObject("status_I")).ToString(), RegStatus.Inactive.ToString()));
        }




        #endregion




    }
}
