/*
 * Backs a composition diagram by tying the GoXam Diagram control to the graphical composition
 * object that stores its settings and to the composition it shows. Grid, snap and background
 * setters write to the control inside model transactions and mirror the grid toggles onto toolbar
 * check items. When tracking changes, those grid setters also set Modified. The add methods create
 * ports, component prototypes, notes, texts, boundaries and free text notices, defaulting to the
 * last mouse point in the model, and CanPaste decides whether clipboard content fits. The
 * constructor registers events and builds property descriptors; Cleanup undoes this and, unless
 * only unregistering, drops the model's references.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    using torneTec.SystemDesk.Components.BarKeeper;
    using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
    using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
    using torneTec.SystemDesk.Components.DiagramManager.Properties;
    using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.Enumerations;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
    using torneTec.SystemDesk.DomainModel.Diagram;
    using torneTec.SystemDesk.DomainModel.Diagrams;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using torneTec.SystemDesk.DomainModel.Services;
    using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
    using Northwoods.GoXam;
    using Northwoods.GoXam.Model;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    internal partial class CompositionDiagramModel : AbstractDiagramModel, ISwComponentPrototypeAddable, ICleanup, IPortPrototypeAddable,
                                             IDiagramNoteAddable, IDiagramTextAddable, IHelpdeskEntryPoint, IPropertyDialogEntryPoint,
                                             torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors.IGraphicalPropertyEditable,
                                             IFreeTextNoticeAddable, IBoundaryAddable, IPastable
    {
        /// <summary>
        /// Returned by GetDiagram and used in transaction names; it is readonly, so Cleanup leaves
        /// it set.
        /// </summary>
        private readonly IDiagram compositionDiagram;
        private Diagram diagram;
        /// <summary>
        /// Stored last in the constructor, so it is still null while RegisterEvents and
        /// CreateGraphicalDescriptors run; Cleanup clears it.
        /// </summary>
        private Action forceUpdateFunction;
        private IGraphicalCompositionDiagram graphicalCompositionDiagram;
        private List<IGraphicalPropertyDescriptor> graphicalPropertyDescriptors;
        /// <summary>
        /// ShowGrid and SnapToGrid set this to true when a tracked value really changes; neither of
        /// them ever resets it.
        /// </summary>
        private bool modified;

        public CompositionDiagramModel(IGraphicalCompositionDiagram graphicalCompositionDiagram, Diagram diagram,
                                       IDiagram compositionDiagram, IBaseElement contextObject, Action forceUpdateFunction)
        {
            this.diagram = diagram;
            ContextObject = contextObject;
            this.compositionDiagram = compositionDiagram;
            this.graphicalCompositionDiagram = graphicalCompositionDiagram;
            // Starts as an empty observable collection; Cleanup later replaces it with an empty
            // sequence.
            LinksSource = new ObservableCollection<DiagramElementConnectorViewModel>();
            RegisterEvents();
            CreateGraphicalDescriptors();
            this.forceUpdateFunction = forceUpdateFunction;
        }

        public SolidColorBrush BackgroundColor
        {
            get
            {
                // A new brush is built from the stored hex string on every read, so the graphical
                // object, not the control's Background, is the source of the value.
                return new SolidColorBrush(graphicalCompositionDiagram.BackgroundColor.Value.FromHex());
            }
            set
            {
                // The grid is hidden during the change and restored afterwards. With TrackChanges
                // on and the grid visible, hiding it already sets Modified to true. A background
                // change therefore marks the diagram modified even though ShowGrid ends where it
                // started.
                var temp = ShowGrid;
                ShowGrid = false;
                StartTransaction(nameof(BackgroundColor));
                Diagram.Background = value;
                // Persists the colour as hex on the graphical object, which is what the getter
                // reads back.
                graphicalCompositionDiagram.BackgroundColor.Set(value.Color.ToHex());
                CommitTransaction(nameof(BackgroundColor));
                ShowGrid = temp;
            }
        }

        public Diagram Diagram => diagram;

        public override string DiagramName => GraphicalCompositionDiagram.Name.Value;

        public IGraphicalCompositionDiagram GraphicalCompositionDiagram => graphicalCompositionDiagram;

        public override double GridSize
        {
            // Only the width is read because the setter keeps cells square: a value of 10 gives a
            // 10 by 10 snap cell and grid cell.
            get => Diagram.GridSnapCellSize.Width;
            set
            {
                StartTransaction(nameof(GridSize));
                // Snap cell and visible grid pattern get the same size. Unlike ShowGrid and
                // SnapToGrid, this setter never touches Modified.
                Diagram.GridSnapCellSize = new Size(value, value);
                Diagram.GridPattern.CellSize = new Size(value, value);
                CommitTransaction(nameof(GridSize));
            }
        }

        public bool Modified
        {
            get => modified;
            set => modified = value;
        }

        public bool ShowGrid
        {
            get => Diagram.GridVisible;
            set
            {
                // Modified is set only when TrackChanges is on and the value differs from the
                // current one. Setting the same value again leaves Modified untouched, but the
                // transaction and toolbar update still run.
                if (TrackChanges)
                {
                    if (Diagram.GridVisible != value)
                    {
                        Modified = true;
                    }
                }

                // The toolbar check item is updated inside the same transaction, so the menu state
                // follows changes made in code as well as by the user.
                StartTransaction(nameof(ShowGrid));
                diagram.GridVisible = value;
                (BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramShowGridBarCheckItem) as DevExpress.Xpf.Bars.BarCheckItem).IsChecked = value;
                CommitTransaction(nameof(ShowGrid));
            }
        }

        public override bool SnapToGrid
        {
            get => Diagram.GridSnapEnabled;

            set
            {
                // Same rule as ShowGrid: only a tracked, real change of the snap state sets
                // Modified.
                if (TrackChanges)
                {
                    if (Diagram.GridSnapEnabled != value)
                    {
                        Modified = true;
                    }
                }

                StartTransaction(nameof(SnapToGrid));
                Diagram.GridSnapEnabled = value;
                (BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramSnapGridBarCheckItem) as DevExpress.Xpf.Bars.BarCheckItem).IsChecked = value;
                CommitTransaction(nameof(SnapToGrid));
            }
        }

        /// <summary>
        /// The parameterless add methods all place the new element at the diagram's last mouse
        /// point in model coordinates.
        /// </summary>
        public BoundaryViewModel AddBoundary()
        {
            return AddBoundary(Diagram.LastMousePointInModel);
        }

        public bool CanAddBoundary()
        {
            return true;
        }

        /// <summary>
        /// The flag is passed to every node and link that supports cleanup. With onlyUnregister the
        /// model only detaches its events; otherwise it is emptied and its references are dropped.
        /// After a full cleanup, members that reach Diagram or GraphicalCompositionDiagram fail.
        /// </summary>
        public void Cleanup(bool onlyUnregister = false)
        {
            // The ToList snapshots let a node's or link's own cleanup change NodesSource or
            // LinksSource without breaking these loops.
            foreach (var node in NodesSource.OfType<ICleanup>().ToList())
            {
                node.Cleanup(onlyUnregister);
            }

            foreach (var link in LinksSource.OfType<ICleanup>().ToList())
            {
                link.Cleanup(onlyUnregister);
            }

            // In unregister-only mode, nodes, links and references stay in place.
            if (onlyUnregister)
            {
                UnregisterEvents();
                return;
            }

            UnregisterEvents();
            RemoveAllDiagramElements(false);
            // The descriptor list is cleared before the field is nulled, so anyone still holding
            // the list from GraphicalPropertyDescriptors sees it empty.
            graphicalPropertyDescriptors.Clear();
            graphicalPropertyDescriptors = null;
            graphicalCompositionDiagram = null;
            ContextObject = null;
            diagram = null;
            forceUpdateFunction = null;
            // Empty sequences rather than null keep later enumerations of the sources from
            // throwing.
            LinksSource = Enumerable.Empty<DiagramElementConnectorViewModel>();
            NodesSource = Enumerable.Empty<DiagramBaseNodeViewModel>();
        }

        public DiagramNoteViewModel AddDiagramNote()
        {
            return AddDiagramNote(Diagram.LastMousePointInModel);
        }

        public bool CanAddDiagramNote()
        {
            // Allows at most one diagram note: adding is permitted only while no note node exists.
            return !NodesSource.OfType<DiagramNoteViewModel>().Any();
        }

        public DiagramTextViewModel AddDiagramText()
        {
            return AddDiagramText(Diagram.LastMousePointInModel);
        }

        public bool CanAddDiagramText()
        {
            return true;
        }

        public FreeTextNoticeViewModel AddFreeTextNotice()
        {
            return AddFreeTextNotice(Diagram.LastMousePointInModel);
        }

        public bool CanAddFreeTextNotice()
        {
            return true;
        }

        public List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors => graphicalPropertyDescriptors;

        public virtual void OpenAssociatedHelpDeskPage()
        {
            DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.CompositionDiagram);
        }

        /// <summary>
        /// Checks run cheapest first. Any content in the diagram's own clipboard store allows paste
        /// at once. Otherwise the system clipboard must carry the root id of the composition's root
        /// AUTOSAR element. The project clipboard must also hold at least one entry, and the model
        /// must support pasting domain entities.
        /// </summary>
        public bool CanPaste()
        {
            if (DiagramManagerClipboardStore.Store.Count != 0)
            {
                return true;
            }

            var id = ClipboardManager.GetDataFromDataObject("CF_AutosarRootId");
            // A missing or different id refuses paste; Guid.Equals(object) also returns false for
            // an id that is not a Guid.
            if (id == null || !GraphicalCompositionDiagram.Composition.RootAutosar.SdId.Equals(id))
            {
                return false;
            }

            var content = ServiceProvider.TryGetService<IProjectClipboardService>().GetData();
            if (content == null || content.Count < 1)
            {
                return false;
            }

            if (!SupportsPasteOfDomainModelEntities())
            {
                return false;
            }

            // The final type check runs inside an undoable user transaction named after CanPaste
            // and this diagram.
            using (UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName(nameof(CanPaste)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                                                                       Resource.CanPasteCheckTransaction,
                                                                       GetDiagram()), UserTransactionType.Undoable, true, false))
            {
                // True when at least one clipboard value is a component prototype or a port
                // prototype; content holding only other elements cannot be pasted here.
                return content.Where(item => item.Value is ISwComponentPrototype).Select(item => item.Value as ISwComponentPrototype)
                              .Any() ||
                       content.Where(item => item.Value is IPortPrototype).Select(item => item.Value as IPortPrototype).Any();
            }
        }

        /// <summary>
        /// Pastes at the last mouse point in model coordinates, like the parameterless add methods.
        /// </summary>
        public void Paste()
        {
            Paste(diagram.LastMousePointInModel);
        }

        public IGraphicalPortPrototypeViewModel AddPPortPrototype()
        {
            return AddPPortPrototype(Diagram.LastMousePointInModel);
        }

        /// <summary>
        /// The new P port is created in the composition and its view model placed at the given
        /// position within one non-undoable user transaction. The PR and R variants below follow
        /// the same steps.
        /// </summary>
        public IGraphicalPortPrototypeViewModel AddPPortPrototype(Point position)
        {
            using (UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName(nameof(AddPPortPrototype)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                                                                                Resource.AddPortPrototypeTransaction,
                                                                                GetDiagram()),
                       UserTransactionType.NotUndoable, false, false))
            {
                // Creates the domain port first; AddPortPrototype then builds the view model for
                // it at the given point.
                var portPrototype = graphicalCompositionDiagram.Composition.Ports.AddNewPPortPrototype(true);
                return AddPortPrototype(portPrototype, position);
            }
        }

        public IGraphicalPortPrototypeViewModel AddPrPortPrototype()
        {
            return AddPrPortPrototype(Diagram.LastMousePointInModel);
        }

        public IGraphicalPortPrototypeViewModel AddPrPortPrototype(Point position)
        {
            using (UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName(nameof(AddPrPortPrototype)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                                                                                 Resource.AddPortPrototypeTransaction,
                                                                                 GetDiagram()),
                       UserTransactionType.NotUndoable, false, false))
            {
                var portPrototype = graphicalCompositionDiagram.Composition.Ports.AddNewPRPortPrototype(true);
                return AddPortPrototype(portPrototype, position);
            }
        }

        public IGraphicalPortPrototypeViewModel AddRPortPrototype()
        {
            return AddRPortPrototype(Diagram.LastMousePointInModel);
        }

        public IGraphicalPortPrototypeViewModel AddRPortPrototype(Point position)
        {
            using (UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName(nameof(AddRPortPrototype)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                                                                                Resource.AddPortPrototypeTransaction,
                                                                                GetDiagram()),
                       UserTransactionType.NotUndoable, false, false))
            {
                var portPrototype = graphicalCompositionDiagram.Composition.Ports.AddNewRPortPrototype(true);
                return AddPortPrototype(portPrototype, position);
            }
        }

        /// <summary>
        /// Whether each add command is available is decided by the composition's own checks. These
        /// methods are virtual, so a derived model can override them.
        /// </summary>
        public virtual bool CanAddPPortPrototype()
        {
            return graphicalCompositionDiagram.Composition.CheckAddNewPPort();
        }

        public virtual bool CanAddPrPortPrototype()
        {
            return graphicalCompositionDiagram.Composition.CheckAddNewPRPort();
        }

        public virtual bool CanAddRPortPrototype()
        {
            return graphicalCompositionDiagram.Composition.CheckAddNewRPort();
        }

        /// <summary>
        /// Each parameterless overload places the new prototype at the last mouse point by
        /// delegating to its positional overload.
        /// </summary>
        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference()
        {
            return AddSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference(Diagram.LastMousePointInModel);
        }

        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithApplicationSwComponentTypeReference()
        {
            return AddSwComponentPrototypeWithApplicationSwComponentTypeReference(Diagram.LastMousePointInModel);
        }

        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithComplexDeviceDriverSwComponentTypeReference()
        {
            return AddSwComponentPrototypeWithComplexDeviceDriverSwComponentTypeReference(Diagram.LastMousePointInModel);
        }

        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithCompositionSwComponentTypeReference()
        {
            return AddSwComponentPrototypeWithCompositionSwComponentTypeReference(Diagram.LastMousePointInModel);
        }

        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithEcuAbstractionSwComponentTypeReference()
        {
            return AddSwComponentPrototypeWithEcuAbstractionSwComponentTypeReference(Diagram.LastMousePointInModel);
        }

        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithNvBlockSwComponentTypeReference()
        {
            return AddSwComponentPrototypeWithNvBlockSwComponentTypeReference(Diagram.LastMousePointInModel);
        }

        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithParameterSwComponentTypeReference()
        {
            return AddSwComponentPrototypeWithParameterSwComponentTypeReference(Diagram.LastMousePointInModel);
        }

        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithSensorActuatorSwComponentTypeReference()
        {
            return AddSwComponentPrototypeWithSensorActuatorSwComponentTypeReference(Diagram.LastMousePointInModel);
        }

        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithServiceProxySwComponentTypeReference()
        {
            return AddSwComponentPrototypeWithServiceProxySwComponentTypeReference(Diagram.LastMousePointInModel);
        }

        public SwComponentPrototypeViewModel AddSwComponentPrototypeWithServiceSwComponentTypeReference()
        {
            return AddSwComponentPrototypeWithServiceSwComponentTypeReference(Diagram.LastMousePointInModel);
        }

        /// <summary>
        /// As with the port checks, the composition decides whether a prototype of each component
        /// type can be added.
        /// </summary>
        public virtual bool CanAddSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference()
        {
            return graphicalCompositionDiagram.Composition.CheckAddNewAdaptiveApplicationSwComponentType();
        }

        public virtual bool CanAddSwComponentPrototypeWithApplicationSwComponentTypeReference()
        {
            return graphicalCompositionDiagram.Composition.CheckAddNewApplicationSwComponentType();
        }

        public virtual bool CanAddSwComponentPrototypeWithComplexDeviceDriverSwComponentTypeReference()
        {
            return graphicalCompositionDiagram.Composition.CheckAddNewComplexDeviceDriverSwComponentType();
        }

        public virtual bool CanAddSwComponentPrototypeWithCompositionSwComponentTypeReference()
        {
            return graphicalCompositionDiagram.Composition.CheckAddNewCompositionSwComponentType();
        }

        public virtual bool CanAddSwComponentPrototypeWithEcuAbstractionSwComponentTypeReference()
        {
            return graphicalCompositionDiagram.Composition.CheckAddNewEcuAbstractionSwComponentType();
        }

        public virtual bool CanAddSwComponentPrototypeWithNvBlockSwComponentTypeReference()
        {
            return graphicalCompositionDiagram.Composition.CheckAddNewNvBlockSwComponentType();
        }

        public virtual bool CanAddSwComponentPrototypeWithParameterSwComponentTypeReference()
        {
            return graphicalCompositionDiagram.Composition.CheckAddNewParameterSwComponentType();
        }

        public virtual bool CanAddSwComponentPrototypeWithSensorActuatorSwComponentTypeReference()
        {
            return graphicalCompositionDiagram.Composition.CheckAddNewSensorActuatorSwComponentType();
        }

        public virtual bool CanAddSwComponentPrototypeWithServiceProxySwComponentTypeReference()
        {
            return graphicalCompositionDiagram.Composition.CheckAddNewServiceProxySwComponentType();
        }

        public virtual bool CanAddSwComponentPrototypeWithServiceSwComponentTypeReference()
        {
            return graphicalCompositionDiagram.Composition.CheckAddNewServiceSwComponentType();
        }

        /// <summary>
        /// Shows the property dialog for the composition. After ShowDialog returns, connections,
        /// compatibility and port connection state are refreshed, since edits in the dialog can
        /// change them.
        /// </summary>
        public void OpenAssociatedPropertyDialog()
        {
            DialogManagerComponentAccess.DialogManager.ShowDialog(GraphicalCompositionDiagram.Composition, ContextObject, null);
            UpdateCompositionSwComponentConnections();
            UpdateCompatibilityInformation();
            UpdatePortPrototypeConnectedInformation();
        }

        public bool OpenPropertyDialogAsDefault()
        {
            return true;
        }

        /// <summary>
        /// Validation covers only the composition itself, so the list always holds exactly that one
        /// element.
        /// </summary>
        public override List<IBaseElement> GetBaseElementListForValidation()
        {
            var baseElementList = new List<IBaseElement>
            {
                graphicalCompositionDiagram.Composition
            };
            return baseElementList;
        }

        public override IDiagram GetDiagram()
        {
            return compositionDiagram;
        }

        /// <summary>
        /// The location is snapped before the node is added. Adding the node and raising the change
        /// happen between StartTransaction and CommitTransaction under the same name. The optional
        /// id is handed to the boundary view model.
        /// </summary>
        public BoundaryViewModel AddBoundary(Point position, string id = null)
        {
            var boundary = new BoundaryViewModel(this, id) { Location = AdjustToSnapGrid(position) };
            StartTransaction(nameof(AddBoundary));
            AddNode(boundary);
            // Raised with the same change code as the note, text and free text notice adds.
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = (ModelChange)26, Data = boundary });
            CommitTransaction(nameof(AddBoundary));
            return boundary;
        }

        /// <summary>
        /// Follows the same steps as AddBoundary. This method does not enforce the one-note limit;
        /// only CanAddDiagramNote checks it.
        /// </summary>
        public DiagramNoteViewModel AddDiagramNote(Point position)
        {
            var diagramNote = new DiagramNoteViewModel(this) { Location = AdjustToSnapGrid(position) };
            StartTransaction(nameof(AddDiagramNote));
            AddNode(diagramNote);
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = (ModelChange)26, Data = diagramNote });
            CommitTransaction(nameof(AddDiagramNote));
            return diagramNote;
        }

        public DiagramTextViewModel AddDiagramText(Point position)
        {
            var diagramText = new DiagramTextViewModel(this) { Location = AdjustToSnapGrid(position) };
            StartTransaction(nameof(AddDiagramText));
            AddNode(diagramText);
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = (ModelChange)26, Data = diagramText });
            CommitTransaction(nameof(AddDiagramText));
            return diagramText;
        }

        public FreeTextNoticeViewModel AddFreeTextNotice(Point position)
        {
            var freeTextNotice = new FreeTextNoticeViewModel(this) { Location = AdjustToSnapGrid(position) };
            StartTransaction(nameof(AddFreeTextNotice));
            AddNode(freeTextNotice);
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = (ModelChange)26, Data = freeTextNotice });
            CommitTransaction(nameof(AddFreeTextNotice));
            return freeTextNotice;
        }

        /// <summary>
        /// Uses the last mouse point as the position.
        /// </summary>
        public FreeTextNoticeViewModel AddFreeTextNotice(DiagramBaseNodeViewModel associatedDiagramElement)
        {
            return AddFreeTextNotice(Diagram.LastMousePointInModel, associatedDiagramElement);
        }

        /// <summary>
        /// Adds the notice and, in the same transaction, links it from a delegation port or a
        /// component prototype. Any other element, or null, leaves the notice unlinked.
        /// </summary>
        public FreeTextNoticeViewModel AddFreeTextNotice(Point position, DiagramBaseNodeViewModel associatedDiagramElement)
        {
            var freeTextNotice = new FreeTextNoticeViewModel(this) { Location = AdjustToSnapGrid(position) };
            var swComponentPrototype = associatedDiagramElement as SwComponentPrototypeViewModel;
            StartTransaction(nameof(AddFreeTextNotice));
            AddNode(freeTextNotice);
            // The link runs from the associated element to the notice, with each end identified by
            // its SdId.
            if (associatedDiagramElement is DelegationPortPrototypeViewModel delegationPortPrototype)
            {
                AddLink(delegationPortPrototype, delegationPortPrototype.SdId, freeTextNotice, freeTextNotice.SdId);
            }
            else if (swComponentPrototype != null)
            {
                AddLink(swComponentPrototype, swComponentPrototype.SdId, freeTextNotice, freeTextNotice.SdId);
            }

            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = (ModelChange)26, Data = freeTextNotice });
            // A second change with another code follows the node-added change, after any link has
            // been created.
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = (ModelChange)(-20), Data = freeTextNotice });
            CommitTransaction(nameof(AddFreeTextNotice));
            return freeTextNotice;
        }
    }
}
