/*
 * Adds view models for software component prototypes, delegation ports, free-text notices and
 * temporary port interface displays to a composition diagram, and answers whether layout,
 * paste-as-link and drag-and-drop actions are allowed. The add methods build a view model, set its
 * location, then between StartTransaction and CommitTransaction add the node, an optional link,
 * and raise change notifications so the diagram shows the new part. The
 * AddSwComponentPrototypeWith... methods first create a new component type and prototype in the
 * composition inside a Standard user transaction, then hand the prototype to
 * AddSwComponentPrototype. The check methods return false at the first failing condition, in the
 * order written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.Services;
using Northwoods.GoXam.Model;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal partial class CompositionDiagramModel : AbstractDiagramModel, ISwComponentPrototypeAddable, ICleanup, IPortPrototypeAddable,
        IDiagramNoteAddable, IDiagramTextAddable, IHelpdeskEntryPoint, IPropertyDialogEntryPoint,
        IGraphicalPropertyEditable, IFreeTextNoticeAddable, IBoundaryAddable, IPastable
    {
        /// <summary>
        /// Shows the interface of a port as a separate node at the given position, which is used as
        /// passed and is not snapped to the grid. Callers are expected to check
        /// CanAddTemporarilyPortInterface first, because the view model is built from
        /// GetInterface() without a null check.
        /// </summary>
        public TemporarilyPortInterfaceViewModel AddTemporarilyPortInterface(Point position,
            IGraphicalPortPrototypeViewModel associatedDiagramElement)
        {
            // A Computed user transaction wraps the whole operation, including the domain model
            // read of the port's interface.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddTemporarilyPortInterface"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetPortInterfaceInformationTransaction, GetDiagram()), UserTransactionType.Computed, false, false))
            {
                // Resolved before the node is added so that the else branch below can link
                // straight from the delegation port node.
                DelegationPortPrototypeViewModel delegationPortPrototypeViewModel = associatedDiagramElement as DelegationPortPrototypeViewModel;
                TemporarilyPortInterfaceViewModel viewModel = new TemporarilyPortInterfaceViewModel(associatedDiagramElement.PortPrototype.GetInterface(), associatedDiagramElement, Diagram.Model as CompositionDiagramModel)
                {
                    Location = position
                };
                // The GoXam model transaction groups the node insert, the link and both
                // notifications into one model change.
                StartTransaction("AddTemporarilyPortInterface");
                AddNode(viewModel);

                // An assembly port is drawn on its owning component node, so the link starts at
                // that component and uses the port's SdId as the from-port id. A delegation port
                // is its own node, so the link starts there. Any other port type gets the node
                // without a link.
                AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel = associatedDiagramElement as AssemblyPortPrototypeViewModel;
                if (assemblyPortPrototypeViewModel != null)
                {
                    AddLink(assemblyPortPrototypeViewModel.SwComponentPrototypeViewModel, associatedDiagramElement.SdId,
                        viewModel, viewModel.SdId);
                }
                else if (delegationPortPrototypeViewModel != null)
                {
                    AddLink(delegationPortPrototypeViewModel, delegationPortPrototypeViewModel.SdId, viewModel,
                        viewModel.SdId);
                }

                // Two notifications are raised for the same view model, one as an inserted part
                // and one as an inserted link label.
                RaiseChanged(new ModelChangedEventArgs
                {
                    Model = this,
                    Change = ModelChange.PartInserted,
                    Data = viewModel
                });
                RaiseChanged(new ModelChangedEventArgs
                {
                    Model = this,
                    Change = ModelChange.LinkLabelInserted,
                    Data = viewModel
                });
                CommitTransaction("AddTemporarilyPortInterface");
                return viewModel;
            }
        }

        /// <summary>
        /// True only if the port has an interface, that interface returns a non-null element
        /// collection, and the collection has at least one element. The &amp;&amp; chain stops at
        /// the first false test, so GetInterface() is called up to three times.
        /// </summary>
        public bool CanAddTemporarilyPortInterface(IGraphicalPortPrototypeViewModel associatedDiagramElement)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("CanAddTemporarilyPortInterface"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetPortInterfaceInformationTransaction, GetDiagram()), UserTransactionType.Computed, false, false))
            {
                return associatedDiagramElement.PortPrototype.GetInterface() != null &&
                       associatedDiagramElement.PortPrototype.GetInterface().GetInterfaceElements() != null &&
                       associatedDiagramElement.PortPrototype.GetInterface().GetInterfaceElements().Any();
            }
        }

        /// <summary>
        /// Places the notice at the last mouse position recorded by the diagram, in model
        /// coordinates.
        /// </summary>
        public FreeTextNoticeViewModel AddFreeTextNotice(SwComponentPrototypeViewModel associatedDiagramElement,
            string portId)
        {
            return AddFreeTextNotice(Diagram.LastMousePointInModel, associatedDiagramElement, portId);
        }

        /// <summary>
        /// A null associatedDiagramElement gives an unlinked notice. Otherwise portId is used as
        /// the from-port of the link, so it must identify a port on that component, or the SdId of
        /// the component to attach to the node itself.
        /// </summary>
        public FreeTextNoticeViewModel AddFreeTextNotice(Point position,
            SwComponentPrototypeViewModel associatedDiagramElement, string portId)
        {
            // Unlike the temporary interface node, the notice position goes through
            // AdjustToSnapGrid.
            FreeTextNoticeViewModel viewModel = new FreeTextNoticeViewModel(this)
            {
                Location = AdjustToSnapGrid(position)
            };

            StartTransaction("AddFreeTextNotice");
            AddNode(viewModel);
            if (associatedDiagramElement != null)
            {
                AddLink(associatedDiagramElement, portId, viewModel, viewModel.SdId);
            }
            RaiseChanged(new ModelChangedEventArgs
            {
                Model = this,
                Change = ModelChange.PartInserted,
                Data = viewModel
            });
            RaiseChanged(new ModelChangedEventArgs
            {
                Model = this,
                Change = ModelChange.LinkLabelInserted,
                Data = viewModel
            });
            CommitTransaction("AddFreeTextNotice");
            return viewModel;
        }

        /// <summary>
        /// Adds a delegation port node for an existing port prototype. The position is snapped, and
        /// the node is inserted and announced in one model transaction.
        /// </summary>
        public DelegationPortPrototypeViewModel AddPortPrototype(IPortPrototype portPrototype, Point position)
        {
            DelegationPortPrototypeViewModel viewModel = new DelegationPortPrototypeViewModel(this, portPrototype)
            {
                Location = AdjustToSnapGrid(position)
            };

            StartTransaction("AddPortPrototype");
            AddNode(viewModel);
            RaiseChanged(new ModelChangedEventArgs
            {
                Model = this,
                Change = ModelChange.PartInserted,
                Data = viewModel
            });
            CommitTransaction("AddPortPrototype");
            // Called after the commit, outside the GoXam model transaction, so the connection
            // update runs on a model that already contains the new port node.
            UpdateCompositionSwComponentConnections();
            return viewModel;
        }



        /// <summary>
        /// Adds a node for a prototype that already exists in the domain model. It is also the
        /// common end point of the AddSwComponentPrototypeWith... factories below.
        /// </summary>
        public SwComponentPrototypeViewModel AddSwComponentPrototype(ISwComponentPrototype swComponentPrototype, Point position)
        {
            SwComponentPrototypeViewModel viewModel = new SwComponentPrototypeViewModel(swComponentPrototype, this)
            {
                Location = AdjustToSnapGrid(position)
            };
            // The initial port layout is computed before the node joins the model, so the node is
            // inserted with its ports already placed.
            viewModel.DoInitialPortLayout();
            StartTransaction("AddSwComponentPrototype");
            AddNode(viewModel);
            RaiseChanged(new ModelChangedEventArgs
            {
                Model = this,
                Change = ModelChange.PartInserted,
                Data = viewModel
            });
            CommitTransaction("AddSwComponentPrototype");
            // As with ports, the connection update follows the commit, so the new component node
            // is already in the model.
            UpdateCompositionSwComponentConnections();
            viewModel.UpdateCompatibilityInformation(); //set Diagram Elements Error Marker, if nesecary
            return viewModel;
        }

        /// <summary>
        /// Creates a new application component type and a prototype of it in the composition, then
        /// draws it. Both steps run inside one Standard user transaction, so the domain change and
        /// the diagram change are grouped together.
        /// </summary>
        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithApplicationSwComponentTypeReference(Point position)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddSwComponentPrototypeWithApplicationSwComponentTypeReference"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, GetDiagram()), UserTransactionType.Standard, false, false))
            {
                // The composition passed is the one held by graphicalCompositionDiagram, so the
                // new type and prototype belong to this diagram's composition.
                ISwComponentPrototype swComponentPrototype =
                    CompositionSwComponentTypeExtension.AddNewApplicationSwComponentType(
                        graphicalCompositionDiagram.Composition);
                return AddSwComponentPrototype(swComponentPrototype, position);
            }
        }

        /// <summary>
        /// Same sequence as the application variant, but for a complex device driver component
        /// type.
        /// </summary>
        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithComplexDeviceDriverSwComponentTypeReference(Point position)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddSwComponentPrototypeWithComplexDeviceDriverSwComponentTypeReference"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, GetDiagram()), UserTransactionType.Standard, false, false))
            {
                ISwComponentPrototype swComponentPrototype =
                    CompositionSwComponentTypeExtension.AddNewComplexDeviceDriverSwComponentType(
                        graphicalCompositionDiagram.Composition);
                return AddSwComponentPrototype(swComponentPrototype, position);
            }
        }

        /// <summary>
        /// Creates a composition component type, which is nested as a prototype inside this
        /// diagram's composition.
        /// </summary>
        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithCompositionSwComponentTypeReference(Point position)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddSwComponentPrototypeWithCompositionSwComponentTypeReference"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, GetDiagram()), UserTransactionType.Standard, false, false))
            {
                ISwComponentPrototype swComponentPrototype =
                    CompositionSwComponentTypeExtension.AddNewCompositionSwComponentType(
                        graphicalCompositionDiagram.Composition);
                return AddSwComponentPrototype(swComponentPrototype, position);
            }
        }

        /// <summary>
        /// Same sequence for an ECU abstraction component type.
        /// </summary>
        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithEcuAbstractionSwComponentTypeReference(Point position)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddSwComponentPrototypeWithEcuAbstractionSwComponentTypeReference"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, GetDiagram()), UserTransactionType.Standard, false, false))
            {
                ISwComponentPrototype swComponentPrototype =
                    CompositionSwComponentTypeExtension.AddNewEcuAbstractionSwComponentType(
                        graphicalCompositionDiagram.Composition);
                return AddSwComponentPrototype(swComponentPrototype, position);
            }
        }

        /// <summary>
        /// Same sequence for an NV block component type.
        /// </summary>
        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithNvBlockSwComponentTypeReference(Point position)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddSwComponentPrototypeWithNvBlockSwComponentTypeReference"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, GetDiagram()), UserTransactionType.Standard, false, false))
            {
                ISwComponentPrototype swComponentPrototype =
                    CompositionSwComponentTypeExtension.AddNewNvBlockSwComponentType(
                        graphicalCompositionDiagram.Composition);
                return AddSwComponentPrototype(swComponentPrototype, position);
            }
        }

        /// <summary>
        /// Same sequence for a parameter component type.
        /// </summary>
        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithParameterSwComponentTypeReference(Point position)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddSwComponentPrototypeWithParameterSwComponentTypeReference"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, GetDiagram()), UserTransactionType.Standard, false, false))
            {
                ISwComponentPrototype swComponentPrototype =
                    CompositionSwComponentTypeExtension.AddNewParameterSwComponentType(
                        graphicalCompositionDiagram.Composition);
                return AddSwComponentPrototype(swComponentPrototype, position);
            }
        }

        /// <summary>
        /// Same sequence for a sensor/actuator component type.
        /// </summary>
        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithSensorActuatorSwComponentTypeReference(Point position)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddSwComponentPrototypeWithSensorActuatorSwComponentTypeReference"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, GetDiagram()), UserTransactionType.Standard, false, false))
            {
                ISwComponentPrototype swComponentPrototype =
                    CompositionSwComponentTypeExtension.AddNewSensorActuatorSwComponentType(
                        graphicalCompositionDiagram.Composition);
                return AddSwComponentPrototype(swComponentPrototype, position);
            }
        }

        /// <summary>
        /// Same sequence for a service proxy component type.
        /// </summary>
        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithServiceProxySwComponentTypeReference(Point position)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddSwComponentPrototypeWithServiceProxySwComponentTypeReference"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, GetDiagram()), UserTransactionType.Standard, false, false))
            {
                ISwComponentPrototype swComponentPrototype =
                    CompositionSwComponentTypeExtension.AddNewServiceProxySwComponentType(
                        graphicalCompositionDiagram.Composition);
                return AddSwComponentPrototype(swComponentPrototype, position);
            }
        }

        /// <summary>
        /// Same sequence for a service component type.
        /// </summary>
        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithServiceSwComponentTypeReference(Point position)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddSwComponentPrototypeWithServiceSwComponentTypeReference"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, GetDiagram()), UserTransactionType.Standard, false, false))
            {
                ISwComponentPrototype swComponentPrototype =
                    CompositionSwComponentTypeExtension.AddNewServiceSwComponentType(
                        graphicalCompositionDiagram.Composition);
                return AddSwComponentPrototype(swComponentPrototype, position);
            }
        }

        /// <summary>
        /// Same sequence for an adaptive application component type.
        /// </summary>
        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference(Point position)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction, GetDiagram()), UserTransactionType.Standard, false, false))
            {
                ISwComponentPrototype swComponentPrototype =
                    CompositionSwComponentTypeExtension.AddNewAdaptiveApplicationSwComponentType(
                        graphicalCompositionDiagram.Composition);
                return AddSwComponentPrototype(swComponentPrototype, position);
            }
        }

        /// <summary>
        /// Wraps an existing component type in a new prototype inside this composition and adds its
        /// node. The graphical undo/redo transaction on compositionDiagram groups the domain change
        /// and the diagram change.
        /// </summary>
        public SwComponentPrototypeViewModel AddSwComponentType(ISwComponentType swComponentType, Point position)
        {
            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, "AddSwComponentType"))
            {
                ISwComponentPrototype swComponentPrototype = CompositionSwComponentTypeExtension.AddSwComponentType(
                    graphicalCompositionDiagram.Composition, swComponentType);
                SwComponentPrototypeViewModel viewModel = new SwComponentPrototypeViewModel(swComponentPrototype, this)
                {
                    Location = AdjustToSnapGrid(position)
                };
                // As in AddSwComponentPrototype, ports are laid out before the node is inserted.
                viewModel.DoInitialPortLayout();
                StartTransaction("AddSwComponentType");
                AddNode(viewModel);
                RaiseChanged(new ModelChangedEventArgs
                {
                    Model = this,
                    Change = ModelChange.PartInserted,
                    Data = viewModel
                });
                CommitTransaction("AddSwComponentType");
                return viewModel;
            }
        }

        /// <summary>
        /// Returns a new Point in every case. The coordinates change only when both
        /// ActivateSnapToGrid and SnapToGrid are true. In every other combination the result is an
        /// unchanged copy of the input.
        /// </summary>
        public Point AdjustToSnapGrid(Point point)
        {
            if (ActivateSnapToGrid)
            {
                if (!SnapToGrid)
                {
                    Point point2 = new Point();

                    point2.X = point.X;
                    point2.Y = point.Y;
                    return point2;
                }

                Point snappedPoint = new Point();

                // The remainder is subtracted from each coordinate. With GridSize 10, (23, 47)
                // becomes (20, 40). C# % keeps the sign of the dividend, so -23 becomes -20, which
                // is a move toward zero rather than down. A GridSize of zero makes the remainder
                // NaN, and so both coordinates become NaN.
                snappedPoint.X = point.X - (point.X % GridSize);
                snappedPoint.Y = point.Y - (point.Y % GridSize);
                return snappedPoint;
            }
            Point point3 = new Point();

            point3.X = point.X;
            point3.Y = point.Y;

            return point3;
        }

        /// <summary>
        /// Virtual hook that returns true here, so derived models can turn off delegation connector
        /// creation by overriding it.
        /// </summary>
        public virtual bool CanAddDelegationSwConnetors()
        {
            return true;
        }

        /// <summary>
        /// Virtual hook that returns true here, so derived models can turn off pass-through
        /// connector creation by overriding it.
        /// </summary>
        public virtual bool CanAddPassThroughtSwConnetors()
        {
            return true;
        }

        /// <summary>
        /// The first selected element is the reference that the others are aligned to. The result
        /// of AlignmentLayouter.CanLayout decides the answer. An empty selection returns false
        /// before any layouter is built.
        /// </summary>
        public bool CanMakeAlignmentLayout(AlignmentLayoutMode layoutMode,
            List<DiagramBaseNodeViewModel> selectedViewModels)
        {
            // no elements selected	
            if (selectedViewModels.Count == 0)
                return false;

            AbstractLayouter layout = new AlignmentLayouter(selectedViewModels,
                selectedViewModels.First(), layoutMode);
            return layout.CanLayout();
        }

        /// <summary>
        /// Unlike the alignment and dimension checks, the autosize layouter takes no reference
        /// element, only the selection and the mode.
        /// </summary>
        public bool CanMakeAutosizeLayout(List<DiagramBaseNodeViewModel> selectedViewModels,
            AutosizeLayoutMode autosizeLayoutMode)
        {
            // no elements selected	
            if (selectedViewModels.Count == 0)
                return false;

            AbstractLayouter layout = new SwComponentAutosizeLayouter(selectedViewModels,
                autosizeLayoutMode);
            return layout.CanLayout();
        }

        /// <summary>
        /// The first selected element is the reference whose dimension the others would take on.
        /// </summary>
        public bool CanMakeSameLayout(DimensionLayoutMode layoutMode, List<DiagramBaseNodeViewModel> selectedViewModels)
        {
            // no elements selected	
            if (selectedViewModels.Count == 0)
                return false;

            AbstractLayouter layout = new DimensionLayouter(selectedViewModels,
                selectedViewModels.First(), layoutMode);
            return layout.CanLayout();
        }

        /// <summary>
        /// Spacing uses the whole selection without a reference element.
        /// </summary>
        public bool CanMakeSpaceLayout(SpaceLayoutMode layoutMode,
            List<DiagramBaseNodeViewModel> selectedViewModels)
        {
            // no elements selected	
            if (selectedViewModels.Count == 0)
                return false;

            AbstractLayouter layout = new SpaceLayouter(selectedViewModels, layoutMode);
            return layout.CanLayout();
        }

        /// <summary>
        /// The checks run in a fixed order. Obsolete styled items in the internal clipboard store
        /// block the paste. Any other content in that store allows it at once. Only an empty store
        /// falls through to the project clipboard data and the system clipboard checks.
        /// </summary>
        public bool CanPasteAsLink()
        {
            if (DiagramManagerClipboardStore.Store.OfType<IStyleApplieable>().Any(x => x.IsObsolete))
            {
                return false;
            }

            if (DiagramManagerClipboardStore.Store.Count != 0)
            {
                return true;
            }

            //get data from clipboard
            IDictionary<Guid, IBaseElement> data = ServiceProvider.TryGetService<IProjectClipboardService>().GetData();

            // A null or empty project clipboard returns false before any user transaction is
            // opened.
            if (data == null || data.Count < 1)
            {
                return false;
            }

            // The remaining checks read the domain model, so they run inside a Computed user
            // transaction.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("CanPasteAsLink"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.CanPasteAsLinkCheckTransaction, GetDiagram()), UserTransactionType.Computed, true, false))
            {
                // Only component prototypes and port prototypes can be pasted as links. One value
                // of any other kind rejects the whole clipboard.
                if (data.Values.All(x => (x is ISwComponentPrototype || x is IPortPrototype)) == false)
                {
                    return false;
                }

                //use helper functions to check cut paste
                if (!ClipboardManager.CheckGetDataObject() ||
                    !ClipboardManager.GetDataPresentFromDataObject("CF_OriginalEntityIds"))
                {
                    // Returned when the system clipboard has no readable data object or lacks the
                    // original-entity-id format.
                    return false;
                }

                //check the root
                if (!((IEntityInRootAutosar)this.GraphicalCompositionDiagram.Composition).RootAutosar.SdId.Equals(
                    ClipboardManager.GetDataFromDataObject("CF_AutosarRootId")))
                {
                    // Returned when the clipboard data came from a different AUTOSAR root than the
                    // one that owns this diagram's composition. Links cannot point across roots.
                    return false;
                }

                // A missing id list is accepted, and the method then returns true without checking
                // individual entities.
                Guid[] originalIds = (Guid[])ClipboardManager.GetDataFromDataObject("CF_OriginalEntityIds");
                //check the original ids
                if (originalIds != null)
                {
                    // Each original id must resolve, inside this composition, to a component
                    // prototype or a delegation port prototype, and that element must not already
                    // be drawn in this diagram. For example, ids [A, B] where B is already a node
                    // return false on B.
                    foreach (Guid originalId in originalIds)
                    {
                        ISwComponentPrototype swComponentPrototype =
                            DomainModelSearch.SearchSwComponentPrototypeBySdId(GraphicalCompositionDiagram.Composition, originalId.ToString());
                        IPortPrototype portPrototype =
                            DomainModelSearch.SearchDelegationPortPrototypeBySdId(this.GraphicalCompositionDiagram.Composition, originalId.ToString());

                        if (swComponentPrototype == null && portPrototype == null)
                            return false;

                        //check for SwComponent
                        if (swComponentPrototype != null && SwComponentPrototypeIsNotAlreadyAddedWithinDiagram(swComponentPrototype) == false)
                            return false;

                        if (portPrototype != null && PortPrototypeIsNotAlreadyAddedWithinDiagram(portPrototype) == false)
                            return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Validates elements dragged in from the project manager. Prototypes and ports must be new
        /// to this diagram and owned by its composition. Types must be accepted by the composition
        /// and must not be the composition itself. Any other element kind rejects the whole drop.
        /// </summary>
        public virtual bool CheckArElementsDragFromProjectManager(IList<IBaseElement> elementsToCheck)
        {
            foreach (var swConnector in elementsToCheck.OfType<ISwComponentPrototype>())
            {
                Guid sdId = swConnector.SdId;

                // Nodes are keyed by the string form of the element's SdId, so a hit here means
                // the element is already shown.
                if (FindNodeByKey(sdId.ToString()) != null)
                    return false;

                if (swConnector.Owner != graphicalCompositionDiagram.Composition)
                    return false;
            }

            foreach (var swComponentType in elementsToCheck.OfType<ISwComponentType>())
            {
                // The composition decides whether a prototype of this type may be added. This
                // check runs for all types before the self-reference loop below.
                if (!graphicalCompositionDiagram.Composition.CheckAddNewComponentPrototype(swComponentType))
                    return false;
            }

            foreach (var swComponentType in elementsToCheck.OfType<ISwComponentType>())
            {
                // Dropping the diagram's own composition type would place the composition inside
                // itself, so it is rejected.
                if (swComponentType == graphicalCompositionDiagram.Composition)
                    return false;
            }

            foreach (var portPrototype in elementsToCheck.OfType<IPortPrototype>())
            {
                Guid sdId = portPrototype.SdId;

                // Same key lookup as for prototypes. A port already shown as a node cannot be
                // dropped a second time.
                if (FindNodeByKey(sdId.ToString()) != null)
                    return false;

                if (portPrototype.Owner != graphicalCompositionDiagram.Composition)
                    return false;
            }

            // Final type filter. Enumerable.All returns true for an empty list, so an empty drag
            // passes every check.
            return elementsToCheck.All(delegate(IBaseElement x)
            {
                bool access1 = (x is ISwComponentPrototype);
                bool access2 = (x is ISwComponentType);
                bool access3 = (x is IPortPrototype);

                return (access1 || access2 || access3);
            });
        }
    }
}
