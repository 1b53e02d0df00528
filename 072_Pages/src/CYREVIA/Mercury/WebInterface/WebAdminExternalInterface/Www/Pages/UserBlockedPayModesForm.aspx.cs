/*
 * Code-behind for a form that blocks one payment mode for one user. The first request fills the
 * payment-mode dropdown and puts the form in insert mode, while postbacks only resync the user
 * search control. Confirm builds a field collection from the dropdown, the chosen user and an
 * optional edit id, and passes it to UserBlockedPayModes.Save. Cancel and a successful edit go
 * back to the list page, and a successful insert clears the form for the next entry. Exceptions
 * and invalid results are shown as JavaScript alerts through the master page.
 */
#region

using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class UserBlockedPayModesForm : BaseSeltefenPage
    {
        private void Interface_LoadPage()
        {
            try
            {
                HasMaskedInput = true;
                LoadHeader();

                ucUserSearch.UserPageURL = "../PopUp/UserSearchPopUp.aspx";
                ucUserSearch.LookupEntityURL = "../PopUp/LookupEntity.aspx";

                if (!Page.IsPostBack)
                {
                    LoadEditMode();
                }
                else
                {
                    // On postbacks the user search control is reloaded from its selected UserId,
                    // or cleared when none is chosen, so its filter state follows the current
                    // selection.
                    if (!string.IsNullOrEmpty(ucUserSearch.UserId))
                        ucUserSearch.LoadFilter();
                    else
                        ucUserSearch.Clear();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Fills the payment-mode dropdown from PaymentModes.List. The list's description column is
        /// the text and its code column is the value, and a "-1" placeholder item comes first.
        /// </summary>
        private void LoadComboPaymentMode()
        {
            var ret = new OperationResult();
            var filters = new DataFieldCollection();

            try
            {
                ret = PaymentModes.List(LocalInstance.ConnectionInfo);

                if (ret.IsValid)
                {
                    ddlPaymentForm.Items.Clear();

                    // AppendDataBoundItems keeps the placeholder added before DataBind, and the
                    // Clear above stops repeated calls from stacking duplicate items.
                    ddlPaymentForm.AppendDataBoundItems = true;
                    ddlPaymentForm.DataTextField = TableDefinitions.PaymentModesTd._PM_DESC.Name;
                    ddlPaymentForm.DataValueField = TableDefinitions.PaymentModesTd._PM_CODE.Name;
                    // "-1" is the "nothing selected" value that PrepareToInsert selects and that
                    // the save step checks before adding a payment-mode filter.
                    ddlPaymentForm.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    ddlPaymentForm.DataSource = (System.Data.DataTable)ret.ReturnObject;
                    ddlPaymentForm.DataBind();
                }
                else
                {                   
                    ((BaseMaster)MasterPage).JavaScriptAlert(ret.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// The combo must be filled first, because PrepareToInsert selects the "-1" item, which
        /// exists only after LoadComboPaymentMode has run.
        /// </summary>
        private void LoadEditMode()
        {
            LoadComboPaymentMode();
            PrepareToInsert();
        }

        /// <summary>
        /// Resets the form to insert mode: the insert caption on the confirm button, the
        /// placeholder payment mode and an empty user selection.
        /// </summary>
        private void PrepareToInsert()
        {
            btnConfirm.Text = GetLocalResourceObject("btnConfirm.Insert.Text").ToString();

            ddlPaymentForm.SelectedValue = "-1";
            ucUserSearch.TxtUserId = String.Empty;
            ucUserSearch.Description = String.Empty;
            ucUserSearch.UserId = String.Empty;            
        }

        private void Interface_SaveRegister()
        {
            try
            {               
                var ret = new OperationResult();
                var editMode = false;
                var filters = new DataFieldCollection();

                // The placeholder is left out, so choosing no payment mode sends no payment-mode
                // field to Save.
                if (ddlPaymentForm.SelectedValue != "-1")
                {
                    filters.Add(TableDefinitions.UserBlockedPayModesTd._PM_CODE, ddlPaymentForm.SelectedValue);
                }

                if (ucUserSearch.UserId.Trim() != String.Empty)
                {
                    filters.Add(TableDefinitions.UserBlockedPayModesTd._USR_ID, ucUserSearch.UserId);
                }

                // A positive id in the hidden field means an edit of that row. Otherwise it is a
                // new row, and the included date and operator are recorded only for it.
                if (hidRowEditId.Value.DBToDecimal() > 0)
                {
                    filters.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_ID, hidRowEditId.Value.DBToDecimal());
                    editMode = true;
                }
                else
                {
                    filters.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_INCLUDEDDATE, DateTime.Now);
                    filters.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_INCLUDEDOPERATOR, SessionUser.TruncName);
                }

                // Registration date, user and Active status are sent on every save, whether it is
                // an insert or an edit.
                filters.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_REGDATE, DateTime.Now);
                filters.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_REGUSER, SessionUser.TruncName);
                filters.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_STATUS, RegStatus.Active.ToString());

                filters.Add(TableDefinitions.UserBlockedPayModesTd._FL_UPDONLYSTATUS, "0");

                ret = UserBlockedPayModes.Save(LocalInstance.ConnectionInfo, filters);

                if (ret.IsValid)
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(ret.GetOperationMessages(), TypeMessage.Success);

                    // After an edit the user goes back to the list. After an insert the form is
                    // reset so another block can be entered at once.
                    if (editMode)
                    {
                        var url = ((BaseMaster)MasterPage).BaseURL;
                        var page = url + "Seltefen/Admin/UserBlockedPayModes/UserBlockedPayModesList.aspx";

                        Response.Redirect(page);
                    }
                    else
                    {
                        PrepareToInsert();
                    }
                }
                else
                {                    
                    ((BaseMaster)MasterPage).JavaScriptAlert(ret.GetErrorMessages());                    
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }


        /* --- EVENTOS GERAIS --- */
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            var url = ((BaseMaster)MasterPage).BaseURL;
            var page = url + "Seltefen/Admin/UserBlockedPayModes/UserBlockedPayModesList.aspx";

            Response.Redirect(page);
        }
        /* --- EVENTOS GERAIS --- */
    }
}
