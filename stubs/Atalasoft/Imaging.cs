// Stand-in for Atalasoft DotImage (Atalasoft.Imaging, .Codec, .ColorManagement): the image, its decoders and encoders.
// Pixels are handled by System.Drawing; metadata blocks and RAW previews come from Debian's exiftool.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ColorManagement;

namespace Atalasoft.Imaging
{
    public enum PixelFormat { Pixel8bppIndexed = 1, Pixel24bppBgr = 2, Pixel32bppBgr = 3, Pixel32bppBgra = 4, Pixel32bppCmyk = 4333699 }

    /// <summary>An image held as a System.Drawing bitmap.</summary>
    public class AtalaImage : IDisposable
    {
        internal Bitmap Bitmap;
        private readonly string _path;
        private bool _cmyk;
        private bool _profileRead;
        private ColorProfile _profile;

        /// <summary>Loads the file with the first registered decoder that takes it.</summary>
        public AtalaImage(string fileName)
        {
            _path = fileName;
            byte[] data = File.ReadAllBytes(fileName);
            foreach (ImageDecoder decoder in RegisteredDecoders.Decoders)
            {
                if (decoder.IsValidFormat(fileName, data))
                {
                    Bitmap = decoder.Read(fileName, data);
                    break;
                }
            }
            if (Bitmap == null) throw new Exception("No decoder for " + fileName);
            // System.Drawing hands CMYK JPEGs over as RGB; the frame header still tells 4 components.
            byte[] sof = Jpeg.Segments(data, out _).Find(s => s.Key >= 0xC0 && s.Key <= 0xCF && s.Key != 0xC4 && s.Key != 0xC8 && s.Key != 0xCC).Value;
            // Such a file reports Pixel32bppCmyk through PixelFormat while Bitmap still holds the
            // RGB pixels System.Drawing produced, unlike DotImage, which decodes CMYK JPEGs into
            // four-channel pixels.
            _cmyk = sof != null && sof.Length > 5 && sof[5] == 4;
        }

        internal AtalaImage(Bitmap bitmap, AtalaImage from)
        {
            Bitmap = bitmap;
            _path = from._path;
            _profileRead = from._profileRead;
            _profile = from._profile;
        }

        public int Width { get { return Bitmap.Width; } }
        public int Height { get { return Bitmap.Height; } }

        public int CountColors()
        {
            BitmapData bd = Bitmap.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            HashSet<int> colors = new HashSet<int>();
            int[] row = new int[Width];
            for (int y = 0; y < Height; y++)
            {
                System.Runtime.InteropServices.Marshal.Copy(bd.Scan0 + y * bd.Stride, row, 0, Width);
                colors.UnionWith(row);
            }
            Bitmap.UnlockBits(bd);
            return colors.Count;
        }

        /// <summary>The embedded ICC profile (read with exiftool on first use), or null.</summary>
        public ColorProfile ColorProfile
        {
            get
            {
                if (!_profileRead && _path != null)
                {
                    byte[] icc = ExifTool.Binary("ICC_Profile", _path);
                    _profile = icc != null && icc.Length >= 20 ? new ColorProfile(icc) : null;
                }
                _profileRead = true;
                return _profile;
            }
            set { _profile = value; _profileRead = true; }
        }

        public PixelFormat PixelFormat
        {
            get
            {
                if (_cmyk) return PixelFormat.Pixel32bppCmyk;
                switch (Bitmap.PixelFormat)
                {
                    case System.Drawing.Imaging.PixelFormat.Format8bppIndexed: return PixelFormat.Pixel8bppIndexed;
                    case System.Drawing.Imaging.PixelFormat.Format32bppRgb: return PixelFormat.Pixel32bppBgr;
                    case System.Drawing.Imaging.PixelFormat.Format32bppArgb: return PixelFormat.Pixel32bppBgra;
                    default: return PixelFormat.Pixel24bppBgr;
                }
            }
        }

        public AtalaImage GetChangedPixelFormat(PixelFormat format)
        {
            // Only Pixel32bppBgr and Pixel32bppBgra are honoured here; every other target,
            // Pixel8bppIndexed and Pixel32bppCmyk included, gives a 24 bpp RGB copy in this stub,
            // whereas DotImage converts to the format asked for.
            System.Drawing.Imaging.PixelFormat f = format == PixelFormat.Pixel32bppBgr ? System.Drawing.Imaging.PixelFormat.Format32bppRgb
                : format == PixelFormat.Pixel32bppBgra ? System.Drawing.Imaging.PixelFormat.Format32bppArgb : System.Drawing.Imaging.PixelFormat.Format24bppRgb;
            return new AtalaImage(Bitmap.Clone(new Rectangle(0, 0, Width, Height), f), this);
        }

        public void Save(string fileName, ImageEncoder encoder, object progress)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                encoder.Save(this, fs);
            }
        }

        public void Dispose()
        {
            Bitmap.Dispose();
        }
    }

    /// <summary>Runs Debian's exiftool.</summary>
    internal static class ExifTool
    {
        /// <summary>The binary value of a tag or block (e.g. EXIF, IPTC, XMP, ICC_Profile), or null when the file has none.</summary>
        internal static byte[] Binary(string tag, string file)
        {
            ProcessStartInfo psi = new ProcessStartInfo("exiftool", "-b -" + tag + " \"" + file + "\"")
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true
            };
            using (Process p = Process.Start(psi))
            using (MemoryStream ms = new MemoryStream())
            {
                p.StandardError.BaseStream.CopyToAsync(Stream.Null);
                p.StandardOutput.BaseStream.CopyTo(ms);
                p.WaitForExit();
                return ms.Length > 0 ? ms.ToArray() : null;
            }
        }
    }
}

