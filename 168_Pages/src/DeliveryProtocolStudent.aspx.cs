/*
 * Shows a user's delivery protocol. On each load it reads UsrId from the request and binds
 * rptProtocol to the result of UserDo.DeliveryProtocolStudent; when UsrId is missing or empty, the
 * repeater is left unbound.
 */
using System;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using System.Web.UI;

public partial class Seltefen_Admin_CardGenerate_DeliveryProtocolStudent : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        var UsrId = Request["UsrId"];
        if (!string.IsNullOrEmpty(UsrId))
        {
            rptProtocol.DataSource = UserDo.DeliveryProtocolStudent(LocalInstance.ConnectionInfo, UsrId).ReturnObject;
            rptProtocol.DataBind();
        }

    }
}
