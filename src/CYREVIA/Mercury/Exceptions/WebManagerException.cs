/*
 * Carries a message, an inner exception and an optional detailed description, and can send the
 * user to an error page. Both handling methods do nothing when the inner exception's exact type is
 * ThreadAbortException. Otherwise, if redirection is requested, they store the message and the
 * exception itself in session and redirect to an error page under the application path. The two
 * methods differ only in the target page. Both need a current HTTP context with session state.
 */
using System;
using System.Threading;

namespace CYREVIA.Mercury.Exceptions
{
    public class WebManagerException : System.Exception
    {
        /// <summary>
        /// Set only by the three-argument constructor and null otherwise.
        /// </summary>
        private string _descricaoDetalhada;
        public string DescricaoDetalhada
        {
            get { return _descricaoDetalhada; }
        }
        public WebManagerException(string Message, Exception inner)
            : base(Message, inner)
        { }

        public WebManagerException(string Message, Exception inner, string sDescricaoDetalhada)
            : base(Message, inner)
        {
            _descricaoDetalhada = sDescricaoDetalhada;
        }

        public void TratarExcecao(bool bRedirecionar)
        {
            bool bIgnorarLog = true;
            if (InnerException != null)
            {
                // This is an exact type match, so a subclass of ThreadAbortException does not
                // count, and a null inner exception leaves the flag true.
                if (InnerException.GetType() == typeof(ThreadAbortException))
                    bIgnorarLog = false;
            }
            else
                bIgnorarLog = true;


            if (bIgnorarLog == true)
            {
                if (bRedirecionar == true)
                {
                    System.Web.HttpContext context = System.Web.HttpContext.Current;
                    // Fixed keys let a later request read the failure back, and each call
                    // overwrites the previous values.
                    context.Session["ExceptionMessage"] = Message;
                    context.Session["Exception"] = this;

                    // false keeps Redirect from ending the response with a ThreadAbortException,
                    // so the caller keeps running. Root "/" gives "/Seltefen/Erro/Erro.aspx"; "/app"
                    // gives "/app/Seltefen/Erro/Erro.aspx".
                    context.Response.Redirect(context.Request.ApplicationPath + (context.Request.ApplicationPath.EndsWith("/") ? "" : "/") + "Seltefen/Erro/Erro.aspx", false);
                }
            }
        }

        public void TratarExcecaoLogin(bool bRedirecionar)
        {
            bool bIgnorarLog = true;
            if (InnerException != null)
            {
                if (InnerException.GetType() == typeof(ThreadAbortException))
                    bIgnorarLog = false;
            }
            else
                bIgnorarLog = true;


            if (bIgnorarLog == true)
            {
                if (bRedirecionar == true)
                {
                    System.Web.HttpContext context = System.Web.HttpContext.Current;
                    context.Session["ExceptionMessage"] = Message;
                    context.Session["Exception"] = this;

                    // A root "/" gives "/Erro.aspx", and "/app" gives "/app/Erro.aspx".
                    context.Response.Redirect(context.Request.ApplicationPath + (context.Request.ApplicationPath.EndsWith("/") ? "" : "/") + "Erro.aspx", false);
                }
            }
        }
    }
}
