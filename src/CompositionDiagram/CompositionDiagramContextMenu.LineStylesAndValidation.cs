/*
 * Context-menu handlers for a composition diagram that act on the shared `elements` selection, on
 * `diagramModel`, or on `compositionDiagram`. Most handlers that change data open a user
 * transaction and, nested inside it, a graphical undo/redo transaction. They then run one
 * interface method on each selected item of the matching type. The three line-style handlers call
 * UpdateLinAdornments once, after their loop. The port-visibility and port-connector handlers
 * abort the undo/redo transaction when the user cancels or nothing changes. The TryAddSeparator
 * overloads add a separator only after a non-separator item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;
using Resource = torneTec.SystemDesk.Components.DiagramManager.Properties.Resource;

#pragma warning disable 1591 // Missing XML-comment for public elements.

// ReSharper disable AccessToModifiedClosure
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    // ReSharper disable once InheritdocConsiderUsage
    internal partial class CompositionDiagramContextMenu
    {
        /// <summary>
        /// Switches each ILineStyleDefineable in the selection to custom routing. Unlike the normal
        /// and orthogonal handlers, it does not look up the GoXam link or reset its route points.
        /// </summary>
        private void SetCustomStyleMenuItemClick( object sender, RoutedEventArgs e )
        {
            // The undo/redo transaction is declared second, so by C# using semantics it is
            // disposed first, still inside the open user transaction.
            using ( UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName( nameof( SetCustomStyleMenuItemClick ) ),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName( Resource
                                                                                            .ChangingLineStyleTransaction,
                                                                                        compositionDiagram ),
                       UserTransactionType.ReadWrite,
                       false,
                       false ) )
            using ( GraphicalUndoRedoManagerTransactionManager.CreateTransaction( compositionDiagram,
                                                                                  $"{nameof( SetCustomStyleMenuItemClick )}" ) )
            {
                foreach ( ILineStyleDefineable element in elements.OfType<ILineStyleDefineable>() )
                {
                    element.SetCustomRouting();
                }

                // Called once after every element has switched routing, and before either
                // transaction is disposed.
                UpdateLinAdornments();
            }
        }

        /// <summary>
        /// Switches each ILineStyleDefineable in the selection to direct routing. It then rebuilds
        /// the route of its link in the diagram, if one exists.
        /// </summary>
        private void SetNormalStyleMenuItemClick( object sender, RoutedEventArgs e )
        {
            using ( UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName( nameof( SetNormalStyleMenuItemClick ) ),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName( Resource
                                                                                            .ChangingLineStyleTransaction,
                                                                                        compositionDiagram ),
                       UserTransactionType.ReadWrite,
                       false,
                       false ) )
            using ( GraphicalUndoRedoManagerTransactionManager.CreateTransaction( compositionDiagram,
                                                                                  $"{nameof( SetNormalStyleMenuItemClick )}" ) )
            {
                foreach ( ILineStyleDefineable element in elements.OfType<ILineStyleDefineable>() )
                {
                    element.SetDirectRouting();

                    // Returns null when no link part exists for this data in diagramModel; such
                    // elements only get the routing flag changed.
                    var link = diagram.PartManager.FindLinkForData( element, diagramModel );
                    if ( link != null )
                    {
                        // Clearing first makes UpdatePoints compute the route from scratch under
                        // the new routing setting, rather than adjusting the points left by the
                        // previous style.
                        link.Route.ClearPoints();
                        link.Route.UpdatePoints();
                    }
                }

                UpdateLinAdornments();
            }
        }

        /// <summary>
        /// Same steps as the normal-style handler, but sets orthogonal routing on each
        /// ILineStyleDefineable before the link route is cleared and recomputed.
        /// </summary>
        private void SetOrthogonalStyleMenuItemClick( object sender, RoutedEventArgs e )
        {
            using ( UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName( nameof( SetOrthogonalStyleMenuItemClick ) ),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName( Resource
                                                                                            .ChangingLineStyleTransaction,
                                                                                        compositionDiagram ),
                       UserTransactionType.ReadWrite,
                       false,
                       false ) )
            using ( GraphicalUndoRedoManagerTransactionManager.CreateTransaction( compositionDiagram,
                                                                                  $"{nameof( SetOrthogonalStyleMenuItemClick )}" ) )
            {
                foreach ( ILineStyleDefineable element in elements.OfType<ILineStyleDefineable>() )
                {
                    element.SetOrthogonalRouting();

                    var link = diagram.PartManager.FindLinkForData( element, diagramModel );
                    if ( link != null )
                    {
                        link.Route.ClearPoints();
                        link.Route.UpdatePoints();
                    }
                }

                UpdateLinAdornments();
            }
        }

        /// <summary>
        /// Only the first selected element counts. An empty selection, or a first element that is
        /// not an IHelpdeskEntryPoint, makes this a no-op.
        /// </summary>
        private void ShowHelpMenuItemClick( object sender, RoutedEventArgs e )
        {
            if ( !( elements.FirstOrDefault() is IHelpdeskEntryPoint helpable ) )
            {
                return;
            }

            helpable.OpenAssociatedHelpDeskPage();
        }

        /// <summary>
        /// Opens the diagram's filter dialog directly, without a user or undo/redo transaction.
        /// </summary>
        private void ShowHideMenuItemClick( object sender, RoutedEventArgs e )
        {
            compositionDiagram.ShowFilterDialog();
        }

        /// <summary>
        /// Acts on the whole diagram model, whatever is selected.
        /// </summary>
        private void ShowModelHelpMenuItemClick( object sender, RoutedEventArgs e )
        {
            diagramModel.OpenAssociatedHelpDeskPage();
        }

        private void ShowModelPropertiesDialogMenuItemClick( object sender, RoutedEventArgs e )
        {
            diagramModel.OpenAssociatedPropertyDialog();
        }

        /// <summary>
        /// As with help, only the first selected element is checked; any further selected elements
        /// are ignored.
        /// </summary>
        private void ShowPropertyDialogMenuItemClick( object sender, RoutedEventArgs e )
        {
            if ( !( elements.FirstOrDefault() is IPropertyDialogEntryPoint propertyDialogEntryPoint ) )
            {
                return;
            }

            propertyDialogEntryPoint.OpenAssociatedPropertyDialog();
        }

        /// <summary>
        /// Appends a separator unless the menu is empty or already ends with one. For example, [A]
        /// becomes [A, Separator], while [] and [A, Separator] stay unchanged. This keeps menus
        /// from starting with a separator or showing two in a row.
        /// </summary>
        private void TryAddSeparator( ContextMenu contextMenu )
        {
            if ( contextMenu.Items.Count == 0 )
            {
                return;
            }

            if ( contextMenu.Items.GetItemAt( contextMenu.Items.Count - 1 ) is Separator )
            {
                return;
            }

            contextMenu.Items.Add( new Separator() );
        }

        /// <summary>
        /// Same rule as the ContextMenu overload, applied to any item collection, such as a
        /// submenu's Items.
        /// </summary>
        private void TryAddSeparator( ItemCollection items )
        {
            if ( items.Count == 0 )
            {
                return;
            }

            if ( items.GetItemAt( items.Count - 1 ) is Separator )
            {
                return;
            }

            items.Add( new Separator() );
        }

        /// <summary>
        /// Calls Update(false) on every IUpdatable in the selection. Unlike the line-style
        /// handlers, it passes true as the first flag of the user transaction.
        /// </summary>
        private void UpdateMenuItemClick( object sender, RoutedEventArgs e )
        {
            using ( UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName( nameof( UpdateMenuItemClick ) ),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName( Resource
                                                                                            .UpdatingDiagramNoteTransaction,
                                                                                        compositionDiagram ),
                       UserTransactionType.ReadWrite,
                       true,
                       false ) )
            using ( GraphicalUndoRedoManagerTransactionManager.CreateTransaction( compositionDiagram,
                                                                                  $"{nameof( UpdateMenuItemClick )}" ) )
            {
                foreach ( IUpdatable element in elements.OfType<IUpdatable>() )
                {
                    element.Update( false );
                }
            }
        }

        /// <summary>
        /// Validates the whole model, regardless of the selection.
        /// </summary>
        private void ValidateMenuItemClick( object sender, RoutedEventArgs routedEventArgs )
        {
            diagramModel.Validate();
        }

        /// <summary>
        /// Gathers base elements from each selected IValidateable inside a read-only user
        /// transaction with no undo/redo transaction. It validates them after that transaction is
        /// disposed.
        /// </summary>
        private void ValidateSelectedDiagramElementsMenuItemClick( object sender, RoutedEventArgs routedEventArgs )
        {
            var listForValidation = new List<IBaseElement>();
            using ( UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName( nameof( ValidateSelectedDiagramElementsMenuItemClick ) ),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName( Resource.ValidateTransaction,
                                                                                        compositionDiagram ),
                       UserTransactionType.ReadOnly,
                       false,
                       false ) )
            {
                foreach ( IValidateable element in elements.OfType<IValidateable>() )
                {
                    // AddRange does not remove duplicates. If two selected elements return the
                    // same base element, it appears twice in the list.
                    listForValidation.AddRange( element.GetBaseElementListForValidation() );
                }
            }

            // Runs after the read-only transaction has closed. An empty list is still passed on
            // when nothing in the selection is IValidateable.
            diagramModel.Validate( listForValidation );
        }

        /// <summary>
        /// Shows a selection dialog listing the ports of the selected SwComponentPrototypeViewModel
        /// items. It applies the chosen visibility to each port, and aborts the undo/redo
        /// transaction on cancel or when no visibility changed.
        /// </summary>
        private void VisibilityPortPrototypeMenuItemClick( object sender, RoutedEventArgs e )
        {
            using ( UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName( nameof( VisibilityPortPrototypeMenuItemClick ) ),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                           Resource.ChangingPortVisibilityTransaction,
                           compositionDiagram ),
                       UserTransactionType.ReadWrite,
                       true,
                       false ) )
            using ( GraphicalUndoRedoManagerTransaction undoRedoTransaction =
                       GraphicalUndoRedoManagerTransactionManager.CreateTransaction(
                                                                                    compositionDiagram,
                                                                                    $"{nameof( VisibilityPortPrototypeMenuItemClick )}" ) )
            {
                var viewModel = new PortPrototypeShowHideDialogSelectionViewModel(
                       elements.OfType<SwComponentPrototypeViewModel>().ToList() );

                var dialogConfiguration =
                       new SelectionDialogConfiguration()
                       {
                              DialogTitle    = Resource.ShowHideElementsDialogTitle,
                              HeaderInfoText = Resource.PortPrototypeShowHideDialogSelectionViewModelHeader
                       };

                SelectionDialogResult result = DialogManagerComponentAccess.DialogManager.ShowSelectionDialog( viewModel, dialogConfiguration );

                // The dialog result is used as a boolean. Any false outcome falls through to the
                // abort in the else branch.
                if ( result )
                {
                    // Counts how many ports actually changed visibility, so an unchanged dialog
                    // can be told apart from a real edit.
                    var changes = 0;

                    // Only the children of the first root tree element are read. First() throws
                    // InvalidOperationException if the tree has no root element.
                    foreach ( DiagramTreeElementViewModel diagramTreeElementViewModel in viewModel.FilteredTreeViewModel
                                .Elements.First()
                                .Children.OfType<DiagramTreeElementViewModel>()
                               )
                    {
                        // IsSelected is nullable, and null counts as not selected. So true gives
                        // Visible, while false or null gives Hidden rather than Collapsed.
                        Visibility visibility = diagramTreeElementViewModel.IsSelected.GetValueOrDefault()
                                                       ? Visibility.Visible
                                                       : Visibility.Hidden;

                        // Only differing ports are written and counted. For example, with three
                        // ports where one is toggled, changes ends at 1 and the transaction is
                        // kept.
                        if ( diagramTreeElementViewModel.DiagramElement.IsVisible != visibility )
                        {
                            changes++;
                            diagramTreeElementViewModel.DiagramElement.IsVisible = visibility;
                        }
                    }

                    // With zero changes the dialog was confirmed but nothing differed, so the
                    // undo/redo transaction is aborted just as for a cancel.
                    if ( changes == 0 )
                    {
                        undoRedoTransaction.Abort();
                    }
                }
                else
                {
                    undoRedoTransaction.Abort();
                }
            }
        }

        /// <summary>
        /// Saves the diagram, then opens the port connector wizard on its graphical composition
        /// diagram inside both transactions. Unless the wizard returns true, it aborts the
        /// undo/redo transaction.
        /// </summary>
        private void OpenPortConnectorMenuItemClick( object sender, RoutedEventArgs e )
        {
            using ( UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName( nameof( OpenPortConnectorMenuItemClick ) ),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                           Resource.CreatingPortsWithPortConnectorTransaction,
                           compositionDiagram ),
                       UserTransactionType.ReadWrite,
                       true,
                       false ) )
            using ( GraphicalUndoRedoManagerTransaction undoRedoTransaction =
                       GraphicalUndoRedoManagerTransactionManager.CreateTransaction(
                                                                                    compositionDiagram,
                                                                                    $"{nameof( OpenPortConnectorMenuItemClick )}" ) )
            {
                // Saving comes before the wizard is opened on
                // compositionDiagram.GraphicalCompositionDiagram.
                compositionDiagram.SaveDiagram();
                bool? result = SystemConfiguratorComponentAccess.SystemConfigurator.OpenPortConnectorWizard( compositionDiagram.GraphicalCompositionDiagram );
                // GetValueOrDefault maps null to false, so both a null and a false wizard result
                // abort the undo/redo transaction.
                if ( !result.GetValueOrDefault() )
                {
                    undoRedoTransaction.Abort();
                }

                // The null check allows calls with no event args. When args are present, marking
                // them handled stops the WPF routed event from being processed further up the
                // element tree.
                if ( e != null )
                {
                    e.Handled = true;
                }
            }
        }
    }
}

#pragma warning restore 1591 // Restore missing public XML comment warning.
