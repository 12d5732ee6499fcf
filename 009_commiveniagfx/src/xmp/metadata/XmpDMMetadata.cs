/*
 * Exposes two XMP property sets, the xmpDM-prefixed items and the xmp-prefixed basic items, as
 * string properties over an XmlNode handed to PhotoMetadata. Each type is created through a static
 * factory that either uses the given node or, when none is given, asks
 * PhotoMetadata.CreateEmptyNode for an empty one that declares the set's namespace.
 * LoadInitialData copies every item out of the node with GetInitialValue, naming the qualified
 * element and its value type, and raises a change notification for each. Writable properties pass
 * the new value through AdjustedValue and report real changes through ElementUpdated. Read-only
 * properties change only when LoadInitialData runs, because no other code here assigns their
 * private fields.
 */
using System.Xml;

namespace com.mivenia.gfx.xmp.metadata
{
    /// <summary>
    /// Instances come only from CreateNewXmpDmMetadata, because the constructor is private. Until
    /// LoadInitialData assigns a field, its property returns null.
    /// </summary>
    public class XmpDmMetadata : PhotoMetadata
    {
        // Private fields
        private string _videoCompressor;
        /// <summary>
        /// Like every field here, this holds the raw string that GetInitialValue returned. Nothing
        /// in this class parses Integer, Real, Date, Boolean or collection items into typed values.
        /// </summary>
        private string _videoFieldOrder;
        private string _pullDown;
        private string _audioSampleRate;
        private string _audioSampleType;
        private string _audioChannelType;
        private string _audioCompressor;
        private string _speakerPlacement;
        private string _fileDataRate;
        private string _tapeName;
        private string _altTapeName;
        private string _startTimecode;
        private string _altTimecode;
        private string _duration;
        private string _scene;
        private string _shotName;
        private string _shotDate;
        private string _shotLocation;
        private string _logComment;
        private string _markers;
        private string _contributedMedia;
        private string _absPeakAudioFilePath;
        private string _relativePeakAudioFilePath;
        private string _videoModDate;
        private string _audioModDate;
        private string _metadataModDate;
        private string _artist;
        private string _album;
        private string _trackNumber;
        private string _genre;
        private string _copyright;
        private string _releaseDate;
        private string _composer;
        private string _engineer;
        private string _tempo;
        private string _instrument;
        private string _introTime;
        private string _outCue;
        private string _relativeTimestamp;
        private string _loop;
        private string _numberOfBeats;
        private string _key;
        private string _stretchMode;
        private string _timeScaleParams;
        private string _resampleParams;
        private string _beatSpliceParams;
        private string _timeSignature;
        private string _scaleType;

        /// <summary>
        /// node and doc go straight to PhotoMetadata, and nothing else is set up here.
        /// </summary>
        private XmpDmMetadata(XmlNode node, XmlDocument doc)
            : base(node, doc)
        {
        }

        public static XmpDmMetadata CreateNewXmpDmMetadata(
            XmlNode node, XmlDocument doc)
        {
            // A null node is replaced by one that CreateEmptyNode builds in doc, carrying the
            // xmlns:xmpDM declaration and this schema's URI. A non-null node is used as given.
            if (node == null)
            {
                XmlNode newNode = PhotoMetadata.CreateEmptyNode("xmlns:xmpDM",
                    "http://ns.adobe.com/xmp/1.0/DynamicMedia/", doc);
                return new XmpDmMetadata(newNode, doc);
            }
            return new XmpDmMetadata(node, doc);
        }

        #region properties

        /// <summary>
        /// Read-only, because _videoCompressor is assigned only in LoadInitialData; the value
        /// reflects the node as it was last loaded.
        /// </summary>
        public string VideoCompressor
        {
            get { return _videoCompressor; }
        }

        public string VideoFieldOrder
        {
            get { return _videoFieldOrder; }
        }

        public string PullDown
        {
            get { return _pullDown; }
        }

        public string AudioSampleRate
        {
            get { return _audioSampleRate; }
        }

        public string AudioSampleType
        {
            get { return _audioSampleType; }
        }

        public string AudioChannelType
        {
            get { return _audioChannelType; }
        }

        public string AudioCompressor
        {
            get { return _audioCompressor; }
        }

