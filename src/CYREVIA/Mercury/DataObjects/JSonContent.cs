/*
 * Holds a request or reply envelope: string fields for request type, group, an id, a return code
 * and message, and date-time text, plus a payload of any type. XmlSerializer attributes map each
 * field to a fixed element name under the root jsoncontent.
 */
using System;
using System.Xml;
using System.Web;
using System.Xml.Serialization; // serializable


namespace CYREVIA.Mercury.DataObjects
{
    [Serializable()]
    [XmlRoot("jsoncontent")]
    public class JSONContent
    {
        private string _requesttype;
        private string _requestgroup;
        private string _OIPM;
        private string _returnid;
        private string _returnmsg;
        private string _datetime;
        private object _content;

        [XmlElement("requesttype")]
        public string RequestType { get => _requesttype; set => _requesttype = value; }
        [XmlElement("requestgroup")]
        public string RequestGroup { get => _requestgroup; set => _requestgroup = value; }
        [XmlElement("OIPM_ID")]
        public string OIPM_ID { get => _OIPM; set => _OIPM = value; }
        [XmlElement("returnid")]
        public string ReturnId { get => _returnid; set => _returnid = value; }
        [XmlElement("returnmsg")]
        public string ReturnMsg { get => _returnmsg; set => _returnmsg = value; }
        /// <summary>
        /// Kept as plain text, so no date format is checked here.
        /// </summary>
        [XmlElement("datetime")]
        public string DateTime { get => _datetime; set => _datetime = value; }
        /// <summary>
        /// Typed as object, so any payload fits; its XML form depends on its runtime type.
        /// </summary>
        [XmlElement("content")]
        public object Content { get => _content; set => _content = value; }

    }
}
