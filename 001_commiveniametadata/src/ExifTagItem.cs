namespace com.mivenia.metadata
{
    /// <summary>
    /// Ein Exif-Tag, wie ExifTool es liefert: Gruppe, Name und Wert.
    /// </summary>
    public struct ExifTagItem
    {
        public string Name;
        public string Value;
        public string Group;
    }
}
