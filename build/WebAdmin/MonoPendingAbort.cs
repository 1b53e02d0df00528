// Mono 6.8 now and then does not raise a ThreadAbortException again at the end of the catch that took
// it (a page's try/catch around Response.Redirect): the request ends with its worker thread still
// AbortRequested, and the next page that thread serves fails in Page.ProcessRequest's
// Thread.ResetAbort ("Unable to reset abort because no abort was requested"). .NET raises the abort
// again at the end of the catch. site/Web.config's httpModules adds this module after the Library's Global:
// when a request ends, it clears an abort left pending on its thread.
using System;
using System.Threading;
using System.Web;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MonoControls
{
    public class PendingAbortModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            context.EndRequest += OnEndRequest;
        }

        private static void OnEndRequest(object sender, EventArgs e)
        {
            if ((Thread.CurrentThread.ThreadState & ThreadState.AbortRequested) != 0)
                Thread.ResetAbort();
        }

        public void Dispose()
        {
        }
    }
}
