/*
 * Wraps a Hunspell spell checker and a MyThes thesaurus, both loaded from files in a dict folder
 * beside the executing assembly, to check one word or space-separated phrase at a time. Assigning
 * CurrentWord runs the whole check and fills the fields that the result properties read, so those
 * properties reflect only the latest assignment. Words accepted through the Add methods go into
 * the engine and into a list that Dispose writes to the user file, which the constructor reads
 * back on the next start. Counters tally correct, wrong and wrong-case checks until
 * ClearStatistics resets them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using NHunspell;

namespace com.mivenia.minoVan
{
    public class MinoVan : IDisposable
    {
        private readonly string _fileWithoutExtension;
        private readonly string _fileNameAff;
        private readonly string _fileNameDic;
        private readonly string _fileNameThes;
        private readonly string _fileNameUser;
        /// <summary>
        /// Every entry the engine accepted during this instance's lifetime; Dispose writes exactly
        /// this list to the user file.
        /// </summary>
        private readonly List<Addition> _lstSpellingEngineAdditions = new List<Addition>();
        /// <summary>
        /// Parts of the last multi-part word, kept so that Add() can work on the same parts the
        /// check saw.
        /// </summary>
        private readonly List<string> _lstMultipartWords = new List<string>();
        private Hunspell _spellingEngine;
        private MyThes _thesaurusEngine;
        private string _currentWord;
        private string _correctWord;
        /// <summary>
        /// The annotation and meaning are set as a side effect while AllSynonyms or GetSynonyms is
        /// enumerated, so they describe the item just yielded.
        /// </summary>
        private string _currentAnnotation;
        private string _currentMeaning;
        private List<string> _correctionSuggestions;
        private List<string> _wordStems;
        private ThesResult _synonyms;
        private bool _hasCorrectWord;
        private bool _isCorrect;
        private bool _isEmpty;
        private bool _isMultiPart;
        /// <summary>
        /// Each assignment to CurrentWord raises exactly one of these three counters.
        /// </summary>
        private int _countCorrect;
        private int _countWrong;
        private int _countWrongCase;

        public string CurrentWord
        {
            get { return _currentWord; }
            set
            {
                // State from the previous word is reset first; _isCorrect needs no reset because
                // every path below assigns it.
                _correctWord = "";
                _hasCorrectWord = false;
                _isMultiPart = false;
                _isEmpty = false;
                _currentWord = value.Trim();
                // An empty or blank value counts as correct and, through the else branch further
                // down, raises _countCorrect.
                if (String.IsNullOrEmpty(_currentWord))
                {
                    _isCorrect = _isEmpty = true;
                }
                // 07/2016, entferne Klammern, wenn der Begriff ganz in Klammern steht
                if (!_isEmpty)
                {
                    string klammerfrei = "";
                    if (BegriffIstGeklammert(_currentWord, ref klammerfrei))
                    {
                        _currentWord = klammerfrei;
                    }
                }
                // The space test runs after bracket removal, so "(big house)" is first reduced to
                // "big house" and then split into "big" and "house".
                if (_currentWord.Contains(" "))
                {
                    _isMultiPart = true;
                    _lstMultipartWords.Clear();
                    foreach (string teilbegriff in _currentWord.Split(' '))
                    {
                        // Consecutive spaces produce empty parts, which are kept in the list.
                        _lstMultipartWords.Add(teilbegriff.Trim());
                    }
                }
                if (!_isEmpty)
                {
                    if (_isMultiPart)
                    {
                        string trimmed = "";
                        foreach (string begriff in _lstMultipartWords)
                        {
                            // Each part loses its own outer brackets before the check, and the
                            // loop stops at the first wrong part, leaving _isCorrect false.
                            _isCorrect = _spellingEngine.Spell(BegriffIstGeklammert(begriff, ref trimmed) ? trimmed : begriff);
                            if (!_isCorrect)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        _isCorrect = _spellingEngine.Spell(_currentWord);
                    }
                }
                if (!_isCorrect)
                {
                    // Suggestions are fetched only for single words; a wrong multi-part word gets
                    // neither suggestions nor a case fix.
                    if (!_isMultiPart)
                    {
                        _correctionSuggestions = _spellingEngine.Suggest(_currentWord);
                        foreach (string suggestion in _correctionSuggestions)
                        {
                            // A suggestion that differs only in letter case marks the word as
                            // wrongly cased: for "berlin" with suggestion "Berlin", CorrectWord
                            // becomes "Berlin" and CountWrongCase rises instead of CountWrong.
                            if (suggestion.Equals(_currentWord, StringComparison.CurrentCultureIgnoreCase))
                            {
                                _correctWord = suggestion;
                                _hasCorrectWord = true;
                                break;
                            }
                        }
                    }
                    if (_hasCorrectWord)
                    {
                        ++_countWrongCase;
                    }
                    else
                    {
                        ++_countWrong;
                    }
                }
                else
                {
                    ++_countCorrect;
                    _wordStems = _spellingEngine.Stem(_currentWord);
                    // The thesaurus is asked for the word itself first; only when that yields null
                    // is the first stem tried, for example an inflected form whose base form has
                    // an entry.
                    _synonyms = _thesaurusEngine.Lookup(_currentWord, _spellingEngine);
                    if (_synonyms == null && _wordStems.Count > 0)
                    {
                        _synonyms = _thesaurusEngine.Lookup(_wordStems[0], _spellingEngine);
                    }
                }
            }
        }

        /// <summary>
        /// Strips exactly one outer pair of matching brackets of the four kinds: "(Haus)" gives
        /// "Haus" and true, "((x))" gives "(x)", and "(a] " gives the input unchanged and false.
        /// The ref argument must not be null, so callers pass "".
        /// </summary>
        private static bool BegriffIstGeklammert(string begriff, ref string klammerfrei)
        {
            if (klammerfrei == null) throw new ArgumentNullException("klammerfrei");
            klammerfrei = begriff;
            // Ersetzt Klammern, wenn der gesamte Begriff in Klammern steht - true wenn das Ersetzen stattgefunden hat
            if ((begriff.StartsWith("(") && begriff.EndsWith(")")) || (begriff.StartsWith("[") && begriff.EndsWith("]")) || (begriff.StartsWith("{") && begriff.EndsWith("}")) || (begriff.StartsWith("<") && begriff.EndsWith(">")))
            {
                klammerfrei = begriff.Substring(1, begriff.Length - 2);
                klammerfrei = klammerfrei.Trim();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Evaluated lazily on each enumeration: the words are copied, sorted and yielded, with
        /// affixes left out.
        /// </summary>
        public IEnumerable<string> UserDictionaryEntries
        {
            get
            {
                var lst = new List<string>();
                foreach (Addition addition in _lstSpellingEngineAdditions)
                {
                    lst.Add(addition.Word);
                }
                lst.Sort();
                foreach (string item in lst)
                {
                    yield return item;
                }
            }
        }

        public string FileNameUserDictionary { get { return _fileNameUser; } }

        public bool IsMultiPart { get { return _isMultiPart; } }

        public bool HasCorrectWord { get { return _hasCorrectWord; } }

        /// <summary>
        /// Correct words come back unchanged; a wrong multi-part word yields a fixed German
        /// message; a wrong single word yields the case-fixed form, or "" when no suggestion
        /// matched.
        /// </summary>
        public string CorrectWord
        {
            get
            {
                if (_isCorrect)
                {
                    return _currentWord;
                }
                return _isMultiPart ? "kein Vorschlag zur Korrektur von '" + _currentWord + "'" : _correctWord;
            }
        }

        public string CurrentAnnotation { get { return _currentAnnotation; } }

        public string CurrentMeaning { get { return _currentMeaning; } }

        public bool IsCorrect { get { return _isCorrect; } }

        /// <summary>
        /// The gating mirrors the setter: suggestions are fetched only when a single word is wrong,
        /// so any other state returns a new empty list.
        /// </summary>
        public List<string> Corrections { get { return (!_isCorrect && !_isMultiPart) ? _correctionSuggestions : new List<string>(); } }

        public List<string> WordStems { get { return (_isCorrect && !_isMultiPart) ? _wordStems : new List<string>(); } }

        public IEnumerable<string> Meanings
        {
            get
            {
                // When there is nothing to show, the sequence holds one empty string rather than
                // being empty.
                if (_isCorrect && !_isMultiPart && _synonyms != null && _synonyms.Meanings != null)
                {
                    foreach (ThesMeaning item in _synonyms.Meanings)
                    {
                        yield return item.Description;
                    }
                    yield break;
                }
                yield return "";
            }
        }

        public IEnumerable<string> AllSynonyms
        {
            get
            {
                // Enumerating updates _currentMeaning and _currentAnnotation for each synonym, so
                // a caller must read CurrentMeaning and CurrentAnnotation before advancing to the
                // next item.
                if (_isCorrect && _synonyms != null && _synonyms.Meanings != null && !_isMultiPart)
                {
                    foreach (ThesMeaning meaning in _synonyms.Meanings)
                    {
                        _currentMeaning = meaning.Description;
                        foreach (string synonymePlusAnnotation in meaning.Synonyms)
                        {
                            yield return ConvertAnnotation(synonymePlusAnnotation, out _currentAnnotation);
                        }
                    }
                    yield break;
                }
                yield return "";
            }
        }

        public int CountCorrect { get { return _countCorrect; } }

        public int CountWrong { get { return _countWrong; } }

        public int CountWrongCase { get { return _countWrongCase; } }

        /// <summary>
        /// The argument is a base name without extension: "de" resolves to dict\de.a, dict\de.d,
        /// dict\de.t and dict\de.u under the assembly folder.
        /// </summary>
        public MinoVan(string file)
        {
            _countCorrect = _countWrong = _countWrongCase = 0;
            _fileWithoutExtension = file;
            // Location is a file-system path on every platform, so no URI prefix has to be cut off.
            string dictDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            dictDirectory += "\\dict\\";
            _fileNameAff = dictDirectory + _fileWithoutExtension + ".a";
            _fileNameDic = dictDirectory + _fileWithoutExtension + ".d";
            _fileNameThes = dictDirectory + _fileWithoutExtension + ".t";
            _fileNameUser = dictDirectory + _fileWithoutExtension + ".u";
            // The affix, dictionary and thesaurus files are required and checked before any engine
            // is built; only the user file is optional.
            if (!File.Exists(_fileNameAff))
            {
                throw new ApplicationException("Die vom Thesaurus benötigte Datei '" + _fileNameAff + "' konnte nicht gefunden werden.");
            }
            if (!File.Exists(_fileNameDic))
            {
                throw new ApplicationException("Die vom Thesaurus benötigte Datei '" + _fileNameDic + "' konnte nicht gefunden werden.");
            }
            if (!File.Exists(_fileNameThes))
            {
                throw new ApplicationException("Die vom Thesaurus benötigte Datei '" + _fileNameThes + "' konnte nicht gefunden werden.");
            }
            _spellingEngine = new Hunspell(_fileNameAff, _fileNameDic);
            _thesaurusEngine = new MyThes(_fileNameThes);
            if (File.Exists(_fileNameUser))
            {
                using (var stream = new FileStream(_fileNameUser, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var sr = new StreamReader(stream, Encoding.Default))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Each line is "word" or "word,affix"; a line the engine rejects is not
                        // kept in the additions list and so is dropped on the next save.
                        Add(new Addition(line.Split(',')));
                    }
                }
            }
        }

        public void Dispose()
        {
            // The user file is rewritten when there are entries or it exists already, so removed
            // entries do not come back; FileMode.Create truncates it, and the line format matches
            // what the constructor reads.
            if (_lstSpellingEngineAdditions.Count > 0 || File.Exists(_fileNameUser))
            {
                using (var stream = new FileStream(_fileNameUser, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                using (var sw = new StreamWriter(stream, Encoding.Default))
                {
                    foreach (Addition addition in _lstSpellingEngineAdditions)
                    {
                        sw.WriteLine(addition.Word + "," + addition.Affix);
                    }
                }
            }
            // After Dispose the engines are gone, so assigning CurrentWord or calling Add fails.
            _spellingEngine.Dispose();
            _spellingEngine = null;
            _thesaurusEngine = null;
        }

        /// <summary>
        /// Adds the current wrong word to the engine and the additions list; does nothing for
        /// correct or empty words. The single-word path only sets _isCorrect and leaves counters,
        /// stems and synonyms as they were.
        /// </summary>
        public bool Add()
        {
            if (!_isCorrect && !_isEmpty)
            {
                if (_isMultiPart)
                {
                    bool allAdded = false;
                    string trimmed = "";
                    //erst prüfen
                    foreach (string begriff in _lstMultipartWords)
                    {
                        // A part is added without its brackets, the way the check reads it.
                        string word = BegriffIstGeklammert(begriff, ref trimmed) ? trimmed : begriff;
                        if (!_spellingEngine.Spell(word))
                        {
                            if (!_spellingEngine.Add(word))
                            {
                                allAdded = false;
                                break;
                            }
                            // allAdded becomes true only once some part is added, so the method
                            // returns true when at least one part was added and no engine add
                            // failed; a failure stops the loop, but parts added before it remain
                            // in the engine and the list.
                            allAdded = true;
                            _lstSpellingEngineAdditions.Add(new Addition(word));
                        }
                    }
                    if (allAdded)
                    {
                        // Reassigning the same text reruns the full check, which recomputes the
                        // flags and raises a counter again.
                        CurrentWord = _currentWord;
                    }
                    return allAdded;
                }
                if (_spellingEngine.Add(_currentWord))
                {
                    _lstSpellingEngineAdditions.Add(new Addition(_currentWord));
                    _isCorrect = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the current word with an affix flag regardless of whether it is correct, and leaves
        /// _isCorrect unchanged.
        /// </summary>
        public bool Add(string affix)
        {
            if (!_isEmpty && !String.IsNullOrEmpty(affix))
            {
                if (_spellingEngine.AddWithAffix(_currentWord, affix))
                {
                    _lstSpellingEngineAdditions.Add(new Addition(_currentWord, affix));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Yields the synonyms of the meaning whose description equals meaningIn exactly; the
        /// sequence always ends with one null item, even after matches.
        /// </summary>
        public IEnumerable<string> GetSynonyms(string meaningIn)
        {
            if (_isCorrect && _synonyms != null && _synonyms.Meanings != null)
            {
                foreach (ThesMeaning meaning in _synonyms.Meanings)
                {
                    if (!meaning.Description.Equals(meaningIn)) continue;
                    _currentMeaning = meaning.Description;
                    foreach (string synonymePlusAnnotation in meaning.Synonyms)
                    {
                        yield return ConvertAnnotation(synonymePlusAnnotation, out _currentAnnotation);
                    }
                }
            }
            yield return null;
        }

        /// <summary>
        /// Rebuilding both engines discards every runtime addition; the given words are then
        /// re-added without affixes, so affixes of earlier entries are not kept. The file itself is
        /// written only by Dispose.
        /// </summary>
        public void SaveUserDictionary(List<string> words)
        {
            _spellingEngine.Dispose();
            _thesaurusEngine = null;
            _spellingEngine = new Hunspell(_fileNameAff, _fileNameDic);
            _thesaurusEngine = new MyThes(_fileNameThes);
            _lstSpellingEngineAdditions.Clear();
            foreach (string word in words)
            {
                Add(new Addition(word));
            }
        }

        /// <summary>
        /// Splits off the text between the first "(" and the first ")": "car (informal)" returns
        /// "car" with annotation "informal"; text without "(" is returned trimmed with an empty
        /// annotation.
        /// </summary>
        private static string ConvertAnnotation(string strWithAnnotation, out string annotation)
        {
            annotation = "";
            if (strWithAnnotation.Contains("("))
            {
                int pos1 = strWithAnnotation.IndexOf('(');
                int pos2 = strWithAnnotation.IndexOf(')');
                annotation = strWithAnnotation.Substring(pos1 + 1, pos2 - pos1 - 1);
                strWithAnnotation = strWithAnnotation.Substring(0, pos1).Trim();
            }
            return strWithAnnotation.Trim();
        }

        /// <summary>
        /// Only the counters are reset; the state of the last checked word stays.
        /// </summary>
        public void ClearStatistics()
        {
            _countCorrect = 0;
            _countWrong = 0;
            _countWrongCase = 0;
        }

        /// <summary>
        /// An entry reaches the additions list only if the engine accepted it, so the list never
        /// holds words the engine refused.
        /// </summary>
        private void Add(Addition a)
        {
            if (a.HasAffix)
            {
                if (_spellingEngine.AddWithAffix(a.Word, a.Affix))
                {
                    _lstSpellingEngineAdditions.Add(a);
                }
            }
            else
            {
                if (_spellingEngine.Add(a.Word))
                {
                    _lstSpellingEngineAdditions.Add(a);
                }
            }
        }

        /// <summary>
        /// One user-dictionary entry; an empty affix means a plain word added without affix flags.
        /// </summary>
        private class Addition
        {
            private string _word = "";
            private string _affix = "";
            private bool _hasAffix;

            public Addition(string word)
            {
                Init(word, "");
            }

            public Addition(string[] parts)
            {
                // Extra comma-separated parts are ignored. A saved line "word," splits into "word"
                // and "", so it reloads without an affix.
                Init(parts[0], parts.Length > 1 ? parts[1] : "");
            }

            public Addition(string word, string affix)
            {
                Init(word, affix);
            }

            private void Init(string word, string affix)
            {
                _word = word;
                _affix = affix;
                _hasAffix = !String.IsNullOrEmpty(_affix);
            }

            public bool HasAffix { get { return _hasAffix; } }

            public string Word { get { return _word; } }

            public string Affix { get { return _affix; } }
        }
    }
}
