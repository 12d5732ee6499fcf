/*
 * Builds the Dublin Core, Photoshop and Exif schema objects over one XmlDocument. For each schema,
 * FindNode picks the rdf:Description that uses its namespace, the factory wraps that node together
 * with the document, and LoadInitialData reads the values at once.
 */
using System.Linq;
using System.Xml;
using com.mivenia.gfx.xmp.exif;
using com.mivenia.gfx.xmp.metadata;

namespace com.mivenia.gfx.xmp
{
    /// <summary>
    /// Die Schemata Dublin Core, Photoshop und Exif eines XMP-Dokuments. Jedes liest den rdf:Description-Knoten, der
    /// sein Namespace verwendet; fehlt er, steht ein leerer Knoten dafür.
    /// </summary>
    public class XmpMetadata
    {
        public XmpMetadata(XmlDocument doc)
        {
            XmpDcMetadata = DcMetadata.CreateNewDcMetadata(FindNode(doc, "http://purl.org/dc/elements/1.1/"), doc);
            XmpDcMetadata.LoadInitialData();
            XmpPhotoshopMetadata = PhotoshopMetadata.CreateNewPhotoshopMetadata(FindNode(doc, "http://ns.adobe.com/photoshop/1.0/"), doc);
            XmpPhotoshopMetadata.LoadInitialData();
            XmpExifMetadata = ExifMetadata.CreateNewExifMetadata(FindNode(doc, "http://ns.adobe.com/exif/1.0/"), doc);
            XmpExifMetadata.LoadInitialData();
        }

        public DcMetadata XmpDcMetadata { get; private set; }
        public PhotoshopMetadata XmpPhotoshopMetadata { get; private set; }
        public ExifMetadata XmpExifMetadata { get; private set; }

        private static XmlNode FindNode(XmlDocument doc, string uri)
        {
            // Walks every rdf:Description in document order and returns the first one with a child
            // element or attribute in the given namespace, or null if none matches. For example, a
            // Description holding a dc:title child bound to the Dublin Core URI matches that
            // schema.
            return doc.GetElementsByTagName("Description", "http://www.w3.org/1999/02/22-rdf-syntax-ns#").OfType<XmlElement>()
                .FirstOrDefault(d => d.ChildNodes.OfType<XmlElement>().Any(c => c.NamespaceURI == uri)
                                     || d.Attributes.OfType<XmlAttribute>().Any(a => a.NamespaceURI == uri));
        }
    }
}
