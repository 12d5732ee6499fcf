// Stand-in for the Windows shell (Shell32, COM): a folder's items and their extended properties. The summary
// properties (title, subject, author, keywords, comments) are the ones Windows keeps in an image's EXIF XP tags;
// Debian's exiftool reads them.
using System.Diagnostics;
using System.IO;

namespace Shell32
{
    public class Shell
    {
        /// <summary>The folder, or null when it does not exist.</summary>
        public Folder NameSpace(object dir)
        {
            return Directory.Exists((string)dir) ? new Folder((string)dir) : null;
        }
    }

    public class ShellClass : Shell
    {
    }

    public class Folder
    {
        private readonly string _dir;

        internal Folder(string dir)
        {
            _dir = dir;
        }

        /// <summary>The item of that name, or null when there is none.</summary>
        public FolderItem ParseName(string name)
        {
            string path = Path.Combine(_dir, name);
            return File.Exists(path) ? new ShellFolderItem(path) : null;
        }
    }

    public class FolderItem
    {
        internal FolderItem(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }

    public class ShellFolderItem : FolderItem
    {
        private const string SummaryInformation = "{F29F85E0-4FF9-1068-AB91-08002B27B3D9} ";
        // Property ids 2..6 of the summary information set.
        private static readonly string[] Tags = { "XPTitle", "XPSubject", "XPAuthor", "XPKeywords", "XPComment" };
        private string[] _values;

        internal ShellFolderItem(string path) : base(path)
        {
        }

        /// <summary>A summary property ("{F29F85E0-...} id") as text, the keywords as a list; null when not set.</summary>
        public object ExtendedProperty(string name)
        {
            int id;
            if (!name.StartsWith(SummaryInformation) || !int.TryParse(name.Substring(SummaryInformation.Length), out id) || id < 2 || id > 6)
            {
                return null;
            }
            if (_values == null)
            {
                ProcessStartInfo psi = new ProcessStartInfo("exiftool", "-s3 -f -" + string.Join(" -", Tags) + " \"" + Path + "\"")
                {
                    UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true,
                    StandardOutputEncoding = System.Text.Encoding.UTF8
                };
                using (Process p = Process.Start(psi))
                {
                    _values = p.StandardOutput.ReadToEnd().Split('\n');
                    p.WaitForExit();
                }
            }
            string v = id - 2 < _values.Length ? _values[id - 2].TrimEnd('\r') : "-";
            if (v == "-" || v.Length == 0) return null;
            return id == 5 ? (object)v.Split(';') : v;
        }
    }
}
