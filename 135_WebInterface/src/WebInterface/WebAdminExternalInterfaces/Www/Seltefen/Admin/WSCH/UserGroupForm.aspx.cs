/*
 * Creates a new user group from a single description field. The insert button builds a field set
 * holding the text, status "A", the current time and the session user's name, and passes it to the
 * data layer's Insert. On success the description box is cleared for the next entry; otherwise the
 * data layer's error messages are alerted. Exceptions during load or save are also shown as
 * alerts, and the return button goes back to the groups list.
 */
using System;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;

namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    public partial class SeltefenAdminWschUserGroupForm : BaseSeltefenPage
    {

        /// <summary>
        /// Salva o grupo de usuarios.
        /// </summary>
        private void SaveGroup()
        {
            try
            {
                // This form only ever calls Insert and carries no id, so each click that returns a
                // valid result adds a group.
                DataFieldCollection objFields = new DataFieldCollection()
                {
                    {DataObjectsTd.UserGroupTd._SG_DESC, txtDesc.Text},
                    {DataObjectsTd.UserGroupTd._SG_STATUS, "A"},
                    {DataObjectsTd.UserGroupTd._SG_REGDATE, DateTime.Now},
                    {DataObjectsTd.UserGroupTd._SG_REGUSER, SessionUser.Name},
                };

                OperationResult objResult = DataObjects.UserGroup.Insert(LocalInstance.ConnectionInfo, objFields);

                if (objResult.IsValid)
                {
                    MasterPage.JavaScriptAlert("Grupo salvo com sucesso", MessageType.Information);
                    // The box is cleared only on success, so text that failed to save stays in
                    // place for correction.
                    this.txtDesc.Text = string.Empty;
                }
                else
                {
                    MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(objResult));
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }


        /// <summary>
        /// Carrega a interface.
        /// </summary>
        private void Interface_PageLoad()
        {
            try
            {
                // These flags are set on every request, before LoadHeader runs.
                this.HasJQueryAlert = true;
                this.HasMaskedInput = true;
                this.LoadHeader();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_PageLoad();
        }

        protected void btnInsert_Click(object sender,EventArgs e)
        {
            SaveGroup();
        }

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            String NewPath = MasterPage.BaseURL + "Seltefen/Admin/WSCH/UsersGroupsList.aspx";
            Response.Redirect(NewPath);
        }
    }
}
