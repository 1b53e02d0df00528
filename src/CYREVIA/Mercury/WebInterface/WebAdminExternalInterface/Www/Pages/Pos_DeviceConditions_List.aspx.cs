/*
 * Lists device conditions in a paged grid, filtered by ID, bin, description, device type and
 * status, and sends the user to the form page to insert or edit a row. On the first request
 * Page_Load fills both drop-downs and then loads page 1. On later postbacks the grid is reloaded
 * only by btnFilter_Click, or by the paging control calling PopulateSource with its current page.
 * Each load rebuilds the filter set from what the controls hold at that moment. The bin arrow
 * buttons step the bin box by doubling and halving, for example 0, 1, 2, 4, 8.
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
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
/// <summary>
/// Implements IPaging so that the paging user control can ask for another page of the same query
/// through PopulateSource.
/// </summary>
public class Pos_DeviceConditions_List : BaseSeltefenPage, IRequiresSessionState, IPaging
{
    #region Controls

    protected Button BntInsertDeviceConditions;
    protected Literal lblID;
    protected TextBox txtID;
    protected Literal lblBin;
    protected TextBox txtBin;
    protected ImageButton imgbtnBinUp;
    protected ImageButton imgbtnBinDown;
    protected Literal lblDescription;
    protected TextBox txtDescription;
    protected Literal litDeviceTypes;
    protected DropDownList ddlDeviceType;
    protected Literal lblStatus;
    protected DropDownList ddlStatus;
    protected Button btnFilter;
    protected GridView grdPos_DeviceConditions;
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

    #region Events
    
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Interface_LoadPage();
    }

    #region Interface_LoadPage()

    /// <summary>
    /// Responsável para inicialização da página e carregamento dos dados iniciais.
    /// </summary>
    private void Interface_LoadPage()
    {
        try
        {
            this.HasGrid = true;
            this.LoadHeader();

            // Drop-downs and the first page are built only on the initial request; on postbacks
            // the controls keep their items and selections from view state, and rebuilding them
            // here would throw away the user's current filter choices.
            if (!this.Page.IsPostBack)
            {
                // Both combos must be filled before the list is loaded, because the list reads
                // their SelectedValue; an empty DropDownList returns "" rather than "-1", which
                // would add an empty status or device type filter.
                this.LoadComboStatus();
                this.LoadComboDeviceTypes();
                this.Interface_LoadPos_DeviceConditionsList();
            }
        }
        catch (Exception exception)
        {
            // Any exception from the header or the initial loads is shown to the user as a
            // JavaScript error alert instead of an error page.
            this.MasterPage.JavaScriptAlert(exception.Message, BaseMaster.JavaScriptAlertType.Error);
        }
    }

    #endregion

    private void LoadComboDeviceTypes()
    {
        try
        {
            DataFieldCollection selectParms;

            selectParms = new DataFieldCollection();
            
            // Clear runs before binding so that calling this again does not duplicate items;
            // AppendDataBoundItems keeps the "-1" placeholder added below when DataBind adds the
            // rows from the data source.
            this.ddlDeviceType.Items.Clear();
            this.ddlDeviceType.AppendDataBoundItems = true;
            this.ddlDeviceType.DataValueField = TableDefinitions.DeviceTypesTd._DVT_ID.Name;
            this.ddlDeviceType.DataTextField = TableDefinitions.DeviceTypesTd._DVT_DESC.Name;

            // The "-1" placeholder means that no device type filter is applied, which the list
            // load checks before adding the _DVT_ID parameter.
            this.ddlDeviceType.Items.Add(new ListItem(this.GetLocalResourceObject("StatusSelect").ToString(), "-1"));
            // selectParms is empty, so ActiveList is called with no criteria, and its ReturnObject
            // is cast directly to a DataTable for binding.
            this.ddlDeviceType.DataSource = (DataTable)DeviceTypes.ActiveList(LocalInstance.ConnectionInfo, selectParms).ReturnObject;
            this.ddlDeviceType.DataBind();
        }
        catch (Exception exception)
        {
            this.MasterPage.JavaScriptAlert(exception.Message, BaseMaster.JavaScriptAlertType.Error);
        }
    }

    /// <summary>
    /// A new search starts at page 1 so that a narrower filter does not ask for a page beyond the
    /// end of the new result.
    /// </summary>
    private void Interface_LoadPos_DeviceConditionsList()
    {
        this.Interface_LoadPos_DeviceConditionsList(1);
    }

    #region Interface_LoadPos_DeviceConditionsList(Int32 pPage)

    /// <summary>
    /// Responsável carregamento dos dados da página.
    /// </summary>
    /// <param name="pPage">Página que será exibida.</param>
    private void Interface_LoadPos_DeviceConditionsList(Int32 pPage)
    {
        OperationResult result = new OperationResult();
        DataFieldCollection selectParms = new DataFieldCollection();
        Data data;
        
        // Each filter is added only when its box is non-empty after trimming; ID and bin are
        // converted with DBToDecimal, while the description is passed as typed, untrimmed.
        if (!String.IsNullOrEmpty(this.txtID.Text.Trim()))
            selectParms.Add(TableDefinitions.DeviceConditionsTd._DC_ID, this.txtID.Text.Trim().DBToDecimal());

        if (this.ddlStatus.SelectedValue != "-1")
            selectParms.Add(TableDefinitions.DeviceConditionsTd._DC_STATUS, this.ddlStatus.SelectedValue);

        if (!String.IsNullOrEmpty(this.txtDescription.Text.Trim()))
            selectParms.Add(TableDefinitions.DeviceConditionsTd._DC_DESC, this.txtDescription.Text);

        if (!String.IsNullOrEmpty(this.txtBin.Text.Trim()))
            selectParms.Add(TableDefinitions.DeviceConditionsTd._DC_BINID, this.txtBin.Text.Trim().DBToDecimal());
        
        if (this.ddlDeviceType.SelectedValue != "-1")
            selectParms.Add(TableDefinitions.DeviceConditionsTd._DVT_ID, this.ddlDeviceType.SelectedValue.DBToDecimal());

        // The page size comes from the validated settings converted to Int32; on success,
        // ReturnObject holds a Data value that carries both the rows of the page and the paging
        // information.
        result = DeviceConditions.List(LocalInstance.ConnectionInfo, selectParms, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
        if (result.IsValid)
        {
            data = (Data)result.ReturnObject;
            this.grdPos_DeviceConditions.DataSource = data.dataTable;
            this.grdPos_DeviceConditions.DataBind();
            // Gives the paging control the totals it needs to draw its page links; a page change
            // on that control later comes back through PopulateSource.
            this.Wuc_Paginacao1.Paging(data.paging);
        }
        else
        {
            // On failure the grid keeps whatever it showed before, and the result's error messages
            // are alerted.
            this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
        }
    }

    #endregion

    private void LoadComboStatus()
    {
        this.ddlStatus.Items.Clear();

        // "-1" stands for all statuses, while "A" and "I" are the stored status codes that
        // Status_Description turns back into text in the grid.
        this.ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("StatusSelectAll").ToString(), "-1"));
        this.ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("StatusSelectActive").ToString(), "A"));
        this.ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("StatusSelectInactive").ToString(), "I"));
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Redirects relative to this page, with no RowEditId in the query string.
        Response.Redirect("Pos_DeviceConditions_Form.aspx");
    }
    
    protected void grdPos_DeviceConditions_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edit")
        {
            String urlRedirect;
            // For Edit, CommandArgument is the row's index within the current page of the grid,
            // for example "2" for the third visible row; the record key is read from the hidRowId
            // hidden field in that row.
            int index = Convert.ToInt32(e.CommandArgument);
            GridViewRow selectedRow = this.grdPos_DeviceConditions.Rows[index];
            HiddenField rowIdValue = (HiddenField)selectedRow.FindControl("hidRowId");
            // The edit URL is built from the master page's BaseURL, unlike the relative insert
            // redirect, and passes the key as RowEditId.
            urlRedirect = this.MasterPage.BaseURL + "Seltefen/POSSys/Pos_DeviceConditions_Form.aspx?RowEditId=" + rowIdValue.Value;
            Response.Redirect(urlRedirect);
        }
    }
    
    #endregion

    protected void grdPos_DeviceConditions_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            this.Status_Description(e.Row);
        }

        // The first column is hidden on every row this event fires for, not only on data rows, so
        // the header and data cells stay aligned.
        e.Row.Cells[0].Visible = false;
    }

    private void Status_Description(GridViewRow Row)
    {
        // The fifth cell (index 4) is expected to hold the raw status code; values other than "A"
        // or "I" are left as they are.
        if (Row.Cells[4].Text == "A")
            Row.Cells[4].Text = this.GetLocalResourceObject("StatusSelectActive").ToString();
        else if (Row.Cells[4].Text == "I")
            Row.Cells[4].Text = this.GetLocalResourceObject("StatusSelectInactive").ToString();
    }

    protected void btnFilter_Click(object sender, EventArgs e)
    {
        this.Interface_LoadPos_DeviceConditionsList();
    }
    
    protected void imgbtnBinDown_Click(object sender, EventArgs e)
    {
        // Stepping down from "0" clears the box, and an empty bin box adds no bin filter.
        if (this.txtBin.Text.Trim() == "0")
        {
            this.txtBin.Text = "";
        }
        else
        {
            // Negative values are left unchanged; otherwise the value is halved through DownBin,
            // for example 6 becomes 3 and 5 becomes 2 by integer division.
            if (this.txtBin.Text.Trim().DBToDecimal() >= Decimal.Zero)
            {
                this.txtBin.Text = DownBin(Convert.ToInt32(this.txtBin.Text.Trim().DBToDecimal())).ToString();
            }
        }
    }

    protected void imgbtnBinUp_Click(object sender, EventArgs e)
    {
        // An empty box is treated as 0, so the first up click gives 1.
        if (String.IsNullOrEmpty(this.txtBin.Text))
            this.txtBin.Text = "0";

        this.txtBin.Text = UpBin(Convert.ToInt32(this.txtBin.Text.Trim().DBToDecimal())).ToString();
    }

    /// <summary>
    /// Maps 0 to 1 and 1 to 2, then doubles anything else: 2 gives 4, 4 gives 8, 3 gives 6.
    /// </summary>
    private Int32 UpBin(Int32 pValue)
    {
        switch (pValue)
        {
            case 0:
                return 1;
            case 1:
                return 2;
            default:
                return (pValue * 2);
        }
    }

    /// <summary>
    /// Reverses UpBin for powers of two: 2 gives 1, 1 gives 0, and other values are halved with
    /// integer division, so 8 gives 4 and 5 gives 2.
    /// </summary>
    private Int32 DownBin(Int32 pValue)
    {
        switch (pValue)
        {
            case 2:
                return 1;
            case 1:
                return 0;
            default:
                return (pValue / 2);
        }
    }

    #region IPaging Members

    /// <summary>
    /// Popula os dados atualizados do dataset para a página
    /// </summary>
    /// <param name="paging">Dados da paginação</param>
    public void PopulateSource(Data.Paging paging)
    {
        // The paging argument is not read; the page number comes from Wuc_Paginacao1.atualpage,
        // and the filters come from the controls as posted back.
        Interface_LoadPos_DeviceConditionsList(Wuc_Paginacao1.atualpage);
    }

    #endregion
}

}
