/*
 * Drives an admin page that lists limit records ten per page and lets the user open one for
 * editing or switch its active status. The first load fills the location dropdown. The filter
 * button, the pager callback and each successful status change reload the grid through one loader.
 * ListLimits returns a Data object that carries both the table bound to the grid and the paging
 * info handed to the pager. Row binding relabels each row's single status button from the record's
 * status. The row command handler then acts on the command name that button was given.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using System;
using System.Data;
using System.Web.SessionState;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using DataObjects = CYREVIA.Mercury.DataObjects.DataObjects;
using DataObjectsTd = CYREVIA.Mercury.DataObjects.DataObjectsTd;

public partial class Seltefen_Admin_WSCH_ListLimits : BaseSeltefenPage, IPaging, IRequiresSessionState
{
    #region Loaders
    void Interface_LoadBatchList() => Interface_LoadBatchList(1);
    /// <summary>
    /// Loads page pPage with ten rows per page; the overload without arguments always loads page 1.
    /// </summary>
    void Interface_LoadBatchList(Int32 pPage)
    {
        try
        {
            var _OperationResult = new OperationResult();
            var _DtFilter = new DataFieldCollection();

            // Filters are exclusive: a selected location wins, and the limit id typed in the box
            // is used only when no location is chosen.
            if (!String.IsNullOrEmpty(ddlLocal.Value)) _DtFilter.Add(PreregistrationLocalTd._PRL_ID, ddlLocal.Value.ToUpper());
            else if (!String.IsNullOrEmpty(txtIdLimits.Text.Trim())) _DtFilter.Add(DataObjectsTd.LimitsTd._PRLI_ID, txtIdLimits.Text.ToUpper());

            _OperationResult = DataObjects.Limits.ListLimits(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, _DtFilter, pPage, 10);

            if (_OperationResult.IsValid)
            {
                // ReturnObject is cast to Data, which carries both the table for the grid and the
                // paging state for the pager.
                var _Data = (Data)_OperationResult.ReturnObject;
                grdLimits.DataSource = _Data.dataTable;
                grdLimits.DataBind();

                //Paginação
                Wuc_Paginacao1.Paging(_Data.paging);
                // The pager is hidden when the current page returned no rows.
                Wuc_Paginacao1.Visible = _Data.dataTable.Rows.Count > 0;
            }
            else
            {
                this.MasterPage.JavaScriptAlert(_OperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }
        catch (Exception ex)
        {
            this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
        }
    }
    #endregion

    #region Interface_Events
    void Interface_LoadPage()
    {
        try
        {
            base.HasMaskedInput = true;
            base.HasGrid = true;
            base.LoadHeader();

            // The dropdown is filled only on the first request, so later postbacks keep the user's
            // selection.
            if (!this.Page.IsPostBack)
            {
                Wuc_Paginacao1.Visible = false;

                ddlLocal.DataSource = DataObjects.PreRegistrationLocal.ListLocal(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, new DataFieldCollection()).ReturnObject;
                ddlLocal.DataValueField = "PRL_ID";
                ddlLocal.DataTextField = "PRL_DESC";
                ddlLocal.DataBind();

                // A leading empty item, selected by default, means "no location filter" to the
                // loader.
                ddlLocal.Items.Insert(0, new System.Web.UI.WebControls.ListItem()
                {
                    Text = "",
                    Value = "",
                    Selected = true
                });
            }
        }
        catch (Exception ex)
        {
            this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
        }
    }
    #endregion

    #region Events
    protected void Page_Load(Object sender, EventArgs e)
    {
        Interface_LoadPage();
    }

    protected void btnFilter_Click(Object sender, EventArgs e)
    {
        Interface_LoadBatchList(1);
    }

    protected void btnNovo_Click(Object sender, EventArgs e)
    {

        String _URL = this.MasterPage.BaseURL + "Seltefen/Admin/WSCH/LimitsForm.aspx";
        Response.Redirect(_URL);
    }

    protected void grdLimits_RowCommand(Object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
    {
        String _URL;
        // The handler uses separate if blocks rather than else-if; Response.Redirect ends the
        // request, so after Edit the status blocks are not reached.
        if (e.CommandName == "Edit")
        {
            // CommandArgument is the row index, used to read that row's data key; if the key does
            // not parse as an int, TryParse leaves _Id at 0.
            int id = Convert.ToInt32(e.CommandArgument);

            int _Id;
            Int32.TryParse(grdLimits.DataKeys[id].Value.ToString(), out _Id);

            _URL = this.MasterPage.BaseURL + "Seltefen/Admin/WSCH/LimitsForm.aspx?LimitId=" + _Id;
            Response.Redirect(_URL);
        }

        if (e.CommandName == "AtivarPeriodo")
        {
            var _OperationResult = new OperationResult();
            var _DtFilter = new DataFieldCollection();
            int id = Convert.ToInt32(e.CommandArgument);
            int _Id;

            Int32.TryParse(grdLimits.DataKeys[id].Value.ToString(), out _Id);

            _DtFilter.Add(DataObjectsTd.LimitsTd._PRLI_ID, _Id);
            // Status is passed as the char 'A' here and 'I' in the inactivate branch, while row
            // binding compares the read-back value with the string "ATIVO".
            _DtFilter.Add(DataObjectsTd.LimitsTd._PRLI_STATUS, 'A');
            _DtFilter.Add(DataObjectsTd.LimitsTd._PRLI_REGDATE, DateTime.Now);
            _DtFilter.Add(DataObjectsTd.LimitsTd._PRLI_REGUSER, this.SessionUser.Name);

            try
            {
                _OperationResult = DataObjects.Limits.UpdateStatusLimit(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, _DtFilter);

                if (_OperationResult.IsValid)
                {
                    this.MasterPage.JavaScriptAlert("Status alterado com sucesso.", BaseMaster.JavaScriptAlertType.Error);
                    // After a successful change the grid reloads at page 1, not the page the user
                    // was on; a result that is not valid shows no message.
                    Interface_LoadBatchList();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        if (e.CommandName == "InativarPeriodo")
        {
            var _OperationResult = new OperationResult();
            var _DtFilter = new DataFieldCollection();
            int id = Convert.ToInt32(e.CommandArgument);
            int _Id;
            Int32.TryParse(grdLimits.DataKeys[id].Value.ToString(), out _Id);

            _DtFilter.Add(DataObjectsTd.LimitsTd._PRLI_ID, _Id);
            _DtFilter.Add(DataObjectsTd.LimitsTd._PRLI_STATUS, 'I');
            _DtFilter.Add(DataObjectsTd.LimitsTd._PRLI_REGDATE, DateTime.Now);
            _DtFilter.Add(DataObjectsTd.LimitsTd._PRLI_REGUSER, this.SessionUser.Name);

            try
            {
                _OperationResult = DataObjects.Limits.UpdateStatusLimit(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, _DtFilter);

                if (_OperationResult.IsValid)
                {
                    this.MasterPage.JavaScriptAlert("Status alterado com sucesso.", BaseMaster.JavaScriptAlertType.Error);
                    Interface_LoadBatchList();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
    }

    protected void grdLimits_RowDataBound(Object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are skipped, because only data rows carry a DataRowView
        // with PRLI_STATUS.
        if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
        {
            DataRowView row = (DataRowView)e.Row.DataItem;
            String _Status = row["PRLI_STATUS"].ToString();

            // A status of exactly "ATIVO" makes the button offer inactivation; any other value,
            // empty included, makes it offer activation.
            if (_Status == "ATIVO")
            {
                // FindControl expects a Button with id btnAtivar in each data row's template; if
                // it is absent, the cast yields null and setting Text throws.
                System.Web.UI.WebControls.Button btnAtivar = (System.Web.UI.WebControls.Button)e.Row.FindControl("btnAtivar");
                btnAtivar.Text = "Inativar";
                btnAtivar.Enabled = true;
                btnAtivar.CommandName = "InativarPeriodo";
                // The client confirm returning false cancels the postback, so RowCommand runs only
                // when the user accepts.
                btnAtivar.OnClientClick = "return confirm('Você tem certeza que deseja inativar o Periodo?');";
            }
            else
            {
                System.Web.UI.WebControls.Button btnAtivar = (System.Web.UI.WebControls.Button)e.Row.FindControl("btnAtivar");
                btnAtivar.Text = "Ativar";
                btnAtivar.Enabled = true;
                btnAtivar.CommandName = "AtivarPeriodo";
                // The confirm text tells the user that activating this period will inactivate the
                // other periods of the same location.
                btnAtivar.OnClientClick = "return confirm('Ao Ativar esse período os outros períodos da mesma localidade serão inativados');";
            }
        }
    }
    #endregion

    #region IPaging
    void IPaging.PopulateSource(Data.Paging paging)
    {
        try
        {
            // The paging argument is ignored; the page to load is read from the pager control's
            // atualpage.
            Interface_LoadBatchList(Wuc_Paginacao1.atualpage);
        }
        catch (Exception ex)
        {
            this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
        }
    }
    #endregion
}
