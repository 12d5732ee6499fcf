/*
 * Tests the spelling and thesaurus class against a small dictionary. Each test copies the three
 * dictionary files under a new unique name, opens MinoVan on that name, sets CurrentWord and
 * checks what is computed for it; Dispose deletes every file of that name. The copies keep words
 * added or saved to the user dictionary away from other tests and from the original files. One
 * test reopens the same name to see what disposal kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using Assert = Xunit.Assert;

namespace tests.MinoVan
{
    /// <summary>Runs MinoVan on a copy of the small dictionary and thesaurus in tests/MinoVan/dict (klein.a/.d/.t).</summary>
    public class MinoVanTests : IDisposable
    {
        /// <summary>
        /// The dict folder beside the assembly that holds MinoVan. The copies are made there
        /// because MinoVan is opened by name only.
        /// </summary>
        private static readonly string DictDir = Path.Combine(Path.GetDirectoryName(typeof(com.mivenia.minoVan.MinoVan).Assembly.Location), "dict");
        /// <summary>
        /// The GUID suffix gives each test instance a dictionary name of its own.
        /// </summary>
        private readonly string _name = "klein" + Guid.NewGuid().ToString("N");

        public MinoVanTests()
        {
            foreach (string ext in new[] { ".a", ".d", ".t" })
            {
                File.Copy(Path.Combine(DictDir, "klein" + ext), Path.Combine(DictDir, _name + ext));
            }
        }

        public void Dispose()
        {
            // The pattern also removes any other file created under that name, not only the three
            // copies.
            foreach (string file in Directory.GetFiles(DictDir, _name + ".*"))
            {
                File.Delete(file);
            }
        }

        private com.mivenia.minoVan.MinoVan Open()
        {
            return new com.mivenia.minoVan.MinoVan(_name);
        }

        [Fact]
        public void CorrectWord_IsCorrectWithStem()
        {
            using (var minoVan = Open())
            {
                // The surrounding spaces are trimmed: CorrectWord answers 'Hause', and its stem is
                // 'Haus'.
                minoVan.CurrentWord = " Hause ";

                Assert.True(minoVan.IsCorrect);
                Assert.Equal("Hause", minoVan.CorrectWord);
                Assert.Equal(new[] { "Haus" }, minoVan.WordStems);
                Assert.Empty(minoVan.Corrections);
            }
        }

        [Fact]
        public void WrongWord_HasCorrectionsAndNoStemsOfTheWordBefore()
        {
            using (var minoVan = Open())
            {
                minoVan.CurrentWord = "Tisch";
                // Setting a wrong word after a correct one must drop the stems of the first word
                // rather than keep them.
                minoVan.CurrentWord = "Tsich";

                Assert.False(minoVan.IsCorrect);
                Assert.Contains("Tisch", minoVan.Corrections);
                Assert.False(minoVan.HasCorrectWord);
                Assert.Empty(minoVan.WordStems);
            }
        }

        [Fact]
        public void WronglyCasedWord_HasTheCorrectlyCasedWord()
        {
            using (var minoVan = Open())
            {
                // A word known only with other casing counts as wrong, yet HasCorrectWord offers
                // the properly cased form.
                minoVan.CurrentWord = "berlin";

                Assert.False(minoVan.IsCorrect);
                Assert.True(minoVan.HasCorrectWord);
                Assert.Equal("Berlin", minoVan.CorrectWord);
            }
        }

        [Fact]
        public void MultiPartTerm_EveryPartIsCheckedBracketsDropped()
        {
            using (var minoVan = Open())
            {
                // Brackets, nested ones too, are stripped, and each part is checked on its own.
                minoVan.CurrentWord = "(Haus (schön))";
                Assert.True(minoVan.IsMultiPart);
                Assert.True(minoVan.IsCorrect);

                // One unknown part makes the whole term wrong. Multi-part terms get no
                // corrections, and CorrectWord carries a message instead.
                minoVan.CurrentWord = "Haus Baumm";
                Assert.False(minoVan.IsCorrect);
                Assert.Empty(minoVan.Corrections);
                Assert.Equal("kein Vorschlag zur Korrektur von 'Haus Baumm'", minoVan.CorrectWord);
            }
        }

        [Fact]
        public void MeaningsAndSynonyms_FoundThroughTheStem()
        {
            using (var minoVan = Open())
            {
                minoVan.CurrentWord = "Hause";

                // The stem of 'Hause' leads to its two meanings.
                Assert.Equal(new[] { "Haus", "Familie" }, minoVan.Meanings);
                var annotated = new List<string>();
                // CurrentAnnotation belongs to the synonym yielded last, so it is read inside the
                // loop. The last entry is an empty synonym that carries only the annotation.
                foreach (string synonym in minoVan.GetSynonyms("Haus"))
                {
                    annotated.Add(synonym + "|" + minoVan.CurrentAnnotation);
                }
                Assert.Equal(new[] { "Haus|", "Gebäude|", "Heim|ugs.", "|ugs." }, annotated);
                Assert.Equal(new[] { "Haus", "Gebäude", "Heim", "Familie", "Geschlecht" }, minoVan.AllSynonyms);

                minoVan.CurrentWord = "Tisch";
                // A word without a thesaurus entry gives one empty meaning, not an empty list.
                Assert.Equal(new[] { "" }, minoVan.Meanings);
            }
        }

        [Fact]
        public void Add_WordAndWordWithAffixOfAnExample()
        {
            using (var minoVan = Open())
            {
                minoVan.CurrentWord = "Mivenia";
                // Add answers true when it adds the word and false when the word is already known.
                Assert.True(minoVan.Add());
                Assert.True(minoVan.IsCorrect);
                Assert.False(minoVan.Add());

                minoVan.CurrentWord = "Kasten";
                // The example word lends its affixes: after 'Kasten' is added like 'Tisch', the
                // form 'Kastene' is accepted. The entry list comes back sorted.
                Assert.True(minoVan.Add("Tisch"));
                minoVan.CurrentWord = "Kastene";
                Assert.True(minoVan.IsCorrect);
                Assert.Equal(new[] { "Kasten", "Mivenia" }, minoVan.UserDictionaryEntries);

                minoVan.CurrentWord = "Kiste";
                // An example the dictionary does not know has no affixes to copy, so Add refuses.
                Assert.False(minoVan.Add("Unbekannt"));
            }
        }

        [Fact]
        public void MultiPartAdd_AddsOnlyTheUnknownParts()
        {
            using (var minoVan = Open())
            {
                minoVan.CurrentWord = "Haus Mivenia";

                // Known parts such as 'Haus' are skipped; only the unknown part goes to the user
                // dictionary.
                Assert.True(minoVan.Add());
                Assert.True(minoVan.IsCorrect);
                Assert.Equal(new[] { "Mivenia" }, minoVan.UserDictionaryEntries);

                // a part in brackets is checked without them, and added so
                minoVan.CurrentWord = "Haus (Zwergel)";
                Assert.True(minoVan.Add());
                Assert.True(minoVan.IsCorrect);
                Assert.Equal(new[] { "Mivenia", "Zwergel" }, minoVan.UserDictionaryEntries);
            }
        }

        [Fact]
        public void UserDictionary_SavedOnDisposeAndReadBack()
        {
            using (var minoVan = Open())
            {
                minoVan.CurrentWord = "Mivenia";
                minoVan.Add();
                minoVan.CurrentWord = "Kasten";
                minoVan.Add("Tisch");

                // Saving a list replaces the user dictionary: the added word drops out, and the
                // new one is in, sorted.
                minoVan.SaveUserDictionary(new List<string> { "Zwergel", "Kasten" });

                minoVan.CurrentWord = "Mivenia";
                Assert.False(minoVan.IsCorrect);
                Assert.Equal(new[] { "Kasten", "Zwergel" }, minoVan.UserDictionaryEntries);
            }
            // A second instance on the same name sees what the first kept when it was disposed.
            // The entry written from the plain list no longer accepts 'Kastene'.
            using (var minoVan = Open())
            {
                minoVan.CurrentWord = "Zwergel";
                Assert.True(minoVan.IsCorrect);
                minoVan.CurrentWord = "Kastene";
                Assert.False(minoVan.IsCorrect);
                Assert.Equal(new[] { "Kasten", "Zwergel" }, minoVan.UserDictionaryEntries);
                // An empty list clears the user dictionary, as the third instance shows.
                minoVan.SaveUserDictionary(new List<string>());
            }
            using (var minoVan = Open())
            {
                minoVan.CurrentWord = "Zwergel";
                Assert.False(minoVan.IsCorrect);
                Assert.Empty(minoVan.UserDictionaryEntries);
            }
        }

        [Fact]
        public void Statistics_CountCorrectWrongAndWrongCaseUntilCleared()
        {
            using (var minoVan = Open())
            {
                // 'Haus' and the empty string count as correct, 'Huas' as wrong and 'berlin' as
                // wrong case, giving 2, 1 and 1.
                foreach (string word in new[] { "Haus", "", "Huas", "berlin" })
                {
                    minoVan.CurrentWord = word;
                }

                Assert.Equal(new[] { 2, 1, 1 }, new[] { minoVan.CountCorrect, minoVan.CountWrong, minoVan.CountWrongCase });
                minoVan.ClearStatistics();
                Assert.Equal(new[] { 0, 0, 0 }, new[] { minoVan.CountCorrect, minoVan.CountWrong, minoVan.CountWrongCase });
            }
        }

        [Fact]
        public void MissingDictionary_IsReported()
        {
            // Without the thesaurus copy, the constructor fails with an ApplicationException whose
            // message names the missing file.
            File.Delete(Path.Combine(DictDir, _name + ".t"));

            var error = Assert.Throws<ApplicationException>(() => Open());
            Assert.Contains(_name + ".t", error.Message);
        }
    }
}
