/*
 * Lists user groups in a paged grid filtered by description. It offers a button to add a group
 * and, on each row, commands to open the group's permissions or mark it inactive. The first
 * request loads page one. The filter button, the pager and a successful delete all reload through
 * Interface_LoadUsersGroupsList, which asks the data layer for ten rows per page and builds the
 * pager from the returned total. Adding a group and editing its permissions happen on other pages,
 * reached by redirect.
 */
using System;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using DataObjects = CYREVIA.Mercury.DataObjects.DataObjects;
using DataObjectsTd = CYREVIA.Mercury.DataObjects.DataObjectsTd;

namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    public class SeltefenAdminWschUsersGroupsList : BaseSeltefenPage, IPaging
    {
        #region Controles

        protected System.Web.UI.WebControls.Literal litDesc;
        protected System.Web.UI.WebControls.TextBox txtDesc;
        protected System.Web.UI.WebControls.Button btnFilter;
        protected System.Web.UI.WebControls.Button btnInsert;
        protected System.Web.UI.WebControls.GridView grdGroups;
        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

        #endregion Controles

        #region Propriedades

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        #endregion Propriedades

        #region Métodos
        
        /// <summary>
        /// Sets the base-page flags for masked input, the grid and validation before LoadHeader.
        /// The list is loaded only on the first request; postbacks rely on view state and the
        /// handlers.
        /// </summary>
        private void Interface_PageLoad()
        {
            try
            {
                HasMaskedInput = true;
                HasGrid = true;
                HasValidation = true;
                LoadHeader();

                if (!Page.IsPostBack)
                {
                    Interface_LoadUsersGroupsList(1);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void Interface_LoadUsersGroupsList()
        {
            Interface_LoadUsersGroupsList(1);
        }

        /// <summary>
        /// The description is trimmed and added as a filter only when it is not empty.
        /// </summary>
        private void Interface_LoadUsersGroupsList(int pPage)
        {
            try
            {
                DataFieldCollection lDataFieldCollection = new DataFieldCollection();

                if (!string.IsNullOrEmpty(txtDesc.Text.Trim()))
                {
                    lDataFieldCollection.Add(DataObjectsTd.UserGroupTd._SG_DESC, txtDesc.Text.Trim());
                }

                // The total-count key is always added, with value 0. Because of this the
                // ContainsKey check after the call passes and lCount becomes the total.
                lDataFieldCollection.Add(DataObjectsTd.UserGroupTd._P_TOTAL_COUNT, 0);

                int lCount;
                // Asks for page pPage with ten rows per page, and lCount receives the total count
                // from the data layer.
                OperationResult lUsersGroupsListOR = DataObjects.UserGroup.List(LocalInstance.ConnectionInfo, lDataFieldCollection, pPage, 10, out lCount);

                if (lUsersGroupsListOR.IsValid)
                {

                    int iTotalRowReturned = 0;

                    grdGroups.DataSource = lUsersGroupsListOR.ReturnObject;
                    grdGroups.DataBind();

                    if (lDataFieldCollection.ContainsKey(DataObjectsTd.UserGroupTd._P_TOTAL_COUNT))
                    {
                        iTotalRowReturned = lCount;
                    }

                    // The page count is total / 10 + 1 with integer division. For example, a total
                    // of 25 gives 25 / 10 + 1 = 3 pages.
                    Wuc_Paginacao1.Paging(new Data.Paging
                    {
                        atualpagenumber = pPage,
                        numberofpages = (iTotalRowReturned / 10) + 1,
                        numberofregisters = iTotalRowReturned,
                        registersperpage = 10
                    });

                    // The pager is hidden when the bound page has no rows.
                    Wuc_Paginacao1.Visible = grdGroups.Rows.Count > 0;
                }
                else
                {
                    MasterPage.JavaScriptAlert(lUsersGroupsListOR.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Leaves this page for the insert form; nothing on this page is saved first.
        /// </summary>
        private void Interface_LoadFormInsert()
        {
            string appPath = MasterPage.BaseURL + "Seltefen/Admin/WSCH/UserGroupForm.aspx";
            Response.Redirect(appPath);
        }
        #endregion Métodos

        #region Eventos da tela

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
        /// The command argument is the row's group id. PermissionRow passes it to the permissions
        /// form as GroupId.
        /// </summary>
        protected void grdGroups_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            object groupId = e.CommandArgument;

            if (e.CommandName == "PermissionRow")
            {
                string appPath = MasterPage.BaseURL + "Seltefen/Admin/WSCH/UserGroupPermissionsForm.aspx?GroupId=" + groupId;
                Page.Response.Redirect(appPath);
            }
            else if (e.CommandName == "DeleteRow")
            {
                // DeleteRow does not remove the group. It calls Update to set status "I" and
                // stamps the group with the current time and the session user's name.
                DataFieldCollection dataCollectionColl = new DataFieldCollection{
                { DataObjectsTd.UserGroupTd._SG_GROUPID , groupId },
                { DataObjectsTd.UserGroupTd._SG_STATUS , "I" },
                { DataObjectsTd.UserGroupTd._SG_REGDATE , DateTime.Now },
                { DataObjectsTd.UserGroupTd._SG_REGUSER , SessionUser.Name }
           };

                OperationResult deleteOR = DataObjects.UserGroup.Update(LocalInstance.ConnectionInfo, dataCollectionColl);
                if (deleteOR.IsValid)
                {
                    MasterPage.JavaScriptAlert("Operação realizada com sucesso.", CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);

                    // On success the list reloads at page one with the current description filter,
                    // so the page the user was on is not kept.
                    Interface_LoadUsersGroupsList();
                }
                else
                {
                    MasterPage.JavaScriptAlert(deleteOR.GetErrorMessages());
                }
            }
        }   

        #endregion Eventos

        #region Interface IPaging

        /// <summary>
        /// The pager calls this on a page change. The page number is read from the pager control,
        /// not from the paging argument, and exceptions are shown as alerts.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            try
            {
                Interface_LoadUsersGroupsList(Wuc_Paginacao1.atualpage);
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        #endregion
    }
}
