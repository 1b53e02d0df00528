using System;
using System.Runtime.InteropServices;
using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.ProtocolAdapterStructs
{
    /// <summary>
    /// Wire layout of the protocol header, packed: Version, Flags, ContentVersion, then the
    /// 4-byte ContentLength of the body that follows (7 bytes).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TProtocolHeader
    {
        public byte Version;
        public byte Flags;
        public byte ContentVersion;
        public uint ContentLength;
    }

    /// <summary>
    /// The header at the start of every protocol message. Version selects the header layout,
    /// ContentVersion the layout of the body; bit value 2 of Flags marks a compressed body.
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

        public byte Version
        {
            get { return _header.Version; }
            set { _header.Version = value; }
        }

        public byte Flags
        {
            get { return _header.Flags; }
            set { _header.Flags = value; }
        }

        public byte ContentVersion
        {
            get { return _header.ContentVersion; }
            set { _header.ContentVersion = value; }
        }

        public uint ContentLength
        {
            get { return _header.ContentLength; }
            set { _header.ContentLength = value; }
        }

        /// <summary>
        /// The header as its wire structure, for StructureMarshal.FromStructure.
        /// </summary>
        public object Structure
        {
            get { return _header; }
        }

        public int GetSize()
        {
            return Marshal.SizeOf(typeof(TProtocolHeader));
        }
    }
}
