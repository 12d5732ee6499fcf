// Stand-in for Atalasoft DotImage's drawing, image commands and viewer control (Atalasoft.Imaging.Drawing,
// .ImageProcessing, .ImageProcessing.Transforms, .WinControls), done with System.Drawing and Windows Forms.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ColorManagement;
using Atalasoft.Imaging.ImageProcessing;

namespace Atalasoft.Imaging.Drawing
{
    public enum FontQuality { Default, AntiAliased }

    public abstract class Fill
    {
        internal abstract Color Color { get; }
    }

    public class SolidFill : Fill
    {
        private readonly Color _color;

        public SolidFill(Color color)
        {
            _color = color;
        }

        internal override Color Color { get { return _color; } }
    }

    public class TextFormat
    {
        public TextFormat()
        {
        }

        public TextFormat(StringAlignment alignment, double angle, int interCharacterSpace)
        {
            Alignment = alignment;
            Angle = angle;
            InterCharacterSpace = interCharacterSpace;
        }

        public StringAlignment Alignment { get; set; }
        /// <summary>Degrees, clockwise.</summary>
        public double Angle { get; set; }
        public int InterCharacterSpace { get; set; }
    }

    /// <summary>Draws on the image itself.</summary>
    public class Canvas
    {
        private readonly AtalaImage _image;

        public Canvas(AtalaImage image)
        {
            _image = image;
            // System.Drawing cannot draw on indexed bitmaps, and libgdiplus's Clone into 32 bpp stays indexed: drawn anew.
            if ((image.Bitmap.PixelFormat & System.Drawing.Imaging.PixelFormat.Indexed) != 0)
            {
                Bitmap argb = new Bitmap(image.Width, image.Height);
                using (Graphics g = Graphics.FromImage(argb)) g.DrawImage(image.Bitmap, 0, 0, image.Width, image.Height);
                image.Bitmap = argb;
            }
        }

        public double SmoothingLevel { get; set; }
        public FontQuality FontQuality { get; set; }

        /// <summary>Draws text with its top left at position; a visible outline fill is drawn one pixel around it.</summary>
        public void DrawText(string text, Point position, Font font, Fill fill, Fill outline, TextFormat format)
        {
            using (Graphics g = Graphics.FromImage(_image.Bitmap))
            using (Brush brush = new SolidBrush(fill.Color))
            using (Brush outlineBrush = new SolidBrush(outline.Color))
            using (Font f = ByName(font))
            {
                g.TextRenderingHint = FontQuality == FontQuality.Default ? TextRenderingHint.SystemDefault : TextRenderingHint.AntiAlias;
                g.SmoothingMode = SmoothingLevel > 0 ? SmoothingMode.AntiAlias : SmoothingMode.None;
                g.TranslateTransform(position.X, position.Y);
                // Only the format's Angle is used here; its Alignment and InterCharacterSpace are
                // ignored in this stub, unlike DotImage, whose text formatting aligns and spaces
                // the text by them.
                g.RotateTransform((float)format.Angle);
                if (outline.Color.A > 0)
                {
                    for (int dx = -1; dx <= 1; dx++)
                        for (int dy = -1; dy <= 1; dy++)
                            g.DrawString(text, f, outlineBrush, dx, dy);
                }
                g.DrawString(text, f, brush, 0, 0);
            }
        }

        public static SizeF CalculateTextSize(string text, Font font)
        {
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
            using (Font f = ByName(font))
            {
                return g.MeasureString(text, f);
            }
        }

        // libgdiplus cannot measure or draw with fonts of a PrivateFontCollection: the font goes by its family name.
        private static Font ByName(Font font)
        {
            return new Font(font.FontFamily.Name, font.Size, font.Style, font.Unit);
        }
    }
}

namespace Atalasoft.Imaging.ImageProcessing
{
    public abstract class ImageCommand
    {
        /// <summary>A new image from the given one.</summary>
        internal abstract AtalaImage Apply(AtalaImage image);
    }

    public class ResampleCommand : ImageCommand
    {
        private readonly Size _size;
        private readonly int _longSide;

        public ResampleCommand(Size size)
        {
            _size = size;
        }

        /// <summary>Keeps the aspect ratio; the longer side becomes longSide.</summary>
        public ResampleCommand(int longSide)
        {
            _longSide = longSide;
        }

        internal override AtalaImage Apply(AtalaImage image)
        {
            Size s = _size;
            if (_longSide > 0)
            {
                double f = (double)_longSide / Math.Max(image.Width, image.Height);
                s = new Size(Math.Max(1, (int)(image.Width * f)), Math.Max(1, (int)(image.Height * f)));
            }
            Bitmap b = new Bitmap(s.Width, s.Height);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.DrawImage(image.Bitmap, new Rectangle(0, 0, s.Width, s.Height));
            }
            return new AtalaImage(b, image);
        }

        public override string ToString()
        {
            return "ResampleCommand " + (_longSide > 0 ? _longSide.ToString() : _size.Width + "x" + _size.Height);
        }
    }
}

