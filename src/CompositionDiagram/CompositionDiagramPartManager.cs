/*
 * Copies each connector link's routed points into its SwConnectorViewModel so the path lives in
 * the data, with route-point updates turned on when the manager is built.
 */
using System.Collections.Generic;
using Northwoods.GoXam;
using System.Windows;
using System.Windows.Media.Animation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using Northwoods.GoXam.Layout;
using DevExpress.Xpf.RichEdit;
using System.IO.Packaging;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.Exceptions;
using torneTec.SystemDesk.Components.BarKeeper;
using System.Windows.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Core;
using System.Windows.Media.TextFormatting;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
	internal class CompositionDiagramPartManager : Northwoods.GoXam.PartManager
	{
		/// <summary>
		/// The override below checks this same flag, so clearing it later stops the copying.
		/// </summary>
		public CompositionDiagramPartManager() => base.UpdatesRouteDataPoints = true;

		protected override void UpdateRouteDataPoints(Link link)
		{
			if (this.UpdatesRouteDataPoints)
			{
				// Links whose data is any other type are skipped and left unchanged.
				SwConnectorViewModel swConnectorViewModel = link.Data as SwConnectorViewModel;
				if (swConnectorViewModel != null)
				{
					// A new list holds its own copy of the points, so later edits to the route's
					// collection do not reach the view model.
					swConnectorViewModel.Points = new List<Point>(link.Route.Points);
				}
			}
		}
	}
}
