/*
 * Handles clicks on the composition diagram's context menu, applying each command either to the
 * items held in the shared elements collection or to the diagram model at the last input position.
 * Nearly every handler opens a user transaction whose name is generated from the handler's own
 * name and whose display text is built from a resource string and the composition diagram, and
 * most nest a graphical undo/redo transaction inside it. Element commands filter elements by
 * capability interface with OfType, so items lacking that interface are skipped and an empty
 * collection leaves only the transactions. Commands that create or reorder nodes call
 * ReorganizeZIndex and then rebuild the diagram selection, and routing commands reset link points
 * and the ReshapeLink adornment so the reshape handles match the new route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using Northwoods.GoXam;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Contains methods for calling the component service interfaces for diagram nodes.
    /// </summary>
    internal partial class CompositionDiagramContextMenu
    {
        /// <summary>
        /// Adds a field menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewFieldMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Only a user transaction is opened here; unlike the interface, port and component
            // handlers, no graphical undo/redo transaction is nested inside it. The first name
            // comes from nameof of this handler, so renaming the method changes the transaction
            // name.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewFieldMenuItemMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewFieldTransaction, this.compositionDiagram)))
            {
                // Only elements implementing IPortInterfaceElementAddedable are visited; with
                // several such items, each gets its own new field inside the one transaction.
                foreach (IPortInterfaceElementAddedable newFieldCapableData in this.elements.OfType<IPortInterfaceElementAddedable>())
                {
                    newFieldCapableData.AddField();
                }
            }
        }

        /// <summary>
        /// Adds a method menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewMethodMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Same single-transaction shape as the field handler, with the new-method resource
            // string as display text.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewMethodMenuItemMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewMethodTransaction, this.compositionDiagram)))
            {
                // Each capable element receives exactly one new method; elements without the
                // interface are ignored.
                foreach (IPortInterfaceElementAddedable newMethodCapableData in this.elements.OfType<IPortInterfaceElementAddedable>())
                {
                    newMethodCapableData.AddMethod();
                }
            }
        }

        /// <summary>
        /// Adds an event menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewEventMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Event counterpart of the field and method handlers: one user transaction and one
            // AddEvent call per capable element.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewEventMenuItemMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewEventTransaction, this.compositionDiagram)))
            {
                foreach (IPortInterfaceElementAddedable newEventCapableData in this.elements.OfType<IPortInterfaceElementAddedable>())
                {
                    newEventCapableData.AddEvent();
                }
            }
        }

        /// <summary>
        /// Adds a nv data menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewNvDataMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            // NvData counterpart of the field handler, again with only the user transaction and no
            // graphical undo/redo transaction.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewNvDataMenuItemMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewNvDataTransaction, this.compositionDiagram)))
            {
                // Each IPortInterfaceElementAddedable element gets one AddNvData call; an empty or
                // non-matching elements collection adds nothing.
                foreach (IPortInterfaceElementAddedable newNvDataCapableData in this.elements.OfType<IPortInterfaceElementAddedable>())
                {
                    newNvDataCapableData.AddNvData();
                }
            }
        }

        /// <summary>
        /// Adds an operation menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewOperationMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Operation counterpart of the field handler, using the new-operation resource string
            // for the display text.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewOperationMenuItemMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewOperationTransaction, this.compositionDiagram)))
            {
                // One AddOperation call per capable element, all inside the same user transaction.
                foreach (IPortInterfaceElementAddedable newOperationCapableData in this.elements.OfType<IPortInterfaceElementAddedable>())
                {
                    newOperationCapableData.AddOperation();
                }
            }
        }

        /// <summary>
        /// Adds a parameter interface menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewParameterInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            // The user transaction wraps a graphical undo/redo transaction for the composition
            // diagram; the using blocks dispose the inner one first and the outer one last.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewParameterInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewParameterInterfaceTransaction, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(NewParameterInterfaceMenuItemClick)))
                {
                    // Interface-level commands go through IPortInterfaceAddable, not the
                    // element-level IPortInterfaceElementAddedable used by the field, method and
                    // event handlers.
                    foreach (IPortInterfaceAddable portInterfaceAddable in this.elements.OfType<IPortInterfaceAddable>())
                    {
                        portInterfaceAddable.AddParameterInterface();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a parameter menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewParameterMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Parameter counterpart of the field handler: a user transaction only, with the
            // new-parameter resource string as display text.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewParameterMenuItemMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewParameterTransaction, this.compositionDiagram)))
            {
                // Each IPortInterfaceElementAddedable element receives one new parameter.
                foreach (IPortInterfaceElementAddedable newParameterCapableData in this.elements.OfType<IPortInterfaceElementAddedable>())
                {
                    newParameterCapableData.AddParameter();
                }
            }
        }

        /// <summary>
        /// Adds a parameter component clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewParameterSwComponentTypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            // The sensor-actuator, service-proxy and service handlers use this same resource
            // string, so their user transactions share display text and differ only in the name
            // generated from the handler.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewParameterSwComponentTypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, this.compositionDiagram)))
            {
                // The graphical undo/redo transaction covers the add, the z-index reorganisation
                // and the selection change below.
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(NewParameterSwComponentTypeMenuItemClick)))
                {
                    // The model creates the prototype at the last input position; elements is not
                    // consulted, so the result does not depend on which items the menu was opened
                    // for.
                    var newSwComponentPrototype = this.diagramModel.AddSwComponentPrototypeWithParameterSwComponentTypeReference(this.lastInputPosition);
                    // Runs after the add so the stacking order is recomputed with the new node
                    // included.
                    this.diagramModel.ReorganizeZIndex();
                    // The node is found from the returned data object through the part manager and
                    // then selected; this lookup has to follow the add, because before it no node
                    // exists for that data.
                    this.diagram.Select(this.diagram.PartManager.FindNodeForData(newSwComponentPrototype, this.diagram.Model));
                }
            }
        }

        /// <summary>
        /// Adds a p port prototype menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewPPortPrototypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Provided-port handler; the three port handlers differ only in the resource string
            // and the Add method called.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewPPortPrototypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewPPortPrototypeTransaction, this.compositionDiagram)))
            {
                // The nested graphical transaction covers both the port additions and the z-index
                // reorganisation.
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(NewPPortPrototypeMenuItemClick)))
                {
                    // Each IPortPrototypeAddable element adds one provided port, all placed at the
                    // same last input position.
                    foreach (IPortPrototypeAddable portPrototypeAddableData in this.elements.OfType<IPortPrototypeAddable>())
                    {
                        portPrototypeAddableData.AddPPortPrototype(this.lastInputPosition);
                    }
                    // ReorganizeZIndex runs once after the loop rather than once per port, so it
                    // sees every port added by this click.
                    this.diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Adds a Pr port prototype menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewPrPortPrototypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Same shape as the provided-port handler, using the Pr port resource string.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewPrPortPrototypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewPrPortPrototypeTransaction, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(NewPrPortPrototypeMenuItemClick)))
                {
                    foreach (IPortPrototypeAddable portPrototypeAddableData in this.elements.OfType<IPortPrototypeAddable>())
                    {
                        // Each IPortPrototypeAddable element adds one Pr port at the last input
                        // position.
                        portPrototypeAddableData.AddPrPortPrototype(this.lastInputPosition);
                    }
                    // A single z-index pass follows all additions.
                    this.diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Adds a R port prototype menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewRPortPrototypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Same shape as the provided-port handler, using the required-port resource string.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewRPortPrototypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewRPortPrototypeTransaction, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(NewRPortPrototypeMenuItemClick)))
                {
                    foreach (IPortPrototypeAddable portPrototypeAddableData in this.elements.OfType<IPortPrototypeAddable>())
                    {
                        // Each IPortPrototypeAddable element adds one R port at the last input
                        // position.
                        portPrototypeAddableData.AddRPortPrototype(this.lastInputPosition);
                    }
                    this.diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Adds a sender receiver interface menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewSenderReceiverInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Sender-receiver counterpart of the parameter-interface handler, with both
            // transactions nested.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewSenderReceiverInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewSenderReceiverInterfaceTransaction, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(NewSenderReceiverInterfaceMenuItemClick)))
                {
                    // Each IPortInterfaceAddable element gets one AddSenderReceiverInterface call.
                    foreach (IPortInterfaceAddable portInterfaceAddable in this.elements.OfType<IPortInterfaceAddable>())
                    {
                        portInterfaceAddable.AddSenderReceiverInterface();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a sensor actuator component clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewSensorActuatorSwComponentTypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Sensor-actuator variant of the component handler above; it shares that handler's
            // display text.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewSensorActuatorSwComponentTypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(NewSensorActuatorSwComponentTypeMenuItemClick)))
                {
                    // The model adds the prototype at the last input position; the z-index pass
                    // and the selection of the new node follow in that order.
                    var newSwComponentPrototype = this.diagramModel.AddSwComponentPrototypeWithSensorActuatorSwComponentTypeReference(this.lastInputPosition);
                    this.diagramModel.ReorganizeZIndex();
                    this.diagram.Select(this.diagram.PartManager.FindNodeForData(newSwComponentPrototype, this.diagram.Model));
                }
            }
        }

        /// <summary>
        /// Adds a service proxy component clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewServiceProxySwComponentTypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Service-proxy variant of the component handler, with the same transaction nesting.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewServiceProxySwComponentTypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(NewServiceProxySwComponentTypeMenuItemClick)))
                {
                    // Created at the last input position, then reordered and selected as in the
                    // other component handlers.
                    var newSwComponentPrototype = this.diagramModel.AddSwComponentPrototypeWithServiceProxySwComponentTypeReference(this.lastInputPosition);
                    this.diagramModel.ReorganizeZIndex();
                    this.diagram.Select(this.diagram.PartManager.FindNodeForData(newSwComponentPrototype, this.diagram.Model));
                }
            }
        }

        /// <summary>
        /// Adds a service menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewServiceSwComponentTypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Service variant of the component handler, with the same transaction nesting.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewServiceSwComponentTypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(NewServiceSwComponentTypeMenuItemClick)))
                {
                    // As with the other component types, the returned data object is what the
                    // selection lookup below uses.
                    var newSwComponentPrototype = this.diagramModel.AddSwComponentPrototypeWithServiceSwComponentTypeReference(this.lastInputPosition);
                    this.diagramModel.ReorganizeZIndex();
                    this.diagram.Select(this.diagram.PartManager.FindNodeForData(newSwComponentPrototype, this.diagram.Model));
                }
            }
        }

        /// <summary>
        /// Adds a trigger interface menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewTriggerInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Trigger-interface counterpart of the parameter-interface handler.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewTriggerInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewTriggerInterfaceTransaction, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(NewTriggerInterfaceMenuItemClick)))
                {
                    // Each IPortInterfaceAddable element gets one AddTriggerInterface call.
                    foreach (IPortInterfaceAddable portInterfaceAddable in this.elements.OfType<IPortInterfaceAddable>())
                    {
                        portInterfaceAddable.AddTriggerInterface();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a trigger menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void NewTriggerMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Unlike the other element-level handlers (field, method, event, nv data, operation,
            // parameter), the trigger handler also nests a graphical undo/redo transaction.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewTriggerMenuItemMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewTriggerTransaction, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(NewTriggerMenuItemMenuItemClick)))
                {
                    // Each IPortInterfaceElementAddedable element gets one new trigger.
                    foreach (IPortInterfaceElementAddedable newTriggerCapableData in this.elements.OfType<IPortInterfaceElementAddedable>())
                    {
                        newTriggerCapableData.AddTrigger();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the ComponentDiagram menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OpenComponentDiagramMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            // This transaction passes three more arguments: ConsciousUserAction as the transaction
            // type and two false flags, with the open-diagram resource string as display text.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(OpenComponentDiagramMenuItemMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.OpenDiagramTransaction, this.compositionDiagram), Core.Enumerations.UserTransactionType.ConsciousUserAction, false, false))
            {
                // Only the first entry of elements is used; FirstOrDefault yields null on an empty
                // collection and the as cast yields null for an entry without
                // IComponentDiagramEntryPoint, and in both cases nothing is opened.
                var componentDiagram = this.elements.FirstOrDefault() as IComponentDiagramEntryPoint;
                // CanOpenAssociatedComponentDiagram is checked first, so
                // OpenAssociatedComponentDiagram is called only when the entry point reports that
                // it can open.
                if (componentDiagram != null && componentDiagram.CanOpenAssociatedComponentDiagram())
                {
                    componentDiagram.OpenAssociatedComponentDiagram();
                }
            }
        }

        /// <summary>
        /// Opens the CompositionDiagram menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OpenCompositionDiagramMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            // No transaction is opened here, unlike the component-diagram handler; like it, only
            // the first element is used, and a missing or non-matching one does nothing.
            var compositionDiagram = this.elements.FirstOrDefault() as ICompositionDiagramEntryPoint;
            // SupportsOpenAssociatedDefaultCompositionDiagram guards the open call in the same way
            // CanOpen does for component diagrams.
            if (compositionDiagram != null && compositionDiagram.SupportsOpenAssociatedDefaultCompositionDiagram())
            {
                compositionDiagram.OpenAssociatedDefaultCompositionDiagram();
            }
        }

        /// <summary>
        /// Pastes as link menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void PasteAsLinkMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Both transactions are nested, as in the other editing handlers.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(PasteAsLinkMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.PasteAsLinkTransaction, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(PasteAsLinkMenuItemClick)))
                {
                    // The model performs the paste-as-link at the last input position; elements is
                    // not consulted.
                    this.diagramModel.PasteAsLink(this.lastInputPosition);
                }
            }
        }

        /// <summary>
        /// Pastes without selection menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void PasteWithoutSelectionMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Delegates straight to the model at the last input position and opens no transaction
            // here, unlike the two other paste handlers.
            this.diagramModel.Paste(this.lastInputPosition);
        }

        /// <summary>
        /// Pastes with selection menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void PasteWithSelectionMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(PasteWithSelectionMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.PasteTransaction, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(PasteWithSelectionMenuItemClick)))
                {
                    // Each IPastable element performs its own paste; the target comes from the
                    // items in elements, not from the input position.
                    foreach (var pastableData in this.elements.OfType<IPastable>())
                    {
                        pastableData.Paste();
                    }
                }
            }
        }

        /// <summary>
        /// Removes the menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void RemoveMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Both transactions wrap the removal and the clearing of the selection.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(RemoveMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.RemoveTransaction, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(RemoveMenuItemClick)))
                {
                    // Each IRemoveable element removes itself; elements without the interface stay
                    // untouched.
                    foreach (IRemoveable removeableData in this.elements.OfType<IRemoveable>())
                    {
                        removeableData.Remove();
                    }
                    // The selection is cleared after all removals, so no removed part is left in
                    // SelectedParts.
                    this.diagram.SelectedParts.Clear();
                }
            }
        }

        /// <summary>
        /// Removes the point.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void RemovePoint(object sender, RoutedEventArgs e)
        {
            // Only the first SwConnectorViewModel in elements is edited; if there is none, the
            // method returns without opening any transaction.
            var connectorVM = this.elements.OfType<SwConnectorViewModel>().FirstOrDefault();
            if (connectorVM != null)
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(RemovePoint)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ChangingConnectorElementPointsTransaction, this.compositionDiagram)))
                {
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(RemovePoint)))
                    {
                        // The GoXam link that displays the connector view model is found through
                        // the part manager; its Route holds the points edited below.
                        Northwoods.GoXam.Link link = this.diagram.PartManager.FindLinkForData(connectorVM, this.diagramModel);
                        // Point-count floor: orthogonal routes need at least 7 points and straight
                        // routes at least 3, so the endpoints always survive; with fewer points
                        // the click does nothing.
                        if (link.Route.PointsCount > (link.Route.Orthogonal ? 6 : 2))
                        {
                            // The segment nearest the point where the mouse interaction began is
                            // found; its index is then clamped and used as the position of the
                            // point to remove.
                            int index = link.Route.FindClosestSegment(this.diagram.FirstMousePointInModel);
                            if (link.Route.Orthogonal)
                            {
                                // Orthogonal clamp keeps the index between 3 and PointsCount - 5;
                                // with 8 points, indices 0 to 2 become 3, index 4 or more becomes
                                // 3 as well, and index 3 stays, so the last two points are never
                                // touched.
                                if (index <= 2)
                                {
                                    index = 3;
                                }
                                else if (index >= link.Route.PointsCount - 4)
                                {
                                    index = link.Route.PointsCount - 5;
                                }
                            }
                            else
                            {
                                // Straight clamp keeps the index between 1 and PointsCount - 2;
                                // with 4 points, index 0 becomes 1 and index 3 becomes 2, so
                                // neither endpoint can be removed.
                                if (index <= 0)
                                {
                                    index = 1;
                                }
                                else if (index >= link.Route.PointsCount - 1)
                                {
                                    index = link.Route.PointsCount - 2;
                                }
                            }

                            // The point edit runs only when the link's data is a
                            // SwConnectorViewModel, which also gives access to its point list.
                            if (link.Data is SwConnectorViewModel data)
                            {
                                // A GoXam diagram transaction named Remove Point brackets the
                                // route change inside the two outer transactions and is committed
                                // once the route is updated.
                                this.diagram.StartTransaction("Remove Point");
                                // The view model's points are copied into a list that is edited in
                                // place and then assigned to the route.
                                List<Point> oldPoints = data.Points.ToList();
                                if (link.Route.Orthogonal)
                                {
                                    // For an orthogonal route, the point at index and the one
                                    // after it are removed together as a pair, so the route keeps
                                    // its corner structure.
                                    Point p1 = oldPoints.ElementAt(index);
                                    Point p2 = oldPoints.ElementAt(index + 1);
                                    // When the two points coincide, no neighbour is adjusted and
                                    // only the removal happens.
                                    if (p1 != p2)
                                    {
                                        Point p3 = oldPoints.ElementAt(index + 2);
                                        // For a horizontal p1-p2 segment the third point takes
                                        // p1's X, and for a vertical one it takes p1's Y; for
                                        // example p1 (10,5), p2 (30,5), p3 (30,20) turns p3 into
                                        // (10,20).
                                        if (Math.Abs(p1.Y - p2.Y) < double.Epsilon)
                                        {
                                            p3.X = p1.X;
                                        }
                                        else if (Math.Abs(p1.X - p2.X) < double.Epsilon)
                                        {
                                            p3.Y = p1.Y;
                                        }

                                        // Point is a struct, so the adjusted copy has to be
                                        // written back into the list to take effect.
                                        oldPoints[index + 2] = p3;
                                    }

                                    // Removing index + 1 before index keeps the earlier removal
                                    // from shifting the position of the later one.
                                    oldPoints.RemoveAt(index + 1);
                                }

                                // For straight routes this is the only removal: exactly one point
                                // is dropped.
                                oldPoints.RemoveAt(index);
                                // Assigning the edited list and invalidating the route makes the
                                // link redraw from the new points.
                                link.Route.Points = oldPoints;
                                link.Route.InvalidateRoute();
                                // Dropping the ReshapeLink adornment and updating makes the
                                // reshape handles get rebuilt for the new point count, as
                                // UpdateLinAdornments also does.
                                link.SetAdornment("ReshapeLink", null);
                                link.UpdateAdornments();
                                // Commits the Remove Point transaction opened before the edit.
                                this.diagram.CommitTransaction("Remove Point");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes a port interface menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void RemovePortInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Both transactions are nested around the interface removal.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(RemovePortInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.RemoveInterfaceTransaction, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(RemovePortInterfaceMenuItemClick)))
                {
                    // Each IPortInterfaceAddable element gets one RemovePortInterface call; the
                    // add interface is reused for removal here.
                    foreach (IPortInterfaceAddable removePortInterfaceCapableData in this.elements.OfType<IPortInterfaceAddable>())
                    {
                        removePortInterfaceCapableData.RemovePortInterface();
                    }
                }
            }
        }

        /// <summary>
        /// Renames the menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void RenameMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Port renaming has priority: it applies only on a PortSupportingDiagram with exactly
            // one selected port, and that port enters edit mode at the last input position.
            if (this.diagram is PortSupportingDiagram diagram && diagram.SelectedPorts.Count == 1)
            {
                diagram.ActivatePortEditMode(this.lastInputPosition);
            }
            else if (this.diagram.CommandHandler.EditCommand.CanExecute(this.diagram.SelectedPart))
            {
                // Otherwise the GoXam edit command runs on the selected part, but only when
                // CanExecute allows it; if neither branch applies, the click does nothing.
                this.diagram.CommandHandler.EditCommand.Execute(this.diagram.SelectedPart);
            }
        }

        /// <summary>
        /// Updates the adornments for links.
        /// </summary>
        private void UpdateLinAdornments()
        {
            // The selection is copied with ToList before iterating, and OfType skips nodes so only
            // links are processed.
            foreach (var link in this.diagram.SelectedParts.ToList().OfType<Link>())
            {
                // Clearing ReshapeLink and updating adornments rebuilds each selected link's
                // reshape handles from its current route.
                link.SetAdornment("ReshapeLink", null);
                link.UpdateAdornments();
            }
        }

        /// <summary>
        /// Called when send back clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void SendBackClick(object sender, RoutedEventArgs e)
        {
            // Both transactions wrap the z-order change and the rebuilt selection.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(SendBackClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.SendingBackDiagramElement, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(SendBackClick)))
                {
                    var newSelectedParts = new List<Part>();
                    // The data objects of the selected parts are captured before the reorder, so
                    // the selection can be restored from data rather than from part objects.
                    List<object> principles = this.diagram.SelectedParts.Select(x => x.Data).ToList();
                    // Each IZOrderable element moves one step back.
                    foreach (IZOrderable principle in this.elements.OfType<IZOrderable>())
                    {
                        principle.SendBack();
                    }

                    // The foreach casts each captured data object to DiagramBaseNodeViewModel, so
                    // every selected part's data is expected to be of that type.
                    foreach (DiagramBaseNodeViewModel principle in principles)
                    {
                        // The node currently shown for each data object is looked up again after
                        // the reorder.
                        newSelectedParts.Add((Part)this.diagram.PartManager.FindNodeForData(principle, this.diagram.Model));
                    }

                    // The selection is replaced with the parts found for the captured data.
                    this.diagram.Select(newSelectedParts);
                }
            }
        }

        /// <summary>
        /// Called when send to bottom clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void SendToBottomClick(object sender, RoutedEventArgs e)
        {
            // Same pattern as SendBackClick, but each element is moved to the bottom instead of
            // one step back.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(SendToBottomClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.SendingDiagramElementToBottomTransaction, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(SendToBottomClick)))
                {
                    var newSelectedParts = new List<Part>();
                    // Selection data is captured before SendToBottom and is used to reselect the
                    // matching nodes afterwards.
                    List<object> principles = this.diagram.SelectedParts.Select(x => x.Data).ToList();
                    foreach (IZOrderable principle in this.elements.OfType<IZOrderable>())
                    {
                        // Each IZOrderable element is sent to the bottom of the stacking order.
                        principle.SendToBottom();
                    }

                    foreach (DiagramBaseNodeViewModel principle in principles)
                    {
                        newSelectedParts.Add((Part)this.diagram.PartManager.FindNodeForData(principle, this.diagram.Model));
                    }

                    // Reselects the parts found for the data captured before the reorder.
                    this.diagram.Select(newSelectedParts);
                }
            }
        }

        /// <summary>
        /// Sets the avoid nodes style menu item clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void SetAvoidNodesStyleMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Both transactions wrap the style change and the point resets for every affected
            // link.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(SetAvoidNodesStyleMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ChangingLineStyleTransaction, this.compositionDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(SetAvoidNodesStyleMenuItemClick)))
                {
                    // Each ILineStyleDefineable element switches to avoid-nodes routing.
                    foreach (ILineStyleDefineable lineStyleData in this.elements.OfType<ILineStyleDefineable>())
                    {
                        lineStyleData.SetAvoidNodesRouting();
                        // The link is found from the element itself as data; elements that have no
                        // link in the diagram only get the style set.
                        Link link = this.diagram.PartManager.FindLinkForData(lineStyleData, this.diagramModel);
                        if (link != null)
                        {
                            // Clearing and then updating the points makes the route be recomputed
                            // under the new style instead of keeping the old corner points.
                            link.Route.ClearPoints();
                            link.Route.UpdatePoints();
                        }
                    }
                    // Runs once after the loop to refresh reshape handles on the selected links.
                    this.UpdateLinAdornments();
                }
            }
        }
    }
}
