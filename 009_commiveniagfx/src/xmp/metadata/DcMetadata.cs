/*
 * Exposes the fourteen dc: elements of an XML metadata node as string properties on top of
 * PhotoMetadata. CreateNewDcMetadata either wraps a supplied node or builds an empty one that
 * declares the Dublin Core namespace. LoadInitialData then fills each backing field through
 * GetInitialValue and raises NotifyPropertyChanged for it. Each writable setter normalizes its
 * input through AdjustedValue and returns early when nothing changed; otherwise it stores the
 * value and passes the property name, element name and type descriptor to ElementUpdated. Format
 * and Language have no setter, so only LoadInitialData assigns them.
 */
using System;
using System.Xml;

namespace com.mivenia.gfx.xmp.metadata
{
    public class DcMetadata : PhotoMetadata
    {

        //== Variables ==============================================
        private string _contributor;
        /// <summary>
        /// Each field caches one element's value, as returned by GetInitialValue or AdjustedValue.
        /// The getters return that cached value without reading the XML again.
        /// </summary>
        private string _coverage;
        private string _creator;
        private string _date;
        private string _description;
        private string _format;
        private string _identifier;
        private string _language;
        private string _publisher;
        private string _rights;
        private string _source;
        private string _subject;
        private string _title;
        private string _type;

        //== Life Cycle =============================================
        private DcMetadata(XmlNode node, XmlDocument doc) : base(node, doc)
        {
        }

        /// <summary>
        /// A null node makes a fresh node carrying the dc namespace declaration on doc. Any other
        /// node is wrapped as it is, so existing dc: children stay in place for LoadInitialData to
        /// read.
        /// </summary>
        public static DcMetadata CreateNewDcMetadata(XmlNode node, XmlDocument doc)
        {
            if (node==null)
            {
                XmlNode newNode = CreateEmptyNode("xmlns:dc", "http://purl.org/dc/elements/1.1/", doc);
                return new DcMetadata(newNode, doc);
            }
            else
            {
                return new DcMetadata(node, doc);
            }
        }

        //== Accessors ==============================================

        public string Contributor
        {
            get { return _contributor; }
            set
            {
                // The comparison below uses the adjusted value, not the raw input. Two inputs that
                // AdjustedValue maps to the same string therefore count as no change.
                string adj = AdjustedValue(value);
                // Returning here skips ElementUpdated, so assigning the current value again causes
                // no XML update.
                if (adj == _contributor)
                {
                    return;
                }
                _contributor = adj;
                // The backing field is set before ElementUpdated runs, so anything that call
                // triggers and that reads Contributor already sees the new value.
                ElementUpdated("Contributor", "dc:contributor", "bag ProperName", adj);
            }
        }

        public string Coverage
        {
            get { return _coverage; }
            set
            {
                string adj = AdjustedValue(value);
                if (adj == _coverage)
                {
                    return;
                }
                _coverage = adj;
                ElementUpdated("Coverage", "dc:coverage", "Text", adj);
            }
        }

        public string Creator
        {
            get { return _creator; }
            set
            {
                string adj = AdjustedValue(value);
                if (adj == _creator)
                {
                    return;
                }
                _creator = adj;
                // The descriptor string here must match the one LoadInitialData passes to
                // GetInitialValue for the same element. Keep the two in step when changing either.
                ElementUpdated("Creator", "dc:creator", "seq ProperName", adj);
            }
        }

        public string Date
        {
            get { return _date; }
            set
            {
                string adj = AdjustedValue(value);
                if (adj == _date)
                {
                    return;
                }
                _date = adj;
                ElementUpdated("Date", "dc:date", "seq Date", adj);
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                string adj = AdjustedValue(value);
                if (adj == _description)
                {
                    return;
                }
                _description = adj;
                // Description, Rights and Title share the "Lang Alt" descriptor. Apart from the
                // property and element names, their setters are identical.
                ElementUpdated("Description", "dc:description", "Lang Alt", adj);
            }
        }

        /// <summary>
        /// Read-only. Only LoadInitialData assigns _format, from dc:format with the "MIMEType"
        /// descriptor, which no setter in this class uses.
        /// </summary>
        public string Format
        {
            get { return _format; }
        }

