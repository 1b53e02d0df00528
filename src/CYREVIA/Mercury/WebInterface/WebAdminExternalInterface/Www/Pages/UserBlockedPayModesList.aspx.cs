/*
 * Lists a user's active payment-mode blocks and lets the operator inactivate them. The first
 * request fills the payment-mode filter and shows page 1. Filter, row commands and the pager all
 * go through Interface_LockPaymentForm, which builds a criteria collection and binds one page of
 * UserBlockedPayModes.List to the grid. Exclusion is an update through UserBlockedPayModes.Save
 * that sets status Inactive, followed by a reload of the current page. Because every query asks
 * for Active status, excluded rows vanish from the grid.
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
    public partial class UserBlockedPayModesList : BaseSeltefenPage, IPaging
    {


        #region Page
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #region Interface_LoadPage
        private void Interface_LoadPage()
        {
            try
            {                
                HasGrid = true;
                HasMaskedInput = true;
                LoadHeader();

                // Only the first request binds the dropdown and shows page 1 with no filters.
                // Postbacks rely on the controls keeping their own state.
                if (!Page.IsPostBack)
                {
                    LoadComboPaymentForm();
                    Interface_LockPaymentForm(1);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Information);
            }
        }
        #endregion

        #region LoadComboPaymentForm
        private void LoadComboPaymentForm()
        {
            OperationResult vOperationResult = new OperationResult();
            DataFieldCollection fieldsCollection = new DataFieldCollection();

            try
            {
                vOperationResult = PaymentModes.List(LocalInstance.ConnectionInfo);

                if (vOperationResult.IsValid)
                {
                    ddlPaymentForm.Items.Clear();
                    // The "-1" placeholder stays on top because AppendDataBoundItems is on and the
                    // items were cleared first.
                    ddlPaymentForm.AppendDataBoundItems = true;
                    ddlPaymentForm.DataTextField = TableDefinitions.PaymentModesTd._PM_DESC.Name;
                    ddlPaymentForm.DataValueField = TableDefinitions.PaymentModesTd._PM_CODE.Name;
                    ddlPaymentForm.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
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
        
        #region Page Events

        #region btnFilter_Click
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter always restarts at page 1, so a page number from an older result set is
            // not reused.
            Interface_LockPaymentForm();
        }
        #endregion
                
        #region btnInsert_Click
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            // This redirect is relative, so the form page must sit in this page's folder.
            Response.Redirect("UserBlockedPayModesForm.aspx");
        }
        #endregion

        #region btnBack_Click
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
        #endregion      
       
        #region Interface_LockPaymentForm
        private void Interface_LockPaymentForm()
        {
            Interface_LockPaymentForm(1);
        }
        /// <summary>
        /// Each filter field is added only when set, so an empty filter lists every active block.
        /// pPage counts from 1, as the first load shows.
        /// </summary>
        private void Interface_LockPaymentForm(int pPage)
        {
            OperationResult vOperationReturn = new OperationResult();

            try
            {
                DataFieldCollection fieldsCollection = new DataFieldCollection();
                
                if (ddlPaymentForm.SelectedValue != "-1") fieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._PM_CODE, ddlPaymentForm.SelectedValue);

                // The user name is upper-cased before sending, e.g. "maria" becomes "MARIA"; how
                // it is matched is up to List.
                if (!string.IsNullOrEmpty(txtUser.Text)) fieldsCollection.Add(TableDefinitions.UserTd._USR_NAME, txtUser.Text.ToUpper());

                // The CPF loses its dots and dash, e.g. "123.456.789-09" becomes "12345678909", so
                // masked and plain input send the same digits.
                if (!string.IsNullOrEmpty(txtCPF.Text)) fieldsCollection.Add(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER, txtCPF.Text.Replace(".", "").Replace("-", ""));

                // Status Active is always added, so rows inactivated through Exclude drop out of
                // the results.
                fieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_STATUS, RegStatus.Active.ToString());

                // The page size here is fixed at 10, unlike the details page, which uses the
                // configured size.
                vOperationReturn = UserBlockedPayModes.List(LocalInstance.ConnectionInfo, fieldsCollection, pPage,10);

                if (vOperationReturn.IsValid)
                {
                    Data data = (Data)vOperationReturn.ReturnObject;

                    grdLockPaymentForm.DataSource = data.dataTable;
                    grdLockPaymentForm.DataBind();

                    // The pager is hidden when the page has no rows and is then given the paging
                    // data.
                    Wuc_Paginacao1.Visible = (data.dataTable.Rows.Count > 0);

                    Wuc_Paginacao1.Paging(data.paging);
                }
                else
                {
                    MasterPage.JavaScriptAlert(vOperationReturn.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Information);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Information);
            }

        }
        #endregion
        
        #region grdLockPaymentForm_RowDataBound
        protected void grdLockPaymentForm_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows carry imbDelete. When the confirm dialog returns false, the click's
            // postback is cancelled and Exclude never reaches RowCommand.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton imbDelete = (ImageButton)e.Row.FindControl("imbDelete");
                imbDelete.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("ActivateConfirmation").ToString() + "');");
            }
        }
        #endregion

        #region grdLockPaymentForm_RowCommand
        protected void grdLockPaymentForm_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Exclude")
            {
                OperationResult vOperationReturn = new OperationResult();
                DataFieldCollection vFieldsCollection = new DataFieldCollection();

                // CommandArgument is read as an index into the grid's current Rows. The record id
                // comes from that row's hidRowId field.
                int rowIndex = Convert.ToInt32(e.CommandArgument);

                GridViewRow row = grdLockPaymentForm.Rows[rowIndex];

                HiddenField hidEntryId = (HiddenField)row.FindControl("hidRowId");

                // Exclusion is an update, not a delete: status becomes Inactive and the excluded
                // date and operator are stamped along with register data.
                vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_ID, hidEntryId.Value.ToString());
                vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_REGDATE, DateTime.Now);
                vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_REGUSER, SessionUser.TruncName);
                vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_STATUS, RegStatus.Inactive.ToString());
                vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_EXCLUDEDDATE, DateTime.Now);
                vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_EXCLUDEDOPERATOR, SessionUser.TruncName);
                vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._FL_UPDONLYSTATUS, "0");
                vOperationReturn = UserBlockedPayModes.Save(LocalInstance.ConnectionInfo, vFieldsCollection);

                if (vOperationReturn.IsValid)
                {
                    // The same page number is reloaded; the excluded row disappears because of the
                    // Active filter.
                    Interface_LockPaymentForm(Wuc_Paginacao1.atualpage);                
                }
                else
                {
                    MasterPage.JavaScriptAlert(vOperationReturn.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Information);
                }                            
            }
        }
        #endregion



        #endregion

        #region IPaging Membros
        /// <summary>
        /// This is called through IPaging. The paging argument is ignored, and the page number is
        /// read from Wuc_Paginacao1.atualpage.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LockPaymentForm(Wuc_Paginacao1.atualpage);
        }
        #endregion               
    }
}
