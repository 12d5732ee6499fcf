// Stands in for NHunspell's MyThes: reads a MyThes thesaurus .dat itself (WeCantSpell.Hunspell has no
// thesaurus). Layout: first line the encoding, then "word|n" followed by n lines "(pos)|syn|syn...".
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace NHunspell
{
    public class MyThes
    {
        private readonly string[] _lines;
        private readonly Dictionary<string, int> _entries = new Dictionary<string, int>();

        public MyThes(string datFile)
        {
            string encoding;
            using (var reader = new StreamReader(datFile, Encoding.ASCII))
            {
                encoding = reader.ReadLine().Trim().Replace("ISO8859", "ISO-8859");
            }
            _lines = File.ReadAllLines(datFile, Encoding.GetEncoding(encoding));
            for (int i = 1; i < _lines.Length; i++)
            {
                int bar = _lines[i].LastIndexOf('|');
                int count;
                if (bar > 0 && int.TryParse(_lines[i].Substring(bar + 1), out count))
                {
                    string word = _lines[i].Substring(0, bar).ToLowerInvariant();
                    if (!_entries.ContainsKey(word))
                    {
                        _entries.Add(word, i);
                    }
                    i += count;
                }
            }
        }

        /// <summary>
        /// Looks the word up (letter case ignored); when it has no entry, its stems are looked up.
        /// Returns null when nothing is found.
        /// </summary>
        public ThesResult Lookup(string word, Hunspell stemming)
        {
            int index;
            if (!_entries.TryGetValue(word.ToLowerInvariant(), out index))
            {
                foreach (string stem in stemming.Stem(word))
                {
                    if (_entries.TryGetValue(stem.ToLowerInvariant(), out index)) break;
                }
                if (index == 0) return null;
            }
            string entry = _lines[index];
            int count = int.Parse(entry.Substring(entry.LastIndexOf('|') + 1));
            var meanings = new List<ThesMeaning>();
            for (int i = index + 1; i <= index + count && i < _lines.Length; i++)
            {
                string[] parts = _lines[i].Split('|');
                var synonyms = new List<string>();
                for (int j = 1; j < parts.Length; j++)
                {
                    synonyms.Add(parts[j]);
                }
                // A meaning is named by its first synonym.
                meanings.Add(new ThesMeaning(synonyms.Count > 0 ? synonyms[0] : parts[0], synonyms));
            }
            return new ThesResult(meanings);
        }
    }
}
