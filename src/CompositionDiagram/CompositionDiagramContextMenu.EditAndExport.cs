using torneTec.SystemDesk.Components.DiagramManager.DiagramExport;
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
   {
   /// <summary>
   ///		Represents the context menu of the composition diagram.
   /// </summary>
   internal partial class CompositionDiagramContextMenu
      {
      /// <summary>
      ///		Invoked, when the user clicks on the create new DelegationPortPrototype context menu item.
      /// </summary>
      /// <param name="sender">
      ///		The element that invokes the event.
      /// </param>
      /// <param name="e">
      ///		Stores routed event arguments.
      /// </param>
      private void CreateNewDelegationPortPrototypeMenuItemClick(
         object sender,
         RoutedEventArgs e
         )
         {
         // The graphical undo/redo transaction is nested in the user transaction, so it is
         // disposed first and the user transaction closes last.
         using (UserTransactionManager.CreateTransaction(
            UserTransactionManagerExtensions.GenerateTransactionName(nameof(CreateNewDelegationPortPrototypeMenuItemClick)),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
               Resource.CreateNewDelegationPortPrototypeTransaction,
               compositionDiagram
               )
            )
         )
            {
            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(
               compositionDiagram,
               nameof(CreateNewDelegationPortPrototypeMenuItemClick)))
               {
               // Each created port stays paired with the element that created it, because
               // placement below needs that element's side and position. All ports are created
               // before any of them is visualized.
               var elementIPortPrototypePairs = new List<KeyValuePair<IDelegationPortPrototypeAddable, IPortPrototype>>();

               // Create port prototypes for the currently selected diagram elements.
               foreach (var delegationPortPrototypeAddable in elements.OfType<IDelegationPortPrototypeAddable>())
                  {
                  elementIPortPrototypePairs.Add(new KeyValuePair<IDelegationPortPrototypeAddable, IPortPrototype>(
                     delegationPortPrototypeAddable,
                     delegationPortPrototypeAddable.CreateDelegationPortPrototype()));
                  }

               // The ports were already created for every selected element above; if the model is
               // not a CompositionDiagramModel, none of them is added to the diagram, selected or
               // updated.
               if (diagram.Model is CompositionDiagramModel compositionDiagramModel)
                  {
                  var addedDelegationPortPrototypesIncludingConnectedConnectors = new List<DelegationPortPrototypeViewModel>();

                  // Visualize the created port prototypes.
                  for (int i = 0; i < elementIPortPrototypePairs.Count; i++)
                     {
                     var element = elementIPortPrototypePairs[i].Key;
                     var pPort = elementIPortPrototypePairs[i].Value;
                     // Ports already present in the diagram are neither added again nor selected,
                     // so a duplicate leaves the diagram unchanged.
                     if (compositionDiagramModel.PortPrototypeIsNotAlreadyAddedWithinDiagram(pPort))
                        {
                        // Get the current position.
                        var position = lastInputPosition;

                        // Recalculate the position for newly added port prototypes.
                        switch (element)
                           {
                           // Assembly ports place the new port beside their own position according
                           // to their side, e.g. an assembly port at (200, 100) on the left side
                           // gives (80, 100), and on the right side (260, 100). Other element
                           // types keep the last input position.
                           case AssemblyPortPrototypeViewModel assemblyPort:
                              position = assemblyPort.AbsolutePosition;
                              switch (assemblyPort.Side)
                                 {
                                 case PortPrototypeSidePosition.Left:
                                    position.Offset(-120.0, 0.0);
                                    break;
                                 case PortPrototypeSidePosition.Right:
                                    position.Offset(60.0, 0.0);
                                    break;
                                 case PortPrototypeSidePosition.Top:
                                    position.Offset(0.0, -60.0);
                                    break;
                                 case PortPrototypeSidePosition.Bottom:
                                 // Bottom and any side value not listed place the new port 60
                                 // below the assembly port.
                                 default:
                                    position.Offset(0.0, 60.0);
                                    break;
                                 }

                              break;

                           // Delegation ports always place the new port 60 to the right, whatever
                           // their side, e.g. (300, 40) gives (360, 40).
                           case DelegationPortPrototypeViewModel delegationPort:
                              position = delegationPort.AbsolutePosition;
                              position.Offset(60.0, 0.0);
                              break;
                           }

                        // Add the port prototype to the diagram and get it's view model
                        var addedDelegationPortPrototype = compositionDiagramModel.AddPortPrototype(pPort, position);

                        // Add the added object, so that the compatibility can be updated properly afterwards without further model modifications.
                        addedDelegationPortPrototypesIncludingConnectedConnectors.Add(addedDelegationPortPrototype);

                        // Update the compatibility of all visually connected connector elements.
                        foreach (var swConnectorViewModel in addedDelegationPortPrototype.GetLocalSwConnectorElements())
                           {
                           // Compatibility is refreshed per added port, right after it enters the
                           // diagram, so that connectors already drawn to it show the new state.
                           swConnectorViewModel.UpdateCompatibilityInformation();
                           }
                        }
                     }

                  // Select everything that actually got added to the element model.
                  var viewModelsForSelection = new List<Part>();

                  foreach (var addedDelegationPortPrototypeIncludingConnectedConnector in addedDelegationPortPrototypesIncludingConnectedConnectors)
                     {
                     viewModelsForSelection.Add((Part)diagram.PartManager.FindNodeForData(
                        addedDelegationPortPrototypeIncludingConnectedConnector,
                        diagram.Model));
                     }

                  // Also update the zIndex of the corresponding view models for rendering.
                  diagramModel.ReorganizeZIndex();

                  // The old selection is cleared so that only the newly added ports end up
                  // selected; if none were added, the selection ends up empty.
                  diagram.SelectedParts.Clear();
                  diagram.Select(viewModelsForSelection);

                  // The connected information is refreshed once, after all ports are in the
                  // diagram.
                  compositionDiagram.UpdatePortPrototypeConnectedInformation();
                  }
               }
            }
         }

      /// <summary>
      ///		Invoked, when the user clicks on the delete context menu item.
      /// </summary>
      /// <param name="sender">
      ///		The element that invokes the event.
      /// </param>
      /// <param name="e">
      ///		Stores routed event arguments.
      /// </param>
      private void DeleteMenuItemClick(
         object sender,
         RoutedEventArgs e
         )
         {
         // Of the transactions in this file, only the delete passes updateUserModified as true.
         using (UserTransactionManager.CreateTransaction(
            UserTransactionManagerExtensions.GenerateTransactionName(nameof(DeleteMenuItemClick)),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
               Resource.DeleteTransaction,
               compositionDiagram), updateUserModified: true)
            )
            {
            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(
               compositionDiagram,
               nameof(DeleteMenuItemClick)
               )
            )
               {
               // Elements from all deleteable selections are gathered first so that a single call
               // to the project manager deletes them together.
               var elementsToDelete = new List<IBaseElement>();

               // Save all elements that may be deleted in a list, that gets passed to the component foundation project manager responsible for the deletion.
               foreach (var deletedAbleDiagramElement in elements.OfType<IDeleteable>())
                  {
                  elementsToDelete.AddRange(deletedAbleDiagramElement.GetElementsForDeletion());
                  }

               // Delete all collected diagram elements and clear selection afterwards.
               if (ProjectManagerComponentAccess.ProjectManager.ActiveProject.DeleteElementsForComfortableAccess(
                  elementsToDelete,
                  DeletionConfirmationMode.ElementShortName
                  )
               )
                  {
                  // Connected information and selection are only updated when the delete call
                  // returns true; otherwise the selection is kept.
                  compositionDiagram.UpdatePortPrototypeConnectedInformation();
                  diagram.SelectedParts.Clear();
                  }
               }
            }
         }

      /// <summary>
      ///		Invoked, when the user clicks on the edit context menu item.
      /// </summary>
      /// <param name="sender">
      ///		The element that invokes the event.
      /// </param>
      /// <param name="e">
      ///		Stores routed event arguments.
      /// </param>
      private void EditMenuItemClick(
         object sender,
         RoutedEventArgs e
         )
         {
         using (UserTransactionManager.CreateTransaction(
            UserTransactionManagerExtensions.GenerateTransactionName(nameof(EditMenuItemClick)),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
               Resource.EditingDiagramElementTextTransaction,
               compositionDiagram))
            )
            {
            using (GraphicalUndoRedoManagerTransaction graphicalUndoRedoManagerTransaction
               = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(
                  compositionDiagram, nameof(EditMenuItemClick)))
               {
               // A single element selected only!
               if (elements.FirstOrDefault() is IEditable editable)
                  {
                  // When the editor reports false, only the graphical transaction is aborted; the
                  // outer user transaction still ends normally.
                  if (editable.OpenTextEditor() is false)
                     {
                     graphicalUndoRedoManagerTransaction.Abort();
                     }
                  }
               }
            }
         }

      /// <summary>
      ///		Opens the currently selected diagram element in the reference browser.
      /// </summary>
      /// <param name="sender">
      ///		The element that invokes the event.
      /// </param>
      /// <param name="e">
      ///		Stores routed event arguments.
      /// </param>
      private void OpenInReferenceBrowserClick(
         object sender,
         RoutedEventArgs e
         )
         {
         // Only allowed for a single element selection.
         var element = elements.FirstOrDefault() as IReferenceBrowsable;
         // Nothing happens when the selection is empty, the first element is not reference
         // browsable, or its entity is not an IReferrable.
         if (element?.GetEntityForReferenceBrowser() is IReferrable entity)
            {
            ARViewComponentAccess.ARView.ShowReferenceInformation(entity);
            }
         }

      /// <summary>
      ///		Exports the current visualisation as a png image.
      /// </summary>
      /// <param name="sender">
      ///		The element that invokes the event.
      /// </param>
      /// <param name="e">
      ///		Stores routed event arguments.
      /// </param>
      private void ExportAsPngMenuItemClick(
         object sender,
         RoutedEventArgs e
         )
         {
         // The bitmap export is created before the dialog, so it exists even when the dialog is
         // cancelled.
         var bitmapExport = new BitmapExport(diagram);
         var dialog = new SaveFileDialogConfiguration
            {
            Filter = Resource.ExportAsPngImageSaveFileDialogFilterText
            };
         var result = DialogManagerComponentAccess.DialogManager.ShowSaveFileDialog(PersistentFileDialogCategories.ImportExport, dialog);
         // The export and progress bar only run when the dialog result converts to true.
         if ((bool)result)
            {
            // Open progress bar for export.
            var barSettings = ProgressBarSettings.Create(Resource.ExportingCaption);
            var barSet = ProgressDialogManager.OpenProgressBar(barSettings);

            // The progress bar is closed only after Export returns.
            bitmapExport.Export(result.FileName);

            ProgressDialogManager.CloseProgressBar(barSet);
            }
         }

      /// <summary>
      ///		Exports the current diagram as xml file.
      /// </summary>
      /// <param name="sender">
      ///		The element that invokes the event.
      /// </param>
      /// <param name="e">
      ///		Stores routed event arguments.
      /// </param>
      private void ExportAsXmlMenuItemClick(
         object sender,
         RoutedEventArgs e
         )
         {
         var dialog = new SaveFileDialogConfiguration()
            {
            Filter = Resource.ExportAsXmlImageSaveFileDialogFilterText,
            };
         var fileSaveResult = DialogManagerComponentAccess.DialogManager.ShowSaveFileDialog(PersistentFileDialogCategories.ImportExport, dialog);
         if ((bool)fileSaveResult)
            {
            diagramModel.ExportAsXml(fileSaveResult.FileName, true);
            }
         }

      /// <summary>
      ///		Exports the current visualisation as a xps document.
      /// </summary>
      /// <param name="sender">
      ///		The element that invokes the event.
      /// </param>
      /// <param name="e">
      ///		Stores routed event arguments.
      /// </param>
      private void ExportAsXpsMenuItemClick(
         object sender,
         RoutedEventArgs e
         )
         {
         // The try covers creating the export, the dialog and the export itself; any exception is
         // shown as an unspecified error with its message. The PNG and XML exports have no such
         // handler.
         try
            {
            var xpsExport = new XpsExport(diagram);
            var dialog = new XpsExportViewModel();
            // A result of null or false both skip the export.
            if (DialogManagerComponentAccess.DialogManager.ShowDialog(dialog) == true)
               {
               // Open progress bar for export.
               var barSettings = ProgressBarSettings.Create(Resource.ExportingCaption);
               var barSet = ProgressDialogManager.OpenProgressBar(barSettings);

               // Width and height come from the dialog, not from the diagram.
               xpsExport.Export(dialog.ExportTargetFile, dialog.Width, dialog.Height);

               ProgressDialogManager.CloseProgressBar(barSet);
               }
            }
         catch (Exception ex)
            {
            DiagramManagerMessages
               .UnspecifiedErrorMessage(ex.Message)
               .Submit()
               .Display();
            }
         }

      /// <summary>
      /// Adds the element specific items below the group items: interface removal, rename, edit,
      /// reference browser, validate, help and properties, with separators between the groups.
      /// </summary>
      private void GenerateBottomFunctionContextMenuItems(
         ContextMenu contextMenu
         )
         {
         // Enumerable.All returns true for an empty selection, so with nothing selected the
         // remove-interface item is still added; the same holds for the validate, paste, delete
         // and remove items.
         if (elements.All(x => x is IPortInterfaceAddable))
            {
            var removePortInterfaceMenuItem = new MenuItem
               {
               Header = elements.Count <= 1 && !elements.Any(x => x is SwConnectorViewModel)
                  ? Resource.RemovePortInterfaceCaption
                  : Resource.RemoveAllInterfacesCaption,
               IsEnabled = elements.OfType<IPortInterfaceAddable>()
                  .All(x => x.CanRemovePortInterface()) && LicenceManager.AllowOperation(compositionDiagram.DiagramKind),
               };
            removePortInterfaceMenuItem.Click += RemovePortInterfaceMenuItemClick;

            contextMenu.Items.Add(removePortInterfaceMenuItem);
            }

         // Rename, edit, reference browser, help and properties are offered only for a single
         // selected element.
         if (elements.Count == 1 && elements.FirstOrDefault() is IRenameable)
            {
            var renameMenuItem = new MenuItem
               {
               Header = Resource.RenameCaption,
               InputGestureText = Resource.RenameInputGesture,
               IsEnabled = LicenceManager.AllowOperation(compositionDiagram.DiagramKind),
               };
            renameMenuItem.Click += RenameMenuItemClick;

            contextMenu.Items.Add(renameMenuItem);
            }

         // The edit item carries the same input gesture text as rename, is shown in bold, and has
         // no licence check.
         if (elements.Count == 1 && elements.FirstOrDefault() is IEditable)
            {
            var editMenuItem = new MenuItem()
               {
               Header = Resource.EditTextCaption,
               InputGestureText = Resource.RenameInputGesture,
               FontWeight = FontWeights.Bold
               };
            editMenuItem.Click += EditMenuItemClick;

            contextMenu.Items.Add(editMenuItem);
            }

         TryAddSeparator(contextMenu);

         // See if currently selected containing elements have certain interfaces.
         if (elements.Count == 1 && elements.FirstOrDefault() is IReferenceBrowsable)
            {
            var openInReferenceBrowserMenuItem = new MenuItem
               {
               Header = Resource.OpenInReferenceBrowserCaption,
               Icon = DiagramManagerImages.ReferenceBrowser
               };
            openInReferenceBrowserMenuItem.Click += OpenInReferenceBrowserClick;

            contextMenu.Items.Add(openInReferenceBrowserMenuItem);
            }

         if (elements.All(x => x is IValidateable))
            {
            var validateMenuItem = new MenuItem
               {
               Header = Resource.ValidateCaption,
               InputGestureText = Resource.ValidateGesture,
               Icon = DiagramManagerImages.Validate,
               };
            validateMenuItem.Click += ValidateSelectedDiagramElementsMenuItemClick;

            contextMenu.Items.Add(validateMenuItem);
            }

         // If multiple elements are selected, only show the help for the first, since Helpdesk has no support for opening multiple help pages at once.
         if (elements.Count == 1 && elements.FirstOrDefault() is IHelpdeskEntryPoint)
            {
            var helpMenuItem = new MenuItem
               {
               Header = Resource.HelpCaption,
               InputGestureText = Resource.HelpInputGesture,
               Icon = DiagramManagerImages.Help,
               };
            helpMenuItem.Click += ShowHelpMenuItemClick;

            contextMenu.Items.Add(helpMenuItem);
            }

         TryAddSeparator(contextMenu);

         if (elements.Count == 1 && elements.FirstOrDefault() is IPropertyDialogEntryPoint)
            {
            // The outer check already ensures this match; it is repeated to get the typed
            // variable.
            if (elements.FirstOrDefault() is IPropertyDialogEntryPoint element)
               {
               var propertiesMenuItem = new MenuItem
                  {
                  Header = Resource.PropertiesCaption,
                  InputGestureText = Resource.PropertyInputGesture,
                  };
               // Bold marks the properties item when the element reports the property dialog as
               // its default action.
               if (element.OpenPropertyDialogAsDefault())
                  {
                  propertiesMenuItem.FontWeight = FontWeights.Bold;
                  }

               propertiesMenuItem.Click += ShowPropertyDialogMenuItemClick;

               contextMenu.Items.Add(propertiesMenuItem);
               }
            }
         }

      /// <summary>
      /// Adds copy, paste, delete and remove, with separators before copy and before delete.
      /// </summary>
      private void GenerateGroupFunctionContextMenuItems(
         ContextMenu contextMenu
         )
         {
         TryAddSeparator(contextMenu);
         // CanCopy is called twice; the item is only added when the first call is true, so it
         // starts enabled unless the second call differs. Copy has no licence check, unlike paste
         // and delete.
         if (compositionDiagram.CanCopy())
            {
            var copyMenuItem = new MenuItem
               {
               Header = Resource.CopyCaption,
               Icon = DiagramManagerImages.Copy,
               InputGestureText = Resource.CopyGesture,
               IsEnabled = compositionDiagram.CanCopy()
               };
            copyMenuItem.Click += CopyMenuItemClick;

            contextMenu.Items.Add(copyMenuItem);
            }

         if (elements.All(x => x is IPastable))
            {
            var pasteMenuItem = new MenuItem
               {
               Header = Resource.PasteCaption,
               Icon = DiagramManagerImages.Paste,
               InputGestureText = Resource.PasteGesture,
               IsEnabled = compositionDiagram.CanPaste() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind),
               };
            pasteMenuItem.Click += PasteWithSelectionMenuItemClick;
            contextMenu.Items.Add(pasteMenuItem);
            }

         TryAddSeparator(contextMenu);

         // See if selection allows delete operations.
         if (elements.All(x => x is IDeleteable))
            {
            // The item is shown when every element is deleteable, but enabled only when each one
            // can delete and the licence allows the operation.
            var deleteMenuItem = new MenuItem
               {
               Header = Resource.DeleteCaption,
               InputGestureText = Resource.DeleteInputGesture,
               Icon = DiagramManagerImages.Delete,
               IsEnabled = elements.All(
                  x => x is IDeleteable deleteAble && deleteAble.CanDelete())
                  && LicenceManager.AllowOperation(compositionDiagram.DiagramKind),
               };
            deleteMenuItem.Click += DeleteMenuItemClick;

            contextMenu.Items.Add(deleteMenuItem);
            }

         if (elements.All(x => x is IRemoveable))
            {
            // The remove item is enabled by the licence alone, with no per-element check.
            var removeMenuItem = new MenuItem
               {
               Header = Resource.RemoveCaption,
               InputGestureText = Resource.RemoveInputGesture,
               IsEnabled = LicenceManager.AllowOperation(compositionDiagram.DiagramKind),
               };
            removeMenuItem.Click += RemoveMenuItemClick;

            contextMenu.Items.Add(removeMenuItem);
            }
         }
      }
   }
