using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    /// <summary>
    /// The file of dynamic fields (AppSettings DynamicFieldsFilePath) the validator display texts may
    /// hold: a dynamicFields root with one dynamicField (code, desc) per field.
    /// </summary>
    [Serializable]
    [XmlRoot("dynamicFields")]
    public class DynamicFields
    {
        private List<DynamicField> _fields = new List<DynamicField>();

        [XmlElement("dynamicField")]
        public List<DynamicField> Fields { get => _fields; set => _fields = value; }
    }
}
