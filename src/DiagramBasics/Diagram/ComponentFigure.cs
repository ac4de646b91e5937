/*
 * Draws the outer rectangle of a software component with the default component brush and pen. A
 * resize is held between 40 by 40 and 2500 by 2500. When a resize finishes, the parent is told to
 * update itself if it is a DiagramBaseNode, so the update happens once per resize rather than on
 * each intermediate step. InitAfterImport has no work here.
 */
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using Northwoods.Go;
using Northwoods.Go.Xml;
using System.Collections.Generic;
using System.Drawing;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
    internal class ComponentFigure : GoRectangle
    {
        internal static ComponentFigure CreateNew()
        {
            ComponentFigure outerBody = new ComponentFigure();
            outerBody.Init();
            outerBody.InitAfterImport();
            return outerBody;
        }

        private ComponentFigure()
        {
        }

        public void InitAfterImport()
        {
        }

        private void Init()
        {
            using (new InitializeHelper(this))
            {
                this.Brush = CommonDiagramConstants.DefaultSoftwareComponentBrush;
                this.Pen = CommonDiagramConstants.DefaultSoftwareComponentPen;
            }
        }

        internal static void InitBindingTransformer(GoXmlReaderWriterBase rw)
        {
            List<string> ignoreList = new List<string> { "Position", "Size", "BrushColor", "PenColor", "Visible" };
            DiagramXmlBindingTransformerBasics.CreateNew(new ComponentFigure(), ignoreList, rw);
        }



        #region Override Methods

        /// <summary>
        /// Smallest size a resize may produce; it replaces the minimum passed in by the caller.
        /// </summary>
        private static readonly SizeF minSize = new SizeF(40, 40);

        public override void DoResize(GoView view, RectangleF origRect, PointF newPoint, int whichHandle, GoInputState evttype, SizeF min, SizeF max)
        {
            max.Width = 2500;
            max.Height = 2500;
            base.DoResize(view, origRect, newPoint, whichHandle, evttype, ComponentFigure.minSize, max);
            // Only the final step of a resize reaches the parent; intermediate steps only resize
            // the rectangle.
            if (GoInputState.Finish == evttype)
            {
                DiagramBaseNode parent = Parent as DiagramBaseNode;
                if (parent != null)
                {
                    parent.UpdateDiagramElement();
                }
            }
        }

        public override void DoMove(GoView view, PointF origLoc, PointF newLoc)
        {
            base.DoMove(view, origLoc, newLoc);
        }
        #endregion

    }
}
