// Stand-in for Northwoods GoXam, not the real one: the diagram control and its panel. No rendering, no layout engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Northwoods.GoXam.Layout;
using Northwoods.GoXam.Model;
using Northwoods.GoXam.Tool;

namespace Northwoods.GoXam
{
    public class DiagramEventArgs : RoutedEventArgs
    {
        public DiagramEventArgs()
        {
        }

        public DiagramEventArgs(Part part)
        {
            Part = part;
        }

        public Part Part { get; set; }
    }

    /// <summary>
    /// Shows a model: its <see cref="PartManager"/> makes a <see cref="Node"/> for each node data and a <see cref="Link"/>
    /// for each link data. Selection, tools and settings are kept; a layout runs when the model is set and on request.
    /// </summary>
    [ContentProperty(nameof(InitialParts))]
    public class Diagram : Control
    {
        public static readonly RoutedEvent LinkReshapedEvent = Event("LinkReshaped");
        internal static readonly RoutedEvent LayoutCompletedEvent = Event("LayoutCompleted");
        internal static readonly RoutedEvent InitialLayoutCompletedEvent = Event("InitialLayoutCompleted");
        private static readonly RoutedEvent SelectionMovedEvent = Event("SelectionMoved");

        private IDiagramModel model;
        private PartManager partManager;
        private LayoutManager layoutManager;
        private PrintManager printManager;
        private DiagramTool currentTool;
        private ClickSelectingTool clickSelectingTool;
        private DragSelectingTool dragSelectingTool;
        private DraggingTool draggingTool;
        private LinkingTool linkingTool;
        private RelinkingTool relinkingTool;
        private LinkReshapingTool linkReshapingTool;
        private ResizingTool resizingTool;
        private TextEditingTool textEditingTool;
        private PanningTool panningTool;

        public Diagram()
        {
            Panel = new DiagramPanel(this);
            PartManager = new PartManager();
            PartsModel = new PartsModel();
            LayoutManager = new LayoutManager();
            Layout = new DiagramLayout();
            PrintManager = new PrintManager();
            CommandHandler = new CommandHandler(this);
            GridPattern = new GridPattern();
            ClickSelectingTool = new ClickSelectingTool();
            DragSelectingTool = new DragSelectingTool();
            DraggingTool = new DraggingTool();
            LinkingTool = new LinkingTool();
            RelinkingTool = new RelinkingTool();
            LinkReshapingTool = new LinkReshapingTool();
            ResizingTool = new ResizingTool();
            TextEditingTool = new TextEditingTool();
            PanningTool = new PanningTool();
        }

        public event EventHandler<DiagramEventArgs> LayoutCompleted
        {
            add => AddHandler(LayoutCompletedEvent, value);
            remove => RemoveHandler(LayoutCompletedEvent, value);
        }

        public event EventHandler<DiagramEventArgs> InitialLayoutCompleted
        {
            add => AddHandler(InitialLayoutCompletedEvent, value);
            remove => RemoveHandler(InitialLayoutCompletedEvent, value);
        }

        public event EventHandler<DiagramEventArgs> SelectionMoved
        {
            add => AddHandler(SelectionMovedEvent, value);
            remove => RemoveHandler(SelectionMovedEvent, value);
        }

        public event EventHandler<DiagramEventArgs> TemplateApplied;

