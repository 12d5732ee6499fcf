/*
 * Declares the command-line options for running a query from a PQL file. These cover connection
 * credentials, the choice of query, nine positional parameters and an optional results file. They
 * also cover lists of keywords, categories, locations and persons to add, plus flags for keeping
 * marks from before or after the run. The command-line parser fills the public fields from their
 * Option attributes, and GetUsage builds the help screen from the same attributes. Any option not
 * given keeps its initial value: an empty string, false, or null for PqlIndex.
 */
using System;
using CommandLine;
using CommandLine.Attributes;
using CommandLine.Text;

namespace com.mivenia.query.main
{
    public class QueryCmdLineOptions
    {
        /// <summary>
        /// User, password and PQL file are the only options marked as required. Short names are
        /// case-sensitive: P is the password while p adds persons, and Q names the file while q
        /// picks a query inside it.
        /// </summary>
        [Option("U", "User", Required = true, HelpText = "User account to connect with mivenia database")]
        public String User = String.Empty;

        [Option("P", "Password", Required = true, HelpText = "Password for connecting the given user with mivenia database")]
        public String Password = String.Empty;

        [Option("Q", "PQL File", Required = true, HelpText = "Filename of PQL File to process sql for selections")]
        public String PqlFile = String.Empty;

        /// <summary>
        /// Nullable, so an omitted option can be told apart from any given number. The help text
        /// calls it 1-based; for example, -q 2 selects the second query.
        /// </summary>
        [Option("q", "Index in PQL File", Required = false, HelpText = "If there are more then one queries in the PQL File, this 1 based index defines the query to use. If it is not provided, the first is used.")]
        public int? PqlIndex = null;

        /// <summary>
        /// Parameters 1 to 9 are plain strings, and each one stays empty when not supplied.
        /// </summary>
        [Option("1", "Parameter 1", HelpText = "Parameter 1 for usage with PQL File")]
        public String Parameter1 = String.Empty;

        [Option("2", "Parameter 2",HelpText = "Parameter 2 for usage with PQL File")]
        public String Parameter2 = String.Empty;

        [Option("3", "Parameter 3",HelpText = "Parameter 3 for usage with PQL File")]
        public String Parameter3 = String.Empty;

        [Option("4", "Parameter 4",HelpText = "Parameter 4 for usage with PQL File")]
        public String Parameter4 = String.Empty;

        [Option("5", "Parameter 5",HelpText = "Parameter 5 for usage with PQL File")]
        public String Parameter5 = String.Empty;

        [Option("6", "Parameter 6",HelpText = "Parameter 6 for usage with PQL File")]
        public String Parameter6 = String.Empty;

        [Option("7", "Parameter 7",HelpText = "Parameter 7 for usage with PQL File")]
        public String Parameter7 = String.Empty;

        [Option("8", "Parameter 8",HelpText = "Parameter 8 for usage with PQL File")]
		public String Parameter8 = String.Empty;

        [Option("9", "Parameter 9",HelpText = "Parameter 9 for usage with PQL File")]
        public String Parameter9 = String.Empty;

        [Option("r", "Results File",Required = false,HelpText = "Filename in which the results are stored")]
        public String ResultsFile = String.Empty;

        [Option("o", "overwriteResults", HelpText = "Resultsfile is created if not existing or overwriteResults is given")]
        public Boolean OverwriteResults = false;

        /// <summary>
        /// Each list arrives as a single unparsed string. Per the help texts, keywords, categories
        /// and locations are comma-separated, while persons are comma-joined pairs ended by
        /// semicolons.
        /// </summary>
        [Option("k", "Add Keyword(s)", HelpText = "Add keywords  kw1,...,kwn to marked elements")]
        public String Keywords = String.Empty;

        [Option("a", "Add Kategory(ies)", HelpText = "Add categories c1,...,cn to marked elements")]
        public String Categories = String.Empty;

        [Option("l", "Add Location(s)", HelpText = "Add locations o1,...,on to marked elements")]
        public String Locations = String.Empty;

        [Option("p", "Add Person(s)", HelpText = "Add persons v1,n1;...vn,nn; to marked elements")]
        public String Persons = String.Empty;
        
        [Option("A", "keepAfter", HelpText = "Keep all elements marked after lorneRa finishes.")]
        public Boolean KeepAfter = false;

        [Option("B", "keepBefore", HelpText = "Keep all elements marked before lorneRa starts.")]
        public Boolean KeepBefore = false;

        /// <summary>
        /// The HelpOption attribute tells the parser to call this method for help. AddOptions(this)
        /// lists every Option on this class, so newly added fields appear in the help text without
        /// further changes. The returned HelpText is converted to a string implicitly.
        /// </summary>
        [HelpOption(HelpText = "Dispaly this help screen.")]
        public string GetUsage()
        {
            var help = new HelpText(
              new HeadingInfo("lorneRa"));
            help.AdditionalNewLineAfterOption = true;
            help.Copyright = new CopyrightInfo("mivenia GbR", 2000, 2013);
            help.AddPreOptionsLine("These are Options to use mivenia Query by commandline:");
            help.AddPreOptionsLine("Usage: lorneRa -U User -P Password -Q PQLFile");
            help.AddOptions(this);
            return help;
        }
    }
}
