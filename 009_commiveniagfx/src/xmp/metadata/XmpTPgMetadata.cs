/*
 * Exposes five xmpTPg items of an XMP node as read-only strings. A static factory uses the given
 * XmlNode, or an empty one that declares the xmpTPg namespace when none is given. LoadInitialData
 * copies each item out through GetInitialValue and then raises a change notification for it. With
 * no setters, these values change only when LoadInitialData runs.
 */
using System.Xml;

namespace com.mivenia.gfx.xmp.metadata
{
    public class XmpTPgMetadata : PhotoMetadata
    {
        // Private fields
        private string _maxPageSize;
        private string _nPages;
        private string _fonts;
        private string _colorants;
        private string _plateNames;

        // Constructor
        private XmpTPgMetadata(XmlNode node, XmlDocument doc)
            : base(node, doc)
        {
        }

        public static XmpTPgMetadata CreateNewXmpTPgMetadata(XmlNode node, XmlDocument doc)
        {
            // A null node is replaced by one that CreateEmptyNode builds in doc with the
            // xmlns:xmpTPg declaration. A given node is used unchecked.
            if (node == null)
            {
                XmlNode newNode = PhotoMetadata.CreateEmptyNode("xmlns:xmpTPg",
                    "http://ns.adobe.com/xap/1.0/t/pg/", doc);
                return new XmpTPgMetadata(newNode, doc);
            }
            return new XmpTPgMetadata(node, doc);
        }

        #region properties
        public string MaxPageSize
        {
            get { return _maxPageSize; }
        }

        public string NPages
        {
            get { return _nPages; }
        }

        public string Fonts
        {
            get { return _fonts; }
        }

        public string Colorants
        {
            get { return _colorants; }
        }

        public string PlateNames
        {
            get { return _plateNames; }
        }
        #endregion

        // Methods
        public override void LoadInitialData()
        {
            // Each field is assigned before its notification, so handlers read the new value.
            // Collection-typed items such as Fonts and Colorants are still stored as one string
            // each.
            _maxPageSize = GetInitialValue("xmpTPg:MaxPageSize", "Dimensions");
            NotifyPropertyChanged("MaxPageSize");

            _nPages = GetInitialValue("xmpTPg:NPages", "Integer");
            NotifyPropertyChanged("NPages");

            _fonts = GetInitialValue("xmpTPg:Fonts", "Bag Font");
            NotifyPropertyChanged("Fonts");

            _colorants = GetInitialValue("xmpTPg:Colorants", "Seq Colorant");
            NotifyPropertyChanged("Colorants");

            _plateNames = GetInitialValue("xmpTPg:PlateNames", "Seq Text");
            NotifyPropertyChanged("PlateNames");
        }
    }
}
