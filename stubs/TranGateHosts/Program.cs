// Stand-in for the servers TranGate calls over HTTP, none of which runs here: the banks'
// online slip registration (Bradesco, Itaú, Caruana, Santander, Sicoob; Banks.cs) and the municipal
// NFS-e service (Nfse.cs). It reads the settings TranGate reads (Config/BanksResource.xml beside the
// exe, or the file given as argument), listens with HttpListener on every host and port they name
// (127.0.0.1) and answers each address as the service whose setting names it. Slips and notes are
// kept in memory while it runs. Run: mono TranGateHosts.exe [BanksResource.xml]; it stops on Ctrl+C.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml.Linq;

namespace TranGateHosts
{
    /// <summary>Answers one request (its body already read).</summary>
    public delegate Reply Handler(HttpListenerRequest pRequest, string pBody);

    /// <summary>Status, content type and body of an answer.</summary>
    public class Reply
    {
        public readonly int Status;
        public readonly string ContentType;
        public readonly string Body;

        public Reply(int pStatus, string pContentType, string pBody)
        {
            Status = pStatus;
            ContentType = pContentType;
            Body = pBody;
        }
    }

    public static class Program
    {
        /// <summary>The settings by key (settingsTrangate's setting elements).</summary>
        private static Dictionary<string, string> gSettings = new Dictionary<string, string>();

        /// <summary>The service behind each address setting.</summary>
        private static readonly Dictionary<string, Handler> gServices = new Dictionary<string, Handler>
        {
            { "BANKBILLET_BRADESCO__BILLETONLINEREGLINK", Banks.Bradesco },
            { "BANKBILLET_CARUANA__BILLETONLINEREGLINK", Banks.Caruana },
            { "BANKBILLET_ITAU__TOKEN_BILLETONLINEREG", Banks.ItauToken },
            { "BANKBILLET_ITAU__BILLETONLINEREGLINK", Banks.ItauRegister },
            { "BANKBILLET_SANTANDER__TICKETLINK", Banks.SantanderTicket },
            { "BANKBILLET_SANTANDER__BILLETONLINEREGLINK", Banks.SantanderTitle },
            { "BANKBILLET__SICOOB__TOKEN_BILLETONLINEREG", Banks.SicoobToken },
            { "BANKBILLET__SICOOB__BILLETONLINEREGURL", Banks.SicoobRegister },
            { "NFE_EMISSIONLINK", Nfse.Emission },
            { "NFE_XMLLINK", Nfse.Xml },
        };

        public static int Main(string[] args)
        {
            HttpListener lListener = Start(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "BanksResource.xml"));
            Console.WriteLine("TranGateHosts listening on " + string.Join(" ", lListener.Prefixes));
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>
        /// Reads the settings file, starts listening on the hosts and ports of its addresses and serves
        /// them on a background thread until the listener is closed.
        /// </summary>
        public static HttpListener Start(string pSettingsFile)
        {
            gSettings = XDocument.Load(pSettingsFile).Descendants("setting")
                                 .GroupBy(s => (string)s.Attribute("key"))
                                 .ToDictionary(g => g.Key, g => (string)g.First().Attribute("value"));

            Dictionary<string, Handler> lRoutes = new Dictionary<string, Handler>(StringComparer.OrdinalIgnoreCase);
            HttpListener lListener = new HttpListener();
            foreach (KeyValuePair<string, Handler> lService in gServices)
            {
                if (string.IsNullOrEmpty(Setting(lService.Key)))
                    continue;
                Uri lAddress = new Uri(Setting(lService.Key));
                lRoutes[lAddress.AbsolutePath] = lService.Value;
                string lPrefix = lAddress.GetLeftPart(UriPartial.Authority) + "/";
                if (!lListener.Prefixes.Contains(lPrefix))
                    lListener.Prefixes.Add(lPrefix);
            }
            lListener.Start();

            new Thread(() => Serve(lListener, lRoutes)) { IsBackground = true }.Start();
            return lListener;
        }

