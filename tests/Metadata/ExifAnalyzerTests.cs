/*
 * Exercises ExifAnalyzer against real JPEG files. Each test draws an 8×8 bitmap, saves it as a
 * JPEG to its per-instance temp path, runs the exiftool command line to write the wanted tags, and
 * reads them back through the analyzer. xUnit builds a new instance for every test, so each test
 * has its own file, which Dispose deletes. The TimeShift tests set Filename to the same path again
 * after shifting and before reading DateTimeOriginal. The character-set test changes static state
 * and restores it in finally.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Threading;
using com.mivenia.metadata;
using Xunit;
using Assert = Xunit.Assert;

namespace tests.Metadata
{
    public class ExifAnalyzerTests : IDisposable
    {
        /// <summary>
        /// The Guid in the name keeps instances that run in parallel from writing the same file.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "exif-" + Guid.NewGuid().ToString("N") + ".jpg");

        /// <summary>Makes a small JPEG and writes the given tags into it with Debian's exiftool.</summary>
        private string MakeJpeg(string tags)
        {
            using (var bitmap = new Bitmap(8, 8))
            {
                bitmap.Save(_file, ImageFormat.Jpeg);
            }
            // -overwrite_original stops exiftool from leaving a backup copy next to the file, and
            // -q quiets its output. The tags string is pasted into the arguments as is, so values
            // with spaces must bring their own quotes, as the dates in the tests do.
            using (Process p = Process.Start(new ProcessStartInfo("exiftool", "-q -overwrite_original " + tags + " \"" + _file + "\"") { UseShellExecute = false }))
            {
                // The analyzer may only open the file after exiftool has finished writing it.
                p.WaitForExit();
            }
            return _file;
        }

        public void Dispose()
        {
            // File.Delete does not throw when the file is already gone.
            File.Delete(_file);
        }

        [Fact]
        public void Analyze_ReadsTagsDateAndGpsThroughEtExe()
        {
            var exif = new ExifAnalyzer(MakeJpeg("-DateTimeOriginal=\"2020:01:31 12:30:45\" -GPSLatitude=52.4513 -GPSLatitudeRef=N -GPSLongitude=13.29 -GPSLongitudeRef=E"));

            Assert.Equal("JPEG", exif.GetTagByNameAndSectionIgnoreCase("FileType", "File"));
            Assert.Equal("2020:01:31 12:30:45", exif.DateTimeOriginal);
            Assert.True(exif.HasExifData);
            Assert.True(exif.HasGpsData);
            // 52.4513 degrees split into degrees, minutes and seconds: 0.4513 × 60 = 27.078
            // minutes, and 0.078 × 60 = 4.68 seconds.
            Assert.Equal(new[] { 52.0, 27.0, 4.68 }, (double[])exif.GPSLatitude);
            // An unknown tag gives an empty string, not null.
            Assert.Equal("", exif.GetTagByNameIgnoreCase("KeinTag"));
        }

        [Fact]
        public void GpsPosition_ReadAlikeUnderAGermanCulture()
        {
            var exif = new ExifAnalyzer(MakeJpeg("-GPSLatitude=52.4513 -GPSLatitudeRef=N -GPSLongitude=13.29 -GPSLongitudeRef=E"));
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The analyzer is built under the old culture, but the getters run under de-DE, where
            // the decimal separator is a comma. They must still return the same numbers.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(new[] { 52.0, 27.0, 4.68 }, (double[])exif.GPSLatitude);
                // 0.29 × 60 = 17.4 minutes, and 0.4 × 60 = 24 seconds.
                Assert.Equal(new[] { 13.0, 17.0, 24.0 }, (double[])exif.GPSLongitude);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TimeShift_AddsTheShiftToDateTimeOriginal()
        {
            var exif = new ExifAnalyzer(MakeJpeg("-DateTimeOriginal=\"2020:01:31 12:30:45\""));

            // The third and fourth arguments shift days and hours. One day and two hours later
            // carries the date over the month end.
            exif.TimeShift(0, 0, 1, 2, 0, 0);
            exif.Filename = _file;

            Assert.Equal("2020:02:01 14:30:45", exif.DateTimeOriginal);
        }

        [Fact]
        public void TimeShift_NegativeShiftSubtracts()
        {
            var exif = new ExifAnalyzer(MakeJpeg("-DateTimeOriginal=\"2020:01:31 12:30:45\""));

            // Both parts negative: one day and two hours earlier.
            exif.TimeShift(0, 0, -1, -2, 0, 0);
            exif.Filename = _file;

            Assert.Equal("2020:01:30 10:30:45", exif.DateTimeOriginal);
        }

        [Fact]
        public void TimeShift_MixedSignsShiftEachPart()
        {
            var exif = new ExifAnalyzer(MakeJpeg("-DateTimeOriginal=\"2020:01:31 12:30:45\""));

            // Each part keeps its own sign: one day earlier, but two hours later.
            exif.TimeShift(0, 0, -1, 2, 0, 0);
            exif.Filename = _file;

            Assert.Equal("2020:01:30 14:30:45", exif.DateTimeOriginal);
        }

        [Fact]
        public void TimeShift_WithoutChangeTakesCreateDate()
        {
            var exif = new ExifAnalyzer(MakeJpeg("-DateTimeOriginal=\"2020:01:31 12:30:45\" -CreateDate=\"2019:05:06 07:08:09\""));

            // With a zero shift the result is the CreateDate value, not the unchanged
            // DateTimeOriginal.
            exif.TimeShift(0, 0, 0, 0, 0, 0);
            exif.Filename = _file;

            Assert.Equal("2019:05:06 07:08:09", exif.DateTimeOriginal);
        }

        [Fact]
        public void Filename_MissingFileKeepsFileAndTags()
        {
            var exif = new ExifAnalyzer(MakeJpeg("-DateTimeOriginal=\"2020:01:31 12:30:45\""));

            // A path that does not exist is ignored. Both the old Filename and the tags already
            // read stay.
            exif.Filename = _file + ".fehlt";

            Assert.Equal(_file, exif.Filename);
            Assert.Equal("2020:01:31 12:30:45", exif.DateTimeOriginal);
        }

        [Fact]
        public void SetCharacterSet_UnknownNameFallsBackToUtf8AndOtherSetsStillRead()
        {
            // SetCharacterSet changes static state that every analyzer shares, so finally must
            // reset it for other tests.
            ExifAnalyzer.SetCharacterSet("Latin");
            try
            {
                Assert.Equal(6, ExifAnalyzer.CurrentCharacterSetIndex);
                var exif = new ExifAnalyzer(MakeJpeg("-DateTimeOriginal=\"2020:01:31 12:30:45\""));
                Assert.Equal("2020:01:31 12:30:45", exif.DateTimeOriginal);

                ExifAnalyzer.SetCharacterSet("Klingonisch");
                // A name that is not known selects index 0.
                Assert.Equal(0, ExifAnalyzer.CurrentCharacterSetIndex);
            }
            finally
            {
                ExifAnalyzer.ResetSetCharacterSet();
            }
        }
    }
}
