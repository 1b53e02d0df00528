/*
 * Lists POS payment modes in a paged grid, filtered by code, status, short description and long
 * description, with buttons to insert, edit, delete and go back. The first request fills the
 * status combo and loads page 1. Later reloads come from the filter button, from the paging
 * control through PopulateSource, or from a successful delete. Grid row commands either redirect
 * to the form page with the row's key or delete a record by its code and refresh the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
/// <summary>
/// Implements IPaging so that the paging user control can request other pages of the current filter
/// through PopulateSource.
/// </summary>
public class Pos_PaymentModes_List : BaseSeltefenPage, IRequiresSessionState, IPaging
{
    #region Controls

    protected Button btnInsertPosPaymentMode;
    protected Literal litID;
    protected TextBox txtID;
    protected Literal litStatus;
    protected DropDownList ddlStatus;
    protected Literal litShortDescription;
    protected TextBox txtShortDescription;
    protected Literal litLongDescription;
    protected TextBox txtLongDescription;
    protected Button btnFilter;
    protected GridView grdPos_PaymentModes;
    protected uc_Paging Wuc_Paginacao1;
    protected HtmlGenericControl fdsFilterArea;

    #endregion

    #region Properties

    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)Context.Profile;
        }
    }

    protected HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
        }
    }

    #endregion

    #region Methods

    private void LoadComboStatus()
    {
        this.ddlStatus.Items.Clear();
        // "-1" means no status filter; "A" and "I" are the stored codes that Status_Desciption
        // translates in the grid.
        this.ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("StatusAll").ToString(), "-1"));
        this.ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("StatusActive").ToString(), "A"));
        this.ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("StatusInactive").ToString(), "I"));
    }

    private void Interface_LoadPos_PaymentModesList()
    {
        this.Interface_LoadPos_PaymentModesList(1);
    }

    /// <summary>
    /// The code text is passed untrimmed even though the emptiness test trims it, and the same
    /// holds for both descriptions; a status of "-1" adds no filter.
    /// </summary>
    private void Interface_LoadPos_PaymentModesList(int pPage)
    {
        OperationResult result = new OperationResult();
        DataFieldCollection selectParms = new DataFieldCollection();
        Data data;

        if (!String.IsNullOrEmpty(this.txtID.Text.Trim()))
            selectParms.Add(TableDefinitions.PosPaymentModesTd._PPM_CODE, this.txtID.Text);

        if (this.ddlStatus.SelectedValue != "-1")
            selectParms.Add(TableDefinitions.PosPaymentModesTd._PPM_STATUS, this.ddlStatus.SelectedValue);

        if (!String.IsNullOrEmpty(this.txtShortDescription.Text.Trim()))
            selectParms.Add(TableDefinitions.PosPaymentModesTd._PPM_SHORTDESC, this.txtShortDescription.Text);

        if (!String.IsNullOrEmpty(this.txtLongDescription.Text.Trim()))
            selectParms.Add(TableDefinitions.PosPaymentModesTd._PPM_LONGDESC, this.txtLongDescription.Text);

        // The result carries a Data value with the rows of the requested page and the paging
        // information that the paging control needs.
        result = PosPaymentModes.List(LocalInstance.ConnectionInfo, selectParms, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
        if (result.IsValid)
        {
            data = (Data)result.ReturnObject;
            this.grdPos_PaymentModes.DataSource = data.dataTable;
            this.grdPos_PaymentModes.DataBind();
            this.Wuc_Paginacao1.Paging(data.paging);
        }
        else
        {
            this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
        }
    }
    #endregion

    #region Events

    private void Interface_LoadPage()
    {
        try
        {
            this.HasGrid = true;
            this.LoadHeader();

            // The combo must be loaded before the list, since the list reads
            // ddlStatus.SelectedValue; on postbacks view state keeps both the combo and the grid.
            if (!this.Page.IsPostBack)
            {
                this.LoadComboStatus();
                this.Interface_LoadPos_PaymentModesList();
            }
        }
        catch (Exception exception)
        {
            this.MasterPage.JavaScriptAlert(exception.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Interface_LoadPage();
    }

    protected void btnFilter_Click(object sender, EventArgs e)
    {
        this.Interface_LoadPos_PaymentModesList();
    }

    #endregion

    protected void btnInsertPosPaymentMode_Click(object sender, EventArgs e)
    {
        Response.Redirect("Pos_PaymentModes_Form.aspx");
    }

    /// <summary>
    /// The two commands read CommandArgument differently: Edit treats it as a row index within the
    /// grid, while DeleteRow treats it as the record's code itself.
    /// </summary>
    protected void grdPos_PaymentModes_RowCommand1(object sender, GridViewCommandEventArgs e)
    {
        String urlRedirect;
        Int32 index;
        GridViewRow selectedRow;
        HiddenField rowIdValue;
        Decimal rowId;
        OperationResult result;
        DataFieldCollection deleteParams;

        if (e.CommandName == "Edit")
        {
            index = Convert.ToInt32(e.CommandArgument);
            selectedRow = this.grdPos_PaymentModes.Rows[index];
            // The key for editing comes from the hidRowId hidden field of the selected row, not
            // from the command argument.
            rowIdValue = (HiddenField)selectedRow.FindControl("hidRowId");
            urlRedirect = this.MasterPage.BaseURL + "Seltefen/POSSys/Pos_PaymentModes_Form.aspx?RowEditId=" + rowIdValue.Value;
            Response.Redirect(urlRedirect);
        }
        else if (e.CommandName == "DeleteRow")
        {
            result = new OperationResult();
            // A non-numeric argument skips Delete, and REGISTER_NON_EXISTS is recorded as the
            // operation exception on the result instead.
            if (Decimal.TryParse(e.CommandArgument.ToString(), out rowId))
            {
                deleteParams = new DataFieldCollection();
                deleteParams.Add(TableDefinitions.PosPaymentModesTd._PPM_CODE, rowId);
                result = PosPaymentModes.Delete(LocalInstance.ConnectionInfo, deleteParams);
            }
            else
                result.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));

            if (result.IsValid)
            {
                // After a successful delete the list reloads from page 1 with the current filters,
                // so the removed row disappears before the confirmation message is shown.
                this.Interface_LoadPos_PaymentModesList();

                this.MasterPage.JavaScriptAlert(result.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
    }

    protected void grdPos_PaymentModes_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            this.Status_Desciption(e.Row);
        }

        // The first column is hidden on every row this event handles, including the header, so the
        // columns stay aligned.
        e.Row.Cells[0].Visible = false;
    }

    protected void btnBack_Click(object sender, EventArgs e)
    {
        this.GoBackPage();
    }

    protected void Status_Desciption(GridViewRow row)
    {
        // Cell index 4 is expected to hold the status code; any value other than "A" or "I" is
        // shown unchanged.
        if (row.Cells[4].Text == "A")
            row.Cells[4].Text = this.GetLocalResourceObject("StatusActive").ToString();
        else if (row.Cells[4].Text == "I")
            row.Cells[4].Text = this.GetLocalResourceObject("StatusInactive").ToString();
    }

    #region IPaging Members

    /// <summary>
    /// Popula os dados atualizados do dataset para a página
    /// </summary>
    /// <param name="paging">Dados da paginação</param>
    public void PopulateSource(Data.Paging paging)
    {
        // Ignores the paging argument and reloads the page number held by
        // Wuc_Paginacao1.atualpage, using whatever filters are in the controls.
        Interface_LoadPos_PaymentModesList(Wuc_Paginacao1.atualpage);
    }
    #endregion
}

}
