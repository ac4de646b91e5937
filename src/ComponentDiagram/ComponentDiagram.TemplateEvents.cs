/*
 * Handles UI events for a component diagram control: pausing and resuming its commands, applying a
 * chosen paper size, refreshing the caption and notes after a rename, copying rendered node sizes
 * into view models, finishing the initial layout, and expanding or collapsing port interfaces. The
 * handlers share state with the rest of the partial class, including the commands collection,
 * PaperSizeDefinition, loadingProgressBarSet and isCompletelyLoaded. Expand and collapse run
 * inside a user transaction with a graphical undo/redo transaction nested in it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.Properties;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram {
internal partial class ComponentDiagram : UserControl, ICleanup, IDiagram {

        /// <summary>
        /// Sets PauseCommand on every entry in commands; ResumeCommands clears it again.
        /// </summary>
        public void PauseCommands() {
            foreach (AbstractCleanableCommand command in commands) {
                command.PauseCommand = true;
            }
        }

        public void ResumeCommands() {
            foreach (AbstractCleanableCommand command in commands) {
                command.PauseCommand = false;
            }
            // Events are registered again only after every command has been unpaused.
            RegisterEvents();
        }

        /// <summary>
        /// Ignores the click unless the window exists and is active and the item's Tag is a
        /// PaperSizeDefinition.
        /// </summary>
        private void PageSizeItemItemClick(object sender, ItemClickEventArgs e) {
            var isActive = Window != null && Window.IsActive;
            var paperSize = e.Item.Tag as PaperSizeDefinition;
            if (paperSize != null && isActive) {
                // Keeps the current orientation: if the stored definition is landscape, the newly
                // picked size is rotated before it is stored.
                var orientation = PaperSizeDefinition.Orientation;
                PaperSizeDefinition = orientation == PaperOrientation.Landscape ? PaperSizeDefinition.Rotate(paperSize) : paperSize;
                // The preview grid is refreshed only after the new definition is in place.
                UpdatePrintPreviewGrid();

                // All check marks in paperFormats are cleared before the clicked item is checked,
                // so at most one format shows as checked.
                foreach (var item in paperFormats.Items.OfType<BarCheckItem>())
                {
                    item.IsChecked = false;
                }
                
                if (e.Item is BarCheckItem clickedItem)
                    clickedItem.IsChecked = true;
            }
        }

        /// <summary>
        /// Does nothing until window is set. The caption comes from the software component's short
        /// name, not from the event, and every note view model is refreshed with Update(false).
        /// </summary>
        private void GraphicalComponentDiagramNamePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (window != null) {
                window.Caption = graphicalComponentDiagram.SoftwareComponent.ShortName.Value;
                var diagramNodes = Model.NodesSource.OfType<DiagramNoteViewModel>();
                foreach (var diagramNode in diagramNodes) {
                    diagramNode.Update(false);
                }
            }
        }

                private void OnBoundaryMouseDown(object sender, MouseButtonEventArgs e) {
            // Any mouse down on a boundary reorganizes all boundaries.
            ReorganizeBoundaries();
        }

#region Node Handling

                /// <summary>
                /// Copies the rendered size into the note view model, truncating toward zero, so
                /// 120.7 becomes 120. Senders without a PartBinding context or note data are
                /// ignored.
                /// </summary>
                private void OnDiagramNoteSizeChanged(object sender, SizeChangedEventArgs e) {
            var fe = sender as FrameworkElement;
            var part = fe?.DataContext as Northwoods.GoXam.PartManager.PartBinding;
            var node = part?.Part?.Data as DiagramNoteViewModel;
            if (node != null) {
                node.Width = (int)e.NewSize.Width;
                node.Height = (int)e.NewSize.Height;
            }
        }

#endregion


        #region PanelEvents

                /// <summary>
                /// If the view or its panel is missing, nothing runs and isCompletelyLoaded is left
                /// unchanged.
                /// </summary>
                private void OnInitialLayoutCompleted(object sender, Northwoods.GoXam.DiagramEventArgs e) {
            if (componentDiagramView?.Panel != null) {

                // Establish zoom limits to avoid the problem of disappearing controls in the diagram.
                componentDiagramView.Panel.MinimumScale = DefaultLayoutFactory.MinimumZoomFactor;
                componentDiagramView.Panel.MaximumScale = DefaultLayoutFactory.MaximumZoomFactor;
                // Subscribes again each time this handler runs with a panel present.
                componentDiagramView.Panel.ViewportBoundsChanged += PanelViewportBoundsChanged;

                if (autoLayoutDiagram) {
                    ExecuteInitialAutolayout();
                }

                // The view becomes visible only in the callback after centering the first software
                // component node. Change tracking is enabled only when such a node exists.
                if (componentDiagramView.Nodes != null) {
                    if (componentDiagramView.Nodes.Any(x => x.Data is SwComponentTypeViewModel)) {
                        componentDiagramView.Panel.CenterPart(componentDiagramView.Nodes.First(x => x.Data is SwComponentTypeViewModel), () => {
                            if (componentDiagramView != null) {
                                componentDiagramView.Visibility = System.Windows.Visibility.Visible;
                            }
                        });
                        var model = this.componentDiagramView.Model as IAbstractDiagramModel;
                        if (model != null)
                            model.TrackChanges = true;
                    }
                }

                // The progress bar is closed and the field cleared, so a later call skips this
                // step.
                if (loadingProgressBarSet != null) {
                    ProgressDialogManager.CloseProgressBar(loadingProgressBarSet);
                    loadingProgressBarSet = null;
                }

                isCompletelyLoaded = true;
            }
        }

#endregion


#region Interface Handling

                private void OnPortInterfaceExpanderMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            // Hit-tests the node layer at the last mouse point in model coordinates, then walks up
            // to the owning Node.
            var visual = componentDiagramView.Panel.FindElementAt(componentDiagramView.LastMousePointInModel, x => x, x => true, Northwoods.GoXam.SearchLayers.Nodes);
            var node = Northwoods.GoXam.Part.FindAncestor<Northwoods.GoXam.Node>(visual);
            if (node != null) {
                var expandableViewModel = node.Data as IExpandable;
                if (expandableViewModel != null) {
                    // Toggles the state: an expanded node collapses, any other expands, each in
                    // its own named transaction.
                    if (expandableViewModel.IsExpanded) {
                        using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("OnPortInterfaceExpanderMouseLeftButtonUp"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.CollapsingPortInterfaceElementsTransaction, this), Core.Enumerations.UserTransactionType.UiAction, false, false)) {
                            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, "OnPortInterfaceExpanderMouseLeftButtonUp")) {
                                expandableViewModel.Collapse();
                            }
                        }
                    } else {
                        using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("OnPortInterfaceExpanderMouseLeftButtonUp"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ExpandingPortInterfaceElementsTransaction, this), Core.Enumerations.UserTransactionType.UiAction, false, false)) {
                            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, "OnPortInterfaceExpanderMouseLeftButtonUp")) {
                                expandableViewModel.Expand();
                            }
                        }
                    }
                }
                // The event is marked handled whenever a node was hit, even if its data is not
                // IExpandable.
                e.Handled = true;
            }
        }

                /// <summary>
                /// Same size copy as for notes, applied to port interface view models.
                /// </summary>
                private void OnPortInterfaceSizeChanged(object sender, SizeChangedEventArgs e) {
            var fe = sender as FrameworkElement;
            var part = fe?.DataContext as Northwoods.GoXam.PartManager.PartBinding;
            var node = part?.Part?.Data as PortInterfaceViewModel;
            if (node != null) {
                node.Width = (int)e.NewSize.Width;
                node.Height = (int)e.NewSize.Height;
            }
        }

#endregion
}
}
