/*
 * Answers a lookup request with plain text. The assembly, namespace, class and method names and a
 * numeric Id come from the query string. They are passed with the local connection info to
 * Reflection.InvokeStringMethod, and the returned string is written as the whole response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.Utility;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LookupEntity : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            String lAssemblyName = Page.Request.QueryString["AssemblyName"].ToString();
            String lNamespace = Page.Request.QueryString["Namespace"].ToString();
            String lLookupClassName = Page.Request.QueryString["EntityLookupClass"].ToString();
            String lLookupMethodName = Page.Request.QueryString["EntityLookupMethod"].ToString();
            // A missing Id converts to 0, and a non-numeric one throws.
            Decimal lLookupId = Convert.ToDecimal(Page.Request.QueryString["Id"]);

            string lResult = CallLookupMethod(lAssemblyName, lNamespace, lLookupClassName, lLookupMethodName, lLookupId);
            Response.Write(lResult);
            // Ending the response here stops the page's own markup from following the lookup text.
            Response.End();
        }

        private String CallLookupMethod(String pAssemblyName, String pNamespace, String pClass, String pMethod, Decimal pId)
        {
            String lAssemblyName = pAssemblyName;
            String lNamespace = pNamespace;
            String lClass = pClass;
            String lMethod = pMethod;
            // The connection info is passed ahead of the id as arguments to the method being
            // called.
            return Reflection.InvokeStringMethod(lAssemblyName, lNamespace, lClass, lMethod, WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, pId);
        }
    }
}
