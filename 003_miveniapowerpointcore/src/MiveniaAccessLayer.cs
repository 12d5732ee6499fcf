/*
 * Wraps the native picdb.dll through P/Invoke and fills WinForms tree views from its keyword,
 * place and category data. On first use of the type, the static constructor runs GetMiveniaPath to
 * find the dll. It then loads that copy with LoadLibraryEx, so the DllImport calls, which name the
 * dll without a path, bind to the module already in the process. FillTree clears the view and adds
 * a root node for the chosen DbFunktion. It then reads every top-level entry with the native
 * max-list-length limit switched off, and expands each entry recursively through the matching tree
 * function. The marking methods turn a native return code of zero into true.
 */
#region using directives

using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using Microsoft.Win32;

#endregion

namespace mivenia.powerpoint.core
{
    public class MiveniaAccessLayer
    {
        /// <summary>
        /// Switches the native list-length limit off while it exists. Using it in a using block
        /// resets the flag to 0 even when the wrapped list call throws.
        /// </summary>
        private class MaxListCountIgnorer : IDisposable
        {
            public MaxListCountIgnorer()
            {
                IgnoreMaxListLen(1);
            }

            #region IDisposable Members

            public void Dispose()
            {
                IgnoreMaxListLen(0);
            }

            #endregion
        }

        /// <summary>
        /// Chooses both the native list and tree functions FillTree calls and the label of the root
        /// node it creates.
        /// </summary>
        public enum DbFunktion
        {
            Schlagworte,
            Orte,
            Kategorien
        }

        /// <summary>
        /// Same signature as the three top-level list imports. The native side fills values with
        /// entries separated by '~'. Callers in this class ignore the int result.
        /// </summary>
        public delegate int ListfunktionsDelegate(ref string values, string prefix);

        public delegate int RenamefunktionsDelegate(string alt, string neu);

        /// <summary>
        /// Used as the DllImport library name and appended to the config path. Other branches of
        /// GetMiveniaPath spell the file name out literally.
        /// </summary>
        private const string MiveniaDll = "picdb.dll";
        private const string ProgrammName = "PPT2DB.exe";
        private static readonly ILog Logger = LogManager.GetLogger(typeof (MiveniaAccessLayer));

        /// <summary>
        /// Takes 1 to lift the list-length limit and 0 to restore it, as MaxListCountIgnorer passes
        /// them.
        /// </summary>
        [DllImport(MiveniaDll, EntryPoint = "ignoreMaxListLen", SetLastError = true)]
        private static extern void IgnoreMaxListLen(int ignore);

        [DllImport(MiveniaDll, SetLastError = true)]
        public static extern int WebConnectToDB(
            string user,
            string password);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr LoadLibraryEx(string fileName, IntPtr dummy, int flags);

        [DllImport(MiveniaDll, SetLastError = true)]
        private static extern int clearMarks();

        [DllImport(MiveniaDll, EntryPoint = "markierteGruppieren", SetLastError = true)]
        private static extern int MarkierteGruppieren();

        /// <summary>
        /// values is passed by reference as an ANSI string, so the native function can hand back a
        /// new string of '~'-separated entries.
        /// </summary>
        [DllImport(MiveniaDll, EntryPoint = "getTopWortList", SetLastError = true)]
        private static extern int GetWortList([MarshalAs(UnmanagedType.LPStr)] ref string values, string prefix);

        [DllImport(MiveniaDll, EntryPoint = "getTopOrtList", SetLastError = true)]
        private static extern int GetOrtList([MarshalAs(UnmanagedType.LPStr)] ref string values, string prefix);

        [DllImport(MiveniaDll, EntryPoint = "getKategorienList", SetLastError = true)]
        private static extern int GetKategorienList([MarshalAs(UnmanagedType.LPStr)] ref string values, string prefix);

        [DllImport(MiveniaDll, EntryPoint = "getKategoriebaum", SetLastError = true)]
        private static extern int GetKategoriebaum([MarshalAs(UnmanagedType.LPStr)] ref string values, string prefix);

