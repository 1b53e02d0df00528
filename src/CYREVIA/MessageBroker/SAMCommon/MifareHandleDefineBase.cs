/*
 * Converts a versioned message between its BinaryFormatter byte form and the public properties of
 * a derived class. A derived class fills ObjectsVersion, which maps a version byte to a struct
 * type name. Create looks up that type, deserializes the bytes into it and copies each field onto
 * the property of the same name in this object. ToArray does the reverse: it builds a new struct
 * of the type for _version, copies the properties into it and serializes it. ToArray needs
 * ObjectsVersion filled and _version set first, which Create does.
 */
using CYREVIA.MessageBroker.ProtocolAdapterStructs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace CYREVIA.MessageBroker.SAMCommon
{
    public abstract class MifareHandleDefineBase
    {
        /// <summary>
        /// The field is static, so every derived class shares one map of type names in the form
        /// Type.GetType reads. Create fills it through Initialize the first time it finds the map
        /// null.
        /// </summary>
        public static Dictionary<byte, string> ObjectsVersion;

        /// <summary>
        /// Set by the last successful version check in Create; ToArray picks the struct type by
        /// this value.
        /// </summary>
        public byte _version;

        public Tags Tags;

        #region Methods
        #region Create

        /// <summary>
        /// Holds the struct last read by Create or last built by ToArray.
        /// </summary>
        private object _classObject;

        /// <summary>
        /// Fills the dictionary ObjectsVersion with the struct type name for each version.
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        /// Read the message of params pData, identify according to the variable pVersion 
        /// and attempts to deserialize change up message.
        /// </summary>
        /// <param name="pData">Byte array representing the structure MifareClassic</param>
        /// <param name="pVersion">Version according to the dictionary ObjectsVersion</param>
        public void Create(byte[] pData, byte pVersion)
        {
            if (ObjectsVersion == null)
                Initialize();
            // This check sits outside the try, so an unknown version surfaces as its own exception
            // and is not wrapped below.
            if (ObjectsVersion.ContainsKey(pVersion) == false)
                throw new Exception("Invalid version");
            _version = pVersion;

            // Tags is replaced on every Create, even when the bytes then fail to deserialize.
            Tags = new Tags();
            object packet = null;
            try
            {
                using (MemoryStream stream = new MemoryStream(pData))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    // The binder receives the expected type, and the result is converted to that
                    // same type.
                    formatter.Binder = new StructBinder(Type.GetType(ObjectsVersion[_version]));
                    packet = Convert.ChangeType(formatter.Deserialize(stream), Type.GetType(ObjectsVersion[_version]));
                }
                
                if (packet != null)
                {
                    MemberInfo[] members = packet.GetType().GetMembers();

                    for (int i = 0; i < members.Length; i++)
                    {
                        MemberInfo memberStruct = members[i];
                        if (memberStruct.MemberType == MemberTypes.Property || memberStruct.MemberType == MemberTypes.Field)
                        {
                            // Matching is by exact name only; a struct member with no member of
                            // the same name in this class is skipped.
                            MemberInfo[] memberStructTemp = GetType().GetMembers();
                            for (int j = 0; j < memberStructTemp.Length; j++)
                            {
                                MemberInfo memberClass = memberStructTemp[j];
                                if ((memberStruct.MemberType == MemberTypes.Property || memberStruct.MemberType == MemberTypes.Field) &&
                                     memberStruct.Name.Equals(memberClass.Name))
                                {
                                    // The value is read from the struct as a field and written to
                                    // this object through a property, so a derived class exposes
                                    // each copied value as a property.
                                    GetType().GetProperty(memberClass.Name).SetValue(this, ((FieldInfo)memberStruct).GetValue(packet), null);
                                    break;
                                }
                            }
                        }
                    }
                    _classObject = packet;
                }
                else
                    throw new Exception("Object struct is null");
            }
            catch (Exception error)
            {
                // Every failure inside the try, including the null-packet case, is rethrown with
                // the original as the inner exception.
                throw new Exception(string.Format("Error create Container CreditPrvSaleNetworkMessage: {0}", error.Message), error);
            }
        }
        #endregion
        #region ToArray
        /// <summary>
        /// Return for Byte Array of Struct MifareClassic 
        /// </summary>
        /// <returns>Byte Array of Struct MifareClassic</returns>
        public byte[] ToArray()
        {
            byte[] packet = null;
            try
            {
                // A new instance is built on each call, so a struct field with no matching
                // property keeps its default value.
                _classObject = System.Activator.CreateInstance(Type.GetType(ObjectsVersion[_version]));                
                MemberInfo[] memberClass = GetType().GetMembers();

                for (int i = 0; i < memberClass.Length; i++)
                {
                    MemberInfo memberClassTemp = memberClass[i];
                    if (memberClassTemp.MemberType == MemberTypes.Property || memberClassTemp.MemberType == MemberTypes.Field)
                    {
                        MemberInfo[] memberStruct = _classObject.GetType().GetMembers();
                        for (int j = 0; j < memberStruct.Length; j++)
                        {
                            MemberInfo memberClassTempStruct = memberStruct[j];
                            if ((memberClassTemp.MemberType == MemberTypes.Property ||
                                memberClassTemp.MemberType == MemberTypes.Field) &&
                                memberClassTempStruct.Name.Equals(memberClassTemp.Name))
                            {
                                // This mirrors Create: a property of this object is read and
                                // written into the struct field with the same name.
                                _classObject.GetType().GetField(memberClassTemp.Name).SetValue(_classObject, GetType().GetProperty(memberClassTempStruct.Name).GetValue(this, null));
                                break;
                            }
                        }
                    }
                }

                using (MemoryStream stream = new MemoryStream())
                {
                    try
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Serialize(stream, _classObject);
                        packet = stream.ToArray();
                    }
                    catch (SerializationException error)
                    {
                        throw new Exception("Error Serialize: ", error);
                    }
                    catch (Exception error)
                    {
                        throw new Exception("Unexpected Serialize Error: ", error);
                    }
                }
            }
            catch (Exception error)
            {
                // A serialization error is wrapped once below and again here, so its root cause
                // sits two inner exceptions down.
                throw new Exception(string.Format("CreditPrvSaleNetworkMessage ToArray() Error: {0}", error.Message), error);
            }
            return packet;
        }
        #endregion
        #endregion
    }
}
