// Stand-in for Atalasoft DotImage's JPEG codec (Atalasoft.Imaging.Codec): the JPEG encoder with its application
// markers, IPTC block and comments. Pixels are encoded by System.Drawing; the markers are written byte by byte.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Atalasoft.Imaging.Metadata;

namespace Atalasoft.Imaging.Codec
{
    public enum JpegMarkerTypes
    {
        Application0 = 0xE0, Application1, Application2, Application3, Application4, Application5, Application6, Application7,
        Application8, Application9, Application10, Application11, Application12, Application13, Application14, Application15,
        Comment = 0xFE
    }

    public class JpegMarker
    {
        /// <summary>data: the segment's content without marker and length.</summary>
        public JpegMarker(JpegMarkerTypes type, byte[] data)
        {
            Type = type;
            Data = data;
        }

        public JpegMarkerTypes Type { get; private set; }
        public byte[] Data { get; private set; }
    }

    public class JpegMarkerCollection : Collection<JpegMarker>
    {
        public JpegMarkerCollection()
        {
        }

        /// <summary>The application and comment markers of a JPEG file, in file order.</summary>
        public JpegMarkerCollection(string fileName)
        {
            foreach (KeyValuePair<int, byte[]> s in Jpeg.Segments(File.ReadAllBytes(fileName), out _))
            {
                if (Jpeg.IsAppOrCom(s.Key)) Add(new JpegMarker((JpegMarkerTypes)s.Key, s.Value));
            }
        }
    }

    public class ComTextCollection : Collection<string>
    {
    }

    public class JpegEncoder : ImageEncoder
    {
        private readonly int _quality;

        public JpegEncoder() : this(80)
        {
        }

        public JpegEncoder(int quality)
        {
            _quality = quality;
        }

        /// <summary>When set, replaces the IPTC block (APP13).</summary>
        public IptcCollection IptcTags { get; set; }
        /// <summary>When set, replaces the comments.</summary>
        public ComTextCollection ComText { get; set; }
        /// <summary>When set, replaces the application markers.</summary>
        public JpegMarkerCollection AppMarkers { get; set; }

        internal override void Save(AtalaImage image, Stream stream)
        {
            EncoderParameters p = new EncoderParameters(1);
            p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)_quality);
            ImageCodecInfo codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            using (MemoryStream ms = new MemoryStream())
            {
                image.Bitmap.Save(ms, codec, p);
                WriteWithMarkers(ms.ToArray(), stream);
            }
        }

        /// <summary>Copies the JPEG's compressed image unchanged and gives it this encoder's markers.</summary>
        public void CopyJpegWithNewMarkers(string source, string destination)
        {
            byte[] data = File.ReadAllBytes(source);
            using (FileStream fs = new FileStream(destination, FileMode.Create, FileAccess.Write))
            {
                WriteWithMarkers(data, fs);
            }
        }

        private void WriteWithMarkers(byte[] jpeg, Stream output)
        {
            int rest;
            List<KeyValuePair<int, byte[]>> segments = Jpeg.Segments(jpeg, out rest);
            List<KeyValuePair<int, byte[]>> result = new List<KeyValuePair<int, byte[]>>();
            IEnumerable<KeyValuePair<int, byte[]>> apps = AppMarkers != null
                ? AppMarkers.Select(m => new KeyValuePair<int, byte[]>((int)m.Type, m.Data))
                : segments.Where(s => Jpeg.IsAppOrCom(s.Key));
            foreach (KeyValuePair<int, byte[]> s in apps)
            {
                if ((IptcTags != null && s.Key == 0xED) || (ComText != null && s.Key == 0xFE)) continue;
                result.Add(s);
            }
            if (IptcTags != null && IptcTags.Count > 0)
            {
                result.Add(new KeyValuePair<int, byte[]>(0xED, Jpeg.PhotoshopIptcBlock(IptcTags.CreateIptcDataBlock())));
            }
            if (ComText != null)
            {
                result.AddRange(ComText.Select(c => new KeyValuePair<int, byte[]>(0xFE, Encoding.Default.GetBytes(c))));
            }
            result.AddRange(segments.Where(s => !Jpeg.IsAppOrCom(s.Key)));
            output.WriteByte(0xFF);
            output.WriteByte(0xD8);
            foreach (KeyValuePair<int, byte[]> s in result)
            {
                int len = s.Value.Length + 2;
                output.Write(new byte[] { 0xFF, (byte)s.Key, (byte)(len >> 8), (byte)len }, 0, 4);
                output.Write(s.Value, 0, s.Value.Length);
            }
            output.Write(jpeg, rest, jpeg.Length - rest);
        }
    }

    /// <summary>JPEG segment reading and the Photoshop (APP13) wrapping of an IPTC block.</summary>
    internal static class Jpeg
    {
        internal static bool IsAppOrCom(int marker)
        {
            return (marker >= 0xE0 && marker <= 0xEF) || marker == 0xFE;
        }

        /// <summary>The segments between SOI and the start of scan; rest is the offset of the start-of-scan marker.</summary>
        internal static List<KeyValuePair<int, byte[]>> Segments(byte[] b, out int rest)
        {
            List<KeyValuePair<int, byte[]>> list = new List<KeyValuePair<int, byte[]>>();
            rest = 0;
            if (b.Length < 4 || b[0] != 0xFF || b[1] != 0xD8) return list;
            int p = 2;
            while (p + 4 <= b.Length && b[p] == 0xFF && b[p + 1] != 0xDA)
            {
                if (b[p + 1] == 0xFF) { p++; continue; }
                int len = b[p + 2] << 8 | b[p + 3];
                list.Add(new KeyValuePair<int, byte[]>(b[p + 1], b.Skip(p + 4).Take(len - 2).ToArray()));
                p += 2 + len;
            }
            rest = p;
            return list;
        }

        /// <summary>"Photoshop 3.0" resource block holding the IPTC data as resource 0x0404.</summary>
        internal static byte[] PhotoshopIptcBlock(byte[] iptc)
        {
            MemoryStream ms = new MemoryStream();
            byte[] head = Encoding.ASCII.GetBytes("Photoshop 3.0\08BIM");
            ms.Write(head, 0, head.Length);
            ms.Write(new byte[] { 4, 4, 0, 0, (byte)(iptc.Length >> 24), (byte)(iptc.Length >> 16), (byte)(iptc.Length >> 8), (byte)iptc.Length }, 0, 8);
            ms.Write(iptc, 0, iptc.Length);
            if (iptc.Length % 2 == 1) ms.WriteByte(0);
            return ms.ToArray();
        }
    }
}
