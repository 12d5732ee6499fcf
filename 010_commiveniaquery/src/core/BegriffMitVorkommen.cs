/*
 * Pairs a term with an integer count, which can be given as an int or as text that is parsed when
 * the object is built.
 */
namespace com.mivenia.query.core
{
    public class BegriffMitVorkommen
    {
        private int _anzahlBilder;
        private string _begriff;

        public BegriffMitVorkommen(string begriff, int anzahl)
        {
            Begriff = begriff;
            AnzahlBilder = anzahl;
        }

        public BegriffMitVorkommen(string begriff, string anzahl)
        {
            Begriff = begriff;
            // int.Parse throws on null, non-numeric or out-of-range text: "12" gives 12, but "12a"
            // fails and no object is created.
            AnzahlBilder = int.Parse(anzahl);
        }

        public int AnzahlBilder
        {
            get { return _anzahlBilder; }
            set { _anzahlBilder = value; }
        }

        public string Begriff
        {
            get { return _begriff; }
            set { _begriff = value; }
        }
    }
}
