/*
 * Models an axis-aligned rectangle on a grid of DiagramNode points and keeps a usage count on the
 * grid edges around it. Callers fill ContainingNodes, then Add raises and Remove lowers
 * RectangleCount on edges touching nodes that lie on the rectangle's border. Each change is made
 * both on the edge itself and on the matching reverse edge stored at its end node. Add and Remove
 * share the private SetUsedBy walk, so a Remove only cancels an Add if the bounds and the node
 * list are unchanged in between.
 */
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramLayout
{
    /// <summary>
    /// SetUsedBy matches nodes first against corner (xleft, ytop), then the other three corners
    /// clockwise, then the left, right, bottom and top sides.
    /// </summary>
    internal class DiagramRectangle
    {
        private ushort xleft;
        private ushort xright;
        private ushort ytop;
        private ushort ybottom;
        /// <summary>
        /// Returned by reference through ContainingNodes, so callers fill it in place; null entries
        /// are skipped, and nodes that match no bound leave every count untouched.
        /// </summary>
        private readonly List<DiagramNode> containingNodes = new List<DiagramNode>();

        /// <summary>
        /// Arguments come as left, top, right, bottom, which differs from the field declaration
        /// order; swapping them makes SetUsedBy match the wrong corners.
        /// </summary>
        internal DiagramRectangle(ushort xleft, ushort ytop, ushort xright, ushort ybottom)
        {
            this.xleft = xleft;
            this.xright = xright;
            this.ytop = ytop;
            this.ybottom = ybottom;
        }

        internal List<DiagramNode> ContainingNodes
        {
            get { return this.containingNodes; }
        }

        internal ushort Xleft
        {
            get { return xleft; }
            set { xleft = value; }
        }

        internal ushort Xright
        {
            get { return xright; }
            set { xright = value; }
        }

        internal ushort Ytop
        {
            get { return ytop; }
            set { ytop = value; }
        }

        internal ushort Ybottom
        {
            get { return ybottom; }
            set { ybottom = value; }
        }

        /// <summary>
        /// Lowers the counts that Add raised; the bounds and ContainingNodes must be the same as at
        /// the matching Add, or different edges are lowered and the counts drift.
        /// </summary>
        internal void Remove()
        {
            SetUsedBy(false);
        }

        /// <summary>
        /// Each call increments again with no guard, so two Adds need two Removes to bring the
        /// counts back.
        /// </summary>
        internal void Add()
        {
            SetUsedBy(true);
        }
        
        /// <summary>
        /// Uses an else-if chain, so each node counts once even if it matches several bounds, and
        /// corners win over sides. Each branch touches three of a node's four edges and leaves out
        /// one: top-left skips South, top-right skips West, bottom-right skips North, bottom-left
        /// skips East, the left side skips South, the right side skips North, the bottom side skips
        /// East and the top side skips West.
        /// </summary>
        private void SetUsedBy(bool isUsed)
        {
            // +1 for Add and -1 for Remove; one walk serves both, so the edges touched stay
            // identical.
            int increment = isUsed ? 1 : -1;

            foreach (DiagramNode node in this.ContainingNodes)
            {
                if (node == null)
                {
                    continue;
                }

                // Example: for bounds (10,20)-(30,40), a node at (10,20) takes this branch, one at
                // (10,40) fails it and reaches the bottom-left branch, and one at (10,25) reaches
                // the left-side branch.
                if(this.xleft == node.X && this.ytop == node.Y)
                {
                    if (node.EastEdge != null)
                    {
                        node.EastEdge.RectangleCount += increment;
                        // The reverse edge on the end node is updated in step, so both directions
                        // of the same segment carry the same count. It is dereferenced without a
                        // null check, so every non-null edge needs its counterpart set.
                        node.EastEdge.EndNode.WestEdge.RectangleCount += increment;
                    }

                    if (node.NorthEdge != null)
                    {
                        node.NorthEdge.RectangleCount += increment;
                        node.NorthEdge.EndNode.SouthEdge.RectangleCount += increment;
                    }

                    if (node.WestEdge != null)
                    {
                        node.WestEdge.RectangleCount += increment;
                        node.WestEdge.EndNode.EastEdge.RectangleCount += increment;
                    }
                }
                else if (this.xright == node.X && this.ytop == node.Y)
                {
                    if (node.SouthEdge != null)
                    {
                        node.SouthEdge.RectangleCount += increment;
                        node.SouthEdge.EndNode.NorthEdge.RectangleCount += increment;
                    }

                    if (node.EastEdge != null)
                    {
                        node.EastEdge.RectangleCount += increment;
                        node.EastEdge.EndNode.WestEdge.RectangleCount += increment;
                    }

                    if (node.NorthEdge != null)
                    {
                        node.NorthEdge.RectangleCount += increment;
                        node.NorthEdge.EndNode.SouthEdge.RectangleCount += increment;
                    }
                }
                else if(this.xright == node.X && this.ybottom == node.Y)
                {
                    if (node.WestEdge != null)
                    {
                        node.WestEdge.RectangleCount += increment;
                        node.WestEdge.EndNode.EastEdge.RectangleCount += increment;
                    }

                    if (node.EastEdge != null)
                    {
                        node.EastEdge.RectangleCount += increment;
                        node.EastEdge.EndNode.WestEdge.RectangleCount += increment;
                    }

                    if (node.SouthEdge != null)
                    {
                        node.SouthEdge.RectangleCount += increment;
                        node.SouthEdge.EndNode.NorthEdge.RectangleCount += increment;
                    }
                }
                else if (this.xleft == node.X && this.ybottom == node.Y)
                {
                    if (node.NorthEdge != null)
                    {
                        node.NorthEdge.RectangleCount += increment;
                        node.NorthEdge.EndNode.SouthEdge.RectangleCount += increment;
                    }

                    if (node.WestEdge != null)
                    {
                        node.WestEdge.RectangleCount += increment;
                        node.WestEdge.EndNode.EastEdge.RectangleCount += increment;
                    }

                    if (node.SouthEdge != null)
                    {
                        node.SouthEdge.RectangleCount += increment;
                        node.SouthEdge.EndNode.NorthEdge.RectangleCount += increment;
                    }
                }
                else if(this.xleft == node.X)
                {
                    if (node.NorthEdge != null)
                    {
                        node.NorthEdge.RectangleCount += increment;
                        node.NorthEdge.EndNode.SouthEdge.RectangleCount += increment;
                    }

                    if (node.EastEdge != null)
                    {
                        node.EastEdge.RectangleCount += increment;
                        node.EastEdge.EndNode.WestEdge.RectangleCount += increment;
                    }

                    if (node.WestEdge != null)
                    {
                        node.WestEdge.RectangleCount += increment;
                        node.WestEdge.EndNode.EastEdge.RectangleCount += increment;
                    }
                }
                else if(this.xright == node.X)
                {
                    if (node.SouthEdge != null)
                    {
                        node.SouthEdge.RectangleCount += increment;
                        node.SouthEdge.EndNode.NorthEdge.RectangleCount += increment;
                    }

                    if (node.EastEdge != null)
                    {
                        node.EastEdge.RectangleCount += increment;
                        node.EastEdge.EndNode.WestEdge.RectangleCount += increment;
                    }

                    if (node.WestEdge != null)
                    {
                        node.WestEdge.RectangleCount += increment;
                        node.WestEdge.EndNode.EastEdge.RectangleCount += increment;
                    }
                }
                else if(this.ybottom == node.Y)
                {
                    if (node.WestEdge != null)
                    {
                        node.WestEdge.RectangleCount += increment;
                        node.WestEdge.EndNode.EastEdge.RectangleCount += increment;
                    }
                    if (node.NorthEdge != null)
                    {
                        node.NorthEdge.RectangleCount += increment;
                        node.NorthEdge.EndNode.SouthEdge.RectangleCount += increment;
                    }
                    if (node.SouthEdge != null)
                    {
                        node.SouthEdge.RectangleCount += increment;
                        node.SouthEdge.EndNode.NorthEdge.RectangleCount += increment;
                    }
                }
                else if(this.ytop == node.Y)
                {
                    if (node.EastEdge != null)
                    {
                        node.EastEdge.RectangleCount += increment;
                        node.EastEdge.EndNode.WestEdge.RectangleCount += increment;
                    }
                    if (node.NorthEdge != null)
                    {
                        node.NorthEdge.RectangleCount += increment;
                        node.NorthEdge.EndNode.SouthEdge.RectangleCount += increment;
                    }
                    if (node.SouthEdge != null)
                    {
                        node.SouthEdge.RectangleCount += increment;
                        node.SouthEdge.EndNode.NorthEdge.RectangleCount += increment;
                    }
                }
            }
        }
    }
}