        /// <summary>The model shown; setting it makes the parts for its data, then the initial layout runs when the dispatcher is idle.</summary>
        public IDiagramModel Model
        {
            get => model;
            set
            {
                model = value;
                partManager?.Rebuild();
                if (value != null)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() => layoutManager?.Run(true)));
                }
            }
        }

        public PartManager PartManager
        {
            get => partManager;
            set
            {
                partManager?.Attach(null);
                partManager = value;
                partManager?.Attach(this);
            }
        }

        /// <summary>A model of parts not bound to data (guidelines, print grid ...).</summary>
        public PartsModel PartsModel { get; set; }

        /// <summary>The unbound parts declared in the diagram's markup: they are the first nodes of <see cref="PartsModel"/>.</summary>
        public IList InitialParts => (IList)PartsModel.NodesSource;

        public DiagramPanel Panel { get; }

        public LayoutManager LayoutManager
        {
            get => layoutManager;
            set
            {
                layoutManager = value;
                if (value != null)
                {
                    value.Diagram = this;
                }
            }
        }

        public DiagramLayout Layout { get; set; }

        public PrintManager PrintManager
        {
            get => printManager;
            set
            {
                printManager = value;
                if (value != null)
                {
                    value.Diagram = this;
                }
            }
        }

        public CommandHandler CommandHandler { get; set; }

        public GridPattern GridPattern { get; set; }

        public System.Collections.IEnumerable NodesSource => model?.NodesSource;

        public System.Collections.IEnumerable LinksSource => model?.LinksSource;

        public IEnumerable<Node> Nodes => (partManager?.Nodes ?? Enumerable.Empty<Node>()).Concat(PartsModel?.NodesSource?.OfType<Node>() ?? Enumerable.Empty<Node>());

        public IEnumerable<Link> Links => partManager?.Links ?? Enumerable.Empty<Link>();

        public ObservableCollection<Part> SelectedParts { get; } = new ObservableCollection<Part>();

        public Part SelectedPart => SelectedParts.FirstOrDefault();

        public Node SelectedNode
        {
            get => SelectedPart as Node;
            set => Select(value);
        }

        public Group SelectedGroup => SelectedPart as Group;

        public Link SelectedLink => SelectedPart as Link;

        public Point LastMousePointInModel { get; set; }

        public Point FirstMousePointInModel { get; set; }

        public bool IsInTransaction => model?.IsInTransaction == true;

        public bool AllowUndo { get; set; } = true;

        public bool AllowPrint { get; set; } = true;

        public bool GridVisible { get; set; }

        public bool GridSnapEnabled { get; set; }

        public Size GridSnapCellSize { get; set; } = new Size(10, 10);

        public object CenteredNodeData { get; set; }

        public DataTemplate LinkTemplate { get; set; }

        /// <summary>The node templates by node category; a node shows the template of its data's category.</summary>
        public DataTemplateDictionary NodeTemplateDictionary { get; set; }

        /// <summary>The templates of group nodes (data whose model says it is a group) by category.</summary>
        public DataTemplateDictionary GroupTemplateDictionary { get; set; }

        /// <summary>The running tool; setting it stops the old one and starts and activates the new one.</summary>
        public DiagramTool CurrentTool
        {
            get => currentTool;
            set
            {
                DiagramTool old = currentTool;
                if (old == value)
                {
                    return;
                }

                currentTool = value;
                if (old != null)
                {
                    if (old.Active)
                    {
                        old.DoDeactivate();
                    }

                    old.DoStop();
                }

                if (value != null)
                {
                    value.Diagram = this;
                    value.DoStart();
                    value.DoActivate();
                }
            }
        }

        public ClickSelectingTool ClickSelectingTool { get => clickSelectingTool; set => clickSelectingTool = Own(value); }

        public DragSelectingTool DragSelectingTool { get => dragSelectingTool; set => dragSelectingTool = Own(value); }

        public DraggingTool DraggingTool { get => draggingTool; set => draggingTool = Own(value); }

        public LinkingTool LinkingTool { get => linkingTool; set => linkingTool = Own(value); }

        public RelinkingTool RelinkingTool { get => relinkingTool; set => relinkingTool = Own(value); }

        public LinkReshapingTool LinkReshapingTool { get => linkReshapingTool; set => linkReshapingTool = Own(value); }

        public ResizingTool ResizingTool { get => resizingTool; set => resizingTool = Own(value); }

        public TextEditingTool TextEditingTool { get => textEditingTool; set => textEditingTool = Own(value); }

        public PanningTool PanningTool { get => panningTool; set => panningTool = Own(value); }

        public static T FindResource<T>(FrameworkElement element, object key) where T : class
        {
            return element?.TryFindResource(key) as T;
        }

        /// <summary>Runs the layout now.</summary>
        public void LayoutDiagram()
        {
            LayoutManager?.LayoutDiagram(LayoutInitial.InvalidateAll, true);
        }

        public void StartTransaction(string name) => model?.StartTransaction(name);

        public void CommitTransaction(string name) => model?.CommitTransaction(name);

        public void Select(Part part)
        {
            Select(part == null ? new Part[0] : new[] { part });
        }

        public void Select(IEnumerable<Part> parts)
        {
            List<Part> list = parts?.Where(p => p != null).Distinct().ToList() ?? new List<Part>();
            List<Part> old = SelectedParts.ToList();
            foreach (Part part in old)
            {
                part.IsSelected = false;
            }

            SelectedParts.Clear();
            foreach (Part part in list)
            {
                part.IsSelected = true;
                SelectedParts.Add(part);
            }

            RaiseSelectionChanged(old.Except(list).ToList(), list.Except(old).ToList());
        }

        public void ClearSelection() => Select(new Part[0]);

        /// <summary>Raised when parts are selected or unselected.</summary>
        public event SelectionChangedEventHandler SelectionChanged;

        private void RaiseSelectionChanged(IList removed, IList added)
        {
            if (removed.Count > 0 || added.Count > 0)
            {
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(Selector.SelectionChangedEvent, removed, added));
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            TemplateApplied?.Invoke(this, new DiagramEventArgs());
        }

        internal IEnumerable<DiagramTool> Tools => new DiagramTool[] { clickSelectingTool, dragSelectingTool, draggingTool, linkingTool, relinkingTool, linkReshapingTool, resizingTool, textEditingTool, panningTool }.Where(t => t != null);

        private T Own<T>(T tool) where T : DiagramTool
        {
            if (tool != null)
            {
                tool.Diagram = this;
            }

            return tool;
        }

        internal int ClickCount { get; private set; }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            ClickCount = e.ClickCount;
            FirstMousePointInModel = LastMousePointInModel = Panel.ToModel(e.GetPosition(this));
        }

        /// <summary>F2 edits the selected part's text.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && e.Key == Key.F2 && CommandHandler?.EditCommand.CanExecute(SelectedPart) == true)
            {
                CommandHandler.EditCommand.Execute(SelectedPart);
                e.Handled = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            LastMousePointInModel = Panel.ToModel(e.GetPosition(this));
        }

        internal void Raise(RoutedEvent e, DiagramEventArgs args)
        {
            args.RoutedEvent = e;
            RaiseEvent(args);
        }

        private static RoutedEvent Event(string name)
        {
            return EventManager.RegisterRoutedEvent(name, RoutingStrategy.Bubble, typeof(EventHandler<DiagramEventArgs>), typeof(Diagram));
        }
    }

    /// <summary>The diagram's view: scale and position, bounds of parts, and finding parts and elements at points and in rectangles.</summary>
    public class DiagramPanel : Panel
    {
        private double scale = 1;
        private Rect diagramBounds = Rect.Empty;

        public DiagramPanel(Diagram diagram)
        {
            Diagram = diagram;
        }

        public event RoutedPropertyChangedEventHandler<Rect> ViewportBoundsChanged;

        public Diagram Diagram { get; }

        public double Scale
        {
            get => scale;
            set => SetScaleAndPosition(value, Position);
        }

        public double MinimumScale { get; set; } = 0.01;

        public double MaximumScale { get; set; } = 100;

        public Point Position { get; set; }

        public Rect FixedBounds { get; set; } = Rect.Empty;

        /// <summary>The bounds of the parts that count for them, unless set or <see cref="FixedBounds"/> is set.</summary>
        public Rect DiagramBounds
        {
            get => !diagramBounds.IsEmpty ? diagramBounds : !FixedBounds.IsEmpty ? FixedBounds : ComputeBounds(Diagram.Nodes.Cast<Part>().Concat(Diagram.Links).Where(p => p.InDiagramBounds));
            set => diagramBounds = double.IsNaN(value.X) ? Rect.Empty : value;
        }

        public Thickness Padding { get; set; }

        public double ViewportWidth => ActualWidth;

        public double ViewportHeight => ActualHeight;

        public Rect ViewportBounds => new Rect(Position, new Size(ActualWidth / scale, ActualHeight / scale));

        public bool CanVerticallyScroll { get; set; }

        public void SetScaleAndPosition(double newscale)
        {
            SetScaleAndPosition(newscale, Position);
        }

        /// <summary>Sets scale and position at once (no animation), then calls <paramref name="afterwards"/>.</summary>
        public void SetScaleAndPosition(double newscale, Point newpos, double duration = 0, Action afterwards = null)
        {
            scale = Math.Max(MinimumScale, Math.Min(MaximumScale, newscale));
            Position = newpos;
            // Both the old and the new value given to ViewportBoundsChanged are the viewport
            // bounds after the change, while GoXam gives the bounds from before the change as the
            // old value.
            ViewportBoundsChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<Rect>(ViewportBounds, ViewportBounds));
            afterwards?.Invoke();
        }

        /// <summary>Scales and scrolls so that the whole diagram fits the view.</summary>
        public void ZoomToFit()
        {
            Rect bounds = DiagramBounds;
            if (!bounds.IsEmpty && bounds.Width > 0 && bounds.Height > 0 && ActualWidth > 0 && ActualHeight > 0)
            {
                SetScaleAndPosition(Math.Min(ActualWidth / bounds.Width, ActualHeight / bounds.Height), bounds.TopLeft);
            }
        }

        public void CenterRect(Rect r)
        {
            Rect view = ViewportBounds;
            SetScaleAndPosition(scale, new Point(r.X + r.Width / 2 - view.Width / 2, r.Y + r.Height / 2 - view.Height / 2));
        }

        public void CenterPart(Part part, Action afterwards = null)
        {
            if (part != null)
            {
                CenterRect(part.Bounds);
            }

            afterwards?.Invoke();
        }

        public void UpdateDiagramBounds()
        {
            ViewportBoundsChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<Rect>(ViewportBounds, ViewportBounds));
        }

        /// <summary>The union of the parts' bounds; empty for no parts.</summary>
        public Rect ComputeBounds(IEnumerable<Part> parts)
        {
            Rect r = Rect.Empty;
            foreach (Part part in parts ?? Enumerable.Empty<Part>())
            {
                r.Union(part.Bounds);
            }

            return r;
        }

        /// <summary>The first part (in the given layers) whose bounds contain the point, mapped by <paramref name="navig"/> and accepted by <paramref name="pred"/>.</summary>
        public T FindElementAt<T>(Point p, Func<Visual, T> navig, Predicate<T> pred, SearchLayers layers = SearchLayers.All) where T : class
        {
            // Only the rectangle of each part's Bounds is tested here, and navig receives the part
            // itself, nodes before links, while GoXam hit-tests the visual elements under the
            // point and passes the element it hits to navig.
            return Parts(layers).Where(x => x.Bounds.Contains(p)).Select(x => navig(x)).FirstOrDefault(x => x != null && (pred == null || pred(x)));
        }

        public IEnumerable<T> FindElementsIn<T>(Rect r, Func<Visual, T> navig, Predicate<T> pred, SearchLayers layers) where T : class
        {
            // This stub also tests only part bounds and passes whole parts to navig, while GoXam
            // searches the visual elements in the rectangle.
            return Parts(layers).Where(x => r.IntersectsWith(x.Bounds)).Select(x => navig(x)).Where(x => x != null && (pred == null || pred(x))).ToList();
        }

        public IEnumerable<T> FindPartsIn<T>(Rect r, SearchFlags what = SearchFlags.Parts, SearchInclusion inclusion = SearchInclusion.Intersects, SearchLayers layers = SearchLayers.All) where T : Part
        {
            SearchLayers kinds = ((what & SearchFlags.Nodes) != 0 ? SearchLayers.Nodes : 0) | ((what & SearchFlags.Links) != 0 ? SearchLayers.Links : 0);
            return Parts(layers & kinds).OfType<T>().Where(x => Included(x.Bounds, r, inclusion)).ToList();
        }

        /// <summary>A bitmap of the given size; there is no rendering engine, so the bitmap shows nothing.</summary>
        public BitmapSource MakeBitmap(Size size, double dpi, Point srcPos, double scale)
        {
            int w = Math.Max(1, (int)Math.Ceiling(size.Width * scale * dpi / 96));
            int h = Math.Max(1, (int)Math.Ceiling(size.Height * scale * dpi / 96));
            return new RenderTargetBitmap(w, h, dpi, dpi, PixelFormats.Pbgra32);
        }

        internal Point ToModel(Point viewPoint) => new Point(Position.X + viewPoint.X / scale, Position.Y + viewPoint.Y / scale);

        private static bool Included(Rect part, Rect r, SearchInclusion inclusion)
        {
            return inclusion == SearchInclusion.Inside ? r.Contains(part) : r.IntersectsWith(part);
        }

        private IEnumerable<Part> Parts(SearchLayers layers)
        {
            IEnumerable<Part> nodes = (layers & SearchLayers.Nodes) != 0 ? Diagram.Nodes : Enumerable.Empty<Part>();
            IEnumerable<Part> links = (layers & SearchLayers.Links) != 0 ? Diagram.Links : Enumerable.Empty<Part>();
            return nodes.Concat(links);
        }
    }

    [Flags]
    public enum SearchFlags
    {
        Nodes = 1,
        Links = 2,
        Parts = Nodes | Links,
    }

    public enum SearchInclusion
    {
        Inside,
        Intersects,
    }
}

namespace Northwoods.GoXam
{
    /// <summary>Data templates by category.</summary>
    public class DataTemplateDictionary : System.Collections.Generic.Dictionary<string, System.Windows.DataTemplate> { }
}
