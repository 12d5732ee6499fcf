/*
 * Wraps the native picdb.dll for the administration code: it finds the DLL on disk, loads it once,
 * and exposes its exports through P/Invoke declarations and thin static wrappers. The static
 * constructor runs GetMiveniaPath and preloads the file it returns, so the by-name imports
 * "picdb.dll" resolve to that already loaded module rather than to whatever the default search
 * order would find. Most wrappers open a LogManager tracer, call one native export and either
 * return its code or reshape its out values. GetMiveniaServiceProxy does not touch the DLL; it
 * reads the same registry key that GetMiveniaPath uses as its fallback.
 */
namespace com.mivenia.administration.core
{
    using System;
    using System.Runtime.InteropServices;
    using com.mivenia.framework.common.logging;
    using System.IO;
    using System.Reflection;
    using Microsoft.Win32;
    using System.Configuration;
    using Diagnostics = System.Diagnostics;

    /// <summary>
    /// Holds no instance state; every member is static, so the first access to any member,
    /// including the public extern methods, first runs the static constructor.
    /// </summary>
    public class MiveniaAccessLayer
    {
        /// <summary>
        /// Only the first two lookups in GetMiveniaPath use this constant; the parent-folder and
        /// registry lookups append the literal name themselves.
        /// </summary>
        private const string MiveniaDll = "picdb.dll";

        private static readonly ILog Logger = com.mivenia.framework.common.logging.LogManager.GetLogger(typeof(MiveniaAccessLayer));

        /// <summary>
        /// Appears only in the text of the exception thrown when picdb.dll cannot be located.
        /// </summary>
        const string ProgrammName = "DBCheck.exe";
        #region DLL imports

        /// <summary>
        /// Used only by the static constructor to preload picdb.dll from a full path.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr LoadLibraryEx(string fileName, IntPtr dummy, int flags);

        /// <summary>
        /// Maps the native export "picdbrnr" under a different managed name; it is public and has
        /// no traced wrapper, so callers call it directly.
        /// </summary>
        [DllImport("picdb.dll", EntryPoint = "picdbrnr", SetLastError = true)]
        public static extern int DeleteImage(uint id);

        /// <summary>
        /// The native side writes a count and up to two paths; the strings are marshalled as ANSI
        /// LPStr by reference. Callers go through GetZusatzdateien.
        /// </summary>
        [DllImport("picdb.dll", EntryPoint = "getZusatzdateien", SetLastError = true)]
        private static extern int Zusatzdateien(string path, ref Int64 countZusatzdateien, [MarshalAs(UnmanagedType.LPStr)] ref string pathZusatzdatei1, [MarshalAs(UnmanagedType.LPStr)] ref string pathZusatzdatei2);

        [DllImport("picdb.dll", SetLastError = true)]
        public static extern int WebSetTmpFile(string fileName);

        [DllImport("picdb.dll", SetLastError = true)]
        public static extern int WebDeleteTmpFile();

        [DllImport("picdb.dll", SetLastError = true)]
        public static extern int WebConnectToDB(string user, string password);

        /// <summary>
        /// Writes the number of marked entries into nCount; reached only through the AnzahlMakiert
        /// property.
        /// </summary>
        [DllImport("picdb.dll", SetLastError = true)]
        private static extern int getCountMarked(ref int nCount);

        /// <summary>
        /// Bound to the native export WebSelectToDynamicSelect; like the select imports below it
        /// takes a call value and passes end, rows and path by reference.
        /// </summary>
        [DllImport("picdb.dll", EntryPoint = "WebSelectToDynamicSelect", SetLastError = true)]
        public static extern int DynamicSelectToKeyWord(int call, string szCmd, ref int end, ref int rows, [MarshalAs(UnmanagedType.LPStr)] ref string path, int idWebUser, int idGuest);

        [DllImport("picdb.dll", SetLastError = true)]
        public static extern int SelectMarked(int call, ref int end, ref int rows, [MarshalAs(UnmanagedType.LPStr)] ref string path);

        [DllImport("picdb.dll", EntryPoint = "AdminSelectAllImages", SetLastError = true)]
        public static extern int SelectAllImages(int call, ref int end, ref int rows, [MarshalAs(UnmanagedType.LPStr)] ref string path);

        [DllImport("picdb.dll", EntryPoint = "AdminSelectAllRawImages", SetLastError = true)]
        public static extern int SelectAllRawImages(int call, ref int end, ref int rows, [MarshalAs(UnmanagedType.LPStr)] ref string path);

        [DllImport("picdb.dll", EntryPoint = "AdminSelectAllSpcImages", SetLastError = true)]
        public static extern int SelectAllSpcImages(int call, ref int end, ref int rows, [MarshalAs(UnmanagedType.LPStr)] ref string path);

