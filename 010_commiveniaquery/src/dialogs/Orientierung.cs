namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// Himmelsrichtung, in der die Wurzel der Grafik in DlgOverview liegt.
    /// </summary>
    public enum Orientierung
    {
        Nord,
        Ost,
        Sued,
        West
    }
}
