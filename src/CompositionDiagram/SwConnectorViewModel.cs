using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.DomainModel;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Northwoods.GoXam;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using D = System.Drawing;
using DM = torneTec.SystemDesk.Components.DiagramManager;
using Gw = Northwoods.GoXam.Model;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
	/// <summary>
	/// Represents the view model object of an assembly connection or a delegation connection in the composition software component diagram editor.
	/// </summary>
	/// <remarks>
	/// This interface can be derived from by all external components which definitively need an interface to the software connector link object.
	/// </remarks>
	/// <KeySecondarySupportedEditions>
	/// <table class="psuTable">
	/// <tr> 
	/// <th>Free</th> 
	/// <th>Desk</th>
	/// <th>RTI</th>
	/// <th>RTIMP</th>
	/// </tr>
	/// <tr> <td>
	/// No
	/// </td> <td align="center">
	/// Yes
	/// </td> <td align="center">
	/// Yes
	/// </td> <td align="center">
	/// Yes
	/// </td> 
	/// </tr> </table></KeySecondarySupportedEditions>
	/// 
	internal class SwConnectorViewModel : DiagramElementConnectorViewModel, IContainsSdId, IHideable, IDeleteable,
		IGraphicalPropertyEditable, IHelpdeskEntryPoint, IPropertyDialogEntryPoint, IValidateable,
		ILineStyleDefineable, IStyleApplieable, IDomainModelEntitySupportable, IPortInterfaceAddable,
		IRemoteBorderThicknessConfiguratable, IRemoteBorderColorConfiguratable, ICleanup, IRemoteVisibleStateConfiguratable, IReferenceBrowsable, IObsolete,
		ILocateable
	{
		private readonly CompositionDiagramModel compositionDiagramModel;
		private LinkAdjusting adjusting;
		private SolidColorBrush fillColor;
		private List<IGraphicalPropertyDescriptor> graphicalPropertyDescriptors;
		private string incompatibleErrorMessage;
		private Visibility incompatibleSymbolVisibility;
		private bool isObsolete;
		private LinkRouting linkRoutingKind;
		private bool reshapable;
		private DoubleCollection strokeDashArray;
		private SwConnectorRoutingKind swConnectorRoutingKind;
		private int thickness;

		/// <summary>
		/// Constructor of the <see cref="SwConnectorViewModel"/> class.
		/// </summary>
		/// <param name="from">Identifier of the source node.</param>
		/// <param name="fromport">Identifier of the source port.</param>
		/// <param name="to">Identifier of the target node.</param>
		/// <param name="toport">Identifier of the target port.</param>
		/// <param name="connector">Connector element.</param>
		/// <param name="model">Composition diagram view model object.</param>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public SwConnectorViewModel(string from, string fromport, string to, string toport, ISwConnector connector,
			CompositionDiagramModel model)
			: base(from, fromport, to, toport, model)
		{
			Connector = connector;
			// SdId is taken once here as a string, while Id reads the Guid from Connector on every
			// call.
			SdId = Connector.SdId.ToString();

			// The line stays solid until UpdateCompatibilityInformation sets a dash pattern.
			strokeDashArray = null;
			incompatibleSymbolVisibility = Visibility.Hidden;

			// Thickness and color start from the user settings. Later changes apply only to this
			// connector.
			thickness = DM.Properties.Settings.Default.AppearanceSwConnectorThickness;
			fillColor = new SolidColorBrush(ColorExtensionMethods.FromHex(DM.Properties.Settings.Default.AppearanceSwConnectorBackgroundColor));

			compositionDiagramModel = model;

			// The routing kind is parsed case-insensitively from the settings string. An empty or
			// unknown value falls back to Normal.
			if (!Enum.TryParse(DM.Properties.Settings.Default.AppearanceSwConnectorRoutingKind, true, out SwConnectorRoutingKind value))
			{
				value = SwConnectorRoutingKind.Normal;
			}

			// Assigned through the property, so Reshapable, Adjusting and LinkRoutingKind are
			// derived from it.
			SwConnectorRoutingKind = value;
			// The descriptor list must exist before ApplyStyleFrom or Cleanup use it.
			CreateGraphicalPropertyDescriptors();
			// Registered last, once Connector is set, because the handlers remove this link from
			// Model.
			RegisterEvents();
		}

		/// <summary>
		/// ISw-connector
		/// </summary>
		public ISwConnector Connector
		{
			get;
		}

		/// <summary>
		/// Gets or sets the current adjusting of a connection.
		/// </summary>
		public LinkAdjusting Adjusting
		{
			get
			{
				return adjusting;
			}

			set
			{
				// The old value is captured for the notification, which is raised even when the
				// value is unchanged.
				LinkAdjusting linkAdjusting = adjusting;
				adjusting = value;
				RaisePropertyChanged("Adjusting", linkAdjusting, value);
			}
		}

		/// <summary>
		/// Gets the composition diagram model this view model object work on.
		/// </summary>
		public CompositionDiagramModel CompositionDiagramModel
		{
			get
			{
				return compositionDiagramModel;
			}
		}

		/// <summary>
		/// Gets if the element is deletable.
		/// </summary>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public override bool Deletable
		{
			get
			{
				return CanDelete();
			}
		}

		/// <summary>
		/// <see cref="IGraphicalPropertyEditable.Description"/>
		/// </summary>
		public string Description
		{
			get
			{
				// A transaction of type None wraps the domain reads. The text lists the source
				// end, then the target end. For example, left component "A" with port "P" gives
				// "A.P"; without a component only "P" appears.
				using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Description"),
					GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.GetShortNameTransaction), UserTransactionType.None))
				{
					StringBuilder stringBuilder = new StringBuilder();

					ISwComponentPrototype leftComponentPrototype = Connector.GetLeftComponentPrototype();
					ISwComponentPrototype rightComponentPrototype = Connector.GetRightComponentPrototype();

					stringBuilder.Append(Connector.ShortName.Value);
					stringBuilder.Append(Environment.NewLine);
					stringBuilder.Append(Environment.NewLine);
					stringBuilder.Append(Properties.Resource.SourcePortPrototypeCaption);
					stringBuilder.Append(Environment.NewLine);

					if (leftComponentPrototype != null)
					{
						stringBuilder.Append(leftComponentPrototype.ShortName.Value);
						stringBuilder.Append(".");
					}

					stringBuilder.Append(Connector.GetLeftPortPrototype().ShortName.Value);
					stringBuilder.Append(Environment.NewLine);
					stringBuilder.Append(GetPortPrototypeDescription(Connector.GetLeftPortPrototype()));
					stringBuilder.Append(Environment.NewLine);
					stringBuilder.Append(Environment.NewLine);
					stringBuilder.Append(Properties.Resource.TargetPortPrototypeCaption);
					stringBuilder.Append(Environment.NewLine);

					if (rightComponentPrototype != null)
					{
						stringBuilder.Append(rightComponentPrototype.ShortName.Value);
						stringBuilder.Append(".");
					}

					stringBuilder.Append(Connector.GetRightPortPrototype().ShortName.Value);
					stringBuilder.Append(Environment.NewLine);
					stringBuilder.Append(GetPortPrototypeDescription(Connector.GetRightPortPrototype()));

					// The mapping line is added only when a mapping reference is set. The path
					// follows the caption with no separator added here.
					if (Connector.MappingRef.Value != null)
					{
						stringBuilder.Append(Environment.NewLine);
						stringBuilder.Append(Properties.Resource.MappingRefCaption);
						stringBuilder.Append(Connector.MappingRef.Value.AUTOSARPathName);
					}

					return stringBuilder.ToString();
				}
			}
		}

		/// <summary>
		/// Gets or sets the current background (fill) color.
		/// </summary>
		public SolidColorBrush FillColor
		{
			get
			{
				return fillColor;
			}

			set
			{
				SolidColorBrush solidColorBrush = fillColor;
				fillColor = value;
				RaisePropertyChanged("FillColor", solidColorBrush, value);
			}
		}

		/// <summary>
		/// Gets the source node.
		/// </summary>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public IGraphicalPortPrototypeViewModel FromPortPrototypeViewModel
		{
			get
			{
				// The source node is either a component prototype, whose port is looked up by
				// FromPort, or a delegation port node that is itself the endpoint. Any other node
				// kind yields null. The component case is tested first.
				DiagramBaseNodeViewModel fromNode = Model.GetFromNodeForLink(this);
				DelegationPortPrototypeViewModel delegationPortPrototypeViewModel = fromNode as DelegationPortPrototypeViewModel;
				SwComponentPrototypeViewModel swComponentPrototypeViewModel = fromNode as SwComponentPrototypeViewModel;
				if (swComponentPrototypeViewModel != null)
				{
					return swComponentPrototypeViewModel.FindPortPrototypeViewModel(FromPort);
				}

				return delegationPortPrototypeViewModel;
			}
		}

		/// <summary>
		/// Gets the ID of the object.
		/// </summary>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public Guid Id
		{
			get
			{
				return Connector.SdId;
			}
		}

		/// <summary>
		/// Gets the current incompatible error message.
		/// </summary>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public override string IncompatibleErrorMessage
		{
			get
			{
				// A message made only of whitespace is reported as empty.
				if (incompatibleErrorMessage.Trim().Length == 0)
				{
					return string.Empty;
				}

				return incompatibleErrorMessage;
			}
		}

		public override Visibility IncompatibleSymbolVisibility
		{
			get
			{
				// Evaluated on every read, so toggling ShowIncompatibleConnectionSymbol takes
				// effect without recomputing compatibility. A hidden connector never shows the
				// symbol.
				if (IsVisible == Visibility.Hidden)
				{
					return Visibility.Hidden;
				}

				if (!DM.Properties.Settings.Default.ShowIncompatibleConnectionSymbol)
				{
					return Visibility.Hidden;
				}

				return incompatibleSymbolVisibility;
			}

			set
			{
				Visibility visibility = incompatibleSymbolVisibility;
				// With the setting off, the stored value is forced to Hidden. Showing the symbol
				// after the setting is switched on needs a new UpdateCompatibilityInformation
				// call.
				incompatibleSymbolVisibility = DM.Properties.Settings.Default.ShowIncompatibleConnectionSymbol ? value : Visibility.Hidden;
				RaisePropertyChanged(nameof(IncompatibleSymbolVisibility), visibility, value);
			}
		}

		/// <summary>
		/// Gets or sets the current line routing kind.
		/// </summary>
		public LinkRouting LinkRoutingKind
		{
			get
			{
				return linkRoutingKind;
			}

			set
			{
				LinkRouting linkRouting = linkRoutingKind;
				linkRoutingKind = value;
				RaisePropertyChanged(nameof(LinkRoutingKind), linkRouting, value);
			}
		}

		/// <summary>
		/// Gets the name of the object.
		/// </summary>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public string Name
		{
			get
			{
				using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Name"),
					GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.GetShortNameTransaction), UserTransactionType.None))
				{
					return Connector.ShortName.Value;
				}
			}
		}

		/// <summary>
		/// Gets or sets if reshaping is allowed.
		/// </summary>
		public bool Reshapable
		{
			get
			{
				return reshapable;
			}

			set
			{
				bool oldValue = reshapable;
				reshapable = value;
				RaisePropertyChanged(nameof(Reshapable), oldValue, value);
			}
		}

		/// <summary>
		/// Gets if the element can be selected.
		/// </summary>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public override bool Selectable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets the current stroke dash array.
		/// </summary>
		public override DoubleCollection StrokeDashArray
		{
			get
			{
				return strokeDashArray;
			}
		}

		/// <summary>
		/// Gets or sets the current link routing style.
		/// </summary>
		public SwConnectorRoutingKind SwConnectorRoutingKind
		{
			get
			{
				return swConnectorRoutingKind;
			}

			set
			{
				// Normal: fixed straight route, not reshapable. Orthogonal: right-angle route the
				// user may reshape. AvoidNodes: route computed around nodes, not reshapable.
				switch (value)
				{
					case SwConnectorRoutingKind.Normal:
						Reshapable = false;
						Adjusting = LinkAdjusting.None;
						LinkRoutingKind = LinkRouting.Normal;
						break;
					case SwConnectorRoutingKind.Orthogonal:
						Reshapable = true;
						Adjusting = LinkAdjusting.None;
						LinkRoutingKind = LinkRouting.Orthogonal;
						break;
					case SwConnectorRoutingKind.AvoidNodes:
						Reshapable = false;
						Adjusting = LinkAdjusting.None;
						LinkRoutingKind = LinkRouting.AvoidsNodes;
						break;
					// Custom, and any value not listed above, allows reshaping and uses
					// LinkAdjusting.Stretch with normal routing.
					default:
						Reshapable = true;
						Adjusting = LinkAdjusting.Stretch;
						LinkRoutingKind = LinkRouting.Normal;
						break;
				}

				// The backing field is written after the derived properties. No notification is
				// raised for SwConnectorRoutingKind itself; only Reshapable, Adjusting and
				// LinkRoutingKind raise one.
				swConnectorRoutingKind = value;
			}
		}

		/// <summary>
		/// Gets or sets the current thickness.
		/// </summary>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public int Thickness
		{
			get
			{
				return thickness;
			}

			set
			{
				int oldThickness = thickness;
				thickness = value;
				RaisePropertyChanged(nameof(Thickness), oldThickness, value);
			}
		}

		/// <summary>
		/// Gets the target node.
		/// </summary>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public IGraphicalPortPrototypeViewModel ToPortPrototypeViewModel
		{
			get
			{
				// Resolved like FromPortPrototypeViewModel, but using ToPort; other node kinds
				// yield null.
				DiagramBaseNodeViewModel toNode = Model.GetToNodeForLink(this);
				DelegationPortPrototypeViewModel delegationPortPrototypeViewModel = toNode as DelegationPortPrototypeViewModel;
				SwComponentPrototypeViewModel swComponentPrototypeViewModel = toNode as SwComponentPrototypeViewModel;
				if (swComponentPrototypeViewModel == null)
				{
					return delegationPortPrototypeViewModel;
				}

				return swComponentPrototypeViewModel.FindPortPrototypeViewModel(ToPort);
			}
		}

		/// <summary>
		/// Unregisters the events and, unless <paramref name="onlyUnregister"/> is set, releases the graphical property descriptors.
		/// </summary>
		/// <param name="onlyUnregister">If <c>true</c>, only the events are unregistered.</param>
		public void Cleanup(bool onlyUnregister = false)
		{
			// With onlyUnregister, the descriptor list is kept so styles can still be applied. The
			// full cleanup leaves GraphicalPropertyDescriptors null, and ApplyStyleFrom can no
			// longer be used afterwards.
			if (onlyUnregister)
			{
				UnregisterEvents();
				return;
			}

			UnregisterEvents();
			graphicalPropertyDescriptors.Clear();
			graphicalPropertyDescriptors = null;
		}

		/// <summary>
		/// <see cref="IContainsSdId.SdId"/>
		/// </summary>
		public string SdId { get; }

		/// <summary>
		/// <see cref="IElementWithUuid.Uuid"/>
		/// </summary>
		public string Uuid
		{
			get
			{
				return Connector.Uuid.Value;
			}
		}

		/// <summary>
		/// Gets the parent diagram.
		/// </summary>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		/// 
		/// <seealso cref="IElementWithUuid.Diagram"/>
		public IDiagram Diagram
		{
			get
			{
				return Model.GetDiagram();
			}
		}

		/// <summary>
		/// Indicates whether the connector can be deleted.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the connector can be deleted, otherwise <c>false</c>.
		/// </returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		/// 
		/// <seealso cref="IDeleteable.CanDelete()"/>
		public bool CanDelete()
		{
			// Deletion needs both the domain check on the connector and edit permission in this
			// diagram.
			return Connector.CheckDelete() && compositionDiagramModel.MayEdit(Connector);
		}

		/// <summary>
		/// Gets all natively contained child elements of this element.
		/// </summary>
		/// <returns>List of native deletable elements</returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		///
		/// <seealso cref="IDeleteable.GetElementsForDeletion()"/>
		public IEnumerable<IBaseElement> GetElementsForDeletion()
		{
			// Only the connector itself is listed; its ports and component prototypes are not.
			return new List<IBaseElement>
			{
				Connector
			};
		}

		/// <summary>
		/// Deletes the element on native level.
		/// </summary>
		public void Delete()
		{
			// Both endpoints are resolved before the link is removed. The lookups go through the
			// model's link for this object and would no longer find the nodes afterwards.
			IGraphicalPortPrototypeViewModel toPortPrototypeViewModel = ToPortPrototypeViewModel;
			IGraphicalPortPrototypeViewModel fromPortPrototypeViewModel = FromPortPrototypeViewModel;
			// Handlers are detached before the domain delete, so ConnectorNotifyDeleted does not
			// run and remove the link a second time inside its own transaction.
			UnregisterEvents();
			Model.RemoveLink(this);
			Connector.DeleteForComfortableAccess();

			// IsConnected is recomputed rather than cleared because the port may still take part
			// in other connectors. For example, a port with two connectors stays connected after
			// one of them is deleted.
			if (toPortPrototypeViewModel != null)
			{
				toPortPrototypeViewModel.IsConnected = toPortPrototypeViewModel.GetLocalSwConnectorElements().Any();
			}

			if (fromPortPrototypeViewModel != null)
			{
				fromPortPrototypeViewModel.IsConnected = fromPortPrototypeViewModel.GetLocalSwConnectorElements().Any();
			}
		}

		/// <summary>
		/// <see cref="IGraphicalPropertyEditable.GetEntity"/>
		/// </summary>
		public IBaseElement GetEntity()
		{
			return Connector;
		}

		/// <summary>
		/// The <see cref="GraphicalPropertyDescriptors"/> contain all information about all read and writable attributes.
		/// </summary>
		public List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors
		{
			get
			{
				return graphicalPropertyDescriptors;
			}
		}

		/// <summary>
		/// <see cref="IHelpDeskEntrypoint.OpenAssociatedHelpDeskPage"/>
		/// </summary>
		public void OpenAssociatedHelpDeskPage()
		{
			ISwConnector connector = Connector;
			if (connector == null)
			{
				return;
			}

			// Each connector kind opens its own help page. Other kinds, or a null help context,
			// show nothing.
			if (connector is IAssemblySwConnector)
			{
				IHelpContext helpContext = HelpManager.CreateHelpContext(101, 710, 223);
				if (helpContext != null)
				{
					helpContext.Show();
					return;
				}
			}
			else if (connector is IDelegationSwConnector)
			{
				IHelpContext helpContext = HelpManager.CreateHelpContext(101, 710, 224);
				if (helpContext != null)
				{
					helpContext.Show();
					return;
				}
			}
			else if (connector is IPassThroughSwConnector)
			{
				IHelpContext helpContext = HelpManager.CreateHelpContext(101, 710, 225);
				if (helpContext != null)
				{
					helpContext.Show();
				}
			}
		}

		/// <summary>
		/// Gets the editor icon.
		/// </summary>
		public Image EditorIcon
		{
			get
			{
				return Connector.ActualWpfImage;
			}
		}

		/// <summary>
		/// Gets the editor name.
		/// </summary>
		public string EditorName
		{
			get
			{
				using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("EditorName"),
					GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.GetShortNameTransaction), UserTransactionType.None))
				{
					StringBuilder stringBuilder = new StringBuilder();

					ISwComponentPrototype leftComponentPrototype = Connector.GetLeftComponentPrototype();
					ISwComponentPrototype rightComponentPrototype = Connector.GetRightComponentPrototype();

					// Example result: "Conn (A.P <--> B.Q)". An end without a component prototype
					// shows only its port name.
					stringBuilder.Append(Connector.ShortName.Value);
					stringBuilder.Append(" (");

					if (leftComponentPrototype != null)
					{
						stringBuilder.Append(leftComponentPrototype.ShortName.Value);
						stringBuilder.Append(".");
					}

					stringBuilder.Append(Connector.GetLeftPortPrototype().ShortName.Value);
					stringBuilder.Append(" <--> ");

					if (rightComponentPrototype != null)
					{
						stringBuilder.Append(rightComponentPrototype.ShortName.Value);
						stringBuilder.Append(".");
					}

					stringBuilder.Append(Connector.GetRightPortPrototype().ShortName.Value);
					stringBuilder.Append(")");

					return stringBuilder.ToString();
				}
			}
		}

		/// <summary>
		/// Indicates whether the element can be hidden.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the element can be hidden otherwise <c>false</c>.
		/// </returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool CanHide()
		{
			return AreBothPortPrototypeEndpointsVisible();
		}

		/// <see cref="SwConnectorRoutingKind"/>
		public bool IsAvoidNodesRouting()
		{
			return SwConnectorRoutingKind == SwConnectorRoutingKind.AvoidNodes;
		}

		/// <see cref="SwConnectorRoutingKind"/>
		public bool IsCustomRouting()
		{
			return SwConnectorRoutingKind == SwConnectorRoutingKind.Custom;
		}

		/// <see cref="SwConnectorRoutingKind"/>
		public bool IsDirectRouting()
		{
			// Direct routing is the Normal kind.
			return SwConnectorRoutingKind == SwConnectorRoutingKind.Normal;
		}

		/// <see cref="SwConnectorRoutingKind"/>
		public bool IsOrthogonalRouting()
		{
			return SwConnectorRoutingKind == SwConnectorRoutingKind.Orthogonal;
		}

		/// <see cref="SwConnectorRoutingKind"/>
		public void SetAvoidNodesRouting()
		{
			SwConnectorRoutingKind = SwConnectorRoutingKind.AvoidNodes;
		}

		/// <see cref="SwConnectorRoutingKind"/>
		public void SetCustomRouting()
		{
			SwConnectorRoutingKind = SwConnectorRoutingKind.Custom;
		}

		/// <see cref="SwConnectorRoutingKind"/>
		public void SetDirectRouting()
		{
			SwConnectorRoutingKind = SwConnectorRoutingKind.Normal;
		}

		/// <see cref="SwConnectorRoutingKind"/>
		public void SetOrthogonalRouting()
		{
			SwConnectorRoutingKind = SwConnectorRoutingKind.Orthogonal;
		}

		/// <see cref="IObsolete.IsObsolete"/>
		public bool IsObsolete
		{
			get { return isObsolete; }
			set { isObsolete = value; }
		}

		#region IPortInterfaceAddable

		/// <summary>
		/// Indicates whether the <see cref="ClientServerInterface"/> of the linked
		/// <see cref="AssemblySwConnector"/> or the <see cref="DelegationSwConnector"/> is already added to
		/// the model. Optional: it is possible that the interface is added somewhere else.
		/// </summary>
		public bool ElementContainsAdaptiveSupport
		{
			get
			{
				// True only when both ends support it. An end that cannot take interfaces makes
				// the result false.
				IPortInterfaceAddable portInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
				if (portInterfaceAddable != null)
				{
					IPortInterfaceAddable interfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
					if (interfaceAddable != null)
					{
						return portInterfaceAddable.ElementContainsAdaptiveSupport && interfaceAddable.ElementContainsAdaptiveSupport;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Indicates whether the <see cref="ClientServerInterface"/>, <see cref="SenderReceiverInterface"/>
		/// or <see cref="TriggerInterface"/> of the
		/// linked <see cref="AssemblySwConnector"/> or the <see cref="DelegationSwConnector"/> is already added
		/// to the model. Optional: it is possible that the interface is added somewhere else.
		/// </summary>
		public bool ElementContainsClassicSupport
		{
			get
			{
				IPortInterfaceAddable portInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
				if (portInterfaceAddable != null)
				{
					IPortInterfaceAddable interfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
					if (interfaceAddable != null)
					{
						return portInterfaceAddable.ElementContainsClassicSupport && interfaceAddable.ElementContainsClassicSupport;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Creates a new client server interface and adds it to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public IPortInterface AddClientServerInterface()
		{
			IPortInterface portInterface = null;
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			if (fromPortInterfaceAddable != null && toPortInterfaceAddable != null)
			{
				// The interface is created once at the source end, and that same instance is
				// attached to the target end, so both ports share it. If either end cannot take
				// interfaces, nothing is created and null is returned. The other Add…Interface
				// methods below follow the same pattern.
				portInterface = fromPortInterfaceAddable.AddClientServerInterface();
				toPortInterfaceAddable.AddExistingPortInterface(portInterface);
			}

			return portInterface;
		}

		/// <summary>
		/// Adds the given interface.
		/// </summary>
		/// <param name="portInterface">The port interface.</param>
		/// <exception cref="System.ArgumentNullException">portInterface</exception>
		/// <KeySecondarySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySecondarySupportedEditions>
		public void AddExistingPortInterface(IPortInterface portInterface)
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			if (fromPortInterfaceAddable != null && toPortInterfaceAddable != null)
			{
				// The source end is set first, then the target. Both are skipped when either end
				// cannot take interfaces.
				fromPortInterfaceAddable.AddExistingPortInterface(portInterface);
				toPortInterfaceAddable.AddExistingPortInterface(portInterface);
			}
		}

		/// <summary>
		/// Creates a new mode switch interface and adds it to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public IPortInterface AddModeSwitchInterface()
		{
			IPortInterface portInterface = null;
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			if (fromPortInterfaceAddable != null && toPortInterfaceAddable != null)
			{
				portInterface = fromPortInterfaceAddable.AddModeSwitchInterface();
				toPortInterfaceAddable.AddExistingPortInterface(portInterface);
			}

			return portInterface;
		}

		/// <summary>
		/// Creates a new NV data interface and adds it to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public IPortInterface AddNvDataInterface()
		{
			IPortInterface portInterface = null;
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			if (fromPortInterfaceAddable != null && toPortInterfaceAddable != null)
			{
				portInterface = fromPortInterfaceAddable.AddNvDataInterface();
				toPortInterfaceAddable.AddExistingPortInterface(portInterface);
			}

			return portInterface;
		}

		/// <summary>
		/// Creates a new parameter interface and adds it to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public IPortInterface AddParameterInterface()
		{
			IPortInterface portInterface = null;
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			if (fromPortInterfaceAddable != null && toPortInterfaceAddable != null)
			{
				portInterface = fromPortInterfaceAddable.AddParameterInterface();
				toPortInterfaceAddable.AddExistingPortInterface(portInterface);
			}

			return portInterface;
		}

		/// <summary>
		/// Creates a new sender receiver interface and adds it to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public IPortInterface AddSenderReceiverInterface()
		{
			IPortInterface portInterface = null;
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			if (fromPortInterfaceAddable != null && toPortInterfaceAddable != null)
			{
				portInterface = fromPortInterfaceAddable.AddSenderReceiverInterface();
				toPortInterfaceAddable.AddExistingPortInterface(portInterface);
			}

			return portInterface;
		}

		/// <summary>
		/// Creates a new trigger interface and adds it to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public IPortInterface AddTriggerInterface()
		{
			IPortInterface portInterface = null;
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			if (fromPortInterfaceAddable != null && toPortInterfaceAddable != null)
			{
				portInterface = fromPortInterfaceAddable.AddTriggerInterface();
				toPortInterfaceAddable.AddExistingPortInterface(portInterface);
			}

			return portInterface;
		}

		/// <summary>
		/// Creates a new service interface and adds it to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public IPortInterface AddServiceInterface()
		{
			IPortInterface portInterface = null;
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			if (fromPortInterfaceAddable != null && toPortInterfaceAddable != null)
			{
				portInterface = fromPortInterfaceAddable.AddServiceInterface();
				toPortInterfaceAddable.AddExistingPortInterface(portInterface);
			}

			return portInterface;
		}

		/// <summary>
		/// Creates a persistency file storage interface and adds it to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public IPortInterface AddPersistencyFileStorageInterface()
		{
			IPortInterface portInterface = null;
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			if (fromPortInterfaceAddable != null && toPortInterfaceAddable != null)
			{
				portInterface = fromPortInterfaceAddable.AddPersistencyFileStorageInterface();
				toPortInterfaceAddable.AddExistingPortInterface(portInterface);
			}

			return portInterface;
		}

		/// <summary>
		/// Creates a persistency key value storage interface and adds it to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public IPortInterface AddPersistencyKeyValueStorageInterface()
		{
			IPortInterface portInterface = null;
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			if (fromPortInterfaceAddable != null && toPortInterfaceAddable != null)
			{
				portInterface = fromPortInterfaceAddable.AddPersistencyKeyValueStorageInterface();
				toPortInterfaceAddable.AddExistingPortInterface(portInterface);
			}

			return portInterface;
		}

		/// <summary>
		/// Creates a synchronized time base provider interface and adds it to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public IPortInterface AddSynchronizedTimeBaseProviderInterface()
		{
			IPortInterface portInterface = null;
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			if (fromPortInterfaceAddable != null && toPortInterfaceAddable != null)
			{
				portInterface = fromPortInterfaceAddable.AddSynchronizedTimeBaseProviderInterface();
				toPortInterfaceAddable.AddExistingPortInterface(portInterface);
			}
			return portInterface;
		}
		/// <summary>
		/// Creates a synchronized time base consumer interface and adds it to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public IPortInterface AddSynchronizedTimeBaseConsumerInterface()
		{
			IPortInterface portInterface = null;
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			if (fromPortInterfaceAddable != null && toPortInterfaceAddable != null)
			{
				portInterface = fromPortInterfaceAddable.AddSynchronizedTimeBaseConsumerInterface();
				toPortInterfaceAddable.AddExistingPortInterface(portInterface);
			}
			return portInterface;
		}
		/// <summary>
		/// Gets a value indicating whether a client server interface can be added to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool CanAddClientServerInterface()
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			// Both ends must allow it, and both must support interfaces at all. The same rule
			// holds for every Can… check below.
			return fromPortInterfaceAddable != null && toPortInterfaceAddable != null && fromPortInterfaceAddable.CanAddClientServerInterface() && toPortInterfaceAddable.CanAddClientServerInterface();
		}
		/// <summary>
		/// Gets a value indicating whether a persistency file storage interface can be added to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool CanAddPersistencyFileStorageInterface()
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			return fromPortInterfaceAddable != null && toPortInterfaceAddable != null && fromPortInterfaceAddable.CanAddPersistencyFileStorageInterface() && toPortInterfaceAddable.CanAddPersistencyFileStorageInterface();
		}

		/// <summary>
		/// Gets a value indicating whether a persistency key value storage interface can be added to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool CanAddPersistencyKeyValueStorageInterface()
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			return fromPortInterfaceAddable != null && toPortInterfaceAddable != null && fromPortInterfaceAddable.CanAddPersistencyKeyValueStorageInterface() && toPortInterfaceAddable.CanAddPersistencyKeyValueStorageInterface();
		}

		/// <summary>
		/// Gets a value indicating whether an existing port interface can be added to the model.
		/// </summary>
		/// <param name="portInterface">The port interface.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">portInterface</exception>
		/// <KeySecondarySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySecondarySupportedEditions>
		public bool CanAddExistingPortInterface(IPortInterface portInterface)
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			return fromPortInterfaceAddable != null && toPortInterfaceAddable != null && fromPortInterfaceAddable.CanAddExistingPortInterface(portInterface) && toPortInterfaceAddable.CanAddExistingPortInterface(portInterface);
		}
		/// <summary>
		/// Gets a value indicating whether an existing port interface can be added to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySecondarySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySecondarySupportedEditions>
		public bool CanAddExistingPortInterface()
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			return fromPortInterfaceAddable != null && toPortInterfaceAddable != null && fromPortInterfaceAddable.CanAddExistingPortInterface() && toPortInterfaceAddable.CanAddExistingPortInterface();
		}

		/// <summary>
		/// Gets a value indicating whether a mode switch interface can be added to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool CanAddModeSwitchInterface()
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			return fromPortInterfaceAddable != null && toPortInterfaceAddable != null && fromPortInterfaceAddable.CanAddModeSwitchInterface() && toPortInterfaceAddable.CanAddModeSwitchInterface();
		}

		/// <summary>
		/// Gets a value indicating whether a NV data interface can be added to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool CanAddNvDataInterface()
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			return fromPortInterfaceAddable != null && toPortInterfaceAddable != null && fromPortInterfaceAddable.CanAddNvDataInterface() && toPortInterfaceAddable.CanAddNvDataInterface();
		}

		/// <summary>
		/// Gets a value indicating whether a parameter interface can be added to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool CanAddParameterInterface()
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			return fromPortInterfaceAddable != null && toPortInterfaceAddable != null && fromPortInterfaceAddable.CanAddParameterInterface() && toPortInterfaceAddable.CanAddParameterInterface();
		}

		/// <summary>
		/// Gets a value indicating whether a sender receiver interface can be added to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool CanAddSenderReceiverInterface()
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			return fromPortInterfaceAddable != null && toPortInterfaceAddable != null && fromPortInterfaceAddable.CanAddSenderReceiverInterface() && toPortInterfaceAddable.CanAddSenderReceiverInterface();
		}

		/// <summary>
		/// Gets a value indicating whether a synchronized time base provider interface can be added to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool CanAddSynchronizedTimeBaseProviderInterface()
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			return fromPortInterfaceAddable != null && toPortInterfaceAddable != null &&
				fromPortInterfaceAddable.CanAddSynchronizedTimeBaseProviderInterface() && toPortInterfaceAddable.CanAddSynchronizedTimeBaseProviderInterface();
		}
		/// <summary>
		/// Gets a value indicating whether a synchronized time base consumer interface can be added to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool CanAddSynchronizedTimeBaseConsumerInterface()
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			return fromPortInterfaceAddable != null && toPortInterfaceAddable != null &&
				fromPortInterfaceAddable.CanAddSynchronizedTimeBaseConsumerInterface() && toPortInterfaceAddable.CanAddSynchronizedTimeBaseConsumerInterface();
		}

		/// <summary>
		/// Gets a value indicating whether a trigger interface can be added to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool CanAddTriggerInterface()
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			return fromPortInterfaceAddable != null && toPortInterfaceAddable != null && fromPortInterfaceAddable.CanAddTriggerInterface() && toPortInterfaceAddable.CanAddTriggerInterface();
		}

		/// <summary>
		/// Gets a value indicating whether a service interface can be added to the model.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool CanAddServiceInterface()
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			return fromPortInterfaceAddable != null && toPortInterfaceAddable != null && fromPortInterfaceAddable.CanAddServiceInterface() && toPortInterfaceAddable.CanAddServiceInterface();
		}

		/// <summary>
		/// Gets if a port interface can be removed.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool CanRemovePortInterface()
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			return fromPortInterfaceAddable != null && toPortInterfaceAddable != null && fromPortInterfaceAddable.CanRemovePortInterface()
				&& toPortInterfaceAddable.CanRemovePortInterface();
		}

		/// <summary>
		/// Indicates whether the element has already a port interface.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool HasPortInterface()
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			// Either end having an interface is enough here, unlike the Can… checks, which need
			// both ends. Both ends must still support interfaces, or the result is false.
			return fromPortInterfaceAddable != null && toPortInterfaceAddable != null && (fromPortInterfaceAddable.HasPortInterface() || toPortInterfaceAddable.HasPortInterface());
		}

		/// <summary>
		/// Removes a port interface.
		/// </summary>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public void RemovePortInterface()
		{
			IPortInterfaceAddable toPortInterfaceAddable = ToPortPrototypeViewModel as IPortInterfaceAddable;
			IPortInterfaceAddable fromPortInterfaceAddable = FromPortPrototypeViewModel as IPortInterfaceAddable;
			if (fromPortInterfaceAddable != null && toPortInterfaceAddable != null)
			{
				// Removal runs on both ends or on neither.
				fromPortInterfaceAddable.RemovePortInterface();
				toPortInterfaceAddable.RemovePortInterface();
			}
		}
		#endregion

		/// <summary>
		/// Open the associated property dialog.
		/// </summary>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public void OpenAssociatedPropertyDialog()
		{
			DialogManagerComponentAccess.DialogManager.ShowDialog(Connector, Model.ContextObject);
			// The dialog may have changed the connector, so compatibility is recomputed once
			// ShowDialog returns.
			CompositionDiagramModel.UpdateCompatibilityInformation();
		}

		/// <summary>
		/// Indicates that that property dialog should be opened if double clicked.
		/// </summary>
		/// <returns>Always true</returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool OpenPropertyDialogAsDefault()
		{
			return true;
		}

		#region IRemoteBorderColorConfiguratable

		/// <summary>
		/// <see cref="IRemoteBorderColorConfiguratable.RemoteBorderColorAccessor"/>
		/// </summary>
		public Color RemoteBorderColorAccessor
		{
			get
			{
				return FillColor.Color;
			}

			set
			{
				// The remote border color is the connector's fill color. Each set creates a new
				// brush instead of changing the current one.
				FillColor = new SolidColorBrush(value);
			}
		}
		#endregion

		#region IRemoteBorderThicknessConfiguratable

		/// <summary>
		/// <see cref="IRemoteBorderThicknessConfiguratable.RemoteBorderThicknessAccessor"/>
		/// </summary>
		public int RemoteBorderThicknessAccessor
		{
			get
			{
				return Thickness;
			}

			set
			{
				Thickness = value;
			}
		}
		#endregion

		#region IRemoteVisibleStateConfiguratable

		/// <summary>
		/// <see cref="IRemoteVisibleStateConfiguratable.RemoteVisibleAccessor"/>
		/// </summary>
		public bool RemoteVisibleAccessor
		{
			get
			{
				return IsVisible == Visibility.Visible;
			}

			set
			{
				// false maps to Hidden, not Collapsed, as everywhere else in this class.
				IsVisible = value ? Visibility.Visible : Visibility.Hidden;
			}
		}

		#endregion

		/// <summary>
		/// Applies the graphical attributes (style) of the <paramref name="element"/> to itself.
		/// </summary>
		/// <param name="element">Source of the graphical attributes (behavior of <see cref="IStyleApplieable.ApplyStyleFrom(IStyleApplieable)"/>).</param>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		///
		/// <seealso cref="IStyleApplieable.ApplyStyleFrom(IStyleApplieable)"/>
		public void ApplyStyleFrom(IStyleApplieable element)
		{
			// Descriptors are paired by index, so both lists must come from the same
			// CreateGraphicalPropertyDescriptors order. CanApplyStyleFrom ensures this by
			// requiring the exact same runtime type. Descriptors flagged IgnoreDuringStyleApply
			// keep their current value.
			for (int i = 0; i < graphicalPropertyDescriptors.Count; i++)
			{
				if (!graphicalPropertyDescriptors[i].IgnoreDuringStyleApply)
				{
					graphicalPropertyDescriptors[i].SetValue(element.GraphicalPropertyDescriptors[i].GetValue());
				}
			}
		}

		/// <summary>
		/// Applies the graphicalal attributes (style) from the <paramref name="graphicalPropertyDescriptorsValues"/> to itself.
		/// </summary>
		/// <param name="graphicalPropertyDescriptorsValues">Collection of graphical values which should be applied.</param>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		///
		/// <seealso cref="IStyleApplieable.ApplyStyleFrom(IReadOnlyList{Object})"/>
		public void ApplyStyleFrom(IReadOnlyList<object> graphicalPropertyDescriptorsValues)
		{
			for (int i = 0; i < graphicalPropertyDescriptors.Count; i++)
			{
				if (!graphicalPropertyDescriptors[i].IgnoreDuringStyleApply)
				{
					// The values list must hold at least as many entries as there are descriptors,
					// in the order fill brush, thickness, routing kind as int, visibility as bool.
					// A shorter list throws when indexed.
					graphicalPropertyDescriptors[i].SetValue(graphicalPropertyDescriptorsValues[i]);
				}
			}
		}

		/// <summary>
		/// Determines whether a software component prototype could accept the graphical style (for itself) from the <paramref name="element"/>.
		/// </summary>
		/// <param name="element">Source of the graphical style information.</param>
		/// <returns>
		/// True if itself could accept the graphical style, otherwise false.
		/// </returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		///
		/// <seealso cref="IStyleApplieable.CanApplyStyleFrom(IStyleApplieable)"/>
		public bool CanApplyStyleFrom(IStyleApplieable element)
		{
			// An exact runtime type match is required, not a subclass check, because
			// ApplyStyleFrom pairs descriptors by index. Obsolete sources are refused.
			return element != null && !element.IsObsolete && GetType() == element.GetType();
		}

		/// <summary>
		/// Gets a list of the SW connector.
		/// </summary>
		/// <returns>List of SW connectors.</returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		///
		/// <seealso cref="IValidateable.GetBaseElementListForValidation()"/>
		public List<IBaseElement> GetBaseElementListForValidation()
		{
			return new List<IBaseElement>
			{
				Connector
			};
		}

		/// <summary>
		/// swap the SW connector direction
		/// </summary>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public void SwapSwConnectoDirectionIfNeeded()
		{
			AssemblyPortPrototypeViewModel fromAssemblyPort = FromPortPrototypeViewModel as AssemblyPortPrototypeViewModel;
			// A link is expected to leave from a port on the right side of its component and enter
			// one on the left. A source on the left side, or a target on the right side, triggers
			// an inversion. Only assembly ports are checked; delegation ends never trigger one.
			if (fromAssemblyPort != null && fromAssemblyPort.Side == PortPrototypeSidePosition.Left)
			{
				InvertConnectorDirection();
			}

			AssemblyPortPrototypeViewModel toAssemblyPort = ToPortPrototypeViewModel as AssemblyPortPrototypeViewModel;
			if (toAssemblyPort != null && toAssemblyPort.Side == PortPrototypeSidePosition.Right)
			{
				InvertConnectorDirection();
			}
		}

		/// <summary>
		/// invert connector source and target.
		/// </summary>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public void InvertConnectorDirection()
		{
			// All four values are read before any is written; assigning in place would copy one
			// end over the other. Only the diagram link's ends are exchanged; the Connector itself
			// is not changed.
			String tempNode = To;
			String tempFrom = From;
			String tempToPort = ToPort;
			String tempFromPort = FromPort;
			From = tempNode;
			To = tempFrom;
			FromPort = tempToPort;
			ToPort = tempFromPort;
		}

		/// <summary>
		/// Gets the port prototype description.
		/// </summary>
		/// <param name="portPrototype">The port prototype.</param>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public String GetPortPrototypeDescription(IPortPrototype portPrototype)
		{
			using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("GetPortPrototypeDescription"),
				GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.GetDescriptionTransaction), UserTransactionType.None))
			{
				StringBuilder stringBuilder = new StringBuilder();
				// The interface is read before the resolvability check. When the interface cannot
				// be resolved, the stored path is shown together with a note instead.
				IPortInterface portInterface = portPrototype.GetInterface();
				stringBuilder.Append(Properties.Resource.APathCaption + portPrototype.AUTOSARPathName);
				stringBuilder.Append(Environment.NewLine + Properties.Resource.PortPrototypetypeCaption + portPrototype.ElementType);
				if (portPrototype.IsPortInterfaceResolveable())
				{
					if (portInterface != null)
					{
						stringBuilder.Append(Environment.NewLine + Properties.Resource.InterfaceTypeCaption + portInterface.ElementType);
						stringBuilder.Append(Environment.NewLine + Properties.Resource.InterfaceArPathCaption + portInterface.AUTOSARPathName);
					}
					else
					{
						stringBuilder.Append(Environment.NewLine + Properties.Resource.NoneInterfaceTypeCaption);
						stringBuilder.Append(Environment.NewLine + Properties.Resource.NoneInterfaceArPathCaption);
					}
				}
				else
				{
					stringBuilder.Append(Environment.NewLine + Properties.Resource.InterfaceArPathCaption + portPrototype.GetOriginalAutosarPath());
					stringBuilder.Append(Environment.NewLine + Properties.Resource.PortPrototypeContainsUnresolvablePortInterfaceMessage);
				}
				return stringBuilder.ToString();
			}
		}

		/// <see cref="IHideable.CanHide" />
		public override bool AreBothPortPrototypeEndpointsVisible()
		{
			// A connector can be hidden only when both port views are visible. Both endpoints must
			// resolve for this check.
			return FromPortPrototypeViewModel.IsVisible == Visibility.Visible && ToPortPrototypeViewModel.IsVisible == Visibility.Visible;
		}

		/// <summary>
		/// Determines whether the SW connector is compatible.
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool IsCompatibleConnector()
		{
			// A null message list is passed because only the result is needed here.
			return Connector.CheckCompatibility(null);
		}

		/// <see cref="Northwoods.GoXam.Model.Part.MakeXElement" />
		public override XElement MakeXElement(XName n)
		{
			var elem = new XElement(n);
			// Each attribute gets a default value as its third argument. The color is written with
			// Color.ToString, which yields the "#AARRGGBB" form.
			elem.Add(Gw.XHelper.Attribute("Id", this.Connector.SdId.ToString(), string.Empty));
			elem.Add(Gw.XHelper.Attribute("UUID", Uuid, string.Empty));
			elem.Add(Gw.XHelper.Attribute("ElementType", "SwConnector", string.Empty));
			elem.Add(Gw.XHelper.Attribute("Name", Name, string.Empty));
			elem.Add(Gw.XHelper.Attribute("Thickness", Thickness, 0));
			elem.Add(Gw.XHelper.Attribute("BackgroundColor", FillColor.Color.ToString(), string.Empty));
			elem.Add(Gw.XHelper.Attribute("Visible", IsVisible.Equals(Visibility.Visible), true));
			elem.Add(Gw.XHelper.Attribute("SwConnectorRoutingKind", SwConnectorRoutingKind.ToString(), string.Empty));
			elem.Add(Gw.XHelper.Attribute("Adjusting", Adjusting.ToString(), LinkAdjusting.None.ToString()));
			elem.Add(Gw.XHelper.Attribute("Points", Points, (IEnumerable<Point>)null));

			return elem;
		}

		/// <summary>
		/// Sets the IsConnected attribute of the related port prototypes to true
		/// </summary>
		public void SetConnectedIndicatorForPortPrototypeViewModels()
		{
			IGraphicalPortPrototypeViewModel fromPortPrototypeViewModel = FromPortPrototypeViewModel;
			IGraphicalPortPrototypeViewModel toPortPrototypeViewModel = ToPortPrototypeViewModel;
			// An end that does not resolve to a port view is skipped.
			if (fromPortPrototypeViewModel != null)
			{
				fromPortPrototypeViewModel.IsConnected = true;
			}

			if (toPortPrototypeViewModel != null)
			{
				toPortPrototypeViewModel.IsConnected = true;
			}
		}

		/// <summary>
		/// Sets the IsConnected attribute of the related port prototypes to true.
		/// </summary>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// No
		/// </td> <td align="center">
		/// No
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public void SetConnectedIndicatorOfPortPrototypes()
		{
			// There are no null checks here, unlike
			// SetConnectedIndicatorForPortPrototypeViewModels, so both ends must resolve before
			// this is called.
			ToPortPrototypeViewModel.IsConnected = true;
			FromPortPrototypeViewModel.IsConnected = true;
		}

		/// <summary>
		/// Updates the incompatible symbol according to the validation mechanism.
		/// </summary>
		public void UpdateCompatibilityInformation()
		{
			IList<RawMessage> list = null;
			// The message is reset on every call, so an earlier message never survives a recheck
			// or the setting being switched off.
			incompatibleErrorMessage = string.Empty;
			if (DM.Properties.Settings.Default.ShowIncompatibleConnections)
			{
				StringBuilder stringBuilder = new StringBuilder();
				list = new List<RawMessage>();
				// CheckCompatibility fills the list with its messages. A result made of exactly
				// the one ignored message counts as compatible, so it produces no symbol and no
				// message text.
				if (!Connector.CheckCompatibility(list) && !IsIgnoredMessage(list))
				{
					stringBuilder.AppendLine(Properties.Resource.SwConnectorNotCompatibleTooltip);
					foreach (RawMessage rawMessage in list)
					{
						stringBuilder.AppendLine(" - " + rawMessage.GetMessageText());
						// Example layout: header line, then " - top message", "  - child", "   -
						// grandchild". Each nesting level adds one space before the dash.
						PrepareCompatibilityErrorMessage(ref stringBuilder, rawMessage, 0);
					}

					IncompatibleSymbolVisibility = Visibility.Visible;
				}
				else
				{
					IncompatibleSymbolVisibility = Visibility.Hidden;
				}

				incompatibleErrorMessage = stringBuilder.ToString();
			}
			else
			{
				IncompatibleSymbolVisibility = Visibility.Hidden;
			}

			DoubleCollection doubleCollection;
			// This reads the getter, which also reports Hidden when the connector is hidden or the
			// symbol setting is off. In those cases the line stays solid even for an incompatible
			// connector.
			if (IncompatibleSymbolVisibility == Visibility.Hidden)
			{
				doubleCollection = null;
			}
			else
			{
				// Dash pattern of 2 drawn and 4 left out, measured by WPF in multiples of the
				// stroke thickness. With a thickness of 2 this gives 4 units drawn and 8 units
				// gap.
				doubleCollection = new DoubleCollection();
				doubleCollection.Add(2.0);
				doubleCollection.Add(4.0);
			}

			strokeDashArray = doubleCollection;
			// StrokeDashArray has no setter, so the change is announced here, with null passed as
			// the old value.
			RaisePropertyChanged("StrokeDashArray", null, strokeDashArray);
		}

		private static bool IsIgnoredMessage(IList<RawMessage> checkResult)
		{
			// Only a result made of that single message is ignored. If it comes together with any
			// other message, the whole list is shown.
			return checkResult.Count == 1 &&
				checkResult[0].MessageIdentifier == "Warning(101,700,1068)";
		}

		private void PrepareCompatibilityErrorMessage(ref StringBuilder stringBuilder, RawMessage rawMessage, int level)
		{
			foreach (RawMessage childMessage in rawMessage.ChildMessages)
			{
				// The indent is level + 1 spaces: children of a top message (level 0) get one
				// space, and their children get two.
				stringBuilder.AppendLine(GenerateWhitespaces(level + 1) + " - " + childMessage.GetMessageText());
				PrepareCompatibilityErrorMessage(ref stringBuilder, childMessage, level + 1);
			}
		}

		private string GenerateWhitespaces(int numberOfWhitespaces)
		{
			string text = string.Empty;
			// Returns numberOfWhitespaces spaces. Zero or a negative count gives an empty string.
			for (int i = 0; i < numberOfWhitespaces; i++)
			{
				text += " ";
			}

			return text;
		}

		private void ConnectorNotifyDeleted(object sender, EventArgs e)
		{
			// The connector is already deleted in the domain model, so only the diagram side is
			// cleaned up. The cleanup is grouped as one major undoable step in both the user and
			// the graphical transaction managers.
			using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("ConnectorNotifyDeleted"),
					GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.DeleteTransaction, Diagram), UserTransactionType.Major, true))
			{
				using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(Diagram, "ConnectorNotifyDeleted"))
				{
					UnregisterEvents();
					Model.RemoveLink(this);
				}
			}
		}

		private void CreateGraphicalPropertyDescriptors()
		{
			// The order of these four descriptors is the index contract used by both
			// ApplyStyleFrom overloads. Reordering or inserting shifts every later index, so
			// values taken from another connector would land on the wrong property.
			graphicalPropertyDescriptors = new List<IGraphicalPropertyDescriptor>();

			GraphicalPropertyDescriptors.Add(new BrushDescriptor(delegate (SolidColorBrush x)
			{
				FillColor = x;
			}, () => FillColor, Properties.Resource.BackgroundColorCaption));
			GraphicalPropertyDescriptors.Add(new NumericIntegerDescriptor(delegate (int x)
			{
				// The minimum and maximum thickness come from DefaultLayoutFactory and are handed
				// to the descriptor as its allowed range.
				Thickness = x;
			}, () => Thickness, Properties.Resource.ThicknessCaption, DefaultLayoutFactory.MinimumThicknessValue, DefaultLayoutFactory.MaximumThicknessValue));
			// The routing kind is exchanged as its int value. An int outside the defined members
			// falls into the default branch of the SwConnectorRoutingKind setter and gets the same
			// link settings as Custom, although IsCustomRouting then returns false.
			GraphicalPropertyDescriptors.Add(new ChoiseDescriptor(delegate (int x)
			{
				SwConnectorRoutingKind = (SwConnectorRoutingKind)x;
			}, () => (int)SwConnectorRoutingKind, SwConnectorRoutingKind, Properties.Resource.ConnectionRoutingCaption));
			GraphicalPropertyDescriptors.Add(new BooleanDescriptor(delegate (bool x)
			{
				IsVisible = x ? Visibility.Visible : Visibility.Hidden;
			}, () => IsVisible.Equals(Visibility.Visible), Properties.Resource.IsVisibleCaption));
		}

		/// <summary>
		/// Removes the connection from the diagram.
		/// </summary>
		/// <seealso cref="ICleanup.Remove" />
		public void Remove()
		{
			// Only the diagram link is removed. The connector stays in the domain model, and the
			// ports' IsConnected is left unchanged.
			UnregisterEvents();

			Model.RemoveLink(this);
		}

		/// <summary>
		/// Registers the necessary events.
		/// </summary>
		private void RegisterEvents()
		{
			// Detaching first makes registration repeatable. A C# event would otherwise hold the
			// handler twice and call it twice.
			UnregisterEvents();

			Connector.NotifyDeleted += ConnectorNotifyDeleted;

			// Each level of the reference chain is subscribed, so a change to the reference, its
			// target or its context component all reach SwConnectorChanged. Values are captured as
			// they are now; a target assigned later is not subscribed by this call.
			IAssemblySwConnector assemblySwConnector = Connector as IAssemblySwConnector;
			if (assemblySwConnector != null)
			{
				// ProviderIref.ContextComponentRef.PortPrototypeRef
				if (assemblySwConnector.ProviderIref != null)
				{
					assemblySwConnector.ProviderIref.PropertyChanged += SwConnectorChanged;

					if (assemblySwConnector.ProviderIref.Value != null)
					{
						assemblySwConnector.ProviderIref.Value.PropertyChanged += SwConnectorChanged;

						if (assemblySwConnector.ProviderIref.Value.ContextComponentRef != null)
						{
							assemblySwConnector.ProviderIref.Value.ContextComponentRef.PropertyChanged += SwConnectorChanged;
						}

						if (assemblySwConnector.ProviderIref.Value.ContextComponentRef != null)
						{
							assemblySwConnector.ProviderIref.Value.TargetPPortRef.PropertyChanged += SwConnectorChanged;
						}
					}
				}
				// RequesterIref.ContextComponentRef.PortPrototypeRef
				if (assemblySwConnector.RequesterIref != null)
				{
					assemblySwConnector.RequesterIref.PropertyChanged += SwConnectorChanged;

					if (assemblySwConnector.RequesterIref.Value != null)
					{
						assemblySwConnector.RequesterIref.Value.PropertyChanged += SwConnectorChanged;

						if (assemblySwConnector.RequesterIref.Value.ContextComponentRef != null)
						{
							assemblySwConnector.RequesterIref.Value.ContextComponentRef.PropertyChanged += SwConnectorChanged;
						}

						if (assemblySwConnector.RequesterIref.Value.ContextComponentRef != null)
						{
							assemblySwConnector.RequesterIref.Value.TargetRPortRef.PropertyChanged += SwConnectorChanged;
						}
					}
				}
			}

			IDelegationSwConnector delegationSwConnector = Connector as IDelegationSwConnector;
			if (delegationSwConnector != null)
			{
				if (delegationSwConnector.InnerPortIref != null)
				{
					delegationSwConnector.InnerPortIref.PropertyChanged += SwConnectorChanged;
					if (delegationSwConnector.InnerPortIref.Value != null)
					{
						delegationSwConnector.InnerPortIref.Value.PropertyChanged += SwConnectorChanged;
					}
				}

				if (delegationSwConnector.OuterPortRef != null)
				{
					delegationSwConnector.OuterPortRef.PropertyChanged += SwConnectorChanged;
					if (delegationSwConnector.OuterPortRef.Value != null)
					{
						delegationSwConnector.OuterPortRef.Value.PropertyChanged += SwConnectorChanged;
					}
				}
			}

			IPassThroughSwConnector passThroughSwConnector = Connector as IPassThroughSwConnector;
			if (passThroughSwConnector != null)
			{
				if (passThroughSwConnector.ProvidedOuterPortRef != null)
				{
					passThroughSwConnector.ProvidedOuterPortRef.PropertyChanged += SwConnectorChanged;
					if (passThroughSwConnector.ProvidedOuterPortRef.Value != null)
					{
						passThroughSwConnector.ProvidedOuterPortRef.Value.PropertyChanged += SwConnectorChanged;
					}
				}

				if (passThroughSwConnector.RequiredOuterPortRef != null)
				{
					passThroughSwConnector.RequiredOuterPortRef.PropertyChanged += SwConnectorChanged;
					if (passThroughSwConnector.RequiredOuterPortRef.Value != null)
					{
						passThroughSwConnector.RequiredOuterPortRef.Value.PropertyChanged += SwConnectorChanged;
					}
				}
			}
		}

		// Necessary to remove this connector link if the port prototype has changed due to an autosar operation
		private void SwConnectorChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Notifications raised by a port prototype itself are ignored. Only changes to the
			// references remove this link.
			if (sender is IPortPrototype)
			{
				return;
			}

			// The user transaction and the graphical transaction make the removal one major
			// undoable step.
			using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SwConnectorChanged"),
				GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.DeleteTransaction, Diagram), UserTransactionType.Major, true))
			{
				using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(Diagram, "SwConnectorChanged"))
				{
					UnregisterEvents();
					Model.RemoveLink(this);
					// After the link is gone, the composition's connections are recomputed from
					// the domain model against the changed reference.
					CompositionDiagramModel.UpdateCompositionSwComponentConnections();
				}
			}
		}

		private void UnregisterEvents()
		{
			// NotifyDeleted is detached even for a connector that is no longer alive. The
			// reference chain below is only walked while the connector is alive.
			Connector.NotifyDeleted -= ConnectorNotifyDeleted;

			if (!Connector.CheckIsAlive())
			{
				return;
			}

			IAssemblySwConnector assemblySwConnector = Connector as IAssemblySwConnector;
			if (assemblySwConnector != null)
			{
				// ProviderIref.ContextComponentRef.PortPrototypeRef
				if (assemblySwConnector.ProviderIref != null)
				{
					assemblySwConnector.ProviderIref.PropertyChanged -= SwConnectorChanged;

					if (assemblySwConnector.ProviderIref.Value != null)
					{
						assemblySwConnector.ProviderIref.Value.PropertyChanged -= SwConnectorChanged;

						if (assemblySwConnector.ProviderIref.Value.ContextComponentRef != null)
						{
							assemblySwConnector.ProviderIref.Value.ContextComponentRef.PropertyChanged -= SwConnectorChanged;
						}

						if (assemblySwConnector.ProviderIref.Value.ContextComponentRef != null)
						{
							assemblySwConnector.ProviderIref.Value.TargetPPortRef.PropertyChanged -= SwConnectorChanged;
						}
					}
				}
				// RequesterIref.ContextComponentRef.PortPrototypeRef
				if (assemblySwConnector.RequesterIref != null)
				{
					assemblySwConnector.RequesterIref.PropertyChanged -= SwConnectorChanged;

					if (assemblySwConnector.RequesterIref.Value != null)
					{
						assemblySwConnector.RequesterIref.Value.PropertyChanged -= SwConnectorChanged;

						if (assemblySwConnector.RequesterIref.Value.ContextComponentRef != null)
						{
							assemblySwConnector.RequesterIref.Value.ContextComponentRef.PropertyChanged -= SwConnectorChanged;
						}

						if (assemblySwConnector.RequesterIref.Value.ContextComponentRef != null)
						{
							assemblySwConnector.RequesterIref.Value.TargetRPortRef.PropertyChanged -= SwConnectorChanged;
						}
					}
				}
			}

			IDelegationSwConnector delegationSwConnector = Connector as IDelegationSwConnector;
			if (delegationSwConnector != null)
			{
				if (delegationSwConnector.InnerPortIref != null)
				{
					delegationSwConnector.InnerPortIref.PropertyChanged -= SwConnectorChanged;
					if (delegationSwConnector.InnerPortIref.Value != null)
					{
						delegationSwConnector.InnerPortIref.Value.PropertyChanged -= SwConnectorChanged;
					}
				}

				if (delegationSwConnector.OuterPortRef != null)
				{
					delegationSwConnector.OuterPortRef.PropertyChanged -= SwConnectorChanged;
					if (delegationSwConnector.OuterPortRef.Value != null)
					{
						delegationSwConnector.OuterPortRef.Value.PropertyChanged -= SwConnectorChanged;
					}
				}
			}

			IPassThroughSwConnector passThroughSwConnector = Connector as IPassThroughSwConnector;
			if (passThroughSwConnector != null)
			{
				if (passThroughSwConnector.ProvidedOuterPortRef != null)
				{
					passThroughSwConnector.ProvidedOuterPortRef.PropertyChanged -= SwConnectorChanged;
					if (passThroughSwConnector.ProvidedOuterPortRef.Value != null)
					{
						passThroughSwConnector.ProvidedOuterPortRef.Value.PropertyChanged -= SwConnectorChanged;
					}
				}

				if (passThroughSwConnector.RequiredOuterPortRef != null)
				{
					passThroughSwConnector.RequiredOuterPortRef.PropertyChanged -= SwConnectorChanged;
					if (passThroughSwConnector.RequiredOuterPortRef.Value != null)
					{
						passThroughSwConnector.RequiredOuterPortRef.Value.PropertyChanged -= SwConnectorChanged;
					}
				}
			}
		}

		/// <summary>
		/// Gets the entity which has the invoked the dialog
		/// </summary>
		/// <returns></returns>
		public IReferrable GetEntityForReferenceBrowser()
		{
			return Connector;
		}

		/// <summary>
		/// Indicates that the entity cannot be located in the project manager.
		/// </summary>
		/// <returns>Always false</returns>
		public bool CanLocateInProjectManager()
		{
			return false;
		}

		/// <summary>
		/// Indicates that the type cannot be located in the project manager.
		/// </summary>
		/// <returns>Always false</returns>
		public bool CanLocateTypeInProjectManager()
		{
			return false;
		}

		/// <summary>
		/// Determines whether this instance can call [locate in autosar project files].
		/// </summary>
		/// <returns></returns>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public bool CanLocateInAutosarProjectFiles()
		{
			// Locating in the project files is offered only for a splitable connector.
			return Connector.IsSplitable;
		}

		/// <summary>
		/// Indicates that the type cannot be located in the AUTOSAR project files.
		/// </summary>
		/// <returns>Always false</returns>
		public bool CanLocateTypeInAutosarProjectFiles()
		{
			return false;
		}

		/// <summary>
		/// Throws an exception
		/// </summary>
		/// <exception cref="NotSupportedException">Not supported</exception>
		public void LocateInProjectManager()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Throws an exception
		/// </summary>
		/// <exception cref="NotSupportedException">Not supported</exception>
		public void LocateTypeInProjectManager()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Locates the entity in autosar project files.
		/// </summary>
		/// <KeySupportedEditions>
		/// <table class="psuTable">
		/// <tr> 
		/// <th>Free</th> 
		/// <th>Desk</th>
		/// <th>RTI</th>
		/// <th>RTIMP</th>
		/// </tr>
		/// <tr> <td>
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> <td align="center">
		/// Yes
		/// </td> 
		/// </tr> </table></KeySupportedEditions>
		public void LocateInAutosarProjectFiles()
		{
			AutosarSerializerComponentAccess.AutosarSerializer.LocateInAutosarProjectFiles(Connector, true);
		}

		/// <summary>
		/// Throws an exception
		/// </summary>
		/// <exception cref="NotSupportedException">Not supported</exception>
		public void LocateTypeInAutosarProjectFiles()
		{
			throw new NotSupportedException();
		}
	}
}
