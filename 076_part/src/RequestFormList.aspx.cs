/*
 * Lists request forms in a paged grid filtered by transport provider, number, status and open
 * date, and acts on single rows from grid commands. Filter, paging and post-action refreshes all
 * pass through Interface_LoadBatchList. That method rebuilds the filter set from the current
 * control values on every call. Row commands use the CommandArgument as a row index into the
 * grid's DataKeys to get the record id. With that id they open the edit page, close or inactivate
 * the record through an update, or open one of two reports in a new browser window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

public class Seltefen_Admin_WSCH_RequestFormList : CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
{
    #region Controls

    protected Label lblTransportProvider;
    protected HtmlSelect ddlTransportProvider;
    protected Label litNRequestForm;
    protected TextBox txtNRequestForm;
    protected Label lblDateOpen;
    protected TextBox txtDateOpen;
    protected Label litStatus;
    protected HtmlSelect ddlStatus;
    protected Button btnFilter;
    protected Button btnNovo;
    protected GridView grdRequestForm;
    protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;

    #endregion

    #region Properties

    protected new System.Web.Profile.DefaultProfile Profile => (System.Web.Profile.DefaultProfile)Context.Profile;
    
    protected new System.Web.HttpApplication ApplicationInstance => Context.ApplicationInstance;
    #endregion

    #region Private Methods

    /// <summary>
    /// Shortcut that loads the first page; used after a row is closed or inactivated, so the grid
    /// returns to page 1 with the current filters.
    /// </summary>
    private void Interface_LoadBatchList()
    {
        Interface_LoadBatchList(1);
    }

    /// <summary>
    /// Queries one page of ten rows using only the filters the user filled in, then binds the grid
    /// and the pager.
    /// </summary>
    private void Interface_LoadBatchList(int pPage)
    {
        try
        {
            OperationResult msnResult = new OperationResult();
            DataFieldCollection filters = new DataFieldCollection();

            // Each filter is added only when non-empty, so blank controls impose no condition.
            if (!String.IsNullOrEmpty(ddlTransportProvider.Value))
            {
                filters.Add(RequestFormTd._TP_ID, ddlTransportProvider.Value.ToUpper());
            }
            if (!String.IsNullOrEmpty(txtNRequestForm.Text))
            {
                filters.Add(RequestFormTd._DRFM_ID, txtNRequestForm.Text);
            }
            if (!String.IsNullOrEmpty(ddlStatus.Value))
            {
                filters.Add(RequestFormTd._DRFM_STATUS, ddlStatus.Value.ToUpper());
            }
            if (!String.IsNullOrEmpty(txtDateOpen.Text))
            {
                // DateTime.Parse throws on text that is not a date; the catch shows the message
                // instead of the grid.
                filters.Add(RequestFormTd._DRFM_DATEOPEN, DateTime.Parse(txtDateOpen.Text));
            }
            // The last two arguments are the page number and the page size, so page 3 asks for
            // rows 21 to 30.
            msnResult = CYREVIA.Mercury.DataObjects.RequestForm.ListRequestForm(LocalInstance.ConnectionInfo, filters, pPage, 10);

            if (msnResult.IsValid)
            {
                Data companyList = (Data)msnResult.ReturnObject;
                grdRequestForm.DataSource = companyList.dataTable;
                grdRequestForm.DataBind();
                Wuc_Paginacao1.Paging(companyList.paging);
                // The pager is hidden when the page has no rows, matching the hidden state set on
                // first load.
                Wuc_Paginacao1.Visible = (companyList.dataTable.Rows.Count > 0);
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(msnResult.GetErrorMessages());
            }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
        }
    }

    /// <summary>
    /// Sets page features and fills the filter drop-downs on the first request only; the grid stays
    /// empty until Filter is pressed.
    /// </summary>
    private void Interface_LoadPage()
    {
        try
        {
            this.HasMaskedInput = true;
            this.HasGrid = true;
            this.HasCalendar = true;

            LoadHeader();
            if (!Page.IsPostBack)
            {
                Wuc_Paginacao1.Visible = false;
                ddlTransportProvider.DataSource = (DataTable)TransportProviders.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
                ddlTransportProvider.DataTextField = "TP_DESC";
                ddlTransportProvider.DataValueField = "TP_ID";
                ddlTransportProvider.DataBind();
                ddlTransportProvider.Items.Insert(0, new ListItem()
                {
                    Text = "",
                    Value = "",
                    Selected = true
                });
                // The same letter codes as the edit form; the blank entry is preselected so no
                // status filter applies by default.
                ddlStatus.Items.Insert(0, new ListItem()
                {
                    Text = "",
                    Value = "",
                    Selected = true
                });
                ddlStatus.Items.Insert(1, new ListItem()
                {
                    Value = "O",
                    Text = "Aberto"

                });
                ddlStatus.Items.Insert(2, new ListItem()
                {
                    Value = "A",
                    Text = "Em andamento"
                });
                ddlStatus.Items.Insert(3, new ListItem()
                {
                    Value = "C",
                    Text = "Fechado"
                });
                ddlStatus.Items.Insert(4, new ListItem()
                {
                    Value = "I",
                    Text = "Inativo"
                });

            }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
        }
    }

    #endregion

    #region Event Handlers

    protected void Page_Load(object sender, EventArgs e)
    {
        Interface_LoadPage();
    }

    protected void btnFilter_Click(object sender, EventArgs e)
    {
        Interface_LoadBatchList(1);
    }

    protected void btnNovo_Click(object sender, EventArgs e)
    {
        string _sURL = ((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/RequestForm/RequestForm.aspx";

        Response.Redirect(_sURL);
    }

    /// <summary>
    /// Every command takes the row index from CommandArgument and reads the record id from
    /// DataKeys. If the key is not a number, TryParse leaves the id at 0.
    /// </summary>
    protected void grdRequestForm_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string _sURL;
        int _nIndex;
        int _nID;
        
        if (e.CommandName == "Alterar")
        {
            _nIndex = Convert.ToInt32(e.CommandArgument);
            int.TryParse(grdRequestForm.DataKeys[_nIndex].Value.ToString(), out _nID);

            // For example, a row with key 42 redirects to RequestForm.aspx?DRFM_ID=42, which the
            // edit page loads on its first request.
            _sURL = ((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/RequestForm/RequestForm.aspx?DRFM_ID=" + _nID;

            Response.Redirect(_sURL);
        }

        // Closing sends only id, status "C", the current server time as close date and the session
        // user name, as a partial update.
        if (e.CommandName == "Close")
        {
            OperationResult msnResult = new OperationResult();
            DataFieldCollection request = new DataFieldCollection();

            _nIndex = Convert.ToInt32(e.CommandArgument);
            int.TryParse(grdRequestForm.DataKeys[_nIndex].Value.ToString(), out _nID);

            request.Add(RequestFormTd._DRFM_ID, _nID);
            request.Add(RequestFormTd._DRFM_STATUS, "C");
            request.Add(RequestFormTd._DRFM_DATECLOSE, DateTime.Now);
            request.Add(RequestFormTd._DRFM_REGUSER, SessionUser.Name);

            try
            {
                msnResult = RequestForm.UpdateRequestForm(LocalInstance.ConnectionInfo, request);

                if (msnResult.IsValid)
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert("Ofício Fechado com sucesso!");
                    Interface_LoadBatchList();
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(msnResult.GetErrorMessages());
                }
            }
            catch(Exception exception)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(exception.Message);
            }
        }

        // Excluir inactivates rather than deletes: it updates the status to "I". The alert and the
        // refresh happen only when the update succeeds.
        if (e.CommandName == "Excluir")
        {
            OperationResult msnResult = new OperationResult();
            DataFieldCollection request = new DataFieldCollection();
            int _nIndex2;
            int nResult;

            _nIndex2 = Convert.ToInt32(e.CommandArgument);
            int.TryParse(grdRequestForm.DataKeys[_nIndex2].Value.ToString(), out nResult);

            request.Add(RequestFormTd._DRFM_ID, nResult);
            request.Add(RequestFormTd._DRFM_STATUS, "I");
            request.Add(RequestFormTd._DRFM_REGUSER, SessionUser.Name);

            try
            {
                msnResult = RequestForm.UpdateRequestForm(LocalInstance.ConnectionInfo, request);

                if (msnResult.IsValid)
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert("Ofício Inativo com sucesso!");
                    Interface_LoadBatchList();
                }
            }
            catch (Exception exception)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(exception.Message);
            }
        }

        // Opens the detailed report in a new window via the PDF viewer page; for id 42 the
        // Parameters value is P_DRFM_ID=42.
        if (e.CommandName == "REQUESTFORMDT")
        {
            int _nIndex2 = Convert.ToInt32(e.CommandArgument);
            int _nID2;
            int.TryParse(grdRequestForm.DataKeys[_nIndex2].Value.ToString(), out _nID2);

            string name = "REQUESTFORMDT.rpt";
            string parms = $"P_DRFM_ID={_nID2}";
            // Appending the tick count gives each opened report a distinct title.
            string title = "Oficio" + DateTime.Now.Ticks;

            string path = $"{((BaseMaster)MasterPage).BaseURL}Seltefen/ReportViewer/wfm_ReportViewerPDF.aspx?Report={name}&Title={title}&FileName=ReportPreviewCard&Parameters={parms}";
           

            // A fresh GUID key is used because RegisterStartupScript registers a script only once
            // for a given type and key.
            ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), "window.open('" + path + "');", true);

        }

        // report sintético
        if (e.CommandName == "REQUESTFORMDT_SINTETICO")
        {
            int _nIndex2 = Convert.ToInt32(e.CommandArgument);
            int _nID2;
            int.TryParse(grdRequestForm.DataKeys[_nIndex2].Value.ToString(), out _nID2);

            // Same flow as the detailed report, pointing at the summary report file with the same
            // id parameter.
            string name = "REQUESTFORMDT_SINTETICO.rpt";
            string parms = $"P_DRFM_ID={_nID2}";
            string title = "Oficio" + DateTime.Now.Ticks;

            string path = $"{((BaseMaster)MasterPage).BaseURL}Seltefen/ReportViewer/wfm_ReportViewerPDF.aspx?Report={name}&Title={title}&FileName=ReportPreviewCard&Parameters={parms}";


            ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), "window.open('" + path + "');", true);

        }
    }     

    #endregion

    /// <summary>
    /// IPaging entry point: reloads the grid at the pager's current page with the current filter
    /// values, ignoring the paging argument.
    /// </summary>
    void IPaging.PopulateSource(Data.Paging paging)
    {
        try
        {
            Interface_LoadBatchList(Wuc_Paginacao1.atualpage);
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
        }
    }

}
