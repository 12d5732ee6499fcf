/*
 * Starts the query tool either as a Windows Forms dialog or as a console run, chosen by the number
 * of arguments in Main. Zero or two arguments create the dialog, authenticate it and run it as the
 * main form. Any other count attaches a console, parses options and runs the console query, and
 * the console scope then ends the process. Both unhandled-exception events lead to one handler
 * that logs the error, offers a diagnosis dialog and exits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;

namespace com.mivenia.query.main
{
  static class Program
  {
    private static readonly ILog Logger = LogManager.GetLogger(typeof(Program));

    /// <summary>
    /// -1 is the Win32 value that makes AttachConsole use the console of the parent process.
    /// </summary>
    const Int32 AttachParentProcess = -1;

    /// <summary>
    /// Set only in the two dialog branches of Main; it stays null when the console path runs.
    /// </summary>
    private static dialogs.DlgQuery _currentRunninglorneRaMainApplication;

    [System.Runtime.InteropServices.DllImport("kernel32.dll")]
    static extern bool AttachConsole(Int32 dwProcessId);

    [System.Runtime.InteropServices.DllImport("kernel32.dll")]
    static extern bool AllocConsole();

    [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
    static extern bool FreeConsole();

    /// <summary>
    /// Gives this Windows application a console for the lifetime of a using block.
    /// </summary>
    private class WindowsFormsConsoleScope : IDisposable
    {
      private readonly Boolean _exitOnDestruction;

      /// <summary>
      /// Reuses the console of the launching shell if there is one, otherwise opens a new console
      /// window.
      /// </summary>
      private static void Init()
      {
        if (!AttachConsole(AttachParentProcess))
        {
          AllocConsole();
        }
      }

      public WindowsFormsConsoleScope(Boolean exitOnDestruction)
      {
        _exitOnDestruction = exitOnDestruction;
        Init();
      }

      /// <summary>
      /// After the console is released, an Enter keystroke is sent to the foreground window. With
      /// exitOnDestruction true the process ends here with exit code 1, whether or not parsing
      /// succeeded.
      /// </summary>
      public void Dispose()
      {
        FreeConsole();
        SendKeys.SendWait("{ENTER}");
        if (_exitOnDestruction)
        {
          Environment.Exit(1);
        }
      }
    }

    [STAThread]
    static void Main(string[] args)
    {
      using (var tracer = LogManager.GetTracer(Logger))
      {
        // The handlers are attached before any form is created, so errors from the dialog's
        // construction and authentication reach them too.
        Application.ThreadException += ApplicationThreadException;
        AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        LogManager.ReadLogSettings();

        try
        {
          // Example: two arguments are taken as user and password, while one argument or three or
          // more choose the console path.
          if (args.Length == 0)
          {
            _currentRunninglorneRaMainApplication = new dialogs.DlgQuery();
            _currentRunninglorneRaMainApplication.Authenticate("", "");
          }
          else if (args.Length == 2)
          {
            var user = args[0];
            var pass = args[1];

            _currentRunninglorneRaMainApplication = new dialogs.DlgQuery();
            _currentRunninglorneRaMainApplication.Authenticate(user, pass);
          }
          else
          {
            // Disposing this scope exits the process, so this branch never reaches Application.Run
            // below.
            using (new WindowsFormsConsoleScope(true))
            {
              var cmdOptions = new QueryCmdLineOptions();
              var cmdLineParser = new CommandLine.Parser.CommandLineParser(
                new CommandLine.Parser.CommandLineParserSettings(Console.Error));

              if (cmdLineParser.ParseArguments(args, cmdOptions))
              {
                var current = new QueryConsole(cmdOptions);
                current.Run();
              }
            }
          }

          Application.Run(_currentRunninglorneRaMainApplication);
        }
        catch (Exception ex)
        {
          // Only the first inner exception's message is added; deeper inner exceptions are not
          // shown.
          string innerMsg = ex.Message;
          if (ex.InnerException != null)
            innerMsg += Environment.NewLine + ex.InnerException.Message;

          MessageBox.Show(innerMsg, "Fehler in lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      Exception ex = (Exception)e.ExceptionObject;
      EndApplicationWithMessage(ex);
    }

    private static void ApplicationThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
    {
      Exception ex = e.Exception;
      EndApplicationWithMessage(ex);
    }

    /// <summary>
    /// Logs the message and stack trace, then asks whether to send them; Yes opens the diagnosis
    /// dialog with that same text.
    /// </summary>
    private static void EndApplicationWithMessage(Exception ex)
    {
      string error = "Information zum Fehler: " + ex.Message + Environment.NewLine + "Stack: " + Environment.NewLine + ex.StackTrace;
      string msg = "Es ist ein unerwarteter Anwendungsfehler aufgetreten. Das Programm-Modul muss darum nun beendet werden." +
        Environment.NewLine + Environment.NewLine + "Bitte helfen Sie dabei, mivenia zu verbessern und senden die Diagnosedaten mit dem folgenden Dialog an den mivenia-Support - vielen Dank!" +
        Environment.NewLine + Environment.NewLine + "Möchten Sie die Diagnosedaten nun an mivenia übermitteln?";

      Logger.Error(error);

      if (MessageBox.Show(msg, "Unerwarteter Anwendungsfehler", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
      {
        dialogs.DlgDiagnose dlg = new dialogs.DlgDiagnose();
        dlg.HinweisZumFehler = error;
        dlg.ShowDialog();
      }

      // Runs whether or not the diagnosis dialog was shown.
      Application.Exit();
    }
  }
}
