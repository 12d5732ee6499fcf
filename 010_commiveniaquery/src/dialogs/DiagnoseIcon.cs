namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// Bildindizes der Baumansicht in DlgDiagnose (Reihenfolge von _lstImagesTree); NofileIcon
    /// steht für einen Logger ohne eigene Stufe.
    /// </summary>
    public enum DiagnoseIcon
    {
        OpenFileIcon = 0,
        DocumentIcon = 1,
        ErrorIcon = 2,
        WarningIcon = 3,
        InfoIcon = 4,
        DebugIcon = 5,
        NofileIcon
    }
}
