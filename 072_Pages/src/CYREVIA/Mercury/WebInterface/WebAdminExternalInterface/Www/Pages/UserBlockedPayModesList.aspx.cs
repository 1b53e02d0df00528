/*
 * Code-behind for the list of active payment-mode blocks, filtered by payment mode, user name and
 * CPF document number and paged through a uc_Paging control. The first request fills the
 * payment-mode dropdown and shows page 1. The filter button restarts at page 1, and paging
 * callbacks through IPaging reload the page held by the paging control. Deleting a row is a soft
 * delete: the row is saved as Inactive with the exclusion date and operator, and then the current
 * page is reloaded.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class UserBlockedPayModesList : BaseSeltefenPage, IPaging
    {
        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                HasMaskedInput = true;

                LoadHeader();
                if (!Page.IsPostBack)
                {
                    LoadComboPaymentForm();
                    // The first load already runs the search, so active blocks are listed before
                    // any filter is entered.
                    Interface_LockPaymentForm(1);                    
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }                        
        }

        /// <summary>
        /// Same dropdown build as the form page: the "-1" placeholder is kept through DataBind by
        /// AppendDataBoundItems, and it means "no payment-mode filter".
        /// </summary>
        private void LoadComboPaymentForm()
        {
            var ret = new OperationResult();
            var filters = new DataFieldCollection();

            try
            {
                ret = PaymentModes.List(LocalInstance.ConnectionInfo);
                
                if (ret.IsValid)
                {
                    ddlPaymentForm.Items.Clear();

                    ddlPaymentForm.AppendDataBoundItems = true;
                    ddlPaymentForm.DataTextField = TableDefinitions.PaymentModesTd._PM_DESC.Name;
                    ddlPaymentForm.DataValueField = TableDefinitions.PaymentModesTd._PM_CODE.Name;
                    ddlPaymentForm.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    ddlPaymentForm.DataSource = (DataTable)ret.ReturnObject;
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

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LockPaymentForm();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("UserBlockedPayModesForm.aspx");
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #region Interface_LockPaymentForm
        /// <summary>
        /// The filter button always starts from page 1, because the new filters can produce fewer
        /// pages than the one being shown.
        /// </summary>
        private void Interface_LockPaymentForm()
        {
            Interface_LockPaymentForm(1);
        }

        private void Interface_LockPaymentForm(int pPage)
        {
            var ret = new OperationResult();
            try
            {                
                var filters = new DataFieldCollection();

                if (ddlPaymentForm.SelectedValue != "-1")
                {
                    filters.Add(TableDefinitions.UserBlockedPayModesTd._PM_CODE, ddlPaymentForm.SelectedValue);
                }

                // User names are matched in upper case.
                if (!String.IsNullOrEmpty(txtUser.Text))
                {                    
                    filters.Add(TableDefinitions.UserTd._USR_NAME, txtUser.Text.ToUpper());
                }

                if (!String.IsNullOrEmpty(txtCPF.Text))
                {
                    // Dots and dashes are removed from the CPF mask, so an input such as
                    // 123.456.789-09 is sent as 12345678909.
                    filters.Add(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER, txtCPF.Text.Replace(".", "").Replace("-", ""));
                }

                // Only active rows are listed, so rows removed by the Exclude command drop out of
                // the results.
                filters.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_STATUS, RegStatus.Active.ToString());
                // Asks for the requested page with a fixed page size of 10 rows.
                ret = UserBlockedPayModes.List(LocalInstance.ConnectionInfo, filters, pPage, 10);
                
                if (ret.IsValid)
                {
                    var data = ((Data)ret.ReturnObject);
                    grdLockPaymentForm.DataSource = data.dataTable;
                    grdLockPaymentForm.DataBind();

                    // The paging control is hidden when the page has no rows.
                    Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;                    
                    Wuc_Paginacao1.Paging(data.paging);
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
        #endregion

        protected void grdLockPaymentForm_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The client-side confirm dialog returns false on cancel, and this stops the
                // delete button's postback.
                var imgDelete = (ImageButton)e.Row.FindControl("imbDelete");
                imgDelete.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("ActivateConfirmation") + "');");
            }
        }

        protected void grdLockPaymentForm_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Exclude")
            {
                var ret = new OperationResult();
                var filters = new DataFieldCollection();

                // CommandArgument is taken as the row index within the grid's current page, and it
                // is used to read that row's hidden record id.
                var row = grdLockPaymentForm.Rows[Convert.ToInt32(e.CommandArgument)];
                var hidRowId = (HiddenField)row.FindControl("hidRowId");

                filters.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_ID, hidRowId.Value.ToString());
                filters.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_REGDATE, DateTime.Now);
                filters.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_REGUSER, SessionUser.TruncName);
                
                // The row is not removed: it is saved as Inactive, with the exclusion date and
                // operator stamped.
                filters.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_STATUS, RegStatus.Inactive.ToString());
                filters.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_EXCLUDEDDATE, DateTime.Now);
                filters.Add(TableDefinitions.UserBlockedPayModesTd._USRBPM_EXCLUDEDOPERATOR, SessionUser.TruncName);

                filters.Add(TableDefinitions.UserBlockedPayModesTd._FL_UPDONLYSTATUS, "0");

                ret = UserBlockedPayModes.Save(LocalInstance.ConnectionInfo, filters);

                if (ret.IsValid)
                {
                    // Reloads the page the user was on, so the removed row disappears without a
                    // jump back to page 1.
                    Interface_LockPaymentForm(Wuc_Paginacao1.atualpage);
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(ret.GetErrorMessages());
                }
            }
        }

        /// <summary>
        /// IPaging callback from the paging control. It reads the page number from
        /// Wuc_Paginacao1.atualpage and not from the paging argument.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LockPaymentForm(Wuc_Paginacao1.atualpage);
        }

        /* --- EVENTOS GERAIS --- */

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        /* --- EVENTOS GERAIS --- */
    }
}
