using System;
using System.Collections.Generic;

using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;

using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.GuiFoundation;

using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;

using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// The basic implementation for the diagram manager component.
    /// </summary>
    public partial class DiagramManagerPart : ComponentPartBase<DiagramManagerComponent>, IDiagramManager
    {

        /// <summary>
        /// Adds a <see cref="FreeTextNotice"/> on the specified <paramref name="diagram"/>. <paramref name="reference"/> defines the remote object
        /// that is configured in the free text notice view model.
        /// </summary>
        /// <param name="diagram">The diagram in which the <see cref="IFreeTextNotice"/> should be added.</param>
        /// <param name="reference">The remote object that needs to be configured for the free text notice model after creation via <see cref="IFreeTextNoticeAddable.AddFreeTextNotice()"/>
        /// of the model in the specified <paramref name="diagram"/>.</param>
        /// <param name="text">The text of the free text notice.</param>
        /// <returns>
        /// An intermediate return value which is a view model representation of the created <see cref="FreeTextNotice"/> that is ready to receive a remote object. 
        /// It serves to identify the actual view model object and translate it back to a remote object in a receiving component.
        /// </returns>
        /// <since displayversion="2.6.1"/>
        /// <exception cref="RemoteOperationNotSupportedForTheSpecifiedElementException">Thrown if <paramref name="diagram"/> is not a valid graphical composition diagram or component diagram.</exception>
        public object AddFreeTextNotice(torneTec.SystemDesk.DomainModel.Diagrams.IGraphicalDiagram diagram, object reference, string text)
        {
            // With a reference, the notice is added through that reference, which must itself
            // implement IFreeTextNoticeAddable. Without one, the notice is added to the model of
            // the diagram. Both branches try composition diagrams before component diagrams.
            if (reference != null)
            {
                IFreeTextNoticeAddable addable = reference as IFreeTextNoticeAddable;
                // A reference that is not addable, or whose CanAddFreeTextNotice returns false,
                // falls through to the exception at the end of the method.
                if (addable != null && addable.CanAddFreeTextNotice())
                {
                    var graphicalCompositionDiagram = diagram as IGraphicalCompositionDiagram;
                    if (graphicalCompositionDiagram != null)
                    {
                        var compositionDiagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                        // The user transaction wraps the graphical undo/redo transaction, so the
                        // add, the z-order change and the text form one undo step. Returning from
                        // inside the using blocks still disposes both, the inner one first.
                        using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddFreeTextNotice"), null))
                        {
                            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, "AddFreeTextNotice"))
                            {
                                FreeTextNoticeViewModel view = addable.AddFreeTextNotice();
                                // The z-order is reorganized right after the add and before the
                                // text is set, so the new notice is part of the model's stacking
                                // order.
                                compositionDiagram.Model.ReorganizeZIndex();
                                view.RemoteTextAccessor = text;
                                return view;
                            }
                        }
                    }
                    var graphicalComponentDiagram = diagram as IGraphicalComponentDiagram;
                    if (graphicalComponentDiagram != null)
                    {
                        var componentDiagram = FindGraphicalComponentDiagram(graphicalComponentDiagram);
                        using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddFreeTextNotice"), null))
                        {
                            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, "AddFreeTextNotice"))
                            {
                                FreeTextNoticeViewModel view = addable.AddFreeTextNotice();
                                componentDiagram.Model.ReorganizeZIndex();
                                view.RemoteTextAccessor = text;
                                return view;
                            }
                        }
                    }
                    // An addable reference on a diagram that is neither a composition nor a
                    // component diagram returns null here instead of throwing.
                    return null;
                }
            }
            else
            {
                var graphicalCompositionDiagram = diagram as IGraphicalCompositionDiagram;
                if (graphicalCompositionDiagram != null)
                {
                    var compositionDiagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                    var compositionModel = compositionDiagram.compositionDiagramView.Model as CompositionDiagramModel;
                    // Only a CompositionDiagramModel can receive the notice. Any other model
                    // leaves addable null, and the call ends in the exception.
                    IFreeTextNoticeAddable addable = compositionModel;
                    if (addable != null && addable.CanAddFreeTextNotice())
                    {
                        using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddFreeTextNotice"), null))
                        {
                            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, "AddFreeTextNotice"))
                            {
                                FreeTextNoticeViewModel view = addable.AddFreeTextNotice();
                                compositionDiagram.Model.ReorganizeZIndex();
                                view.RemoteTextAccessor = text;
                                return view;
                            }
                        }
                    }
                }
                var graphicalComponentDiagram = diagram as IGraphicalComponentDiagram;
                if (graphicalComponentDiagram != null)
                {
                    var componentDiagram = FindGraphicalComponentDiagram(graphicalComponentDiagram);
                    var componentModel = componentDiagram.componentDiagramView.Model as ComponentDiagramModel;
                    // Only a ComponentDiagramModel can receive the notice. Any other model leaves
                    // addable null, and the call ends in the exception.
                    IFreeTextNoticeAddable addable = componentModel;
                    if (addable != null && addable.CanAddFreeTextNotice())
                    {
                        using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddFreeTextNotice"), null))
                        {
                            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, "AddFreeTextNotice"))
                            {
                                FreeTextNoticeViewModel view = addable.AddFreeTextNotice();
                                componentDiagram.Model.ReorganizeZIndex();
                                view.RemoteTextAccessor = text;
                                return view;
                            }
                        }
                    }
                }
            }
            // Reached when the diagram type does not match, or when the chosen target cannot take
            // a notice.
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Adds the specified <paramref name="namedEntity"/> to the specified <paramref name="graphicalDiagram"/> that is embedded in the specified <paramref name="parentEntity"/>.
        /// </summary>
        /// <param name="graphicalDiagram">The diagram in which the named entity should be added.</param>
        /// <param name="parentEntity">The entity in which the graphical diagram is embedded.</param>
        /// <param name="namedEntity">The named entity that will be visually added in the specified <paramref name="graphicalDiagram"/>.</param>
        /// <param name="isVisible">
        /// Whether the diagram is made visible (<c>true</c>) or only temporarily opened (<c>false</c>) in order to add the element.
        /// If the diagram is already visible, it stays visible and <paramref name="isVisible"/> is ignored.
        /// </param>
        /// <exception cref="RemoteOperationNotSupportedForTheSpecifiedElementException">Thrown if no graphical diagram can be added for the specified <paramref name="graphicalDiagram"/> type.</exception>
        /// <returns>
        /// An intermediate return value which is a view model representation of the generic type T that is ready to receive a remote object. 
        /// It serves to identify the actual view model object and translate it back to a remote object in a receiving component.
        /// </returns>
        /// <since displayversion="2.6"/>
        public KeyValuePair<IIdentifiable, Object> AddGraphicalElement<T>(torneTec.SystemDesk.DomainModel.Diagrams.IGraphicalDiagram graphicalDiagram, torneTec.SystemDesk.DomainModel.EntityFoundation.Core.IBaseElement parentEntity, IIdentifiable namedEntity, bool isVisible = true)
        {
            // Only composition diagrams are handled. Any other diagram type throws below. So does
            // a model that is not a CompositionDiagramModel, or an entity that is none of the
            // three accepted kinds.
            var graphicalCompositionDiagram = graphicalDiagram as IGraphicalCompositionDiagram;
            if (graphicalCompositionDiagram != null)
            {
                // Visibility is read before the editor lookup, because the diagram is opened in
                // order to add the element. A diagram that already has a window counts as visible,
                // so isVisible = false only closes diagrams that were not open before.
                bool isAlreadyVisible = isVisible || FindBarKeeperWindow(graphicalCompositionDiagram) != null;
                var editor = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                IPortPrototype port = namedEntity as IPortPrototype;
                ISwComponentPrototype swComponentPrototype = namedEntity as ISwComponentPrototype;
                ISwComponentType swComponentType = namedEntity as ISwComponentType;
                var compositionDiagramModel = editor.compositionDiagramView.Model as CompositionDiagramModel;
                if (compositionDiagramModel != null)
                {
                    using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddGraphicalElement"), null))
                    {
                        using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(editor, "AddGraphicalElement"))
                        {
                            // A component type is checked first, then a prototype, then a port. An
                            // entity that implements more than one of these interfaces is added as
                            // the first match. Every kind is placed at (0, 0).
                            if (swComponentType != null)
                            {
                                SwComponentPrototypeViewModel spView = compositionDiagramModel.AddSwComponentType(swComponentType, new System.Windows.Point(0, 0));
                                compositionDiagramModel.ReorganizeZIndex();
                                // The temporary diagram is closed with forceSave while both
                                // transactions are still open. This marks the added element as a
                                // modification before the window goes away.
                                if (!isAlreadyVisible)
                                {
                                    CloseDiagram(graphicalCompositionDiagram, true);
                                }
                                return new KeyValuePair<IIdentifiable, Object>(namedEntity, spView);
                            }
                            else if (swComponentPrototype != null)
                            {
                                SwComponentPrototypeViewModel spView = compositionDiagramModel.AddSwComponentPrototype(swComponentPrototype, new System.Windows.Point(0, 0));
                                compositionDiagramModel.ReorganizeZIndex();
                                if (!isAlreadyVisible)
                                {
                                    CloseDiagram(graphicalCompositionDiagram, true);
                                }
                                return new KeyValuePair<IIdentifiable, Object>(namedEntity, spView);
                            }
                            else if (port != null)
                            {
                                DelegationPortPrototypeViewModel pView = compositionDiagramModel.AddPortPrototype(port, new System.Windows.Point(0, 0));
                                compositionDiagramModel.ReorganizeZIndex();
                                if (!isAlreadyVisible)
                                {
                                    CloseDiagram(graphicalCompositionDiagram, true);
                                }
                                return new KeyValuePair<IIdentifiable, Object>(namedEntity, pView);
                            }
                        }
                    }
                }
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }
    }
}
