/*
 * Answers read-only questions about what a composition or component diagram contains and how its
 * objects look. Diagram-level queries resolve the diagram to its concrete diagram object, through
 * FindGraphicalCompositionDiagram, FindGraphicalComponentDiagram or the BarKeeper window, and
 * filter its view models with predicates. The element-listing and emptiness queries fall back to
 * DirectAccess over the diagram XML when no open composition diagram window is found. Object-level
 * queries cast the passed diagram object to an interface or view-model type and read its id,
 * entity, font or color. Input of a kind a method does not handle ends in
 * RemoteOperationNotSupportedForTheSpecifiedElementException.
 */
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DirectAccessLayer;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.Diagrams;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Northwoods.GoXam;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    public partial class DiagramManagerPart : ComponentPartBase<DiagramManagerComponent>, IDiagramManager
    {
        #region IDiagramManager Members

        /// <summary>
        /// Returns entity and view-model pairs for the prototypes on a composition diagram whose
        /// component type is itself a composition type; any other diagram kind is rejected.
        /// </summary>
        public List<KeyValuePair<IIdentifiable, object>> GetCompositions(IGraphicalDiagram graphicalDiagram)
        {
            if (graphicalDiagram is IGraphicalCompositionDiagram)
            {
                var graphicalCompositionDiagram = FindGraphicalCompositionDiagram(graphicalDiagram as IGraphicalCompositionDiagram);

                // The null-conditional makes the predicate false for view models that are not
                // prototypes, because `null is ICompositionSwComponentType` evaluates to false.
                return graphicalCompositionDiagram.GetAllEntitiesAndViewModelsOfDiagram(x =>
                    (x as SwComponentPrototypeViewModel)?.GetSwComponentTypeFromPrototype() is ICompositionSwComponentType);
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Prefers the live diagram in an open window and otherwise reads the stored diagram XML,
        /// so results can come from either source depending on whether the diagram is open.
        /// </summary>
        public List<IBaseElement> GetDiagramElementsForValidation(IGraphicalCompositionDiagram graphicalCompositionDiagram, IBaseElement contextObject = null)
        {
            IWindow barKeeperWindow = FindBarKeeperWindow(graphicalCompositionDiagram);

            // The as-cast yields null both when no window is found and when the window shows other
            // content, and either case sends control to the XML lookups below.
            CompositionDiagram.CompositionDiagram compositionDiagram = barKeeperWindow?.Content as CompositionDiagram.CompositionDiagram;

            if (compositionDiagram != null)
            {
                // Prototypes are collected first, then delegation ports, then connectors; the
                // lists are concatenated without removing duplicates.
                List<IIdentifiable> allElements = compositionDiagram.GetAllEntitiesAndViewModelsOfDiagram(x => x is SwComponentPrototypeViewModel).Select(x => x.Key).ToList();
                allElements.AddRange(compositionDiagram.GetAllEntitiesAndViewModelsOfDiagram(x => x is DelegationPortPrototypeViewModel).Select(x => x.Key).ToList());
                // Connectors come from a separate lookup, and `x != null` keeps every connector
                // view model it returns.
                allElements.AddRange(compositionDiagram.GetAllSwConnectorEntitiesAndViewModelsOfDiagram(x => x != null).Select(x => x.Key).ToList());

                // Cast requires every key to be an IBaseElement; a key that is not raises
                // InvalidCastException when ToList runs.
                return allElements.Cast<IBaseElement>().ToList();
            }

            // A diagram that needs migration is read by short name straight away, skipping the
            // SdId lookup.
            if(DirectAccess.RequiresMigration(graphicalCompositionDiagram))
            {
                return DirectAccess.GetElementsFromDiagramXmlDocumentByShortName(graphicalCompositionDiagram);
            }

            List<IBaseElement> allDiagramElements = DirectAccess.GetElementsFromDiagramXmlDocumentBySdId(graphicalCompositionDiagram);

            // An empty SdId result is retried by short name, so a diagram whose stored elements
            // match no id still returns what the short names find.
            if (!allDiagramElements.Any())
            {
                return DirectAccess.GetElementsFromDiagramXmlDocumentByShortName(graphicalCompositionDiagram);
            }
            
            return allDiagramElements;
        }

        /// <summary>
        /// Same flow as GetDiagramElementsForValidation, except that the live path leaves out
        /// connectors; the XML paths are identical, so what they return does not change with the
        /// method.
        /// </summary>
        public List<IBaseElement> GetDiagramElements(IGraphicalCompositionDiagram graphicalCompositionDiagram, IBaseElement contextObject = null)
        {
            IWindow barKeeperWindow = FindBarKeeperWindow(graphicalCompositionDiagram);

            CompositionDiagram.CompositionDiagram compositionDiagram = barKeeperWindow?.Content as CompositionDiagram.CompositionDiagram;

            if (compositionDiagram != null)
            {
                List<IIdentifiable> allElements = compositionDiagram.GetAllEntitiesAndViewModelsOfDiagram(x => x is SwComponentPrototypeViewModel).Select(x => x.Key).ToList();
                allElements.AddRange(compositionDiagram.GetAllEntitiesAndViewModelsOfDiagram(x => x is DelegationPortPrototypeViewModel).Select(x => x.Key).ToList());
                return allElements.Cast<IBaseElement>().ToList();
            }

            if (DirectAccess.RequiresMigration(graphicalCompositionDiagram))
            {
                return DirectAccess.GetElementsFromDiagramXmlDocumentByShortName(graphicalCompositionDiagram);
            }

            List<IBaseElement> allDiagramElements = DirectAccess.GetElementsFromDiagramXmlDocumentBySdId(graphicalCompositionDiagram);

            if (!allDiagramElements.Any())
            {
                return DirectAccess.GetElementsFromDiagramXmlDocumentByShortName(graphicalCompositionDiagram);
            }

            return allDiagramElements;
        }

        /// <summary>
        /// True when the diagram holds no entities, checked on the open diagram if there is one and
        /// on the stored diagram otherwise.
        /// </summary>
        public bool IsDiagramEmpty(IGraphicalCompositionDiagram graphicalCompositionDiagram)
        {
            IWindow barKeeperWindow = FindBarKeeperWindow(graphicalCompositionDiagram);

            CompositionDiagram.CompositionDiagram compositionDiagram = barKeeperWindow?.Content as CompositionDiagram.CompositionDiagram;

            if (compositionDiagram != null)
            {
                // The always-true predicate counts everything the lookup returns, so any element
                // at all makes the diagram non-empty.
                return compositionDiagram.GetAllEntitiesAndViewModelsOfDiagram(x => true).Count == 0;
            }

            return DirectAccess.IsDiagramEmpty(graphicalCompositionDiagram);
        }

        /// <summary>
        /// Returns the view model of the diagram's note for either diagram kind.
        /// </summary>
        public object GetDiagramNotice(IGraphicalDiagram graphicalDiagram)
        {
            var graphicalCompositionDiagram = graphicalDiagram as IGraphicalCompositionDiagram;
            if (graphicalCompositionDiagram != null)
            {
                var graphicalCompositionDiagramConcrete = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                // FirstOrDefault on a sequence of KeyValuePair yields a default pair whose Value
                // is null, so a diagram without a note returns null instead of throwing.
                return graphicalCompositionDiagramConcrete.GetAllEntitiesAndViewModelsOfDiagram(x => x is DiagramNoteViewModel).FirstOrDefault().Value;
            }

            var graphicalComponentDiagram = graphicalDiagram as IGraphicalComponentDiagram;
            if (graphicalComponentDiagram != null)
            {
                var graphicalComponentDiagramConcrete = FindGraphicalComponentDiagram(graphicalComponentDiagram);
                return graphicalComponentDiagramConcrete.GetAllEntitiesAndViewModelsOfDiagram(x => x is DiagramNoteViewModel).FirstOrDefault().Value;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }
        /// <summary>
        /// Returns the view models of all text items on the diagram; a diagram without texts gives
        /// an empty list, not an exception.
        /// </summary>
        public List<object> GetDiagramTexts(IGraphicalDiagram graphicalDiagram)
        {
            var graphicalCompositionDiagram = graphicalDiagram as IGraphicalCompositionDiagram;
            if (graphicalCompositionDiagram != null)
            {
                var graphicalCompositionDiagramConcrete = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                return graphicalCompositionDiagramConcrete.GetAllEntitiesAndViewModelsOfDiagram(x => x is DiagramTextViewModel).Select(x => x.Value).ToList();
            }

            var graphicalComponentDiagram = graphicalDiagram as IGraphicalComponentDiagram;
            if (graphicalComponentDiagram != null)
            {
                var graphicalComponentDiagramConcrete = FindGraphicalComponentDiagram(graphicalComponentDiagram);
                return graphicalComponentDiagramConcrete.GetAllEntitiesAndViewModelsOfDiagram(x => x is DiagramTextViewModel).Select(x => x.Value).ToList();
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// The checks run in order and the first type that matches decides the result.
        /// </summary>
        public string GetEntityId(object goObject)
        {
            IDomainModelEntitySupportable domainModelEntitySupportable = goObject as IDomainModelEntitySupportable;
            if (domainModelEntitySupportable != null)
            {
                // Entity-backed objects take the id from their domain entity, turning SdId into a
                // string; the view-model types below carry SdId as a string themselves.
                return domainModelEntitySupportable.GetEntity().SdId.ToString();
            }

            BoundaryViewModel boundaryViewModel = goObject as BoundaryViewModel;
            if (boundaryViewModel != null)
            {
                return boundaryViewModel.SdId;
            }

            FreeTextNoticeViewModel freeTextNoticeViewModel = goObject as FreeTextNoticeViewModel;
            if (freeTextNoticeViewModel != null)
            {
                return freeTextNoticeViewModel.SdId;
            }

            DiagramTextViewModel diagramTextViewModel = goObject as DiagramTextViewModel;
            if (diagramTextViewModel != null)
            {
                return diagramTextViewModel.SdId;
            }
            DiagramNoteViewModel diagramNoteViewModel = goObject as DiagramNoteViewModel;
            if (diagramNoteViewModel != null)
            {
                return diagramNoteViewModel.SdId;
            }
            // Objects of none of the listed types, including null, end here.
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Only entity-backed objects are handled.
        /// </summary>
        public IIdentifiable GetEntityOfGrapficalElement(object goObject)
        {
            IDomainModelEntitySupportable domainModelEntitySupportable = goObject as IDomainModelEntitySupportable;
            if (domainModelEntitySupportable != null)
            {
                // If the entity is not IIdentifiable the as-cast returns null rather than
                // throwing.
                return domainModelEntitySupportable.GetEntity() as IIdentifiable;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Font family, size and foreground color each come through their own interface, so an
        /// object can support some of these reads and reject others.
        /// </summary>
        public string GetFontFamily(object goObject)
        {
            IRemoteFontFamilyConfiguratable remoteFontFamilyConfiguratable = goObject as IRemoteFontFamilyConfiguratable;

            if (remoteFontFamilyConfiguratable != null)
            {
                return remoteFontFamilyConfiguratable.RemoteFontFamilyAccessor;
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        public float GetFontSize(object goObject)
        {
            IRemoteFontSizeConfiguratable remoteFontSizeConfiguratable = goObject as IRemoteFontSizeConfiguratable;
            if (remoteFontSizeConfiguratable != null)
            {
                return remoteFontSizeConfiguratable.RemoteFontSizeAccessor;
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// The nullable Color is passed through unchanged, so null may mean the object reports no
        /// color rather than that it is unsupported.
        /// </summary>
        public Color? GetForegroundColor(object goObject)
        {
            IRemoteForegroundColorConfiguratable remoteForegroundColorConfiguratable = goObject as IRemoteForegroundColorConfiguratable;
            if (remoteForegroundColorConfiguratable != null)
            {
                return remoteForegroundColorConfiguratable.RemoteForegroundColorAccessor;
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// A non-null goObject takes precedence: its dependent notices are returned and the diagram
        /// argument is ignored.
        /// </summary>
        public List<object> GetFreeTextNotices(IGraphicalDiagram graphicalDiagram, object goObject)
        {
            if (goObject != null)
            {
                IDependingFreeTextNoticeElement dependingFreeTextNoticeElement = goObject as IDependingFreeTextNoticeElement;
                if (dependingFreeTextNoticeElement != null)
                {
                    // If goObject is non-null but not an IDependingFreeTextNoticeElement, control
                    // skips the diagram branch and reaches the exception.
                    return dependingFreeTextNoticeElement.GetReferencingFreeTextNoticeElements().Cast<object>().ToList();
                }
            }
            else if (graphicalDiagram != null)
            {
                var graphicalCompositionDiagram = graphicalDiagram as IGraphicalCompositionDiagram;
                if (graphicalCompositionDiagram != null)
                {
                    var graphicalCompositionDiagramConcrete = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                    // Notices are read straight from the model's NodesSource instead of through
                    // GetAllEntitiesAndViewModelsOfDiagram, and OfType drops every other node data
                    // type.
                    return graphicalCompositionDiagramConcrete.compositionDiagramView.Model.NodesSource.OfType<FreeTextNoticeViewModel>().Cast<object>().ToList();
                }

                var graphicalComponentDiagram = graphicalDiagram as IGraphicalComponentDiagram;
                if (graphicalComponentDiagram != null)
                {
                    var graphicalComponentDiagramConcrete = FindGraphicalComponentDiagram(graphicalComponentDiagram);
                    return graphicalComponentDiagramConcrete.componentDiagramView.Model.NodesSource.OfType<FreeTextNoticeViewModel>().Cast<object>().ToList();
                }
            }

            // Reached when both arguments are null, when goObject has no dependent notices, or
            // when the diagram is of neither supported kind.
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Finds the node whose entity has the same SdId as the given entity and returns that
        /// node's data object.
        /// </summary>
        public object GetGoObjectOfEntity(IGraphicalDiagram graphicalDiagram, IIdentifiable entity)
        {
            var graphicalCompositionDiagram = graphicalDiagram as IGraphicalCompositionDiagram;
            if (graphicalCompositionDiagram != null)
            {
                var graphicalCompositionDiagramConcrete = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                Part node = graphicalCompositionDiagramConcrete.compositionDiagramView.Nodes.FirstOrDefault(x =>
                {
                    IDomainModelEntitySupportable domainModelEntitySupportable = ((Part)x).Data as IDomainModelEntitySupportable;
                    // Nodes whose data is not entity-backed are skipped by the null check, so
                    // entity.SdId is only read once a node carries an entity.
                    return domainModelEntitySupportable != null && domainModelEntitySupportable.GetEntity().SdId == entity.SdId;
                });

                // No matching node gives null, which callers must handle.
                return node == null ? null : node.Data;
            }

            var graphicalComponentDiagram = graphicalDiagram as IGraphicalComponentDiagram;
            if (graphicalComponentDiagram != null)
            {
                var graphicalComponentDiagramConcrete = FindGraphicalComponentDiagram(graphicalComponentDiagram);
                // Same search over the component diagram view's nodes, matching on SdId only.
                Part node = graphicalComponentDiagramConcrete.componentDiagramView.Nodes.FirstOrDefault(x =>
                {
                    IDomainModelEntitySupportable domainModelEntitySupportable = ((Part)x).Data as IDomainModelEntitySupportable;
                    return domainModelEntitySupportable != null && domainModelEntitySupportable.GetEntity().SdId == entity.SdId;
                });

                return node == null ? null : node.Data;
            }

            // Diagrams of neither supported kind are rejected.
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        #endregion
    }
}
