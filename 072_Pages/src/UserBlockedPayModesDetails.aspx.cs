/*
 * Code-behind for a read-only, paged grid of one user's blocked payment modes. The user id and
 * name come from the query string, and the page size comes from the validated instance settings.
 * The first request shows page 1, paging callbacks reload the page held by the paging control, and
 * the back button returns to the list page.
 */
#region

using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

#endregion

public partial class UserBlockedPayModesDetails : BaseSeltefenPage, IPaging
{
    /// <summary>
    /// Set from the query string on every request, postbacks included, so paging callbacks still
    /// filter by the same user.
    /// </summary>
    private int gUsrId;    

    private void Interface_LoadUserBlockedPayModesDetails()
    {
        Interface_LoadUserBlockedPayModesDetails(1);
    }

    private void Interface_LoadUserBlockedPayModesDetails(int pPage)
    {
        var ret = new OperationResult();
        var filters = new DataFieldCollection();

        if (!string.IsNullOrEmpty(gUsrId.ToString()))
        {
            filters.Add(TableDefinitions.UserBlockedPayModesTd._USR_ID, gUsrId);
        }

        // The page size comes from the instance settings, unlike the fixed size of 10 on the list
        // page.
        ret = UserBlockedPayModes.List(LocalInstance.ConnectionInfo, filters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

        if (ret.IsValid)
        {
            var data = ((Data)ret.ReturnObject);
            grdUserBlockedPayModesDetails.DataSource = data.dataTable;
            grdUserBlockedPayModesDetails.DataBind();
            Wuc_Paginacao1.Paging(data.paging);

            // The paging control stays hidden when the user has no rows.
            Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;
        }
        else
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ret.GetErrorMessages());
        }
    }

    /* --- INTERFACE --- */
    private void Interface_LoadPage()
    {
        try
        {
            HasMaskedInput = true;
            HasGrid = true;
            LoadHeader();

            // Convert.ToInt32 turns a missing USR_ID value into 0.
            gUsrId = Convert.ToInt32(Request.QueryString["USR_ID"]);

            if (!Page.IsPostBack)
            {
                Wuc_Paginacao1.Visible = false;

                // The user name is HTML-encoded before it is written into the Literal, because it
                // comes straight from the query string.
                litUserName.Text = Server.HtmlEncode(Request.QueryString["USR_NAME"].ToString());

                Interface_LoadUserBlockedPayModesDetails();
            }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
        }
    }
    /* --- INTERFACE --- */

    /* --- EVENTOS GERAIS --- */
    protected void Page_Load(object sender, EventArgs e)
    {
        Interface_LoadPage();
    }

    protected void btnBack_OnClick(object sender, EventArgs e)
    {
        var url = ((BaseMaster)MasterPage).BaseURL;
        var page = url + "Seltefen/Admin/UserBlockedPayModes/UserBlockedPayModesList.aspx";

        Response.Redirect(page);
    }
    /* --- EVENTOS GERAIS --- */

    public void PopulateSource(Data.Paging paging)
    {
        Interface_LoadUserBlockedPayModesDetails(Wuc_Paginacao1.atualpage);
    }
}
