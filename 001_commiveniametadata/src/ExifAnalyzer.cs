using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using com.mivenia.framework.common.logging;

namespace com.mivenia.metadata
{
    /// <summary>
    /// Analysiert eine Datei und extrahiert Exif-Tags
    /// </summary>
    public class ExifAnalyzer : List<ExifTagItem>
    {
        /// <summary>
        /// The character set index is static, so all instances share it and threads are not kept
        /// apart. A change affects every later Analyze call.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ExifAnalyzer));
        #region variables
        /// <summary>
        /// Liste der verfügbaren Unterstützten Charactersets. Die werden so von Exiftool erwartet.
        /// </summary>
        private static readonly string[] characterSets = { "UTF8", "Arabic", "Baltic", "Cyrillic", "Greek", "Hebrew", "Latin",
		"Latin2", "MacCroatian", "MacCyrillic", "MacGreek", "MacIceland", "MacRoman", "MacRomanian", "MacTurkish", "MacLatin2",
		"Thai", "Turkish", "Vietnam" };
        /// <summary>
        /// Name des externen Programms.
        /// </summary>
        private const string ToolName = "et.exe";
        /// <summary>
        /// Aktives CharacterSet
        /// </summary>
        private static int _indexCharacterSet;
        /// <summary>
        /// StdOut des Exiftools.
        /// </summary>
        private string _stdOut;
        /// <summary>
        /// StdErr des Exiftools.
        /// </summary>
        private string _stdErr;
        /// <summary>
        /// Startinformation für den Exiftool.
        /// </summary>
        private ProcessStartInfo _processStartInfo;
        /// <summary>
        /// Aktiver Prozess (der Exiftool).
        /// </summary>
        private Process _activeProcess;
        /// <summary>
        /// Name der aktiven Datei.
        /// </summary>
        private string _filename;
        #endregion
        /// <summary>
        /// Gibt die unterstützten Zeichensätze der Datei zurück
        /// </summary>
        public static string[] CharacterSets
        {
            get { return characterSets; }
        }
        /// <summary>
        /// Gibt das gesetzte Characterset-Index zurück
        /// </summary>
        public static int CurrentCharacterSetIndex
        {
            get { return _indexCharacterSet; }
        }
        #region methods
        /// <summary>
        /// Setzt ein unterstütztes Chracterset (über den Namen, wie in CharacterSets angegeben).
        /// </summary>
        /// <param name="charset">Name des CharacterSets (wie in CharacterSets angegebn).</param>
        public static void SetCharacterSet(string charset)
        {
            using(LogManager.GetTracer(Logger))
            { 
                // An unknown name falls back to index 0 (UTF8), because the index is reset before
                // the search.
                int index = 0;
                _indexCharacterSet = 0;
                foreach (string cs in characterSets)
                {
                    if (cs == charset)
                    {
                        _indexCharacterSet = index;
                        break;
                    }
                    index++;
                }
                Logger.Info("Gewählter Characterset: " + characterSets[_indexCharacterSet]);
            }
        }
        /// <summary>
        /// Setzt den Characterset wieder auf den Standard zurück
        /// </summary>
        public static void ResetSetCharacterSet()
        {
            using (LogManager.GetTracer(Logger))
            {
                _indexCharacterSet = 0;
                Logger.Info("Gewählter Characterset: " + characterSets[_indexCharacterSet]);
            }
        }
        #region constructor
        /// <summary>
		/// Konstruktor, der die Datei analysiert.
		/// </summary>
		/// <param name="fileName">Dateiname.</param>
        public ExifAnalyzer(string fileName)
        {
            using (LogManager.GetTracer(Logger))
            {
                Filename = fileName;
                // The file is analysed once by the Filename setter and then a second time here, so
                // the tool runs twice.
                Analyze(true);
            }
        }
        /// <summary>
		/// Konstruktor, der leere Members erstellt
		/// </summary>
        public ExifAnalyzer()
        {
            using (LogManager.GetTracer(Logger))
            {
                Clear();
                // Setting an empty name still runs Analyze, so the default constructor also starts
                // the tool if it is present.
                Filename = string.Empty;
            }
        }
        #endregion
        /// <summary>
		/// Liest Exif-Tags aus einer Datei.
		/// </summary>
		/// <param name="removeWhitespaceInTagNames">(default: true), entfernt Whitespaces aus Exif-Tag Namen.</param>
        private void Analyze(bool removeWhitespaceInTagNames)
        {
            using (LogManager.GetTracer(Logger))
            {
                string exiftool = EmbeddedToolPath;
                exiftool = Path.Combine(exiftool, ToolName);
                if (!File.Exists(exiftool))
                {
                    Logger.Error("Embedded tool nicht gefunden: " + exiftool);
                    // With no tool present nothing is read, and the object keeps its previous
                    // tags.
                    return;
                }
                string args = "";
                if (removeWhitespaceInTagNames)
                {
                    args += "-s ";
                }
                Logger.Info("Analysiere Datei: " + Filename);
                // -G puts the group name in the first column, -t separates the columns with tabs,
                // and -s uses the short tag names without spaces. The parser below depends on this
                // layout, so these switches and the column order must stay in step with it.
                args += "-fast -G -t -m -q ";
                // Index 0 (UTF8) adds no charset switch and runs the tool with its defaults. Any
                // other index sets the chosen set for text and also keeps Exif strings in UTF8.
                if (_indexCharacterSet > 0)
                {
                    args += "-charset " + characterSets[_indexCharacterSet] + " ";
                    // Exif immer mit UTF8
                    args += "-charset exif=" + characterSets[0] + " ";

                }
                Logger.Info("Verwende Zeichensatz: " + characterSets[_indexCharacterSet]);
                // The file name is put in double quotes so that paths with spaces stay a single
                // argument. A name that itself holds a quote would split the argument.
                args += "\"" + Filename + "\"";
                // The results hold stdout followed by stderr, so error text goes through the same
                // line parser as the tags.
                string results = ReadToolResults(exiftool, args);
                // The list is cleared only once the tool has run, so an earlier early return on a
                // missing tool keeps whatever tags were already loaded.
                Clear();
                // Each pass takes one line up to the next carriage return; a last line with no
                // carriage return is taken whole, so output that ends without a newline still
                // yields its final tag.
                while (results.Length > 0)
                {
                    int nextNL = results.IndexOf('\r');
                    if (nextNL < 0)
                    {
                        nextNL = results.Length;
                    }
                    // Lines split only on carriage returns, so output that uses bare line feeds
                    // arrives as one long line. Its first two tabs then decide a single tag, and
                    // the value takes in the rest of the text.
                    string tag = results.Substring(0, nextNL);
                    int firstTab = tag.IndexOf('\t');
                    int secondTab = tag.IndexOf('\t', firstTab + 1);
                    // Only lines with group, name and value separated by tabs become tags. A line
                    // with no tab, or with a tab at the very start, is skipped, which drops
                    // warnings and blank lines from the combined output.
                    if (firstTab > 0 && secondTab > 0)
                    {
                        string section = tag.Substring(0, firstTab);
                        firstTab++;
                        string name = tag.Substring(firstTab, secondTab - firstTab);
                        secondTab++;
                        string value = tag.Substring(secondTab, tag.Length - secondTab);
                        // The marker holds 26 characters, so Remove(firstTab, 26) cuts exactly
                        // that text out of the value and keeps whatever follows it.
                        firstTab = value.IndexOf(", use -b option to extract", StringComparison.Ordinal);
                        if (firstTab >= 0)
                        {
                            value = value.Remove(firstTab, 26);
                        }
                        ExifTagItem exifTag;
                        exifTag.Name = name;
                        exifTag.Value = value;
                        exifTag.Group = section;
                        Add(exifTag);
                    }
                    // Remove tag we have analyzed
                    if (nextNL < results.Length)
                    {
                        // This skips the carriage return and also the line feed when one follows.
                        // It reads results[nextNL + 1] without a bounds check, so it counts on a
                        // carriage return never being the last character of the output.
                        nextNL += results[nextNL + 1] == '\n' ? 2 : 1;
                    }
                     results = results.Substring(nextNL, results.Length - nextNL);
                }
               
            }
        }
        /// <summary>
        /// Hilfsfunktion, die den Pfad zum Exiftool zurückgibt.
        /// </summary>
        private static string EmbeddedToolPath
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string loc = Assembly.GetExecutingAssembly().Location;
                    string toolDir = Path.GetDirectoryName(loc);
                    Logger.Info("Embedded Tool in " + toolDir);
                    return toolDir;
                }
            }
        }

        /// <summary>
        /// Task-Funktion, die StdErr vom Exiftool empfängt und zwischenspeichert.
        /// </summary>
        private void CheckErrorsOfToolThread()
        {
            using (LogManager.GetTracer(Logger)) 
            { 
                if (_activeProcess != null)
                {
                    _stdErr = _activeProcess.StandardError.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Task-Funktion, die StdOut vom Exiftool empfängt und zwischenspeichert.
        /// </summary>
        private void CheckOutputOfToolThread()
        {            
            using(LogManager.GetTracer(Logger))
            { 
                if (_activeProcess != null)
                {
                    _stdOut = _activeProcess.StandardOutput.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Task-Funktion, die den Prozess ausführen und dessen Ziten (Stdout und Stderr) einsammelt.
        /// </summary>
        /// <param name="cmd">Pfad zum Exiftool</param>
        /// <param name="args">Argumente zum Exiftool</param>
        /// <returns></returns>
        private string ReadToolResults(string cmd, string args)
        {
            using (LogManager.GetTracer(Logger))
            { 
                // Both streams are redirected and each is drained on its own thread. Reading them
                // one after the other could block once the tool fills the buffer of the unread
                // stream.
                _processStartInfo = new ProcessStartInfo(cmd, args)
                {                    
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                // Zwei thread für Stderr/Stdout des Prozesses 
                var stderrThread = new Thread(CheckErrorsOfToolThread); 
                var stdoutThread = new Thread(CheckOutputOfToolThread);
                // The threads are created before the process starts, but they only start once
                // _activeProcess is assigned. The thread methods check for null, and this order
                // ensures they see the running process.
                _activeProcess = Process.Start(_processStartInfo);
                if (_processStartInfo.RedirectStandardError)
                {
                    stderrThread.Start();
                }
                if (_processStartInfo.RedirectStandardOutput)
                {
                    stdoutThread.Start();
                }
                // The process is waited on before the readers are joined. The joins ensure _stdOut
                // and _stdErr are complete before they are combined.
                _activeProcess.WaitForExit();
                stderrThread.Join();
                stdoutThread.Join();
                // stderr is added after stdout. If a stream's reader thread never ran, its field
                // is null or holds the text from an earlier call.
                return _stdOut + _stdErr;
            }
        }

        /// <summary>
        /// Time-Shifting für die Datei.
        /// </summary>
        /// <param name="years">Jahr-Änderung.</param>
        /// <param name="months">Monat-Änderung.</param>
        /// <param name="days">Tage-Änderung.</param>
        /// <param name="hours">Stunden-Änderung.</param>
        /// <param name="minutes">Minuten-Änderung.</param>
        /// <param name="seconds">Sekunden-Änderung.</param>
        public void TimeShift(int years, int months, int days, int hours, int minutes, int seconds)
        {
            using (LogManager.GetTracer(Logger))
            { 
                string exiftool = EmbeddedToolPath;
                exiftool = Path.Combine(exiftool, ToolName);
                if (!File.Exists(exiftool))
                {
                    Logger.Error("Embedded tool nicht gefunden: " + exiftool);
                    return;
                }

                // Positive and negative components are shifted in separate runs, because one shift
                // text holds a single sign. For example, (0,0,-1,2,0,0) runs "+=0:0:0 2:0:0" and
                // then "-=0:0:1 0:0:0".
                bool negative = years < 0 || months < 0 || days < 0 ||
                    hours < 0 || minutes < 0 || seconds < 0;
                bool positive = years > 0 || months > 0 || days > 0 ||
                    hours > 0 || minutes > 0 || seconds > 0;
                bool noChanges = years == 0 && months == 0 && days == 0 &&
                    hours == 0 && minutes == 0 && seconds == 0;
                List<string> argsList = new List<string>();
                // A shift of all zeros does not add anything. It writes DateTimeOriginal from
                // CreateDate with quotes removed, and an empty CreateDate gives
                // "-DateTimeOriginal=".
                if (noChanges)
                {
                    string createDate = (CreateDate ?? string.Empty).Replace("\"", string.Empty);
                    argsList.Add("\"-DateTimeOriginal=" + createDate + "\" \"" + Filename + "\" -overwrite_original");
                }
                else
                {
                    // The shift is built as Y:M:D h:m:s. For example, +1 day and 2 hours gives
                    // "-DateTimeOriginal+=0:0:1 2:0:0".
                    foreach (int sign in new[] { 1, -1 })
                    {
                        if (sign > 0 ? !positive : !negative)
                        {
                            continue;
                        }
                        string args = sign > 0 ? "\"-DateTimeOriginal+=" : "\"-DateTimeOriginal-=";
                        args += Math.Max(sign * years, 0) + ":" + Math.Max(sign * months, 0) + ":" + Math.Max(sign * days, 0) + " " + Math.Max(sign * hours, 0) + ":" +
                        Math.Max(sign * minutes, 0) + ":" + Math.Max(sign * seconds, 0) + "\" \"" + Filename + "\" -overwrite_original";
                        argsList.Add(args);
                    }
                }
                foreach (string args in argsList)
                {
                    // -overwrite_original makes the tool replace the file in place, and the tags held
                    // in this object are not read again afterwards.
                    string retValue = ReadToolResults(exiftool, args);
                    // Reformat output
                    retValue = retValue.Replace('\r', ' ');
                    retValue = retValue.Replace('\n', ' ');
                    retValue = retValue.Replace("  ", " ");
                    retValue = retValue.Trim();
                    if (retValue != "1 image files updated")
                    {
                        Logger.Warn("Problem beim Timeshft: " + args + " liefert: " + retValue);
                    }
                    else
                    {
                        Logger.Info("Timeshift: " + args + " liefert: " + retValue);
                    }
                }
            }
        }

        /// <summary>
        /// Gibt für einen Exiftag das Ergebnis für alle Zeichensätze aus.
        /// Testfunktion.
        /// </summary>
        /// <param name="tagName">Name des zu untersuchenden Tags.</param>
        /// <returns>Liste mit den Ergebnissen über alle unterstützen Characterset für <paramref name="tagName"/></returns>
        public IEnumerable<string> GetTagInAllFonts(string tagName)
        {
            using (LogManager.GetTracer(Logger))
            { 
                List<string> list = new List<string>();
                // This loop runs the tool once per character set and changes the shared static
                // index while it does. The index is restored at the end, but it is not restored on
                // an exception, and the tags stay as read with the last set.
                int actualSet = _indexCharacterSet;
                for (int i = 0; i < characterSets.Length; i++)
                {
                    _indexCharacterSet = i;
                    Analyze(true);
                    string value = GetTagByNameIgnoreCase(tagName);
                    string set = characterSets[i];
                    list.Add(set + "#" + tagName + "#" + value);
                }
                _indexCharacterSet = actualSet;
                return list;
            }
        }

        /// <summary>
        /// Liefert den Wert des Exiftags anhand des Exif-Namens (ohne Beachtung der Groß/Kleinschreibung).
        /// </summary>
        /// <param name="exifTagName">Name des Tags.</param>
        /// <returns>Wert des angeforderten Tags.</returns>
        public string GetTagByNameIgnoreCase(string exifTagName)
        {
            using (LogManager.GetTracer(Logger))
            { 
                if (HasMetaData)
                {
                    // The first entry is checked before the loop. When nothing matches, exifTag
                    // still holds this[0], which is why the name is compared again before anything
                    // is returned.
                    var exifTag = this[0];
                    if (exifTag.Name.Equals(exifTagName, StringComparison.OrdinalIgnoreCase) == false)
                    {
                        foreach (var et in this)
                        {
                            if (et.Name.Equals(exifTagName, StringComparison.OrdinalIgnoreCase))
                            {
                                exifTag = et;
                                break;
                            }
                        }
                    }
                    if (exifTag.Name.Equals(exifTagName, StringComparison.OrdinalIgnoreCase))
                    {
                        // The first match in list order wins, so when the same name appears in
                        // several groups, the earliest line from the tool decides.
                        return exifTag.Value.Trim();
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Liefert den Tag-Wert zurück, der zu Namen/Gruppe gehört.
        /// </summary>
        /// <param name="tagName">Name des Tags.</param>
        /// <param name="tagSection">Name der Sektion.</param>
        /// <returns>Wert des jeweiligen Tags.</returns>
        public string GetTagByNameAndSectionIgnoreCase(string tagName, string tagSection)
        {
            using (LogManager.GetTracer(Logger))
            { 
                if (HasMetaData)
                {
                    var exifTag = this[0];
                    if (exifTag.Name.Equals(tagName, StringComparison.OrdinalIgnoreCase) == false ||
                        exifTag.Group.Equals(tagSection, StringComparison.OrdinalIgnoreCase) == false)
                    {
                        foreach (var et in this)
                        {
                            if (et.Name.Equals(tagName, StringComparison.OrdinalIgnoreCase) &&
                                et.Group.Equals(tagSection, StringComparison.OrdinalIgnoreCase))
                            {
                                exifTag = et;
                                break;
                            }
                        }
                    }
                    if (exifTag.Name.Equals(tagName, StringComparison.OrdinalIgnoreCase) &&
                        exifTag.Group.Equals(tagSection, StringComparison.OrdinalIgnoreCase))
                    {
                        return exifTag.Value.Trim();
                    }
                }
                return string.Empty;
            }
        }
        #endregion
        #region accessors
        /// <summary>
        /// Gibt true zurpck, wenn zur geöffneten Datei Metadaten vorhanden sind.
        /// </summary>
        public bool HasMetaData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    return Count > 0;
                }
            }
        }

        /// <summary>
        /// Gibt true zurück, wenn Tags der Exif-Gruppe "File" vorhanden sind.
        /// </summary>
        public bool HasFileData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    // This is true if at least one tag is in the group, and it stops at the first
                    // one instead of counting them all.
                    return FileData.GetEnumerator().MoveNext();
                }
            }
        }

        /// <summary>
        /// Gibt true zurück, wenn Tags der Exif-Gruppe "Exif" vorhanden sind.
        /// </summary>
        public bool HasExifData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    return ExifData.GetEnumerator().MoveNext();
                }
            }
        }

        /// <summary>
        /// Gibt true zurück, wenn Tags der Exif-Gruppe "GPS" vorhanden sind.
        /// </summary>
        public bool HasGpsData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    // Both coordinates must parse and both references must be non-empty. A
                    // position that fails to parse makes this false.
                    return GPSLatitude != null && !string.IsNullOrEmpty(GPSLatitudeRef) &&
                           GPSLongitude != null && !string.IsNullOrEmpty(GPSLongitudeRef);
                }
            }
        }

        /// <summary>
        /// Gibt true zurück, wenn Tags der Exif-Gruppe "XMP" vorhanden sind.
        /// </summary>
        public bool HasXmpData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    return XmpData.GetEnumerator().MoveNext();
                }
            }
        }

        /// <summary>
        /// Gibt true zurück, wenn Tags der Exif-Gruppe "MakerNotes" vorhanden sind.
        /// </summary>
        public bool HasMakerNotesData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    return MakerNotesData.GetEnumerator().MoveNext();
                }
            }
        }

        /// <summary>
        /// Gibt true zurück, wenn Tags der Exif-Gruppe "Composite" vorhanden sind.
        /// </summary>
        public bool HasCompositeData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    return CompositeData.GetEnumerator().MoveNext();
                }
            }
        }

        /// <summary>
        /// Gibt eine IEnumerable-List mit Tags der Exif-Gruppe "File" vorhanden sind.
        /// </summary>
        public IEnumerable<ExifTagItem> FileData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    foreach (var metaData in this)
                    {
                        if (metaData.Group.Equals("File", StringComparison.OrdinalIgnoreCase))
                        {
                            yield return metaData;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gibt eine IEnumerable-List mit Tags der Exif-Gruppe "Exif" vorhanden sind.
        /// </summary>
        public IEnumerable<ExifTagItem> ExifData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    foreach (var metaData in this)
                    {
                        if (metaData.Group.Equals("Exif", StringComparison.OrdinalIgnoreCase))
                        {
                            yield return metaData;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gibt eine IEnumerable-List mit Tags der Exif-Gruppe "GPS" vorhanden sind.
        /// </summary>
        public IEnumerable<ExifTagItem> GpsData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    foreach (var metaData in this)
                    {
                        // Unlike the other groups, this one selects by a tag name starting with
                        // "GPS", not by the group column.
                        if (metaData.Name.StartsWith("GPS", StringComparison.OrdinalIgnoreCase))
                        {
                            yield return metaData;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gibt eine IEnumerable-List mit Tags der Exif-Gruppe "XMP" vorhanden sind.
        /// </summary>
        public IEnumerable<ExifTagItem> XmpData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    foreach (var metaData in this)
                    {
                        // The comparison ignores case, so "XMP" as printed by the tool matches
                        // "Xmp".
                        if (metaData.Group.Equals("Xmp", StringComparison.OrdinalIgnoreCase))
                        {
                            yield return metaData;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gibt eine IEnumerable-List mit Tags der Exif-Gruppe "MakerNotes" vorhanden sind.
        /// </summary>
        public IEnumerable<ExifTagItem> MakerNotesData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    foreach (var metaData in this)
                    {
                        if (metaData.Group.Equals("MakerNotes", StringComparison.OrdinalIgnoreCase))
                        {
                            yield return metaData;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gibt eine IEnumerable-List mit Tags der Exif-Gruppe "Composite" vorhanden sind.
        /// </summary>
        public IEnumerable<ExifTagItem> CompositeData
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    foreach (var metaData in this)
                    {
                        if (metaData.Group.Equals("Composite", StringComparison.OrdinalIgnoreCase))
                        {
                            yield return metaData;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gibt die aus den Tags geparste Position des GPS-Koordinaten zurück. Die Werte muessen betrachtet
        /// auf "GPSLatitudeRef" bewertet werden, ob es sich um Norden (N) oder Süden (S) handelt
        /// 
        /// Achtung: der Wert kann Null sein, wenn die GPS-Daten nicht ausgewertet werden konnten.
        /// </summary>
        public object GPSLatitude
        {
            get
            {
                using (LogManager.GetTracer(Logger)) 
                { 
                    string latitude = GetTagByNameIgnoreCase("GPSLatitude");
                    if (!string.IsNullOrEmpty(latitude))
                    {
                        try
                        {
                            //52 deg 27' 4.63" 
                            string[] parts = latitude.Split(' ');
                            double[] result = new double[3];
                            // double.Parse uses the invariant culture, so "4.63" is read as
                            // 4.63 under any culture. A parse exception is logged, and the
                            // property then returns null.
                            result[0] = double.Parse(parts[0], CultureInfo.InvariantCulture);
                            result[1] = double.Parse(parts[2].Remove(parts[2].Length-1), CultureInfo.InvariantCulture);
                            result[2] = double.Parse(parts[3].Remove(parts[3].Length-1), CultureInfo.InvariantCulture);
                            return result;
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("Fehler beim Zugriff auf GPSLatitude: " + ex.Message);
                        }
                    }
                    return null;
                }
            }
        }
        /// <summary>
        /// Gibt die North/South Referenz der GPS-Daten.
        /// </summary>
        public string GPSLatitudeRef
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    return GetTagByNameIgnoreCase("GPSLatitudeRef");
                }
            }
        }

        /// <summary>
        /// Gibt die aus den Tags geparste Position des GPS-Koordinaten zurück. Die Werte muessen betrachtet
        /// auf "GPSLongitudeRef" bewertet werden, ob es sich um Osten (E) oder Westen (W) handelt
        /// 
        /// Achtung: der Wert kann Null sein, wenn die GPS-Daten nicht ausgewertet werden konnten.
        /// </summary>
        public object GPSLongitude
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    string longitude = GetTagByNameIgnoreCase("GPSLongitude");
                    if (!string.IsNullOrEmpty(longitude))
                    {
                        try
                        {
                            //52 deg 27' 4.63" 
                            string[] parts = longitude.Split(' ');
                            double[] result = new double[3];
                            result[0] = double.Parse(parts[0], CultureInfo.InvariantCulture);
                            result[1] = double.Parse(parts[2].Remove(parts[2].Length - 1), CultureInfo.InvariantCulture);
                            result[2] = double.Parse(parts[3].Remove(parts[3].Length - 1), CultureInfo.InvariantCulture);
                            return result;
                        }
                        catch(Exception ex)
                        {
                            Logger.Error("Fehler beim Zugriff auf GPSLongitude: " + ex.Message);
                        }
                    }
                    return null;
                }
            }
        }
        /// <summary>
        /// Gibt die Ost/West-Referenz der GPS-Daten zurück.
        /// </summary>
        public string GPSLongitudeRef
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    return GetTagByNameIgnoreCase("GPSLongitudeRef");
                }
            }
        }

        /// <summary>
        /// Gibt das aus den Metadaten extrahierte Datum zurück ("DateTimeOriginal").
        /// </summary>
        public string DateTimeOriginal
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return GetTagByNameIgnoreCase("DateTimeOriginal");
                }
            }
        }

        /// <summary>
        /// Gibt das aus den Metadaten extrahierte Datum "CreateDate" zurück.
        /// </summary>
        public string CreateDate
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return GetTagByNameIgnoreCase("CreateDate");
                }
            }
        }

        /// <summary>
        /// Getter-/Setter-Property zum Zugriff auf die Datei.
        /// </summary>
        public string Filename
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                { 
                    return _filename;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                { 
                    // A non-empty name for a file that does not exist is rejected. The old name
                    // and the old tags are kept, and only an error is logged.
                    if (string.IsNullOrEmpty(value) == false && File.Exists(value) == false)
                    {
                        Logger.Error("Ungültige Datei: " + value);
                        return;
                    }
                    _filename = value;
                    Clear();
                    // Every assignment runs the tool again. An empty name is accepted and still
                    // passes "" to the tool.
                    Analyze(true);
                }
            }
        }
        #endregion
    }
}
