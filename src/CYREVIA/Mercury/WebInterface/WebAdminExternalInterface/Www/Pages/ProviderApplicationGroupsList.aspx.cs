/*
 * Lists provider application groups one page at a time through the Wuc_Paginacao1 control, with
 * optional filters on description, status and id. The first request fills the status list and
 * loads the control's current page. Filter restarts at page 1, and PopulateSource reloads the
 * control's current page. Insert opens the form empty, while the Edit command opens it with the
 * row's id, description and status in the query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class ProviderApplicationGroupsList : BaseSeltefenPage, IPaging
    {
        protected Button btnInsert;
        protected Literal lit_PAG_ID;
        protected TextBox txtPAG_ID;
        protected Literal lit_PAG_DESC;
        protected TextBox txtPAG_DESC;
        protected Literal Literal1;
        protected DropDownList ddlStatus;
        protected Button btnFilter;
        protected GridView grdProviderAppGroup;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// CommandArgument is the row index. Cell 1 holds HTML-encoded text from RowDataBound, so
        /// it is decoded before URL encoding. For example, "A &amp; B" appears as "A &amp;amp; B",
        /// decodes to "A &amp; B" and goes out as "A+%26+B".
        /// </summary>
        protected void grdProviderAppGroup_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string url = this.MasterPage.BaseURL;
                url += "Seltefen/Admin/ProviderApplicationGroups/ProviderApplicationGroupsForm.aspx?RowEditId=";
                url += grdProviderAppGroup.Rows[System.Convert.ToInt16(e.CommandArgument)].Cells[0].Text;
                url += "&RowDesc=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(grdProviderAppGroup.Rows[System.Convert.ToInt16(e.CommandArgument)].Cells[1].Text));
                url += "&RowStatus=" + grdProviderAppGroup.Rows[System.Convert.ToInt16(e.CommandArgument)].Cells[2].Text;

                this.Response.Redirect(url);
            }
        }

        protected void grdProviderAppGroup_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drDataRow = (DataRowView)e.Row.DataItem;  

                e.Row.Cells[0].Text = drDataRow[ProviderApplicationGroupTd._PAG_ID.Name].ToString();
                // Encoded because the description is assigned as raw cell text; the Edit command
                // decodes it again.
                e.Row.Cells[1].Text = HttpUtility.HtmlEncode(drDataRow[ProviderApplicationGroupTd._PAG_DESC.Name].ToString());
                // Any status other than RegStatus.Active shows the inactive label.
                e.Row.Cells[2].Text = drDataRow[ProviderApplicationGroupTd._PAG_STATUS.Name].ToString() == RegStatus.Active.ToString() ? GetLocalResourceObject("status_A").ToString() : GetLocalResourceObject("status_I").ToString();

                ImageButton btnEdit = (ImageButton)e.Row.FindControl("btnEdit");
            }
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            this.Response.Redirect("ProviderApplicationGroupsForm.aspx");
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter always starts from page 1.
            Interface_LoadList(1);
        }            

        /// <summary>
        /// Uses the paging control's atualpage rather than the paging argument.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }

        #region "Methods"

        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.HasMaskedInput = true;
                this.HasCalendar = true;
                this.LoadHeader();

                if (!this.Page.IsPostBack)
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
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Each filter is added only when set, and "-1" is the placeholder value that means any
        /// status. The page size comes from settings. The paging control is updated from the result
        /// and hidden when the page has no rows. Any exception is shown as an alert instead of
        /// failing the page.
        /// </summary>
        private void Interface_LoadList(int pPage)
        {
            OperationResult olrResult;
            DataFieldCollection dicFilter = new DataFieldCollection();
            try
            {
                if (!string.IsNullOrEmpty(this.txtPAG_DESC.Text))
                    dicFilter.Add(ProviderApplicationGroupTd._PAG_DESC, this.txtPAG_DESC.Text);

                if (this.ddlStatus.SelectedValue != "-1")
                    dicFilter.Add(ProviderApplicationGroupTd._PAG_STATUS, this.ddlStatus.SelectedValue);

                if (!string.IsNullOrEmpty(this.txtPAG_ID.Text))
                    dicFilter.Add(ProviderApplicationGroupTd._PAG_ID, this.txtPAG_ID.Text);

                olrResult = ProviderApplicationGroup.List(LocalInstance.ConnectionInfo, dicFilter, pPage, System.Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
                if (olrResult.IsValid)
                {
                    Data objData = (Data)olrResult.ReturnObject;

                    this.grdProviderAppGroup.DataSource = objData.dataTable;
                    this.grdProviderAppGroup.DataBind();

                    this.Wuc_Paginacao1.Paging(objData.paging);
                    this.Wuc_Paginacao1.Visible = objData.dataTable.Rows.Count > 0;
                }
                else
                    MasterPage.JavaScriptAlert(olrResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// The "-1" placeholder value must match the check in Interface_LoadList.
        /// </summary>
        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
        }

        #endregion
    }
}
