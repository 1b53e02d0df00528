/*
 * A serializable envelope holding a message ID, status, issuer, SAM type and raw body bytes,
 * converted to and from byte arrays with BinaryFormatter. ToArray serializes the whole object, and
 * getFromBytes turns bytes back into an object. During deserialization a nested binder accepts
 * only this wrapper type and byte arrays by type name, and throws for any other name. Both
 * conversions log failures to the Windows event log under the executing assembly's name and return
 * null instead of throwing, so callers must check the result.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace CYREVIA.MessageBroker.SAMCommon.SAM
{
    [Serializable]
    public class MonetelMessageWraper
    {
        private byte _messageID;
        private int _status;
        private ushort _issuer;
        private uint _SAMType;
        private byte[] _body;

        public MonetelMessageWraper()
        { }

        /// <summary>
        /// Only MessageID is set here; Status, Issuer and SAMType stay 0 and Body stays null.
        /// </summary>
        public MonetelMessageWraper(byte pMessageID)
        {
            this.MessageID = pMessageID;
        }

        public byte MessageID { get => _messageID; set => _messageID = value; }

        public int Status { get => _status; set => _status = value; }

        public UInt16 Issuer { get => _issuer; set => _issuer = value; }

        public UInt32 SAMType { get => _SAMType; set => _SAMType = value; }

        public byte[] Body { get => _body; set => _body = value; }

        public static MonetelMessageWraper getFromBytes(byte[] pData)
        {
            using (var memoryStream = new MemoryStream(pData))
            {
                var objectSerializer = new BinaryFormatter();
                // The binder is set before Deserialize so every type name in the stream is
                // checked; a stream naming any other type throws inside the try, is logged, and
                // yields null.
                objectSerializer.Binder = new WraperBinder();
                try
                {
                    // If the stream's root object is a byte[], the binder accepts it but this cast
                    // throws, which the catch below also turns into null.
                    return (MonetelMessageWraper)objectSerializer.Deserialize(memoryStream);
                }
                catch (Exception ex)
                {
                    // The whole received buffer is logged as hex, e.g. {0x0A, 0xFF} becomes
                    // "0AFF"; when that entry is too long, only the buffer length is logged.
                    try
                    {
                        EventLog.WriteEntry(Assembly.GetExecutingAssembly().GetName().Name,
                            "Error to Deserialize MonetelWraperMessage: Buffer Receipt - " + BitConverter.ToString(pData).Replace("-", "") + " - Error: " + ex.Message,
                            EventLogEntryType.Error);
                    }
                    catch (ArgumentException)
                    {
                        EventLog.WriteEntry(Assembly.GetExecutingAssembly().GetName().Name,
                            "Error to Deserialize MonetelWraperMessage: Buffer Receipt - " + pData.Length + " bytes - Error: " + ex.Message,
                            EventLogEntryType.Error);
                    }
                    return null;
                }
            }
        }

        public byte[] ToArray()
        {
            using (var memoryStream = new MemoryStream())
            {
                try
                {
                    var objectSerializer = new BinaryFormatter();
                    objectSerializer.Serialize(memoryStream, this);
                    // The buffer is copied out here, before the using block disposes the stream.
                    return memoryStream.ToArray();
                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry(Assembly.GetExecutingAssembly().GetName().Name,
                        "Error to Serialize MonetelWraperMessage: - Error: " + ex.Message,
                        EventLogEntryType.Error);
                    // Returns null on any serialization error, matching getFromBytes.
                    return null;
                }
            }
        }

        private sealed class WraperBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only the full type name is compared and assemblyName is ignored, so
                // "System.Byte[]" maps to byte[] whatever assembly the stream names.
                if (typeName == typeof(MonetelMessageWraper).FullName)
                    return typeof(MonetelMessageWraper);
                if (typeName == typeof(byte[]).FullName)
                    return typeof(byte[]);
                throw new SerializationException("Unexpected type in MonetelWraperMessage: " + typeName);
            }
        }
    }
}
