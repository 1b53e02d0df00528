/*
 * Edits a period limit for one local. On the first request it fills the local drop-down, and when
 * a LimitId query value is present it loads that limit and keeps its id in ViewState so later
 * postbacks know which record is open. Saving builds one field collection from the form and asks
 * the data layer whether the period clashes with a stored one. It then inserts when the kept id is
 * 0 and updates otherwise. Exceptions from loading or saving are caught and shown to the user as a
 * browser alert, and the back button returns to the limits list.
 */
using System;
using System.Data;
using CYREVIA.Mercury.DataObjects.DataObjects;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebSales;


public partial class Seltefen_Admin_WSCH_LimitsForm : BaseSeltefenPage
{
    /// <summary>
    /// Id of the limit being edited, kept in ViewState so it survives postbacks. It reads as 0 when
    /// nothing is stored, and SaveLimit treats 0 as a new record.
    /// </summary>
    private System.Int32 gPrliID
    {
        get
        {
            if (this.ViewState["PrliID"] != null)
            {
                return Int32.Parse(this.ViewState["PrliID"].ToString());
            }
            else
                return 0;
        }
        set
        {
            this.ViewState["PrliID"] = value;
        }
    }
    /// <summary>
    /// Read the same way as gPrliID, returning 0 when ViewState holds no value. Its value goes into
    /// the CITXPRL_ID field on every save.
    /// </summary>
    private System.Int32 gCitxPrl_id
    {
        get
        {
            if (this.ViewState["CitxPrl_id"] != null)
            {
                return Int32.Parse(this.ViewState["CitxPrl_id"].ToString());
            }
            else
                return 0;
        }
        set
        {
            this.ViewState["CitxPrl_id"] = value;
        }
    }
    
    private void Interface_LoadPage()
    {
        try
        {
            // These flags are set on every request, postbacks included, before LoadHeader runs.
            this.HasMaskedInput = true;
            this.HasCalendar = true;
            this.LoadHeader();

            if (!IsPostBack)
            {
                // The list is bound only on the first request; on postbacks ASP.NET restores its
                // items and selection from view state.
                ddlLocal.DataSource = CYREVIA.Mercury.DataObjects.DataObjects.PreRegistrationLocal.ListLocal(LocalInstance.ConnectionInfo, new DataFieldCollection()).ReturnObject;
                ddlLocal.DataValueField = "PRL_ID";
                ddlLocal.DataTextField = "PRL_DESCOMBO";
                ddlLocal.DataBind();

                if (Request["LimitId"] != null)
                {
                    int LimitId;
                    // If the query value does not parse, TryParse leaves LimitId at 0, and
                    // LoadLimit and gPrliID both receive 0.
                    int.TryParse(Request["LimitId"].ToString(), out LimitId);
                    LoadLimit(LimitId);
                    // This is stored after LoadLimit, so if LoadLimit throws, the catch below runs
                    // and the id stays 0. A later save would then insert.
                    this.gPrliID = LimitId;
                }
                else
                {                    
                    // A new limit starts with a blank, selected first entry so that no local is
                    // preselected.
                    ddlLocal.Items.Insert(0,new System.Web.UI.WebControls.ListItem()
                    {
                        Text = "",
                        Value = "",
                        Selected = true
                    });
                }
            }
        }
        catch (Exception ex)
        {
            MasterPage.JavaScriptAlert(ex.Message);
        }
    }

    private void LoadLimit(int pLimitId)
    {
        OperationResult objResult = new OperationResult();
        DataFieldCollection fields = new DataFieldCollection();
        fields.Add(DataObjectsTd.LimitsTd._PRLI_ID, pLimitId);


        objResult = DataObjects.Limits.GetLimit(LocalInstance.ConnectionInfo, fields);
        // When the result is not valid, the form fields are left as they were and no alert is
        // shown.
        if (objResult.IsValid)
        {
            DataRow objRow = (DataRow)objResult.ReturnObject;

            txtDataInicio.Text = objRow[DataObjectsTd.LimitsTd._PRLI_DATESTART.Name].ToString();
            txtDataFinal.Text = objRow[DataObjectsTd.LimitsTd._PRLI_DATEEND.Name].ToString();
            txtQtdAutorizada.Text = objRow[DataObjectsTd.LimitsTd._PRLI_AUTHORIZEDQTY.Name].ToString();
            // Selects the stored local and disables the list, so the local of an existing limit
            // cannot be changed from this form.
            ddlLocal.Items.FindByValue(objRow[PreregistrationLocalTd._PRL_ID.Name].ToString()).Selected = true;
            ddlLocal.Disabled = true;
        }
    }
   private void SaveLimit()
    {
        try
        {
            OperationResult objResult = new OperationResult();

            DataFieldCollection objFields = new DataFieldCollection();
            // DateTime.Parse and Int32.Parse throw on empty or malformed text in the current
            // culture. The catch below then alerts the message and nothing is saved.
            objFields.Add(DataObjectsTd.LimitsTd._PRLI_DATESTART, DateTime.Parse(this.txtDataInicio.Text));
            objFields.Add(DataObjectsTd.LimitsTd._PRLI_DATEEND, DateTime.Parse(this.txtDataFinal.Text));
            objFields.Add(DataObjectsTd.LimitsTd._PRLI_AUTHORIZEDQTY, Int32.Parse(this.txtQtdAutorizada.Text));
            objFields.Add(DataObjectsTd.LimitsTd._PRLI_REGDATE, DateTime.Now);
            objFields.Add(DataObjectsTd.LimitsTd._PRLI_REGUSER, this.SessionUser.Name);
            // The id field is added only for an existing record; a new record reaches the data
            // layer without PRLI_ID.
            if (gPrliID != 0)
            {
                objFields.Add(DataObjectsTd.LimitsTd._PRLI_ID, gPrliID);
            }
            objFields.Add(DataObjectsTd.LimitsTd._CITXPRL_ID, gCitxPrl_id);
            objFields.Add(PreregistrationLocalTd._PRL_ID, ddlLocal.Value);

            // When VerifyLimit returns false, the alert in the else branch reports an existing
            // period for these dates, and neither insert nor update runs.
            if (DataObjects.Limits.VerifyLimit(LocalInstance.ConnectionInfo, objFields))
            {
                if (gPrliID == 0)
                {
                    objResult = DataObjects.Limits.InsertLimit(LocalInstance.ConnectionInfo, objFields);
                }
                else
                {
                    objResult = DataObjects.Limits.UpdateLimit(LocalInstance.ConnectionInfo, objFields);
                }
                // An invalid save result produces no alert.
                if (objResult.IsValid)
                {
                    MasterPage.JavaScriptAlert("Periodo salvo com sucesso");
                }
            }
            else
            {
                MasterPage.JavaScriptAlert("Já existe um Período para as datas cadastradas");
            }
        }
        catch (Exception ex)
        {
            MasterPage.JavaScriptAlert(ex.Message);
        }
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
        Interface_LoadPage();
    }
    protected void btnSalvar_Click(object sender, EventArgs e)
    {
        this.SaveLimit();
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // The list page address is built from the master page's base URL.
        String NewPath = MasterPage.BaseURL + "Seltefen/Admin/WSCH/ListLimits.aspx";
        Response.Redirect(NewPath);
    }
}
