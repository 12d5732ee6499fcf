// Stands in for NHunspell's ThesMeaning: one meaning of a thesaurus entry, as MinoVan (011) reads it.
using System.Collections.Generic;

namespace NHunspell
{
    public class ThesMeaning
    {
        public ThesMeaning(string description, List<string> synonyms)
        {
            Description = description;
            Synonyms = synonyms;
        }

        public string Description { get; private set; }

        public List<string> Synonyms { get; private set; }
    }
}