        [DllImport(MiveniaDll, EntryPoint = "getOrtbaum", SetLastError = true)]
        private static extern int GetOrtbaum([MarshalAs(UnmanagedType.LPStr)] ref string values, string prefix);

        [DllImport(MiveniaDll, EntryPoint = "getWortbaum", SetLastError = true)]
        private static extern int GetWortbaum([MarshalAs(UnmanagedType.LPStr)] ref string values, string prefix);

        /// <summary>
        /// Tries four locations in order: next to the executing assembly, the 'pixafepath' app
        /// setting, one directory above the assembly's directory, and the registry value
        /// Programmverzeichnis. It throws if none of these points to an existing file.
        /// </summary>
        public static string GetMiveniaPath()
        {
            using (LogManager.GetTracer(Logger))
            {
                string pad;
                string s = "";

                string s2 = "";

                // versuch zuerst das Verzeichnis auszulesen, in dem die Programmdatei liegt
                // das soll sicherstellen dass wenn mehrere Versionen von Mivenia parallel auf dem Rechner
                // sind das Richtige verwendet wird
                try
                {
                    pad = Assembly.GetExecutingAssembly().Location;

                    s2 = Directory.GetParent(pad).ToString();
                    if (File.Exists(s2 + "\\picdb.dll"))
                    {
                        s2 += "\\picdb.dll";
                    }
                    else
                    {
                        // die verwendeten Pfade in den Config-Dateien liegen normalerweise höher, 
                        // deshalb stand da früher einmal ".." - Jetzt wird der Pfad ohne "..\programm" ausgelesen
                        s2 = ConfigurationManager.AppSettings["pixafepath"];
                        // A missing setting leaves s2 null. File.Exists(null) returns false, so
                        // the parent-directory fallback below is taken.
                        if (s2 != null)
                        {
                            if (s2[s2.Length - 1] != '/' && s2[s2.Length - 1] != '\\')
                            {
                                s2 += '/';
                            }
                            // Example: "D:/mivenia" first gets a trailing '/', then each '/'
                            // becomes two backslash characters, and adding MiveniaDll gives
                            // D:\\mivenia\\picdb.dll with doubled separators.
                            s2 = s2.Replace("/", "\\\\");

                            s2 += MiveniaDll;
                        }

                        if (!File.Exists(s2))
                        {
                            // zur Sicherheit nehme ich auch noch einmal den alten Pfad, und gehe ein Directory hoch
                            s2 = Directory.GetParent(pad).ToString();
                            s2 = Directory.GetParent(s2).ToString();
                            s2 += "\\picdb.dll";
                        }
                    }
                }
                catch (Exception e)
                {
                    // After an exception, s2 keeps whatever value it had reached. The existence
                    // check below decides whether that value is still used.
                    Logger.Error("Problem finding mivenia dll: " + e.Message);
                }


                if (File.Exists(s2))
                {
                    s = s2;

                    Logger.Debug("using mivenia dll from " + s2);
                }
                else
                {
                    // Opened read-only, so no write access to HKLM is needed.
                    RegistryKey myKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\mivenia", false);
                    if (myKey != null)
                    {
                        // If the value is absent, the cast yields null and s becomes just
                        // "\picdb.dll", which normally fails the existence check below.
                        s = (string) myKey.GetValue("Programmverzeichnis");
                        s += "\\picdb.dll";
                        myKey.Close();

                        Logger.Debug("using mivenia dll from registry: " + s);
                    }
                }

                if (!File.Exists(s))
                {
                    Logger.Error("unable to locate mivenia dll");
                    throw new Exception(
                        "Die erforderliche Programmdatei picdb.dll konnte nicht geladen werden. " + Environment.NewLine +
                        Environment.NewLine +
                        "Diese Datei muss entweder selben Verzeichnis wie PPT2DB.exe liegen " + Environment.NewLine +
                        "a) oder es muss den Eintrag 'pixafepath' in der Konfigurationsdatei PPT2DB.exe.config geben, der den Pfad der Datei enthält"
                        + Environment.NewLine +
                        "b) oder es muss die Datei ein Verzeichnis höber liegen, " + Environment.NewLine +
                        "c) oder es muss der Eintrag in der Registry HK_LOCAL_MACHINE 'SOFTWARE\\mivenia Programmverzeichnisdefiniert sein!"
                        );
                }


                return s;
            }
        }

