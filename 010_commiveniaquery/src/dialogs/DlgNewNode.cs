using System.Windows.Forms;

namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// Fragt einen Suchbegriff für die Abfragedateien auf dem Server ab; "Zurücksetzen" hebt die
    /// Suche auf (IsReset).
    /// </summary>
    public class DlgNewNode : Form
    {
        private readonly TextBox _txtSuchbegriff;

        public DlgNewNode()
        {
            DialogBuilder.Init(this, "Begriff suchen", 1);
            _txtSuchbegriff = DialogBuilder.AddRow(this, 0, "Suchbegriff:", new TextBox());
            AcceptButton = DialogBuilder.AddButton(this, 2, "Suchen", DialogResult.OK);
            DialogBuilder.AddButton(this, 1, "Zurücksetzen", DialogResult.OK).Click += delegate { IsReset = true; };
            CancelButton = DialogBuilder.AddButton(this, 0, "Abbrechen", DialogResult.Cancel);
        }

        public bool IsReset { get; private set; }

        public string Suchbegriff { get { return _txtSuchbegriff.Text; } }
    }
}
