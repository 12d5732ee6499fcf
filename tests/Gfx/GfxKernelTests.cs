/*
 * Drives the graphics kernel end to end. A shared fixture writes three test images into a temp
 * folder for this process, starts the kernel window on its own STA thread and waits for its
 * mailslot. Each test then sends one '#'-separated request through the example Python script, with
 * '$' standing for the image folder, and compares the text reply and the files written. Ask copies
 * source images first, so a test that changes an image works on its own copy. Settings reach the
 * kernel through the registry, so Setting and Mode first wait on the window thread. Metadata is
 * written and checked with exiftool and ExifAnalyzer.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.gfx.dialogs;
using com.mivenia.metadata;
using Microsoft.Win32;
using Xunit;
using Assert = Xunit.Assert;

namespace tests.Gfx
{
    /// <summary>
    /// The graphics kernel (weldaria) serving requests in its own worker loop on a mailslot of its own; the host's part
    /// is the README's example script. The images are made here: a JPEG with EXIF, IPTC and GPS, a TIFF, a PNG.
    /// </summary>
    public class GfxKernelTests : IClassFixture<GfxKernelTests.Kernel>
    {
        /// <summary>
        /// The process id keeps the folders of parallel runs apart. The trailing slash lets every
        /// path be built by plain concatenation, as Dir + name.
        /// </summary>
        private static readonly string Dir = Path.Combine(Path.GetTempPath(), "gfxtests" + Process.GetCurrentProcess().Id) + "/";
        /// <summary>
        /// The mailslot name also carries the process id, so this run's kernel does not answer
        /// another run's requests. The fixture waits for a file of this name under /tmp/mailslot.
        /// </summary>
        private static readonly string Slot = "gfxtest" + Process.GetCurrentProcess().Id;
        /// <summary>
        /// Resolved three levels up from the test output folder, so it depends on the build layout.
        /// Ask and the shutdown test run it with python3.
        /// </summary>
        private static readonly string Script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../009_commiveniagfx/examples/mailslot_request.py"));

        /// <summary>
        /// Runs a program and returns its standard output without trailing newlines. wait reaches
        /// the child through the environment as MAILSLOT_WAIT; only the shutdown test lowers it
        /// from 60 to 2, where no reply is expected.
        /// </summary>
        private static string Run(string file, string args, string wait = "60")
        {
            ProcessStartInfo psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.EnvironmentVariables["MAILSLOT_WAIT"] = wait;
            using (Process p = Process.Start(psi))
            {
                // Standard error is drained in the background, so a child writing a lot to it
                // cannot fill the pipe and block while this thread reads standard output.
                p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd().TrimEnd('\n');
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// Writes a 400 x 300 image in the given colour with a blue 200 x 150 rectangle in its top
        /// left quarter. Every test image therefore has the same size and a known two-colour
        /// content.
        /// </summary>
        private static void Image(string name, ImageFormat format, Color color)
        {
            using (Bitmap b = new Bitmap(400, 300))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(color);
                    g.FillRectangle(Brushes.Blue, 0, 0, 200, 150);
                }
                b.Save(Dir + name, format);
            }
        }

        /// <summary>Makes the images and starts the kernel as the program does: its window runs the message loop, and
        /// its Load starts the worker loop. At the end only this window closes, the way a planned shutdown passes.</summary>
        public class Kernel : IDisposable
        {
            /// <summary>
            /// Set on the UI thread and polled by the constructor. Tests reach the window's
            /// controls through it, always inside Invoke, because the controls belong to that
            /// thread.
            /// </summary>
            internal static DlgGfxMain Window;

            public Kernel()
            {
                Directory.CreateDirectory(Dir);
                Image("photo.jpg", ImageFormat.Jpeg, Color.Green);
                // Gives the JPEG the camera, exposure, flash, orientation, recording time, GPS and
                // IPTC tags that later tests read back. The ExposureTime of 0.004 is what the
                // kernel reports as 1/250.
                Run("exiftool", "-q -overwrite_original -Make=Canon \"-Model=Canon EOS 5D\" -FNumber=2.8 -ExposureTime=0.004 -ISO=200 -FocalLength=50 -Flash#=16 " +
                    "-ColorSpace#=1 -Orientation#=1 \"-DateTimeOriginal=2024:05:01 12:30:45\" -GPSLatitude=52.45 -GPSLatitudeRef=N -GPSLongitude=13.3 -GPSLongitudeRef=E " +
                    "-IPTC:Keywords=Berg -IPTC:City=Berlin \"-IPTC:Caption-Abstract=Ein Test\" " + Dir + "photo.jpg");
                Image("scan.tif", ImageFormat.Tiff, Color.Green);
                Image("web.png", ImageFormat.Png, Color.White);
                // The window needs a thread of its own in a single-threaded apartment, as WinForms
                // requires. IsBackground lets the test process end even while the message loop
                // still runs.
                Thread ui = new Thread(() =>
                {
                    Window = new DlgGfxMain(Slot);
                    Application.Run(Window);
                }) { IsBackground = true };
                ui.SetApartmentState(ApartmentState.STA);
                // After the thread starts, the constructor polls every 50 ms until the window
                // exists, has its handle, and the kernel has created its mailslot file. Only then
                // can the first request be answered.
                ui.Start();
                while (Window == null || !Window.IsHandleCreated || !File.Exists("/tmp/mailslot/" + Slot)) Thread.Sleep(50);
            }

            public void Dispose()
            {
                // The private flag is set through reflection before closing, so the window takes
                // the close as a planned shutdown. Close is marshalled to the UI thread with
                // Invoke.
                typeof(DlgGfxMain).GetField("_appIsShutDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Window, true);
                Window.Invoke((MethodInvoker)Window.Close);
                // Deleting the folder and the mailslot file leaves nothing for a later run that
                // gets the same process id.
                Directory.Delete(Dir, true);
                File.Delete("/tmp/mailslot/" + Slot);
            }
        }

        /// <summary>
        /// The fixture parameter only makes xUnit create the shared Kernel once before the first
        /// test of the class; the instance itself is not used.
        /// </summary>
        public GfxKernelTests(Kernel kernel)
        {
        }

        /// <summary>Sends the request through the example script; the files named are copies made first.</summary>
        private static string Ask(string request, params string[] copies)
        {
            // copies holds source and target names in pairs, so the loop steps by two. Each copy
            // overwrites a target left by an earlier test.
            for (int i = 0; i < copies.Length; i += 2)
            {
                File.Copy(Dir + copies[i], Dir + copies[i + 1], true);
            }
            // Every '$' in the request becomes the image folder, and the request is quoted so the
            // script receives it as one argument.
            return Run("python3", Script + " --slot " + Slot + " \"" + request.Replace("$", Dir) + "\"");
        }

        /// <summary>Waits until the window has done what the last request handed it (it stores the EXIF mode), so
        /// that the test's own registry access does not meet the window's: Mono's registry loses values then.</summary>
        private static void Idle() => Kernel.Window.Invoke((MethodInvoker)delegate { });

        /// <summary>
        /// Writes the value under the settings key the kernel reads, or deletes it when value is
        /// null. Idle runs first so the window has finished its own registry access.
        /// </summary>
        private static void Setting(string name, string value)
        {
            Idle();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\VB and VBA Program Settings\PictureDB\picdb"))
            {
                if (value == null) key.DeleteValue(name, false);
                else key.SetValue(name, value);
            }
        }

        /// <summary>Fast (no geo data) or full EXIF mode; the kernel takes a changed setting over at the next request.</summary>
        private static void Mode(string geoDataChecked)
        {
            Setting("GeoDatenPruefen", geoDataChecked);
            // getImageHasGPSData on the PNG is a cheap request; here its only purpose is to make
            // the kernel read the changed setting. Idle then waits until the window has stored it.
            Ask("getImageHasGPSData#$web.png#");
            Idle();
        }

        private static Size SizeOf(string name)
        {
            // The bitmap is disposed at once, which releases the file so a later test can
            // overwrite it.
            using (Bitmap b = new Bitmap(Dir + name)) return b.Size;
        }

        [Fact]
        public void ZoomResamplesToTheAskedWidthAndCarriesTheExifOver()
        {
            // With height 0 only the width counts: 400 x 300 at width 200 gives 200 x 150. The
            // Make tag must survive the resampling.
            Assert.Equal("Zoom done", Ask("zoom#$photo.jpg#$zoom.jpg#200#0#"));
            Assert.Equal(new Size(200, 150), SizeOf("zoom.jpg"));
            Assert.Equal("Canon", new ExifAnalyzer(Dir + "zoom.jpg").GetTagByNameIgnoreCase("Make"));
        }

        [Fact]
        public void ZoomFitsIntoTheBoxByTheTighterSideAndRefusesZeroBySize()
        {
            Assert.Equal("Zoom done", Ask("zoom#$photo.jpg#$box.jpg#300#100#"));
            // fractions are cut: 133.3 x 99.99
            Assert.Equal(new Size(133, 99), SizeOf("box.jpg"));
            // Zero for both sides leaves no size to fit, so the kernel answers its zoom error text
            // and writes no file.
            Assert.StartsWith("ERROR# - Fehler beim Zoomen.", Ask("zoom#$photo.jpg#$none.jpg#0#0#"));
            Assert.False(File.Exists(Dir + "none.jpg"));
        }

        [Fact]
        public void ZoomThatCannotWriteAnswersTheErrorText()
        {
            // A target folder that does not exist and an empty target name both end in the zoom
            // error text instead of stopping the kernel.
            Assert.StartsWith("ERROR# - Fehler beim Zoomen.", Ask("zoom#$photo.jpg#$nodir/zoom.jpg#200#0#"));
            Assert.StartsWith("ERROR# - Fehler beim Zoomen.", Ask("zoom#$photo.jpg##200#0#"));
        }

        [Fact]
        public void GetImageAttributesAnswersSizeGpsUnknownInFastModeAndColors()
        {
            Mode("nein");
            // The fields are width, height, GPS flag and colour count, plus an empty last field
            // from the trailing '#'. In fast mode no geo data is read, so GPS is '?', and the
            // white PNG with its blue rectangle counts 2 colours.
            string[] reply = Ask("getImageAttributes#$web.png#").Split('#');
            Assert.Equal(new[] { "400", "300", "?", "2", "" }, reply);
        }

        [Fact]
        public void GetImageAttributesOfANonImageAnswersZeros()
        {
            File.WriteAllText(Dir + "note.txt", "kein Bild");
            // A text file cannot be loaded as an image, so size and colour count come back as 0
            // and GPS stays unknown.
            Assert.Equal("0#0#?#0#", Ask("getImageAttributes#$note.txt#"));
        }

        [Fact]
        public void GetImageHasGpsDataReadsTheGpsTags()
        {
            // The photo carries the GPS tags written by the fixture and answers 1; the PNG has
            // none and answers 0.
            Assert.Equal("1#", Ask("getImageHasGPSData#$photo.jpg#"));
            Assert.Equal("0#", Ask("getImageHasGPSData#$web.png#"));
        }

        [Fact]
        public void TimeshiftExifMovesTheRecordingTime()
        {
            // The shift fields of this request move the recording time one day and two hours
            // later. Working on a copy keeps the shared photo unchanged for other tests.
            Assert.Equal("OK#", Ask("timeshiftExif#$shift.jpg#0#0#1#2#0#0#", "photo.jpg", "shift.jpg"));
            Assert.Equal("2024:05:02 14:30:45", new ExifAnalyzer(Dir + "shift.jpg").DateTimeOriginal);
        }

        [Fact]
        public void GetImageAttribsAndZoomAnswersTheOldSizeAndWritesTheLongSide()
        {
            // The reply gives the size before zooming and the colour count. The longer side, 400,
            // is brought to 100, so 300 becomes 75.
            Assert.Equal("400#300#2#", Ask("getImageAttribsAndzoom#$web.png#$web_small.png#100#"));
            Assert.Equal(new Size(100, 75), SizeOf("web_small.png"));
        }

        [Fact]
        public void RotateTurnsTheImageInPlaceAndKeepsItsExifButTheOrientation()
        {
            // taken turned right ("Right Top"): turned by 90 degrees, the orientation tag goes
            File.Copy(Dir + "photo.jpg", Dir + "turn.jpg", true);
            // The '#' sets Orientation by its number, without exiftool's value conversion.
            Run("exiftool", "-q -overwrite_original -Orientation#=6 " + Dir + "turn.jpg");
            // Source and target are the same file, so the rotation overwrites it, and 400 x 300
            // turned by 90 degrees becomes 300 x 400.
            Assert.Equal("FunctionCodeRotate done.", Ask("rotate#$turn.jpg#$turn.jpg#90#"));
            Assert.Equal(new Size(300, 400), SizeOf("turn.jpg"));
            ExifAnalyzer turned = new ExifAnalyzer(Dir + "turn.jpg");
            Assert.Equal("Canon EOS 5D", turned.GetTagByNameIgnoreCase("Model"));
            Assert.Equal("", turned.GetTagByNameIgnoreCase("Orientation"));
        }

        /// <summary>
        /// Uses the DejaVu font if it is installed, otherwise the first TrueType file under
        /// /usr/share/fonts; First throws when there is none.
        /// </summary>
        private static string Font => File.Exists("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf") ? "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf"
            : Directory.GetFiles("/usr/share/fonts", "*.ttf", SearchOption.AllDirectories).First();

        [Fact]
        public void AnnotateWritesTheTextIntoTheCellOfTheGrid()
        {
            // red text, white outline, gravity 9: the bottom right cell
            Assert.Equal("OK#", Ask("annotate#$web.png#$signed.png#mivenia#" + Font + "#50#0#0#1#0#0#1#9##", "web.png", "signed.png"));
            using (Bitmap b = new Bitmap(Dir + "signed.png"))
            {
                // Checks whether any pixel in a 133 x 100 block is strongly red. Such a block is
                // one cell of a 3 x 3 grid over the 400 x 300 image, so cells start at multiples
                // of 133 across and 100 down.
                Func<int, int, bool> red = (x0, y0) => Enumerable.Range(x0, 133).Any(x => Enumerable.Range(y0, 100).Any(y =>
                {
                    Color c = b.GetPixel(x, y);
                    return c.R > 200 && c.G < 80 && c.B < 80;
                }));
                // The bottom right cell, from (266, 200), must hold the red text; a middle-left
                // block and the top right cell must not.
                Assert.True(red(266, 200));
                Assert.False(red(0, 150));
                Assert.False(red(266, 0));
            }
            // an empty text has no size to grow to: the picture is written as it was
            Assert.Equal("OK#", Ask("annotate#$web.png#$unsigned.png##" + Font + "#50#0#0#1#0#0#1#9##", "web.png", "unsigned.png"));
        }

        [Fact]
        public void AnnotateDrawsOnAPaletteImage()
        {
            // A GIF stores its pixels through a palette. The check below looks for red text in the
            // bottom right region, 134 x 100 from (266, 200).
            Image("palette.gif", ImageFormat.Gif, Color.White);
            Assert.Equal("OK#", Ask("annotate#$palette.gif#$palette_signed.gif#mivenia#" + Font + "#50#0#0#1#0#0#1#9##", "palette.gif", "palette_signed.gif"));
            using (Bitmap b = new Bitmap(Dir + "palette_signed.gif"))
                Assert.Contains(Enumerable.Range(266, 134).SelectMany(x => Enumerable.Range(200, 100).Select(y => b.GetPixel(x, y))), c => c.R > 200 && c.G < 80 && c.B < 80);
        }

        [Fact]
        public void ConvertTifWritesAJpegBesideTheName()
        {
            // With '$' alone as the target, the kernel writes the JPEG beside the source as
            // scan__.jpg.
            Assert.Equal("OK#", Ask("convertTIF#$scan.tif#$#"));
            // The format is decoded from the file's bytes, so this checks that the content is
            // JPEG, not only the file name.
            Assert.Equal(ImageFormat.Jpeg.Guid, System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(Dir + "scan__.jpg"))).RawFormat.Guid);
            Assert.Equal(new Size(400, 300), SizeOf("scan__.jpg"));
        }

        [Fact]
        public void ConvertRawResamplesWhenAScaleIsGiven()
        {
            // The scale fields ask for width 100 and height 0, so 400 x 300 becomes 100 x 75 in
            // web__.jpg.
            Assert.Equal("OK#", Ask("convertRAW#$web.png#$#100#0#1#"));
            Assert.Equal(new Size(100, 75), SizeOf("web__.jpg"));
        }

        [Fact]
        public void WriteIptcThenGetIptcDataReturnsTheWrittenFields()
        {
            // Eighteen fields in the order getIPTCData answers them. Commas inside a field pass
            // through unchanged, and the empty twelfth field must stay empty.
            const string fields = "Am Rhein#Max,Muster#Dom#Bitte nennen#Dom,Rhein#Reise#Erika,Muster#Fotografin#Rechte#Quelle#Objekt##Koeln,Bonn#NRW#Deutschland#A1#Copyright 2024#3#";
            Assert.Equal("OK#", Ask("writeIPTC#$iptc.jpg#$iptc.jpg#" + fields, "photo.jpg", "iptc.jpg"));
            Assert.Equal(fields, Ask("getIPTCData#$iptc.jpg#"));
            // the fields land in their IPTC datasets; the written list items replace the present ones by position
            ExifAnalyzer written = new ExifAnalyzer(Dir + "iptc.jpg");
            Assert.Equal("Am Rhein", written.GetTagByNameAndSectionIgnoreCase("Caption-Abstract", "IPTC"));
            Assert.Equal("Max,Muster", written.GetTagByNameAndSectionIgnoreCase("Writer-Editor", "IPTC"));
            Assert.Equal("Erika,Muster", written.GetTagByNameAndSectionIgnoreCase("By-line", "IPTC"));
            Assert.Equal("Deutschland", written.GetTagByNameAndSectionIgnoreCase("Country-PrimaryLocationName", "IPTC"));
            // The keywords field 'Dom,Rhein' comes back from ExifAnalyzer as the list 'Dom,
            // Rhein', one IPTC keyword per item.
            Assert.Equal("Dom, Rhein", written.GetTagByNameAndSectionIgnoreCase("Keywords", "IPTC"));
        }

        [Fact]
        public void GetIptcDataWithoutIptcTakesTheXmpFields()
        {
            File.Copy(Dir + "photo.jpg", Dir + "xmp.jpg", true);
            // All IPTC is removed, so the kernel must answer from the XMP description, subjects,
            // creator and city. The two subjects come back joined by a comma.
            Run("exiftool", "-q -overwrite_original -IPTC:all= \"-XMP-dc:Description=Am See\" -XMP-dc:Subject=Berg -XMP-dc:Subject=#See " +
                "-XMP-dc:Creator=Max,Muster -XMP-photoshop:City=#Bonn " + Dir + "xmp.jpg");
            Assert.Equal(string.Join("#", "Am See", "Max,Muster", "", "", "Berg,See", "", "", "", "", "", "", "", "Bonn", "", "", "", "", "") + "#",
                Ask("getIPTCData#$xmp.jpg#"));
        }

        [Fact]
        public void GetIptcDataWithoutIptcAndXmpTakesTheShellProperties()
        {
            File.Copy(Dir + "photo.jpg", Dir + "shell.jpg", true);
            // IPTC and XMP are both removed, leaving only the XP tags that the Shell32 properties
            // read. The keywords are separated by ';' and come back joined by a comma.
            Run("exiftool", "-q -overwrite_original -IPTC:all= -XMP:all= -XPTitle=Titel -XPSubject=Thema \"-XPAuthor=Erika Muster\" " +
                "\"-XPKeywords=Baum;Wald\" -XPComment=Notiz " + Dir + "shell.jpg");
            // the author becomes "first,last name", the subject serves as caption and object name
            Assert.Equal(string.Join("#", "Thema", "Erika,Muster", "Titel", "Notiz", "Baum,Wald", "", "Erika,Muster", "", "", "", "Thema", "", "", "", "", "", "", "") + "#",
                Ask("getIPTCData#$shell.jpg#"));
        }

        [Fact]
        public void GetIptcDataRefusesAReplyOverFiveThousandCharacters()
        {
            File.Copy(Dir + "photo.jpg", Dir + "many.jpg", true);
            // Each keyword is 'Schlagwort', an index of one or two digits and 45 x's, about 57
            // characters. A hundred of them come to well over 5000 characters.
            Run("exiftool", "-q -overwrite_original " + string.Join(" ", Enumerable.Range(0, 100).Select(i => "-IPTC:Keywords=Schlagwort" + i + new string('x', 45))) + " " + Dir + "many.jpg");
            Assert.StartsWith("ERROR# - Fehler beim Ermitteln der IPTC-Daten.", Ask("getIPTCData#$many.jpg#"));
        }

        [Fact]
        public void GetExifDataInFastModeReadsTheTagsItself()
        {
            Mode("nein");
            // Fast mode reports the f-number as the stored fraction 14/5, the exposure 0.004 as
            // 1/250, the date as day.month.year, and GPS as '?'.
            Assert.Equal("Canon#Canon EOS 5D#NEIN#JA##14/5#1/250#50#200##0#01.05.2024#12:30:45#?#", Ask("getEXIFData#$photo.jpg#"));
        }

        [Fact]
        public void GetExifDataInFullModeAsksExifToolAndTellsGps()
        {
            Mode("Ja");
            try
            {
                // Through exiftool the f-number comes as 2.8 and the GPS field is 1. The finally
                // block returns to fast mode so later tests find the default.
                Assert.Equal("Canon#Canon EOS 5D#NEIN#JA##2.8#1/250#50#200##0#01.05.2024#12:30:45#1#", Ask("getEXIFData#$photo.jpg#"));
            }
            finally
            {
                Mode("nein");
            }
        }

        [Fact]
        public void CharsetChoiceOfTheWindowChangesHowUmlautsAreRead()
        {
            File.Copy(Dir + "photo.jpg", Dir + "umlaut.jpg", true);
            Run("exiftool", "-q -overwrite_original -Make=Müller " + Dir + "umlaut.jpg");
            ComboBox charset = (ComboBox)Kernel.Window.Controls["comboCharset"];
            // ExifTool answers in the chosen charset, the kernel reads its default encoding
            Func<string, string> make = set => System.Text.Encoding.Default.GetString(System.Text.Encoding.GetEncoding(set).GetBytes("Müller#"));
            // Only full mode goes through exiftool, whose output encoding the combo box decides.
            // The selection is changed on the UI thread and reset to UTF8 in finally.
            Mode("Ja");
            try
            {
                Assert.StartsWith(make("utf-8"), Ask("getEXIFData#$umlaut.jpg#"));
                Kernel.Window.Invoke((MethodInvoker)delegate { charset.SelectedItem = "Latin"; });
                Assert.StartsWith(make("iso-8859-1"), Ask("getEXIFData#$umlaut.jpg#"));
            }
            finally
            {
                Kernel.Window.Invoke((MethodInvoker)delegate { charset.SelectedItem = "UTF8"; });
                Mode("nein");
            }
        }

        [Fact]
        public void ShowMetadataOpensTheRowsOfTheCurrentImage()
        {
            // The zoom makes photo.jpg the kernel's current image, whose metadata the button then
            // shows.
            Ask("zoom#$photo.jpg#$meta.jpg#200#0#");
            string shown = null;
            Kernel.Window.Invoke((MethodInvoker)delegate
            {
                // OnClick is protected, so it is called through reflection on the UI thread. The
                // dialog it opens is found among the open forms, read and closed within the same
                // Invoke.
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(Kernel.Window.Controls["btnShowMetadata"], new object[] { EventArgs.Empty });
                Form dlg = Application.OpenForms.OfType<DlgMetaData>().Single();
                shown = dlg.Text + string.Concat(((DataGridView)dlg.Controls["_grid"]).Rows.Cast<DataGridViewRow>()
                    .Select(r => "|" + r.Cells[0].Value + "#" + r.Cells[1].Value + "#" + r.Cells[2].Value));
                dlg.Close();
            });
            Assert.StartsWith("Metadaten " + Dir + "photo.jpg|", shown);
            Assert.Contains("|EXIF#Make#Canon|", shown);
        }

        [Fact]
        public void GetExifDataWithoutExifAnswersTheDefaultsAndTheFileTime()
        {
            // Without EXIF, the date and time fields fall back on the file's last write time and
            // make and model stay empty. The expected text uses the kernel's date and time
            // formats.
            DateTime t = File.GetLastWriteTime(Dir + "web.png");
            Assert.Equal("##NEIN#JA#######0#" + t.ToString("dd.MM.yyyy") + "#" + t.ToString("HH:mm:ss") + "#0#", Ask("getEXIFData#$web.png#"));
        }

        [Fact]
        public void ShutdownUnderKeepAliveGetsNoAnswerAndTheKernelServesOn()
        {
            Setting("KeepAlive", "Ja");
            try
            {
                // With KeepAlive set, the kernel does not answer shutdown, and the script, waiting
                // only 2, prints nothing. The next request still gets 'Error' for an unknown
                // command, which shows the loop is still serving; the setting is deleted in
                // finally.
                Assert.Equal("", Run("python3", Script + " --slot " + Slot + " shutdown#", "2"));
                Assert.Equal("Error", Ask("unknown#request#"));
            }
            finally
            {
                Setting("KeepAlive", null);
            }
        }
    }
}
