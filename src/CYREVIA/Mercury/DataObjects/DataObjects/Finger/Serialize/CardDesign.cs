/*
 * XML shape of one card design: a "value" attribute plus repeated "fingeraccuracy" child elements
 * with no wrapper element around them.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize
{
    [System.Serializable]
    public class CardDesign
    {
        [XmlAttribute("value")]
        public string value;
        [XmlElement("fingeraccuracy")]
        public List<FingerAccuracy> FingerAccuracy;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor, and the empty list means a design
        /// with no accuracy elements still has a non-null collection.
        /// </summary>
        public CardDesign()
        {
            FingerAccuracy = new List<FingerAccuracy>();
        }

        /// <summary>
        /// Stores the caller's list reference as is, so later changes to that list show up here.
        /// </summary>
        public CardDesign(List<FingerAccuracy> pFingerAccuracy)
        {
            FingerAccuracy = pFingerAccuracy;
        }
    }
}
