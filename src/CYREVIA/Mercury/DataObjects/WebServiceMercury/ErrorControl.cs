using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;

namespace CYREVIA.Mercury.DataObjects.WebServiceMercury
{
    /// <summary>
    /// Error answer of the web-service data objects: logs the exception and returns it as a
    /// wsoutput document (WSOutputError) in place of the procedure's XML reply.
    /// </summary>
    public static class ErrorControl
    {
        /// <summary>
        /// Id of the return element of an error answer.
        /// </summary>
        private const string ERROR_RETURN_ID = "-1";

        public static string LogError(Exception pException)
        {
            Trace.TraceError(pException.ToString());

            WSOutputError lOutput = new WSOutputError();
            lOutput.Return.Id = ERROR_RETURN_ID;
            lOutput.Return.Description.DescriptionValue = pException.Message;

            XmlSerializerNamespaces lNamespaces = new XmlSerializerNamespaces();
            lNamespaces.Add(string.Empty, string.Empty);

            using (StringWriter lWriter = new StringWriter())
            {
                new XmlSerializer(typeof(WSOutputError)).Serialize(lWriter, lOutput, lNamespaces);
                return lWriter.ToString();
            }
        }
    }
}
