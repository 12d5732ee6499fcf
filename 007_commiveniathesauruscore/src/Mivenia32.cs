/*
 * Wraps a native picdb.dll that holds three trees: keywords (Schlagworte), locations (Orte) and
 * categories (Kategorien). The class finds and preloads that library, checks the current user's
 * rights, edits the trees and fills WinForms TreeViews from them. The static constructor runs
 * first: it sets up logging, searches for the DLL and loads it from the full path it found, so
 * that the externs, which name only picdb.dll, can bind to the module already in the process. The
 * tree edits trim their input, insert the nodes and then relink or connect them, and they read a
 * native return of 0 as success. FillTree picks the list and child lookups for one DbFunktion,
 * reads '~'-separated names and builds the tree recursively.
 */
using System;
using com.mivenia.framework.common.logging;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Configuration;


namespace com.mivenia.thesaurus.core
{
    public class Mivenia32
    {
        /// <summary>
        /// Every DllImport below uses this name, but GetMiveniaPath searches for the literal
        /// "picdb.dll", so both must change together or the preloaded module and the imported one
        /// will differ.
        /// </summary>
        private const string MiveniaDll = "picdb.dll";
        private const string ProgrammName = "Thesaurus.exe";

        /// <summary>
        /// Only the static constructor uses this, to preload picdb.dll from a full path.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr LoadLibraryEx(string fileName, IntPtr dummy, int flags);

        /// <summary>
        /// Native check for a named right; the properties below read a return of 0 as granted and
        /// any other value as denied.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true)]
        static extern int hasCurrentUserRight(string recht);

        [DllImport(MiveniaDll, SetLastError = true)]
        static extern void ignoreMaxListLen(int ignore);

        /// <summary>
        /// Each property calls the native check again on every read; no result is cached.
        /// </summary>
        public static bool CurrentUserMayReorgDB { get { return hasCurrentUserRight("CLASSIC-ADM-DBReorg") == 0; } }
        public static bool CurrentUserMayChangeKategoriebaum { get { return hasCurrentUserRight("CLASSIC-USR-Kategoriebaum") == 0; } }
        public static bool CurrentUserMayChangeOrtbaum { get { return hasCurrentUserRight("CLASSIC-USR-Ortbaum") == 0; } }
        public static bool CurrentUserMayChangeSchlagwortbaum { get { return hasCurrentUserRight("CLASSIC-USR-Schlagwortbaum") == 0; } }

        /// <summary>
        /// Scope guard: construction sets the native ignore flag to 1 and Dispose sets it to 0, so
        /// a call wrapped in using gets the flag reset even if it throws. It always resets to 0,
        /// not to any earlier value, so a nested guard also clears the flag for the outer one.
        /// </summary>
        private class MaxListCountIgnorer : IDisposable
        {
            public MaxListCountIgnorer()
            {
                ignoreMaxListLen(1);
            }
            public void Dispose()
            {
                ignoreMaxListLen(0);
            }
        }

        private static readonly ILog Logger;

        /// <summary>
        /// Runs once, before the first use of any member. Logger must be set before GetMiveniaPath
        /// runs, because that method logs. If the search throws, the exception surfaces as a
        /// TypeInitializationException and the class stays unusable for the rest of the process.
        /// </summary>
        static Mivenia32()
        {
            Logger = LogManager.GetLogger(typeof(Mivenia32));

            string miveniaPath = GetMiveniaPath();
            // Loading from the full path lets later extern calls, which name only picdb.dll, use
            // this module instead of searching the default DLL paths.
            LoadLibraryEx(miveniaPath, IntPtr.Zero, 8);
        }

