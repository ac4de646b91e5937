/*
 * Draws the rectangle of a boundary and turns its border style into a pen dash pattern. CreateNew
 * applies the default bounds, pen, brush and a solid style, then InitAfterImport makes the
 * rectangle itself unselectable, unmovable and undeletable so drags act on the parent group, and
 * rebuilds the pen. Setting BorderStyle rebuilds the pen at once. Resizing is held between the
 * shared minimum boundary size and 2500 by 2500.
 */
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using Northwoods.Go;
using Northwoods.Go.Xml;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
    internal class BoundaryFigure : GoRectangle
    {
        private BorderStyleInDiagram borderStyle;

        internal static BoundaryFigure CreateNew()
        {
            BoundaryFigure boundaryRect = new BoundaryFigure();
            boundaryRect.Init();
            boundaryRect.InitAfterImport();
            return boundaryRect;
        }

        private BoundaryFigure()
        {
        }

        private void Init()
        {
            using (new InitializeHelper(this))
            {
                this.Bounds = CommonDiagramConstants.DefaultBoundaryRect;
                this.Pen = CommonDiagramConstants.DefaultBoundaryPen;
                this.Brush = CommonDiagramConstants.DefaultBoundaryBrush;
                this.borderStyle = BorderStyleInDiagram.Solid;
            }
        }

        public void InitAfterImport()
        {
            // Dragging the figure drags its parent node instead.
            this.DragsNode = true;
            this.Selectable = false;
            this.Movable = false;
            this.Deletable = false;
            this.CreatePenDashStyle();
        }

        /// <summary>
        /// The figure type's binding uses a bare instance and the listed property names.
        /// </summary>
        internal static void InitBindingTransformer(GoXmlReaderWriterBase rw)
        {
            List<string> ignoreList = new List<string> { "Brush", "BrushColor", "Pen", "PenColor", "Position", "Size", "BorderStyle", "Visible" };
            DiagramXmlBindingTransformerBasics.CreateNew(new BoundaryFigure(), ignoreList, rw);
        }

        internal BorderStyleInDiagram BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                CreatePenDashStyle();
            }
        }

        /// <summary>
        /// A new Pen replaces the current one on each call; only the colour is kept, and the new
        /// pen has the default width of one.
        /// </summary>
        private void CreatePenDashStyle()
        {
            // An empty pen colour falls back to black so the rebuilt pen draws a visible line.
            if (this.PenColor.Equals(Color.Empty))
            {
                this.PenColor = Color.Black;
            }

            Pen pen = new Pen(this.PenColor);
            switch (borderStyle)
            {
                case BorderStyleInDiagram.Dashed:
                    {
                        pen.DashStyle = DashStyle.Dash;
                        // Dash lengths are multiples of the pen width: 5 drawn, then a gap of 3.
                        pen.DashPattern = new float[] { 5, 3 };
                        break;
                    }
                case BorderStyleInDiagram.Dotted:
                    {
                        pen.DashStyle = DashStyle.Dot;
                        // 1 drawn, then a gap of 3, giving short dots.
                        pen.DashPattern = new float[] { 1, 3 };
                        break;
                    }
                // Solid, and any other style value, draws a continuous line.
                default:
                    {
                        pen.DashStyle = DashStyle.Solid;
                        break;
                    }
            }
            this.Pen = pen;
        }

        public override void DoResize(GoView view, RectangleF origRect, PointF newPoint, int whichHandle, GoInputState evttype, SizeF min, SizeF max)
        {
            // The caller's maximum is replaced by 2500 by 2500 and its minimum by the shared
            // boundary minimum.
            max.Width = 2500;
            max.Height = 2500;
            base.DoResize(view, origRect, newPoint, whichHandle, evttype, CommonDiagramConstants.MinimumBoundarySize, max);
        }
    }
}
