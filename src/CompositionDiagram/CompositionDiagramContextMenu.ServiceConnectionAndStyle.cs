/*
 * Context-menu handlers for a composition diagram: adding existing component prototypes and ports
 * to a service connection diagram through a filtered selection dialog, copying and applying
 * element styles, changing z-order, resetting connector routes, opening the port connection
 * editor, and copying the diagram or an image of it. The handlers that change the diagram open a
 * user transaction and, inside it, a graphical undo transaction bound to compositionDiagram, so
 * both are closed by the nested using blocks. They share the menu's fields: the elements being
 * acted on, the diagram control, its model and the last input position. The two style handlers
 * share state through StyleManager: copy stores the source element, and apply later reads it, so
 * copy has to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using torneTec.SystemDesk.Components.DiagramManager.DiagramExport;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Properties;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

using Northwoods.GoXam;
using Northwoods.GoXam.Model;

using ItemsControl = System.Windows.Controls.ItemsControl;
using Binding = System.Windows.Data.Binding;
using SelectionDialogResult = torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.SelectionDialogResult;
using SelectionMode = torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.SelectionMode;
using TransactionManager = torneTec.SystemDesk.Core.UserTransactionManager;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
  internal partial class CompositionDiagramContextMenu
  {
    private void AddExistingSwComponentPrototypesToServiceConnectionDiagramClick(object sender, RoutedEventArgs e)
    {
      // The outer user transaction spans the whole handler, including the dialog. The graphical
      // undo transaction is opened further down, and only after the dialog has been confirmed.
      using (TransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(MethodInfo.GetCurrentMethod().Name),
        GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddExistingElementsTransaction, compositionDiagram)))
      {
        // Holds the SdIds of nodes already shown on this diagram. Every category filter below
        // rejects an element whose SdId is in this set, so nothing can be added twice.
        HashSet<string> sdIdList = new HashSet<string>();
        List<Part> parts = new List<Part>();
        List<DiagramBaseNodeViewModel> viewModels = new List<DiagramBaseNodeViewModel>();
        // Starts out as every port of the composition. The loops after the category list remove
        // ports that have connectors, which leaves only unconnected ones for the last category.
        List<IPortPrototype> delegationPortList = ((ISwComponentType)this.diagramModel.GraphicalCompositionDiagram.Composition).Ports.ToList();
        // Elements of the composition that already appear in some diagram. Two of the categories
        // use it to offer only elements that have no diagram yet.
        List<IBaseElement> allEntitiesWithDiagramWithhinCompositionList = ProvidedPorts.DiagramManager.GetAllUsedDiagramEntities(this.diagramModel.GraphicalCompositionDiagram.Composition);

        // For any other diagram model the handler does nothing beyond opening and closing the
        // outer transaction.
        if (this.diagramModel is ServiceConnectionDiagramModel serviceConnectionDiagramModel)
        {
          SelectionDialogConfiguration<IIdentifiable> filteredSelectionDialogConfiguration =
            new SelectionDialogConfiguration<IIdentifiable>
            {
              RootElement = serviceConnectionDiagramModel.EcuConfiguration.GetEcuFlatViewType(),
              SelectionMode = SelectionMode.MultiSelection,
              ContextElement = this.diagramModel.ContextObject,
              ShowPropertyView = false,
              IsExpanded = true,
              DialogTitle = Resource.AddExistingElementsCaption,
              CategoryAreaWidth = 250,
              ElementFilter = (x => x is ISwComponentPrototype || x is IPortPrototype),
              HeaderInfoText = Resource.AddExistingDialogHeaderInfoText,
              EcuConfiguration = serviceConnectionDiagramModel.EcuConfiguration
            };

          // Union removes duplicate SdIds between the two node kinds, and the HashSet would absorb
          // any that remain.
          foreach (string sdId in this.diagram.Model.NodesSource.OfType<SwComponentPrototypeViewModel>().Select(x => x.SdId)
            .Union(this.diagram.Model.NodesSource.OfType<DelegationPortPrototypeViewModel>().Select(x => x.SdId)).ToList())
          {
            sdIdList.Add(sdId);
          }

          // The category predicates are lambdas that capture sdIdList and delegationPortList. They
          // run when the dialog evaluates them, so the list changes made after this assignment
          // still take effect.
          filteredSelectionDialogConfiguration.Categories = new List<FilterCategoryItem>
          {
            new FilterCategoryItem(item =>
              {
                // Offers prototypes not yet on the diagram, but only if the model accepts them
                // under the same check it uses for drag and drop from the project manager.
                if (item is ISwComponentPrototype iSwComponentPrototype)
                {
                  if (sdIdList.Contains(iSwComponentPrototype.SdId.ToString()) == false)
                  {
                    return this.diagramModel.CheckArElementsDragFromProjectManager(new List<IBaseElement>
                    {
                      iSwComponentPrototype
                    });
                  }
                }

                return false;
              }, 
              Resource.SwComponentPrototypesCaption,
              Resource.AddExistingDialogHeaderSwComponentPrototypesToServiceConnectionDiagramCategoryDescription,
              DomainImages.GenericArElement.Source),
            new FilterCategoryItem(item =>
            {
              // Offers prototypes owned directly by this composition that appear in no diagram and
              // are not on this one. For example, a prototype owned by a nested composition fails
              // the Owner test.
              if (item is ISwComponentPrototype swComponentPrototypes)
              {
                return ((IBaseElement) swComponentPrototypes).Owner == this.diagramModel.GraphicalCompositionDiagram.Composition && 
                       allEntitiesWithDiagramWithhinCompositionList.Contains(item) == false && 
                       sdIdList.Contains(swComponentPrototypes.SdId.ToString()) == false;
              }

              return false;
            }, Resource.SwComponentPrototypesWithoutDiagramCaption,
              Resource.AddExistingDialogSwComponentPrototypesWithoutDiagramToServiceConnectionDiagramCategoryDescription,
              DomainImages.GenericArElement.Source),
            new FilterCategoryItem(item =>
            {
              // Offers ports owned by the composition that are neither used in any diagram nor
              // already on this diagram.
              if (item is IPortPrototype delegationPortPrototypes)
              {
                return ((IBaseElement) delegationPortPrototypes).Owner == this.diagramModel.GraphicalCompositionDiagram.Composition && 
                       allEntitiesWithDiagramWithhinCompositionList.Contains(item) == false && 
                       sdIdList.Contains(((IBaseElement) delegationPortPrototypes).SdId.ToString()) == false;
              }

              return false;
            }, Resource.DelegationPortPrototypesCaption,
              Resource.AddExistingDialogDelegationPortPrototypesToServiceConnectionDiagramCategoryDescription,
              DomainImages.GenericArElement.Source),
            new FilterCategoryItem(item =>
            {
              // Uses the same three conditions as the previous predicate, only checked in a
              // different order.
              if (item is IPortPrototype delegationPortPrototypes)
              {
                return ((IBaseElement) delegationPortPrototypes).Owner == this.diagramModel.GraphicalCompositionDiagram.Composition && 
                       sdIdList.Contains(((IBaseElement) delegationPortPrototypes).SdId.ToString()) == false &&
                       allEntitiesWithDiagramWithhinCompositionList.Contains(item) == false;
              }

              return false;
            }, Resource.DelegationPortPrototypesWithoutDiagram,
              Resource.AddExistingDialogDelegationPortPrototypesWithoutDiagramToServiceConnectionDiagramCategoryDescription,
              DomainImages.GenericArElement.Source),
            new FilterCategoryItem(item =>
            {
              if (item is IPortPrototype delegationPortPrototypes)
              {
                // Offers ports owned by the composition that are still in delegationPortList,
                // which means no delegation or pass-through connector references them.
                return ((IBaseElement) delegationPortPrototypes).Owner == this.diagramModel.GraphicalCompositionDiagram.Composition && 
                       delegationPortList.Contains(item) && sdIdList.Contains(((IBaseElement) delegationPortPrototypes).SdId.ToString()) == false;
              }

              return false;
            }, Resource.UnconnectedDelegationPortPrototypesCaption,
              Resource.AddExistingDialogUnconnectedDelegationPortPrototypesToServiceConnectionDiagramCategoryDescription,
              DomainImages.GenericArElement.Source)
          };

          // Removes each port used as the outer end of a delegation connector. Connectors whose
          // outer reference is unset are skipped.
          foreach (IDelegationSwConnector delegationSwConnector in this.diagramModel.GraphicalCompositionDiagram.Composition.Connectors.OfType<IDelegationSwConnector>())
          {
            if(delegationSwConnector.OuterPortRef.Value != null )
            {
              delegationPortList.Remove((IPortPrototype)delegationSwConnector.OuterPortRef.Value);
            }
          }

          // A pass-through connector links two outer ports, so both of them count as connected and
          // are removed.
          foreach (IPassThroughSwConnector passThroughSwConnector in this.diagramModel.GraphicalCompositionDiagram.Composition.Connectors.OfType<IPassThroughSwConnector>())
          {
            delegationPortList.Remove((IPortPrototype)passThroughSwConnector.ProvidedOuterPortRef.Value);
            delegationPortList.Remove((IPortPrototype)passThroughSwConnector.RequiredOuterPortRef.Value);
          }

          SelectionDialogResult dialogResult = DialogManagerComponentAccess.DialogManager.ShowSelectionDialog(filteredSelectionDialogConfiguration);

          // The explicit bool conversion of the result decides whether the user confirmed the
          // dialog. On cancel nothing is added.
          if ((bool)dialogResult)
          {
            using (GraphicalUndoRedoManagerTransaction graphicalUndoRedoManagerTransaction = 
              GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, MethodInfo.GetCurrentMethod().Name))
            {
              int progressCounter = 0;
              // The progress maximum counts component types, prototypes and ports among the
              // selected elements. These are the three kinds that the loops below add.
              ProgressBarSet progressBarSet = ProgressDialogManager.OpenProgressBar(ProgressBarSettings.Create(
                Resource.AddElementsTransaction, 0, dialogResult.GetSelectedElements().Count(x => x is ISwComponentType || x is ISwComponentPrototype || x is IPortPrototype), 
                1, false, true));

              //First Add SwComponentTypes (has to be before PortPrototype because otherwise the layout of VPB will not work)
              foreach (ISwComponentType swComponentType in dialogResult.GetSelectedElements().OfType<ISwComponentType>())
              {
                // The counter is reported before it is incremented, so the bar shows how many
                // elements are already done. With three elements it reports 0, 1 and 2.
                ProgressDialogManager.ReportProgress(progressBarSet, progressCounter);
                ProgressDialogManager.ReportProgress(progressBarSet, Resource.AddingElementCaption + swComponentType.ShortName.Value + Resource.DotsCaption);

                // Every element is added at the last input position. The line-up layout below
                // spreads them apart afterwards.
                viewModels.Add(this.diagramModel.AddSwComponentType(swComponentType, this.lastInputPosition));

                progressCounter += 1;
              }

              foreach (ISwComponentPrototype swComponentPrototype in dialogResult.GetSelectedElements().OfType<ISwComponentPrototype>())
              {
                ProgressDialogManager.ReportProgress(progressBarSet, progressCounter);
                ProgressDialogManager.ReportProgress(progressBarSet, Resource.AddingElementCaption + swComponentPrototype.ShortName.Value + Resource.DotsCaption);

                viewModels.Add(this.diagramModel.AddSwComponentPrototype(swComponentPrototype, this.lastInputPosition));

                progressCounter += 1;
              }

              // Ports are added last, after component types and prototypes have been created.
              foreach (IPortPrototype portPrototype in dialogResult.GetSelectedElements().OfType<IPortPrototype>())
              {
                ProgressDialogManager.ReportProgress(progressBarSet, progressCounter);
                ProgressDialogManager.ReportProgress(progressBarSet, Resource.AddingElementCaption + portPrototype.ShortName.Value + Resource.DotsCaption);

                viewModels.Add(this.diagramModel.AddPortPrototype(portPrototype, this.lastInputPosition));

                progressCounter += 1;
              }

              // The bar is closed before layout and selection, so it only covers the adding loops.
              ProgressDialogManager.CloseProgressBar(progressBarSet);
              progressBarSet = null;

              //LineUp
              LineUpLayouter lineupLayouter = new LineUpLayouter(viewModels);

              // The layout runs only when the layouter reports that it can arrange this set of
              // view models.
              if (lineupLayouter.CanLayout())
              {
                lineupLayouter.Layout();
              }

              // Nodes are looked up after layout, so the parts that are selected reflect the final
              // positions.
              foreach (DiagramBaseNodeViewModel model in viewModels)
              {
                parts.Add(this.diagram.PartManager.FindNodeForData(model, this.diagram.Model));
              }

              //Select Elements
              this.diagramModel.ReorganizeZIndex();
              // Compatibility and port-connected information are refreshed so that they include
              // the newly added nodes.
              this.diagramModel.UpdateCompatibilityInformation();
              this.diagramModel.UpdatePortPrototypeConnectedInformation();
              this.diagram.Select(parts);

              // When nothing was added, for example after confirming an empty selection, the
              // graphical transaction is aborted instead of being completed.
              if (progressCounter == 0)
              {
                graphicalUndoRedoManagerTransaction.Abort();
              }
            }
          }
        }
      }
    }

    private void ApplyElementStyleClick(object sender, RoutedEventArgs e)
    {
      using (TransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(MethodInfo.GetCurrentMethod().Name),
        GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ApplyingStyleToDiagramElementTransaction, this.compositionDiagram)))
      {
        using (GraphicalUndoRedoManagerTransaction graphicalUndoRedoManagerTransaction = 
          GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, MethodInfo.GetCurrentMethod().Name))
        {
          // Only elements that support styling are considered. Each one accepts the style only if
          // it reports that it can take it from the element stored by CopyElementStyleClick.
          foreach (IStyleApplieable styleApplieable in this.elements.OfType<IStyleApplieable>())
          {
            if (styleApplieable.CanApplyStyleFrom(StyleManager.Element))
            {
              // The check is done against the stored element, but what gets applied is the stored
              // graphical properties.
              styleApplieable.ApplyStyleFrom(StyleManager.GraphicalProperties);
            }
          }
        }
      }
    }

    private void BringForwardClick(object sender, RoutedEventArgs e)
    {
      using (TransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(MethodInfo.GetCurrentMethod().Name),
        GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.BringingDiagramElementForwardTransaction, this.compositionDiagram)))
      {
        using (GraphicalUndoRedoManagerTransaction graphicalUndoRedoManagerTransaction =
          GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, MethodInfo.GetCurrentMethod().Name))
        {
          List<Part> parts = new List<Part>();
          // The data behind the selected parts is captured before reordering. After the z-order
          // change, nodes are found again by that data so the same elements end up selected.
          List<object> dataList = this.diagram.SelectedParts.Select(x => x.Data).ToList();

          // Each z-orderable element in the menu's element list is moved one step forward.
          foreach (IZOrderable izOrderable in this.elements.OfType<IZOrderable>())
          {
            izOrderable.BringForward();
          }

          // The foreach casts each captured data object to DiagramBaseNodeViewModel, so every
          // selected part must carry data of that type.
          foreach (DiagramBaseNodeViewModel data in dataList)
          {
            parts.Add(this.diagram.PartManager.FindNodeForData(data, this.diagram.Model));
          }

          this.diagram.Select(parts);

        }
      }
    }

    private void BringToTopClick(object sender, RoutedEventArgs e)
    {
      using (TransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(MethodInfo.GetCurrentMethod().Name),
        GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.BringingDiagramElementToTopTransaction, this.compositionDiagram)))
      {
        using (GraphicalUndoRedoManagerTransaction graphicalUndoRedoManagerTransaction =
          GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, MethodInfo.GetCurrentMethod().Name))
        {
          List<Part> parts = new List<Part>();
          // As in BringForwardClick, the selection is recorded by data so it can be restored after
          // the reorder.
          List<object> dataList = this.diagram.SelectedParts.Select(x => x.Data).ToList();

          foreach (IZOrderable izOrderable in this.elements.OfType<IZOrderable>())
          {
            // Moves each z-orderable element directly to the top, not just one step up.
            izOrderable.BringToTop();
          }

          foreach (DiagramBaseNodeViewModel data in dataList)
          {
            parts.Add(this.diagram.PartManager.FindNodeForData(data, this.diagram.Model));
          }

          this.diagram.Select(parts);

        }
      }
    }

    private void ClearCustomPointsClick(object sender, RoutedEventArgs e)
    {
      using (TransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(MethodInfo.GetCurrentMethod().Name),
        GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ChangingConnectorElementPointsTransaction, this.compositionDiagram)))
      {
        using (GraphicalUndoRedoManagerTransaction graphicalUndoRedoManagerTransaction =
          GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, MethodInfo.GetCurrentMethod().Name))
        {
          // Only connector view models are handled. Other selected elements are ignored.
          foreach (SwConnectorViewModel swConnectorViewModel in this.elements.OfType<SwConnectorViewModel>())
          {
            // Connectors that have no link in the diagram are skipped.
            Link link = this.diagram.PartManager.FindLinkForData(swConnectorViewModel, this.diagramModel);
            if (link != null)
            {
              // Removes the custom route points and then recomputes the route from scratch.
              link.Route.ClearPoints();
              link.Route.UpdatePoints();
              // Assigning the routing kind to itself runs its setter again after the route has
              // been reset.
              swConnectorViewModel.SwConnectorRoutingKind = swConnectorViewModel.SwConnectorRoutingKind;
            }
          }
          // The selection is cleared after every route has been reset.
          this.diagram.ClearSelection();
        }
      }
    }

    private void ConnectPortPrototypeMenuItemClick(object sender, RoutedEventArgs e)
    {
      // Only the first element is used. First() throws if the element list is empty, so the menu
      // needs at least one element.
      if (this.elements.First() is IPortPrototypeConnectable model)
      {
        model.OpenPortPrototypeConnectionEditor();
      }
    }

    private void CopyAsImageMenuItemClick(object sender, RoutedEventArgs e)
    {
      BitmapClipboardPaste pasteClass = new BitmapClipboardPaste(this.diagram);
      // The bar ranges from 0 to 100, but only frames the single copy step. No progress is
      // reported in between.
      ProgressBarSettings progressBarSettings = ProgressBarSettings.Create(Resource.CopyingCaption, 0, 100, 1, false, true);
      ProgressBarSet progressBarSet = ProgressDialogManager.OpenProgressBar(progressBarSettings);

      // Copies the diagram as a bitmap through BitmapClipboardPaste, which was created for this
      // diagram.
      pasteClass.ExecuteCopyStep();

      ProgressDialogManager.CloseProgressBar(progressBarSet);
      progressBarSet = null;
    }

    private void CopyElementStyleClick(object sender, RoutedEventArgs e)
    {
      // Only the first style-applicable element becomes the style source. If there is none,
      // StyleManager keeps its previous source.
      IStyleApplieable firstOrDefault = this.elements.OfType<IStyleApplieable>().FirstOrDefault();
      if (firstOrDefault != null)
        StyleManager.Set(firstOrDefault);
    }

    private void CopyMenuItemClick(object sender, RoutedEventArgs e)
    {
      // Delegates the copy to the composition diagram itself, with no transaction here.
      this.compositionDiagram.Copy();
    }
  }
}