        /// <summary>
        /// Returns the registry value ServiceProxyURL. If the key is missing or reading it throws,
        /// the result is an empty string. If the key exists but the value does not, the cast makes
        /// the result null.
        /// </summary>
        public static string GetMiveniaServiceProxy()
        {
            using (LogManager.GetTracer(Logger))
            {
                string result = "";
                try
                {
                    // Opened read-only. If this throws, the catch logs it and an
                    // empty string is returned.
                    RegistryKey myKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\mivenia", false);
                    if (myKey != null)
                    {
                        result = (string) myKey.GetValue("ServiceProxyURL");
                        myKey.Close();

                        Logger.Info("Verwende folgenden Service-Proxy: " + result);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Problem beim Ermitteln des Service-Proxies: " + e.Message);
                }


                return result;
            }
        }

        /// <summary>
        /// Runs once, before the first static member is used. If GetMiveniaPath throws, the type
        /// becomes unusable, and every later access raises TypeInitializationException.
        /// </summary>
        static MiveniaAccessLayer()
        {
            using (LogManager.GetTracer(Logger))
            {
                string path = GetMiveniaPath();

                // Flag 8 makes Windows search picdb.dll's own dependencies in its directory. The
                // returned module handle is not kept.
                LoadLibraryEx(path, IntPtr.Zero, 8); // LOAD_WITH_ALTERED_SEARCH_PATH
            }
        }

        /// <summary>
        /// Passes the credentials straight to the native login and returns its code unchanged.
        /// </summary>
        public static int ConnectToDb(string user, string pass)
        {
            using (LogManager.GetTracer(Logger))
            {
                return WebConnectToDB(user, pass);
            }
        }

        /// <summary>
        /// The default branch covers Kategorien and any undefined enum value, so a delegate is
        /// always returned and the null check in FillTree never skips the listing.
        /// </summary>
        private static ListfunktionsDelegate ListFunktion(DbFunktion modus)
        {
            using (LogManager.GetTracer(Logger))
            {
                ListfunktionsDelegate lf;
                switch (modus)
                {
                    case DbFunktion.Schlagworte:
                        lf = GetWortList;
                        break;
                    case DbFunktion.Orte:
                        lf = GetOrtList;
                        break;
                    default:
                        lf = GetKategorienList;
                        break;
                }

                return lf;
            }
        }

        /// <summary>
        /// Asks the native side for the children of the node's text and adds each non-blank,
        /// trimmed entry as a child. It then recurses into that child, so the tree is built
        /// depth-first until the native side returns an empty string. Example: " A ~B~" gives
        /// children "A" and "B".
        /// </summary>
        private static void ExpandTreeKategorien(TreeNode n)
        {
            using (LogManager.GetTracer(Logger))
            {
                string s = "";
                GetKategoriebaum(ref s, n.Text);
                if (s.Length > 0)
                {
                    string[] werte = s.Split('~');

                    foreach (string childnode in werte)
                    {
                        if (childnode.Trim().Length > 0)
                        {
                            TreeNode childn = new TreeNode(childnode.Trim());
                            n.Nodes.Add(childn);
                            ExpandTreeKategorien(childn);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same depth-first expansion as the category version, but reads the place hierarchy
        /// through GetOrtbaum.
        /// </summary>
        private static void ExpandTreeOrte(TreeNode n)
        {
            using (LogManager.GetTracer(Logger))
            {
                string s = "";
                GetOrtbaum(ref s, n.Text);
                if (s.Length > 0)
                {
                    string[] werte = s.Split('~');

                    foreach (string childnode in werte)
                    {
                        if (childnode.Trim().Length > 0)
                        {
                            TreeNode childn = new TreeNode(childnode.Trim());
                            n.Nodes.Add(childn);
                            ExpandTreeOrte(childn);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same depth-first expansion, but reads the keyword hierarchy through GetWortbaum.
        /// </summary>
        private static void ExpandTreeWorte(TreeNode n)
        {
            using (LogManager.GetTracer(Logger))
            {
                string s = "";
                GetWortbaum(ref s, n.Text);
                if (s.Length > 0)
                {
                    string[] werte = s.Split('~');

                    foreach (string childnode in werte)
                    {
                        if (childnode.Trim().Length > 0)
                        {
                            TreeNode childn = new TreeNode(childnode.Trim());
                            n.Nodes.Add(childn);
                            ExpandTreeWorte(childn);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the whole content of tv. The ref parameter is only read, and only the view's
        /// nodes change. Every listed entry and all of its descendants are loaded at once, not on
        /// demand.
        /// </summary>
        public static void FillTree(ref TreeView tv, DbFunktion modus)
        {
            using (LogManager.GetTracer(Logger))
            {
                tv.Nodes.Clear();

                TreeNode tn = null;
                switch (modus)
                {
                    case DbFunktion.Orte:
                        tn = new TreeNode("Orte");
                        break;
                    case DbFunktion.Kategorien:
                        tn = new TreeNode("Kategorien");
                        break;
                    case DbFunktion.Schlagworte:
                        tn = new TreeNode("Schlagworte");
                        break;
                }
                if (tn != null)
                {
                    tv.Nodes.Add(tn);
                }
                ListfunktionsDelegate lfd = ListFunktion(modus);
                if (lfd != null)
                {
                    string s = "";
                    // The limit is lifted only for this single call, so the empty prefix returns
                    // the complete top-level list.
                    using (new MaxListCountIgnorer())
                    {
                        lfd(ref s, ""); // erstmal alle anzeigen
                    }
                    // Unlike child entries, top-level entries are not trimmed. Only completely
                    // empty pieces are skipped. Example: "Rom~Paris~" produces two nodes.
                    string[] werte = s.Split('~');

                    foreach (string wert in werte)
                    {
                        if (wert.Length > 0)
                        {
                            TreeNode childnode = new TreeNode(wert);
                            if (tn != null)
                            {
                                tn.Nodes.Add(childnode);
                            }
                        }
                    }
                    // jetzt die Zweige ausbauen
                    if (tn != null)
                    {
                        // Expansion is a second pass over the finished top-level list. The
                        // expanders add to each n.Nodes and never to tn.Nodes, so this enumeration
                        // is not modified while it runs.
                        foreach (TreeNode n in tn.Nodes)
                        {
                            switch (modus)
                            {
                                case DbFunktion.Kategorien:
                                    ExpandTreeKategorien(n);
                                    break;
                                case DbFunktion.Orte:
                                    ExpandTreeOrte(n);
                                    break;
                                case DbFunktion.Schlagworte:
                                    ExpandTreeWorte(n);
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the native call returns 0. Any other code, or an exception (which
        /// is logged), gives false.
        /// </summary>
        public static bool MarkierungenEntfernen()
        {
            using (LogManager.GetTracer(Logger))
            {
                bool res = false;
                try
                {
                    int result = clearMarks();

                    res = (result == 0);
                }
                catch (Exception e)
                {
                    Logger.Error("Erfragen der Markierungen: " + e.Message);
                }
                return res;
            }
        }

        /// <summary>
        /// Uses the same rule: a native result of 0 means success, and both other codes and
        /// exceptions give false.
        /// </summary>
        public static bool MarkierungenGruppieren()
        {
            using (LogManager.GetTracer(Logger))
            {
                bool res = false;
                try
                {
                    int result = MarkierteGruppieren();

                    res = (result == 0);
                }
                catch (Exception e)
                {
                    Logger.Error("Markierungen gruppieren: " + e.Message);
                }
                return res;
            }
        }
    }
}
