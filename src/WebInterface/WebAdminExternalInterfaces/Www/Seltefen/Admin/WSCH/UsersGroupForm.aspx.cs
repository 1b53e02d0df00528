/*
 * Creates a user group from the description entered on the page. The insert handler builds the
 * group fields with active status "A", the current time and the session user, then alerts the
 * result. The return button goes back to the group list.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebSales;
using BaseMaster = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster;
using DataObjects = CYREVIA.Mercury.DataObjects.DataObjects;
using UserGroupTd = CYREVIA.Mercury.DataObjects.DataObjectsTd.UserGroupTd;

namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    public class SeltefenAdminWschUserGroupForm : CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BaseSeltefenPage
    {
        #region Controls TableDefinitions
        protected System.Web.UI.WebControls.Literal litInfo;

        protected System.Web.UI.WebControls.Literal litCode;
        protected System.Web.UI.WebControls.TextBox txtCode;

        protected System.Web.UI.WebControls.Literal litDesc;
        protected System.Web.UI.WebControls.TextBox txtDesc;

        protected System.Web.UI.WebControls.Button btnInsert;

        protected System.Web.UI.WebControls.Button btnReturn;
        #endregion


        #region Private Methods

        /// <summary>
        /// The group is built from txtDesc alone. On success the description box is cleared so
        /// another group can be typed in, and a failed result or an exception is shown as an alert.
        /// </summary>
        void SaveGroup()
        {
            try
            {
                OperationResult vOutPut;
                var param = new DataFieldCollection
                    {
                        {UserGroupTd._SG_DESC, txtDesc.Text},
                        {UserGroupTd._SG_STATUS, "A"},
                        {UserGroupTd._SG_REGDATE, DateTime.Now},
                        {UserGroupTd._SG_REGUSER, SessionUser.Name}
                    };

                vOutPut = DataObjects.UserGroup.Insert(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, param);
                if (vOutPut.IsValid)
                {
                    this.MasterPage.JavaScriptAlert("Grupo salvo com sucesso", BaseMaster.JavaScriptAlertType.Error);
                    txtDesc.Text = string.Empty;
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(vOutPut.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void Interface_PageLoad()
        {
            try
            {
                // These flags are set before LoadHeader runs, on every request including
                // postbacks.
                this.HasJQueryAlert = true;
                this.HasMaskedInput = true;
                this.LoadHeader();
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_PageLoad();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            SaveGroup();
        }

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            // Redirects to the group list page.
            string vURL = this.MasterPage.BaseURL + "Seltefen/Admin/WSCH/UsersGroupsList.aspx";
            Response.Redirect(vURL);
        }

        #endregion
    }
}
