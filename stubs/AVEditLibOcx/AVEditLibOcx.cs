// Stand-in for the outside ActiveX video engine AVEditLibOcx (COM only, its interop is 005_AVEditLibOcx), which cannot
// be had or created under Mono. It holds only the types and members com.mivenia.video.VideoConverter (006) calls.
// Probing a file is handed on to Debian's ffprobe; decoding a frame, split, trim and rotate to Debian's ffmpeg.
// Positions and durations are microseconds, as the engine gives them. The licence stays in force: SetLicenseKey knows
// no valid key, so LoadAVLib fails with a message saying so; only a test's own call of LicenseForTests licenses it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using stdole;

namespace AVEditLibOcx
{
    public enum CLogLevel { lglvlNone = 0, lglvlAll = 1 }

    /// <summary>The stand-in seeks by time for every flag, to the frame at or before the position.</summary>
    public enum CSeekFlag { ufrm_bytes, ufrm_frames, ufrm_time, ufrm_keyframe, ufrm_backward }

    public struct CTAVRational { public int den; public int num; }
    public struct CTFileStreamInfo { public long Duration; }
    public struct CTVideoStreamInfo { public int Bitrate; public long DurationScaled; public CTAVRational FrameRate; }
    public struct CTAudioStreamInfo { public int Bitrate; public int SampleRate; }
    public struct CTFrameInfo { public long PTS; }
    public struct CTProgressInfo { public long CurrentDuration; public long TotalDuration; }
    public struct CTTerminateInfo { public short Exception; public string ExceptionMsg; public short Finished; }

    public interface ICInputOptions { long TimeStart { get; set; } }

    public interface ICOutputOptions
    {
        void Init();
        long TimeLength { get; set; }
        string VideoFilters { get; set; }
        string FrameRate { get; set; }
        int AudioSampleRate { get; set; }
        int VideoBitrate { get; set; }
        int AudioBitrate { get; set; }
        string FrameSize { get; set; }
        string FrameAspectRatio { get; set; }
    }

    public interface ICAVPrope
    {
        bool LoadFile(string AFileName, string AFormatName);
        void CloseFile();
        bool Seek(long APTS, CSeekFlag ASeekFlags);
        bool Decode(int AStreamIndex);
        bool DecodePreviousKeyFrame(int AStreamIndex);
        int VideoStreamCount { get; }
        int AudioStreamCount { get; }
        int FirstVideoStreamIndex { get; }
        CTFileStreamInfo FileStreamInfo { get; }
        CTVideoStreamInfo FirstVideoStreamInfo { get; }
        CTAudioStreamInfo FirstAudioStreamInfo { get; }
        CTFrameInfo FrameInfo { get; }
        string FormatName { get; }
        string FormatLongName { get; }
        long FileSize { get; }
        string FileInfoText { get; }
        IPictureDisp CurrentPicture { get; }
    }

    public interface ICAVConverter
    {
        void SetLicenseKey(string ASeed, string ALiscenseKey);
        bool AVLibLoaded();
        bool LoadAVLib(string APath);
        string LastErrMsg { get; }
        string LogPath { get; set; }
        CLogLevel LogLevel { get; set; }
        ICAVPrope AVPrope { get; }
        ICInputOptions InputOptions { get; }
        ICOutputOptions OutputOptions { get; }
        int AddTask(string AIFileName, string AOFileName);
        void ClearTasks();
        int TasksCount { get; }
        void Start(int AThreadCount);
        CTTerminateInfo get_TerminateInfo(int ATaskIndex);
        CTProgressInfo get_ProgressInfo(int ATaskIndex);
    }

    public class CAVConverterClass : ICAVConverter, ICInputOptions, ICOutputOptions
    {
        private static bool _licensed;
        private bool _loaded;
        private readonly CAVPropeClass _prope;
        private readonly List<Task> _tasks = new List<Task>();

        public CAVConverterClass() { _prope = new CAVPropeClass(this); Init(); }

        /// <summary>Puts the engine into (or out of) the licensed state. Only tests call this, with their own call.</summary>
        public static void LicenseForTests(bool licensed = true) { _licensed = licensed; }

        public void SetLicenseKey(string ASeed, string ALiscenseKey) { Log("licence key given for '" + ASeed + "'"); }
        public bool AVLibLoaded() { return _loaded; }

        public bool LoadAVLib(string APath)
        {
            if (!_licensed)
            {
                LastErrMsg = "Die Video-Engine ist nicht lizenziert: der angegebene Lizenzschluessel ist ungueltig.";
                return false;
            }
            return _loaded = true;
        }

