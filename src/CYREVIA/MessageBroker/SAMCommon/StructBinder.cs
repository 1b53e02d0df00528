using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace CYREVIA.MessageBroker.SAMCommon
{
    /// <summary>
    /// Lets BinaryFormatter build only a message version's struct and the types of its fields from
    /// the received bytes; any other type makes it throw.
    /// </summary>
    internal sealed class StructBinder : SerializationBinder
    {
        private readonly Type _struct;

        public StructBinder(Type pStruct)
        {
            _struct = pStruct;
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == _struct.FullName)
                return _struct;
            foreach (FieldInfo field in _struct.GetFields())
                if (field.FieldType.FullName == typeName)
                    return field.FieldType;
            throw new SerializationException("Type not allowed: " + typeName);
        }
    }
}
