/*
 * The three text boxes start out with the filter values passed in. The properties read the boxes
 * live, so they return the edited text even after Abbrechen, and the caller has to check the
 * dialog result before applying them.
 */
using System.Windows.Forms;

namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// Filter für die Liste der Abfragedateien auf dem Server (Autor, Beschreibung, Attribut).
    /// </summary>
    public class DlgFilter : Form
    {
        private readonly TextBox _txtAutor;
        private readonly TextBox _txtBeschreibung;
        private readonly TextBox _txtAttribut;

        /// <summary>
        /// A null argument just leaves the matching box empty.
        /// </summary>
        public DlgFilter(string autor, string beschreibung, string attribut)
        {
            DialogBuilder.Init(this, "Abfragen filtern", 3);
            _txtAutor = DialogBuilder.AddRow(this, 0, "Autor:", new TextBox { Text = autor });
            _txtBeschreibung = DialogBuilder.AddRow(this, 1, "Beschreibung:", new TextBox { Text = beschreibung });
            _txtAttribut = DialogBuilder.AddRow(this, 2, "Attribut:", new TextBox { Text = attribut });
            AcceptButton = DialogBuilder.AddButton(this, 1, "Filtern", DialogResult.OK);
            CancelButton = DialogBuilder.AddButton(this, 0, "Abbrechen", DialogResult.Cancel);
        }

        /// <summary>
        /// Each property returns the box's current Text, which is empty if the user cleared it.
        /// </summary>
        public string Autor { get { return _txtAutor.Text; } }
        public string Beschreibung { get { return _txtBeschreibung.Text; } }
        public string Attribut { get { return _txtAttribut.Text; } }
    }
}