namespace Atalasoft.Imaging.ColorManagement
{
    public enum ColorSpace { }

    public class ColorProfile
    {
        internal ColorProfile(byte[] icc)
        {
            ColorSpace = (ColorSpace)(icc[16] << 24 | icc[17] << 16 | icc[18] << 8 | icc[19]);
        }

        /// <summary>The colour space signature of the ICC header.</summary>
        public ColorSpace ColorSpace { get; private set; }
    }
}

namespace Atalasoft.Imaging.Codec
{
    public enum ImageType { Unknown, Jpeg, Png, Tiff, Bmp, Gif, Pcx, Tga, Wmf, Emf, Psd, Wbmp, Tla }

    public class ImageInfo
    {
        public ImageType ImageType { get; internal set; }
    }

    public static class RegisteredDecoders
    {
        /// <summary>Tried in order; the last one reads whatever System.Drawing reads.</summary>
        public static readonly List<ImageDecoder> Decoders = new List<ImageDecoder> { new ImageDecoder() };

        /// <summary>The file type from its signature.</summary>
        public static ImageInfo GetImageInfo(string fileName)
        {
            byte[] h = new byte[4];
            using (FileStream fs = File.OpenRead(fileName)) fs.Read(h, 0, 4);
            // Only these six signatures are told apart; Pcx, Tga, Wmf, Emf, Wbmp and Tla files all
            // come back as Unknown in this stub, whereas DotImage identifies the formats its
            // decoders read.
            ImageType t = h[0] == 0xFF && h[1] == 0xD8 ? ImageType.Jpeg
                : h[0] == 0x89 && h[1] == 'P' ? ImageType.Png
                : (h[0] == 'I' && h[1] == 'I' && h[2] == 42) || (h[0] == 'M' && h[1] == 'M' && h[3] == 42) ? ImageType.Tiff
                : h[0] == 'B' && h[1] == 'M' ? ImageType.Bmp
                : h[0] == 'G' && h[1] == 'I' && h[2] == 'F' ? ImageType.Gif
                : h[0] == '8' && h[1] == 'B' && h[2] == 'P' && h[3] == 'S' ? ImageType.Psd : ImageType.Unknown;
            return new ImageInfo { ImageType = t };
        }
    }

    /// <summary>Decodes with System.Drawing (JPEG, PNG, TIFF, BMP, GIF).</summary>
    public class ImageDecoder
    {
        internal virtual bool IsValidFormat(string fileName, byte[] data)
        {
            return true;
        }

        internal virtual Bitmap Read(string fileName, byte[] data)
        {
            // The stream stays open with the bitmap, as System.Drawing requires; the file itself is not held.
            return new Bitmap(new MemoryStream(data));
        }
    }

    public class JpegDecoder : ImageDecoder
    {
        internal override bool IsValidFormat(string fileName, byte[] data)
        {
            return data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8;
        }
    }

    /// <summary>Camera RAW files: decodes the full-size JPEG the camera embeds (read out with exiftool).</summary>
    public class RawDecoder : ImageDecoder
    {
        private static readonly string[] Extensions = { ".cr2", ".crw", ".nef", ".nrw", ".arw", ".sr2", ".orf", ".rw2", ".raf", ".dng", ".pef", ".srw", ".mrw", ".3fr", ".erf", ".kdc", ".dcr" };

        internal override bool IsValidFormat(string fileName, byte[] data)
        {
            return Array.IndexOf(Extensions, Path.GetExtension(fileName).ToLowerInvariant()) >= 0;
        }

        internal override Bitmap Read(string fileName, byte[] data)
        {
            byte[] jpeg = ExifTool.Binary("JpgFromRaw", fileName) ?? ExifTool.Binary("PreviewImage", fileName);
            if (jpeg == null) throw new Exception("No image in RAW file " + fileName);
            return base.Read(fileName, jpeg);
        }
    }

    public abstract class ImageEncoder
    {
        internal virtual ImageFormat Format { get { return null; } }

        internal virtual void Save(AtalaImage image, Stream stream)
        {
            if (Format == null) throw new NotSupportedException(GetType().Name + ": System.Drawing cannot write this format");
            image.Bitmap.Save(stream, Format);
        }
    }

    public class PngEncoder : ImageEncoder { internal override ImageFormat Format { get { return ImageFormat.Png; } } }
    public class TiffEncoder : ImageEncoder { internal override ImageFormat Format { get { return ImageFormat.Tiff; } } }
    public class BmpEncoder : ImageEncoder { internal override ImageFormat Format { get { return ImageFormat.Bmp; } } }
    public class GifEncoder : ImageEncoder { internal override ImageFormat Format { get { return ImageFormat.Gif; } } }
    /// <summary>
    /// These encoders keep the base Format of null, so Save on any of them throws
    /// NotSupportedException in this stub, whereas DotImage's encoders of these names write their
    /// formats.
    /// </summary>
    public class WmfEncoder : ImageEncoder { }
    public class EmfEncoder : ImageEncoder { }
    public class PcxEncoder : ImageEncoder { }
    public class TgaEncoder : ImageEncoder { }
    public class PsdEncoder : ImageEncoder { }
    public class WbmpEncoder : ImageEncoder { }
    public class TlaEncoder : ImageEncoder { }
}
