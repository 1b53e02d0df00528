// Stand-in for the web-reference proxy "gReportRequest.ReportRequest" of the MRC report service:
// a SOAP 1.1 client (document/literal, namespace http://tempuri.org/) of the service found at Url.
// Only the operations the report pages call; each sends its arguments and returns the service's answer.
using System.Data;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace gReportRequest
{
    /// <summary>
    /// Unlike a proxy generated from the service description, whose constructor sets Url, this
    /// class sets no Url, so a caller has to set it before calling an operation.
    /// </summary>
    [WebServiceBinding(Name = "ReportRequestSoap", Namespace = "http://tempuri.org/")]
    public class ReportRequest : SoapHttpClientProtocol
    {
        private const string _Namespace = "http://tempuri.org/";

        [SoapDocumentMethod(_Namespace + "GetReportDemandListQty", RequestNamespace = _Namespace, ResponseNamespace = _Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable GetReportDemandListQty(int pRCReportDemandID, decimal pRCExternalSystemID, decimal pExternalUserID, int pNumberMaxRec)
        {
            object[] lResults = this.Invoke("GetReportDemandListQty", new object[] { pRCReportDemandID, pRCExternalSystemID, pExternalUserID, pNumberMaxRec });
            return (DataTable)lResults[0];
        }

        [SoapDocumentMethod(_Namespace + "GetReportErrors", RequestNamespace = _Namespace, ResponseNamespace = _Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable GetReportErrors(int pRCReportDemandID)
        {
            object[] lResults = this.Invoke("GetReportErrors", new object[] { pRCReportDemandID });
            return (DataTable)lResults[0];
        }

        [SoapDocumentMethod(_Namespace + "GetHeaterInfo", RequestNamespace = _Namespace, ResponseNamespace = _Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetHeaterInfo(int pRCReportDemandID)
        {
            object[] lResults = this.Invoke("GetHeaterInfo", new object[] { pRCReportDemandID });
            return (string)lResults[0];
        }

        [SoapDocumentMethod(_Namespace + "GetEmailsDest", RequestNamespace = _Namespace, ResponseNamespace = _Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetEmailsDest(int pRCReportDemandID)
        {
            object[] lResults = this.Invoke("GetEmailsDest", new object[] { pRCReportDemandID });
            return (string)lResults[0];
        }
    }
}
