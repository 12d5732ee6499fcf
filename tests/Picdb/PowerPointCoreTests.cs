/*
 * Tests the PowerPoint core's access layer on the per-test database: finding the engine DLL,
 * logging in, filling a TreeView, and grouping or clearing marks. To check the grouping, Group
 * reads each picture's group number back through the administration core's GetImgAttr. Both layers
 * must therefore work on the same database and marks.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using Adm = com.mivenia.administration.core.MiveniaAccessLayer;
using Assert = Xunit.Assert;
using Ppt = mivenia.powerpoint.core.MiveniaAccessLayer;

namespace tests.Picdb
{
    public class PowerPointCoreTests : PicdbTest
    {
        [Fact]
        public void GetMiveniaPath_FindsTheEngineBesideTheAssembly()
        {
            // The engine path is the assembly's folder plus picdb.dll, joined with a backslash.
            Assert.Equal(Path.GetDirectoryName(typeof(Ppt).Assembly.Location) + "\\picdb.dll", Ppt.GetMiveniaPath());
        }

        [Fact]
        public void ConnectToDb_WrongPasswordGivesNoData()
        {
            var tv = new TreeView();
            // A failed login returns non-zero, and FillTree then leaves nothing below the root. A
            // correct login afterwards still succeeds.
            Assert.NotEqual(0, Ppt.ConnectToDb("admin", "falsch"));
            Ppt.FillTree(ref tv, Ppt.DbFunktion.Schlagworte);
            Assert.Empty(Paths(tv));
            Assert.Equal(0, Ppt.ConnectToDb("admin", "admin"));
        }

        [Fact]
        public void FillTree_LoadsTheWholeTree()
        {
            var tv = new TreeView();
            Ppt.ConnectToDb("gast", "gast");
            Ppt.FillTree(ref tv, Ppt.DbFunktion.Orte);
            // The root node carries the tree's name. Synonyme appears as one more branch under it.
            Assert.Equal("Orte", tv.Nodes[0].Text);
            Assert.Equal(new[] { "Deutschland", "Deutschland/Bayern", "Deutschland/Bayern/München", "Deutschland/Hamburg", "Italien",
                "Italien/Rom", "Synonyme", "Synonyme/Monaco di Baviera" }, Paths(tv));
        }

        [Fact]
        public void MarkierungenGruppieren_PutsTheMarkedPicturesInOneGroup()
        {
            Ppt.ConnectToDb("admin", "admin");
            Assert.True(Ppt.MarkierungenGruppieren());
            // Both marked pictures get group 1, and the unmarked one stays at 0.
            Assert.Equal(new long[] { 1, 1, 0 }, new[] { Group("/bilder/2019/dackel.jpg"), Group("/bilder/2020/strand.jpg"), Group("/bilder/2019/katze.jpg") });
        }

        [Fact]
        public void MarkierungenEntfernen_ClearsTheUsersMarks_ThenNothingToGroup()
        {
            Ppt.ConnectToDb("admin", "admin");
            Assert.True(Ppt.MarkierungenEntfernen());
            // The cleared count is read through the administration layer. With nothing marked,
            // grouping returns false.
            Assert.Equal(0, Adm.AnzahlMakiert);
            Assert.False(Ppt.MarkierungenGruppieren());
        }

        private static long Group(string path)
        {
            string s = "";
            int i = 0;
            long id = 0, group = 0;
            // Only the slot written to group matters. Every other output goes to a throwaway
            // variable of its type.
            Adm.GetImgAttr(path, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref i, ref i, ref s, ref s,
                ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s,
                ref s, ref s, ref s, ref s, ref s, ref i, ref i, ref id, ref i, ref i, ref i, ref i, ref i, ref id, ref group, ref id, ref id);
            return group;
        }
    }
}
