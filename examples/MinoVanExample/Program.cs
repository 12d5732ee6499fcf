// Example for MinoVan (011): MinoVanExample <dictionary> word... [+word]
// Checks each word and prints corrections, stems, meanings and synonyms; for a wrong word those of its
// first correction. A word written as +word is added to the user dictionary (dict/<dictionary>.u,
// written when MinoVan is disposed).
using System;
using com.mivenia.minoVan;

class Program
{
    static void Main(string[] args)
    {
        using (var minoVan = new MinoVan(args[0]))
        {
            for (int i = 1; i < args.Length; i++)
            {
                bool add = args[i].StartsWith("+");
                minoVan.CurrentWord = add ? args[i].Substring(1) : args[i];
                Console.WriteLine("{0}: {1}", minoVan.CurrentWord, minoVan.IsCorrect ? "richtig" : "falsch");
                if (add)
                {
                    Console.WriteLine("  ins Benutzerwörterbuch aufgenommen: " + minoVan.Add());
                    continue;
                }
                if (!minoVan.IsCorrect && minoVan.Corrections.Count > 0)
                {
                    Console.WriteLine("  Korrekturen: " + string.Join(", ", minoVan.Corrections));
                    if (minoVan.HasCorrectWord) Console.WriteLine("  nur Groß/klein falsch: " + minoVan.CorrectWord);
                    minoVan.CurrentWord = minoVan.Corrections[0];
                    Console.WriteLine("  {0}:", minoVan.CurrentWord);
                }
                if (!minoVan.IsCorrect) continue;
                Console.WriteLine("  Stämme: " + string.Join(", ", minoVan.WordStems));
                foreach (string meaning in minoVan.Meanings)
                {
                    if (meaning.Length == 0) continue;
                    Console.Write("  Bedeutung " + meaning + ":");
                    foreach (string synonym in minoVan.GetSynonyms(meaning))
                    {
                        if (!string.IsNullOrEmpty(synonym)) Console.Write(" " + synonym + ";");
                    }
                    Console.WriteLine();
                }
            }
            Console.WriteLine("Benutzerwörterbuch: " + string.Join(", ", minoVan.UserDictionaryEntries));
            Console.WriteLine("richtig {0}, falsch {1}, nur Groß/klein falsch {2}", minoVan.CountCorrect, minoVan.CountWrong, minoVan.CountWrongCase);
        }
    }
}
