using System.ComponentModel;
using System.Linq;
using System.Xml;

namespace com.mivenia.gfx.xmp.metadata
{
    /// <summary>
    /// Basis der XMP-Schemata: ein rdf:Description-Knoten des XMP-Dokuments. Ein Element steht als Attribut oder als
    /// Kindelement darin; Listen (bag, seq) werden mit ';' verbunden, von "Lang Alt" gilt der erste Eintrag.
    /// </summary>
    public abstract class PhotoMetadata : INotifyPropertyChanged
    {
        private const string RdfNamespace = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
        private readonly XmlNode _node;
        private readonly XmlDocument _doc;

        public event PropertyChangedEventHandler PropertyChanged;

        protected PhotoMetadata(XmlNode node, XmlDocument doc)
        {
            _node = node;
            _doc = doc;
        }

        /// <summary>
        /// Ein leerer rdf:Description-Knoten, der das Schema mit seinem Präfix bindet (xmlnsAttr z.B. "xmlns:dc").
        /// </summary>
        public static XmlNode CreateEmptyNode(string xmlnsAttr, string uri, XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("rdf", "Description", RdfNamespace);
            node.SetAttribute("about", RdfNamespace, "");
            node.SetAttribute(xmlnsAttr, uri);
            return node;
        }

        public abstract void LoadInitialData();

        /// <summary>
        /// Leerzeichen am Rand entfallen; ein leerer Wert ist null.
        /// </summary>
        protected string AdjustedValue(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }

        /// <summary>
        /// Der Wert des Elements (z.B. "dc:subject"), oder null.
        /// </summary>
        protected string GetInitialValue(string elem, string xmpType)
        {
            XmlAttribute attr = _node.Attributes == null ? null : _node.Attributes[elem];
            if (attr != null)
            {
                return attr.Value;
            }
            XmlElement e = _node[elem];
            if (e == null)
            {
                return null;
            }
            XmlNode list = e.ChildNodes.OfType<XmlElement>().FirstOrDefault(c => c.NamespaceURI == RdfNamespace && c.LocalName != "li");
            if (list == null)
            {
                return e.InnerText;
            }
            string[] items = list.ChildNodes.OfType<XmlElement>().Select(li => li.InnerText).ToArray();
            if (list.LocalName == "Alt")
            {
                return items.FirstOrDefault();
            }
            return string.Join(";", items);
        }

        /// <summary>
        /// Schreibt den Wert als Kindelement (Listen aus den ';'-getrennten Teilen) und meldet die Änderung; null
        /// entfernt das Element.
        /// </summary>
        protected void ElementUpdated(string prop, string elem, string xmpType, string val)
        {
            if (_node.Attributes != null && _node.Attributes[elem] != null)
            {
                _node.Attributes.Remove(_node.Attributes[elem]);
            }
            if (_node[elem] != null)
            {
                _node.RemoveChild(_node[elem]);
            }
            if (val != null)
            {
                string prefix = elem.Substring(0, elem.IndexOf(':'));
                XmlElement e = _doc.CreateElement(elem, _node.GetNamespaceOfPrefix(prefix));
                string type = xmpType.ToLowerInvariant();
                string container = type.StartsWith("bag") ? "Bag" : type.StartsWith("seq") ? "Seq" : type == "lang alt" ? "Alt" : null;
                if (container == null)
                {
                    e.InnerText = val;
                }
                else
                {
                    XmlElement list = (XmlElement)e.AppendChild(_doc.CreateElement("rdf", container, RdfNamespace));
                    foreach (string item in container == "Alt" ? new[] { val } : val.Split(';'))
                    {
                        XmlElement li = (XmlElement)list.AppendChild(_doc.CreateElement("rdf", "li", RdfNamespace));
                        if (container == "Alt")
                        {
                            li.SetAttribute("xml:lang", "x-default");
                        }
                        li.InnerText = item.Trim();
                    }
                }
                _node.AppendChild(e);
            }
            NotifyPropertyChanged(prop);
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
