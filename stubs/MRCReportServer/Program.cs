// Stand-in for the MRC report service, the server whose SOAP proxy is stubs/MRCReportService
// (gReportRequest.ReportRequest, SOAP 1.1 document/literal, namespace http://tempuri.org/): a console
// program listening with HttpListener on the address of the site's MRCWebService setting (127.0.0.1).
// It answers the operations the report pages call from the report demands queued in the database,
// where RCReportTDemandDo puts them (RCREPORTDEMAND), and from the errors the service logged for
// them (RCREPORTDEMANDERRORS, db/921_reports.sql). It makes no report files: the report engine of the
// service is not in the sources, so a demand stays as it was queued.
// Run from the checkout root: mono stubs/MRCReportServer/bin/Debug/MRCReportServer.exe [site/Web.config]
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace MRCReportServer
{
    public static class Program
    {
        private const string _Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string _Namespace = "http://tempuri.org/";

        // The demands of one user (SYSTEMUSERID, the external user id; -1 all) or one demand (-1 all), newest first.
        private const string _qDemands = @"SELECT RCREPORTDEMANDID, RCREPORTID, CREATED, DTSCHEDULESTART, RCREPORTDEMANDSTATUSID,
                                                  RCFILENAME, RCFILENAME AS DOWNLOAD_LINK
                                             FROM RCREPORTDEMAND
                                            WHERE (>>RCREPORTDEMANDID = -1 OR RCREPORTDEMANDID = >>RCREPORTDEMANDID)
                                              AND (>>SYSTEMUSERID = -1 OR SYSTEMUSERID = >>SYSTEMUSERID)
                                            ORDER BY CREATED DESC, RCREPORTDEMANDID DESC";
        private const string _qErrors = @"SELECT CREATED, DESCRIPTION FROM RCREPORTDEMANDERRORS
                                           WHERE RCREPORTDEMANDID = >>RCREPORTDEMANDID ORDER BY CREATED, RCREPORTDEMANDERRORID";
        private const string _qDemand = "SELECT RCHEADERINFO, RCEMAILSDEST FROM RCREPORTDEMAND WHERE RCREPORTDEMANDID = >>RCREPORTDEMANDID";

        private static DataBase gDataBase;

        public static void Main(string[] args)
        {
            string lConfig = args.Length > 0 ? args[0] : "site/Web.config";
            Uri lUrl = new Uri(XDocument.Load(lConfig).Descendants("add")
                .First(a => (string)a.Attribute("key") == "MRCWebService").Attribute("value").Value);
            gDataBase = new DataBase(DataBaseType.Oracle,
                ConfigurationCache.Fetch(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataAccess.config")).ConnectionString);

            HttpListener lListener = new HttpListener();
            lListener.Prefixes.Add(lUrl.GetLeftPart(UriPartial.Authority) + "/");
            lListener.Start();
            Console.WriteLine("MRC report service listening at " + lUrl);
            while (true)
            {
                HttpListenerContext lContext = lListener.GetContext();
                try
                {
                    if (lContext.Request.HttpMethod != "POST" || lContext.Request.Url.AbsolutePath != lUrl.AbsolutePath)
                        lContext.Response.StatusCode = 404;
                    else
                        Answer(lContext);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    Reply(lContext, 500, w =>
                    {
                        w.WriteStartElement("soap", "Fault", _Soap);
                        w.WriteElementString("faultcode", "soap:Server");
                        w.WriteElementString("faultstring", ex.Message);
                        w.WriteEndElement();
                    });
                }
                lContext.Response.Close();
            }
        }

        private static void Answer(HttpListenerContext pContext)
        {
            XElement lCall = XDocument.Load(pContext.Request.InputStream).Root.Element(XName.Get("Body", _Soap)).Elements().First();
            Func<string, string> lArg = n => (string)lCall.Element(XName.Get(n, _Namespace));
            string lOperation = lCall.Name.LocalName;
            object lResult;
            switch (lOperation)
            {
                case "GetReportDemandListQty":
                    lResult = Demands(Convert.ToDecimal(lArg("pRCReportDemandID")), Convert.ToDecimal(lArg("pExternalUserID")),
                        Convert.ToInt32(lArg("pNumberMaxRec")));
                    break;
                case "GetReportErrors":
                    lResult = Rows(_qErrors, "ReportErrors", Convert.ToDecimal(lArg("pRCReportDemandID")), null);
                    break;
                case "GetHeaterInfo":
                    lResult = Demand(Convert.ToDecimal(lArg("pRCReportDemandID")), RCReportDemandTd._RCHEADERINFO.Name);
                    break;
                case "GetEmailsDest":
                    lResult = Demand(Convert.ToDecimal(lArg("pRCReportDemandID")), RCReportDemandTd._RCEMAILSDEST.Name);
                    break;
                default:
                    throw new InvalidOperationException("Unknown operation: " + lOperation);
            }
            Reply(pContext, 200, w =>
            {
                w.WriteStartElement(lOperation + "Response", _Namespace);
                w.WriteStartElement(lOperation + "Result", _Namespace);
                if (lResult is DataTable)
                    ((IXmlSerializable)lResult).WriteXml(w);
                else
                    w.WriteString((string)lResult);
                w.WriteEndElement();
                w.WriteEndElement();
            });
        }

        /// <summary>The demands the list asks for, at most pNumberMaxRec of them (-1: all).</summary>
        private static DataTable Demands(decimal pRCReportDemandID, decimal pExternalUserID, int pNumberMaxRec)
        {
            DataTable lDemands = Rows(_qDemands, "ReportDemands", pRCReportDemandID, pExternalUserID);
            while (pNumberMaxRec >= 0 && lDemands.Rows.Count > pNumberMaxRec)
                lDemands.Rows.RemoveAt(lDemands.Rows.Count - 1);
            return lDemands;
        }

        private static string Demand(decimal pRCReportDemandID, string pColumn)
        {
            DataTable lDemand = Rows(_qDemand, "ReportDemand", pRCReportDemandID, null);
            return lDemand.Rows.Count == 0 ? string.Empty : lDemand.Rows[0][pColumn].ToString();
        }

        private static DataTable Rows(string pQuery, string pName, decimal pRCReportDemandID, decimal? pSystemUserID)
        {
            DataFieldCollection lFields = new DataFieldCollection();
            lFields.Add(RCReportDemandTd._RCREPORTDEMANDID, pRCReportDemandID);
            if (pSystemUserID.HasValue)
                lFields.Add(RCReportDemandTd._SYSTEMUSERID, pSystemUserID.Value);
            DataTable lTable = Select.TableFrom(pQuery, lFields, gDataBase);
            lTable.TableName = pName;
            return lTable;
        }

        private static void Reply(HttpListenerContext pContext, int pStatus, Action<XmlWriter> pBody)
        {
            pContext.Response.StatusCode = pStatus;
            pContext.Response.ContentType = "text/xml; charset=utf-8";
            using (XmlWriter lWriter = XmlWriter.Create(pContext.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                lWriter.WriteStartElement("soap", "Envelope", _Soap);
                lWriter.WriteStartElement("Body", _Soap);
                pBody(lWriter);
                lWriter.WriteEndElement();
                lWriter.WriteEndElement();
            }
        }
    }
}
