namespace CYREVIA.MessageBroker.ProtocolAdapterStructs
{
    /// <summary>
    /// A message body whose layout depends on its version: MessageVersion (the header's
    /// ContentVersion) picks the layout CreateObjectByVersion decodes, Size is the byte size of
    /// that layout and Structure its fixed structure, where it has one.
    /// </summary>
    public abstract class BaseVersionMessage
    {
        private byte _messageVersion;
        private int _size;
        private object _structure;

        public byte MessageVersion
        {
            get { return _messageVersion; }
            set { _messageVersion = value; }
        }

        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public object Structure
        {
            get { return GetStructure(); }
            set { _structure = value; }
        }

        public abstract void CreateObjectByVersion(byte[] pData);

        /// <summary>
        /// The fixed structure of the current version, or the one last assigned to Structure.
        /// </summary>
        public virtual object GetStructure()
        {
            return _structure;
        }
    }
}
