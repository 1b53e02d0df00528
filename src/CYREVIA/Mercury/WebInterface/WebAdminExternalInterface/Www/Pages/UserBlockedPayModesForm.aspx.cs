/*
 * Lets an operator block one payment mode for a chosen user. On the first request the payment-mode
 * dropdown is filled from PaymentModes.List and the fields are reset. On postbacks the user search
 * control either reloads or clears itself. Confirm gathers the selected code and user, stamps
 * register date, user and Active status, and passes everything to UserBlockedPayModes.Save. A
 * successful save either goes to the list page or resets the form for another entry. Failures in
 * any step are shown as JavaScript alerts through the master page instead of being rethrown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class UserBlockedPayModesForm : BaseSeltefenPage
    {      

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        #endregion

        #region Interface_LoadPage
        private void Interface_LoadPage()
        {
            try
            {
                                
                HasMaskedInput = true;                
                LoadHeader();

                // These relative popup URLs are assigned on every request, postbacks included, not
                // only on the first load.
                ucUserSearch.UserPageURL = "../PopUp/UserSearchPopUp.aspx";
                ucUserSearch.LookupEntityURL = "../PopUp/LookupEntity.aspx";

                // A first request fills and resets the form. On a postback the search control
                // reloads its filter only when a user is already chosen and otherwise clears, so
                // its display follows UserId.
                if (!Page.IsPostBack)
                {
                    LoadEditMode();
                }
                else
                {
                    if (!string.IsNullOrEmpty(ucUserSearch.UserId)) ucUserSearch.LoadFilter();
                    else ucUserSearch.Clear();
                }                
            }
            catch (Exception ex)
            {
                // Any exception here, including one from LoadHeader or the search control, ends as
                // an information alert and not an error page.
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Information);
            }
        }
        #endregion

        #region LoadCombos

        #region LoadComboPaymentMode
        private void LoadComboPaymentMode()
        {
            OperationResult vOperationResult = new OperationResult();
            DataFieldCollection fieldsCollection = new DataFieldCollection();

            try
            {
                vOperationResult = PaymentModes.List(LocalInstance.ConnectionInfo);

                if (vOperationResult.IsValid)
                {
                    // Items are cleared first and AppendDataBoundItems is on. The "-1" placeholder
                    // added below therefore stays at the top with bound rows after it, and calling
                    // this twice gives no duplicates.
                    ddlPaymentForm.Items.Clear();
                    ddlPaymentForm.AppendDataBoundItems = true;
                    ddlPaymentForm.DataTextField = TableDefinitions.PaymentModesTd._PM_DESC.Name;
                    ddlPaymentForm.DataValueField = TableDefinitions.PaymentModesTd._PM_CODE.Name;
                    ddlPaymentForm.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    // When the result is valid, ReturnObject is cast to DataTable. Any other type
                    // throws InvalidCastException, which the catch below reports.
                    ddlPaymentForm.DataSource = ((DataTable)vOperationResult.ReturnObject);
                    ddlPaymentForm.DataBind();
                }
                else
                {
                    MasterPage.JavaScriptAlert(vOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Information);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Information);
            }
        }
        #endregion

        #endregion                      

        #region LoadEditMode
        private void LoadEditMode()
        {
            LoadComboPaymentMode();
            // This runs after LoadComboPaymentMode because it selects the "-1" item, which exists
            // only once the list is filled.
            PrepareToInsert();
        }
        #endregion

        #region PrepareToInsert
        private void PrepareToInsert()
        {
            btnConfirm.Text = GetLocalResourceObject("btnConfirm.Insert.Text").ToString();                 
            // "-1" matches the placeholder item. All three user search values are blanked so no
            // earlier user carries over.
            ddlPaymentForm.SelectedValue = "-1";
            ucUserSearch.TxtUserId = string.Empty;
            ucUserSearch.Description = string.Empty;
            ucUserSearch.UserId = string.Empty;
        }
        #endregion
                                
        #region Interface_SaveRegister
        private void Interface_SaveRegister()
        {
            try
            {
                OperationResult vOperationResult;
                bool vInsertMode = false;

                DataFieldCollection vFieldsCollection = new DataFieldCollection();

                // A placeholder selection or a blank user is left out of the collection, not sent
                // empty. This page makes no required-field check of its own.
                if (ddlPaymentForm.SelectedValue != "-1") vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._PM_CODE, ddlPaymentForm.SelectedValue);

                if (ucUserSearch.UserId.Trim() != string.Empty) vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._USR_ID, ucUserSearch.UserId);

                // A positive id in hidRowEditId sends that row id and sets vInsertMode, which
                // leads to the list page after saving. Otherwise the included date and operator
                // are stamped and the form stays open.
                if (hidRowEditId.Value.DBToDecimal() > 0)
                {
                    vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_ID, hidRowEditId.Value.DBToDecimal());
                    vInsertMode = true;
                }
                else
                {
                    vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_INCLUDEDDATE, DateTime.Now);
                    vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_INCLUDEDOPERATOR, SessionUser.TruncName);
                }

                // Every save stamps the current time and session user as register data, and forces
                // status Active with flag "0".
                vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_REGDATE, DateTime.Now);
                vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_REGUSER, SessionUser.TruncName);
                vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_STATUS, RegStatus.Active.ToString());
                vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._FL_UPDONLYSTATUS, "0");

                vOperationResult = UserBlockedPayModes.Save(LocalInstance.ConnectionInfo, vFieldsCollection);

                if (vOperationResult.IsValid)
                {                    
                    MasterPage.JavaScriptAlert(vOperationResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);

                    // With vInsertMode set, a success goes to the list page. Otherwise the fields
                    // are reset while the dropdown keeps its items.
                    if (vInsertMode)
                    {
                        string Url = MasterPage.BaseURL + "Seltefen/Admin/UserBlockedPayModes/UserBlockedPayModesList.aspx";
                        Response.Redirect(Url);
                    }
                    else
                    {
                        PrepareToInsert();
                    }

                }
                else
                {
                    MasterPage.JavaScriptAlert(vOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Information);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Information);
            }
        }
        #endregion                               

       #region Page Events

        #region btnConfirm_Click
        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }
        #endregion
        
        #region btnCancel_Click
        /// <summary>
        /// Cancela 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Nothing is saved; the absolute list URL is built from MasterPage.BaseURL.
            string Url = MasterPage.BaseURL + "Seltefen/Admin/UserBlockedPayModes/UserBlockedPayModesList.aspx";
            Response.Redirect(Url);
        }
        #endregion               
        #endregion
    }
}
