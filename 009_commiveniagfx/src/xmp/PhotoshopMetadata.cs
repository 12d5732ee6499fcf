using System;
using System.Xml;

using com.mivenia.gfx.xmp.metadata;

namespace com.mivenia.gfx.xmp
{
	/// <summary>
	/// C# representation of the Photoshop Namespace
	/// </summary>
	/// <remarks>
	///		This namespace defines a schema for certain properties that are used by Photoshop; it
	///		represents a schema for "Database" properties. These properties are not defined as Dublin
	///		Core properties because they are not standard applicable to other domains; they are
	///		defined here instead as custom properties.
	/// </remarks>
	public class PhotoshopMetadata : PhotoMetadata
	{
		#region Instance Variables
		// Declared in alphabetical order
		private string _authorsPosition;
		private string _captionWriter;
		private string _category;
		private string _city;
		private string _country;
		private string _credit;
		private string _dateCreated;
		private string _headline;
		private string _instructions;
		private string _source;
		private string _state;
		private string _supplementalCategories;
		private string _transmissionReference;
		private string _urgency;
		#endregion

		#region Constructors
		/// <summary>
		/// Private so that instances come only from CreateNewPhotoshopMetadata, which supplies a
		/// node when the caller has none.
		/// </summary>
		private PhotoshopMetadata(XmlNode node, XmlDocument doc)
			: base(node, doc)
		{
		}

