/*
 * Filterable, paged grid of external expense entries. The first request fills the period and
 * transport provider filters and loads the grid at the pager's current page. The filter button
 * reloads from page 1, and the pager control calls back through IPaging.PopulateSource. Row
 * commands either redirect to ExternalExpensesForm with RowEditId or delete the entry and rebind
 * at the current page. RowDataBound formats the date and value cells and disables edit and delete
 * for rows whose period status is not 'P'.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ExternalExpensesList : BaseSeltefenPage, IPaging
    {
        /// <summary>
        /// Unlike the form's version, this passes no status filter to ClrControl.LoadComboPeriod.
        /// </summary>
        private void LoadComboPeriod()
        {
            ddlPeriod.Items.Clear();
            ddlPeriod.AppendDataBoundItems = true;
            ddlPeriod.DataTextField = TableDefinitions.ClrControlTd._CLRC_PERIOD.Name;
            ddlPeriod.DataValueField = TableDefinitions.ClrControlTd._CLRC_ID.Name;
            ddlPeriod.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            ddlPeriod.DataSource = (DataTable)ClrControl.LoadComboPeriod(Www.LocalInstance.ConnectionInfo).ReturnObject;
            ddlPeriod.DataBind();
        }

        private void LoadComboTransportProvider()
        {
            ddlTransportProvider.Items.Clear();
            ddlTransportProvider.AppendDataBoundItems = true;
            ddlTransportProvider.DataTextField = TableDefinitions.TransportProvidersTd._TP_DESC.Name;
            ddlTransportProvider.DataValueField = TableDefinitions.TransportProvidersTd._TP_ID.Name;
            ddlTransportProvider.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            ddlTransportProvider.DataSource = (DataTable)TransportProviders.LoadCombo(Www.LocalInstance.ConnectionInfo).ReturnObject;
            ddlTransportProvider.DataBind();
        }

        private void Interface_LoadExternalExpensesList()
        {
            // Uses the pager's current page, so a reload after a delete stays on the page the user
            // was viewing.
            Interface_LoadExternalExpensesList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Only filters that are set are added. A "-1" selection or a blank date adds no condition
        /// for that column. The page size comes from the validated settings.
        /// </summary>
        private void Interface_LoadExternalExpensesList(int pPage)
        {
            OperationResult lResult = new OperationResult();
            DataFieldCollection lDataFields = new DataFieldCollection();
            Data lData;

            if (ddlPeriod.SelectedValue != "-1")
                lDataFields.Add(TableDefinitions.ClrExternalExpensesTd._CLRC_ID, ddlPeriod.SelectedValue);

            if (ddlTransportProvider.SelectedValue != "-1")
                lDataFields.Add(TableDefinitions.ClrExternalExpensesTd._TP_ID, ddlTransportProvider.SelectedValue);

            if (!string.IsNullOrEmpty(txtDate.Text.Trim()))
                lDataFields.Add(TableDefinitions.ClrExternalExpensesTd._CLREE_DATE, txtDate.Text);

            lResult = ClrExternalExpenses.List(Www.LocalInstance.ConnectionInfo, lDataFields,
                                        pPage, Convert.ToInt32(Www.LocalInstance.ValidatedSettings.PageSize));

            if (lResult.IsValid)
            {
                lData = (Data)lResult.ReturnObject;
                grdExternalExpenses.DataSource = lData.dataTable;
                grdExternalExpenses.DataBind();
                // The pager is refreshed from the returned paging data so its links match the
                // filtered result.
                Wuc_Paginacao1.Paging(lData.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(lResult), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #region Page Interface

        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                HasMaskedInput = true;
                HasCalendar = true;
                LoadHeader();

                // The filters and the grid are loaded only on the first request. Postbacks rely on
                // view state, and paging or filtering reload the grid themselves.
                if (!Page.IsPostBack)
                {
                    LoadComboPeriod();
                    LoadComboTransportProvider();
                    Interface_LoadExternalExpensesList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // Starts again at page 1, since the previous page number may lie beyond the new
            // filtered result.
            Interface_LoadExternalExpensesList(1);
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("ExternalExpensesForm.aspx");
        }

        protected void grdExternalExpenses_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string lURL;
            decimal lId;
            OperationResult lResult;
            DataFieldCollection lDataFields;

            if (e.CommandName == "Edit")
            {
                decimal.TryParse(e.CommandArgument.ToString(), out lId);
                lURL = MasterPage.BaseURL + "Seltefen/Admin/ClrExternalExpenses/ExternalExpensesForm.aspx?RowEditId=" + lId.ToString();
                Response.Redirect(lURL);
            }
            else if (e.CommandName == "DeleteRow")
            {
                lResult = new OperationResult();

                // A non-numeric argument deletes nothing and builds a failed result carrying
                // REGISTER_NON_EXISTS, which the error branch below shows.
                if (decimal.TryParse(e.CommandArgument.ToString(), out lId))
                {
                    lDataFields = new DataFieldCollection();
                    lDataFields.Add(TableDefinitions.ClrExternalExpensesTd._CLREE_ID, lId);
                    lResult = ClrExternalExpenses.Delete(lDataFields, Www.LocalInstance.ConnectionInfo);
                }
                else
                {
                    lResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (lResult.IsValid)
                {
                    // The grid is rebound at the current page so the deleted row disappears.
                    Interface_LoadExternalExpensesList();
                    MasterPage.JavaScriptAlert(Extensions.GetOperationMessages(lResult), BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(lResult), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        protected void grdExternalExpenses_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            DataRowView lRow;
            ImageButton lImgDelete;
            ImageButton lImgEdit;

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                lRow = ((DataRowView)e.Row.DataItem);
                // Cells 2 and 3 are read as the date and value columns. Their bound text is parsed
                // and re-formatted, for example 1500 becomes "1,500.00".
                e.Row.Cells[2].Text = Convert.ToDateTime(e.Row.Cells[2].Text).ToString(Www.LocalInstance.ValidatedSettings.DateOutPut);
                e.Row.Cells[3].Text = String.Format("{0:##,###,###,##0.00}", Convert.ToDecimal(e.Row.Cells[3].Text));

                lImgDelete = (ImageButton)e.Row.FindControl("imbDelete");
                lImgEdit = (ImageButton)e.Row.FindControl("imbEdit");
                // The browser confirm box must return true before the delete postback is sent.
                lImgDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("MessageConfirmDelete").ToString() + "');";

                // The bound row must include the CLRC_STATUS column. Any status other than 'P'
                // greys out both buttons and disables them.
                if (Convert.ToChar(lRow[TableDefinitions.ClrControlTd._CLRC_STATUS.Name].ToString()) != 'P')
                {
                    lImgDelete.ImageUrl = "~/Images/icon-delete-disabled.gif";
                    lImgDelete.Enabled = false;

                    lImgEdit.ImageUrl = "~/Images/relat_b_disabled.gif";
                    lImgEdit.Enabled = false;
                }
            }
        }

        #endregion

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #region Paging

        /// <summary>
        /// IPaging callback from the pager. It reloads using the pager's atualpage rather than the
        /// paging argument.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadExternalExpensesList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
