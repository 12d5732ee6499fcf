namespace briveMex.Properties
{
    /// <summary>
    /// Die Bilder des Projekts fehlen: leere Platzhalter.
    /// </summary>
    internal class Resources
    {
        internal static System.Drawing.Bitmap PlakatMIVENIA2
        {
            get { return new System.Drawing.Bitmap(1, 1); }
        }
    }
}
