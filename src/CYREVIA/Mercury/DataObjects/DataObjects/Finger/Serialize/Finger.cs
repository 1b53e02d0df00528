/*
 * Root of the fingerprint settings XML: a <finger> element holding any number of <carddesign>
 * elements directly, with no wrapper element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize
{
    [System.Serializable]
    [XmlRoot("finger")]
    public class Finger
    {
        [XmlElement("carddesign")]
        public List<CardDesign> CardDesign;

        /// <summary>
        /// Starts with an empty list so deserializing an empty &lt;finger/&gt; gives a usable,
        /// non-null collection.
        /// </summary>
        public Finger()
        {
            CardDesign = new List<CardDesign>();
        }

        public Finger(List<CardDesign> pListCardDesign)
        {
            CardDesign = pListCardDesign;
        }
    }

}
