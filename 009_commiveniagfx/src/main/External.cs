/*
 * Declares the kernel32 calls for a mailslot. CreateMailslot opens the receiving end, and
 * CreateFile opens a handle to a named path such as a mailslot. GetMailslotInfo reports the size
 * of the next message and how many are waiting, and CloseHandle releases a handle.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace com.mivenia.gfx.main
{
    /// <summary>
    /// Die Mailslot-Funktionen von kernel32 (unter Mono: libkernel32.so über die dllmap in App.config).
    /// </summary>
    internal static class External
    {
        /// <summary>
        /// With SetLastError, callers can read the Win32 error code through
        /// Marshal.GetLastWin32Error after a failed call.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern SafeFileHandle CreateMailslot(string lpName, int nMaxMessageSize, int lReadTimeout, IntPtr lpSecurityAttributes);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern SafeFileHandle CreateFile(string lpFileName, int dwDesiredAccess, int dwShareMode, int lpSecurityAttributes, int dwCreationDisposition, int dwFlagsAndAttributes, int hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GetMailslotInfo(SafeFileHandle hMailslot, out IntPtr lpMaxMessageSize, out IntPtr lpNextSize, out IntPtr lpMessageCount, out IntPtr lpReadTimeout);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CloseHandle(SafeFileHandle hObject);
    }
}