        public string SpeakerPlacement
        {
            get { return _speakerPlacement; }
            // Every setter in this class follows this sequence. It normalizes with AdjustedValue,
            // compares the result with the stored field, and returns when they are equal.
            // Otherwise it stores the value and calls ElementUpdated.
            set
            {
                string newstr = AdjustedValue(value);
                // The comparison uses the adjusted string, not the raw argument. Two inputs that
                // AdjustedValue maps to the same text therefore count as no change, and neither
                // the field nor ElementUpdated is touched.
                if (newstr == _speakerPlacement) return;
                _speakerPlacement = newstr;
                // The arguments are the property name (the same string LoadInitialData notifies
                // with), the qualified XMP name, the type tag that LoadInitialData reads this item
                // with, and the adjusted value.
                ElementUpdated("SpeakerPlacement", "xmpDM:speakerPlacement", "Text", newstr);
            }
        }

        public string FileDataRate
        {
            get { return _fileDataRate; }
        }

        public string TapeName
        {
            get { return _tapeName; }
            // The tag is Text, matching the xmpDM:tapeName read in LoadInitialData. A null or
            // unchanged value after adjustment ends the call at the equality check.
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _tapeName) return;
                _tapeName = newstr;
                ElementUpdated("TapeName", "xmpDM:tapeName", "Text", newstr);
            }
        }

        public string AltTapeName
        {
            get { return _altTapeName; }
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _altTapeName) return;
                _altTapeName = newstr;
                ElementUpdated("AltTapeName", "xmpDM:altTapeName", "Text", newstr);
            }
        }

        /// <summary>
        /// Unlike AltTimecode just below, there is no setter, so the start timecode comes only from
        /// the node through LoadInitialData.
        /// </summary>
        public string StartTimecode
        {
            get { return _startTimecode; }
        }

        public string AltTimecode
        {
            get { return _altTimecode; }
            // Passes the Timecode tag, the same one LoadInitialData uses for xmpDM:altTimecode.
            // This is the only setter in the class whose tag is not Text, Date or Integer.
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _altTimecode) return;
                _altTimecode = newstr;
                ElementUpdated("AltTimecode", "xmpDM:altTimecode", "Timecode", newstr);
            }
        }

        /// <summary>
        /// Read with the Time tag, but the property returns the string as stored, with no
        /// conversion to a duration type.
        /// </summary>
        public string Duration
        {
            get { return _duration; }
        }

        public string Scene
        {
            get { return _scene; }
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _scene) return;
                _scene = newstr;
                ElementUpdated("Scene", "xmpDM:scene", "Text", newstr);
            }
        }

        public string ShotName
        {
            get { return _shotName; }
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _shotName) return;
                _shotName = newstr;
                ElementUpdated("ShotName", "xmpDM:shotName", "Text", newstr);
            }
        }

        public string ShotDate
        {
            get { return _shotDate; }
            set
            {
                // Tagged Date, but the string is neither parsed nor reformatted here. Whatever
                // AdjustedValue returns is what is stored and passed to ElementUpdated.
                string newstr = AdjustedValue(value);
                if (newstr == _shotDate) return;
                _shotDate = newstr;
                ElementUpdated("ShotDate", "xmpDM:shotDate", "Date", newstr);
            }
        }

        public string ShotLocation
        {
            get { return _shotLocation; }
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _shotLocation) return;
                _shotLocation = newstr;
                ElementUpdated("ShotLocation", "xmpDM:shotLocation", "Text", newstr);
            }
        }

        public string LogComment
        {
            get { return _logComment; }
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _logComment) return;
                _logComment = newstr;
                ElementUpdated("LogComment", "xmpDM:logComment", "Text", newstr);
            }
        }

        /// <summary>
        /// Read with the structured "seq Marker" tag, yet exposed as one string holding whatever
        /// GetInitialValue produced for the whole sequence. There is no way to edit it through this
        /// class.
        /// </summary>
        public string Markers
        {
            get { return _markers; }
        }

        /// <summary>
        /// Read with the "bag Media" tag and held as a single string, like Markers.
        /// </summary>
        public string ContributedMedia
        {
            get { return _contributedMedia; }
        }

        public string AbsPeakAudioFilePath
        {
            get { return _absPeakAudioFilePath; }
        }

        public string RelativePeakAudioFilePath
        {
            get { return _relativePeakAudioFilePath; }
        }

        /// <summary>
        /// This and the audio and metadata modification dates below are read-only. None of this
        /// class's setters assigns them, so changing, say, Artist leaves these fields as last
        /// loaded.
        /// </summary>
        public string VideoModDate
        {
            get { return _videoModDate; }
        }

        public string AudioModDate
        {
            get { return _audioModDate; }
        }

        public string MetadataModDate
        {
            get { return _metadataModDate; }
        }

        public string Artist
        {
            get { return _artist; }
            // Assigning Artist the same text twice: the first call stores it and calls
            // ElementUpdated with "Artist", "xmpDM:artist" and "Text"; the second finds the field
            // equal and returns at once.
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _artist) return;
                _artist = newstr;
                ElementUpdated("Artist", "xmpDM:artist", "Text", newstr);
            }
        }

        public string Album
        {
            get { return _album; }
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _album) return;
                _album = newstr;
                ElementUpdated("Album", "xmpDM:album", "Text", newstr);
            }
        }

        public string TrackNumber
        {
            get { return _trackNumber; }
            // Tagged Integer but kept as a string, and no numeric check happens here. Because the
            // comparison is textual, "7" after "07" counts as a change unless AdjustedValue maps
            // both to the same string.
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _trackNumber) return;
                _trackNumber = newstr;
                ElementUpdated("TrackNumber", "xmpDM:trackNumber", "Integer", newstr);
            }
        }

        public string Genre
        {
            get { return _genre; }
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _genre) return;
                _genre = newstr;
                ElementUpdated("Genre", "xmpDM:genre", "Text", newstr);
            }
        }

        public string Copyright
        {
            get { return _copyright; }
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _copyright) return;
                _copyright = newstr;
                ElementUpdated("Copyright", "xmpDM:copyright", "Text", newstr);
            }
        }

        public string ReleaseDate
        {
            get { return _releaseDate; }
            // Tagged Date like ShotDate, with the same lack of parsing. The stored text is exactly
            // the adjusted input.
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _releaseDate) return;
                _releaseDate = newstr;
                ElementUpdated("ReleaseDate", "xmpDM:releaseDate", "Date", newstr);
            }
        }

        public string Composer
        {
            get { return _composer; }
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _composer) return;
                _composer = newstr;
                ElementUpdated("Composer", "xmpDM:composer", "Text", newstr);
            }
        }

        public string Engineer
        {
            get { return _engineer; }
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _engineer) return;
                _engineer = newstr;
                ElementUpdated("Engineer", "xmpDM:engineer", "Text", newstr);
            }
        }

        /// <summary>
        /// Read with the Real tag and exposed unconverted. Callers that need a number must parse
        /// the string themselves.
        /// </summary>
        public string Tempo
        {
            get { return _tempo; }
        }

        public string Instrument
        {
            get { return _instrument; }
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _instrument) return;
                _instrument = newstr;
                ElementUpdated("Instrument", "xmpDM:instrument", "Text", newstr);
            }
        }

        public string IntroTime
        {
            get { return _introTime; }
        }

        public string OutCue
        {
            get { return _outCue; }
        }

        public string RelativeTimestamp
        {
            get { return _relativeTimestamp; }
        }

        /// <summary>
        /// Read with the Boolean tag but returned as the stored string, not a bool.
        /// </summary>
        public string Loop
        {
            get { return _loop; }
        }

        public string NumberOfBeats
        {
            get { return _numberOfBeats; }
        }

        /// <summary>
        /// The tag marks a closed choice, but this class applies no list of allowed values, and
        /// there is no setter to check input against one.
        /// </summary>
        public string Key
        {
            get { return _key; }
        }

        public string StretchMode
        {
            get { return _stretchMode; }
        }

        /// <summary>
        /// Read with its own "timeScaleStretch" tag rather than a primitive type name. Only the
        /// resulting string is kept.
        /// </summary>
        public string TimeScaleParams
        {
            get { return _timeScaleParams; }
        }

        public string ResampleParams
        {
            get { return _resampleParams; }
        }

        public string BeatSpliceParams
        {
            get { return _beatSpliceParams; }
        }

        public string TimeSignature
        {
            get { return _timeSignature; }
        }

        public string ScaleType
        {
            get { return _scaleType; }
        }
        #endregion

        // Method

        public override void LoadInitialData()
        {
            // Assigns each field first and only then raises NotifyPropertyChanged, so a handler
            // that reads the property during the notification already sees the loaded value.
            // Unlike the setters, this notifies even when a value is unchanged, and it never calls
            // ElementUpdated.
            _videoCompressor = GetInitialValue("xmpDM:videoCompressor", "Text");
            NotifyPropertyChanged("VideoCompressor");

            _videoFieldOrder = GetInitialValue("xmpDM:videoFieldOrder", "closed Choice of Text");
            NotifyPropertyChanged("VideoFieldOrder");

            _pullDown = GetInitialValue("xmpDM:pullDown", "closed Choice of Text");
            NotifyPropertyChanged("PullDown");

            _audioSampleRate = GetInitialValue("xmpDM:audioSampleRate", "Integer");
            NotifyPropertyChanged("AudioSampleRate");

            _audioSampleType = GetInitialValue("xmpDM:audioSampleType", "closed Choice of Text");
            NotifyPropertyChanged("AudioSampleType");

            _audioChannelType = GetInitialValue("xmpDM:audioChannelType", "closed Choice of Text");
            NotifyPropertyChanged("AudioChannelType");

            _audioCompressor = GetInitialValue("xmpDM:audioCompressor", "Text");
            NotifyPropertyChanged("AudioCompressor");

            _speakerPlacement = GetInitialValue("xmpDM:speakerPlacement", "Text");
            NotifyPropertyChanged("SpeakerPlacement");

            // The Rational tag only reaches GetInitialValue; the field stores the returned string
            // as is.
            _fileDataRate = GetInitialValue("xmpDM:fileDataRate", "Rational");
            NotifyPropertyChanged("FileDataRate");

            _tapeName = GetInitialValue("xmpDM:tapeName", "Text");
            NotifyPropertyChanged("TapeName");

            _altTapeName = GetInitialValue("xmpDM:altTapeName", "Text");
            NotifyPropertyChanged("AltTapeName");

            _startTimecode = GetInitialValue("xmpDM:startTimecode", "Timecode");
            NotifyPropertyChanged("StartTimecode");

            _altTimecode = GetInitialValue("xmpDM:altTimecode", "Timecode");
            NotifyPropertyChanged("AltTimecode");

            _duration = GetInitialValue("xmpDM:duration", "Time");
            NotifyPropertyChanged("Duration");

            _scene = GetInitialValue("xmpDM:scene", "Text");
            NotifyPropertyChanged("Scene");

            _shotName = GetInitialValue("xmpDM:shotName", "Text");
            NotifyPropertyChanged("ShotName");

            _shotDate = GetInitialValue("xmpDM:shotDate", "Date");
            NotifyPropertyChanged("ShotDate");

            _shotLocation = GetInitialValue("xmpDM:shotLocation", "Text");
            NotifyPropertyChanged("ShotLocation");

            _logComment = GetInitialValue("xmpDM:logComment", "Text");
            NotifyPropertyChanged("LogComment");

            // Structured kinds such as "seq Marker" and "bag Media" still end up in single string
            // fields.
            _markers = GetInitialValue("xmpDM:markers", "seq Marker");
            NotifyPropertyChanged("Markers");

            _contributedMedia = GetInitialValue("xmpDM:contributedMedia", "bag Media");
            NotifyPropertyChanged("ContributedMedia");

            _absPeakAudioFilePath = GetInitialValue("xmpDM:absPeakAudioFilePath", "URI");
            NotifyPropertyChanged("AbsPeakAudioFilePath");

            _relativePeakAudioFilePath = GetInitialValue("xmpDM:relativePeakAudioFilePath", "URI");
            NotifyPropertyChanged("RelativePeakAudioFilePath");

            _videoModDate = GetInitialValue("xmpDM:videoModDate", "Date");
            NotifyPropertyChanged("VideoModDate");

            _audioModDate = GetInitialValue("xmpDM:audioModDate", "Date");
            NotifyPropertyChanged("AudioModDate");

            _metadataModDate = GetInitialValue("xmpDM:metadataModDate", "Date");
            NotifyPropertyChanged("MetadataModDate");

            _artist = GetInitialValue("xmpDM:artist", "Text");
            NotifyPropertyChanged("Artist");

            _album = GetInitialValue("xmpDM:album", "Text");
            NotifyPropertyChanged("Album");

            _trackNumber = GetInitialValue("xmpDM:trackNumber", "Integer");
            NotifyPropertyChanged("TrackNumber");

            _genre = GetInitialValue("xmpDM:genre", "Text");
            NotifyPropertyChanged("Genre");

            _copyright = GetInitialValue("xmpDM:copyright", "Text");
            NotifyPropertyChanged("Copyright");

            _releaseDate = GetInitialValue("xmpDM:releaseDate", "Date");
            NotifyPropertyChanged("ReleaseDate");

            _composer = GetInitialValue("xmpDM:composer", "Text");
            NotifyPropertyChanged("Composer");

            _engineer = GetInitialValue("xmpDM:engineer", "Text");
            NotifyPropertyChanged("Engineer");

            _tempo = GetInitialValue("xmpDM:tempo", "Real");
            NotifyPropertyChanged("Tempo");

            _instrument = GetInitialValue("xmpDM:instrument", "Text");
            NotifyPropertyChanged("Instrument");

            _introTime = GetInitialValue("xmpDM:introTime", "Time");
            NotifyPropertyChanged("IntroTime");

            _outCue = GetInitialValue("xmpDM:outCue", "Time");
            NotifyPropertyChanged("OutCue");

            _relativeTimestamp = GetInitialValue("xmpDM:relativeTimestamp", "Time");
            NotifyPropertyChanged("RelativeTimestamp");

            _loop = GetInitialValue("xmpDM:loop", "Boolean");
            NotifyPropertyChanged("Loop");

            _numberOfBeats = GetInitialValue("xmpDM:numberOfBeats", "Real");
            NotifyPropertyChanged("NumberOfBeats");

            _key = GetInitialValue("xmpDM:key", "closed Choice of Text");
            NotifyPropertyChanged("Key");

            _stretchMode = GetInitialValue("xmpDM:stretchMode", "closed Choice of Text");
            NotifyPropertyChanged("StretchMode");

            // These three stretch items each pass a tag name of their own instead of a primitive
            // type. As elsewhere, only the string result is stored.
            _timeScaleParams = GetInitialValue("xmpDM:timeScaleParams", "timeScaleStretch");
            NotifyPropertyChanged("TimeScaleParams");

            _resampleParams = GetInitialValue("xmpDM:resampleParams", "resampleStretch");
            NotifyPropertyChanged("ResampleParams");

            _beatSpliceParams = GetInitialValue("xmpDM:beatSpliceParams", "beatSpliceStretch");
            NotifyPropertyChanged("BeatSpliceParams");

            // Closed-choice items are stored without checking them against any allowed set.
            _timeSignature = GetInitialValue("xmpDM:timeSignature", "closed Choice of Text");
            NotifyPropertyChanged("TimeSignature");

            _scaleType = GetInitialValue("xmpDM:scaleType", "closed Choice of Text");
            NotifyPropertyChanged("ScaleType");
        }
    }

    /// <summary>
    /// Built and loaded the same way as XmpDmMetadata, over the xmp prefix. The trailing field
    /// comments give bare value types, while the tags passed to GetInitialValue add bag or alt
    /// qualifiers for Advisory, Identifier and Thumbnails.
    /// </summary>
    public class XmpBasicMetadata : PhotoMetadata
    {
        // Private fields
        private string _advisory;        // XPath
        private string _baseURL;         // URL
        private string _createDate;      // Date
        private string _creatorTool;     // AgentName
        private string _identifier;      // Text
        private string _label;           // Text
        private string _metadataDate;    // Date
        private string _modifyDate;      // Date
        private string _nickname;        // Text
        private string _rating;          // Closed Choice of Integer
        private string _thumbnails;      // Thumbnail
        private string _scheme;          // Text

        // Constructor
        private XmpBasicMetadata(XmlNode node, XmlDocument doc)
            : base(node, doc)
        {
        }

        public static XmpBasicMetadata CreateNewXmpBasicMetadata(
            XmlNode node, XmlDocument doc)
        {
            // A null node is replaced by an empty one, built in doc, that declares xmlns:xmp with
            // the schema URI given here. Any other node is used as passed.
            if (node == null)
            {
                XmlNode newNode = PhotoMetadata.CreateEmptyNode("xmlns:xmp",
                    "http://ns.adobe.com/xap/1.0/", doc);
                return new XmpBasicMetadata(newNode, doc);
            }
            return new XmpBasicMetadata(node, doc);
        }

        #region Properties

        public string Advisory
        {
            get { return _advisory; }
            // Passes "bag XPath", the same tag LoadInitialData reads with, even though the field
            // holds one string.
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _advisory) return;
                _advisory = newstr;
                ElementUpdated("Advisory", "xmp:Advisory", "bag XPath", newstr);
            }
        }

        public string BaseURL
        {
            get { return _baseURL; }
        }

        public string CreateDate
        {
            get { return _createDate; }
        }

        public string CreatorTool
        {
            get { return _creatorTool; }
        }

        public string Identifier
        {
            get { return _identifier; }
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _identifier) return;
                _identifier = newstr;
                // Uses "bag Text", matching the read in LoadInitialData. Equal adjusted text
                // returns early, as in every setter.
                ElementUpdated("Identifier", "xmp:Identifier", "bag Text", newstr);
            }
        }

        public string Label
        {
            get { return _label; }
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _label) return;
                _label = newstr;
                ElementUpdated("Label", "xmp:Label", "Text", newstr);
            }
        }

        public string MetadataDate
        {
            get { return _metadataDate; }
        }

        public string ModifyDate
        {
            get { return _modifyDate; }
        }

        public string Nickname
        {
            get { return _nickname; }
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _nickname) return;
                _nickname = newstr;
                ElementUpdated("Nickname", "xmp:Nickname", "Text", newstr);
            }
        }

        public string Rating
        {
            get { return _rating; }
            // Tagged as a closed choice of integers, yet no range or choice is enforced here. Any
            // string that differs after AdjustedValue is stored and sent to ElementUpdated.
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _rating) return;
                _rating = newstr;
                ElementUpdated("Rating", "xmp:Rating", "Closed Choice of Integer", newstr);
            }
        }

        public string Thumbnails
        {
            get { return _thumbnails; }
        }

        public string Scheme
        {
            get { return _scheme; }
            // Writes under xmpidq:Scheme, which is not the xmp prefix that the factory's empty
            // node declares.
            set
            {
                string newstr = AdjustedValue(value);
                if (newstr == _scheme) return;
                _scheme = newstr;
                ElementUpdated("Scheme", "xmpidq:Scheme", "Text", newstr);
            }
        }

        #endregion

        #region Methods
        // Methods

        public override void LoadInitialData()
        {
            // Follows the same assign-then-notify order as XmpDmMetadata.LoadInitialData. Scheme
            // is read as xmpidq:Scheme, the only name here without the xmp prefix.
            _advisory = GetInitialValue("xmp:Advisory", "bag XPath");
            NotifyPropertyChanged("Advisory");

            _baseURL = GetInitialValue("xmp:BaseURL", "URL");
            NotifyPropertyChanged("BaseURL");

            _createDate = GetInitialValue("xmp:CreateDate", "Date");
            NotifyPropertyChanged("CreateDate");

            _creatorTool = GetInitialValue("xmp:CreatorTool", "AgentName");
            NotifyPropertyChanged("CreatorTool");

            _identifier = GetInitialValue("xmp:Identifier", "bag Text");
            NotifyPropertyChanged("Identifier");

            _label = GetInitialValue("xmp:Label", "Text");
            NotifyPropertyChanged("Label");

            _metadataDate = GetInitialValue("xmp:MetadataDate", "Date");
            NotifyPropertyChanged("MetadataDate");

            _modifyDate = GetInitialValue("xmp:ModifyDate", "Date");
            NotifyPropertyChanged("ModifyDate");

            _nickname = GetInitialValue("xmp:Nickname", "Text");
            NotifyPropertyChanged("Nickname");

            _rating = GetInitialValue("xmp:Rating", "Closed Choice of Integer");
            NotifyPropertyChanged("Rating");

            // Read with the "alt Thumbnail" tag and held as a single string, with no setter.
            _thumbnails = GetInitialValue("xmp:Thumbnails", "alt Thumbnail");
            NotifyPropertyChanged("Thumbnails");

            _scheme = GetInitialValue("xmpidq:Scheme", "Text");
            NotifyPropertyChanged("Scheme");

        }

        #endregion
    }
}
