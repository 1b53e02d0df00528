/*
 * Lists provider conditions fee records in a paged grid, filtered by id, modality and status. The
 * first request fills the filter lists and shows page 1. The filter button reloads page 1, and the
 * paging control calls PopulateSource to load another page using the filters currently on screen.
 * Each bound row is reformatted for the UI culture. The edit command sends the row's id to
 * ProviderConditionsFeeForm. Permissions are applied on every request.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using DataObjectsTd = CYREVIA.Mercury.DataObjects.DataObjectsTd;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Register Provider Conditions Fee
    /// </summary>
    public partial class ProviderConditionsFeeList : BaseSeltefenPage, IPaging
    {
        #region "Control event handlers"

        /// <summary>
        /// Executes on loading the page. 
        /// </summary>   
        /// <param name="sender">The source of the event.
        /// <typeparam name="object">object</typeparam>
        /// </param>
        /// <param name="e">The event data.
        /// <typeparam name="EventArgs">EventArgs</typeparam>
        /// </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading, including the first-request check and the permission step, is handled in
            // Interface_LoadPage.
            Interface_LoadPage();
        }

        /// <summary>
        /// Executes on clicking the filter button.
        /// </summary>  
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter always starts again at page 1, through the overload without a page
            // number.
            Interface_ProviderConditionsFeeList();
        }

        /// <summary>
        /// Executes on clicking the edit item button.
        /// </summary>  
        protected void grdProviderConditionsFeeList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // CommandArgument is the row's index within the current grid page. For example,
                // the third visible row gives "2", which becomes Rows[2].
                if (e.CommandName == "Edit")
                {
                    string URL;
                    Int32 rowIndex = Convert.ToInt32(e.CommandArgument);
                    GridViewRow gvrProvCondFeeList = grdProviderConditionsFeeList.Rows[rowIndex];
                    // Cell 0 must hold the numeric record id, because the form parses RowEditId
                    // with Convert.ToInt32. A blank or non-numeric value makes the form show an
                    // error alert.
                    URL = this.MasterPage.BaseURL + "Seltefen/Admin/ProviderConditionsFee/ProviderConditionsFeeForm.aspx?RowEditId=" + gvrProvCondFeeList.Cells[0].Text;
                    Response.Redirect(URL);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, (Byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Rewrites the display text of each data row. Header and footer rows are left alone. Cell
        /// indexes depend on the grid's column order.
        /// </summary>
        protected void grdProviderConditionsFeeList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // The stored value is a percentage number, so it is divided by 100 for the "p"
                    // format. For example, 2.5 becomes 0.025 and displays as 2.50 percent in the
                    // UI culture.
                    e.Row.Cells[6].Text = string.Format(new CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:p}", e.Row.Cells[6].Text.DBToDecimal() / 100);
                    e.Row.Cells[5].Text = string.Format(new CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", e.Row.Cells[5].Text.DBToDecimal());
                    // Any status other than the Active name, including an empty cell, shows the
                    // Inactive label.
                    if (e.Row.Cells[7].Text == RegStatus.Active.ToString())
                    {
                        e.Row.Cells[7].Text = GetLocalResourceObject("status_A").ToString();
                    }
                    else
                    {
                        e.Row.Cells[7].Text = GetLocalResourceObject("status_I").ToString();
                    }

                    // Intervals Format
                    var rowDataView = (DataRowView)e.Row.DataItem;
                    DataRow rowData = rowDataView.Row;
                    // The interval columns are formatted according to the interval type's format
                    // column in the row's data. The comparison is uppercased, so "int" also
                    // matches. A null or unknown format leaves the bound text as it is.
                    switch (rowData[DataObjectsTd.ProviderConditionsIntervalTypeTd._PCIT_FORMAT.Name].ToString().ToUpper())
                    {
                        case "INT":
                            e.Row.Cells[3].Text = string.Format(new CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0}", e.Row.Cells[3].Text.DBToDecimal());
                            e.Row.Cells[4].Text = string.Format(new CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0}", e.Row.Cells[4].Text.DBToDecimal());
                            break;
                        case "DEC":
                            e.Row.Cells[3].Text = string.Format(new CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", e.Row.Cells[3].Text.DBToDecimal());
                            e.Row.Cells[4].Text = string.Format(new CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", e.Row.Cells[4].Text.DBToDecimal());
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, (Byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region "Inner methods"

        /// <summary>
        /// Executes on load the Provider Conditions Fee List page. 
        /// </summary> 
        private void Interface_LoadPage()
        {
            try
            {
                // Set on every request, before LoadHeader.
                this.HasGrid = true;

                base.LoadHeader();

                // Filter lists and the first page load only on the first request. After that, the
                // filter button and paging control reload the grid.
                if (!IsPostBack)
                {
                    LoadComboStatus();
                    LoadComboModality();
                    Interface_ProviderConditionsFeeList();
                }
                // Runs on postbacks too, so the insert button and edit column visibility is set on
                // every request.
                ApplyPermissions();
            }
            catch (Exception e)
            {
                this.MasterPage.JavaScriptAlert(e.Message, (Byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Loads the combobox filled with the available status.
        /// </summary> 
        private void LoadComboStatus()
        {
            try
            {
                ddlStatus.Items.Clear();
                // The "-1" entry means "any status". Interface_ProviderConditionsFeeList adds no
                // status filter while it is selected.
                ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
                ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
            }
            catch (Exception e)
            {
                this.MasterPage.JavaScriptAlert(e.Message, (Byte)BaseMaster.JavaScriptAlertType.Error);
            }

        }

        /// <summary>
        /// Navigates to the ProviderConditionsFeeForm page. 
        /// </summary>  
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            // Relative address with no RowEditId, so the form opens in insert mode.
            Response.Redirect("ProviderConditionsFeeForm.aspx");
        }

        /// <summary>
        /// Loads the list of provider conditions fees into the grid view.
        /// </summary>  
        private void Interface_ProviderConditionsFeeList()
        {
            Interface_ProviderConditionsFeeList(1);
        }

        /// <summary>
        /// Loads the list of provider conditions fees into the grid view.
        /// </summary> 
        private void Interface_ProviderConditionsFeeList(int pPage)
        {

            // Builds filters from the current control values, asks for one page of PageSize rows,
            // and binds the result to the grid and paging control.
            OperationResult rsProviderConditionFee = new OperationResult();
            DataFieldCollection dataFields = new DataFieldCollection();

            try
            {
                // The trimmed text only decides whether the id filter is used; the untrimmed text
                // is what is sent.
                if (!string.IsNullOrEmpty(txtID.Text.Trim()))
                {
                    dataFields.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_ID, txtID.Text);
                }
                if (ddlModality.SelectedValue != "-1")
                {
                    dataFields.Add(DataObjectsTd.ProviderConditionsFeeTd._PC_ID, ddlModality.SelectedValue);
                }
                if (ddlStatus.SelectedValue != "-1")
                {
                    dataFields.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_STATUS, ddlStatus.SelectedValue);
                }

                // The PageSize setting must convert to an Int32, otherwise Convert throws and the
                // catch shows an alert.
                rsProviderConditionFee = DataObjects.DataObjects.ProviderConditionsFee.List(LocalInstance.ConnectionInfo, dataFields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
                if (rsProviderConditionFee.IsValid)
                {
                    // Paged List returns a Data object that carries both the rows and the paging
                    // state.
                    Data lsProviderConditionFeeData = (Data)rsProviderConditionFee.ReturnObject;
                    grdProviderConditionsFeeList.DataSource = lsProviderConditionFeeData.dataTable;
                    grdProviderConditionsFeeList.DataBind();
                    Wuc_Paginacao1.Paging(lsProviderConditionFeeData.paging);
                    // The pager is hidden when the current page has no rows.
                    Wuc_Paginacao1.Visible = lsProviderConditionFeeData.dataTable.Rows.Count > 0;
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(rsProviderConditionFee.GetErrorMessages(), (Byte)BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, (Byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        ///  Applies user's permission on supported actions to the web interface.
        /// </summary> 
        private void ApplyPermissions()
        {
            // Both the insert button panel and the edit column depend on the same permission
            // check.
            Boolean canView = Permissions.CanView(EAction.EditLedSettings);

            //New
            pBtnInsert.Visible = canView;

            //Edit
            grdProviderConditionsFeeList.Columns[8].Visible = canView;
        }

        /// <summary>
        /// Executed when changing the page in the pagination control.
        /// </summary> 
        public void PopulateSource(Data.Paging paging)
        {
            // The page to load is taken from Wuc_Paginacao1.atualpage. Filters are re-read from
            // the controls, so the filter on screen stays in effect when the page changes.
            Interface_ProviderConditionsFeeList(Wuc_Paginacao1.atualpage);
        }


        /// <summary>
        /// Loads the combobox filled with modalities.
        /// </summary>
        private void LoadComboModality()
        {
            // Fills the modality filter with active provider conditions after a "-1" entry meaning
            // "any modality".
            OperationResult rsProviderConditions = new OperationResult();

            try
            {
                DataFieldCollection cpProviderConditions = new DataFieldCollection();
                cpProviderConditions.Add(DataObjectsTd.ProviderConditionsTd._PC_STATUS, RegStatus.Active.ToString());

                rsProviderConditions = DataObjects.DataObjects.ProviderConditions.List(LocalInstance.ConnectionInfo, cpProviderConditions);

                if (rsProviderConditions.IsValid)
                {
                    // Items are cleared only when the query succeeds. On failure the list keeps
                    // its previous contents.
                    ddlModality.Items.Clear();
                    // AppendDataBoundItems keeps the "-1" entry when DataBind adds the database
                    // rows after it.
                    ddlModality.AppendDataBoundItems = true;
                    ddlModality.DataTextField = DataObjectsTd.ProviderConditionsTd._PC_DESCRIPTION.Name;
                    ddlModality.DataValueField = DataObjectsTd.ProviderConditionsTd._PC_ID.Name;
                    ddlModality.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                    ddlModality.DataSource = (DataTable)rsProviderConditions.ReturnObject;
                    ddlModality.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(rsProviderConditions.GetErrorMessages(), (Byte)BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception e)
            {
                this.MasterPage.JavaScriptAlert(e.Message, (Byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion
    }
}
