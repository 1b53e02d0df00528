/*
 * HTTP module that catches unhandled request errors. It stores the innermost exception in
 * HttpContext.Items under "Error", clears the error, and transfers the request to the page named
 * by the "URLError" app setting.
 */
using System;
using System.Web;
using System.Web.SessionState;
using CYREVIA.Mercury.Library.Base;
using Object = System.Object;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class Global : IHttpModule, IRequiresSessionState
    {
        void IHttpModule.Init(HttpApplication pContext)
        {
            // Subscribes to the application's Error event, so the handler runs for each unhandled
            // exception.
            pContext.Error += new EventHandler(this.Application_Error);
        }

        private void Application_Error(Object pSource, EventArgs e)
        {
            HttpApplication vContext = (HttpApplication)pSource;
            HttpContext vHttpContext = vContext.Context;
            // GetBaseException unwraps wrapper exceptions, so the innermost cause is stored.
            Exception vUnhandledHttpException = vHttpContext.Server.GetLastError().GetBaseException();
            // A missing "URLError" setting makes this throw inside the error handler.
            string vURLError = System.Configuration.ConfigurationManager.AppSettings["URLError"].ToString();
            vHttpContext.Items.Add("Error", vUnhandledHttpException);
            // The error is cleared before the transfer, and passing true keeps the form and query
            // string on the error page.
            vHttpContext.Server.ClearError();
            vHttpContext.Server.Transfer(vURLError, true);
        }

        void IHttpModule.Dispose()
        {
        }

    }
}
