using System.Collections.Generic;
using torneTec.SystemDesk.Components.DiagramManager.DrawingBoardModels;
using Northwoods.GoXam;
using System.Windows;
using System.Windows.Media.Animation;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Components.DiagramManager.Analysis;
using torneTec.SystemDesk.Components.DiagramManager.Helpers;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalElements;
using Northwoods.GoXam.Layout;
using torneTec.SystemDesk.Components.DiagramManager.WorkbookSupport;
using DevExpress.Xpf.RichEdit;
using torneTec.SystemDesk.ComponentFoundation.Diagrams.Graphics;
using torneTec.SystemDesk.DomainModel.Architecture.AutosarClasses;
using torneTec.SystemDesk.Entities.EntityFoundation.FactoryEngine;
using DevExpress.Xpf.Editors.Helpers;
using System.IO.Packaging;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Ports;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Ports.PortInterfaces;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IdentifierRelated;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CSTransformation;
using torneTec.SystemDesk.Components.DiagramManager.DragManagers;
using torneTec.SystemDesk.Entities.EntityFoundation.Registration;
using torneTec.SystemDesk.Entities.EntityFoundation.Utilities;
using torneTec.SystemDesk.Entities.EntityFoundation.Permission;
using torneTec.SystemDesk.Components.DialogManager;
using torneTec.SystemDesk.LMCouple;
using torneTec.SystemDesk.ComponentFoundation.Diagrams.Diagram.Common;
using torneTec.SystemDesk.Components.PreferenceManager.Services;
using torneTec.SystemDesk.ComponentFoundation.Preference.SystemPreferences;
using torneTec.SystemDesk.Components.DiagramManager.DiagramTypeHandling;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.DiagramDropHandling;
using torneTec.SystemDesk.Components.ARView;
using torneTec.SystemDesk.Components.BarKeeper.BarContent;
using torneTec.SystemDesk.Components.DiagramManager.PreviewAdorner;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.UndoRedo;
using torneTec.SystemDesk.Components.SystemConfigurator.Services;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentInternalBehavior;
using torneTec.SystemDesk.Components.DiagramManager.CatalogSupport;
using torneTec.SystemDesk.Components.BarKeeper.ToolItems;
using System.Windows.Controls;
using torneTec.SystemDesk.Components.DiagramManager.TargetSupport.Objects;
using BrushExtensions = torneTec.SystemDesk.Components.BarKeeper.ToolItems.BrushExtensions;
using torneTec.SystemDesk.Components.DiagramManager.GenericClasses;
using torneTec.SystemDesk.Entities.EntityFoundation.Foundation.CloneProtocols;
using torneTec.SystemDesk.Components.DiagramManager.PartManager;
using torneTec.SystemDesk.Components.ValidationManager.Analysis;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.Behavior;
using torneTec.SystemDesk.Components.BarKeeper.MenuDescriptors;
using torneTec.SystemDesk.Components.BarKeeper.ContentAttributes;
using torneTec.SystemDesk.Components.DiagramManager.GeometryToolTipManager;
using torneTec.SystemDesk.ComponentFoundation.Diagrams.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.ExceptionSupport;
using torneTec.SystemDesk.Components.DiagramManager.Exceptions.Compoistion;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate;
using torneTec.SystemDesk.Components.DiagramManager.PropertyDialog;
using torneTec.SystemDesk.GuiFoundation.ViewControls.PropertyDialog.PropertyProviders;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SoftwareInternals;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Core;
using torneTec.SystemDesk.Components.DiagramManager.Interaction;
using System.Windows.Media.TextFormatting;
using torneTec.SystemDesk.Entities.EntityFoundation.Core.Header;
using torneTec.SystemDesk.ComponentFoundation.Diagrams.Diagram.GraphicalLookups;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
	internal class CompositionDiagramPartManager : Northwoods.GoXam.PartManager
	{
		public CompositionDiagramPartManager() => base.UpdatesRouteDataPoints = true;

		protected override void UpdateRouteDataPoints(Link link)
		{
			if (this.UpdatesRouteDataPoints)
			{
				SwConnectorViewModel swConnectorViewModel = link.Data as SwConnectorViewModel;
				if (swConnectorViewModel != null)
				{
					swConnectorViewModel.Points = new List<Point>(link.Route.Points);
				}
			}
		}
	}
}