		/// <summary>
		/// Create a new Photoshop metadata object
		/// </summary>
		/// <param name="node"></param>
		/// <param name="doc"></param>
		/// <returns></returns>
		public static PhotoshopMetadata CreateNewPhotoshopMetadata(XmlNode node, XmlDocument doc)
		{
			// A null node means the document has no Photoshop schema yet. An empty one is built so
			// the properties can still be set and written back. A non-null node is used as given,
			// and its namespace is not checked.
			if (node == null)
			{
				// The declared prefix must stay "photoshop", because every element name in this
				// class is written as "photoshop:Name".
				XmlNode newNode = CreateEmptyNode("xmlns:photoshop", "http://ns.adobe.com/photoshop/1.0/", doc);

				return new PhotoshopMetadata(newNode, doc);
			}

			return new PhotoshopMetadata(node, doc);
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Title: Authors Position
		/// Category: Descriptive
		/// Type: Text
		/// If the document has an image, the value of this element is the intellectual creator of the image. This string will
		/// typically be provided along with a by-line in a file. Since it has the intellectual and artistic merit of a photograph
		/// or model release, the value of this element should be the complete, unabbreviated, legal name.
		/// </summary>
		public string AuthorsPosition
		{
			get { return _authorsPosition; }
			set
			{
				// The check below compares the adjusted value, not the raw one. A value that
				// adjusts to what is already held writes nothing and raises no update.
				string newValue = AdjustedValue(value);

				// Skipping equal values means a repeated assignment or a rebind does not touch the
				// stored metadata.
				if (newValue == _authorsPosition) { return; }

				_authorsPosition = newValue;

				// The property name, element name and type string here mirror the ones used for
				// the same element in LoadInitialData, so a change on one side needs the same
				// change on the other.
				ElementUpdated("AuthorsPosition", "photoshop:AuthorsPosition", "Text", newValue);
			}
		}

		/// <summary>
		/// Title: Caption Writer
		/// Category: User
		/// Type: ProperName
		/// Writer of the Description. 
		/// </summary>
		public string CaptionWriter
		{
			get { return _captionWriter; }
			set
			{
				string newValue = AdjustedValue(value);

				if (newValue == _captionWriter) { return; }

				_captionWriter = newValue;

				ElementUpdated("CaptionWriter", "photoshop:CaptionWriter", "ProperName", newValue);
			}
		}

		/// <summary>
		/// Title: Category
		/// Category: Descriptive
		/// Type: Text
		/// An important aspect of accessing pictures is the category, classification, or characterization of the picture. For
		/// multiple values see SupplementalCategories.
		/// </summary>
		public string Category
		{
			get { return _category; }
			set
			{
				string newValue = AdjustedValue(value);

				if (newValue == _category) { return; }

				_category = newValue;

				ElementUpdated("Category", "photoshop:Category", "Text", newValue);
			}
		}

		/// <summary>
		/// Title: City
		/// Category: Descriptive
		/// Type: Text
		/// City of the image location.
		/// </summary>
		public string City
		{
			get { return _city; }
			set
			{
				string newValue = AdjustedValue(value);

				if (newValue == _city) { return; }

				_city = newValue;

				ElementUpdated("City", "photoshop:City", "Text", newValue);
			}
		}

		/// <summary>
		/// Title: Country
		/// Category: Descriptive
		/// Type: Text
		/// Full country name of the image location.
		/// </summary>
		public string Country
		{
			get { return _country; }
			set
			{
				string newValue = AdjustedValue(value);

				if (newValue == _country) { return; }

				_country = newValue;

				ElementUpdated("Country", "photoshop:Country", "Text", newValue);
			}
		}

		/// <summary>
		/// Title: Credit
		/// Category: Descriptive
		/// Type: Text
		/// Name of the entity giving credit for the creation of the resource. Credit is more than creator; credit should be given
		/// for assistants, researchers, if photographed or literary agent or any contributing source. This element should represent
		/// the credit given to the entity when published.
		/// 
		/// This DOES NOT override OwnerName or Copyright.
		/// </summary>
		public string Credit
		{
			get { return _credit; }
			set
			{ 
				string newValue = AdjustedValue(value);

				if (newValue == _credit) { return; }

				_credit = newValue;

				ElementUpdated("Credit", "photoshop:Credit", "Text", newValue);
			}
		}

		/// <summary>
		/// Title: Date Created
		/// Category: Descriptive
		/// Type: Date
		/// The date the intellectual content of the document (not the file) was created.
		/// </summary>
		public string DateCreated
		{
			get { return _dateCreated; }
			set
			{
				string newValue = AdjustedValue(value);

				if (newValue == _dateCreated) { return; }

				_dateCreated = newValue;

				// Held and passed as text, so this class does no date parsing or format check.
				ElementUpdated("DateCreated", "photoshop:DateCreated", "Date", newValue);
			}
		}

		/// <summary>
		/// Title: Headline
		/// Category: Descriptive
		/// Type: Text
		/// A shorthand reference for the image. The headline should be a summation and succinct statement of the image (10-words or so).
		/// It is not a direct copy of the title nor does it give information about the picture that would not fit in the copyright field.
		/// This field has no operations on it; its for information only.
		/// </summary>
		public string Headline
		{
			get { return _headline; }
			set
			{
				string newValue = AdjustedValue(value);

				if (newValue == _headline) { return; }

				_headline = newValue;

				ElementUpdated("Headline", "photoshop:Headline", "Text", newValue);
			}
		}

		/// <summary>
		/// Title: Instructions
		/// Category: Descriptive
		/// Type: Text
		/// Special instructions about the image reproduction (for example, crop images to approximately five by seven inches). Useful for
		/// editorial images.
		/// To become an editorial image, the <dc:description> property must be at least 50 characters long, must contain the name of a
		/// "who", a "what", a "where" and a "when" in the <dc:description> field, or this field will be blank.
		/// </summary>
		public string Instructions
		{
			get { return _instructions; }
			set
			{
				string newValue = AdjustedValue(value);

				if (newValue == _instructions) { return; }

				_instructions = newValue;

				ElementUpdated("Instructions", "photoshop:Instructions", "Text", newValue);
			}
		}

		/// <summary>
		/// Title: Source
		/// Category: Descriptive
		/// Type: Text
		/// The original owner of the copyright of the intellectual content of the document. This could be an agency, a member of an
		/// agency, an individual, etc. Values for this property might be included in a database listing.
		/// </summary>
		public string Source
		{
			get { return _source; }
			set
			{
				string newValue = AdjustedValue(value);

				if (newValue == _source) { return; }

				_source = newValue;

				ElementUpdated("Source", "photoshop:Source", "Text", newValue);
			}
		}

		/// <summary>
		/// Title: State
		/// Category: Descriptive
		/// Type: Text
		/// Full state of the image location.
		/// </summary>
		public string State
		{
			get { return _state; }
			set
			{
				string newValue = AdjustedValue(value);

				if (newValue == _state) { return; }

				_state = newValue;

				ElementUpdated("State", "photoshop:State", "Text", newValue);
			}
		}

		/// <summary>
		/// Title: Supplemental Categories
		/// Category: Descriptive
		/// Type: Text Bag
		/// One or more other categories assigned by the owner of the document.
		/// </summary>
		public string SupplementalCategories
		{
			get { return _supplementalCategories; }
			set
			{
				string newValue = AdjustedValue(value);

				if (newValue == _supplementalCategories) { return; }

				_supplementalCategories = newValue;

				// The element is typed "bag Text" while the property is a single string, and this
				// class does not split it into items.
				ElementUpdated("SupplementalCategories", "photoshop:SupplementalCategories", "bag Text", newValue);
			}
		}

		/// <summary>
		/// Title: Transmission
		/// Category: Descriptive
		/// Type: Text
		/// Consists of an external identifier to indicate the event or sequential number of the overall transmission.
		/// </summary>
		public string TransmissionReference
		{
			get { return _transmissionReference; }
			set
			{
				string newValue = AdjustedValue(value);

				if (newValue == _transmissionReference) { return; }

				_transmissionReference = newValue;

				ElementUpdated("TransmissionReference", "photoshop:TransmissionReference", "Text", newValue);
			}
		}

		/// <summary>
		/// Title: Urgency
		/// Category: Descriptive
		/// Type: Text
		/// Range 1 (most urgent) to 8 (least urgent), with 5 as normal urgency.
		/// </summary>
		public string Urgency
		{
			get { return _urgency; }
			set
			{
				string newValue = AdjustedValue(value);

				if (newValue == _urgency) { return; }

				_urgency = newValue;

				// Written with the "Integer" type, yet any adjusted string is accepted. The 1 to 8
				// range in the summary is not checked here.
				ElementUpdated("Urgency", "photoshop:Urgency", "Integer", newValue);
			}
		}
		#endregion

		#region Internal methods
		/// <summary>
		/// Fills the fields directly rather than through the setters. Loading therefore never calls
		/// ElementUpdated and never writes back what it has just read.
		/// </summary>
		public override void LoadInitialData()
		{
			// Each field is followed by a notification for its property so that bound controls
			// pick up the loaded value. The name passed must be the property name, not the element
			// name.
			_authorsPosition = GetInitialValue("photoshop:AuthorsPosition", "Text");
			NotifyPropertyChanged("AuthorsPosition");

			_captionWriter = GetInitialValue("photoshop:CaptionWriter", "ProperName");
			NotifyPropertyChanged("CaptionWriter");

			_category = GetInitialValue("photoshop:Category", "Text");
			NotifyPropertyChanged("Category");

			_city = GetInitialValue("photoshop:City", "Text");
			NotifyPropertyChanged("City");

			_country = GetInitialValue("photoshop:Country", "Text");
			NotifyPropertyChanged("Country");

			_credit = GetInitialValue("photoshop:Credit", "Text");
			NotifyPropertyChanged("Credit");

			_dateCreated = GetInitialValue("photoshop:DateCreated", "Date");
			NotifyPropertyChanged("DateCreated");

			_headline = GetInitialValue("photoshop:Headline", "Text");
			NotifyPropertyChanged("Headline");

			_instructions = GetInitialValue("photoshop:Instructions", "Text");
			NotifyPropertyChanged("Instructions");

			_source = GetInitialValue("photoshop:Source", "Text");
			NotifyPropertyChanged("Source");

			_state = GetInitialValue("photoshop:State", "Text");
			NotifyPropertyChanged("State");

			_supplementalCategories = GetInitialValue("photoshop:SupplementalCategories", "bag Text");
			NotifyPropertyChanged("SupplementalCategories");

			_transmissionReference = GetInitialValue("photoshop:TransmissionReference", "Text");
			NotifyPropertyChanged("TransmissionReference");

			_urgency = GetInitialValue("photoshop:Urgency", "Integer");
			NotifyPropertyChanged("Urgency");
		}
		#endregion
	}
}
