/*
 * Runs the diagram manager's editing, query and export operations on composition and component
 * diagrams. Most methods first cast the incoming object or diagram to a capability interface or
 * diagram kind. Those that reject the input throw
 * RemoteOperationNotSupportedForTheSpecifiedElementException. Editing calls then run inside a user
 * transaction wrapping a graphical undo/redo transaction tied to the element's diagram. Queries
 * resolve the managed diagram instance through FindGraphicalCompositionDiagram or
 * FindGraphicalComponentDiagram and read entity/view-model pairs from it. Exports wrap a
 * BitmapExport or XpsExport over the diagram view in a progress bar, and some first ask the user
 * for a file or settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramExport;
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ApplicationStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ImplementationTemplate.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.Diagrams;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    public partial class DiagramManagerPart : ComponentPartBase<DiagramManagerComponent>, IDiagramManager
    {
        /// <summary>
        /// Returns the connector paired with the SwConnectorViewModel in the composition diagram's
        /// links whose entity has the same SdId. A null diagram skips everything and throws
        /// RemoteOperationNotSupportedForTheSpecifiedElementException.
        /// </summary>
        public KeyValuePair<IIdentifiable, object> AddPassThoughtConnection(
            IGraphicalCompositionDiagram graphicalCompositionDiagram,
            IPassThroughSwConnector connection, 
            object sourcePort, 
            object targetPort)
        {
            if (graphicalCompositionDiagram != null)
            {
                // The resolved instance is dereferenced below without a check, so the diagram must
                // already be known to the manager.
                CompositionDiagram.CompositionDiagram compositionDiagram = this.FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                // The outer user transaction groups the step for the application, and the inner
                // graphical transaction on this composition diagram records it for that diagram's
                // undo/redo. Both are disposed as the return leaves their scopes.
                using ( 
                    UserTransactionManager.CreateTransaction(
                        UserTransactionManagerExtensions.GenerateTransactionName("AddPassThoughtConnection"),
                        null,
                        UserTransactionType.Regular,
                        false,
                        false) )
                {
                    using ( 
                        GraphicalUndoRedoManagerTransactionManager.CreateTransaction(
                            compositionDiagram,
                            "AddPassThoughtConnection") )
                    {
                        var sd = 
                            compositionDiagram
                            .compositionDiagramView
                            .LinksSource
                            .OfType<SwConnectorViewModel>()
                            .FirstOrDefault(x => x.GetEntity().SdId == connection.SdId);
                        // When the first search misses, the composition's connections are
                        // refreshed and the same SdId search runs once more.
                        if (sd == null)
                        {
                            compositionDiagram.UpdateCompositionSwComponentConnections();
                            sd = 
                                compositionDiagram
                                .compositionDiagramView
                                .LinksSource
                                .OfType<SwConnectorViewModel>()
                                .FirstOrDefault(x => x.GetEntity().SdId == connection.SdId);
                        }
                        // sd can still be null after the second search, in which case the pair
                        // holds the connector with a null view model.
                        return new KeyValuePair<IIdentifiable, object>(connection, sd);
                    }
                }
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Raises the element one z-order step through its IRemoteZOrderConfiguratable
        /// implementation. Any other object, including null, throws.
        /// </summary>
        public void BringForward(object goObject)
        {
            var configurableElement = goObject as IRemoteZOrderConfiguratable;
            if (configurableElement != null)
            {
                using (
                        UserTransactionManager.CreateTransaction(
                            UserTransactionManagerExtensions.GenerateTransactionName("BringForward"),
                            null,
                            UserTransactionType.Regular,
                            false,
                            false))
                {
                    // The undo/redo transaction is opened on the element's own Diagram, so the
                    // change goes into that diagram's history.
                    using ( 
                        GraphicalUndoRedoManagerTransactionManager.CreateTransaction(
                            configurableElement.Diagram,
                            "BringForward"))
                    {
                        configurableElement.RemoteBringForwardExecution();
                    }
                }
            }
            else
            {
                throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
            }
        }

        /// <summary>
        /// Same transaction pattern as BringForward, but moves the element to the top of the
        /// z-order.
        /// </summary>
        public void BringToTop(object goObject)
        {
            var configurableElement = goObject as IRemoteZOrderConfiguratable;
            if (configurableElement != null)
            {
                using (
                        UserTransactionManager.CreateTransaction(
                            UserTransactionManagerExtensions.GenerateTransactionName("BringToTop"),
                            null,
                            UserTransactionType.Regular,
                            false,
                            false))
                {
                    using (
                        GraphicalUndoRedoManagerTransactionManager.CreateTransaction(
                            configurableElement.Diagram,
                            "BringToTop"))
                    {
                        configurableElement.RemoteBringToTopExecution();
                    }
                }
            }
            else
            {
                throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
            }
        }

        /// <summary>
        /// Empties the shared store used for graphical copy and paste. No transaction is opened.
        /// </summary>
        public void ClearGraphicalClipboardData()
        {
            DiagramManagerClipboardStore.Clear();
        }

        /// <summary>
        /// Does nothing when the diagram has no open window. With forceSave, the model of a
        /// component or composition diagram in that window is marked modified before the window
        /// closes. Other window content is closed without that step.
        /// </summary>
        public void CloseDiagram(IGraphicalDiagram diagram, bool forceSave = false)
        {
            IWindow window = FindBarKeeperWindow(diagram);
            if (window != null)
            {
                if (forceSave)
                {
                    // The window content is tried as a component diagram first and only then as a
                    // composition diagram.
                    ComponentDiagram.ComponentDiagram componentDiagram = window.Content as ComponentDiagram.ComponentDiagram;
                    if (componentDiagram != null)
                    {
                        componentDiagram.ComponentDiagramModel.Modified = true;
                    }
                    else
                    {
                        CompositionDiagram.CompositionDiagram compositionDiagram = window.Content as CompositionDiagram.CompositionDiagram;
                        if (compositionDiagram != null)
                        {
                            compositionDiagram.CompositionDiagramModel.Modified = true;
                        }
                    }
                }
                window.Close();
            }
        }

        /// <summary>
        /// Returns true after a delete or remove, and false only when an IDeleteable refuses
        /// through CanDelete. IDeleteable is tested before IRemoveable, so an object implementing
        /// both always takes the Delete path, even when CanDelete is false. Objects implementing
        /// neither throw.
        /// </summary>
        public bool DeleteGraphicalGoObject(IGraphicalDiagram diagram, object goObject)
        {
            var configurableElement = goObject as IDeleteable;
            if (configurableElement != null)
            {
                // A refused deletion opens no transaction, so nothing is recorded.
                if (configurableElement.CanDelete())
                {
                    using ( 
                        UserTransactionManager.CreateTransaction(
                            UserTransactionManagerExtensions.GenerateTransactionName("DeleteGraphicalGoObject"),
                            null,
                            UserTransactionType.Regular,
                            false,
                            false) )
                    {
                        using ( 
                            GraphicalUndoRedoManagerTransactionManager.CreateTransaction(
                                configurableElement.Diagram,
                                "DeleteGraphicalGoObject") )
                        {
                            configurableElement.Delete();
                        }
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }
            // Fallback for objects that offer only Remove. Remove has no precondition check, so
            // this path always returns true.
            var actuallyRemoveable = goObject as IRemoveable;
            if (actuallyRemoveable != null)
            {
                using ( 
                    UserTransactionManager.CreateTransaction(
                        UserTransactionManagerExtensions.GenerateTransactionName("DeleteGraphicalGoObject"),
                        null,
                        UserTransactionType.Regular,
                        false,
                        false) )
                {
                    using ( 
                        GraphicalUndoRedoManagerTransactionManager.CreateTransaction(
                            actuallyRemoveable.Diagram,
                            "DeleteGraphicalGoObject") )
                    {
                        actuallyRemoveable.Remove();
                    }
                }
                return true;
            }
            else
            {
                throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
            }
        }

        /// <summary>
        /// Asks the user for a target file and hands it to the filename overload. A cancelled
        /// dialog converts to false and short-circuits, so nothing is exported.
        /// </summary>
        public bool ExportDiagram(IGraphicalCompositionDiagram diagram, bool showExportingRootMessage = true)
        {
            SaveFileDialogResult dialogResult = DialogManagerComponentAccess.DialogManager.ShowSaveFileDialog(
                PersistentFileDialogCategories.ImportExport,
                new SaveFileDialogConfiguration() { Filter = Resource.ExportAsXmlImageSaveFileDialogFilterText });
            return (bool)dialogResult && this.ExportDiagram(
                diagram,
                dialogResult.FileName,
                showExportingRootMessage);
        }

        /// <summary>
        /// Exports the composition diagram as XML to filename and returns the export's result.
        /// Without an open window, a temporary CompositionDiagram is built, loaded, exported and
        /// cleaned up; otherwise the open instance is exported as it stands. Component names are
        /// checked for uniqueness on both paths before the export.
        /// </summary>
        public bool ExportDiagram(
            IGraphicalCompositionDiagram diagram,
            string filename,
            bool showExportingRootMessage = true)
        {
            // Unlike the editing methods, which pass null, this transaction gets a second name
            // built by the graphical transaction manager from the export resource text.
            using ( 
                UserTransactionManager.CreateTransaction(
                    UserTransactionManagerExtensions.GenerateTransactionName("ExportDiagram"),
                    GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ExportDiagramAsXmlTransaction),
                    UserTransactionType.Regular,
                    false,
                    false) )
            {
                if (FindBarKeeperWindow(diagram) == null)
                {
                    var compositionDiagram = new CompositionDiagram.CompositionDiagram(diagram, null, null);
                    CheckUniqueComponentNames(diagram);
                    // Order matters: the diagram is loaded before ExportAsXml, and the result is
                    // kept in a local so Cleanup(false) can run before returning it.
                    compositionDiagram.LoadDiagram(false);
                    bool returnValue = compositionDiagram.ExportAsXml(filename, showExportingRootMessage);
                    compositionDiagram.Cleanup(false);
                    return returnValue;
                }

                // With a window open there is no load or cleanup step; the instance's current
                // state is exported.
                CompositionDiagram.CompositionDiagram actuallyDiagram = this.FindGraphicalCompositionDiagram(diagram);
                CheckUniqueComponentNames(diagram);
                return actuallyDiagram.ExportAsXml(filename, showExportingRootMessage);
            }
        }

        /// <summary>
        /// Writes a bitmap of a composition or component diagram to fileName, testing the
        /// composition kind first. A diagram of neither kind passes through without effect. Each
        /// branch shows a progress bar from 0 to 100 around BitmapExport.Export and throws
        /// ExportNotSuccessfullException when Export returns false.
        /// </summary>
        public void ExportDiagramAsBitmap(IGraphicalDiagram diagram, string fileName)
        {
            try
            {
                var componentDiagram = diagram as IGraphicalComponentDiagram;
                var compositionDiagram = diagram as IGraphicalCompositionDiagram;

                if (compositionDiagram != null)
                {
                    CompositionDiagram.CompositionDiagram cD = 
                        this.FindGraphicalCompositionDiagram(compositionDiagram);
                    BitmapExport export = new BitmapExport(cD.compositionDiagramView);

                    ProgressBarSettings barSettings = 
                        ProgressBarSettings.Create(Resource.ExportingCaption, 0, 100);
                    ProgressBarSet barSet = ProgressDialogManager.OpenProgressBar(barSettings);
                    bool success = export.Export(fileName);
                    // The bar is closed before the success check, so it is already gone when the
                    // failure exception is thrown.
                    ProgressDialogManager.CloseProgressBar(barSet);
                    if (!success)
                    {
                        throw new ExportNotSuccessfullException();
                    }
                }
                else if (componentDiagram != null)
                {
                    ComponentDiagram.ComponentDiagram cDiag = 
                        this.FindGraphicalComponentDiagram(componentDiagram);
                    BitmapExport export = new BitmapExport(cDiag.componentDiagramView);

                    ProgressBarSettings barSettings = 
                        ProgressBarSettings.Create(Resource.ExportingCaption, 0, 100);
                    ProgressBarSet barSet = ProgressDialogManager.OpenProgressBar(barSettings);
                    bool success = export.Export(fileName);
                    ProgressDialogManager.CloseProgressBar(barSet);
                    if (!success)
                    {
                        throw new ExportNotSuccessfullException();
                    }
                }
            }
            catch (Exception e)
            {
                // Every exception from the block, including ExportNotSuccessfullException, reaches
                // the caller as a plain Exception carrying only the original message. The original
                // type, stack trace and inner exception are not kept.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Same flow as the bitmap export, but through XpsExport with width and height passed to
        /// Export. Here exceptions reach the caller with their own type. A diagram of neither kind
        /// is ignored.
        /// </summary>
        public void ExportDiagramAsXps(
            IGraphicalDiagram diagram, 
            string fileName,
            double width,
            double height)
        {
            var componentDiagram = diagram as IGraphicalComponentDiagram;
            var compositionDiagram = diagram as IGraphicalCompositionDiagram;

            if (compositionDiagram != null)
            {
                CompositionDiagram.CompositionDiagram cD = this.FindGraphicalCompositionDiagram(compositionDiagram);
                XpsExport export = new XpsExport(cD.compositionDiagramView);

                ProgressBarSettings barSettings = ProgressBarSettings.Create(Resource.ExportingCaption, 0, 100);
                ProgressBarSet barSet = ProgressDialogManager.OpenProgressBar(barSettings);
                bool success = export.Export(fileName, width, height);
                ProgressDialogManager.CloseProgressBar(barSet);
                if (!success)
                {
                    throw new ExportNotSuccessfullException();
                }
            }
            else if (componentDiagram != null)
            {
                ComponentDiagram.ComponentDiagram cDiag = this.FindGraphicalComponentDiagram(componentDiagram);
                XpsExport export = new XpsExport(cDiag.componentDiagramView);

                ProgressBarSettings barSettings = ProgressBarSettings.Create(Resource.ExportingCaption, 0, 100);
                ProgressBarSet barSet = ProgressDialogManager.OpenProgressBar(barSettings);
                bool success = export.Export(fileName, width, height);
                ProgressDialogManager.CloseProgressBar(barSet);
                if (!success)
                {
                    throw new ExportNotSuccessfullException();
                }
            }
        }

        /// <summary>
        /// Interactive XPS export: opens the diagram, looks up its managed instance, asks for a
        /// target file and size through XpsExportViewModel, then exports with a progress bar. A
        /// null diagram does nothing.
        /// </summary>
        public void ExportCompositionDiagramAsXps(IGraphicalCompositionDiagram graphicalCompositionDiagram)
        {
            if (graphicalCompositionDiagram != null)
            {
                this.OpenGraphicalCompositionDiagram(graphicalCompositionDiagram);
                var compositionDiagram = this.FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                try
                {
                    var xpsExport = new XpsExport(compositionDiagram.DiagramView);
                    var xpsExportSettingsDialog = new XpsExportViewModel();

                    // ShowDialog yields a nullable bool, and only an explicit true proceeds, so
                    // cancelling or closing the dialog exports nothing.
                    if (DialogManagerComponentAccess.DialogManager.ShowDialog(xpsExportSettingsDialog) == true)
                    {
                        var barSettings = ProgressBarSettings.Create(Resource.ExportingCaption, 0, 100);
                        var barSet = ProgressDialogManager.OpenProgressBar(barSettings);
                        xpsExport.Export(
                            xpsExportSettingsDialog.ExportTargetFile,
                            xpsExportSettingsDialog.Width,
                            xpsExportSettingsDialog.Height);
                        ProgressDialogManager.CloseProgressBar(barSet);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from building the exporter, the dialog or the export is shown
                    // to the user as an error message and does not propagate.
                    DiagramManagerMessages.UnspecifiedErrorMessage(ex.Message).Submit().Display();
                }
            }
        }

        /// <summary>
        /// Interactive PNG export: opens the diagram, asks for a file using the PNG filter, and
        /// exports with a progress bar only when the dialog is confirmed. A null diagram does
        /// nothing. Unlike the XPS variant, exceptions are not caught here.
        /// </summary>
        public void ExportCompositionDiagramAsPng(IGraphicalCompositionDiagram graphicalCompositionDiagram)
        {
            if (graphicalCompositionDiagram != null)
            {
                this.OpenGraphicalCompositionDiagram(graphicalCompositionDiagram);
                var compositionDiagram = this.FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                var export = new BitmapExport(compositionDiagram.DiagramView);
                var dialogResult = DialogManagerComponentAccess.DialogManager.ShowSaveFileDialog(
                    PersistentFileDialogCategories.ImportExport,
                    new SaveFileDialogConfiguration() { Filter = Resource.ExportAsPngImageSaveFileDialogFilterText });
                if ((bool)dialogResult)
                {
                    var barSettings = ProgressBarSettings.Create(Resource.ExportingCaption, 0, 100);
                    var barSet = ProgressDialogManager.OpenProgressBar(barSettings);
                    export.Export(dialogResult.FileName);
                    ProgressDialogManager.CloseProgressBar(barSet);
                }
            }
        }

        /// <summary>
        /// Returns entity/view-model pairs for component prototypes in a composition diagram whose
        /// type is an IAtomicSwComponentType. Component diagrams and other kinds throw.
        /// </summary>
        public List<KeyValuePair<IIdentifiable, object>> GetAtomicSoftwareComponents(
            IGraphicalDiagram graphicalDiagram)
        {
            var compositionDiagram = graphicalDiagram as IGraphicalCompositionDiagram;
            if (compositionDiagram != null)
            {
                CompositionDiagram.CompositionDiagram compoDiagram = 
                    this.FindGraphicalCompositionDiagram(compositionDiagram);
                // The type test runs before As, so the cast and the type lookup are only applied
                // to SwComponentPrototypeViewModel instances.
                return compoDiagram
                        .GetAllEntitiesAndViewModelsOfDiagram(x => x is SwComponentPrototypeViewModel && x.As<SwComponentPrototypeViewModel>().GetSwComponentTypeFromPrototype() is IAtomicSwComponentType);
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Same as GetAtomicSoftwareComponents, but keeps prototypes whose type is an
        /// IAdaptiveApplicationSwComponentType.
        /// </summary>
        public List<KeyValuePair<IIdentifiable, object>> GetAdaptiveComponents(
            IGraphicalDiagram graphicalDiagram)
        {
            var compositionDiagram = graphicalDiagram as IGraphicalCompositionDiagram;
            if (compositionDiagram != null)
            {
                CompositionDiagram.CompositionDiagram compoDiagram =
                    this.FindGraphicalCompositionDiagram(compositionDiagram);

                return compoDiagram
                        .GetAllEntitiesAndViewModelsOfDiagram(x => x is SwComponentPrototypeViewModel && x.As<SwComponentPrototypeViewModel>().GetSwComponentTypeFromPrototype() is IAdaptiveApplicationSwComponentType);
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// The accessor's nullable color is returned as is, so null means the element reports no
        /// color. Objects without the interface throw.
        /// </summary>
        public Color? GetBackgroundColor(object goObject)
        {
            var configurableElement = goObject as IRemoteBackgroundColorConfiguratable;
            if (configurableElement != null)
            { 
                return configurableElement.RemoteBackgroundColorAccessor;
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        public Color? GetBorderColor(object goObject)
        {
            var configurableElement = goObject as IRemoteBorderColorConfiguratable;
            if (configurableElement != null)
            {
                return configurableElement.RemoteBorderColorAccessor;
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// The style value is turned into text with ToString before it is returned.
        /// </summary>
        public string GetBorderStyle(object goObject)
        {
            var configurableElement = goObject as IRemoteBorderStyleConfiguratable;
            if (configurableElement != null)
            {
                return configurableElement.RemoteBorderStyleAccessor.ToString();
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        public int GetBorderThickness(object goObject)
        {
            var configurableElement = goObject as IRemoteBorderThicknessConfiguratable;
            if (configurableElement != null)
            {
                return configurableElement.RemoteBorderThicknessAccessor;
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// The bottom edge is the top position plus the height: an element at Y 40.0 with Height
        /// 25.5 gives 65.5. Both the size and the position interface are required, and the double
        /// sum is narrowed to float.
        /// </summary>
        public float GetBottomEdge(IGraphicalDiagram diagram, object goObject)
        {
            var elementSize = goObject as IRemoteSizeConfiguratable;
            var elementPosition = goObject as IRemotePositionConfiguratable;
            if (elementPosition != null && elementSize != null)
            {
                return (float)(elementPosition.RemotePositionAccessor.Y + elementSize.RemoteSizeAccessor.Height);
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Collects only the view models of BoundaryViewModel elements and drops their entities.
        /// Composition diagrams are tested first, then component diagrams; anything else throws.
        /// </summary>
        public List<object> GetBoundaries(IGraphicalDiagram graphicalDiagram)
        {
            var compositionDiagram = graphicalDiagram as IGraphicalCompositionDiagram;
            if (compositionDiagram != null)
            {
                CompositionDiagram.CompositionDiagram compoDiagram =
                    this.FindGraphicalCompositionDiagram(compositionDiagram);
                return compoDiagram
                        .GetAllEntitiesAndViewModelsOfDiagram(x => x is BoundaryViewModel)
                        .Select(x => x.Value).ToList();
            }
            var componentDiagram = graphicalDiagram as IGraphicalComponentDiagram;
            if (componentDiagram != null)
            {
                var compoDiagram = this.FindGraphicalComponentDiagram(componentDiagram);
                return compoDiagram
                        .GetAllEntitiesAndViewModelsOfDiagram(x => x is BoundaryViewModel)
                        .Select(x => x.Value).ToList();
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Returns null, not an empty list, for every input, so callers must handle null.
        /// </summary>
        [SuppressMessage(
            "NDepend", 
            "ND2502:UselessParameter",
            Justification = 
                "Not needed in this version, but may be necessary in the future.")]
        public List<KeyValuePair<IIdentifiable, object>> GetBoundaryElements(
            IGraphicalDiagram diagram,
            object boundaryObject)
        {
            // Do not use GetElementsInBoundary() as diagram extenter uses the function for automatic
            // extending and calling here will end up in infinite recursion
            return null; 
        }

        /// <summary>
        /// The caption comes from the element's IRemoteCaptionConfiguratable implementation.
        /// Objects without it throw.
        /// </summary>
        public string GetCaption(IGraphicalDiagram diagram, object goObject)
        {
            var captionElement = goObject as IRemoteCaptionConfiguratable;
            if (captionElement != null)
            {
                return captionElement.RemoteCaptionAccessor;
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Only assembly port view models are accepted. The prototype is read from the port's
        /// owning SwComponentPrototypeViewModel. Null and other objects throw.
        /// </summary>
        public ISwComponentPrototype GetComponentPrototypeOfGraphicalPort(object goObject)
        {
            var assemblyPortPrototypeViewModel = goObject as AssemblyPortPrototypeViewModel;
            if (assemblyPortPrototypeViewModel != null)
            {
                return assemblyPortPrototypeViewModel.SwComponentPrototypeViewModel.SwComponentPrototype;
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }
    }
}
