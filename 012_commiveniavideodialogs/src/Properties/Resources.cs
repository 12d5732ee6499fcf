/*
 * Static image accessors for the program's buttons and pictures, each of which returns a 16 by 16
 * bitmap built on the spot.
 */
using System.Drawing;

namespace com.mivenia.video.Properties
{
    /// <summary>
    /// The program's images. The original pictures are missing: each is a blank placeholder.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// new Bitmap(16, 16) is 32-bit ARGB with every pixel zero, so it is fully transparent and
        /// shows nothing. Each call makes a new object, so callers never share an instance and may
        /// dispose of or draw on theirs; each read also allocates a GDI+ bitmap that lives until it
        /// is disposed of or finalized.
        /// </summary>
        private static Bitmap Blank() { return new Bitmap(16, 16); }

        /// <summary>
        /// All properties return the same kind of image, so at run time nothing tells, for example,
        /// Ampelgelb from Ampelrot, and a large image such as PlakatMIVENIA2 is also 16 by 16.
        /// </summary>
        internal static Bitmap Ampelgelb { get { return Blank(); } }
        internal static Bitmap Ampelgruen { get { return Blank(); } }
        internal static Bitmap Ampelrot { get { return Blank(); } }
        internal static Bitmap Connected { get { return Blank(); } }
        internal static Bitmap Cut { get { return Blank(); } }
        internal static Bitmap Delete { get { return Blank(); } }
        internal static Bitmap Find { get { return Blank(); } }
        internal static Bitmap FormRunHS { get { return Blank(); } }
        internal static Bitmap Help { get { return Blank(); } }
        internal static Bitmap Mail { get { return Blank(); } }
        internal static Bitmap MoveFirst { get { return Blank(); } }
        internal static Bitmap MoveLast { get { return Blank(); } }
        internal static Bitmap MoveNext { get { return Blank(); } }
        internal static Bitmap MovePrevious { get { return Blank(); } }
        internal static Bitmap PauseHS { get { return Blank(); } }
        internal static Bitmap PlakatMIVENIA2 { get { return Blank(); } }
        internal static Bitmap RotateLeft { get { return Blank(); } }
        internal static Bitmap RotateRight { get { return Blank(); } }
        internal static Bitmap Split { get { return Blank(); } }
        internal static Bitmap Tracing { get { return Blank(); } }
        internal static Bitmap TracingError { get { return Blank(); } }
        internal static Bitmap TracingWarning { get { return Blank(); } }
        internal static Bitmap Warning_16 { get { return Blank(); } }
        internal static Bitmap _22_Thumbnail { get { return Blank(); } }
        internal static Bitmap disconnected { get { return Blank(); } }
        internal static Bitmap error { get { return Blank(); } }
        internal static Bitmap info { get { return Blank(); } }
        internal static Bitmap save { get { return Blank(); } }
    }
}
