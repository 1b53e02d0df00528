/*
 * Shows the cards tied to one user in a grid. On the first request it reads the user id from the
 * query string, passes it as the only filter to the card lookup and binds the returned data to the
 * grid. Any lookup or parsing failure is reported as a JavaScript error alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebSales;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class CardsxUsersList : BaseSeltefenPage
    {
        #region General Methods
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                HasGrid = true;
                HasMaskedInput = true;
                this.HasJQueryAlert = true;
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    // Without an id in the query string the grid stays unbound and empty.
                    if (Request.QueryString["id"] != null)
                    {
                        // int.Parse throws on a non-numeric or out-of-range id, and the catch
                        // below turns that into an error alert instead of a failed page.
                        int _gUsr_Id = int.Parse(Request.QueryString["id"].ToString());
                        DataFieldCollection filters = new DataFieldCollection();
                        filters.Add(TableDefinitions.UserTd._USR_ID, _gUsr_Id);
                        // The filter carries only the user id, so the lookup is narrowed to that
                        // one user.
                        OperationResult result = CardsxUsersDo.ListCardsbyUsr(LocalInstance.ConnectionInfo, filters);
                        if (result.IsValid)
                        {
                            gdCards.DataSource = result.ReturnObject;
                            gdCards.DataBind();
                        }
                        else
                            MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion
    }
}
