/*
 * Writes the diagram to an XPS file through the diagram's print manager, using either a page sized
 * to fit the content or a given paper size. The file stream feeds a package that is registered in
 * PackageStore under a pack URI while XpsDocument writes to it, and the finally block removes it
 * again. The outcome is reported as a child of one export message, and the method returns false
 * only when an exception was caught.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using Northwoods.GoXam;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramExport
{
	internal class XpsExport
	{
		#region Constructors

		public XpsExport(Diagram diagram)
		{
			this.Diagram = diagram;
		}

		#endregion

		#region Properties

		public Diagram Diagram { get; }

		#endregion

		#region Methods

		public bool Export(string filename, double width, double height)
		{
			List<Part> partsToPrint = null;
			XpsDocument xpsDocument;
			const PrintPageOptions options =
				PrintPageOptions.ShowFootersHeaders |
				PrintPageOptions.ShowPageBorder |
				PrintPageOptions.ShowPageNumber;

			FileStream fileStream = null;
			RawMessage message = DiagramManagerMessages.ExportDiagramMessage(filename);

			try
			{
				if (!filename.TrimEnd().EndsWith(".xps"))
				{
					filename = filename.TrimEnd() + ".xps";
				}

				fileStream = new FileStream(filename, FileMode.OpenOrCreate);
				// The pack URI is derived from the escaped file name. PackageStore.AddPackage
				// throws if that URI is already registered, which is why the finally block below
				// removes it after every attempt.
				Uri uri = new Uri(
					"pack://" + Path.GetFileNameWithoutExtension(Uri.EscapeDataString(filename)) + ".xps");

				using (Package package = Package.Open(fileStream, FileMode.Create, FileAccess.ReadWrite))
				{
					try
					{
						PackageStore.AddPackage(uri, package);
						xpsDocument = new XpsDocument(package, CompressionOption.NotCompressed, uri.AbsoluteUri);
						// Only nodes whose data is a DiagramBaseNodeViewModel are measured, plus
						// all links, so other nodes don't affect the printed bounds.
						partsToPrint = Diagram.Nodes.Where(x => x.Data is DiagramBaseNodeViewModel).Cast<Part>().ToList();
						partsToPrint.AddRange(this.Diagram.Links);
						this.Diagram.PrintManager.PageOptions = options;

						// When both sizes are NaN, the page is sized to fit the content with a
						// fixed extra margin: bounds of 800 by 600 give a 950 by 750 page at scale
						// 1.
						if ((double.IsNaN(width)) && (double.IsNaN(height)))
						{
							this.Diagram.PrintManager.Paginate(
								pager =>
									{
										this.Diagram.PrintManager.Scale = 1.0;
										var rect = this.Diagram.Panel.ComputeBounds(partsToPrint);
										pager.PageSize = new Size(rect.Width + 150, rect.Height + 150);
										XpsDocument.CreateXpsDocumentWriter(xpsDocument).Write(pager);
										xpsDocument.GetFixedDocumentSequence();
										xpsDocument.Close();
									});
						}
						else
						{
							this.Diagram.PrintManager.Bounds =
								DefaultLayoutFactory.SetDefaultExtraPageMargin(
									this.Diagram.Panel.ComputeBounds(partsToPrint));

							this.Diagram.PrintManager.Paginate(
								pager =>
									{
										// Width and height are multiplied by 96 because a WPF unit
										// is 1/96 inch, so 8.5 by 11 becomes 816 by 1056.
										pager.PageSize = new Size(96.0 * width, 96.0 * height);
										XpsDocument.CreateXpsDocumentWriter(xpsDocument).Write(pager);
										xpsDocument.GetFixedDocumentSequence();
										xpsDocument.Close();
									});
						}
					}
					finally
					{
						PackageStore.RemovePackage(uri);
					}
				}
			}
			catch (Exception ex)
			{
				if (null != fileStream)
				{
					fileStream.Close();
				}

				message.AddChild(DiagramManagerMessages.UnspecifiedErrorMessage(ex.Message));
				message.Submit();

				return false;
			}

			fileStream.Close();
			message.AddChild(DiagramManagerMessages.ExportSuccessfullyMessage());
			message.Submit();

			return true;
		}

		#endregion
	}
}
