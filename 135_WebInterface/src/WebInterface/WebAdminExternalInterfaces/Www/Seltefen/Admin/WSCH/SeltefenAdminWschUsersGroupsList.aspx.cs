/*
 * Lists user groups in a paged grid, filtered by an optional description, and lets the user open a
 * new-group form, open a group's permissions form or deactivate a group. Every load goes through
 * Interface_LoadUsersGroupsList. It builds a field collection from the filter, asks UserGroup.List
 * for ten rows of the requested page and hands the total to the paging control. The first request,
 * the filter button and a deactivation all load page 1, while the paging control calls back
 * through PopulateSource. Data-layer failures and thrown exceptions are shown as alerts rather
 * than passed on.
 */
using System;
using CYREVIA.Framework.Common;
using CYREVIA.Framework.Control;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    public class SeltefenAdminWschUsersGroupsList : BaseSeltefenPage, IPaging
    {
        protected Literal litDesc;
        protected TextBox txtDesc;
        protected Button btnFilter;
        protected Button btnInsert;
        protected GridView grdGroups;
        protected uc_Paging Wuc_Paginacao1;

        #region Events

        private void Interface_PageLoad()
        {
            try
            {
                HasMaskedInput = true;
                HasGrid = true;
                HasValidation = true;

                LoadHeader();

                // Only the first request loads the grid; on postbacks, reloading is left to the
                // button, row command and paging handlers.
                if (!Page.IsPostBack)
                {
                    Interface_LoadUsersGroupsList(1);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MessageManager.AlertMessageType.Error);
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Overload used by the filter button and after a deactivation, so a new filter or a
        /// changed list always starts again at page 1.
        /// </summary>
        private void Interface_LoadUsersGroupsList()
        {
            Interface_LoadUsersGroupsList(1);
        }
        private void Interface_LoadUsersGroupsList(int pPage)
        {
            try
            {
                // Inicializa a coleção de campos da tabela
                DataFieldCollection dataField = new DataFieldCollection();

                // Colocando os campos selecionado com opção na tela
                if (!string.IsNullOrEmpty(this.txtDesc.Text.Trim()))
                    dataField.Add(DataObjectsTd.UserGroupTd._SG_DESC, this.txtDesc.Text.Trim());

                // Added with 0 so the total-count key is present; the total itself comes back
                // through resultCount.
                dataField.Add(DataObjectsTd.UserGroupTd._P_TOTAL_COUNT, 0);

                int resultCount;
                // Requests page pPage with 10 rows per page; the same 10 sizes the pager below.
                OperationResult result = DataObjects.UserGroup.List(LocalInstance.ConnectionInfo, dataField, pPage, 10, out resultCount);

                if (result.IsValid)
                {
                    int count = 0;
                    grdGroups.DataSource = result.ReturnObject;
                    grdGroups.DataBind();

                    // count stays 0 unless the total-count key is still in dataField after the
                    // List call.
                    if (dataField.ContainsKey(DataObjectsTd.UserGroupTd._P_TOTAL_COUNT))
                        count = resultCount;

                    // Page count uses integer division plus one, so 25 groups give 25 / 10 + 1 = 3
                    // pages and 0 groups give 1 page.
                    this.Wuc_Paginacao1.Paging(new Data.Paging() { atualpagenumber = pPage, numberofpages = (count / 10) + 1, numberofregisters = count, registersperpage = 10 });

                    // The pager is hidden when the current page bound no rows.
                    Wuc_Paginacao1.Visible = grdGroups.Rows.Count > 0;
                }
                else
                {
                    MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), MessageManager.AlertMessageType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MessageManager.AlertMessageType.Error);
            }
        }
        private void Interface_LoadFormInsert()
        {
            string urlredirect = MasterPage.BaseURL + "Seltefen/Admin/WSCH/UserGroupForm.aspx";
            Response.Redirect(urlredirect);
        }
        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_PageLoad();
        }
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadUsersGroupsList();
        }
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Interface_LoadFormInsert();
        }
        /// <summary>
        /// CommandArgument is passed on unchanged, both as the GroupId query value and as the key
        /// of the row to update.
        /// </summary>
        protected void grdGroups_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            var id = e.CommandArgument;

            switch (e.CommandName)
            {
                case "PermissionRow":
                    var url = MasterPage.BaseURL + "Seltefen/Admin/WSCH/UserGroupPermissionsForm.aspx?GroupId=" + id;
                    Page.Response.Redirect(url);
                    break;
                // Deactivates rather than deletes. The update sets status "I" and stamps the
                // current time and the session user, then page 1 is reloaded with the current
                // filter.
                case "DeleteRow":
                    DataFieldCollection dataField = new DataFieldCollection();
                    dataField.Add(DataObjectsTd.UserGroupTd._SG_GROUPID, id);
                    dataField.Add(DataObjectsTd.UserGroupTd._SG_STATUS, "I");
                    dataField.Add(DataObjectsTd.UserGroupTd._SG_REGDATE, DateTime.Now);
                    dataField.Add(DataObjectsTd.UserGroupTd._SG_REGUSER, SessionUser.Name);

                    var result = DataObjects.UserGroup.Update(LocalInstance.ConnectionInfo, dataField);

                    if (result.IsValid)
                    {
                        MasterPage.JavaScriptAlert("Operação realizada com sucesso.", MessageManager.AlertMessageType.Info);
                        Interface_LoadUsersGroupsList();
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), MessageManager.AlertMessageType.Error);
                    }
                    break;
                default:
                    break;
            }


        }
        #endregion

        #region IPaging Members

        /// <summary>
        /// The paging argument is ignored; the page number is read from the paging control's
        /// atualpage instead.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            try
            {
                Interface_LoadUsersGroupsList(Wuc_Paginacao1.atualpage);
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MessageManager.AlertMessageType.Error);
            }
        }
        #endregion
    }
}