        /// <summary>
        /// The parameter order and types must match the native signature exactly, because arguments
        /// are passed by position; GetImgAttr forwards its arguments in this same order.
        /// </summary>
        [DllImport("picdb.dll", SetLastError = true)]
        public static extern int getPicAttr(string path, [MarshalAs(UnmanagedType.LPStr)] ref string schlagworte,
                 [MarshalAs(UnmanagedType.LPStr)] ref string kategorien,
                 [MarshalAs(UnmanagedType.LPStr)] ref string orte,
                 [MarshalAs(UnmanagedType.LPStr)] ref string personen,
                 [MarshalAs(UnmanagedType.LPStr)] ref string datmade,
                 [MarshalAs(UnmanagedType.LPStr)] ref string text,
                 [MarshalAs(UnmanagedType.LPStr)] ref string autor,
                 [MarshalAs(UnmanagedType.LPStr)] ref string kuenstler,
                 [MarshalAs(UnmanagedType.LPStr)] ref string kunstTitel,
                 [MarshalAs(UnmanagedType.LPStr)] ref string kunstDatum,
                 [MarshalAs(UnmanagedType.LPStr)] ref string einfuegeDatum,
                 ref int blitz,
                 ref int farbe,
                 [MarshalAs(UnmanagedType.LPStr)] ref string marke,
                 [MarshalAs(UnmanagedType.LPStr)] ref string modell,
                 [MarshalAs(UnmanagedType.LPStr)] ref string zeit,
                 [MarshalAs(UnmanagedType.LPStr)] ref string blende,
                 [MarshalAs(UnmanagedType.LPStr)] ref string fokus,
                 [MarshalAs(UnmanagedType.LPStr)] ref string belichtung,
                 [MarshalAs(UnmanagedType.LPStr)] ref string brennweite,
                 [MarshalAs(UnmanagedType.LPStr)] ref string extension,
                 [MarshalAs(UnmanagedType.LPStr)] ref string resolution,
                 [MarshalAs(UnmanagedType.LPStr)] ref string iptcAutor,
                 [MarshalAs(UnmanagedType.LPStr)] ref string iptcCaption,
                 [MarshalAs(UnmanagedType.LPStr)] ref string iptcInfos,
                 [MarshalAs(UnmanagedType.LPStr)] ref string iptcAutorname,
                 [MarshalAs(UnmanagedType.LPStr)] ref string iptcTitel,
                 [MarshalAs(UnmanagedType.LPStr)] ref string iptcRights,
                 [MarshalAs(UnmanagedType.LPStr)] ref string iptcSource,
                 [MarshalAs(UnmanagedType.LPStr)] ref string iptcObjectname,
                 [MarshalAs(UnmanagedType.LPStr)] ref string iptcCity,
                 [MarshalAs(UnmanagedType.LPStr)] ref string iptcState,
                 [MarshalAs(UnmanagedType.LPStr)] ref string iptcCounty,
                 [MarshalAs(UnmanagedType.LPStr)] ref string iptcCode,
                 [MarshalAs(UnmanagedType.LPStr)] ref string iptcCopyright,
                 [MarshalAs(UnmanagedType.LPStr)] ref string origfilename,
                 [MarshalAs(UnmanagedType.LPStr)] ref string iso,
                 ref int iptcUrgency,
                 ref int bytes,
                 ref Int64 id,
                 ref int src,
                 ref int magAlb,
                 ref int diaBild,
                 ref int mark,
                 ref int order,
                 ref int countDoubletten,
                 ref Int64 nIdWebuser,
                 ref Int16 nIsRaw,
                 ref Int64 nIdGruppe,
                 ref Int64 nIsSpecial,
                 ref Int64 favorit,
                 ref Int64 hasGPSData);

        #endregion DLL imports

        /// <summary>
        /// Runs before any member of this class is first used. If no DLL is found, GetMiveniaPath
        /// throws here, and every later use of the class fails with TypeInitializationException.
        /// </summary>
        static MiveniaAccessLayer()
        {
            // The tracer is disposed when the block ends, even if GetMiveniaPath throws.
            using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
            {
                string strMiveniaPath = GetMiveniaPath();
                // Flag 8 is LOAD_WITH_ALTERED_SEARCH_PATH, so dependencies of picdb.dll are looked
                // up in the DLL's own folder. The returned handle is not kept, and the module
                // stays loaded for the process.
                LoadLibraryEx(strMiveniaPath, IntPtr.Zero, 8);
            }
        }

