/*
 * Holds one credit provider sale record and converts it to and from a byte buffer with
 * BinaryFormatter. The version byte picks a struct type from ObjectsVersion. Create deserializes
 * that type and copies its public fields into the same-named properties here, using reflection.
 * ToArray does the reverse: it fills a new instance of the type from these properties and
 * serializes it. Both directions need _version to be a key of ObjectsVersion, so it must be set by
 * a versioned or buffer constructor before ToArray is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Reflection;
using CYREVIA.MessageBroker.Common;



namespace CYREVIA.MessageBroker.SAMCommon
{
    /// <summary>
    /// Classe usada para enviar informações da transação do Credit Provider
    /// </summary>  
    public class CreditPrvSaleNetworkMessage
    {
        /// <summary>
        /// Maps each supported version byte to the full name of the struct type that is serialized
        /// for it; only version 1 is registered, so any other version is rejected by Create and
        /// fails the lookup in ToArray.
        /// </summary>
        static readonly Dictionary<byte, string> ObjectsVersion = new Dictionary<byte, string>()
        {
             { 1, typeof(CreditPrvSaleNetworkMessage_V1).FullName }
        };

        // The version of the structure that will be used
        private byte _version;
        public byte Version
        {
            get { return _version; }
        }

        /// <summary>
        /// Holds the struct last produced by Create or built by ToArray; each ToArray call replaces
        /// it with a fresh instance.
        /// </summary>
        private object _classObject;

        private byte _Serie;
        /// <summary>
        /// Propriedade que informa a série da transação
        /// </summary>
        public byte Serie
        {
            get { return _Serie; }
            set { _Serie = value; }
        }

        private long _SCMTime;
        /// <summary>
        /// Propriedade que informa o tempo em segundos que o SAM conversou com o cartão atual
        /// </summary>
        public long SCMTime
        {
            get { return _SCMTime; }
            set { _SCMTime = value; }
        }

        private long _CreditProviderTime;
        /// <summary>
        /// Propriedade que informa o tempo que o SAM converou com o SAMKmioDes
        /// </summary>
        public long CreditProviderTime
        {
            get { return _CreditProviderTime; }
            set { _CreditProviderTime = value; }
        }

        private byte _OperatorID;
        /// <summary>
        /// Propriedade que informa o ID desta operação
        /// </summary>
        public byte OperatorID
        {
            get { return _OperatorID; }
            set { _OperatorID = value; }
        }

        private uint _TerminalID;
        /// <summary>
        /// Propriedade que informa qual Terminal realizou esta operação
        /// </summary>
        public uint TerminalID
        {
            get { return _TerminalID; }
            set { _TerminalID = value; }
        }

        private uint _id;
        /// <summary>
        /// Propriedade que informa o ID da transação
        /// </summary>
        public uint TransactionID
        {
            get { return _id; }
            set { _id = value; }
        }

        private uint _mainId;
        /// <summary>
        /// Propriedade que informa transação pai
        /// </summary>
        public uint ParentTransactionID
        {
            get { return _mainId; }
            set { _mainId = value; }
        }


        private Tags _tags;
        public Tags Tags
        {
            get { return _tags; }
            set { _tags = value; }
        }

        private bool _useVerifyCommand;
        public bool UseVerifyCommand
        {
            get { return _useVerifyCommand; }
            set { _useVerifyCommand = value; }
        }

        private MifareMercuryProcessor _mifareProcessor;
        public MifareMercuryProcessor MifareProcessor
        {
            get { return _mifareProcessor; }
            set { _mifareProcessor = value; }
        }

        /// <summary>
        /// Buffer de Escrita na CPU
        /// </summary>        
        private byte[] _writeTransactionBuffer;
        public byte[] WriteTransactionBuffer
        {
            get { return _writeTransactionBuffer; }
            set { _writeTransactionBuffer = value; }
        }
        
        public CreditPrvSaleNetworkMessage()
        {
        }

        /// <summary>
        /// A raw buffer is always read as version 1, the same as getFromBytes.
        /// </summary>
        public CreditPrvSaleNetworkMessage(byte[] pBuffer)
        {
            Create(pBuffer, 1);
        }

        /// <summary>
        /// Sets only the version, leaving every other property at its default; this lets a caller
        /// fill the properties and then call ToArray.
        /// </summary>
        public CreditPrvSaleNetworkMessage(byte pVersion)
        {
            _version = pVersion;
        }

        public CreditPrvSaleNetworkMessage(MifareHandleMessageWraper pMsgWrapper)
        {
            try
            {
                // The version is stored before the body check, so an empty body gives a message
                // with that version and default values and no deserialization.
                _version = pMsgWrapper.Version;

                if (pMsgWrapper.Body.Length > 0)
                    Create(pMsgWrapper.Body, pMsgWrapper.Version);
            }
            catch (Exception ex)
            {
                // Any failure here, including an unknown version thrown by Create, reaches the
                // caller wrapped in this exception with the original as its inner exception.
                throw new Exception("Error create a CreditPrvSaleNetworkMessage by MifareHandleMessageWraper", ex);
            }
        }
        
        public CreditPrvSaleNetworkMessage(byte[] pData, byte pVersion)
        {
            Create(pData, pVersion); 
        }

        /// <summary>
        /// Cria um Buffer de memória para a classe
        /// </summary>
        private void Create(byte[] pData, byte pVersion)
        {
            // Checked before any state changes, so an unknown version throws with _version and
            // Tags untouched.
            if (!ObjectsVersion.ContainsKey(pVersion))
                throw new Exception("Invalid version");

            _version = pVersion;
            // Tags starts empty and is kept only if the struct has no public Tags field; otherwise
            // the copy below overwrites it.
            this.Tags = new Tags();

            object newObject = null;
                      
            try
            {
                using (MemoryStream tempStream = new System.IO.MemoryStream(pData))
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Binder = new StructBinder(Type.GetType(ObjectsVersion[_version]));
                    // If the deserialized object is already of the version type it is returned as
                    // it is; otherwise ChangeType needs IConvertible and throws, and the catch
                    // below wraps that error.
                    newObject = Convert.ChangeType(
                                        binaryFormatter.Deserialize(tempStream),
                                        Type.GetType(ObjectsVersion[_version]));
                }

                if (newObject != null)
                {
                    // GetMembers lists only public members, so private struct fields are never
                    // copied.
                    foreach (MemberInfo fieldInfo in newObject.GetType().GetMembers())
                    {
                        if (fieldInfo.MemberType == MemberTypes.Property || fieldInfo.MemberType == MemberTypes.Field) // Se for um atributo
                        {
                            foreach (MemberInfo structMemberInfo in this.GetType().GetMembers())
                            {
                                // The member-kind test repeats the outer one, so in effect a match
                                // depends only on the member name.
                                if ((fieldInfo.MemberType == MemberTypes.Property || fieldInfo.MemberType == MemberTypes.Field) && fieldInfo.Name.Equals(structMemberInfo.Name)) // Se tiver o mesmo nome
                                {
                                    // The struct member must be a public field, because of the
                                    // FieldInfo cast, and this class must have a public settable
                                    // property with the same name. For example, the struct field
                                    // Serie is written through the Serie setter here.
                                    this.GetType().GetProperty(structMemberInfo.Name).SetValue(this, ((FieldInfo)fieldInfo).GetValue(newObject), null);
                                                                        
                                    // Stops at the first member with that name, so each struct
                                    // member sets at most one property.
                                    break;
                                }
                            }
                        }
                    }

                    _classObject = newObject;
                }
                else
                    throw new Exception("Object struct is null");                
            }
            catch (Exception ex)
            {
                // The inner message is copied into the new message, and the original exception is
                // kept as the inner exception.
                throw new Exception(string.Format("Error create Container CreditPrvSaleNetworkMessage: {0}", ex.Message), ex);
            }
        }

        /// <summary>
        /// Carrega toda a Estrutura da classe em um buffer
        /// </summary>
        public byte[] ToArray()
        {
            byte[] data = null;
            
            try
            {                
                // A new instance is made on every call, so struct fields with no matching property
                // here keep their default values.
                _classObject = Activator.CreateInstance(Type.GetType(ObjectsVersion[_version]));

                foreach (MemberInfo structMemberInfo in this.GetType().GetMembers())
                {
                    if (structMemberInfo.MemberType == MemberTypes.Property || structMemberInfo.MemberType == MemberTypes.Field) // Se for um atributo
                    {
                        foreach (MemberInfo fieldInfo in _classObject.GetType().GetMembers()) 
                        {
                            if ((structMemberInfo.MemberType == MemberTypes.Property || structMemberInfo.MemberType == MemberTypes.Field) && fieldInfo.Name.Equals(structMemberInfo.Name)) // Se tiver o mesmo nome
                            {
                                // Here the roles swap: each public property of this class whose
                                // name matches a struct member is read and stored through
                                // GetField, so that struct member must be a public field.
                                _classObject.GetType().GetField(structMemberInfo.Name).SetValue(_classObject, this.GetType().GetProperty(fieldInfo.Name).GetValue(this, null));

                                break;
                            }                            
                        }
                    }
                }
                            
                using (MemoryStream tempStream = new MemoryStream())
                {
                    try
                    {
                        BinaryFormatter binaryFormatter = new BinaryFormatter();

                        // BinaryFormatter needs the struct type to be marked serializable; if it
                        // is not, the SerializationException is caught just below.
                        binaryFormatter.Serialize(tempStream, _classObject);

                        data = tempStream.ToArray();
                    }
                    catch (SerializationException ex)
                    {
                        // This error and the one at 268 are wrapped again by the outer catch, so
                        // callers get two layers of wrapping around the serializer's exception.
                        throw new Exception("Error Serialize: ", ex);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Unexpected Serialize Error: ", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("CreditPrvSaleNetworkMessage ToArray() Error: {0}", ex.Message), ex);
            }

            // This point is reached only when serialization succeeds, because every failure is
            // thrown instead.
            return data;
        }

        /// <summary>
        /// Same as the single-buffer constructor, so the buffer is always read as version 1.
        /// </summary>
        public static CreditPrvSaleNetworkMessage getFromBytes(byte[] pData)
        {
            return new CreditPrvSaleNetworkMessage(pData);
        }
    }
}
