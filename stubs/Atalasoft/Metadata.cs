// Stand-in for Atalasoft DotImage's metadata classes (Atalasoft.Imaging.Metadata): EXIF, IPTC and XMP of an image file.
// The blocks are read out with Debian's exiftool (a TIFF file is itself the EXIF structure) and decoded here.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Atalasoft.Imaging.Codec.Tiff;

namespace Atalasoft.Imaging.Metadata
{
    public enum ExifTagIfd { Root, Exif, Gps, Interop }

    public enum ExifTagID
    {
        Make = 271, Model = 272, Orientation = 274, ExposureTime = 33434, FNumber = 33437, IsoSpeed = 34855,
        DateTimeOriginal = 36867, SubjectDistance = 37382, Flash = 37385, FocalLength = 37386, MakerNote = 37500,
        ColorSpace = 40961
    }

    public class ExifTag : TiffTag
    {
        public ExifTag(int id, object data, TiffTagDataType type, ExifTagIfd ifd) : base(id, data, type)
        {
            Ifd = ifd;
        }

        public ExifTagIfd Ifd { get; private set; }
    }

    public class ExifCollection : Collection<ExifTag>
    {
        public ExifTag LookupTag(ExifTagID id, ExifTagIfd ifd)
        {
            return this.FirstOrDefault(t => t.ID == (int)id && t.Ifd == ifd);
        }

        /// <summary>The content of a JPEG APP1 marker: "Exif\0\0" and the tags in TIFF layout (little-endian).</summary>
        public byte[] ToByteArray()
        {
            MemoryStream ms = new MemoryStream();
            ms.Write(new byte[] { (byte)'I', (byte)'I', 42, 0, 0, 0, 0, 0 }, 0, 8);
            List<TiffTag> root = this.Where(t => t.Ifd == ExifTagIfd.Root).Cast<TiffTag>().ToList();
            Ifd.WriteSubIfds(ms, false, this, root);
            uint first = Ifd.Write(ms, false, root, 0);
            ms.Position = 4;
            ms.Write(BitConverter.GetBytes(first), 0, 4);
            return Encoding.ASCII.GetBytes("Exif\0\0").Concat(ms.ToArray()).ToArray();
        }
    }

    public class ExifParser
    {
        // Entries that point at image data or carry other metadata blocks in a TIFF's first directory.
        private static readonly int[] NotExif = { 273, 279, 324, 325, 330, 513, 514, 700, 33723, 34377, 34675 };

        /// <summary>The EXIF tags of the file, or null when it has none.</summary>
        public ExifCollection ParseFromImage(string fileName)
        {
            byte[] tiff = File.ReadAllBytes(fileName);
            if (!(tiff.Length > 8 && ((tiff[0] == 'I' && tiff[1] == 'I') || (tiff[0] == 'M' && tiff[1] == 'M'))))
            {
                tiff = ExifTool.Binary("EXIF", fileName);
            }
            if (tiff == null || tiff.Length < 8) return null;
            bool be = tiff[0] == 'M';
            ExifCollection col = new ExifCollection();
            ReadInto(col, tiff, be, (int)Ifd.U32(tiff, 4, be), ExifTagIfd.Root);
            return col;
        }

        private static void ReadInto(ExifCollection col, byte[] b, bool be, int off, ExifTagIfd ifd)
        {
            uint next;
            foreach (TiffTag t in Ifd.Read(b, off, be, out next))
            {
                if (t.ID == Ifd.ExifPointer) ReadInto(col, b, be, (int)Convert.ToUInt32(t.Data), ExifTagIfd.Exif);
                else if (t.ID == Ifd.GpsPointer) ReadInto(col, b, be, (int)Convert.ToUInt32(t.Data), ExifTagIfd.Gps);
                else if (t.ID == Ifd.InteropPointer) ReadInto(col, b, be, (int)Convert.ToUInt32(t.Data), ExifTagIfd.Interop);
                else if (ifd != ExifTagIfd.Root || Array.IndexOf(NotExif, t.ID) < 0) col.Add(new ExifTag(t.ID, t.Data, t.Type, ifd));
            }
        }
    }

    /// <summary>One IPTC dataset; index counts the repetitions of the same dataset.</summary>
    public class IptcTag
    {
        public IptcTag(int section, int id, int index, string data)
        {
            Section = section;
            ID = id;
            Index = index;
            Data = data;
        }

        public int Section { get; private set; }
        public int ID { get; private set; }
        public int Index { get; private set; }
        public string Data { get; private set; }
    }

    /// <summary>IPTC datasets; adding one with the section, id and index of a present one replaces it.</summary>
    public class IptcCollection : Collection<IptcTag>
    {
        // IPTC text is in the character set that dataset 1:90 declares: UTF-8 for ESC % G, else Latin-1.
        internal Encoding Text => LookupTag(1, 90, 0)?.Data == "\u001B%G" ? Encoding.UTF8 : Encoding.GetEncoding(28591);

        protected override void InsertItem(int index, IptcTag item)
        {
            int present = IndexOf(LookupTag(item.Section, item.ID, item.Index));
            if (present >= 0) SetItem(present, item);
            else base.InsertItem(index, item);
        }

        public IptcTag LookupTag(int section, int id, int index)
        {
            return this.FirstOrDefault(t => t.Section == section && t.ID == id && t.Index == index);
        }

        /// <summary>The datasets in IPTC-IIM form, ordered by record and dataset number.</summary>
        public byte[] CreateIptcDataBlock()
        {
            List<byte> b = new List<byte>();
            foreach (IptcTag t in this.OrderBy(t => t.Section).ThenBy(t => t.ID))
            {
                byte[] d = Text.GetBytes(t.Data);
                b.AddRange(new[] { (byte)0x1C, (byte)t.Section, (byte)t.ID, (byte)(d.Length >> 8), (byte)d.Length });
                b.AddRange(d);
            }
            return b.ToArray();
        }
    }

    public class IptcParser
    {
        /// <summary>The IPTC datasets of the file (empty when it has none).</summary>
        public IptcCollection ParseFromImage(string fileName)
        {
            IptcCollection col = new IptcCollection();
            byte[] b = ExifTool.Binary("IPTC", fileName);
            for (int p = 0; b != null && p + 5 <= b.Length && b[p] == 0x1C && (b[p + 3] & 0x80) == 0; )
            {
                int section = b[p + 1], id = b[p + 2], len = b[p + 3] << 8 | b[p + 4];
                int index = col.Count(t => t.Section == section && t.ID == id);
                col.Add(new IptcTag(section, id, index, col.Text.GetString(b, p + 5, Math.Min(len, b.Length - p - 5))));
                p += 5 + len;
            }
            return col;
        }
    }

    public class XmpParser
    {
        /// <summary>The XMP packet of the file, or null when it has none.</summary>
        public XmlDocument ParseFromImage(string fileName)
        {
            byte[] b = ExifTool.Binary("XMP", fileName);
            if (b == null) return null;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Encoding.UTF8.GetString(b).Trim('\uFEFF', '\0', ' ', '\r', '\n'));
            return doc;
        }
    }
}
