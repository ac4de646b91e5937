/*
 * Represents a component port drawn inside a composition diagram and keeps its display in step
 * with the underlying port prototype. CreateNew builds the port, initialises it and attaches it to
 * its component node. CreateDiagramElementChangedEventHandler hooks the port entity's delete and
 * property events, plus the IsService events of whichever interface the port provides or requires.
 * When an interface reference changes, the property handler moves that IsService subscription to
 * the new interface, which is tracked in boundInterface; when the name changes, it relabels the
 * port. The remaining methods build tooltips and offer paired Check/Add operations that add
 * elements to the port's interface according to the interface's kind.
 */
using System;
using System.Drawing;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Diagram;
using Northwoods.Go;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using System.Windows;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramTools;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using System.ComponentModel;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ModeDeclaration;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements
{
	/// <summary>
	/// Port in assembly diagram, implemented with view logic that is needed for composition diagrams.
	/// </summary>
	class AssemblyPortInCompositionDiagram : AssemblyPortInDiagramBasics
	{
		#region Factory Pattern

		/// <summary>
		/// Static create method for diagram elements
		/// </summary>
		/// <param name="entity">entity port</param>
		/// <param name="diagramBaseDocument">document belonging to diagram</param>
		/// <param name="position">position in view</param>
		/// <param name="component">component node it is contained in</param>
		/// <returns></returns>
		internal static AssemblyPortInCompositionDiagram CreateNew(IPortPrototype entity, DiagramBaseDocument diagramBaseDocument, PointF position, DiagramBaseNode component)
		{
			// Init runs while the port is still detached; the port then joins the component group
			// before InitAfterImport, so that second step sees the port inside its parent node.
			AssemblyPortInCompositionDiagram port = new AssemblyPortInCompositionDiagram(entity, diagramBaseDocument, position, component);
			port.Init();
			((GoGroup)component).Add(port);
			port.InitAfterImport();

			return port;
		}

		/// <summary>
		/// private constructor to use the factory pattern for the creation of diagram elements
		/// </summary>
		/// <param name="port"></param>
		/// <param name="diagramBaseDocument"></param>
		/// <param name="position"></param>
		/// <param name="component"></param>
		private AssemblyPortInCompositionDiagram(IPortPrototype port, DiagramBaseDocument diagramBaseDocument, PointF position, DiagramBaseNode component)
			: base(port, diagramBaseDocument, position, component)
		{ }

		/// <summary>
		/// private constructor to use the factory pattern for the creation of diagram elements
		/// </summary>
		private AssemblyPortInCompositionDiagram()
		{ }

		#endregion

		#region View Handling

		/// <summary>
		/// A context click on the port opens the same menu as the surrounding diagram view, and the
		/// handler then reports false.
		/// </summary>
		public override bool OnContextClick(GoInputEventArgs evt, GoView view)
		{
			DiagramBaseDocument.DiagramView.OpenContextMenu(evt, view);
			return false;
		}

		internal void Move(CompositionDiagramView view)
		{
			// Replacing the view's current tool puts the view into port-moving mode for this port;
			// whatever tool was active is replaced.
			view.Tool = new DiagramPortMovingTool(view, this);
		}

		internal static string GetToolTip(DiagramBasePort diagramBasePort)
		{
			// Builds "PortName / InterfaceName"; for a provided port named PortA whose resolvable
			// interface is IfB, the result is "PortA / IfB". A null port gives an empty string,
			// since neither type test below matches null.
			string text = string.Empty;

			IPortPrototype port = diagramBasePort.PortInDiagram;
			if (port != null)
				text += port.ShortName.Value;

			if (port is IPPortPrototype)
			{
				IORPropertyDescriptor<IProvidedInterfaceTref> providedRef = ((IPPortPrototype)port).ProvidedInterfaceTref;
				// The interface name is appended only when the reference has a value and CheckGet
				// succeeds; otherwise the tooltip is just the port name.
				if (providedRef.Value != null && providedRef.CheckGet())
					text += " / " + providedRef.Value.ShortName.Value;
			}
			else if (port is IRPortPrototype)
			{
				IORPropertyDescriptor<IRequiredInterfaceTref> requiredRef = ((IRPortPrototype)port).RequiredInterfaceTref;
				if (requiredRef.Value != null && requiredRef.CheckGet())
					text += " / " + requiredRef.Value.ShortName.Value;
			}
			return text;
		}

		public override string GetToolTip(GoView view)
		{
			// The instance override forwards to the static overload, so both produce the same
			// text.
			return GetToolTip((DiagramBasePort)this);
		}

		public override Object GetEntity(Object element)
		{
			// Only port prototypes are accepted as this element's entity; any other object,
			// including null, yields null.
			if (element is IPortPrototype)
				return element;
			return null;
		}
		#endregion

		#region entity events and handling

		public override void CreateDiagramElementChangedEventHandler()
		{
			if (Entity != null)
			{
				// The port's own events and the IsService events of its current interface are
				// attached together; nothing is attached when there is no entity.
				DiagramBaseDocument.CreateNotifyDeletedAndPropertyChangedEvents(Entity, NotifyDeletedEventHandler, PropertyChangedEventHandler);
				BindInterfaceEvents();
			}
		}

		public override void DeleteDiagramElementChangedEventHandler()
		{
			if (Entity != null)
			{
				// Mirrors the creation method, detaching the port events and the interface's
				// IsService events.
				DiagramBaseDocument.DeleteNotifyDeletedAndPropertyChangedEvents(Entity, NotifyDeletedEventHandler, PropertyChangedEventHandler);
				UnbindInterfaceEvents();
			}
		}

		/// <summary>
		/// Interface whose IsService events are currently attached; it is kept so they can still be
		/// detached after the port's reference points to another interface or to none.
		/// </summary>
		private IPortInterface boundInterface;

		private void ReleaseBoundInterface()
		{
			if (boundInterface != null)
			{
				// Both handlers are removed because binding adds both.
				boundInterface.IsService.PropertyChanged -= PropertyChangedEventHandler;
				boundInterface.IsService.PropertyChanged -= NotifyDeletedEventHandler;
				boundInterface = null;
			}
		}

		private void BindInterfaceEvents()
		{
			// The previously bound interface is released first, so switching references never
			// leaves the old interface's IsService events attached.
			ReleaseBoundInterface();
			if (Entity is IPPortPrototype)
			{
				IPPortPrototype provPort = (IPPortPrototype)Entity;
				if (provPort.ProvidedInterfaceTref.Value != null)
				{
					// Removing before adding keeps a single subscription of each handler even if
					// binding runs repeatedly for the same interface.
					provPort.ProvidedInterfaceTref.Value.IsService.PropertyChanged -= PropertyChangedEventHandler;
					provPort.ProvidedInterfaceTref.Value.IsService.PropertyChanged -= NotifyDeletedEventHandler;
					provPort.ProvidedInterfaceTref.Value.IsService.PropertyChanged += PropertyChangedEventHandler;
					provPort.ProvidedInterfaceTref.Value.IsService.PropertyChanged += NotifyDeletedEventHandler;
					boundInterface = provPort.ProvidedInterfaceTref.Value;
				}
			}
			else if (Entity is IRPortPrototype)
			{
				IRPortPrototype reqPort = (IRPortPrototype)Entity;
				// The same pattern applies to a required port; a port that is neither kind leaves
				// boundInterface null.
				if (reqPort.RequiredInterfaceTref.Value != null)
				{
					reqPort.RequiredInterfaceTref.Value.IsService.PropertyChanged -= PropertyChangedEventHandler;
					reqPort.RequiredInterfaceTref.Value.IsService.PropertyChanged -= NotifyDeletedEventHandler;
					reqPort.RequiredInterfaceTref.Value.IsService.PropertyChanged += PropertyChangedEventHandler;
					reqPort.RequiredInterfaceTref.Value.IsService.PropertyChanged += NotifyDeletedEventHandler;
					boundInterface = reqPort.RequiredInterfaceTref.Value;
				}
			}
		}

		private void UnbindInterfaceEvents()
		{
			// Besides the remembered interface, the interface the port references now is also
			// detached, in case the two differ.
			ReleaseBoundInterface();
			if (Entity is IPPortPrototype)
			{
				IPPortPrototype provPort = (IPPortPrototype)Entity;
				if (provPort.ProvidedInterfaceTref.Value != null)
				{
					provPort.ProvidedInterfaceTref.Value.IsService.PropertyChanged -= PropertyChangedEventHandler;
					provPort.ProvidedInterfaceTref.Value.IsService.PropertyChanged -= NotifyDeletedEventHandler;
				}
			}
			else if (Entity is IRPortPrototype)
			{
				IRPortPrototype reqPort = (IRPortPrototype)Entity;
				if (reqPort.RequiredInterfaceTref.Value != null)
				{
					reqPort.RequiredInterfaceTref.Value.IsService.PropertyChanged -= PropertyChangedEventHandler;
					reqPort.RequiredInterfaceTref.Value.IsService.PropertyChanged -= NotifyDeletedEventHandler;
				}
			}
		}

		/// <summary>
		/// Handle Deleted event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void NotifyDeletedEventHandler(object sender, EventArgs e)
		{
			// remove port from diagram
			if (sender is IPortPrototype)
				RemoveFromDiagram();

			// Only a port prototype sender removes the element; any other sender, such as an
			// interface's IsService event, only detaches the interface subscriptions and refreshes
			// the diagram.
			UnbindInterfaceEvents();
			// update diagram port/connector visibility
			DiagramBaseDocument.UpdateDiagram();
		}

		protected override void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
		{
			// Everything done while handling the notification runs inside one user transaction,
			// which is disposed when the handler returns.
			using (UserTransaction transaction = UserTransactionManager.CreateTransaction())
			{
				if (this.Entity != null)
				{
					IIdentifiable element = this.Entity;

					switch (e.PropertyName)
					{
						// Owner changes are ignored and not passed to the base handler.
						case "Owner":
							break;
						case "ProvidedInterfaceTref":
						case "RequiredInterfaceTref":
							{
								 // On a reference change the unresolved flag is recomputed, and
								 // the IsService subscription follows the new interface, or is
								 // dropped when the port now has none, before the base handler
								 // runs.
								 hasUnresolvedInterface = !InterfaceTrefResolveable();
								 if (GetInterface() != null)
								 {
									 BindInterfaceEvents();
								 }
								 else
								 {
									 UnbindInterfaceEvents();
								 }
								 base.PropertyChangedEventHandler(sender, e);
								break;
							}
						case "ShortName":
							// Name changes relabel the port directly and skip the base handler.
							this.Label.Text = element.ShortName.Value;
							break;
						default:
							// All other properties are left to the base class.
							base.PropertyChangedEventHandler(sender, e);
							break;
					}
				}
			}
		}

		#endregion

		#region port in a CustomSWC

		internal void AddNewParameter()
		{
			// Each Add method repeats the test of its Check counterpart, so calling it does
			// nothing when adding is not allowed, the interface is missing, or the interface is of
			// another kind.
			IPortInterface pinterface = GetInterface();
			if (pinterface != null && pinterface is IParameterInterface && ((IParameterInterface)pinterface).CheckAddNewParameter())
			{
				((IParameterInterface)pinterface).AddNewParameter();
			}
		}

		internal void AddNewNvData()
		{
			IPortInterface pinterface = GetInterface();
			if (pinterface != null && pinterface is INvDataInterface && ((INvDataInterface)pinterface).NvDatas.CheckAddNew())
			{
				((INvDataInterface)pinterface).NvDatas.AddNew();
			}
		}
		
		/// <summary>
		/// Returns true only for a parameter interface that currently permits a new parameter; a
		/// missing interface gives false.
		/// </summary>
		internal bool CheckAddNewParameter()
		{
			IPortInterface pinterface = GetInterface();
			if (pinterface != null && pinterface is IParameterInterface && ((IParameterInterface)pinterface).CheckAddNewParameter())
				return true;
			return false;
		}

		internal bool CheckAddNewNvData()
		{
			IPortInterface pinterface = GetInterface();
			if (pinterface != null && pinterface is INvDataInterface && ((INvDataInterface)pinterface).NvDatas.CheckAddNew())
				return true;
			return false;
		}
		
		internal void AddNewModeDeclarationGroup()
		{
			// Adds a new mode group prototype to the interface and a new mode declaration group to
			// the package owning the interface, then sets the prototype's type to that group if
			// SetNew returned one.
			IModeSwitchInterface port = GetInterface() as IModeSwitchInterface;
			if (port != null && port.ModeGroup.CheckSetNew())
			{
				IModeDeclarationGroupPrototype prototype = port.ModeGroup.SetNew();
				IModeDeclarationGroup mode = ((IARPackage)port.Owner).Elements.AddNewModeDeclarationGroup();
				if (prototype != null)
					prototype.TypeTref.Set(mode);
			}
		}

		/// <summary>
		/// True only for a mode switch interface whose ModeGroup allows SetNew.
		/// </summary>
		internal bool CheckAddNewModeDeclarationGroup()
		{
			IPortInterface pinterface = GetInterface();
			if (pinterface != null && pinterface is IModeSwitchInterface && ((IModeSwitchInterface)pinterface).ModeGroup.CheckSetNew())
				return true;
			return false;
		}

		#endregion

		#region port in a ApplicationSwComponentType

		/// <summary>
		/// Adds a data element only to a sender-receiver interface that allows it.
		/// </summary>
		internal void AddNewDataElement()
		{
			IPortInterface pinterface = GetInterface();
			if (pinterface != null && pinterface is ISenderReceiverInterface && ((ISenderReceiverInterface)pinterface).CheckAddNewDataElement())
			{
				((ISenderReceiverInterface)pinterface).AddNewDataElement();
			}
		}

		internal bool CheckAddNewDataElement()
		{
			IPortInterface pinterface = GetInterface();
			if (pinterface != null && pinterface is ISenderReceiverInterface && ((ISenderReceiverInterface)pinterface).CheckAddNewDataElement())
				return true;
			return false;
		}

		/// <summary>
		/// Client-server interfaces get a new operation under the same check as
		/// CheckAddNewOperation.
		/// </summary>
		internal void AddNewOperationElement()
		{
			IPortInterface pinterface = GetInterface();
			if (pinterface != null && pinterface is IClientServerInterface && ((IClientServerInterface)pinterface).CheckAddNewOperation())
			{
				((IClientServerInterface)pinterface).AddNewOperation();
			}
		}

		/// <summary>
		/// Trigger interfaces get a new trigger when their Triggers collection allows one.
		/// </summary>
		internal void AddNewTrigger()
		{
			IPortInterface pinterface = GetInterface();
			if (pinterface != null && pinterface is ITriggerInterface && ((ITriggerInterface)pinterface).Triggers.CheckAddNew())
			{
				((ITriggerInterface)pinterface).Triggers.AddNew();
			}
		}

		/// <summary>
		/// As with the other Check methods, false covers a missing interface, a different interface
		/// kind, or a refusal from the interface.
		/// </summary>
		internal bool CheckAddNewOperation()
		{
			IPortInterface pinterface = GetInterface();
			if (pinterface != null && pinterface is IClientServerInterface && ((IClientServerInterface)pinterface).CheckAddNewOperation())
				return true;
			return false;
		}

		internal bool CheckAddNewTrigger()
		{
			IPortInterface pinterface = GetInterface();
			if (pinterface != null && pinterface is ITriggerInterface && ((ITriggerInterface)pinterface).Triggers.CheckAddNew())
				return true;
			return false;
		}

		#endregion
	}
}
