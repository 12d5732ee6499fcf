/*
 * Every image property calls Blank on each read and gets a new 16×16 Bitmap with nothing drawn on
 * it. Two reads of the same property therefore return distinct objects, and each caller owns the
 * one it gets and may dispose it.
 */
using System.Drawing;

namespace com.mivenia.gfx.Properties
{
    /// <summary>
    /// Die Bilder des Programms. Die Originalbilder fehlen: jedes ist ein leerer Platzhalter.
    /// </summary>
    internal class Resources
    {
        private static Bitmap Blank() { return new Bitmap(16, 16); }

        internal static Bitmap Ampelgruen { get { return Blank(); } }
        internal static Bitmap Ampelgelb { get { return Blank(); } }
        internal static Bitmap Ampelrot { get { return Blank(); } }
        internal static Bitmap Connected { get { return Blank(); } }
        internal static Bitmap disconnected { get { return Blank(); } }
        internal static Bitmap TracingError { get { return Blank(); } }
        internal static Bitmap TracingWarning { get { return Blank(); } }
        internal static Bitmap Tracing { get { return Blank(); } }
        internal static Bitmap Minimize { get { return Blank(); } }
        internal static Bitmap Help { get { return Blank(); } }
    }
}
