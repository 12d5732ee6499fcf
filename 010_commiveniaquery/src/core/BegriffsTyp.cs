namespace com.mivenia.query.core
{
    /// <summary>
    /// Art eines Begriffs der Bilddatenbank (Schlagwort, Ort, Kategorie oder Person).
    /// </summary>
    public enum BegriffsTyp
    {
        Schlagwort,
        Ort,
        Kategorie,
        Person
    }
}
