// Stand-in for the layout parts of Lassalle AddFlow (Lassalle.Flow.Layout, .Tree, .Hierarchic), which are not to be
// had: a tree layout (layered in four orientations, or radial) and a layered layout for any graph.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Lassalle.Flow.Layout
{
    /// <summary>Direction of a layered layout: the first word is the flow within a layer. LeftToRight: layers from top
    /// to bottom; TopDown: layers from left to right; RightToLeft: from bottom to top; DownTop: from right to left.</summary>
    public enum LayerOrientation { LeftToRight, TopDown, RightToLeft, DownTop }

    internal static class Placing
    {
        /// <summary>Sets each node's centre to the given point, shifted so that the diagram starts at the margin.</summary>
        internal static void Apply(AddFlow flow, Dictionary<Node, PointF> centres, SizeF margin)
        {
            if (centres.Count == 0) return;
            float left = centres.Min(c => c.Value.X - c.Key.Size.Width / 2), top = centres.Min(c => c.Value.Y - c.Key.Size.Height / 2);
            flow.BeginAction(0);
            foreach (var c in centres)
                c.Key.Location = new PointF(c.Value.X - c.Key.Size.Width / 2 - left + margin.Width, c.Value.Y - c.Key.Size.Height / 2 - top + margin.Height);
            flow.EndAction();
        }

        internal static IEnumerable<Node> Children(Node n) => n.OutLinks.Cast<Link>().Select(l => l.Dst);
    }
}

namespace Lassalle.Flow.Layout.Tree
{
    public enum DrawingStyle { Round, DownFromTop, Radial }

    /// <summary>Side of the root: Top puts the root at the top and the tree below it, Left the root at the left.</summary>
    public enum Orientation { Top, Left, Bottom, Right, DownFromTop = Top, DownFromBottom = Bottom }

    public class TFlowException : Exception
    {
        public TFlowException(string message) : base(message) { }
    }

    /// <summary>Tree layout. DownFromTop lays the tree out in layers from the root's side (Orientation); Round and
    /// Radial put the root in the middle and each layer on a circle around it.</summary>
    public class TFlow
    {
        public DrawingStyle DrawingStyle { get; set; }
        public Orientation Orientation { get; set; }
        /// <summary>Space between two layers.</summary>
        public float LayerDistance { get; set; } = 20;
        /// <summary>Space between two neighbours in a layer.</summary>
        public float VertexDistance { get; set; } = 10;

        /// <summary>Throws TFlowException when the graph is no tree (a node with two parents, or a cycle).</summary>
        public void Layout(AddFlow flow)
        {
            var nodes = flow.Nodes.ToList();
            if (nodes.Count == 0) return;
            var roots = nodes.Where(n => n.InLinks.Count == 0).ToList();
            var twoParents = nodes.FirstOrDefault(n => n.InLinks.Count > 1);
            if (twoParents != null) throw new TFlowException("Der Knoten " + twoParents.Text + " hat mehr als einen Vorgänger.");
            bool radial = DrawingStyle != DrawingStyle.DownFromTop;
            var slot = new Dictionary<Node, float>();
            var depth = new Dictionary<Node, int>();
            float leaves = 0;
            // Leaves take the next slot in turn; a parent sits in the middle of its children.
            float Place(Node n, int d)
            {
                depth[n] = d;
                var kids = Placing.Children(n).ToList();
                if (kids.Count == 0) return slot[n] = leaves++;
                var s = kids.Select(k => Place(k, d + 1)).ToList();
                return slot[n] = (s.First() + s.Last()) / 2;
            }
            foreach (var root in roots) Place(root, radial && roots.Count > 1 ? 1 : 0);
            if (depth.Count < nodes.Count) throw new TFlowException("Der Graph enthält einen Zyklus.");

            float size = nodes.Max(n => Math.Max(n.Size.Width, n.Size.Height));
            int maxDepth = depth.Values.Max();
            var centres = new Dictionary<Node, PointF>();
            foreach (var n in nodes)
            {
                float b = slot[n], d = depth[n];
                if (radial)
                {
                    // The first circle is wide enough to hold all leaves side by side.
                    float step = Math.Max(LayerDistance + size, leaves * (size + VertexDistance) / (float)(2 * Math.PI));
                    double angle = 2 * Math.PI * b / Math.Max(1, leaves);
                    centres[n] = new PointF((float)(d * step * Math.Cos(angle)), (float)(d * step * Math.Sin(angle)));
                    continue;
                }
                float along = b * (size + VertexDistance), across = d * (size + LayerDistance), last = maxDepth * (size + LayerDistance);
                switch (Orientation)
                {
                    case Orientation.Top: centres[n] = new PointF(along, across); break;
                    case Orientation.Bottom: centres[n] = new PointF(along, last - across); break;
                    case Orientation.Left: centres[n] = new PointF(across, along); break;
                    default: centres[n] = new PointF(last - across, along); break;
                }
            }
            Placing.Apply(flow, centres, new SizeF(20, 20));
        }
    }
}

namespace Lassalle.Flow.Layout.Hierarchic
{
    /// <summary>Layered layout for any graph: a node's layer is its distance from the nearest node without
    /// predecessor (a cycle without such a node starts at one of its nodes).</summary>
    public class HFlow
    {
        public SizeF MarginSize { get; set; } = new SizeF(20, 20);
        public LayerOrientation Orientation { get; set; }
        public float VertexDistance { get; set; } = 10;
        public float LayerDistance { get; set; } = 20;
        public float LayerWidth { get; set; }

        public void Layout(AddFlow flow)
        {
            var nodes = flow.Nodes.ToList();
            if (nodes.Count == 0) return;
            var layer = new Dictionary<Node, int>();
            var queue = new Queue<Node>();
            foreach (var start in nodes.Where(n => n.InLinks.Count == 0).Concat(nodes))
            {
                if (layer.ContainsKey(start)) continue;
                layer[start] = 0;
                queue.Enqueue(start);
                while (queue.Count > 0)
                {
                    var n = queue.Dequeue();
                    foreach (var k in Placing.Children(n).Where(k => !layer.ContainsKey(k)))
                    {
                        layer[k] = layer[n] + 1;
                        queue.Enqueue(k);
                    }
                }
            }
            float size = nodes.Max(n => Math.Max(n.Size.Width, n.Size.Height));
            var layers = nodes.GroupBy(n => layer[n]).ToList();
            int widest = layers.Max(l => l.Count()), deepest = layers.Max(l => l.Key);
            var centres = new Dictionary<Node, PointF>();
            foreach (var l in layers)
            {
                int i = 0;
                foreach (var n in l)
                {
                    // Each layer is centred on the widest one.
                    float b = (i++ + (widest - l.Count()) / 2f) * (size + VertexDistance), d = l.Key * (size + LayerDistance);
                    float lastB = (widest - 1) * (size + VertexDistance), lastD = deepest * (size + LayerDistance);
                    switch (Orientation)
                    {
                        case LayerOrientation.LeftToRight: centres[n] = new PointF(b, d); break;
                        case LayerOrientation.TopDown: centres[n] = new PointF(d, b); break;
                        case LayerOrientation.RightToLeft: centres[n] = new PointF(lastB - b, lastD - d); break;
                        default: centres[n] = new PointF(lastD - d, lastB - b); break;
                    }
                }
            }
            Placing.Apply(flow, centres, MarginSize);
        }
    }
}
