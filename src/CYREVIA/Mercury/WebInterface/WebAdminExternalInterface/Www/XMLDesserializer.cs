using System;
using System.IO;
using System.Xml.Serialization;

using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    /// <summary>
    /// Reads an object of a given type from an XML file.
    /// </summary>
    public static class XMLDesserializer
    {
        /// <summary>
        /// The object of pType read from the XML file pPath (ReturnObject); the exception when the file
        /// cannot be read or does not hold such an object.
        /// </summary>
        public static OperationResult GetData(Type pType, string pPath)
        {
            OperationResult vResult = new OperationResult();
            try
            {
                using (FileStream vStream = File.OpenRead(pPath))
                    vResult.ReturnObject = new XmlSerializer(pType).Deserialize(vStream);
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }
    }
}
