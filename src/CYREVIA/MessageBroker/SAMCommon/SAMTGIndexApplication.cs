using System.Runtime.InteropServices;

namespace CYREVIA.MessageBroker.SAMCommon
{
    /// <summary>
    /// Packed to exactly 4 bytes, IssuerID then ApplicationID, each in host byte order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SAMTGIndexApplication
    {
        /// <summary>
        /// Issuer ID
        /// </summary>
        public ushort IssuerID;

        /// <summary>
        /// Applicatio ID
        /// </summary>
        public ushort ApplicationID;
    }
}
