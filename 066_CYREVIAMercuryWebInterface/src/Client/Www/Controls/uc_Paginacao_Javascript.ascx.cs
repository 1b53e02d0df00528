/*
 * Wires four pager links to client-side script functions so paging runs in the browser, and
 * returning false from each onclick cancels the link's own navigation.
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace CYREVIA.Mercury.WebInterface.Client.Www.Controls
{
    public partial class uc_Paginacao_Javascript : System.Web.UI.UserControl
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // Attributes are added on every load, postbacks included, so the handlers are present
            // whenever the links render.
            lnkProxima.Attributes.Add("onclick", "javascript:NextPage();return false;");
            lnkAnterior.Attributes.Add("onclick", "javascript:PreviousPage();return false;");
            lnkPrimeira.Attributes.Add("onclick", "javascript:FirstPage();return false;");
            lnkUltima.Attributes.Add("onclick", "javascript:LastPage();return false;");
        }
    }
}
