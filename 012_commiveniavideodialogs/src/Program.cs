/*
 * Entry point of the video program. It hooks both unhandled-exception events first, lets only one
 * instance run through a named mutex, then builds DlgVideoconverterMain from zero, one or two
 * arguments and runs it. An exception that reaches either hook ends in EndApplicationWithMessage.
 * That method logs the message and stack, offers DlgDiagnose with the same text and then calls
 * Application.Exit.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.video.dialogs;

namespace com.mivenia.video.main
{
    /// <summary>
    /// Start of the video tool elbeLio: elbeLio [file [options]], options standard, editmode, grepmode, silent.
    /// </summary>
    static class Program
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Program));
        /// <summary>
        /// Set through the out parameter of the Mutex constructor; true only for the first process
        /// that created the mutex.
        /// </summary>
        private static bool _ownsMutex;

        [STAThread]
        static void Main(string[] args)
        {
            // Both handlers are registered before anything else runs, so errors during start-up
            // also reach EndApplicationWithMessage.
            Application.ThreadException += ApplicationThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;

            Mutex instanceMutex = new Mutex(true, "elbeLio", out _ownsMutex);
            // A second start finds the name taken and ends quietly without showing any window.
            if (!_ownsMutex) return;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            LogManager.ReadLogSettings();
            // Arguments after the second are not passed on; for example "film.mp4 editmode silent"
            // hands only film.mp4 and editmode to the dialog.
            var main = args.Length == 0 ? new DlgVideoconverterMain()
                : args.Length == 1 ? new DlgVideoconverterMain(args[0])
                : new DlgVideoconverterMain(args[0], args[1]);
            Application.Run(main);
            // Keeps the mutex reachable until Application.Run returns; otherwise the garbage
            // collector could free it earlier and a second instance could then start.
            GC.KeepAlive(instanceMutex);
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            EndApplicationWithMessage((Exception)e.ExceptionObject);
        }

        private static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            EndApplicationWithMessage(e.Exception);
        }

        /// <summary>
        /// Logs the error, offers the diagnose dialog with the error's details and ends the program.
        /// </summary>
        private static void EndApplicationWithMessage(Exception ex)
        {
            string logDebugInfo = "Information zum Fehler: " + ex.Message + Environment.NewLine +
                                  "Stack: " + Environment.NewLine + ex.StackTrace;
            string hinweis = "Es ist ein unerwarteter Anwendungsfehler aufgetreten. Das Programm-Modul muss darum nun beendet werden." + Environment.NewLine + Environment.NewLine +
                             "Bitte helfen Sie dabei, mivenia zu verbessern und senden die Diagnosedaten mit dem folgenden Dialog an den mivenia-Support - vielen Dank!" + Environment.NewLine +
                             Environment.NewLine + "Möchten Sie die Diagnosedaten nun an mivenia übermitteln?";
            Logger.Error(logDebugInfo);
            if (MessageBox.Show(hinweis, "Unerwarteter Anwendungsfehler", MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
            {
                var dlgDiagnose = new DlgDiagnose();
                dlgDiagnose.HinweisZumFehler = logDebugInfo;
                dlgDiagnose.ShowDialog();
            }
            Application.Exit();
        }
    }
}
