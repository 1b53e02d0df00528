/*
 * Deserializes a <fingerQualityMapping> document into a list of status-to-accuracy pairs, one per
 * repeated <mapping> element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize
{
    /// <summary>
    /// Shares the root name with the container; that root only applies when one pair is serialized
    /// alone. Non-integer status or accuracy text makes deserialization fail.
    /// </summary>
    [System.Serializable]
    [XmlRoot("fingerQualityMapping")]
    public class FingerQualityMappingMapping
    {
        [XmlElement("status")]
        public int Status;
        [XmlElement("accuracy")]
        public int Accuracy;
    }

    [System.Serializable]
    [XmlRoot("fingerQualityMapping")]
    public class FingerQualityMapping
    {
        [XmlElement("mapping")]
        public List<FingerQualityMappingMapping> Mappings;
    }
}
