/*
 * Reads two photomechanic: elements, TimeCreated and Prefs, from an XML metadata node and derives
 * an integer ColorCode from the second colon-separated field of Prefs. The factory wraps a
 * supplied node or creates an empty one that declares the photomechanic namespace. LoadInitialData
 * fills both read-only fields and raises a change notification for each.
 */
using System;
using System.Xml;

namespace com.mivenia.gfx.xmp.metadata
{
    public class PhotoMechanicMetadata : PhotoMetadata
    {

        //== Variables ==============================================
        private string _timeCreated;
        private string _prefs;

        //== Life Cycle =============================================
        private PhotoMechanicMetadata(XmlNode node, XmlDocument doc) : base(node, doc)
        {
        }

        /// <summary>
        /// A null node yields a fresh node under the photomechanic namespace declaration. Otherwise
        /// the given node is wrapped unchanged.
        /// </summary>
        public static PhotoMechanicMetadata CreateNewPhotoMechanicMetadata(XmlNode node, XmlDocument doc)
        {
            if (node==null)
            {
                XmlNode newNode = CreateEmptyNode("xmlns:photomechanic", "http://ns.camerabits.com/photomechanic/1.0/", doc);
                return new PhotoMechanicMetadata(newNode, doc);
            }
            else
            {
                return new PhotoMechanicMetadata(node, doc);
            }
        }

        public string TimeCreated
        {
            get { return _timeCreated; }
        }

        public string Prefs
        {
            get { return _prefs; }
        }

        /// <summary>
        /// Recomputed from Prefs on every read; nothing caches it.
        /// </summary>
        public int ColorCode
        {
            get
            {
                string col = Prefs;
                // Prefs that is null or shorter than three characters yields 0 without splitting.
                if (col == null || col.Length < 3)
                {
                    return 0;
                }
                else
                {
                    // Splits on every colon. For example, "0:3:0" gives ["0","3","0"], and a
                    // string with no colon gives one part, which returns 0.
                    string[] parts = col.Split(':');
                    if (parts.Length >= 2)
                    {
                        // Parses the field after the first colon, so "0:3:0" returns 3. A
                        // non-numeric field here makes Convert.ToInt32 throw FormatException.
                        return System.Convert.ToInt32(parts[1]);
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }


        /// <summary>
        /// Both fields are set only here, since neither property has a setter.
        /// </summary>
        public override void LoadInitialData()
        {
            _timeCreated = GetInitialValue("photomechanic:TimeCreated", "Text");
            this.NotifyPropertyChanged("TimeCreated");

            _prefs = GetInitialValue("photomechanic:Prefs", "Text");
            this.NotifyPropertyChanged("Prefs");

        }
    }
}
