/*
 * Turns a diagram's nodes and links into an in-memory bitmap. It throws BitmapExportException when
 * the bounds are empty or when drawing fails.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using Northwoods.GoXam;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramExport
{
	internal static class BitmapOperations
	{
		#region Methods

		public static BitmapSource RenderBitmapFromDiagram(Diagram diagram)
		{
			var partCollection = new List<Part>();

			partCollection.AddRange(diagram.Nodes);
			partCollection.AddRange(diagram.Links);

			Rect bounds = diagram.Panel.ComputeBounds(partCollection);

			BitmapSource bitmapSource;

			if (bounds != Rect.Empty)
			{
				try
				{
					const double SCALE = 1.0;

					// One diagram unit becomes one pixel at 96 dpi and scale 1: bounds at (-20,
					// 10) sized 300 by 200 yield a 300 by 200 image that starts at that point.
					bitmapSource =
						diagram.Panel.MakeBitmap(
							size: new Size(bounds.Width, bounds.Height), dpi: 96.0, srcPos: new Point(bounds.X, bounds.Y),
							scale: SCALE);
				}
				catch
				{
					// The original exception is dropped, so callers see only this resource text.
					throw new BitmapExportException(Resource.CannotExportBitmapMessage);
				}
			}
			else
			{
				throw new BitmapExportException(Resource.CouldNotFindAnyElementsInTheCurrentDiagramMessage);
			}

			return bitmapSource;
		}

		#endregion
	}
}
