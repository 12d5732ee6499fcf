/*
 * Starts the GFX main dialog as a single instance, using a named system mutex, and sends every
 * unhandled exception to one handler. That handler logs the exception, offers a diagnostics dialog
 * and exits. The process that creates the mutex runs the message loop. A later process warns the
 * user only when it was started without arguments, then ends.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.gfx.dialogs;
using com.mivenia.video.dialogs;

namespace com.mivenia.gfx.main
{
    static class Program
    {

        private static readonly ILog Logger = LogManager.GetLogger(typeof(Program));

        #region Beenden der Anwendung

        #region Variablen

        // Prüfung über das Mutex-Objekt (mit Objekt-Name), ob die Anwendung bereits gestartet wurde
        private static bool _ownsMutex;
        // Anwendungs-Referenz
        private static DlgGfxMain _mainDialog;

        #endregion

        [STAThread]
        static void Main(string[] args)
        {

            // Both handlers are registered before anything else, so exceptions from the setup
            // below also reach EndApplicationWithMessage. Application.ThreadException catches
            // exceptions from the UI thread, and the AppDomain event catches the rest.
            Application.ThreadException += ApplicationThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;

            // Globales Mutex-Objekt und prüfen ob die Anwendung bereits gestartet wurde
            Mutex instanceMutex = new Mutex(true, "weldaRia", out _ownsMutex);

            if (_ownsMutex)
            {
               
                // The default applies unless there is exactly one argument. With two or more
                // arguments the default is kept and nothing is logged.
                string parameter = "miveniaServer";
                if (args.Length == 1)
                {
                    parameter = args[0];
                    Logger.Debug("StartParm" + parameter);
                }
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Log settings are read only after the debug call above, so that call runs under
                // whatever logging configuration exists at that point.
                LogManager.ReadLogSettings();
                _mainDialog = new DlgGfxMain(parameter);
            // Run blocks until the main dialog closes. The KeepAlive call after it keeps the mutex
            // reachable until then, so garbage collection cannot finalize and release it while the
            // first instance is still running.
            Application.Run(_mainDialog);

                // Globales Mutex-Objekt wieder freigeben
                GC.KeepAlive(instanceMutex);
            }
            else
            {
                // A second instance started with arguments ends silently, with no message box.
                if (args.Length == 0)
                {
                    MessageBox.Show(@"Es ist aktuell noch eine GFX-Kernel Instanz aktiv." + Environment.NewLine + Environment.NewLine +
                        "Eventuell reagiert diese Instanz nicht mehr und muss geschlossen werden." + Environment.NewLine +
                        "Nutzen Sie dazu bitte den Taskmanager und beenden Sie den Prozess weldaria.exe", "Gfx-Kernel schließen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Alle Exceptions von AppDomain in dieser Methode (UnhandledException) verarbeiten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception )e.ExceptionObject;
            EndApplicationWithMessage(ex);
        }

        /// <summary>
        /// Alle Exceptions von Application in dieser Methode (ThreadException) schließlich verarbeiten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Exception ex = e.Exception;
            EndApplicationWithMessage(ex);

        }

        /// <summary>
        /// Freundliche Verabschiedung und natürlich Beenden der Anwendung
        /// </summary>
        /// <param name="ex"></param>
        private static void EndApplicationWithMessage(Exception ex)
        {
            // The same text, the message plus the stack trace, goes to the log and is handed to
            // the diagnostics dialog, so what the user sends matches the log entry.
            string logDebugInfo = "Information zum Fehler: " + ex.Message + Environment.NewLine +
                                  "Stack: " + Environment.NewLine + ex.StackTrace;
            string hinweis = "Es ist ein unerwarteter Anwendungsfehler aufgetreten. Das Programm-Modul muss darum nun beendet werden." + Environment.NewLine + Environment.NewLine +
                                "Bitte helfen Sie dabei, mivenia zu verbessern und senden die Diagnosedaten mit dem folgenden Dialog an den mivenia-Support - vielen Dank!" + Environment.NewLine + 
                                Environment.NewLine + "Möchten Sie die Diagnosedaten nun an mivenia übermitteln?";
            
            // Eintrag in das Log
            Logger.Error(logDebugInfo);
            // Fehlerausgabe an den User
            if (MessageBox.Show(hinweis,
                    "Unerwarteter Anwendungsfehler", MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
            {
                // ShowDialog blocks until the user closes the diagnostics dialog. Only after that
                // does the application exit.
                DlgDiagnose dlgDiagnose = new DlgDiagnose();
                dlgDiagnose.HinweisZumFehler = logDebugInfo;
                dlgDiagnose.ShowDialog();
                
            }
            // Natürlich verlassen wir aber auch die Anwendung
            Application.Exit();
            
        }

        #endregion
    }
}
