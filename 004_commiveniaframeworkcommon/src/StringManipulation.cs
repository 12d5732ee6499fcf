/*
 * String and date helpers. Every method here is static and runs inside a tracer from
 * LogManager.GetTracer on the class's shared Logger, which also receives warnings for rejected
 * input and an info line for each text conversion. One group checks or formats values: a
 * structural email test and a formatter that gives a short date plus hour:minute. Another group
 * rewrites text: filename sanitizing maps a fixed set of characters to underscores, and the
 * combined methods turn newlines into a literal backslash-n and then chain the umlaut and
 * special-character removers. The date parser tries German and then US culture parsing, splits the
 * text itself if both fail, and returns null when no valid date results.
 */
using System;
using System.Security.Cryptography;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.common
{
    /// <summary>
    /// Has only static members and keeps no state apart from the logger.
    /// </summary>
    public class StringManipulation
    {
        public static bool CheckEmailAddress(string address)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                if (!string.IsNullOrEmpty(address))
                {
                    if (address.Contains("@"))
                    {
                        string[] name = address.Split('@');
                        if (name[0].Length > 0 && name[1].Length > 0)
                        {
                            string domain = name[1];
                            if (domain.Contains("."))
                            {
                                string[] dom = domain.Split('.');
                                if (dom[0].Length > 1 && dom[1].Length > 1)
                                {
                                    if (dom[dom.Length - 1].Length <= 4)
                                    {
                                        return true;
                                    }
                                    Logger.Warn("Emailaddress check failed: top level domain length needs to be <=3");
                                }
                                else Logger.Warn("Emailaddress check failed: domain is wrong");
                            }
                            else Logger.Warn("Emailaddress check failed: address does not conatain '.'");
                        }
                        else Logger.Warn("Emailaddress check failed: '@' at wrong position");
                    }
                    else Logger.Warn("Emailaddress check failed: address does not contain '@'");
                }
                return false;
            }
        }

        /// <summary>
        /// Joins the current culture's short date with hour and minute as plain integers, so
        /// neither is zero-padded: hour 9 and minute 5 give '&lt;short date&gt; 9:5'.
        /// </summary>
        public static string ToFilterDateTimeString(DateTime dt)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                return dt.ToShortDateString() + " " + dt.Hour + ":" + dt.Minute;
            }
        }

        /// <summary>
        /// Shared by every method here for tracing, warnings and info lines; as a static field
        /// initializer it is set before any method can use it.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(StringManipulation));
        /// <summary>
        /// Makes a string usable as a file name by mapping each listed character to '_'. Because
        /// '.' is included, an extension is flattened as well: 'Bericht 1.pdf' becomes
        /// 'Bericht_1_pdf'. A null filename throws on the first Replace.
        /// </summary>
        public static string UmwandlungFuerDateisystem(string filename)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                string result = filename.Replace(' ', '_');
                result = result.Replace('!', '_');
                result = result.Replace(':', '_');
                result = result.Replace('\\', '_');
                result = result.Replace('/', '_');
                result = result.Replace('?', '_');
                result = result.Replace('~', '_');
                result = result.Replace('+', '_');
                result = result.Replace('>', '_');
                result = result.Replace('<', '_');
                result = result.Replace('|', '_');
                result = result.Replace('.', '_');
                result = result.Replace('-', '_');
                result = result.Replace("\"", "_");
                result = result.Replace("\r", "_");
                result = result.Replace("\n", "_");
                result = result.Replace('´', '_');
                result = result.Replace('`', '_');
                result = result.Replace('\'', '_');
                // A single pass replaces non-overlapping '__' pairs, so runs of underscores only
                // shrink: '___' becomes '__'.
                result = result.Replace("__", "_");
                Logger.InfoFormat("Filename {0} was converted to {1}", filename, result);
                return result;
            }
        }


        /*
  Umlaute (ä,ü,ö) und Sonderzeichen entfernen
 */

        public static string EntferneUmlauteUndSonderzeichenUndNewlines(string msg)
        {
            // Null input gives an empty string rather than null, and that is still logged.
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                string newString = "";
                if (msg != null)
                {
                    // Only the exact Environment.NewLine sequence becomes the two characters
                    // backslash and n; where that sequence is CR LF, a lone LF stays unchanged.
                    newString = msg.Replace(Environment.NewLine, "\\n");
                    // Umlauts are rewritten first, then ß and non-breaking spaces. Each helper
                    // logs its own info line, so one call produces three.
                    newString = EntferneUmlaute(newString);
                    newString = EntferneSonderzeichen(newString);
                }
                Logger.InfoFormat("String {0} was converted to {1}", msg, newString);
                return newString;
            }
        }

        /// <summary>
        /// Works like the combined method but leaves umlauts unchanged; only the newline sequence,
        /// non-breaking spaces and ß are rewritten.
        /// </summary>
        public static string EntferneSonderzeichenUndNewlines(string msg)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                string newString = "";
                if (msg != null)
                {
                    newString = msg.Replace(Environment.NewLine, "\\n");
                    newString = EntferneSonderzeichen(newString);
                }
                Logger.InfoFormat("String {0} was converted to {1}", msg, newString);
                return newString;
            }
        }

        /// <summary>
        /// Removes non-breaking spaces (U+00A0) and spells the six German umlaut letters with a
        /// following 'e'. ß is left to EntferneSonderzeichen, so 'Müßig' becomes 'Mueßig' here.
        /// Null becomes an empty string.
        /// </summary>
        public static string EntferneUmlaute(string msg)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                string newString = "";
                if (msg != null)
                {
                    newString = msg.Replace("\x00A0", "");
                    newString = newString.Replace("\x00A0", "");
                    newString = newString.Replace("ä", "ae");
                    newString = newString.Replace("Ä", "Ae");
                    newString = newString.Replace("ö", "oe");
                    newString = newString.Replace("Ö", "Oe");
                    newString = newString.Replace("Ü", "Ue");
                    newString = newString.Replace("ü", "ue");
                }
                Logger.InfoFormat("String {0} was converted to {1}", msg, newString);
                return newString;
            }
        }

        /// <summary>
        /// Removes non-breaking spaces and writes ß as 'ss'; null becomes an empty string.
        /// </summary>
        public static string EntferneSonderzeichen(string msg)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                string newString = "";
                if (msg != null)
                {
                    newString = msg.Replace("\x00A0", "");
                    newString = newString.Replace("\x00A0", "");
                    newString = newString.Replace("ß", "ss");
                }
                Logger.InfoFormat("String {0} was converted to {1}", msg, newString);
                return newString;
            }
        }

        /// <summary>
        /// Returns the parsed date, or null when the text is null, empty, shorter than ten
        /// characters, cannot be split into a date, or gives an out-of-range value. Only the first
        /// ten characters are read as the date. When the text has at least 19 characters,
        /// characters 11 to 18 are read as the time, so a layout like 'dd.MM.yyyy HH:mm:ss' is read
        /// with the separator at index 10 skipped.
        /// </summary>
        public static DateTime? UmwandelnZuDatum(string datumAlsStringIn)
        {
            // Starts at MinValue so that a parse giving exactly DateTime.MinValue is rejected by
            // the final range check.
            DateTime datum = DateTime.MinValue;
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                if (!string.IsNullOrEmpty(datumAlsStringIn))
                {
                    // Rejects shorter inputs before the ten-character Substring, which would
                    // otherwise throw.
                    if(datumAlsStringIn.Length<10)
                    {
                    	Logger.Warn("Das angegebene Datum ist nicht korrekt (weniger als 10 Zeigen): " + datumAlsStringIn);
                        return null;
                    }
                    string datumAlsString = datumAlsStringIn.Substring(0, 10);
                    string uhrzeitAlsString = "00:00:00";
                    bool enthaeltUhrzeit = false;
                    // For inputs of 10 to 18 characters the time stays at midnight, and the manual
                    // path leaves hour, minute and second at zero.
                    if(datumAlsStringIn.Length>=19)
                    {
                    	uhrzeitAlsString = datumAlsStringIn.Substring(11, 8);
                    	enthaeltUhrzeit = true;
                    }

                    //Zeichen mit de-De konvertieren.
                    bool parsen = false;
                    try
                    {
                        // Convert.ToDateTime throws on text it cannot read, and the empty catch
                        // turns that into the next fallback. The second constructor argument lets
                        // user overrides of the culture apply.
                        System.IFormatProvider provider = new System.Globalization.CultureInfo("de-DE", true);
                        datum = Convert.ToDateTime(datumAlsString + " " + uhrzeitAlsString, provider);
                        parsen = true;
                    }
                    catch (Exception)
                    {
                    }
                    if (!parsen)
                    {
                        Logger.Debug("Es konnte nicht mit de-DE konvertiert werden: " + datumAlsString);
                        //Alternativ in der en-US versuchen.
                        try
                        {
                            // en-US reads a slashed numeric date month first, unlike de-DE's
                            // day-first order.
                            System.IFormatProvider provider = new System.Globalization.CultureInfo("en-US", true);
                            datum = Convert.ToDateTime(datumAlsString + " " + uhrzeitAlsString, provider);
                            parsen = true;
                        }
                        catch (Exception)
                        {
                        	Logger.Debug("Es konnte nicht mit en-US konvertiert werden: " + datumAlsString);
                        }

                    }

                    //Zeichen NICHT korrekt konvertiert
                    if (!parsen)
                    {
                        // Manual path: the first separator found in the order ':', '/', '.', '-',
                        // ' ' is used for the whole date, so a date that mixes separators is split
                        // only on that one.
                        char trennzeichen;
                        if (datumAlsString.Contains(":"))
                        {
                            trennzeichen = ':';
                            Logger.Debug("Verwende : als Trennzeichen im Datum " + datumAlsString);
                        }
                        else if (datumAlsString.Contains("/"))
                        {
                            trennzeichen = '/';
                            Logger.Debug("Verwende / als Trennzeichen im Datum " + datumAlsString);
                        }
                        else if (datumAlsString.Contains("."))
                        {
                            trennzeichen = '.';
                            Logger.Debug("Verwende . als Trennzeichen im Datum " + datumAlsString);
                        }
                        else if (datumAlsString.Contains("-"))
                        {
                            trennzeichen = '-';
                            Logger.Debug("Verwende - als Trennzeichen im Datum " + datumAlsString);
                        }
                        else if (datumAlsString.Contains(" "))
                        {
                            trennzeichen = ' ';
                            Logger.Debug("Verwende ' ' als Trennzeichen im Datum " + datumAlsString);
                        }
                        else
                        {
                        	Logger.Warn("Es wurde kein passendes Trennzeichen gefunden im Datum " + datumAlsString);
                            return null;
                        }
                        //Datum splitten
                        string[] einHeitenDatum = datumAlsString.Split(trennzeichen);
                        // Exactly three pieces are required; a date such as 'yyyy-MM' or one with
                        // an extra separator returns null.
                        if(einHeitenDatum.Length !=3)
                        {
                        	Logger.Warn("Es wurden keine 3 Teile (Jahr,Monat,Tag) im Datum gefunden " + datumAlsString);
                        	return null;
                        }
                        //Uhrzeit splitten
                        int stunde=0;
            			int minute=0;
            			int sekunde=0;
                        // The time is used only when the input reached 19 characters. Its
                        // separator is chosen in the order ':', '.', '-'.
                        if(enthaeltUhrzeit)
                        {
                        	char trennzeichenUhrzeit=':';
                            bool uhrzeitSplitten=false;
                            if (uhrzeitAlsString.Contains(":"))
                            {
                                trennzeichenUhrzeit = ':';
                                Logger.Debug("Verwende : als Trennzeichen in der Uhrzeit " + uhrzeitAlsString);
                                uhrzeitSplitten=true;
                            }
                            else if (uhrzeitAlsString.Contains("."))
                            {
                            	trennzeichenUhrzeit = '.';
                                Logger.Debug("Verwende . als Trennzeichen in der Uhrzeit " + uhrzeitAlsString);
                                uhrzeitSplitten=true;
                            }
                            else if (uhrzeitAlsString.Contains("-"))
                            {
                                trennzeichenUhrzeit = '-';
                                Logger.Debug("Verwende - als Trennzeichen in der Uhrzeit " + uhrzeitAlsString);
                                uhrzeitSplitten=true;
                            }
                            else
                            {
                                // A time without a known separator does not stop the conversion,
                                // unlike a date without one; the result keeps midnight.
                                Logger.Warn("Es wurde kein passendes Trennzeichen gefunden in der Uhrzeit " + uhrzeitAlsString);
                            }
                            
                            if(uhrzeitSplitten)
                            {
                            	string[] einHeitenUhrzeit = uhrzeitAlsString.Split(trennzeichenUhrzeit);
                        	// A time that does not split into three pieces also falls back to
                        	// midnight instead of rejecting the input.
                        	if(einHeitenUhrzeit.Length !=3)
                        	{
                        		Logger.Warn("Es wurden keine 3 Teile (Stunde:Minute:Sekunde) in der Uhrzeit gefunden " + uhrzeitAlsString);
                        	}
                        	else
                        	{
                            	// Non-numeric parts make the whole conversion return null.
                            	if (!int.TryParse(einHeitenUhrzeit[0], out stunde) || !int.TryParse(einHeitenUhrzeit[1], out minute) || !int.TryParse(einHeitenUhrzeit[2], out sekunde))
                            	{
                            		Logger.Warn("Die Uhrzeit enthaelt keine Zahlen " + uhrzeitAlsString);
                            		return null;
                            	}
                            	
                            	// Each out-of-range component is reset to zero on its own, so
                            	// '25:30:00' yields 00:30:00 rather than null.
                            	if(stunde <0 || stunde >23)
                            	{
                            		Logger.Warn("Falsche Angabe der Stunde in der Uhrzeit gefunden " + uhrzeitAlsString);
                            		stunde=0;
                            	}
                            	
                            	if(minute <0 || minute >59)
                            	{
                            		Logger.Warn("Falsche Angabe der Minute in der Uhrzeit gefunden " + uhrzeitAlsString);
                            		minute=0;
                            	}
                            	
                            	if(sekunde <0 || sekunde >59)
                            	{
                            		Logger.Warn("Falsche Angabe der Sekunde in der Uhrzeit gefunden " + uhrzeitAlsString);
                            		sekunde=0;
                            	}
                            	
                        	}
                            }
                        	
                        }
                        
                        //Datum umwandeln
                        // An invalid month or day makes the DateTime constructor throw; that case
                        // returns null.
                        try
                        {
                        // A four-character first piece means year-month-day order, as in
                        // 'yyyy.MM.dd'; anything else is read as day-month-year, as in
                        // 'dd.MM.yyyy'.
                        if (einHeitenDatum[0].Length == 4)
                        {
                            int jahr = int.Parse(einHeitenDatum[0]);
                            int monat = int.Parse(einHeitenDatum[1]);
                            int tag = int.Parse(einHeitenDatum[2]);

                            datum = new DateTime(jahr, monat, tag, stunde, minute, sekunde);
                        }
                        else
                        {
                            int jahr = int.Parse(einHeitenDatum[2]);
                            int monat = int.Parse(einHeitenDatum[1]);
                            int tag = int.Parse(einHeitenDatum[0]);

                            datum = new DateTime(jahr, monat, tag, stunde, minute, sekunde);
                        }
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            Logger.Warn("Ungültiges Datum " + datumAlsString);
                            return null;
                        }

                    }


                    // A DateTime cannot exceed MaxValue, so the upper test only catches exactly
                    // MaxValue; the lower test catches MinValue.
                    if (datum <= DateTime.MinValue || datum >= DateTime.MaxValue)
                    {
                        Logger.Warn("Konnte die Zeichenfolge '" + datumAlsStringIn + "' nicht in ein Datum umwandeln.");
                        return null;
                    }

                    //Erfolgreich
                    return datum;

                }

                // Reached only for null or empty input.
                Logger.Warn("Konnte die Zeichenfolge '" + datumAlsStringIn + "' nicht in ein Datum umwandeln.");
                return null;
            }
        }

    }
}
