/*
 * Binds kernel32 functions for loading and unloading a native library, resolving an exported
 * function's address, and changing the DLL search directory.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeLibraries
{
    static class NativeMethods
    {
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        public static extern IntPtr LoadLibrary(string fileName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        public static extern IntPtr GetProcAddress(IntPtr module, string procName);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        public static extern bool FreeLibrary(IntPtr module);

        /// <summary>
        /// SetLastError lets callers read the Win32 error via Marshal.GetLastWin32Error after a
        /// false return.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetDllDirectory", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetDllDirectory(string pathName);
    }
}
