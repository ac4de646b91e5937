namespace torneTec.SystemDesk.Components.DiagramManager
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;

	using torneTec.SystemDesk.Core;
	using torneTec.SystemDesk.Core.Enumerations;
	using torneTec.SystemDesk.Components.BarKeeper;
	using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
	using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
	using torneTec.SystemDesk.Components.DiagramManager.Messages;
	using torneTec.SystemDesk.DomainModel.Diagram;
	using torneTec.SystemDesk.DomainModel.Diagrams;
	using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
	using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
	using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
	using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
	using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
	using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
	using System.Xml;
	using torneTec.SystemDesk.Components.DiagramManager.Properties;
	using System;
	using torneTec.SystemDesk;

    /// <summary>
    /// Part containing DiagramManager methods for the remote access
    /// </summary>
	public partial class DiagramManagerPart : ComponentPartBase<DiagramManagerComponent>, IDiagramManager
    {
        /// <summary>
        /// Implements the method GetGridSize for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <returns>The grid size</returns>
        public double GetGridSize(IGraphicalDiagram diagram)
        {
            // Component diagrams are checked before composition diagrams. Any other diagram,
            // including null, throws.
            IGraphicalComponentDiagram graphicalComponentDiagram = diagram as IGraphicalComponentDiagram;
            if (graphicalComponentDiagram != null)
            {
                ComponentDiagram.ComponentDiagram componentDiagram = FindGraphicalComponentDiagram(graphicalComponentDiagram);
                return componentDiagram.Model.GridSize;
            }

            IGraphicalCompositionDiagram graphicalCompositionDiagram = diagram as IGraphicalCompositionDiagram;
            if (graphicalCompositionDiagram != null)
            {
                CompositionDiagram.CompositionDiagram compositionDiagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                return compositionDiagram.Model.GridSize;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetInterface for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <param name="goPort">The name of the port for which the interface shall be returned</param>
        /// <returns>The interface of the port</returns>
        public KeyValuePair<IIdentifiable, object> GetInterface(IGraphicalDiagram diagram, object goPort)
        {
            DelegationPortPrototypeViewModel delegationPort = goPort as DelegationPortPrototypeViewModel;
		    AssemblyPortPrototypeViewModelInComponentDiagram ad = goPort as AssemblyPortPrototypeViewModelInComponentDiagram;            
            // The component-diagram assembly port is tested first because it is the only port type
            // here that reports an interface.
            if (ad != null) 
	        {
                // SWS_DiagramManager_00043
                if (ad.PortInterfaceViewModel == null)
                {
				    // A port without an interface view model yields a default pair, with both key
				    // and value null, instead of an exception.
				    return new KeyValuePair < IIdentifiable, object > ();
                }
			    return new KeyValuePair<IIdentifiable, object>(ad.PortInterfaceViewModel.PortInterface, ad.PortInterfaceViewModel);
		    }
            // Other assembly ports and delegation ports are accepted but never carry an interface
            // here, so they also yield the null pair. Any other object, including null, throws.
            if (goPort is AssemblyPortPrototypeViewModel || delegationPort != null)
		    {
			    return new KeyValuePair<IIdentifiable, object>();
		    }

		    throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetIsEditable for the remote access.
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <param name="goObject">The graphical object for which the editable state shall be returned</param>
        /// <returns>The editable state of the specified element</returns>
        public bool GetIsEditable(IGraphicalDiagram diagram, object goObject)
        {
            return true;
        }

        /// <summary>
        /// Implements the method GetIsUsedInConnection for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <param name="goObject">The graphical object</param>
        /// <returns>TRUE if the object is used in a connection, FALSE otherwise</returns>
        public bool GetIsUsedInConnection(IGraphicalDiagram diagram, object goObject)
        {
            IGraphicalPortPrototypeViewModel portWithinComposition = goObject as IGraphicalPortPrototypeViewModel;
            if (portWithinComposition != null)
            {
			    // Returns true as soon as one local connector exists. Only connectors returned by
			    // GetLocalSwConnectorElements count.
			    return portWithinComposition.GetLocalSwConnectorElements().Any();
            }

		    throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetLabelAlignment for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <param name="goObject">The graphical object for which the label alignment shall be returned</param>
        /// <returns>The label alignment of the specified element as a string representation of the following enumeration: RemoteLabelAlignmentEnumerator</returns>
        public string GetLabelAlignment(IGraphicalDiagram diagram, object goObject)
        {
            IRemoteLabelAlignmentConfiguratable alignmentConfiguratable = goObject as IRemoteLabelAlignmentConfiguratable;
            if (alignmentConfiguratable != null)
            {
                // The accessor value is returned through ToString. For an enumeration that is the
                // member name, so renaming a member changes the string remote callers receive.
                return alignmentConfiguratable.RemoteLabelAlignmentAccessor.ToString();
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetLeftEdge for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <param name="goObject">The graphical object</param>
        /// <returns>The left x-coordinate position of the graphical object</returns>
        public float GetLeftEdge(IGraphicalDiagram diagram, object goObject)
        {
            IRemotePositionConfiguratable remotePositionConfiguratable = goObject as IRemotePositionConfiguratable;
            if (remotePositionConfiguratable != null)
            {
                // The double X is narrowed to float, so large or finely fractional coordinates can
                // lose precision.
                return (float)remotePositionConfiguratable.RemotePositionAccessor.X;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetName for the remote access
        /// </summary>
        /// <param name="goObject">The graphical object for which the name shall be returned</param>
        /// <returns>The name of the specified element</returns>
        public string GetName(object goObject)
        {
            // The as cast yields null for a null goObject, so a null argument also ends in the
            // not-supported exception, as in the other getters.
            IRemoteIdentifierRetrievable identifierRetrievable = goObject as IRemoteIdentifierRetrievable;
            if (identifierRetrievable != null)
            {
                return identifierRetrievable.RemoteIdentifierAccessor;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetParameterComponents for the remote access
        /// </summary>
        /// <param name="diagram">The composition diagram</param>
        /// <returns>All parameter components</returns>
        public List<KeyValuePair<IIdentifiable, object>> GetParameterComponents(IGraphicalDiagram diagram)
        {
            IGraphicalCompositionDiagram graphicalCompositionDiagram = diagram as IGraphicalCompositionDiagram;
            if (graphicalCompositionDiagram != null)
            {
                CompositionDiagram.CompositionDiagram compositionDiagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                // For entries that are not SwComponentPrototypeViewModel, the ?. chain gives null,
                // and null never matches IParameterSwComponentType. So only prototypes typed by a
                // parameter component pass the filter.
                return compositionDiagram.GetAllEntitiesAndViewModelsOfDiagram(x =>
                    (x as SwComponentPrototypeViewModel)?.GetSwComponentTypeFromPrototype() is IParameterSwComponentType);
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetPortConnections for the remote access
        /// </summary>
        /// <param name="graphicalDiagram">The graphical diagram</param>
        /// <returns>All port connections</returns>
        public List<KeyValuePair<IIdentifiable, object>> GetPortConnections(IGraphicalDiagram graphicalDiagram)
        {
            var portConnectionElements = new List<KeyValuePair<IIdentifiable, object>>();
            IGraphicalCompositionDiagram graphicalCompositionDiagram = graphicalDiagram as IGraphicalCompositionDiagram;
            if (graphicalCompositionDiagram != null)
            {
                var compositionDiagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                // Connections are updated before LinksSource is read, so the list is built from
                // the links present after that update.
                compositionDiagram.UpdateCompositionSwComponentConnections();
                // Only SwConnectorViewModel links are returned and other link types are skipped.
                // The key is null when the entity is not IIdentifiable.
                foreach (var linkViewModel in compositionDiagram.compositionDiagramView.LinksSource.OfType<SwConnectorViewModel>())
                {
                    portConnectionElements.Add(new KeyValuePair<IIdentifiable, object>((linkViewModel.GetEntity() as IIdentifiable), linkViewModel));
                }
            }

            // A non-composition diagram yields an empty list instead of an exception.
            return portConnectionElements;
        }

        /// <summary>
        /// Implements the method GetPorts for the remote access
        /// </summary>
        /// <param name="graphicalDiagram">The diagram for which the Ports object are determined</param>
        /// <returns>All ports of a diagram</returns>
        public List<KeyValuePair<IIdentifiable, object>> GetPorts(IGraphicalDiagram graphicalDiagram)
        {
            var portElements = new List<KeyValuePair<IIdentifiable, object>>();

            IGraphicalComponentDiagram graphicalComponentDiagram = graphicalDiagram as IGraphicalComponentDiagram;
            IGraphicalCompositionDiagram graphicalCompositionDiagram = graphicalDiagram as IGraphicalCompositionDiagram;
            // The composition check comes first, so a diagram matching both interfaces is treated
            // as a composition diagram.
            if (graphicalCompositionDiagram != null)
            {
                var compositionDiagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                
                // Only delegation port nodes are listed here. Ports of contained prototypes come
                // from the two-argument overload.
                foreach (var portViewModel in compositionDiagram.compositionDiagramView.NodesSource
                    .OfType<DelegationPortPrototypeViewModel>())
                {
                    // The key is null when the entity is not IIdentifiable, because of the as
                    // cast.
                    portElements.Add(new KeyValuePair<IIdentifiable, object>(portViewModel.GetEntity() as IIdentifiable, portViewModel));
                }
            }
            else if (graphicalComponentDiagram != null)
            {
                var componentDiagram = FindGraphicalComponentDiagram(graphicalComponentDiagram);
                
                var model = componentDiagram.componentDiagramView.Model as ComponentDiagramModel;
                if (model != null)
                {
                    // A component diagram lists the ports of its primary component through the
                    // two-argument overload.
                    return GetPorts(graphicalComponentDiagram, model.GetPrimarySwComponentOfDiagram());
                }
            }

            // Diagrams of neither kind yield an empty list rather than the not-supported exception
            // that most getters here throw.
            return portElements;
        }

        /// <summary>
        /// Implements the method GetPorts for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <param name="goComponent">The graphical component</param>
        /// <returns>All ports of the specified graphical component</returns>
        public List<KeyValuePair<IIdentifiable, object>> GetPorts(IGraphicalDiagram diagram, object goComponent)
        {
            var portElements = new List<KeyValuePair<IIdentifiable, object>>();

		    SwComponentTypeViewModel swComponentType = goComponent as SwComponentTypeViewModel;
		    IGraphicalComponentDiagram graphicalComponentDiagram = diagram as IGraphicalComponentDiagram;
		    SwComponentPrototypeViewModel swComponentPrototype = goComponent as SwComponentPrototypeViewModel;
		    // The prototype is tested before the type view model. A goComponent that matches
		    // neither falls back to the diagram's own port list. Only when the diagram is not a
		    // component diagram does the call throw.
		    if (swComponentPrototype != null)
		    {
				foreach (var portViewModel in swComponentPrototype.IterateAllPortPrototypes())
				{
				    portElements.Add(new KeyValuePair<IIdentifiable, object>(portViewModel.PortPrototype, portViewModel));
				}
		    }
		    else if (swComponentType != null)
		    {
				foreach (var portViewModel in swComponentType.GetListOfAllPortPrototypes())
				{
				    portElements.Add(new KeyValuePair<IIdentifiable, object>(portViewModel.PortPrototype, portViewModel));
				}
		    }
		    else if (graphicalComponentDiagram != null)
		    {
			    return GetPorts(graphicalComponentDiagram);
            }
            else
            {
                throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
            }

		    return portElements;
        }

        /// <summary>
        /// Implements the method GetPosition for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <param name="goObject">The graphical object for which the position shall be returned</param>
        /// <returns>The position of the specified element</returns>
        public Point GetPosition(IGraphicalDiagram diagram, object goObject)
        {
            IRemotePositionConfiguratable remotePositionConfiguratable = goObject as IRemotePositionConfiguratable;
            if (remotePositionConfiguratable != null)
            {
                return remotePositionConfiguratable.RemotePositionAccessor;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetRelativeAssemblyPortPosition for the remote access
        /// </summary>
        /// <param name="goObject">The graphical object for which the relative position shall be returned</param>
        /// <returns>The relative position of the specified element</returns>
        public int GetRelativeAssemblyPortPosition(object goObject)
        {
            IRemoteRelativeOneDimensionalPositionConfiguratable relativePositionConfigurable =
                goObject as IRemoteRelativeOneDimensionalPositionConfiguratable;
            if (relativePositionConfigurable != null)
            {
                return relativePositionConfigurable.RemoteRelativePositionAccessor;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetRightEdge for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <param name="goObject">The graphical object</param>
        /// <returns>The right x-coordinate position of the graphical object</returns>
        public float GetRightEdge(IGraphicalDiagram diagram, object goObject)
        {
            IRemoteSizeConfiguratable remoteSizeConfiguratable = goObject as IRemoteSizeConfiguratable;
            IRemotePositionConfiguratable remotePositionConfiguratable = goObject as IRemotePositionConfiguratable;

            // Both interfaces are required, so an object that has a position but no size throws.
            if (remotePositionConfiguratable != null && remoteSizeConfiguratable != null)
            {
                // The right edge is X plus width. For example, X 40 and width 120 give 160. The
                // double sum is narrowed to float.
                return (float)(remotePositionConfiguratable.RemotePositionAccessor.X + remoteSizeConfiguratable.RemoteSizeAccessor.Width);
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetSelectedElements for the remote access
        /// </summary>
        /// <returns>The selected base elements</returns>
        public List<IBaseElement> GetSelectedBaseElements()
        {
            return null;
        }

        /// <summary>
        /// Implements the method GetSelectedElements for the remote access
        /// </summary>
        /// <returns>The selected elements</returns>
        public List<KeyValuePair<IIdentifiable, object>> GetSelectedElements()
        {
            return null;
        }

        /// <summary>
        /// Implements the method GetShowCategory for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <param name="goObject">The graphical object</param>
        /// <returns>TRUE if the category is going to be shown, FALSE otherwise</returns>
        public bool GetShowCategory(IGraphicalDiagram diagram, object goObject)
        {
            IRemoteCategoryVisibleStateConfiguratable remoteCategoryVisibleState = goObject as IRemoteCategoryVisibleStateConfiguratable;
            if (remoteCategoryVisibleState != null)
            {
                return remoteCategoryVisibleState.RemoteCategoryVisibleAccessor;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }


        /// <summary>
        /// Implements the method GetShowGrid for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <returns>TRUE if the grid is going to be shown, FALSE otherwise</returns>
        public bool GetShowGrid(IGraphicalDiagram diagram)
        {
            IGraphicalComponentDiagram graphicalComponentDiagram = diagram as IGraphicalComponentDiagram;
            if (graphicalComponentDiagram != null)
            {
                ComponentDiagram.ComponentDiagram componentDiagram = FindGraphicalComponentDiagram(graphicalComponentDiagram);
                return componentDiagram.ComponentDiagramModel.ShowGrid;
            }

            IGraphicalCompositionDiagram graphicalCompositionDiagram = diagram as IGraphicalCompositionDiagram;
            if (graphicalCompositionDiagram != null)
            {
                CompositionDiagram.CompositionDiagram compositionDiagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                return compositionDiagram.CompositionDiagramModel.ShowGrid;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetShowName for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <param name="goObject">The graphical object</param>
        /// <returns>TRUE if the name is going to be shown, FALSE otherwise</returns>
        public bool GetShowName(IGraphicalDiagram diagram, object goObject)
        {
            IRemoteNameVisibleStateConfiguratable remoteNameVisibleState = goObject as IRemoteNameVisibleStateConfiguratable;
            if (remoteNameVisibleState != null)
            {
                return remoteNameVisibleState.RemoteNameVisibleAccessor;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetSize for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <param name="goObject">The graphical object for which the size shall be returned</param>
        /// <returns>The size of the specified element</returns>
        public Size GetSize(IGraphicalDiagram diagram, object goObject)
        {
            IRemoteSizeConfiguratable remoteSizeConfiguratable = goObject as IRemoteSizeConfiguratable;
            if (remoteSizeConfiguratable != null)
            {
                return remoteSizeConfiguratable.RemoteSizeAccessor;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetSnapToGrid for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <returns>TRUE if the snap to grid property is used, FALSE otherwise</returns>
        public bool GetSnapToGrid(IGraphicalDiagram diagram)
        {
            IGraphicalComponentDiagram graphicalComponentDiagram = diagram as IGraphicalComponentDiagram;
            if (graphicalComponentDiagram != null)
            {
                ComponentDiagram.ComponentDiagram componentDiagram = FindGraphicalComponentDiagram(graphicalComponentDiagram);
                return componentDiagram.Model.SnapToGrid;
            }

            IGraphicalCompositionDiagram graphicalCompositionDiagram = diagram as IGraphicalCompositionDiagram;
            if (graphicalCompositionDiagram != null)
            {
                CompositionDiagram.CompositionDiagram compositionDiagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                return compositionDiagram.Model.SnapToGrid;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetText for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <param name="goObject">The graphical object</param>
        /// <returns>The text</returns>
        public string GetText(IGraphicalDiagram diagram, object goObject)
        {
            IRemoteTextConfiguratable remoteTextConfiguratable = goObject as IRemoteTextConfiguratable;
            if (remoteTextConfiguratable != null)
            {
                return remoteTextConfiguratable.RemoteTextAccessor;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetTopEdge for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <param name="goObject">The graphical object</param>
        /// <returns>The top y-coordinate position of the graphical object</returns>
        public float GetTopEdge(IGraphicalDiagram diagram, object goObject)
        {
            IRemotePositionConfiguratable remotePositionConfiguratable = goObject as IRemotePositionConfiguratable;
            if (remotePositionConfiguratable != null)
            {
                // The double Y is narrowed to float in the same way as the left edge.
                return (float)remotePositionConfiguratable.RemotePositionAccessor.Y;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method GetVisible for the remote access
        /// </summary>
        /// <param name="diagram">The diagram</param>
        /// <param name="goObject">The graphical object</param>
        /// <returns>TRUE if the object is visible, FALSE otherwise</returns>
        public bool GetVisible(IGraphicalDiagram diagram, object goObject)
        {
            IRemoteVisibleStateConfiguratable remoteVisibleState = goObject as IRemoteVisibleStateConfiguratable;
            if (remoteVisibleState != null)
            {
                return remoteVisibleState.RemoteVisibleAccessor;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Implements the method ImportDiagram for the remote access
        /// </summary>
        /// <param name="element">The Composition Diagram on which the diagram should be imported</param>
        /// <param name="showExportingRootMessage">TRUE to submit an exporting root message, FALSE otherwise</param>
        /// <returns>TRUE if the diagram is successfully imported, FALSE otherwise</returns>
        public bool ImportDiagram(IGraphicalCompositionDiagram element, bool showExportingRootMessage = true)
        {
            var intendedDialogConfiguration = new OpenFileDialogConfiguration
            {
                Filter = Resource.ExportAsXmlImageSaveFileDialogFilterText
            };

            var result = DialogManagerComponentAccess.DialogManager.ShowOpenFileDialog(
                PersistentFileDialogCategories.ImportExport, intendedDialogConfiguration);

            // A false dialog result returns at once, without opening a transaction or touching the
            // diagram.
            if ((bool)result)
            {
                using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("ImportDiagram"),
                           GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ImportDiagramTransaction)))
                {
                    // The filename overload opens its own inner transaction. This outer one names
                    // the whole import after Resource.ImportDiagramTransaction.
                    return ImportDiagram(element, result.FileName, showExportingRootMessage);
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Implements the method ImportDiagram for the remote access
        /// </summary>
        /// <param name="element">The Composition Diagram on which the diagram should be imported</param>
        /// <param name="filename">The filename from which the diagram is loaded</param>
        /// <param name="showExportingRootMessage">TRUE to submit an exporting root message, FALSE otherwise</param>
        /// <returns>TRUE if the diagram is successfully imported, FALSE otherwise</returns>
        public bool ImportDiagram(IGraphicalCompositionDiagram element, string filename, bool showExportingRootMessage = true)
        {
            // The message is built up front so that both the success path and the failure path can
            // attach a child entry. It is only submitted when showExportingRootMessage is true;
            // otherwise the caller learns the outcome only from the return value.
            var message = DiagramManagerMessages.ImportDiagramMessage(filename);

            try
            {
                var xmlDocument = new XmlDocument();
                var validator = new DiagramXmlSchemaValidator(filename);
                var barKeeperWindow = FindBarKeeperWindow(element);
                var diagram = barKeeperWindow?.Content as CompositionDiagram.CompositionDiagram;
                // The open diagram is saved before the file is validated or loaded, so its current
                // layout is written back even when validation or loading fails afterwards.
                diagram?.SaveDiagram();
                // Validation runs before the XML is loaded and before the stored document is
                // replaced, so an invalid file throws here and leaves element.DiagramXmlDocument
                // unchanged.
                validator.ValidateDocument();
                xmlDocument.Load(filename);
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("ImportDiagram")))
                {
                    // The stored document is replaced inside its own transaction, and an open
                    // window keeps its old layout until the reload below.
                    element.DiagramXmlDocument.Set(xmlDocument);
                }

                if (diagram != null)
                {
                    // Only a diagram shown in an open window is reloaded; with no window, only the
                    // stored document changes.
                    diagram.ReloadDiagram(UndoRedoStep.Unspecified, Resource.ImportDiagramTransaction);
                }

                message.AddChild(DiagramManagerMessages.ImportSuccessfullyMessage());
                if (showExportingRootMessage)
                {
                    message.Submit();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Every exception, including schema validation and file access errors, becomes a
                // child error message and a false result; nothing propagates to the caller.
                message.AddChild(DiagramManagerMessages.UnspecifiedErrorMessage("Could not import the specified diagram file: " + ex.Message));

                if (showExportingRootMessage)
                {
                    message.Submit();
                }

                return false;
            }
        }

        /// <summary>
        /// Implements the method ImportDiagram for the remote access
        /// </summary>
        /// <param name="element">The Composition SW Component Type on which the diagram should be imported</param>
        /// <param name="showExportingRootMessage">TRUE to submit an exporting root message, FALSE otherwise</param>
        /// <returns>TRUE if the diagram is successfully imported, FALSE otherwise</returns>
        public bool ImportDiagram(ICompositionSwComponentType element, bool showExportingRootMessage = true)
        {
            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("ImportDiagram"),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ImportDiagramTransaction)))
            {
                // The import writes into an existing diagram, so a new one is added first. Adding
                // it, importing into it and possibly removing it all happen inside one
                // transaction.
                var diagram = element.CompositionDiagrams.AddNew(true);

                // A cancelled file dialog also returns false, so the new diagram is removed in
                // that case too.
                if (!ImportDiagram(diagram, showExportingRootMessage))
                {
                    // Removing the diagram on failure keeps a failed or cancelled import from
                    // leaving an empty diagram on the component type.
                    element.CompositionDiagrams.Remove(diagram);
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Implements the method ImportDiagram for the remote access
        /// </summary>
        /// <param name="element">The Composition SW Component Type on which the diagram should be imported</param>
        /// <param name="filename">The filename from which the diagram is loaded</param>
        /// <param name="showExportingRootMessage">TRUE to submit an exporting root message, FALSE otherwise</param>
        /// <returns>TRUE if the diagram is successfully imported, FALSE otherwise</returns>
        public bool ImportDiagram(ICompositionSwComponentType element, string filename, bool showExportingRootMessage = true)
        {
            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("ImportDiagram"),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ImportDiagramTransaction)))
            {
                // The diagram is added before the import and is removed again if the import fails,
                // all within the same transaction.
                var diagram = element.CompositionDiagrams.AddNew(true);

                if (!ImportDiagram(diagram, filename, showExportingRootMessage))
                {
                    // Removing the diagram on failure keeps a failed import from leaving an empty
                    // diagram behind.
                    element.CompositionDiagrams.Remove(diagram);
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Opens the composition diagram of the specified composition sw component type
        /// </summary>
        /// <param name="compositionSwComponentType">The composition sw component type of which the composition diagram shall be opened</param>
        /// <param name="contextObject">The context object, which will be focused in case the bring-into-focus mechanism is activated
        /// default value is null</param>
        public System.Threading.ManualResetEventSlim OpenCompositionDiagram(ICompositionSwComponentType compositionSwComponentType,
            IBaseElement contextObject = null)
        {
            IGraphicalCompositionDiagram compositionDiagram;
            // get the first one or create a new one
            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("OpenCompositionDiagram"),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.CreateNewDiagramTransaction)))
            {
                // An existing default diagram is reused, and nothing is created in that case.
                if (compositionSwComponentType.DefaultDiagram.Value != null)
                {
                    compositionDiagram = compositionSwComponentType.DefaultDiagram.Value;
                }
                else
                {
                    compositionDiagram = compositionSwComponentType.CompositionDiagrams.AddNew(false);
                    // When no default is set, a diagram is added and the collection's first entry
                    // is recorded as the default. Later calls then take the branch above instead
                    // of adding another diagram.
                    compositionSwComponentType.DefaultDiagram.Set(compositionSwComponentType.CompositionDiagrams.FirstOrDefault());
                }
            }

            // The diagram is opened only after the transaction is disposed, so any creation is
            // complete before the window opens.
            return OpenGraphicalCompositionDiagram(compositionDiagram, contextObject);
        }
    }
}
