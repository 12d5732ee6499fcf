/*
 * Base for the picture-database tests. Each instance points the PICDB_DATABASE environment
 * variable at its own temp file, and Dispose restores the previous value and deletes the file.
 * Paths turns a filled TreeView into slash-joined strings, and All drains a paged select call into
 * a list of paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace tests.Picdb
{
    /// <summary>Each test works on a fresh copy of the sample database of the picdb stand-in (PICDB_DATABASE).</summary>
    public abstract class PicdbTest : IDisposable
    {
        /// <summary>
        /// Shape of the paged selects: call counts up from 0, and each call reports end, rows and
        /// the path of one row.
        /// </summary>
        public delegate int Select(int call, ref int end, ref int rows, ref string path);

        private readonly string _db = Path.Combine(Path.GetTempPath(), "picdb-" + Guid.NewGuid() + ".sqlite");
        /// <summary>
        /// Read when the field is initialised, before the constructor overwrites the variable.
        /// Dispose therefore puts back the old value, which may be null.
        /// </summary>
        private readonly string _before = Environment.GetEnvironmentVariable("PICDB_DATABASE");

        protected PicdbTest()
        {
            Environment.SetEnvironmentVariable("PICDB_DATABASE", _db);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PICDB_DATABASE", _before);
            File.Delete(_db);
        }

        /// <summary>The tree as "A/B/C" paths below the root.</summary>
        protected static List<string> Paths(TreeView tv)
        {
            var result = new List<string>();
            // Starts below the first root node, so the root's own text is left out.
            Collect(tv.Nodes[0].Nodes, "", result);
            return result;
        }

        private static void Collect(TreeNodeCollection nodes, string prefix, List<string> result)
        {
            foreach (TreeNode n in nodes)
            {
                result.Add(prefix + n.Text);
                // Depth first: each node is listed before its children.
                Collect(n.Nodes, prefix + n.Text + "/", result);
            }
        }

        protected static List<string> All(Select select)
        {
            var result = new List<string>();
            int end = 0, rows = 0;
            string path = "";
            // Stops on a set end flag, a non-zero return or zero rows. A call that sets end but
            // still reports a row has its path added, and only the next iteration stops.
            for (int call = 0; end == 0 && select(call, ref end, ref rows, ref path) == 0 && rows > 0; call++)
                result.Add(path);
            return result;
        }
    }
}
