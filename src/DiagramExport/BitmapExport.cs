/*
 * Renders the diagram with BitmapOperations, encodes it as a single-frame PNG and writes it to a
 * file. Every outcome is added as a child of one export message, which is submitted once on each
 * path.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Core;
using Northwoods.GoXam;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramExport
{
	internal class BitmapExport
	{
		#region Constructors

		public BitmapExport(Diagram diagram)
		{
			this.Diagram = diagram;
		}

		#endregion

		#region Properties

		public Diagram Diagram { get; }

		#endregion

		#region Methods

		public bool Export(string filename)
		{
			RawMessage message = DiagramManagerMessages.ExportDiagramMessage(filename);

			try
			{
				if (Diagram.Nodes.Any())
				{
					var bitmapSource = BitmapOperations.RenderBitmapFromDiagram(Diagram);

					var encoder = new PngBitmapEncoder();
					// The suffix test is case-sensitive, so "diagram.PNG" becomes
					// "diagram.PNG.png".
					if (!filename.TrimEnd().EndsWith(".png"))
					{
						filename = filename.TrimEnd() + ".png";
					}

					encoder.Frames.Add(BitmapFrame.Create(bitmapSource));

					using (Stream stream = File.Create(filename))
					{
						encoder.Save(stream);
					}
				}
				else
				{
					message.AddChild(DiagramManagerMessages.NoElementsFoundForExportMessage());
					message.Submit();

					// An empty diagram still returns true. Only a caught exception, including a
					// BitmapExportException thrown during rendering, makes the method return
					// false.
					return true;
				}
			}
			catch (Exception ex)
			{
				message.AddChild(DiagramManagerMessages.UnspecifiedErrorMessage(ex.Message));
				message.Submit();

				return false;
			}

			message.AddChild(DiagramManagerMessages.ExportSuccessfullyMessage());
			message.Submit();

			return true;
		}

		#endregion
	}
}
