/*
 * One accuracy entry of a card design, read from a "name" attribute and four child elements. Every
 * value stays a string, so percent and min text is not parsed or range-checked during
 * deserialization.
 */
using System.Xml;
using System.Xml.Serialization;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize
{
    [System.Serializable]
    public class FingerAccuracy
    {
        [XmlAttribute("name")]
        public string Description;
        [XmlElement("fpamid")]
        public string FpamId;
        [XmlElement("percent")]
        public string Percent;
        [XmlElement("min")]
        public string Min;
        [XmlElement("fpadid")]
        public string FpadId;

        public FingerAccuracy() { }

        /// <summary>
        /// Parameter order is not field order. For example, ("Thumb", "80", "40", "7", "3") sets
        /// Percent=80, Min=40, FpamId=7 and FpadId=3.
        /// </summary>
        public FingerAccuracy(string pDescription, string pPercent, string pMin, string pFpamId, string pFpadId)
        {
            Description = pDescription;
            FpamId = pFpamId;
            Percent = pPercent;
            Min = pMin;
            FpadId = pFpadId;
        }
    }
}
