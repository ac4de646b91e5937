/*
 * Manages the MDI windows that host composition, service connection and component diagrams, along
 * with helpers that build on them. Each window is found by a name built from its diagram's SdId,
 * so PrepairWindowName and FindBarKeeperWindow must build names the same way for the find, open
 * and find-diagram paths to reuse open windows. Opening a window attaches the focus, lost-focus
 * and closing handlers, and the closing handlers detach them again. Gaining focus syncs undo/redo
 * tracking, global selection, the overview and the tool mode; losing focus or closing saves the
 * diagram. AddDelegationPortPrototype edits a diagram's stored XML directly, without any open
 * view.
 */
namespace torneTec.SystemDesk.Components.DiagramManager
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;

    using torneTec.SystemDesk.Components;
    using torneTec.SystemDesk.Components.BarKeeper;
    using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
    using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DirectAccessLayer;
    using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
    using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
    using torneTec.SystemDesk.Components.DiagramManager.Messages;
    using torneTec.SystemDesk.Components.DiagramManager.Properties;
    using torneTec.SystemDesk.Components.ProjectManager;
    using torneTec.SystemDesk.ComponentFoundation;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.Enumerations;
    using torneTec.SystemDesk.Core.Progress;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
    using torneTec.SystemDesk.DomainModel.Diagram;
    using torneTec.SystemDesk.DomainModel.Diagrams;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using torneTec.SystemDesk.GuiFoundation;
    using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

    using Northwoods.GoXam;

    /// <summary>
    /// The diagram manager part.
    /// </summary>
    public partial class DiagramManagerPart : ComponentPartBase<DiagramManagerComponent>, IDiagramManager
    {
        #region Methods

        /// <summary>
        /// Finds a graphical service connection diagram.
        /// </summary>
        /// <param name="graphicalCompositionDiagram">The graphical service connection diagram.</param>
        /// <returns>The service composition diagram.</returns>
        /// <exception cref="DiagramNotOpenedException">If the diagram is not loaded this exception is thrown.</exception>
        private ServiceConnectionDiagram FindGraphicalServiceConnectionDiagram(IGraphicalServiceConnectionDiagram
            graphicalCompositionDiagram)
        {
            // The lookup runs inside a read-only user transaction, and disposing it at the end of
            // the using block ends the transaction on every path, including the throw.
            using (UserTransactionManager.CreateTransaction(
                UserTransactionManagerExtensions.GenerateTransactionName("FindGraphicalServiceConnectionDiagram"),
                GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.OpenDiagramTransaction, null),
                UserTransactionType.ReadOnly))
            {
                // The lookup only searches windows that are already open, so a diagram that is not
                // open in a window is reported by the exception rather than loaded.
                var windowToReturn = FindBarKeeperWindow(graphicalCompositionDiagram);
                if (windowToReturn == null)
                {
                    throw new DiagramNotOpenedException();
                }

                // The 'as' cast gives null when the window holds some other kind of content, so
                // callers can get null back as well as the exception.
                return windowToReturn.Content as ServiceConnectionDiagram;
            }
        }

        #region Private methods

        /// <summary>
        /// Finds or opens the graphical service connection diagram.
        /// </summary>
        /// <param name="graphicalCompositionDiagram">The graphical service connection diagram.</param>
        /// <param name="ecuConfiguration">The ECU configuration.</param>
        /// <param name="contextObject">The context object.</param>
        /// <param name="isVisible">Whether the window is visible.</param>
        /// <returns>The service connection diagram.</returns>
        private ServiceConnectionDiagram FindOrOpenGraphicalServiceConnectionDiagram(IGraphicalServiceConnectionDiagram graphicalCompositionDiagram, IEcuConfiguration ecuConfiguration, IBaseElement contextObject = null, bool isVisible = true)
        {
            // This is the same read-only transaction pattern as the plain find, so opening a view
            // here is still wrapped as a read-only operation.
            using (UserTransactionManager.CreateTransaction(
                UserTransactionManagerExtensions.GenerateTransactionName("FindOrOpenGraphicalServiceConnectionDiagram"),
                GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.OpenDiagramTransaction, null),
                UserTransactionType.ReadOnly))
            {
                // An existing window is reused when its name matches the diagram, so a diagram is
                // opened at most once through this path.
                var windowToReturn = FindBarKeeperWindow(graphicalCompositionDiagram);
                if (windowToReturn == null)
                {
                    // The window name comes from PrepairWindowName, the same source
                    // FindBarKeeperWindow matches against, so later lookups find this window. The
                    // caption is the diagram's Name value.
                    var window =
                        BarKeeperComponentAccess.BarKeeper.CreateMdiWindow(PrepairWindowName(graphicalCompositionDiagram.SdId.ToString()), graphicalCompositionDiagram.Name.Value, RibbonCategoryContext.Diagram) as IMdiWindow;

                    // If CreateMdiWindow returns something that is not an IMdiWindow, no view is
                    // created and the method falls through and returns null, because
                    // windowToReturn is still null.
                    if (window != null)
                    {
                        window.Visible = isVisible;
                        window.WindowIcon = graphicalCompositionDiagram.ActualWpfImage.Source;
                        // The composition handlers are used here, not the component ones;
                        // CompositionDiagramWindowClosing detaches exactly these three when the
                        // window closes.
                        window.GotFocus += this.CompositionDiagramWindowGotFocus;
                        window.LostFocus += this.CompositionDiagramWindowLostFocus;
                        window.MdiWindowClosing += this.CompositionDiagramWindowClosing;
                        // The view keeps the window it lives in, and contextObject may be null
                        // when the caller passes none.
                        var view = new ServiceConnectionDiagram(graphicalCompositionDiagram, ecuConfiguration, contextObject, window);
                        // The diagram is loaded before it becomes the window content, and the load
                        // is told whether the window is visible.
                        view.LoadDiagram(isVisible);
                        window.Content = view;
                        // The focus handler is called directly with null event args to run the
                        // focus setup at once. It only acts when the window content is a
                        // CompositionDiagram.
                        this.CompositionDiagramWindowGotFocus(window, null);
                        return view;
                    }
                }

                // The null-conditional returns null when neither an existing window nor a new one
                // was available.
                return windowToReturn?.Content as ServiceConnectionDiagram;
            }
        }

        /// <summary>
        /// Prepares the preference manager.
        /// </summary>
        private void PreparePreferenceManager()
        {
            // Only the factory method is registered here; CreatePreferenceControl runs later,
            // whenever the preference manager asks for the control.
            PreferenceManagerComponentAccess.Preference.RegisterPreferenceControl(
                Resource.DiagramsCaption,
                Resource.PreferencesDescription,
                this.CreatePreferenceControl);
            PreferenceManagerComponentAccess.Preference.RegisterPreferenceTab(new Dialogs.PreferencesTab());
        }
        #endregion

        /// <summary>
        /// Aggregates a base color and an unknown number of option parameters to determine the resulting color.
        /// </summary>
        /// <param name="a">The A-byte value.</param>
        /// <param name="r">The R-byte value.</param>
        /// <param name="g">The G-byte value.</param>
        /// <param name="b">The B-byte value.</param>
        /// <param name="color">The base color.</param>
        /// <returns>The aggregated color.</returns>
        private static Color AggregateColor(byte? a, byte? r, byte? g, byte? b, Color color)
        {
            // Each non-null channel replaces only its own byte, and null channels keep the base
            // color's value. For example, base (A255, R10, G20, B30) with r = 200 and the rest
            // null gives (255, 200, 20, 30).
            var resultColor = color;
            if (a != null)
            {
                resultColor = Color.FromArgb((byte)a, resultColor.R, resultColor.G, resultColor.B);
            }

            if (r != null)
            {
                resultColor = Color.FromArgb(resultColor.A, (byte)r, resultColor.G, resultColor.B);
            }

            if (g != null)
            {
                resultColor = Color.FromArgb(resultColor.A, resultColor.R, (byte)g, resultColor.B);
            }

            if (b != null)
            {
                resultColor = Color.FromArgb(resultColor.A, resultColor.R, resultColor.G, (byte)b);
            }

            return resultColor;
        }

        /// <summary>
        /// Check diagram for correct SWC names.
        /// </summary>
        /// <param name="diagram">The diagram that should be checked.</param>
        private static void CheckUniqueComponentNames(IGraphicalCompositionDiagram diagram)
        {
            // Short names are grouped by exact string value, and any group with more than one
            // entry means a duplicate. For example, components named A, B and A form a group A of
            // count 2, so the message is shown once, however many duplicates there are.
            if (diagram.Composition.Components.Select(entry => entry.ShortName.Value).GroupBy(item => item)
                    .Where(g => g.Count() > 1).Select(g => g.Key).Any())
            {
                DiagramManagerMessages.IdenticallyNamedMessage().Submit().Display();
            }
        }

        /// <summary>
        /// Clears the global selection.
        /// </summary>
        private static void ClearGlobalSelection()
        {
            // Clearing is skipped when no project is active, so the setter is only touched while a
            // project exists.
            if (ProjectManagerComponentAccess.ProjectManager.ActiveProject != null)
            {
                ProjectManagerComponentAccess.ProjectManager.GloballySelectedObjects = null;
            }
        }

        /// <summary>
        /// Finds the window containing the graphical diagram
        /// </summary>
        /// <param name="graphicalDiagram">The graphical diagram.</param>
        /// <returns>The window for the diagram.</returns>
        private static IWindow FindBarKeeperWindow(IGraphicalDiagram graphicalDiagram)
        {
            // A null diagram gives null without touching the window list.
            if (graphicalDiagram != null)
            {
                foreach (var window in BarKeeperComponentAccess.BarKeeper.MdiWindows)
                {
                    // The comparison ignores case and uses the invariant culture, and the first
                    // matching MDI window wins. The expected name is rebuilt on each pass through
                    // the loop.
                    if (window.Name.Equals(PrepairWindowName(graphicalDiagram.SdId.ToString()), StringComparison.InvariantCultureIgnoreCase))
                    {
                        return window;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Handles the GotFocus event of the ComponentDiagramWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ComponentDiagramWindowGotFocus(object sender, EventArgs e)
        {
            var window = sender as IWindow;
            // The pattern match covers both a non-window sender and other content, so the handler
            // does nothing unless a ComponentDiagram is hosted.
            if (window?.Content is ComponentDiagram.ComponentDiagram view)
            {
                // Undo/redo navigation tracking is switched to this view;
                // ComponentDiagramWindowLostFocus turns it off again.
                ProjectManagerComponentAccess.NavigationManager.ActivateUndoRedoNavigationTracking(view);
                view.UpdateGlobalSelection();
                view.UpdatePortPrototypes();
                view.ZoomTrackBarVisible = true;

                // The overview field may be null, in which case the overview is simply not
                // attached.
                this.diagramOverview?.AttacheDiagramToOverview(view.DiagramView);

                view.UpdateZoomLevelConfigurationControl();
                // Commands are updated last, after selection, ports, zoom and overview have been
                // refreshed for this view.
                view.UpdateCommands();
            }
        }

        /// <summary>
        /// Handles the MdiWindowClosing event of the ComponentDiagramWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ComponentDiagramWindowClosing(object sender, EventArgs e)
        {
            var window = sender as IMdiWindow;
            if (window != null)
            {
                if (window.Content is ComponentDiagram.ComponentDiagram view)
                {
                    // The diagram is saved before change tracking is turned off and the selection
                    // is cleared, so the save sees the diagram as it was.
                    view.SaveDiagram();

                    view.Model.TrackChanges = false;
                    view.DiagramView.ClearSelection();

                    if (view.LoadingProgressBarSet != null)
                    {
                        ProgressDialogManager.CloseProgressBar(view.LoadingProgressBarSet);
                    }

                    // The window being closed still holds its content at this point, so it is
                    // counted too. If it is the only diagram window, the count is 1 and the zoom
                    // bar is hidden; with three diagram windows the count is 3 and the bar stays
                    // visible.
                    view.ZoomTrackBarVisible = BarKeeperComponentAccess.BarKeeper.MdiWindows.Count(x => x.Content is CompositionDiagram.CompositionDiagram ||
                                                                                    x.Content is ComponentDiagram.ComponentDiagram) != 1;

                    // Cleanup, clearing the view content and resetting the overview run only when
                    // the content is a ComponentDiagram. The unhooking below runs for any
                    // IMdiWindow.
                    view.Cleanup(false);
                    view.Content = null;
                    this.ResetOverview();
                }

                // Removing the same three handlers that were attached when the window opened stops
                // further events from reaching this part for the closed window.
                window.GotFocus -= this.ComponentDiagramWindowGotFocus;
                window.LostFocus -= this.ComponentDiagramWindowLostFocus;
                window.MdiWindowClosing -= this.ComponentDiagramWindowClosing;
                window.Content = null;
                // The global selection is cleared last, after the window content has been
                // released.
                ClearGlobalSelection();
            }
        }

        /// <summary>
        /// Handles the GotFocus event of the CompositionDiagramWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CompositionDiagramWindowGotFocus(object sender, EventArgs e)
        {
            var window = sender as IWindow;
            // This handler acts only on CompositionDiagram content; other content is ignored.
            if (window?.Content is CompositionDiagram.CompositionDiagram view)
            {
                ProjectManagerComponentAccess.NavigationManager.ActivateUndoRedoNavigationTracking(view);
                // Route updates are tied to the end of layout, and route data point updates by the
                // part manager are switched off for this view.
                view.DiagramView.LayoutCompleted += view.UpdateRoutes;
                view.DiagramView.PartManager.UpdatesRouteDataPoints = false;

                // The view refreshes its global selection, connections, compatibility, port
                // connection state and icon from the current model before the overview and zoom
                // controls are set up.
                view.UpdateGlobalSelection();
                view.UpdateCompositionSwComponentConnections();
                view.UpdateCompatibilityInformation();
                view.UpdatePortPrototypeConnectedInformation();
                view.RefreshWindowIcon();

                if (diagramOverview != null)
                {
                    diagramOverview.AttacheDiagramToOverview(view.DiagramView);
                }

                view.UpdateZoomLevelConfigurationControl();

                view.RefreshTypeIconsAndWatermarks();
                view.ZoomTrackBarVisible = true;

                // needed to set the right mode for the diagram when
                // changing to another diagram
                view.ResetTool();

                // The mode follows the checked state of the connection-mode bar item, and an unset
                // (null) state counts as unchecked, which selects move mode.
                if (view.ConnectionModeBarCheckItem.IsChecked.GetValueOrDefault())
                {
                    view.ActivateLinkActionMode();
                }
                else
                {
                    view.ActivateMoveActionMode();
                }

                // Commands are updated only after the tool and action mode have been set, so they
                // reflect the mode that is now active.
                view.UpdateCommands();
            }
        }

        /// <summary>
        /// Handles the MdiWindowClosing event of the CompositionDiagramWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CompositionDiagramWindowClosing(object sender, EventArgs e)
        {
            // This mirrors the component closing handler, but for CompositionDiagram content and
            // the composition handlers.
            var window = sender as IMdiWindow;
            if (window != null)
            {
                if (window.Content is CompositionDiagram.CompositionDiagram view)
                {
                    view.SaveDiagram();

                    view.Model.TrackChanges = false;
                    view.DiagramView.ClearSelection();
                    if (view.LoadingProgressBarSet != null)
                    {
                        ProgressDialogManager.CloseProgressBar(view.LoadingProgressBarSet);
                    }

                    // The closing window is still counted here as well, so a single remaining
                    // diagram window gives a count of 1 and hides the zoom bar.
                    view.ZoomTrackBarVisible = BarKeeperComponentAccess.BarKeeper.MdiWindows.Count(x => x.Content is CompositionDiagram.CompositionDiagram ||
                                                                                    x.Content is ComponentDiagram.ComponentDiagram) != 1;

                    view.Cleanup(false);
                    view.Content = null;
                    this.ResetOverview();
                }

                // These are the exact handlers attached in
                // FindOrOpenGraphicalServiceConnectionDiagram; detaching them stops the closed
                // window from calling back into this part.
                window.GotFocus -= this.CompositionDiagramWindowGotFocus;
                window.LostFocus -= this.CompositionDiagramWindowLostFocus;
                window.MdiWindowClosing -= this.CompositionDiagramWindowClosing;
                window.Content = null;
                ClearGlobalSelection();
            }
        }

        /// <summary>
        /// Handles the LostFocus event of the CompositionDiagramWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CompositionDiagramWindowLostFocus(object sender, EventArgs e)
        {
            var window = sender as IWindow;
            // The lost-focus work is done only when a CompositionDiagram is hosted.
            if (window?.Content is CompositionDiagram.CompositionDiagram view)
            {
                // This undoes the tracking that CompositionDiagramWindowGotFocus switched on.
                ProjectManagerComponentAccess.NavigationManager.DeactivateUndoRedoNavigationTracking(view);
                object[] savedGloballySelectedObjects = null;
                // Temporary diagram elements are removed and the tool is reset before the
                // selection is captured.
                view.RemoveTemporarilyDigramElements();
                view.ResetTool();

                if (ProjectManagerComponentAccess.ProjectManager.GloballySelectedObjects != null)
                {
                    // The project's global selection is captured before the view's parts and port
                    // selection are cleared, and is written back afterwards, so the global
                    // selection keeps its earlier value across the clear.
                    savedGloballySelectedObjects = ProjectManagerComponentAccess.ProjectManager.GloballySelectedObjects;
                }

                view.compositionDiagramView.SelectedParts.Clear();
                view.compositionDiagramView.RemovePortSelection();
                view.ResetTool();

                // The saved value is written back only if the global selection is non-null at this
                // point.
                if (ProjectManagerComponentAccess.ProjectManager.GloballySelectedObjects != null)
                {
                    ProjectManagerComponentAccess.ProjectManager.GloballySelectedObjects = savedGloballySelectedObjects;
                }

                // The arrow cursor is restored only in move mode; other action modes keep their
                // cursor.
                if (view.ActionMode == ActionMode.Move)
                {
                    view.Cursor = Cursors.Arrow;
                }

                // The diagram is saved on every loss of focus, after the temporary elements and
                // selection have been cleared.
                view.SaveDiagram();
            }
        }

        /// <summary>
        /// Handles the LostFocus event of the ComponentDiagramWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ComponentDiagramWindowLostFocus(object sender, EventArgs e)
        {
            var window = sender as IWindow;
            if (window?.Content is ComponentDiagram.ComponentDiagram view)
            {
                // This is the component version of the composition lost-focus flow. It has no
                // temporary-element removal, tool reset or cursor change.
                ProjectManagerComponentAccess.NavigationManager.DeactivateUndoRedoNavigationTracking(view);
                object[] savedGloballySelectedObjects = null;
                if (ProjectManagerComponentAccess.ProjectManager.GloballySelectedObjects != null)
                {
                    // The global selection is captured before the view's selection is cleared and
                    // put back afterwards, as in the composition handler.
                    savedGloballySelectedObjects = ProjectManagerComponentAccess.ProjectManager.GloballySelectedObjects;
                }

                view.componentDiagramView.SelectedParts.Clear();
                view.componentDiagramView.RemovePortSelection();
                if (ProjectManagerComponentAccess.ProjectManager.GloballySelectedObjects != null)
                {
                    ProjectManagerComponentAccess.ProjectManager.GloballySelectedObjects = savedGloballySelectedObjects;
                }

                // Each loss of focus saves the component diagram.
                view.SaveDiagram();
            }
        }

        /// <summary>
        /// Creates the preference control.
        /// </summary>
        /// <returns>The preference control.</returns>
        private PreferenceControlBase CreatePreferenceControl()
        {
            // The control is built for the diagrams caption and initialized before it is handed
            // back to the preference manager.
            var pref = new Dialogs.Preferences(Resource.DiagramsCaption, PreferenceManagerComponentAccess.Preference);
            pref.Initialize();
            
            return pref;
        }

        /// <summary>
        /// Shows the find diagram dialog.
        /// </summary>
        /// <param name="element">The element for the dialog.</param>
        private void ShowFindDiagramDialog(IIdentifiable element)
        {
            // Unlike the lookups, this runs in a ModifyModel transaction for as long as the search
            // and the dialog last.
            using (UserTransactionManager.CreateTransaction(
                UserTransactionManagerExtensions.GenerateTransactionName("ShowFindDiagramDialog"),
                GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ShowFindDiagramsDialogTransaction, null),
                UserTransactionType.ModifyModel))
            {
                // The search runs only for elements owned by a composition type; for any other
                // owner no dialog is shown.
                var swComponentType = element.Owner as ICompositionSwComponentType;
                if (swComponentType != null)
                {
                    var calledDiagrams = new List<IGraphicalCompositionDiagram>();

                    // Elements under an ECU configuration are searched in service connection
                    // diagrams. All other elements are searched in composition diagrams, with
                    // service connection diagrams left out by the filter.
                    if (!(element.RootAutosar is IEcuConfiguration))
                    {
                        foreach (var graphicalCompositionDiagram in
                            swComponentType.CompositionDiagrams.Where(x => !(x is IGraphicalServiceConnectionDiagram)))
                        {
                            // A diagram with no open window is loaded into a temporary view with
                            // no window and not visible, checked, and then cleaned up, so no
                            // window is opened for it.
                            if (FindBarKeeperWindow(graphicalCompositionDiagram) == null)
                            {
                                var compositionDiagram = new CompositionDiagram.CompositionDiagram(graphicalCompositionDiagram, null, null);
                                compositionDiagram.LoadDiagram(false);
                                if (compositionDiagram.GetAllEntitiesOfDiagram().Contains(element))
                                {
                                    calledDiagrams.Add(graphicalCompositionDiagram);
                                }

                                compositionDiagram.Cleanup(false);
                            }
                            else
                            {
                                // An open diagram reuses the view already in its window instead of
                                // loading it again.
                                var compositionDiagram = this.FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                                // A diagram is listed when the element is among the entities it
                                // displays; Contains compares each entity against the element.
                                if (compositionDiagram.GetAllEntitiesOfDiagram().Contains(element))
                                {
                                    calledDiagrams.Add(graphicalCompositionDiagram);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (var graphicalServiceConnectionDiagram in swComponentType.ServiceConnectionDiagrams)
                        {
                            if (FindBarKeeperWindow(graphicalServiceConnectionDiagram) == null)
                            {
                                // The temporary service connection view gets null for the ECU
                                // configuration, the context object and the window, because it is
                                // never shown.
                                var compositionDiagram = new ServiceConnectionDiagram(graphicalServiceConnectionDiagram, null, null, null);
                                compositionDiagram.LoadDiagram(false);
                                if (compositionDiagram.GetAllEntitiesOfDiagram().Contains(element))
                                {
                                    calledDiagrams.Add(graphicalServiceConnectionDiagram);
                                }

                                compositionDiagram.Cleanup(false);
                            }
                            else
                            {
                                // The window was just found, so this lookup does not reach its
                                // not-opened exception here; it can still return null if the
                                // content is of another type.
                                var compositionDiagram =
                                    this.FindGraphicalServiceConnectionDiagram(
                                        graphicalServiceConnectionDiagram);
                                if (compositionDiagram.GetAllEntitiesOfDiagram().Contains(element))
                                {
                                    calledDiagrams.Add(graphicalServiceConnectionDiagram);
                                }
                            }
                        }
                    }

                    // The dialog gets the matching diagrams and this part. The list is empty when
                    // no diagram contains the element, and the dialog is shown in either case.
                    var findDiagramsViewModel = new FindDiagramsViewModel(calledDiagrams, this);
                    DialogManagerComponentAccess.DialogManager.ShowDialog(findDiagramsViewModel);
                }
            }
        }

        /// <summary>
        /// Prepairs the name of the window.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The adapted name.</returns>
        private static string PrepairWindowName(string name)
        {
            // Dashes become underscores and a fixed prefix is added; for example, "ab-cd" becomes
            // "Diagram_ab_cd". FindBarKeeperWindow compares against this same form.
            var adaptedName = name;
            adaptedName = adaptedName.Replace("-", "_");
            adaptedName = "Diagram_" + adaptedName;

            return adaptedName;
        }

        #endregion

        /// <summary>
        /// Adds a delegation port prototype.
        /// </summary>
        /// <param name="graphicalCompositionDiagram">The graphical composition diagram.</param>
        /// <param name="portPrototype">The port prototype.</param>
        /// <param name="index">The index.</param>
        public void AddDelegationPortPrototype(IGraphicalCompositionDiagram graphicalCompositionDiagram, IPortPrototype portPrototype,
            uint index = 0)
        {
            // Works on the stored diagram XML rather than a live view: the XML is deserialized,
            // one element is appended, and the result is written back.
            var element = new T_Element();
            var xmlDocument = new System.Xml.XmlDocument();
            T_CompositionDiagram compositionDiagram;

            // A diagram with no stored XML starts from an empty diagram object instead.
            if (graphicalCompositionDiagram.DiagramXmlDocument.Value != null)
            {
                compositionDiagram = T_CompositionDiagram.Deserialize(graphicalCompositionDiagram.DiagramXmlDocument.Value.InnerXml);
            }
            else
            {
                compositionDiagram = new T_CompositionDiagram();
            }

            // A role is filled in only when the stored one is empty. Service connection diagrams
            // get the ServiceConnectionDiagram role and all others get the CompositionDiagram
            // role.
            if (string.IsNullOrEmpty(compositionDiagram.Role))
            {
                compositionDiagram.Role = Enum.GetName(typeof(CompositionDiagramRole),
                                                       graphicalCompositionDiagram is IGraphicalServiceConnectionDiagram ?
                                                           CompositionDiagramRole.ServiceConnectionDiagram :
                                                               CompositionDiagramRole.CompositionDiagram);
            }

            // The element is keyed by the port's SdId and shows its short name.
            element.Id = portPrototype.SdId.ToString();
            element.Name = portPrototype.ShortName.Value;
            element.ElementType = nameof(ElementType.DelegationPortPrototype);

            // Ports are stacked by index with a spacing of 25 units; for example, index 0 gives Y
            // 0 and index 3 gives Y 75. The X position is not set here.
            element.Y = 25 * index;
            element.YSpecified = true;

            // The largest possible z-index places the new element above every element that has a
            // lower value.
            element.ZIndex = int.MaxValue;

            // The font size, family, color and name visibility come from the application's port
            // appearance settings, and each value's Specified flag is set so it is written out.
            element.FontSize = (sbyte)Settings.Default.AppearancePortPrototypeFontSize;
            element.FontSizeSpecified = true;

            element.FontFamily = Settings.Default.AppearancePortPrototypeFontFamily;
            element.FontColor = Settings.Default.AppearancePortPrototypeFontColor;

            element.ShowName = Settings.Default.AppearancePortPrototypeShowName;
            element.ShowNameSpecified = true;

			// The element list may be null in freshly created or stored diagrams, so it is created
			// holding just this element.
			if (compositionDiagram.Element != null)
            {
                compositionDiagram.Element.Add(element);
            }
            else
            {
                compositionDiagram.Element = new List<T_Element> { element };
            }

            xmlDocument.LoadXml(compositionDiagram.Serialize());

            // The new XML replaces the diagram's stored document as a whole.
            graphicalCompositionDiagram.DiagramXmlDocument.Set(xmlDocument);
        }
    }
}
