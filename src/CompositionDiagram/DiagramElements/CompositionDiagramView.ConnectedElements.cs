using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Northwoods.Go;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements
{
	/// <summary>
	/// Represents the user view. A user view is the element on which a user interacts with the composition diagram.
	/// </summary>
	internal partial class CompositionDiagramView : DiagramView
	{
		#region Properties

		/// <summary>
		/// Checks whether it is possible to add a new interface to a port.
		/// </summary>
		/// <param name="interfaceType">Type of the interface.</param>
		/// <param name="docPoint">Point in document coordinates where the click took place.</param>
		/// <returns>true if it is possible to add a new interface to the port
		/// otherwise false</returns>
		internal bool CheckAddNewInterface(IPortInterface interfaceType, PointF docPoint)
		{
			// Only a port under the click qualifies; a node or empty space makes the cast null and
			// the method returns false.
			DiagramBasePort port = PickObject(true, true, docPoint, true) as DiagramBasePort;
			if (port == null)
			{
				return false; // no port was clicked
			}
			IPortPrototype portPrototype = port.PortInDiagram;
			// A port without a prototype or a null interface type is rejected. The first matching
			// interface kind decides, and kinds not listed below fall through to false.
			if (portPrototype != null && interfaceType != null)
			{
				if (interfaceType is IClientServerInterface)
				{
					return portPrototype.CheckSetNewClientServerInterface(interfaceType);
				}
				if (interfaceType is ISenderReceiverInterface)
				{
					return portPrototype.CheckSetNewSenderReceiverInterface(interfaceType);
				}
				if (interfaceType is IModeSwitchInterface)
				{
					return portPrototype.CheckSetNewModeSenderReceiverInterface(interfaceType);
				}
				if (interfaceType is IParameterInterface)
				{
					return portPrototype.CheckSetNewParameterInterface(interfaceType);
				}
				if (interfaceType is ITriggerInterface)
				{
					return portPrototype.CheckSetNewTriggerInterface(interfaceType);
				}
				if (interfaceType is INvDataInterface)
				{
					return portPrototype.CheckSetNewNvDataInterface(interfaceType);
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the selected graphical port in the diagram.
		/// </summary>
		internal IPortPrototype GetSelectedGraphicalPort()
		{
			// Returns the first port in selection order and ignores any further selected ports;
			// null when nothing is selected or no port is among the selection.
			if (Selection != null && !Selection.IsEmpty)
			{
				foreach (GoObject o in Selection)
				{
					if (o is DiagramBasePort)
						return (((DiagramBasePort)o).PortInDiagram);
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the selected graphical port in the diagram.
		/// </summary>
		internal DiagramBasePort GetSelectedDiagramBasePort()
		{
			// Same rule as GetSelectedGraphicalPort, but returns the diagram port itself instead
			// of its prototype.
			if (Selection != null && !Selection.IsEmpty)
			{
				foreach (GoObject o in Selection)
				{
					if (o is DiagramBasePort)
						return (o as DiagramBasePort);
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the selected graphical component in the diagram.
		/// </summary>
		internal DiagramBaseNode GetSelectedSoftwareComponent()
		{
			// Returns the first selected node in selection order; null when the selection holds no
			// node.
			if (Selection != null && !Selection.IsEmpty)
			{
				foreach (GoObject o in Selection)
				{
					if (o is DiagramBaseNode)
						return ((DiagramBaseNode)o);
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the composition shown in the diagram.
		/// </summary>
		internal ICompositionSwComponentType CompositionSwComponentType
		{
			get
			{
				return (CompositionDiagram.Composition);
			}
		}

		#endregion

		#region Functions

		/// <summary>
		/// Shows the port connections of a port.
		/// </summary>
		/// <param name="baseView">Reference to current diagram view</param>
		private void ShowPortConnections(DiagramBaseView baseView)
		{
			using (VisibleDialog dialog = new VisibleDialog(baseView)) // wrapping the dialog with using. This avoids that the dialog will be shown after finish of this method.
			{
				// build the dialog string of the title
				dialog.Text = CompositionDiagramResources.ShowPortConnectionsDialog;

				// Extract diagram connections
				List<ConnectionInDiagramBasics> connections = doc.GetDiagramConnections().ToList();
				dialog.SetPortConnections(connections);

				// show the dialog
				dialog.ShowDialog();
			}
		}

		/// <summary>
		/// Checks whether the selection allows adding connected elements
		/// </summary>
		internal bool CheckAddConnectedElements()
		{
			// Any non-empty selection passes, even one with no nodes or ports; the caller filters
			// the objects afterwards.
			if (Selection != null && !Selection.IsEmpty)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds connected components to diagram
		/// </summary>
		internal bool AddConnectedElements(GoObject goObject)
		{
			// A null object adds nothing and returns false without touching the document.
			if (goObject != null)
			{
				List<GoObject> goObjects = new List<GoObject>() { goObject };
				return AddConnectedElements(goObjects);
			}
			return false;
		}

		/// <summary>
		/// Handles the event of the add connected elements via GUI command,
		/// </summary>
		/// <param name="sender">Primary of selected diagram command</param>
		/// <param name="e">EventArgs</param>
		internal void AddConnectedElementsGuiCommand_PrimaryEventHandler(object sender, System.EventArgs e)
		{
			//Creates and starts a UserTransaction
			using (UserTransaction transaction = UserTransactionManager.CreateTransaction(UserTransactionType.Local))
			{
				// The previous cursor is saved so the finally block can restore it even when
				// adding fails.
				Cursor currentCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				Cursor.Show();
				try
				{
					// Checks whether add connected elements is possible.
					if (CheckAddConnectedElements())
					{
						// Success is judged by the element count only, e.g. 12 before and 12 after
						// means nothing new was added, so the info message is shown.
						int before = doc.GetDiagramElements<IDiagramElement>(doc, true).Count();
						// Extract all elements from selection.
						List<GoObject> goObjects = new List<GoObject>();
						foreach (GoObject go in Selection)
						{
							// Connections and other selected objects are dropped; only nodes and
							// ports can lead to connected elements.
							if (go is DiagramBaseNode || go is DiagramBasePort)
							{
								goObjects.Add(go);
							}
						}
						AddConnectedElements(goObjects);
						int after = doc.GetDiagramElements<IDiagramElement>(doc, true).Count();
						if (before == after)
						{
							new ConnectedElementsAlreadyDisplayedInfoMessage().Submit().Display();
						}
					}
				}
				catch
				{
				}
				finally
				{
					Cursor.Current = currentCursor;
					Cursor.Show();
				}
			}
		}

		/// <summary>
		/// Adds the connected components of the given objects and checks whether any were found
		/// </summary>
		internal bool AddConnectedElements(List<GoObject> goObjects)
		{
			// The key pairs the owner (component prototype or composition) with the port
			// prototype, so the same port on two component instances gives two entries.
			Dictionary<KeyValuePair<IIdentifiable,IPortPrototype>,DiagramBasePort> ports = new Dictionary<KeyValuePair<IIdentifiable,IPortPrototype>, DiagramBasePort>();
			foreach (GoObject go in goObjects)
			{
				DiagramBaseNode selectedNode = go as DiagramBaseNode;
				AssemblyPortInCompositionDiagram parentPort = go as AssemblyPortInCompositionDiagram;
				DelegationPortInCompositionDiagram childPort = go as DelegationPortInCompositionDiagram;
				if (selectedNode != null)
				{
					List<DiagramBaseNode> selectedNodes = new List<DiagramBaseNode>();
					selectedNodes.Add(selectedNode);
					Dictionary<IIdentifiable, DiagramBaseNode> entityToDiagramElement = doc.GetEntityToDiagramElementDictionary<IIdentifiable, DiagramBaseNode>(selectedNodes);
					// The dictionary is passed into each call and replaced by its result, so each
					// call receives the mappings gathered for the earlier objects.
					ports = doc.GetPortMappings(ports, entityToDiagramElement, null);
				}
				else if (parentPort != null)
				{
					List<DiagramBaseNode> selectedNodes = new List<DiagramBaseNode>();
					// An assembly port is passed together with its parent component so its mapping
					// is keyed under that component.
					selectedNodes.Add(parentPort.ParentComponent);
					List<DiagramBasePort> selectedPorts = new List<DiagramBasePort>();
					selectedPorts.Add(parentPort);
					Dictionary<IIdentifiable, DiagramBaseNode> entityToDiagramElement = doc.GetEntityToDiagramElementDictionary<IIdentifiable, DiagramBaseNode>(selectedNodes);
					ports = doc.GetPortMappings(ports, entityToDiagramElement, selectedPorts);
				}
				else if (childPort != null)
				{
					// A delegation port has no parent node here; the node list stays empty and
					// only the port is passed.
					List<DiagramBaseNode> selectedNodes = new List<DiagramBaseNode>();
					List<DiagramBasePort> selectedPorts = new List<DiagramBasePort>();
					selectedPorts.Add(childPort);
					Dictionary<IIdentifiable, DiagramBaseNode> entityToDiagramElement = doc.GetEntityToDiagramElementDictionary<IIdentifiable, DiagramBaseNode>(selectedNodes);
					ports = doc.GetPortMappings(ports, entityToDiagramElement, selectedPorts);
				}
			}
			AddConnectedElements(ports);
			// True when at least one port mapping was collected, whether or not any element was
			// actually added.
			return (ports.Count != 0);
		}

		/// <summary>
		/// Adds connected components to doc
		/// <remarks>Currently only composition diagrams contain connected elements</remarks>
		/// </summary>
		internal void AddConnectedElements(Dictionary<KeyValuePair<IIdentifiable, IPortPrototype>, DiagramBasePort> ports)
		{
			// Connected elements exist only for composition diagrams; without a composition the
			// collected ports are ignored.
			if (CompositionSwComponentType != null)
			{
				AddConnectedElementsCompositionTypeDiagram(ports);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Creates the new elements in connected elements diagrams, if needed
		/// </summary>
		private void AddConnectedElementsCreateElements(List<ISwComponentPrototype> newComponents, List<IPortPrototype> newPorts)
		{
			// New components start at the last input point and each next one moves 30 right and 30
			// down, e.g. from (100, 50) the third lands at (160, 110).
			PointF p = LastInput.DocPoint;
			KeyValuePair<IIdentifiable, object> diagramElement;
			GoObject goNewComponent;
			foreach (ISwComponentPrototype newComponent in newComponents)
			{
				diagramElement = AddDiagramElementFromExistingEntity(newComponent, null);
				// A default pair means no element was created; position and width are then
				// skipped, but the offset below still advances.
				if (!diagramElement.Equals(new KeyValuePair<IIdentifiable, object>()))
				{
					goNewComponent = diagramElement.Value as GoObject;
					if (goNewComponent != null)
					{
						goNewComponent.Position = p;
					}
					SetMinimumComponentWidth(diagramElement);
				}
				// move def position diagonal, so that if there are more than one new components, they are not directly on each other
				p = new PointF(p.X + 30, p.Y + 30);
			}
			// Ports are added after the components and get no explicit position.
			foreach (IPortPrototype newPort in newPorts)
			{
				AddDiagramElementFromExistingEntity(newPort, null);
			}
		}

		#endregion
	}
}
