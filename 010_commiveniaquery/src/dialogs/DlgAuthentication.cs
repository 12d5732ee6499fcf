/*
 * The Anmelden button ends the dialog with OK, and its Click handler also hands the current text
 * of both boxes to the owning DlgQuery. Abbrechen only closes the dialog with Cancel.
 */
using System.Windows.Forms;

namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// Fragt Kennung und Passwort ab und meldet über DlgQuery.Authenticate an der Datenbank an.
    /// </summary>
    public class DlgAuthentication : Form
    {
        private readonly DlgQuery _dlgQuery;
        private readonly TextBox _txtUser;
        private readonly TextBox _txtPassword;

        public DlgAuthentication(DlgQuery dlgQuery)
        {
            _dlgQuery = dlgQuery;
            DialogBuilder.Init(this, "mivenia Anmeldung", 2);
            // Set after Init, which chose CenterParent, so this dialog opens centred on the screen
            // instead.
            StartPosition = FormStartPosition.CenterScreen;
            _txtUser = DialogBuilder.AddRow(this, 0, "Kennung:", new TextBox());
            _txtPassword = DialogBuilder.AddRow(this, 1, "Passwort:", new TextBox { UseSystemPasswordChar = true });
            // Index 1 places Anmelden to the left of Abbrechen, which has index 0.
            AcceptButton = DialogBuilder.AddButton(this, 1, "Anmelden", DialogResult.OK);
            CancelButton = DialogBuilder.AddButton(this, 0, "Abbrechen", DialogResult.Cancel);
            ((Button)AcceptButton).Click += delegate { _dlgQuery.Authenticate(_txtUser.Text, _txtPassword.Text); };
        }
    }
}
