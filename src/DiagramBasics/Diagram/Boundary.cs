/*
 * Represents a resizable boundary frame on a diagram as a group of a rectangle figure and a
 * caption text on the document's boundary layer. CreateNew builds both children, adds the group to
 * the layer and then runs InitAfterImport, which sets the children's interaction flags and lays
 * out the caption. InitAfterImport and OnBoundsChanged need the document reference, which a bare
 * instance only receives through InitDocumentReference. When the boundary is first in the
 * selection and its bounds change, each movable, unselected non-connection element that lay wholly
 * inside the old bounds is shifted by the same distance, so contents travel with the frame.
 */
using Northwoods.Go;
using Northwoods.Go.Xml;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using System.Drawing;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using System.Collections.Generic;
using System;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
    internal class Boundary : GoGroup, IDiagramElement
    {
        private BoundaryFigure figure;
        private BoundaryText caption;
        private string entityId = string.Empty;
        private DiagramBaseDocument diagramBaseDocument;
        /// <summary>
        /// Only Init reads this, as the figure's top-left corner; a bare instance keeps it at the
        /// origin.
        /// </summary>
        private readonly PointF initialPosition;

        /// <summary>
        /// Needs a document whose BoundaryLayer exists; the returned group has a fresh entity id
        /// and its caption already placed on the figure.
        /// </summary>
        internal static Boundary CreateNew(DiagramBaseDocument diagramBaseDocument, PointF position)
        {
            Boundary boundaryGroup = new Boundary(diagramBaseDocument, position);
            boundaryGroup.Init();
            diagramBaseDocument.BoundaryLayer.Add(boundaryGroup);
            boundaryGroup.InitAfterImport();
            return boundaryGroup;
        }

        private Boundary(DiagramBaseDocument diagramBaseDocument, PointF position)
        {
            this.diagramBaseDocument = diagramBaseDocument;
            this.initialPosition = position;
        }

        /// <summary>
        /// InitBindingTransformer uses this bare instance; it sets no fields, so figure, caption
        /// and document stay null until set through Figure, Caption and InitDocumentReference.
        /// </summary>
        private Boundary()
        {
        }

        private void Init()
        {
            using (new InitializeHelper(this))
            {
                // A new GUID string for each created boundary; the bare constructor keeps the
                // empty-string default.
                this.entityId = Guid.NewGuid().ToString();

                this.figure = BoundaryFigure.CreateNew();
                // The size comes from the default constant; only the corner depends on the
                // creation point.
                this.figure.Bounds = new RectangleF(initialPosition, CommonDiagramConstants.DefaultBoundarySize);

                this.caption = BoundaryText.CreateNew();

                this.Add(figure);
                this.Add(caption);
            }
        }

        /// <summary>
        /// Precondition: figure, caption and the document reference must all be set, since each is
        /// dereferenced here.
        /// </summary>
        public void InitAfterImport()
        {

            this.AutoRescales = false;

            this.figure.InitAfterImport();
            this.caption.InitAfterImport();

            // Passing null runs the caption placement in LayoutChildren without naming a changed
            // child.
            this.LayoutChildren(null);
            diagramBaseDocument.BoundaryLayer.Add(this);
        }

        public void UpdateDiagramElement()
        {
        }

        public void InitDocumentReference(DiagramBaseDocument baseDocument)
        {
            this.diagramBaseDocument = baseDocument;
        }

        public void RemoveChildsFromDiagram()
        {
        }

        /// <summary>
        /// RemoveChildsFromDiagram does nothing here, so this removes the group together with its
        /// figure and caption as one object.
        /// </summary>
        public void RemoveFromDiagram()
        {
            this.RemoveChildsFromDiagram();
            this.Remove();
        }

        /// <summary>
        /// Registers the XML binding for Boundary with the listed property names, then for both
        /// child types, so one call covers all three.
        /// </summary>
        internal static void InitBindingTransformer(GoXmlReaderWriterBase rw)
        {
            //Custom
            List<string> ignoreList = new List<string> { "EntityId", "Figure", "Caption", "Visible"};
            DiagramXmlBindingTransformerBasics.CreateNew(new Boundary(), ignoreList, rw);

            //Childs
            BoundaryFigure.InitBindingTransformer(rw);
            BoundaryText.InitBindingTransformer(rw);

        }

        public string EntityId
        {
            get { return this.entityId; }
            set { this.entityId = value; }
        }

        internal BoundaryFigure Figure
        {
            get { return this.figure; }
            set { this.figure = value; }
        }

        internal BoundaryText Caption
        {
            get { return this.caption; }
            set { this.caption = value; }
        }

        /// <summary>
        /// Selection handles follow the figure rather than the whole group including the caption.
        /// </summary>
        public override GoObject SelectionObject
        {
            get { return this.figure; }
        }

        public string GetLegacyEnitityId()
        {
            return this.entityId;
        }

        public override bool OnContextClick(GoInputEventArgs evt, GoView view)
        {
            // Assumes the group belongs to a DiagramBaseDocument, which handles the context click.
            return ((DiagramBaseDocument)this.Document).OnContextClickInternal(evt, view);
        }

        #region Methods Overriding

        public override void LayoutChildren(GoObject childchanged)
        {
            
            base.LayoutChildren(childchanged);

            // Caption center the figure.
            if (this.caption != null && this.figure != null)
            {
                // Centers the caption horizontally and places it 5 units below the figure's top;
                // e.g. figure center X 200 and caption width 80 give caption X 160.
                this.caption.Position = new PointF(this.figure.Center.X - this.caption.Width / 2, this.figure.Position.Y + 5);

            }

        }

        protected override void OnBoundsChanged(RectangleF originalRect)
        {

            base.OnBoundsChanged(originalRect);

            // A bounds change of a boundary that is not first in the selection moves nothing else.
            if (this.diagramBaseDocument.DiagramView.Selection.First != this)
            {
                return;
            }

            List<GoObject> itemList = new List<GoObject>();
            // Displacement of the group: moving from (100,100) to (130,90) gives xMove 30 and
            // yMove -10, so an item at (120,140) goes to (150,130).
            float xMove = this.Bounds.X - originalRect.X;
            float yMove = this.Bounds.Y - originalRect.Y;
            foreach (IDiagramElement itemDiaEle in diagramBaseDocument.GetDiagramElements<IDiagramElement>(diagramBaseDocument, false))
            {
                GoObject item = itemDiaEle as GoObject;
                if (item == null)
                {
                    continue;
                }
                else if (item is ConnectionInDiagramBasics)
                {
                    continue;
                }
                PointF locationLeftTop = new PointF(item.Left, item.Top);
                PointF locationRightBottom = new PointF(item.Right, item.Bottom);
                // Only elements whose top-left and bottom-right corners both lie inside the old
                // bounds count as contained; partly overlapping ones stay put.
                if (originalRect.Contains(locationLeftTop) && originalRect.Contains(locationRightBottom))
                {
                    bool isMove = true;
                    if (this.diagramBaseDocument.DiagramView.Selection != null && !this.diagramBaseDocument.DiagramView.Selection.IsEmpty)
                    {
                        // Selected items are already moved by the selection drag, so shifting them
                        // here would double their movement.
                        if (this.diagramBaseDocument.DiagramView.Selection.Contains(item))
                        {
                            // To not overwrite the result on selection.
                            isMove = false;
                        }
                    }

                    if (isMove && item.Movable)
                    {
                        item.Position = new PointF(item.Position.X + xMove, item.Position.Y + yMove);
                        // Held non-movable until the loop ends, so the Movable check above skips
                        // an item met again in this pass; the loop below restores the flag.
                        item.Movable = false;
                        itemList.Add(item);
                    }
                }
            }

            foreach (GoObject item in itemList)
            {
                item.Movable = true;
            }
        }

        /// <summary>
        /// Returns true as soon as one selected object is a child of this group; a null or empty
        /// selection gives false.
        /// </summary>
        internal bool IsChildAlsoSelected(GoCollection selection)
        {
            bool isSelected = false;

            if (selection != null)
            {
                foreach (GoObject item in selection)
                {
                    isSelected = item.IsChildOf(this);
                    if (isSelected)
                    {
                        break;
                    }
                }
            }

            return isSelected;
        }

        #endregion
    }
}
