/*
 * Wraps one native MediaInfo handle: the constructor creates it and sets the CharSet option to
 * UTF-8, Open loads a file, Inform and Get read results as text, and Dispose closes and deletes
 * it. Strings leave as null-terminated UTF-8 bytes from Utf8 and come back through Text. Use it in
 * that order: construct, Open, then Inform or Get, then Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace com.mivenia.video.meta
{
    /// <summary>
    /// The numeric values are passed unchanged as the stream kind argument of Get.
    /// </summary>
    public enum StreamKind { General = 0, Video = 1, Audio = 2 }

    /// <summary>
    /// Wrapper of the native MediaInfo library (Debian: libmediainfo0v5). Uses its narrow-character
    /// entry points with UTF-8 strings.
    /// </summary>
    public class MediaInfo : IDisposable
    {
        private const string Lib = "libmediainfo.so.0";
        [DllImport(Lib)] private static extern IntPtr MediaInfoA_New();
        [DllImport(Lib)] private static extern void MediaInfoA_Delete(IntPtr handle);
        [DllImport(Lib)] private static extern UIntPtr MediaInfoA_Open(IntPtr handle, byte[] fileName);
        [DllImport(Lib)] private static extern void MediaInfoA_Close(IntPtr handle);
        [DllImport(Lib)] private static extern IntPtr MediaInfoA_Inform(IntPtr handle, UIntPtr reserved);
        [DllImport(Lib)] private static extern IntPtr MediaInfoA_Get(IntPtr handle, IntPtr streamKind, IntPtr streamNumber, byte[] parameter, IntPtr infoKind, IntPtr searchKind);
        [DllImport(Lib)] private static extern IntPtr MediaInfoA_Option(IntPtr handle, byte[] option, byte[] value);

        private IntPtr _handle;

        public MediaInfo()
        {
            _handle = MediaInfoA_New();
            MediaInfoA_Option(_handle, Utf8("CharSet"), Utf8("UTF-8"));
        }

        /// <summary>
        /// The appended "\0" gives the native side its terminator, since a byte[] arrives there as
        /// a bare pointer; "abc" becomes four bytes.
        /// </summary>
        private static byte[] Utf8(string s) { return Encoding.UTF8.GetBytes(s + "\0"); }

        /// <summary>
        /// Scans for the zero byte to get the length, then copies and decodes; a null pointer
        /// yields an empty string, not null.
        /// </summary>
        private static string Text(IntPtr p)
        {
            if (p == IntPtr.Zero) return "";
            var len = 0;
            while (Marshal.ReadByte(p, len) != 0) len++;
            var bytes = new byte[len];
            Marshal.Copy(p, bytes, 0, len);
            return Encoding.UTF8.GetString(bytes);
        }

        public int Open(string fileName) { return (int)MediaInfoA_Open(_handle, Utf8(fileName)).ToUInt32(); }

        public string Inform() { return Text(MediaInfoA_Inform(_handle, UIntPtr.Zero)); }

        /// <summary>Value of a parameter (as text, searched by name) of a stream.</summary>
        public string Get(StreamKind streamKind, int streamNumber, string parameter)
        {
            return Text(MediaInfoA_Get(_handle, (IntPtr)streamKind, (IntPtr)streamNumber, Utf8(parameter), (IntPtr)1, IntPtr.Zero));
        }

        public void Dispose()
        {
            // A second Dispose returns here, so the handle is never closed or deleted twice.
            if (_handle == IntPtr.Zero) return;
            MediaInfoA_Close(_handle);
            MediaInfoA_Delete(_handle);
            _handle = IntPtr.Zero;
        }
    }
}
