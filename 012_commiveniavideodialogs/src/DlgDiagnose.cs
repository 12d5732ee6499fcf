/*
 * Runs a Windows Forms dialog that shows five log files in tabs, each with search, save and clear
 * actions. It also lets the user switch tracing and set logger levels per namespace, and it turns
 * the logs plus the user's contact and error details into one support report. On Load the logs are
 * read into text boxes, and a tree of public classes is built by reflection and then coloured by
 * the level LogManager reports for each dotted path. Opening the third support sub-tab rebuilds
 * the report from those text boxes, the contact fields and the HKCU registry values. The send
 * button zips the report text with LogManager.MiveniaTraceFile, then either uploads it through the
 * debug web service when the network is reported online or moves the archive into a folder the
 * user picks.
 */
namespace com.mivenia.video.dialogs {
    using com.mivenia.framework.common;
    using com.mivenia.framework.common.logging;
    using com.mivenia.video.debugservice;
    using com.mivenia.video.Properties;
    using com.mivenia.video.tools;
    using ICSharpCode.SharpZipLib.Zip;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// The log text boxes are the working copy of the log files: every refresh overwrites them from
    /// disk, and the support report is built from their current text, not from the files.
    /// </summary>
    public class DlgDiagnose : Form {
        /// <summary>
        /// One folder picker serves every save action, so a Description set by either SaveData
        /// overload stays in place for later log-file saves in the same dialog.
        /// </summary>
        private readonly FolderBrowserDialog _folderBrowserDialog = new FolderBrowserDialog();
        /// <summary>
        /// Upload target for SendData; the constructor gives it a WebProxy only when the registry
        /// holds a non-empty proxy address.
        /// </summary>
        private readonly MiveniaDebugService _webService = new MiveniaDebugService();
        /// <summary>
        /// Shared tooltip provider; ApplyToolTips fills it on Load, and the network handler later
        /// replaces the text for btnSendData.
        /// </summary>
        private readonly ToolTip _formToolTip = new ToolTip();
        /// <summary>
        /// Path of the video converter log, read once from DlgVideoconverterMain.Logpath when the
        /// dialog is created. Unlike the other logs, it is deleted and copied directly with File
        /// methods rather than through LogManager.
        /// </summary>
        private readonly string _pathElbeLio = DlgVideoconverterMain.Logpath;
        /// <summary>
        /// Fixed paths under the program's log folder that are only read for display. Clearing,
        /// saving and size checks go through LogManager, so a refresh after those actions shows the
        /// change only if LogManager works on these same files.
        /// </summary>
        private readonly string _pathError = Application.StartupPath + "\\log\\error.log";
        private readonly string _pathInfo = Application.StartupPath + "\\log\\info.log";
        private readonly string _pathWarning = Application.StartupPath + "\\log\\warn.log";
        private readonly string _pathDebug = Application.StartupPath + "\\log\\debug.log";
        /// <summary>
        /// Explanatory tail appended to the tracing status in both DlgDiagnoseLoad and
        /// ChkTracingCheckedChanged, so both places build the label text the same way.
        /// </summary>
        private readonly string _infoOnTracing =
                "Sofern eingeschaltet werden alle Programmschritte in Logdateien aufgezeichnet und können " +
                "zur Fehleranalyse bei unerwartetem Programmverhalten sehr einfach an den mivenia Produktsupport geschickt werden." +
                Environment.NewLine + Environment.NewLine +
                "Hinweise zur Voreinstellung von Tracing finden Sie in der Onlinehilfe.";

        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgDiagnose));
        /// <summary>
        /// Raises OnlineStateChangedEvent, which DlgDiagnoseLoad subscribes to; IsOnline reads its
        /// current state.
        /// </summary>
        private readonly NetworkConnectionAvailability _networkConnectionAvailability = new NetworkConnectionAvailability();

        private IContainer components;
        private TabControl _tabControlDiagnose;
        private TabPage tabFehler;
        private TextBox txtFehler;
        private TabPage tabWarnings;
        private TextBox txtWarnungen;
        private TabPage tabInfos;
        private TextBox txtInfos;
        private TabPage tabDebug;
        private TextBox txtDebug;
        private Button _btnFindInError;
        private TextBox _txtFindInError;
        private Button _btnSaveAsErrorLogfile;
        private Button _btnClearError;
        private Button _btnFindInWarning;
        private TextBox _txtFindInWarning;
        private Button _btnSaveAsWarningLogfile;
        private Button _btnClearWarning;
        private Button _btnFindInInfo;
        private TextBox _txtFindInInfo;
        private Button _btnSaveAsInfoLogfile;
        private Button _btnClearInfo;
        private Button _btnFindInDebug;
        private TextBox _txtFindInDebug;
        private Button _btnSaveAsDebugLogfile;
        private Button _btnClearDebug;
        private TabPage iconWarningTracingSize;
        private GroupBox _frameDiagnoseEinstellungen;
        private GroupBox _frameInfoDiagnoseLevel;
        private CheckBox _chkTracing;
        private GroupBox _frameKlassenstruktur;
        private GroupBox _frameDiagnoseLevel;
        private ComboBox _cbLevels;
        private Label _txtSelectedClass;
        private TreeView treeView1;
        private ImageList _lstImagesTree;
        private Button btnClose;
        private GroupBox groupBox1;
        private TabPage tabPageSupport;
        private TabControl tabControlDiagnoseDatenSenden;
        private TabPage tabPageKontakt;
        private GroupBox groupBox2;
        private CheckBox chkContactAllowed;
        private TextBox txtEmail;
        private TextBox txtName;
        private Label label2;
        private Label label1;
        private TabPage tabPageErrorDescription;
        private TableLayoutPanel tableLayoutPanel2;
        private CheckBox chkReproducable;
        private Label label4;
        private TextBox txtErwarteterAblauf;
        private TextBox txtHinweiseZumFehler;
        private Label label3;
        private TabPage tabPageDiagnoseData;
        private Label label5;
        private TextBox txtDiagnosedaten;
        private Label _lblInfoText;
        private Label _lblInfoDiagnose;
        private Button btnClearAll;
        private Button btnSendToSupport;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel4;
        private TableLayoutPanel tableLayoutPanel5;
        private Button btnSendData;
        private TableLayoutPanel tableLayoutPanel6;
        private TableLayoutPanel tableLayoutPanel7;
        private Label lblInfoOnTracingSizes;
        private PictureBox IconWarningOnSize;
        private PictureBox IconErrorOnSize;
        private PictureBox IconOKOnSize;
        private TableLayoutPanel tableLayoutPanel3;
        private TabPage tabVideoConverter;
        private TextBox txtVideoConverter;
        private Button _btnFindInVideoConverter;
        private TextBox _txtFindInVideoconverter;
        private Button _btnSaveAsVideoconverterLogfile;
        private Button _btnClearVideoConverter;
        private Button btnDiagnosedatenBearbeiten;

        /// <summary>
        /// Read anew on every access, so each use in BtnSendDataClick sees the state at that
        /// moment.
        /// </summary>
        private bool IsOnline {
            get {
                return _networkConnectionAvailability.IsOnline;
            }
        }

        /// <summary>
        /// Lets calling code prefill the error description from outside the dialog.
        /// </summary>
        public string HinweisZumFehler {
            get {
                string txt;
                using (LogManager.GetTracer(Logger)) {
                    txt = txtHinweiseZumFehler.Text;
                }
                return txt;
            }
            // Besides storing the text, the setter brings the support tab and its
            // error-description sub-tab to the front, so the prefilled text is what the user sees
            // first.
            set {
                using (LogManager.GetTracer(Logger)) {
                    Logger.Info("txtHinweiseZumFehler: " + value);
                    txtHinweiseZumFehler.Text = value;
                    _tabControlDiagnose.SelectedTab = tabPageSupport;
                    tabControlDiagnoseDatenSenden.SelectedTab = tabPageErrorDescription;
                }
            }
        }

        /// <summary>
        /// HKCU subkey and value names that keep the contact data between sessions; MiveniaSettings
        /// also dumps every value under this key into the report.
        /// </summary>
        private const string MiveniaRegistryKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";
        private const string MiveniaEmailAddressUser = "EmailAddress";
        private const string MiveniaUserName = "BenutzerName";

        /// <summary>
        /// Reads the saved email from HKCU. A missing key, or any exception such as a value of
        /// another type failing the string cast, gives an empty string after logging the error.
        /// </summary>
        private static string EmailAddressUser {
            get {
                try {
                    using (var pixafekey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true)) {
                        if (pixafekey != null) {
                            // When the key exists but the value does not, GetValue yields null and
                            // the cast passes that null on to the caller.
                            return (string)pixafekey.GetValue(MiveniaEmailAddressUser);
                        }
                    }
                } catch (Exception e) {
                    Logger.Error("Failed to read registry setting for user email: " + e.Message);
                }
                return "";
            }
            // Writes only into an existing key, because OpenSubKey does not create it; without the
            // key the value is lost and only an error is logged.
            set {
                using (var tracer = LogManager.GetTracer(Logger)) {
                    try {
                        using (var masterkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true)) {
                            if (masterkey != null)
                                masterkey.SetValue(MiveniaEmailAddressUser, value);
                            else Logger.Error("Failed to write registry setting for user email: masterkey = null ");
                        }
                    } catch (Exception e) {
                        Logger.Error("Failed to write registry setting for user email: " + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Same read and write pattern as EmailAddressUser, for the user name value under the same
        /// key.
        /// </summary>
        private static string UserName {
            get {
                try {
                    using (var pixafekey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true)) {
                        if (pixafekey != null) {
                            return (string)pixafekey.GetValue(MiveniaUserName);
                        }
                    }
                } catch (Exception e) {
                    Logger.Error("Failed to read registry setting for user name: " + e.Message);
                }
                return "";
            }
            set {
                using (var tracer = LogManager.GetTracer(Logger)) {
                    try {
                        using (var masterkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true)) {
                            if (masterkey != null)
                                masterkey.SetValue(MiveniaUserName, value);
                            else Logger.Error("Failed to write registry setting for user Name: masterkey = null ");
                        }
                    } catch (Exception e) {
                        Logger.Error("Failed to write registry setting for user name: " + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the controls, attaches the key and closing handlers, and configures the web
        /// service proxy before the dialog is shown.
        /// </summary>
        public DlgDiagnose() {
            using (LogManager.GetTracer(Logger)) {
                // Has to run first because the handlers and the proxy setup below use fields it
                // creates.
                InitializeComponent();
                KeyDown += DlgDiagnoseKeyDown;
                Closing += DlgDiagnoseClosing;
                var proxyadd = GetMiveniaServiceProxy();
                if (!String.IsNullOrEmpty(proxyadd)) {
                    _webService.Proxy = new WebProxy(proxyadd);
                }
                // Attached after InitializeComponent, so the designer's initial SelectedIndex
                // assignment does not build the report during construction.
                tabControlDiagnoseDatenSenden.SelectedIndexChanged += TabControlDiagnoseDatenSendenSelectedIndexChanged;
            }
        }

        /// <summary>
        /// Stores the logger settings on every close, whether by Escape, the close button or the
        /// window frame, so level changes made in the tree persist.
        /// </summary>
        private static void DlgDiagnoseClosing(object sender, CancelEventArgs e) {
            LogManager.StoreLogSettings();
        }

        /// <summary>
        /// Receives keys from child controls too, because the designer sets KeyPreview; Escape
        /// therefore closes the dialog whichever control has focus.
        /// </summary>
        private void DlgDiagnoseKeyDown(object sender, KeyEventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                if (e.KeyCode == Keys.Escape) Close();
            }
        }

        /// <summary>
        /// Order matters: the tree must exist before DecorateNamespaceTree colours it, and the logs
        /// are loaded before the user can search them or open the report tab.
        /// </summary>
        private void DlgDiagnoseLoad(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                ApplyToolTips();
                // Fills the contact fields from the registry values that SendData wrote on an
                // earlier send.
                txtEmail.Text = EmailAddressUser;
                txtName.Text = UserName;

                ShowDebugFile(_pathDebug, txtDebug);
                ShowDebugFile(_pathError, txtFehler);
                ShowDebugFile(_pathWarning, txtWarnungen);
                ShowDebugFile(_pathInfo, txtInfos);
                ShowDebugFile(_pathElbeLio, txtVideoConverter);

                // GetAllClasses returns sorted dotted names, so siblings are added to the tree in
                // alphabetical order.
                var classes = GetAllClasses("com.mivenia");
                foreach (var cls in classes)
                    //Baum aufbauen
                    AddToNamespaceTree(cls, treeView1.Nodes);
                //Knoten einfaerben
                DecorateNamespaceTree(treeView1.Nodes);

                // Setting Checked can raise ChkTracingCheckedChanged, which writes the same value
                // back to LogManager. The label is set here again for the case where the value did
                // not change and no event fired.
                _chkTracing.Checked = LogManager.IsTraceEnabled;
                // Only later state changes update btnSendData; until the first event it keeps the
                // designer text for the online case.
                _networkConnectionAvailability.OnlineStateChangedEvent += _networkConnectionAvailability_OnlineStateChangedEvent;
                var enabled = _chkTracing.Checked ? "eingeschaltet." : "ausgeschaltet.";
                _lblInfoDiagnose.Text = "Tracing ist aktuell " + enabled + Environment.NewLine + Environment.NewLine + _infoOnTracing;
                // Runs last, so the icons and sizes show the state at opening.
                ShowLogfileSizes();
            }
        }

        /// <summary>
        /// Switches btnSendData between the upload wording and the ZIP-save wording, matching the
        /// path BtnSendDataClick will take.
        /// </summary>
        void _networkConnectionAvailability_OnlineStateChangedEvent(bool bIsOnline) {
            using (LogManager.GetTracer(Logger)) {
                Logger.Info("Network connection state switched to isonline = " + bIsOnline);
                if (bIsOnline) {
                    _formToolTip.SetToolTip(btnSendData,
                                            "Die eingegebenen und ermittelten Diagnosedaten an den mivenia Support senden.");
                    btnSendData.Text = "Diagnosedaten an mivenia senden";
                } else {
                    _formToolTip.SetToolTip(btnSendData,
                                            "Es besteht keine Internetverbindung." +
                                            Environment.NewLine +
                                            "Die eingegebenen und ermittelten Diagnosedaten in einer Zip-Datei speichern, um sie später zu versenden.");
                    btnSendData.Text = "Diagnosedaten in ZIP Datei speichern";
                }
            }
        }

        /// <summary>
        /// Queries five log files through LogManager and reduces their warning and error flags to
        /// one of three status icons.
        /// </summary>
        private void ShowLogfileSizes() {
            using (LogManager.GetTracer(Logger)) {
            bool warning = false;
            bool error = false;
            long errorSize, warningSize, infoSize, tracingSize, miveniaSize;
                // The flags are passed by ref through all five calls and never reset in between,
                // so one file raising a flag sets it for the whole display.
                LogManager.GetFileSize(LogManager.Logfiles.MiveniaTrace, out miveniaSize, ref warning, ref error);
                LogManager.GetFileSize(LogManager.Logfiles.Error, out errorSize, ref warning, ref error);
                LogManager.GetFileSize(LogManager.Logfiles.Warning, out warningSize, ref warning, ref error);
                LogManager.GetFileSize(LogManager.Logfiles.Trace, out tracingSize, ref warning, ref error);
                LogManager.GetFileSize(LogManager.Logfiles.Information, out infoSize, ref warning, ref error);

            // Exactly one icon is visible: error wins over warning, and OK appears only when
            // neither flag is set. For example, warning true and error true shows only the error
            // icon.
            IconWarningOnSize.Visible = (warning && !error);
            IconErrorOnSize.Visible = error;
                IconOKOnSize.Visible = !warning && !error;

                // The sizes are whatever numbers LogManager.GetFileSize returns, printed with an
                // MB label.
                lblInfoOnTracingSizes.Text = "Dateigrößen: " +
                                            "Informationen " + infoSize + " MB, " +
                                            "Fehler " + errorSize + " MB, " +
                                            "Warnungen " + warningSize + " MB, " +
                                                "technisches Protokoll " + tracingSize + " MB, " +
                                                "mivenia Diagnose " + miveniaSize + " MB";
            }
        }

        /// <summary>
        /// Builds the report only when the user switches to the diagnose data sub-tab, not at
        /// dialog load.
        /// </summary>
        private void TabControlDiagnoseDatenSendenSelectedIndexChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            // Index 2 is tabPageDiagnoseData. The report is rebuilt on every visit, so manual
            // edits made after btnDiagnosedatenBearbeiten are replaced when the user leaves this
            // tab and returns.
            if (tabControlDiagnoseDatenSenden.SelectedIndex == 2) {
                using (Suspender.ShowSandTimerAndSuspend(this))
                    txtDiagnosedaten.Text = ErmittleDiagnoseDaten();
            }
            }
        }

        /// <summary>
        /// Reads ServiceProxyURL from HKLM\SOFTWARE\mivenia. Returns "" when the key is missing or
        /// any exception occurs, and null when the key lacks the value; in both cases the
        /// constructor sets no proxy.
        /// </summary>
        public static string GetMiveniaServiceProxy()
        {
            using (LogManager.GetTracer(Logger)) {
            var proxy = "";
            try
            {
                var masterkeyMivenia = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\mivenia", false);
                if (masterkeyMivenia != null)
                {
                    proxy = (string)masterkeyMivenia.GetValue("ServiceProxyURL");
                    masterkeyMivenia.Close();
                    Logger.Info("Verwende folgenden Service-Proxy: " + proxy);
                }
            }
            catch (Exception e1)
            {
                Logger.Error("Problem beim Ermitteln des Service-Proxies: " + e1.Message);
            }
            return proxy;
            }
        }

        /// <summary>
        /// Produces the plain-text report that is shown in txtDiagnosedaten and later zipped. It
        /// contains a header with date, assembly, contact data and flags, then the two description
        /// fields, the five log texts and the registry dump.
        /// </summary>
        private string ErmittleDiagnoseDaten() {
            using (LogManager.GetTracer(Logger)) {
            // Reloads every log box first so the report carries each file's current content; the
            // sections below read the text boxes, not the files.
            ShowDebugFile(_pathDebug, txtDebug);
            ShowDebugFile(_pathError, txtFehler);
            ShowDebugFile(_pathWarning, txtWarnungen);
            ShowDebugFile(_pathInfo, txtInfos);
            ShowDebugFile(_pathElbeLio, txtVideoConverter);

            StringBuilder headerData = new StringBuilder();
            headerData.Append("mivenia Programm Diagnose" + Environment.NewLine +
                              "------------------------" + Environment.NewLine);
            // Date and time use the current culture's short formats, so the header format differs
            // between machines.
            headerData.Append("Datum         : " + DateTime.Now.ToShortDateString() + Environment.NewLine);
            headerData.Append("Uhrzeit       : " + DateTime.Now.ToShortTimeString() + Environment.NewLine);
            // GetName returns an AssemblyName whose string form is the full display name,
            // including the version. The 32 Bit suffix is fixed text, not a runtime check.
            headerData.Append("Programm-Modul: " + Assembly.GetExecutingAssembly().GetName(false) + " 32 Bit" +
                              Environment.NewLine);
            headerData.Append("Gesendet von  : ");
            // Each empty field is replaced by a placeholder so every header line is present. The
            // labels are padded to equal width so the colons line up.
            headerData.Append(!String.IsNullOrEmpty(txtName.Text)
                                  ? txtName.Text + Environment.NewLine
                                  : "keine Angabe" + Environment.NewLine);
            headerData.Append("Email         : ");
            headerData.Append(!String.IsNullOrEmpty(txtEmail.Text)
                                  ? txtEmail.Text + Environment.NewLine
                                  : "keine Angabe" + Environment.NewLine);
            headerData.Append(chkContactAllowed.Checked
                                  ? "Kontakt       : erlaubt" + Environment.NewLine
                                  : "Kontakt       : nicht erlaubt" + Environment.NewLine);
            headerData.Append(_chkTracing.Checked
                                  ? "Tracing       : aktiviert." + Environment.NewLine
                                  : "Tracing       : deaktiviert." + Environment.NewLine);
            headerData.Append(chkReproducable.Checked
                                  ? "Reproduzier   : Ja" + Environment.NewLine + Environment.NewLine
                                  : "Reproduzier   : Nein" + Environment.NewLine + Environment.NewLine);

            // Each section is a title, an underline, then either the text or a placeholder,
            // followed by a blank line. An empty txtHinweiseZumFehler yields the placeholder here;
            // SendData later writes its own placeholder into the box itself.
            headerData.Append("Fehlerbeschreibung:" + Environment.NewLine +
                              "-------------------" + Environment.NewLine +
                              (String.IsNullOrEmpty(txtHinweiseZumFehler.Text)
                                   ? "keine Angaben."
                                   : txtHinweiseZumFehler.Text) + Environment.NewLine + Environment.NewLine);
            headerData.Append("Erwarteter Ablauf:" + Environment.NewLine +
                              "------------------" + Environment.NewLine +
                              (String.IsNullOrEmpty(txtErwarteterAblauf.Text)
                                   ? "keine Angaben."
                                   : txtErwarteterAblauf.Text) + Environment.NewLine + Environment.NewLine);

            headerData.Append((String.IsNullOrEmpty(txtFehler.Text) ? "Fehlerprotokoll:" : "Fehlerprotokoll: ") +
                              Environment.NewLine +
                              "----------------" + Environment.NewLine +
                              (String.IsNullOrEmpty(txtFehler.Text) ? "Keine Fehler." : txtFehler.Text) +
                              Environment.NewLine + Environment.NewLine);

            headerData.Append("Warnungsprotokoll:" + Environment.NewLine +
                              "------------------" + Environment.NewLine +
                              (String.IsNullOrEmpty(txtWarnungen.Text)
                                   ? "Keine Warnungen."
                                   : txtWarnungen.Text) + Environment.NewLine + Environment.NewLine);

            headerData.Append("Infoprotokoll:" + Environment.NewLine +
                              "--------------" + Environment.NewLine +
                              (String.IsNullOrEmpty(txtInfos.Text)
                                   ? "Keine Informationen."
                                   : txtInfos.Text) + Environment.NewLine + Environment.NewLine);

            headerData.Append("Videokonverterprotokoll:" + Environment.NewLine +
                              "------------------------" + Environment.NewLine +
                              (String.IsNullOrEmpty(txtVideoConverter.Text)
                                   ? "Keine Informationen."
                                   : txtVideoConverter.Text) + Environment.NewLine + Environment.NewLine);

            headerData.Append("Technisches Protokoll:" + Environment.NewLine +
                              "----------------------" + Environment.NewLine +
                              (String.IsNullOrEmpty(txtDebug.Text)
                                   ? "Keine Informationen."
                                   : txtDebug.Text) + Environment.NewLine + Environment.NewLine);

            // Ends with the HKCU dump from MiveniaSettings, which adds its own trailing blank
            // line.
            headerData.Append("mivenia Settings:" + Environment.NewLine +
                              "----------------" + Environment.NewLine +
                              MiveniaSettings());
            return headerData.ToString();
        }
            }

        /// <summary>
        /// Dumps every value under MiveniaRegistryKey in HKCU into the report. A missing key gives
        /// only the trailing blank line. A value that isn't a string makes the cast throw, and the
        /// catch appends the message and skips the remaining values.
        /// </summary>
        private static string MiveniaSettings() {
            using (LogManager.GetTracer(Logger)) {
            StringBuilder data = new StringBuilder();
            try {
                using (var pixafekey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true)) {
                    if (pixafekey != null) {
                        string[] names = pixafekey.GetValueNames();
                        foreach (string nm in names) {
                            data.AppendLine(nm + ": " + (string)pixafekey.GetValue(nm));
                        }
                    }
                }
            } catch (Exception e) {
                data.AppendLine("Problem beim Ermitteln: " + e.Message);
            }
            data.AppendLine();

            return data.ToString();
        }
        }

        /// <summary>
        /// Assigns the help texts once on Load. btnSendData is left out here because the network
        /// handler sets its tooltip.
        /// </summary>
        private void ApplyToolTips() {
            using (LogManager.GetTracer(Logger)) {
            // ShowAlways makes the tips appear even while the dialog is not the active window.
            _formToolTip.ShowAlways = true;

            _formToolTip.SetToolTip(btnSendToSupport, "Diagnosedaten an den mivenia Support senden");
            _formToolTip.SetToolTip(btnClearAll, "Alle Programmprotokolle löschen");
            _formToolTip.SetToolTip(_chkTracing, "Protokollierung für den aktuellen Programmverlauf ändern.");
            _formToolTip.SetToolTip(_cbLevels, "Protokollierung für gewählte Programmteile ändern.");
            _formToolTip.SetToolTip(_btnFindInInfo, "Angegebenen Text im Info-Protokoll finden.");
            _formToolTip.SetToolTip(_btnFindInWarning, "Angegebenen Text im Warnungs-Protokoll finden.");
            _formToolTip.SetToolTip(_btnFindInError, "Angegebenen Text im Fehler-Protokoll finden.");
            _formToolTip.SetToolTip(_btnFindInVideoConverter, "Angegebenen Text im Videoconverter-Protokoll finden.");
            _formToolTip.SetToolTip(_btnFindInDebug, "Angegebenen Text im technischen Protokoll finden.");
            _formToolTip.SetToolTip(_btnSaveAsInfoLogfile, "Das Info-Protokoll in einer frei wählbaren Datei speichern.");
            _formToolTip.SetToolTip(_btnSaveAsErrorLogfile,
                                    "Das Fehler-Protokoll in einer frei wählbaren Datei speichern.");
            _formToolTip.SetToolTip(_btnSaveAsDebugLogfile,
                                    "Das technische Protokoll in einer frei wählbaren Datei speichern.");
            _formToolTip.SetToolTip(_btnSaveAsVideoconverterLogfile,
                                    "Das Videoconverter-Protokoll in einer frei wählbaren Datei speichern.");
            _formToolTip.SetToolTip(_btnSaveAsWarningLogfile,
                                    "Das Warnungs-Protokoll in einer frei wählbaren Datei speichern.");
            _formToolTip.SetToolTip(_btnClearDebug, "Das technische Protokoll leeren.");
            _formToolTip.SetToolTip(_btnClearInfo, "Das Info-Protokoll leeren.");
            _formToolTip.SetToolTip(_btnClearWarning, "Das Warnungs-Protokoll leeren.");
            _formToolTip.SetToolTip(_btnClearVideoConverter, "Das Videoconverter-Protokoll leeren.");
            _formToolTip.SetToolTip(_btnClearError, "Das Fehler-Protokoll leeren.");
            _formToolTip.SetToolTip(btnDiagnosedatenBearbeiten,
                                    "Hiermit können Sie die Diagnosedaten manuell bearteiten, um beispielsweise vertrauliche Daten zu entfernen.");
            _formToolTip.SetToolTip(_txtFindInWarning, "Geben Sie hier einen Text ein, den Sie im Protokoll finden möchten.");
            _formToolTip.SetToolTip(_txtFindInError, "Geben Sie hier einen Text ein, den Sie im Protokoll finden möchten.");
            _formToolTip.SetToolTip(_txtFindInInfo, "Geben Sie hier einen Text ein, den Sie im Protokoll finden möchten.");
            _formToolTip.SetToolTip(_txtFindInVideoconverter, "Geben Sie hier einen Text ein, den Sie im Protokoll finden möchten.");
            _formToolTip.SetToolTip(_txtFindInDebug, "Geben Sie hier einen Text ein, den Sie im Protokoll finden möchten.");
            }
        }

        /// <summary>
        /// Replaces the whole text box content with the file text, or with an empty string when the
        /// file does not exist.
        /// </summary>
        private static void ShowDebugFile(string pathFile, TextBox destination) {
            using (LogManager.GetTracer(Logger)) {
            destination.Text = ReadTextFile(pathFile);
            }
        }

        /// <summary>
        /// Reads the entire file in one go; a missing file gives an empty string rather than an
        /// exception.
        /// </summary>
        private static string ReadTextFile(string pathFile) {
            if (File.Exists(pathFile)) {
                //we need this overhead, because when another program already have opened the debug-file for write (like log4j)
                //we can not open them again and read the content otherwise.
                FileStream logFileStream = new FileStream(pathFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // Encoding.Default is the system's ANSI code page on the .NET Framework;
                // ZipContentToFile uses the same encoding when it writes the report out.
                using (StreamReader logFileReader = new StreamReader(logFileStream, Encoding.Default)) {
                    return logFileReader.ReadToEnd();
                }
            } else return "";
        }

        /// <summary>
        /// Ermittelt die Startposition des zu suchenden Textes.
        /// Gefundener Text wird markiert.
        /// </summary>
        private static void FindTextInTextBox(string textToFind, TextBox txtBox) {
            using (LogManager.GetTracer(Logger)) {
            // Keeps the highlight visible while focus stays on the search button.
            txtBox.HideSelection = false;
            // The search starts at the end of the current selection, so repeated clicks step to
            // the next hit. In "abcabc" with "bc", the first click finds 1, the next starts at 3
            // and finds 4, and the third starts at 6 and finds nothing.
            var pos = txtBox.Text.IndexOf(textToFind, txtBox.SelectionStart + txtBox.SelectionLength, StringComparison.Ordinal);
            if (pos >= 0) {
                txtBox.SelectionStart = pos;
                txtBox.SelectionLength = textToFind.Length;
            } else {
                // Wraps around to the start; in the example the third click lands on 1 again. The
                // comparison is ordinal, so case must match.
                pos = txtBox.Text.IndexOf(textToFind, StringComparison.Ordinal);
                if (pos >= 0) {
                    txtBox.SelectionStart = pos;
                    txtBox.SelectionLength = textToFind.Length;
                } else {
                    // With no hit anywhere, the selection collapses to the start and the user is
                    // told.
                    txtBox.SelectionStart = txtBox.SelectionLength = 0;
                    Logger.Info("Text nicht gefunden.");
                    MessageBox.Show("Text '" + textToFind + "' nicht gefunden.", "Suche im Text", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                }
            }
            // Scrolls so that the selection, or the start after a miss, is in view.
            txtBox.ScrollToCaret();
            }
        }

        /// <summary>
        /// Each Delete method clears its log through LogManager, logs the fact, then reloads the
        /// matching text box so the tab shows the file as it is after the clear.
        /// </summary>
        private void DeleteErrorLogfile() {
            using (LogManager.GetTracer(Logger)) {
            LogManager.ClearError();
            Logger.Info("Error-Logfile cleared successfully.");
            ShowDebugFile(_pathError, txtFehler);
            }
        }

        private void DeleteWarningLogfile() {
            using (LogManager.GetTracer(Logger)) {
            LogManager.ClearWarning();
            Logger.Info("Warning-Logfile cleared successfully.");
            ShowDebugFile(_pathWarning, txtWarnungen);
            }
        }

        private void DeleteInfoLogfile() {
            using (LogManager.GetTracer(Logger)) {
            LogManager.ClearInfo();
            Logger.Info("Info-Logfile cleared successfully.");
            ShowDebugFile(_pathInfo, txtInfos);
            }
        }

        private void DeleteTracingLogfile() {
            using (LogManager.GetTracer(Logger)) {
            LogManager.ClearDebug();
            Logger.Info("Debug-Logfile (Tracing) cleared successfully.");
            ShowDebugFile(_pathDebug, txtDebug);
            }
        }

        /// <summary>
        /// The find buttons start disabled in the designer. These handlers enable them only while
        /// there is search text, which keeps an empty string out of FindTextInTextBox.
        /// </summary>
        private void TxtFindInErrorTextChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            _btnFindInError.Enabled = (_txtFindInError.Text.Length > 0);
            }
        }

        private void TxtFindInWarningTextChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            _btnFindInWarning.Enabled = (_txtFindInWarning.Text.Length > 0);
            }
        }

        private void TxtFindInInfoTextChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            _btnFindInInfo.Enabled = (_txtFindInInfo.Text.Length > 0);
            }
        }

        private void TxtFindInDebugTextChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            _btnFindInDebug.Enabled = (_txtFindInDebug.Text.Length > 0);
            }
        }

        /// <summary>
        /// Each find button searches only the log box on its own tab.
        /// </summary>
        private void BtnFindInErrorClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            FindTextInTextBox(_txtFindInError.Text, txtFehler);
            }
        }

        private void BtnFindInWarningClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            FindTextInTextBox(_txtFindInWarning.Text, txtWarnungen);
            }
        }

        private void BtnFindInInfoClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            FindTextInTextBox(_txtFindInInfo.Text, txtInfos);
            }
        }

        private void BtnFindInDebugClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            FindTextInTextBox(_txtFindInDebug.Text, txtDebug);
            }
        }

        /// <summary>
        /// The save buttons hand the chosen folder to LogManager, which decides the file name; a
        /// cancelled dialog does nothing.
        /// </summary>
        private void BtnSaveAsErrorLogfileClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            if (_folderBrowserDialog.ShowDialog() == DialogResult.OK) {
                LogManager.SaveError(_folderBrowserDialog.SelectedPath);
                Logger.Info("Error-Logfile successfully saved to " + _folderBrowserDialog.SelectedPath);
            }
            }
        }

        private void BtnSaveAsWarningLogfileClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            if (_folderBrowserDialog.ShowDialog() == DialogResult.OK) {
                LogManager.SaveWarning(_folderBrowserDialog.SelectedPath);
                Logger.Info("Warning-Logfile successfully saved to " + _folderBrowserDialog.SelectedPath);
            }
            }
        }

        private void BtnSaveAsInfoLogfileClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            if (_folderBrowserDialog.ShowDialog() == DialogResult.OK) {
                LogManager.SaveInfo(_folderBrowserDialog.SelectedPath);
                Logger.Info("Info-Logfile successfully saved to " + _folderBrowserDialog.SelectedPath);
            }
            }
        }

        private void BtnSaveAsDebugLogfileClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            if (_folderBrowserDialog.ShowDialog() == DialogResult.OK) {
                LogManager.SaveDebug(_folderBrowserDialog.SelectedPath);
                Logger.Info("Debug-Logfile successfully saved to " + _folderBrowserDialog.SelectedPath);
            }
            }
        }

        private void BtnClearErrorClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            DeleteErrorLogfile();
            }
        }

        private void BtnClearWarningClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            DeleteWarningLogfile();
            }
        }

        private void BtnClearDebugClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            DeleteTracingLogfile();
            }
        }

        /// <summary>
        /// Applies the chosen level to the dotted path shown in _txtSelectedClass, then recolours
        /// the whole tree rather than just the selected node.
        /// </summary>
        private void CbLevelsSelectedIndexChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            // The label keeps its designer text "..." until a node is selected, so changes made
            // before any node is picked are skipped.
            if ((_cbLevels.SelectedItem != null) && (_txtSelectedClass.Text != "...")) {
                LogManager.ConfigureLogger(_txtSelectedClass.Text, _cbLevels.SelectedItem.ToString());
                DecorateNamespaceTree(treeView1.Nodes);
                // The info text follows the combo value; the empty entry falls through to the
                // default text in GetInfoString.
                _lblInfoText.Text = GetInfoString(_cbLevels.SelectedItem.ToString().ToUpper());
            }
            }
        }

        /// <summary>
        /// Shows the selected node's dotted path and reads its level back from the image index that
        /// DecorateNamespaceTree set.
        /// </summary>
        private void TreeView1AfterSelect(object sender, TreeViewEventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            _txtSelectedClass.Text = TreeNodePath(treeView1.SelectedNode);
            // Reverses the mapping in DecorateNamespaceTree: 5 is DEBUG, 4 INFO, 3 WARN, 2 ERROR,
            // and the folder and document images 0 and 1 mean no explicit level. Setting Text on
            // the drop-down list can change its selection and so raise
            // CbLevelsSelectedIndexChanged for the same path.
            switch (treeView1.SelectedNode.SelectedImageIndex) {
                case 5:
                    _cbLevels.Text = "DEBUG";
                    break;
                case 4:
                    _cbLevels.Text = "INFO";
                    break;
                case 3:
                    _cbLevels.Text = "WARN";
                    break;
                case 2:
                    _cbLevels.Text = "ERROR";
                    break;
                default:
                    _cbLevels.Text = "";
                    break;
            }
            }
        }

        /// <summary>
        /// Rebuilds the dotted name from the root, matching the strings produced by GetAllClasses
        /// and the logger names handed to LogManager. For example, nodes com, mivenia, video,
        /// dialogs, DlgDiagnose give "com.mivenia.video.dialogs.DlgDiagnose".
        /// </summary>
        private static string TreeNodePath(TreeNode tn) {
            string path = tn.Text;
            while (tn.Parent != null) {
                tn = tn.Parent;
                path = tn.Text + "." + path;
            }
            return path;
        }

        /// <summary>
        /// Level names are matched in upper case, and callers upper-case them first. Anything else,
        /// including an empty string, gets the text saying that the parent branches' settings
        /// apply.
        /// </summary>
        private static string GetInfoString(string level) {
            using (LogManager.GetTracer(Logger)) {
            switch (level) {
                case "DEBUG":
                    return
                        "In diesem Diagnoselevel (DEBUG) werden sehr feingranulare Informationen zum Programmverlauf protokolliert.";
                case "INFO":
                    return
                        "In diesem Diagnoselevel (INFO) werden allgemeine Informationen zum Programmverlauf protokolliert.";
                case "WARN":
                    return
                        "In diesem Diagnoselevel (WARN) werden Warnungen ausgegeben, die potentiell Probleme verursachen könnten.";
                case "ERROR":
                    return "In diesem Diagnoselevel (ERROR) werden nur Programmfehler protokolliert.";
                default:
                    return "Es wurde kein expliziter Diagnoselevel für den gewählten Codezweig definiert. " +
                           "Darum gelten die Einstellungen der übergeordneten Codezweige.";
            }
            }
        }

        /// <summary>
        /// Walks the tree depth-first and gives every node an image index from the level LogManager
        /// returns for its full dotted path, for namespace nodes as well as classes.
        /// </summary>
        private static void DecorateNamespaceTree(TreeNodeCollection tnc) {
            using (LogManager.GetTracer(Logger)) {
            foreach (TreeNode tn in tnc) {
                string path = TreeNodePath(tn);
                // Asked for every node, including namespace nodes such as com, so a level set on a
                // namespace shows on that node.
                string level = LogManager.GetLoggerLevel(path);

                //entsprechenden Knoten einfärben
                int level_nr;
                // The numbers are image slots in _lstImagesTree and must stay in step with the
                // switch in TreeView1AfterSelect; any unknown or empty level maps to 0.
                switch (level.ToUpper()) {
                    case "DEBUG":
                        level_nr = 5;
                        break;
                    case "INFO":
                        level_nr = 4;
                        break;
                    case "WARN":
                        level_nr = 3;
                        break;
                    case "ERROR":
                        level_nr = 2;
                        break;
                    default:
                        level_nr = 0;
                        break;
                }
                // Nodes without children are classes and get the document image when no level is
                // set, while nodes with children get the folder image. A tooltip is written only
                // when a level is present.
                if (tn.Nodes.Count == 0) {
                    if (level_nr == 0) {
                        //Leaf
                        tn.ImageIndex = 1;
                        tn.SelectedImageIndex = 1;
                    } else {
                        tn.ImageIndex = level_nr;
                        tn.SelectedImageIndex = level_nr;
                        tn.ToolTipText = GetInfoString(level.ToUpper());
                    }
                } else {
                    //node
                    if (level_nr == 0) {
                        tn.ImageIndex = 0;
                        tn.SelectedImageIndex = 0;
                    } else {
                        tn.ImageIndex = level_nr;
                        tn.SelectedImageIndex = level_nr;
                        tn.ToolTipText = GetInfoString(level.ToUpper());
                    }
                    // Recursion happens only for nodes with children, which is where the tree goes
                    // deeper.
                    DecorateNamespaceTree(tn.Nodes);
                }
            }
            }
        }

        /// <summary>
        /// Adds one dotted name segment by segment: "com.mivenia.Foo" puts "com" here and recurses
        /// with "mivenia.Foo" into its child nodes. FindNode keeps each segment unique per level,
        /// so shared namespaces merge into one branch. An empty name adds nothing.
        /// </summary>
        private static void AddToNamespaceTree(string cls, TreeNodeCollection tnc) {
            using (LogManager.GetTracer(Logger)) {
            if (cls.Length == 0) return;
            string part = cls; //Teilklasse oder Teilnamensraum
            // The split decides whether more levels follow: for "Foo", teile has one element and
            // part stays the whole string, which makes it a leaf.
            string[] teile = cls.Split('.');
            if (teile.Length > 1) part = teile[0]; // in dem fall muss der namensraum erst aufgebaut werden

            // A match means the segment already exists from an earlier class, so only the rest is
            // added below it; repeating a full name adds no new node.
            TreeNode eintrag = FindNode(tnc, part);

            if (eintrag != null) {
                if (teile.Length > 1) {
                    //rekursiv weitermachen
                    AddToNamespaceTree(cls.Substring(part.Length + 1), eintrag.Nodes);
                }
            } else {
                //neuen Klassennamenknoten in die Knotenliste des uebergeordneten Elements hinzufuegen
                eintrag = tnc.Add(part);
                if (teile.Length > 1) {
                    //rekursiv weitermachen
                    AddToNamespaceTree(cls.Substring(part.Length + 1), eintrag.Nodes);
                }
            }
            }
        }

        /// <summary>
        /// Collects the full names of public top-level classes whose namespace begins with the
        /// given prefix, from this assembly and from every assembly it references directly.
        /// </summary>
        private static IEnumerable<String> GetAllClasses(string nameSpace) {
            using (LogManager.GetTracer(Logger)) {
            //create an Assembly and use its GetExecutingAssembly Static Method
            //and set the result equal to an Assembly
            var asm = Assembly.GetExecutingAssembly();
            var refAsmNames = asm.GetReferencedAssemblies();
            var asmList = new List<Assembly>();
            // Assembly.Load brings each referenced assembly into the process, which is needed
            // before its types can be listed.
            foreach (var asmName in refAsmNames)
                asmList.Add(Assembly.Load(asmName));
            asmList.Add(asm);
            var types = new List<String>();
            foreach (var curAsm in asmList) {
                foreach (var tp in curAsm.GetTypes()) {
                    // StartsWith is a plain prefix test, so a namespace that merely begins with
                    // the same characters also matches. IsPublic is false for nested types, so
                    // those are left out.
                    if (tp.Namespace != null && (tp.Namespace.StartsWith(nameSpace) && tp.IsPublic && tp.IsClass)) {
                        types.Add(tp.Namespace + "." + tp.Name);
                    }
                }
            }
            // Sorted so the tree fills alphabetically, and each namespace prefix is added before
            // the deeper names that share it.
            types.Sort();
            return types;
            }
        }

        /// <summary>
        /// Linear search over one level only, comparing node text exactly; null tells the caller to
        /// add the node.
        /// </summary>
        private static TreeNode FindNode(TreeNodeCollection tnc, string name) {
            using (LogManager.GetTracer(Logger)) {
            foreach (TreeNode tn in tnc) {
                if (tn.Text == name) return tn;
            }
            return null;
            }
        }

        /// <summary>
        /// Applies the checkbox to LogManager at once rather than on close, and repeats the status
        /// label format used in DlgDiagnoseLoad.
        /// </summary>
        private void ChkTracingCheckedChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            LogManager.IsTraceEnabled = _chkTracing.Checked;
            var enabled = _chkTracing.Checked ? "eingeschaltet." : "ausgeschaltet.";
            _lblInfoDiagnose.Text = "Tracing ist aktuell " + enabled + Environment.NewLine + Environment.NewLine + _infoOnTracing;
            }
        }

        private void BtnClearInfoClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            DeleteInfoLogfile();
            }
        }

        /// <summary>
        /// The converter log is not managed by LogManager, so it is removed outright and the text
        /// box reloaded; after a successful delete, ReadTextFile finds no file and the box is
        /// emptied.
        /// </summary>
        private void DeleteVideoConverterLogfile() {
            using (LogManager.GetTracer(Logger)) {
            try {
                // File.Delete does not throw for a missing file, so an already absent log still
                // counts as cleared; lock or permission errors go to the warning log instead.
                File.Delete(_pathElbeLio);
                Logger.Info("Videoconverter-Logfile '" + _pathElbeLio + "' cleared successfully.");
            } catch (Exception) {
                Logger.Warn("Videoconverter-Logfile '" + _pathElbeLio + "' could not be deleted.");
            }
            ShowDebugFile(_pathElbeLio, txtVideoConverter);
            }
        }

        /// <summary>
        /// Clears the five displayed logs plus the file behind LogManager.ClearMiveniaLogfile, then
        /// refreshes the size line and status icons, which the single clear buttons do not do.
        /// </summary>
        private void BtnClearAllClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            DeleteErrorLogfile();
            DeleteInfoLogfile();
            DeleteTracingLogfile();
            DeleteWarningLogfile();
            DeleteVideoConverterLogfile();
            LogManager.ClearMiveniaLogfile();
            ShowLogfileSizes();
            }
        }

        private void BtnSendToSupportClick(object sender, EventArgs e) {
            _tabControlDiagnose.SelectedIndex = _tabControlDiagnose.TabCount - 1; // Support index
        }

        /// <summary>
        /// Picks upload or ZIP export from the network state, and shows the success message only
        /// when the chosen path returns true.
        /// </summary>
        private void BtnSendDataClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            // SendData returns false when the email checks stop it or the upload fails. SaveData returns false on
            // cancel or a failed move, and then no message is shown.
            var result = IsOnline ? SendData() : SaveData();
            if (result) {
                // Read again here, so the message matches the online state at this moment.
                if (IsOnline) {
                    if (chkContactAllowed.Checked)
                        MessageBox.Show(
                            "Die Übermittlung Ihrer Diagnosedaten an mivenia wurde erfolgreich abgeschlossen." + Environment.NewLine +
                            "Sie erhalten eine Email von uns, wenn wir die Analyse / Korrektur abgeschlossen haben.",
                            "Diagnosedaten Senden", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else MessageBox.Show("Die Übermittlung Ihrer Diagnosedaten an mivenia wurde erfolgreich abgeschlossen.",
                                         "Diagnosedaten Senden", MessageBoxButtons.OK, MessageBoxIcon.Information);
                } else
                    MessageBox.Show("Ihre Diagnosedaten wurden erfolgreich als ZIP-Datei abgespeichert." +
                                    Environment.NewLine + "Sie können diese an mivenia senden, sobald eine Verbindung mit dem Internet aufgebaut wurde.",
                                    "Diagnosedaten Speichern", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            }
        }

        /// <summary>
        /// Validates the email, saves the contact data, zips the current report and uploads it; on
        /// any upload failure the user is offered the manual save instead.
        /// </summary>
        private bool SendData() {
            using (LogManager.GetTracer(Logger)) {
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                // An email is required only when contact is allowed; an empty email with contact
                // switched off passes both checks.
                if (String.IsNullOrEmpty(txtEmail.Text) && chkContactAllowed.Checked) {
                    MessageBox.Show(
                        "Bitte geben Sie Ihre Email-Adresse an." + Environment.NewLine + Environment.NewLine +
                        "Sie erhalten dann eine Vorfallnummer zugeschickt, unter der wir den Fehler bearbeiten." + Environment.NewLine + Environment.NewLine +
                        "Wir verwenden die angegebene Email-Adresse ausschließlich zur Kommunikation und für Rückfragen zu dem Vorfall.",
                        "Bitte Email Adresse angeben", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                // A non-empty email must pass IsEmail even when contact is not allowed.
                if (!String.IsNullOrEmpty(txtEmail.Text) && !IsEmail(txtEmail.Text)) {
                    MessageBox.Show(
                        "Bitte geben Sie Ihre Email-Adresse an - die eingegebene Adresse ist fehlerhaft." + Environment.NewLine + Environment.NewLine +
                        "Sie erhalten dann eine Vorfallnummer zugeschickt, unter der wir den Fehler bearbeiten." + Environment.NewLine + Environment.NewLine +
                        "Wir verwenden die angegebene Email-Adresse ausschließlich zur Kommunikation und für Rückfragen zu dem Vorfall.",
                        "Email Adresse fehlerhaft", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                // Stored before the upload, so the values are kept for the next dialog even when
                // sending fails.
                EmailAddressUser = txtEmail.Text;
                UserName = txtName.Text;
                // Writes the placeholder into the box itself so the DebugInfo description is never
                // empty; the report text that was already built does not change.
                if (String.IsNullOrEmpty(txtHinweiseZumFehler.Text)) {
                    txtHinweiseZumFehler.Text = "Keine Angaben.";
                }
                // Metadata sent alongside the archive. Newlines in the description become the #NL#
                // token, and an empty name or email gets a fixed default.
                var debugInfo = new DebugInfo {
                    Author = String.IsNullOrEmpty(txtName.Text) ? "unbekannt" : txtName.Text,
                    AuthorMail = String.IsNullOrEmpty(txtEmail.Text) ? "support@vendor.example" : txtEmail.Text,
                    Description = txtHinweiseZumFehler.Text.Replace(Environment.NewLine, "#NL#"),
                    ModuleName = "elbeLio",
                    InformAuthorOnProcessing = chkContactAllowed.Checked,
                    ErrorIsReproducable = chkReproducable.Checked
                };
                // GetTempFileName creates an empty file with a unique name, which ZipContentToFile
                // then overwrites.
                var tmpFile = Path.GetTempFileName();
                // The archive holds txtDiagnosedaten exactly as currently shown, including manual
                // edits, not a freshly built report.
                ZipContentToFile(txtDiagnosedaten.Text, LogManager.MiveniaTraceFile, tmpFile);
                try {
                    // The temp file is deleted only after a successful upload.
                    _webService.Upload(File.ReadAllBytes(tmpFile), debugInfo);
                    File.Delete(tmpFile);
                } catch (WebException) {
                    MessageBox.Show("Der mivenia Server ist aktuell nicht verfügbar." + Environment.NewLine +
                                    "Bitte versuchen Sie es später erneut.",
                                    "mivenia Server", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // SaveData moves the archive away from tmpFile; when it returns false, for
                    // example on cancel, the temporary archive stays where it is.
                    if (SaveData(tmpFile)) {
                        File.Delete(tmpFile);
                    }
                    return false;
                } catch (Exception e) {
                    MessageBox.Show("Beim Aufruf des mivenia Servers kam es zu einem Fehler: " + Environment.NewLine + Environment.NewLine +
                                    e.Message + Environment.NewLine + Environment.NewLine +
                                    "Bitte versuchen Sie es später erneut.",
                                    "mivenia Server", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (SaveData(tmpFile)) {
                        File.Delete(tmpFile);
                    }
                    return false;
                }
                // Reached only after a successful upload.
                return true;
            }
            }
        }

        /// <summary>
        /// Fallback for a failed upload: moves an already built archive into a chosen folder under
        /// its temporary file name, replacing any file of that name there.
        /// </summary>
        private bool SaveData(string tmpFile) {
            using (LogManager.GetTracer(Logger)) {
            _folderBrowserDialog.Description = "Zielverzeichnis für Diagnoseinfodatei";
            if (_folderBrowserDialog.ShowDialog() == DialogResult.OK) {
                // The target keeps the temp file's own name, not miveniaDiagnose.zip as in the
                // parameterless SaveData.
                var fileName = Path.GetFileName(tmpFile);
                try {
                        if (_folderBrowserDialog != null && fileName != null) {
                    var target = Path.Combine(_folderBrowserDialog.SelectedPath, fileName);
                    // File.Move does not overwrite, so an existing target is removed first.
                    if (File.Exists(target)) File.Delete(target);
                    File.Move(tmpFile, target);
                            return true;
                }
                        // Sends the null case into the same catch, so the user sees one message
                        // for every failure.
                        throw new Exception("Pfad oder Datei ungültig");
                    } catch (Exception) {
                    MessageBox.Show("Im angegebnenen Verzeichnis kann die Datei " + fileName + " nicht geschrieben werden." + Environment.NewLine + Environment.NewLine +
                                    "Wählen Sie einen anderen Ordner und versuchen es bitte erneut.",
                                    "Diagnosedatei speichern", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            return false;
            }
        }

        /// <summary>
        /// Offline path. The archive is built only after a folder is chosen, so cancelling creates
        /// nothing. The fixed name miveniaDiagnose.zip replaces an earlier export, and the delete
        /// comes first because File.Move does not overwrite. After a failed delete or move, the
        /// temp file is left behind.
        /// </summary>
        private bool SaveData() {
            using (LogManager.GetTracer(Logger)) {
            //ask where to safe the file
            _folderBrowserDialog.Description = "Zielverzeichnis für Diagnoseinfodatei";
            if (_folderBrowserDialog.ShowDialog() == DialogResult.OK) {
                var tmpFile = Path.GetTempFileName();
                ZipContentToFile(txtDiagnosedaten.Text, LogManager.MiveniaTraceFile, tmpFile);
                // Plain string concatenation with a backslash builds the fixed target path in the
                // chosen folder.
                var fileName = _folderBrowserDialog.SelectedPath + "\\miveniaDiagnose.zip";
                if (File.Exists(fileName)) {
                    try {
                        File.Delete(fileName);
                    }
                    catch (Exception) {
                        MessageBox.Show("Im angegebnenen Verzeichnis kann die existierende Datei " + fileName + " nicht überschrieben werden." + Environment.NewLine + Environment.NewLine +
                                        "Wählen Sie einen anderen Ordner und versuchen es bitte erneut.",
                                        "Diagnosedatei speichern", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
                try {
                    File.Move(tmpFile, fileName);
                } catch (Exception) {
                        MessageBox.Show("Im angegebnenen Verzeichnis kann die existierende Datei " + fileName + " nicht überschrieben werden." + Environment.NewLine + Environment.NewLine +
                                        "Wählen Sie einen anderen Ordner und versuchen es bitte erneut.",
                                        "Diagnosedatei speichern", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                return true;
            }
            return false;
            }
        }

        /// <summary>
        /// Checks the address shape with a regular expression; null or empty input returns false.
        /// </summary>
        private static bool IsEmail(string inputEmail) {
            if (!string.IsNullOrEmpty(inputEmail)) {
                var re = new Regex(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                                   @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                                   @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
                if (re.IsMatch(inputEmail)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates a tmp file with a zipped version of String parameter content in it.
        /// </summary>
        /// <param name="content">String with unzipped info</param>
        private static void ZipContentToFile(string content, string additionalFile, string destinationFileName) {
            // Writes one ZIP entry holding the report text and, when the trace file is usable, its
            // bytes right after the report in that same entry. Disposing the ZipOutputStream
            // finishes the archive.
            using (var zipOutputStream = new ZipOutputStream(File.Create(destinationFileName))) {
                // Errors are logged, not thrown, so callers always go on to use whatever the file
                // holds.
                try {
                    byte[] buffer = new byte[4096];
                    zipOutputStream.SetLevel(9); // 9 is the maximum compression
                    ZipEntry entry = new ZipEntry("diagnose.log");
                    entry.DateTime = DateTime.Now;
                    zipOutputStream.PutNextEntry(entry);
                    // The report is encoded with Encoding.Default, the same encoding ReadTextFile
                    // used to read the logs.
                    byte[] contentData = Encoding.Default.GetBytes(content);
                    zipOutputStream.Write(contentData, 0, contentData.Length);
                    // Problems with the trace file are caught separately, so the report already
                    // written still ends up in the archive.
                    if (!string.IsNullOrEmpty(additionalFile)) {
                        try {
                            if (File.Exists(additionalFile)) {
                                FileInfo traceFileInfo = new FileInfo(additionalFile);
                                // Integer division by 1,000,000 truncates: 5,900,000 bytes gives 5
                                // and is copied whole, while 7,500,000 bytes gives 7 and takes the
                                // tail branch.
                                var sizeMB = traceFileInfo.Length / 1000000L;
                                if (sizeMB <= 5L) {
                                    using (FileStream logFileReader = File.OpenRead(additionalFile)) {
                                        int bytesRead;
                                        do {
                                            // Copies in 4096-byte blocks until Read returns 0; the
                                            // final zero-length write adds nothing.
                                            bytesRead = logFileReader.Read(buffer, 0, buffer.Length);
                                            zipOutputStream.Write(buffer, 0, bytesRead);
                                        } while (bytesRead > 0);
                                    }
                                } else {
                                    // Seeks 3,000,000 bytes back from the end, so for a
                                    // 7,500,000-byte file reading starts at offset 4,500,000 and
                                    // the last 3,000,000 bytes go into the entry.
                                    using (FileStream logFileReader = File.OpenRead(additionalFile)) {
                                        // we are reousrce saver - only last 3 mb of zip
                                        logFileReader.Seek(-3000000L, SeekOrigin.End);
                                        int bytesRead;
                                        do {
                                            bytesRead = logFileReader.Read(buffer, 0, buffer.Length);
                                            zipOutputStream.Write(buffer, 0, bytesRead);
                                        } while (bytesRead > 0);
                                    }
                                    // The prompt appears while the archive is still open. Choosing
                                    // Yes deletes the trace file, and a failed delete is only
                                    // logged.
                                    if (MessageBox.Show("Die mivenia Diagnosedatei ist sehr groß ( " + sizeMB + " MegaByte )" +
                                                        Environment.NewLine + "Möchten Sie die Datei löschen?", "Große Diagnosedatei",
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                                        try {
                                            File.Delete(additionalFile);
                                        } catch (Exception e) {
                                            Logger.Error("unable to delete diagnose file: " + e.Message);
                                        }
                                    }
                                }
                            }
                        } catch (Exception e) {
                            Logger.Error("Problem bei der Verarbeitung der Zusatzdatei " + additionalFile + " : " + e.Message);
                        }
                    }
                } catch (Exception e) {
                    Logger.Error("Problem beim Einpacken: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Same enable rule as the other find boxes, for the converter log tab.
        /// </summary>
        private void TxtFindInVideoconverterTextChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            _btnFindInVideoConverter.Enabled = (_txtFindInVideoconverter.Text.Length > 0);
            }
        }

        private void BtnFindInVideoConverterClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            FindTextInTextBox(_txtFindInVideoconverter.Text, txtVideoConverter);
            }
        }

        /// <summary>
        /// Copies the converter log into the chosen folder under its own file name, overwriting an
        /// existing copy; failures are logged and shown to the user rather than thrown.
        /// </summary>
        private void BtnSaveAsVideoconverterLogfileClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            if (_folderBrowserDialog.ShowDialog() == DialogResult.OK) {
                try {
                    File.Copy(_pathElbeLio, Path.Combine(_folderBrowserDialog.SelectedPath, Path.GetFileName(_pathElbeLio)), true);
                    Logger.Info("Videoconverter-Logfile successfully saved to " + _folderBrowserDialog.SelectedPath);
                } catch (Exception ex) {
                    Logger.Error("Videoconverter-Logfile could not be saved to " + _folderBrowserDialog.SelectedPath + ": " + ex.Message);
                    MessageBox.Show("Das Videoconverter-Protokoll konnte nicht gespeichert werden: " + ex.Message,
                                    "Protokoll speichern", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            }
        }

        private void BtnClearVideoConverterClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
            DeleteVideoConverterLogfile();
            }
        }

        /// <summary>
        /// Only unlocks txtDiagnosedaten for editing; it stays editable for the rest of the
        /// dialog's life.
        /// </summary>
        private void BtnDiagnosedatenBearbeitenClick(object sender, EventArgs e) {
            txtDiagnosedaten.ReadOnly = false;
        }

        /// <summary>
        /// Standard form disposal; components owns _lstImagesTree, so disposing it releases the
        /// image list together with the form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Other code relies on this order. _tabControlDiagnose gets tabPageSupport last
        /// (BtnSendToSupportClick), and tabControlDiagnoseDatenSenden gets tabPageDiagnoseData
        /// third (index 2 in TabControlDiagnoseDatenSendenSelectedIndexChanged). The _lstImagesTree
        /// slots 0 to 5 are folder, document, then the ERROR, WARN, INFO and DEBUG flags used by
        /// the tree code.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(DlgDiagnose));
            _tabControlDiagnose = new TabControl();
            iconWarningTracingSize = new TabPage();
            _frameDiagnoseEinstellungen = new GroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            _frameInfoDiagnoseLevel = new GroupBox();
            _lblInfoText = new Label();
            tableLayoutPanel4 = new TableLayoutPanel();
            btnSendToSupport = new Button();
            _chkTracing = new CheckBox();
            groupBox1 = new GroupBox();
            tableLayoutPanel6 = new TableLayoutPanel();
            _lblInfoDiagnose = new Label();
            tableLayoutPanel7 = new TableLayoutPanel();
            IconWarningOnSize = new PictureBox();
            IconErrorOnSize = new PictureBox();
            btnClearAll = new Button();
            lblInfoOnTracingSizes = new Label();
            IconOKOnSize = new PictureBox();
            _frameKlassenstruktur = new GroupBox();
            _frameDiagnoseLevel = new GroupBox();
            _cbLevels = new ComboBox();
            _txtSelectedClass = new Label();
            treeView1 = new TreeView();
            _lstImagesTree = new ImageList(components);
            tabInfos = new TabPage();
            _btnFindInInfo = new Button();
            _txtFindInInfo = new TextBox();
            txtInfos = new TextBox();
            _btnSaveAsInfoLogfile = new Button();
            _btnClearInfo = new Button();
            tabFehler = new TabPage();
            _btnFindInError = new Button();
            _txtFindInError = new TextBox();
            txtFehler = new TextBox();
            _btnSaveAsErrorLogfile = new Button();
            _btnClearError = new Button();
            tabWarnings = new TabPage();
            _btnFindInWarning = new Button();
            _txtFindInWarning = new TextBox();
            txtWarnungen = new TextBox();
            _btnSaveAsWarningLogfile = new Button();
            _btnClearWarning = new Button();
            tabDebug = new TabPage();
            _btnFindInDebug = new Button();
            _txtFindInDebug = new TextBox();
            txtDebug = new TextBox();
            _btnSaveAsDebugLogfile = new Button();
            _btnClearDebug = new Button();
            tabVideoConverter = new TabPage();
            _btnFindInVideoConverter = new Button();
            _txtFindInVideoconverter = new TextBox();
            _btnSaveAsVideoconverterLogfile = new Button();
            _btnClearVideoConverter = new Button();
            txtVideoConverter = new TextBox();
            tabPageSupport = new TabPage();
            tabControlDiagnoseDatenSenden = new TabControl();
            tabPageKontakt = new TabPage();
            groupBox2 = new GroupBox();
            chkContactAllowed = new CheckBox();
            txtEmail = new TextBox();
            txtName = new TextBox();
            label2 = new Label();
            label1 = new Label();
            tabPageErrorDescription = new TabPage();
            tableLayoutPanel2 = new TableLayoutPanel();
            chkReproducable = new CheckBox();
            label4 = new Label();
            txtErwarteterAblauf = new TextBox();
            txtHinweiseZumFehler = new TextBox();
            label3 = new Label();
            tabPageDiagnoseData = new TabPage();
            tableLayoutPanel3 = new TableLayoutPanel();
            tableLayoutPanel5 = new TableLayoutPanel();
            label5 = new Label();
            btnSendData = new Button();
            txtDiagnosedaten = new TextBox();
            btnClose = new Button();
            btnDiagnosedatenBearbeiten = new Button();
            _tabControlDiagnose.SuspendLayout();
            iconWarningTracingSize.SuspendLayout();
            _frameDiagnoseEinstellungen.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            _frameInfoDiagnoseLevel.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            groupBox1.SuspendLayout();
            tableLayoutPanel6.SuspendLayout();
            tableLayoutPanel7.SuspendLayout();
            ((ISupportInitialize)IconWarningOnSize).BeginInit();
            ((ISupportInitialize)IconErrorOnSize).BeginInit();
            ((ISupportInitialize)IconOKOnSize).BeginInit();
            _frameKlassenstruktur.SuspendLayout();
            _frameDiagnoseLevel.SuspendLayout();
            tabInfos.SuspendLayout();
            tabFehler.SuspendLayout();
            tabWarnings.SuspendLayout();
            tabDebug.SuspendLayout();
            tabVideoConverter.SuspendLayout();
            tabPageSupport.SuspendLayout();
            tabControlDiagnoseDatenSenden.SuspendLayout();
            tabPageKontakt.SuspendLayout();
            groupBox2.SuspendLayout();
            tabPageErrorDescription.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tabPageDiagnoseData.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            tableLayoutPanel5.SuspendLayout();
            SuspendLayout();
            // 
            // _tabControlDiagnose
            // 
            _tabControlDiagnose.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _tabControlDiagnose.Controls.Add(iconWarningTracingSize);
            _tabControlDiagnose.Controls.Add(tabInfos);
            _tabControlDiagnose.Controls.Add(tabFehler);
            _tabControlDiagnose.Controls.Add(tabWarnings);
            _tabControlDiagnose.Controls.Add(tabDebug);
            _tabControlDiagnose.Controls.Add(tabVideoConverter);
            _tabControlDiagnose.Controls.Add(tabPageSupport);
            _tabControlDiagnose.Location = new Point(12, 12);
            _tabControlDiagnose.Name = "_tabControlDiagnose";
            _tabControlDiagnose.SelectedIndex = 0;
            _tabControlDiagnose.Size = new Size(846, 407);
            _tabControlDiagnose.TabIndex = 2;
            // 
            // iconWarningTracingSize
            // 
            iconWarningTracingSize.BackColor = Color.Transparent;
            iconWarningTracingSize.Controls.Add(_frameDiagnoseEinstellungen);
            iconWarningTracingSize.Controls.Add(_frameKlassenstruktur);
            iconWarningTracingSize.Location = new Point(4, 22);
            iconWarningTracingSize.Name = "iconWarningTracingSize";
            iconWarningTracingSize.Size = new Size(838, 381);
            iconWarningTracingSize.TabIndex = 5;
            iconWarningTracingSize.Text = "Einstellungen";
            iconWarningTracingSize.UseVisualStyleBackColor = true;
            // 
            // _frameDiagnoseEinstellungen
            // 
            _frameDiagnoseEinstellungen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            _frameDiagnoseEinstellungen.Controls.Add(tableLayoutPanel1);
            _frameDiagnoseEinstellungen.Location = new Point(491, 3);
            _frameDiagnoseEinstellungen.Name = "_frameDiagnoseEinstellungen";
            _frameDiagnoseEinstellungen.Size = new Size(329, 366);
            _frameDiagnoseEinstellungen.TabIndex = 4;
            _frameDiagnoseEinstellungen.TabStop = false;
            _frameDiagnoseEinstellungen.Text = "Diagnose Einstellungen";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(_frameInfoDiagnoseLevel, 0, 2);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel4, 0, 0);
            tableLayoutPanel1.Controls.Add(groupBox1, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(3, 16);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 66.54135F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.45864F));
            tableLayoutPanel1.Size = new Size(323, 347);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // _frameInfoDiagnoseLevel
            // 
            _frameInfoDiagnoseLevel.Controls.Add(_lblInfoText);
            _frameInfoDiagnoseLevel.Dock = DockStyle.Fill;
            _frameInfoDiagnoseLevel.Location = new Point(6, 250);
            _frameInfoDiagnoseLevel.Margin = new Padding(6);
            _frameInfoDiagnoseLevel.Name = "_frameInfoDiagnoseLevel";
            _frameInfoDiagnoseLevel.Padding = new Padding(6);
            _frameInfoDiagnoseLevel.Size = new Size(311, 91);
            _frameInfoDiagnoseLevel.TabIndex = 11;
            _frameInfoDiagnoseLevel.TabStop = false;
            _frameInfoDiagnoseLevel.Text = "Info zum Diagnoselevel";
            // 
            // _lblInfoText
            // 
            _lblInfoText.Dock = DockStyle.Fill;
            _lblInfoText.Location = new Point(6, 19);
            _lblInfoText.Name = "_lblInfoText";
            _lblInfoText.Size = new Size(299, 66);
            _lblInfoText.TabIndex = 0;
            _lblInfoText.Text = "Wählen Sie einen Codezweig, um dessen Diagnoselevel anzuzeigen oder zu ändern.";
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel4.Controls.Add(btnSendToSupport, 1, 0);
            tableLayoutPanel4.Controls.Add(_chkTracing, 0, 0);
            tableLayoutPanel4.Dock = DockStyle.Fill;
            tableLayoutPanel4.Location = new Point(3, 3);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.Padding = new Padding(5);
            tableLayoutPanel4.RowCount = 1;
            tableLayoutPanel4.RowStyles.Add(new RowStyle());
            tableLayoutPanel4.Size = new Size(317, 34);
            tableLayoutPanel4.TabIndex = 0;
            // 
            // btnSendToSupport
            // 
            btnSendToSupport.AutoSize = true;
            btnSendToSupport.Dock = DockStyle.Fill;
            btnSendToSupport.FlatAppearance.BorderColor = SystemColors.Control;
            btnSendToSupport.FlatAppearance.BorderSize = 0;
            btnSendToSupport.FlatStyle = FlatStyle.Flat;
            btnSendToSupport.Image = Resources.Mail;
            btnSendToSupport.Location = new Point(285, 8);
            btnSendToSupport.Name = "btnSendToSupport";
            btnSendToSupport.Size = new Size(24, 22);
            btnSendToSupport.TabIndex = 15;
            btnSendToSupport.UseVisualStyleBackColor = true;
            btnSendToSupport.Click += BtnSendToSupportClick;
            // 
            // _chkTracing
            // 
            _chkTracing.AutoSize = true;
            _chkTracing.Location = new Point(8, 8);
            _chkTracing.Name = "_chkTracing";
            _chkTracing.Size = new Size(111, 17);
            _chkTracing.TabIndex = 1;
            _chkTracing.Text = "Tracing aktivieren";
            _chkTracing.UseVisualStyleBackColor = true;
            _chkTracing.CheckedChanged += ChkTracingCheckedChanged;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(tableLayoutPanel6);
            groupBox1.Dock = DockStyle.Fill;
            groupBox1.Location = new Point(6, 46);
            groupBox1.Margin = new Padding(6);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new Padding(6);
            groupBox1.Size = new Size(311, 192);
            groupBox1.TabIndex = 12;
            groupBox1.TabStop = false;
            groupBox1.Text = "Info zu Tracing";
            // 
            // tableLayoutPanel6
            // 
            tableLayoutPanel6.ColumnCount = 1;
            tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel6.Controls.Add(_lblInfoDiagnose, 0, 0);
            tableLayoutPanel6.Controls.Add(tableLayoutPanel7, 0, 1);
            tableLayoutPanel6.Dock = DockStyle.Fill;
            tableLayoutPanel6.Location = new Point(6, 19);
            tableLayoutPanel6.Name = "tableLayoutPanel6";
            tableLayoutPanel6.RowCount = 2;
            tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            tableLayoutPanel6.Size = new Size(299, 167);
            tableLayoutPanel6.TabIndex = 0;
            // 
            // _lblInfoDiagnose
            // 
            _lblInfoDiagnose.Dock = DockStyle.Fill;
            _lblInfoDiagnose.Location = new Point(3, 0);
            _lblInfoDiagnose.Name = "_lblInfoDiagnose";
            _lblInfoDiagnose.Size = new Size(293, 117);
            _lblInfoDiagnose.TabIndex = 0;
            _lblInfoDiagnose.Text = "...";
            // 
            // tableLayoutPanel7
            // 
            tableLayoutPanel7.ColumnCount = 5;
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel7.Controls.Add(IconWarningOnSize, 0, 0);
            tableLayoutPanel7.Controls.Add(IconErrorOnSize, 1, 0);
            tableLayoutPanel7.Controls.Add(btnClearAll, 4, 0);
            tableLayoutPanel7.Controls.Add(lblInfoOnTracingSizes, 3, 0);
            tableLayoutPanel7.Controls.Add(IconOKOnSize, 2, 0);
            tableLayoutPanel7.Dock = DockStyle.Fill;
            tableLayoutPanel7.Location = new Point(3, 120);
            tableLayoutPanel7.Name = "tableLayoutPanel7";
            tableLayoutPanel7.RowCount = 1;
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel7.Size = new Size(293, 44);
            tableLayoutPanel7.TabIndex = 1;
            // 
            // IconWarningOnSize
            // 
            IconWarningOnSize.BackgroundImageLayout = ImageLayout.None;
            IconWarningOnSize.Dock = DockStyle.Fill;
            IconWarningOnSize.Image = Resources.Warning_16;
            IconWarningOnSize.Location = new Point(3, 3);
            IconWarningOnSize.Name = "IconWarningOnSize";
            IconWarningOnSize.Size = new Size(18, 38);
            IconWarningOnSize.TabIndex = 1;
            IconWarningOnSize.TabStop = false;
            IconWarningOnSize.Visible = false;
            // 
            // IconErrorOnSize
            // 
            IconErrorOnSize.BackgroundImageLayout = ImageLayout.None;
            IconErrorOnSize.Dock = DockStyle.Fill;
            IconErrorOnSize.Image = Resources.error;
            IconErrorOnSize.Location = new Point(27, 3);
            IconErrorOnSize.Name = "IconErrorOnSize";
            IconErrorOnSize.Size = new Size(18, 38);
            IconErrorOnSize.TabIndex = 15;
            IconErrorOnSize.TabStop = false;
            IconErrorOnSize.Visible = false;
            // 
            // btnClearAll
            // 
            btnClearAll.AutoSize = true;
            btnClearAll.Dock = DockStyle.Fill;
            btnClearAll.FlatAppearance.BorderColor = SystemColors.Control;
            btnClearAll.FlatAppearance.BorderSize = 0;
            btnClearAll.FlatStyle = FlatStyle.Flat;
            btnClearAll.Image = Resources.Delete;
            btnClearAll.Location = new Point(266, 3);
            btnClearAll.Name = "btnClearAll";
            btnClearAll.Size = new Size(24, 38);
            btnClearAll.TabIndex = 14;
            btnClearAll.UseVisualStyleBackColor = true;
            btnClearAll.Click += BtnClearAllClick;
            // 
            // lblInfoOnTracingSizes
            // 
            lblInfoOnTracingSizes.AutoSize = true;
            lblInfoOnTracingSizes.Dock = DockStyle.Fill;
            lblInfoOnTracingSizes.Location = new Point(75, 0);
            lblInfoOnTracingSizes.Name = "lblInfoOnTracingSizes";
            lblInfoOnTracingSizes.Size = new Size(185, 44);
            lblInfoOnTracingSizes.TabIndex = 0;
            lblInfoOnTracingSizes.Text = "...";
            // 
            // IconOKOnSize
            // 
            IconOKOnSize.Dock = DockStyle.Fill;
            IconOKOnSize.Image = Resources.info;
            IconOKOnSize.Location = new Point(51, 3);
            IconOKOnSize.Name = "IconOKOnSize";
            IconOKOnSize.Size = new Size(18, 38);
            IconOKOnSize.TabIndex = 16;
            IconOKOnSize.TabStop = false;
            // 
            // _frameKlassenstruktur
            // 
            _frameKlassenstruktur.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _frameKlassenstruktur.Controls.Add(_frameDiagnoseLevel);
            _frameKlassenstruktur.Controls.Add(treeView1);
            _frameKlassenstruktur.Location = new Point(3, 3);
            _frameKlassenstruktur.Name = "_frameKlassenstruktur";
            _frameKlassenstruktur.Size = new Size(482, 366);
            _frameKlassenstruktur.TabIndex = 3;
            _frameKlassenstruktur.TabStop = false;
            _frameKlassenstruktur.Text = "Codestruktur";
            // 
            // _frameDiagnoseLevel
            // 
            _frameDiagnoseLevel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _frameDiagnoseLevel.Controls.Add(_cbLevels);
            _frameDiagnoseLevel.Controls.Add(_txtSelectedClass);
            _frameDiagnoseLevel.Location = new Point(6, 300);
            _frameDiagnoseLevel.Name = "_frameDiagnoseLevel";
            _frameDiagnoseLevel.Size = new Size(470, 57);
            _frameDiagnoseLevel.TabIndex = 2;
            _frameDiagnoseLevel.TabStop = false;
            _frameDiagnoseLevel.Text = "Diagnoselevel ändern";
            // 
            // _cbLevels
            // 
            _cbLevels.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _cbLevels.DropDownStyle = ComboBoxStyle.DropDownList;
            _cbLevels.FormattingEnabled = true;
            _cbLevels.Items.AddRange(new object[] { "", "INFO", "WARN", "ERROR", "DEBUG" });
            _cbLevels.Location = new Point(11, 25);
            _cbLevels.Name = "_cbLevels";
            _cbLevels.Size = new Size(118, 21);
            _cbLevels.TabIndex = 1;
            _cbLevels.SelectedIndexChanged += CbLevelsSelectedIndexChanged;
            // 
            // _txtSelectedClass
            // 
            _txtSelectedClass.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _txtSelectedClass.AutoSize = true;
            _txtSelectedClass.Location = new Point(135, 29);
            _txtSelectedClass.Name = "_txtSelectedClass";
            _txtSelectedClass.Size = new Size(16, 13);
            _txtSelectedClass.TabIndex = 12;
            _txtSelectedClass.Text = "...";
            // 
            // treeView1
            // 
            treeView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            treeView1.BorderStyle = BorderStyle.None;
            treeView1.ImageIndex = 0;
            treeView1.ImageList = _lstImagesTree;
            treeView1.Location = new Point(6, 19);
            treeView1.Name = "treeView1";
            treeView1.SelectedImageIndex = 0;
            treeView1.ShowNodeToolTips = true;
            treeView1.Size = new Size(470, 275);
            treeView1.TabIndex = 1;
            treeView1.AfterSelect += TreeView1AfterSelect;
            // 
            // _lstImagesTree
            // 
            _lstImagesTree.ImageStream = (ImageListStreamer)resources.GetObject("_lstImagesTree.ImageStream");
            _lstImagesTree.TransparentColor = Color.Transparent;
            _lstImagesTree.Images.SetKeyName(0, "openfolder.png");
            _lstImagesTree.Images.SetKeyName(1, "Document.png");
            _lstImagesTree.Images.SetKeyName(2, "Flag_Error.png");
            _lstImagesTree.Images.SetKeyName(3, "Flag_Warn.png");
            _lstImagesTree.Images.SetKeyName(4, "Flag_Info.png");
            _lstImagesTree.Images.SetKeyName(5, "Flag_Debug.png");
            // 
            // tabInfos
            // 
            tabInfos.BackColor = Color.Transparent;
            tabInfos.Controls.Add(_btnFindInInfo);
            tabInfos.Controls.Add(_txtFindInInfo);
            tabInfos.Controls.Add(txtInfos);
            tabInfos.Controls.Add(_btnSaveAsInfoLogfile);
            tabInfos.Controls.Add(_btnClearInfo);
            tabInfos.Location = new Point(4, 22);
            tabInfos.Name = "tabInfos";
            tabInfos.Size = new Size(838, 381);
            tabInfos.TabIndex = 2;
            tabInfos.Text = "Informationen";
            tabInfos.UseVisualStyleBackColor = true;
            // 
            // _btnFindInInfo
            // 
            _btnFindInInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnFindInInfo.AutoSize = true;
            _btnFindInInfo.Enabled = false;
            _btnFindInInfo.FlatAppearance.BorderColor = SystemColors.Control;
            _btnFindInInfo.FlatAppearance.BorderSize = 0;
            _btnFindInInfo.FlatStyle = FlatStyle.Flat;
            _btnFindInInfo.Image = Resources.Find;
            _btnFindInInfo.Location = new Point(727, 352);
            _btnFindInInfo.Name = "_btnFindInInfo";
            _btnFindInInfo.Size = new Size(31, 24);
            _btnFindInInfo.TabIndex = 16;
            _btnFindInInfo.UseVisualStyleBackColor = true;
            _btnFindInInfo.Click += BtnFindInInfoClick;
            // 
            // _txtFindInInfo
            // 
            _txtFindInInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _txtFindInInfo.Location = new Point(6, 355);
            _txtFindInInfo.Name = "_txtFindInInfo";
            _txtFindInInfo.Size = new Size(715, 20);
            _txtFindInInfo.TabIndex = 15;
            _txtFindInInfo.TextChanged += TxtFindInInfoTextChanged;
            // 
            // txtInfos
            // 
            txtInfos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtInfos.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtInfos.Location = new Point(6, 6);
            txtInfos.Multiline = true;
            txtInfos.Name = "txtInfos";
            txtInfos.ScrollBars = ScrollBars.Both;
            txtInfos.Size = new Size(826, 341);
            txtInfos.TabIndex = 2;
            txtInfos.WordWrap = false;
            // 
            // _btnSaveAsInfoLogfile
            // 
            _btnSaveAsInfoLogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnSaveAsInfoLogfile.AutoSize = true;
            _btnSaveAsInfoLogfile.FlatAppearance.BorderColor = SystemColors.Control;
            _btnSaveAsInfoLogfile.FlatAppearance.BorderSize = 0;
            _btnSaveAsInfoLogfile.FlatStyle = FlatStyle.Flat;
            _btnSaveAsInfoLogfile.Image = Resources.save;
            _btnSaveAsInfoLogfile.Location = new Point(764, 352);
            _btnSaveAsInfoLogfile.Name = "_btnSaveAsInfoLogfile";
            _btnSaveAsInfoLogfile.Size = new Size(31, 24);
            _btnSaveAsInfoLogfile.TabIndex = 14;
            _btnSaveAsInfoLogfile.UseVisualStyleBackColor = true;
            _btnSaveAsInfoLogfile.Click += BtnSaveAsInfoLogfileClick;
            // 
            // _btnClearInfo
            // 
            _btnClearInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnClearInfo.AutoSize = true;
            _btnClearInfo.FlatAppearance.BorderColor = SystemColors.Control;
            _btnClearInfo.FlatAppearance.BorderSize = 0;
            _btnClearInfo.FlatStyle = FlatStyle.Flat;
            _btnClearInfo.Image = Resources.Delete;
            _btnClearInfo.Location = new Point(801, 352);
            _btnClearInfo.Name = "_btnClearInfo";
            _btnClearInfo.Size = new Size(31, 24);
            _btnClearInfo.TabIndex = 13;
            _btnClearInfo.UseVisualStyleBackColor = true;
            _btnClearInfo.Click += BtnClearInfoClick;
            // 
            // tabFehler
            // 
            tabFehler.BackColor = Color.Transparent;
            tabFehler.Controls.Add(_btnFindInError);
            tabFehler.Controls.Add(_txtFindInError);
            tabFehler.Controls.Add(txtFehler);
            tabFehler.Controls.Add(_btnSaveAsErrorLogfile);
            tabFehler.Controls.Add(_btnClearError);
            tabFehler.Location = new Point(4, 22);
            tabFehler.Name = "tabFehler";
            tabFehler.Padding = new Padding(3);
            tabFehler.Size = new Size(838, 381);
            tabFehler.TabIndex = 0;
            tabFehler.Text = "Fehler";
            tabFehler.UseVisualStyleBackColor = true;
            // 
            // _btnFindInError
            // 
            _btnFindInError.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnFindInError.AutoSize = true;
            _btnFindInError.Enabled = false;
            _btnFindInError.FlatAppearance.BorderColor = SystemColors.Control;
            _btnFindInError.FlatAppearance.BorderSize = 0;
            _btnFindInError.FlatStyle = FlatStyle.Flat;
            _btnFindInError.Image = Resources.Find;
            _btnFindInError.Location = new Point(727, 352);
            _btnFindInError.Name = "_btnFindInError";
            _btnFindInError.Size = new Size(31, 24);
            _btnFindInError.TabIndex = 12;
            _btnFindInError.UseVisualStyleBackColor = true;
            _btnFindInError.Click += BtnFindInErrorClick;
            // 
            // _txtFindInError
            // 
            _txtFindInError.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _txtFindInError.Location = new Point(6, 355);
            _txtFindInError.Name = "_txtFindInError";
            _txtFindInError.Size = new Size(715, 20);
            _txtFindInError.TabIndex = 11;
            _txtFindInError.TextChanged += TxtFindInErrorTextChanged;
            // 
            // txtFehler
            // 
            txtFehler.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtFehler.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtFehler.Location = new Point(6, 6);
            txtFehler.Multiline = true;
            txtFehler.Name = "txtFehler";
            txtFehler.ScrollBars = ScrollBars.Both;
            txtFehler.Size = new Size(826, 341);
            txtFehler.TabIndex = 2;
            txtFehler.WordWrap = false;
            // 
            // _btnSaveAsErrorLogfile
            // 
            _btnSaveAsErrorLogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnSaveAsErrorLogfile.AutoSize = true;
            _btnSaveAsErrorLogfile.FlatAppearance.BorderColor = SystemColors.Control;
            _btnSaveAsErrorLogfile.FlatAppearance.BorderSize = 0;
            _btnSaveAsErrorLogfile.FlatStyle = FlatStyle.Flat;
            _btnSaveAsErrorLogfile.Image = Resources.save;
            _btnSaveAsErrorLogfile.Location = new Point(764, 352);
            _btnSaveAsErrorLogfile.Name = "_btnSaveAsErrorLogfile";
            _btnSaveAsErrorLogfile.Size = new Size(31, 24);
            _btnSaveAsErrorLogfile.TabIndex = 10;
            _btnSaveAsErrorLogfile.UseVisualStyleBackColor = true;
            _btnSaveAsErrorLogfile.Click += BtnSaveAsErrorLogfileClick;
            // 
            // _btnClearError
            // 
            _btnClearError.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnClearError.AutoSize = true;
            _btnClearError.FlatAppearance.BorderColor = SystemColors.Control;
            _btnClearError.FlatAppearance.BorderSize = 0;
            _btnClearError.FlatStyle = FlatStyle.Flat;
            _btnClearError.Image = Resources.Delete;
            _btnClearError.Location = new Point(801, 352);
            _btnClearError.Name = "_btnClearError";
            _btnClearError.Size = new Size(31, 24);
            _btnClearError.TabIndex = 9;
            _btnClearError.UseVisualStyleBackColor = true;
            _btnClearError.Click += BtnClearErrorClick;
            // 
            // tabWarnings
            // 
            tabWarnings.BackColor = Color.Transparent;
            tabWarnings.Controls.Add(_btnFindInWarning);
            tabWarnings.Controls.Add(_txtFindInWarning);
            tabWarnings.Controls.Add(txtWarnungen);
            tabWarnings.Controls.Add(_btnSaveAsWarningLogfile);
            tabWarnings.Controls.Add(_btnClearWarning);
            tabWarnings.Location = new Point(4, 22);
            tabWarnings.Name = "tabWarnings";
            tabWarnings.Padding = new Padding(3);
            tabWarnings.Size = new Size(838, 381);
            tabWarnings.TabIndex = 1;
            tabWarnings.Text = "Warnungen";
            tabWarnings.UseVisualStyleBackColor = true;
            // 
            // _btnFindInWarning
            // 
            _btnFindInWarning.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnFindInWarning.AutoSize = true;
            _btnFindInWarning.Enabled = false;
            _btnFindInWarning.FlatAppearance.BorderColor = SystemColors.Control;
            _btnFindInWarning.FlatAppearance.BorderSize = 0;
            _btnFindInWarning.FlatStyle = FlatStyle.Flat;
            _btnFindInWarning.Image = Resources.Find;
            _btnFindInWarning.Location = new Point(727, 352);
            _btnFindInWarning.Name = "_btnFindInWarning";
            _btnFindInWarning.Size = new Size(31, 24);
            _btnFindInWarning.TabIndex = 16;
            _btnFindInWarning.UseVisualStyleBackColor = true;
            _btnFindInWarning.Click += BtnFindInWarningClick;
            // 
            // _txtFindInWarning
            // 
            _txtFindInWarning.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _txtFindInWarning.Location = new Point(6, 355);
            _txtFindInWarning.Name = "_txtFindInWarning";
            _txtFindInWarning.Size = new Size(715, 20);
            _txtFindInWarning.TabIndex = 15;
            _txtFindInWarning.TextChanged += TxtFindInWarningTextChanged;
            // 
            // txtWarnungen
            // 
            txtWarnungen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtWarnungen.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtWarnungen.Location = new Point(6, 6);
            txtWarnungen.Multiline = true;
            txtWarnungen.Name = "txtWarnungen";
            txtWarnungen.ScrollBars = ScrollBars.Both;
            txtWarnungen.Size = new Size(826, 341);
            txtWarnungen.TabIndex = 2;
            txtWarnungen.WordWrap = false;
            // 
            // _btnSaveAsWarningLogfile
            // 
            _btnSaveAsWarningLogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnSaveAsWarningLogfile.AutoSize = true;
            _btnSaveAsWarningLogfile.FlatAppearance.BorderColor = SystemColors.Control;
            _btnSaveAsWarningLogfile.FlatAppearance.BorderSize = 0;
            _btnSaveAsWarningLogfile.FlatStyle = FlatStyle.Flat;
            _btnSaveAsWarningLogfile.Image = Resources.save;
            _btnSaveAsWarningLogfile.Location = new Point(764, 352);
            _btnSaveAsWarningLogfile.Name = "_btnSaveAsWarningLogfile";
            _btnSaveAsWarningLogfile.Size = new Size(31, 24);
            _btnSaveAsWarningLogfile.TabIndex = 14;
            _btnSaveAsWarningLogfile.UseVisualStyleBackColor = true;
            _btnSaveAsWarningLogfile.Click += BtnSaveAsWarningLogfileClick;
            // 
            // _btnClearWarning
            // 
            _btnClearWarning.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnClearWarning.AutoSize = true;
            _btnClearWarning.FlatAppearance.BorderColor = SystemColors.Control;
            _btnClearWarning.FlatAppearance.BorderSize = 0;
            _btnClearWarning.FlatStyle = FlatStyle.Flat;
            _btnClearWarning.Image = Resources.Delete;
            _btnClearWarning.Location = new Point(801, 352);
            _btnClearWarning.Name = "_btnClearWarning";
            _btnClearWarning.Size = new Size(31, 24);
            _btnClearWarning.TabIndex = 13;
            _btnClearWarning.UseVisualStyleBackColor = true;
            _btnClearWarning.Click += BtnClearWarningClick;
            // 
            // tabDebug
            // 
            tabDebug.BackColor = Color.Transparent;
            tabDebug.Controls.Add(_btnFindInDebug);
            tabDebug.Controls.Add(_txtFindInDebug);
            tabDebug.Controls.Add(txtDebug);
            tabDebug.Controls.Add(_btnSaveAsDebugLogfile);
            tabDebug.Controls.Add(_btnClearDebug);
            tabDebug.Location = new Point(4, 22);
            tabDebug.Name = "tabDebug";
            tabDebug.Size = new Size(838, 381);
            tabDebug.TabIndex = 3;
            tabDebug.Text = "Technisches Protokoll";
            tabDebug.UseVisualStyleBackColor = true;
            // 
            // _btnFindInDebug
            // 
            _btnFindInDebug.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnFindInDebug.AutoSize = true;
            _btnFindInDebug.Enabled = false;
            _btnFindInDebug.FlatAppearance.BorderColor = SystemColors.Control;
            _btnFindInDebug.FlatAppearance.BorderSize = 0;
            _btnFindInDebug.FlatStyle = FlatStyle.Flat;
            _btnFindInDebug.Image = Resources.Find;
            _btnFindInDebug.Location = new Point(727, 352);
            _btnFindInDebug.Name = "_btnFindInDebug";
            _btnFindInDebug.Size = new Size(31, 24);
            _btnFindInDebug.TabIndex = 20;
            _btnFindInDebug.TextImageRelation = TextImageRelation.ImageBeforeText;
            _btnFindInDebug.UseVisualStyleBackColor = true;
            _btnFindInDebug.Click += BtnFindInDebugClick;
            // 
            // _txtFindInDebug
            // 
            _txtFindInDebug.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _txtFindInDebug.Location = new Point(6, 355);
            _txtFindInDebug.Name = "_txtFindInDebug";
            _txtFindInDebug.Size = new Size(715, 20);
            _txtFindInDebug.TabIndex = 19;
            _txtFindInDebug.TextChanged += TxtFindInDebugTextChanged;
            // 
            // txtDebug
            // 
            txtDebug.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtDebug.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtDebug.Location = new Point(6, 6);
            txtDebug.Multiline = true;
            txtDebug.Name = "txtDebug";
            txtDebug.ScrollBars = ScrollBars.Both;
            txtDebug.Size = new Size(826, 341);
            txtDebug.TabIndex = 2;
            txtDebug.WordWrap = false;
            // 
            // _btnSaveAsDebugLogfile
            // 
            _btnSaveAsDebugLogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnSaveAsDebugLogfile.AutoSize = true;
            _btnSaveAsDebugLogfile.FlatAppearance.BorderColor = SystemColors.Control;
            _btnSaveAsDebugLogfile.FlatAppearance.BorderSize = 0;
            _btnSaveAsDebugLogfile.FlatStyle = FlatStyle.Flat;
            _btnSaveAsDebugLogfile.Image = Resources.save;
            _btnSaveAsDebugLogfile.Location = new Point(764, 352);
            _btnSaveAsDebugLogfile.Name = "_btnSaveAsDebugLogfile";
            _btnSaveAsDebugLogfile.Size = new Size(31, 24);
            _btnSaveAsDebugLogfile.TabIndex = 18;
            _btnSaveAsDebugLogfile.UseVisualStyleBackColor = true;
            _btnSaveAsDebugLogfile.Click += BtnSaveAsDebugLogfileClick;
            // 
            // _btnClearDebug
            // 
            _btnClearDebug.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnClearDebug.AutoSize = true;
            _btnClearDebug.FlatAppearance.BorderColor = SystemColors.Control;
            _btnClearDebug.FlatAppearance.BorderSize = 0;
            _btnClearDebug.FlatStyle = FlatStyle.Flat;
            _btnClearDebug.Image = Resources.Delete;
            _btnClearDebug.Location = new Point(801, 352);
            _btnClearDebug.Name = "_btnClearDebug";
            _btnClearDebug.Size = new Size(31, 24);
            _btnClearDebug.TabIndex = 17;
            _btnClearDebug.UseVisualStyleBackColor = true;
            _btnClearDebug.Click += BtnClearDebugClick;
            // 
            // tabVideoConverter
            // 
            tabVideoConverter.Controls.Add(_btnFindInVideoConverter);
            tabVideoConverter.Controls.Add(_txtFindInVideoconverter);
            tabVideoConverter.Controls.Add(_btnSaveAsVideoconverterLogfile);
            tabVideoConverter.Controls.Add(_btnClearVideoConverter);
            tabVideoConverter.Controls.Add(txtVideoConverter);
            tabVideoConverter.Location = new Point(4, 22);
            tabVideoConverter.Name = "tabVideoConverter";
            tabVideoConverter.Size = new Size(838, 381);
            tabVideoConverter.TabIndex = 7;
            tabVideoConverter.Text = "Protokoll des Videokonverters";
            tabVideoConverter.UseVisualStyleBackColor = true;
            // 
            // _btnFindInVideoConverter
            // 
            _btnFindInVideoConverter.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnFindInVideoConverter.AutoSize = true;
            _btnFindInVideoConverter.Enabled = false;
            _btnFindInVideoConverter.FlatAppearance.BorderColor = SystemColors.Control;
            _btnFindInVideoConverter.FlatAppearance.BorderSize = 0;
            _btnFindInVideoConverter.FlatStyle = FlatStyle.Flat;
            _btnFindInVideoConverter.Image = Resources.Find;
            _btnFindInVideoConverter.Location = new Point(727, 352);
            _btnFindInVideoConverter.Name = "_btnFindInVideoConverter";
            _btnFindInVideoConverter.Size = new Size(31, 24);
            _btnFindInVideoConverter.TabIndex = 24;
            _btnFindInVideoConverter.UseVisualStyleBackColor = true;
            _btnFindInVideoConverter.Click += BtnFindInVideoConverterClick;
            // 
            // _txtFindInVideoconverter
            // 
            _txtFindInVideoconverter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _txtFindInVideoconverter.Location = new Point(6, 355);
            _txtFindInVideoconverter.Name = "_txtFindInVideoconverter";
            _txtFindInVideoconverter.Size = new Size(715, 20);
            _txtFindInVideoconverter.TabIndex = 23;
            _txtFindInVideoconverter.TextChanged += TxtFindInVideoconverterTextChanged;
            // 
            // _btnSaveAsVideoconverterLogfile
            // 
            _btnSaveAsVideoconverterLogfile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnSaveAsVideoconverterLogfile.AutoSize = true;
            _btnSaveAsVideoconverterLogfile.FlatAppearance.BorderColor = SystemColors.Control;
            _btnSaveAsVideoconverterLogfile.FlatAppearance.BorderSize = 0;
            _btnSaveAsVideoconverterLogfile.FlatStyle = FlatStyle.Flat;
            _btnSaveAsVideoconverterLogfile.Image = Resources.save;
            _btnSaveAsVideoconverterLogfile.Location = new Point(764, 352);
            _btnSaveAsVideoconverterLogfile.Name = "_btnSaveAsVideoconverterLogfile";
            _btnSaveAsVideoconverterLogfile.Size = new Size(31, 24);
            _btnSaveAsVideoconverterLogfile.TabIndex = 22;
            _btnSaveAsVideoconverterLogfile.UseVisualStyleBackColor = true;
            _btnSaveAsVideoconverterLogfile.Click += BtnSaveAsVideoconverterLogfileClick;
            // 
            // _btnClearVideoConverter
            // 
            _btnClearVideoConverter.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnClearVideoConverter.AutoSize = true;
            _btnClearVideoConverter.FlatAppearance.BorderColor = SystemColors.Control;
            _btnClearVideoConverter.FlatAppearance.BorderSize = 0;
            _btnClearVideoConverter.FlatStyle = FlatStyle.Flat;
            _btnClearVideoConverter.Image = Resources.Delete;
            _btnClearVideoConverter.Location = new Point(801, 352);
            _btnClearVideoConverter.Name = "_btnClearVideoConverter";
            _btnClearVideoConverter.Size = new Size(31, 24);
            _btnClearVideoConverter.TabIndex = 21;
            _btnClearVideoConverter.UseVisualStyleBackColor = true;
            _btnClearVideoConverter.Click += BtnClearVideoConverterClick;
            // 
            // txtVideoConverter
            // 
            txtVideoConverter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtVideoConverter.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtVideoConverter.Location = new Point(6, 6);
            txtVideoConverter.Multiline = true;
            txtVideoConverter.Name = "txtVideoConverter";
            txtVideoConverter.ScrollBars = ScrollBars.Both;
            txtVideoConverter.Size = new Size(826, 341);
            txtVideoConverter.TabIndex = 3;
            txtVideoConverter.WordWrap = false;
            // 
            // tabPageSupport
            // 
            tabPageSupport.BackColor = Color.Transparent;
            tabPageSupport.Controls.Add(tabControlDiagnoseDatenSenden);
            tabPageSupport.Location = new Point(4, 22);
            tabPageSupport.Name = "tabPageSupport";
            tabPageSupport.Padding = new Padding(10);
            tabPageSupport.Size = new Size(838, 381);
            tabPageSupport.TabIndex = 6;
            tabPageSupport.Text = "mivenia Support";
            tabPageSupport.UseVisualStyleBackColor = true;
            // 
            // tabControlDiagnoseDatenSenden
            // 
            tabControlDiagnoseDatenSenden.Controls.Add(tabPageKontakt);
            tabControlDiagnoseDatenSenden.Controls.Add(tabPageErrorDescription);
            tabControlDiagnoseDatenSenden.Controls.Add(tabPageDiagnoseData);
            tabControlDiagnoseDatenSenden.Dock = DockStyle.Fill;
            tabControlDiagnoseDatenSenden.Location = new Point(10, 10);
            tabControlDiagnoseDatenSenden.Name = "tabControlDiagnoseDatenSenden";
            tabControlDiagnoseDatenSenden.SelectedIndex = 0;
            tabControlDiagnoseDatenSenden.Size = new Size(818, 361);
            tabControlDiagnoseDatenSenden.TabIndex = 15;
            // 
            // tabPageKontakt
            // 
            tabPageKontakt.BackColor = Color.Transparent;
            tabPageKontakt.Controls.Add(groupBox2);
            tabPageKontakt.Location = new Point(4, 22);
            tabPageKontakt.Name = "tabPageKontakt";
            tabPageKontakt.Padding = new Padding(10);
            tabPageKontakt.Size = new Size(810, 335);
            tabPageKontakt.TabIndex = 2;
            tabPageKontakt.Text = "Kontaktdaten";
            tabPageKontakt.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(chkContactAllowed);
            groupBox2.Controls.Add(txtEmail);
            groupBox2.Controls.Add(txtName);
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(label1);
            groupBox2.Dock = DockStyle.Fill;
            groupBox2.Location = new Point(10, 10);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(790, 315);
            groupBox2.TabIndex = 11;
            groupBox2.TabStop = false;
            groupBox2.Text = "Ihre Kontaktdaten ";
            // 
            // chkContactAllowed
            // 
            chkContactAllowed.AutoSize = true;
            chkContactAllowed.Checked = true;
            chkContactAllowed.CheckState = CheckState.Checked;
            chkContactAllowed.Location = new Point(114, 71);
            chkContactAllowed.Name = "chkContactAllowed";
            chkContactAllowed.Size = new Size(233, 17);
            chkContactAllowed.TabIndex = 11;
            chkContactAllowed.Text = "Bei Rückfragen und Korrekturen informieren";
            chkContactAllowed.UseVisualStyleBackColor = true;
            // 
            // txtEmail
            // 
            txtEmail.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtEmail.Location = new Point(114, 45);
            txtEmail.Name = "txtEmail";
            txtEmail.Size = new Size(662, 20);
            txtEmail.TabIndex = 10;
            // 
            // txtName
            // 
            txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtName.Location = new Point(114, 19);
            txtName.Name = "txtName";
            txtName.Size = new Size(662, 20);
            txtName.TabIndex = 9;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(6, 48);
            label2.Name = "label2";
            label2.Size = new Size(90, 13);
            label2.TabIndex = 8;
            label2.Text = "Ihre Emailadresse";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(7, 22);
            label1.Name = "label1";
            label1.Size = new Size(50, 13);
            label1.TabIndex = 7;
            label1.Text = "Ihr Name";
            // 
            // tabPageErrorDescription
            // 
            tabPageErrorDescription.BackColor = Color.Transparent;
            tabPageErrorDescription.Controls.Add(tableLayoutPanel2);
            tabPageErrorDescription.Location = new Point(4, 22);
            tabPageErrorDescription.Name = "tabPageErrorDescription";
            tabPageErrorDescription.Padding = new Padding(3);
            tabPageErrorDescription.Size = new Size(810, 335);
            tabPageErrorDescription.TabIndex = 1;
            tabPageErrorDescription.Text = "Fehlerbeschreibung";
            tabPageErrorDescription.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.BackColor = Color.Transparent;
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(chkReproducable, 0, 4);
            tableLayoutPanel2.Controls.Add(label4, 0, 0);
            tableLayoutPanel2.Controls.Add(txtErwarteterAblauf, 0, 3);
            tableLayoutPanel2.Controls.Add(txtHinweiseZumFehler, 0, 1);
            tableLayoutPanel2.Controls.Add(label3, 0, 2);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(3, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.Padding = new Padding(10);
            tableLayoutPanel2.RowCount = 5;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50.19659F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 49.80341F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.Size = new Size(804, 329);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // chkReproducable
            // 
            chkReproducable.AutoSize = true;
            chkReproducable.Location = new Point(13, 301);
            chkReproducable.Name = "chkReproducable";
            chkReproducable.Size = new Size(138, 15);
            chkReproducable.TabIndex = 15;
            chkReproducable.Text = "Fehler ist reproduzierbar";
            chkReproducable.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            label4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label4.Location = new Point(13, 10);
            label4.Name = "label4";
            label4.Size = new Size(778, 15);
            label4.TabIndex = 10;
            label4.Text = "Beobachtetes, fehlerhaftes Programmverhalten: Bitte  beschreiben Sie, was falsch verlief";
            label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtErwarteterAblauf
            // 
            txtErwarteterAblauf.Dock = DockStyle.Fill;
            txtErwarteterAblauf.Location = new Point(13, 177);
            txtErwarteterAblauf.Multiline = true;
            txtErwarteterAblauf.Name = "txtErwarteterAblauf";
            txtErwarteterAblauf.Size = new Size(778, 118);
            txtErwarteterAblauf.TabIndex = 11;
            // 
            // txtHinweiseZumFehler
            // 
            txtHinweiseZumFehler.Dock = DockStyle.Fill;
            txtHinweiseZumFehler.Location = new Point(13, 33);
            txtHinweiseZumFehler.Multiline = true;
            txtHinweiseZumFehler.Name = "txtHinweiseZumFehler";
            txtHinweiseZumFehler.Size = new Size(778, 118);
            txtHinweiseZumFehler.TabIndex = 9;
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label3.Location = new Point(13, 154);
            label3.Name = "label3";
            label3.Size = new Size(778, 15);
            label3.TabIndex = 10;
            label3.Text = "Erwartetes Programmverhalten";
            label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tabPageDiagnoseData
            // 
            tabPageDiagnoseData.BackColor = Color.Transparent;
            tabPageDiagnoseData.Controls.Add(tableLayoutPanel3);
            tabPageDiagnoseData.Location = new Point(4, 22);
            tabPageDiagnoseData.Name = "tabPageDiagnoseData";
            tabPageDiagnoseData.Padding = new Padding(3);
            tabPageDiagnoseData.Size = new Size(810, 335);
            tabPageDiagnoseData.TabIndex = 0;
            tabPageDiagnoseData.Text = "Diagnosedaten";
            tabPageDiagnoseData.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.ColumnCount = 1;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.Controls.Add(tableLayoutPanel5, 0, 1);
            tableLayoutPanel3.Controls.Add(txtDiagnosedaten, 0, 0);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new Point(3, 3);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 2;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tableLayoutPanel3.Size = new Size(804, 329);
            tableLayoutPanel3.TabIndex = 11;
            // 
            // tableLayoutPanel5
            // 
            tableLayoutPanel5.ColumnCount = 3;
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 67.75862F));
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 32.24138F));
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 217F));
            tableLayoutPanel5.Controls.Add(btnDiagnosedatenBearbeiten, 0, 0);
            tableLayoutPanel5.Controls.Add(label5, 0, 0);
            tableLayoutPanel5.Controls.Add(btnSendData, 2, 0);
            tableLayoutPanel5.Dock = DockStyle.Fill;
            tableLayoutPanel5.Location = new Point(3, 292);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            tableLayoutPanel5.RowCount = 1;
            tableLayoutPanel5.RowStyles.Add(new RowStyle());
            tableLayoutPanel5.Size = new Size(798, 34);
            tableLayoutPanel5.TabIndex = 10;
            // 
            // label5
            // 
            label5.Dock = DockStyle.Fill;
            label5.Location = new Point(3, 0);
            label5.Name = "label5";
            label5.Size = new Size(387, 37);
            label5.TabIndex = 9;
            label5.Text = "Die Diagnosedaten wurden im Progrmmlauf ermittelt. Diese werden zusammen mit Ihren Angaben an mivenia gesendet.";
            // 
            // btnSendData
            // 
            btnSendData.Dock = DockStyle.Fill;
            btnSendData.Location = new Point(583, 3);
            btnSendData.Name = "btnSendData";
            btnSendData.Size = new Size(212, 31);
            btnSendData.TabIndex = 10;
            btnSendData.Text = "Diagnosedaten an mivenia senden";
            btnSendData.UseVisualStyleBackColor = true;
            btnSendData.Click += BtnSendDataClick;
            // 
            // txtDiagnosedaten
            // 
            txtDiagnosedaten.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtDiagnosedaten.BackColor = SystemColors.Control;
            txtDiagnosedaten.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtDiagnosedaten.Location = new Point(3, 3);
            txtDiagnosedaten.Multiline = true;
            txtDiagnosedaten.Name = "txtDiagnosedaten";
            txtDiagnosedaten.ReadOnly = true;
            txtDiagnosedaten.ScrollBars = ScrollBars.Both;
            txtDiagnosedaten.Size = new Size(798, 283);
            txtDiagnosedaten.TabIndex = 1;
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Location = new Point(777, 425);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(81, 23);
            btnClose.TabIndex = 9;
            btnClose.Text = "Schließen";
            btnClose.UseVisualStyleBackColor = true;
            // 
            // btnDiagnosedatenBearbeiten
            // 
            btnDiagnosedatenBearbeiten.Dock = DockStyle.Fill;
            btnDiagnosedatenBearbeiten.Location = new Point(396, 3);
            btnDiagnosedatenBearbeiten.Name = "btnDiagnosedatenBearbeiten";
            btnDiagnosedatenBearbeiten.Size = new Size(181, 31);
            btnDiagnosedatenBearbeiten.TabIndex = 11;
            btnDiagnosedatenBearbeiten.Text = "Diagnosedaten bearbeiten";
            btnDiagnosedatenBearbeiten.UseVisualStyleBackColor = true;
            btnDiagnosedatenBearbeiten.Click += BtnDiagnosedatenBearbeitenClick;
            // 
            // DlgDiagnose
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(870, 460);
            Controls.Add(btnClose);
            Controls.Add(_tabControlDiagnose);
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgDiagnose";
            StartPosition = FormStartPosition.CenterParent;
            Text = "mivenia Video - Diagnose";
            Load += DlgDiagnoseLoad;
            _tabControlDiagnose.ResumeLayout(false);
            iconWarningTracingSize.ResumeLayout(false);
            _frameDiagnoseEinstellungen.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            _frameInfoDiagnoseLevel.ResumeLayout(false);
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            groupBox1.ResumeLayout(false);
            tableLayoutPanel6.ResumeLayout(false);
            tableLayoutPanel7.ResumeLayout(false);
            tableLayoutPanel7.PerformLayout();
            ((ISupportInitialize)IconWarningOnSize).EndInit();
            ((ISupportInitialize)IconErrorOnSize).EndInit();
            ((ISupportInitialize)IconOKOnSize).EndInit();
            _frameKlassenstruktur.ResumeLayout(false);
            _frameDiagnoseLevel.ResumeLayout(false);
            _frameDiagnoseLevel.PerformLayout();
            tabInfos.ResumeLayout(false);
            tabInfos.PerformLayout();
            tabFehler.ResumeLayout(false);
            tabFehler.PerformLayout();
            tabWarnings.ResumeLayout(false);
            tabWarnings.PerformLayout();
            tabDebug.ResumeLayout(false);
            tabDebug.PerformLayout();
            tabVideoConverter.ResumeLayout(false);
            tabVideoConverter.PerformLayout();
            tabPageSupport.ResumeLayout(false);
            tabControlDiagnoseDatenSenden.ResumeLayout(false);
            tabPageKontakt.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            tabPageErrorDescription.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            tabPageDiagnoseData.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            tableLayoutPanel5.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
