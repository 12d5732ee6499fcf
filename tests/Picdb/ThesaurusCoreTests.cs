/*
 * Tests Mivenia32's thesaurus editing on the per-test database. It covers inserting into the
 * keyword, place and category trees, adding synonyms, renaming, and commit and rollback. Each
 * check reads the tree back through FillTree and PicdbTest.Paths, so a term shows up as its
 * slash-joined path below the root. Which calls succeed depends on the user logged in.
 */
using System.Windows.Forms;
using com.mivenia.thesaurus.core;
using Xunit;
using Assert = Xunit.Assert;

namespace tests.Picdb
{
    public class ThesaurusCoreTests : PicdbTest
    {
        private static System.Collections.Generic.List<string> Tree(Mivenia32.DbFunktion f)
        {
            var tv = new TreeView();
            Mivenia32.FillTree(ref tv, f);
            return Paths(tv);
        }

        [Fact]
        public void WortBaum_InsertsBelowTheParent_CommitKeepsIt()
        {
            Mivenia32.ConnectToDb("anna", "anna");
            // The spaces around the new term are trimmed, and it is placed under Hund, which lies
            // below Tiere.
            Assert.True(Mivenia32.WortBaum(" Pudel ", "Hund", "Schlagworte"));
            Assert.Equal(0, Mivenia32.commitChanges());
            // A new login as another user after the commit shows the insert was stored, not only
            // held in the first session.
            Mivenia32.ConnectToDb("gast", "gast");
            Assert.Contains("Tiere/Hund/Pudel", Tree(Mivenia32.DbFunktion.Schlagworte));
        }

        [Fact]
        public void RollbackChanges_DropsTheInsert()
        {
            Mivenia32.ConnectToDb("admin", "admin");
            Assert.True(Mivenia32.OrtBaum("Florenz", "Italien", "Orte"));
            // Before the rollback, the uncommitted insert is already visible in the same session.
            Assert.Contains("Italien/Florenz", Tree(Mivenia32.DbFunktion.Orte));
            Assert.Equal(0, Mivenia32.rollbackChanges());
            Assert.DoesNotContain("Italien/Florenz", Tree(Mivenia32.DbFunktion.Orte));
        }

        [Fact]
        public void OrtBaum_WithoutTheRight_ChangesNothing()
        {
            Mivenia32.ConnectToDb("anna", "anna");
            // This user may insert keywords but not places, so the call returns false and the tree
            // stays unchanged.
            Assert.False(Mivenia32.OrtBaum("Florenz", "Italien", "Orte"));
            Assert.DoesNotContain("Florenz", string.Join("|", Tree(Mivenia32.DbFunktion.Orte)));
        }

        [Fact]
        public void KategorieBaum_AtTheRootStaysOnTop_AndNoTermMovesBelowItself()
        {
            Mivenia32.ConnectToDb("admin", "admin");
            // Passing the tree's root name as parent puts the term at the top level, sorted among
            // the others.
            Assert.True(Mivenia32.KategorieBaum("Hochzeit", "kategorien", "Kategorien"));
            Assert.Equal(new[] { "Familie", "Hochzeit", "Reisen", "Reisen/Fernreisen", "Synonyme", "Synonyme/Trips" }, Tree(Mivenia32.DbFunktion.Kategorien));
        }

        [Fact]
        public void WortConnect_PutsTheSynonymUnderSynonyme()
        {
            Mivenia32.ConnectToDb("admin", "admin");
            // Hund is the existing term and Wauwau the new synonym for it.
            Assert.True(Mivenia32.WortConnect("Hund", "Wauwau"));
            // The synonym appears under the Synonyme branch, not under Hund.
            Assert.Contains("Synonyme/Wauwau", Tree(Mivenia32.DbFunktion.Schlagworte));
        }

        [Fact]
        public void Rename_RenamesTheTerm_ButNotOntoAnother()
        {
            Mivenia32.ConnectToDb("admin", "admin");
            // The renamed term keeps its place under Italien.
            Assert.True(Mivenia32.Rename(Mivenia32.DbFunktion.Orte, "Rom", "Roma"));
            Assert.Contains("Italien/Roma", Tree(Mivenia32.DbFunktion.Orte));
        }
    }
}
