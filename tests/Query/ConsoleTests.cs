/*
 * Runs the console mode end to end. The arguments are parsed into QueryCmdLineOptions by
 * CommandLineParser, QueryConsole.Run executes against the per-test database, and the captured
 * Console.Out text is searched for the program's German messages. A PQL file is written once for
 * the class. Each line holds title, SQL and description separated by semicolons, with $1 and $2 as
 * parameters, and the tests choose a line by its 1-based -q index. Marks are checked afterwards
 * through Mivenia32.AnzahlMakiert.
 */
using System;
using System.IO;
using CommandLine.Parser;
using com.mivenia.query.core;
using com.mivenia.query.main;
using Microsoft.Win32;
using Xunit;
using Assert = Xunit.Assert;

namespace tests.Query
{
    /// <summary>lorneRa's console mode: the options as Program parses them, then QueryConsole.Run on the sample database.</summary>
    public class ConsoleTests : Picdb.PicdbTest
    {
        /// <summary>
        /// Internal so that WindowTests can drop the same file onto its window.
        /// </summary>
        internal static readonly string Pql = Path.Combine(Path.GetTempPath(), "lorneRa-" + Guid.NewGuid() + ".pql");

        static ConsoleTests()
        {
            File.WriteAllLines(Pql, new[]
            {
                "Schlagwort;select BildID from SCHLAGWORT where BildID = SCHLAGWORT.bild and SCHLAGWORT.name = '$1<Schlagwort>';~Bilder mit $1",
                "Person am Ort;select BildID from PERSON, ORT where BildID = PERSON.bild and BildID = ORT.bild and PERSON.nachname = '$1' and ORT.name = '$2';~",
                "Je Kategorie;select name, count(*) from KATEGORIE group by name order by name;Bilder je Kategorie",
                "Ohne Where;select BildID from SCHLAGWORT;~",
            });
        }

        private static string Console(params string[] args)
        {
            var options = new QueryCmdLineOptions();
            // TextWriter.Null swallows any usage text. The assertion fails the test at once if the
            // arguments do not parse.
            Assert.True(new CommandLineParser(new CommandLineParserSettings(TextWriter.Null)).ParseArguments(args, options));
            var output = new StringWriter();
            TextWriter before = System.Console.Out;
            // Console.Out is process-wide, so it is redirected only for the run and restored in
            // finally.
            System.Console.SetOut(output);
            try { new QueryConsole(options).Run(); }
            finally { System.Console.SetOut(before); }
            return output.ToString();
        }

        private static string[] Args(params string[] more)
        {
            // Login and PQL file always come first. Index 5 holds the file path, which
            // PqlLineWithoutSemicolon replaces.
            var args = new[] { "-U", "admin", "-P", "admin", "-Q", Pql };
            // 6 is the length of the fixed part, and the extra options are copied in after it.
            Array.Resize(ref args, 6 + more.Length);
            more.CopyTo(args, 6);
            return args;
        }

        [Fact]
        public void Query_MarksThePicturesOfTheParameter_AndClearsTheMarksAfterwards()
        {
            // Without -q the first statement runs, with -1 filling $1.
            Assert.Contains("Es wurden 2 Bilder  markiert.", Console(Args("-1", "Dackel")));
            // Neither -B nor -A is given, so no marks are left after the run, not even the
            // sample's own.
            Assert.Equal(0, Mivenia32.AnzahlMakiert);
        }

        [Fact]
        public void KeepBeforeAndAfter_AddsToTheMarksOfTheUser()
        {
            // -q 2 takes both parameters. -B keeps the marks from before the run, and -A keeps the
            // query's marks after it.
            Console(Args("-q", "2", "-1", "Weber", "-2", "Rom", "-B", "-A"));
            Assert.Equal(3, Mivenia32.AnzahlMakiert); // sample marks 1, 3 and the query's 3, 4
        }