        private static void Serve(HttpListener pListener, Dictionary<string, Handler> pRoutes)
        {
            while (pListener.IsListening)
            {
                HttpListenerContext lContext;
                try
                {
                    lContext = pListener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                Reply lReply;
                try
                {
                    string lBody;
                    using (StreamReader lReader = new StreamReader(lContext.Request.InputStream, Encoding.UTF8))
                        lBody = lReader.ReadToEnd();
                    Handler lHandler;
                    lReply = pRoutes.TryGetValue(lContext.Request.Url.AbsolutePath, out lHandler)
                        ? lHandler(lContext.Request, lBody)
                        : new Reply(404, "text/plain", "Endereço desconhecido: " + lContext.Request.Url.AbsolutePath);
                }
                catch (Exception lException)
                {
                    lReply = new Reply(500, "text/plain", lException.Message);
                }

                Console.WriteLine(lContext.Request.HttpMethod + " " + lContext.Request.Url.AbsolutePath + " " + lReply.Status);
                byte[] lBytes = Encoding.UTF8.GetBytes(lReply.Body);
                lContext.Response.StatusCode = lReply.Status;
                lContext.Response.ContentType = lReply.ContentType;
                lContext.Response.ContentLength64 = lBytes.Length;
                lContext.Response.OutputStream.Write(lBytes, 0, lBytes.Length);
                lContext.Response.Close();
            }
        }

        /// <summary>The setting's value, empty when absent.</summary>
        public static string Setting(string pKey)
        {
            string lValue;
            return gSettings.TryGetValue(pKey, out lValue) ? lValue ?? string.Empty : string.Empty;
        }

        /// <summary>
        /// The fields of a form body. Not through System.Web's HttpUtility.ParseQueryString: under Mono
        /// that puts the web configuration in place of the process's own (its AppSettings are gone
        /// after it), and the Library tests run this server inside their own process.
        /// </summary>
        public static NameValueCollection Form(string pBody)
        {
            NameValueCollection lForm = new NameValueCollection();
            foreach (string lField in pBody.Split('&'))
            {
                int lEquals = lField.IndexOf('=');
                if (lEquals > 0)
                    lForm.Add(WebUtility.UrlDecode(lField.Substring(0, lEquals)), WebUtility.UrlDecode(lField.Substring(lEquals + 1)));
            }
            return lForm;
        }

        /// <summary>"user:password" of the request's Basic authorization, empty without one.</summary>
        public static string BasicCredentials(HttpListenerRequest pRequest)
        {
            string lHeader = pRequest.Headers["Authorization"] ?? string.Empty;
            if (!lHeader.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return string.Empty;
            return Encoding.UTF8.GetString(Convert.FromBase64String(lHeader.Substring(6).Trim()));
        }

        public static Reply Json(int pStatus, object pValue)
        {
            return new Reply(pStatus, "application/json; charset=utf-8", new JavaScriptSerializer().Serialize(pValue));
        }

        public static Reply Xml(XElement pValue)
        {
            return new Reply(200, "text/xml; charset=utf-8", pValue.ToString(SaveOptions.DisableFormatting));
        }

        public static Reply Text(int pStatus, string pValue)
        {
            return new Reply(pStatus, "text/plain; charset=utf-8", pValue);
        }

        /// <summary>A JSON object as a dictionary (arrays as object[]).</summary>
        public static Dictionary<string, object> JsonObject(string pJson)
        {
            return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(pJson);
        }

        /// <summary>The member as text, empty when absent or null.</summary>
        public static string Member(Dictionary<string, object> pObject, string pName)
        {
            object lValue;
            return pObject != null && pObject.TryGetValue(pName, out lValue) && lValue != null ? Convert.ToString(lValue, System.Globalization.CultureInfo.InvariantCulture) : string.Empty;
        }
    }
}
