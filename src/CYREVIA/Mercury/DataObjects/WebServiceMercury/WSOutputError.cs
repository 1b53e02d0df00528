/*
 * Top-level wsoutput envelope holding a return block and content text; the constructor sets both
 * non-null, so each one serializes as an element even before it is filled.
 */
using System;
using System.Xml.Serialization;

namespace CYREVIA.Mercury.DataObjects.WebServiceMercury
{
    [Serializable()]
    [XmlRoot("wsoutput")]
    [SoapType(Namespace = "", TypeName = "")]
    public class WSOutputError
    {
        public WSOutputError()
        {
            Return  = new Return();
            Content = String.Empty;
        }

        [XmlElement("return")]
        public Return Return;
        [XmlElement("content")]
        public String Content;
    }
}
