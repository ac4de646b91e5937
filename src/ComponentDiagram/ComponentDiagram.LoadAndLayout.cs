/*
 * Restores a stored component diagram into its graphical model, turns navigation requests into
 * node or port selection, and publishes the current selection to the navigation history and the
 * global selection. It also runs alignment, same-size and spacing layouts on the selected nodes,
 * fits the zoom to the selection or to all nodes, and applies show/hide choices from a selection
 * dialog. The methods share componentDiagramView, its Model, the stored graphicalComponentDiagram
 * entity and PaperSizeDefinition. History entries made by UpdateGlobalHistoryList pass
 * NavigateToElement as their callback, so the two must agree on how Element and SubElement are
 * used. Layout and visibility changes run inside both a user transaction and a graphical undo/redo
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using DevExpress.Xpf.Bars;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using Point = System.Windows.Point;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.DomainModel.Diagrams;
using torneTec.SystemDesk.Core.Progress;
using Size = System.Windows.Size;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    /// <summary>
    /// Interaction logic for ComponentDiagram.xaml
    /// </summary>
    internal partial class ComponentDiagram : UserControl, ICleanup, IDiagram
    {
        #region [Methods]

        #region [Load/Unload]

        /// <summary> Loads the diagram. </summary>
        public void LoadDiagram(bool showProgressDialog = true)
        {
            // The whole load runs in one user transaction; the type argument is
            // default(UserTransactionType).
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(LoadDiagram)), Resource.LoadDiagramTransaction, default(UserTransactionType)))
            {
                // The progress bar is opened only on request. Its handle is kept in the
                // loadingProgressBarSet field, with a range of 0 to 100 in steps of 1, and one
                // loading message is reported here.
                if (showProgressDialog)
                {
                    loadingProgressBarSet = ProgressDialogManager.OpenProgressBar(
                        ProgressBarSettings.Create(Resource.OpenDiagramTransaction, 0, 100, 1, false, true,
                            null));
                    ProgressDialogManager.ReportProgress(loadingProgressBarSet, Resource.LoadingDiagramTransaction);
                }

                // Nothing is restored, and autoLayoutDiagram is left as it is, when the view's
                // model is not a ComponentDiagramModel.
                if (componentDiagramView.Model is ComponentDiagramModel graphicalComponentDiagramModel)
                {
                    // Snap-to-grid is switched off while stored settings and positions are
                    // applied, and switched back on once loading is done.
                    Model.ActivateSnapToGrid = false;

                    // Grid settings are copied from the stored diagram entity by reading each
                    // property's Value directly.
                    graphicalComponentDiagramModel.SnapToGrid = graphicalComponentDiagram.SnapToGrid.Value;
                    graphicalComponentDiagramModel.ShowGrid = graphicalComponentDiagram.ShowGrid.Value;
                    graphicalComponentDiagramModel.GridSize = graphicalComponentDiagram.GridSize.Value;

                    // The background is replaced only when the stored colour is non-null and
                    // parses as hex; otherwise the model keeps its current brush.
                    if (graphicalComponentDiagram.BackgroundColor.Value != null && graphicalComponentDiagram.BackgroundColor.Value.CanParseFromHex())
                    {
                        graphicalComponentDiagramModel.BackgroundColor = new SolidColorBrush(
                            graphicalComponentDiagram.BackgroundColor.Value.FromHex());
                    }

                    // Stored XML means the saved layout is restored. Without it, the diagram is
                    // only flagged for automatic layout.
                    if (graphicalComponentDiagram.DiagramXmlDocument.Value != null)
                    {
                        // The XML document's InnerXml is parsed again as an XElement, because the
                        // model loads from XElement.
                        var xElement = XElement.Parse(graphicalComponentDiagram.DiagramXmlDocument.Value.InnerXml);
                        graphicalComponentDiagramModel.LoadFromXElement(xElement);
                        // Boundaries are reorganized right after the nodes are loaded from XML,
                        // before the page size is matched.
                        ReorganizeBoundaries();

                        // A paper size is looked up only when both stored page dimensions are
                        // positive; zero or negative sizes leave PaperSizeDefinition unchanged.
                        if (graphicalComponentDiagram.PageHeight.Value > float.Epsilon && graphicalComponentDiagram.PageWidth.Value > float.Epsilon)
                        {
                            foreach (var paperSizeDefinition in PaperSizeDefinitions.CompletePaperSizeDefinitionList)
                            {
                                // Each dimension must match within 0.01. For example, a stored
                                // width of 8.265 matches a definition width of 8.27, because the
                                // difference is 0.005. The loop does not break, so if several
                                // definitions match, the last one wins, and if none match the
                                // current value stays.
                                if (Math.Abs(paperSizeDefinition.Height - graphicalComponentDiagram.PageHeight.Value) < 0.01 &&
                                    Math.Abs(paperSizeDefinition.Width - graphicalComponentDiagram.PageWidth.Value) < 0.01)
                                {
                                    this.PaperSizeDefinition = paperSizeDefinition;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Only a flag is set here; the layout itself is not run in this method.
                        autoLayoutDiagram = true;
                    }

                    Model.ActivateSnapToGrid = true;
                }
            }
        }
        #endregion

        #region [Navigation]

        /// <summary>
        /// Navigates to element.
        /// </summary>
        /// <param name="o">An object.</param>
        /// <returns>
        /// The true if it succeeds, false if it fails.
        /// </returns>
        public bool NavigateToElement(object o)
        {
            // The result starts as true and turns false only when a lookup fails. Input that is
            // not a NavigationElement, a null view, or a null Element therefore all return true.
            var result = true;
            if (o is NavigationElement navigationElement)
            {
                if (componentDiagramView != null)
                {
                    // The window comes to the front, and any earlier node and port selection is
                    // cleared before the new target is selected.
                    this.window.BringToFront();
                    this.componentDiagramView.ClearSelection();
                    this.componentDiagramView.RemovePortSelection();

                    // An Element with no SubElement selects a node or group by SdId. An Element
                    // with a SubElement selects a port on a component node.
                    if (navigationElement.Element != null && navigationElement.SubElement == null)
                    {
                        // Selecting a boundary element (mapping port group/port prototype)
                        if (Model.NodesSource.OfType<IContainsSdId>().FirstOrDefault(x => x.SdId.Equals(navigationElement.Element))
                            is DiagramBaseNodeViewModel boundaryElement)
                        {
                            // The view model found by SdId is mapped to its diagram part so it can
                            // be selected and centered.
                            var boundaryElementNode = componentDiagramView.PartManager.FindNodeForData(boundaryElement, this.Model);
                            this.componentDiagramView.Select(boundaryElementNode);

                            // Move diagram if boundary is not visible in viewport!
                            if (!this.componentDiagramView.Panel.ViewportBounds.IntersectsWith(new Rect(boundaryElement.Location, new Size(boundaryElement.Width, boundaryElement.Height))))
                            {
                                // The view is recentered only when the node's rectangle (Location
                                // plus Width and Height) lies fully outside the current viewport;
                                // partly visible nodes do not move the view.
                                this.componentDiagramView.CenteredNodeData = boundaryElement;
                                this.componentDiagramView.Panel.CenterPart(boundaryElementNode);
                            }
                        }
                        else
                        {
                            // No node in NodesSource has a matching SdId.
                            result = false;
                        }
                    }
                    else if (navigationElement.Element != null && navigationElement.SubElement != null)
                    {
                        // Select port of selected a boundary element (mapping port group/port prototype)
                        if (Model.FindNodeByKey(navigationElement.Element)
                            is SwComponentTypeViewModel boundaryElementNode)
                        {
                            // Ports from all four sides are combined, with Union dropping
                            // duplicates. The first port whose SdId matches SubElement, ignoring
                            // case, is marked selected and added to SelectedPorts. If no port
                            // matches, nothing is selected but the result stays true.
                            foreach (var port in boundaryElementNode.PortPrototypesLeft.Union(boundaryElementNode.PortPrototypesRight)
                                .Union(boundaryElementNode.PortPrototypesTop).Union(boundaryElementNode.PortPrototypesBottom))
                            {
                                if (port.SdId.Equals(navigationElement.SubElement, System.StringComparison.InvariantCultureIgnoreCase))
                                {
                                    port.IsSelected = true;
                                    this.componentDiagramView.SelectedPorts.Add(port);
                                    break;
                                }
                            }

                            // Despite its name, portNode is the part of the component node, so the
                            // component as a whole is what gets centered.
                            var portNode = componentDiagramView.PartManager.FindNodeForData(boundaryElementNode, this.Model);

                            // Move diagram if boundary is not visible in viewport!
                            if (!this.componentDiagramView.Panel.ViewportBounds.IntersectsWith(new Rect(boundaryElementNode.Location, new Size(boundaryElementNode.Width, boundaryElementNode.Height))))
                            {
                                this.componentDiagramView.CenteredNodeData = boundaryElementNode;
                                this.componentDiagramView.Panel.CenterPart(portNode);
                            }

                        }
                        else
                        {
                            // Either the key lookup found nothing or the node found is not a
                            // SwComponentTypeViewModel.
                            result = false;
                        }
                    }
                }
            }

            return result;
        }
        #endregion

        #region [Barmanager Update]

        /// <summary> Updates the global history list. </summary>
        public void UpdateGlobalHistoryList()
        {
            // History is recorded only while a project is open and the view has a panel.
            if (ProjectManagerComponentAccess.ProjectManager.ActiveProject != null
                && componentDiagramView.Panel != null)
            {
                // Exactly one selected part and no selected port means a single node. Its SdId is
                // recorded with a null SubElement, so replaying it takes the node branch of
                // NavigateToElement.
                if (componentDiagramView.SelectedParts.Count == 1
                        && componentDiagramView.SelectedPorts.Count == 0
                        && componentDiagramView.SelectedNode is { } selectedNode)
                {
                    if (selectedNode.Data is IContainsSdId containsSdId)
                    {
                        // Each entry stores the diagram, the target ids, the current panel
                        // position and scale, and the model, and names NavigateToElement as the
                        // callback for replaying it.
                        ProjectManagerComponentAccess.NavigationManager.AddToNavigationHistory(new NavigationElement(this.graphicalComponentDiagram, containsSdId.SdId, null, this.componentDiagramView.Panel.Position, this.componentDiagramView.Panel.Scale, this.Model), this.NavigateToElement);
                    }
                }
                else if (componentDiagramView.SelectedParts.Count == 1
                             && componentDiagramView.SelectedPorts.Count == 0
                             && componentDiagramView.SelectedGroup is { } selectedGroup)
                {
                    // Same as the node case, but for a single selected group.
                    if (selectedGroup.Data is IContainsSdId containsSdId)
                    {
                        ProjectManagerComponentAccess.NavigationManager.AddToNavigationHistory(new NavigationElement(this.graphicalComponentDiagram, containsSdId.SdId, null, this.componentDiagramView.Panel.Position, this.componentDiagramView.Panel.Scale, this.Model), this.NavigateToElement);
                    }
                }
                else if (componentDiagramView.SelectedParts.Count == 0
                        && componentDiagramView.SelectedPorts.Count == 1)
                {
                    // With no parts and one port selected, the parent's SdId becomes Element and
                    // the port's SdId becomes SubElement, which matches the port branch of
                    // NavigateToElement. Ports of any other type, or whose parent has no SdId, add
                    // no entry.
                    if (componentDiagramView.SelectedPorts.First() is AssemblyPortPrototypeViewModelInComponentDiagram assemblyPortPrototypeViewModelInComponentDiagram
                        && assemblyPortPrototypeViewModelInComponentDiagram.ParentViewModel is IContainsSdId containsSdId)
                    {
                        ProjectManagerComponentAccess.NavigationManager.AddToNavigationHistory(new NavigationElement(this.graphicalComponentDiagram, containsSdId.SdId, assemblyPortPrototypeViewModelInComponentDiagram.SdId, this.componentDiagramView.Panel.Position, this.componentDiagramView.Panel.Scale, this.Model), this.NavigateToElement);
                    }
                }
            }
        }

        /// <summary> Updates the global selection. </summary>
        public void UpdateGlobalSelection()
        {
            // Only selected parts whose data supports a domain entity are kept. Selected ports are
            // appended after them, so the array lists parts first and ports after.
            var selectedDomainModelEntities = this.componentDiagramView.SelectedParts.Select(x => x.Data)
                .OfType<IDomainModelEntitySupportable>().ToList();
            selectedDomainModelEntities.AddRange(this.componentDiagramView.SelectedPorts);

            // Each view model is swapped for its domain entity, keeping the same order.
            var selectableObjects = new object[selectedDomainModelEntities.Count];
            for (var i = 0; i < selectedDomainModelEntities.Count; i++)
            {
                selectableObjects[i] = selectedDomainModelEntities[i].GetEntity();
            }

            // Without an active project, the computed selection is dropped.
            if (ProjectManagerComponentAccess.ProjectManager.ActiveProject != null)
            {
                ProjectManagerComponentAccess.ProjectManager.GloballySelectedObjects = selectableObjects;
            }
        }
        #endregion

        #region [Update]

        /// <inheritdoc />
        public void UpdatePortPrototypes()
        {
            // Refreshing port prototypes is handed entirely to the model's service-interface
            // update.
            this.ComponentDiagramModel.UpdateServiceInterfaceInformation();
        }
        #endregion

        public void UpdatePrintPreviewGrid()
        {
            // Nothing happens unless a print preview is active.
            if (this.previewingPrintManager != null)
            {
                // Each paper dimension is multiplied by 96 to give the printable area; a width of
                // 8.5, for example, becomes 816.
                this.previewingPrintManager.PrintableArea = new Size(96 * this.PaperSizeDefinition.Width, 96 * this.PaperSizeDefinition.Height);
                this.previewingPrintManager.UpdatePrintGrid();
            }
        }

        #region [Layout]

        /// <summary> Determines if we can auto layout. </summary>
        /// <returns> True if it succeeds, false if it fails. </returns>
        internal bool CanAutoLayout()
        {
            // Auto layout is offered only when nothing is selected.
            return !this.componentDiagramView.SelectedParts.Any();
        }

        /// <summary> Determines if we can make alignment layout. </summary>
        /// <param name="layoutMode"> The layout mode. </param>
        /// <returns> True if it succeeds, false if it fails. </returns>
        internal bool CanMakeAlignmentLayout(AlignmentLayoutMode layoutMode)
        {
            // Only parts whose data is a DiagramBaseNodeViewModel are passed on, so any other
            // selected parts are ignored. The result is false when the model is not a
            // ComponentDiagramModel, because a null from ?. is not true.
            var diagramBaseNodeViewModels = this.componentDiagramView.SelectedParts.Where(x => x.Data is DiagramBaseNodeViewModel)
                .Select(part =>
                    part.Data as DiagramBaseNodeViewModel)
                .ToList();
            return (componentDiagramView.Model as ComponentDiagramModel)?.CanMakeAlignmentLayout(layoutMode, diagramBaseNodeViewModels) == true;
        }

        /// <summary> Determines if we can make same layout. </summary>
        /// <param name="layoutMode"> The layout mode. </param>
        /// <returns> True if it succeeds, false if it fails. </returns>
        internal bool CanMakeSameLayout(DimensionLayoutMode layoutMode)
        {
            // Uses the same selection filter and false-on-other-model rule as the alignment check,
            // with the decision left to the model.
            var diagramBaseNodeViewModels = this.componentDiagramView.SelectedParts.Where(x => x.Data is DiagramBaseNodeViewModel)
                .Select(part =>
                    part.Data as DiagramBaseNodeViewModel)
                .ToList();
            return (componentDiagramView.Model as ComponentDiagramModel)?.CanMakeSameLayout(layoutMode, diagramBaseNodeViewModels) == true;
        }

        /// <summary> Determines if we can make space layout. </summary>
        /// <param name="layoutMode"> The layout mode. </param>
        /// <returns> True if it succeeds, false if it fails. </returns>
        internal bool CanMakeSpaceLayout(SpaceLayoutMode layoutMode)
        {
            // Uses the same filter and null handling as the two checks above, for spacing.
            var diagramBaseNodeViewModels = this.componentDiagramView.SelectedParts.Where(x => x.Data is DiagramBaseNodeViewModel)
                .Select(part =>
                    part.Data as DiagramBaseNodeViewModel)
                .ToList();
            return (componentDiagramView.Model as ComponentDiagramModel)?.CanMakeSpaceLayout(layoutMode, diagramBaseNodeViewModels) == true;
        }

        /// <summary> Makes an alignment layout. </summary>
        /// <param name="layoutMode"> The layout mode. </param>
        internal void MakeAlignmentLayout(AlignmentLayoutMode layoutMode)
        {
            // The outer user transaction names the action for the application, and the inner
            // graphical transaction records the moves for diagram undo/redo.
            using (UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName(nameof(MakeAlignmentLayout)),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                           Resource.AligningDiagramElementsTransaction, this)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(MakeAlignmentLayout)))
                {
                    // Leaving early still disposes both transactions through their using blocks.
                    if (componentDiagramView.Model is not ComponentDiagramModel diagramModel)
                    {
                        return;
                    }

                    var diagramBaseNodeViewModels = this.componentDiagramView.SelectedParts
                        .Where(x => x.Data is DiagramBaseNodeViewModel)
                        .Select(part => part.Data as DiagramBaseNodeViewModel)
                        .ToList();

                    // The model moves the filtered nodes; the transactions close when the using
                    // blocks end.
                    diagramModel.MakeAlignmentLayout(layoutMode, diagramBaseNodeViewModels);
                }
            }
        }

        /// <summary> Makes the same layout. </summary>
        /// <param name="layoutMode"> The layout mode. </param>
        internal void MakeSameLayout(DimensionLayoutMode layoutMode)
        {
            // Same nested transaction pattern as MakeAlignmentLayout, with a resource name for
            // making sizes equal.
            using (UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName(nameof(MakeSameLayout)),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                           Resource.MakingSameSizeForDiagramElementsTransaction, this)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(MakeSameLayout)))
                {
                    if (componentDiagramView.Model is not ComponentDiagramModel diagramModel)
                    {
                        return;
                    }

                    var diagramBaseNodeViewModels = this.componentDiagramView.SelectedParts
                        .Where(x => x.Data is DiagramBaseNodeViewModel)
                        .Select(part => part.Data as DiagramBaseNodeViewModel)
                        .ToList();

                    // The model resizes the selected nodes according to the dimension mode.
                    diagramModel.MakeSameLayout(layoutMode, diagramBaseNodeViewModels);
                }
            }
        }

        /// <summary> Makes the space layout. </summary>
        /// <param name="layoutMode"> The layout mode. </param>
        internal void MakeSpaceLayout(SpaceLayoutMode layoutMode)
        {
            // Same nested transaction pattern, with a resource name for adjusting spacing.
            using (UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName(nameof(MakeSpaceLayout)),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                           Resource.AdjustingSpaceBetweenDiagramElementsTransaction, this)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(MakeSpaceLayout)))
                {
                    if (componentDiagramView.Model is not ComponentDiagramModel diagramModel)
                    {
                        return;
                    }

                    var diagramBaseNodeViewModels = this.componentDiagramView.SelectedParts
                        .Where(x => x.Data is DiagramBaseNodeViewModel)
                        .Select(part => part.Data as DiagramBaseNodeViewModel)
                        .ToList();

                    // The model redistributes the selected nodes according to the spacing mode.
                    diagramModel.MakeSpaceLayout(layoutMode, diagramBaseNodeViewModels);
                }
            }
        }
        #endregion

        #region [Resize]

        /// <summary> Size to selection. </summary>
        /// <param name="minScale">
        /// (Optional) the minimum scale.
        /// </param>
        /// <param name="maxScale">
        /// (Optional) the maximum scale.
        /// </param>
        /// <param name="emptyHorizontalSpace">
        /// (Optional) the empty space size relative to canvas zoom which is visible to the right.
        /// </param>
        /// <param name="emptyVerticalSpace">
        /// (Optional) the empty space size relative to canvas zoom which is visible below.
        /// </param>
        internal void SizeToSelection(double minScale = DefaultLayoutFactory.MinimumZoomFactor, double maxScale = DefaultLayoutFactory.MaximumZoomFactor, double emptyHorizontalSpace = 100, double emptyVerticalSpace = 100)
        {
            // With no nodes at all, the zoom resets to 1.0 and the position is left to the panel.
            if (!this.componentDiagramView.Nodes.Any())
            {
                componentDiagramView.Panel.SetScaleAndPosition(1.0);
                return;
            }

            // The bounds cover only the selected parts. When nothing is selected the bounds are
            // empty and the view is left unchanged.
            var bounds = componentDiagramView.Panel.ComputeBounds(this.componentDiagramView.SelectedParts);

            if (!bounds.IsEmpty)
            {
                var panel = componentDiagramView.Panel;
                var padding = panel.Padding;

                // Each axis gets the viewport size divided by the content size, minus padding,
                // plus the extra space. For example, a 1000-wide viewport over 900 of content with
                // no padding and 100 extra gives 1.0. A 600-high viewport over 1100 of content
                // gives 600/1200 = 0.5.
                var hScale = panel.ViewportWidth / (bounds.Width - padding.Left - padding.Right + emptyHorizontalSpace);
                var vScale = panel.ViewportHeight / (bounds.Height - padding.Top - padding.Bottom + emptyVerticalSpace);

                // The smaller scale wins, so both axes fit; in the example the result is 0.5.
                var scale = hScale <= vScale ? hScale : vScale;

                // The origin moves left and up by half the extra space, so with the default 100
                // there are 50 units of margin before the content.
                bounds.Location = new Point(bounds.Location.X - emptyHorizontalSpace / 2, bounds.Location.Y - emptyVerticalSpace / 2);

                // The lower clamp applies only when minScale is positive, and the upper clamp only
                // when maxScale is above minScale.
                if (minScale > 0.0 && scale < minScale)
                {
                    componentDiagramView.Panel.SetScaleAndPosition(minScale, bounds.Location);
                }
                else
                {
                    if (maxScale > minScale && scale > maxScale)
                    {
                        componentDiagramView.Panel.SetScaleAndPosition(maxScale, bounds.Location);
                    }
                    else
                    {
                        componentDiagramView.Panel.SetScaleAndPosition(scale, bounds.Location);
                    }
                }
            }
        }

        /// <summary> Size to window. </summary>
        /// <param name="minScale">
        /// (Optional) the minimum scale.
        /// </param>
        /// <param name="maxScale">
        /// (Optional) the maximum scale.
        /// </param>
        /// <param name="emptyHorizontalSpace">
        /// (Optional) the empty space size relative to canvas zoom which is visible to the right.
        /// </param>
        /// <param name="emptyVerticalSpace">
        /// (Optional) the empty space size relative to canvas zoom which is visible below.
        /// </param>
        internal void SizeToWindow(double minScale = 0.0, double maxScale = 1.0, double emptyHorizontalSpace = 100, double emptyVerticalSpace = 100)
        {
            // An empty diagram resets the zoom to 1.0.
            if (componentDiagramView.Nodes.Any() == false)
            {
                componentDiagramView.Panel.SetScaleAndPosition(1.0);
                return;
            }

            // Only nodes whose data is a DiagramBaseNodeViewModel count toward the bounds,
            // whatever is selected.
            var bounds = componentDiagramView.Panel.ComputeBounds(this.componentDiagramView.Nodes.Where(x => x.Data is DiagramBaseNodeViewModel));

            // Empty bounds also reset the zoom to 1.0 instead of dividing by a meaningless size.
            if (bounds.IsEmpty)
            {
                componentDiagramView.Panel.SetScaleAndPosition(1.0);
                return;
            }

            var panel = componentDiagramView.Panel;
            var padding = panel.Padding;

            // The scale is worked out the same way as in SizeToSelection; see the example there.
            var hScale = panel.ViewportWidth / (bounds.Width - padding.Left - padding.Right + emptyHorizontalSpace);
            var vScale = panel.ViewportHeight / (bounds.Height - padding.Top - padding.Bottom + emptyVerticalSpace);

            var scale = hScale <= vScale ? hScale : vScale;

            bounds.Location = new Point(bounds.Location.X - emptyHorizontalSpace / 2, bounds.Location.Y - emptyVerticalSpace / 2);

            // With the defaults, minScale 0 turns off the lower clamp and maxScale 1.0 stops the
            // fit from zooming in past 100 percent.
            if (minScale > 0.0 && scale < minScale)
            {
                componentDiagramView.Panel.SetScaleAndPosition(minScale, bounds.Location);
            }
            else
            {
                if (maxScale > minScale && scale > maxScale)
                {
                    componentDiagramView.Panel.SetScaleAndPosition(maxScale, bounds.Location);
                }
                else
                {
                    componentDiagramView.Panel.SetScaleAndPosition(scale, bounds.Location);
                }
            }
        }

        #endregion

        #region [Show Hide Dialog]

        /// <summary> Shows a hide dialog. </summary>
        /// <param name="showHideDialogSelectionViewModelMode"> The show / hide dialog mode. </param>
        public void ShowFilterDialog(ShowHideDialogSelectionViewModelMode showHideDialogSelectionViewModelMode)
        {
            // The dialog's tree is built from this diagram for the given mode.
            var showHideDialogViewModel = new ShowHideDialogSelectionViewModel(this, showHideDialogSelectionViewModelMode);

            var selectionDialogConfiguration = new SelectionDialogConfiguration
            {
                DialogTitle = Resource.ShowHideElementsDialogTitle,
                HeaderInfoText = Resource.ShowHideDialogSelectionViewModelHeader,
                CategoryAreaWidth = 250,
            };
            var selectionDialogResult = DialogManagerComponentAccess.DialogManager.ShowSelectionDialog(showHideDialogViewModel, selectionDialogConfiguration);

            // Changes are applied only when the dialog returns true.
            if ((bool)selectionDialogResult)
            {
                // This transaction is marked as affecting history and modified state, so
                // visibility changes count as edits.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(ShowFilterDialog)), Resource.ChangingVisibilityOfDiagramElementsTransaction, affectsHistoryAndModifiedState: true))
                {
                    using (var undoScope = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(ShowFilterDialog)))
                    {
                        var changedTreeElements = 0;
                        // Only the direct children of the top-level tree elements that are
                        // ShowHideDialogTreeElementViewModel are looked at.
                        foreach (var treeElement in showHideDialogViewModel.FilteredTreeViewModel.Elements)
                        {
                            foreach (var child in treeElement.Children.OfType<ShowHideDialogTreeElementViewModel>())
                            {
                                // An element changes only when its visibility and its check state
                                // differ. Hidden and Collapsed both count as not visible, and a
                                // null IsSelected counts as unchecked, which results in Collapsed.
                                if ((child.HideableElement.IsVisible == Visibility.Visible) != (child.IsSelected == true))
                                {
                                    changedTreeElements++;
                                    child.HideableElement.IsVisible = child.IsSelected == true ? Visibility.Visible : Visibility.Collapsed;
                                }
                            }
                        }
                        // If nothing changed, the graphical undo scope is aborted, so no empty
                        // undo step is left behind.
                        if (changedTreeElements == 0)
                        {
                            undoScope.Abort();
                        }
                    }
                }
            }
        }
        #endregion

        #region [Event Handling]

        /// <summary>
        /// Unregistering first means repeated calls do not attach the same handlers twice. The zoom
        /// track bar handler is attached only when that item exists.
        /// </summary>
        protected virtual void RegisterEvents()
        {
            UnregisterEvents();
            ((INotifyPropertyChanged)this.swComponentType.ShortName).PropertyChanged += this.GraphicalComponentDiagramNamePropertyChanged;
            this.swComponentType.NotifyDeleted += this.OwnerComponentDeleted;
            this.componentDiagramView.SelectionMoved += this.OnSelectionMoved;
            if (this.zoomTrackBarEditItem != null)
            {
                this.zoomTrackBarEditItem.EditValueChanged += this.ZoomTrackBarEditItemEditValueChanged;
            }
        }

        /// <summary>
        /// Registers the new layout completed event.
        /// </summary>
        /// <param name="handler">The handler.</param>
        public void RegisterNewLayoutCompletedEvent(EventHandler<DiagramEventArgs> handler)
        {
            // The handler is recorded in layoutCompletedEvents as well as subscribed to the view.
            // Each call adds it again, so registering the same handler twice subscribes it twice.
            this.layoutCompletedEvents.Add(handler);
            this.componentDiagramView.LayoutCompleted += handler;
        }

        #endregion

        #endregion

    }
}
