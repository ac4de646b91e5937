/*
 * Opens diagram windows and runs layout commands on open diagrams, and returns
 * ManualResetEventSlim handles that callers can wait on until the layout work is signalled as
 * finished. The open methods look for an existing window first and bring it to front. Otherwise
 * they create an MDI window, hook focus and closing handlers, build the diagram control, load it,
 * set it as the window content and call the got-focus handler directly. The layout methods find
 * the open diagram control and nest a user transaction, a graphical undo/redo transaction and a
 * view or model transaction around a layouter, then call LayoutDiagram. Most early exits return an
 * already-set handle, so a caller waiting on it does not block.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Layout;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.Diagrams;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	public partial class DiagramManagerPart : ComponentPartBase<DiagramManagerComponent>, IDiagramManager
	{
		/// <summary>
		/// Opens the component type's graphical component diagram and creates that diagram first if
		/// it has none. All of this runs inside one synchronous user transaction. The returned
		/// handle is set only by the diagram's initial-layout-completed callback when a new window
		/// is built. It is already set when an existing window is reused or window creation fails.
		/// </summary>
		public ManualResetEventSlim OpenGraphicalComponentDiagram(ISwComponentType swComponentType, IBaseElement contextObject = null)
		{
			using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("OpenGraphicalComponentDiagram"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(torneTec.SystemDesk.Components.DiagramManager.Properties.Resource.CreatingOrUpdatingDiagramTransaction), asynchronousTransaction: false))
			{
				// With no diagram attached, SetNew(true) creates one, so the window lookup and the
				// SdId-based window name below always have a value. Because this happens inside
				// the using block, the creation belongs to the surrounding transaction.
				if (swComponentType.ComponentDiagram.Value == null)
				{
					swComponentType.ComponentDiagram.SetNew(true);
				}
				// Windows are looked up by diagram element, so opening the same diagram twice
				// reuses its window instead of creating a second one.
				IWindow window = FindBarKeeperWindow(swComponentType.ComponentDiagram.Value);
				if (window == null)
				{
					IGraphicalComponentDiagram graphicalComponentDiagram = swComponentType.ComponentDiagram.Value;
					// The window name comes from the diagram's SdId passed through
					// PrepairWindowName, and the title comes from the component type's short name.
					// If the bar keeper returns anything that is not an IMdiWindow, a set handle
					// is returned and nothing else is built.
					if (!(BarKeeperComponentAccess.BarKeeper.CreateMdiWindow(PrepairWindowName(graphicalComponentDiagram.SdId.ToString()), swComponentType.ShortName.Value, RibbonCategoryContext.Diagram) is IMdiWindow mdiWindow))
					{
						return new ManualResetEventSlim(initialState: true);
					}
					mdiWindow.WindowIcon = DiagramManagerImages.ComponentDiagram.Source;
					// The focus and closing handlers are attached before the diagram control is
					// created and before the content is assigned.
					mdiWindow.GotFocus += ComponentDiagramWindowGotFocus;
					mdiWindow.LostFocus += ComponentDiagramWindowLostFocus;
					mdiWindow.MdiWindowClosing += ComponentDiagramWindowClosing;
					ComponentDiagram.ComponentDiagram componentDiagram = new ComponentDiagram.ComponentDiagram(graphicalComponentDiagram, swComponentType, contextObject, mdiWindow);
					// The wait handle is taken from the diagram before InitializeDiagram and
					// LoadDiagram run. The callback registered below is the only code here that
					// sets it.
					ManualResetEventSlim manualResetEventSlimOnInitialLayoutCompleted = componentDiagram.CreateNewManualResetEventSlimInstance();
					componentDiagram.InitializeDiagram();
					componentDiagram.LoadDiagram(true);
					mdiWindow.Content = componentDiagram;
					// The completion callback is registered after the content is assigned. Its one
					// job is to set the handle that was returned to the caller.
					componentDiagram.RegisterNewInitialLayoutCompletedEvent(delegate
					{
						manualResetEventSlimOnInitialLayoutCompleted.Set();
					});
					// Calls the focus handler directly with null event args, so the same code as
					// for a real focus event runs for the new window straight away.
					ComponentDiagramWindowGotFocus(mdiWindow, null);
					return manualResetEventSlimOnInitialLayoutCompleted;
				}
				// An already-open window only comes to the front. No load or layout runs, so the
				// returned handle is created already set.
				window.BringToFront();
				return new ManualResetEventSlim(initialState: true);
			}
		}
		/// <summary>
		/// Opens a composition diagram that already exists, with no user transaction around it.
		/// When isVisible is false, the window is created hidden but the diagram is still fully
		/// loaded. The returned handle comes from the composition diagram and covers its initial
		/// layout.
		/// </summary>
		public ManualResetEventSlim OpenGraphicalCompositionDiagram(IGraphicalCompositionDiagram graphicalCompositionDiagram, IBaseElement contextObject = null, bool isVisible = true)
		{
			IWindow window = FindBarKeeperWindow(graphicalCompositionDiagram);
			if (window != null)
			{
				window.BringToFront();
				return new ManualResetEventSlim(initialState: true);
			}
			if (!(BarKeeperComponentAccess.BarKeeper.CreateMdiWindow(PrepairWindowName(graphicalCompositionDiagram.SdId.ToString()), graphicalCompositionDiagram.Name.Value, RibbonCategoryContext.Diagram) is IMdiWindow mdiWindow))
			{
				return new ManualResetEventSlim(initialState: true);
			}
			mdiWindow.Visible = isVisible;
			// The window icon comes from the diagram element's own WPF image, not from a fixed
			// image as for component diagrams.
			mdiWindow.WindowIcon = graphicalCompositionDiagram.ActualWpfImage.Source;
			mdiWindow.GotFocus += CompositionDiagramWindowGotFocus;
			mdiWindow.LostFocus += CompositionDiagramWindowLostFocus;
			mdiWindow.MdiWindowClosing += CompositionDiagramWindowClosing;
			CompositionDiagram.CompositionDiagram compositionDiagram = new CompositionDiagram.CompositionDiagram(graphicalCompositionDiagram, contextObject, mdiWindow);
			// The initial-layout wait handle is registered before LoadDiagram, so it exists before
			// any loading work starts.
			ManualResetEventSlim manualResetEventSlimOnInitialLayoutCompleted = compositionDiagram.RegisterNewInitialLayoutWaitHandler();
			compositionDiagram.LoadDiagram(true);
			mdiWindow.Content = compositionDiagram;
			CompositionDiagramWindowGotFocus(mdiWindow, null);
			return manualResetEventSlimOnInitialLayoutCompleted;
		}
		/// <summary>
		/// Dispatches on the runtime diagram kind. Null or any kind other than composition or
		/// component diagram throws RemoteOperationNotSupportedForTheSpecifiedElementException,
		/// because both type tests fail for null.
		/// </summary>
		public ManualResetEventSlim AutoLayoutGraphicalDiagram(IGraphicalDiagram graphicalDiagram)
		{
			if (graphicalDiagram is IGraphicalCompositionDiagram graphicalCompositionDiagram)
			{
				CompositionDiagram.CompositionDiagram diagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
				// For composition diagrams, the wait handle is supplied by the diagram control and
				// is registered before the transactions open.
				ManualResetEventSlim manualResetWaitHandle = diagram.RegisterNewLayoutWaitHandler();
				// The outer user transaction is asynchronous and of DomainModel type. The inner
				// graphical undo/redo transaction is scoped to this diagram. Both are disposed in
				// reverse order when the blocks end.
				using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AutoLayoutGraphicalDiagram"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(torneTec.SystemDesk.Components.DiagramManager.Properties.Resource.AutoLayoutTransaction, diagram), UserTransactionType.DomainModel, asynchronousTransaction: true))
				{
					using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(diagram, "AutoLayoutGraphicalDiagram"))
					{
						// The layered digraph layout runs only when the view's model is a
						// CompositionDiagramModel.
						if (diagram.compositionDiagramView.Model is CompositionDiagram.CompositionDiagramModel)
						{
							diagram.ExecuteLayeredDigraphLayout();
						}
					}
				}
				return manualResetWaitHandle;
			}
			if (graphicalDiagram is IGraphicalComponentDiagram graphicalComponentDiagram)
			{
				// For component diagrams, a fresh unset handle is used. It is set only through the
				// layout-completed callback registered below.
				ManualResetEventSlim manualResetWaitHandle = new ManualResetEventSlim();
				ComponentDiagram.ComponentDiagram diagram = FindGraphicalComponentDiagram(graphicalComponentDiagram);
				using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AutoLayoutGraphicalDiagram"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(torneTec.SystemDesk.Components.DiagramManager.Properties.Resource.AutoLayoutTransaction, diagram), UserTransactionType.DomainModel, asynchronousTransaction: true))
				{
					using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(diagram, "AutoLayoutGraphicalDiagram"))
					{
						// Returning from inside the using blocks still disposes both transactions.
						// The caller gets a set handle and no view transaction is started.
						if (!diagram.CanAutoLayout())
						{
							return new ManualResetEventSlim(initialState: true);
						}
						// The view transaction wraps the layout, and the completion callback is
						// registered before ExecuteAutolayout. After the commit, LayoutDiagram is
						// called on the view.
						diagram.componentDiagramView.StartTransaction("Autolayout");
						diagram.RegisterNewLayoutCompletedEvent(delegate
						{
							manualResetWaitHandle.Set();
						});
						diagram.ExecuteAutolayout();
						diagram.componentDiagramView.CommitTransaction("Autolayout");
						diagram.componentDiagramView.LayoutDiagram();
					}
				}
				return manualResetWaitHandle;
			}
			// Reached for null input or for diagram kinds not handled above.
			throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
		}
		/// <summary>
		/// Lays out only the connectors of an open composition diagram. Null input throws. A
		/// diagram with no open control returns a set handle before any transaction is created.
		/// </summary>
		public ManualResetEventSlim AutoLayoutConnectorsOfGraphicalDiagram(IGraphicalCompositionDiagram graphicalCompositionDiagram)
		{
			if (graphicalCompositionDiagram != null)
			{
				CompositionDiagram.CompositionDiagram diagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
				if (diagram == null)
				{
					return new ManualResetEventSlim(initialState: true);
				}
				// The wait handle is registered before the transactions, and it is returned once
				// the layout has been committed and LayoutDiagram has been called.
				ManualResetEventSlim manualResetWaitHandle = diagram.RegisterNewLayoutWaitHandler();
				using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AutoLayoutConnectorsOfGraphicalDiagram"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(torneTec.SystemDesk.Components.DiagramManager.Properties.Resource.AutoLayoutTransaction, diagram), UserTransactionType.DomainModel, asynchronousTransaction: true))
				{
					using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(diagram, "AutoLayoutConnectorsOfGraphicalDiagram"))
					{
						if (diagram != null)
						{
							diagram.compositionDiagramView.StartTransaction("Autolayout");
							// The layouter receives snapshot lists: the nodes are filtered to
							// software component prototype view models, and all links are passed
							// unfiltered.
							ConnectionLayouter layouter = new ConnectionLayouter(diagram.compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>().ToList(), diagram.compositionDiagramView.Links.ToList());
							if (layouter.CanLayout())
							{
								layouter.Layout();
							}
							else
							{
								// Even when the layouter declines, the view transaction started
								// above is committed before returning, so StartTransaction and
								// CommitTransaction stay paired.
								diagram.compositionDiagramView.CommitTransaction("Autolayout");
								return new ManualResetEventSlim(initialState: true);
							}
							diagram.compositionDiagramView.CommitTransaction("Autolayout");
							// LayoutDiagram is called only after a successful layout and after the
							// commit.
							diagram.compositionDiagramView.LayoutDiagram();
						}
					}
				}
				return manualResetWaitHandle;
			}
			throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
		}
		/// <summary>
		/// Rearranges ports by position. It uses the same transaction nesting as connector layout,
		/// but the Start/Commit pair runs on the CompositionDiagramModel instead of the view. Null
		/// input throws.
		/// </summary>
		public ManualResetEventSlim RearrangePortPrototypeByPositionOfGraphicalDiagram(IGraphicalCompositionDiagram graphicalCompositionDiagram)
		{
			if (graphicalCompositionDiagram != null)
			{
				CompositionDiagram.CompositionDiagram diagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
				ManualResetEventSlim manualResetWaitHandle = diagram.RegisterNewLayoutWaitHandler();
				using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("RearrangePortPrototypeByPositionOfGraphicalDiagram"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(torneTec.SystemDesk.Components.DiagramManager.Properties.Resource.AutoLayoutTransaction, diagram), UserTransactionType.DomainModel, asynchronousTransaction: true))
				{
					using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(diagram, "RearrangePortPrototypeByPositionOfGraphicalDiagram"))
					{
						// A model of any other type skips the layout, and the registered handle is
						// still returned.
						CompositionDiagram.CompositionDiagramModel compositionDiagramModel = diagram.compositionDiagramView.Model as CompositionDiagram.CompositionDiagramModel;
						if (compositionDiagramModel != null)
						{
							compositionDiagramModel.StartTransaction("Autolayout");
							// Nodes are filtered to prototype view models and then cast to
							// DiagramBaseNodeViewModel, because the layouter takes a list of the
							// base type.
							PortPrototypeDistanceRearrangementLayouter layouter = new PortPrototypeDistanceRearrangementLayouter(diagram.compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>().Cast<DiagramBaseNodeViewModel>().ToList());
							if (layouter.CanLayout())
							{
								layouter.Layout();
							}
							else
							{
								// The model transaction is committed before the early return, so
								// it is never left open when CanLayout is false.
								compositionDiagramModel.CommitTransaction("Autolayout");
								return new ManualResetEventSlim(initialState: true);
							}
							compositionDiagramModel.CommitTransaction("Autolayout");
							diagram.compositionDiagramView.LayoutDiagram();
						}
					}
				}
				return manualResetWaitHandle;
			}
			throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
		}
		/// <summary>
		/// Reorders ports by name, following the same steps as the position variant: find the
		/// diagram, register the handle, nest the transactions, run the model transaction around
		/// the layouter, then call LayoutDiagram.
		/// </summary>
		public ManualResetEventSlim RearrangePortPrototypeByNameOfGraphicalDiagram(IGraphicalCompositionDiagram graphicalCompositionDiagram)
		{
			if (graphicalCompositionDiagram != null)
			{
				CompositionDiagram.CompositionDiagram diagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
				ManualResetEventSlim manualResetWaitHandle = diagram.RegisterNewLayoutWaitHandler();
				using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("RearrangePortPrototypeByNameOfGraphicalDiagram"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(torneTec.SystemDesk.Components.DiagramManager.Properties.Resource.AutoLayoutTransaction, diagram), UserTransactionType.DomainModel, asynchronousTransaction: true))
				{
					using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(diagram, "RearrangePortPrototypeByNameOfGraphicalDiagram"))
					{
						CompositionDiagram.CompositionDiagramModel compositionDiagramModel = diagram.compositionDiagramView.Model as CompositionDiagram.CompositionDiagramModel;
						if (compositionDiagramModel != null)
						{
							compositionDiagramModel.StartTransaction("Autolayout");
							// Only the layouter type differs from the position variant. It
							// receives the same list of prototype nodes in base-type form.
							PortPrototypeByNameReorganizationLayouter layouter = new PortPrototypeByNameReorganizationLayouter(diagram.compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>().Cast<DiagramBaseNodeViewModel>().ToList());
							if (layouter.CanLayout())
							{
								layouter.Layout();
							}
							else
							{
								// The model transaction is committed before returning the set
								// handle, which keeps Start and Commit paired.
								compositionDiagramModel.CommitTransaction("Autolayout");
								return new ManualResetEventSlim(initialState: true);
							}
							compositionDiagramModel.CommitTransaction("Autolayout");
							diagram.compositionDiagramView.LayoutDiagram();
						}
					}
				}
				return manualResetWaitHandle;
			}
			throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
		}
		/// <summary>
		/// Reorders ports by type, following the same steps and null handling as the other
		/// rearrange commands.
		/// </summary>
		public ManualResetEventSlim RearrangePortPrototypeByTypeOfGraphicalDiagram(IGraphicalCompositionDiagram graphicalCompositionDiagram)
		{
			if (graphicalCompositionDiagram != null)
			{
				CompositionDiagram.CompositionDiagram diagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
				ManualResetEventSlim manualResetWaitHandle = diagram.RegisterNewLayoutWaitHandler();
				using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("RearrangePortPrototypeByTypeOfGraphicalDiagram"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(torneTec.SystemDesk.Components.DiagramManager.Properties.Resource.AutoLayoutTransaction, diagram), UserTransactionType.DomainModel, asynchronousTransaction: true))
				{
					using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(diagram, "RearrangePortPrototypeByTypeOfGraphicalDiagram"))
					{
						CompositionDiagram.CompositionDiagramModel compositionDiagramModel = diagram.compositionDiagramView.Model as CompositionDiagram.CompositionDiagramModel;
						if (compositionDiagramModel != null)
						{
							compositionDiagramModel.StartTransaction("Autolayout");
							PortPrototypeByTypeReorganizationLayouter layouter = new PortPrototypeByTypeReorganizationLayouter(diagram.compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>().Cast<DiagramBaseNodeViewModel>().ToList());
							if (layouter.CanLayout())
							{
								layouter.Layout();
							}
							else
							{
								// The early return again commits the model transaction first and
								// hands back a set handle.
								compositionDiagramModel.CommitTransaction("Autolayout");
								return new ManualResetEventSlim(initialState: true);
							}
							compositionDiagramModel.CommitTransaction("Autolayout");
							diagram.compositionDiagramView.LayoutDiagram();
						}
					}
				}
				return manualResetWaitHandle;
			}
			throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
		}
		/// <summary>
		/// Reorders ports by connector, with the same structure as the other three rearrange
		/// commands.
		/// </summary>
		public ManualResetEventSlim RearrangePortPrototypeByConnectorOfGraphicalDiagram(IGraphicalCompositionDiagram graphicalCompositionDiagram)
		{
			if (graphicalCompositionDiagram != null)
			{
				CompositionDiagram.CompositionDiagram diagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
				ManualResetEventSlim manualResetWaitHandle = diagram.RegisterNewLayoutWaitHandler();
				using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("RearrangePortPrototypeByConnectorOfGraphicalDiagram"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(torneTec.SystemDesk.Components.DiagramManager.Properties.Resource.AutoLayoutTransaction, diagram), UserTransactionType.DomainModel, asynchronousTransaction: true))
				{
					using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(diagram, "RearrangePortPrototypeByConnectorOfGraphicalDiagram"))
					{
						CompositionDiagram.CompositionDiagramModel compositionDiagramModel = diagram.compositionDiagramView.Model as CompositionDiagram.CompositionDiagramModel;
						if (compositionDiagramModel != null)
						{
							compositionDiagramModel.StartTransaction("Autolayout");
							PortPrototypeByConnectorReorganizationLayouter layouter = new PortPrototypeByConnectorReorganizationLayouter(diagram.compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>().Cast<DiagramBaseNodeViewModel>().ToList());
							if (layouter.CanLayout())
							{
								layouter.Layout();
							}
							else
							{
								// The early return commits the model transaction before returning
								// a set handle.
								compositionDiagramModel.CommitTransaction("Autolayout");
								return new ManualResetEventSlim(initialState: true);
							}
							compositionDiagramModel.CommitTransaction("Autolayout");
							diagram.compositionDiagramView.LayoutDiagram();
						}
					}
				}
				return manualResetWaitHandle;
			}
			throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
		}
		/// <summary>
		/// Opens a service connection diagram for the given ECU configuration inside a synchronous
		/// user transaction. Unlike the layout commands, null input does not throw: it returns a
		/// set handle.
		/// </summary>
		public ManualResetEventSlim OpenGraphicalServiceConnectionDiagram(IGraphicalServiceConnectionDiagram graphicalServiceConnectionDiagram, IEcuConfiguration ecuConfiguration, IBaseElement contextObject = null, bool isVisible = true)
		{
			if (graphicalServiceConnectionDiagram != null)
			{
				using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("OpenGraphicalServiceConnectionDiagram"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(torneTec.SystemDesk.Components.DiagramManager.Properties.Resource.OpenDiagramTransaction), asynchronousTransaction: false))
				{
					IWindow window = FindBarKeeperWindow(graphicalServiceConnectionDiagram);
					if (window == null)
					{
						if (!(BarKeeperComponentAccess.BarKeeper.CreateMdiWindow(PrepairWindowName(graphicalServiceConnectionDiagram.SdId.ToString()), graphicalServiceConnectionDiagram.Name.Value, RibbonCategoryContext.Diagram) is IMdiWindow mdiWindow))
						{
							return new ManualResetEventSlim(initialState: true);
						}
						mdiWindow.Visible = isVisible;
						mdiWindow.WindowIcon = graphicalServiceConnectionDiagram.ActualWpfImage.Source;
						// The composition diagram focus and closing handlers are reused for
						// service connection diagram windows.
						mdiWindow.GotFocus += CompositionDiagramWindowGotFocus;
						mdiWindow.LostFocus += CompositionDiagramWindowLostFocus;
						mdiWindow.MdiWindowClosing += CompositionDiagramWindowClosing;
						// The ECU configuration is passed into the diagram control along with the
						// element, the context object and the window.
						ServiceConnectionDiagram serviceConnectionDiagram = new ServiceConnectionDiagram(graphicalServiceConnectionDiagram, ecuConfiguration, contextObject, mdiWindow);
						// The initial-layout wait handle is registered before LoadDiagram, and it
						// is the handle returned for a newly built window.
						ManualResetEventSlim manualResetEventSlimOnInitialLayoutCompleted = serviceConnectionDiagram.RegisterNewInitialLayoutWaitHandler();
						serviceConnectionDiagram.LoadDiagram(true);
						mdiWindow.Content = serviceConnectionDiagram;
						CompositionDiagramWindowGotFocus(mdiWindow, null);
						return manualResetEventSlimOnInitialLayoutCompleted;
					}
					// For an existing window, a set handle is created and the window is brought to
					// the front, without reloading.
					ManualResetEventSlim manualResetEventSlim = new ManualResetEventSlim(initialState: true);
					window.BringToFront();
					return manualResetEventSlim;
				}
			}
			return new ManualResetEventSlim(initialState: true);
		}
		/// <summary>
		/// Moves a node to the bottom side. Any object implementing IPushableToSide is accepted,
		/// and every other object, including null, throws. When CanPushToBottomSide is false, the
		/// call returns silently and opens no transaction.
		/// </summary>
		public void PushToBottomSide(object goObject)
		{
			if (goObject is IPushableToSide pushableNode)
			{
				if (pushableNode.CanPushToBottomSide())
				{
					using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("PushToBottomSide"), asynchronousTransaction: false))
					{
						// The undo/redo transaction is scoped to the node's own diagram, so the
						// move can be undone there.
						using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(pushableNode.Diagram, "PushToBottomSide"))
						{
							pushableNode.PushToBottomSide(true);
						}
					}
				}
				return;
			}
			throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
		}
		/// <summary>
		/// Left-side counterpart of PushToBottomSide, with the same guard, the same transaction
		/// nesting and the same exception for unsupported objects.
		/// </summary>
		public void PushToLeftSide(object goObject)
		{
			if (goObject is IPushableToSide pushableNode)
			{
				if (pushableNode.CanPushToLeftSide())
				{
					using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("PushToLeftSide"), asynchronousTransaction: false))
					{
						using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(pushableNode.Diagram, "PushToLeftSide"))
						{
							pushableNode.PushToLeftSide(true);
						}
					}
				}
				return;
			}
			throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
		}
		/// <summary>
		/// Right-side counterpart, built the same way as the other push commands.
		/// </summary>
		public void PushToRightSide(object goObject)
		{
			if (goObject is IPushableToSide pushableNode)
			{
				if (pushableNode.CanPushToRightSide())
				{
					using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("PushToRightSide"), asynchronousTransaction: false))
					{
						using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(pushableNode.Diagram, "PushToRightSide"))
						{
							pushableNode.PushToRightSide(true);
						}
					}
				}
				return;
			}
			throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
		}
		/// <summary>
		/// Top-side counterpart, built the same way as the other push commands.
		/// </summary>
		public void PushToTopSide(object goObject)
		{
			if (goObject is IPushableToSide pushableNode)
			{
				if (pushableNode.CanPushToTopSide())
				{
					using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("PushToTopSide"), asynchronousTransaction: false))
					{
						using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(pushableNode.Diagram, "PushToTopSide"))
						{
							pushableNode.PushToTopSide(true);
						}
					}
				}
				return;
			}
			throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
		}
		/// <summary>
		/// Saves the diagram in each open MDI window. Component diagrams are tested first. Any
		/// other content is saved only if it is a CompositionDiagram, and windows with other
		/// content are skipped.
		/// </summary>
		public void SaveOpenDiagrams()
		{
			foreach (IWindow window in BarKeeperComponentAccess.BarKeeper.MdiWindows)
			{
				if (window.Content is ComponentDiagram.ComponentDiagram componentDiagram)
				{
					componentDiagram.SaveDiagram();
					continue;
				}
				(window.Content as CompositionDiagram.CompositionDiagram)?.SaveDiagram();
			}
		}
	}
}
