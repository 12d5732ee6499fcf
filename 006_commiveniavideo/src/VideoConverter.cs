/*
 * Wraps a COM converter component and the MediaInfo library so that one video file at a time can
 * be opened, inspected, stepped through frame by frame, captured as screenshots, and trimmed,
 * split or rotated into new files. Setting VideoFile opens a file and computes the duration, frame
 * count, tracking flag and metadata fields; most getters assert that a file is open before reading
 * these fields or the component. Split, Trim and Rotate store their ranges and output names, then
 * DoConvert queues one task on the component and StartConversion starts it together with a timer.
 * On each tick CheckCurrentThread polls progress and termination, and StopConversion then either
 * queues the next step, as the second half of a split, or raises the completion or abort event.
 * Frame navigation seeks and decodes forward, with each loop bounded by a shared thirty-step
 * counter.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.video.meta;
using stdole;
using Math=System.Math;
using AVEditLibOcx;

namespace com.mivenia.video
{
    /// <summary>
    /// Wrapper auf das OCX 3rd Party Tool AVEdit
    /// http://www.mangopearsoft.com/downloads/avedit/avedit.htm
    /// </summary>
    public class VideoConverter
    {


        private static readonly ILog Logger = LogManager.GetLogger(typeof(VideoConverter));

        /// <summary>
        /// Number of time units per second for every position and duration here, so all of them are
        /// microseconds: 2,500,000 is 2.5 seconds. PositionToString, the Duration* getters,
        /// CalculateFrames and DecodePreviousScene divide or multiply by it.
        /// </summary>
        public static readonly int VideoTimeBase = 1000000;

        /// <summary>
        /// Handed to the component together with LicenseKey in each constructor call; since both
        /// fields are static and writable, a changed value only affects instances created
        /// afterwards.
        /// </summary>
        public static string LicenseTaker = "licensee@company.example";

        public static string LicenseKey = "YOUR_AVEDIT_LICENSE_KEY";

        /// <summary>
        /// Wildcard patterns joined by ';'. IsValidVideoFile removes the ';' and splits on '*', so
        /// "*.avi;*.mov" yields "", ".avi" and ".mov"; the empty first entry never matches because
        /// files without an extension are accepted before the comparison.
        /// </summary>
        private const string VideoExtensions =
            "*.avi;*.mov;*.rm10;*.m1v;*.mp2;*.svcd;*.flv;*.mp4;*.rm20;*.m2v;*.mp3;*.dvd;*.ipod;*.ogg;*.swf;*.aac;*.wav;*.3gp;*.mkv;*.psp;*.wmv;*.ac3;*.wma";


        private const ulong VideoNoPositionValue = 0x8000000000000000;

        /// <summary>
        /// Poll period in milliseconds for the conversion timer; the EventInterval setter writes it
        /// and _timer.Interval together so the two stay equal.
        /// </summary>
        private int _eventInterval = 500;
        /// <summary>
        /// Set by the VideoFile setter and briefly by IsValidVideo, cleared by CloseStream; most
        /// members assert it before touching the component's file state.
        /// </summary>
        private bool _isOpen;
        /// <summary>
        /// Computed once per opened file in the VideoFile setter and only read afterwards.
        /// </summary>
        private bool _trackingEnabled;
        /// <summary>
        /// The completion events are normally raised from the timer's Elapsed handler, which runs
        /// on a thread-pool thread because no SynchronizingObject is set, so handlers that touch UI
        /// controls have to marshal to the UI thread themselves. Failures routed through EndError
        /// arrive on whichever thread called it, for example the caller's thread when Split, Trim
        /// or Rotate reject their argument.
        /// </summary>
        public event VideoSplitted FilmSplittedEvent;
        public event VideoConverted FilmConvertedEvent;
        public event ConversionStepProcessed ConversionStepEvent;
        public event Aborted AbortedEvent;

        /// <summary>
        /// Picture of the current frame, fetched from the component only on the first
        /// CurrentVideoScreenshot call after a decode and set back to null by
        /// SafeDeleteCurrentVideoScreenshot in the decode methods.
        /// </summary>
        private IPictureDisp _currentVideoScreenshot;


        /// <summary>
        /// One component instance serves both roles: AVPrope reads and decodes the open file, while
        /// AddTask, Start and get_TerminateInfo run conversions, which is why InitOutputOptions can
        /// take its settings straight from the open file.
        /// </summary>
        private readonly ICAVConverter _videoConverter = new CAVConverterClass();
        /// <summary>
        /// Disabled until StartConversion and stopped again by StopConversion; each tick runs
        /// CheckCurrentThread.
        /// </summary>
        private readonly System.Timers.Timer _timer = new System.Timers.Timer();
        /// <summary>
        /// Estimated frame count set by CalculateFrames when a file is opened; DecodeLast also
        /// reads it.
        /// </summary>
        private int _countFrames;
        private string _currentVideoFileName;
        /// <summary>
        /// Only Close copies the name here; CloseStream alone, called when VideoFile switches files
        /// or by IsValidVideo, leaves it unchanged, so ReOpen returns to the file last closed
        /// through Close.
        /// </summary>
        private string _currentVideoFileNameForReOpen;

        /// <summary>
        /// True from StartConversion until StopConversion; CheckCurrentThread ignores ticks while
        /// it is false.
        /// </summary>
        private bool _isWorking;
        /// <summary>
        /// Step counters for multi-task operations: Split sets the maximum to 2, Trim and Rotate to
        /// 1, and each resets the current step to 0. StartConversion increments the current step
        /// after starting a task, so during the first split task it is 1, and StopConversion queues
        /// another task while it stays below the maximum.
        /// </summary>
        private int _maxStepConversion;
        private int _currentStepConversion;
        /// <summary>
        /// Remembered by DoConvert so that StopConversion knows which follow-up step or completion
        /// event belongs to the finished task.
        /// </summary>
        private VideoConversionOperation _currentVideoConversionOperation;

        /// <summary>
        /// Output paths of the two split parts, built by Split as name-1 and name-2 beside the
        /// source and passed to FilmSplittedEvent after the second step.
        /// </summary>
        private String _splitOutputFileName2;
        private String _splitOutputFileName1;

        /// <summary>
        /// Output path shared by Trim and Rotate, both writing name-1 beside the source, the same
        /// name Split uses for its first part.
        /// </summary>
        private String _convertOutputFileName;

        /// <summary>
        /// Sets the license first, then loads the libraries; if loading fails the constructor
        /// throws, so every constructed instance has its libraries loaded or reported as loaded by
        /// the component.
        /// </summary>
        public VideoConverter()
        {
            using (LogManager.GetTracer(Logger))
            {
                _videoConverter.SetLicenseKey(LicenseTaker, LicenseKey);
                LoadVideoConverterDlLs();
                _isOpen = false;
                _isWorking = false;
                _errorOccured = false;
                _errorMessage = "";
                _currentVideoFileName = "";
                _currentVideoFileNameForReOpen= "";
                // Uses the default of 500 ms here; later changes go through EventInterval, which
                // updates the timer as well.
                _timer.Interval = EventInterval;
                _timer.Enabled = false;
                // The handler is attached once and stays attached; whether ticks arrive is
                // controlled only by enabling and disabling the timer.
                _timer.Elapsed += CheckCurrentThread;
                _durationInMicroSeconds = 0;
            }
        }


        /// <summary>
        /// Range of the trim task in microseconds, chosen by Trim and consumed by DoConvert.
        /// </summary>
        private long _usTrimStart;
        private long _usTrimLength;

        /// <summary>
        /// Split ranges in microseconds; for a 10,000,000 µs video split at 4,000,000, part one
        /// starts at 0 with length 4,000,000 and part two starts at 4,000,000 with length
        /// 6,000,000.
        /// </summary>
        private long _usSplitStartPart2;
        private long _usSplitLengthPart1;
        private long _usSplitLengthPart2;

        /// <summary>
        /// Video filter text such as "rotate=90", built by Rotate and applied by RotateVideo after
        /// InitOutputOptions has cleared the filters.
        /// </summary>
        private string _convertRotateAngle;

        /// <summary>
        /// Timestamp chosen by SetStartFrame; DecodeFirst stops rewinding once it reaches it and
        /// DecodeFrame raises lower targets to it. It stays 0 until SetStartFrame runs and opening
        /// another file does not reset it.
        /// </summary>
        private long _firstFrame;
        /// <summary>
        /// Cached timestamp of the last frame found by DecodeLast; the VideoFile setter resets it
        /// to 0, which DecodeLast treats as not yet known.
        /// </summary>
        private long _lastFrame;
        /// <summary>
        /// Copied from the component's file duration on open; long.MinValue marks an unknown
        /// duration and disables tracking.
        /// </summary>
        private long _durationInMicroSeconds;
        /// <summary>
        /// Error state from the last failed step or rejected argument; StartConversion and
        /// ResetErrors clear it, and the On* methods check it to choose between the success event
        /// and AbortedEvent.
        /// </summary>
        private string _errorMessage;
        private bool _errorOccured;
        /// <summary>
        /// Shared counter behind the navigation loops: StartLoop sets it to 0 and IncLoop returns
        /// true once it reaches LoopBorder, on the thirtieth call. Because it is one field,
        /// DecodeFirst called from DecodeFrame or DecodePrevious starts a fresh count of its own.
        /// </summary>
        private int _currentLoopIndex;
        private const int LoopBorder = 30;

        #region MetaData

        /// <summary>
        /// Filled by ReadMetaData from MediaInfo each time a file is opened. Text fields take
        /// whatever string MediaInfo returns; numeric fields are 0 when the value is missing or not
        /// a number.
        /// </summary>
        private DateTime? _generalMasteredDate;
        private string _generalFormatInfo;
        private string _generalWritingApplication;
        private string _generalWritingLibrary;
        private long _generalOverallBitrate;
        private long _videoDuration;
        private string _videoFormat;
        private string _videoCodecId;
        private long _videoBitrate;
        private int _videoWidth;
        private int _videoHeight;
        private double _videoDisplayAspectRatio;
        private double _videoFrameRate;
        private int _videoBitDepth;
        private string _videoColorSpace;
        private string _videoCompressionMode;
        private string _videoScanType;
        private long _audioDuration;
        private string _audioFormat;
        private long _audioBitrate;
        private string _audioBitrateMode;
        private int _audioChannels;
        private long _audioSamplingRate;
        private int _audioBitDepth;
        private string _audioCodecHint;
        private string _audioCodecId;


        #endregion

        private void StartLoop()
        {
            _currentLoopIndex = 0;
        }

        /// <summary>
        /// Advances the shared counter and reports whether the loop should stop: calls one to
        /// twenty-nine return false, the thirtieth returns true.
        /// </summary>
        private bool IncLoop()
        {
            _currentLoopIndex++;
            return (_currentLoopIndex >= LoopBorder);
        }

        private void LoadVideoConverterDlLs()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Loads the component libraries from the "miveniaVideoDlls" folder under the
                // startup path, unless the component reports them as loaded. A failure records the
                // error and throws, so the constructor fails.
                if (!_videoConverter.AVLibLoaded())
                {
                    // Application.StartupPath is the executable's folder, so the libraries are
                    // looked up beside the program regardless of the current working directory.
                    var videoDllPath = Path.Combine(Application.StartupPath, "miveniaVideoDlls");
                    Logger.Info("Loading miveniaVideo Dlls from "+videoDllPath);
                    if (!_videoConverter.LoadAVLib(videoDllPath))
                    {
                        _errorOccured = true;
                        _errorMessage = _videoConverter.LastErrMsg;
                        Logger.Error("Problem beim Laden der miveniaVideo-DLLs: " + _videoConverter.LastErrMsg);
                        throw new Exception("Problem beim Laden der miveniaVideo-DLLs: " + _videoConverter.LastErrMsg);
                    }
                }
            }
        }

        /// <summary>
        /// Anzahl der vorhanden Video-Streams. Wenn keine Datei geöffnet wurde, so ist die Anzahl 0. Sollte die Anzahl 0 sein, dann
        /// ist es kein gültiges Video.
        /// </summary>
        public int VideoStreamCount
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    // Returns 0 rather than asserting when no file is open, so it can be queried
                    // at any time; AudioBitRate and AudioSampleRate use the audio count and
                    // VideoBitRate the video count to avoid reading first-stream info that does
                    // not exist.
                    return IsOpen ? _videoConverter.AVPrope.VideoStreamCount : 0;
                }
            }
        }

        /// <summary>
        /// Anzahl der vorhanden Audio-Streams. Wenn keine DAtei geöffnet wurde, so ist die Anzahl 0. Sollte die Anzahl 0 sein, dann
        /// ist es kein gültiges Video.
        /// </summary>
        public int AudioStreamCount
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return IsOpen ? _videoConverter.AVPrope.AudioStreamCount : 0;
                }
            }
        }

        /// <summary>
        /// Akteulell vorhandene Datei
        /// </summary>
        public string VideoFile
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    // Empty rather than a stale name when closed, matching CloseStream, which also
                    // clears the field.
                    return IsOpen ? _currentVideoFileName : "";
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    Logger.Info("Lade Video: " + value);
                    // The previous file is closed before the new path is checked, so a missing or
                    // unreadable new file leaves the object with no file open rather than the old
                    // one.
                    if (IsOpen)
                    {
                        Assert.AssertNotNullOrEmpty(_currentVideoFileName, "_currentVideoFileName");
                        CloseStream();
                    }

                    // Null, empty and non-existing paths are rejected with FileNotFoundException
                    // before the component is asked to load anything.
                    if (string.IsNullOrEmpty(value) || !File.Exists(value))
                    {
                        Logger.Error("Videodatei exsitiert nicht: " + value);
                        throw new FileNotFoundException("Videodatei exsitiert nicht: " + value);
                    }

                    // A file that exists but cannot be loaded raises ArgumentException carrying
                    // the component's last error message, and the object stays closed.
                    if (!_videoConverter.AVPrope.LoadFile(value, ""))
                    {
                        var sMsg = string.Format("Problem mit Videodatei {0}: {1}", value,
                                                 _videoConverter.LastErrMsg);
                        Logger.Error(sMsg);
                        throw new ArgumentException(sMsg);
                    }
                    // State is committed only after a successful load: name and open flag first,
                    // because every getter used below asserts IsOpen, and _lastFrame is reset so
                    // DecodeLast searches the new file.
                    _currentVideoFileName = value;
                    _isOpen = true;
                    _lastFrame = 0;
                    // Microseconds; long.MinValue here stands for an unknown duration, which the
                    // tracking flag below checks.
                    _durationInMicroSeconds = _videoConverter.AVPrope.FileStreamInfo.Duration;
                    Logger.Info("Video-Dauer: " + Duration);
                    Logger.Info("Video-Dauer in Mikrosekunden: " + _durationInMicroSeconds);
                    Logger.Info("Video-Dauer in Sekunden: " + DurationSeconds);
                    Logger.Info("Videostreams: " + VideoStreamCount);
                    Logger.Info("Audiostreams: " + AudioStreamCount);
                    // Must follow the open flag and the duration, since it asserts IsOpen and
                    // reads the same stream information.
                    CalculateFrames();
                    // Tracking needs a known duration and a format other than "image2"; a file
                    // whose duration is long.MinValue is never trackable, whatever its format.
                    _trackingEnabled = _durationInMicroSeconds != Int64.MinValue && FormatName!="image2";
                    Logger.Info("Videoformat: "+FormatName);
                    Logger.Info("Videoformat (lang): " + FormatLongName);
                    Logger.Info("Dateigroesse: " + FileSize);
                    Logger.Info("Framerate: " + FrameRate);
                    Logger.Info("AudioSampleRate: " + AudioSampleRate);
                    Logger.Info("AudioBitRate: " + AudioBitRate);
                    Logger.Info("VideoBitRate: " + VideoBitRate);
                    // Runs last and opens the file a second time through MediaInfo, so if it
                    // throws, the file is already marked open with all component-based values set.
                    ReadMetaData();
                    Logger.Info("---");
                }
            }
        }

        /// <summary>
        /// Liest zusätzliche Meta-Informationen mittels mediainfo.dll aus.
        /// </summary>
        private void ReadMetaData()
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");

                // A fresh MediaInfo instance per call, disposed at the end of the using block;
                // every Get below reads stream number 0 of its kind, so only the first general,
                // video and audio stream are considered.
                using (var lib = new MediaInfo())
                {
                    lib.Open(_currentVideoFileName);
                    
                    /* Ermittlung des archivierungsrelevanten Datums. Da sich die erste Spalte für das Erstellungsdatum immer leert anfühlt,
                     * wurde dieses Datum preferiert.
                     */
                    var metaDateString = lib.Get(StreamKind.General, 0, "Mastered_Date");
                    // Date fields are tried in the order Mastered_Date, Encoded_Date, Tagged_Date;
                    // the first non-empty one is used even if it cannot be parsed, in which case
                    // GetDateFromString returns null and the later fields are not consulted.
                    if (string.IsNullOrEmpty(metaDateString))
                    {
                        metaDateString = lib.Get(StreamKind.General, 0, "Encoded_Date");
                        if (string.IsNullOrEmpty(metaDateString))
                        {
                            metaDateString = lib.Get(StreamKind.General, 0, "Tagged_Date");
                        }
                    }
                    _generalMasteredDate = GetDateFromString(metaDateString);
                    Logger.Info("Mastered Date: " + _generalMasteredDate);                       

                    _generalFormatInfo = lib.Get(StreamKind.General, 0, "Format/Info");
                    Logger.Info("General Format Info: " + _generalFormatInfo);

                    _generalWritingApplication = lib.Get(StreamKind.General, 0, "Encoded_Application");
                    Logger.Info("General Writing Application: " + _generalWritingApplication);

                    _generalWritingLibrary = lib.Get(StreamKind.General, 0, "Encoded_Library");
                    Logger.Info("General Writing Library: " + _generalWritingLibrary);

                    // Each numeric field is reset and then TryParse overwrites it; TryParse stores
                    // 0 on failure, so an empty or non-numeric string from MediaInfo ends as 0.
                    _generalOverallBitrate = 0;
                    metaDateString = lib.Get(StreamKind.General, 0, "OverallBitRate");
                    long.TryParse(metaDateString, out _generalOverallBitrate);
                    Logger.Info("General Overall Bitrate [bps]: " + _generalOverallBitrate);

                    _videoDuration = 0;
                    metaDateString = lib.Get(StreamKind.Video, 0, "Duration");
                    long.TryParse(metaDateString, out _videoDuration);
                    Logger.Info("Video Duration [ms]: " + _videoDuration);

                    _videoFormat = lib.Get(StreamKind.Video, 0, "Format");
                    Logger.Info("Video Format: " + _videoFormat);

                    _videoCodecId = lib.Get(StreamKind.Video, 0, "CodecID");
                    Logger.Info("Video Codec Id: " + _videoCodecId);

                    _videoBitrate = 0;
                    metaDateString = lib.Get(StreamKind.Video, 0, "BitRate");
                    long.TryParse(metaDateString, out _videoBitrate);
                    Logger.Info("Video Bitrate: " + _videoBitrate);

                    _videoWidth = 0;
                    metaDateString = lib.Get(StreamKind.Video, 0, "Width");
                    int.TryParse(metaDateString, out _videoWidth);
                    Logger.Info("Video Width [pixel]: " + _videoWidth);

                    _videoHeight = 0;
                    metaDateString = lib.Get(StreamKind.Video, 0, "Height");
                    int.TryParse(metaDateString, out _videoHeight);
                    Logger.Info("Video Height [pixel]: " + _videoHeight);

                    _videoDisplayAspectRatio = 0.0;
                    metaDateString = lib.Get(StreamKind.Video, 0, "DisplayAspectRatio");
                    // Decimal values are parsed with the invariant culture, so "1.778" reads as
                    // 1.778 even where the current culture writes decimals with a comma.
                    double.TryParse(metaDateString, NumberStyles.Float, CultureInfo.InvariantCulture, out _videoDisplayAspectRatio);
                    Logger.Info("Video Display Aspect Ratio: " + _videoDisplayAspectRatio);

                    _videoFrameRate = 0.0;
                    metaDateString = lib.Get(StreamKind.Video, 0, "FrameRate");
                    double.TryParse(metaDateString, NumberStyles.Float, CultureInfo.InvariantCulture, out _videoFrameRate);
                    Logger.Info("Video Frame Rate: " + _videoFrameRate);

                    _videoBitDepth = 0;
                    metaDateString = lib.Get(StreamKind.Video, 0, "BitDepth");
                    int.TryParse(metaDateString, out _videoBitDepth);
                    Logger.Info("Video Bit Depth: " + _videoBitDepth);

                    _videoColorSpace = lib.Get(StreamKind.Video, 0, "ColorSpace");
                    Logger.Info("Video Color Space: " + _videoColorSpace);

                    _videoCompressionMode = lib.Get(StreamKind.Video, 0, "Compression_Mode");
                    Logger.Info("Video Compression Mode: " + _videoCompressionMode);

                    _videoScanType = lib.Get(StreamKind.Video, 0, "ScanType");
                    Logger.Info("Video Scan Type: " + _videoScanType);

                    _audioDuration = 0;
                    metaDateString = lib.Get(StreamKind.Audio, 0, "Duration");
                    long.TryParse(metaDateString, out _audioDuration);
                    Logger.Info("Audio Duration [ms]: " + _audioDuration);

                    _audioFormat = lib.Get(StreamKind.Audio, 0, "Format");
                    Logger.Info("Audio Format: " + _audioFormat);

                    _audioBitrate = 0; // StreamKind.Audio, "Bitrate" funktioniert nicht bei WAV immer, in der Konsole jedoch schon
                    metaDateString = lib.Get(StreamKind.Audio, 0, "BitRate");
                    long.TryParse(metaDateString, out _audioBitrate);
                    Logger.Info("Audio Bitrate [bps]: " + _audioBitrate);

                    _audioBitrateMode = lib.Get(StreamKind.Audio, 0, "BitRate_Mode");
                    Logger.Info("Audio Bitrate Mode: " + _audioBitrateMode);

                    _audioChannels = 0;
                    metaDateString = lib.Get(StreamKind.Audio, 0, "Channels");
                    int.TryParse(metaDateString, out _audioChannels);
                    Logger.Info("Audio Channels: " + _audioChannels);

                    _audioSamplingRate = 0;
                    metaDateString = lib.Get(StreamKind.Audio, 0, "SamplingRate");
                    long.TryParse(metaDateString, out _audioSamplingRate);
                    Logger.Info("Audio Sampling Rate [Hz]: " + _audioSamplingRate);

                    _audioBitDepth = 0;
                    metaDateString = lib.Get(StreamKind.Audio, 0, "BitDepth");
                    int.TryParse(metaDateString, out _audioBitDepth);
                    Logger.Info("Audio Bit Depth: " + _audioBitDepth);

                    _audioCodecHint = lib.Get(StreamKind.Audio, 0, "CodecID/Hint");
                    Logger.Info("Audio Codec Hint: " + _audioCodecHint);

                    _audioCodecId = lib.Get(StreamKind.Audio, 0, "CodecID");
                    Logger.Info("Audio Codec Id: " + _audioCodecId);
                }
            }
        }

        /// <summary>
        /// Versucht den String in einen DateTime umzuwandeln. DateString kann null sein, desweiteren wird bestimmte Formate in einen DateTime umgewandelt
        /// </summary>
        /// <param name="dateString">Datumstext aus den Metadaten</param>
        /// <returns>null wenn kein Parsen möglich oder Objekt</returns>
        private static DateTime? GetDateFromString(string dateString)
        {
            using (LogManager.GetTracer(Logger))
            {
                DateTime dt;

                // Null or empty input, as when none of the three date fields is set, yields null
                // without logging a warning.
                if (string.IsNullOrEmpty(dateString))
                {
                    return null;
                }

                try
                {
                    // The general parser with the current culture is tried first; the manual
                    // parsing below only handles strings it rejects.
                    if (DateTime.TryParse(dateString, out dt))
                    {
                        return dt;
                    }

                    // string teilen in Datum und Zeit (z.B. "2013-05-03 16:15:43" oder "2014/08/21 17:36")
                    string datePart;
                    string timePart;

                    // "UTC" entfernen
                    // Quelle: https://github.com/MediaArea/MediaInfoLib/pull/508/files siehe Funktion duration_from_string
                    if (dateString.Contains("UTC "))
                        dateString = dateString.Substring(4);

                    // Trennzeichen für Datum, im China-Reader jedoch anders (2014-08-21 17:36)
                    char dateDelimiter = '/';
                    // Any '-' anywhere switches the date separator to '-', otherwise '/' is
                    // assumed.
                    if (dateString.Contains("-"))
                        dateDelimiter = '-';

                    // Example "2014/08/21 17:36": the space splits it into "2014/08/21" and
                    // "17:36", read as year 2014, month 8, day 21, hour 17, minute 36; seconds, if
                    // present, are dropped and set to 0. A string without a space, too few date or
                    // time parts, non-numbers or an impossible date throw, and the catch turns
                    // that into a warning and a null result.
                    string[] timestring = dateString.Trim().Split(' ');
                    datePart = timestring[0];
                    timePart = timestring[1];

                    string[] dateString2 = datePart.Trim().Split(dateDelimiter);
                    string yearString = dateString2[0];
                    string monthString = dateString2[1];
                    string dayString = dateString2[2];

                    int year = int.Parse(yearString);
                    int month = int.Parse(monthString);
                    int day = int.Parse(dayString);

                    string[] timeString2 = timePart.Trim().Split(':');
                    string hourString = timeString2[0];
                    string minuteString = timeString2[1];

                    int hour = int.Parse(hourString);
                    int minute = int.Parse(minuteString);

                    dt = new DateTime(year, month, day, hour, minute, 0);
                    return dt;
                }
                catch (Exception e)
                {
                    Logger.Warn("Konnte Datum nicht ermitteln: " + e.Message);
                }
                return null;
            }
        }

        public string FileInfoText
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _videoConverter.AVPrope.FileInfoText;
                }
            }
        }

        /// <summary>
        /// Formatname des Videos (z.B. mov, 3gp, ...)
        /// </summary>
        public string FormatName
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    // The trimmed name is what the VideoFile setter compares with "image2" to
                    // decide tracking.
                    return _videoConverter.AVPrope.FormatName.Trim();
                }
            }
        }

        /// <summary>
        /// Lange Fassung des Formatnamens
        /// </summary>
        public string FormatLongName
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _videoConverter.AVPrope.FormatLongName.Trim();
                }
            }
        }

        /// <summary>
        /// Framerate des Videos als fps. Wird nur der erste Videostream berücksichtigt (FirstVideoStreamInfo)
        /// </summary>
        public string FrameRate
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    var num = _videoConverter.AVPrope.FirstVideoStreamInfo.FrameRate.num;
                    var den = _videoConverter.AVPrope.FirstVideoStreamInfo.FrameRate.den;
                    // Text of the first video stream's rational rate, such as "30000/1001";
                    // InitOutputOptions assigns it to the output options before replacing it with
                    // a possibly capped fraction.
                    return num + "/" + den;
                }
            }
        }

        /// <summary>
        /// Audio-Bitrate [Bit/s] des Videos.
        /// </summary>
        public int AudioBitRate
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return AudioStreamCount > 0 ? _videoConverter.AVPrope.FirstAudioStreamInfo.Bitrate : 0;
                }
            }
        }

        /// <summary>
        /// Audio-Samplerate des ersten Audiostreams (FirstAudioStreamInfo)
        /// </summary>
        public int AudioSampleRate
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return AudioStreamCount > 0 ? _videoConverter.AVPrope.FirstAudioStreamInfo.SampleRate : 0;
                }
            }
        }

        /// <summary>
        /// VideoBitrate des ersten Video-Streams (FirstVideoStreamInfo)
        /// </summary>
        public int VideoBitRate
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return VideoStreamCount > 0 ? _videoConverter.AVPrope.FirstVideoStreamInfo.Bitrate : 0;
                }
            }
        }
        /// <summary>
        /// Dateigröße des Videos in Bytes
        /// </summary>
        public long FileSize
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _videoConverter.AVPrope.FileSize;
                }
            }
        }

        /// <summary>
        /// Dauer des Videos (z.B. 00:00:13:458)
        /// </summary>
        public string Duration
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    // Example: 83,458,000 µs is shown as "00:01:23:458".
                    return PositionToString(DurationInMicroSeconds);
                }
            }
        }

        /// <summary>
        /// Aktuelle Position des Videos in H:MM:SS:TTT
        /// </summary>
        public string CurrentPosition
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    // Timestamp of the last decoded frame, formatted the same way as Duration.
                    return PositionToString(_videoConverter.AVPrope.FrameInfo.PTS);
                }
            }
        }

        /// <summary>
        /// Anzahl Stunden des Videos, z.B. 01:00:00:000 = DurationHours 1
        /// </summary>
        public int DurationHours
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    // Integer division truncates at each step: 3,725,000,000 µs is 3725 s, giving
                    // 1 hour here, 2 from DurationMinutes and 5 from DurationSeconds, matching
                    // "01:02:05:000".
                    return (int)(DurationInMicroSeconds / VideoTimeBase / 60 / 60);
                }
            }
        }

        /// <summary>
        /// Anzahl Minuten des Videos, z.B. 00:01:00:000 = DurationMinutes 0
        /// </summary>
        public int DurationMinutes
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    // Minutes within the hour, 0 to 59, after whole hours are removed.
                    return (int)(DurationInMicroSeconds / VideoTimeBase / 60 % 60);
                }
            }
        }

        /// <summary>
        /// Anzahl Sekunden des Videos, z.B. 00:00:01:000 = DurationSeconds 1 (1 Sekude)
        /// </summary>
        public int DurationSeconds
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    // Seconds within the minute, 0 to 59.
                    return (int)(DurationInMicroSeconds / VideoTimeBase % 60);
                }
            }
        }


        /// <summary>
        /// Gibt die Dauer des Videos in Mikrosekunden an.
        /// </summary>
        public long DurationInMicroSeconds
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    // May be long.MinValue when the duration is unknown, in which case Duration
                    // and the Duration* getters produce negative values.
                    return _durationInMicroSeconds;
                }
            }
        }

        /// <summary>
        /// Zeit in Millisekunden zwischen einem Stop von Verarbeitungsschritt zum anderen.
        /// </summary>
        public int EventInterval
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _eventInterval;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    // Takes effect on the timer at once, also during a running conversion;
                    // System.Timers.Timer rejects zero or negative intervals with
                    // ArgumentException.
                    _eventInterval = value;
                    _timer.Interval = value;
                    Logger.Info("Setze Intervall auf " + value);
                }
            }
        }

        /// <summary>
        /// Speicherort für Logger, auf null setzen, zum deaktivieren. DLL kann nicht weiter verwendet werden(Complete crash).
        /// </summary>
        public string LogPath
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _videoConverter.LogPath;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    Logger.Info("Setze Logger-Path:" + value);
                    // Null or empty switches the component's logging off and leaves its stored
                    // path unchanged; any other value enables all log levels and sends output to
                    // that path.
                    if (string.IsNullOrEmpty(value))
                    {
                        _videoConverter.LogLevel = CLogLevel.lglvlNone;
                    }
                    else
                    {
                        _videoConverter.LogLevel = CLogLevel.lglvlAll;
                        _videoConverter.LogPath = value;
                    }
                }
            }
        }

        private void OnAborted(string errorMessage)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Without subscribers an abort is visible only through ErrorOccured and
                // ErrorMessage.
                if (AbortedEvent != null)
                {
                    AbortedEvent(errorMessage);
                }
            }
        }

        private void OnVideoConverted(string filename)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The error flag is checked before the success path, so a failed or cancelled
                // conversion reaches subscribers as AbortedEvent with ErrorMessage; on success,
                // when a handler is attached, the output name must be non-empty and the file must
                // exist before FilmConvertedEvent fires.
                if (ErrorOccured)
                {
                    OnAborted(ErrorMessage);
                }
                else
                {
                    if (FilmConvertedEvent != null)
                    {
                        Assert.AssertNotNullOrEmpty(filename, "filename");
                        Assert.AssertFileExists(filename);
                        FilmConvertedEvent(filename);
                    }
                }
            }
        }

        private void OnVideoSplitted(string filenamePart1, string filenamePart2)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Same rule as OnVideoConverted, with both part files checked before
                // FilmSplittedEvent fires.
                if (ErrorOccured)
                {
                    OnAborted(ErrorMessage);
                }
                else
                {
                    if (FilmSplittedEvent != null)
                    {
                        Assert.AssertNotNullOrEmpty(filenamePart1, "filenamePart1");
                        Assert.AssertFileExists(filenamePart1);
                        Assert.AssertNotNullOrEmpty(filenamePart2, "filenamePart2");
                        Assert.AssertFileExists(filenamePart2);

                        FilmSplittedEvent(filenamePart1, filenamePart2);
                    }
                }
            }
        }

        private void OnConversionStepProcessed(string message, int total, int current)
        {
            using (LogManager.GetTracer(Logger))
            {
                // An error flag turns a progress tick into an abort notice. total and current are
                // the component's durations for the running task, while message carries the step
                // as text, such as "1/2" during the first split task.
                if (ErrorOccured)
                {
                    OnAborted(ErrorMessage);
                }
                else
                {
                    if (ConversionStepEvent != null)
                    {
                        Assert.AssertTrue(total > 0, "total > 0");
                        Assert.AssertTrue(current > 0, "current > 0");
                        ConversionStepEvent(message, total, current);
                    }
                }
            }
        }

        /// <summary>
        /// Sagt aus, ob während der Bearbeitung im Thread-Timer-Event ein Fehler auftritt.
        /// </summary>
        public bool ErrorOccured
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _errorOccured;
                }
            }
        }

        /// <summary>
        /// Liefert die Fehlermeldung, falls im Thread-Timer-Event ein Fehler auftritt.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _errorMessage;
                }
            }
        }

        /// <summary>
        /// Anzahl Frames. Gibt 0 zurück, falls es nicht ermittelt werden konnte.
        /// </summary>
        public int CountFrames
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _countFrames; 
                }
            }
        }

        /// <summary>
        /// Sagt aus, ob das Video als trackingfähige Datei erkannt wurde. Dafür muss die Anzahl der Frames und die Video-Dauer ermittelt werden
        /// können.
        /// </summary>
        public bool TrackingEnabled
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _trackingEnabled;
                }
            }
        }
        /// <summary>
        /// Aktuelles Screenshot
        /// </summary>
        public Image CurrentVideoScreenshot
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    // The component picture is fetched once per frame and cached; each call still
                    // converts it into an Image again, and SaveCurrentImageToFile disposes the one
                    // it receives.
                    if (_currentVideoScreenshot == null)
                    {
                        _currentVideoScreenshot = _videoConverter.AVPrope.CurrentPicture;
                    }
                    return ImageConverter.GetPictureFromIPicture(_currentVideoScreenshot);
                }
            }
        }

        /// <summary>
        /// Gibt die aktuelle Position des Frames zurück.
        /// </summary>
        public long CurrentPositionInMicroSeconds
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    // Timestamp of the last decoded frame in microseconds; DecodeFirst,
                    // DecodePrevious and SetStartFrame treat values below 0 as not yet on a valid
                    // frame.
                    return _videoConverter.AVPrope.FrameInfo.PTS;
                }
            }
        }
        /// <summary>
        /// Sagt aus, ob eine Konvertierungsoperation läuft oder nicht.
        /// </summary>
        public bool IsWorking
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _isWorking;
                }
            }
        }

        /// <summary>
        /// Sagt aus, ob eine Datei geöffnet ist.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return _isOpen;
            }
        }

        #region MetaData

        /// <summary>
        /// Dauer des Videos in ms
        /// </summary>
        public long VideoDuration
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    // Milliseconds from MediaInfo, unlike DurationInMicroSeconds, which comes from
                    // the converter component; 0 when MediaInfo reports no parsable video
                    // duration.
                    return _videoDuration;
                }
            }
        }

        /// <summary>
        /// Name des Videoformats z.B. AVC
        /// </summary>
        public string VideoFormat
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _videoFormat;
                }
            }
        }

        /// <summary>
        /// Codec-ID des Videos z.B. avc1
        /// </summary>
        public string VideoCodecId
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _videoCodecId;
                }
            }
        }

        /// <summary>
        /// Bitrate des Videos in bps
        /// </summary>
        public long VideoBitrate
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _videoBitrate;
                }
            }
        }

        /// <summary>
        /// Breite des Videos in Pixel
        /// </summary>
        public int VideoWidth
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _videoWidth;
                }
            }
        }

        /// <summary>
        /// Höhe des Videos in Pixel
        /// </summary>
        public int VideoHeight
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _videoHeight;
                }
            }
        }
        
        /// <summary>
        /// Aspect Ratio des Videos, also das dargestellte Verhältnis von Höhe und Breite des Videos
        /// </summary>
        public double VideoDisplayAspectRatio
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _videoDisplayAspectRatio;
                }
            }
        }
        
        /// <summary>
        /// Bilder pro Sekunde des Videos
        /// </summary>
        public double VideoFrameRate
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _videoFrameRate;
                }
            }
        }

        /// <summary>
        /// Encodierung des Videos in Bit, je niedriger, insbesondere bei höheren Auflösungen, desto schlechter die Wiedergabe
        /// </summary>
        public int VideoBitDepth
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _videoBitDepth;
                }
            }
        }

        /// <summary>
        /// Farbsystem des Videos, z.B. YUV
        /// </summary>
        public string VideoColorSpace
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _videoColorSpace;
                }
            }
        }

        /// <summary>
        /// Kompressionsformat des Videos z.B. MPEG-4 Visual, H.264/MPEG-4 AVC
        /// </summary>
        public string VideoCompressionMode
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _videoCompressionMode;
                }
            }
        }

        /// <summary>
        /// Abtastverfahren des Videos (z.B. Progressive, Interlaced)
        /// </summary>
        public string VideoScanType
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _videoScanType;
                }
            }
        }

        /// <summary>
        /// Dauer der Audiospur in ms
        /// </summary>
        public long AudioDuration
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _audioDuration;
                }
            }
        }

        /// <summary>
        /// Audioformat der Datei
        /// </summary>
        public string AudioFormat
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _audioFormat;
                }
            }
        }

        /// <summary>
        /// Audiobitrate der Datei in bps
        /// </summary>
        public long AudioBitrate
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _audioBitrate;
                }
            }
        }

        /// <summary>
        /// Ob es sich um einen konstanten Bitstrom (CBR) oder variablen Bitstrom (VBR) handelt
        /// </summary>
        public string AudioBitrateMode
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _audioBitrateMode;
                }
            }
        }

        /// <summary>
        /// Anzahl der Audiokanäle z.B. 6
        /// </summary>
        public int AudioChannels
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _audioChannels;
                }
            }
        }

        /// <summary>
        /// Abtastrate der Audiospur in Hz
        /// </summary>
        public long AudioSamplingRate
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _audioSamplingRate;
                }
            }
        }

        /// <summary>
        /// Encodierung der Audiospur in Bit, je niedriger, desto schlechter die Qualität
        /// </summary>
        public int AudioBitDepth
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _audioBitDepth;
                }
            }
        }

        /// <summary>
        /// Audio-Codec Hint der Audiospur
        /// </summary>
        public string AudioCodecHint
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _audioCodecHint;
                }
            }
        }

        /// <summary>
        /// Audio-Codec-ID der Audiospur
        /// </summary>
        public string AudioCodecId
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _audioCodecId;
                }
            }
        }

        /// <summary>
        /// Das dem Metadatum nach korrekte und damit auch archivierungsrelevante Erstellungsdatum des Videos
        /// </summary>
        public DateTime? GeneralMasteredDate
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    // Null when all three date fields are empty or the first non-empty one cannot
                    // be parsed.
                    return _generalMasteredDate;
                }
            }
        }

        /// <summary>
        /// Gemischte überflüssige Videoinformationen, welche die Software teilweise einfach in die Datei mitschreibt
        /// </summary>
        public string GeneralFormatInfo
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _generalFormatInfo;
                }
            }
        }

        /// <summary>
        /// Software mit welcher das Video mutmaßlich erstellt wurde
        /// </summary>
        public string GeneralWritingApplication
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _generalWritingApplication;
                }
            }
        }

        /// <summary>
        /// Teilsoftware mit welche das Video mutmaßlich erstellt wurde
        /// </summary>
        public string GeneralWritingLibrary
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _generalWritingLibrary;
                }
            }
        }

        /// <summary>
        /// Overall-Bitrate der Datei in bps
        /// </summary>
        public long GeneralOverallBitrate
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                    return _generalOverallBitrate;
                }
            }
        }


        #endregion

        private void StartConversion()
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                Assert.AssertFalse(_isWorking, "Konvertierung läuft noch!");
                // The step counter must still be below the maximum and a task must already be
                // queued; Split, Trim and Rotate reset the counter and the SplitVideo and
                // RotateVideo helpers call AddTask before coming here.
                Assert.AssertTrue(_currentStepConversion < _maxStepConversion,
                                  "Der aktuelle Verarbeitungsschritt ist bereits groesser oder gleich des maximalen Schrittes");
                Assert.AssertTrue(_videoConverter.TasksCount > 0, "Es muss mindestens ein Task definiert sein!");

                // Starting does not wait for the task: completion is detected only by
                // CheckCurrentThread polling the termination info. The counter is incremented
                // after Start, so if Start throws, the caller's catch reaches EndError with the
                // counter unchanged.
                _videoConverter.Start(1);
                _currentStepConversion++;
                _isWorking = true;
                // Clearing the error state here keeps a failure from an earlier operation from
                // turning this task's progress and completion into AbortedEvent.
                _errorOccured = false;
                _errorMessage = "";
                _timer.Start();
            }
        }

        private void StopConversion(bool cancel)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The working flag and the timer go off first, so a tick that fires during the
                // rest of this method or the next step's setup finds IsWorking false and does
                // nothing.
                _isWorking = _timer.Enabled = false;

                // A cancel by EndError may come before any task was queued (an invalid position or angle).
                Assert.AssertTrue(cancel || _videoConverter.TasksCount > 0, "_videoConverter.TasksCount <= 0");
                // The finished task is removed so the next step's StartConversion counts only its
                // own task and the component starts from an empty list.
                _videoConverter.ClearTasks();
                Assert.AssertTrue(_videoConverter.TasksCount == 0, "_videoConverter.TasksCount != 0");
                // Split trace: after the first task the step is 1 of 2, so without a cancel
                // DoConvert queues part two; after that task the step is 2 and FilmSplittedEvent
                // fires. Trim and Rotate reach 1 of 1 after one task and go straight to their
                // event. A cancel skips remaining steps, and since the error flag is then set, the
                // On* method raises AbortedEvent.
                if (_currentStepConversion < _maxStepConversion && !cancel)
                {
                    DoConvert(_currentVideoConversionOperation);
                }
                else
                {
                    switch (_currentVideoConversionOperation)
                    {
                        case VideoConversionOperation.Rotate:
                            OnVideoConverted(_convertOutputFileName);
                            break;
                        case VideoConversionOperation.Split:
                            OnVideoSplitted(_splitOutputFileName1, _splitOutputFileName2);
                            break;
                        case VideoConversionOperation.Trim:
                            OnVideoConverted(_convertOutputFileName);
                            break;
                        default:
                            Logger.Error("Unbekannte Operation: " + _currentVideoConversionOperation);
                            // Only the three operations have a handler, so any other stored value
                            // throws here, on whichever thread called StopConversion.
                            throw new ArgumentOutOfRangeException();
                    }

                }
            }
        }


        /// <summary>
        /// Runs on every timer tick; both the termination and the progress info are read for task
        /// index 0, the single task each step queues.
        /// </summary>
        private void CheckCurrentThread(object sender, EventArgs e)
        {
            if (IsWorking)
            {
                using (LogManager.GetTracer(Logger))
                {
                    var terminateInfo = _videoConverter.get_TerminateInfo(0);
                    // A finished task and a task that threw both end the step; the exception flag
                    // is passed as cancel, so a failed first split task does not start the second
                    // and ends in AbortedEvent with the component's message.
                    if (terminateInfo.Finished != 0 || terminateInfo.Exception != 0)
                    {
                        _errorOccured = terminateInfo.Exception != 0;
                        _errorMessage = terminateInfo.ExceptionMsg;
                        StopConversion(ErrorOccured);
                    }
                    else
                    {
                        var progressInfo = _videoConverter.get_ProgressInfo(0);
                        // Progress is reported only when the component knows the task's total
                        // duration, and IsWorking is checked a second time right before reporting.
                        if ((progressInfo.TotalDuration > 0) && IsWorking)
                        {
                            var total = progressInfo.TotalDuration;
                            var current = progressInfo.CurrentDuration;
                            OnConversionStepProcessed(_currentStepConversion + "/" + _maxStepConversion, (int) total,
                                                      (int) current);
                        }
                    }
                }
            }
        }

        private void EndError(String errorMessage)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Serves both as the catch target of SplitVideo and RotateVideo and as the direct
                // reaction of Split, Trim and Rotate to a rejected argument; the cancel flag below
                // skips remaining steps, and StopConversion then raises AbortedEvent with this
                // message.
                Logger.Error(errorMessage);
                _errorOccured = true;
                _errorMessage = errorMessage;
                StopConversion(true);
            }
        }


        /// <summary>
        /// Führt eine Videokonvertierung aus.
        /// </summary>
        private void DoConvert(VideoConversionOperation operation)
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");

                // The operation is stored before queuing so StopConversion can dispatch on it, and
                // the step counter is read before StartConversion increments it: 0 selects the
                // first split part and 1 the second.
                _currentVideoConversionOperation = operation;
                int current = _currentStepConversion;
                Logger.Info("Operation: " + operation);
                switch (operation)
                {
                    case VideoConversionOperation.Trim:
                        Logger.Info("Operation Trim: " + operation);
                        SplitVideo(_usTrimStart, _usTrimLength, _currentVideoFileName, _convertOutputFileName);
                        break;
                    case VideoConversionOperation.Rotate:
                        Logger.Info("Operation Rotate: " + operation);
                        RotateVideo(_currentVideoFileName, _convertOutputFileName);
                        break;
                    case VideoConversionOperation.Split:
                        Logger.Info("Operation Split: " + operation);
                        if (current == 0)
                        {
                            SplitVideo(0, _usSplitLengthPart1, _currentVideoFileName, _splitOutputFileName1);
                        }
                        if (current == 1)
                        {
                            SplitVideo(_usSplitStartPart2, _usSplitLengthPart2, _currentVideoFileName, _splitOutputFileName2);
                        }
                        break;
                    default:
                        Logger.Error("Unbekannte Operation: " + operation);
                        throw new ArgumentOutOfRangeException("Unbekannte Operation: " + operation);
                }
            }
        }

        /// <summary>
        /// Führt den Splitt-Vorgang aus. Das Ermitteln der Files übernimmt die Aufrufklasse.
        /// </summary>
        /// <param name="start">Startpunkt in Mikrosekunden</param>
        /// <param name="length">Länge in Mikrosekunden</param>
        /// <param name="inputFileName">Quelldatei</param>
        /// <param name="outputFileName">Ausgabedatei</param>
        private void SplitVideo(long start, long length, string inputFileName, string outputFileName)
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                try
                {
                    Logger.Info(string.Format("Split Video Start:{0}, Laenge:{1}, Quelldatei:{2}, Zieldatei{3}",
                                              start, length, inputFileName, outputFileName));
                    // Options are reset for every task, then the input start and the output length
                    // cut the range: start 4,000,000 with length 6,000,000 writes seconds 4 to 10
                    // of the source.
                    InitOutputOptions();
                    _videoConverter.InputOptions.TimeStart = start;
                    _videoConverter.OutputOptions.TimeLength = length;
                    _videoConverter.AddTask(inputFileName, outputFileName);
                    StartConversion();
                }
                catch (Exception e)
                {
                    // Any exception from option setup, queuing or starting is logged and routed
                    // through EndError, so callers see AbortedEvent rather than an exception.
                    Logger.Error("SplitVideo Fehler: " + e.Message);
                    EndError(e.Message);
                }
            }
        }


        private void InitOutputOptions()
        {
            // Init resets the output options before each task, and the filter list is emptied so a
            // rotate filter from an earlier task does not reach a trim or split; RotateVideo sets
            // its own filter afterwards.
            _videoConverter.OutputOptions.Init();
            _videoConverter.OutputOptions.VideoFilters = "";
            _videoConverter.OutputOptions.FrameRate = FrameRate;
            Logger.Info("Framerate: " + _videoConverter.OutputOptions.FrameRate);
            // The sample rate is copied only when the source has an audio stream with a known
            // rate; otherwise the value left by Init stays.
            if (AudioSampleRate > 0)
            {
                _videoConverter.OutputOptions.AudioSampleRate = AudioSampleRate;
            }
            Logger.Info("AudioSampleRate: " + _videoConverter.OutputOptions.AudioSampleRate);
            // Falls back to 2,000,000 bit/s when the source has no video stream or reports a
            // bitrate of 0.
            _videoConverter.OutputOptions.VideoBitrate = VideoBitRate > 0 ? VideoBitRate : 2000000;
            Logger.Info("VideoBitrate: " + _videoConverter.OutputOptions.VideoBitrate);
            Logger.Info("AudiBitrate: " + _videoConverter.OutputOptions.AudioBitrate);
            CTAVRational rational = _videoConverter.AVPrope.FirstVideoStreamInfo.FrameRate;
            // Numerators above 65535 are capped and the denominator scaled in proportion, then
            // truncated: 120000/1001 becomes 65535/546, since 1001 × 65535 / 120000 is about
            // 546.67. Smaller numerators pass unchanged.
            if (rational.num > 65535)
            {
                rational.den = (int) (rational.den*65535.0f/rational.num);
                rational.num = 65535;
            }
            // Replaces the text assigned from FrameRate above, so the possibly capped fraction is
            // what the task uses.
            _videoConverter.OutputOptions.FrameRate = rational.num + "/" + rational.den;
            Logger.Info("Framesize: " + _videoConverter.OutputOptions.FrameSize);
            Logger.Info("FrameAspectRatio: " + _videoConverter.OutputOptions.FrameAspectRatio);
        }

        private void RotateVideo(string currentVideoFileName, string convertOutputFileName)
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                try
                {
                    Logger.Info(string.Format("Rotate Video Quelldatei:{0}, Zieldatei{1}",
                                              currentVideoFileName, convertOutputFileName));
                    InitOutputOptions();
                    // Assigned after InitOutputOptions, which empties the filters, so the rotate
                    // filter is the only one on this task.
                    _videoConverter.OutputOptions.VideoFilters = _convertRotateAngle;
                    Logger.Info(string.Format("VideoFilters:{0}", _videoConverter.OutputOptions.VideoFilters));
                    _videoConverter.AddTask(currentVideoFileName, convertOutputFileName);
                    StartConversion();
                }
                catch (Exception e)
                {
                    Logger.Error("RotateVideo Fehler: " + e.Message);
                    EndError(e.Message);
                }
            }
        }


        /// <summary>
        /// Dekodiert den nächsten Frame.
        /// </summary>
        /// <returns>true, falls Dekodieren erfolgreich war</returns>
        public bool DecodeNext()
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                // Only files with a video stream can be stepped through; otherwise a warning is
                // logged and false returned without decoding.
                if (_videoConverter.AVPrope.VideoStreamCount > 0)
                {
                    // The cached screenshot is dropped before decoding so the next
                    // CurrentVideoScreenshot reads the new frame.
                    SafeDeleteCurrentVideoScreenshot();
                    return _videoConverter.AVPrope.Decode(-1);
                }
                Logger.Warn("Fehler bei DecodeNext");
                return false;
            }
        }
        /// <summary>
        /// Dekodiert den ersten Frame der Datei.
        /// </summary>
        /// <returns>true, falls Dekodieren erfolgreich war.</returns>
        public bool DecodeFirst()
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                // The seek modes are tried in this order and || stops at the first one that
                // reports success; only when all five fail does the method give up without
                // decoding.
                if (_videoConverter.AVPrope.Seek(0, CSeekFlag.ufrm_bytes) ||
                    _videoConverter.AVPrope.Seek(0, CSeekFlag.ufrm_frames) ||
                    _videoConverter.AVPrope.Seek(0, CSeekFlag.ufrm_time) ||
                    _videoConverter.AVPrope.Seek(0, CSeekFlag.ufrm_keyframe) ||
                    _videoConverter.AVPrope.Seek(0, CSeekFlag.ufrm_backward)
                    )
                {
                    StartLoop();
                    // Decodes from the first video stream until a frame at or before _firstFrame
                    // appears, or for at most thirty frames; with _firstFrame still 0, the first
                    // frame with a timestamp of 0 or less ends the loop.
                    while (
                        _videoConverter.AVPrope.Decode(_videoConverter.AVPrope.FirstVideoStreamIndex))
                    {
                        if (CurrentPositionInMicroSeconds <= _firstFrame || IncLoop())
                        {
                            break;
                        }
                    }

                    StartLoop();
                    // Frames with negative timestamps are skipped one by one; reaching twenty-nine
                    // further decodes or a failed decode returns false.
                    while (CurrentPositionInMicroSeconds < 0)
                    {
                        if (IncLoop())
                        {
                            Logger.Warn("Fehler bei DecodeFirst");
                            return false;
                        }
                        if (!DecodeNext())
                        {
                            Logger.Warn("Fehler bei DecodeFirst");
                            return false;
                        }
                    }
                    // Needed because the first loop decoded without clearing the cached picture.
                    SafeDeleteCurrentVideoScreenshot();
                    return true;
                }
                Logger.Warn("Fehler bei DecodeFirst");
                return false;
            }
        }

        /// <summary>
        /// Bestimme das letzte Frame. Enthält die Mikrosekunde des letzten Frames.
        /// </summary>
        public bool DecodeLast()
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");

                if (_lastFrame != 0)
                {
                    // A known last timestamp is simply navigated to through DecodeFrame, so only
                    // the first call per opened file performs the search below.
                    return DecodeFrame((int) _lastFrame);
                }

                int desirePts = (int) Math.Round(_countFrames/((double) _countFrames)*DurationInMicroSeconds);
                if (
                    _videoConverter.AVPrope.Seek(desirePts, CSeekFlag.ufrm_bytes) ||
                    _videoConverter.AVPrope.Seek(desirePts, CSeekFlag.ufrm_frames) ||
                    _videoConverter.AVPrope.Seek(desirePts, CSeekFlag.ufrm_time) ||
                    _videoConverter.AVPrope.Seek(desirePts, CSeekFlag.ufrm_keyframe) ||
                    _videoConverter.AVPrope.Seek(desirePts, CSeekFlag.ufrm_backward)
                    )
                {
                    StartLoop();
                    // After the seek, decoding continues while frames remain, stopping at
                    // desirePts only if that lies below the duration; otherwise a failed decode or
                    // thirty frames end it, and the last timestamp reached becomes _lastFrame. The
                    // method reports success whenever a seek succeeded.
                    while (_videoConverter.AVPrope.Decode(-1))
                    {
                        if ((CurrentPositionInMicroSeconds >= desirePts && desirePts < DurationInMicroSeconds) || IncLoop())
                            break;
                    }
                    _lastFrame = _videoConverter.AVPrope.FrameInfo.PTS;
                    SafeDeleteCurrentVideoScreenshot();

                    return true;
                }
                Logger.Warn("Fehler bei DecodeLast");
                return false;
            }
        }

        /// <summary>
        /// Setzt Fehlerflags und Nachricht zurück.
        /// </summary>
        public void ResetErrors()
        {
            _errorOccured = false;
            _errorMessage = "";
        }

        /// <summary>
        /// Dekodiert den vorherigen Frame.
        /// </summary>
        /// <returns>true, falls Dekodieren erfolbreich war</returns>
        public bool DecodePrevious()
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                if (_videoConverter.AVPrope.VideoStreamCount > 0)
                {
                    SafeDeleteCurrentVideoScreenshot();
                    // Stepping back can land on a negative timestamp, before the first valid
                    // frame; the position is then replaced through DecodeFirst and its result
                    // returned.
                    DecodePreviousScene();
                    if (CurrentPositionInMicroSeconds < 0)
                    {
                        return DecodeFirst();
                    }
                    return true;
                }
                Logger.Warn("Fehler bei DecodePrevious");
                return false;
            }
        }

        private void DecodePreviousScene()
        {
            using (LogManager.GetTracer(Logger))
            {
                var prevPts = _videoConverter.AVPrope.FrameInfo.PTS;
                // At timestamp 0 or below there is nothing earlier, so the position stays
                // unchanged.
                if (prevPts > 0)
                {
                    // Jumps back to the preceding key frame first; the loops below then move from
                    // there to the target.
                    _videoConverter.AVPrope.DecodePreviousKeyFrame(-1);
                    float originRate = 0.0f;
                    if (_videoConverter.AVPrope.FirstVideoStreamInfo.FrameRate.den > 0)
                    {
                        originRate =
                            ((float)_videoConverter.AVPrope.FirstVideoStreamInfo.FrameRate.num /
                             _videoConverter.AVPrope.FirstVideoStreamInfo.FrameRate.den);
                    }
                    long fromTimeIfOutput = 0;
                    // Two frame durations minus one microsecond: at 25 fps one frame is 1,000,000
                    // / 25 = 40,000 µs, so the value is 79,999. Frame rates of 1 or less, or a
                    // zero denominator, leave it 0, and the target is then the current timestamp
                    // itself.
                    if (originRate > 1)
                    {
                        fromTimeIfOutput = (long)((double) VideoTimeBase / originRate);
                        fromTimeIfOutput = fromTimeIfOutput + fromTimeIfOutput - 1;
                    }
                    // Example at 25 fps with frames at 4,920,000, 4,960,000 and 5,000,000: from
                    // 5,000,000 the target is 4,920,001, and the second loop stops on the first
                    // frame not before it, 4,960,000, which is the previous frame.
                    var fromTime = prevPts - fromTimeIfOutput;
                    var addtime = (long)(fromTime * 0.01);
                    // The step back is 1,000,000 µs for targets below 100,000,000 µs, since one
                    // percent of those stays under one second, and 10,000,000 µs for later
                    // targets.
                    addtime = addtime < VideoTimeBase ? VideoTimeBase : 10 * VideoTimeBase;
                    var totaltime = addtime;
                    StartLoop();
                    // While decoding still lands after the target, seeks one step further back
                    // each round, first one step and then two before the target, until a frame at
                    // or before it appears, the next step would pass the start, or thirty rounds
                    // are used. A failed decode is retried once.
                    while ((prevPts > fromTime) && (totaltime < fromTime))
                    {
                        _videoConverter.AVPrope.Seek(fromTime - totaltime, CSeekFlag.ufrm_bytes);
                        totaltime += addtime;
                        if (!_videoConverter.AVPrope.Decode(-1))
                        {
                            _videoConverter.AVPrope.Decode(-1);
                        }
                        prevPts = _videoConverter.AVPrope.FrameInfo.PTS;
                        if (IncLoop())
                        {
                            break;
                        }
                    }

                    StartLoop();
                    // Decodes forward until the target is reached; two failed decodes in a row or
                    // thirty rounds also end it.
                    while (_videoConverter.AVPrope.FrameInfo.PTS < fromTime)
                    {
                        if (IncLoop())
                        {
                            break;
                        }
                        if (!_videoConverter.AVPrope.Decode(-1) && !_videoConverter.AVPrope.Decode(-1))
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Navigiert zum Frame an der angegebenen Position in Mikrosekunden.
        /// </summary>
        /// <param name="desirePts">Zielposition in Mikrosekunden</param>
        /// <returns>true, falls Dekodieren erfolgreich war</returns>
        public bool DecodeFrame(int desirePts)
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(desirePts >= 0, "ungueltige Position (<0)");
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                Logger.Info("Navigiere zu Position: " + desirePts);
                Logger.Debug("Aktuelle Position : " + CurrentPositionInMicroSeconds);
                Logger.Debug("Max Position : " + DurationInMicroSeconds);
                // Targets are clamped into the playable range: with _firstFrame at 40,000 a
                // request of 0 becomes 40,000, and anything above the duration becomes the
                // duration.
                if (desirePts <= _firstFrame)
                {
                    desirePts = (int) _firstFrame;
                }
                if (desirePts > DurationInMicroSeconds)
                {
                    desirePts = (int) DurationInMicroSeconds;
                }
                // Only forward targets are sought directly. A target at or before the current
                // position first rewinds with DecodeFirst and then calls this method again, which
                // takes the forward branch once the position is before the target.
                if (desirePts > CurrentPositionInMicroSeconds)
                {
                    if (
                        _videoConverter.AVPrope.Seek(desirePts, CSeekFlag.ufrm_bytes) ||
                        _videoConverter.AVPrope.Seek(desirePts, CSeekFlag.ufrm_frames) ||
                        _videoConverter.AVPrope.Seek(desirePts, CSeekFlag.ufrm_time) ||
                        _videoConverter.AVPrope.Seek(desirePts, CSeekFlag.ufrm_keyframe) ||
                        _videoConverter.AVPrope.Seek(desirePts, CSeekFlag.ufrm_backward)
                        )
                    {
                        StartLoop();
                        while (_videoConverter.AVPrope.Decode(-1))
                        {
                            // Decodes until the target is reached, except when the target equals
                            // the duration, where only a failed decode or the thirty-frame cap
                            // stops; success is reported whenever a seek succeeded.
                            if ((CurrentPositionInMicroSeconds >= desirePts && desirePts < DurationInMicroSeconds) || IncLoop())
                                break;
                        }
                        SafeDeleteCurrentVideoScreenshot();
                        return true;
                    }
                }
                else if (DecodeFirst())
                {
                    // A target at or before the frame DecodeFirst landed on is already satisfied.
                    if (desirePts <= CurrentPositionInMicroSeconds)
                    {
                        return true;
                    }
                    return DecodeFrame(desirePts);
                }
                Logger.Warn("Fehler bei DecodeFrame");
                return false;
            }
        }

        private void CalculateFrames()
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");

                // With a video stream and a usable frame rate, the count is stream duration in
                // seconds times the rate, rounded down: 10,000,000 µs at 30000/1001 gives 10 ×
                // 29.97 = 299.7, so 299.
                if (_videoConverter.AVPrope.VideoStreamCount > 0 &&
                    _videoConverter.AVPrope.FirstVideoStreamInfo.FrameRate.den > 0)
                {
                    if (_videoConverter.AVPrope.FirstVideoStreamInfo.DurationScaled > 0)
                    {
                        _countFrames =
                            (int)
                            Math.Floor((_videoConverter.AVPrope.FirstVideoStreamInfo.DurationScaled/
                                        ((double) VideoTimeBase))*
                                       _videoConverter.AVPrope.FirstVideoStreamInfo.FrameRate.num/
                                       (_videoConverter.AVPrope.FirstVideoStreamInfo.FrameRate.den));
                    }
                    else if (_videoConverter.AVPrope.FileStreamInfo.Duration != long.MinValue)
                    {
                        _countFrames =
                            (int)
                            Math.Floor((_videoConverter.AVPrope.FileStreamInfo.Duration/
                                        (double) VideoTimeBase)*
                                       _videoConverter.AVPrope.FirstVideoStreamInfo.FrameRate.num/
                                       (_videoConverter.AVPrope.FirstVideoStreamInfo.FrameRate.den));
                    }
                }
                else if (_videoConverter.AVPrope.FileStreamInfo.Duration != long.MinValue)
                {
                    _countFrames = (int) Math.Floor(((_videoConverter.AVPrope.FileStreamInfo.Duration/
                                                      ((double) VideoTimeBase))*10));
                }
                else
                {
                    // 0 when no duration is known at all.
                    _countFrames = 0;
                }
                Logger.Info("Anzahl Frames: "+ _countFrames);
            }
        }

        private static string PositionToString(long position)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Hours, minutes, seconds and milliseconds padded to at least two, two, two and
                // three digits: 3,725,250,000 µs becomes "01:02:05:250", and hours beyond 99
                // simply get more digits.
                return string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D3}",
                                        position/VideoTimeBase/60/60,
                                        (position/VideoTimeBase/60)%60,
                                        position/VideoTimeBase%60,
                                        ((position%VideoTimeBase)*1000)/VideoTimeBase);
            }
        }

        /// <summary>
        /// Errechnet die Position anhand eines Wertes im Verhältnis zum relativen Wert maxvalue
        /// </summary>
        /// <param name="value">Wert der Eingabe der auf maxvalue bezogen ist</param>
        /// <param name="maxvalue">relativer Bezugswert</param>
        /// <returns>Positionswert im Videoformat H:MM:SS:TTT</returns>
        public String GetVideoPositionForTrackbarValue(int value, int maxvalue)
        {
            // Scales a slider value to the duration and formats it: value 25 of 100 on an
            // 8,000,000 µs video gives 2,000,000, shown as "00:00:02:000". Reading
            // DurationInMicroSeconds asserts that a file is open.
            long desirePositionValue = (long) Math.Round((value/((double) maxvalue))*DurationInMicroSeconds);
            return PositionToString(desirePositionValue);
        }

        private void SafeDeleteCurrentVideoScreenshot()
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                // Acts only when a picture is cached; the reference is dropped and a full garbage
                // collection is forced at that point.
                if (_currentVideoScreenshot != null)
                {
                    _currentVideoScreenshot = null;
                    GC.Collect();
                }
            }
        }


        /// <summary>
        /// Diese Methode ist nur für den Notfall! Sollte im Framework implementiert sein.
        /// </summary>
        private class ImageConverter : AxHost
        {
            private ImageConverter() : base(string.Empty)
            {
            }

            /// <summary>
            /// Takes the picture as object because the cached field is IPictureDisp; the
            /// TypeConverter chosen for its runtime type does the work, and a converter that cannot
            /// produce an Image throws NotSupportedException from ConvertTo.
            /// </summary>
            public static Image GetPictureFromIPicture(object picture)
            {
                // Mono lacks AxHost.GetPictureFromIPicture: the picture converts to an Image through its TypeConverter.
                return (Image)System.ComponentModel.TypeDescriptor.GetConverter(picture).ConvertTo(picture, typeof(Image));
            }
        }

        private void CloseStream()
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                // Errors from the component while closing are only logged; the open flag and file
                // name are cleared regardless, so the object always ends up closed.
                try
                {
                    _videoConverter.AVPrope.CloseFile();
                }
                catch (Exception e)
                {
                    Logger.Warn("Error closing file: "+e.Message);
                }
                _isOpen = false;
                _currentVideoFileName = "";
            }
        }

        /// <summary>
        /// Schließt das Video
        /// </summary>
        public void Close()
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                // The name is saved for ReOpen before CloseStream clears it.
                _currentVideoFileNameForReOpen = _currentVideoFileName;
                CloseStream();
                _currentVideoFileName = "";
            }
        }

        /// <summary>
        /// Öffnet ein Video erneut
        /// </summary>
        public void ReOpen()
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertFalse(IsOpen, "Datei ist bereits geoeffnet");
                Assert.AssertNotNullOrEmpty(_currentVideoFileNameForReOpen, "_currentVideoFileNameForReOpen");
                // Goes through the VideoFile setter, so properties, frame count, tracking flag and
                // metadata are computed again, and it throws like that setter if the file is gone
                // or cannot be loaded.
                VideoFile = _currentVideoFileNameForReOpen;
            }
        }

        /// <summary>
        /// Bestimmt den Frame, ab welchen Daten konvertiert werden sollen.
        /// </summary>
        public void SetStartFrame()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Takes the current frame's timestamp as start point. While it is negative,
                // decodes forward at most twenty-nine times, taking each successfully decoded
                // timestamp, so the loop ends at the first non-negative one; if the cap is reached
                // the value can remain negative.
                _firstFrame = _videoConverter.AVPrope.FrameInfo.PTS;
                StartLoop();
                while (_firstFrame < 0)
                {
                    if (IncLoop())
                    {
                        break;
                    }
                    if (DecodeNext())
                    {
                        _firstFrame = _videoConverter.AVPrope.FrameInfo.PTS;
                    }
                }
            }
        }

        public long FirstFrame
        {
            get { return _firstFrame;}
        }

        /// <summary>
        /// Speichert den aktuell dargestellten Frame unter dem aktuellen Dateinamen + "bmp" in bitmap-Format.
        /// </summary>
        public string SaveCurrentImageToFile()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Writes beside the video with the extension replaced, so "clip.mp4" gives
                // "clip.bmp". An existing file is deleted first; if that fails the method logs and
                // returns null instead of throwing.
                var fileName = Path.ChangeExtension(_currentVideoFileName, ".bmp");
                if (File.Exists(fileName))
                {
                    try
                    {
                        File.Delete(fileName);
                    }
                    catch (Exception)
                    {
                        var sErr = "Konnte den existierenden Thumbnail " + fileName + "nicht überschreiben.";
                        Logger.Error(sErr);
                        return null;
                    }
                }
                // The Image from CurrentVideoScreenshot is disposed after saving; the cached
                // picture itself stays for later calls.
                using (var image = CurrentVideoScreenshot)
                {
                    image.Save(fileName);
                }
                return fileName;
            }
        }

        public string SaveCurrentImageToFile(string destinationPath)
        {
            using (LogManager.GetTracer(Logger))
            {
                int version = 1;

                // Never overwrites: numbering starts at 1 and takes the first free name, so with
                // "clip-1.bmp" and "clip-2.bmp" present in the folder, "clip-3.bmp" is written.
                string fileName = Path.Combine(destinationPath, Path.GetFileNameWithoutExtension(_currentVideoFileName) + "-" + version +  ".bmp");
                while (File.Exists(fileName))
                {
                    version++;
                    fileName = Path.Combine(destinationPath, Path.GetFileNameWithoutExtension(_currentVideoFileName) + "-" + version + ".bmp");
                }
                using (var image = CurrentVideoScreenshot)
                {
                    image.Save(fileName);
                }
                return fileName;
            }
        }

        public string GetMetaDataInfo()
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                using (var lib = new MediaInfo())
                {
                    // Opens the file again with a new MediaInfo instance on each call and returns
                    // its full text report; the fields parsed by ReadMetaData play no part here.
                    lib.Open(_currentVideoFileName);
                    return lib.Inform();
                }
            }
        }

        public void Split(long splitPosition)
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                // Only positions strictly inside the video are accepted; 0, negative values and
                // anything at or past the duration go to EndError, which raises AbortedEvent
                // synchronously, and nothing is queued.
                if (splitPosition >= _durationInMicroSeconds || splitPosition <= 0)
                {
                    EndError(
                        string.Format("Position zum Zerteilen {0} passt nicht zum Aufteilen des Films mit der Länge {1}",
                                      splitPosition, _durationInMicroSeconds));
                    return;
                }
                // GetDirectoryName returns null for a root path, in which case the fallback text
                // is used as folder.
                string dir = Path.GetDirectoryName(_currentVideoFileName) ?? @".\\";

                // Both parts sit beside the source with -1 and -2 before the extension:
                // "videos\clip.mp4" gives "videos\clip-1.mp4" and "videos\clip-2.mp4".
                _splitOutputFileName2 = Path.Combine(dir,
                                                     Path.GetFileNameWithoutExtension(_currentVideoFileName) + "-2" +
                                                     Path.GetExtension(_currentVideoFileName));
                _splitOutputFileName1 = Path.Combine(dir,
                                                     Path.GetFileNameWithoutExtension(_currentVideoFileName) + "-1" +
                                                     Path.GetExtension(_currentVideoFileName));
                // Part one runs from 0 up to the split position, part two from there to the end:
                // duration 10,000,000 and position 4,000,000 give lengths 4,000,000 and 6,000,000.
                _usSplitStartPart2 = splitPosition;
                _usSplitLengthPart1 = _usSplitStartPart2;
                _usSplitLengthPart2 = _durationInMicroSeconds - _usSplitStartPart2;

                // Two tasks, one per part; StopConversion queues the second after the first
                // finishes.
                _maxStepConversion = 2;
                _currentStepConversion = 0;
                DoConvert(VideoConversionOperation.Split);
            }
        }

        public void Trim(long trimPosition)
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                if (trimPosition >= _durationInMicroSeconds || trimPosition <= 0)
                {
                    EndError(string.Format("Position {0} passt nicht zum Trimmen des Films mit der Länge {1}",
                                           trimPosition, _durationInMicroSeconds));
                    return;
                }
                string dir = Path.GetDirectoryName(_currentVideoFileName) ?? @".\\";
                _convertOutputFileName = Path.Combine(dir,
                                                      Path.GetFileNameWithoutExtension(_currentVideoFileName) + "-1" +
                                                      Path.GetExtension(_currentVideoFileName));
                // Keeps the longer side of the cut: on a 10,000,000 µs video, 7,000,000 keeps 0 to
                // 7 s, while 3,000,000 keeps 3 s to the end with length 7,000,000. Exactly half,
                // 5,000,000, is not above half and keeps the second half.
                if (trimPosition > _durationInMicroSeconds/2)
                {
                    _usTrimStart = 0;
                    _usTrimLength = trimPosition;
                }
                else
                {
                    _usTrimStart = trimPosition;
                    _usTrimLength = _durationInMicroSeconds - trimPosition;
                }
                // One task, so the step counters become 0 of 1 before queuing.
                _maxStepConversion = 1;
                _currentStepConversion = 0;
                DoConvert(VideoConversionOperation.Trim);
            }
        }

        public void Rotate(int angle)
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertTrue(IsOpen, "Keine Datei geoeffnet");
                // Accepts angles from -359 to 359, including 0; others go to EndError and raise
                // AbortedEvent synchronously.
                if (angle >= 360 || angle <= -360)
                {
                    EndError(
                        string.Format("Rotationswinkel {0} ist ungueltig.", angle));
                    return;
                }
                string dir = Path.GetDirectoryName(_currentVideoFileName) ?? @".\\";
                _convertOutputFileName = Path.Combine(dir,
                                                      Path.GetFileNameWithoutExtension(_currentVideoFileName) + "-1" +
                                                      Path.GetExtension(_currentVideoFileName));
                // The filter text is only stored here; RotateVideo sets it on the output options
                // after they are reset, giving "rotate=-90" for -90.
                _convertRotateAngle = "rotate=" + angle;

                _maxStepConversion = 1;
                _currentStepConversion = 0;
                DoConvert(VideoConversionOperation.Rotate);
            }
        }

        /// <summary>
        /// Stored in _currentVideoConversionOperation; DoConvert queues the matching task and
        /// StopConversion picks the completion event, with Rotate and Trim both ending in
        /// FilmConvertedEvent.
        /// </summary>
        private enum VideoConversionOperation
        {
            Rotate,
            Split,
            Trim
        }

        /// <summary>
        /// Gibt an, ob es sich um ein gültiges Video handelt. Die Datei darf nicht geöffnet sein.
        /// </summary>
        public bool IsValidVideo(string path)
        {
            using (LogManager.GetTracer(Logger))
            {
                Assert.AssertFalse(IsOpen, "Aktuell ist bereits eine Datei geoeffnet");
                Assert.AssertNotNullOrEmpty(path, "path darf nicht leer sein");
                Assert.AssertFileExists(path);

                Logger.Info("Prüfe Datei: "+ path);

                // A load failure is only logged at info level and returns false, and the object
                // stays closed.
                if (!_videoConverter.AVPrope.LoadFile(path, ""))
                {
                    var sMsg = string.Format("Konnte Datei {0} nicht als Video oeffnen: {1}", path,
                                             _videoConverter.LastErrMsg);
                    Logger.Info(sMsg);
                    return false;
                }
                // The open flag is set so that CloseStream's assertion holds; the file is closed
                // at once, clearing the current name but not the name kept for ReOpen.
                _isOpen = true;
                CloseStream();
                return true;
            }
        }
        public static bool IsValidVideoFile(string filename)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Checks only that the file exists and that its extension is listed; the content
                // is not read. Null, empty or missing paths return false.
                if (!string.IsNullOrEmpty(filename) && File.Exists(filename))
                {
                    string extension =
                        Path.GetExtension(filename);
                    // A file without any extension is accepted as a video.
                    if (string.IsNullOrEmpty(extension)) return true;
                    // Lower-casing makes the match case-insensitive: "MOVIE.MP4" yields ".mp4",
                    // which is listed. The extension must equal an entry exactly, so
                    // "clip.mp4.part" is rejected.
                    extension = extension.ToLower();
                    string allpossibleExtensions = VideoExtensions.Replace(";", "");
                    foreach (var possibleExtension in allpossibleExtensions.Split('*'))
                    {
                        if (extension == possibleExtension)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Delegate-Methode für Abbruch-Operation-Event-
        /// </summary>
        /// <param name="errorMessage">Fehlermeldung</param>
        public delegate void Aborted(string errorMessage);

        /// <summary>
        /// Delegate-Methode für Fortschritt-Event-
        /// </summary>
        /// <param name="message">Meldung</param>
        /// <param name="total">Verarbeitungsanzahl insgesamt</param>
        /// <param name="current">Verarbeitungsindex. total >= current muss gelten. 1 basierter Index.</param>
        public delegate void ConversionStepProcessed(string message, int total, int current);

        /// <summary>
        /// Delegate-Methode für Convert-Fertig-Event.
        /// </summary>
        /// <param name="filmConverted">Betreffender Dateiname</param>
        public delegate void VideoConverted(string filmConverted);

        /// <summary>
        /// Delegate-Methode für Split-Fertig-Event.
        /// </summary>
        /// <param name="filenamePart1">Erster Teil der Datei</param>
        /// <param name="filenamePart2">Zweiter Teil der Datei</param>
        public delegate void VideoSplitted(string filenamePart1, string filenamePart2);
    }
}
