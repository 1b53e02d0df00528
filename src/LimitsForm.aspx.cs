/*
 * Edits a period limit made up of a start date, an end date, an authorized quantity and a
 * location. On the first request the location list is bound, and when LimitId is given the stored
 * limit is loaded into the form with the location locked. Saving builds one parameter set and asks
 * VerifyLimit whether the dates are accepted. It then inserts when gPrliID is 0 and updates
 * otherwise.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.DataObjects;
using Www = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using DataObjects = CYREVIA.Mercury.DataObjects.DataObjects;
using DataObjectsTd = CYREVIA.Mercury.DataObjects.DataObjectsTd;

public class SeltefenAdminWschLimitsForm : BaseSeltefenPage
{
    #region Controls TableDefinitions
    protected System.Web.UI.WebControls.Label litDataInicio;
    protected System.Web.UI.WebControls.TextBox txtDataInicio;
    protected System.Web.UI.WebControls.RequiredFieldValidator rqvData;
    protected System.Web.UI.WebControls.Label litDatafinal;
    protected System.Web.UI.WebControls.TextBox txtDataFinal;
    protected System.Web.UI.WebControls.RequiredFieldValidator rqvDataFinal;
    protected System.Web.UI.WebControls.CompareValidator cpvData;
    protected System.Web.UI.WebControls.Label litQtdAutorizada;
    protected System.Web.UI.WebControls.TextBox txtQtdAutorizada;
    protected System.Web.UI.WebControls.RequiredFieldValidator rqvQtdAutorizada;
    protected System.Web.UI.WebControls.CompareValidator cpvQtdMaxAutorizada;
    protected System.Web.UI.WebControls.Label litLocal;
    protected System.Web.UI.HtmlControls.HtmlSelect ddlLocal;
    protected System.Web.UI.WebControls.Button btnSalvar;
    protected System.Web.UI.WebControls.Button btnBack;
    #endregion

    #region Private Properties

    /// <summary>
    /// Id of the limit being edited, kept in ViewState across the save postback; 0 means a new
    /// limit.
    /// </summary>
    private int gPrliID
    {
        get
        {
            if (this.ViewState["PrliID"] != null)
                return int.Parse(this.ViewState["PrliID"].ToString());
            else
                return 0;
        }
        set
        {
            this.ViewState["PrliID"] = value;
        }
    }

    /// <summary>
    /// Read from ViewState with 0 as the default and sent as CITXPRL_ID on every save.
    /// </summary>
    private int gCitxPrl_id
    {
        get
        {
            if (this.ViewState["CitxPrl_id"] != null)
                return int.Parse(this.ViewState["CitxPrl_id"].ToString());
            else
                return 0;
        }
        set
        {
            this.ViewState["CitxPrl_id"] = value;
        }
    }

    #endregion

    #region Private Methods

    private void Interface_LoadPage()
    {
        try
        {
            this.HasMaskedInput = true;
            this.HasCalendar = true;
            this.LoadHeader();
            if (!Page.IsPostBack)
            {
                this.ddlLocal.DataSource = DataObjects.PreRegistrationLocal.ListLocal(Www.LocalInstance.ConnectionInfo, new DataFieldCollection()).ReturnObject;
                this.ddlLocal.DataValueField = "PRL_ID";
                this.ddlLocal.DataTextField = "PRL_DESCOMBO";

                this.ddlLocal.DataBind();

                // A LimitId that does not parse becomes 0, which is loaded and stored as 0, so a
                // later save inserts instead of updating.
                if (Request["LimitId"] != null)
                {
                    int vLimitId;
                    int.TryParse(Request["LimitId"].ToString(), out vLimitId);
                    LoadLimit(vLimitId);
                    // Set after LoadLimit, so an exception while loading leaves gPrliID at 0.
                    gPrliID = vLimitId;
                }
                else
                    this.ddlLocal.Items.Insert(0, new ListItem() { Text = "", Value = "", Selected = true });
            }
        }
        catch (Exception ex)
        {
            this.MasterPage.JavaScriptAlert(ex.Message);
        }
    }

    /// <summary>
    /// GetLimit returns a single DataRow, and an invalid result leaves the form empty. If the row's
    /// PRL_ID is not in the dropdown, FindByValue returns null and the resulting exception is
    /// alerted by Interface_LoadPage.
    /// </summary>
    private void LoadLimit(int pLimitId)
    {
        OperationResult vOutPut = new OperationResult();
        DataFieldCollection vWoParams = new DataFieldCollection();
        vWoParams.Add(DataObjectsTd.LimitsTd._PRLI_ID, pLimitId);

        vOutPut = DataObjects.Limits.GetLimit(Www.LocalInstance.ConnectionInfo, vWoParams);
        if (vOutPut.IsValid)
        {
            var vRow = (System.Data.DataRow)vOutPut.ReturnObject;
            this.txtDataInicio.Text = vRow[DataObjectsTd.LimitsTd._PRLI_DATESTART.Name].ToString();
            this.txtDataFinal.Text = vRow[DataObjectsTd.LimitsTd._PRLI_DATEEND.Name].ToString();
            this.txtQtdAutorizada.Text = vRow[DataObjectsTd.LimitsTd._PRLI_AUTHORIZEDQTY.Name].ToString();
            this.ddlLocal.Items.FindByValue(vRow[PreregistrationLocalTd._PRL_ID.Name].ToString()).Selected = true;
            // Locking the location keeps an edit from moving the limit to another location.
            ddlLocal.Disabled = true;
        }
    }

    /// <summary>
    /// Dates and quantity are parsed with the current culture; a bad date or quantity throws and is
    /// shown by the catch alert. PRLI_ID is added only when editing, while the location always
    /// comes from the posted dropdown value.
    /// </summary>
    private void SaveLimit()
    {
        try
        {
            OperationResult vOutPut = new OperationResult();
            DataFieldCollection vWoParam = new DataFieldCollection();

            vWoParam.Add(DataObjectsTd.LimitsTd._PRLI_DATESTART, DateTime.Parse(this.txtDataInicio.Text));
            vWoParam.Add(DataObjectsTd.LimitsTd._PRLI_DATEEND, DateTime.Parse(this.txtDataFinal.Text));
            vWoParam.Add(DataObjectsTd.LimitsTd._PRLI_AUTHORIZEDQTY, int.Parse(this.txtQtdAutorizada.Text));
            vWoParam.Add(DataObjectsTd.LimitsTd._PRLI_REGDATE, DateTime.Now);
            vWoParam.Add(DataObjectsTd.LimitsTd._PRLI_REGUSER, SessionUser.Name);

            if (gPrliID != 0)
            {
                vWoParam.Add(DataObjectsTd.LimitsTd._PRLI_ID, gPrliID);
            }
            vWoParam.Add(DataObjectsTd.LimitsTd._CITXPRL_ID, gCitxPrl_id);
            vWoParam.Add(PreregistrationLocalTd._PRL_ID, ddlLocal.Value);

            // When VerifyLimit returns false nothing is written, and the alert about an existing
            // period for those dates is shown.
            if (DataObjects.Limits.VerifyLimit(Www.LocalInstance.ConnectionInfo, vWoParam))
            {
                if (gPrliID == 0)
                {
                    vOutPut = DataObjects.Limits.InsertLimit(Www.LocalInstance.ConnectionInfo, vWoParam);
                }
                else
                {
                    vOutPut = DataObjects.Limits.UpdateLimit(Www.LocalInstance.ConnectionInfo, vWoParam);
                }
                if (vOutPut.IsValid)
                {
                    this.MasterPage.JavaScriptAlert("Periodo salvo com sucesso");
                }
            }
            else
                this.MasterPage.JavaScriptAlert("Já existe um Período para as datas cadastradas");
        }
        catch (Exception ex)
        {
            this.MasterPage.JavaScriptAlert(ex.Message);
        }
    }
    #endregion

    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Interface_LoadPage();
    }

    protected void btnSalvar_Click(object sender, EventArgs e)
    {
        this.SaveLimit();
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Returns to the limits list page.
        string vURL = this.MasterPage.BaseURL + "Seltefen/Admin/WSCH/ListLimits.aspx";
        Response.Redirect(vURL);
    }

    #endregion
}
