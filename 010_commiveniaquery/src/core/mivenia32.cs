/*
 * Wraps the native picture database library picdb.dll in static C# methods that query, mark and
 * annotate pictures and edit the keyword, place and category trees. The static constructor first
 * finds the library file and loads it, so every imported call binds to that module. Each tree edit
 * picks a native function by DbFunktion through a small selector method, runs it, then commits on
 * a zero return and rolls back otherwise. Committed moves set flags that ReorganisationAlleBaume
 * reads later. Query results arrive as strings that are split on '~' and '#' into
 * BegriffMitVorkommen lists or TreeView nodes, with person names swapped when the library reports
 * sort-by-surname.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;

using Microsoft.Win32;

// ReSharper disable InconsistentNaming
namespace com.mivenia.query.core
{
    /// <summary>
    /// The class holds no instance state. Its mutable state is the three static reorganisation
    /// flags, plus whatever the native library keeps between calls: the current marks, the quiet
    /// mode and the list-length switch. Callers must treat those as shared across the whole
    /// process, because every wrapper reaches the same loaded module.
    /// </summary>
    public class Mivenia32
    {
        #region dll-Wrapper

        /// <summary>
        /// The int-returning imports give a status code, and every wrapper in this class reads 0 as
        /// success and any other value as failure. SetLastError lets a caller read the Win32 error
        /// right after a call through Marshal.GetLastWin32Error. No CharSet is given on the picdb
        /// imports, so plain string parameters are marshalled as ANSI, the DllImport default.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        public static extern int WebSetTmpFile( string fileName );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        public static extern int WebDeleteTmpFile();

        /// <summary>
        /// ConnectToDb passes both strings straight through and hands back this status code
        /// unchanged. The 0-as-success reading used elsewhere in the class applies to it as well.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        public static extern int WebConnectToDB( string user,
                                                    string password );
        
        /// <summary>
        /// CharSet.Auto on a kernel32 import selects the wide-character LoadLibraryExW on current
        /// Windows, so the full path is passed as Unicode. The returned module handle is not kept
        /// by the static constructor that calls it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( "kernel32", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto )]
        private static extern IntPtr LoadLibraryEx( string fileName, IntPtr dummy, int flags );
        
        /// <summary>
        /// The four CurrentUserMay properties pass a fixed right name and treat a return of 0 as
        /// granted. Any other value, whatever it means to the library, counts as not granted.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int hasCurrentUserRight( string recht );

        /// <summary>
        /// Each tree-editing wrapper calls exactly one of commitChanges and rollbackChanges right
        /// after its native edit, choosing by the edit's return code. The reorganisation methods
        /// follow the same pattern once per tree.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        public static extern int commitChanges();

        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        public static extern int rollbackChanges();

        /// <summary>
        /// delKategorie, delSchlagwort and delOrt each remove one node, given as a string, from
        /// their tree. DeleteFunktion chooses among them by DbFunktion.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int delKategorie( string kategorie ); 

        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int delSchlagwort( string wort );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int delOrt( string ort );


        /// <summary>
        /// RenameKeyword, RenameKategorie and RenameOrt take the old and the new node name.
        /// RenameFunktion selects one of them, and KnotenUmbenennen commits or rolls back on its
        /// result.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int RenameKeyword( string alt,
                                                    string neu );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int RenameKategorie( string alt,
                                                    string neu );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int RenameOrt( string alt,
                                                string neu );


        /// <summary>
        /// Verschiebt einen Wort-Unterbegriff in einen anderen Oberbegriff 
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int changeWort( string unterbrgriff,
                                                string oberbegriff );

        /// <summary>
        /// Verschiebt einen Ort-Unterbegriff in einen anderen Oberbegriff 
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int changeOrt( string unterbrgriff,
                                                string oberbegriff );

        /// <summary>
        /// Verschiebt einen Kategorie-Unterbegriff in einen anderen Oberbegriff 
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int changeKategorie( string unterbrgriff,
                                                    string oberbegriff );


        /// <summary>
        /// These parameterless imports reorganise one tree each. Both ReorganisationTree and
        /// ReorganisationAlleBaume reach them through ReorgFunktion.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int DBReorgOrte();

        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int DBReorgWorte();

        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int DBReorgKategorien();


        /// <summary>
        /// Where EntryPoint is given, the C# method name differs from the exported name. Renaming
        /// the C# method changes nothing on the native side, but the EntryPoint string must match
        /// the export exactly or the first call fails with EntryPointNotFoundException.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, EntryPoint = "annotatemarkedpics", SetLastError = true )]
        private static extern int MarkierteBeschriften();

        /// <summary>
        /// setQuiet and getQuiet form a pair. MarkierteBilderBeschriften reads the current mode
        /// through the ref int, sets 1 for the duration of the annotation and writes the saved
        /// value back afterwards.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, EntryPoint = "setQuiet", SetLastError = true )]
        private static extern int SetzeRueckfrageModus( int n );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, EntryPoint = "getQuiet", SetLastError = true )]
        private static extern int GibRueckfrageModus( ref int n );


        /// <summary>
        /// The four getFavoritenList imports fill the ref string with '~'-separated entries that
        /// are themselves split on '#'. GetTopBegriffe picks one by BegriffsTyp and parses the
        /// reply. The date strings and the anzahl limit are passed through untouched.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int getFavoritenListOrte( ref string ergebnis,
                                                        string datumVon,
                                                        string datumBis,
                                                        int anzahl );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int getFavoritenListWorte( ref string ergebnis,
                                                            string datumVon,
                                                            string datumBis,
                                                            int anzahl );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int getFavoritenListPersons( ref string ergebnis,
                                                            string datumVon,
                                                            string datumBis,
                                                            int anzahl );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int getFavoritenListKategorien( ref string ergebnis,
                                                                string datumVon,
                                                                string datumBis,
                                                                int anzahl );

        /// <summary>
        /// The four Multi_Datum imports share one signature: an output string, four filter strings
        /// and a date range. GetZugehoerigeBegriffe chooses one by BegriffsTyp and always puts the
        /// persons filter through VertauschePersonen first.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int getZugehoerigePersonenMulti_Datum( ref string ergebnis,
                                                                        string personen,
                                                                        string worte,
                                                                        string orte,
                                                                        string kategorien,
                                                                        string vonDatum,
                                                                        string bisDatum );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int getZugehoerigeOrteMulti_Datum( ref string ergebnis,
                                                                    string personen,
                                                                    string worte,
                                                                    string orte,
                                                                    string kategorien,
                                                                    string vonDatum,
                                                                    string bisDatum );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int getZugehoerigeWorteMulti_Datum( ref string ergebnis,
                                                                    string personen,
                                                                    string worte,
                                                                    string orte,
                                                                    string kategorien,
                                                                    string vonDatum,
                                                                    string bisDatum );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int getZugehoerigeKategorienMulti_Datum( ref string ergebnis,
                                                                        string personen,
                                                                        string worte,
                                                                        string orte,
                                                                        string kategorien,
                                                                        string vonDatum,
                                                                        string bisDatum );

        /// <summary>
        /// ref long passes a pointer to a 64-bit integer, because C# long is always 64 bits. Both
        /// marking-count properties start the value at 0 before the call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int getCountMarked( ref long nCount );

        /// <summary>
        /// lorneRa runs a query string and writes the hit count into nCount. Query wraps it and
        /// maps the status to a bool.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int lorneRa( string szAnfrage,
                                                ref long nCount );

        /// <summary>
        /// lorneRaArbitrary takes an extra result file name. ArbitraryQuery passes that name
        /// through unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int lorneRaArbitrary( string szAnfrage,
                                                        string fileNameResult,
                                                        ref long resultCount );
        
        /// <summary>
        /// clearMarks removes the current marks in the library. MarkierungenEntfernen maps its
        /// status to a bool.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, SetLastError = true )]
        private static extern int clearMarks();

        /// <summary>
        /// The leading underscore keeps this import apart from the NachNachnamenSortieren property,
        /// which calls it and turns any non-zero value into true.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, EntryPoint = "NachNachnamenSortieren", SetLastError = true )]
        private static extern int _NachNachnamenSortieren();


        /// <summary>
        /// Passing 1 switches the library's list-length limit off and 0 switches it on.
        /// MaxListCountIgnorer sets and resets it around one list call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, EntryPoint = "ignoreMaxListLen", SetLastError = true )]
        private static extern void IgnoreMaxListLen(int ignore);

        /// <summary>
        /// Platzhalterfunktionen für die interne Logik
        /// </summary>
        public enum DbFunktion
        {
            Schlagworte,
            Orte,
            Kategorien,
            /// <summary>
            /// Personen has a case only in ListFunktion. The rename, move, delete and
            /// reorganisation selectors log it as unexpected.
            /// </summary>
            Personen
        };

        /// <summary>
        /// The delegate signatures match the private imports. The selector methods can therefore
        /// return a native import as a delegate value, and callers invoke it without knowing which
        /// tree it touches.
        /// </summary>
        public delegate int DeletefunktionsDelegate( string node );

        /// <summary>
        /// Signatur der Listfunktionen
        /// </summary>
        public delegate int ListfunktionsDelegate( ref string values,
                                                    string prefix );

        /// <summary>
        /// MovefunktionsDelegate matches changeWort, changeOrt and changeKategorie: the child term
        /// first, then the new parent.
        /// </summary>
        public delegate int MovefunktionsDelegate( string unterbrgriff,
                                                    string oberbegriff );

        public delegate int RenamefunktionsDelegate( string alt,
                                                        string neu );

        public delegate int ReorgfunktionsDelegate();

        /// <summary>
        /// With LPStr on the ref string, the managed value goes in as a null-terminated ANSI string
        /// and the native result is read back as ANSI. The Expand methods pass a node's text as
        /// prefix to get that node's children.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, EntryPoint = "getKategoriebaum", SetLastError = true )]
        private static extern int GetKategoriebaum( [System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.LPStr )] ref string values,
                                                    string prefix );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, EntryPoint = "getOrtbaum", SetLastError = true )]
        private static extern int GetOrtbaum( [System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.LPStr )] ref string values,
                                                string prefix );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, EntryPoint = "getWortbaum", SetLastError = true )]
        private static extern int GetWortbaum( [System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.LPStr )] ref string values,
                                                string prefix );

        /// <summary>
        /// The list imports return top-level entries separated by '~'. FillTree and FillPersonTree
        /// always pass an empty prefix.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, EntryPoint = "getPersonList", SetLastError = true )]
        private static extern int GetPersonList( [System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.LPStr )] ref string values,
                                                    string prefix );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, EntryPoint = "getTopWortList", SetLastError = true )]
        private static extern int GetWortList( [System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.LPStr )] ref string values,
                                                string prefix );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, EntryPoint = "getTopOrtList", SetLastError = true )]
        private static extern int GetOrtList( [System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.LPStr )] ref string values,
                                                string prefix );

        [System.Runtime.InteropServices.DllImport( MiveniaDll, EntryPoint = "getKategorienList", SetLastError = true )]
        private static extern int GetKategorienList( [System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.LPStr )] ref string values,
                                                        string prefix );

        /// <summary>
        /// GetAnzahlBilderZuBegriff supplies typ as 1 for Schlagwort, 2 for Kategorie, 3 for Ort
        /// and 4 for Person, and the library writes the picture count into count.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, EntryPoint = "getCountPicForBegriff", SetLastError = true )]
        private static extern int GetCountPicForBegriff( int typ,
                                                            string begriff,
                                                            string vonDatum,
                                                            string bisDatum,
                                                            ref int count );

        /// <summary>
        /// The command string comes from MarkiereBilderZuStandardKriterien and always begins with
        /// "dynamicselect ".
        /// </summary>
        [System.Runtime.InteropServices.DllImport( MiveniaDll, EntryPoint = "DynamicMark", SetLastError = true )]
        private static extern int MarkBilderZuKriterien( string szCommand );

        #endregion dll-Wrapper

        /// <summary>
        /// MiveniaDll serves both as the import name and as the file name that GetMiveniaPath
        /// appends to each candidate directory, so the two always name the same file.
        /// </summary>
        const string MiveniaDll = "picdb.dll";
        /// <summary>
        /// ProgrammName appears only in the error message that GetMiveniaPath throws.
        /// </summary>
        const string ProgrammName = "lorneRa.exe";
        /// <summary>
        /// This key lies under HKEY_CURRENT_USER and holds the AI_ values that GetRegistryElement
        /// and SetRegistryElement read and write.
        /// </summary>
        const string MiveniaRegistryKey = "Software\\VB and VBA Program Settings\\PictureDB\\picdb";

        /// <summary>
        /// Resolves the full path of picdb.dll and throws if none of the places it searches has the
        /// file. The order is: the directory of this assembly; the 'pixafepath' app setting; the
        /// parent of the assembly directory, tried when that setting is absent or points
        /// nowhere; and finally the ProgrammVerzeichnis value under HKLM\SOFTWARE\mivenia. The
        /// first place where the file exists wins.
        /// </summary>
        public static string GetMiveniaPath()
        {
            using ( LogManager.GetTracer( Logger) )
            {
                string s;

                // pfadMiveniaPa receives the final answer. It starts empty, so when neither the
                // candidate search nor the registry fills it, the closing existence check fails
                // and the method throws.
                string pfadMiveniaPa = "";

                string pfadMiveniaPaKonfiguriert = "";

                try
                {
                    // Location is the full path of the assembly file, so GetParent turns it into
                    // the assembly's directory.
                    string s_AssemblyDir = Assembly.GetExecutingAssembly()
                                                  .Location;

                    // Despite its name, the variable first holds the assembly directory. It
                    // becomes a full file path only if the library sits there.
                    pfadMiveniaPaKonfiguriert = Directory.GetParent( s_AssemblyDir )
                                                        .ToString();

                    if ( File.Exists( pfadMiveniaPaKonfiguriert + "\\" + MiveniaDll ) )
                    {
                        // This is the first and preferred hit: the library lies beside this
                        // assembly. The configuration and registry are then not consulted.
                        pfadMiveniaPaKonfiguriert += "\\" + MiveniaDll;
                    }
                    else
                    {
                        // An absent setting gives null, so the parent-directory fallback below is
                        // tried next. An empty setting reaches the index check with Length - 1 = -1,
                        // and the exception that follows is caught and logged further down.
                        pfadMiveniaPaKonfiguriert = ConfigurationManager.AppSettings["pixafepath"];
                        if ( pfadMiveniaPaKonfiguriert != null )
                        {
                            // Konfigurierter Pfad ist vorhanden
                            if ( pfadMiveniaPaKonfiguriert[pfadMiveniaPaKonfiguriert.Length - 1] != '/' &&
                                 pfadMiveniaPaKonfiguriert[pfadMiveniaPaKonfiguriert.Length - 1] != '\\' )
                                pfadMiveniaPaKonfiguriert += '/';

                            // Worked example: a setting of "C:/pa" gets '/' appended and then
                            // becomes "C:\\pa\\", with two backslashes for each slash, before the
                            // file name is added. File.Exists accepts the repeated separators.
                            pfadMiveniaPaKonfiguriert = pfadMiveniaPaKonfiguriert.Replace( "/",
                                                                                         "\\\\" );

                            pfadMiveniaPaKonfiguriert += MiveniaDll;
                        }

                        // File.Exists returns false for null, so an absent setting also takes this
                        // branch. It does so directly, without any configured path being built.
                        if ( !File.Exists( pfadMiveniaPaKonfiguriert ) )
                        {
                            // No configured path held the file, so the value is
                            // replaced by the parent of the assembly directory. This covers
                            // installs where this program sits in a subdirectory of the
                            // library's directory.
                            pfadMiveniaPaKonfiguriert = Directory.GetParent( s_AssemblyDir )
                                                                .ToString();
                            //Falls Query im PA-Unterverzeichnis liegt: Eine Verzeichnisebene höher
                            pfadMiveniaPaKonfiguriert = Directory.GetParent( pfadMiveniaPaKonfiguriert )
                                                                .ToString();
                            pfadMiveniaPaKonfiguriert += "\\" + MiveniaDll;
                        }
                    }
                }
                catch ( Exception e )
                {
                    // After a caught exception, the candidate keeps whatever value it held when
                    // the throw happened. For an empty setting that is "", which fails the check
                    // below and sends the search on to the registry.
                    Logger.Error( "Fehler: " + e.Message );
                }


                // The registry is consulted only when the assembly-relative and configured
                // candidates both fail to name an existing file.
                if ( File.Exists( pfadMiveniaPaKonfiguriert ) )
                {
                    pfadMiveniaPa = pfadMiveniaPaKonfiguriert;
                }
                else
                {
                    // Finde es über die Registry...
                    RegistryKey regkeyRegKeyMachine;
                    // The key is opened read-only, since it is only read here. If the value is
                    // missing, the null string is appended to and gives just "\picdb.dll", which
                    // fails the final existence check.
                    regkeyRegKeyMachine = Registry.LocalMachine.OpenSubKey( @"SOFTWARE\mivenia",
                                                                            false );

                    if ( regkeyRegKeyMachine != null )
                    {
                        // GetValue returns null when Programmverzeichnis is missing, and string
                        // concatenation treats that null as empty.
                        pfadMiveniaPa = ( string )regkeyRegKeyMachine.GetValue( @"Programmverzeichnis" );
                        pfadMiveniaPa += "\\" + MiveniaDll;
                        regkeyRegKeyMachine.Close();
                    }
                }


                // A plain Exception is thrown here. It carries a message listing the four search
                // places for the user to fix the install.
                if ( !File.Exists( pfadMiveniaPa ) )
                {
                    throw new Exception( "Die erforderliche Programmdatei picdb.dll konnte nicht geladen werden. " +
                                         Environment.NewLine +
                                         Environment.NewLine +
                                         "Diese Datei muss entweder " +
                                         "selben Verzeichnis wie " + ProgrammName + " liegen " + Environment.NewLine +
                                         "a) oder es muss den Eintrag 'pixafepath' in der " +
                                         "Konfigurationsdatei " + ProgrammName + ".config" + " geben, der den Pfad der Datei enthält" + Environment.NewLine +
                                         "b) oder es muss die Datei ein Verzeichnis höber liegen, " + Environment.NewLine +
                                         "c) oder es muss der Eintrag in der Registry HK_LOCAL_MACHINE 'SOFTWARE\\mivenia " +
                                         "Programmverzeichnis definiert sein!" );
                }
                else
                {
                    s = pfadMiveniaPa;
                }
                return s;
            }
        }

        /// <summary>
        /// Reads ServiceProxyURL from HKLM\SOFTWARE\mivenia. The result is empty when the key
        /// cannot be opened or an error occurs, and null when the key exists but the value does
        /// not. This method never throws, because errors are logged instead.
        /// </summary>
        public static string GetMiveniaServiceProxy()
        {
            using ( LogManager.GetTracer( Logger ) )
            {
                // serviceProxy starts empty, so an unopenable key or a caught error returns ""
                // rather than null.
                string serviceProxy = "";

                try
                {
                    // We need to find the service Proxy...

                    RegistryKey regkeyRegKeyMachine;
                    regkeyRegKeyMachine = Registry.LocalMachine.OpenSubKey( @"SOFTWARE\mivenia",
                                                                            false );

                    if ( regkeyRegKeyMachine != null )
                    {
                        serviceProxy = ( string )regkeyRegKeyMachine.GetValue( @"ServiceProxyURL" );
                        regkeyRegKeyMachine.Close();
                        // The value is logged even when it is null. Concatenation then yields the
                        // message with nothing after the colon.
                        Logger.Info( "Verwende folgenden Service-Proxy: " + serviceProxy );
                    }
                }
                catch( Exception ex ) {
                    Logger.Error( "Problem beim Ermitteln des Service-Proxies: " + ex.Message );
                }

                return serviceProxy;
            }
        }

        /// <summary>
        /// Loading the library here from the resolved full path comes before any imported call can
        /// run. The later imports name the file only, so they then bind to this module, which is
        /// already loaded under that name. If the path cannot be resolved, GetMiveniaPath throws,
        /// and the type initialiser fails for every member of this class.
        /// </summary>
        static Mivenia32()
        {
            string dllPath = GetMiveniaPath();

            LoadLibraryEx( dllPath,
                           IntPtr.Zero,
                           8 );
        }

        /// <summary>
        /// Each read asks the library again, since this class does not cache the result. A loop
        /// over these properties therefore makes one native call per read.
        /// </summary>
        public static bool CurrentUserMayReorgDB
        {
            get
            {
                return( hasCurrentUserRight( "CLASSIC-ADM-DBReorg" ) == 0 );
            }
        }

        public static bool CurrentUserMayChangeKategoriebaum
        {
            get
            {
                return( hasCurrentUserRight( "CLASSIC-USR-Kategoriebaum" ) == 0 );
            }
        }

        public static bool CurrentUserMayChangeOrtbaum
        {
            get
            {
                return( hasCurrentUserRight( "CLASSIC-USR-Ortbaum" ) == 0 );
            }
        }

        public static bool CurrentUserMayChangeSchlagwortbaum
        {
            get
            {
                return( hasCurrentUserRight( "CLASSIC-USR-Schlagwortbaum" ) == 0 );
            }
        }

        #region Bäume verwalten

        /// <summary>
        /// Returns the rename import for the given tree. For a value without a case, the error is
        /// logged and the delegate assigned before the switch is returned, so the caller still
        /// receives a callable delegate.
        /// </summary>
        private static RenamefunktionsDelegate RenameFunktion( DbFunktion modus )
        {
            using ( LogManager.GetTracer(Logger ) )
            {
                RenamefunktionsDelegate fkt = new RenamefunktionsDelegate(RenameKeyword);

                switch ( modus )
                {
                    case DbFunktion.Schlagworte:
                        fkt = RenameKeyword;
                        break;
                    case DbFunktion.Orte:
                        fkt = RenameOrt;
                        break;
                    case DbFunktion.Kategorien:
                        fkt = RenameKategorie;
                        break;
                    default:
                        Logger.Error( "Unerwartete Funktion: " + modus );
                        break;
                }

                return fkt;
            }
        }

        /// <summary>
        /// Worked example: with func Orte, alt "X" and neu "Y", RenameOrt("X", "Y") runs. A return
        /// of 0 commits and gives true, and any other value rolls back and gives false. There is no
        /// try block, so a failed native binding propagates to the caller.
        /// </summary>
        public static bool KnotenUmbenennen( DbFunktion func,
                                                string alt,
                                                string neu )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                RenamefunktionsDelegate fkt = RenameFunktion( func );


                int nRet = fkt( alt,
                                   neu );

                if ( nRet == 0 )
                {
                    commitChanges();

                    return true;
                }
                else
                {
                    rollbackChanges();

                    return false;
                }
            }
        }

        /// <summary>
        /// Mirrors RenameFunktion for moves. The three trees map to changeWort, changeOrt and
        /// changeKategorie, and any other value keeps the starting delegate after logging.
        /// </summary>
        private static MovefunktionsDelegate MoveFunktion( DbFunktion modus )
        {
            using ( LogManager.GetTracer(Logger ) )
            {
                var fkt = new MovefunktionsDelegate(changeWort);

                switch ( modus )
                {
                    case DbFunktion.Schlagworte:
                        fkt = changeWort;
                        break;
                    case DbFunktion.Orte:
                        fkt = changeOrt;
                        break;
                    case DbFunktion.Kategorien:
                        fkt = changeKategorie;
                        break;
                    default:
                        Logger.Error( "Unerwartete Funktion: " + modus );
                        break;
                }

                return fkt;
            }
        }

        /// <summary>
        /// Unlike rename and delete, a successful move also marks its tree for reorganisation. The
        /// commit comes first, and the flag is set only on the success path, so a rolled-back move
        /// leaves every flag as it was.
        /// </summary>
        public static bool KnotenVerschieben( DbFunktion func,
                                                 string unterbrgriff,
                                                 string oberbegriff )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                MovefunktionsDelegate fkt = MoveFunktion( func );

                int nRet = fkt( unterbrgriff,
                                  oberbegriff );

                if ( nRet == 0 )
                {
                    commitChanges();

                    // The switch has no Personen case, so a move for that value sets no flag even
                    // when it succeeds.
                    switch ( func )
                    {
                        case DbFunktion.Orte:
                            _reorgOrteNeeded = true;
                            break;
                        case DbFunktion.Schlagworte:
                            _reorgSchlagworteNeeded = true;
                            break;
                        case DbFunktion.Kategorien:
                            _reorgKategorienNeeded = true;
                            break;
                    }
                    return true;
                }
                else
                {
                    rollbackChanges();

                    return false;
                }
            }
        }

        /// <summary>
        /// Mirrors the other selectors for deletions. Its starting delegate is delKategorie, so a
        /// value without a case yields that import after the error is logged.
        /// </summary>
        private static DeletefunktionsDelegate DeleteFunktion( DbFunktion modus )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                var fkt = new DeletefunktionsDelegate(delKategorie);

                switch ( modus )
                {
                    case DbFunktion.Schlagworte:
                        fkt = delSchlagwort;
                        break;
                    case DbFunktion.Orte:
                        fkt = delOrt;
                        break;
                    case DbFunktion.Kategorien:
                        fkt = delKategorie;
                        break;
                    default:
                        Logger.Error( "Unerwartete Funktion: " + modus );
                        break;
                }

                return fkt;
            }
        }

        /// <summary>
        /// Deletion commits or rolls back like the other edits but sets no reorganisation flag, so
        /// NeedsReorganisation is not affected by it.
        /// </summary>
        public static bool KnotenLoeschen( DbFunktion func,
                                              string node )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                DeletefunktionsDelegate fkt = DeleteFunktion( func );

                int nRet = fkt( node );

                if ( nRet == 0 )
                {
                    commitChanges();

                    return true;
                }
                else
                {
                    rollbackChanges();

                    return false;
                }
            }
        }
       
        /// <summary>
        /// Runs one tree's reorganisation right away and commits or rolls back on its status. It
        /// neither reads nor changes the reorganisation flags.
        /// </summary>
        public static bool ReorganisationTree( DbFunktion func )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                ReorgfunktionsDelegate fkt = ReorgFunktion( func );

                int nRet = fkt();

                if ( nRet == 0 )
                {
                    commitChanges();

                    return true;
                }
                else
                {
                    rollbackChanges();

                    return false;
                }
            }
        }

        /// <summary>
        /// Maps DbFunktion to the parameterless reorganisation import for that tree. The words tree
        /// is the fallback held before the switch.
        /// </summary>
        private static ReorgfunktionsDelegate ReorgFunktion( DbFunktion modus )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                var fkt = new ReorgfunktionsDelegate(DBReorgWorte);

                switch ( modus )
                {
                    case DbFunktion.Schlagworte:
                        fkt = DBReorgWorte;
                        break;
                    case DbFunktion.Orte:
                        fkt = DBReorgOrte;
                        break;
                    case DbFunktion.Kategorien:
                        fkt = DBReorgKategorien;
                        break;
                    default:
                        Logger.Error( "Unerwartete Funktion: " + modus );
                        break;
                }

                return fkt;
            }
        }

        /// <summary>
        /// The three flags start false, and only KnotenVerschieben sets them, after a committed
        /// move on the matching tree.
        /// </summary>
        private static bool _reorgSchlagworteNeeded = false;
        private static bool _reorgOrteNeeded = false;
        private static bool _reorgKategorienNeeded = false;


        /// <summary>
        /// Returns true when at least one tree has had a committed move since the type was
        /// initialised.
        /// </summary>
        public static bool NeedsReorganisation()
        {
            using ( LogManager.GetTracer( Logger) )
            {
                return _reorgKategorienNeeded || _reorgOrteNeeded || _reorgSchlagworteNeeded;
            }
        }

        /// <summary>
        /// Runs the flagged reorganisations in a fixed order, categories, then places, then words,
        /// and commits each one separately. Example: with all three flags set and the places run
        /// returning 2, the categories run stays committed, places is rolled back, words never
        /// runs, and the result is false.
        /// </summary>
        public static bool ReorganisationAlleBaume()
        {
            using ( LogManager.GetTracer( Logger) )
            {
                if ( _reorgKategorienNeeded )
                {
                    ReorgfunktionsDelegate fkt = ReorgFunktion( DbFunktion.Kategorien );

                    int nRet = fkt();

                    if ( nRet == 0 )
                    {
                        commitChanges();
                    }
                    else
                    {
                        rollbackChanges();

                        return false;
                    }
                }

                if ( _reorgOrteNeeded )
                {
                    ReorgfunktionsDelegate fkt = ReorgFunktion( DbFunktion.Orte );

                    int nRet = fkt();

                    if ( nRet == 0 )
                    {
                        commitChanges();
                    }
                    else
                    {
                        rollbackChanges();

                        return false;
                    }
                }

                if ( _reorgSchlagworteNeeded )
                {
                    ReorgfunktionsDelegate fkt = ReorgFunktion( DbFunktion.Schlagworte );

                    int nRet = fkt();

                    if ( nRet == 0 )
                    {
                        commitChanges();
                    }
                    else
                    {
                        rollbackChanges();

                        return false;
                    }
                }
                return true;
            }
        }

        #endregion

        /// <summary>
        /// Gives the mark count as a string. If the native call throws, the warning is logged and
        /// the finally block still formats nCount, which is then 0.
        /// </summary>
        public static string AnzahlMakierung
        {
            get
            {
                using ( LogManager.GetTracer( Logger) )
                {
                    long nCount = 0;
                    string anzahl;

                    try
                    {
                        getCountMarked( ref nCount );
                    }
                    catch ( Exception e )
                    {
                        Logger.Warn( "Fehler bei AnzahlMarkierung: " + e.Message );
                    }
                    finally
                    {
                        // The invariant culture keeps the text the same on every machine; for
                        // example, 1234 always becomes "1234".
                        anzahl = nCount.ToString( CultureInfo.InvariantCulture );
                    }

                    return anzahl;
                }
            }
        }

        /// <summary>
        /// Same native count as AnzahlMakierung but returned as a number. A caught exception leaves
        /// it at 0.
        /// </summary>
        public static long AnzahlMakiert
        {
            get
            {
                using ( LogManager.GetTracer( Logger) )
                {
                    long nCount = 0;

                    try
                    {
                        getCountMarked( ref nCount );
                    }
                    catch ( Exception e )
                    {
                        Logger.Warn( "Fehler bei AnzahlMakiert: " + e.Message );
                    }

                    return nCount;
                }
            }
        }

        /// <summary>
        /// Returns true only for a native 0. On an exception the count is reset to 0. On a non-zero
        /// return it holds whatever the native call wrote.
        /// </summary>
        public static bool Query( string anfrage,
                                     ref long nCountFound )
        {
            using ( LogManager.GetTracer( Logger ) )
            {
                bool bRet = false;

                int nRet;

                try
                {
                    nRet = lorneRa( anfrage,
                                        ref nCountFound );

                    bRet = ( nRet == 0 );
                }

                catch ( Exception x )
                {
                    Logger.Warn( "Fehler bei Query: " + x.Message );
                    nCountFound = 0;
                }

                return bRet;
            }
        }

        /// <summary>
        /// Works like Query with a result file name added. On an exception, however, nCountFound
        /// keeps the value it had before, because it is not reset here.
        /// </summary>
        public static bool ArbitraryQuery( string anfrage,
                                              string fileName,
                                              ref long nCountFound )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                bool bRet = false;

                int nRet;

                try
                {
                    nRet = lorneRaArbitrary( anfrage,
                                                 fileName,
                                                 ref nCountFound );

                    bRet = ( nRet == 0 );
                }

                catch ( Exception e )
                {
                    Logger.Warn( "Fehler bei ArbitraryQuery: " + e.Message );
                }

                return bRet;
            }
        }

        /// <summary>
        /// Returns true only when clearMarks reports 0. An exception is logged as a warning and
        /// gives false.
        /// </summary>
        public static bool MarkierungenEntfernen()
        {
            using ( LogManager.GetTracer( Logger) )
            {
                bool bRet = false;

                int nRet;

                try
                {
                    nRet = clearMarks();

                    bRet = ( nRet == 0 );
                }
                catch ( Exception e )
                {
                    Logger.Warn( "Fehler bei MarkierungenEntfernen: " + e.Message );
                }

                return bRet;
            }
        }

        public static void SetTmpFileName( string name )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                WebSetTmpFile( name );
            }
        }

        public static void DeleteTmpFile()
        {
            using ( LogManager.GetTracer( Logger) )
            {
                WebDeleteTmpFile();
            }
        }

        /// <summary>
        /// Returns the native status code unchanged, so the caller decides what a non-zero value
        /// means.
        /// </summary>
        public static int ConnectToDb( string user,
                                          string pass )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                return WebConnectToDB( user, pass );
            }
        }

        /// <summary>
        /// Liefert die Anzahl der Bilder, die dem entsprechenden Schlagwort oder
        /// dem Ort oder der Kategorie oder der Person entpsrechen und deren Upload-Datum
        /// innerhalb des Zeitraums liegt.
        /// </summary>
        /// <param name="typ">Schlagwort oder Ort oder Kategorie oder Person</param>
        /// <param name="begriff">Name des Schlagworts oder des Ortes oder der Kategorie oder der Person</param>
        /// <param name="datumVon">kleinestes Upload-Datum, das einbezogen wird</param>
        /// <param name="datumBis">grösstes Datum</param>
        /// <returns>Anzahl der gef. Bilder. Im Fehlerfall wird versucht, das Problem an Mivenia zu loggen</returns>
        /// <remarks>Wenn Datum = "" oder null, wird einfach kein Datumsvergleich verwendet</remarks>
        public static int GetAnzahlBilderZuBegriff( BegriffsTyp typ,
                                                        string begriff,
                                                        string datumVon,
                                                        string datumBis )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                // iTyp starts at 1, so a BegriffsTyp without a case is logged and then queried
                // with the Schlagwort code.
                int iTyp = 1;
                string szSearch = begriff;

                switch ( typ )
                {
                    case BegriffsTyp.Schlagwort:
                        iTyp = 1;
                        break;

                    case BegriffsTyp.Ort:
                        iTyp = 3;
                        break;

                    case BegriffsTyp.Kategorie:
                        iTyp = 2;
                        break;

                    case BegriffsTyp.Person:

                        iTyp = 4;

                        // Only persons are rewritten. When the library sorts by surname, "A,B"
                        // becomes "B,A" before the count is requested.
                        szSearch = VertauschePerson( begriff );

                        break;

                    default:
                        Logger.Error( "Fehler in GetAnzahlBilderZuBegriff (unbekannter Typ): " + typ );
                        break;
                }

                // anzahl stays 0 if the native call throws. On a non-zero return, the warning is
                // logged but whatever the call wrote is still returned.
                int anzahl = 0;

                try
                {
                    int nRet = GetCountPicForBegriff( iTyp,
                                                       szSearch,
                                                       datumVon,
                                                       datumBis,
                                                       ref anzahl );

                    if ( nRet != 0 )
                    {
                        Logger.Warn( "Fehler in GetAnzahlBilderZuBegriff, Returnwert: " + nRet );
                    }
                }
                catch ( Exception e )
                {
                    Logger.Error( "Fehler in GetAnzahlBilderZuBegriff: " + e.Message );
                }

                return anzahl;
            }
        }

        /// <summary>
        /// Example: with sort-by-surname on, "A,B" becomes "B,A". A name without a comma, or any
        /// name while the setting is off, comes back unchanged. Each call reads the setting from
        /// the library again.
        /// </summary>
        private static string VertauschePerson(string person)
        {
            var result = person;

            if (NachNachnamenSortieren && person.Contains(","))
            {
                var personArray = person.Split(',');

                result = personArray[1] + "," + personArray[0];
            }

            return result;
        }

        /// <summary>
        /// Example: with sort-by-surname on, "A,B;C,D" becomes "B,A;D,C", rebuilt in the original
        /// order with ';' between entries. A single entry without ';' is handed to VertauschePerson
        /// instead.
        /// </summary>
        private static string VertauschePersonen(string personen)
        {
            var result = personen;

            if (NachNachnamenSortieren)
            {
                result = "";

                if (personen.Contains(";"))
                {
                    var personArray = personen.Split(';');

                    foreach (var person in personArray)
                    {
                        var personTeile = person.Split(',');

                        if (String.IsNullOrEmpty(result))
                        {
                            result = personTeile[1] + "," + personTeile[0];
                        }
                        else
                        {
                            result = result + ";" + personTeile[1] + "," + personTeile[0];
                        }
                    }
                }
                else
                {
                    result = VertauschePerson(personen);
                }
            }

            return result;
        }

        /// <summary>
        /// Liefert die Top-Schlagworte, die Orte, die Kategorien oder die Personen, deren Upload-Datum
        /// innerhalb einer bestimmt Zeit liegt.
        /// </summary>
        /// <param name="typ">Schlagwort oder Ort oder Kategorie oder Person</param>
        /// <param name="anzahl">gewünschte Anzahl von Schlagworten oder Orten oder Kategorien oder Personen</param>
        /// <param name="datumVon">kleinestes Upload-Datum, das einbezogen wird</param>
        /// <param name="datumBis">grösstes Datum</param>
        /// <returns>IEnumerable&lt;BegriffMitVorkommen&gt;, die den Top-Schlagworten. Im Fehlerfall wird
        /// versucht, das Problem an Mivenia zu loggen</returns>
        /// <remarks>Wenn Datum = "" oder null, wird einfach kein Datumsvergleich verwendet, 
        /// wenn Anzahl &lt;= 0, werden entsprechend viele Begriffe geliefert, wie es existieren</remarks>
        public static IEnumerable<BegriffMitVorkommen> GetTopBegriffe( BegriffsTyp typ,
                                                                         int anzahl,
                                                                         string datumVon,
                                                                         string datumBis )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                var begriffe = new List<BegriffMitVorkommen>();

                try
                {
                    string result = string.Empty;
                    int nRet;

                    switch ( typ )
                    {
                        case BegriffsTyp.Schlagwort:
                            nRet = getFavoritenListWorte( ref result,
                                                          datumVon,
                                                          datumBis,
                                                          anzahl );
                            break;
                        case BegriffsTyp.Ort:
                            nRet = getFavoritenListOrte( ref result,
                                                         datumVon,
                                                         datumBis,
                                                         anzahl );
                            break;
                        case BegriffsTyp.Kategorie:
                            nRet = getFavoritenListKategorien( ref result,
                                                               datumVon,
                                                               datumBis,
                                                               anzahl );
                            break;
                        case BegriffsTyp.Person:
                            nRet = getFavoritenListPersons( ref result,
                                                            datumVon,
                                                            datumBis,
                                                            anzahl );
                            break;

                        default:
                            Logger.Error( "Fehler in GetTopBegriffe (unbekannter Typ): " + typ );
                            // Setting nRet to 1 makes the parse step below skip, so an unknown
                            // type returns an empty result.
                            nRet = 1;
                            break;
                    }

                    if ( nRet == 0 )
                    {
                        // Worked example: a reply "x#Rom#12~" splits into "x#Rom#12" and a
                        // trailing "". Only the first entry yields a term, Rom with count "12".
                        string[] arrRet = result.Split( '~' );

                        foreach ( string szValueCount in arrRet )
                        {
                            string[] splitted = szValueCount.Split( '#' );

                            // Entries with other part counts are skipped. The empty piece after a
                            // final '~' splits into one part, so it is dropped here.
                            switch ( splitted.Length )
                            {
                                case 3:
                                    begriffe.Add(new BegriffMitVorkommen(splitted[1], splitted[2]));
                                    break;

                                case 4:

                                    // A four-part entry carries a name in two pieces. For
                                    // "x#A#B#7", the term is "B,A" with sort-by-surname on and
                                    // "A,B" with it off. The setting is read from the library for
                                    // each such entry.
                                    begriffe.Add(NachNachnamenSortieren
                                                     ? new BegriffMitVorkommen(splitted[2] + "," + splitted[1], splitted[3]) 
                                                     : new BegriffMitVorkommen(splitted[1] + "," + splitted[2], splitted[3]));

                                    break;
                            }
                        }
                    }
                }
                catch ( Exception e )
                {
                    Logger.Error( "Fehler in GetTopBegriffe: " + e.Message );
                }

                // The result is a fresh array. After a caught exception it holds the entries
                // parsed before the failure.
                return begriffe.ToArray();
            }
        }

        /// <summary>
        /// Liefert die Top-Schlagworte, die Orte, die Kategorien oder die Personen, deren Upload-Datum
        /// innerhalb einer bestimmt Zeit liegt.
        /// </summary>
        /// <param name="typ">Schlagwort oder Ort oder Kategorie oder Person</param>
        /// <param name="anzahl">gewünschte Anzahl von Schlagworten oder Orten oder Kategorien oder Personen</param>
        /// <param name="datumVon">kleinestes Upload-Datum, das einbezogen wird</param>
        /// <returns>IEnumerable&lt;BegriffMitVorkommen&gt;, die den Top-Schlagworten. Im Fehlerfall wird
        /// versucht, das Problem an Mivenia zu loggen</returns>
        /// <remarks>Wenn Datum = "" oder null, wird einfach kein Datumsvergleich verwendet oder
        /// wenn Anzahl &lt;= 0, werden entsprechend viele Begriffe geliefert, wie es existieren</remarks>
        public static IEnumerable<BegriffMitVorkommen> GetTopBegriffe( BegriffsTyp typ,
                                                                         int anzahl,
                                                                         string datumVon )
        {
            // The shorter overloads pass null for the dates they omit. By the remarks, null leaves
            // the date comparison out.
            return GetTopBegriffe( typ,
                                   anzahl,
                                   datumVon,
                                   null );
        }

        /// <summary>
        /// Liefert die Top-Schlagworte, die Orte, die Kategorien oder die Personen, deren Upload-Datum
        /// innerhalb einer bestimmt Zeit liegt.
        /// </summary>
        /// <param name="typ">Schlagwort oder Ort oder Kategorie oder Person</param>
        /// <param name="anzahl">gewünschte Anzahl von Schlagworten oder Orten oder Kategorien oder Personen</param>
        /// <returns>IEnumerable&lt;BegriffMitVorkommen&gt;, die den Top-Schlagworten. Im Fehlerfall wird
        /// versucht, das Problem an Mivenia zu loggen</returns>
        /// <remarks>Wenn Datum = "" oder null, wird einfach kein Datumsvergleich verwendet oder
        /// wenn Anzahl &lt;= 0, werden entsprechend viele Begriffe geliefert, wie es existieren</remarks>
        public static IEnumerable<BegriffMitVorkommen> GetTopBegriffe( BegriffsTyp typ,
                                                                         int anzahl )
        {
            return GetTopBegriffe( typ,
                                   anzahl,
                                   null,
                                   null );
        }

        /// <summary>
        /// Liefert die Top-Schlagworte, die Orte, die Kategorien oder die Personen, deren Upload-Datum
        /// innerhalb einer bestimmt Zeit liegt.
        /// </summary>
        /// <param name="typ">Schlagwort oder Ort oder Kategorie oder Person</param>
        /// <returns>IEnumerable&lt;BegriffMitVorkommen&gt;, die den Top-Schlagworten. Im Fehlerfall wird
        /// versucht, das Problem an Mivenia zu loggen</returns>
        /// <remarks>Wenn Datum = "" oder null, wird einfach kein Datumsvergleich verwendet oder
        /// wenn Anzahl &lt;= 0, werden entsprechend viele Begriffe geliefert, wie es existieren</remarks>
        public static IEnumerable<BegriffMitVorkommen> GetTopBegriffe( BegriffsTyp typ )
        {
            // Without an explicit count, the limit passed to the library is 1000.
            return GetTopBegriffe( typ,
                                   1000,
                                   null,
                                   null );
        }

        #region Methoden für die OCLC-Findungsfunktion

        /// <summary>
        /// Builds the option string for the DynamicMark call from the non-empty filters, in the
        /// fixed order persons, words, places, categories. Persons first go through
        /// VertauschePersonen. Errors are logged, and no status is returned.
        /// </summary>
        public static void MarkiereBilderZuStandardKriterien( string datumVon,
                                                                 string datumBis,
                                                                 string personen,
                                                                 string worte,
                                                                 string orte,
                                                                 string kategorien )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                try
                {
                    var command = "";

                    if ( !string.IsNullOrEmpty( personen ) )
                    {
                        command += " -p " + VertauschePersonen(personen);
                    }

                    if ( !string.IsNullOrEmpty( worte ) )
                    {
                        command += " -s " + worte;
                    }

                    if ( !string.IsNullOrEmpty( orte ) )
                    {
                        command += " -o " + orte;
                    }

                    if ( !string.IsNullOrEmpty( kategorien ) )
                    {
                        command += " -k " + kategorien;
                    }

                    if ( !string.IsNullOrEmpty( datumVon ) )
                    {
                        if ( !string.IsNullOrEmpty( datumBis ) )
                        {
                            // A date option is added only when both dates are given and equal. For
                            // example, "D" and "D" add " -d D", while two different dates add
                            // nothing.
                            if ( datumVon.Equals( datumBis ) )
                            {
                                command += " -d " + datumVon;
                            }
                        }
                    }

                    // Each option begins with a space, so the final string contains a double
                    // space. For example, with only words "w" it is "dynamicselect  -s w", and
                    // with no filters it is just "dynamicselect ".
                    MarkBilderZuKriterien( "dynamicselect " + command );
                }
                catch ( Exception e )
                {
                    Logger.Error( "Fehler in MarkiereBilderZuStandardKriterien: " + e.Message );
                }
            }
        }

        /// <summary>
        /// Liefert alle Begriffe, zu denen in den Bildern angegebene Personen oder Orte
        /// oder Kategorien oder Schlagworte vorkommen, von denen das Upload-Datum aller Bilder
        /// in einem vorgegebenen Zeitraum liegt.
        /// </summary>
        /// <param name="typ">Schlagwort oder Ort oder Kategorie oder Person</param>
        /// <param name="datumVon">Beginn des Zeitraums</param>
        /// <param name="datumBis">Ende des Zeitraums</param>
        /// <param name="mindestAnzahl">nur zugehoerige Begriffe, die in mindestens so vielen Bildern wie angegeben auftauchen, werden
        /// zurueckgegeben</param>
        /// <param name="personen">Personen, die in den Bildern vorkommen müssen</param>
        /// <param name="worte">Schlagworte, die in den Bildern vorkommen müssen</param>
        /// <param name="orte">Orte, die in den Bildern vorkommen müssen</param>
        /// <param name="kategorien">Kategorien, die in den Bildern vorkommen müssen</param>
        /// <returns>IEnumerable&lt;BegriffMitVorkommen&gt;, die den Top-Schlagworten. Im Fehlerfall wird
        /// versucht, das Problem an Mivenia zu loggen</returns>
        public static IEnumerable<BegriffMitVorkommen> GetZugehoerigeBegriffe( BegriffsTyp typ,
                                                                                  string datumVon,
                                                                                  string datumBis,
                                                                                  int mindestAnzahl,
                                                                                  string personen,
                                                                                  string worte,
                                                                                  string orte,
                                                                                  string kategorien )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                var begriffe = new List<BegriffMitVorkommen>();

                try
                {
                    string erg = string.Empty;
                    int nRet;

                    switch ( typ )
                    {
                        case BegriffsTyp.Person:

                            // All four branches pass the persons filter through
                            // VertauschePersonen, whichever type of term is requested.
                            nRet = getZugehoerigePersonenMulti_Datum( ref erg,
                                                                      VertauschePersonen(personen),
                                                                      worte,
                                                                      orte,
                                                                      kategorien,
                                                                      datumVon,
                                                                      datumBis );
                            break;

                        case BegriffsTyp.Ort:

                            nRet = getZugehoerigeOrteMulti_Datum( ref erg,
                                                                      VertauschePersonen(personen),
                                                                      worte,
                                                                      orte,
                                                                      kategorien,
                                                                      datumVon,
                                                                      datumBis );
                            break;

                        case BegriffsTyp.Kategorie:
                            nRet = getZugehoerigeKategorienMulti_Datum( ref erg,
                                                                            VertauschePersonen(personen),
                                                                            worte,
                                                                            orte,
                                                                            kategorien,
                                                                            datumVon,
                                                                            datumBis );
                            break;

                        case BegriffsTyp.Schlagwort:
                            nRet = getZugehoerigeWorteMulti_Datum( ref erg,
                                                                       VertauschePersonen(personen),
                                                                       worte,
                                                                       orte,
                                                                       kategorien,
                                                                       datumVon,
                                                                       datumBis );
                            break;

                        default:
                            Logger.Error( "Fehler in GetZugehoerigeBegriffe (unbekannter Typ): " + typ );
                            nRet = 1;
                            break;
                    }

                    // Parsing happens only when the call succeeded and the reply contains at least
                    // one '~'.
                    if ( ( nRet == 0 ) &&
                         ( !string.IsNullOrEmpty( erg ) ) &&
                         ( erg.Contains( "~" ) ) ) //Wenn genau ein zugehoeriger Begriff, muss explizit geprueft werden
                    {
                        string[] arrRet = erg.Split( '~' );

                        int nCnt;

                        string[] splitted;

                        foreach ( string szVal in arrRet )
                        {
                            splitted = szVal.Split( '#' );

                            // Worked example: the reply "Rom#5~Paris#2" with mindestAnzahl 3
                            // yields only Rom with count 5. A count that Int32.Parse rejects
                            // throws, and the outer catch logs it and keeps the terms added so
                            // far.
                            nCnt = Int32.Parse( splitted[1] );

                            if ( nCnt >= mindestAnzahl )
                            {
                                begriffe.Add(new BegriffMitVorkommen(splitted[0], nCnt));
                            }
                        }
                    }
                }
                catch ( Exception e )
                {
                    Logger.Error( "Fehler in GetZugehoerigeBegriffe: " + e.Message );
                }

                return begriffe.ToArray();
            }
        }


        /// <summary>
        /// Liefert alle Begriffe, zu denen in den Bildern angegebene Personen oder Orte
        /// oder Kategorien oder Schlagworte vorkommen, von denen das Upload-Datum aller Bilder
        /// in einem vorgegebenen Zeitraum liegt.
        /// </summary>
        /// <param name="typ">Schlagwort oder Ort oder Kategorie oder Person</param>
        /// <param name="datumVon">Beginn des Zeitraums</param>
        /// <param name="datumBis">Ende des Zeitraums</param>
        /// <param name="mindestAnzahl">nur zugehoerige Begriffe, die in mindestens so vielen Bildern wie angegeben auftauchen, werden
        /// zurückgegeben</param>
        /// <param name="personen">Personen, die in den Bildern vorkommen müssen</param>
        /// <param name="worte">Schlagworte, die in den Bildern vorkommen müssen</param>
        /// <param name="orte">Orte, die in den Bildern vorkommen müssen</param>
        /// <returns>IEnumerable&lt;BegriffMitVorkommen&gt;, die den Top-Schlagworten. Im Fehlerfall wird
        /// versucht, das Problem an Mivenia zu loggen</returns>
        public static IEnumerable<BegriffMitVorkommen> GetZugehoerigeBegriffe( BegriffsTyp typ,
                                                                                  string datumVon,
                                                                                  string datumBis,
                                                                                  int mindestAnzahl,
                                                                                  string personen,
                                                                                  string worte,
                                                                                  string orte )
        {
            // The shorter overloads fill the omitted filters with "" rather than null before
            // calling the full version.
            return GetZugehoerigeBegriffe( typ,
                                           datumVon,
                                           datumBis,
                                           mindestAnzahl,
                                           personen,
                                           worte,
                                           orte,
                                           "" );
        }

        /// <summary>
        /// Liefert alle Begriffe, zu denen in den Bildern angegebene Personen oder Orte
        /// oder Kategorien oder Schlagworte vorkommen, von denen das Upload-Datum aller Bilder
        /// in einem vorgegebenen Zeitraum liegt.
        /// </summary>
        /// <param name="typ">Schlagwort oder Ort oder Kategorie oder Person</param>
        /// <param name="datumVon">Beginn des Zeitraums</param>
        /// <param name="datumBis">Ende des Zeitraums</param>
        /// <param name="mindestAnzahl">nur zugehoerige Begriffe, die in mindestens so vielen Bildern wie angegeben auftauchen, werden
        /// zurückgegeben</param>
        /// <param name="personen">Personen, die in den Bildern vorkommen müssen</param>
        /// <param name="worte">Schlagworte, die in den Bildern vorkommen müssen</param>
        /// <returns>IEnumerable&lt;BegriffMitVorkommen&gt;, die den Top-Schlagworten. Im Fehlerfall wird
        /// versucht, das Problem an Mivenia zu loggen</returns>
        public static IEnumerable<BegriffMitVorkommen> GetZugehoerigeBegriffe( BegriffsTyp typ,
                                                                                  string datumVon,
                                                                                  string datumBis,
                                                                                  int mindestAnzahl,
                                                                                  string personen,
                                                                                  string worte )
        {
            return GetZugehoerigeBegriffe( typ,
                                           datumVon,
                                           datumBis,
                                           mindestAnzahl,
                                           personen,
                                           worte,
                                           "",
                                           "" );
        }

        /// <summary>
        /// Liefert alle Begriffe, zu denen in den Bildern angegebene Personen oder Orte
        /// oder Kategorien oder Schlagworte vorkommen, von denen das Upload-Datum aller Bilder
        /// in einem vorgegebenen Zeitraum liegt.
        /// </summary>
        /// <param name="typ">Schlagwort oder Ort oder Kategorie oder Person</param>
        /// <param name="datumVon">Beginn des Zeitraums</param>
        /// <param name="datumBis">Ende des Zeitraums</param>
        /// <param name="mindestAnzahl">nur zugehoerige Begriffe, die in mindestens so vielen Bildern wie angegeben auftauchen, werden
        /// zurückgegeben</param>
        /// <param name="personen">Personen, die in den Bildern vorkommen müssen</param>
        /// <returns>IEnumerable&lt;BegriffMitVorkommen&gt;, die den Top-Schlagworten. Im Fehlerfall wird
        /// versucht, das Problem an Mivenia zu loggen</returns>
        public static IEnumerable<BegriffMitVorkommen> GetZugehoerigeBegriffe( BegriffsTyp typ,
                                                                                  string datumVon,
                                                                                  string datumBis,
                                                                                  int mindestAnzahl,
                                                                                  string personen )
        {
            return GetZugehoerigeBegriffe( typ,
                                           datumVon,
                                           datumBis,
                                           mindestAnzahl,
                                           personen,
                                           "",
                                           "",
                                           "" );
        }

        #endregion



        #region Baumverwaltung

        /// <summary>
        /// Maps a tree to its top-level list import. Kategorien and any value without a case both
        /// get GetKategorienList.
        /// </summary>
        private static ListfunktionsDelegate ListFunktion( DbFunktion modus )
        {
            switch ( modus )
            {
                case DbFunktion.Schlagworte:

                    return GetWortList;

                case DbFunktion.Personen:

                    return GetPersonList;

                case DbFunktion.Orte:

                    return GetOrtList;

                default:

                    return GetKategorienList;
            }
        }

        /// <summary>
        /// Builds a flat tree: a single "Personen" root with one child per non-empty entry, in
        /// reply order. Names are added as returned, without swapping. The call runs without the
        /// MaxListCountIgnorer that FillTree uses.
        /// </summary>
        public static void FillPersonTree( ref TreeView tv )
        {
            tv.Nodes.Clear();

            var tvn = new TreeNode("Personen");

            tv.Nodes.Add( tvn );

            string tmp;

            tmp = "";

            GetPersonList( ref tmp,
                           "" );

            string[] s;


            if ( ( s = tmp.Split( '~' ) ) != null )
            {
                TreeNode n;

                foreach ( string cur in s )
                {
                    if ( cur.Length > 0 )
                    {
                        n = new TreeNode( cur );

                        tvn.Nodes.Add( n );
                    }
                }
            }
        }

        /// <summary>
        /// Works in two phases. First it fetches the top-level list with the length limit switched
        /// off and adds the entries under a root named after the tree. It then expands each
        /// top-level node recursively through the matching tree import.
        /// </summary>
        public static void FillTree( ref TreeView tv,
                                        DbFunktion modus )
        {
            tv.Nodes.Clear();

            TreeNode root = null;

            switch ( modus )
            {
                case DbFunktion.Orte:

                    root = new TreeNode( "Orte" );

                    break;

                case DbFunktion.Kategorien:

                    root = new TreeNode( "Kategorien" );

                    break;

                case DbFunktion.Schlagworte:

                    root = new TreeNode( "Schlagworte" );

                    break;
            }

            if ( root != null )
            {
                tv.Nodes.Add( root );
            }

            ListfunktionsDelegate fkt = ListFunktion( modus );

            if ( fkt != null )
            {
                string tmp = "";

                // The using block resets the limit even if the list call throws, so the switch is
                // not left off.
                using ( new MaxListCountIgnorer() )
                {
                    fkt( ref tmp,
                         "" );
                }

                string[] s;

                if ( ( s = tmp.Split( '~' ) ) != null )
                {
                    TreeNode n;

                    foreach ( string cur in s )
                    {
                        if ( cur.Length > 0 )
                        {
                            n = new TreeNode( cur );

                            if ( root != null )
                            {
                                root.Nodes.Add( n );
                            }
                        }
                    }

                    // Expansion starts only after all top-level nodes exist. Each node then gets
                    // its whole subtree before the next top-level node is processed.
                    if ( root != null )
                        foreach ( TreeNode tvn in root.Nodes )
                        {
                            switch ( modus )
                            {
                                case DbFunktion.Kategorien:
                                    ExpandTreeKategorien( tvn );
                                    break;

                                case DbFunktion.Orte:
                                    ExpandTreeOrte( tvn );
                                    break;

                                case DbFunktion.Schlagworte:
                                    ExpandTreeWorte( tvn );
                                    break;
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Fetches the children of n by its text, adds them trimmed and recurses into each one
        /// depth-first. A reply such as "A~B~" adds A and B and drops the empty piece. Recursion
        /// stops at a node whose reply is empty, so the data must form a tree, with one native call
        /// per node.
        /// </summary>
        private static void ExpandTreeKategorien( TreeNode n )
        {
            var tmp = "";

            GetKategoriebaum( ref tmp,
                              n.Text );

            string[] s;

            if ( tmp.Length > 0 )
            {
                if ( ( s = tmp.Split( '~' ) ) != null )
                {
                    TreeNode n2;

                    foreach ( string cur in s )
                    {
                        if ( cur.Trim()
                                .Length > 0 )
                        {
                            n2 = new TreeNode( cur.Trim() );

                            n.Nodes.Add( n2 );

                            ExpandTreeKategorien( n2 );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same recursive pattern as ExpandTreeKategorien, applied to the place tree through
        /// GetOrtbaum.
        /// </summary>
        private static void ExpandTreeOrte( TreeNode n )
        {
            var tmp = "";

            GetOrtbaum( ref tmp,
                        n.Text );

            string[] s;

            if ( tmp.Length > 0 )
            {
                if ( ( s = tmp.Split( '~' ) ) != null )
                {
                    TreeNode n2;

                    foreach ( string cur in s )
                    {
                        if ( cur.Trim()
                                .Length > 0 )
                        {
                            n2 = new TreeNode( cur.Trim() );

                            n.Nodes.Add( n2 );

                            ExpandTreeOrte( n2 );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same recursive pattern for the keyword tree through GetWortbaum. Its entries are trimmed
        /// before being used as the next prefix.
        /// </summary>
        private static void ExpandTreeWorte( TreeNode n )
        {
            var tmp = "";

            GetWortbaum( ref tmp,
                         n.Text );

            string[] s;

            if ( tmp.Length > 0 )
            {
                if ( ( s = tmp.Split( '~' ) ) != null )
                {
                    TreeNode n2;

                    foreach ( string cur in s )
                    {
                        if ( cur.Trim()
                                .Length > 0 )
                        {
                            n2 = new TreeNode( cur.Trim() );

                            n.Nodes.Add( n2 );

                            ExpandTreeWorte( n2 );
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Asks the library on every read, so the value can change between two reads. If the call
        /// throws, the error is logged and the result is false.
        /// </summary>
        public static bool NachNachnamenSortieren
        {
            get
            {
                bool bRet = false;

                try
                {
                    Logger.Trace( "+NachNachnamenSortieren" );

                    bRet = _NachNachnamenSortieren() != 0;
                }
                catch ( Exception e )
                {
                    Logger.Error( "NachNachnamenSortieren: " + e.Message );
                }

                return bRet;
            } // get
        } // prop

        /// <summary>
        /// Each AI_ property reads or writes its own value under the HKEY_CURRENT_USER key on every
        /// access, with no caching.
        /// </summary>
        private static string AISchlagworte
        {
            get
            {
                return GetRegistryElement( "AI_Schlagworte" );
            }
            set
            {
                SetRegistryElement( "AI_Schlagworte",
                                    value );
            }
        }

        private static string AIPersonen
        {
            get
            {
                return GetRegistryElement( "AI_Personen" );
            }
            set
            {
                SetRegistryElement( "AI_Personen",
                                    value );
            }
        }

        private static string AIOrte
        {
            get
            {
                return GetRegistryElement( "AI_Orte" );
            }
            set
            {
                SetRegistryElement( "AI_Orte",
                                    value );
            }
        }

        private static string AIKategorien
        {
            get
            {
                return GetRegistryElement( "AI_Kategorien" );
            }
            set
            {
                SetRegistryElement( "AI_Kategorien",
                                    value );
            }
        }

        /// <summary>
        /// Opens the key for writing and sets a string value. A missing key is logged, not created,
        /// and any exception is logged and swallowed, so callers never see a failure.
        /// </summary>
        private static void SetRegistryElement( string elementName, string value )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                try
                {
                    using ( var masterKey = Registry.CurrentUser.OpenSubKey( MiveniaRegistryKey, true ) )
                    {
                        if ( masterKey != null )
                        {
                            masterKey.SetValue( elementName, value );
                        }
                        else
                        {
                            Logger.Error( "Failed to write registry setting for user email: " + "masterkey = null " );
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error( "Failed to write registry setting for user email: " + e.Message );
                }
            }
        }

        /// <summary>
        /// Returns "" when the key is missing or an error is caught, and null when the key exists
        /// but the value does not. A non-string value fails the cast, which is caught and also
        /// gives "".
        /// </summary>
        private static string GetRegistryElement( string elementName )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                try
                {
                    using ( var masterKey = Registry.CurrentUser.OpenSubKey( MiveniaRegistryKey, true ) )
                    {
                        if ( masterKey != null )
                        {
                            return (string)masterKey.GetValue( elementName );
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error( "Failed to read registry setting for user email: " + e.Message );
                }
                
                return "";
            }
        }

        /// <summary>
        /// Switches the library's list-length limit off for the lifetime of a using block. Dispose
        /// always writes 0, so after the block the limit is on regardless of its earlier state. If
        /// two instances are nested, the inner one re-enables the limit when it ends.
        /// </summary>
        private class MaxListCountIgnorer : IDisposable
        {
            public MaxListCountIgnorer()
            {
                IgnoreMaxListLen( 1 );
            }

            public void Dispose()
            {
                IgnoreMaxListLen(0);
            }

        }


        /// <summary>
        /// Saves the four AI_ values and the quiet mode, sets quiet mode and the new values, and
        /// calls annotatemarkedpics while those values are in the registry. It then writes back
        /// everything that was saved. Returns true only for a native 0.
        /// </summary>
        public static bool MarkierteBilderBeschriften( string personen,
                                                          string schlagworte,
                                                          string kategorien,
                                                          string orte )
        {
            using ( LogManager.GetTracer( Logger) )
            {
                bool bRet = false;

                int nRet;

                try
                {
                    string szSchlagworteOld = AISchlagworte;
                    string szOrteOld = AIOrte;
                    string szKategorienOld = AIKategorien;
                    string szPersonenOld = AIPersonen;

                    int nModeOld = 0;
                    GibRueckfrageModus( ref nModeOld );

                    // im AI_Modus Rückfragen unterdrücken
                    SetzeRueckfrageModus( 1 );

                    AISchlagworte = schlagworte;
                    AIOrte = orte;
                    AIKategorien = kategorien;
                    AIPersonen = personen;

                    // The new AI_ values and quiet mode are already in place at this point.
                    // Restoring them happens only after this call returns.
                    nRet = MarkierteBeschriften();

                    bRet = ( nRet == 0 );

                    // Werte wieder zurücksetzen
                    AISchlagworte = szSchlagworteOld;
                    AIOrte = szOrteOld;
                    AIKategorien = szKategorienOld;
                    AIPersonen = szPersonenOld;
                    SetzeRueckfrageModus( nModeOld );
                }
                    
                catch ( Exception x )
                {
                    Logger.Warn( "Fehler bei MarkierteBilderBeschriften: " + x.Message );
                }

                return bRet;
            }
        }
        #region Logger

        /// <summary>
        /// Static fields are initialised in textual order before the static constructor runs, so
        /// the logger exists by the time GetMiveniaPath runs from there.
        /// </summary>
        private static readonly com.mivenia.framework.common.logging.ILog Logger = LogManager.GetLogger(typeof(Mivenia32));

        #endregion
    }
} // namespace
