/*
 * Builds the right-click context menu for a composition diagram and handles the command that adds
 * elements connected to the clicked ones. The constructor stores the clicked elements, the model,
 * the view and the owning diagram, and captures the mouse position in model coordinates at that
 * moment. GenerateContextMenu runs inside a user transaction. It fills the menu from the top,
 * group and bottom item generators when elements are present, or from the no-selection generator
 * otherwise, and then trims stray separators. The add-connected handler gathers prototypes that
 * are not yet on the diagram and offers them in a selection dialog. It places the chosen ones at
 * the stored position, lines them up and refreshes port and compatibility information.
 */
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using Northwoods.GoXam;
using System.Windows;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// The context menu for composition diagram elements
    /// </summary>
    internal partial class CompositionDiagramContextMenu
    {
        private readonly CompositionDiagram compositionDiagram;
        private readonly Diagram diagram;
        private readonly CompositionDiagramModel diagramModel;
        private readonly List<object> elements;

        /// <summary>
        /// Captured once at construction, so nodes added from a menu command land where the menu
        /// was opened, not where the pointer is when the item is clicked.
        /// </summary>
        private readonly Point lastInputPosition;

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="CompositionDiagramContextMenu" /> class.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <param name="diagramModel">The diagram.</param>
        /// <param name="diagram">The diagram view.</param>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public CompositionDiagramContextMenu(List<object> elements, CompositionDiagramModel diagramModel, Diagram diagram, CompositionDiagram compositionDiagram)
        {
            this.diagram = diagram ?? throw new ArgumentNullException("diagram");
            this.elements = elements ?? throw new ArgumentNullException("elements");
            this.diagramModel = diagramModel ?? throw new ArgumentNullException("diagramModel");
            this.compositionDiagram = compositionDiagram ?? throw new ArgumentNullException("compositionDiagram");

            // Read here rather than in a click handler, because by then the pointer has moved onto
            // the menu item.
            this.lastInputPosition = diagram.LastMousePointInModel;
        }

        /// <summary>
        /// Creates the menu.
        /// </summary>
        /// <returns>the context menu</returns>
        public ContextMenu GenerateContextMenu()
        {
            // The whole menu generation runs inside a user transaction. Its display name comes
            // from the resource text combined with this diagram.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GenerateContextMenuTransaction, this.compositionDiagram)))
            {
                var contextMenu = new ContextMenu();
                // The three generators run in a fixed order. Separators they add between groups
                // can end up first or last when a group is empty, which CleanUpSeparators handles.
                if (this.elements.Count != 0)
                {
                    this.GenerateTopFunctionContextMenuItems(contextMenu);
                    this.GenerateGroupFunctionContextMenuItems(contextMenu);
                    this.GenerateBottomFunctionContextMenuItems(contextMenu);
                }
                else
                {
                    this.GenerateNoSelectedElementsContextMenuItems(contextMenu);
                }

                return CleanUpSeparators(contextMenu);
            }
        }

        /// <summary>
        /// Removes leading and trailing separators from <paramref name="contextMenu"/>.
        /// </summary>
        /// <param name="contextMenu">The context menu to clean up.</param>
        /// <returns><paramref name="contextMenu"/>.</returns>
        static ContextMenu CleanUpSeparators(ContextMenu contextMenu)
        {
            // At most one separator is removed from each end. For example, [Separator, A,
            // Separator] becomes [A]. On an empty menu both checks are skipped.
            if (contextMenu.Items.Count > 0 && contextMenu.Items[0] is Separator)
            {
                contextMenu.Items.RemoveAt(0);
            }

            if (contextMenu.Items.Count > 0 && contextMenu.Items[contextMenu.Items.Count - 1] is Separator)
            {
                contextMenu.Items.RemoveAt(contextMenu.Items.Count - 1);
            }

            return contextMenu;
        }

        /// <summary>
        /// Adds the all depending objects.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void AddAllDependingElementsMenuItemClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The outer user transaction is of the Halting type. The inner graphical transaction
            // collects the diagram changes and is aborted when the dialog does not return a
            // positive result.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddConnectedElementsTransaction, this.compositionDiagram), Core.Enumerations.UserTransactionType.Halting))
            {
                using (var transaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram))
                {
                    var addedListOfElements = new List<IBaseElement>();
                    var addedListOfNodes = new List<DiagramBaseNodeViewModel>();
                    // Candidate checks and node additions use the model read from the view, while
                    // the dialog setup below uses the model field. If the view's model is not a
                    // CompositionDiagramModel, nothing happens.
                    var diagramModel = this.diagram.Model as CompositionDiagramModel;

                    if (diagramModel != null)
                    {
                        // Only elements implementing IDependencyElementsAddable contribute. A
                        // prototype reached from two selected elements is added to the list twice,
                        // which only matters for the Contains filter below.
                        foreach (var elem in this.elements.OfType<IDependencyElementsAddable>())
                        {
                            var dependencyElements = elem.DetermineDependingSwComponentPrototypeElements();
                            foreach (var dependingElement in dependencyElements)
                            {
                                if (diagramModel.SwComponentPrototypeIsNotAlreadyAddedWithinDiagram(dependingElement))
                                {
                                    addedListOfElements.Add(dependingElement);
                                }
                            }

                            var dependingElements = elem.DetermineDependingPortPrototypeElements();
                            foreach (var dependingElement in dependingElements)
                            {
                                if (diagramModel.PortPrototypeIsNotAlreadyAddedWithinDiagram(dependingElement))
                                {
                                    addedListOfElements.Add(dependingElement);
                                }
                            }
                        }

                        // The hierarchical tree shows only the collected candidates. With an empty
                        // candidate list, the filter accepts no element.
                        var configuration = new SelectionDialogConfiguration<IIdentifiable>
                        {
                            SelectionMode = torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.SelectionMode.HierarchicalSelectionMode,
                            ElementFilter = x => { return addedListOfElements.Contains(x); },
                            ContextElement = this.diagramModel.ContextObject,
                            ShowPropertyView = false,
                            DialogTitle = Resource.AddConnectedElementsCaption
                        };

                        // For a service connection diagram the tree is rooted at the ECU
                        // configuration's flat view, and the ECU configuration is passed along.
                        // Any other model roots it at the composition the diagram shows.
                        var sectionDialogConfiguration = this.diagramModel as ServiceConnectionDiagramModel;
                        if (sectionDialogConfiguration != null)
                        {
                            configuration.RootElement = sectionDialogConfiguration.EcuConfiguration.GetEcuFlatViewType();
                            configuration.EcuConfiguration = sectionDialogConfiguration.EcuConfiguration;
                        }
                        else
                        {
                            configuration.RootElement = this.diagramModel.GraphicalCompositionDiagram.Composition;
                        }

                        var result = DialogManagerComponentAccess.DialogManager.ShowSelectionDialog(configuration);

                        // A false result aborts the graphical transaction. The layout, z-order and
                        // refresh steps below still run in either case.
                        if (result)
                        {
                            // Each pick is checked against the diagram again before it is added.
                            // Every new node starts at lastInputPosition, so several picks share
                            // one point until the layouter spreads them.
                            foreach (var swComponentPrototype in result.GetSelectedElements().OfType<torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.ISwComponentPrototype>())
                            {
                                if (diagramModel.SwComponentPrototypeIsNotAlreadyAddedWithinDiagram(swComponentPrototype))
                                {
                                    addedListOfNodes.Add(diagramModel.AddSwComponentPrototype(swComponentPrototype, this.lastInputPosition));
                                }
                            }

                            foreach (var portPrototype in result.GetSelectedElements().OfType<torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.IPortPrototype>())
                            {
                                if (diagramModel.PortPrototypeIsNotAlreadyAddedWithinDiagram(portPrototype))
                                {
                                    addedListOfNodes.Add(diagramModel.AddPortPrototype(portPrototype, this.lastInputPosition));
                                }
                            }
                        }
                        else
                        {
                            transaction.Abort();
                        }

                        // Only the nodes added in this call are laid out. After a cancelled dialog
                        // the list is empty, and the layouter runs only when CanLayout returns
                        // true.
                        var lineUpLayouter = new LineUpLayouter(addedListOfNodes);
                        if (lineUpLayouter.CanLayout())
                        {
                            lineUpLayouter.Layout();
                        }

                        // The z-order is rebuilt and the view selection is cleared after the
                        // additions. The port connection and compatibility refresh follow, so the
                        // new nodes show current connection state.
                        this.diagramModel.ReorganizeZIndex();
                        this.diagram.SelectedParts.Clear();

                        //Update port prototype connected information in the diagram
                        this.compositionDiagram.UpdatePortPrototypeConnectedInformation();
                        this.compositionDiagram.UpdateCompatibilityInformation();
                    }
                }
            }
        }

        #endregion Methods
    }
}
