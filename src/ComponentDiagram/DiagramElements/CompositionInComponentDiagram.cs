/*
 * Shows a composition software component as a fixed, non-deletable node in a component diagram.
 * Creation goes through CreateNew: construct, Init, add to the document, then InitAfterImport,
 * which sets Deletable to false. The node listens to its entity for deletion, property changes and
 * list changes, through a matched create and delete handler pair. A deletion removes the node, a
 * list change redraws the document, and a ShortName change relabels it.
 */
using System.ComponentModel;
using System.Drawing;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using Northwoods.Go;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using System;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using System.Collections.Specialized;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements
{
	internal class CompositionInComponentDiagram : CompositionInDiagramBasics
	{
		/// <summary>
		/// Unlike the other two wrappers, this one takes a composition type directly, so its entity
		/// is always typed as a composition.
		/// </summary>
		internal static CompositionInComponentDiagram CreateNew(ICompositionSwComponentType entity, DiagramBaseDocument diagramBaseDocument, PointF position)
		{
			CompositionInComponentDiagram diagramElement = new CompositionInComponentDiagram(entity, diagramBaseDocument, position);
			diagramElement.Init();
			diagramBaseDocument.Add(diagramElement);
			diagramElement.InitAfterImport();
			return diagramElement;
		}

		private CompositionInComponentDiagram(ICompositionSwComponentType graphicalComposition, DiagramBaseDocument baseDocument, PointF position)
			: base(graphicalComposition, baseDocument, position)
		{ }

		private CompositionInComponentDiagram()
		{ }

		public override void InitAfterImport()
		{
			base.InitAfterImport();
			// Applied after the base initialization has finished.
			this.Deletable = false;
		}

		public override string GetName()
		{
			return ComponentElement.ShortName.Value;
		}

		public override bool OnContextClick(GoInputEventArgs evt, GoView view)
		{
			// Opens the view-level context menu rather than one specific to the node.
			DiagramBaseDocument.DiagramView.OpenContextMenu(evt, view);
			return false;
		}

		public override object GetEntity(object element)
		{
			// Checks the argument, not this node: a composition is returned unchanged, and
			// anything else yields null.
			if (element is ICompositionSwComponentType)
			{
				return element;
			}
			return null;
		}

		public override void CreateDiagramElementChangedEventHandler()
		{
			if (Entity != null)
			{
				IBaseElement baseElement = Entity;
				// The same delegates are passed when deleting, so both calls must stay in step.
				DiagramBaseDocument.CreateNotifyDeletedAndPropertyChangedEvents(baseElement, NotifyDeletedEventHandler, PropertyChangedEventHandler);
				ListChangedEventHelper.CreateSoftwareComponentListChangedEventHandler(baseElement, AssemblyPorts_ListChanged);
			}
		}

		public override void DeleteDiagramElementChangedEventHandler()
		{
			if (Entity != null)
			{
				IBaseElement baseElement = Entity;
				DiagramBaseDocument.DeleteNotifyDeletedAndPropertyChangedEvents(baseElement, NotifyDeletedEventHandler, PropertyChangedEventHandler);
				ListChangedEventHelper.DeleteSoftwareComponentListChangedEventHandler(baseElement, AssemblyPorts_ListChanged);
			}
		}

		protected void AssemblyPorts_ListChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Refreshes the whole document on any change to the component's list.
			DiagramBaseDocument.UpdateDiagram();
		}

		private void NotifyDeletedEventHandler(object sender, EventArgs e)
		{
			// On entity deletion the node removes its subscriptions and itself from the diagram.
			RemoveFromDiagram();
		}

		protected override void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
		{
			// Work is done under a NoCommand transaction and only while an Entity exists; Owner
			// changes are ignored.
			using (UserTransactionManager.CreateTransaction(UserTransactionType.NoCommand))
			{
				if (Entity != null)
				{
					IIdentifiable idElement = Entity;
					switch (e.PropertyName)
					{
						case "Owner":
							break;
						case "ShortName":
							Label.Text = idElement.ShortName.Value;
							break;
						default:
							base.PropertyChangedEventHandler(sender, e);
							break;
					}
				}
			}
		}
	}
}
