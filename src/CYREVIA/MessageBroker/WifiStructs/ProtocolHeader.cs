using System.Runtime.InteropServices;
using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.WifiStructs
{
    /// <summary>
    /// Wire layout of the Wifi protocol header, packed: ContentVersion, then the 2-byte size of
    /// the content that follows the header (3 bytes).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TProtocolHeader
    {
        public byte ContentVersion;
        public ushort ContentDataSize;
    }

    /// <summary>
    /// The header at the start of every Wifi message; ContentVersion selects the layout of the
    /// request and response bodies.
    /// </summary>
    public class ProtocolHeader
    {
        private TProtocolHeader _header;

        /// <summary>
        /// Reads the header from the first GetSize() bytes of pData.
        /// </summary>
        public ProtocolHeader(byte[] pData)
        {
            _header = (TProtocolHeader)StructureMarshal.FromBytes(pData, GetSize(), typeof(TProtocolHeader));
        }

        public byte ContentVersion
        {
            get { return _header.ContentVersion; }
            set { _header.ContentVersion = value; }
        }

        public ushort ContentDataSize
        {
            get { return _header.ContentDataSize; }
            set { _header.ContentDataSize = value; }
        }

        public object GetStructure()
        {
            return _header;
        }

        public int GetSize()
        {
            return Marshal.SizeOf(typeof(TProtocolHeader));
        }
    }
}
