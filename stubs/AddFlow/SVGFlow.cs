// Stand-in for the SVG export of Lassalle AddFlow (Lassalle.Flow.SVG), which is not to be had: writes the diagram's
// links and nodes (shape, fill colour, text, tooltip as title) into an SVG document.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Lassalle.Flow.SVG
{
    public static class SVGFlow
    {
        private const string Ns = "http://www.w3.org/2000/svg";

        public static XmlDocument FlowToSVG(AddFlow flow)
        {
            var doc = new XmlDocument();
            var ext = flow.Extent;
            var svg = Add(doc, doc, "svg", "width", ext.Width, "height", ext.Height, "viewBox", "0 0 " + F(ext.Width) + " " + F(ext.Height));
            foreach (var link in flow.Nodes.SelectMany(n => n.OutLinks.Cast<Link>()))
            {
                // Each link becomes one straight line between the two nodes' centres, so the bends
                // and arrowheads AddFlow draws on links do not appear in this SVG; every DashStyle
                // other than Solid gives the same 1,2 dash pattern.
                var line = Add(doc, svg, "line", "x1", link.Org.Center.X, "y1", link.Org.Center.Y, "x2", link.Dst.Center.X, "y2", link.Dst.Center.Y,
                               "stroke", "black", "stroke-width", link.DrawWidth);
                if (link.DashStyle != DashStyle.Solid) line.SetAttribute("stroke-dasharray", "1,2");
                Title(doc, line, link.Tooltip);
            }
            foreach (var node in flow.Nodes)
            {
                var g = Add(doc, svg, "g", "class", "node");
                Title(doc, g, node.Tooltip);
                using (var path = node.Path())
                {
                    path.Flatten();
                    var d = "M" + string.Join(" L", path.PathPoints.Select(p => F(p.X) + " " + F(p.Y))) + " Z";
                    Add(doc, g, "path", "d", d, "fill", ColorTranslator.ToHtml(Color.FromArgb(node.FillColor.ToArgb())), "stroke", "black");
                }
                var font = node.Font ?? flow.DefNodeProp.Font ?? flow.Font;
                Add(doc, g, "text", "x", node.Center.X, "y", node.Center.Y, "text-anchor", "middle", "dominant-baseline", "middle",
                    "font-family", font.FontFamily.Name, "font-size", font.Size).InnerText = node.Text;
            }
            return doc;
        }

        private static void Title(XmlDocument doc, XmlElement parent, string text)
        {
            if (!string.IsNullOrEmpty(text)) Add(doc, parent, "title").InnerText = text;
        }

        private static XmlElement Add(XmlDocument doc, XmlNode parent, string name, params object[] attributes)
        {
            var e = doc.CreateElement(name, Ns);
            for (int i = 0; i < attributes.Length; i += 2)
                e.SetAttribute((string)attributes[i], attributes[i + 1] is float f ? F(f) : string.Format(CultureInfo.InvariantCulture, "{0}", attributes[i + 1]));
            parent.AppendChild(e);
            return e;
        }

        private static string F(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