namespace Atalasoft.Imaging.ImageProcessing.Transforms
{
    public class RotateCommand : ImageCommand
    {
        private readonly double _angle;

        /// <summary>Degrees, clockwise; the canvas grows to hold the turned image.</summary>
        public RotateCommand(double angle)
        {
            _angle = angle;
        }

        internal override AtalaImage Apply(AtalaImage image)
        {
            double a = ((_angle % 360) + 360) % 360;
            if (a == 0 || a == 90 || a == 180 || a == 270)
            {
                Bitmap copy = (Bitmap)image.Bitmap.Clone();
                copy.RotateFlip(a == 90 ? RotateFlipType.Rotate90FlipNone : a == 180 ? RotateFlipType.Rotate180FlipNone
                    : a == 270 ? RotateFlipType.Rotate270FlipNone : RotateFlipType.RotateNoneFlipNone);
                return new AtalaImage(copy, image);
            }
            double r = a * Math.PI / 180;
            int w = (int)Math.Ceiling(Math.Abs(image.Width * Math.Cos(r)) + Math.Abs(image.Height * Math.Sin(r)));
            int h = (int)Math.Ceiling(Math.Abs(image.Width * Math.Sin(r)) + Math.Abs(image.Height * Math.Cos(r)));
            Bitmap b = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.TranslateTransform(w / 2f, h / 2f);
                g.RotateTransform((float)a);
                g.DrawImage(image.Bitmap, -image.Width / 2f, -image.Height / 2f, image.Width, image.Height);
            }
            return new AtalaImage(b, image);
        }

        public override string ToString()
        {
            return "RotateCommand " + _angle;
        }
    }
}

namespace Atalasoft.Imaging.WinControls
{
    public enum AutoZoomMode { None, BestFit }

    public enum ScrollBarVisibility { Standard }

    public class Magnifier
    {
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Size Size { get; set; }
    }

    /// <summary>Shows one image, fitted into the control.</summary>
    public class WorkspaceViewer : Control
    {
        private readonly object _displayLock = new object();
        private AtalaImage _image;
        private Bitmap _display;

        public WorkspaceViewer()
        {
            Magnifier = new Magnifier();
            DoubleBuffered = true;
        }

        public AtalaImage Image
        {
            get { return _image; }
            set
            {
                _image = value;
                // The control paints a copy, so work on the image (on any thread) never meets the painting.
                Bitmap display = null;
                if (value != null)
                {
                    // The painted copy is at most 1024 pixels on its long side: a 4000×3000 image
                    // gives f = 0.256 and a 1024×768 copy, so this viewer never shows more detail
                    // than that, unlike the DotImage viewer, which displays the image's own pixels
                    // when zoomed in.
                    double f = Math.Min(1.0, 1024.0 / Math.Max(value.Width, value.Height));
                    display = new Bitmap(value.Bitmap, Math.Max(1, (int)(value.Width * f)), Math.Max(1, (int)(value.Height * f)));
                }
                lock (_displayLock)
                {
                    if (_display != null) _display.Dispose();
                    _display = display;
                }
                if (IsHandleCreated) BeginInvoke((MethodInvoker)Invalidate);
            }
        }

        /// <summary>
        /// Asynchronous, Centered, SmoothScroll, DisplayProfile, OutputProfile, Magnifier and
        /// ScrollBarStyle are only stored in this stub and nothing here reads them, so the viewer
        /// does no colour management, no magnifying and shows no scroll bars, as the DotImage
        /// viewer does.
        /// </summary>
        public bool Asynchronous { get; set; }
        public AutoZoomMode AutoZoom { get; set; }
        public bool Centered { get; set; }
        public bool SmoothScroll { get; set; }
        public ColorProfile DisplayProfile { get; set; }
        public ColorProfile OutputProfile { get; set; }
        public Magnifier Magnifier { get; private set; }
        public ScrollBarVisibility ScrollBarStyle { get; set; }
        public object Selection { get; set; }

        public void Open(string fileName)
        {
            AtalaImage old = _image;
            Image = new AtalaImage(fileName);
            if (old != null) old.Dispose();
        }

        public void ApplyCommand(ImageCommand command)
        {
            AtalaImage old = _image;
            Image = command.Apply(_image);
            old.Dispose();
        }

        public void Save(string fileName, ImageEncoder encoder)
        {
            _image.Save(fileName, encoder, null);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            lock (_displayLock)
            {
                if (_display == null) return;
                double f = Math.Min((double)ClientSize.Width / _display.Width, (double)ClientSize.Height / _display.Height);
                // With AutoZoom None the reduced copy is drawn at scale 1, centred and cut off at
                // the control's edges with no way to scroll; with BestFit, f can exceed 1 and
                // enlarge a small image.
                if (AutoZoom == AutoZoomMode.None) f = 1;
                int w = (int)(_display.Width * f), h = (int)(_display.Height * f);
                e.Graphics.DrawImage(_display, (ClientSize.Width - w) / 2, (ClientSize.Height - h) / 2, w, h);
            }
        }
    }
}