        /// <summary>
        /// Search order: the assembly's folder, then the 'pixafepath' app setting, then the parent
        /// folder, then HKLM\SOFTWARE\mivenia\Programmverzeichnis. Returns a path to an existing
        /// file, or throws.
        /// </summary>
        public static string GetMiveniaPath()
        {
            using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
            {
                // Starts empty, so if the registry fallback finds no key, File.Exists("") is false
                // and the method throws.
                String miveniaPath = "";
                String path = "";
                try
                {
                    
                    // Location of the assembly that contains this class, which is not always the
                    // host executable.
                    string exePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                    //first: look for mivenia in app path
                    path = System.IO.Directory.GetParent(exePath).ToString();
                    if (File.Exists(Path.Combine(path, MiveniaDll)))
                    {
                        path = Path.Combine(path, MiveniaDll);
                        Logger.Debug("using mivenia dll from " + path);
                    }
                    else
                    {
                        //second: look in config file
                        path = System.Configuration.ConfigurationManager.AppSettings["pixafepath"];
                        // With no 'pixafepath' setting, path stays null and the parent folder is checked
                        // next.
                        if (path != null)
                        {
                            // Adds a trailing separator if missing. An empty 'pixafepath' value
                            // makes the index -1, which throws and lands in the catch below.
                            if (path[path.Length - 1] != '/' && path[path.Length - 1] != '\\')
                                path = path + '/';

                            // Turns each forward slash into two backslashes; for example "C:/prog"
                            // becomes "C:/prog/", then "C:\\prog\\", then "C:\\prog\\picdb.dll". A
                            // value such as "C:\prog\" passes through unchanged and becomes
                            // "C:\prog\picdb.dll".
                            path = path.Replace("/", @"\\");
                            path += MiveniaDll;
                        }
                        // File.Exists returns false for a null path, so a missing setting also
                        // leads to the parent-folder candidate.
                        if (!File.Exists(path))
                        {
                            //third: look in dir above
                            path = System.IO.Directory.GetParent(exePath).ToString();
                            // For an assembly in a drive root, GetParent returns null, ToString
                            // throws, and the catch leaves path at its earlier value.
                            path = System.IO.Directory.GetParent(path).ToString();
                            path += @"\picdb.dll";
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // Lookup errors are only logged; path keeps whatever candidate it held when
                    // the exception occurred, and the checks below still run.
                    Logger.Error("Problem finding mivenia dll: " + e.Message);
                }

                // Checked again because the else branch above ends on the parent-folder candidate
                // without testing whether that file exists.
                if (File.Exists(path))
                {
                    miveniaPath = path;
                    Logger.Debug("using mivenia dll from " + path);
                }
                else
                {
                    //if not: search in registry
                    RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\mivenia", false);
                    // Registry access errors here are not caught and propagate to the caller or to
                    // the static constructor.
                    if (key != null)
                    {
                        // If the value is absent, GetValue returns null and the concatenation
                        // yields just "\picdb.dll", which then fails the existence check.
                        miveniaPath = (string)key.GetValue("Programmverzeichnis");
                        miveniaPath += @"\picdb.dll";
                        key.Close();
                        Logger.Debug("using mivenia dll from registry: " + miveniaPath);
                    }
                }

                // Reached with no file when no candidate exists and either the registry key is
                // missing or the file it names does not exist.
                if (!File.Exists(miveniaPath))
                {
                    Logger.Error("unable to locate mivenia dll");

                    throw new Exception(@"Die erforderliche Programmdatei picdb.dll konnte nicht geladen werden. " + Environment.NewLine +
                              Environment.NewLine + "Diese Datei muss entweder selben Verzeichnis wie " + ProgrammName + " liegen " + Environment.NewLine +
                              @"a) oder es muss den Eintrag 'pixafepath' in der Konfigurationsdatei " + ProgrammName + ".config geben, der den Pfad der Datei enthält" + Environment.NewLine +
                              @"b) oder es muss die Datei ein Verzeichnis höber liegen, " + Environment.NewLine +
                              @"c) oder es muss der Eintrag in der Registry HK_LOCAL_MACHINE 'SOFTWARE\mivenia Programmverzeichnisdefiniert sein!");
                }

                // Always a path to an existing file at this point.
                return miveniaPath;
            }
        }

        /// <summary>
        /// Returns the registry value ServiceProxyURL from HKLM\SOFTWARE\mivenia. The result is ""
        /// when the key is missing or any exception occurs, and null when the key exists but has no
        /// such value.
        /// </summary>
        public static string GetMiveniaServiceProxy()
        {
            using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
            {
                String serviceProxy = "";
                try
                {
                    //search in registry for service proxy address
                    RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\mivenia", false);
                    if (key != null)
                    {
                        // A value that is not a string makes the cast throw; the catch then leaves
                        // serviceProxy as "".
                        serviceProxy = (string)key.GetValue("ServiceProxyURL");
                        key.Close();
                        Logger.Info("Verwende folgenden Service-Proxy: " + serviceProxy);
                    }
                }
                catch (System.Exception e)
                {
                    Logger.Error("Problem beim Ermitteln des Service-Proxies: " + e.Message);
                }
                return serviceProxy;
            }
        }

        /// <summary>
        /// Calls the native export and reports whether it found any additional files; out1 and out2
        /// are filled by the native side, and the native return code is not passed on.
        /// </summary>
        public static bool GetZusatzdateien(string path, out int count, ref string out1, ref string out2)
        {
            using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
            {
                long countZusatzdateien = 0;
                Zusatzdateien(path, ref countZusatzdateien, ref out1, ref out2);
                // Narrows the 64-bit native count to int; values outside the int range do not keep
                // their numeric value.
                count = (int)countZusatzdateien;
                // True only for a positive count; zero or a negative count gives false.
                return (countZusatzdateien > 0) ? true : false;
            }
        }
        /// <summary>
        /// Passes the name to the native side and discards the native return code.
        /// </summary>
        public static void SetTmpFileName(string name)
        {
            using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
            {
                WebSetTmpFile(name);
            }
        }

        /// <summary>
        /// Calls the native delete with no arguments, so it acts on whatever the native side holds
        /// from WebSetTmpFile; the return code is discarded.
        /// </summary>
        public static void DeleteTmpFile()
        {
            using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
            {
                WebDeleteTmpFile();
            }
        }
        /// <summary>
        /// Returns the native result code unchanged; no exception is raised for a failed login.
        /// </summary>
        public static int ConnectToDb(string user, string pass)
        {
            using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
            {
                return WebConnectToDB(user, pass);
            }
        }

        /// <summary>
        /// Forwards every ref argument to getPicAttr and returns its code. Three native outputs are
        /// not exposed to the caller.
        /// </summary>
        public static int GetImgAttr(string path, ref string schlagworte, ref string kategorien, ref string orte, ref string personen,
                    ref string datmade, ref string text, ref string autor, ref string kuenstler, ref string kunstTitel, ref string kunstDatum,
                    ref string einfuegeDatum, ref int blitz, ref int farbe, ref string marke, ref string modell, ref string zeit, ref string blende, ref string fokus, ref string belichtung, ref string brennweite,
                    ref string extension, ref string resolution, ref string iptcAutor, ref string iptcCaption, ref string iptcInfos, ref string iptcAutorname, ref string iptcTitel, ref string iptcRights, ref string iptcSource,
                    ref string iptcObjectname, ref string iptcCity, ref string iptcState, ref string iptcCounty, ref string iptcCode, ref string iptcCopyright, ref string origfilename, ref string iso, ref int iptcUrgency,
                    ref int bytes, ref long id, ref int src, ref int magAlb, ref int diaBild, ref int mark, ref int order, ref long idWebuser, ref long idGruppe, ref long isSpecial, ref long favorit)
        {
            using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
            {
                // Receive countDoubletten, isRaw and hasGPSData from the native call; they are
                // dropped when the method returns.
                long hasGPSData = 0;
                int countDoubletten = 0;
                Int16 isRaw = 0;

                return getPicAttr(path, ref schlagworte, ref kategorien, ref orte, ref personen,
                    ref datmade, ref text, ref autor, ref kuenstler, ref kunstTitel, ref kunstDatum,
                    ref einfuegeDatum,
                    ref blitz, ref farbe, ref marke, ref modell, ref zeit, ref blende, ref fokus, ref belichtung, ref brennweite,
                    ref extension, ref resolution, ref iptcAutor, ref iptcCaption, ref iptcInfos, ref iptcAutorname,
                    ref iptcTitel, ref iptcRights, ref iptcSource,
                    ref iptcObjectname, ref iptcCity, ref iptcState, ref iptcCounty, ref iptcCode, ref iptcCopyright,
                    ref origfilename, ref iso, ref iptcUrgency,
                    ref bytes, ref id, ref src, ref magAlb, ref diaBild, ref mark, ref order, ref countDoubletten,
                    ref idWebuser, ref isRaw, ref idGruppe, ref isSpecial, ref favorit, ref hasGPSData);
            }
        }
        /// <summary>
        /// Reads the marked count from the native side on every access; nothing is cached.
        /// </summary>
        public static int AnzahlMakiert
        {
            get
            {
                using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
                {
                    int nMarked = 0;
                    try
                    {
                        // The native return code is ignored; if the call leaves nMarked untouched,
                        // the property returns 0.
                        getCountMarked(ref nMarked);
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the native call, for example a missing entry point,
                        // is logged and the property still returns 0 instead of throwing.
                        Logger.Error("Access count marked: " + ex.Message);
                    }
                    return nMarked;
                }
            }
        }
    }
}
