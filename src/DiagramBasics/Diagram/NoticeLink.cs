/*
 * Draws the dashed black connector between a note and the diagram element it annotates. CreateNew
 * sets up the link, adds it to the given document, and only then applies its fixed look and
 * behavior through InitAfterImport, which is public so those settings can also be reapplied on
 * their own. The user cannot select, move, relink or delete the link, and its visibility and
 * printability always change together.
 */
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using Northwoods.Go;
using Northwoods.Go.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	internal class NoticeLink : GoLink
	{
		private DiagramBaseDocument diagramBaseDocument;

		internal static NoticeLink CreateNew(DiagramBaseDocument diagramBaseDocument, IGoPort fromPort, IGoPort toPort)
		{
			NoticeLink instance = new NoticeLink(diagramBaseDocument, fromPort, toPort);
			instance.Init();
			diagramBaseDocument.Add(instance);
			instance.InitAfterImport();
			return instance;
		}

		private NoticeLink(DiagramBaseDocument diagramBaseDocument, IGoPort fromPort, IGoPort toPort)
		{
			this.diagramBaseDocument = diagramBaseDocument;
			this.FromPort = fromPort;
			this.ToPort = toPort;
		}

		private void Init()
		{
			using (new InitializeHelper(this))
			{
			}
		}

		public void InitAfterImport()
		{
			this.Visible = true;
			this.Deletable = false;
			this.Movable = false;
			this.Orthogonal = false;
			this.Relinkable = false;
			this.Selectable = false;

			// One pixel black dashed pen, so the link reads as an annotation rather than a model
			// connection.
			Pen noticePen = new Pen(Color.Black, 1);
			noticePen.DashStyle = DashStyle.Dash;
			this.Pen = noticePen;
		}

		public override bool Visible
		{
			get
			{
				return base.Visible;
			}

			set
			{
				// Printing follows visibility, so a hidden link is also left out of printed
				// output.
				base.Visible = value;
				base.Printable = value;
			}
		}
	}
}
