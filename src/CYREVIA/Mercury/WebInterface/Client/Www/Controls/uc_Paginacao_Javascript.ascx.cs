/*
 * Wires the four paging links to client-side script: each onclick runs the matching function
 * (NextPage, PreviousPage, FirstPage, LastPage) and returns false, which cancels the link's own
 * postback, so paging stays in the browser.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.Client.Www.Controls
{
    public partial class uc_Paginacao_Javascript : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            lnkProxima.Attributes.Add("onclick", "javascript:NextPage();return false;");
            lnkAnterior.Attributes.Add("onclick", "javascript:PreviousPage();return false;");
            lnkPrimeira.Attributes.Add("onclick", "javascript:FirstPage();return false;");
            lnkUltima.Attributes.Add("onclick", "javascript:LastPage();return false;");
        }
    }
}
