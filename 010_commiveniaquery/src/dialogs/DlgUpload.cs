/*
 * Collects author, description and attributes for the queries of the file open in DlgQuery and
 * sends them to the lorneRa service. The constructor prefills the fields from DlgQuery and the
 * Windows user name. The publish button writes the selection to a temp file through
 * SaveSelectionAs, zips it with Globals.ZipFile, uploads the bytes under the current file's name
 * and then deletes the temp file. Only a successful upload closes the dialog with OK; a failed one
 * shows a warning and leaves the dialog open for another try.
 */
using System;
using System.IO;
using System.Windows.Forms;
using com.mivenia.query.common;
using com.mivenia.query.lorneRaService;

namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// Veröffentlicht die Abfragen der aktuellen Datei gezippt (SD.csv) über den lorneRa-Dienst.
    /// </summary>
    public class DlgUpload : Form
    {
        private readonly DlgQuery _dlgQuery;
        private readonly LorneRa _webservice;
        private readonly TextBox _txtAutor;
        private readonly TextBox _txtBeschreibung;
        private readonly TextBox _txtAttribute;

        public DlgUpload(DlgQuery dlgQuery, LorneRa webservice)
        {
            _dlgQuery = dlgQuery;
            _webservice = webservice;
            DialogBuilder.Init(this, "Datenbankabfrage veröffentlichen", 4);
            DialogBuilder.AddRow(this, 0, "Datei:", new Label { Text = Path.GetFileName(dlgQuery.CurrentFileName) + " (" + dlgQuery.AnzahlAbfragen + " Abfragen)" });
            _txtAutor = DialogBuilder.AddRow(this, 1, "Autor:", new TextBox { Text = Environment.UserName });
            _txtBeschreibung = DialogBuilder.AddRow(this, 2, "Beschreibung:", new TextBox { Text = dlgQuery.Beschreibung });
            _txtAttribute = DialogBuilder.AddRow(this, 3, "Attribute:", new TextBox { Text = dlgQuery.Attribute });
            // DialogResult.None keeps a click from closing the form by itself; BtnUploadClick sets
            // OK only after the upload went through.
            DialogBuilder.AddButton(this, 1, "Veröffentlichen", DialogResult.None).Click += BtnUploadClick;
            // Registering it as CancelButton lets Escape close the dialog with Cancel as well.
            CancelButton = DialogBuilder.AddButton(this, 0, "Abbrechen", DialogResult.Cancel);
        }

        private void BtnUploadClick(object sender, EventArgs e)
        {
            string tmp = Path.GetTempFileName();
            // When saving the selection fails the handler stops here without a message of its own,
            // and the dialog stays open.
            if (!_dlgQuery.SaveSelectionAs(tmp)) return;
            try
            {
                // The bytes read from tmp on the next line are sent as the zipped file, so ZipFile
                // has to leave its result under the same path.
                Globals.ZipFile(tmp);
                _webservice.UploadFile(Path.GetFileName(_dlgQuery.CurrentFileName), File.ReadAllBytes(tmp),
                    _txtBeschreibung.Text, _txtAttribute.Text, _txtAutor.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Die Datenbankabfrage konnte nicht veröffentlicht werden: " + ex.Message,
                                "mivenia Query-Server", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                // The finally block also runs after the return in the catch block, so the temp
                // file is removed whether the upload succeeded or failed.
                File.Delete(tmp);
            }
            MessageBox.Show(this, "Die Datenbankabfrage wurde veröffentlicht.", "mivenia Query-Server",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
        }
    }
}
