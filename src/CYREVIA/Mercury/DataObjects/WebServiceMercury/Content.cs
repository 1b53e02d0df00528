/*
 * XML-serializable result block: a return element with an id attribute and two child elements,
 * description and authticket, each carrying one value in an attribute.
 */
using System;
using System.Xml.Serialization;

namespace CYREVIA.Mercury.DataObjects.WebServiceMercury
{
    [Serializable()]
    [XmlRoot("return")]
    public class Return
    {
        [XmlAttribute("id")]
        public string Id;
        
        [XmlElement("description")]
        public ReturnDescription Description;
        
        [XmlElement("authticket")]
        public ReturnAuthticket Authticket;

        /// <summary>
        /// Both children are created up front, so a fresh Return serializes with empty description
        /// and authticket elements instead of omitting them, and callers can set their attributes
        /// without null checks.
        /// </summary>
        public Return()
        {
            this.Description = new ReturnDescription();
            this.Authticket  = new ReturnAuthticket();
        }
    }

    [Serializable()]
    [XmlRoot("authticket")]
    public class ReturnAuthticket
    {
        [XmlAttribute("ticket")]
        public string Ticket;
    }

    [Serializable()]
    [XmlRoot("description")]
    public class ReturnDescription
    {
        [XmlAttribute("descriptionvalue")]
        public string DescriptionValue;
    }
}
