/*
 * Converts between byte arrays and structure instances by staging the bytes in a block of
 * unmanaged memory and letting Marshal lay them out as the given type. Each call allocates, uses
 * and frees its own block, so no state is shared between calls.
 */
using System;
using System.Runtime.InteropServices;
              
namespace CYREVIA.MessageBroker.CoreCommon
{
    public static class StructureMarshal
    {
        [Unbreakable("jdoe@08/07/2010")]
        public static object FromBytes(byte[] pData, int pSize, Type pType, int pOffset)
        {
            IntPtr ptr = Marshal.AllocHGlobal(pSize);
            // Reads pSize bytes starting at pOffset; for example, offset 4 and size 8 take bytes 4
            // through 11 of pData.
            Marshal.Copy(pData, pOffset, ptr, pSize);

            object obj = Marshal.PtrToStructure(ptr, pType);
            Marshal.FreeHGlobal(ptr);

            return obj;
        }

        [Unbreakable("jdoe@08/07/2010")]
        public static object FromBytes(byte[] pData, int pSize, Type pType)
        {
            IntPtr ptr = Marshal.AllocHGlobal(pSize);
            // Same as the overload above with the offset fixed at zero.
            Marshal.Copy(pData, 0, ptr, pSize);

            object obj = Marshal.PtrToStructure(ptr, pType);
            Marshal.FreeHGlobal(ptr);

            return obj;
        }

        [Unbreakable("jdoe@08/07/2010")]
        public static byte[] FromStructure(object pStructure, int pSize)
        {
            IntPtr ptr = Marshal.AllocHGlobal(pSize);
            // The block is freshly allocated, so there are no old contents to release, hence
            // false.
            Marshal.StructureToPtr(pStructure, ptr, false);

            byte[] bytes = new byte[pSize];
            // The result is exactly pSize bytes long, whatever the marshaled size of the
            // structure.
            Marshal.Copy(ptr, bytes, 0, pSize);
            Marshal.FreeHGlobal(ptr);

            return bytes;
        }
    
    }
}
