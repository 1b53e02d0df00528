/*
 * Holds the two string values, retCode and ticket, that XML serialization maps to and from
 * matching child elements.
 */
using System;
using System.Xml.Serialization;

namespace CYREVIA.TranGate.Payment.BankBillet
{
    [Serializable]
    public class GetTicket
    {
        [XmlElement("retCode")]
        public string retCode
        {
            get;
            set;
        }

        [XmlElement("ticket")]

        public string ticket
        {
            get;
            set;
        }
    }
}
