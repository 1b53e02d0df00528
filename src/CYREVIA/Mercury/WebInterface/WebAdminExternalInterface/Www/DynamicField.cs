/*
 * A serializable code-and-description pair that XmlSerializer writes and reads as a dynamicField
 * element with code and desc attributes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    [Serializable]
    [XmlRoot("dynamicField")]
    public class DynamicField
    {
        private string _code;
        private string _desc;

        [XmlAttribute("code")]
        public string Code { get => _code; set => _code = value; }

        [XmlAttribute("desc")]
        public string Desc { get => _desc; set => _desc = value; }
    }
}
