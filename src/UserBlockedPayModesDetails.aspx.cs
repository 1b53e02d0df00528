/*
 * Shows, read-only, the payment-mode blocks of one user. The user id and name come from the query
 * string. Records are listed in pages of the configured size, and the pager calls back through
 * IPaging to load another page. Back returns to the list page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

public partial class UserBlockedPayModesDetails : BaseSeltefenPage, IPaging
{
    #region Private Members
    /// <summary>
    /// This is parsed from the USR_ID query value on every request, postbacks included, so later
    /// pager calls still filter by the same user.
    /// </summary>
    private int gUsrId;
    #endregion

    #region Page

    #region Page_Load
    /// <summary>
    /// Page_Load event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        Interface_LoadPage();
    }
    #endregion

    #endregion

    #region Private Methods

    #region Interface_LoadUserBlockedPayModesDetails
    private void Interface_LoadUserBlockedPayModesDetails()
    {
        Interface_LoadUserBlockedPayModesDetails(1);
    }
    private void Interface_LoadUserBlockedPayModesDetails(int pPage)
    {
        OperationResult vOperationResult = new OperationResult();
        DataFieldCollection vFieldsCollection = new DataFieldCollection();
        Data data;

        // The text of an int is never empty, so the user filter is always added. A missing USR_ID
        // becomes 0, because Convert.ToInt32(null) returns 0.
        if (!string.IsNullOrEmpty(gUsrId.ToString())) vFieldsCollection.Add(TableDefinitions.UserBlockedPayModesTd._USR_ID, gUsrId);

        // Unlike the list page, no status filter is added here, and the page size comes from the
        // validated settings.
        vOperationResult = UserBlockedPayModes.List(LocalInstance.ConnectionInfo, vFieldsCollection, pPage,Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
        
        if (vOperationResult.IsValid)
        {
            data = (Data)vOperationResult.ReturnObject;

            grdUserBlockedPayModesDetails.DataSource = data.dataTable;
            grdUserBlockedPayModesDetails.DataBind();

            Wuc_Paginacao1.Paging(data.paging);
            Wuc_Paginacao1.Visible = (data.dataTable.Rows.Count > 0);
        }
        else
        {
            MasterPage.JavaScriptAlert(vOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Information);
        }        
        

    }
    #endregion

    #region Interface_LoadPage
    private void Interface_LoadPage()
    {
        try
        {                        
            //init page
            HasMaskedInput = true;
            HasGrid = true;
            LoadHeader();

            gUsrId = Convert.ToInt32(Request.QueryString["USR_ID"]);

            if (!Page.IsPostBack)
            {
                Wuc_Paginacao1.Visible = false;
                // The name comes from the query string, so it is HTML-encoded before going into
                // the literal. A missing USR_NAME throws at ToString, and the catch below turns
                // that into an alert with the grid left unloaded.
                litUserName.Text = HttpUtility.HtmlEncode(Request.QueryString["USR_NAME"].ToString());
                Interface_LoadUserBlockedPayModesDetails();
            }
        }
        catch (Exception ex)
        {
            MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Information);
        }
    }
    #endregion

    #endregion

    #region Page Events

    #region btnBack_OnClick
    protected void btnBack_OnClick(object sender, EventArgs e)
    {
        string Url = MasterPage.BaseURL + "Seltefen/Admin/UserBlockedPayModes/UserBlockedPayModesList.aspx";
        Response.Redirect(Url);
    }
    #endregion

    #region IPaging Membros
    /// <summary>
    /// The paging argument is ignored, and the page number is read from Wuc_Paginacao1.atualpage.
    /// </summary>
    public void PopulateSource(Data.Paging paging)
    {
        Interface_LoadUserBlockedPayModesDetails(Wuc_Paginacao1.atualpage);
    }
    #endregion           



    #endregion
}
