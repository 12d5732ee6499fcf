using System.Windows.Forms;

namespace com.mivenia.gfx.dialogs
{
    /// <summary>
    /// Zeigt alle Metadaten des aktuellen Bildes (Zeilen "Gruppe#Name#Wert") im Raster von DlgFontMetaData. Beim
    /// Schließen wird die Schaltfläche "Metadaten anzeigen" des Hauptfensters wieder sichtbar.
    /// </summary>
    public class DlgMetaData : DlgFontMetaData
    {
        public DlgMetaData(DlgGfxMain owner, string[] rows) : base(rows)
        {
            Text = "Metadaten " + owner.CurrentImagePath;
            ((DataGridView)Controls["_grid"]).Columns[0].HeaderText = "Gruppe";
            FormClosed += delegate { owner.EnableMeta(); };
        }
    }
}
