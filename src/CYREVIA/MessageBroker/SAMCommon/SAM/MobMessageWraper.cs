/*
 * Packs a one-byte message ID, an integer status and a raw byte body into one object that
 * round-trips through BinaryFormatter. ToArray turns an instance into bytes, and getFromBytes
 * rebuilds one from such bytes. On reading, a nested binder accepts only the wrapper type and byte
 * arrays. When a caught error occurs, either method writes it to the Windows event log and returns
 * null, so callers must check for null.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;
using System.Reflection;

namespace CYREVIA.MessageBroker.SAMCommon.SAM
{
    [Serializable]
    public class MobMessageWraper
    {
        byte messageID;
        int status;
        byte[] body;
        public MobMessageWraper()
        {
        }

        /// <summary>
        /// Only the ID is set; Status stays 0 and Body stays null until assigned.
        /// </summary>
        public MobMessageWraper(byte pMessageID)
        {
            this.MessageID = pMessageID;
        }

        public byte MessageID { get => messageID; set => messageID = value; }
        public int Status { get => status; set => status = value; }
        public byte[] Body { get => body; set => body = value; }
        public static MobMessageWraper getFromBytes(byte[] pData)
        {
            using (System.IO.MemoryStream memStream = new System.IO.MemoryStream(pData))
            {
                BinaryFormatter binForm = new BinaryFormatter();
                // Every type named in the stream is resolved through this binder, so a payload
                // naming any other type fails and ends in the catch below.
                binForm.Binder = new MobMessageBinder();
                try
                {
                    return (MobMessageWraper)binForm.Deserialize(memStream); ;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // The hex dump of the whole buffer can make the message longer than the
                        // event log accepts, which raises ArgumentException; the fallback then
                        // logs just the byte count.
                        EventLog.WriteEntry("CYREVIA.MessageBroker.SAMCommon", "Error to Deserialize MobMessageWraper: Buffer Receipt - " + BitConverter.ToString(pData).Replace("-", "") + " - Error: " + ex.Message, EventLogEntryType.Error);
                    }
                    catch (ArgumentException)
                    {
                        EventLog.WriteEntry("CYREVIA.MessageBroker.SAMCommon", "Error to Deserialize MobMessageWraper: Buffer Receipt - " + pData.Length + " bytes - Error: " + ex.Message, EventLogEntryType.Error);
                    }
                    return null;
                }
            }
        }

        public byte[] ToArray()
        {
            using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
            {
                try
                {
                    BinaryFormatter binForm = new BinaryFormatter();
                    // BinaryFormatter writes the private fields messageID, status and body, not
                    // the properties.
                    binForm.Serialize(memStream, this);
                    return memStream.ToArray();
                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry("CYREVIA.MessageBroker.SAMCommon", "Error to Serialize MobMessageWraper: - Error: " + ex.Message, EventLogEntryType.Error);
                    return null;
                }
            }
        }

        private sealed class MobMessageBinder : SerializationBinder
        {
            /// <summary>
            /// Matching uses typeName alone and ignores assemblyName; the SerializationException
            /// thrown for other names is caught by getFromBytes.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(MobMessageWraper).FullName)
                {
                    return typeof(MobMessageWraper);
                }
                if (typeName == typeof(byte[]).FullName)
                {
                    return typeof(byte[]);
                }
                throw new SerializationException("Type not allowed: " + typeName);
            }
        }
    }
}
