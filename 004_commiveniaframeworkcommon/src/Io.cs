using System;
using System.IO;
using System.Reflection;

using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.common
{
    /// <summary>
    /// File-system helpers; every call is wrapped in a tracer, so it shows up indented in the debug
    /// log.
    /// </summary>
    public class Io
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Io));

        #region static-Felder / -Eigenschaften

        /// <summary>
        /// ermittelt den vollstaendigen Pfad zum Verzeichnis der ausfuehrenden Assembly
        /// </summary>
        public static string ApplicationPath
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    // This is the folder of the assembly holding this class, not of the process's
                    // entry executable.
                    return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                }
            }
        }

        #endregion

        /// <summary>
        /// ermittelt den Namen der nächsten freien Datei eines bestimmten Familie von Namen:
        /// Erzeuge einen eindeutigen Dateinamen ausgehend vom Namen fuer die uebergebene Stelle
        /// </summary>
        public static string UniqueFilename(string path, string name, string extension)
        {
            string uniqueFileName;

            using (LogManager.GetTracer(Logger))
            {
                // Zuallerst der Versuch so wie es uebergeben wurde:
                uniqueFileName = path + "\\" + StringManipulation.UmwandlungFuerDateisystem(name) + extension;

                // Indexed names start at 1, so the first clash gives "name_1_.ext" when extension
                // is ".ext".
                int index = 1;
                // Falls es bereits besteht, dann muss ich einen Index hinzufuegen
                // dann versuchen ich es so lange, bis er nicht besteht
                while (File.Exists(uniqueFileName))
                {
                    // The index goes between underscores and in front of the extension, so the
                    // extension still ends the name.
                    uniqueFileName = path + "\\" + StringManipulation.UmwandlungFuerDateisystem(name) + "_" + index + "_" + extension;

                    index++;				// wenn das auch schon existiert, naechsten
                }

                // The file is not created, so another writer could take the same name before the
                // caller uses it.
                Logger.Info("Created unique file : '" + uniqueFileName + "'");
                return uniqueFileName;
            }
        }
    }
}
