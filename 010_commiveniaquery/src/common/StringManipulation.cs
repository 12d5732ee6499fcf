/*
 * Static text helpers for a loose email-format check, a date-time display string, file-name
 * sanitising, and replacing umlauts, ß, non-breaking spaces and line breaks. Each method builds
 * its result from a fixed chain of Split or Replace calls inside a tracer scope taken from
 * LogManager. Most of them log the input and the output. The two combined cleaners apply their
 * line-break step first and then call EntferneUmlaute and/or EntferneSonderzeichen, so one call
 * also logs the intermediate strings.
 */
using System;
using com.mivenia.query.common.logging;

namespace com.mivenia.query.common
{
    public class StringManipulation
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(StringManipulation));

        /// <summary>
        /// Einfache Prüfung, ob eine E-Mail-Adresse dem erwarteten Format entspricht
        /// </summary>
        /// <param name="address">Die zu prüfende Adresse</param>
        /// <returns>true, wenn die Adresse gültig erscheint</returns>
        public static bool CheckEmailAddress(string address)
        {
            // Null or empty input falls through to false without a warning. Every other rejection
            // logs exactly one warning, naming the step that failed.
            using (LogManager.GetTracer(Logger))
            {
                if (!string.IsNullOrEmpty(address))
                {
                    if (address.Contains("@"))
                    {
                        // Only the first two pieces after splitting are checked, so any text after
                        // a second '@' is ignored.
                        string[] parts = address.Split('@');
                        if (parts[0].Length > 0 && parts[1].Length > 0)
                        {
                            string domain = parts[1];
                            if (domain.Contains("."))
                            {
                                string[] subparts = domain.Split('.');
                                if (subparts[0].Length > 1 && subparts[1].Length > 1)
                                {
                                    if (subparts[subparts.Length - 1].Length <= 4)
                                    {
                                        return true;
                                    }
                                    Logger.Warn("Emailaddress check failed: top level domain length needs to be <=3");
                                }
                                else
                                {
                                    Logger.Warn("Emailaddress check failed: domain is wrong");
                                }
                            }
                            else
                            {
                                Logger.Warn("Emailaddress check failed: address does not conatain '.'");
                            }
                        }
                        else
                        {
                            Logger.Warn("Emailaddress check failed: '@' at wrong position");
                        }
                    }
                    else
                    {
                        Logger.Warn("Emailaddress check failed: address does not contain '@'");
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Konvertiert einen DateTime Wert nach dd.mm.yyyy hh:mm
        /// </summary>
        /// <param name="dt">Eingabedatum</param>
        /// <returns>Formatiertes Datum</returns>
        public static string ToFilterDateTimeString(DateTime dt)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The date part follows the current culture's short date format. Hour and minute
                // are not zero-padded, so a time of 9:05 ends in ' 9:5'.
                string s = dt.ToShortDateString() + " " + dt.Hour + ":" + dt.Minute;
                return s;
            }
        }


        /// <summary>
        /// Konvertiert einen übergebenen Dateinamen so, dass Sonderzeichen korrekt mit dem Dateisystem verarbeitet werden. Wichtig um das Finden in der Datenbank zu ermöglichen.
        /// </summary>
        /// <param name="filename">Originaler Dateiname</param>
        /// <returns>Konvertierter Dateiname</returns>
        public static string UmwandlungFuerDateisystem(string filename)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Every listed character becomes an underscore, dots and hyphens included, so an
                // extension merges into the name: 'my file.txt' gives 'my_file_txt'.
                string s = filename.Replace(' ', '_');

                s = s.Replace('!', '_');
                s = s.Replace(':', '_');
                s = s.Replace('\\', '_');
                s = s.Replace('/', '_');
                s = s.Replace('?', '_');
                s = s.Replace('~', '_');
                s = s.Replace('+', '_');

                s = s.Replace('>', '_');
                s = s.Replace('<', '_');
                s = s.Replace('|', '_');

                s = s.Replace('.', '_');
                s = s.Replace('-', '_');

                s = s.Replace("\"", "_");
                s = s.Replace("\r", "_");
                s = s.Replace("\n", "_");

                s = s.Replace('´', '_');
                s = s.Replace('`', '_');
                s = s.Replace('\'', '_');

                // This single pass shrinks each pair of underscores to one. A run of three, as
                // produced from 'a - b', still leaves two: 'a__b'.
                s = s.Replace("__", "_");

                Logger.InfoFormat("Filename {0} was converted to {1}", filename, s);

                return s;
            }
        }

        /// <summary>
        /// Entfernen von Umlauten, Newlines und Sonderzeichen aus einem String
        /// </summary>
        /// <param name="msg">Der zu bereinigende String</param>
        /// <returns>Gesäuberter String</returns>
        public static string EntferneUmlauteUndSonderzeichenUndNewlines(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Null input yields an empty string rather than null, and the log line then shows
                // the null input.
                string answer = "";

                if (msg != null)
                {
                    // Each platform line break becomes the two characters backslash and n, so the
                    // line structure stays visible in a single-line result.
                    answer = msg.Replace(Environment.NewLine, "\\n");
                    answer = EntferneUmlaute(answer);
                    answer = EntferneSonderzeichen(answer);
                }
                Logger.InfoFormat("String {0} was converted to {1}", msg, answer);
                return answer;
            }
        }

        /// <summary>
        /// Entfernen von Sonderzeichen und Newlines aus einem String
        /// </summary>
        /// <param name="msg">Der zu bereinigende String</param>
        /// <returns>Gesäuberter String</returns>
        public static string EntferneSonderzeichenUndNewlines(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                string answer = "";

                if (msg != null)
                {
                    answer = msg.Replace(Environment.NewLine, "\\n");
                    answer = EntferneSonderzeichen(answer);
                }
                Logger.InfoFormat("String {0} was converted to {1}", msg, answer);
                return answer;
            }
        }

        /// <summary>
        /// Entfernen von Umlauten aus einem String
        /// </summary>
        /// <param name="msg">Der zu bereinigende String</param>
        /// <returns>Gesäuberter String</returns>
        public static string EntferneUmlaute(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                string answer = "";

                if (msg != null)
                {
                    // Non-breaking spaces are dropped and umlauts are spelled out with two
                    // letters. ß is left to EntferneSonderzeichen, so 'Größe' becomes 'Groeße'
                    // here and 'Groesse' only after both methods have run.
                    answer = msg.Replace("\u00A0", "");
                    answer = answer.Replace("\u00A0", "");
                    answer = answer.Replace("ä", "ae");

                    answer = answer.Replace("Ä", "Ae");

                    answer = answer.Replace("ö", "oe");

                    answer = answer.Replace("Ö", "Oe");

                    answer = answer.Replace("Ü", "Ue");

                    answer = answer.Replace("ü", "ue");
                }

                Logger.InfoFormat("String {0} was converted to {1}", msg, answer);
                return answer;
            }
        }

        /// <summary>
        /// Entfernen von Sonderzeichen aus einem String
        /// </summary>
        /// <param name="msg">Der zu bereinigende String</param>
        /// <returns>Gesäuberter String</returns>
        public static string EntferneSonderzeichen(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                string answer = "";

                if (msg != null)
                {
                    answer = msg.Replace("\u00A0", "");
                    answer = answer.Replace("\u00A0", "");
                    // Apart from non-breaking spaces, only ß is handled here, spelled out as 'ss'.
                    // Every other character passes through unchanged.
                    answer = answer.Replace("ß", "ss");
                }
                Logger.InfoFormat("String {0} was converted to {1}", msg, answer);
                return answer;
            }
        }
    }
}
