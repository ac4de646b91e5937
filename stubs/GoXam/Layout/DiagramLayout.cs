// Stand-in for Northwoods GoXam, not the real one: layouts. No layout engine: positions are only set simply.
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Northwoods.GoXam.Layout
{
    /// <summary>The default layout: leaves the nodes where they are.</summary>
    public class DiagramLayout
    {
        public virtual void DoLayout(IEnumerable<Node> nodes, IEnumerable<Link> links)
        {
        }
    }

    public enum LayeredDigraphAggressive
    {
        None,
    }

    public enum LayeredDigraphPack
    {
        None,
    }

    public enum LayeredDigraphLayering
    {
        OptimalLinkLength,
    }

    /// <summary>Puts the nodes in layers by the length of the longest path of links into them, left to right, <see cref="LayerSpacing"/> apart.</summary>
    public class LayeredDigraphLayout : DiagramLayout
    {
        public bool SetsPortSpots { get; set; } = true;

        public LayeredDigraphAggressive AggressiveOption { get; set; }

        public LayeredDigraphPack PackOption { get; set; }

        public LayeredDigraphLayering LayeringOption { get; set; }

        public double LayerSpacing { get; set; } = 25;

        public override void DoLayout(IEnumerable<Node> nodes, IEnumerable<Link> links)
        {
            List<Node> all = nodes.Where(n => n.IsBoundToData).ToList();
            List<Link> edges = links.Where(l => l.FromNode != null && l.ToNode != null && l.FromNode != l.ToNode).ToList();
            var layer = all.ToDictionary(n => n, n => 0);
            for (int pass = 0; pass < all.Count; pass++)
            {
                bool changed = false;
                foreach (Link l in edges.Where(l => layer.ContainsKey(l.FromNode) && layer.ContainsKey(l.ToNode)))
                {
                    if (layer[l.ToNode] < layer[l.FromNode] + 1)
                    {
                        layer[l.ToNode] = layer[l.FromNode] + 1;
                        changed = true;
                    }
                }

                if (!changed)
                {
                    break;
                }
            }

            double x = 0;
            foreach (var column in layer.GroupBy(p => p.Value, p => p.Key).OrderBy(g => g.Key))
            {
                double y = 0;
                double width = 0;
                foreach (Node n in column)
                {
                    n.Position = new Point(x, y);
                    y += n.Bounds.Height + LayerSpacing;
                    width = System.Math.Max(width, n.Bounds.Width);
                }

                x += width + LayerSpacing;
            }
        }
    }
}
