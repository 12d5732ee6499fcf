/*
 * Runs a window that opens one video file, either from the command line or by drag and drop, and
 * lets the user step through its frames with buttons, keys, a timer or the trackbar, save the
 * shown frame as an image, and start split, trim and rotate operations. Two VideoConverter
 * instances share the file: _videoConverter decodes frames for display, and
 * _videoConverterOperations runs the edits and reports progress and completion through events,
 * which are marshalled back onto the UI thread with BeginInvoke. An options string picks Standard,
 * Grep or Edit mode. In Grep and Edit mode the outcome is reported through Environment.ExitCode
 * and through .err or .ok marker files written next to the video. Load sets exit code 1, wires all
 * events, then calls DoAutoProcessing to open the given file; FinishConformToMode and the Closing
 * handler settle the final code. The status bar shows the mode or a message, the film, progress,
 * network state, log health and trace state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.video.tools;
using com.mivenia.video.Properties;
using Timer = System.Windows.Forms.Timer;

namespace com.mivenia.video.dialogs
{
    /// <summary>
    /// Holds the UI state for at most one open video at a time; every control change goes through
    /// the Enable*, Draw* and ShowProgramMessage helpers below, so the button states stay
    /// consistent with _operationsAllowed and the current position.
    /// </summary>
    public class DlgVideoconverterMain : Form
    {
        /// <summary>
        /// One static logger serves both the GetTracer scopes that wrap almost every method and the
        /// Info/Error messages.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgVideoconverterMain));
        /// <summary>
        /// Standard allows drag and drop and all operations; Grep keeps split, rotate, previous,
        /// first and trim disabled and judges success by whether a thumbnail was saved; Edit, like
        /// Grep, ends the program after one finished operation via FinishConformToMode.
        /// </summary>
        private enum ApplicationMode { Standard, Grep, Edit }
        /// <summary>
        /// Error makes ShowProgramMessage also log at error level; both kinds replace the mode text
        /// in the status bar.
        /// </summary>
        private enum InfoEntry { Info, Error}

        /// <summary>
        /// Used only for split, trim and rotate; it gets the file name just before each operation,
        /// while _videoConverter is closed, and its events drive the completion handlers below.
        /// </summary>
        private readonly VideoConverter _videoConverterOperations = new VideoConverter();
        /// <summary>
        /// Decodes and displays frames and saves thumbnails; closed before each operation and
        /// reopened with ReOpen in every completion handler.
        /// </summary>
        private readonly VideoConverter _videoConverter = new VideoConverter();
        /// <summary>
        /// Raises OnlineStateChangedEvent, which toggles the two network icons; IsOnline is read
        /// once in Load and passed to the about dialog.
        /// </summary>
        private readonly NetworkConnectionAvailability _networkConnectionAvailability = new NetworkConnectionAvailability();

        /// <summary>
        /// Written only by EnableButtonsForOperations: true once a video has loaded, false while
        /// nothing is open or an operation is running. Closing while false writes an .err file, and
        /// drag and drop needs it true unless no video is open.
        /// </summary>
        private bool _operationsAllowed;
        /// <summary>
        /// Target folder for thumbnails outside Grep mode; asked for only while _imageSaved is
        /// false, then reused for every later save.
        /// </summary>
        private string _currentSaveAsDirectory;
        /// <summary>
        /// Set while TrackBarScrolled or DrawCurrentFrame is adjusting the position, so
        /// DrawCurrentFrame does not move the trackbar underneath a seek that is in progress.
        /// </summary>
        private bool _changingCurrentPosition;
        /// <summary>
        /// Trackbar value recorded after the last seek or sync; TrackBarScrolled compares it with
        /// the current value to skip unchanged positions and to detect single steps of plus or
        /// minus one.
        /// </summary>
        private int _lastTrackbarPosition;
        /// <summary>
        /// Copied from the display converter on every DrawCurrentFrame; it is the cut point for
        /// split and trim and decides whether previous, first and trim are enabled.
        /// </summary>
        private long _currentPositionInMicroseconds; 
        /// <summary>
        /// Null or empty means no video is open; otherwise it is the base path for the .err and .ok
        /// marker files.
        /// </summary>
        private string _currentVideoFileName;
        /// <summary>
        /// Assigned in the constructors after Init and consumed once by DoAutoProcessing during
        /// Load.
        /// </summary>
        private readonly string _fileGiven;
        /// <summary>
        /// Static, so Logpath returns null until a form's Load has run.
        /// </summary>
        private static string _logpath;
        private ApplicationMode _applicationMode;
        /// <summary>
        /// True only when the options contain both "grepmode" and "silent"; it suppresses every
        /// message box, and DoAutoProcessing then saves the thumbnail and closes the form without
        /// user input.
        /// </summary>
        private bool _silentGrep;
        /// <summary>
        /// Set just before Application.Exit so that FormMainClosing returns at once.
        /// </summary>
        private bool _appIsShutDown;

        private string _options;
        /// <summary>
        /// In Grep mode this is the success flag checked on closing; in the other modes it also
        /// decides whether the folder dialog is shown again.
        /// </summary>
        private bool _imageSaved;

        /// <summary>
        /// Designer container that owns the auto-click timer; Dispose releases it.
        /// </summary>
        private IContainer components;
        private Button buttonNextFrame;
        private PictureBox pictureBoxPreview;
        private Button _btnSaveImage;
        private Label labelCurrentTime;
        private TrackBar _trackBar;
        private Button buttonPreviousFrame;
        private Button buttonFirstFrame;
        private Button buttonLastFrame;
        private Button _btnSplit;
        private Button _btnTrim;
        private Button _btnRotateLeft;
        private Button _btnRotateRight;
        private Button btnInfo;
        private Button btnAbout;
        private StatusStrip _statusBar;
        private ToolStripStatusLabel _sbMode;
        private ToolStripStatusLabel _sbFilm;
        private ToolStripStatusLabel _sbSpacer;
        private ToolStripProgressBar _sbProgress;
        private ToolStripStatusLabel _sbProgressLabel;
        private ToolStripStatusLabel tsNetworkConnected;
        private ToolStripStatusLabel tsNetworkDisconnected;
        private ToolStripStatusLabel tsDiagnoseError;
        private ToolStripStatusLabel tsDiagnoseWarning;
        private ToolStripStatusLabel tsDiagnose;
        private ToolStripStatusLabel tsSpacer2;
        private ToolStripStatusLabel tsStateOK;
        private ToolStripStatusLabel tsStateWarning;
        private ToolStripStatusLabel tsStateError;
        /// <summary>
        /// Fires every 5 ms while running (interval set in InitializeComponent); each tick steps
        /// one frame forward. It has no end-of-film stop: at the end DecodeNext returning false
        /// just leaves the picture unchanged until Pause.
        /// </summary>
        private Timer _autoClickTimer;
        private Button buttonRun;
        private Button buttonPause;

        #region Startup
        /// <summary>
        /// Shared by all constructors. The trackbar only seeks on MouseUp; ValueChanged just
        /// updates the time label. The mode is set to Standard here, before the Options setter in
        /// the two-argument constructor can replace it.
        /// </summary>
        private void Init()
        {
            using (LogManager.GetTracer(Logger))
            {
                InitializeComponent();
                Load += FormMainLoad;
                Closing += FormMainClosing;

                _trackBar.MouseUp += TrackBarMouseUp;
                _trackBar.ValueChanged += TrackBarValueChanged;
                _applicationMode = ApplicationMode.Standard;
            }
        }

        /// <summary>
        /// Runs on every close, including Escape and the window button, but not the Application.Exit in
        /// FinishConformToMode. The checks have no else. When several of them match, the last
        /// matching block decides Environment.ExitCode and overwrites any .err text written by an
        /// earlier block; an error code of 2 or 3 set by DoAutoProcessing is kept.
        /// </summary>
        private void FormMainClosing(object sender, CancelEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Mono raises Closing on Application.Exit as well (Windows does not): FinishConformToMode's exit passes.
                if (_appIsShutDown) return;
                // _operationsAllowed is false during an operation but also when no video ever
                // loaded; in that case SaveErrorFile only logs, because there is no file name to
                // derive the .err path from.
                if (!_operationsAllowed)
                {
                    SaveErrorFile("Abbruch während Verarbeitung.");
                    Environment.ExitCode = Math.Max(Environment.ExitCode, 1);
                }

                if ((_applicationMode == ApplicationMode.Grep)&&(!_imageSaved))
                {
                    SaveErrorFile("Konnte Thumbnail nicht erzeugen.");
                    Environment.ExitCode = Math.Max(Environment.ExitCode, 1);
                }

                if ((_applicationMode == ApplicationMode.Grep) && (_imageSaved))
                {
                    ClearErrorFile(true);
                    Environment.ExitCode = 0;
                }

                // Example: Standard mode with a video open and idle. _operationsAllowed is true
                // and both Grep blocks are skipped, so only this block runs: it writes the .err
                // file and the exit code stays at the 1 set in Load.
                if (!_silentGrep)
                {
                    SaveErrorFile("Abbruch ohne Operation.");
                    Environment.ExitCode = Math.Max(Environment.ExitCode, 1);
                }
            }
        }

        /// <summary>
        /// No file is given, so _fileGiven stays null and DoAutoProcessing passes null to
        /// OpenVideo; the window then waits for a dropped file.
        /// </summary>
        public DlgVideoconverterMain()
        {
            using (LogManager.GetTracer(Logger))
            {
                Logger.Info("Start ohne Argumente");
                Init();
            }
        }

        /// <summary>
        /// The mode stays Standard, so DoAutoProcessing opens this file for interactive use.
        /// </summary>
        public DlgVideoconverterMain(string file)
        {
            using (LogManager.GetTracer(Logger))
            {
                Logger.Info("Start mit Datei: " + file);
                Init();
                _fileGiven = file;
            }
        }

        /// <summary>
        /// Options is applied after Init, so a mode named in the options replaces Standard before
        /// Load runs DoAutoProcessing.
        /// </summary>
        public DlgVideoconverterMain(string file, string options)
        {
            using (LogManager.GetTracer(Logger))
            {
                Logger.Info("Start mit Datei '" + file + "' und Optionen: '" + options + "'");
                Init();
                _fileGiven = file;
                Options = options;
            }
        }

        /// <summary>
        /// The order matters. The exit code defaults to 1 first, so any early close reports
        /// failure. All handlers are attached before a video opens, and the buttons are disabled
        /// before DoAutoProcessing. DoAutoProcessing comes last because in silent Grep mode it
        /// closes the form from inside Load.
        /// </summary>
        private void FormMainLoad(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                Environment.ExitCode = 1; // Default
                AllowDrop = true;
                DragEnter += FormMainDragEnter;
                DragDrop += FormMainDragDrop;
                KeyPreview = true;
                KeyDown += FormMainKeyDown;

                // The status icons start from IsOnline below and are then kept current by this
                // event.
                _networkConnectionAvailability.OnlineStateChangedEvent += _networkConnectionAvailability_OnlineStateChangedEvent;

                // Both LogManager events are static; the handlers only toggle icons on this form.
                LogManager.TraceEnabledChanged += LogManagerTraceEnabledChanged;
                LogManager.HealthChanged += LogManagerOnHealthChanged;
                tsStateOK.Visible = true;
                tsStateError.Visible = false;
                tsStateWarning.Visible = false;

                // The log file lives in a log folder under the application path, built with
                // backslash separators; only the display converter is given this path.
                _logpath = Io.ApplicationPath + "\\log\\elbeLioNavigation.log";
                _videoConverter.LogPath = Logpath;

                // These must be attached before any operation starts, because completion is known
                // only through FilmSplittedEvent, FilmConvertedEvent and AbortedEvent.
                _videoConverterOperations.FilmSplittedEvent += VideoConverterOperationsVideoSplittedEvent;
                _videoConverterOperations.ConversionStepEvent += VideoConverterOperationsConversionStepEvent;
                _videoConverterOperations.FilmConvertedEvent += VideoConverterOperationsVideoConvertedEvent;
                _videoConverterOperations.ConversionStepEvent += VideoConverterOperationsConversionStepEvent;
                _videoConverterOperations.AbortedEvent += VideoConverterOperationsAbortedEvent;

                // With Maximum 0, the first SetupTrackBar finds no previous ratio and starts the
                // new range at position 0.
                _trackBar.Enabled = false;
                _trackBar.Value = 0;
                _trackBar.Maximum = 0;
                _trackBar.Minimum = 0;
                _statusBar.ShowItemToolTips = true;
                tsNetworkConnected.Visible = IsOnline;
                tsNetworkDisconnected.Visible = !IsOnline;
                LogManager.CheckLogfiles();

                // Called with false, false, so everything starts locked and ShowAppMode puts the
                // mode name into the status bar.
                EnableButtonsForOperations(false, false);
                ApplyToolTips();
                ShowAppMode();
                DoAutoProcessing(); 
            }
        }

        /// <summary>
        /// Exactly one of the three icons is visible: OK with no warnings and no errors, warning
        /// with warnings but no errors, error with any error. Example: counts 5, 2, 0 show the
        /// warning icon with a tooltip of 5 infos and 2 warnings.
        /// </summary>
        private void LogManagerOnHealthChanged(int countInformations, int countWarnings, int countErrors)
        {
            tsStateOK.Visible = (countWarnings == 0) && (countErrors == 0);
            tsStateOK.ToolTipText = countInformations + " Infos, keine Warnungen, keine Fehler";

            tsStateWarning.Visible = (countErrors == 0) && (countWarnings > 0);
            tsStateWarning.ToolTipText = countInformations + " Infos, " + countWarnings + " Warnungen, keine Fehler";

            tsStateError.Visible = (countErrors > 0);
            tsStateError.ToolTipText = countErrors + " Fehler";
            tsStateError.ToolTipText = countInformations + " Infos, " + countWarnings + " Warnungen, " + countErrors + " Fehler";
        }

        /// <summary>
        /// All three icons are hidden first; when tracing is on, exactly one is shown, with error
        /// taking precedence over warning and warning over the plain trace icon.
        /// </summary>
        private void LogManagerTraceEnabledChanged(bool isTraceEnabled, bool isTraceWarning, bool isTraceError)
        {
            using (LogManager.GetTracer(Logger))
            {
                tsDiagnoseError.Visible = false;
                tsDiagnoseWarning.Visible = false;
                tsDiagnose.Visible = false;

                if (isTraceEnabled)
                {
                    if (isTraceError)
                    {
                        tsDiagnoseError.Visible = true;
                    }
                    else if (isTraceWarning)
                    {
                        tsDiagnoseWarning.Visible = true;
                    }
                    else
                    {
                        tsDiagnose.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// May be raised off the UI thread; it sets Visible directly without checking
        /// InvokeRequired.
        /// </summary>
        void _networkConnectionAvailability_OnlineStateChangedEvent(bool bIsOnline)
        {
            using (LogManager.GetTracer(Logger))
            {
                tsNetworkConnected.Visible = bIsOnline;
                tsNetworkDisconnected.Visible = !bIsOnline;
            }
        }

        /// <summary>
        /// Undoes what ShowProgramMessage does: it shows the film and spacer labels again and puts
        /// the mode name back. An enum value outside the three modes throws.
        /// </summary>
        private void ShowAppMode()
        {
            using (LogManager.GetTracer(Logger))
            {
                _sbMode.Visible = true;
                _sbFilm.Visible = true;
                _sbSpacer.Visible = true;
                switch (_applicationMode)
                {
                    case ApplicationMode.Standard:
                        _sbMode.Text = "Standard";
                        break;
                    case ApplicationMode.Grep:
                        _sbMode.Text = "Grep";
                        break;
                    case ApplicationMode.Edit:
                        _sbMode.Text = "Edit";
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Standard and Edit open the given file straight away. Grep distinguishes three outcomes:
        /// exit code 3 when no file was given, 2 when it could not be opened, and otherwise an open
        /// video, with a thumbnail saved at once in silent mode. The Closing handler keeps 2 and 3
        /// through Math.Max.
        /// </summary>
        private void DoAutoProcessing()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_applicationMode == ApplicationMode.Standard || _applicationMode == ApplicationMode.Edit)
                {
                    OpenVideo(_fileGiven);
                    // Removes stale .err and .ok markers from an earlier run, so only this run's
                    // result is left next to the video.
                    ClearErrorFile(false);
                }
                else if (_applicationMode == ApplicationMode.Grep)
                {
                    if (!string.IsNullOrEmpty(_fileGiven))
                    {
                        if (OpenVideo(_fileGiven))
                        {
                             // Markers are cleared only after a successful open, so a failed Grep
                             // open leaves the previous run's files in place.
                             ClearErrorFile(false);

                            if (_silentGrep)
                            {
                                // Saves to the converter's own target without a folder dialog; a
                                // non-null returned name counts as success and becomes the .ok or
                                // .err decision in FormMainClosing.
                                _imageSaved = _videoConverter.SaveCurrentImageToFile() != null;
                            }
                        }
                        else
                        {
                            Environment.ExitCode = 2;
                        }
                    }
                    else
                    {
                        Environment.ExitCode = 3;
                    }

                    if (_silentGrep)
                    {
                        // Close runs while Load is still on the stack; FormMainClosing then writes
                        // the markers and settles the exit code.
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Matching is by case-sensitive substring, checked in the order grepmode, editmode,
        /// standard, so the last match wins. Example: "grepmode silent editmode" ends in Edit mode
        /// with _silentGrep still true. "silent" is read only when "grepmode" is present, and null
        /// or empty leaves the mode as it was.
        /// </summary>
        public string Options
        {
            get
            {
                return _options;
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _options = value;
                    if (!string.IsNullOrEmpty(_options))
                    {
                        if (_options.Contains("grepmode"))
                        {
                            _applicationMode = ApplicationMode.Grep;
                            _silentGrep = _options.Contains("silent");
                        }
                        if (_options.Contains("editmode"))
                        {
                            _applicationMode = ApplicationMode.Edit;
                        }
                        if (_options.Contains("standard"))
                        {
                            _applicationMode = ApplicationMode.Standard;
                        }
                    }
                }
            }
        }

        private bool IsOnline
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _networkConnectionAvailability.IsOnline;
                }
            }
        }

        /// <summary>
        /// Static accessor for the path built in FormMainLoad; it returns null before any Load has
        /// run.
        /// </summary>
        public static string Logpath
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _logpath;
                }
            }
        }

        /// <summary>
        /// An empty message restores the mode display through ShowAppMode, and callers pass ""
        /// before most user actions to clear the previous message. A non-empty message replaces the
        /// mode text and hides the film and spacer labels until the next clear.
        /// </summary>
        private void ShowProgramMessage(string msg, InfoEntry entry)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (entry == InfoEntry.Error)
                {
                    Logger.Error(msg);
                    _sbMode.Text = "Fehler: " + msg;
                    _sbFilm.Visible = _sbSpacer.Visible = false;
                }

                if (!string.IsNullOrEmpty(msg))
                {
                    Logger.Info(msg);
                    _sbMode.Text = msg;
                    _sbFilm.Visible = _sbSpacer.Visible = false;
                }
                else
                {
                    ShowAppMode();   
                }
            }
        }

        /// <summary>
        /// A single ToolTip instance covers all buttons; ShowAlways shows tips even when the form
        /// is not active. The key hints in the texts match the cases in FormMainKeyDown.
        /// </summary>
        private void ApplyToolTips()
        {
            using (LogManager.GetTracer(Logger))
            {
                var tips = new ToolTip {ShowAlways = true};
                tips.SetToolTip(buttonFirstFrame, "An den Anfang des Filmes (Home)");
                tips.SetToolTip(buttonPreviousFrame, "Eine Position zurück (PgUp)");
                tips.SetToolTip(buttonNextFrame, "Eine Position weiter (PgDown)");
                tips.SetToolTip(buttonRun, "Film schnell abspielen");
                tips.SetToolTip(buttonPause, "Stoppen");
                tips.SetToolTip(buttonLastFrame, "An das Ende des Filmes (End)");
                tips.SetToolTip(_btnSaveImage, "Aktuell angezeigtes Bild speichern (CTRL-S)");
                tips.SetToolTip(_btnTrim, "Film trimmen (Anfang oder Ende abschneiden)");
                tips.SetToolTip(_btnSplit, "Film in 2 Teile aufteilen");
                tips.SetToolTip(_btnRotateLeft, "Film um 90 Grad gegen den Uhrzeigersinn drehen");
                tips.SetToolTip(_btnRotateRight, "Film um 90 Grad im Uhrzeigersinn drehen");
                tips.SetToolTip(btnAbout, "Hilfe zu elbeLio (F1)");
                tips.SetToolTip(btnInfo, "Metadaten zum Film");
            }
        }

        /// <summary>
        /// Receives keys before the focused control because Load sets KeyPreview. Unlike the button
        /// handlers, the navigation keys do not clear the status message first.
        /// </summary>
        private void FormMainKeyDown(object sender, KeyEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                switch (e.KeyCode)
                {
                    case Keys.F1:
                        ShowOnlineHelp("elbeLio.htm");
                        break;
                    case Keys.Escape:
                        Close();
                        break;
                    case Keys.PageUp:
                        GotoPreviousFrame();
                        break;
                    case Keys.PageDown:
                        GotoNextFrame();
                        break;
                    case Keys.End:
                        GotoLastFrame();
                        break;
                    case Keys.Home:
                        GotoFirstFrame();
                        break;
                    case Keys.S:
                        // Only Ctrl+S saves; a plain S falls through and does nothing.
                        if (e.Control)
                        {
                            SaveCurrentImage();
                        }
                        break;
                }
            }
        }
        #endregion
        #region VideoCutter
        /// <summary>
        /// Keeps the thumb at the same relative place when the range changes. Example: value 50 of
        /// Maximum 200 is a ratio of 0.25; a new Maximum of 1000 gives tick frequency 100,
        /// LargeChange 50 and value 250. Below 10 frames the ticks are 1 and LargeChange is 2;
        /// below 100 frames LargeChange is 5.
        /// </summary>
        private void SetupTrackBar()
        {
            using (LogManager.GetTracer(Logger))
            {
                double dpercent = 0;
                // TrackBarScrolled ignores a disabled trackbar, so disabling it here keeps these
                // value changes from being handled as a user seek; the previous Enabled state is
                // restored at the end.
                bool old = _trackBar.Enabled;
                _trackBar.Enabled = false;
                if (_trackBar.Maximum > 0)
                {
                    // Erhalte aktuelle Position im TrackBar
                    dpercent = (double)_trackBar.Value / _trackBar.Maximum;
                }
                // A frame count of 0 keeps the old Maximum, which is 0 on a first load, so the
                // value computed below is 0.
                if (_videoConverter.CountFrames > 0)
                {
                    _trackBar.Maximum = _videoConverter.CountFrames;
                }
                
                if (_trackBar.Maximum > 10)
                {
                    _trackBar.TickFrequency = _trackBar.Maximum/10;
                }
                else
                {
                    _trackBar.TickFrequency = 1;
                }
                if (_trackBar.Maximum < 10 )
                {
                   _trackBar.LargeChange = 2;
                }
                else if (_trackBar.Maximum < 100)
                {
                   _trackBar.LargeChange = 5;
                }
                else
                {
                   _trackBar.LargeChange = _trackBar.Maximum/20;
                }
                // Setze die Position im TrackBar
                _trackBar.Value = (int)Math.Round(_trackBar.Maximum * dpercent);
                _trackBar.Enabled = old;
            }
        }

        /// <summary>
        /// Returns true only when the file passes IsValidVideoFile and GetVideo throws nothing. On
        /// every other path the converter errors are reset, any open video is closed and the
        /// preview is cleared. The three catch blocks differ only in message text, and none shows a
        /// dialog in silent Grep mode.
        /// </summary>
        private bool OpenVideo(string fileName)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (VideoConverter.IsValidVideoFile(fileName))
                {
                    try
                    {
                        GetVideo(fileName);
                        return true;
                    }
                    catch (ArgumentException e)
                    {
                        string strMsg = string.Format("Konnte Datei {0} nicht lesen." + Environment.NewLine + "Grund:" +
                                                      Environment.NewLine + "{1}", fileName, e.Message);
                        Logger.Error(strMsg);
                        if (!_silentGrep)
                        {
                            MessageBox.Show(strMsg, "Fehler beim Öffnen", MessageBoxButtons.OK,
                                            MessageBoxIcon.Exclamation);
                        }
                    }
                    catch (FileNotFoundException e)
                    {
                        string strMsg = string.Format("Konnte Datei {0} nicht öffnen." + Environment.NewLine +
                                                      "Grund:" + Environment.NewLine + "{1}", fileName, e.Message);
                        Logger.Error(strMsg);
                        if (!_silentGrep)
                        {
                            MessageBox.Show(strMsg, "Fehler beim Öffnen", MessageBoxButtons.OK,
                                            MessageBoxIcon.Exclamation);
                        }
                    }
                    catch (Exception e)
                    {
                        string strMsg = string.Format("Konnte Datei {0} nicht öffnen." + Environment.NewLine +
                                                      "Grund:" + Environment.NewLine + "{1}", fileName, e.Message);
                        Logger.Error(strMsg);
                        if (!_silentGrep)
                        {
                            MessageBox.Show(strMsg, "Fehler beim Öffnen", MessageBoxButtons.OK,
                                            MessageBoxIcon.Exclamation);
                        }
                    }
                }
                // Reached both for a file rejected by IsValidVideoFile and after any caught
                // exception.
                _videoConverter.ResetErrors();
                CloseVideo();
                pictureBoxPreview.Image = null;
                return false;
            }
        }

        private void EnableButtonsForNavigation(bool b)
        {
            using (LogManager.GetTracer(Logger))
            {
                buttonFirstFrame.Enabled = b;
                buttonLastFrame.Enabled = b;
                buttonNextFrame.Enabled = b;
                buttonRun.Enabled = b;
                buttonPreviousFrame.Enabled = b;
            }
        }

        /// <summary>
        /// The only place _operationsAllowed is written. Operations call it with false, true to
        /// lock the UI and show progress, and the completion handlers call it with true, false.
        /// Grep mode keeps split and both rotations disabled, and previous, first and trim are
        /// decided by the position check. The Pause button is not touched here.
        /// </summary>
        private void EnableButtonsForOperations(bool b, bool showProgress)
        {
            using (LogManager.GetTracer(Logger))
            {
                _operationsAllowed = b;

                _sbProgress.Visible = showProgress;
                _sbProgressLabel.Visible = showProgress;
                if (!showProgress)
                {
                    ShowAppMode();
                }
                
                _btnSaveImage.Enabled = b;
                _btnSplit.Enabled = (_applicationMode == ApplicationMode.Grep) ? false : b;
                EnablePreviousFirstAndTrim(b);
                _btnRotateRight.Enabled = (_applicationMode == ApplicationMode.Grep) ? false : b;
                _btnRotateLeft.Enabled = (_applicationMode == ApplicationMode.Grep) ? false : b;
                btnInfo.Enabled = b;

                buttonLastFrame.Enabled = b;
                buttonNextFrame.Enabled = b;
                buttonRun.Enabled = b;

                _trackBar.Enabled = b;
            }
        }

        /// <summary>
        /// The three buttons are enabled only when b is true, a video is open, the mode is not Grep
        /// and the current position lies strictly between the converter's FirstFrame and
        /// DurationInMicroSeconds. Example: on the first frame the position equals FirstFrame, so
        /// stepping back, jumping to the start and trimming are all disabled.
        /// </summary>
        private void EnablePreviousFirstAndTrim(bool b)
        {
            bool bEnablePrevButton = false;
            if (b && _videoConverter.IsOpen)
            {
                bEnablePrevButton = (_applicationMode == ApplicationMode.Grep) ? false : ((_currentPositionInMicroseconds > _videoConverter.FirstFrame) && (_currentPositionInMicroseconds < _videoConverter.DurationInMicroSeconds));
            }

            buttonPreviousFrame.Enabled = buttonFirstFrame.Enabled = _btnTrim.Enabled = bEnablePrevButton;
        }

        /// <summary>
        /// Acts only when a file name is set. It resets the form's state (buttons, status, title
        /// and trackbar) and leaves the converter itself alone; GetVideo assigns a new VideoFile
        /// right after calling it.
        /// </summary>
        private void CloseVideo()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!(string.IsNullOrEmpty(_currentVideoFileName)))
                {
                    Assert.AssertTrue(_videoConverter.IsOpen, "IsOpen");
                    _currentVideoFileName = "";
                    EnableButtonsForNavigation(false);
                    EnableButtonsForOperations(false, false);
                    _sbFilm.Text = "";
                    _trackBar.Enabled = false;
                    Text = "mivenia Video";
                    ShowProgramMessage("", InfoEntry.Info);
                }
            }
        }

        /// <summary>
        /// The order matters: the old UI state is cleared, the new file is given to the converter,
        /// where ArgumentException or FileNotFoundException propagate to OpenVideo, and then one
        /// frame is decoded to prove the file is readable. On success the start frame is set and
        /// the UI enabled; the frame is drawn before SetupTrackBar rescales the range.
        /// </summary>
        private void GetVideo(string fileName)
        {
            using (LogManager.GetTracer(Logger))
            {
                string duration;
                CloseVideo();
                _videoConverter.VideoFile = fileName;
                _currentVideoFileName = fileName;
                // Films shorter than one whole second report 0 seconds, so the duration is shown
                // in microseconds instead.
                if (_videoConverter.DurationSeconds == 0)
                {
                    duration = _videoConverter.DurationInMicroSeconds + " Microsek";
                }
                else
                {
                    duration = _videoConverter.DurationSeconds + " Sek";
                }
                
                _sbFilm.Text = _currentVideoFileName + " - " + duration;
                _trackBar.Enabled = _videoConverter.TrackingEnabled;
                if (_videoConverter.DecodeNext())
                {
                    _videoConverter.SetStartFrame();
                    EnableButtonsForNavigation(true);
                    EnableButtonsForOperations(true, false);
                    // EnableButtonsForOperations has just computed trim from the position; right
                    // after loading it is forced off.
                    _btnTrim.Enabled = false; // beim Einladen kein Trimmen
                    DrawCurrentFrame();
                    SetupTrackBar();
                }
                else
                {
                    string strErr = "Die Videodatei '" + _currentVideoFileName + "' ist beschädigt.";
                    Logger.Error(strErr);
                    // Clearing the name here also means a later SaveErrorFile has no path and only
                    // logs.
                    CloseVideo();
                    pictureBoxPreview.Image = null;
                    if (!_silentGrep)
                    {
                        MessageBox.Show(strErr, "Fehler beim Öffnen", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the message into a file next to the video with the extension changed to .err,
        /// replacing any existing file. Example: C:\v\clip.mp4 gives C:\v\clip.err. Without a
        /// current file name nothing is written, and I/O exceptions from the writer propagate to
        /// the caller.
        /// </summary>
        public void SaveErrorFile(string errormsg)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!string.IsNullOrEmpty(_currentVideoFileName))
                {
                    string strFileOfError = Path.ChangeExtension(_currentVideoFileName, ".err");
                    using (var sw = new StreamWriter(strFileOfError))
                    {
                        sw.Write(errormsg);
                    }
                }
                else
                {
                    Logger.Error("Kann kein Errorfile schreiben, _currentVideoFileName ist leer.");
                }
            }
        }

        /// <summary>
        /// Always removes an existing .err file. With bFinish true it makes sure an .ok marker
        /// exists, and with false it removes any .ok, so a run leaves at most one of the two
        /// markers. Each file error is logged, shown in the status bar and rethrown.
        /// </summary>
        private void ClearErrorFile(bool bFinish)
        {
            using (LogManager.GetTracer(Logger))
            {
                string errorFile = Path.ChangeExtension(_currentVideoFileName, ".err");
                string finishFile = Path.ChangeExtension(_currentVideoFileName, ".ok");
                if (File.Exists(errorFile))
                {
                    try
                    {
                        File.Delete(errorFile);
                    }
                    catch (Exception)
                    {
                        var strError = "Konnte Errorfile " + errorFile + "nicht löschen.";
                        Logger.Error(strError);
                        ShowProgramMessage(strError, InfoEntry.Error);
                        throw;
                    }
                }

                if (bFinish)
                {
                    if (!File.Exists(finishFile))
                    {
                        try
                        {
                            File.Create(finishFile);
                        }
                        catch (Exception)
                        {
                            var strError = "Konnte Finish " + finishFile + "nicht anlegen.";
                            Logger.Error(strError);
                            ShowProgramMessage(strError, InfoEntry.Error);
                            throw;
                        }
                    }
                }
                else
                {
                    if (File.Exists(finishFile))
                    {
                        try
                        {
                            File.Delete(finishFile);
                        }
                        catch (Exception)
                        {
                            var strError = "Konnte Finish " + finishFile + "nicht löschen.";
                            Logger.Error(strError);
                            ShowProgramMessage(strError, InfoEntry.Error);
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Syncs the trackbar to the decoded position with value = round(Maximum * position /
        /// duration), clamped to Maximum. Example: Maximum 1000, position 2,500,000 µs and duration
        /// 10,000,000 µs give 250. The sync is skipped while a seek is in progress or when the
        /// duration is 0, but the picture is updated either way.
        /// </summary>
        private void DrawCurrentFrame()
        {
            using (LogManager.GetTracer(Logger))
            {
                _currentPositionInMicroseconds = _videoConverter.CurrentPositionInMicroSeconds;
                labelCurrentTime.Text = _videoConverter.CurrentPosition;

                // Setting the flag also blocks re-entry, since assigning Value raises
                // ValueChanged, which rewrites the time label from the trackbar value.
                if (!_changingCurrentPosition && _videoConverter.DurationInMicroSeconds > 0)
                {
                    _changingCurrentPosition = true;
                    try
                    {
                        // Setze die Position im TrackBar
                        var position = (int)Math.Round((double)_trackBar.Maximum * _currentPositionInMicroseconds / _videoConverter.DurationInMicroSeconds);
                        if (position > _trackBar.Maximum)
                        {
                            position = _trackBar.Maximum;
                        }
                        _trackBar.Value = position;
                    }
                    catch (Exception e)
                    {
                        var str = "Problem bei DrawCurrentFrame: " + e.Message;
                        Logger.Error(str);
                        ShowProgramMessage(str, InfoEntry.Error);
                    }
                    finally
                    {
                        // Recording the value lets the next TrackBarScrolled see no change, so the
                        // sync does not start a second decode.
                        _lastTrackbarPosition = _trackBar.Value;
                        _changingCurrentPosition = false;
                    }
                }
                pictureBoxPreview.Image = _videoConverter.CurrentVideoScreenshot;
            }
        }

        /// <summary>
        /// Seeking happens only on mouse release; keyboard changes on the trackbar only update the
        /// label through ValueChanged.
        /// </summary>
        private void TrackBarMouseUp(object sender, MouseEventArgs e)
        {
            TrackBarScrolled();
        }

        private void TrackBarValueChanged(object sender, EventArgs e)
        {
            // wir updaten nur das Label!
            labelCurrentTime.Text = _videoConverter.GetVideoPositionForTrackbarValue(_trackBar.Value, _trackBar.Maximum);
        }

        /// <summary>
        /// Does nothing when the trackbar is disabled or has not moved since the last sync. A move
        /// of plus or minus one decodes the neighbouring frame, 0 decodes the first frame, Maximum
        /// - 1 jumps to the end, and any other value seeks by time. Example: value 300 of 1000 with
        /// a 10,000,000 µs duration seeks to 3,000,000 µs. With no video stream, the position is
        /// only computed.
        /// </summary>
        private void TrackBarScrolled()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_trackBar.Enabled && _lastTrackbarPosition != _trackBar.Value)
                {
                    using (Suspender.ShowSandTimerAndSuspend(this))
                    {
                        ShowProgramMessage("", InfoEntry.Info);
                        // Keeps DrawCurrentFrame from moving the trackbar while the user's chosen
                        // value is being decoded; the finally block then records that value.
                        _changingCurrentPosition = true;
                        try
                        {
                            if (_videoConverter.VideoStreamCount <= 0)
                            {
                                if (_trackBar.Maximum > 0 && _videoConverter.DurationInMicroSeconds > 0)
                                {
                                    _currentPositionInMicroseconds = (long) Math.Round((double) (_trackBar.Value)/
                                                                                      _trackBar.Maximum*
                                                                                      _videoConverter
                                                                                          .DurationInMicroSeconds);
                                }
                                else
                                {
                                    _currentPositionInMicroseconds = 0;
                                }
                                labelCurrentTime.Text = _videoConverter.CurrentPosition;
                            }
                            else if (_trackBar.Value == _lastTrackbarPosition + 1)
                            {
                                if (_videoConverter.DecodeNext())
                                {
                                    DrawCurrentFrame();
                                    EnablePreviousFirstAndTrim(true);
                                }
                            }
                            else if (_trackBar.Value == _lastTrackbarPosition - 1)
                            {
                                if (_videoConverter.DecodePrevious())
                                {
                                    DrawCurrentFrame();
                                    EnablePreviousFirstAndTrim(true);
                                }
                            }
                            else if (_trackBar.Value == 0)
                            {
                                if (_videoConverter.DecodeFirst())
                                {
                                    DrawCurrentFrame();
                                    EnablePreviousFirstAndTrim(true);
                                }
                            }
                            else if (_trackBar.Value == _trackBar.Maximum - 1)
                            {
                                if (_videoConverter.DecodeLast())
                                {
                                    // After DecodeLast, one step back is taken, so the frame shown
                                    // is the one before the last. GotoPreviousFrame already draws,
                                    // and drawing again is harmless because the flag suppresses
                                    // the trackbar sync.
                                    GotoPreviousFrame();
                                    DrawCurrentFrame();
                                    EnablePreviousFirstAndTrim(true);
                                }
                            }
                            else
                            {
                                int currPos = 0;
                                if (_trackBar.Maximum > 0 && _videoConverter.DurationInMicroSeconds > 0)
                                {
                                    currPos = (int) Math.Round((double) (_trackBar.Value)/_trackBar.Maximum*(_videoConverter.DurationInMicroSeconds));
                                }
                                if (_videoConverter.DecodeFrame(currPos))
                                {
                                    DrawCurrentFrame();
                                    EnablePreviousFirstAndTrim(true);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            var str = "Problem bei TrackBarScrolled: " + e.Message;
                            Logger.Error(str);
                            ShowProgramMessage(str, InfoEntry.Error);
                        }
                        finally
                        {
                            _lastTrackbarPosition = _trackBar.Value;
                            _changingCurrentPosition = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like the other Goto methods, it redraws and re-evaluates previous, first and trim only
        /// when the decoder reports success, and shows any exception in the status bar, so key and
        /// timer handlers never throw.
        /// </summary>
        private void GotoFirstFrame()
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    if (_videoConverter.DecodeFirst())
                    {
                        DrawCurrentFrame();
                        EnablePreviousFirstAndTrim(true);
                    }
                }
                catch (Exception e)
                {
                    var str = "Problem bei GotoFirstFrame: " + e.Message;
                    Logger.Error(str);
                    ShowProgramMessage(str, InfoEntry.Error);
                }
            }
        }

        private void GotoNextFrame()
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    if (_videoConverter.DecodeNext())
                    {
                        DrawCurrentFrame();
                        EnablePreviousFirstAndTrim(true);
                    }
                }
                catch (Exception e)
                {
                    var str = "Problem bei GotoNextFrame: " + e.Message;
                    Logger.Error(str);
                    ShowProgramMessage(str, InfoEntry.Error);
                }
            }
        }

        private void GotoPreviousFrame()
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    if (_videoConverter.DecodePrevious())
                    {
                        DrawCurrentFrame();
                        EnablePreviousFirstAndTrim(true);
                    }
                }
                catch (Exception e)
                {
                    var str = "Problem bei GotoPreviousFrame: " + e.Message;
                    Logger.Error(str);
                    ShowProgramMessage(str, InfoEntry.Error);
                }
            }
        }

        private void GotoLastFrame()
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    // Routed through TrackBarScrolled so the last-frame branch there is used. If
                    // the value is already Maximum - 1, nothing is decoded. With Maximum 0, -1 is
                    // out of range for the trackbar and the catch below reports it.
                    _trackBar.Value = _trackBar.Maximum - 1; // last
                    TrackBarScrolled(); // trigger handler, als wenn Benutzer gezupft hätte
                    // By now the flag is false again, so this draw also syncs the trackbar to the
                    // position actually reached.
                    DrawCurrentFrame();
                    EnablePreviousFirstAndTrim(true);
                }
                catch (Exception e)
                {
                    var str = "Problem bei GotoLastFrame: " + e.Message;
                    Logger.Error(str);
                    ShowProgramMessage(str, InfoEntry.Error);
                }
            }
        }
        #endregion

        #region Help
        /// <summary>
        /// Opens the modal about dialog and passes it the current online state.
        /// </summary>
        private void ShowHelp()
        {
            using (LogManager.GetTracer(Logger))
            {
                var dlg = new DlgAbout(IsOnline);
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Removes every "elbeLio" from the program directory, so the help file is looked up one
        /// level higher. C:\Tools\elbeLio gives C:\Tools\mivenia.chm. GetDirectoryName returns
        /// null for a root path, and then no help is shown.
        /// </summary>
        public static void ShowOnlineHelp(string topic)
        {
            string filepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            if (filepath != null)
            { 
                filepath = filepath.Replace("elbeLio", "");
            }
            if (filepath != null)
            {
                string fileName = Path.Combine(filepath, "mivenia.chm");
                Help.ShowHelp(null, fileName, default(HelpNavigator), topic);
            }
        }
        #endregion

        #region DragDrop
        /// <summary>
        /// Only Standard mode accepts drops. Copy is offered when the first file is a valid video
        /// and no operation is locking the UI, or whenever no video is open; in that second case an
        /// invalid file is rejected later by OpenVideo.
        /// </summary>
        private void FormMainDragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_applicationMode == ApplicationMode.Standard)
                {
                    if ((DragDropFileCheck(e) && _operationsAllowed) || string.IsNullOrEmpty(_currentVideoFileName)) // Film lesend anbieten
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the single-file "FileName" format rather than FileDrop and checks only its first
        /// entry with IsValidVideoFile.
        /// </summary>
        private bool DragDropFileCheck(DragEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var passed = false;

                if ((_applicationMode == ApplicationMode.Standard) && ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy))
                {
                    var data = e.Data.GetData("FileName") as Array;
                    if ((data != null) && (data.GetValue(0) is String))
                    {
                        var sFile = ((string[]) data)[0];
                        passed = VideoConverter.IsValidVideoFile(sFile);
                    }
                }
                return passed;
            }
        }

        /// <summary>
        /// Collects every name from the FileDrop format; the result is true when at least one file
        /// was dropped.
        /// </summary>
        private bool DragDropGetFiles(out List<string> lstFiles, DragEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                bool hasFiles = false;
                lstFiles = new List<string>();
                if (_applicationMode == ApplicationMode.Standard && ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy))
                {
                    IDataObject dataObject = e.Data;
                    if (dataObject != null)
                    {
                        var droppedFiles = (string[])dataObject.GetData(DataFormats.FileDrop);

                        if (droppedFiles != null)
                        {
                            foreach (var file in droppedFiles)
                            {
                                lstFiles.Add(file);
                                hasFiles = true;
                            }
                        }
                    }
                }
                return hasFiles;
            }
        }

        private void FormMainDragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                List<string> lstFiles;
                if (DragDropGetFiles(out lstFiles, e))
                {
                    // The same condition as in the drag-enter check; only the first dropped file
                    // is opened.
                    if (_operationsAllowed || string.IsNullOrEmpty(_currentVideoFileName))
                    {
                        OpenVideo(lstFiles[0]);
                    }
                }
            }
        }
        #endregion

        #region Eventhandlers
        private void ButtonLastFrameClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowProgramMessage("", InfoEntry.Info);
                GotoLastFrame();
            }
        }

        private void ButtonFirstFrameClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowProgramMessage("", InfoEntry.Info);
                GotoFirstFrame();
            }
        }

        private void ButtonPreviousFrameClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                GotoPreviousFrame();
            }
        }

        /// <summary>
        /// Clears the status message on every tick before stepping, so messages disappear at once
        /// while playing.
        /// </summary>
        private void AutoClickTimerTick(object sender, EventArgs e)
        {
            ShowProgramMessage("", InfoEntry.Info);
            GotoNextFrame();
        }

        private void ButtonNextFrameClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowProgramMessage("", InfoEntry.Info);
                GotoNextFrame(); ;
            }
        }

        /// <summary>
        /// Run and Pause sit at the same spot, so swapping their visibility turns one button into
        /// the other.
        /// </summary>
        private void ButtonRunClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _autoClickTimer.Enabled= true;
                buttonRun.Visible = false;
                buttonPause.Visible = true;
                buttonPause.Enabled = true;
            }
        }

        private void ButtonPauseClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _autoClickTimer.Enabled = false;
                buttonRun.Visible = true;
                buttonPause.Visible = false;
            }
        }

        /// <summary>
        /// Shows the display converter's metadata in a modal dialog.
        /// </summary>
        private void BtnInfoClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var dlgMetaData = new DlgMetaData(_videoConverter.GetMetaDataInfo());
                dlgMetaData.ShowDialog();
            }
        }

        private void BtnAboutClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowProgramMessage("", InfoEntry.Info);
                ShowHelp();
            }
        }

        private void BtnSaveClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SaveCurrentImage();
            }
        }

        /// <summary>
        /// In Grep mode the thumbnail goes to the converter's default target. When no message box
        /// was shown, whether because the save succeeded or because Grep mode is silent,
        /// FinishConformToMode ends the run. In the other modes a cancelled folder dialog leaves
        /// the directory null and nothing is saved.
        /// </summary>
        private void SaveCurrentImage()
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowProgramMessage("", InfoEntry.Info);

                if (_applicationMode == ApplicationMode.Grep)
                {
                    _imageSaved = _videoConverter.SaveCurrentImageToFile() != null;
                    if (!_imageSaved && !_silentGrep)
                    {
                        MessageBox.Show("Fehler beim Erstellen des Thumbnails: " + _videoConverter.ErrorMessage);
                    }
                    else
                    {
                        FinishConformToMode(false, "");
                    }
                }
                else
                {
                    if (!_imageSaved)
                    {
                        var folderBrowserDialog = new FolderBrowserDialog {Description = "Zielverzeichnis wählen"};

                        _currentSaveAsDirectory = folderBrowserDialog.ShowDialog() == DialogResult.OK ? folderBrowserDialog.SelectedPath : null;
                    }
                    if (!string.IsNullOrEmpty(_currentSaveAsDirectory))
                    {
                        string fileNameWithoutTypeOut = _videoConverter.SaveCurrentImageToFile(_currentSaveAsDirectory);
                        _imageSaved = fileNameWithoutTypeOut != null;
                        // The message shows the name returned by the converter; after a failed
                        // save it is null and appears blank.
                        ShowProgramMessage("Thumbnail " + fileNameWithoutTypeOut + " wurde erstellt.", InfoEntry.Info);
                    }
                }
            }
        }
        #endregion
        #region Operations

        /// <summary>
        /// Every operation follows the same steps: clear the message, lock the UI with progress
        /// shown, close the display converter so it no longer holds the file, give the file to the
        /// operations converter and start. The result arrives later through the converter events.
        /// Split cuts at the current microsecond position.
        /// </summary>
        private void ButtonSplitClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowProgramMessage("", InfoEntry.Info);
                EnableButtonsForOperations(false, true);
                _videoConverter.Close();
                _videoConverterOperations.VideoFile = _currentVideoFileName;
                _videoConverterOperations.Split(_currentPositionInMicroseconds);
            }
        }

        /// <summary>
        /// Rotates by +90 degrees; the left button passes -90.
        /// </summary>
        private void BtnRotateRightClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowProgramMessage("", InfoEntry.Info);
                EnableButtonsForOperations(false, true);
                _videoConverter.Close(); 
                _videoConverterOperations.VideoFile = _currentVideoFileName;
                _videoConverterOperations.Rotate(90);
            }
        }

        private void BtnRotateLeftClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowProgramMessage("", InfoEntry.Info);
                EnableButtonsForOperations(false, true);
                _videoConverter.Close();
                _videoConverterOperations.VideoFile = _currentVideoFileName;
                _videoConverterOperations.Rotate(-90);
            }
        }

        /// <summary>
        /// Trims at the current position, which EnablePreviousFirstAndTrim keeps strictly inside
        /// the film whenever the button is enabled.
        /// </summary>
        private void BtnTrimClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowProgramMessage("", InfoEntry.Info);
                EnableButtonsForOperations(false, true);
                _videoConverter.Close();
                _videoConverterOperations.VideoFile = _currentVideoFileName;
                _videoConverterOperations.Trim(_currentPositionInMicroseconds);
            }
        }

        /// <summary>
        /// Only Grep and Edit end the program after an operation or a grep save, with the exit code
        /// and marker file set here; Standard stays open.
        /// </summary>
        private void FinishConformToMode(bool errorOccured, string errormsg)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_applicationMode == ApplicationMode.Grep || _applicationMode == ApplicationMode.Edit)
                {
                    if (errorOccured)
                    {
                        Environment.ExitCode = 1;
                        SaveErrorFile(errormsg);
                    }
                    else
                    {
                        Environment.ExitCode = 0;
                        ClearErrorFile(true);
                    }
                    // Must be set before Exit, because FormMainClosing checks it to leave the
                    // marker files and exit code chosen here untouched.
                    _appIsShutDown = true;
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Signature used to re-post the progress callback onto the UI thread.
        /// </summary>
        public delegate void VcConversionStepDelegate(string message, int total, int current);

        /// <summary>
        /// May be raised from the worker; BeginInvoke posts the same call to the UI thread without
        /// waiting. ToolStripProgressBar rejects a current value outside 0 to total.
        /// </summary>
        private void VideoConverterOperationsConversionStepEvent(string message, int total, int current)
        {
            if (_trackBar.InvokeRequired)
            {
                _trackBar.BeginInvoke(new VcConversionStepDelegate(VideoConverterOperationsConversionStepEvent), new object[] { message, total, current });
            }
            else
            {
                using (LogManager.GetTracer(Logger))
                {
                    _sbProgressLabel.Text = message;
                    _sbProgress.Maximum = total;
                    _sbProgress.Value = current;
                }
            }
        }

        public delegate void VcFilmSplittedDelegate(string filenamePart1, string filenamePart2);

        /// <summary>
        /// Re-enables the UI and shows either the converter's error or the two part names.
        /// FinishConformToMode is called with false whatever ErrorOccured says, so only the aborted
        /// event reports failure through the exit code. ReOpen also runs after Exit has been
        /// requested.
        /// </summary>
        private void VideoConverterOperationsVideoSplittedEvent(string filenamePart1, string filenamePart2)
        {
            if (_trackBar.InvokeRequired)
            {
                _trackBar.BeginInvoke(new VcFilmSplittedDelegate(VideoConverterOperationsVideoSplittedEvent), new object[] { filenamePart1, filenamePart2 });
            }
            else
            {
                using (LogManager.GetTracer(Logger))
                {
                    EnableButtonsForOperations(true, false);
                    if (_videoConverterOperations.ErrorOccured)
                    {
                        ShowProgramMessage(_videoConverterOperations.ErrorMessage, InfoEntry.Error);
                    }
                    else
                    {
                        ShowProgramMessage("Film wurde geteilt in " + Path.GetFileName(filenamePart1) + " und " +
                                           Path.GetFileName(filenamePart2), InfoEntry.Info);
                    }
                    FinishConformToMode(false, "");
                    _videoConverter.ReOpen(); 
                }
            }
        }

        public delegate void VcFilmConvertedDelegate(string filename);

        /// <summary>
        /// Same flow as the split handler for rotate and trim results, with a single output file
        /// name.
        /// </summary>
        private void VideoConverterOperationsVideoConvertedEvent(string filmConverted)
        {
            if (_trackBar.InvokeRequired)
            {
                _trackBar.BeginInvoke(new VcFilmConvertedDelegate(VideoConverterOperationsVideoConvertedEvent), new object[] { filmConverted });
            }
            else
            {
                using (LogManager.GetTracer(Logger))
                {
                    EnableButtonsForOperations(true, false);
                    if (_videoConverterOperations.ErrorOccured)
                    {
                        ShowProgramMessage(_videoConverterOperations.ErrorMessage, InfoEntry.Error);
                    }
                    else
                    {
                        ShowProgramMessage("Film wurde konvertiert in Datei " + Path.GetFileName(filmConverted), InfoEntry.Info);
                    }
                    FinishConformToMode(false, "");
                    _videoConverter.ReOpen();
                }
            }
        }

        /// <summary>
        /// Reuses VcFilmConvertedDelegate because the signatures match. The status bar shows the
        /// converter's ErrorMessage, while the event's own message is what goes into the .err file
        /// in Grep and Edit mode.
        /// </summary>
        private void VideoConverterOperationsAbortedEvent(string errorMessage)
        {
            if (_trackBar.InvokeRequired)
            {
                _trackBar.BeginInvoke(new VcFilmConvertedDelegate(VideoConverterOperationsAbortedEvent), new object[] { errorMessage });
            }
            else
            {
                using (LogManager.GetTracer(Logger))
                {
                    EnableButtonsForOperations(true, false);
                    ShowProgramMessage(_videoConverterOperations.ErrorMessage, InfoEntry.Error);
                    FinishConformToMode(true, errorMessage);
                    _videoConverter.ReOpen();
                }
            }
        }

        #endregion

        /// <summary>
        /// All six status icons, for trace and health, open this modal diagnosis dialog.
        /// </summary>
        private void ShowDiagnose()
        {
            using (LogManager.GetTracer(Logger))
            {
                var dlgDiagnose = new DlgDiagnose();
                dlgDiagnose.ShowDialog();
            }
        }

        private void TsDiagnoseErrorClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsDiagnoseWarningClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsDiagnoseClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsStateOkClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsStateWarningClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsStateErrorClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        #region Designer generated code

        /// <summary>
        /// Disposing components also disposes the auto-click timer registered in it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Run and Pause share one location with Pause hidden, the navigation,
        /// save and trim buttons start disabled, the timer interval is 5 ms and the preview zooms
        /// the frame to fit.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgVideoconverterMain));
            this.labelCurrentTime = new System.Windows.Forms.Label();
            this._trackBar = new System.Windows.Forms.TrackBar();
            this._statusBar = new System.Windows.Forms.StatusStrip();
            this.tsStateError = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStateWarning = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStateOK = new System.Windows.Forms.ToolStripStatusLabel();
            this._sbFilm = new System.Windows.Forms.ToolStripStatusLabel();
            this._sbSpacer = new System.Windows.Forms.ToolStripStatusLabel();
            this._sbProgressLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._sbProgress = new System.Windows.Forms.ToolStripProgressBar();
            this._sbMode = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsSpacer2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsNetworkConnected = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsNetworkDisconnected = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDiagnoseError = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDiagnoseWarning = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDiagnose = new System.Windows.Forms.ToolStripStatusLabel();
            this._autoClickTimer = new System.Windows.Forms.Timer(this.components);
            this.buttonPause = new System.Windows.Forms.Button();
            this.buttonRun = new System.Windows.Forms.Button();
            this.btnAbout = new System.Windows.Forms.Button();
            this.btnInfo = new System.Windows.Forms.Button();
            this._btnRotateRight = new System.Windows.Forms.Button();
            this._btnRotateLeft = new System.Windows.Forms.Button();
            this._btnTrim = new System.Windows.Forms.Button();
            this._btnSplit = new System.Windows.Forms.Button();
            this.buttonLastFrame = new System.Windows.Forms.Button();
            this.buttonFirstFrame = new System.Windows.Forms.Button();
            this.buttonPreviousFrame = new System.Windows.Forms.Button();
            this._btnSaveImage = new System.Windows.Forms.Button();
            this.buttonNextFrame = new System.Windows.Forms.Button();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._trackBar)).BeginInit();
            this._statusBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCurrentTime
            // 
            this.labelCurrentTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelCurrentTime.AutoSize = true;
            this.labelCurrentTime.Location = new System.Drawing.Point(12, 308);
            this.labelCurrentTime.Name = "labelCurrentTime";
            this.labelCurrentTime.Size = new System.Drawing.Size(70, 13);
            this.labelCurrentTime.TabIndex = 12;
            this.labelCurrentTime.Text = "00:00:00:000";
            // 
            // _trackBar
            // 
            this._trackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._trackBar.Location = new System.Drawing.Point(88, 297);
            this._trackBar.Name = "_trackBar";
            this._trackBar.Size = new System.Drawing.Size(271, 45);
            this._trackBar.TabIndex = 11;
            this._trackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            // 
            // _statusBar
            // 
            this._statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStateError,
            this.tsStateWarning,
            this.tsStateOK,
            this._sbFilm,
            this._sbSpacer,
            this._sbProgressLabel,
            this._sbProgress,
            this._sbMode,
            this.tsSpacer2,
            this.tsNetworkConnected,
            this.tsNetworkDisconnected,
            this.tsDiagnoseError,
            this.tsDiagnoseWarning,
            this.tsDiagnose});
            this._statusBar.Location = new System.Drawing.Point(0, 334);
            this._statusBar.Name = "_statusBar";
            this._statusBar.Size = new System.Drawing.Size(493, 22);
            this._statusBar.TabIndex = 46;
            this._statusBar.Text = "statusStrip1";
            // 
            // tsStateError
            // 
            this.tsStateError.Image = global::com.mivenia.video.Properties.Resources.Ampelrot;
            this.tsStateError.Name = "tsStateError";
            this.tsStateError.Size = new System.Drawing.Size(16, 17);
            this.tsStateError.ToolTipText = "Es gibt Fehler";
            this.tsStateError.Click += new System.EventHandler(this.TsStateErrorClick);
            // 
            // tsStateWarning
            // 
            this.tsStateWarning.Image = global::com.mivenia.video.Properties.Resources.Ampelgelb;
            this.tsStateWarning.Name = "tsStateWarning";
            this.tsStateWarning.Size = new System.Drawing.Size(16, 17);
            this.tsStateWarning.ToolTipText = "Es gibt Warnungen";
            this.tsStateWarning.Click += new System.EventHandler(this.TsStateWarningClick);
            // 
            // tsStateOK
            // 
            this.tsStateOK.Image = global::com.mivenia.video.Properties.Resources.Ampelgruen;
            this.tsStateOK.Name = "tsStateOK";
            this.tsStateOK.Size = new System.Drawing.Size(16, 17);
            this.tsStateOK.ToolTipText = "Keine Fehler und Warnungen";
            this.tsStateOK.Click += new System.EventHandler(this.TsStateOkClick);
            // 
            // _sbFilm
            // 
            this._sbFilm.Name = "_sbFilm";
            this._sbFilm.Size = new System.Drawing.Size(0, 17);
            // 
            // _sbSpacer
            // 
            this._sbSpacer.Name = "_sbSpacer";
            this._sbSpacer.Size = new System.Drawing.Size(107, 17);
            this._sbSpacer.Spring = true;
            // 
            // _sbProgressLabel
            // 
            this._sbProgressLabel.Name = "_sbProgressLabel";
            this._sbProgressLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // _sbProgress
            // 
            this._sbProgress.Name = "_sbProgress";
            this._sbProgress.Size = new System.Drawing.Size(100, 16);
            // 
            // _sbMode
            // 
            this._sbMode.AutoToolTip = true;
            this._sbMode.Name = "_sbMode";
            this._sbMode.Size = new System.Drawing.Size(33, 17);
            this._sbMode.Text = "Mode";
            // 
            // tsSpacer2
            // 
            this.tsSpacer2.Name = "tsSpacer2";
            this.tsSpacer2.Size = new System.Drawing.Size(107, 17);
            this.tsSpacer2.Spring = true;
            this.tsSpacer2.Text = " ";
            // 
            // tsNetworkConnected
            // 
            this.tsNetworkConnected.Image = global::com.mivenia.video.Properties.Resources.Connected;
            this.tsNetworkConnected.Name = "tsNetworkConnected";
            this.tsNetworkConnected.Size = new System.Drawing.Size(16, 17);
            this.tsNetworkConnected.ToolTipText = "Es besteht eine Verbindung zum Internet";
            // 
            // tsNetworkDisconnected
            // 
            this.tsNetworkDisconnected.Image = global::com.mivenia.video.Properties.Resources.disconnected;
            this.tsNetworkDisconnected.Name = "tsNetworkDisconnected";
            this.tsNetworkDisconnected.Size = new System.Drawing.Size(16, 17);
            this.tsNetworkDisconnected.ToolTipText = "Es besteht keine Verbindung zum Internet";
            // 
            // tsDiagnoseError
            // 
            this.tsDiagnoseError.Image = global::com.mivenia.video.Properties.Resources.TracingError;
            this.tsDiagnoseError.Name = "tsDiagnoseError";
            this.tsDiagnoseError.Size = new System.Drawing.Size(16, 17);
            this.tsDiagnoseError.ToolTipText = "Die Diagnosedatei ist zu groß";
            this.tsDiagnoseError.Click += new System.EventHandler(this.TsDiagnoseErrorClick);
            // 
            // tsDiagnoseWarning
            // 
            this.tsDiagnoseWarning.Image = global::com.mivenia.video.Properties.Resources.TracingWarning;
            this.tsDiagnoseWarning.Name = "tsDiagnoseWarning";
            this.tsDiagnoseWarning.Size = new System.Drawing.Size(16, 17);
            this.tsDiagnoseWarning.ToolTipText = "Die Diagnosedatei ist groß";
            this.tsDiagnoseWarning.Click += new System.EventHandler(this.TsDiagnoseWarningClick);
            // 
            // tsDiagnose
            // 
            this.tsDiagnose.Image = global::com.mivenia.video.Properties.Resources.Tracing;
            this.tsDiagnose.Name = "tsDiagnose";
            this.tsDiagnose.Size = new System.Drawing.Size(16, 17);
            this.tsDiagnose.ToolTipText = "Der Programmlauf wird protokolliert";
            this.tsDiagnose.Click += new System.EventHandler(this.TsDiagnoseClick);
            // 
            // _autoClickTimer
            // 
            this._autoClickTimer.Interval = 5;
            this._autoClickTimer.Tick += new System.EventHandler(this.AutoClickTimerTick);
            // 
            // buttonPause
            // 
            this.buttonPause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPause.Enabled = false;
            this.buttonPause.FlatAppearance.BorderSize = 0;
            this.buttonPause.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPause.Image = global::com.mivenia.video.Properties.Resources.PauseHS;
            this.buttonPause.Location = new System.Drawing.Point(411, 303);
            this.buttonPause.Name = "buttonPause";
            this.buttonPause.Size = new System.Drawing.Size(22, 22);
            this.buttonPause.TabIndex = 48;
            this.buttonPause.TabStop = false;
            this.buttonPause.UseVisualStyleBackColor = true;
            this.buttonPause.Visible = false;
            this.buttonPause.Click += new System.EventHandler(this.ButtonPauseClick);
            // 
            // buttonRun
            // 
            this.buttonRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRun.Enabled = false;
            this.buttonRun.FlatAppearance.BorderSize = 0;
            this.buttonRun.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRun.Image = global::com.mivenia.video.Properties.Resources.FormRunHS;
            this.buttonRun.Location = new System.Drawing.Point(411, 303);
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Size = new System.Drawing.Size(22, 22);
            this.buttonRun.TabIndex = 47;
            this.buttonRun.TabStop = false;
            this.buttonRun.UseVisualStyleBackColor = true;
            this.buttonRun.Click += new System.EventHandler(this.ButtonRunClick);
            // 
            // btnAbout
            // 
            this.btnAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbout.FlatAppearance.BorderSize = 0;
            this.btnAbout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAbout.Image = global::com.mivenia.video.Properties.Resources.Help;
            this.btnAbout.Location = new System.Drawing.Point(457, 3);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(22, 22);
            this.btnAbout.TabIndex = 45;
            this.btnAbout.TabStop = false;
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new System.EventHandler(this.BtnAboutClick);
            // 
            // btnInfo
            // 
            this.btnInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInfo.FlatAppearance.BorderSize = 0;
            this.btnInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInfo.Image = global::com.mivenia.video.Properties.Resources.info;
            this.btnInfo.Location = new System.Drawing.Point(435, 3);
            this.btnInfo.Name = "btnInfo";
            this.btnInfo.Size = new System.Drawing.Size(22, 22);
            this.btnInfo.TabIndex = 44;
            this.btnInfo.TabStop = false;
            this.btnInfo.UseVisualStyleBackColor = true;
            this.btnInfo.Click += new System.EventHandler(this.BtnInfoClick);
            // 
            // _btnRotateRight
            // 
            this._btnRotateRight.FlatAppearance.BorderSize = 0;
            this._btnRotateRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnRotateRight.Image = global::com.mivenia.video.Properties.Resources.RotateRight;
            this._btnRotateRight.Location = new System.Drawing.Point(100, 3);
            this._btnRotateRight.Name = "_btnRotateRight";
            this._btnRotateRight.Size = new System.Drawing.Size(22, 22);
            this._btnRotateRight.TabIndex = 39;
            this._btnRotateRight.TabStop = false;
            this._btnRotateRight.UseVisualStyleBackColor = true;
            this._btnRotateRight.Click += new System.EventHandler(this.BtnRotateRightClick);
            // 
            // _btnRotateLeft
            // 
            this._btnRotateLeft.FlatAppearance.BorderSize = 0;
            this._btnRotateLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnRotateLeft.Image = global::com.mivenia.video.Properties.Resources.RotateLeft;
            this._btnRotateLeft.Location = new System.Drawing.Point(78, 3);
            this._btnRotateLeft.Name = "_btnRotateLeft";
            this._btnRotateLeft.Size = new System.Drawing.Size(22, 22);
            this._btnRotateLeft.TabIndex = 38;
            this._btnRotateLeft.TabStop = false;
            this._btnRotateLeft.UseVisualStyleBackColor = true;
            this._btnRotateLeft.Click += new System.EventHandler(this.BtnRotateLeftClick);
            // 
            // _btnTrim
            // 
            this._btnTrim.Enabled = false;
            this._btnTrim.FlatAppearance.BorderSize = 0;
            this._btnTrim.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnTrim.Image = global::com.mivenia.video.Properties.Resources.Cut;
            this._btnTrim.Location = new System.Drawing.Point(34, 3);
            this._btnTrim.Name = "_btnTrim";
            this._btnTrim.Size = new System.Drawing.Size(22, 22);
            this._btnTrim.TabIndex = 37;
            this._btnTrim.TabStop = false;
            this._btnTrim.UseVisualStyleBackColor = true;
            this._btnTrim.Click += new System.EventHandler(this.BtnTrimClick);
            // 
            // _btnSplit
            // 
            this._btnSplit.FlatAppearance.BorderSize = 0;
            this._btnSplit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnSplit.Image = global::com.mivenia.video.Properties.Resources.Split;
            this._btnSplit.Location = new System.Drawing.Point(56, 3);
            this._btnSplit.Name = "_btnSplit";
            this._btnSplit.Size = new System.Drawing.Size(22, 22);
            this._btnSplit.TabIndex = 36;
            this._btnSplit.TabStop = false;
            this._btnSplit.UseVisualStyleBackColor = true;
            this._btnSplit.Click += new System.EventHandler(this.ButtonSplitClick);
            // 
            // buttonLastFrame
            // 
            this.buttonLastFrame.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLastFrame.Enabled = false;
            this.buttonLastFrame.FlatAppearance.BorderSize = 0;
            this.buttonLastFrame.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLastFrame.Image = global::com.mivenia.video.Properties.Resources.MoveLast;
            this.buttonLastFrame.Location = new System.Drawing.Point(457, 303);
            this.buttonLastFrame.Name = "buttonLastFrame";
            this.buttonLastFrame.Size = new System.Drawing.Size(22, 22);
            this.buttonLastFrame.TabIndex = 17;
            this.buttonLastFrame.TabStop = false;
            this.buttonLastFrame.UseVisualStyleBackColor = true;
            this.buttonLastFrame.Click += new System.EventHandler(this.ButtonLastFrameClick);
            // 
            // buttonFirstFrame
            // 
            this.buttonFirstFrame.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFirstFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonFirstFrame.Enabled = false;
            this.buttonFirstFrame.FlatAppearance.BorderSize = 0;
            this.buttonFirstFrame.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFirstFrame.Image = global::com.mivenia.video.Properties.Resources.MoveFirst;
            this.buttonFirstFrame.Location = new System.Drawing.Point(365, 303);
            this.buttonFirstFrame.Name = "buttonFirstFrame";
            this.buttonFirstFrame.Size = new System.Drawing.Size(22, 22);
            this.buttonFirstFrame.TabIndex = 16;
            this.buttonFirstFrame.TabStop = false;
            this.buttonFirstFrame.UseVisualStyleBackColor = true;
            this.buttonFirstFrame.Click += new System.EventHandler(this.ButtonFirstFrameClick);
            // 
            // buttonPreviousFrame
            // 
            this.buttonPreviousFrame.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPreviousFrame.Enabled = false;
            this.buttonPreviousFrame.FlatAppearance.BorderSize = 0;
            this.buttonPreviousFrame.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPreviousFrame.Image = global::com.mivenia.video.Properties.Resources.MovePrevious;
            this.buttonPreviousFrame.Location = new System.Drawing.Point(388, 303);
            this.buttonPreviousFrame.Name = "buttonPreviousFrame";
            this.buttonPreviousFrame.Size = new System.Drawing.Size(22, 22);
            this.buttonPreviousFrame.TabIndex = 15;
            this.buttonPreviousFrame.TabStop = false;
            this.buttonPreviousFrame.UseVisualStyleBackColor = true;
            this.buttonPreviousFrame.Click += new System.EventHandler(this.ButtonPreviousFrameClick);
            // 
            // _btnSaveImage
            // 
            this._btnSaveImage.Enabled = false;
            this._btnSaveImage.FlatAppearance.BorderSize = 0;
            this._btnSaveImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnSaveImage.Image = global::com.mivenia.video.Properties.Resources._22_Thumbnail;
            this._btnSaveImage.Location = new System.Drawing.Point(12, 3);
            this._btnSaveImage.Name = "_btnSaveImage";
            this._btnSaveImage.Size = new System.Drawing.Size(22, 22);
            this._btnSaveImage.TabIndex = 11;
            this._btnSaveImage.UseVisualStyleBackColor = true;
            this._btnSaveImage.Click += new System.EventHandler(this.BtnSaveClick);
            // 
            // buttonNextFrame
            // 
            this.buttonNextFrame.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNextFrame.Enabled = false;
            this.buttonNextFrame.FlatAppearance.BorderSize = 0;
            this.buttonNextFrame.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonNextFrame.Image = global::com.mivenia.video.Properties.Resources.MoveNext;
            this.buttonNextFrame.Location = new System.Drawing.Point(434, 303);
            this.buttonNextFrame.Name = "buttonNextFrame";
            this.buttonNextFrame.Size = new System.Drawing.Size(22, 22);
            this.buttonNextFrame.TabIndex = 6;
            this.buttonNextFrame.TabStop = false;
            this.buttonNextFrame.UseVisualStyleBackColor = true;
            this.buttonNextFrame.Click += new System.EventHandler(this.ButtonNextFrameClick);
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxPreview.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxPreview.Location = new System.Drawing.Point(12, 31);
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(467, 260);
            this.pictureBoxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxPreview.TabIndex = 0;
            this.pictureBoxPreview.TabStop = false;
            // 
            // DlgVideoconverterMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 356);
            this.Controls.Add(this.buttonRun);
            this.Controls.Add(this._statusBar);
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.btnInfo);
            this.Controls.Add(this._btnRotateRight);
            this.Controls.Add(this._btnRotateLeft);
            this.Controls.Add(this._btnTrim);
            this.Controls.Add(this._btnSplit);
            this.Controls.Add(this.buttonLastFrame);
            this.Controls.Add(this.buttonFirstFrame);
            this.Controls.Add(this.buttonPreviousFrame);
            this.Controls.Add(this._btnSaveImage);
            this.Controls.Add(this.buttonNextFrame);
            this.Controls.Add(this.labelCurrentTime);
            this.Controls.Add(this._trackBar);
            this.Controls.Add(this.pictureBoxPreview);
            this.Controls.Add(this.buttonPause);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(390, 238);
            this.Name = "DlgVideoconverterMain";
            this.Text = "elbeLio";
            ((System.ComponentModel.ISupportInitialize)(this._trackBar)).EndInit();
            this._statusBar.ResumeLayout(false);
            this._statusBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

       
        #endregion
    }
}