        public string LastErrMsg { get; internal set; } = "";
        public string LogPath { get; set; } = "";
        public CLogLevel LogLevel { get; set; }
        public ICAVPrope AVPrope { get { return _prope; } }
        public ICInputOptions InputOptions { get { return this; } }
        public ICOutputOptions OutputOptions { get { return this; } }

        internal void Log(string line)
        {
            if (LogLevel == CLogLevel.lglvlNone || string.IsNullOrEmpty(LogPath)) return;
            try { File.AppendAllText(LogPath, DateTime.Now.ToString("s") + " " + line + Environment.NewLine); }
            catch (Exception) { }
        }

        // ICInputOptions / ICOutputOptions
        public long TimeStart { get; set; }
        public long TimeLength { get; set; }
        public string VideoFilters { get; set; }
        public string FrameRate { get; set; }
        public int AudioSampleRate { get; set; }
        public int VideoBitrate { get; set; }
        public int AudioBitrate { get; set; }
        public string FrameSize { get; set; }
        public string FrameAspectRatio { get; set; }

        public void Init()
        {
            TimeStart = TimeLength = 0;
            VideoFilters = FrameRate = FrameSize = FrameAspectRatio = "";
            AudioSampleRate = VideoBitrate = AudioBitrate = 0;
        }

        /// <summary>A task is one ffmpeg run with the options set when it was added.</summary>
        private class Task
        {
            public List<string> Args;
            public long Total;
            public CTProgressInfo Progress;
            public CTTerminateInfo Terminate;
        }

        public int AddTask(string AIFileName, string AOFileName)
        {
            var a = new List<string> { "-y", "-v", "error", "-nostats", "-progress", "pipe:1" };
            if (TimeStart > 0) a.AddRange(new[] { "-ss", Seconds(TimeStart) });
            a.AddRange(new[] { "-i", AIFileName });
            if (TimeLength > 0) a.AddRange(new[] { "-t", Seconds(TimeLength) });
            if (!string.IsNullOrEmpty(VideoFilters)) a.AddRange(new[] { "-vf", Filter(VideoFilters) });
            if (!string.IsNullOrEmpty(FrameRate)) a.AddRange(new[] { "-r", FrameRate });
            if (VideoBitrate > 0) a.AddRange(new[] { "-b:v", VideoBitrate.ToString() });
            if (AudioSampleRate > 0) a.AddRange(new[] { "-ar", AudioSampleRate.ToString() });
            if (AudioBitrate > 0) a.AddRange(new[] { "-b:a", AudioBitrate.ToString() });
            a.Add(AOFileName);
            var total = TimeLength > 0 ? TimeLength : CAVPropeClass.Probe(AIFileName).Duration - TimeStart;
            _tasks.Add(new Task { Args = a, Total = total });
            return _tasks.Count - 1;
        }

        /// <summary>The engine's filter "rotate=N" turns the picture by N degrees, the frame growing to hold it.</summary>
        private static string Filter(string filters)
        {
            return Regex.Replace(filters, @"rotate=(-?\d+)",
                m => string.Format("rotate={0}*PI/180:ow=rotw({0}*PI/180):oh=roth({0}*PI/180)", m.Groups[1].Value));
        }

        internal static string Seconds(long us) { return (us / 1000000.0).ToString("0.######", CultureInfo.InvariantCulture); }

        public void ClearTasks() { _tasks.Clear(); }
        public int TasksCount { get { return _tasks.Count; } }

        public void Start(int AThreadCount)
        {
            var tasks = _tasks.ToList();
            new Thread(() => { foreach (var t in tasks) Run(t); }) { IsBackground = true }.Start();
        }

        private void Run(Task t)
        {
            Log("ffmpeg " + string.Join(" ", t.Args));
            var p = CAVPropeClass.Tool("ffmpeg", t.Args);
            var err = p.StandardError.ReadToEndAsync();
            string line;
            while ((line = p.StandardOutput.ReadLine()) != null)
            {
                long us;
                if (line.StartsWith("out_time_us=") && long.TryParse(line.Substring(12), out us) && us > 0)
                    t.Progress = new CTProgressInfo { CurrentDuration = Math.Min(us, t.Total), TotalDuration = t.Total };
            }
            p.WaitForExit();
            t.Terminate = new CTTerminateInfo
            {
                Exception = (short)(p.ExitCode != 0 ? 1 : 0),
                ExceptionMsg = p.ExitCode != 0 ? err.Result.Trim() : "",
                Finished = 1
            };
            Log("ffmpeg exit " + p.ExitCode + " " + err.Result.Trim());
        }

