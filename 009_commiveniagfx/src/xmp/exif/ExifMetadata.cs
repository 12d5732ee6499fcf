/*
 * Exposes the exif properties of an XMP packet as string properties on a PhotoMetadata subclass.
 * CreateNewExifMetadata either wraps an existing XML node or, when given none, builds an empty
 * node that declares the exif prefix; the private constructor then hands the node and the document
 * to the base class. LoadInitialData fills each backing field by asking the base class for the
 * initial value of one qualified element name and value type, and raises a change notification
 * after each field. Every property except UserComment is read-only. Their values therefore change
 * only when LoadInitialData runs, while UserComment alone flows back to the XML through
 * ElementUpdated.
 */
using System.Xml;

using com.mivenia.gfx.xmp.metadata;


namespace com.mivenia.gfx.xmp.exif 
{
	/// <summary>
	/// C# representation of the Exif XMP data
	/// </summary>
	public class ExifMetadata : PhotoMetadata
	{
		#region Instance Variables
		/// <summary>
		/// Each backing field starts as null, the C# default for strings, and keeps that value
		/// until LoadInitialData assigns it. Each holds the raw string GetInitialValue returned;
		/// this class never parses them into numbers, rationals or dates, so callers must interpret
		/// formats such as Rational or GPSCoordinate themselves.
		/// </summary>
		private string _exifVersion;
		private string _flashpixVersion; 
		private string _colorSpace;
		private string _componentsConfiguration;
		private string _compressedBitsPerPixel;
		private string _pixelXDimension;
		private string _pixelYDimension;
		/// <summary>
		/// The only field written after loading: the UserComment setter replaces it and passes the
		/// change to ElementUpdated.
		/// </summary>
		private string _userComment; 
		private string _relatedSoundFile;
		private string _dateTimeOriginal;
		private string _dateTimeDigitized;  
		private string _exposureTime;
		private string _fNumber; 
		private string _exposureProgram;
		private string _spectralSensitivity;
		private string _isoSpeedRatings;
		private string _oecf; 
		private string _shutterSpeedValue;
		private string _apertureValue;
		private string _brightnessValue;
		private string _exposureBiasValue;
		private string _maxApertureValue; 
		private string _subjectDistance;
		private string _meteringMode;
		private string _lightSource;
		private string _flash;
		private string _focalLength;
		private string _subjectArea;
		private string _flashEnergy;
		private string _spatialFrequencyResponse;
		private string _focalPlaneXResolution;
		private string _focalPlaneYResolution;
		private string _focalPlaneResolutionUnit;
		private string _subjectLocation;
		private string _exposureIndex;
		private string _sensingMethod;
		private string _fileSource;
		private string _sceneType;
		private string _cfaPattern;
		private string _customRendered;
		private string _exposureMode;
		private string _whiteBalance;
		private string _digitalZoomRatio;
		private string _focalLengthIn35MmFilm;
		private string _sceneCaptureType;
		private string _gainControl;
		private string _contrast;
		private string _saturation;
		private string _sharpness;
		private string _deviceSettingDescription;
		private string _subjectDistanceRange;
		private string _imageUniqueID;
		/// <summary>
		/// Like the camera fields above, the GPS fields are loaded from exif:-prefixed element
		/// names in LoadInitialData.
		/// </summary>
		private string _gpsVersionID;
		private string _gpsLatitude;
		private string _gpsLongitude;
		private string _gpsAltitudeRef;
		private string _gpsAltitude;
		private string _gpsTimeStamp;
		private string _gpsSatellites;
		private string _gpsStatus;
		private string _gpsMeasureMode;
		private string _gpsDegreeOfPrecision;
		private string _gpsSpeedRef;
		private string _gpsSpeed;
		private string _gpsTrackRef;
		private string _gpsTrack;
		private string _gpsImgDirectionRef;
		private string _gpsImgDirection;
		private string _gpsMapDatum;
		private string _gpsDestLatitude;
		private string _gpsDestLongitude;
		private string _gpsDestBearingRef;
		private string _gpsDestBearing;
		private string _gpsDestDistanceRef;
		private string _gpsDestDistance;
		private string _gpsProcessingMethod;
		private string _gpsAreaInformation;
		private string _gpsDifferential;
		#endregion

