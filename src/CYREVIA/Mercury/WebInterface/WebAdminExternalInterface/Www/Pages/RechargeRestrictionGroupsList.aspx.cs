/*
 * Lists recharge restriction groups in a filtered, paged grid, lets the user switch a group
 * between active and inactive, and links to the form page for adding and editing. Each search goes
 * through Interface_LoadRechargeRestrictionGroupsList: it builds a DataFieldCollection from the
 * ID, description and status filters, asks RechargeRestrictionGroups.List for one page, binds the
 * returned table and hands its paging data to Wuc_Paginacao1. The first request fills the status
 * combo, selects Active and loads page 1. Later requests act only through the button, grid and
 * paging handlers. After a status change the list reloads at the paging control's current page.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DataBase = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Implements DataBase.IPaging through PopulateSource, which reloads the grid at the page held
    /// by Wuc_Paginacao1.
    /// </summary>
    public class RechargeRestrictionGroupsList : BaseSeltefenPage, DataBase.IPaging
    {
        protected Literal litID;
        protected TextBox txtID;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Literal litDescription;
        protected TextBox txtDescription;
        protected Button btnFilter;
        protected Button btnClear;
        protected Button btnInsert;
        protected GridView grdRechargeRestrictionGroups;
        /// <summary>
        /// Paging control; its atualpage is read when reloading after a status change or a page
        /// request.
        /// </summary>
        protected UserControls.uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        #region Private Methods

        /// <summary>
        /// Carrega Combo de Status
        /// </summary>
        private void LoadComboStatus()
        {

            // Clearing first keeps the items from being added twice if this runs again; "-1" marks
            // the "no status filter" choice, which the list loader checks for.
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), DataObjects.RegStatus.Active.ToString()));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), DataObjects.RegStatus.Inactive.ToString()));

        }

        /// <summary>
        /// Carrega Grid de RechargeRestrictionGroups
        /// </summary>
        private void Interface_LoadRechargeRestrictionGroupsList()
        {
            // Always starts at page 1, so a new search, a clear or the first load never keeps a
            // page number from an earlier filter.
            Interface_LoadRechargeRestrictionGroupsList(1);
        }

        /// <summary>
        /// Carrega Grid de RechargeRestrictionGroups
        /// </summary>
        private void Interface_LoadRechargeRestrictionGroupsList(int pPage)
        {
            DataObjects.OperationResult operationResult = new DataObjects.OperationResult();
            DataObjects.DataFieldCollection fieldCollection = new DataObjects.DataFieldCollection();

            // Trim is used only to test for blank input, so whitespace-only text adds no filter;
            // other text is passed exactly as typed, spaces included.
            if (!string.IsNullOrEmpty(this.txtID.Text.Trim()))
                fieldCollection.Add(DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_ID, this.txtID.Text);

            if (!string.IsNullOrEmpty(this.txtDescription.Text.Trim()))
                fieldCollection.Add(DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_DESC, this.txtDescription.Text);

            // Only a real status adds a filter; the "-1" placeholder from LoadComboStatus means
            // all statuses.
            if (ddlStatus.SelectedValue != "-1")
                fieldCollection.Add(DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_STATUS, this.ddlStatus.SelectedValue);

            // Sends the filters, the requested page and the configured page size, converted to
            // int, to the data layer.
            operationResult = DataObjects.WebAdminExternalInterfaces.RechargeRestrictionGroups.List(LocalInstance.ConnectionInfo,
                                                                                            fieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            // On failure the grid and paging control keep whatever was bound before, and only an
            // error alert is shown.
            if (operationResult.IsValid)
            {
                // The return object is a DataBase.Data that carries both the page's rows and the
                // paging details used below.
                DataBase.Data dataModel = (DataBase.Data)operationResult.ReturnObject;
                this.grdRechargeRestrictionGroups.DataSource = dataModel.dataTable;
                this.grdRechargeRestrictionGroups.DataBind();

                this.Wuc_Paginacao1.Paging(dataModel.paging);
                // Hides the paging control when the page has no rows, for example when the filter
                // matches nothing.
                this.Wuc_Paginacao1.Visible = dataModel.dataTable.Rows.Count > 0;
            }
            else
            {
                this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Método usado para limpar os campos da tela de Consulta
        /// </summary>
        private void Interface_ClearPage()
        {
            try
            {
                this.txtID.Text = string.Empty;
                // Clearing resets status to Active, not to the "-1" placeholder, so the reloaded
                // grid shows only active groups, the same as on first load.
                this.ddlStatus.SelectedValue = DataObjects.RegStatus.Active.ToString();
                this.txtDescription.Text = string.Empty;

                this.Interface_LoadRechargeRestrictionGroupsList();

            }
            catch (Exception expt)
            {
                // Any exception from the reset or reload is reported as an error alert instead of
                // escaping the page.
                this.MasterPage.JavaScriptAlert(expt.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Carrega Tela
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // These flags are set on every request, postbacks included, before the header is
                // loaded.
                HasMaskedInput = true;
                HasGrid = true;

                base.LoadHeader();

                // Runs only on the first request; on postbacks the list is loaded by the button,
                // grid and paging handlers instead.
                if (!Page.IsPostBack)
                {
                    // The combo must be filled before Active can be selected below, since that
                    // value has to be among its items.
                    LoadComboStatus();
                    // Hidden until the first load shows whether there are any rows to page.
                    this.Wuc_Paginacao1.Visible = false;
                    this.ddlStatus.SelectedValue = DataObjects.RegStatus.Active.ToString();
                    this.Interface_LoadRechargeRestrictionGroupsList();
                }
            }
            catch (Exception expt)
            {
                this.MasterPage.JavaScriptAlert(expt.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Events


        /// <summary>
        /// Evento Load da Pagina
        /// </summary>
        /// <param name="sender">Objeto</param>
        /// <param name="e">EventArgs Page_Load</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Evento Click do Botão de Consultar.
        /// </summary>
        /// <param name="sender">Objeto</param>
        /// <param name="e">EventArgs btnFilter_Click</param>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadRechargeRestrictionGroupsList();
        }

        /// <summary>
        /// Evento Click do Botão de Limpar.
        /// </summary>
        /// <param name="sender">Objeto</param>
        /// <param name="e">EventArgs btnClear_Click</param>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearPage();
        }

        /// <summary>
        /// Evento Click do Botão de Inserir.
        /// </summary>
        /// <param name="sender">Objeto</param>
        /// <param name="e">EventArgs btnInsert_Click</param>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            // Opens the form without a RowEditId value, unlike the Edit command, which adds one.
            Response.Redirect("RechargeRestrictionGroupsForm.aspx");
        }

        /// <summary>
        /// Evento RowCommand da Grid.
        /// </summary>
        /// <param name="sender">Objeto</param>
        /// <param name="e">EventArgs grdRechargeRestrictionGroups_RowCommand</param>
        protected void grdRechargeRestrictionGroups_RowCommand(Object sender, GridViewCommandEventArgs e)
        {

            // CommandArgument is the row's index within the page shown now, which is used to look
            // up the row in Rows.
            if (e.CommandName == "Edit")
            {
                int index = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = grdRechargeRestrictionGroups.Rows[index];
                // The ID comes from the text of the row's first cell, appended as RowEditId to the
                // form URL under BaseURL.
                string strURL = this.MasterPage.BaseURL + "Seltefen/Admin/RestrictionGroups/RechargeRestrictionGroupsForm.aspx?RowEditId=" + row.Cells[0].Text;

                Response.Redirect(strURL);
            }
            else if (e.CommandName == "UpdateStatus")
            {

                DataObjects.OperationResult operationResult = new DataObjects.OperationResult();
                DataObjects.DataFieldCollection fieldCollection = new DataObjects.DataFieldCollection();

                // Status changes read the ID and current status from hidden fields in the row
                // template rather than from visible cells.
                GridViewRow row = grdRechargeRestrictionGroups.Rows[Convert.ToInt32(e.CommandArgument)];

                HiddenField hidRowId = (HiddenField)row.FindControl("hidRowId");
                fieldCollection.Add(DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_ID
                                  , hidRowId.Value.ToString());

                HiddenField hidStatus = (HiddenField)row.FindControl("hidStatus");
                // Toggles the status: Active becomes Inactive and any other value becomes Active;
                // for example a hidden "Inactive" is saved as "Active".
                fieldCollection.Add(DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_STATUS
                                  , hidStatus.Value.ToString() == DataObjects.RegStatus.Active.ToString() ? DataObjects.RegStatus.Inactive.ToString() : DataObjects.RegStatus.Active.ToString());

                // The current time and the session user's TruncName are saved with the change.
                fieldCollection.Add(DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_REGDATE
                                  , DateTime.Now);

                fieldCollection.Add(DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_REGUSER
                                  , this.SessionUser.TruncName);

                // SaveRegister receives this flag as "0" along with the toggled status.
                fieldCollection.Add(DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._FL_UPDONLYSTATUS, "0");

                operationResult = DataObjects.WebAdminExternalInterfaces.RechargeRestrictionGroups.SaveRegister(LocalInstance.ConnectionInfo
                                                                                               , fieldCollection);

                if (operationResult.IsValid)
                {
                    // Reloads at the current page so the changed row stays in view, then shows the
                    // save messages as a success alert.
                    this.Interface_LoadRechargeRestrictionGroupsList(this.Wuc_Paginacao1.atualpage);
                    this.MasterPage.JavaScriptAlert(operationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        /// <summary>
        /// Evento RowDataBound da Grid.
        /// </summary>
        /// <param name="sender">Objeto</param>
        /// <param name="e">EventArgs grdRechargeRestrictionGroups_RowDataBound</param>
        protected void grdRechargeRestrictionGroups_RowDataBound(Object sender, GridViewRowEventArgs e)
        {

            // Header, footer and pager rows are skipped; only data rows have a DataItem and a
            // status button.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                DataRowView dataRowView = (DataRowView)e.Row.DataItem;

                // The third cell's text is parsed as a date and rewritten in the DateOutPut
                // format; text that does not parse makes Convert.ToDateTime throw FormatException,
                // which this handler does not catch.
                e.Row.Cells[2].Text = Convert.ToDateTime(e.Row.Cells[2].Text).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                ImageButton imgButton = (ImageButton)e.Row.FindControl("imbStatus");
                imgButton.Attributes.Add("style", "width:auto;height:auto;text-align:center" +
                                                  ";float:none;");

                // Status is read from the bound row by column name, not from a cell, so it does
                // not depend on the column layout.
                if (dataRowView[DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_STATUS.Name].ToString() == DataObjects.RegStatus.Inactive.ToString())
                {
                    // Inactive rows are shown in gray, and their button offers to activate the
                    // group.
                    e.Row.ForeColor = System.Drawing.Color.FromArgb(157, 157, 157);

                    imgButton.ToolTip = GetLocalResourceObject("Status_I").ToString();
                    imgButton.ImageUrl = "~/Images/check.gif";
                    // The click returns the confirm result, so choosing Cancel stops the postback
                    // and no UpdateStatus command reaches the server; the resource text is placed
                    // inside single quotes in the script.
                    imgButton.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("ActivateConfirmation").ToString() + "');");

                }
                else
                {
                    imgButton.ToolTip = GetLocalResourceObject("Status_A").ToString();
                    // Active rows, and any status other than Inactive, get the button that offers
                    // to inactivate the group.
                    imgButton.ImageUrl = "~/Images/icon-delete.gif";
                    imgButton.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation").ToString() + "');");
                }
            }
        }


        /// <summary>
        /// Evento Click do Botão de Voltar.
        /// </summary>
        /// <param name="sender">Objeto</param>
        /// <param name="e">EventArgs btnBack_Click</param>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// Chamada do indice do UserControl.
        /// </summary>
        /// <param name="paging">paging</param>
        public void PopulateSource(DataBase.Data.Paging paging)
        {
            // The paging argument is not read; the page number comes from
            // Wuc_Paginacao1.atualpage.
            Interface_LoadRechargeRestrictionGroupsList(this.Wuc_Paginacao1.atualpage);
        }

        #endregion

    }

}
