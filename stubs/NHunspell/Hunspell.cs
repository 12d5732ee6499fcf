// Stands in for NHunspell's Hunspell class: only the members MinoVan (011) calls. Spelling, suggestions,
// stems and added words are handed on to WeCantSpell.Hunspell.
using System;
using System.Collections.Generic;
using System.Linq;
using WeCantSpell.Hunspell;

namespace NHunspell
{
    public class Hunspell : IDisposable
    {
        private readonly WordList _words;

        public Hunspell(string affFile, string dictFile)
        {
            _words = WordList.CreateFromFiles(dictFile, affFile);
        }

        public bool Spell(string word)
        {
            return _words.Check(word);
        }

        public List<string> Suggest(string word)
        {
            return _words.Suggest(word).ToList();
        }

        public List<string> Stem(string word)
        {
            var stems = new List<string>();
            SpellCheckResult result = _words.CheckDetails(word);
            if (result.Correct)
            {
                // A word standing in the dictionary as it is has no other root: it is its own stem.
                stems.Add(string.IsNullOrEmpty(result.Root) ? word : result.Root);
            }
            return stems;
        }

        public bool Add(string word)
        {
            return _words.Add(word);
        }

        /// <summary>Adds word with the affix flags of the dictionary word example.</summary>
        public bool AddWithAffix(string word, string example)
        {
            WordEntryDetail[] details = _words[example];
            return details != null && details.Length > 0 && _words.Add(word, details[0]);
        }

        public void Dispose()
        {
        }
    }
}
