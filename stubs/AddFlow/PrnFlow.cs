// Stand-in for the printing part of Lassalle AddFlow (Lassalle.PrnFlow), which is not to be had: page setup, preview
// and printing of the diagram through System.Drawing.Printing. One diagram unit prints as 1/100 inch; a diagram larger
// than a page is printed on several pages, row by row.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Lassalle.Flow;

namespace Lassalle.PrnFlow
{
    public class PrnFlow
    {
        private readonly PrintDocument _document = new PrintDocument { DocumentName = "AddFlow" };
        private AddFlow _flow;
        private int _page;

        public PrnFlow()
        {
            _document.BeginPrint += (s, e) => _page = 0;
            _document.PrintPage += PrintPage;
        }

        /// <summary>The page's area in diagram units: its Bounds (under Mono the area inside the margins, which is what
        /// PrintPage gets as MarginBounds; Mono reports it even without a printer).</summary>
        public SizeF GetPageSize(AddFlow flow) => _document.DefaultPageSettings.Bounds.Size;

        public void PageSetup()
        {
            if (!HasPrinter()) return;
            using (var dialog = new PageSetupDialog { Document = _document })
                dialog.ShowDialog();
        }

        public void Preview(AddFlow flow)
        {
            _flow = flow;
            if (!HasPrinter()) return;
            using (var dialog = new PrintPreviewDialog { Document = _document })
                dialog.ShowDialog();
        }

        public void Print(AddFlow flow)
        {
            _flow = flow;
            if (!HasPrinter()) return;
            // Mono's preview leaves its PreviewPrintController on the document
            _document.PrintController = new StandardPrintController();
            _document.Print();
        }

        /// <summary>Without a printer System.Drawing.Printing lays out no page (under Mono: a CUPS printer); says so.</summary>
        private bool HasPrinter()
        {
            if (_document.PrinterSettings.IsValid) return true;
            MessageBox.Show("Es ist kein Drucker eingerichtet.", "Drucken", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            var page = GetPageSize(_flow);
            var extent = _flow.Extent;
            int columns = Math.Max(1, (int)Math.Ceiling(extent.Width / page.Width));
            int rows = Math.Max(1, (int)Math.Ceiling(extent.Height / page.Height));
            e.Graphics.SetClip(new RectangleF(e.MarginBounds.Location, page));
            e.Graphics.TranslateTransform(e.MarginBounds.X - _page % columns * page.Width, e.MarginBounds.Y - _page / columns * page.Height);
            _flow.Draw(e.Graphics, extent, false);
            e.HasMorePages = ++_page < columns * rows;
        }
    }
}