		#region Constructors
		/// <summary>
		/// Private, so instances come only from CreateNewExifMetadata, which substitutes a newly
		/// built node when the caller passes null.
		/// </summary>
		private ExifMetadata(XmlNode node, XmlDocument doc)
			: base(node, doc)
		{
		}


		/// <summary>
		/// Create a new Exif metadata object
		/// </summary>
		/// <param name="node"></param>
		/// <param name="doc"></param>
		/// <returns></returns>
		public static ExifMetadata CreateNewExifMetadata(XmlNode node, XmlDocument doc)
		{
			// With no node supplied, an empty node declaring the exif prefix is created in doc
			// instead, so this path never constructs the object around a null node.
			if (node == null)
			{
				XmlNode newNode = PhotoMetadata.CreateEmptyNode("xmlns:exif", "http://ns.adobe.com/exif/1.0/", doc);

				return new ExifMetadata(newNode, doc);
			}
			
			// An existing node is wrapped unchanged; nothing here checks that it actually carries
			// the exif namespace.
			return new ExifMetadata(node, doc);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// This property and the ones after it, except UserComment, have only getters: they report
		/// what LoadInitialData read and cannot be edited through this class.
		/// </summary>
		public string ExifVersion
		{
			get { return _exifVersion; }
		}

		public string FlashpixVersion
		{
			get { return _flashpixVersion; }
		}

		public string ColorSpace
		{
			get { return _colorSpace; }
		}

		public string ComponentsConfiguration
		{
			get { return _componentsConfiguration; }
		}

		public string CompressedBitsPerPixel
		{
			get { return _compressedBitsPerPixel; }
		}

		public string PixelXDimension
		{
			get { return _pixelXDimension; }
		}

		public string PixelYDimension
		{
			get { return _pixelYDimension; }
		}

		/// <summary>
		/// The only writable property. The setter first normalises the input with AdjustedValue and
		/// then compares that result, not the raw value, with the stored one. For example,
		/// assigning the same comment twice makes the second call stop at the equality check, so
		/// ElementUpdated runs once. String == compares contents, so a different string instance
		/// with equal text also counts as unchanged.
		/// </summary>
		public string UserComment
		{
			get { return _userComment; }
			set
			{
				string newValue = AdjustedValue(value);

				// Returning early avoids both a redundant document update and a redundant
				// notification.
				if (newValue == _userComment) { return; }

				_userComment = newValue;

				// The element name and the Lang Alt type must stay in step with the pair
				// LoadInitialData passes to GetInitialValue for exif:UserComment, so that reading
				// and writing address the same element.
				ElementUpdated("UserComment", "exif:UserComment", "Lang Alt", newValue);
			}
		}

		public string RelatedSoundFile
		{
			get { return _relatedSoundFile; }
		}

		public string DateTimeOriginal
		{
			get { return _dateTimeOriginal; }
		}

		public string DateTimeDigitized
		{
			get { return _dateTimeDigitized; }
		}

		public string ExposureTime
		{
			get { return _exposureTime; }
		}

		public string FNumber
		{
			get { return _fNumber; }
		}

		public string ExposureProgram
		{
			get { return _exposureProgram; }
		}

		public string SpectralSensitivity
		{
			get { return _spectralSensitivity; }
		}

		/// <summary>
		/// The backing field is loaded from exif:ISOSpeedRatings; the C# spelling with lowercase
		/// "so" matters only in the NotifyPropertyChanged call, which must use IsoSpeedRatings.
		/// </summary>
		public string IsoSpeedRatings
		{
			get { return _isoSpeedRatings; }
		}

		public string OECF
		{
			get { return _oecf; }
		}

		public string ShutterSpeedValue
		{
			get { return _shutterSpeedValue; }
		}

		public string ApertureValue
		{
			get { return _apertureValue; }
		}

		public string BrightnessValue
		{
			get { return _brightnessValue; }
		}

		public string ExposureBiasValue
		{
			get { return _exposureBiasValue; }
		}

		public string MaxApertureValue
		{
			get { return _maxApertureValue; }
		}

		public string SubjectDistance
		{
			get { return _subjectDistance; }
		}

		public string MeteringMode
		{
			get { return _meteringMode; }
		}

		public string LightSource
		{
			get { return _lightSource; }
		}

		public string Flash
		{
			get { return _flash; }
		}

		public string FocalLength
		{
			get { return _focalLength; }
		}

		public string SubjectArea
		{
			get { return _subjectArea; }
		}

		public string FlashEnergy
		{
			get { return _flashEnergy; }
		}

		public string SpatialFrequencyResponse
		{
			get { return _spatialFrequencyResponse; }
		}

		public string FocalPlaneXResolution
		{
			get { return _focalPlaneXResolution; }
		}

		public string FocalPlaneYResolution
		{
			get { return _focalPlaneYResolution; }
		}

		public string FocalPlaneResolutionUnit
		{
			get { return _focalPlaneResolutionUnit; }
		}

		public string SubjectLocation
		{
			get { return _subjectLocation; }
		}

		public string ExposureIndex
		{
			get { return _exposureIndex; }
		}

		public string SensingMethod
		{
			get { return _sensingMethod; }
		}

		public string FileSource
		{
			get { return _fileSource; }
		}

		public string SceneType
		{
			get { return _sceneType; }
		}

		/// <summary>
		/// The value is loaded with the type string CFAPattern but is still exposed as one plain
		/// string.
		/// </summary>
		public string CFAPattern
		{
			get { return _cfaPattern; }
		}

		public string CustomRendered
		{
			get { return _customRendered; }
		}

		public string ExposureMode
		{
			get { return _exposureMode; }
		}

		public string WhiteBalance
		{
			get { return _whiteBalance; }
		}

		public string DigitalZoomRatio
		{
			get { return _digitalZoomRatio; }
		}

		/// <summary>
		/// The C# name spells Mm, while the element read for it is exif:FocalLengthIn35mmFilm; the
		/// change notification uses the C# spelling.
		/// </summary>
		public string FocalLengthIn35MmFilm
		{
			get { return _focalLengthIn35MmFilm; }
		}

		public string SceneCaptureType
		{
			get { return _sceneCaptureType; }
		}

		public string GainControl
		{
			get { return _gainControl; }
		}

		public string Contrast
		{
			get { return _contrast; }
		}

		public string Saturation
		{
			get { return _saturation; }
		}

		public string Sharpness
		{
			get { return _sharpness; }
		}

		public string DeviceSettingDescription
		{
			get { return _deviceSettingDescription; }
		}

		public string SubjectDistanceRange
		{
			get { return _subjectDistanceRange; }
		}

		public string ImageUniqueID
		{
			get { return _imageUniqueID; }
		}

		/// <summary>
		/// The GPS properties are read-only like the camera ones and return the string
		/// GetInitialValue produced for the element without conversion.
		/// </summary>
		public string GPSVersionID
		{
			get { return _gpsVersionID; }
		}

		public string GPSLatitude
		{
			get { return _gpsLatitude; }
		}

		public string GPSLongitude
		{
			get { return _gpsLongitude; }
		}

		public string GPSAltitudeRef
		{
			get { return _gpsAltitudeRef; }
		}

		public string GPSAltitude
		{
			get { return _gpsAltitude; }
		}

		public string GPSTimeStamp
		{
			get { return _gpsTimeStamp; }
		}

		public string GPSSatellites
		{
			get { return _gpsSatellites; }
		}

		public string GPSStatus
		{
			get { return _gpsStatus; }
		}

		public string GPSMeasureMode
		{
			get { return _gpsMeasureMode; }
		}

		public string GPSDegreeOfPrecision
		{
			get { return _gpsDegreeOfPrecision; }
		}

		public string GPSSpeedRef
		{
			get { return _gpsSpeedRef; }
		}

		public string GPSSpeed
		{
			get { return _gpsSpeed; }
		}

		public string GPSTrackRef
		{
			get { return _gpsTrackRef; }
		}

		public string GPSTrack
		{
			get { return _gpsTrack; }
		}

		public string GPSImgDirectionRef
		{
			get { return _gpsImgDirectionRef; }
		}

		public string GPSImgDirection
		{
			get { return _gpsImgDirection; }
		}

		public string GPSMapDatum
		{
			get { return _gpsMapDatum; }
		}

		public string GPSDestLatitude
		{
			get { return _gpsDestLatitude; }
		}

		public string GPSDestLongitude
		{
			get { return _gpsDestLongitude; }
		}

		public string GPSDestBearingRef
		{
			get { return _gpsDestBearingRef; }
		}

		public string GPSDestBearing
		{
			get { return _gpsDestBearing; }
		}

		public string GPSDestDistanceRef
		{
			get { return _gpsDestDistanceRef; }
		}

		public string GPSDestDistance
		{
			get { return _gpsDestDistance; }
		}

		public string GPSProcessingMethod
		{
			get { return _gpsProcessingMethod; }
		}

		public string GPSAreaInformation
		{
			get { return _gpsAreaInformation; }
		}

		/// <summary>
		/// The last property in load order; like the rest, its getter returns null until
		/// LoadInitialData has assigned the field.
		/// </summary>
		public string GPSDifferential
		{
			get { return _gpsDifferential; }
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Each field is assigned directly, not through its property, so loading never calls
		/// ElementUpdated and never writes back into the document. Every field is followed at once
		/// by NotifyPropertyChanged with the C# property name. Calling this again reloads every
		/// field and raises every notification again, whether or not the value changed.
		/// </summary>
		public override void LoadInitialData()
		{
			// Each pair of lines follows the same pattern. To add a property, add a field, a
			// getter and a pair here, keeping the element name, the type string and the
			// notification name consistent.
			_exifVersion = GetInitialValue("exif:ExifVersion", "Closed Choice of Text");
			NotifyPropertyChanged("ExifVersion");

			_flashpixVersion = GetInitialValue("exif:FlashpixVersion", "Closed Choice of Text");
			NotifyPropertyChanged("FlashpixVersion");

			_colorSpace = GetInitialValue("exif:ColorSpace", "Closed Choice of Integer");
			NotifyPropertyChanged("ColorSpace");

			// The type argument describes the XMP shape, here a sequence, yet the result still
			// lands in a single string field.
			_componentsConfiguration = GetInitialValue("exif:ComponentsConfiguration", "Closed Choice of seq Integer");
			NotifyPropertyChanged("ComponentsConfiguration");

			// Rational values such as this one stay in whatever text form GetInitialValue returns;
			// no division or rounding happens in this class.
			_compressedBitsPerPixel = GetInitialValue("exif:CompressedBitsPerPixel", "Rational");
			NotifyPropertyChanged("CompressedBitsPerPixel");

			_pixelXDimension = GetInitialValue("exif:PixelXDimension", "Integer");
			NotifyPropertyChanged("PixelXDimension");

			_pixelYDimension = GetInitialValue("exif:PixelYDimension", "Integer");
			NotifyPropertyChanged("PixelYDimension");

			// Loaded straight into the field, so the stored comment skips AdjustedValue. If
			// AdjustedValue changes a given text, a later assignment of that same text can still
			// pass the equality check in the setter and write to the document.
			_userComment = GetInitialValue("exif:UserComment", "Lang Alt");
			NotifyPropertyChanged("UserComment");

			_relatedSoundFile = GetInitialValue("exif:RelatedSoundFile", "Text");
			NotifyPropertyChanged("RelatedSoundFile");

			_dateTimeOriginal = GetInitialValue("exif:DateTimeOriginal", "Date");
			NotifyPropertyChanged("DateTimeOriginal");

			_dateTimeDigitized = GetInitialValue("exif:DateTimeDigitized", "Date");
			NotifyPropertyChanged("DateTimeDigitized");

			_exposureTime = GetInitialValue("exif:ExposureTime", "Rational");
			NotifyPropertyChanged("ExposureTime");

			_fNumber = GetInitialValue("exif:FNumber", "Rational");
			NotifyPropertyChanged("FNumber");

			_exposureProgram = GetInitialValue("exif:ExposureProgram", "Closed Choice of Integer");
			NotifyPropertyChanged("ExposureProgram");

			_spectralSensitivity = GetInitialValue("exif:SpectralSensitivity", "Text");
			NotifyPropertyChanged("SpectralSensitivity");

			// Element name ISOSpeedRatings and notification name IsoSpeedRatings differ on
			// purpose: the first addresses the XML, the second must match the C# property for
			// listeners to react.
			_isoSpeedRatings = GetInitialValue("exif:ISOSpeedRatings", "seq Integer");
			NotifyPropertyChanged("IsoSpeedRatings");

			// OECF and SpatialFrequencyResponse share the OECF/SFR type string, and both are kept
			// as plain strings.
			_oecf = GetInitialValue("exif:OECF", "OECF/SFR");
			NotifyPropertyChanged("OECF");

			_shutterSpeedValue = GetInitialValue("exif:ShutterSpeedValue", "Rational");
			NotifyPropertyChanged("ShutterSpeedValue");

			_apertureValue = GetInitialValue("exif:ApertureValue", "Rational");
			NotifyPropertyChanged("ApertureValue");

			_brightnessValue = GetInitialValue("exif:BrightnessValue", "Rational");
			NotifyPropertyChanged("BrightnessValue");

			_exposureBiasValue = GetInitialValue("exif:ExposureBiasValue", "Rational");
			NotifyPropertyChanged("ExposureBiasValue");

			_maxApertureValue = GetInitialValue("exif:MaxApertureValue", "Rational");
			NotifyPropertyChanged("MaxApertureValue");

			_subjectDistance = GetInitialValue("exif:SubjectDistance", "Rational");
			NotifyPropertyChanged("SubjectDistance");

			_meteringMode = GetInitialValue("exif:MeteringMode", "Closed Choice of Integer");
			NotifyPropertyChanged("MeteringMode");

			_lightSource = GetInitialValue("exif:LightSource", "Closed Choice of Integer");
			NotifyPropertyChanged("LightSource");

			// Flash uses its own type string, Flash, rather than one of the integer or text
			// choices used by its neighbours.
			_flash = GetInitialValue("exif:Flash", "Flash");
			NotifyPropertyChanged("Flash");

			_focalLength = GetInitialValue("exif:FocalLength", "Rational");
			NotifyPropertyChanged("FocalLength");

			_subjectArea = GetInitialValue("exif:SubjectArea", "seq Integer");
			NotifyPropertyChanged("SubjectArea");

			_flashEnergy = GetInitialValue("exif:FlashEnergy", "Rational");
			NotifyPropertyChanged("FlashEnergy");

			_spatialFrequencyResponse = GetInitialValue("exif:SpatialFrequencyResponse", "OECF/SFR");
			NotifyPropertyChanged("SpatialFrequencyResponse");

			_focalPlaneXResolution = GetInitialValue("exif:FocalPlaneXResolution", "Rational");
			NotifyPropertyChanged("FocalPlaneXResolution");

			_focalPlaneYResolution = GetInitialValue("exif:FocalPlaneYResolution", "Rational");
			NotifyPropertyChanged("FocalPlaneYResolution");

			_focalPlaneResolutionUnit = GetInitialValue("exif:FocalPlaneResolutionUnit", "Closed Choice of Integer");
			NotifyPropertyChanged("FocalPlaneResolutionUnit");

			_subjectLocation = GetInitialValue("exif:SubjectLocation", "seq Integer");
			NotifyPropertyChanged("SubjectLocation");

			_exposureIndex = GetInitialValue("exif:ExposureIndex", "Rational");
			NotifyPropertyChanged("ExposureIndex");

			_sensingMethod = GetInitialValue("exif:SensingMethod", "Closed Choice of Integer");
			NotifyPropertyChanged("SensingMethod");

			_fileSource = GetInitialValue("exif:FileSource", "Closed Choice of Integer");
			NotifyPropertyChanged("FileSource");

			_sceneType = GetInitialValue("exif:SceneType", "Closed Choice of Integer");
			NotifyPropertyChanged("SceneType");

			_cfaPattern = GetInitialValue("exif:CFAPattern", "CFAPattern");
			NotifyPropertyChanged("CFAPattern");

			_customRendered = GetInitialValue("exif:CustomRendered", "Closed Choice of Integer");
			NotifyPropertyChanged("CustomRendered");

			_exposureMode = GetInitialValue("exif:ExposureMode", "Closed Choice of Integer");
			NotifyPropertyChanged("ExposureMode");

			_whiteBalance = GetInitialValue("exif:WhiteBalance", "Closed Choice of Integer");
			NotifyPropertyChanged("WhiteBalance");

			_digitalZoomRatio = GetInitialValue("exif:DigitalZoomRatio", "Rational");
			NotifyPropertyChanged("DigitalZoomRatio");

			// The element uses lowercase mm, while the notification uses the property's Mm
			// spelling; keep both when editing.
			_focalLengthIn35MmFilm = GetInitialValue("exif:FocalLengthIn35mmFilm", "Integer");
			NotifyPropertyChanged("FocalLengthIn35MmFilm");

			_sceneCaptureType = GetInitialValue("exif:SceneCaptureType", "Closed Choice of Integer");
			NotifyPropertyChanged("SceneCaptureType");

			_gainControl = GetInitialValue("exif:GainControl", "Closed Choice of Integer");
			NotifyPropertyChanged("GainControl");

			_contrast = GetInitialValue("exif:Contrast", "Closed Choice of Integer");
			NotifyPropertyChanged("Contrast");

			_saturation = GetInitialValue("exif:Saturation", "Closed Choice of Integer");
			NotifyPropertyChanged("Saturation");

			_sharpness = GetInitialValue("exif:Sharpness", "Closed Choice of Integer");
			NotifyPropertyChanged("Sharpness");

			_deviceSettingDescription = GetInitialValue("exif:DeviceSettingDescription", "DeviceSettings");
			NotifyPropertyChanged("DeviceSettingDescription");

			_subjectDistanceRange = GetInitialValue("exif:SubjectDistanceRange", "Closed Choice of Integer");
			NotifyPropertyChanged("SubjectDistanceRange");

			_imageUniqueID = GetInitialValue("exif:ImageUniqueID", "Text");
			NotifyPropertyChanged("ImageUniqueID");

			// From here the GPS values are read with the same exif: prefix as the camera values
			// above.
			_gpsVersionID = GetInitialValue("exif:GPSVersionID", "Text");
			NotifyPropertyChanged("GPSVersionID");

			_gpsLatitude = GetInitialValue("exif:GPSLatitude", "GPSCoordinate");
			NotifyPropertyChanged("GPSLatitude");

			_gpsLongitude = GetInitialValue("exif:GPSLongitude", "GPSCoordinate");
			NotifyPropertyChanged("GPSLongitude");

			_gpsAltitudeRef = GetInitialValue("exif:GPSAltitudeRef", "Closed Choice of Integer");
			NotifyPropertyChanged("GPSAltitudeRef");

			_gpsAltitude = GetInitialValue("exif:GPSAltitude", "Rational");
			NotifyPropertyChanged("GPSAltitude");

			_gpsTimeStamp = GetInitialValue("exif:GPSTimeStamp", "Date");
			NotifyPropertyChanged("GPSTimeStamp");

			_gpsSatellites = GetInitialValue("exif:GPSSatellites", "Text");
			NotifyPropertyChanged("GPSSatellites");

			_gpsStatus = GetInitialValue("exif:GPSStatus", "Closed Choice of Text");
			NotifyPropertyChanged("GPSStatus");

			_gpsMeasureMode = GetInitialValue("exif:GPSMeasureMode", "Text");
			NotifyPropertyChanged("GPSMeasureMode");

			_gpsDegreeOfPrecision = GetInitialValue("exif:GPSDegreeOfPrecision", "Rational");
			NotifyPropertyChanged("GPSDegreeOfPrecision");

			_gpsSpeedRef = GetInitialValue("exif:GPSSpeedRef", "Closed Choice of Text");
			NotifyPropertyChanged("GPSSpeedRef");

			_gpsSpeed = GetInitialValue("exif:GPSSpeed", "Rational");
			NotifyPropertyChanged("GPSSpeed");

			_gpsTrackRef = GetInitialValue("exif:GPSTrackRef", "Closed Choice of Text");
			NotifyPropertyChanged("GPSTrackRef");

			_gpsTrack = GetInitialValue("exif:GPSTrack", "Rational");
			NotifyPropertyChanged("GPSTrack");

			_gpsImgDirectionRef = GetInitialValue("exif:GPSImgDirectionRef", "Closed Choice of Text");
			NotifyPropertyChanged("GPSImgDirectionRef");

			_gpsImgDirection = GetInitialValue("exif:GPSImgDirection", "Rational");
			NotifyPropertyChanged("GPSImgDirection");

			_gpsMapDatum = GetInitialValue("exif:GPSMapDatum", "Text");
			NotifyPropertyChanged("GPSMapDatum");

			_gpsDestLatitude = GetInitialValue("exif:GPSDestLatitude", "GPSCoordinate");
			NotifyPropertyChanged("GPSDestLatitude");

			_gpsDestLongitude = GetInitialValue("exif:GPSDestLongitude", "GPSCoordinate");
			NotifyPropertyChanged("GPSDestLongitude");

			_gpsDestBearingRef = GetInitialValue("exif:GPSDestBearingRef", "Closed Choice of Text");
			NotifyPropertyChanged("GPSDestBearingRef");

			_gpsDestBearing = GetInitialValue("exif:GPSDestBearing", "Rational");
			NotifyPropertyChanged("GPSDestBearing");

			_gpsDestDistanceRef = GetInitialValue("exif:GPSDestDistanceRef", "Closed Choice of Text");
			NotifyPropertyChanged("GPSDestDistanceRef");

			_gpsDestDistance = GetInitialValue("exif:GPSDestDistance", "Rational");
			NotifyPropertyChanged("GPSDestDistance");

			_gpsProcessingMethod = GetInitialValue("exif:GPSProcessingMethod", "Text");
			NotifyPropertyChanged("GPSProcessingMethod");

			_gpsAreaInformation = GetInitialValue("exif:GPSAreaInformation", "Text");
			NotifyPropertyChanged("GPSAreaInformation");

			// The final assignment. Only after it has run are all fields populated, so a listener
			// reacting to an earlier notification in this method may still see later properties at
			// their previous or null values.
			_gpsDifferential = GetInitialValue("exif:GPSDifferential", "Closed choice");
			NotifyPropertyChanged("GPSDifferential");
		}
		#endregion
	}
}