        public CTTerminateInfo get_TerminateInfo(int ATaskIndex) { return _tasks[ATaskIndex].Terminate; }
        public CTProgressInfo get_ProgressInfo(int ATaskIndex) { return _tasks[ATaskIndex].Progress; }
    }

    /// <summary>The file probe and frame decoder of the engine: ffprobe lists the streams and the video frames
    /// (time stamps and key frames); a decoded frame's picture comes from ffmpeg.</summary>
    public class CAVPropeClass : ICAVPrope
    {
        private const long NoPts = long.MinValue;
        private readonly CAVConverterClass _owner;
        private string _file;
        private Dictionary<string, string> _info = new Dictionary<string, string>();
        private List<long> _pts = new List<long>();
        private List<bool> _key = new List<bool>();
        private int _cur = -1, _next;
        private string _dump = "";

        internal CAVPropeClass(CAVConverterClass owner) { _owner = owner; }

        internal static Process Tool(string name, IEnumerable<string> args)
        {
            var psi = new ProcessStartInfo(name, string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true };
            return Process.Start(psi);
        }

        private static Dictionary<string, string> Flat(string text)
        {
            var d = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(text, "^([^=\\r\\n]+)=\"?([^\"\\r\\n]*)\"?\\r?$", RegexOptions.Multiline))
                d[m.Groups[1].Value] = m.Groups[2].Value;
            return d;
        }