        [Fact]
        public void Annotation_LabelsTheMarkedPictures()
        {
            Registry.CurrentUser.CreateSubKey(@"Software\VB and VBA Program Settings\PictureDB\picdb").Dispose();
            Assert.Contains("Es wurden 2 Bilder  erfolgreich beschriftet.",
                Console(Args("-1", "Dackel", "-k", "Haustier", "-a", "Reisen", "-l", "Rom", "-p", "Waldi,Dackel")));
            Assert.Contains("Es wurden 2 Bilder  markiert.", Console(Args("-1", "Haustier")));
            Assert.Contains("Es wurden 2 Bilder  markiert.", Console(Args("-q", "2", "-1", "Dackel", "-2", "Rom")));
        }

        [Fact]
        public void Annotation_WithAPersonNotVornameNachname_LabelsNothing()
        {
            // A person without the comma and second name is refused before anything is labelled.
            string output = Console(Args("-1", "Dackel", "-p", "Waldi"));
            Assert.Contains("entspricht nicht dem geforderten Format", output);
            Assert.DoesNotContain("beschriftet", output);
        }

        [Fact]
        public void Report_WritesItsRowsToTheResultsFile_OverwritingOnlyWithO()
        {
            string results = Path.GetTempFileName();
            // Only the unique name is kept. The file is deleted so that the first run creates it.
            File.Delete(results);
            Assert.Contains("Es wurden 3 Sätze gefunden.", Console(Args("-q", "3", "-r", results)));
            // One row per category as name;count, sorted by name.
            Assert.Equal(new[] { "Familie;2", "Fernreisen;1", "Reisen;1" }, File.ReadAllText(results).Trim().Split(new[] { Environment.NewLine }, StringSplitOptions.None));

            File.WriteAllText(results, "alt");
            // Without -o an existing results file is left untouched.
            Assert.Contains("overwriteResults wurde nicht angebeben", Console(Args("-q", "3", "-r", results)));
            Assert.Equal("alt", File.ReadAllText(results));
            Console(Args("-q", "3", "-r", results, "-o"));
            // With -o the file is rewritten. The trim allows for a byte-order mark at the start.
            Assert.StartsWith("Familie;2", File.ReadAllText(results).TrimStart('\uFEFF'));
            File.Delete(results);
        }

        [Fact]
        public void TooFewParameters_RunNoQuery()
        {
            string output = Console(Args("-q", "2", "-1", "Weber", "-A"));
            // Statement 2 needs two parameters and only -1 is given, so nothing runs and -A has
            // nothing to keep.
            Assert.Contains("zu wenig Parameter (1) für die PQL-Datei angebenen. Erforderlich sind 2", output);
            Assert.Contains("Problem mit den Parametern.", output);
            Assert.Equal(2, Mivenia32.AnzahlMakiert); // the sample marks stay
        }

        /// <summary>
        /// -q 9 is beyond the four statements read, and -q 4 is refused because it has no WHERE.
        /// </summary>
        [Theory]
        [InlineData("-P", "falsch", "Kennung und/oder Passwort falsch")]
        [InlineData("-q", "9", "Angegebener Index im PQL File zu groß. Es wurden  4 Queries gelesen.")]
        [InlineData("-q", "4", "Es wurde keine WHERE Bedingung angegeben!")]
        public void ErrorsAreReported(string option, string value, string message)
        {
            Assert.Contains(message, Console(Args(option, value)));
        }

        [Fact]
        public void PqlLineWithoutSemicolon_IsReported()
        {
            string pql = Path.GetTempFileName();
            // A line without any semicolon cannot be split into title and SQL.
            File.WriteAllText(pql, "Nur ein Titel");
            string[] args = Args();
            args[5] = pql;
            Assert.Contains("Zeile 1 im PQL File enthält keine gültige Query", Console(args));
            File.Delete(pql);
        }

        [Fact]
        public void MissingOptions_PrintTheUsage()
        {
            var usage = new StringWriter();
            // Without -Q the parse fails, and the usage text goes to the writer handed to the
            // settings.
            Assert.False(new CommandLineParser(new CommandLineParserSettings(usage)).ParseArguments(new[] { "-U", "admin", "-P", "admin" }, new QueryCmdLineOptions()));
            Assert.Contains("Usage: lorneRa -U User -P Password -Q PQLFile", usage.ToString());
            Assert.Contains("-Q, --PQL File", usage.ToString());
        }
    }
}
