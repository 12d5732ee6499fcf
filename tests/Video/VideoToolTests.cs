/*
 * Tests the video tool elbeLio through VideoConverter and DlgVideoconverterMain on films ffmpeg
 * generates in folders of their own. They check stream data, frame stepping positions, saved
 * frames, and split, trim and rotate results measured with ffprobe. They also check extension
 * checks and the command-line modes' result files and exit codes, as well as the about box and the
 * diagnose dialog. Operations end by event, so Operate subscribes to the finish and abort events
 * and waits for either. Most tests call CAVConverterClass.LicenseForTests before opening a film.
 * Since Environment.ExitCode is process-wide, tests that create the window reset it to 0.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AVEditLibOcx;
using com.mivenia.framework.common.logging;
using com.mivenia.video;
using com.mivenia.video.dialogs;
using Xunit;
using Assert = Xunit.Assert;

namespace tests.Video
{
    /// <summary>
    /// The video tool elbeLio (012 with 006) on a short film made with ffmpeg (4 s, 25 fps, 320x240, one key frame
    /// at the start, with sound). Except for the licence refusal, the tests license the engine stand-in by their own call.
    /// </summary>
    public class VideoToolTests
    {
        /// <summary>
        /// Positions are in microseconds, so 1.5 s is Second * 3 / 2 = 1500000.
        /// </summary>
        private const long Second = 1000000;
        /// <summary>
        /// Read, and restored if it was missing, by the diagnose test that toggles tracing.
        /// </summary>
        private const string ShowTraceKey = @"HKEY_CURRENT_USER\Software\VB and VBA Program Settings\PictureDB\picdb";

        private static string Run(string tool, string args)
        {
            // Both streams are redirected; stderr is read to the end and dropped.
            var p = Process.Start(new ProcessStartInfo(tool, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            var output = p.StandardOutput.ReadToEnd();
            p.StandardError.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        /// <summary>A new film in its own folder.</summary>
        private static string Film(string extension = ".mp4", int seconds = 4)
        {
            // A folder per film keeps derived files such as clip-1.bmp, .ok and .err apart between
            // tests.
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "elbeLio-" + Guid.NewGuid().ToString("N"))).FullName;
            var file = Path.Combine(dir, "clip" + extension);
            // A 320x240 test pattern at 25 fps with a 440 Hz tone at 44100 Hz. -g 100 allows 100
            // frames between key frames, and a 4 s film has exactly 100 frames, so only the first
            // frame is a key frame. -shortest stops at the shorter stream.
            Run("ffmpeg", "-v error -f lavfi -i testsrc=size=320x240:rate=25 -f lavfi -i sine=frequency=440:sample_rate=44100 -t " + seconds + " " +
                          "-c:v libx264 -g 100 -pix_fmt yuv420p -c:a aac -shortest \"" + file + "\"");
            return file;
        }

        /// <summary>Duration (s), width and height as ffprobe reports them.</summary>
        private static Tuple<double, int, int> Probe(string file)
        {
            // With csv=p=0 ffprobe prints "width,height" and then the duration. Splitting on
            // newline and comma turns "320,240\n4.000000\n" into ["320","240","4.000000"]; Trim
            // removes any "\r".
            var v = Run("ffprobe", "-v error -select_streams v:0 -show_entries stream=width,height:format=duration -of csv=p=0 \"" + file + "\"")
                .Split(new[] { '\n', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
            // InvariantCulture reads the "." in the duration whatever the machine's culture is.
            return Tuple.Create(double.Parse(v[2], CultureInfo.InvariantCulture), int.Parse(v[0]), int.Parse(v[1]));
        }

        private static VideoConverter Open(string file)
        {
            // The licence is set before the converter is made, since the refusal test shows the
            // engine will not start without it.
            CAVConverterClass.LicenseForTests();
            return new VideoConverter { VideoFile = file };
        }

        /// <summary>Starts an operation of the tool and waits for its end; returns the files it reports.</summary>
        private static string[] Operate(VideoConverter vc, Action<VideoConverter> start)
        {
            // Set by whichever event fires first, then read after the wait.
            string[] result = null;
            var done = new ManualResetEvent(false);
            vc.FilmSplittedEvent += (a, b) => { result = new[] { a, b }; done.Set(); };
            vc.FilmConvertedEvent += a => { result = new[] { a }; done.Set(); };
            vc.AbortedEvent += msg => { result = new[] { "abort: " + msg }; done.Set(); };
            start(vc);
            // Waits at most 60 s; a timeout fails the test with this message.
            Assert.True(done.WaitOne(60000), "Operation endet nicht");
            return result;
        }

        private static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        /// <summary>
        /// Passes the object itself as sender, matching the (object, EventArgs) handler signature.
        /// </summary>
        private static void Call(object o, string name) =>
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { o, EventArgs.Empty });

        [Fact]
        public void StartWithPlaceholderLicence_EngineRefusesAndTheWindowCannotStart()
        {
            // With false the engine refuses, and the window's constructor throws. The finally
            // block licenses again so later tests work even if an assertion fails.
            CAVConverterClass.LicenseForTests(false);
            try
            {
                var e = Assert.Throws<Exception>(() => new DlgVideoconverterMain(Film()));
                Assert.Contains("Problem beim Laden der miveniaVideo-DLLs", e.Message);
                Assert.Contains("nicht lizenziert", e.Message);
            }
            finally
            {
                CAVConverterClass.LicenseForTests();
            }
        }

        [Fact]
        public void OpenFilm_StreamDataAndMediaInfoText()
        {
            var vc = Open(Film());
            Assert.Equal(1, vc.VideoStreamCount);
            Assert.Equal(1, vc.AudioStreamCount);
            Assert.Equal(4, vc.DurationSeconds);
            Assert.Equal("25/1", vc.FrameRate);
            // 4 s at 25 fps gives 100 frames.
            Assert.Equal(100, vc.CountFrames);
            Assert.Equal(44100, vc.AudioSampleRate);
            Assert.Equal(320, vc.VideoWidth);
            Assert.Equal(240, vc.VideoHeight);
            Assert.Equal("AVC", vc.VideoFormat);
            Assert.Contains("320 pixels", vc.GetMetaDataInfo());
        }

        [Fact]
        public void StepFirstNextPreviousLastAndSeek()
        {
            var vc = Open(Film());
            Assert.True(vc.DecodeNext());
            vc.SetStartFrame();
            Assert.True(vc.DecodeNext());
            Assert.True(vc.DecodeNext());
            // Each frame lasts 40000 µs at 25 fps. The first DecodeNext shows frame 0 and two more
            // reach frame 2, which is 80000.
            Assert.Equal(80000, vc.CurrentPositionInMicroSeconds);
            Assert.True(vc.DecodePrevious());
            Assert.Equal(40000, vc.CurrentPositionInMicroSeconds);
            Assert.True(vc.DecodeLast());
            // The last frame is frame 99: 99 × 40000 = 3960000.
            Assert.Equal(3960000, vc.CurrentPositionInMicroSeconds);
            Assert.True(vc.DecodeFirst());
            Assert.Equal(0, vc.CurrentPositionInMicroSeconds);
            // 2100000 lies between frames 52 (2080000) and 53 (2120000); the expected position 2 s
            // 120 ms is frame 53, and one step back reaches 2080000.
            Assert.True(vc.DecodeFrame(2100000));
            Assert.Equal("00:00:02:120", vc.CurrentPosition);
            Assert.True(vc.DecodePrevious());
            Assert.Equal(2080000, vc.CurrentPositionInMicroSeconds);
        }

        [Fact]
        public void DecodeLast_AfterAShorterFilmReachesTheEndOfTheNewOne()
        {
            // The last frame of the 2 s film is at 1960000; after the switch, DecodeLast must
            // reach the 4 s film's last frame, not a position from the shorter one.
            var vc = Open(Film(seconds: 2));
            Assert.True(vc.DecodeLast());
            vc.VideoFile = Film();
            Assert.True(vc.DecodeLast());
            Assert.Equal(3960000, vc.CurrentPositionInMicroSeconds);
        }

        [Fact]
        public void TrackBar_OneStepForwardAndBackShowsTheFirstFrameAgain()
        {
            var file = Film();
            CAVConverterClass.LicenseForTests();
            using (var main = new DlgVideoconverterMain(file))
            {
                main.Show();
                var trackBar = Field<TrackBar>(main, "_trackBar");
                // TrackBarScrolled takes no parameters, so it is invoked with null arguments.
                var scrolled = main.GetType().GetMethod("TrackBarScrolled", BindingFlags.Instance | BindingFlags.NonPublic);
                trackBar.Value = 1;
                scrolled.Invoke(main, null);
                trackBar.Value = 0;
                scrolled.Invoke(main, null);
                Assert.Equal(0L, Field<long>(main, "_currentPositionInMicroseconds"));
            }
            // Resets the process-wide exit code the window may have set.
            Environment.ExitCode = 0;
        }

        [Fact]
        public void SaveCurrentFrame_NumberedImagesInTheFolder()
        {
            var file = Film();
            var vc = Open(file);
            vc.DecodeNext();
            var dir = Path.GetDirectoryName(file);
            // Names are built from the film's base name and a number that starts at 1 and rises
            // with each save into the same folder.
            Assert.Equal(Path.Combine(dir, "clip-1.bmp"), vc.SaveCurrentImageToFile(dir));
            Assert.Equal(Path.Combine(dir, "clip-2.bmp"), vc.SaveCurrentImageToFile(dir));
            using (var image = Image.FromFile(Path.Combine(dir, "clip-2.bmp")))
                Assert.Equal(new Size(320, 240), image.Size);
        }

        [Fact]
        public void Split_TwoFilesOfTheRightLengths()
        {
            // Splitting at 1500000 µs gives parts of 1.5 s and 2.5 s, compared to one decimal
            // place.
            var files = Operate(Open(Film()), vc => vc.Split(Second * 3 / 2));
            Assert.EndsWith("clip-1.mp4", files[0]);
            Assert.EndsWith("clip-2.mp4", files[1]);
            Assert.Equal(1.5, Probe(files[0]).Item1, 1);
            Assert.Equal(2.5, Probe(files[1]).Item1, 1);
        }

        [Fact]
        public void TrimBehindTheMiddle_KeepsTheStart()
        {
            // Trimming at 3 s keeps the first 3 s, written as clip-1.mp4.
            var files = Operate(Open(Film()), vc => vc.Trim(3 * Second));
            Assert.EndsWith("clip-1.mp4", files[0]);
            Assert.Equal(3.0, Probe(files[0]).Item1, 1);
        }

        [Fact]
        public void RotateRight_FrameTurnedLengthKept()
        {
            // Rotating by 90 swaps width and height, 320x240 becoming 240x320, and keeps the 4 s
            // length.
            var probe = Probe(Operate(Open(Film()), vc => vc.Rotate(90))[0]);
            Assert.Equal(4.0, probe.Item1, 1);
            Assert.Equal(240, probe.Item2);
            Assert.Equal(320, probe.Item3);
        }

        [Fact]
        public void SplitAtPositionZero_IsAbortedWithMessage()
        {
            // Position 0 ends through AbortedEvent; the "abort: " prefix comes from Operate.
            var result = Operate(Open(Film()), vc => vc.Split(0));
            Assert.StartsWith("abort: Position zum Zerteilen 0 passt nicht", result[0]);
        }

        [Fact]
        public void InvalidFile_NotOpenedWithTheEnginesReason()
        {
            // The fake .avi sits beside the real film, which stays as clip.mp4.
            var file = Path.ChangeExtension(Film(), ".avi");
            File.WriteAllText(file, "kein Film");
            CAVConverterClass.LicenseForTests();
            // The VideoFile setter throws an ArgumentException whose message carries the engine's
            // reason.
            var e = Assert.Throws<ArgumentException>(() => new VideoConverter().VideoFile = file);
            Assert.Contains("Problem mit Videodatei", e.Message);
            Assert.Contains("Invalid data", e.Message);
        }

        [Fact]
        public void VideoExtensionCheck()
        {
            var file = Film();
            Assert.True(VideoConverter.IsValidVideoFile(file));
            // An upper-case extension and no extension at all are both expected to be accepted.
            foreach (var name in new[] { "clip.MOV", "clip" })
            {
                File.Copy(file, Path.Combine(Path.GetDirectoryName(file), name));
                Assert.True(VideoConverter.IsValidVideoFile(Path.Combine(Path.GetDirectoryName(file), name)));
            }
            File.Copy(file, Path.ChangeExtension(file, ".txt"));
            Assert.False(VideoConverter.IsValidVideoFile(Path.ChangeExtension(file, ".txt")));
            // The .mkv file is never created, and the check is expected to fail for it.
            Assert.False(VideoConverter.IsValidVideoFile(Path.ChangeExtension(file, ".mkv")));
        }

        [Fact]
        public void GrepModeSilent_ImageSavedOkFileExitCodeZero()
        {
            var file = Film();
            CAVConverterClass.LicenseForTests();
            // In "grepmode silent" the window stays hidden even after Show and writes its result
            // files next to the film.
            using (var main = new DlgVideoconverterMain(file, "grepmode silent"))
            {
                main.Show();
                Assert.False(main.Visible);
            }
            // Result files share the film's base name: the frame as .bmp, success as .ok, failure
            // as .err.
            Assert.True(File.Exists(Path.ChangeExtension(file, ".bmp")));
            Assert.True(File.Exists(Path.ChangeExtension(file, ".ok")));
            Assert.False(File.Exists(Path.ChangeExtension(file, ".err")));
            Assert.Equal(0, Environment.ExitCode);
        }

        [Fact]
        public void GrepModeSilent_MissingFileExitCodeTwo()
        {
            CAVConverterClass.LicenseForTests();
            // The GUID makes sure the path names a file that does not exist; the expected exit
            // code is 2.
            using (var main = new DlgVideoconverterMain(Path.Combine(Path.GetTempPath(), "fehlt-" + Guid.NewGuid().ToString("N") + ".mp4"), "grepmode silent"))
            {
                main.Show();
            }
            Assert.Equal(2, Environment.ExitCode);
            Environment.ExitCode = 0;
        }

        [Fact]
        public void EditModeClosedWithoutOperation_ErrFileExitCodeOne()
        {
            var file = Film();
            CAVConverterClass.LicenseForTests();
            using (var main = new DlgVideoconverterMain(file, "editmode"))
            {
                main.Show();
                Assert.Equal("Edit", Field<ToolStripStatusLabel>(main, "_sbMode").Text);
                main.Close();
            }
            // Closing in edit mode without an operation writes this text to the .err file and sets
            // exit code 1.
            Assert.Equal("Abbruch ohne Operation.", File.ReadAllText(Path.ChangeExtension(file, ".err")));
            Assert.Equal(1, Environment.ExitCode);
            Environment.ExitCode = 0;
        }

        [Fact]
        public void InfoButton_ShowsTheMediaInfoTextOfTheOpenFilm()
        {
            var file = Film();
            CAVConverterClass.LicenseForTests();
            string shown = null;
            using (var main = new DlgVideoconverterMain(file))
            using (new tests.Services.Dialogs(f => { shown = f.Controls[0].Text; return DialogResult.OK; }))
            {
                main.Show();
                Field<Button>(main, "btnInfo").PerformClick();
            }
            Environment.ExitCode = 0;
            // Checked after the using block, once the window has been disposed.
            Assert.Contains(file, shown);
            Assert.Contains("320 pixels", shown);
        }

        [Fact]
        public void EditModeAfterTrim_EndsWithExitCodeZeroAndNoErrFile()
        {
            var file = Film();
            CAVConverterClass.LicenseForTests();
            // Runs the window in a message loop of its own, as the program does. The Shown handler
            // jumps to the last frame and trims there, and the test expects the window to end by
            // itself within 60 s.
            Assert.True(tests.Services.ProgramThread.Run(() =>
            {
                var main = new DlgVideoconverterMain(file, "editmode");
                main.Shown += (s, e) => { Call(main, "ButtonLastFrameClick"); Call(main, "BtnTrimClick"); };
                Application.Run(main);
            }, 60000), "elbeLio endet nicht");
            Assert.True(File.Exists(Path.ChangeExtension(file, ".ok")));
            Assert.False(File.Exists(Path.ChangeExtension(file, ".err")));
            Assert.Equal(0, Environment.ExitCode);
        }

        [Fact]
        public void AboutBoxOpens()
        {
            using (var about = new DlgAbout(false))
            {
                about.Show();
                Assert.True(about.Visible);
            }
        }

        [Fact]
        public void DiagnoseDialog_LogTabsLevelsTracingAndOfflineZip()
        {
            // Logs an error first so the dialog's error tab has text to show and clear.
            var logger = LogManager.GetLogger(typeof(VideoToolTests));
            logger.Error("Fehler fuer den Diagnosedialog");
            var target = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            using (var dlg = new DlgDiagnose())
            using (var dialogs = new tests.Services.Dialogs())
            {
                // Offline, whatever the dialog's ping answers.
                var network = Field<com.mivenia.framework.common.NetworkConnectionAvailability>(dlg, "_networkConnectionAvailability");
                network.IsOnline = false;
                // Any later online report is turned back to offline, so the save branch is taken.
                network.OnlineStateChangedEvent += online => { if (online) network.IsOnline = false; };
                // In the program the dialog reads the logs beside the exe, where LogManager writes them; the test host's
                // exe lies elsewhere.
                dlg.GetType().GetField("_pathError", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dlg, AppDomain.CurrentDomain.BaseDirectory + "\\log\\error.log");
                dlg.Show();
                Assert.Contains("Fehler fuer den Diagnosedialog", Field<TextBox>(dlg, "txtFehler").Text);
                Call(dlg, "BtnClearErrorClick");
                Assert.Equal("", Field<TextBox>(dlg, "txtFehler").Text);

                // Tracing and the ShowTrace registry value are saved before toggling so both can
                // be restored afterwards.
                var tracing = LogManager.IsTraceEnabled;
                var showTrace = Microsoft.Win32.Registry.GetValue(ShowTraceKey, "ShowTrace", null);
                Field<CheckBox>(dlg, "_chkTracing").Checked = !tracing;
                Assert.Equal(!tracing, LogManager.IsTraceEnabled);
                Field<CheckBox>(dlg, "_chkTracing").Checked = tracing;
                // If ShowTrace did not exist before, it is removed again. Substring(18) drops
                // "HKEY_CURRENT_USER\" (17 characters plus the backslash) to get the subkey path
                // under CurrentUser, and key?. handles a missing key.
                if (showTrace == null)
                    using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ShowTraceKey.Substring(18), true))
                        key?.DeleteValue("ShowTrace", false);

                // The level combo applies to the class named in this label, so the label is set
                // first.
                Field<Label>(dlg, "_txtSelectedClass").Text = "tests.Video";
                Field<ComboBox>(dlg, "_cbLevels").SelectedItem = "WARN";
                Assert.Equal("WARN", LogManager.GetLoggerLevel("tests.Video"));

                Field<FolderBrowserDialog>(dlg, "_folderBrowserDialog").SelectedPath = target;
                // Offline, the dialog saves the zip to the preset folder and shows the
                // "Diagnosedaten Speichern" box.
                Call(dlg, "BtnSendDataClick");
                Assert.Contains("Diagnosedaten Speichern", dialogs.Titles);
                using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(Path.Combine(target, "miveniaDiagnose.zip")))
                    Assert.NotNull(zip.GetEntry("diagnose.log"));
            }
        }
    }
}
