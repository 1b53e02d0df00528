/*
 * Drives an edit form for a single request form record. The page fills the transport-provider,
 * batch and status drop-downs on the first request only. When a DRFM_ID query value is present, it
 * then loads that record into the controls. The Save button builds a field collection from the
 * controls. The read-only code box decides the path: if it is empty the record is inserted,
 * otherwise it is updated. Every failure is shown as a browser alert through the master page
 * instead of being rethrown.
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
using CYREVIA.Mercury.WebInterface;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

public class Seltefen_Admin_WSCH_LimitsForm : CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
{
    #region Controls

    protected Label litCodigoOficio;
    protected TextBox txtCodigoOficio;
    protected Label lblTransportProvider;
    protected HtmlSelect ddlTransportProvider;
    protected RequiredFieldValidator rqvDataFinal;
    protected Label lblOpenDate;
    protected TextBox txtOpenDate;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Label litObservacao;
    protected TextBox txtObservacao;
    protected Label litStatus;
    protected HtmlSelect ddlStatus;
    protected Label litBatchNbr;
    protected HtmlSelect ddlBatchNbr;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected Label litDateClose;
    protected TextBox txtDateClose;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected HtmlGenericControl ClosedContainer;
    protected Button btnSalvar;
    protected Button btnBack;

    #endregion

    #region Properties

    protected new System.Web.Profile.DefaultProfile Profile => (System.Web.Profile.DefaultProfile)Context.Profile;

    /// <summary>
    /// Integer kept in view state so it survives postbacks; reads 0 until set, and int.Parse throws
    /// if the stored value is not numeric.
    /// </summary>
    private int gPrliID
    {
        get
        {
            if (ViewState["PrliID"] != null)
                return int.Parse(ViewState["PrliID"].ToString());
            return 0;
        }
        set
        {
            ViewState["PrliID"] = value;
        }
    }

    /// <summary>
    /// Same view-state pattern as gPrliID: 0 when the key is absent, otherwise the stored value
    /// parsed back to an int.
    /// </summary>
    private int gCitxPrl_id
    {
        get
        {
            if (ViewState["CitxPrl_id"] != null)
                return int.Parse(ViewState["CitxPrl_id"].ToString());
            return 0;
        }
        set
        {
            ViewState["CitxPrl_id"] = value;
        }
    }

    protected new System.Web.HttpApplication ApplicationInstance =>  Context.ApplicationInstance;

    #endregion

    #region Private Methods
     
    /// <summary>
    /// Runs on every request; any exception, including a non-numeric DRFM_ID, ends here as a
    /// JavaScript alert.
    /// </summary>
    private void Interface_LoadPage()
    {
        try
        {
            this.HasMaskedInput = true;
            this.HasCalendar = true;
            LoadHeader();

            // Lists are built only on the first request so a postback keeps the user's selections
            // instead of rebinding them.
            if (!Page.IsPostBack)
            {
                ddlTransportProvider.DataSource = (DataTable)TransportProviders.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
                ddlTransportProvider.DataTextField = "TP_DESC";
                ddlTransportProvider.DataValueField = "TP_ID";
                ddlTransportProvider.DataBind();
                // A blank first entry with an empty value lets the form start without a provider
                // chosen.
                ddlTransportProvider.Items.Insert(0, new ListItem()
                {
                    Text = "",
                    Value = ""
                });


                ddlBatchNbr.DataSource = (DataTable)CYREVIA.Mercury.DataObjects.DataObjects.User.LoadComboCardBatch(LocalInstance.ConnectionInfo, 1).ReturnObject;
                ddlBatchNbr.DataTextField = "RPCB_REGDATE";
                ddlBatchNbr.DataValueField = "RPCB_ID";
                ddlBatchNbr.DataBind();
                ddlBatchNbr.Items.Insert(0, new ListItem()
                {
                    Text = "",
                    Value = ""
                });


                // Status codes are single letters, for example "C" for Fechado; the blank entry is
                // preselected so a new record starts with no status.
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


                // Bind all drop-downs before this point, because loadRequestForm selects existing
                // items by value and finds nothing in an empty list.
                if (Request["DRFM_ID"] != null)
                {

                    int _nID = int.Parse(Request["DRFM_ID"]);
                    loadRequestForm(_nID);

                }

                
            }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
        }
    }

    /// <summary>
    /// Fills the controls from the row returned for one id and disables the fields that must not
    /// change on an existing record.
    /// </summary>
    private void loadRequestForm(int pRequestFormId)
    {
        try
        {
            DataFieldCollection filters = new DataFieldCollection();
            filters.Add(RequestFormTd._DRFM_ID, pRequestFormId);

            
            OperationResult msnResult = new OperationResult();
            msnResult = RequestForm.GetRequestForm(LocalInstance.ConnectionInfo, filters);

            if (msnResult.IsValid)
            {
                // Takes the first row; an empty result throws here and is reported as an alert by
                // the catch below.
                DataRow company = ((DataTable)msnResult.ReturnObject).Rows[0];

                // The stored provider is selected only if the list has an item with that value, so
                // an unknown id leaves the blank entry selected.
                if (ddlTransportProvider.Items.FindByValue(company[RequestFormTd._TP_ID.Name].ToString()) != null)
                { ddlTransportProvider.Items.FindByValue(company[RequestFormTd._TP_ID.Name].ToString()).Selected = true; }
                txtCodigoOficio.Enabled = true;
                // The id written here is what SaveRequestForm later reads to choose update over
                // insert.
                txtCodigoOficio.Text = company[RequestFormTd._DRFM_ID.Name].ToString();
                txtCodigoOficio.Enabled = false;
                txtOpenDate.Text = company[RequestFormTd._DRFM_DATEOPEN.Name].ToString(); ;
                txtOpenDate.Enabled = false;
                txtObservacao.Text = company[RequestFormTd._DRFM_DESC.Name].ToString();

                // For a row whose status text is "FECHADO", the status is locked and the
                // closed-date and batch section is shown and filled.
                if (company[RequestFormTd._DRFM_STATUS.Name].ToString() == "FECHADO")
                {
                    ddlStatus.Disabled = true; 
                    ClosedContainer.Visible = true;
                    txtDateClose.Text = company[RequestFormTd._DRFM_DATECLOSE.Name].ToString();

                    if(ddlBatchNbr.Items.FindByValue(company[RequestFormTd._DRFM_BATCHNBR.Name].ToString()) != null)
                    { ddlBatchNbr.Items.FindByValue(company[RequestFormTd._DRFM_BATCHNBR.Name].ToString()).Selected = true; }
                }
            }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
        }
    }

    /// <summary>
    /// Collects the form fields into one DataFieldCollection and sends it to insert or update, then
    /// alerts the outcome.
    /// </summary>
    private void SaveRequestForm()
    {
        try
        {
            OperationResult msnResult = new OperationResult();
            DataFieldCollection company = new DataFieldCollection();

            company.Add(RequestFormTd._DRFM_DESC, txtObservacao.Text);
            company.Add(RequestFormTd._TP_ID, ddlTransportProvider.Value);
            company.Add(RequestFormTd._DRFM_REGUSER, SessionUser.Name);
            // DateTime.Parse throws on an empty or badly formatted open date, which the catch
            // turns into an alert.
            company.Add(RequestFormTd._DRFM_DATEOPEN, DateTime.Parse(txtOpenDate.Text));

            // The close date and batch are sent only while their controls are visible, so they are
            // omitted when those controls are hidden.
            if (txtDateClose.Visible)
            {
                company.Add(RequestFormTd._DRFM_DATECLOSE, DateTime.Parse(txtDateClose.Text));
            }
            if (ddlBatchNbr.Visible)
            {
                company.Add(RequestFormTd._DRFM_BATCHNBR, ddlBatchNbr.Value);
            }
            // Status is skipped when the drop-down is locked. It is also skipped on an existing
            // record left blank, which keeps a blank choice from being sent for it. A new record
            // (empty code box) always sends the status value, even an empty one.
            if (!ddlStatus.Disabled && (ddlStatus.Value != string.Empty || txtCodigoOficio.Text == string.Empty))
            {
                company.Add(RequestFormTd._DRFM_STATUS, ddlStatus.Value);
            }


            if (txtCodigoOficio.Text == string.Empty)
            {
                msnResult = CYREVIA.Mercury.DataObjects.RequestForm.AddRequestForm(LocalInstance.ConnectionInfo, company);
            }
            else
            {

                int _nRequestFormID = int.Parse(txtCodigoOficio.Text);

                // The id is added only on the update path, so the insert call never receives one.
                company.Add(RequestFormTd._DRFM_ID, _nRequestFormID);
                msnResult = RequestForm.UpdateRequestForm(LocalInstance.ConnectionInfo, company);
            }

            if (msnResult.IsValid)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert("Ofício salvo com sucesso");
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

    #endregion

    #region Event Handlers

    protected void Page_Load(object sender, EventArgs e)
    {
        Interface_LoadPage();
    }

    protected void btnSalvar_Click(object sender, EventArgs e)
    {
        SaveRequestForm();
    }

    /// <summary>
    /// Returns to the list page built from the master page's base URL.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        string _sURL = ((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/RequestForm/RequestFormList.aspx";
        Response.Redirect(_sURL);
    }
    #endregion

}
