/*
 * Checks that OperationResult, DataFieldCollection and the web-service error text keep their
 * content when written to XML and read back. Also checks that PayGateRequest.Save reports a
 * missing key in its result rather than throwing.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebServiceMercury;
using Xunit;

namespace CYREVIA.Mercury.DataObjects.Tests
{
    /// <summary>Results and field collections as they travel between the data objects and their callers.</summary>
    public class OperationResultTests
    {
        [Fact]
        public void ResultWithExceptionSurvivesXmlSerialization()
        {
            // A new result is valid; setting OperationException is what makes IsValid false, and
            // the deserialized copy must keep that.
            OperationResult result = new OperationResult(RechargeOrderMtTd.TableName, "test");
            Assert.True(result.IsValid);
            // The assertions after deserialization check, one by one, that the message, the inner
            // exception's message and the original exception's type name come through.
            result.OperationException = new SerializableException(new InvalidOperationException("outer", new Exception("inner")));
            Assert.False(result.IsValid);

            XmlSerializer serializer = new XmlSerializer(typeof(OperationResult));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, result);
            OperationResult copy = (OperationResult)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.False(copy.IsValid);
            Assert.Equal("outer", copy.OperationException.Message);
            Assert.Equal("inner", copy.OperationException.InnerException.Message);
            Assert.Equal(typeof(InvalidOperationException).FullName, copy.OperationException.ExceptionType);
        }

        [Fact]
        public void FieldCollectionRoundTripsThroughXml()
        {
            DataFieldCollection values = new DataFieldCollection();
            values.Add(RechargeOrderMtTd._PRV_ID, 12m);
            values.Add(RechargeOrderMtTd._ROM_STATUS, "A");

            StringWriter text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text))
            {
                // As with IXmlSerializable, WriteXml writes only the content, so the test writes
                // the enclosing element itself; MoveToContent then puts the reader on that element
                // before ReadXml.
                writer.WriteStartElement("DataFieldCollection");
                values.WriteXml(writer);
                writer.WriteEndElement();
            }
            DataFieldCollection copy = new DataFieldCollection();
            using (XmlReader reader = XmlReader.Create(new StringReader(text.ToString())))
            {
                reader.MoveToContent();
                copy.ReadXml(reader);
            }

            Assert.Equal(2, copy.Count);
            foreach (DataField key in copy.Keys)
            {
                if (key.Name == "PRV_ID")
                {
                    // Each key read back keeps its DBType as well as its name, and 12 comes back
                    // as a decimal.
                    Assert.Equal(RechargeOrderMtTd._PRV_ID.DBType, key.DBType);
                    Assert.Equal(12m, copy[key]);
                }
                else
                    Assert.Equal("A", copy[key]);
            }
        }

        [Fact]
        public void WebServiceErrorIsAnsweredAsWsOutput()
        {
            XmlDocument answer = new XmlDocument();
            // LogError returns the answer as XML text, so it is loaded into a document before its
            // nodes are queried.
            answer.LoadXml(ErrorControl.LogError(new Exception("boom")));

            Assert.Equal("wsoutput", answer.DocumentElement.Name);
            Assert.Equal("boom", answer.SelectSingleNode("/wsoutput/return/description/@descriptionvalue").Value);
            // An error answer carries -1 as the return id and the exception's message as the
            // description value.
            Assert.Equal("-1", answer.SelectSingleNode("/wsoutput/return/@id").Value);
        }

        [Fact]
        public void PayGateRequestWithoutItsOrderIdIsReportedInTheResult()
        {
            DataFieldCollection values = new DataFieldCollection();
            values.Add(PayGateRequestTd._PGR_PAYGATEORDERID, 555m);

            // Save is given no connection. The missing key must come back as the result's
            // exception, which records the exception by its type name.
            OperationResult result = DataObjects.PayGateRequest.Save(null, values);

            Assert.False(result.IsValid);
            Assert.Equal(typeof(System.Collections.Generic.KeyNotFoundException).FullName, result.OperationException.ExceptionType);
        }
    }
}
