/*
 * Represents a note on a diagram: a node holding a folded-corner figure and a text child, plus a
 * port that a dashed link joins to a port requested from the annotated element. CreateNew builds
 * the children, adds the node to the document, then InitAfterImport creates the ports and link
 * once and lays everything out. Resizing, text layout and port placement are all derived from the
 * figure's bounds, and visibility is pushed to both ports and the link. InitBindingTransformer
 * registers a bare prototype and the persisted property names with the XML reader/writer.
 */
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using System;
using Northwoods.Go;
using System.Drawing;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using Northwoods.Go.Xml;
using System.Collections.Generic;
using torneTec.SystemDesk.Components.DiagramManager.Enums;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	internal class NoticeTextNode : GoNode, IDiagramElement
	{
		private DiagramBaseDocument diagramBaseDocument;
		/// <summary>
		/// The element this note annotates; it may be null, in which case no element port or link
		/// is made.
		/// </summary>
		private IDiagramElementWithNotices diagramElement;
		/// <summary>
		/// Port obtained from the annotated element; stays null when there is no element or it
		/// returns none.
		/// </summary>
		private TextNoticePort diagramElementPort;
		/// <summary>
		/// Port on the note itself, created in InitAfterImport; its null check there keeps it from
		/// being created twice.
		/// </summary>
		private TextNoticePort noticeTextNodePort;
		private NoticeTextNodeFigure noticeTextNodeFigure;
		private TextNodeText noticeTextNodeText;
		/// <summary>
		/// Dashed connector between the two ports; stays null when the element supplies no port.
		/// </summary>
		private NoticeLink noticeLink;
		private readonly PointF initialPosition;
		/// <summary>
		/// Starts empty and gets a fresh GUID string in Init; the setter lets a stored id replace
		/// it.
		/// </summary>
		private string entityId = string.Empty;

		/// <summary>
		/// Children exist before the node joins the document, and the ports and link come only
		/// after, since NoticeLink.CreateNew adds itself to the same document.
		/// </summary>
		internal static NoticeTextNode CreateNew(DiagramBaseDocument diagramBaseDocument, IDiagramElementWithNotices diagramElement, PointF position)
		{
			NoticeTextNode instance = new NoticeTextNode(diagramBaseDocument, diagramElement, position);
			instance.Init();
			diagramBaseDocument.Add(instance);
			instance.InitAfterImport();
			return instance;
		}

		private NoticeTextNode(DiagramBaseDocument diagramBaseDocument, IDiagramElementWithNotices diagramElement, PointF position)
		{
			this.diagramBaseDocument = diagramBaseDocument;
			this.DiagramElement = diagramElement;
			this.initialPosition = position;
		}

		/// <summary>
		/// Only used by InitBindingTransformer as a prototype; document, element, children and
		/// ports all stay unset.
		/// </summary>
		private NoticeTextNode()
		{
		}

		private void Init()
		{
			using (new InitializeHelper(this))
			{
				this.entityId = Guid.NewGuid().ToString();
				this.noticeTextNodeFigure = NoticeTextNodeFigure.CreateNew(this.diagramBaseDocument, this.initialPosition);
				this.noticeTextNodeText = TextNodeText.CreateNew(this.diagramBaseDocument);
				this.Add(this.noticeTextNodeFigure);
				this.Add(this.noticeTextNodeText);
			}
		}

		public void InitAfterImport()
		{
			this.Resizable = true;
			this.ResizesRealtime = true;
			this.noticeTextNodeText.InitAfterImport();
			this.noticeTextNodeFigure.InitAfterImport();

			// Because of this guard a second call only reapplies the child settings and the
			// layout.
			if (this.noticeTextNodePort == null)
			{
				this.noticeTextNodePort = TextNoticePort.CreateNew(this.diagramBaseDocument);
				// The note port starts at the top centre of the figure, e.g. a figure at (100,50)
				// that is 120 wide gives (160,50); SetPortPosition moves it later.
				this.noticeTextNodePort.Position = new PointF(
					this.noticeTextNodeFigure.Position.X + this.noticeTextNodeFigure.Width / 2,
					this.noticeTextNodeFigure.Position.Y);
				this.noticeTextNodePort.InitAfterImport();

				if (this.DiagramElement != null)
				{
					// Asks the annotated element for a new port; RemoveChildsFromDiagram later
					// takes it out of the element's TextNoticePorts again.
					this.diagramElementPort = this.DiagramElement.AddTextNoticePort();
					if (this.diagramElementPort != null)
					{
						this.noticeLink = NoticeLink.CreateNew(this.diagramBaseDocument, this.noticeTextNodePort, this.diagramElementPort);

						// Both ports get the same three references (element port, note port,
						// owning note), so either end can reach the other end and the note.
						this.diagramElementPort.DiagramElementPort = this.diagramElementPort;
						this.diagramElementPort.NoticeTextNodePort = this.noticeTextNodePort;
						this.diagramElementPort.NoticeTextNode = this;
					}
					else
					{
						this.noticeLink = null;
					}
				}

				// Runs even without an element, leaving DiagramElementPort null on the note port.
				this.noticeTextNodePort.DiagramElementPort = this.diagramElementPort;
				this.noticeTextNodePort.NoticeTextNodePort = this.noticeTextNodePort;
				this.noticeTextNodePort.NoticeTextNode = this;
			}

			// The argument is ignored by the override below; the call lays out text and ports
			// unless Initializing is set.
			this.LayoutChildren(null);
		}

		public void UpdateDiagramElement()
		{
		}

		/// <summary>
		/// Only replaces the stored document; the figure keeps the document it was created with.
		/// </summary>
		public void InitDocumentReference(DiagramBaseDocument baseDocument)
		{
			this.diagramBaseDocument = baseDocument;
		}

		/// <summary>
		/// Detaches what the note added outside itself, the port on the annotated element and the
		/// link; the note's own port and children are left alone.
		/// </summary>
		public void RemoveChildsFromDiagram()
		{
			if (this.DiagramElement != null && this.noticeTextNodePort != null && this.noticeTextNodePort.DiagramElementPort != null)
			{
				this.DiagramElement.TextNoticePorts.Remove(this.noticeTextNodePort.DiagramElementPort);
			}

			if (this.noticeLink != null)
			{
				this.noticeLink.Remove();
			}
		}

		/// <summary>
		/// Cleans up the element port and the link before the node itself leaves its document.
		/// </summary>
		public void RemoveFromDiagram()
		{
			this.RemoveChildsFromDiagram();
			this.Remove();
		}

		internal static void InitBindingTransformer(GoXmlReaderWriterBase rw)
		{
			// The note port and link are not in this list; InitAfterImport creates them whenever
			// the note port is null.
			List<string> propToPersist = new List<string>
			                             {
				                             "EntityId",
				                             "TextNodeFigure",
				                             "TextNodeText",
				                             "DiagramElement",
				                             "Visible",
			                             };

			DiagramXmlBindingTransformerBasics.CreateNew(new NoticeTextNode(), propToPersist, rw);
		}

		public string EntityId
		{
			get
			{
				return this.entityId;
			}

			set
			{
				this.entityId = value;
			}
		}

		/// <summary>
		/// Returns the same value as EntityId.
		/// </summary>
		public string GetLegacyEnitityId()
		{
			return this.entityId;
		}

		internal TextNodeText TextNodeText
		{
			get
			{
				return this.noticeTextNodeText;
			}

			set
			{
				this.noticeTextNodeText = value;
			}
		}

		internal NoticeTextNodeFigure TextNodeFigure
		{
			get
			{
				return this.noticeTextNodeFigure;
			}

			set
			{
				this.noticeTextNodeFigure = value;
			}
		}

		internal TextNoticePort TextNodePort
		{
			get
			{
				return this.noticeTextNodePort;
			}

			set
			{
				this.noticeTextNodePort = value;
			}
		}

		public override bool Visible
		{
			get
			{
				return base.Visible;
			}

			set
			{
				// Only a real change is propagated: printability, both ports and the link get the
				// same value, so a hidden note leaves no stray port or dashed line.
				if (this.Visible != value)
				{
					base.Visible = value;
					base.Printable = value;

					if (this.diagramElementPort != null)
					{
						this.diagramElementPort.Visible = value;
					}

					if (this.noticeTextNodePort != null)
					{
						this.noticeTextNodePort.Visible = value;
					}

					if (this.noticeLink != null)
					{
						this.noticeLink.Visible = value;
					}
				}
			}
		}

		/// <summary>
		/// Selection handles are placed on the figure rather than on the whole node.
		/// </summary>
		public override GoObject SelectionObject
		{
			get
			{
				return this.noticeTextNodeFigure;
			}
		}

		internal IDiagramElementWithNotices DiagramElement
		{
			get
			{
				return this.diagramElement;
			}

			set
			{
				this.diagramElement = value;
			}
		}

		public override bool OnContextClick(GoInputEventArgs evt, GoView view)
		{
			// Context clicks are handled by the owning document; the hard cast requires the node
			// to sit in a DiagramBaseDocument.
			return ((DiagramBaseDocument)this.Document).OnContextClickInternal(evt, view);
		}

		public override bool OnDoubleClick(GoInputEventArgs evt, GoView view)
		{
			// A plain double-click starts text editing; with Control or Shift held nothing is
			// edited, yet the click still counts as handled.
			if (!(evt.Control || evt.Shift) && this.noticeTextNodeText != null)
			{
				this.noticeTextNodeText.DoBeginEdit(view);
			}

			return true;
		}

		public override RectangleF ComputeResize(RectangleF origRect, PointF newPoint, int handle, SizeF min, SizeF max, bool reshape)
		{
			// Caps the size at 2500 by 2500 whatever the caller passed, then copies the result
			// onto the figure so the shape resizes with the node.
			max.Width = 2500;
			max.Height = 2500;
			var changedRect = base.ComputeResize(origRect, newPoint, handle, min, max, reshape);
			this.noticeTextNodeFigure.Bounds = changedRect;
			return changedRect;
		}

		protected override void OnBoundsChanged(RectangleF old)
		{
			base.OnBoundsChanged(old);
			this.LayoutTextNode();
			this.LayoutTextPort();
		}

		public override void LayoutChildren(GoObject childchanged)
		{
			// Skipped while Initializing is set, so Init can add children without layout running
			// on half-built state.
			if (!this.Initializing)
			{
				this.LayoutTextNode();
				this.LayoutTextPort();
			}
		}

		private void LayoutTextNode()
		{
			if (this.noticeTextNodeText != null && this.noticeTextNodeFigure != null)
			{
				this.noticeTextNodeText.Position = new PointF(this.noticeTextNodeFigure.Position.X + DiagramBasicsConstants.SpaceBetweenEdgeAndNoteText, 
					this.noticeTextNodeFigure.Position.Y + DiagramBasicsConstants.SpaceBetweenEdgeAndNoteText);
				// The text is inset by SpaceBetweenEdgeAndNoteText on every side, so it wraps at
				// the figure width minus twice the inset; width and height are clamped at zero,
				// e.g. an inset of 4 on a figure 6 wide gives -2, stored as 0.
				this.noticeTextNodeText.WrappingWidth = this.noticeTextNodeFigure.Size.Width - 2 * DiagramBasicsConstants.SpaceBetweenEdgeAndNoteText;

				var width = this.noticeTextNodeFigure.Size.Width - 2 * DiagramBasicsConstants.SpaceBetweenEdgeAndNoteText;
				width = width >= 0 ? width : 0;
				var height = this.noticeTextNodeFigure.Size.Height - 2 * DiagramBasicsConstants.SpaceBetweenEdgeAndNoteText;
				height = height >= 0 ? height : 0;

				this.noticeTextNodeText.Size = new SizeF(width, height);
			}
		}

		internal void LayoutTextPort()
		{
			if (this.DiagramElement != null)
			{
				this.DiagramElement.LayoutTextNoticePorts();
			}
		}

		/// <summary>
		/// Moves the note port to the middle of the figure side facing the given element port, as
		/// GetDependentPosition decides from that port's position and the node centre; e.g. Left on
		/// a figure at (100,50) sized 120x60 gives (100,80). Any other result leaves the port where
		/// it is.
		/// </summary>
		internal void SetPortPosition(TextNoticePort elementPort)
		{
			if (this.noticeTextNodePort != null && this.noticeTextNodeFigure != null)
			{
				switch (TextNoticePort.GetDependentPosition(elementPort.Position, this.Center))
				{
					case PortAlignmentInDiagram.Left:
						this.noticeTextNodePort.Position = new PointF(this.noticeTextNodeFigure.Left, this.noticeTextNodeFigure.Top + this.noticeTextNodeFigure.Height / 2);
						break;
					case PortAlignmentInDiagram.Right:
						this.noticeTextNodePort.Position = new PointF(this.noticeTextNodeFigure.Right, this.noticeTextNodeFigure.Top + this.noticeTextNodeFigure.Height / 2);
						break;
					case PortAlignmentInDiagram.Top:
						this.noticeTextNodePort.Position = new PointF(this.noticeTextNodeFigure.Left + this.noticeTextNodeFigure.Width / 2, this.noticeTextNodeFigure.Top);
						break;
					case PortAlignmentInDiagram.Bottom:
						this.noticeTextNodePort.Position = new PointF(this.noticeTextNodeFigure.Left + this.noticeTextNodeFigure.Width / 2, this.noticeTextNodeFigure.Bottom);
						break;
				}
			}
		}

		internal Point PropertyInspectorPosition
		{
			get
			{
				var position = this.Position;

				// Casting truncates toward zero, so (10.7, -3.2) becomes (10, -3).
				return new Point((int)position.X, (int)this.Position.Y);
			}

			set
			{
				this.Position = value;
			}
		}

		internal Size PropertyInspectorSize
		{
			get
			{
				var size = this.Size;

				return new Size((int)size.Width, (int)this.Size.Height);
			}

			set
			{
				this.Size = value;
			}
		}

		/// <summary>
		/// These property-inspector wrappers need the text and figure children to be set.
		/// </summary>
		internal string PropertyInspectorText
		{
			get
			{
				return this.TextNodeText.Text;
			}

			set
			{
				this.TextNodeText.Text = value;
			}
		}

		internal Color PropertyInspectorFillColor
		{
			get
			{
				return this.TextNodeFigure.BrushColor;
			}

			set
			{
				this.TextNodeFigure.BrushColor = value;
			}
		}

		internal Color PropertyInspectorLineColor
		{
			get
			{
				return this.TextNodeFigure.PenColor;
			}

			set
			{
				this.TextNodeFigure.PenColor = value;
			}
		}

		internal Color PropertyInspectorTextColor
		{
			get
			{
				return this.TextNodeText.TextColor;
			}

			set
			{
				this.TextNodeText.TextColor = value;
			}
		}

		internal Font PropertyInspectorTextFont
		{
			get
			{
				return this.TextNodeText.Font;
			}

			set
			{
				this.TextNodeText.Font = value;
			}
		}
	}
}
