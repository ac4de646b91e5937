/*
 * Copies a rendered picture of the whole diagram to the clipboard. If the diagram has no nodes, or
 * if rendering throws, it submits a message instead.
 */
using System;
using System.Linq;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Core;
using Northwoods.GoXam;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramExport
{
	internal class BitmapClipboardPaste
	{
		#region Constructors

		public BitmapClipboardPaste(Diagram diagram)
		{
			this.Diagram = diagram;
		}

		#endregion

		#region Properties

		public Diagram Diagram { get; }

		#endregion

		#region Methods

		public void ExecuteCopyStep()
		{
			try
			{
				// Only nodes are checked here, so a diagram that holds links but no nodes is
				// reported as empty rather than rendered.
				if (Diagram.Nodes.Any())
				{
					ClipboardManager.SetImage(BitmapOperations.RenderBitmapFromDiagram(this.Diagram));
				}
				else
				{
					DiagramManagerMessages.NoElementsFoundForExportMessage().Submit();
				}
			}
			catch (Exception ex)
			{
				DiagramManagerMessages.UnspecifiedErrorMessage(ex.Message).Submit();
			}
		}

		#endregion
	}
}