        public string Identifier
        {
            get { return _identifier; }
            set
            {
                string adj = AdjustedValue(value);
                if (adj == _identifier)
                {
                    return;
                }
                _identifier = adj;
                ElementUpdated("Identifier", "dc:identifier", "Text", adj);
            }
        }

        /// <summary>
        /// Read-only. Only LoadInitialData assigns _language, from dc:language with the "bag
        /// Locale" descriptor.
        /// </summary>
        public string Language
        {
            get { return _language; }
        }

        public string Publisher
        {
            get { return _publisher; }
            set
            {
                string adj = AdjustedValue(value);
                if (adj == _publisher)
                {
                    return;
                }
                _publisher = adj;
                ElementUpdated("Publisher", "dc:publisher", "bag ProperName", adj);
            }
        }

        public string Rights
        {
            get { return _rights; }
            set
            {
                string adj = AdjustedValue(value);
                if (adj == _rights)
                {
                    return;
                }
                _rights = adj;
                ElementUpdated("Rights", "dc:rights", "Lang Alt", adj);
            }
        }

        public string Source
        {
            get { return _source; }
            set
            {
                string adj = AdjustedValue(value);
                if (adj == _source)
                {
                    return;
                }
                _source = adj;
                ElementUpdated("Source", "dc:source", "Text", adj);
            }
        }

        public string Subject
        {
            get { return _subject; }
            set
            {
                string adj = AdjustedValue(value);
                if (adj == _subject)
                {
                    return;
                }
                _subject = adj;
                ElementUpdated("Subject", "dc:subject", "bag Text", adj);
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                string adj = AdjustedValue(value);
                if (adj == _title)
                {
                    return;
                }
                _title = adj;
                ElementUpdated("Title", "dc:title", "Lang Alt", adj);
            }
        }

        public string Type
        {
            get { return _type; }
            set
            {
                string adj = AdjustedValue(value);
                if (adj == _type)
                {
                    return;
                }
                _type = adj;
                // Type is the last writable property. Its descriptor, "bag open Choice", is passed
                // verbatim to ElementUpdated, just as every other setter passes its own.
                ElementUpdated("Type", "dc:type", "bag open Choice", adj);
            }
        }



        /// <summary>
        /// Assigns the fields directly instead of going through the setters. Loading therefore
        /// applies no AdjustedValue normalization and makes no ElementUpdated call; it raises one
        /// change notification per property, in declaration order.
        /// </summary>
        public override void LoadInitialData()
        {
            _contributor = GetInitialValue("dc:contributor", "bag ProperName");
            this.NotifyPropertyChanged("Contributor");

            _coverage = GetInitialValue("dc:coverage", "Text");
            this.NotifyPropertyChanged("Coverage");

            _creator = GetInitialValue("dc:creator", "seq ProperName");
            this.NotifyPropertyChanged("Creator");

            _date = GetInitialValue("dc:date", "seq Date");
            this.NotifyPropertyChanged("Date");

            _description = GetInitialValue("dc:description", "Lang Alt");
            this.NotifyPropertyChanged("Description");

            // Format and Language get their values only here, because neither property has a
            // setter.
            _format = GetInitialValue("dc:format", "MIMEType");
            this.NotifyPropertyChanged("Format");

            _identifier = GetInitialValue("dc:identifier", "Text");
            this.NotifyPropertyChanged("Identifier");

            _language = GetInitialValue("dc:language", "bag Locale");
            this.NotifyPropertyChanged("Language");

            _publisher = GetInitialValue("dc:publisher", "bag ProperName");
            this.NotifyPropertyChanged("Publisher");

            _rights = GetInitialValue("dc:rights", "Lang Alt");
            this.NotifyPropertyChanged("Rights");

            _source = GetInitialValue("dc:source", "Text");
            this.NotifyPropertyChanged("Source");

            _subject = GetInitialValue("dc:subject", "bag Text");
            this.NotifyPropertyChanged("Subject");

            _title = GetInitialValue("dc:title", "Lang Alt");
            this.NotifyPropertyChanged("Title");

            _type = GetInitialValue("dc:type", "bag open Choice");
            this.NotifyPropertyChanged("Type");

        }
    }
}
