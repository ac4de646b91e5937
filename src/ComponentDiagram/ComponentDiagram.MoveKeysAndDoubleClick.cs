/*
 * Handles keyboard and mouse input for the component diagram window. Arrow keys either move the
 * selected nodes or slide the selected ports along their side, all inside one "Move selection"
 * transaction. While nodes are moved, the panel's FixedBounds may be pinned to the selection;
 * releasing an arrow key resets them to NaN. Key release also reorganizes boundaries or opens the
 * context menu. A left double-click opens a port dialog, a composition diagram, a property dialog
 * or a text editor, depending on what was hit. Size, selection-move and owner-deletion events
 * refresh the print preview grid, reorganize boundaries or close the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using CorePartsResources = torneTec.SystemDesk.Components.DiagramManager.Properties.Resource;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    internal partial class ComponentDiagram : IDiagram
    {
        /// <summary>
        /// Method for moving elements.
        /// </summary>
        /// <param name="e">EventArgs for the key action.</param>
        /// <returns>Returns true if an element is moved.</returns>
        private bool HandleMoveElements(KeyEventArgs e)
        {
            // Stays false for any key other than the four arrow keys, so only arrow presses are
            // reported as handled.
            bool keyEventHandeld = false;
            // Two step sizes are kept: movingOffSet (pixels) moves ports and movingOffSetCtrl
            // moves nodes. For example, with GridSize 10 a node moves 40 and a port moves 5 per
            // press.
            int movingOffSet = 5; // pixel
            int movingOffSetCtrl = (int)(Model.GridSize * 4);

            // Opened for every key, including non-arrow keys, and committed at the end, so all
            // moves from one key press form a single transaction under this name.
            this.componentDiagramView.StartTransaction("Move selection");

            // handling ctrl key down, then set small movement offset
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                // With Ctrl held the steps shrink to 1 pixel for ports and one grid size for nodes
                // (10 for GridSize 10). The int cast truncates, so a GridSize of 2.5 gives 2.
                movingOffSet = 1; // pixel
                movingOffSetCtrl = (int)Model.GridSize;
            }

            // moving left
            if (e.Key == Key.Left)
            {
                // Nodes take precedence: ports are moved only when no part at all is selected.
                if (componentDiagramView.SelectedParts.Any())
                {
                    // Selected boundaries are collected first so that nodes lying inside a
                    // selected boundary are skipped below, and only the boundary itself is moved
                    // directly.
                    List<Part> selectedBoundariesList = this.componentDiagramView.SelectedParts.Where(x => x.Data is BoundaryViewModel).ToList();
                    // Iterates over a copied list rather than the live selection collection while
                    // nodes are moved.
                    foreach (Part selectedPart in this.componentDiagramView.SelectedParts.ToList())
                    {
                        Node node = selectedPart as Node;
                        // Selected parts that are not nodes, such as links, fail this test and are
                        // left in place.
                        if (node is Node && (!selectedBoundariesList.Any(x => node.ContainingGroups.Contains(x))))
                        {                          
                            node.Move(new Point(node.Location.X - movingOffSetCtrl, node.Location.Y), false);
                            // If the moved node's rectangle (its location plus the view model's
                            // Width and Height) is no longer fully inside the viewport, the panel
                            // bounds are fixed to the selection's bounds. OnPreviewKeyUp resets
                            // them on release.
                            Rect bounds = componentDiagramView.Panel.ViewportBounds;
                            if (!bounds.Contains(new Rect(node.Location, new Size(((DiagramBaseNodeViewModel)node.Data).Width, ((DiagramBaseNodeViewModel)node.Data).Height))))
                            {
                                componentDiagramView.Panel.FixedBounds = componentDiagramView.Panel.ComputeBounds(componentDiagramView.SelectedParts);
                            }

                        }
                    }
                }
                else if (this.componentDiagramView.SelectedPorts.Any())
                {
                    // Horizontal keys only affect ports on the Top or Bottom side; ports on the
                    // Left or Right side ignore Left and Right.
                    foreach (IGraphicalAssemblyPortPrototypeViewModel selectedPort in this.componentDiagramView.SelectedPorts.Where(x => x.Side == PortPrototypeSidePosition.Top || x.Side == PortPrototypeSidePosition.Bottom).ToList())
                    {
                        AssemblyPortPrototypeViewModelInComponentDiagram assemblyPort =
                                  selectedPort as AssemblyPortPrototypeViewModelInComponentDiagram;
                        if (assemblyPort != null)
                        {
                            // Left decreases Position for bottom-side ports and increases it for
                            // top-side ports; Right does the mirror. With step 5, a bottom port at
                            // 20 goes to 15 and a top port at 20 goes to 25.
                            if (assemblyPort.Side == PortPrototypeSidePosition.Bottom)
                            {
                                // The new position is checked first; an invalid step leaves the
                                // port where it is instead of clamping it.
                                if (assemblyPort.IsValidPosition(assemblyPort.Position - movingOffSet))
                                {
                                    assemblyPort.Position = assemblyPort.Position - movingOffSet;
                                }
                            }

                            else
                            {
                                if (assemblyPort.IsValidPosition(assemblyPort.Position + movingOffSet))
                                {
                                    assemblyPort.Position = assemblyPort.Position + movingOffSet;
                                }
                            }
                        }
                        
                    }
                }

                //always disable the default functionality to avoid the moving by jumping which is not desired
                keyEventHandeld = true;
            }

            // moving right
            else if (e.Key == Key.Right)
            {       
                // Same node handling as for Left, with the X offset added instead of subtracted.
                if (componentDiagramView.SelectedParts.Any())
                {
                    List<Part> selectedBoundariesList = this.componentDiagramView.SelectedParts.Where(x => x.Data is BoundaryViewModel).ToList();
                    foreach (Part selectedPart in this.componentDiagramView.SelectedParts.ToList())
                    {
                        Node node = selectedPart as Node;
                        if (node is Node && (!selectedBoundariesList.Any(x => node.ContainingGroups.Contains(x))))
                        {
                            node.Move(new Point(node.Location.X + movingOffSetCtrl, node.Location.Y), false);
                            Rect bounds = componentDiagramView.Panel.ViewportBounds;
                            if (!bounds.Contains(new Rect(node.Location, new Size(((DiagramBaseNodeViewModel)node.Data).Width, ((DiagramBaseNodeViewModel)node.Data).Height))))
                            {
                                componentDiagramView.Panel.FixedBounds = componentDiagramView.Panel.ComputeBounds(componentDiagramView.SelectedParts);
                            }
                        }
                    }
                }
                else if (this.componentDiagramView.SelectedPorts.Any())
                {
                    // As for Left, only Top and Bottom ports are moved horizontally.
                    foreach (IGraphicalAssemblyPortPrototypeViewModel selectedPort in this.componentDiagramView.SelectedPorts.Where(x => x.Side == PortPrototypeSidePosition.Top || x.Side == PortPrototypeSidePosition.Bottom).ToList())
                    {
                        AssemblyPortPrototypeViewModelInComponentDiagram assemblyPort =
                                 selectedPort as AssemblyPortPrototypeViewModelInComponentDiagram;
                        if (assemblyPort != null)
                        {
                            // Mirror of the Left case: Right increases Position on the bottom side
                            // and decreases it on the top side.
                            if (assemblyPort.Side == PortPrototypeSidePosition.Bottom)
                            {
                                if (assemblyPort.IsValidPosition(assemblyPort.Position + movingOffSet))
                                {
                                    assemblyPort.Position = assemblyPort.Position + movingOffSet;
                                }
                            }
                                
                            else
                            {
                                if (assemblyPort.IsValidPosition(assemblyPort.Position - movingOffSet))
                                {                            
                                    assemblyPort.Position = assemblyPort.Position - movingOffSet;
                                }
                            }
                        }
                        
                    }
                }

                //always disable the default functionality to avoid the moving by jumping which is not desired
                keyEventHandeld = true;
            }

            // moving up
            else if (e.Key == Key.Up)
            {

                // Same node handling as for Left, applied to Y with the offset subtracted.
                if (componentDiagramView.SelectedParts.Any())
                {
                    List<Part> selectedBoundariesList = this.componentDiagramView.SelectedParts.Where(x => x.Data is BoundaryViewModel).ToList();
                    foreach (Part selectedPart in this.componentDiagramView.SelectedParts.ToList())
                    {
                        Node node = selectedPart as Node;
                        if (node is Node && (!selectedBoundariesList.Any(x => node.ContainingGroups.Contains(x))))
                        {
                            node.Move(new Point(node.Location.X, node.Location.Y - movingOffSetCtrl), false);
                            Rect bounds = componentDiagramView.Panel.ViewportBounds;
                            if (!bounds.Contains(new Rect(node.Location, new Size(((DiagramBaseNodeViewModel)node.Data).Width, ((DiagramBaseNodeViewModel)node.Data).Height))))
                            {
                                componentDiagramView.Panel.FixedBounds = componentDiagramView.Panel.ComputeBounds(componentDiagramView.SelectedParts);
                            }

                        }
                    }
                }
                else if (this.componentDiagramView.SelectedPorts.Any())
                {
                    // Vertical keys only affect ports on the Left or Right side; Up decreases
                    // Position on both sides alike.
                    foreach (IGraphicalAssemblyPortPrototypeViewModel selectedPort in this.componentDiagramView.SelectedPorts.Where(x => x.Side == PortPrototypeSidePosition.Left || x.Side == PortPrototypeSidePosition.Right).ToList())
                    {
                        AssemblyPortPrototypeViewModelInComponentDiagram assemblyPort =
                                   selectedPort as AssemblyPortPrototypeViewModelInComponentDiagram;
                        if (assemblyPort != null)
                        {
                           if(assemblyPort.IsValidPosition(assemblyPort.Position - movingOffSet))
                            {
                                assemblyPort.Position = assemblyPort.Position - movingOffSet;
                            }
                        }

                    }
                }

                //always disable the default functionality to avoid the moving by jumping which is not desired
                keyEventHandeld = true;
            }

                // moving down
                else if (e.Key == Key.Down)
            {

                // Same node handling as for Up, with the Y offset added.
                if (componentDiagramView.SelectedParts.Any())
                {
                    List<Part> selectedBoundariesList = this.componentDiagramView.SelectedParts.Where(x => x.Data is BoundaryViewModel).ToList();
                    foreach (Part selectedPart in this.componentDiagramView.SelectedParts.ToList())
                    {
                        Node node = selectedPart as Node;
                        if (node is Node && (!selectedBoundariesList.Any(x => node.ContainingGroups.Contains(x))))
                        {
                            node.Move(new Point(node.Location.X, node.Location.Y + movingOffSetCtrl), false);
                            Rect bounds = componentDiagramView.Panel.ViewportBounds;
                            if (!bounds.Contains(new Rect(node.Location, new Size(((DiagramBaseNodeViewModel)node.Data).Width, ((DiagramBaseNodeViewModel)node.Data).Height))))
                            {
                                componentDiagramView.Panel.FixedBounds = componentDiagramView.Panel.ComputeBounds(componentDiagramView.SelectedParts);
                            }
                        }
                    }

                }
                else if (this.componentDiagramView.SelectedPorts.Any())
                {
                    // Down increases Position for Left and Right ports, with the same validity
                    // check as the other directions.
                    foreach (IGraphicalAssemblyPortPrototypeViewModel selectedPort in this.componentDiagramView.SelectedPorts.Where(x => x.Side == PortPrototypeSidePosition.Left || x.Side == PortPrototypeSidePosition.Right).ToList())
                    {
                        AssemblyPortPrototypeViewModelInComponentDiagram assemblyPort =
                                   selectedPort as AssemblyPortPrototypeViewModelInComponentDiagram;
                        if (assemblyPort != null)
                        {
                            if (assemblyPort.IsValidPosition(assemblyPort.Position + movingOffSet))
                            {
                                assemblyPort.Position = assemblyPort.Position + movingOffSet;
                            }
                        }

                    }
                }

                //always disable the default functionality to avoid the moving by jumping which is not desired
                keyEventHandeld = true;
            }

            // Committed on every path, including keys that moved nothing, matching the
            // StartTransaction call above.
            this.componentDiagramView.CommitTransaction("Move selection");

            return keyEventHandeld;
        }

        /// <summary>
        /// OnPreviewKeyUp event. Reorganize boundaries. Context menu for right key.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Key event.</param>
        private void OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Any key release with a boundary in the selection reorganizes boundaries. Because of
            // the else, the Apps key then does not open the context menu.
            if (this.componentDiagramView.SelectedParts.Any(x => x.Data is BoundaryViewModel))
            {
                ReorganizeBoundaries();
            }
            else if (e.Key == Key.Apps)
            {
                // Opens the context menu by calling the right-button handler with null sender and
                // args, so that handler has to cope with nulls.
                ComponentDiagramViewOnMouseRightButtonUp(null, null);
            }

            // Undoes any FixedBounds pinning made in HandleMoveElements. This runs after either
            // branch above, so it happens even when boundaries were reorganized.
            if ((e.Key == Key.Left) || (e.Key == Key.Right) || (e.Key == Key.Up) || (e.Key == Key.Down))
            {
                // NaN in every field returns the panel to computing its bounds on its own.
                componentDiagramView.Panel.FixedBounds = new Rect(double.NaN, double.NaN, double.NaN, double.NaN);
            }
        }

        private void OnPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only left-button double clicks are processed.
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            // Ignored while a text editor is open, so a double click inside the editor does not
            // start another action.
            if (this.componentDiagramView.TextEditingTool.Active)
            {
                return;
            }

            // get the visual that got hit by the mouse (might be null)
            Visual hitVisual = this.componentDiagramView.Panel.FindElementAt(this.componentDiagramView.LastMousePointInModel, x => x, x => true);

            // if no visual was hit -> clear previous selection
            if (hitVisual == null)
            {
                // Double-clicking empty space clears both the node selection and the port
                // selection. The method then continues, and the lookups below decide whether
                // anything else happens.
                this.componentDiagramView.ClearSelection();
                componentDiagramView.RemovePortSelection();
            }

            // get any other information we need (might be null)
            Northwoods.GoXam.Node hitNode = Part.FindAncestor<Node>(hitVisual);
            // Both a node and a link lookup are made; when a node is found, it takes precedence
            // over the link branch below.
            Northwoods.GoXam.Link hitLink = Part.FindAncestor<Link>(hitVisual);

            if (hitNode != null)
            {
                // Nodes whose data is hidden ignore the double click completely and leave e
                // unhandled.
                IHideable hideable = hitNode.Data as IHideable;
                if (hideable != null && hideable.IsVisible != Visibility.Visible)
                {
                    return;
                }
            }

            if (hitVisual != null)
            {
                SwComponentTypeViewModel swComponentTypeViewModel = hitNode?.Data as SwComponentTypeViewModel;
                // A non-null port id means the hit visual is a port of a software component type.
                // Its dialog is opened and the method stops before any node-level handling.
                if (swComponentTypeViewModel != null && Northwoods.GoXam.Node.GetPortId(hitVisual) != null)
                {
                    // Open Port settings dialog
                    AssemblyPortPrototypeViewModelInComponentDiagram portViewModel = swComponentTypeViewModel.FindPortPrototypeViewModel(Northwoods.GoXam.Node.GetPortId(hitVisual));
                    portViewModel.OpenAssociatedPropertyDialog();
                    e.Handled = true;
                    return;
                }
            }

            if (hitNode != null)
            {
                IEditable editableNodeViewModel = hitNode.Data as IEditable;
                IPropertyDialogEntryPoint propertyDialogEntryPoint = hitNode.Data as IPropertyDialogEntryPoint;
                ICompositionDiagramEntryPoint compositionDiagramEntryPoint = hitNode.Data as ICompositionDiagramEntryPoint;

                // Node actions are tried in a fixed order: default composition diagram, then
                // property dialog, then text editing. Only the first matching interface is used.
                // This branch leaves e.Handled unset.
                if (compositionDiagramEntryPoint != null && compositionDiagramEntryPoint.OpenCompositionDiagramAsDefault())
                {
                    using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(OnPreviewMouseDoubleClick)), CorePartsResources.OpenDiagramTransaction))
                    {
                        compositionDiagramEntryPoint.OpenAssociatedDefaultCompositionDiagram();
                    }
                }
                else if (propertyDialogEntryPoint != null)
                {
                    propertyDialogEntryPoint.OpenAssociatedPropertyDialog();
                    e.Handled = true;
                }
                else if (editableNodeViewModel != null)
                {
                    // Text editing runs inside a user transaction and a nested graphical undo/redo
                    // transaction.
                    using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(OnPreviewMouseDoubleClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(CorePartsResources.EditingDiagramElementTextTransaction, this)))
                    {
                        using (GraphicalUndoRedoManagerTransaction transaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(OnPreviewMouseDoubleClick)))
                        {
                            // If the editor reports false, the graphical transaction is aborted,
                            // so the abandoned edit is not kept as a change.
                            bool textEditingWasAbandoned = !editableNodeViewModel.OpenTextEditor();
                            if (textEditingWasAbandoned)
                            {
                                transaction.Abort();
                            }
                        }
                    }

                    // Set whether or not the edit was abandoned.
                    e.Handled = true;
                }
            }
            else if (hitLink != null)
            {
                // Links only support opening a property dialog; other link data leaves the event
                // unhandled.
                IPropertyDialogEntryPoint propertyDialogEntryPoint = hitLink.Data as IPropertyDialogEntryPoint;
                if (propertyDialogEntryPoint != null)
                {
                    propertyDialogEntryPoint.OpenAssociatedPropertyDialog();
                    e.Handled = true;
                }
            }
        }

        private void OnSelectionMoved(object sender, DiagramEventArgs e)
        {
            // The print preview grid is recomputed after a selection has been moved.
            this.UpdatePrintPreviewGrid();
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A resize refreshes the print preview grid and then rearranges the boundaries.
            this.UpdatePrintPreviewGrid();

            this.ReorganizeBoundaries();
        }

       

        /// <summary>
        /// Handle the <see cref="SwEntity.BeingDeleted"/> event.
        /// Close the window if the owner component is deleted.
        /// </summary>
        private void OwnerComponentDeleted(object sender, EventArgs e)
        {
            // The model is marked unmodified before the window is closed.
            this.ComponentDiagramModel.Modified = false;
            this.window.Close();
        }
    }
}
