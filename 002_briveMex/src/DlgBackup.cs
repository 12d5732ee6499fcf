/*
 * Copies the mivenia program tree into a chosen folder, but only after a caller has run
 * Authenticate, which sets the flag the backup button checks. A caller may preset the target
 * folder with SetNewBackupPath. A click on the backup button reads the source folder from HKLM,
 * recreates its folder structure under the target and copies every file with overwrite. The status
 * label then shows either a completion message or the text of the exception that stopped the run.
 */
#region Using directives

using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

#endregion

namespace briveMex
{
    /// <summary>
    /// Hauptfenster von mivenia Backup: zeigt den Backup-Pfad und sichert das mivenia-Verzeichnis
    /// (HKLM SOFTWARE\mivenia Programmverzeichnis) dorthin.
    /// </summary>
    public class DlgBackup : System.Windows.Forms.Form
    {
        /// <summary>
        /// Native login in picdb.dll; Authenticate treats a return value of 0 as success.
        /// </summary>
        [DllImport("picdb.dll", SetLastError = true)]
        private static extern int WebConnectToDB(string user, string password);

        private System.Windows.Forms.Label _lblBackupPath;
        private System.Windows.Forms.TextBox _txtBackupPath;
        private System.Windows.Forms.Button _btnBackup;
        private System.Windows.Forms.Button _btnAbout;
        private System.Windows.Forms.Label _lblStatus;

        private bool _bAuthenticated;

        public DlgBackup()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._lblBackupPath = new System.Windows.Forms.Label();
            this._txtBackupPath = new System.Windows.Forms.TextBox();
            this._btnBackup = new System.Windows.Forms.Button();
            this._btnAbout = new System.Windows.Forms.Button();
            this._lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _lblBackupPath
            // 
            this._lblBackupPath.AutoSize = true;
            this._lblBackupPath.Location = new System.Drawing.Point(12, 15);
            this._lblBackupPath.Name = "_lblBackupPath";
            this._lblBackupPath.Text = "Backup-Pfad:";
            // 
            // _txtBackupPath
            // 
            this._txtBackupPath.Location = new System.Drawing.Point(90, 12);
            this._txtBackupPath.Name = "_txtBackupPath";
            this._txtBackupPath.Size = new System.Drawing.Size(330, 20);
            this._txtBackupPath.TabIndex = 0;
            // 
            // _btnBackup
            // 
            this._btnBackup.Location = new System.Drawing.Point(90, 44);
            this._btnBackup.Name = "_btnBackup";
            this._btnBackup.Size = new System.Drawing.Size(128, 23);
            this._btnBackup.TabIndex = 1;
            this._btnBackup.Text = "Backup starten";
            this._btnBackup.Click += new System.EventHandler(this._btnBackup_Click);
            // 
            // _btnAbout
            // 
            this._btnAbout.Location = new System.Drawing.Point(292, 44);
            this._btnAbout.Name = "_btnAbout";
            this._btnAbout.Size = new System.Drawing.Size(128, 23);
            this._btnAbout.TabIndex = 2;
            this._btnAbout.Text = "Info";
            this._btnAbout.Click += new System.EventHandler(this._btnAbout_Click);
            // 
            // _lblStatus
            // 
            this._lblStatus.Location = new System.Drawing.Point(12, 78);
            this._lblStatus.Name = "_lblStatus";
            this._lblStatus.Size = new System.Drawing.Size(408, 40);
            // 
            // DlgBackup
            // 
            this.ClientSize = new System.Drawing.Size(432, 126);
            this.Controls.Add(this._lblBackupPath);
            this.Controls.Add(this._txtBackupPath);
            this.Controls.Add(this._btnBackup);
            this.Controls.Add(this._btnAbout);
            this.Controls.Add(this._lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "DlgBackup";
            this.Text = "mivenia Backup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Meldet den Benutzer an der Datenbank an; das verschlüsselte Passwort geht unverändert
        /// an picdb. Wirft bei falscher Kennung (Program zeigt die Meldung).
        /// </summary>
        public void Authenticate(string logon, string cryptedPW)
        {
            // A failed call also clears the flag, so an earlier successful login no longer enables
            // the backup.
            _bAuthenticated = WebConnectToDB(logon, cryptedPW) == 0;
            if (!_bAuthenticated)
                throw new Exception("Kennung und/oder Passwort falsch");
        }

        public void SetNewBackupPath(string path)
        {
            _txtBackupPath.Text = path;
        }

        public static void ShowOnlineHelp(string topic)
        {
            Help.ShowHelp(null, Path.Combine(Application.StartupPath, "mivenia.chm"), HelpNavigator.Topic, topic);
        }

        private void _btnBackup_Click(object sender, EventArgs e)
        {
            try
            {
                if (!_bAuthenticated)
                    throw new Exception("Kennung und Passwort des mivenia Admins benötigt.");
                if (_txtBackupPath.Text.Trim().Length == 0)
                    throw new Exception("Backup-Pfad benötigt.");

                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\mivenia");
                string miveniaPath = (string)key.GetValue("Programmverzeichnis");
                key.Close();

                // Target path: for source C:\m and dir C:\m\bin\x, Substring gives \bin\x and
                // TrimStart gives bin\x. Without the trim, Path.Combine would return the rooted
                // \bin\x on its own and ignore the backup path.
                foreach (string dir in Directory.GetDirectories(miveniaPath, "*", SearchOption.AllDirectories))
                    Directory.CreateDirectory(Path.Combine(_txtBackupPath.Text, dir.Substring(miveniaPath.Length).TrimStart('\\', '/')));
                // CreateDirectory also creates any missing parent folders, so this line ensures
                // the target exists even when the source has no subfolders.
                Directory.CreateDirectory(_txtBackupPath.Text);
                // Overwrite set to true lets a repeated backup into the same folder replace the
                // older copies.
                foreach (string file in Directory.GetFiles(miveniaPath, "*", SearchOption.AllDirectories))
                    File.Copy(file, Path.Combine(_txtBackupPath.Text, file.Substring(miveniaPath.Length).TrimStart('\\', '/')), true);

                _lblStatus.Text = "Backup nach " + _txtBackupPath.Text + " beendet.";
            }
            catch (Exception exc)
            {
                _lblStatus.Text = exc.Message;
            }
        }

        private void _btnAbout_Click(object sender, EventArgs e)
        {
            DlgAboutBox dlgAboutBox = new DlgAboutBox(System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable());
            dlgAboutBox.ShowDialog();
        }
    }
}
