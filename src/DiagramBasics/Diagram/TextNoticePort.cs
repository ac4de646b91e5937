using System.Collections.Generic;
using System.Drawing;
using Northwoods.Go;
using Northwoods.Go.Xml;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Enums;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	/// <summary>
	/// The small port at which the dashed link of a notice ends: one sits on the notice text node, one on the diagram
	/// element the notice belongs to. Each knows its counterpart and the notice text node.
	/// </summary>
	public class TextNoticePort : GoPort
	{
		private TextNoticePort diagramElementPort;
		private TextNoticePort noticeTextNodePort;
		private NoticeTextNode noticeTextNode;

		internal static TextNoticePort CreateNew(DiagramBaseDocument diagramBaseDocument)
		{
			TextNoticePort instance = new TextNoticePort();
			instance.Init();
			diagramBaseDocument.Add(instance);
			return instance;
		}

		private TextNoticePort()
		{
		}

		private void Init()
		{
			using (new InitializeHelper(this))
			{
				this.Size = new SizeF(1, 1);
				this.Style = GoPortStyle.None;
			}
		}

		internal void InitAfterImport()
		{
			this.Selectable = false;
			this.Deletable = false;
			this.Movable = false;
			this.Resizable = false;
			this.IsValidFrom = false;
			this.IsValidTo = false;
		}

		/// <summary>
		/// Where a point lies seen from a centre: left, right, above or below, whichever distance is the larger.
		/// </summary>
		internal static PortAlignmentInDiagram GetDependentPosition(PointF position, PointF center)
		{
			float dx = position.X - center.X;
			float dy = position.Y - center.Y;
			if (System.Math.Abs(dx) >= System.Math.Abs(dy))
			{
				return dx < 0 ? PortAlignmentInDiagram.Left : PortAlignmentInDiagram.Right;
			}

			return dy < 0 ? PortAlignmentInDiagram.Top : PortAlignmentInDiagram.Bottom;
		}

		internal static void InitBindingTransformer(GoXmlReaderWriterBase rw)
		{
			List<string> propToPersist = new List<string>
			                             {
				                             "DiagramElementPort",
				                             "NoticeTextNodePort",
				                             "NoticeTextNode",
				                             "Visible",
			                             };

			DiagramXmlBindingTransformerBasics.CreateNew(new TextNoticePort(), propToPersist, rw);
		}

		internal TextNoticePort DiagramElementPort
		{
			get { return this.diagramElementPort; }
			set { this.diagramElementPort = value; }
		}

		internal TextNoticePort NoticeTextNodePort
		{
			get { return this.noticeTextNodePort; }
			set { this.noticeTextNodePort = value; }
		}

		internal NoticeTextNode NoticeTextNode
		{
			get { return this.noticeTextNode; }
			set { this.noticeTextNode = value; }
		}

		/// <summary>
		/// Shows or hides the port together with its notice text node.
		/// </summary>
		internal void SetVisible(bool value)
		{
			this.Visible = value;
			this.Printable = value;
			if (this.noticeTextNode != null && this == this.diagramElementPort)
			{
				this.noticeTextNode.Visible = value;
			}
		}

		/// <summary>
		/// Removes the port from the diagram; the port of the diagram element takes its notice text node with it.
		/// </summary>
		internal void RemoveFromDiagram()
		{
			if (this.noticeTextNode != null && this == this.diagramElementPort && this.noticeTextNode.Document != null)
			{
				NoticeTextNode node = this.noticeTextNode;
				this.noticeTextNode = null;
				node.RemoveFromDiagram();
			}

			this.ClearLinks();
			this.Remove();
		}
	}
}
