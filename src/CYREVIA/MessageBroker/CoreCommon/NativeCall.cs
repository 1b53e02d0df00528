/*
 * Exposes kernel32 functions through P/Invoke so managed code can load a native library, find an
 * exported function by name, unload the library and query the current thread.
 */
using System;
using System.Runtime.InteropServices;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public static class NativeCall
    {
        [DllImport("kernel32")]
        public extern static IntPtr LoadLibrary(string librayName);

        [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true)]
        public extern static IntPtr GetProcAddress(IntPtr hwnd, string procedureName);

        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("kernel32.dll")]
        public static extern int GetCurrentThread();
    }
}
