/*
 * Declares the fixed binary layouts of the signature file: two header variants and the trailer
 * record. All are marshalled sequentially, with arrays inlined by SizeConst. GetSize returns
 * hard-coded byte counts that ClientConnection uses to size its buffers.
 */
using System;
using System.Runtime.InteropServices;

namespace CYREVIA.Mercury.VtransInterface
{
	public class Defs
	{
		public Defs()
		{
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct TSignHeader
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
			public byte[] 	PackageCode;
			public byte		RecordQty;
			public byte		Filler;
			/// <summary>
			/// 8 + 1 + 1 = 10 bytes.
			/// </summary>
			public static int GetSize() { return 10; }
		}
        
        [StructLayout(LayoutKind.Sequential)]
        public struct TSignHeader_V02
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] PackageCode;
            public ushort VersionNumber;
            public ushort ValidityDate;
            public byte RecordQty;
            public byte BypassSignature;
            /// <summary>
            /// 8 + 2 + 2 + 1 + 1 = 14 bytes.
            /// </summary>
            public static int GetSize() { return 14; }
        }

		[StructLayout(LayoutKind.Sequential)]
		public struct TSignDetail
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
			public byte[] 	PackageCode;
			public byte		Type;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=16)]
			public byte[] 	Signature;

			/// <summary>
			/// 5 + 1 + 16 = 22 bytes.
			/// </summary>
			public static int GetSize() { return 22; }
		}
	}
}
