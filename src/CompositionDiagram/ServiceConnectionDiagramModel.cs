using System.Collections.Generic;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Northwoods.GoXam.Model;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
   #region Interface
   /// <summary>
   /// Specifies the composition diagram for service connections.
   /// </summary>
   internal class ServiceConnectionDiagramModel : CompositionDiagramModel
   {
      #region Initialization/clean-up

      /// <summary>
      /// Initializes a new instance of the <see cref="ServiceConnectionDiagramModel"/> class.
      /// </summary>
      /// <param name="graphicalCompositionDiagram">The <see cref="IGraphicalCompositionDiagram"/>.</param>
      /// <param name="diagram">The <see cref="Northwoods.GoXam.Diagram"/>.</param>
      /// <param name="serviceConnectionDiagram">The <see cref="ServiceConnectionDiagram"/>.</param>
      /// <param name="ecuConfiguration">The <see cref="IEcuConfiguration"/>.</param>
      /// <param name="contextObject">The context object.</param>
      /// <param name="forceUpdateFunction"> Action to force update after undo and redo steps </param>
      public ServiceConnectionDiagramModel(IGraphicalCompositionDiagram graphicalCompositionDiagram, Northwoods.GoXam.Diagram diagram, IDiagram serviceConnectionDiagram, IEcuConfiguration ecuConfiguration, IBaseElement contextObject, System.Action forceUpdateFunction) : 
         base(graphicalCompositionDiagram, diagram, serviceConnectionDiagram, contextObject, forceUpdateFunction)
      {
         // MayEdit depends on this value. The setter is public, so it can be replaced after
         // construction.
         EcuConfiguration = ecuConfiguration;
      }

      /// <summary>
      /// Gets the ECU configuration.
      /// </summary>
      public IEcuConfiguration EcuConfiguration { get; set; }
      #endregion

      #region Methods

      /// <summary>
      /// Returns the composition diagram role.
      /// </summary>
      /// <returns>Returns the role of ther composition diagram.</returns>
      protected override CompositionDiagramRole GetCompositionDiagramRole()
      {
         // This role identifies the model as the service connection variant of the composition
         // diagram.
         return CompositionDiagramRole.ServiceConnectionDiagram;
      }

      /// <summary>
      /// Specifies whether the diagram can add a composition sw connector.
      /// </summary>
      /// <returns>
      /// True if the diagram can add a composition sw connector.
      /// </returns>
      public override bool CanAddDelegationSwConnetors()
      {
         // Delegation connectors are never offered on this diagram.
         return false;
      }

      /// <summary>
      /// Specifies whether the diagram can add a passthrough connector.
      /// </summary>
      /// <returns>
      /// True if the diagram can add a passthrough connector.
      /// </returns>
      public override bool CanAddPassThroughtSwConnetors()
      {
         // Pass-through connectors are never offered on this diagram.
         return false;
      }

      /// <summary>
      /// Specifies whether the diagram can add a p-port prototype.
      /// </summary>
      /// <returns>
      /// True if the diagram can add a p-port prototype.
      /// </returns>
      public override bool CanAddPPortPrototype()
      {
         // Ports cannot be added here. This override and the r-port and pr-port overrides all
         // return false.
         return false;
      }

      /// <summary>
      /// Supports the diagram delegation pr port prototype.
      /// </summary>
      /// <returns>
      /// True if diagram supports delegation pr port prototype.
      /// </returns>
      public override bool SupportsDelegationPrPortPrototype()
      {
         // Outer pr-ports are not supported, and neither are outer p-ports or r-ports.
         return false;
      }

      /// <summary>
      /// Indicates whether an element from the project manager can be added.
      /// </summary>
      /// <param name="elementsToCheck">The list of elements to check.</param>
      /// <returns>True if the dropped element(s) can be added to the diagram, false otherwise.</returns>
      public override bool CheckArElementsDragFromProjectManager(IList<IBaseElement> elementsToCheck)
      {
         // The base rules run first, and a rejection there can never be overridden by this
         // diagram.
         if (!base.CheckArElementsDragFromProjectManager(elementsToCheck))
         {
            return false;
         }

         // check whether service sw component type is dragged
         foreach (ISwComponentType swComponentType in elementsToCheck.OfType<ISwComponentType>())
         {
            // Only service, ECU abstraction and complex device driver component types may be
            // dropped. A single other type rejects the whole drop; for example, one service type
            // together with one application type returns false.
            if (!(swComponentType is IServiceSwComponentType) && !(swComponentType is IEcuAbstractionSwComponentType) && !(swComponentType is IComplexDeviceDriverSwComponentType))
            {
               return false;
            }
         }
         // Reached when the base accepts and no dropped component type falls outside the allowed
         // set.
         return true;
      }

      /// <summary>
      /// Indicates whether a r-port prototype can be added.
      /// </summary>
      /// <returns>True if an r-port prototype can be added, false otherwise.</returns>
      public override bool CanAddRPortPrototype()
      {
         return false;
      }

      /// <summary>
      /// Indicates whether a pr-port prototype can be added.
      /// </summary>
      /// <returns>True if a pr-port prototype can be added, false otherwise.</returns>
      public override bool CanAddPrPortPrototype()
      {
         return false;
      }

      /// <summary>
      /// Indicates whether the diagram supports application-sw-component-type references of sw-component prototypes.
      /// </summary>
      /// <returns>True if the diagram supports application-sw-component-type references of sw-component prototypes, false otherwise.</returns>
      public override bool CanAddSwComponentPrototypeWithApplicationSwComponentTypeReference()
      {
         // Prototypes referencing application, composition, parameter, sensor-actuator or
         // service-proxy types cannot be added here. Each of those overrides returns false.
         return false;
      }

      /// <summary>
      /// Indicates whether the diagram supports composition-sw-component-type references of sw-component prototypes.
      /// </summary>
      /// <returns>True if the diagram supports composition-sw-component-type references of sw-component prototypes, false otherwise.</returns>
      public override bool CanAddSwComponentPrototypeWithCompositionSwComponentTypeReference()
      {
         return false;
      }

      /// <summary>
      /// Indicates whether the diagram supports parameter-sw-component-type references of sw-component prototypes.
      /// </summary>
      /// <returns>True if the diagram supports parameter-sw-component-type references of sw-component prototypes, false otherwise.</returns>
      public override bool CanAddSwComponentPrototypeWithParameterSwComponentTypeReference()
      {
         return false;
      }

      /// <summary>
      /// Indicates whether the diagram supports sensor-actuator-sw-component-type references of sw-component prototypes.
      /// </summary>
      /// <returns>True if the diagram supports sensor-actuator-sw-component-type references of sw-component prototypes, false otherwise.</returns>
      public override bool CanAddSwComponentPrototypeWithSensorActuatorSwComponentTypeReference()
      {
         return false;
      }

      /// <summary>
      /// Indicates whether the diagram supports service-proxy-sw-component-type references of sw-component prototypes.
      /// </summary>
      /// <returns>False because the diagram does not support service-proxy-sw-component-type references of sw-component prototypes.</returns>
      public override bool CanAddSwComponentPrototypeWithServiceProxySwComponentTypeReference()
      {
         return false;
      }

      /// <summary>
      /// Checks whether a port prototype may be edited or not.
      /// </summary>
      /// <param name="portprototype">The port prototype to check.</param>
      /// <returns>True if the port prototype can be edited, false otherwise.</returns>
      public override bool MayEdit(IPortPrototype portprototype)
      {
         // The lookup runs inside a read-only user transaction that is disposed when the method
         // returns. The handle is discarded because nothing else uses it.
         using (_ = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("MayEdit"),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName("GetIsDerivedFromSourceSystemInformationTransaction", GetDiagram()), UserTransactionType.ReadOnlyTransaction))
         {
            // Elements derived from the source system are locked, so the result is the negation.
            // EcuConfiguration must be set before this is called, because it is dereferenced
            // without a check.
            return !EcuConfiguration.IsDerivedFromSourceSystem(portprototype);
         }
      }

      /// <summary>
      /// Checks whether a sw component prototype may be edited or not.
      /// </summary>
      /// <param name="swComponentPrototype">The sw component prototype to check.</param>
      /// <returns>True if the sw component prototype can be edited, false otherwise.</returns>
      public override bool MayEdit(ISwComponentPrototype swComponentPrototype)
      {
         using (_ = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("MayEdit"),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName("GetIsDerivedFromSourceSystemInformationTransaction", GetDiagram()), UserTransactionType.ReadOnlyTransaction))
         {
            // Same rule as for port prototypes: anything derived from the source system may not be
            // edited here.
            return !EcuConfiguration.IsDerivedFromSourceSystem(swComponentPrototype);
         }
      }

      /// <summary>
      /// Checks whether a sw connector may be edited or not.
      /// </summary>
      /// <param name="swConnector">The sw connector to check.</param>
      /// <returns>True if the SW connector can be edited, false otherwise.</returns>
      public override bool MayEdit(ISwConnector swConnector)
      {
         // The transaction is held only so that it is disposed when the method leaves, including
         // on each early return.
         using (_ = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("MayEdit"),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName("GetIsDerivedFromSourceSystemInformationTransaction", GetDiagram()), UserTransactionType.ReadOnlyTransaction))
         {
            // Only assembly connectors can ever be edited here. Every other connector kind is
            // refused without looking at its ends.
            if (swConnector is not IAssemblySwConnector)
            {
               return false;
            }

            // only assembly sw connectors with sw component prototype tails can be edited
            if (swConnector.GetLeftComponentPrototype() == null || swConnector.GetRightComponentPrototype() == null)
            {
               return false;
            }
            // The connector counts as editable when either end is editable, not only when both
            // are. Each nested MayEdit call opens its own read-only transaction inside the one
            // already open here.
            return MayEdit(swConnector.GetLeftComponentPrototype()) || MayEdit(swConnector.GetRightComponentPrototype());
         }
      }

      /// <summary>
      /// Opens the Associated Help Desk page.
      /// </summary>
      public override void OpenAssociatedHelpDeskPage()
      {
         // This opens the help page for the service connection diagram, not the general
         // composition diagram page.
         DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.ServiceConnectionDiagram);
      }

      /// <summary>
      /// Specifies whether the diagram supports NvBlockComponents.
      /// </summary>
      /// <returns>True if the diagram supports NvBlockComponents, false otherwise.</returns>
      public override bool SupportsComponentPrototypeWithNvBlockSwComponentTypeReference()
      {
         // Together with the next override, NvBlock component types are the only prototype type
         // references among these overrides that this diagram reports as supported.
         return true;
      }

      /// <summary>
      /// Specifies whether the diagram supports SwComponentPrototype typed by NvBlockSwComponentType.
      /// </summary>
      /// <returns>True if the diagram supports SwComponentPrototype typed by NvBlockSwComponentType, false otherwise.</returns>
      public override bool CanAddSwComponentPrototypeWithNvBlockSwComponentTypeReference()
      {
         return true;
      }

      /// <summary>
      /// Specifies whether the diagram supports ApplicationSwComponentPrototypes.
      /// </summary>
      /// <returns>False because the diagram does not support ApplicationSwComponentPrototypes.</returns>
      public override bool SupportsSwComponentPrototypeWithApplicationSwComponentTypeReference()
      {
         return false;
      }

      /// <summary>
      /// Specifies whether the diagram supports CompositionSwComponentPrototypes.
      /// </summary>
      /// <returns>False because the diagram does not support CompositionSwComponentPrototypes.</returns>
      public override bool SupportsSwComponentPrototypeWithCompositionSwComponentTypeReference()
      {
         return false;
      }

      /// <summary>
      /// Specifies whether the diagram supports ParameterSwComponentPrototypes.
      /// </summary>
      /// <returns>False because the diagram does not support ParameterSwComponentPrototypes.</returns>
      public override bool SupportsSwComponentPrototypeWithParameterSwComponentTypeReference()
      {
         return false;
      }

      /// <summary>
      /// Specifies whether the diagram supports SensorActuatorSwComponentPrototypes.
      /// </summary>
      /// <returns>False because the diagram does not support SensorActuatorSwComponentPrototypes.</returns>
      public override bool SupportsSwComponentPrototypeWithSensorActuatorSwComponentTypeReference()
      {
         return false;
      }

      /// <summary>
      /// Specifies whether the diagram supports SwComponentPrototype that have a ServiceProxySwComponentType as type reference .
      /// </summary>
      /// <returns>False because the diagram does not support ServiceProxySwComponentPrototypes.</returns>
      public override bool SupportsSwComponentPrototypeWithServiceProxySwComponentTypeReference()
      {
         return false;
      }

      /// <summary>
      /// Specifies whether the diagram supports SwComponentPrototype that have a AdaptiveApplicationSwComponentType as type reference .
      /// </summary>
      /// <returns>False because the diagram does not support AdaptiveApplicationSwComponentPrototypes.</returns>
      public override bool SupportsSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference()
      {
         // Adaptive application types are rejected as well, alongside the other classic type
         // references above.
         return false;
      }

      /// <summary>
      /// Specifies whether the diagram supports outer p-port prototypes.
      /// </summary>
      /// <returns>False because the diagram does not support any outer PortPrototypes.</returns>
      public override bool SupportsDelegationPPortPrototype()
      {
         return false;
      }

      /// <summary>
      /// Specifies whether the diagram supports outer r-port prototypes.
      /// </summary>
      /// <returns>False because the diagram does not support any outer PortPrototypes.</returns>
      public override bool SupportsDelegationRPortPrototype()
      {
         return false;
      }

      /// <summary>
      /// Specifies whether the diagram supports paste operation of domain model entities that are copied from a system composition diagram, software composition diagram or mapping diagram.
      /// </summary>
      /// <returns>False because the diagram does not support paste from a diagram with domain model entities.</returns>
      public override bool SupportsPasteOfDomainModelEntities()
      {
         // Domain model entities copied from other diagrams cannot be pasted into this one.
         return false;
      }
      #endregion
   }
   #endregion
}
