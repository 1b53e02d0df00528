/*
 * Shows provider condition fee records in a paged grid that can be filtered by ID, modality and
 * status. On the first request the page fills the status and modality dropdowns and then queries
 * page 1. The filter button queries again from page 1, and the pager calls PopulateSource with its
 * current page. Row binding rewrites raw cell text into culture-formatted values, and the Edit
 * command redirects to the form with the row's first cell as the id. Permissions are applied on
 * every request and control whether the insert button and grid column 8 are shown.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using ValidatedSettings = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ValidatedSettings;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProviderConditionsFeeList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {
        #region | Methods & Functions |
        protected new DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
        protected new System.Web.HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
        #endregion

        #region Event of Button
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // The parameterless overload always starts at page 1, so a new filter never lands on a
            // page number left over from earlier paging.
            Interface_ProviderConditionsFeeList();
        }

        protected void grdProviderConditionsFeeList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "Edit")
                {
                    String redirect;
                    // CommandArgument is an index into grdProviderConditionsFeeList.Rows, which
                    // holds only the rows of the current page. Cell 0's text is then passed to the
                    // form as RowEditId.
                    Int32 index = Convert.ToInt32(e.CommandArgument);
                    GridViewRow row = grdProviderConditionsFeeList.Rows[index];
                    redirect = ((MasterPages.BaseMaster)this.MasterPage).BaseURL + @"Seltefen/Admin/ProviderConditionsFee/ProviderConditionsFeeForm.aspx?RowEditId=" + row.Cells[0].Text;
                    Response.Redirect(redirect);
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MessageHelper.TypeOfMessage.Error);
            }
        }

        protected void grdProviderConditionsFeeList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                // Header, footer and pager rows are skipped, so the fixed cell indexes below are
                // read only on rows that carry data.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    //Calculando Valor Comissão
                    e.Row.Cells[6].Text = String.Format(new System.Globalization.CultureInfo(ValidatedSettings.UICulture), "{0:p}", e.Row.Cells[6].Text.DBToDecimal() / (decimal)100);

                    //Calculando valor Fixo
                    e.Row.Cells[5].Text = String.Format(new System.Globalization.CultureInfo(ValidatedSettings.UICulture), "{0:c}", e.Row.Cells[5].Text.DBToDecimal());

                    // The cell holds the enum name as text. Any value that does not equal the
                    // Active name, including an empty one, is shown with the inactive label.
                    if (e.Row.Cells[7].Text == RegStatus.Active.ToString())
                        e.Row.Cells[7].Text = GetLocalResourceObject("status_A").ToString();
                    else
                        e.Row.Cells[7].Text = GetLocalResourceObject("status_I").ToString();

                    // DataItem is a DataRowView because the grid is bound to a DataTable in
                    // Interface_ProviderConditionsFeeList. That lets the code read a column that
                    // is not rendered as a cell.
                    var R = (System.Data.DataRowView)e.Row.DataItem;
                    var d = R.Row;

                    // The interval type's format decides how the interval bounds in cells 3 and 4
                    // are shown. "INT" gives a plain number and "DEC" gives currency. Any other
                    // value leaves both cells as bound. Before this, cell 6 was divided by 100
                    // because "{0:p}" multiplies by 100, so a stored 2.5 becomes 0.025 and
                    // displays as about 2.50 %.
                    switch (d[DataObjectsTd.ProviderConditionsIntervalTypeTd._PCIT_FORMAT.Name].ToString().ToUpper())
                    {
                        case "INT": // Inteiro
                            e.Row.Cells[3].Text = String.Format(new System.Globalization.CultureInfo(ValidatedSettings.UICulture), "{0}", e.Row.Cells[3].Text.DBToDecimal());
                            e.Row.Cells[4].Text = String.Format(new System.Globalization.CultureInfo(ValidatedSettings.UICulture), "{0}", e.Row.Cells[4].Text.DBToDecimal());
                            break;
                        case "DEC": // Moeda
                            e.Row.Cells[3].Text = String.Format(new System.Globalization.CultureInfo(ValidatedSettings.UICulture), "{0:c}", e.Row.Cells[3].Text.DBToDecimal());
                            e.Row.Cells[4].Text = String.Format(new System.Globalization.CultureInfo(ValidatedSettings.UICulture), "{0:c}", e.Row.Cells[4].Text.DBToDecimal());
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MessageHelper.TypeOfMessage.Error);
            }
        }
        #endregion

        #region Functions
        private void Interface_LoadPage()
        {
            try
            {
                // Set on every request, before LoadHeader runs.
                this.HasGrid = true;

                LoadHeader();

                // The dropdowns and the first query run only on the initial request. On postbacks,
                // view state keeps the lists, the selected filters and the grid.
                if (!Page.IsPostBack)
                {
                    this.LoadComboStatus();
                    this.LoadComboModality();

                    this.Interface_ProviderConditionsFeeList();
                }

                // Runs outside the postback check, so visibility is worked out again on every
                // request.
                ApplyPermissions();
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MessageHelper.TypeOfMessage.Error);
            }
        }

        private void LoadComboStatus()
        {
            try
            {
                // Clearing first keeps the items from being duplicated. The "-1" item is the
                // no-filter value that Interface_ProviderConditionsFeeList checks for.
                ddlStatus.Items.Clear();

                ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
                ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MessageHelper.TypeOfMessage.Error);
            }
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            // No RowEditId is passed here, unlike the grid's Edit command.
            Response.Redirect("ProviderConditionsFeeForm.aspx");
        }

        private void Interface_ProviderConditionsFeeList()
        { this.Interface_ProviderConditionsFeeList(1); }

        /// <summary>
        /// A filter field is added only when its control has a value, so empty fields widen the
        /// search. The page number and the configured PageSize are passed through for server-side
        /// paging.
        /// </summary>
        private void Interface_ProviderConditionsFeeList(int pPage)
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection objFilter = new DataFieldCollection();

            try
            {
                if (!String.IsNullOrEmpty(txtID.Text.Trim()))
                    objFilter.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_ID, txtID.Text);

                if (ddlModality.SelectedValue != "-1")
                    objFilter.Add(DataObjectsTd.ProviderConditionsFeeTd._PC_ID, ddlModality.SelectedValue);

                if (ddlStatus.SelectedValue != "-1")
                    objFilter.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_STATUS, ddlStatus.SelectedValue);


                oResult = DataObjects.ProviderConditionsFee.List(LocalInstance.ConnectionInfo, objFilter, pPage, Convert.ToInt32(ValidatedSettings.PageSize));

                if (oResult.IsValid)
                {
                    // On success, ReturnObject carries both the page's DataTable and the paging
                    // data that the pager control consumes.
                    var retValue = (Data)(oResult.ReturnObject);

                    this.grdProviderConditionsFeeList.DataSource = retValue.dataTable;
                    this.grdProviderConditionsFeeList.DataBind();

                    Wuc_Paginacao1.Paging(retValue.paging);
                    // The pager is hidden when the requested page returns no rows.
                    Wuc_Paginacao1.Visible = retValue.dataTable.Rows.Count > 0;
                }
                else
                {
                    ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(oResult.GetErrorMessages(), MessageHelper.TypeOfMessage.Error);
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(ex.Message, MessageHelper.TypeOfMessage.Error);
            }
        }

        private void ApplyPermissions()
        {
            // One permission check governs both the insert button's container and grid column 8.
            var canEdit = Permissions.CanView(1316);

            pBtnInsert.Visible = canEdit;
            grdProviderConditionsFeeList.Columns[8].Visible = canEdit;
        }

        /// <summary>
        /// The paging argument is ignored. The page number is read from the pager control's
        /// atualpage, and the current filter controls are applied again.
        /// </summary>
        public void PopulateSource(Data.Paging paging) { this.Interface_ProviderConditionsFeeList(Wuc_Paginacao1.atualpage); }
        #endregion

        private void LoadComboModality()
        {
            OperationResult result = new OperationResult();
            try
            {
                DataFieldCollection filter = new DataFieldCollection();
                // Only active modalities are offered in the filter.
                filter.Add(DataObjectsTd.ProviderConditionsTd._PC_STATUS, RegStatus.Active.ToString());

                result = DataObjects.ProviderConditions.List(LocalInstance.ConnectionInfo, filter);

                if (result.IsValid)
                {
                    ddlModality.Items.Clear();
                    // AppendDataBoundItems keeps the "-1" prompt that is added before DataBind.
                    // The Clear above stops items from piling up if the list is loaded again.
                    ddlModality.AppendDataBoundItems = true;
                    ddlModality.DataTextField = DataObjectsTd.ProviderConditionsTd._PC_DESCRIPTION.Name;
                    ddlModality.DataValueField = DataObjectsTd.ProviderConditionsTd._PC_ID.Name;
                    ddlModality.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                    ddlModality.DataSource = (System.Data.DataTable)result.ReturnObject;
                    ddlModality.DataBind();
                }
                else
                {
                    ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), MessageHelper.TypeOfMessage.Error);
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(ex.Message, MessageHelper.TypeOfMessage.Error);
            }
        }
    }
}
