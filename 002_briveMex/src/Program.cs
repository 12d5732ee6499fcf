#region Using directives
using System;
using System.Windows.Forms;
using System.Threading;
#endregion

namespace briveMex
{
    static class Program
    {
        static bool ownsMutex;
        
        [STAThread]
        static void Main(string[] args)
        {
            string logon = "";
            String cryptedPW = "";
            
            // The named mutex is requested already owned; if another instance holds it,
            // ownsMutex is false and Main returns without showing any window.
            Mutex instanceMutex = new Mutex(true, "mivenia Backup", out ownsMutex);

            if (ownsMutex) //Programm nicht mehrfach starten
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                DlgBackup dlgBackup = new DlgBackup();
                try
                {
                    // With two or more arguments, the first is the logon and the second the
                    // encrypted password; authentication runs before the form is shown.
                    if (args.Length >= 2)
                    {
                        logon = args[0];
                        cryptedPW = args[1];
                        dlgBackup.Authenticate(logon, cryptedPW);
                    }

                    // A new backup path is taken only when there are exactly three arguments.
                    if (args.Length == 3) // evtl. gibt es einen neuen Backup-Pfad
                    {
                        String strNewBackupPath = args[2];
                        dlgBackup.SetNewBackupPath(strNewBackupPath); // new path
                    }

                    if (ownsMutex)
                        Application.Run(dlgBackup);
                }
                catch (Exception exc)
                {
                    String strMsg = exc.Message;
                    // Only one level of inner exception is appended to the message.
                    if (exc.InnerException != null)
                        strMsg += Environment.NewLine + exc.InnerException.Message;
                    MessageBox.Show(strMsg);
                }

                // Keeps the mutex reachable until Application.Run returns; if it were collected
                // earlier, a second instance could start.
                System.GC.KeepAlive(instanceMutex); // Mutex bis Programmende halten
            }
        }
    }
}