        private static long Us(string seconds)
        {
            double s;
            return double.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out s) ? (long)Math.Round(s * 1000000) : NoPts;
        }

        internal static CTFileStreamInfo Probe(string file)
        {
            var p = Tool("ffprobe", new[] { "-v", "error", "-show_entries", "format=duration", "-of", "flat", file });
            var d = Flat(p.StandardOutput.ReadToEnd());
            p.WaitForExit();
            return new CTFileStreamInfo { Duration = Us(Get(d, "format.duration")) };
        }

        private static string Get(Dictionary<string, string> d, string key) { string v; return d.TryGetValue(key, out v) ? v : ""; }
        private string Get(string key) { return Get(_info, key); }
        private int Int(string key) { int i; int.TryParse(Get(key), out i); return i; }

        public bool LoadFile(string AFileName, string AFormatName)
        {
            CloseFile();
            if (!_owner.AVLibLoaded()) { _owner.LastErrMsg = "Video-Engine nicht geladen."; return false; }
            _owner.Log("ffprobe " + AFileName);
            var p = Tool("ffprobe", new[] { "-hide_banner", "-show_format", "-show_streams", "-of", "flat", AFileName });
            var err = p.StandardError.ReadToEndAsync();
            var info = Flat(p.StandardOutput.ReadToEnd());
            p.WaitForExit();
            if (p.ExitCode != 0) { _owner.LastErrMsg = err.Result.Trim(); return false; }
            _info = info;
            _dump = err.Result;
            _file = AFileName;
            var start = Us(Get("format.start_time"));
            if (start == NoPts) start = 0;
            if (VideoStreamCount > 0)
            {
                var f = Tool("ffprobe", new[] { "-v", "error", "-select_streams", "v:0", "-show_entries", "packet=pts_time,flags", "-of", "csv=p=0", AFileName });
                var frames = f.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(l => l.Split(',')).Where(c => c.Length >= 2 && Us(c[0]) != NoPts)
                    .Select(c => new { Pts = Us(c[0]) - start, Key = c[1].Contains("K") }).OrderBy(x => x.Pts).ToList();
                f.WaitForExit();
                _pts = frames.Select(x => x.Pts).ToList();
                _key = frames.Select(x => x.Key).ToList();
            }
            return true;
        }

        public void CloseFile()
        {
            _file = null; _info = new Dictionary<string, string>(); _pts = new List<long>(); _key = new List<bool>();
            _cur = -1; _next = 0; _dump = "";
        }

        public bool Seek(long APTS, CSeekFlag ASeekFlags)
        {
            if (_file == null || _pts.Count == 0) return false;
            _next = Math.Max(_pts.FindLastIndex(p => p <= APTS), 0);
            return true;
        }

        public bool Decode(int AStreamIndex)
        {
            if (_file == null || _next >= _pts.Count) return false;
            _cur = _next++;
            return true;
        }

        public bool DecodePreviousKeyFrame(int AStreamIndex)
        {
            if (_cur <= 0) return false;
            var i = _cur - 1;
            while (i > 0 && !_key[i]) i--;
            _cur = i; _next = i + 1;
            return true;
        }

        private int Count(string type)
        {
            return _info.Count(kv => kv.Key.StartsWith("streams.stream.") && kv.Key.EndsWith(".codec_type") && kv.Value == type);
        }

        private string Stream(string type)
        {
            var kv = _info.FirstOrDefault(x => x.Key.EndsWith(".codec_type") && x.Value == type);
            return kv.Key == null ? "none." : kv.Key.Substring(0, kv.Key.Length - "codec_type".Length);
        }

        public int VideoStreamCount { get { return Count("video"); } }
        public int AudioStreamCount { get { return Count("audio"); } }
        public int FirstVideoStreamIndex { get { return VideoStreamCount > 0 ? Int(Stream("video") + "index") : -1; } }
        public CTFileStreamInfo FileStreamInfo { get { return new CTFileStreamInfo { Duration = Us(Get("format.duration")) }; } }

        public CTVideoStreamInfo FirstVideoStreamInfo
        {
            get
            {
                var s = Stream("video");
                var r = Get(s + "r_frame_rate").Split('/');
                int num = 0, den = 0;
                if (r.Length == 2) { int.TryParse(r[0], out num); int.TryParse(r[1], out den); }
                var d = Us(Get(s + "duration"));
                return new CTVideoStreamInfo { Bitrate = Int(s + "bit_rate"), DurationScaled = d == NoPts ? 0 : d, FrameRate = new CTAVRational { num = num, den = den } };
            }
        }

        public CTAudioStreamInfo FirstAudioStreamInfo
        {
            get { var s = Stream("audio"); return new CTAudioStreamInfo { Bitrate = Int(s + "bit_rate"), SampleRate = Int(s + "sample_rate") }; }
        }

        public CTFrameInfo FrameInfo { get { return new CTFrameInfo { PTS = _cur >= 0 ? _pts[_cur] : NoPts }; } }
        public string FormatName { get { return Get("format.format_name"); } }
        public string FormatLongName { get { return Get("format.format_long_name"); } }
        public long FileSize { get { long l; long.TryParse(Get("format.size"), out l); return l; } }
        public string FileInfoText { get { return _dump; } }

        /// <summary>The picture of the current frame, decoded by ffmpeg at the frame's time.</summary>
        public IPictureDisp CurrentPicture
        {
            get
            {
                if (_file == null || _cur < 0) return null;
                var p = Tool("ffmpeg", new[] { "-v", "error", "-ss", CAVConverterClass.Seconds(_pts[_cur]), "-i", _file, "-frames:v", "1", "-f", "image2pipe", "-vcodec", "bmp", "-" });
                var ms = new MemoryStream();
                p.StandardOutput.BaseStream.CopyTo(ms);
                p.WaitForExit();
                return ms.Length > 0 ? new Picture(new Bitmap(ms)) : null;
            }
        }
    }

    /// <summary>An OLE picture of a decoded frame. Its Handle (32 bits in stdole) cannot carry a 64-bit Mono bitmap
    /// handle, so the picture converts to an Image through its TypeConverter.</summary>
    [TypeConverter(typeof(PictureConverter))]
    public class Picture : IPictureDisp
    {
        internal readonly Bitmap Bitmap;
        internal Picture(Bitmap bitmap) { Bitmap = bitmap; }
        /// <summary>
        /// Always throws in this stub, whereas an OLE picture returns the handle of its bitmap
        /// here.
        /// </summary>
        public int Handle { get { throw new NotSupportedException("Bitmap-Handle passt nicht in 32 Bit"); } }
        /// <summary>
        /// Always reads 0 and ignores writes in this stub, whereas an OLE picture keeps the palette
        /// handle it is given.
        /// </summary>
        public int hPal { get { return 0; } set { } }
        public short Type { get { return 1; } }
        public int Width { get { return Bitmap.Width; } }
        public int Height { get { return Bitmap.Height; } }
        /// <summary>
        /// Throws in this stub instead of drawing the picture onto the device context, as an OLE
        /// picture's Render does.
        /// </summary>
        public void Render(int hdc, int x, int y, int cx, int cy, int xSrc, int ySrc, int cxSrc, int cySrc, IntPtr prcWBounds)
        {
            throw new NotSupportedException();
        }
    }

    public class PictureConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return typeof(Image).IsAssignableFrom(destinationType) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var p = value as Picture;
            return p != null && typeof(Image).IsAssignableFrom(destinationType) ? new Bitmap(p.Bitmap) : base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
