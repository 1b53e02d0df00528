/*
 * Lists a user's delivery protocol: when the UsrId request value is present, rptProtocol is bound
 * to the ReturnObject of UserDo.DeliveryProtocolStudent on every request, and with a missing or
 * empty UsrId the repeater is left unbound.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjects;

public partial class Seltefen_Admin_CardGenerate_DeliveryProtocolStudent : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e) {
            string usrId = this.Request["UsrId"];

            if (!string.IsNullOrEmpty(usrId))
            {
                rptProtocol.DataSource = UserDo.DeliveryProtocolStudent(LocalInstance.ConnectionInfo, usrId).ReturnObject;
                rptProtocol.DataBind();
            }
        }
}
