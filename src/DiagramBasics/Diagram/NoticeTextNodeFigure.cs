/*
 * Draws the note body as a sheet with its top-right corner folded over, built on the GoDiagram
 * shape class. Points gives the six outline corners, MakePath turns them into a closed path with
 * the fold drawn inside, and Paint and ContainsPoint both work from that path, so clicks beyond
 * the fold's diagonal miss the note. CreateNew sets brush, default size and position inside an
 * initialization scope, then the fixed behavior flags; the parameterless constructor is only the
 * prototype handed to the XML binding with the persisted property names.
 */
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using Northwoods.Go;
using Northwoods.Go.Xml;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
    internal class NoticeTextNodeFigure : GoShape
    {
        private DiagramBaseDocument diagramBaseDocument;
        private readonly PointF initialPosition;

        internal static NoticeTextNodeFigure CreateNew(DiagramBaseDocument diagramBaseDocument, PointF position)
        {
            NoticeTextNodeFigure instance = new NoticeTextNodeFigure(diagramBaseDocument, position);
            instance.Init();
            instance.InitAfterImport();
            return instance;
        }

        private NoticeTextNodeFigure(DiagramBaseDocument diagramBaseDocument, PointF position)
        {
            this.diagramBaseDocument = diagramBaseDocument;
            this.initialPosition = position;
        }

        private NoticeTextNodeFigure()
        {
        }

        private void Init()
        {
            using (new InitializeHelper(this))
            {
                this.Brush = CommonDiagramConstants.DefaultTextNoticeBrush;
                this.Size = CommonDiagramConstants.DefaultNoticeRect.Size;
                this.Position = this.initialPosition;
            }
        }

        public void InitAfterImport()
        {
            // The figure is neither selectable nor movable itself; DragsNode makes a drag on it
            // move the parent note instead.
            this.DragsNode = true;
            this.Selectable = false;
            this.Movable = false;
            this.Deletable = false;
            this.Copyable = false;
            this.Shadowed = true;
        }

        internal static void InitBindingTransformer(GoXmlReaderWriterBase rw)
        {
            List<string> propToPersist = new List<string>
                                             {
                                                 "Size",
                                                 "Position",
                                                 "BrushColor",
                                                 "PenColor",
                                                 "Visible",
                                             };

            DiagramXmlBindingTransformerBasics.CreateNew(new NoticeTextNodeFigure(), propToPersist, rw);
        }

        /// <summary>
        /// Order: top-left, bottom-left, bottom-right, right edge below the fold, inner fold
        /// corner, top edge where the fold starts. The fold size is clamped to the bounds, e.g. a
        /// 10x10 corner on a figure 6 wide becomes 6x10.
        /// </summary>
        private PointF[] Points
        {
            get
            {
                SizeF smCorner = DiagramBasicsConstants.NoticeFigureCorner;
                if (smCorner.Width > this.Bounds.Width)
                {
                    smCorner.Width = this.Bounds.Width;
                }

                if (smCorner.Height > this.Bounds.Height)
                {
                    smCorner.Height = this.Bounds.Height;
                }

                return new[]
                           {
                               new PointF(this.Bounds.X, this.Bounds.Y),
                               new PointF(this.Bounds.X, this.Bounds.Y + this.Bounds.Height),
                               new PointF(this.Bounds.X + this.Bounds.Width, this.Bounds.Y + this.Bounds.Height),
                               new PointF(this.Bounds.X + this.Bounds.Width, this.Bounds.Y + smCorner.Height),
                               new PointF(this.Bounds.X + this.Bounds.Width - smCorner.Width, this.Bounds.Y + smCorner.Height),
                               new PointF(this.Bounds.X + this.Bounds.Width - smCorner.Width, this.Bounds.Y)
                           };
            }
        }

        public override void DoResize(GoView view, RectangleF origRect, PointF newPoint, int whichHandle, GoInputState evttype, SizeF min, SizeF max)
        {
            // Caps resizing at 2500 by 2500 and replaces the caller's minimum with
            // MinimumTextElementSize.
            max.Width = 2500;
            max.Height = 2500;
            base.DoResize(view, origRect, newPoint, whichHandle, evttype, CommonDiagramConstants.MinimumTextElementSize, max);
        }

        public override void Paint(Graphics graphics, GoView view)
        {
            if (graphics == null || view == null)
            {
                return;
            }

            GraphicsPath path = this.GetPath();

            // The shadow is painted first with the same path shifted by the view's shadow offset,
            // and the shift is undone so the real shape lands in place on top.
            if (this.Shadowed)
            {
                SizeF offset = this.GetShadowOffset(view);
                graphics.TranslateTransform(offset.Width, offset.Height);
                if (Brush != null)
                {
                    graphics.FillPath(this.GetShadowBrush(view), path);
                }

                if (Pen != null)
                {
                    graphics.DrawPath(this.GetShadowPen(view, this.Pen.Width), path);
                }

                graphics.TranslateTransform(-offset.Width, -offset.Height);
            }

            if (Brush != null)
            {
                graphics.FillPath(this.Brush, path);
            }

            if (Pen != null)
            {
                graphics.DrawPath(this.Pen, path);
            }
        }

        public override GraphicsPath MakePath()
        {
            // Winding fill keeps the whole outline filled even though the path goes back over the
            // fold's edges.
            GraphicsPath path = new GraphicsPath(FillMode.Winding);

            PointF[] points = this.Points;

            // The first segment is the diagonal fold; the outline then runs along the top, left,
            // bottom and right edges back to it, and the last two segments go from the right edge
            // in to the inner corner and up to the top edge, drawing the turned-over flap.
            path.AddLine(points[3], points[5]);
            path.AddLine(points[5], points[0]);
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[2], points[3]);
            path.AddLine(points[3], points[4]);
            path.AddLine(points[4], points[5]);

            path.CloseAllFigures();
            return path;
        }

        public override bool ContainsPoint(PointF p)
        {
            bool containsPoint = false;
            // The bounding-box test runs first; only points inside it are checked against the
            // path, which excludes the cut-off tip beyond the diagonal.
            if (base.ContainsPoint(p))
            {
                GraphicsPath path = this.GetPath();
                containsPoint = path.IsVisible(p);
            }

            return containsPoint;
        }
    }
}
