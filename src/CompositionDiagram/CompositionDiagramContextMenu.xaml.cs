/*
 * Handles clicks on the composition diagram's context menu, adding new elements to the model and
 * the diagram. Some handlers create one node at lastInputPosition. Others act on every entry of
 * the elements collection that implements a capability interface such as IPortPrototypeAddable,
 * IPortInterfaceAddable, IPortInterfaceElementAddedable or IFreeTextNoticeAddable. Every handler
 * opens an undoable user transaction whose internal name comes from GenerateTransactionName and
 * whose display name comes from a resource string and compositionDiagram. All but two also nest a
 * graphical undo/redo transaction for compositionDiagram, so the model and layout changes undo as
 * one step. The handlers share the partial class's elements, diagram, diagramModel,
 * compositionDiagram and lastInputPosition fields, which are dereferenced directly and so must be
 * set before a menu item fires.
 */
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core.Enumerations;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.Components.DiagramManager.Properties;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// A context menu for the composition diagram.
    /// </summary>
    internal partial class CompositionDiagramContextMenu
    {
        #region Event handling

        /// <summary>
        /// Asks how many P, R and PR port prototypes to add, then adds them to every selected
        /// port-prototype-capable element. Afterwards it selects the nodes of all selected
        /// elements. Nothing changes unless the dialog returns true and at least one count is above
        /// zero.
        /// </summary>
        private void MultiplePortPrototypeCreationMenuItemClick(object sender, RoutedEventArgs e)
        {
            // The dialog is created for each click, so no counts or flags carry over from an
            // earlier use.
            MultiplePortPrototypeCreationDialog multiportPrototypeCreationDialog = new MultiplePortPrototypeCreationDialog();

            // All() over the capable elements means one element that refuses a P port clears the
            // flag for the whole selection. For example, with three elements where two can take a
            // P port and one cannot, CanAddPPortPrototypes is false. If no element implements
            // IPortPrototypeAddable, All() over the empty sequence returns true.
            multiportPrototypeCreationDialog.CanAddPPortPrototypes = elements.OfType<IPortPrototypeAddable>().All(x => x.CanAddPPortPrototype());
            // Same all-or-nothing rule as the P flag, checked with CanAddRPortPrototype on each
            // capable element.
            multiportPrototypeCreationDialog.CanAddRPortPrototypes = elements.OfType<IPortPrototypeAddable>().All(x => x.CanAddRPortPrototype());
            // Same all-or-nothing rule again, checked with CanAddPrPortPrototype for PR ports.
            multiportPrototypeCreationDialog.CanAddPrPortPrototypes = elements.OfType<IPortPrototypeAddable>().All(x => x.CanAddPrPortPrototype());

            // Init runs after the three flags are assigned, so it can read them when it prepares
            // the dialog.
            multiportPrototypeCreationDialog.Init();

            // ShowDialog blocks until the dialog closes and returns a nullable bool.
            bool? dialogResult = multiportPrototypeCreationDialog.ShowDialog();

            // Only an explicit true continues. False and null both leave the model untouched.
            if (dialogResult == true)
            {
                // With all three counts at zero no transaction is opened at all, so no empty undo
                // step is recorded.
                if (multiportPrototypeCreationDialog.NumberOfPPortPrototypes > 0 || multiportPrototypeCreationDialog.NumberOfRPortPrototypes > 0 || multiportPrototypeCreationDialog.NumberOfPrPortPrototypes > 0)
                {
                    // The user transaction is opened first and disposed last, and it encloses the
                    // graphical transaction. The display name is built from the
                    // NewMultiplePortPrototypeTransaction resource and the diagram.
                    using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(MultiplePortPrototypeCreationMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewMultiplePortPrototypeTransaction, compositionDiagram), UserTransactionType.Undoable, true, false))
                    {
                        // The graphical undo/redo transaction for this diagram is keyed by the
                        // handler name, like the other handlers in this class.
                        using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(MultiplePortPrototypeCreationMenuItemClick)))
                        {
                            // The GoXam diagram transaction is started here and committed with the
                            // same name after the ports are added and the selection is made.
                            diagram.StartTransaction("MultiplePortPrototypeCreation");
                            // A further user transaction with the same names and flags is opened
                            // inside the diagram transaction and wraps the port additions and the
                            // selection.
                            using (torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(MultiplePortPrototypeCreationMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewMultiplePortPrototypeTransaction, compositionDiagram), UserTransactionType.Undoable, true, false))
                            {
                                // Ports are added element by element. All requested P ports go to
                                // one element, then its R ports, then its PR ports, before the
                                // next element is handled.
                                foreach (IPortPrototypeAddable portPrototypeAddable in elements.OfType<IPortPrototypeAddable>())
                                {
                                    // The loop runs NumberOfPPortPrototypes times for every
                                    // element. Each pass asks again whether a port can be added.
                                    for (int i = 0; i < multiportPrototypeCreationDialog.NumberOfPPortPrototypes; i++)
                                    {
                                        // Checking inside the loop means an element that reaches
                                        // its limit partway through gets fewer ports. For example,
                                        // if 4 P ports are requested but CanAddPPortPrototype
                                        // turns false after the second add, that element ends with
                                        // 2 new P ports and the loop keeps running without adding.
                                        if (portPrototypeAddable.CanAddPPortPrototype())
                                        {
                                            portPrototypeAddable.AddPPortPrototype();
                                        }
                                    }

                                    // Same per-iteration pattern for R ports, limited by
                                    // CanAddRPortPrototype.
                                    for (int i = 0; i < multiportPrototypeCreationDialog.NumberOfRPortPrototypes; i++)
                                    {
                                        if (portPrototypeAddable.CanAddRPortPrototype())
                                        {
                                            portPrototypeAddable.AddRPortPrototype();
                                        }
                                    }

                                    // Same per-iteration pattern for PR ports, limited by
                                    // CanAddPrPortPrototype.
                                    for (int i = 0; i < multiportPrototypeCreationDialog.NumberOfPrPortPrototypes; i++)
                                    {
                                        if (portPrototypeAddable.CanAddPrPortPrototype())
                                        {
                                            portPrototypeAddable.AddPrPortPrototype();
                                        }
                                    }
                                }

                                // Collects the diagram parts to select once all ports exist.
                                var nodes = new System.Collections.Generic.List<Part>();
                                // Loops over every entry of elements, not just the port-capable
                                // ones, so the whole selection is kept selected.
                                foreach (var element in elements)
                                {
                                    // FindNodeForData maps each view model back to its GoXam node
                                    // in diagram.Model. The result is cast to Part so the list can
                                    // go to Select.
                                    nodes.Add((Part)diagram.PartManager.FindNodeForData(element, diagram.Model));
                                }

                                // Selects the nodes of all selected elements together, replacing
                                // the diagram's previous selection.
                                diagram.Select(nodes);

                                // Commits the GoXam transaction opened above, using the same name
                                // it was started with.
                                diagram.CommitTransaction("MultiplePortPrototypeCreation");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a software component prototype that references a new application software component
        /// type at the last input position, then selects it.
        /// </summary>
        private void NewApplicationSwComponentTypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            // The last two flags are false here, while the multiple-port handler passes true as
            // the first of them. The same flag pair is used by all the single-element handlers
            // below.
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewApplicationSwComponentTypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                // Nested inside the user transaction so the graphical change and the model change
                // share one undo step.
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewApplicationSwComponentTypeMenuItemClick)))
                {
                    // The diagram model creates the prototype at lastInputPosition and returns its
                    // view model, which is then used for selection.
                    var swComponentPrototypeViewModel = diagramModel.AddSwComponentPrototypeWithApplicationSwComponentTypeReference(lastInputPosition);
                    // Reorganizes z-order after the add so the new node is included in the
                    // ordering.
                    diagramModel.ReorganizeZIndex();
                    // Maps the returned view model to its GoXam node and makes it the only
                    // selection.
                    diagram.Select(diagram.PartManager.FindNodeForData(swComponentPrototypeViewModel, diagram.Model));
                }
            }
        }

        /// <summary>
        /// Same steps as the application variant, but the new prototype references an adaptive
        /// application software component type.
        /// </summary>
        private void NewAdaptiveApplicationSwComponentTypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewAdaptiveApplicationSwComponentTypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewAdaptiveApplicationSwComponentTypeMenuItemClick)))
                {
                    // The model call differs only in the kind of type it references. Position,
                    // z-order and selection are handled the same way.
                    var swComponentPrototypeViewModel = diagramModel.AddSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference(lastInputPosition);
                    diagramModel.ReorganizeZIndex();
                    diagram.Select(diagram.PartManager.FindNodeForData(swComponentPrototypeViewModel, diagram.Model));
                }
            }
        }

        /// <summary>
        /// Adds a boundary node at lastInputPosition and selects it.
        /// </summary>
        private void NewBoundaryMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewBoundaryMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddingNewBoundaryElementToDiagramTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewBoundaryMenuItemClick)))
                {
                    // The second argument to AddBoundary is passed as null.
                    var diagramNodeViewModel = diagramModel.AddBoundary(lastInputPosition, null);
                    // Here selection comes before ReorganizeZIndex, the reverse of the component
                    // handlers. Both steps still run inside the same transactions.
                    diagram.Select(diagram.PartManager.FindNodeForData(diagramNodeViewModel, diagram.Model));
                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Adds a client-server interface through every selected element that implements
        /// IPortInterfaceAddable. Nothing is created at lastInputPosition, and nothing is selected
        /// afterwards.
        /// </summary>
        private void NewClientServerInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewClientServerInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewClientServerInterfaceTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewClientServerInterfaceMenuItemClick)))
                {
                    // OfType filters the selection, so elements without the interface are skipped,
                    // and an empty match still opens and disposes both transactions.
                    foreach (IPortInterfaceAddable portInterfaceAddable in elements.OfType<IPortInterfaceAddable>())
                    {
                        portInterfaceAddable.AddClientServerInterface();
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the other component handlers, this time referencing a complex device
        /// driver software component type.
        /// </summary>
        private void NewComplexDeviceDriverSwComponentTypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewComplexDeviceDriverSwComponentTypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewComplexDeviceDriverSwComponentTypeMenuItemClick)))
                {
                    var swComponentPrototypeViewModel = diagramModel.AddSwComponentPrototypeWithComplexDeviceDriverSwComponentTypeReference(lastInputPosition);
                    diagramModel.ReorganizeZIndex();
                    diagram.Select(diagram.PartManager.FindNodeForData(swComponentPrototypeViewModel, diagram.Model));
                }
            }
        }

        /// <summary>
        /// Same pattern, creating a prototype that references a composition software component
        /// type.
        /// </summary>
        private void NewCompositionSwComponentTypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewCompositionSwComponentTypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewCompositionSwComponentTypeMenuItemClick)))
                {
                    var swComponentPrototypeViewModel = diagramModel.AddSwComponentPrototypeWithCompositionSwComponentTypeReference(lastInputPosition);
                    diagramModel.ReorganizeZIndex();
                    diagram.Select(diagram.PartManager.FindNodeForData(swComponentPrototypeViewModel, diagram.Model));
                }
            }
        }

        /// <summary>
        /// Adds a data element through every selected element that implements
        /// IPortInterfaceElementAddedable.
        /// </summary>
        private void NewDataElementMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Only the user transaction is opened here. No graphical undo/redo transaction is
            // nested, because this handler changes no node positions or selection.
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewDataElementMenuItemMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewDataElementTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                // Each matching element receives exactly one data element per click.
                foreach (IPortInterfaceElementAddedable portInterfaceAddable in elements.OfType<IPortInterfaceElementAddedable>())
                {
                    portInterfaceAddable.AddDataElement();
                }
            }
        }

        /// <summary>
        /// Adds a P port prototype to the diagram at lastInputPosition and selects it.
        /// </summary>
        private void NewDelegationPPortPrototypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewDelegationPPortPrototypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewPPortPrototypeTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewDelegationPPortPrototypeMenuItemClick)))
                {
                    // AddPPortPrototype here is on diagramModel and takes a position. That differs
                    // from the per-element AddPPortPrototype calls in the multiple-port handler,
                    // which take no arguments.
                    var graphicalPortPrototypeViewModel = diagramModel.AddPPortPrototype(lastInputPosition);
                    diagramModel.ReorganizeZIndex();
                    diagram.Select(diagram.PartManager.FindNodeForData(graphicalPortPrototypeViewModel, diagram.Model));
                }
            }
        }

        /// <summary>
        /// Same as the P port handler, but creates a PR port prototype with its own transaction
        /// display name.
        /// </summary>
        private void NewDelegationPrPortPrototypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewDelegationPrPortPrototypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewPrPortPrototypeTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewDelegationPrPortPrototypeMenuItemClick)))
                {
                    var graphicalPortPrototypeViewModel = diagramModel.AddPrPortPrototype(lastInputPosition);
                    diagramModel.ReorganizeZIndex();
                    diagram.Select(diagram.PartManager.FindNodeForData(graphicalPortPrototypeViewModel, diagram.Model));
                }
            }
        }

        /// <summary>
        /// Same as the P port handler, but creates an R port prototype with its own transaction
        /// display name.
        /// </summary>
        private void NewDelegationRPortPrototypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewDelegationRPortPrototypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewRPortPrototypeTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewDelegationRPortPrototypeMenuItemClick)))
                {
                    var graphicalPortPrototypeViewModel = diagramModel.AddRPortPrototype(lastInputPosition);
                    diagramModel.ReorganizeZIndex();
                    diagram.Select(diagram.PartManager.FindNodeForData(graphicalPortPrototypeViewModel, diagram.Model));
                }
            }
        }

        /// <summary>
        /// Adds a diagram note at lastInputPosition and selects it.
        /// </summary>
        private void NewDiagramNoteMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewDiagramNoteMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddingNewDiagramNoteElementToDiagramTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewDiagramNoteMenuItemClick)))
                {
                    // The returned view model is looked up in diagram.Model in the next line, so
                    // the note must already be in the model when AddDiagramNote returns.
                    var diagramNodeViewModel = diagramModel.AddDiagramNote(lastInputPosition);
                    diagram.Select(diagram.PartManager.FindNodeForData(diagramNodeViewModel, diagram.Model));
                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Adds a diagram text node at lastInputPosition and selects it, with the same order of
        /// steps as the note handler.
        /// </summary>
        private void NewDiagramTextMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewDiagramTextMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddingNewTextElementToDiagramTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewDiagramTextMenuItemClick)))
                {
                    var diagramNodeViewModel = diagramModel.AddDiagramText(lastInputPosition);
                    diagram.Select(diagram.PartManager.FindNodeForData(diagramNodeViewModel, diagram.Model));
                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Same pattern as the other component handlers, referencing an ECU abstraction software
        /// component type.
        /// </summary>
        private void NewEcuAbstractionSwComponentTypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewEcuAbstractionSwComponentTypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewEcuAbstractionSwComponentTypeMenuItemClick)))
                {
                    var swComponentPrototypeViewModel = diagramModel.AddSwComponentPrototypeWithEcuAbstractionSwComponentTypeReference(lastInputPosition);
                    diagramModel.ReorganizeZIndex();
                    diagram.Select(diagram.PartManager.FindNodeForData(swComponentPrototypeViewModel, diagram.Model));
                }
            }
        }

        /// <summary>
        /// Adds one free text notice for each selected element that implements
        /// IFreeTextNoticeAddable. It then lines the notices up, reorders z, and selects all of
        /// them.
        /// </summary>
        private void NewFreeTextNodeWithDiagramElementReferenceMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewFreeTextNodeWithDiagramElementReferenceMenuItemMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddingNewTextNoteElementToDiagramTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewFreeTextNodeWithDiagramElementReferenceMenuItemMenuItemClick)))
                {
                    // Holds the GoXam parts for the new notices so they can be selected together
                    // at the end.
                    var nodes = new System.Collections.Generic.List<Part>();
                    // Holds the new notice view models, which are used both for the node lookup
                    // and for the layout.
                    var freeTextNoticeVmList = new System.Collections.Generic.List<FreeTextNoticeViewModel>();

                    // Each AddFreeTextNotice call returns the created view model. The notices are
                    // gathered first and laid out only after all of them exist.
                    foreach (IFreeTextNoticeAddable freeTextNoticeAddable in elements.OfType<IFreeTextNoticeAddable>())
                    {
                        freeTextNoticeVmList.Add(freeTextNoticeAddable.AddFreeTextNotice());
                    }

                    // The node lookup runs in a second loop, after all notices have been added.
                    foreach (FreeTextNoticeViewModel freeTextNoticeVm in freeTextNoticeVmList)
                    {
                        // The lookup passes diagramModel as the model argument, where the other
                        // handlers pass diagram.Model.
                        nodes.Add((Part)diagram.PartManager.FindNodeForData(freeTextNoticeVm, diagramModel));
                    }

                    // The layouter gets every new notice as a DiagramBaseNodeViewModel. Cast is
                    // needed because the list is typed as FreeTextNoticeViewModel.
                    LineUpLayouter lineUpLayouter = new LineUpLayouter(freeTextNoticeVmList.Cast<DiagramBaseNodeViewModel>().ToList());
                    // Layout runs only when CanLayout allows it. Otherwise the notices keep the
                    // positions they were created with.
                    if (lineUpLayouter.CanLayout())
                    {
                        lineUpLayouter.Layout();
                    }

                    // Z-order is reorganized after the layout and before selection.
                    diagramModel.ReorganizeZIndex();
                    // Selects every new notice at once.
                    diagram.Select(nodes);
                }
            }
        }

        /// <summary>
        /// Adds a single free text notice at lastInputPosition, unlike the per-element variant
        /// above, and selects it.
        /// </summary>
        private void NewFreeTextNoteMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewFreeTextNoteMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddingNewTextNoteElementToDiagramTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewFreeTextNoteMenuItemClick)))
                {
                    // This overload of AddFreeTextNotice is on diagramModel and takes a position.
                    // It differs from the per-element IFreeTextNoticeAddable call, which takes no
                    // arguments.
                    var freeTextNoticeViewModel = diagramModel.AddFreeTextNotice(lastInputPosition);
                    diagram.Select(diagram.PartManager.FindNodeForData(freeTextNoticeViewModel, diagram.Model));
                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Adds a mode declaration group through every selected element that implements
        /// IPortInterfaceElementAddedable.
        /// </summary>
        private void NewModeDeclarationGroupMenuItemMenu(object sender, RoutedEventArgs e)
        {
            // Like the data element handler, this opens only the user transaction, without a
            // graphical one.
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewModeDeclarationGroupMenuItemMenu)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewModeDeclarationGroupTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                // One group is added per matching element per click.
                foreach (IPortInterfaceElementAddedable portInterfaceAddable in elements.OfType<IPortInterfaceElementAddedable>())
                {
                    portInterfaceAddable.AddModeDeclarationGroup();
                }
            }
        }

        /// <summary>
        /// Adds a mode switch interface through every selected IPortInterfaceAddable element,
        /// inside both transactions.
        /// </summary>
        private void NewModeSwitchInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewModeSwitchInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewModeSwitchInterfaceTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewModeSwitchInterfaceMenuItemClick)))
                {
                    foreach (IPortInterfaceAddable portInterfaceAddable in elements.OfType<IPortInterfaceAddable>())
                    {
                        portInterfaceAddable.AddModeSwitchInterface();
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the other component handlers, referencing an NV block software component
        /// type.
        /// </summary>
        private void NewNvBlockSwComponentTypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewNvBlockSwComponentTypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewNvBlockSwComponentTypeMenuItemClick)))
                {
                    var swComponentPrototypeViewModel = diagramModel.AddSwComponentPrototypeWithNvBlockSwComponentTypeReference(lastInputPosition);
                    diagramModel.ReorganizeZIndex();
                    diagram.Select(diagram.PartManager.FindNodeForData(swComponentPrototypeViewModel, diagram.Model));
                }
            }
        }

        /// <summary>
        /// Adds an NV data interface through every selected IPortInterfaceAddable element.
        /// </summary>
        private void NewNvDataInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewNvDataInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewNvDataInterfaceTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewNvDataInterfaceMenuItemClick)))
                {
                    foreach (IPortInterfaceAddable portInterfaceAddable in elements.OfType<IPortInterfaceAddable>())
                    {
                        portInterfaceAddable.AddNvDataInterface();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a service interface through every selected IPortInterfaceAddable element.
        /// </summary>
        private void NewServiceInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewServiceInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewServiceInterfaceTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewServiceInterfaceMenuItemClick)))
                {
                    foreach (IPortInterfaceAddable portInterfaceAddable in elements.OfType<IPortInterfaceAddable>())
                    {
                        portInterfaceAddable.AddServiceInterface();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a synchronized time base provider interface through every selected
        /// IPortInterfaceAddable element.
        /// </summary>
        private void NewSynchronizedTimeBaseProviderInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewSynchronizedTimeBaseProviderInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewSynchronizedTimeBaseProviderInterfaceTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewSynchronizedTimeBaseProviderInterfaceMenuItemClick)))
                {
                    foreach (IPortInterfaceAddable portInterfaceAddable in elements.OfType<IPortInterfaceAddable>())
                    {
                        portInterfaceAddable.AddSynchronizedTimeBaseProviderInterface();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a synchronized time base consumer interface through every selected
        /// IPortInterfaceAddable element.
        /// </summary>
        private void NewSynchronizedTimeBaseConsumerInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewSynchronizedTimeBaseConsumerInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewSynchronizedTimeBaseConsumerInterfaceTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewSynchronizedTimeBaseConsumerInterfaceMenuItemClick)))
                {
                    foreach (IPortInterfaceAddable portInterfaceAddable in elements.OfType<IPortInterfaceAddable>())
                    {
                        portInterfaceAddable.AddSynchronizedTimeBaseConsumerInterface();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a persistency file storage interface through every selected IPortInterfaceAddable
        /// element.
        /// </summary>
        private void NewPersistencyFileStorageInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Refers to Resource without the Properties prefix, which works because of the
            // Properties using directive at the top of the file.
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewPersistencyFileStorageInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewPersistencyFileProxyTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewPersistencyFileStorageInterfaceMenuItemClick)))
                {
                    foreach (IPortInterfaceAddable portInterfaceAddable in elements.OfType<IPortInterfaceAddable>())
                    {
                        portInterfaceAddable.AddPersistencyFileStorageInterface();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a persistency key-value storage interface through every selected
        /// IPortInterfaceAddable element, using the same two nested transactions.
        /// </summary>
        private void NewPersistencyKeyValueStorageInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (var userTransactionManagerTransaction = torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewPersistencyKeyValueStorageInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewPersistencyKeyValueDatabaseInterfaceTransaction, compositionDiagram), UserTransactionType.Undoable, false, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(NewPersistencyKeyValueStorageInterfaceMenuItemClick)))
                {
                    foreach (IPortInterfaceAddable portInterfaceAddable in elements.OfType<IPortInterfaceAddable>())
                    {
                        portInterfaceAddable.AddPersistencyKeyValueStorageInterface();
                    }
                }
            }
        }
        #endregion
    }
}
