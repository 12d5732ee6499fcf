// Stands in for NHunspell's ThesResult: the meanings MyThes found for a word.
using System.Collections.Generic;

namespace NHunspell
{
    public class ThesResult
    {
        public ThesResult(List<ThesMeaning> meanings)
        {
            Meanings = meanings;
        }

        public List<ThesMeaning> Meanings { get; private set; }
    }
}
