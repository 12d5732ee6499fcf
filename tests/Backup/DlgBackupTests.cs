/*
 * Tests the backup dialog end to end on temporary folders: each test creates a dialog, optionally
 * authenticates and sets a target path, writes a mivenia folder whose location goes into HKLM,
 * then clicks a button and checks either the copied files or the status label. The registry value
 * is read when each test object is constructed and written back in Dispose, so a test leaves HKLM
 * as it found it. Single-instance behaviour is checked through Program.Main, called by reflection
 * while the test itself holds the named mutex.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using briveMex;
using Microsoft.Win32;
using Xunit;
using Assert = Xunit.Assert;

namespace tests.Backup
{
    /// <summary>
    /// Drives DlgBackup as briveMex's Program does: new, Authenticate(logon, cryptedPW), SetNewBackupPath, then the
    /// buttons of the shown window.
    /// </summary>
    public class DlgBackupTests : tests.Picdb.PicdbTest, IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this captures the value as it stood
        /// before each test, ready for Dispose to restore.
        /// </summary>
        private readonly object _programmverzeichnis = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\mivenia", "Programmverzeichnis", null);

        /// <summary>Mono keeps HKLM machine-wide: the mivenia folder goes back to what it was.</summary>
        void IDisposable.Dispose()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\mivenia"))
            {
                // DeleteValue with false does not throw when the value is missing, for example
                // when no test wrote it.
                if (_programmverzeichnis == null) key.DeleteValue("Programmverzeichnis", false);
                else key.SetValue("Programmverzeichnis", _programmverzeichnis);
            }
            // An explicit interface implementation cannot be called by its simple name, so this
            // calls the class's other accessible Dispose, not itself.
            Dispose();
        }

        static string Dir(string name)
        {
            // The "N" Guid format gives 32 hex digits with no hyphens, so each call makes a new,
            // distinct folder and tests never share a target.
            string dir = Path.Combine(Path.GetTempPath(), "briveMexTest_" + name + "_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A mivenia folder holding a file and a sub folder, named in HKLM SOFTWARE\mivenia.</summary>
        static string MiveniaFolder()
        {
            string mivenia = Dir("mivenia");
            File.WriteAllText(Path.Combine(mivenia, "picdb.db"), "daten");
            Directory.CreateDirectory(Path.Combine(mivenia, "log"));
            File.WriteAllText(Path.Combine(mivenia, "log", "picdb.log"), "log");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\mivenia"))
                key.SetValue("Programmverzeichnis", mivenia);
            return mivenia;
        }

        /// <summary>
        /// Show comes first because Button.PerformClick only raises Click when the button can be
        /// selected, which needs a visible window; the status label is read after the click has
        /// run.
        /// </summary>
        static string ClickBackup(DlgBackup dlg)
        {
            dlg.Show();
            ((Button)dlg.Controls["_btnBackup"]).PerformClick();
            return dlg.Controls["_lblStatus"].Text;
        }

        [Fact]
        public void LogonPasswordAndNewPath_BackupLandsInThatPath()
        {
            // The "neu" folder does not exist yet, so the test also expects the backup to create
            // the target, including the log sub folder.
            string backup = Path.Combine(Dir("ziel"), "neu");
            using (DlgBackup dlg = new DlgBackup())
            {
                dlg.Authenticate("admin", "admin");
                dlg.SetNewBackupPath(backup);
                MiveniaFolder();
                ClickBackup(dlg);
            }
            Assert.Equal("daten", File.ReadAllText(Path.Combine(backup, "picdb.db")));
            Assert.Equal("log", File.ReadAllText(Path.Combine(backup, "log", "picdb.log")));
        }

        [Fact]
        public void NoArguments_WindowBacksUpNothingWithoutLogon()
        {
            string backup = Dir("ziel");
            using (DlgBackup dlg = new DlgBackup())
            {
                dlg.SetNewBackupPath(backup);
                MiveniaFolder();
                Assert.Equal("Kennung und Passwort des mivenia Admins benötigt.", ClickBackup(dlg));
            }
            Assert.Empty(Directory.GetFileSystemEntries(backup));
        }

        [Fact]
        public void WrongPassword_ThrowsTheMessageProgramShows()
        {
            using (DlgBackup dlg = new DlgBackup())
            {
                Exception exc = Assert.ThrowsAny<Exception>(() => dlg.Authenticate("admin", "falsch"));
                Assert.Equal("Kennung und/oder Passwort falsch", exc.Message);
            }
        }

        [Fact]
        public void BackupPathThatCannotBeWritten_ShowsTheError()
        {
            // The target sits beneath an ordinary file, so its directory cannot be created; the
            // test only requires that the status does not report the backup as finished.
            string file = Path.Combine(Dir("datei"), "keinverzeichnis");
            File.WriteAllText(file, "");
            using (DlgBackup dlg = new DlgBackup())
            {
                dlg.Authenticate("admin", "admin");
                dlg.SetNewBackupPath(Path.Combine(file, "ziel"));
                MiveniaFolder();
                Assert.DoesNotContain("beendet", ClickBackup(dlg));
            }
        }

        [Fact]
        public void SecondInstance_ShowsNoWindow()
        {
            // The test owns the named mutex from the start, so the Main it invokes sees a running
            // instance; Main is private and static, hence the reflection and the empty argument
            // array.
            using (Mutex first = new Mutex(true, "mivenia Backup"))
            {
                MethodInfo main = typeof(DlgBackup).Assembly.GetType("briveMex.Program")
                    .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
                main.Invoke(null, new object[] { new string[0] });
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is DlgBackup);
                first.ReleaseMutex();
            }
        }

        [Fact]
        public void InfoButton_OpensAboutBoxWhoseHelpButtonClosesIt()
        {
            string shown = null;
            // A WinForms timer ticks only while a message loop runs, so the tick happens during
            // the About click; it stops itself so it runs once, records the title and clicks
            // button1, and shown stays null if the box never opened.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Form about = Application.OpenForms["DlgAboutBox"];
                shown = about.Text;
                ((Button)about.Controls["button1"]).PerformClick();
            };
            using (DlgBackup dlg = new DlgBackup())
            {
                dlg.Show();
                timer.Start();
                ((Button)dlg.Controls["_btnAbout"]).PerformClick();
            }
            Assert.Equal("Über mivenia Backup", shown);
        }
    }
}
