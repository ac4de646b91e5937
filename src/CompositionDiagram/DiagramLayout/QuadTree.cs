/*
 * Indexes DiagramNode points by position in a quadtree over ushort coordinates with inclusive
 * bounds. AddNode collects nodes in a leaf until it holds more than maxNodesPerLeaf, then splits
 * the region into four quadrants and pushes the nodes down, as long as the region's shorter side
 * exceeds minSize. NodeAtPosition descends by comparing against the split point, while DeleteNode
 * and InitNodes visit every leaf.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramLayout
{
    /// <summary>
    /// Y grows toward the south quadrants: NW and NE hold the smaller Y values.
    /// </summary>
    internal class QuadTree
    {
        private const short maxNodesPerLeaf = 10;
        private const short minSize = 50;

        private ushort minX;
        private ushort maxX;
        private ushort minY;
        private ushort maxY;
        private readonly List<DiagramNode> nodes;
        private QuadTree NE;
        private QuadTree NW;
        private QuadTree SE;
        private QuadTree SW;

        internal QuadTree(ushort minx, ushort miny, ushort maxx, ushort maxy)
        {
            this.nodes = new List<DiagramNode>();
            this.minX = minx;
            this.minY = miny;
            this.maxX = maxx;
            this.maxY = maxy;
        }

        internal ushort MinX
        {
            get { return minX; }
            set { minX = value; }
        }

        internal ushort MaxX
        {
            get { return maxX; }
            set { maxX = value; }
        }

        internal ushort MinY
        {
            get { return minY; }
            set { minY = value; }
        }

        internal ushort MaxY
        {
            get { return maxY; }
            set { maxY = value; }
        }

        internal List<DiagramNode> Nodes
        {
            get { return nodes; }
        }

        /// <summary>
        /// Both bounds are inclusive; the split uses midX and midX + 1, and likewise for Y, so
        /// sibling boxes never overlap.
        /// </summary>
        internal bool IsInBounds(DiagramNode v)
        {
            if (v.X < this.minX || v.X > this.maxX)
            {
                return false;
            }

            if (v.Y < this.minY || v.Y > this.maxY)
            {
                return false;
            }

            return true;
        }

        internal void AddNode(DiagramNode vNew)
        {
            if (!this.isLeaf())
            {
                this.AddToChildren(vNew);
            }
            else 
            {
                this.nodes.Add(vNew);
                if (this.nodes.Count > maxNodesPerLeaf)
                {
                    // A region is split only while its shorter side is over 50; past that, a leaf
                    // keeps growing beyond 10 nodes. Example: bounds 0..100 split at mid 50 into
                    // 0..50 and 51..100, and those children span 50 and never split.
                    if (Math.Min(this.maxX - this.minX, this.maxY - this.minY) > minSize)
                    {
                        // The sum is computed as int before the cast, so it cannot overflow
                        // ushort.
                        ushort midX = (ushort)((this.minX + this.maxX) / 2);
                        ushort midY = (ushort)((this.minY + this.maxY) / 2);
                        this.NW = new QuadTree(this.minX, this.minY, midX, midY);
                        this.NE = new QuadTree((ushort)(midX + 1), this.minY, this.maxX, midY);
                        this.SW = new QuadTree(this.minX, (ushort)(midY + 1), midX, this.maxY);
                        this.SE = new QuadTree((ushort)(midX + 1), (ushort)(midY + 1), this.maxX, this.maxY);
                        foreach (DiagramNode node in this.nodes)
                        {
                            this.AddToChildren(node);
                        }
                        this.nodes.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// The quadrants do not overlap, so the test order does not change where a node goes; a
        /// node outside this tree's bounds throws. A leaf does not check bounds, so such a node is
        /// only rejected when a split redistributes it.
        /// </summary>
        private void AddToChildren(DiagramNode v)
        {
            if (this.NE.IsInBounds(v))
            {
                this.NE.AddNode(v);
            }
            else if (this.NW.IsInBounds(v))
            {
                this.NW.AddNode(v);
            }
            else if (this.SE.IsInBounds(v))
            {
                this.SE.AddNode(v);
            }
            else if (this.SW.IsInBounds(v))
            {
                this.SW.AddNode(v);
            }
            else
            {
                throw new Exception("Node with wrong position");
            }
        }

        /// <summary>
        /// All four children are created together, so testing NE alone is enough.
        /// </summary>
        internal bool isLeaf()
        {
            return null == this.NE;
        }

        /// <summary>
        /// Searches every child instead of following the position, so a stored node is found even
        /// if its X or Y changed after insertion; empty children are kept, so the tree never
        /// shrinks.
        /// </summary>
        internal void DeleteNode(DiagramNode v)
        {
            if (this.isLeaf())
            {
                this.nodes.Remove(v);
            }
            else
            {
                this.NE.DeleteNode(v);
                this.NW.DeleteNode(v);
                this.SE.DeleteNode(v);
                this.SW.DeleteNode(v);
            }
        }

        /// <summary>
        /// Routes by NW's MaxX and MaxY, which equal the split point, and returns the first node in
        /// the leaf with exactly these coordinates, or null.
        /// </summary>
        internal DiagramNode NodeAtPosition(ushort x, ushort y)
        {
            if (this.isLeaf())
            {
                foreach (DiagramNode v in this.nodes)
                {
                    if (v.X == x && v.Y == y)
                    {
                        return v;
                    }
                }

                return null;
            }
            else 
            {
                if (x <= this.NW.MaxX)
                {
                    if (y <= this.NW.MaxY)
                    {
                        return this.NW.NodeAtPosition(x, y);
                    }
                    else
                    {
                        return this.SW.NodeAtPosition(x, y);
                    }
                }
                else
                {
                    if (y <= this.NW.MaxY)
                    {
                        return this.NE.NodeAtPosition(x, y);
                    }
                    else
                    {
                        return this.SE.NodeAtPosition(x, y);
                    }
                }
            }
        }

        /// <summary>
        /// Clears Distance, BreakCount, BreakEstimate and Predecessor on every stored node, so a
        /// new search starts from zero distance and an unknown predecessor.
        /// </summary>
        internal void InitNodes()
        {
            if (this.isLeaf())
            {
                foreach (DiagramNode node in this.nodes)
                {
                    node.Distance = 0;
                    node.BreakCount = 0;
                    node.BreakEstimate = 0;
                    node.Predecessor = Direction.Unknown;
                }
            }
            else
            {
                this.NE.InitNodes();
                this.NW.InitNodes();
                this.SE.InitNodes();
                this.SW.InitNodes();
            }
        }
    }
}