        /// <summary>
        /// Returns the full path of picdb.dll and throws if none exists. It tries, in order: the
        /// folder of the executing assembly, the pixafepath app setting, the folder above the
        /// assembly folder, and the Programmverzeichnis value under HKLM\SOFTWARE\mivenia.
        /// </summary>
        public static string GetMiveniaPath()
        {
            using (LogManager.Tracer trc = LogManager.GetTracer(Logger))
            {
                String myPath = "";
                String s2 = "";
                // Any exception in the file-based search is only logged; s2 keeps its last value
                // and the registry fallback below still runs. An empty pixafepath, for example,
                // fails at s2[s2.Length - 1] and arrives here with s2 equal to "".
                try
                {
                    String s = System.Reflection.Assembly.GetExecutingAssembly().Location;
                    s2 = Directory.GetParent(s).ToString();
                    if (File.Exists(s2 + "\\picdb.dll"))
                        s2 = s2 + "\\picdb.dll";
                    else
                    {
                        // Only reached when picdb.dll is not next to the assembly. A missing
                        // setting leaves s2 null, so the parent folder is tried next.
                        s2 = ConfigurationManager.AppSettings["pixafepath"];
                        if (s2 != null)
                        {
                            // A setting that does not end in a separator gets '/' appended, and
                            // then every '/' becomes a pair of backslashes. Example: C:/pic
                            // becomes C:/pic/, then C:, pic and picdb.dll joined by doubled
                            // backslashes. A setting written with backslashes is left as it is,
                            // apart from the appended file name.
                            if ((s2[s2.Length - 1] != '/') && (s2[s2.Length - 1] != '\\'))
                                s2 = s2 + '/';
                            s2 = s2.Replace("/", "\\\\");
                            s2 = s2 + "picdb.dll";
                        }
                        if (!File.Exists(s2))
                        {
                            // The two GetParent calls climb from the assembly file to its folder
                            // and then to that folder's parent, so an assembly at C:\app\bin\x.dll
                            // gives C:\app\picdb.dll.
                            s2 = Directory.GetParent(s).ToString();
                            s2 = Directory.GetParent(s2).ToString();
                            s2 = s2 + "\\picdb.dll";
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Problem finding mivenia dll: " + ex.Message);
                }

                // The registry is read only when the file search found nothing, and the key is
                // opened read-only. A missing key leaves myPath empty. A missing
                // Programmverzeichnis value concatenates as empty, which gives \picdb.dll.
                if (File.Exists(s2))
                {
                    myPath = s2;
                    Logger.Debug("using mivenia dll from " + s2);
                }
                else
                {
                    RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\mivenia", false);
                    if (registryKey != null)
                    {
                        myPath = (String)registryKey.GetValue("Programmverzeichnis");
                        myPath = myPath + "\\picdb.dll";
                        registryKey.Close();
                        Logger.Debug("using mivenia dll from registry: " + myPath);
                    }
                }

                // Final gate: whichever source was used, the path must point to an existing file
                // or this throws, with a German message that lists the places searched.
                if (!File.Exists(myPath))
                {
                    Logger.Error("unable to locate mivenia dll");
                    throw new Exception("Die erforderliche Programmdatei picdb.dll konnte nicht geladen werden. " 
                          + Environment.NewLine + Environment.NewLine 
                          + "Diese Datei muss entweder selben Verzeichnis wie Thesaurus.exe liegen " + Environment.NewLine
                          + "a) oder es muss den Eintrag 'pixafepath' in der Konfigurationsdatei Thesaurus.exe.config geben, der den Pfad der Datei enthält" + Environment.NewLine
                          + "b) oder es muss die Datei ein Verzeichnis höber liegen, " + Environment.NewLine 
                          + "c) oder es muss der Eintrag in der Registry HK_LOCAL_MACHINE 'SOFTWARE\\mivenia Programmverzeichnisdefiniert sein!");
                }

                return myPath;
            }
        }


        /// <summary>
        /// Reads ServiceProxyURL from HKLM\SOFTWARE\mivenia. It returns "" if the key is absent and
        /// null if the key exists without that value. Errors are logged, and whatever value was
        /// held so far is returned.
        /// </summary>
        public static string GetMiveniaServiceProxy()
        {
            using (LogManager.Tracer trc = LogManager.GetTracer(Logger))
            {
                String s = "";
                try
                {
                    RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\mivenia", false);
                    if (registryKey != null)
                    {
                        s = (String)registryKey.GetValue("ServiceProxyURL");
                        registryKey.Close();
                        Logger.Info("Verwende folgenden Service-Proxy: " + s);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Problem beim Ermitteln des Service-Proxies: " + ex.Message);
                }
                return s;
            }
        }








    #region basic functions
    /// <summary>
        /// change the link (vater) of the entry unterbrgriff to oberbegriff
        /// </summary>
    /// <param name="unterbrgriff">the keyword</param>
    /// <param name="oberbegriff">new parent node</param>
    /// <param name="wurzel">root of the complete tree</param>
    /// <returns>true when successful</returns>
        public static Boolean WortBaum(String unterbrgriff, String oberbegriff, String wurzel)
        {
            // All three names are trimmed before any native call, so surrounding spaces never
            // reach the database; a null argument throws here.
            String s_unterbrgriff = unterbrgriff.Trim();
            String s_oberbegriff = oberbegriff.Trim();
            String s_wurzel = wurzel.Trim();

            // A nonzero result from inserting the child ends the method with false before any
            // linking happens.
            int i = insertWort(s_unterbrgriff);
            if (i != 0)
                return false;

            // When the new parent is the root name (compared case-insensitively), no parent link
            // is set and only the insert happens. Example: WortBaum("Hund", "SCHLAGWORTE",
            // "Schlagworte") inserts Hund and returns true; with oberbegriff "Tier" it also
            // inserts Tier and links Hund under it.
            if (!s_oberbegriff.Equals(s_wurzel, StringComparison.InvariantCultureIgnoreCase))
            {
                // The result of inserting the parent is ignored; only changeWort decides the
                // outcome.
                insertWort(s_oberbegriff);
                i = changeWort(s_unterbrgriff, s_oberbegriff);
                if (i != 0)
                    return false;
            }
            return true;
        }
        [DllImport(MiveniaDll, SetLastError = true)]
        static extern int changeWort(string unterbrgriff, string oberbegriff);

        /// <summary>
        /// connect the two keywords "basis" (primary) and "synonym" 
        /// that synonym remains visible on level 0
        /// </summary>
        /// <param name="basis">the primary keyword</param>
        /// <param name="synonym">the synonym, also visible on root level</param>
        /// <returns>true, when succesful</returns>
        public static Boolean WortConnect(String basis, String synonym)
        {
            String s_basis = basis.Trim();
            String s_synonym = synonym.Trim();

            // The three inserts and the move of the synonym under the helper node "Synonyme"
            // ignore their results; only the native connect call at the end decides the returned
            // value.
            insertWort(s_basis);
            insertWort(s_synonym); 
            insertWort("Synonyme");
            changeWort(s_synonym, "Synonyme");

            return ConnectSchlagwortSchlagwort(s_basis, s_synonym) == 0;
        }
        [DllImport(MiveniaDll, SetLastError = true)]
        static extern int changeOrt(string unterbrgriff, string oberbegriff);
        [DllImport(MiveniaDll, SetLastError = true)]
        static extern int changeKategorie(string unterbrgriff, string oberbegriff);


        /// <summary>
        /// change the link (vater) of the entry unterbrgriff to oberbegriff
        /// </summary>
        /// <param name="unterbrgriff">the category</param>
        /// <param name="oberbegriff">new parent node</param>
        /// <param name="wurzel">root of the complete tree</param>
        public static Boolean KategorieBaum(String unterbrgriff, String oberbegriff, String wurzel)
        {
            String s_unterbrgriff = unterbrgriff.Trim();
            String s_oberbegriff = oberbegriff.Trim();
            String s_wurzel = wurzel.Trim();

            // Same steps as WortBaum, using the category calls: insert the child and stop on
            // failure, then insert the parent and relink unless the parent is the root.
            int i = insertKategorie(s_unterbrgriff);
            if (i != 0)
                return false;

            if (!s_oberbegriff.Equals(s_wurzel, StringComparison.InvariantCultureIgnoreCase))
            {
                insertKategorie(s_oberbegriff);
                i = changeKategorie(s_unterbrgriff, s_oberbegriff);
                if (i != 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// connect the two categories "basis" (primary) and "synonym" 
        /// that synonym remains visible on level 0
        /// </summary>
        /// <param name="basis">the primary keyword</param>
        /// <param name="synonym">the synonym, also visible on root level</param>
        /// <returns>true, when succesful</returns>
        public static Boolean KategorieConnect(String basis, String synonym)
        {
            String s_basis = basis.Trim();
            String s_synonym = synonym.Trim();

            // As in WortConnect, only the result of ConnectKategorieKategorie counts; the category
            // helper node is also named "Synonyme".
            insertKategorie(s_basis);
            insertKategorie(s_synonym);
            insertKategorie("Synonyme");
            changeKategorie(s_synonym, "Synonyme");

            return ConnectKategorieKategorie(s_basis, s_synonym) == 0;
        }

        /// <summary>
        /// change the link (vater) of the entry unterbrgriff to oberbegriff
        /// </summary>
        /// <param name="unterbrgriff">the location</param>
        /// <param name="oberbegriff">new parent node</param>
        /// <param name="wurzel">root of the complete tree</param>
        /// <returns>true when successful</returns>
        public static Boolean OrtBaum(String unterbrgriff, String oberbegriff, String wurzel)
        {
            String s_unterbrgriff = unterbrgriff.Trim();
            String s_oberbegriff = oberbegriff.Trim();
            String s_wurzel = wurzel.Trim();

            // Same steps as WortBaum, using the location calls.
            int i = insertOrt(s_unterbrgriff);
            if (i != 0)
                return false;

            if (!s_oberbegriff.Equals(s_wurzel, StringComparison.InvariantCultureIgnoreCase))
            {
                insertOrt(s_oberbegriff);
                i = changeOrt(s_unterbrgriff, s_oberbegriff);
                if (i != 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// connect the two locations "basis" (primary) and "synonym"
        /// that synonym remains visible on level 0
        /// </summary>
        /// <param name="basis">the primary keyword</param>
        /// <param name="synonym">the synonym, also visible on root level</param>
        /// <returns>true, when succesful</returns>
        public static Boolean OrtConnect(String basis, String synonym)
        {
            String s_basis = basis.Trim();
            String s_synonym = synonym.Trim();

            // Same steps as WortConnect, using the location calls; only ConnectOrtOrt decides the
            // result.
            insertOrt(s_basis);
            insertOrt(s_synonym);
            insertOrt("Synonyme");
            changeOrt(s_synonym, "Synonyme");

            return ConnectOrtOrt(s_basis, s_synonym) == 0;
        }
        /// <summary>
        /// Rename externs, chosen by RenameFunktion; Rename reads a return of 0 as success.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true)]
        static extern int RenameKeyword(string alt, string neu);
        [DllImport(MiveniaDll, SetLastError = true)]
        static extern int RenameKategorie(string alt, string neu);
        [DllImport(MiveniaDll, SetLastError = true)]
        static extern int RenameOrt(string alt, string neu);

        /// <summary>
        /// Connect externs, called by the *Connect methods after the synonym has been moved under
        /// "Synonyme".
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true)]
        static extern int ConnectSchlagwortSchlagwort(string basis, string synonym);
        [DllImport(MiveniaDll, SetLastError = true)]
        static extern int ConnectKategorieKategorie(string basis, string synonym);
        [DllImport(MiveniaDll, SetLastError = true)]
        static extern int ConnectOrtOrt(string basis, string synonym);
        #endregion

        #region database login
        /// <summary>
        /// Exposed directly to callers; commit and rollback return the native code without any
        /// interpretation here.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true)]
        public static extern int commitChanges();
        [DllImport(MiveniaDll, SetLastError = true)]
        public static extern int rollbackChanges();
        [DllImport(MiveniaDll, SetLastError = true)]
        public static extern int WebSetTmpFile(string fileName);
        [DllImport(MiveniaDll, SetLastError = true)]
        public static extern int WebDeleteTmpFile();
        [DllImport(MiveniaDll, SetLastError = true)]
        public static extern int WebConnectToDB(string user, string password);

        /// <summary>
        /// The temp-file wrappers discard the native result, while ConnectToDb passes it through
        /// unchanged.
        /// </summary>
        public static void SetTmpFileName(string name)
        {
            WebSetTmpFile(name);
        }

        public static void DeleteTmpFile()
        {
            WebDeleteTmpFile();
        }

        public static int ConnectToDb(string user, string pass)
        {
            return WebConnectToDB(user, pass);
        }
        #endregion

        #region user functions
        /// <summary>
        /// Insert externs; the tree and connect methods above always pass them names that are
        /// already trimmed.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true)]
        static extern int insertWort(string schlagwort);
        [DllImport(MiveniaDll, SetLastError = true)]
        static extern int insertOrt(string ort);
        [DllImport(MiveniaDll, SetLastError = true)]
        static extern int insertKategorie(string kategore);

        /// <summary>
        /// The native side fills values with an ANSI string of '~'-separated names. prefix is the
        /// parent whose children are wanted; the ExpandTree methods pass the node text.
        /// </summary>
        [DllImport(MiveniaDll, EntryPoint = "getKategoriebaum", SetLastError = true)]
        static extern int GetKategoriebaum(
            [MarshalAs(UnmanagedType.LPStr)] ref string values,
            string prefix);

        [DllImport(MiveniaDll, EntryPoint = "getOrtbaum", SetLastError = true)]
        static extern int GetOrtbaum(
            [MarshalAs(UnmanagedType.LPStr)] ref string values,
            string prefix);


        [DllImport(MiveniaDll, EntryPoint = "getWortbaum", SetLastError = true)]
        static extern int GetWortbaum(
            [MarshalAs(UnmanagedType.LPStr)] ref string values,
            string prefix);

        //the top list functions
        [DllImport(MiveniaDll, EntryPoint = "getTopWortList", SetLastError = true)]
        static extern int GetWortList(
            [MarshalAs(UnmanagedType.LPStr)] ref string values,
            string prefix);

        /// <summary>
        /// Top-level lists; FillTree calls them with an empty prefix inside a MaxListCountIgnorer.
        /// </summary>
        [DllImport(MiveniaDll, EntryPoint = "getTopOrtList", SetLastError = true)]
        static extern int GetOrtList(
            [MarshalAs(UnmanagedType.LPStr)] ref string values,
            string prefix);

        [DllImport(MiveniaDll, EntryPoint = "getKategorienList", SetLastError = true)]
        static extern int GetKategorienList(
            [MarshalAs(UnmanagedType.LPStr)] ref string values,
            string prefix);
        #endregion

        #region util functions
        /// <summary>
        /// Selects which of the three trees a generic operation works on; ListFunktion and
        /// RenameFunktion map it to the matching extern.
        /// </summary>
        public enum DbFunktion
        {
            Schlagworte,
            Orte,
            Kategorien
        }

        /// <summary>
        /// Signatures shared by the list externs and the rename externs, so that one of each can be
        /// chosen at run time.
        /// </summary>
        public delegate int ListfunktionsDelegate(ref string values, String prefix);
        public delegate int RenamefunktionsDelegate(String alt, String neu);

        /// <summary>
        /// Any value other than Schlagworte or Orte, including an out-of-range cast, falls through
        /// to the category extern, so the result is never null.
        /// </summary>
        private static ListfunktionsDelegate ListFunktion(DbFunktion modus)
        {
            return (modus == DbFunktion.Schlagworte) ? new ListfunktionsDelegate(GetWortList) :
                   ((modus == DbFunktion.Orte) ? new ListfunktionsDelegate(GetOrtList) : new ListfunktionsDelegate(GetKategorienList));
        }

        private static RenamefunktionsDelegate RenameFunktion(DbFunktion modus)
        {
            return (modus == DbFunktion.Schlagworte) ? new RenamefunktionsDelegate(RenameKeyword) :
                   ((modus == DbFunktion.Orte) ? new RenamefunktionsDelegate(RenameOrt) : new RenamefunktionsDelegate(RenameKategorie));
        }

        /// <summary>
        /// Unlike the tree methods, this passes the names untrimmed; it returns true only if the
        /// native rename returns 0.
        /// </summary>
        public static Boolean Rename(DbFunktion func, String alt, String neu)
        {
            RenamefunktionsDelegate KatDel = RenameFunktion(func);
            return (0 == KatDel(alt, neu));
        }

        /// Baut den Entry-Knoten, der die anzeigt wird, und die "Top"-Keywords (die ohne Synonyme) darunter
        public static void FillTree(ref TreeView tv, DbFunktion modus)
        {
            // Clearing first means each call rebuilds the tree from scratch. The root label comes
            // from the mode; a value outside the enum leaves root null, so the list is still read
            // but no node is attached.
            tv.Nodes.Clear();
            TreeNode root = null;
            if (modus == DbFunktion.Orte)
            {
                root = new TreeNode("Orte");
            }
            else
            {
                if (modus == DbFunktion.Kategorien)
                {
                    root = new TreeNode("Kategorien");
                }
                else
                {
                    if (modus == DbFunktion.Schlagworte)
                    {
                        root = new TreeNode("Schlagworte");
                    }
                }
            }
            if (root != null) tv.Nodes.Add(root);

            String str;
            ListfunktionsDelegate kwDel = ListFunktion(modus);
            if (kwDel != null)
            {
                str = "";
                // The ignorer is active only for the top-level list call and is reset when the
                // using block ends.
                using (new MaxListCountIgnorer())
                {
                    kwDel(ref str, "");
                }
                // Empty segments are dropped, so a result such as A~~B~ gives the nodes A and B.
                // Top-level names are not trimmed, unlike child names.
                String[] kategorien = str.Split(new Char[] { '~' });

                foreach (String kats in kategorien)
                {
                    if (kats.Length > 0)
                    {
                        TreeNode tn = new TreeNode(kats);
                        if (root != null) root.Nodes.Add(tn);
                    }
                }

                if (root != null)
                {
                    // Each top node is expanded depth-first with the child lookup that matches the
                    // mode.
                    foreach (TreeNode tn in root.Nodes)
                    {
                        if (modus == DbFunktion.Kategorien)
                        {
                            ExpandTreeKategorien(tn);
                        }
                        else
                        {
                            if (modus == DbFunktion.Orte)
                            {
                                ExpandTreeOrte(tn);
                            }
                            else
                            {
                                if (modus == DbFunktion.Schlagworte)
                                {
                                    ExpandTreeWorte(tn);
                                }
                            }
                        }
                    }
                }
            }
        }

        //the following functions get a vater and produce all children
        //(parents)

        static void ExpandTreeKategorien(TreeNode n)
        {
            // Asks the native side for the children of this node's text; an empty result ends the
            // recursion here. Each nonblank, trimmed name becomes a child node and is expanded in
            // turn, so a whole subtree is built before the next sibling.
            String str = "";
            GetKategoriebaum(ref str, n.Text);
            if (str.Length > 0)
            {
                String[] katvaters = str.Split(new Char[] { '~' });
                //fill list of parents
                foreach (String vater in katvaters)
                {
                    if (vater.Trim().Length > 0)
                    {
                        TreeNode tn = new TreeNode(vater.Trim());
                        n.Nodes.Add(tn);
                        ExpandTreeKategorien(tn);
                    }
                }
            }
        }


        static void ExpandTreeOrte(TreeNode n)
        {
            // Same recursion as ExpandTreeKategorien, using the location lookup.
            String str = "";
            GetOrtbaum(ref str, n.Text);
            if (str.Length > 0)
            {
                String[] katvaters = str.Split(new Char[] { '~' });
                foreach (String vater in katvaters)
                {
                    if (vater.Trim().Length > 0)
                    {
                        TreeNode tn = new TreeNode(vater.Trim());
                        n.Nodes.Add(tn);
                        ExpandTreeOrte(tn);
                    }
                }
            }
        }


        static void ExpandTreeWorte(TreeNode n)
        {
            // Same recursion, using the keyword lookup. Like the other two, it runs without the
            // list-length ignorer that FillTree uses for the top list.
            String str = "";
            GetWortbaum(ref str, n.Text);
            if (str.Length > 0)
            {
                String[] katvaters = str.Split(new Char[] { '~' });
                foreach (String vater in katvaters)
                {
                    if (vater.Trim().Length > 0)
                    {
                        TreeNode tn = new TreeNode(vater.Trim());
                        n.Nodes.Add(tn);
                        ExpandTreeWorte(tn);
                    }
                }
            }
        }
        #endregion
    }
}
