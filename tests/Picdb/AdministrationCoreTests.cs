/*
 * Tests the administration core's MiveniaAccessLayer on the per-test database file that PicdbTest
 * points to, logged in as admin. Single pictures are read through GetImgAttr's long list of ref
 * outputs and through GetZusatzdateien. Path lists come from the paged select calls, collected by
 * PicdbTest.All. The counts checked describe the sample: seven pictures, two of them marked, one
 * raw and one special.
 */
using Xunit;
using Adm = com.mivenia.administration.core.MiveniaAccessLayer;
using Assert = Xunit.Assert;

namespace tests.Picdb
{
    public class AdministrationCoreTests : PicdbTest
    {
        public AdministrationCoreTests()
        {
            // xUnit builds a new instance before each test, so every test starts with its own
            // admin session.
            Adm.ConnectToDb("admin", "admin");
        }

        [Fact]
        public void GetImgAttr_ReadsThePicture()
        {
            // Unwanted outputs share one variable per type. Each shared variable ends up holding
            // whatever GetImgAttr writes to it last.
            string sw = "", kat = "", orte = "", pers = "", made = "", marke = "", s = "";
            int i = 0, bytes = 0, mark = 0;
            long id = 0, l = 0;
            // A return of 0 means the path was found.
            Assert.Equal(0, Adm.GetImgAttr("/bilder/2019/dackel.jpg", ref sw, ref kat, ref orte, ref pers, ref made, ref s, ref s, ref s, ref s,
                ref s, ref s, ref i, ref i, ref marke, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s,
                ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref i, ref bytes, ref id, ref i, ref i, ref i, ref mark,
                ref i, ref l, ref l, ref l, ref l));
            // Persons come back as one comma-joined string, and the date comes back as
            // year-month-day with hours, minutes and seconds.
            Assert.Equal(new object[] { "Dackel", "Familie", "München", "Anna,Schmidt", "2019-06-01 10:12:00", "Nikon", 812345, 1L, 1 },
                new object[] { sw, kat, orte, pers, made, marke, bytes, id, mark });
            // An unknown path gives a non-zero code.
            Assert.NotEqual(0, Adm.GetImgAttr("/bilder/fehlt.jpg", ref sw, ref kat, ref orte, ref pers, ref made, ref s, ref s, ref s, ref s,
                ref s, ref s, ref i, ref i, ref marke, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s,
                ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref i, ref bytes, ref id, ref i, ref i, ref i, ref mark,
                ref i, ref l, ref l, ref l, ref l));
        }

        [Fact]
        public void GetZusatzdateien_GivesTheExtraFiles()
        {
            string a = "", b = "";
            int count;
            // True with the count and the two extra file paths for a picture that has them, false
            // for one that has none.
            Assert.True(Adm.GetZusatzdateien("/bilder/2020/rom.jpg", out count, ref a, ref b));
            Assert.Equal(new object[] { 2, "/bilder/2020/rom.xmp", "/bilder/2020/rom.nef" }, new object[] { count, a, b });
            Assert.False(Adm.GetZusatzdateien("/bilder/2020/strand.jpg", out count, ref a, ref b));
        }

        [Fact]
        public void DeleteImage_RemovesThePicture()
        {
            // Picture 3 is the marked strand picture. After deleting it, one mark and six of the
            // seven pictures remain.
            Assert.Equal(0, Adm.DeleteImage(3));
            Assert.Equal(new[] { "/bilder/2019/dackel.jpg" }, All(Adm.SelectMarked));
            Assert.Equal(6, All(Adm.SelectAllImages).Count);
        }

        [Fact]
        public void DynamicSelectToKeyWord_FindsThroughTreesAndSynonyms()
        {
            // -s and -o take terms from the keyword and place trees, so pictures filed under
            // narrower terms below Tiere and Bayern are found as well.
            Assert.Equal(new[] { "/bilder/2019/dackel.jpg", "/bilder/2021/hund.nef", "/bilder/kopien/dackel.jpg" },
                All((int c, ref int e, ref int r, ref string p) => Adm.DynamicSelectToKeyWord(c, "dynamicselect -s Tiere -o Bayern", ref e, ref r, ref p, 0, 0)));
            // -d narrows the keyword hit to one year.
            Assert.Equal(new[] { "/bilder/2021/hund.nef" },
                All((int c, ref int e, ref int r, ref string p) => Adm.DynamicSelectToKeyWord(c, "dynamicselect -s Hund -d 2021", ref e, ref r, ref p, 0, 0)));
            // -p takes a person as a comma-separated pair, here combined with a category.
            Assert.Equal(new[] { "/bilder/2019/katze.jpg" },
                All((int c, ref int e, ref int r, ref string p) => Adm.DynamicSelectToKeyWord(c, "dynamicselect -p Max,Müller -k Familie", ref e, ref r, ref p, 2, 0)));
        }

        [Fact]
        public void SelectMarked_GivesTheMarkedPaths()
        {
            Assert.Equal(new[] { "/bilder/2019/dackel.jpg", "/bilder/2020/strand.jpg" }, All(Adm.SelectMarked));
        }

        [Fact]
        public void SelectAll_GivesAllRawAndSpecialPictures()
        {
            // Seven pictures in all, of which exactly one is raw and one is special.
            Assert.Equal(7, All(Adm.SelectAllImages).Count);
            Assert.Equal(new[] { "/bilder/2021/hund.nef" }, All(Adm.SelectAllRawImages));
            Assert.Equal(new[] { "/bilder/2021/wald.jpg" }, All(Adm.SelectAllSpcImages));
        }
    }
}
