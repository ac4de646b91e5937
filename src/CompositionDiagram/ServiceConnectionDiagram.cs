/*
 * Shows the composition diagram for service connections and ties its view to an ECU configuration.
 * The constructor installs a service-specific linking tool, passes the ECU configuration to the
 * ServiceConnectionDiagramModel, and subscribes to the configuration's AsyncReason changes and to
 * the message's Synchronize button; UnregisterEvents detaches the same two handlers. While
 * AsyncReason is not None, UpdateAsyncMessage disables and dims the view and shows the message.
 * The Synchronize handler regenerates the ECU system and refreshes connections and port
 * information inside one atomic transaction. PopulateDiagram lets the user pick component
 * prototypes and ports through a categorised selection dialog, adds them at the origin and then
 * lays the diagram out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using Northwoods.GoXam.Tool;
using Northwoods.GoXam.Model;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Tool;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.DomainDialogs;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.DomainModel.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.SwComponentTypeSubtypes;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
   #region Interface
   #region Class ServiceConnectionDiagram

   /// <summary>
   /// Specifies the composition diagram for service connections.
   /// </summary>
   internal class ServiceConnectionDiagram : CompositionDiagram
   {
      #region Attributes

      /// <summary>
      /// Gets the ECU configuration that is part of the diagram.
      /// </summary>
      private readonly IEcuConfiguration ecuConfiguration;
      #endregion

      #region Initialization/clean-up

      /// <summary>
      /// Initializes a new instance of a ServiceConnectionDiagram.
      /// </summary>
      /// <param name="graphicalCompositionDiagram">The composition diagram that stores the graphical information.</param>
      /// <param name="ecuConfiguration">The <see cref="IEcuConfiguration"/>.</param>
      /// <param name="contextObject">The context object.</param>
      /// <param name="window">The window.</param>
      public ServiceConnectionDiagram(IGraphicalServiceConnectionDiagram graphicalCompositionDiagram, IEcuConfiguration ecuConfiguration, IBaseElement contextObject, IWindow window) 
         : base(graphicalCompositionDiagram, contextObject, window)
      {
         // The base constructor has already run by this point, so anything it did before this
         // assignment saw the field still unset.
         this.ecuConfiguration = ecuConfiguration;

         // Set alternate linking tool for service connection diagrams
         compositionDiagramView.LinkingTool = new ServiceConnectionDiagramLinkingTool(this);
         
         // Setting the configuration here ensures the model holds it whenever InitializeModel ran
         // relative to the field assignment above. The 'as' cast yields null for any other model
         // type, and the guard then skips the assignment.
         ServiceConnectionDiagramModel serviceConnectonDiagramModel = compositionDiagramView.Model as ServiceConnectionDiagramModel;
         if (serviceConnectonDiagramModel != null)
         {
            serviceConnectonDiagramModel.EcuConfiguration = ecuConfiguration;
         }

         // Runs last so the null check in RegisterEvents sees the assigned configuration.
         RegisterEvents();
      }
      #endregion

      #region Methods of interfaces

      #region IDiagram

      /// <summary>
      /// Gets the composition diagram role.
      /// </summary>
      /// <returns>The diagram role.</returns>
      public override CompositionDiagramRole CompositionDiagramRole
      {
         get { return CompositionDiagramRole.ServiceConnectionDiagram; }
      }

      /// <summary>
      /// Gets from the diagram model the DiagramKind.
      /// </summary>
      /// <returns>The diagram kind depending on the diagram model.</returns>
      public override DiagramKind DiagramKind
      {
         get { return DiagramKind.ServiceConnectionDiagram; }
      }
      #endregion
      #endregion

      #region Attributes: Get-accessor

      /// <summary>
      /// Gets the ECU configuration.
      /// </summary>
      public IEcuConfiguration EcuConfiguration
      {
         get { return ecuConfiguration; }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Initializes the diagram model.
      /// </summary>
      /// <param name="graphicalDiagram">The diagram to initialize the diagram model.</param>
      /// <param name="contextObject">The context object.</param>
      protected override void InitializeModel(IGraphicalCompositionDiagram graphicalDiagram, IBaseElement contextObject)
      {
         // The lambda is the model's force-update action, which runs after undo and redo steps. It
         // refreshes the print preview grid and clears stale toolbar search hits that may point at
         // nodes the step replaced.
         compositionDiagramView.Model = new ServiceConnectionDiagramModel(graphicalDiagram, compositionDiagramView, this, ecuConfiguration, contextObject, () =>
            {
               UpdatePrintPreviewGrid();
               // Reset search results list
               diagramToolbar.ResetSearchResult();
            });
      }

      /// <summary>
      /// Registers events.
      /// </summary>
      protected override void RegisterEvents()
      {
         base.RegisterEvents();
         // Each subscription here is paired with a removal in UnregisterEvents. Skipping that
         // removal would leave the button and the configuration holding references to this
         // diagram.
         AsyncSoftwareArchitectureMessage.Synchronize.Click += SynchronizeClick;
         // The configuration may be null, so the AsyncReason subscription is made only when one
         // exists.
         if (ecuConfiguration != null)
         {
            ecuConfiguration.AsyncReason.PropertyChanged += AsyncReasonPropertyChanged;
         }
      }

      /// <summary>
      /// Unregisters events.
      /// </summary>
      protected override void UnregisterEvents()
      {
         base.UnregisterEvents();
         AsyncSoftwareArchitectureMessage.Synchronize.Click -= SynchronizeClick;
         if (ecuConfiguration != null)
         {
            ecuConfiguration.AsyncReason.PropertyChanged -= AsyncReasonPropertyChanged;
         }
      }

      /// <summary>
      /// Called when async reason property changed.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The event argument.</param>
      private void AsyncReasonPropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         // Any property change on AsyncReason re-evaluates the whole message state rather than
         // inspecting which property changed.
         UpdateAsyncMessage();
      }

      /// <summary>
      /// Updates the async message.
      /// </summary>
      public void UpdateAsyncMessage()
      {
         // Any reason other than None locks the diagram until the user synchronizes.
         if (ecuConfiguration.AsyncReason.Value != AsyncReasonEnum.None)
         {
            compositionDiagramView.IsEnabled = false;
            // Half opacity dims the disabled view behind the message.
            compositionDiagramView.Opacity = 0.5;
            AsyncSoftwareArchitectureMessage.Visibility = Visibility.Visible;
         }
         else
         {
            compositionDiagramView.IsEnabled = true;
            compositionDiagramView.Opacity = 1.0;
            // Hidden, unlike Collapsed, keeps the message's layout space reserved.
            AsyncSoftwareArchitectureMessage.Visibility = Visibility.Hidden;
         }
      }

      /// <summary>
      /// Synchronizes the diagram with the ECU configuration.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The event argument.</param>
      private void SynchronizeClick(object sender, RoutedEventArgs e)
      {
         // All four steps share one atomic user transaction, so they take effect as a single step.
         using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SynchronizeClick"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.UpdateOrCreateEcuSystemTransaction, this), UserTransactionType.AtomarUserTransaction))
         {
            EcuSystemGenerator.UpdateOrCreateEcuSystem(ecuConfiguration, null);
            // These refreshes follow the ECU system update so that they work on the regenerated
            // data.
            UpdateCompositionSwComponentConnections();
            UpdateCompatibilityInformation();

            // update the Vecu connected information on port prototypes
            UpdatePortPrototypeConnectedInformation();
         }
      }

      /// <summary>
      ///  Gets the servervices by a filter dialog and then adds them to the diagram
      /// </summary>
      public override bool PopulateDiagram()
      {
         // The transaction stays open for the entire method, including while the dialog is shown;
         // it is disposed on every return path inside the block.
         using (_ = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("PopulateDiagram"),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.PopulateDiagramTransaction, this), UserTransactionType.AtomarUserTransaction))
         {
            // Get the delegate port list
            var delegationPortList = CompositionDiagramModel.GraphicalCompositionDiagram.Composition.Ports.ToList();
            // Holds the entities of the composition that already appear in some diagram. The
            // "without diagram" categories exclude these.
            var allEntitiesWithDiagramWithinCompositionList = ProvidedPorts.DiagramManager.GetAllUsedDiagramEntities(CompositionDiagramModel.GraphicalCompositionDiagram.Composition);

            // Initialize the service connection diagram
            if (Model is ServiceConnectionDiagramModel serviceConnectionDiagramModel)
            {
               // The tree is rooted at the ECU flat view. ElementFilter limits the visible items
               // to component prototypes and ports. Each category is a predicate that the dialog
               // evaluates per element.
               var selectionDialogConfiguration = new SelectionDialogConfiguration<IIdentifiable>
               {
                  RootElement = serviceConnectionDiagramModel.EcuConfiguration.GetEcuFlatViewType(),

                  SelectionMode = SelectionMode.Multiple,
                  ContextElement = Model.ContextObject,
                  ShowPropertyView = false,
                  IsExpanded = true,
                  DialogTitle = Resource.CreateNewDiagramCaption,
                  CategoryAreaWidth = 250.0d,
                  ElementFilter = x => x is ISwComponentPrototype || x is IPortPrototype,
                  HeaderInfoText = Resource.CreateDiagramDialogHeaderInfoText,
                  EcuConfiguration = serviceConnectionDiagramModel.EcuConfiguration,

                  Categories = new List<FilterCategoryItem>
                  {
                     new(x =>
                     {
                        if (x is not ISwComponentPrototype swComponentPrototype)
                        {
                           return false;
                        }
                        // Wraps the prototype in a one-element list and delegates to the model's
                        // drag-and-drop acceptance check.
                        return CompositionDiagramModel.CheckArElementsDragFromProjectManager(new List<IBaseElement>{swComponentPrototype});
                     }, 
                     Resource.SwComponentPrototypesCaption, 
                     Resource.AddExistingDialogHeaderSwComponentPrototypesToServiceConnectionDiagramCategoryDescription, 
                     DomainImages.GenericArElement.Source),
                     new(x =>
                     {// SwComponentPrototypes without diagram
                        if (x is not ISwComponentPrototype swComponentPrototype)
                        {
                           return false;
                        }
                        // Matches only prototypes owned directly by this composition that are not
                        // yet shown in any diagram.
                        return swComponentPrototype.Owner == CompositionDiagramModel.GraphicalCompositionDiagram.Composition &&
                              !allEntitiesWithDiagramWithinCompositionList.Contains(x);
                     },
                     Resource.SwComponentPrototypesWithoutDiagramCaption,
                     Resource.AddExistingDialogSwComponentPrototypesWithoutDiagramToServiceConnectionDiagramCategoryDescription, 
                     DomainImages.GenericArElement.Source),
                     new(x =>
                     {// delegation port prototypes
                        if (x is not IPortPrototype portPrototype)
                        {
                           return false;
                        } 
                        // Matches outer ports of this composition that are not yet shown in any
                        // diagram.
                        return portPrototype.Owner == CompositionDiagramModel.GraphicalCompositionDiagram.Composition && 
                               !allEntitiesWithDiagramWithinCompositionList.Contains(x);
                     },
                     Resource.DelegationPortPrototypesCaption, 
                     Resource.AddExistingDialogDelegationPortPrototypesToServiceConnectionDiagramCategoryDescription, 
                     DomainImages.GenericArElement.Source),
                     new(x =>
                     {// delegation port prototypes without diagram
                        if (x is not IPortPrototype portPrototype)
                        {
                           return false;
                        } 
                        return portPrototype.Owner == CompositionDiagramModel.GraphicalCompositionDiagram.Composition && 
                               !allEntitiesWithDiagramWithinCompositionList.Contains(x);
                     },
                     Resource.DelegationPortPrototypesWithoutDiagram, 
                     Resource.AddExistingDialogDelegationPortPrototypesWithoutDiagramToServiceConnectionDiagramCategoryDescription, 
                     DomainImages.GenericArElement.Source),
                     new(x =>
                     {// unconnected delegation port prototypes
                        if (x is not IPortPrototype portPrototype)
                        {
                           return false;
                        }
                        // The lambda captures delegationPortList itself, and the loops below prune
                        // it before the dialog opens. The category therefore sees only outer ports
                        // that no delegation or pass-through connector references. Example: with
                        // ports A, B and C and one delegation connector whose outer port is A, the
                        // category matches B and C.
                        return portPrototype.Owner == CompositionDiagramModel.GraphicalCompositionDiagram.Composition && 
                               delegationPortList.Contains(x);
                     }, 
                     Resource.UnconnectedDelegationPortPrototypesCaption, 
                     Resource.AddExistingDialogUnconnectedDelegationPortPrototypesToServiceConnectionDiagramCategoryDescription, 
                     DomainImages.GenericArElement.Source)
                  }
               };
               
               // Removes every outer port referenced by a delegation connector.
               foreach (var delegationSwConnector in CompositionDiagramModel.GraphicalCompositionDiagram.Composition.Connectors.OfType<IDelegationSwConnector>())
               {
                  // The outer port reference may be unset; only a set value is removed.
                  if (delegationSwConnector.OuterPortRef.Value != null)
                  {
                     delegationPortList.Remove(delegationSwConnector.OuterPortRef.Value);
                  }
               }

               // A pass-through connector references two outer ports, so both are removed.
               foreach (var passThroughSwConnector in CompositionDiagramModel.GraphicalCompositionDiagram.Composition.Connectors.OfType<IPassThroughSwConnector>())
               {
                  delegationPortList.Remove(passThroughSwConnector.ProvidedOuterPortRef.Value);
                  delegationPortList.Remove(passThroughSwConnector.RequiredOuterPortRef.Value);
               }

               // The result converts to a boolean, and the branch below runs only when it converts
               // to true.
               SelectionDialogResult result = DialogManagerComponentAccess.DialogManager.ShowSelectionDialog(selectionDialogConfiguration);
               if (result)
               {
                  // The progress bar opened here is closed at the end of this branch.
                  ProgressBarSet progressBarSet = ProgressDialogManager.OpenProgressBar(ProgressBarSettings.Create(Resource.AddElementsTransaction));

                  // Every selected element is added at the origin (0, 0); the layout call below
                  // positions them.
                  foreach (var swComponentType in result.GetSelectedElements().OfType<ISwComponentType>())
                  {
                     ProgressDialogManager.ReportProgress(progressBarSet, Resource.AddingElementCaption + swComponentType.ShortName.Value + Resource.DotsCaption);
                     CompositionDiagramModel.AddSwComponentType(swComponentType, new Point(0, 0));
                  }

                  // Component types are added first, then prototypes, and ports last.
                  foreach (var swComponentPrototype in result.GetSelectedElements().OfType<ISwComponentPrototype>())
                  {
                     ProgressDialogManager.ReportProgress(progressBarSet, Resource.AddingElementCaption + swComponentPrototype.ShortName.Value + Resource.DotsCaption);
                     CompositionDiagramModel.AddSwComponentPrototype(swComponentPrototype, new Point(0, 0));
                  }

                  foreach (var portPrototype in result.GetSelectedElements().OfType<IPortPrototype>())
                  {
                     ProgressDialogManager.ReportProgress(progressBarSet, Resource.AddingElementCaption + portPrototype.ShortName.Value + Resource.DotsCaption);
                     CompositionDiagramModel.AddPortPrototype(portPrototype, new Point(0, 0));
                  }

                  ProgressDialogManager.ReportProgress(progressBarSet, Resource.AutoLayoutTransaction);
                  // These refreshes run after all additions so that they cover every newly added
                  // node.
                  CompositionDiagramModel.UpdateCompatibilityInformation();
                  CompositionDiagramModel.UpdatePortPrototypeConnectedInformation();
                  // The layered digraph layout spreads out the nodes that were all stacked at the
                  // origin.
                  ExecuteLayeredDigraphLayout();

                  ProgressDialogManager.CloseProgressBar(progressBarSet);
                  progressBarSet = null;
               }
               // Returns the negation of the dialog outcome, so a confirmed selection yields false
               // and any other outcome yields true.
               return !result;
            }
         }
         // Reached when the model is not a ServiceConnectionDiagramModel; in that case no dialog
         // is shown.
         return true;
      }

      /// <summary>
      /// Reloads the diagram.
      /// </summary>
      /// <param name="undoRedoStep">The undo transaction.</param>
      /// <param name="name">Name of the element.</param>
      /// <returns>The AutoResetEvent.</returns>
      public override System.Threading.WaitHandle ReloadDiagram(UndoRedoStep undoRedoStep, String name)
      {
         System.Threading.WaitHandle waitHandle = base.ReloadDiagram(undoRedoStep, name);
         // Re-applies the enabled, opacity and message state from the current AsyncReason after
         // the base reload. The base wait handle is returned unchanged.
         UpdateAsyncMessage();
         return waitHandle;
      }
      #endregion
   }
   #endregion
   #endregion
}
