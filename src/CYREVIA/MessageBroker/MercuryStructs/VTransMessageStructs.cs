using System.Runtime.InteropServices;

namespace CYREVIA.MessageBroker.MercuryStructs
{
    /// <summary>
    /// Header in front of every Mercury server message: the 8-byte HN field, then the size of
    /// the message that follows (fixed part plus body).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct THeaderMessage
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] HN;
        public ushort TamanhoMensagem;

        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(THeaderMessage));
        }
    }

    /// <summary>
    /// Fixed part of a request: command code, terminal, and the sending date and time in the
    /// Julian forms of the Framework's Julian class.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TFixedPartMsg
    {
        public byte Command;
        public uint Terminal;
        public ushort Date;
        public uint Time;

        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(TFixedPartMsg));
        }
    }

    /// <summary>
    /// Fixed part of a response: 0 is success, any other value an error code.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TFixedPartResp
    {
        public ushort Status;

        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(TFixedPartResp));
        }
    }

    /// <summary>
    /// Body of a signing request: two 24-byte hash blocks, the issuer and a 16-byte signature.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SignatureRequest
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] Hash1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] Hash2;
        public ushort Iss_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Signature;

        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(SignatureRequest));
        }
    }

    /// <summary>
    /// One signed entry of a signing response: the 16-byte signature (ClientConnection places it
    /// in the 16 signature bytes of the signed file).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SignatureResponse
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Hash1;

        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(SignatureResponse));
        }
    }
}
