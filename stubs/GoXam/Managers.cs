// Stand-in for Northwoods GoXam, not the real one: part, layout and print managers, commands, and the unbound parts model.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Northwoods.GoXam.Model;

namespace Northwoods.GoXam
{
    /// <summary>Makes and keeps a <see cref="Node"/> for each node data and a <see cref="Link"/> for each link data of the diagram's model.</summary>
    public class PartManager
    {
        private readonly Dictionary<object, Node> nodes = new Dictionary<object, Node>();
        private readonly Dictionary<object, Link> links = new Dictionary<object, Link>();
        private Diagram diagram;
        private IDiagramModel model;

        /// <summary>Whether a route's new points are written to the link data's Points.</summary>
        public bool UpdatesRouteDataPoints { get; set; }

        internal void OnRoutePointsChanged(Link link) => UpdateRouteDataPoints(link);

        /// <summary>Writes a link's route points to its data's Points when <see cref="UpdatesRouteDataPoints"/> is set.</summary>
        protected virtual void UpdateRouteDataPoints(Link link)
        {
            if (UpdatesRouteDataPoints)
            {
                DataProperty.Write(link.Data, "Points", link.Route.Points.ToList());
            }
        }

        internal IEnumerable<Node> Nodes => nodes.Values;

        internal IEnumerable<Link> Links => links.Values;

        public Node FindNodeForData(object nodedata, IDiagramModel model)
        {
            return nodedata != null && nodes.TryGetValue(nodedata, out Node node) ? node : null;
        }

        public Link FindLinkForData(object linkdata, IDiagramModel model)
        {
            return linkdata != null && links.TryGetValue(linkdata, out Link link) ? link : null;
        }

        /// <summary>Makes all nodes and links again.</summary>
        public void RebuildNodeElements()
        {
            Rebuild();
        }

        internal void Attach(Diagram newDiagram)
        {
            diagram = newDiagram;
            Rebuild();
        }

        internal void Rebuild()
        {
            if (model != null)
            {
                model.Changed -= OnModelChanged;
            }

            nodes.Clear();
            links.Clear();
            model = diagram?.Model;
            if (model == null)
            {
                return;
            }

            model.Changed += OnModelChanged;
            foreach (object data in model.NodesSource?.Cast<object>().ToList() ?? new List<object>())
            {
                AddNode(data);
            }

            foreach (object data in model.LinksSource?.Cast<object>().ToList() ?? new List<object>())
            {
                AddLink(data);
            }
        }

        private void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            // Only added and removed nodes and links and a node's Location change are handled.
            // Other property changes, such as a new category or new link ends, leave the parts as
            // they are, while GoXam's part manager remakes or relinks the parts for them.
            switch (e.Change)
            {
                case ModelChange.AddedNode:
                    AddNode(e.Data);
                    break;
                case ModelChange.RemovedNode:
                    diagram.SelectedParts.Remove(FindNodeForData(e.Data, model));
                    nodes.Remove(e.Data);
                    break;
                case ModelChange.AddedLink:
                    AddLink(e.Data);
                    break;
                case ModelChange.RemovedLink:
                    diagram.SelectedParts.Remove(FindLinkForData(e.Data, model));
                    links.Remove(e.Data);
                    break;
                case ModelChange.Property when e.PropertyName == "Location" && e.NewValue is Point location && FindNodeForData(e.Data, model) is Node node:
                    node.Position = location;
                    break;
            }
        }

        private void AddNode(object data)
        {
            bool isGroup = (model as IPartsSource)?.IsGroup(data) == true;
            Node node = isGroup ? new Group() : new Node();
            node.Data = data;
            node.Diagram = diagram;
            node.Content = node.DataContext = new PartBinding(node, data);
            DataTemplateDictionary templates = isGroup ? diagram.GroupTemplateDictionary : diagram.NodeTemplateDictionary;
            if (DataProperty.Read(data, "Category") is string category && templates != null && templates.TryGetValue(category, out DataTemplate template))
            {
                node.ContentTemplate = template;
            }

            if (DataProperty.Read(data, "Location") is Point location)
            {
                node.Position = location;
            }

            nodes[data] = node;
        }

        private void AddLink(object data)
        {
            var ends = model as IPartsSource;
            Node from = FindNodeForData(ends?.FromNode(data), model);
            Node to = FindNodeForData(ends?.ToNode(data), model);
            var link = new Link { Data = data, Diagram = diagram, FromNode = from, ToNode = to };
            link.Content = link.DataContext = new PartBinding(link, data);
            link.ContentTemplate = diagram.LinkTemplate;
            link.Route = Link.GetRoute(link.VisualElement) ?? link.Route;
            link.FromPort = from?.FindPort(ends?.FromPort(data) as string, true);
            link.ToPort = to?.FindPort(ends?.ToPort(data) as string, true);
            links[data] = link;
        }

        /// <summary>The data context of a part's elements: the part and its data.</summary>
        public class PartBinding
        {
            public PartBinding(Part part, object data)
            {
                Part = part;
                Data = data;
            }

            public Part Part { get; }

            public object Data { get; }
        }
    }

    /// <summary>A model of parts that are not bound to data (the diagram's InitialParts, a tool's guidelines): its nodes are <see cref="Node"/> objects keyed by their Id.</summary>
    public class PartsModel : GraphLinksModel<Node, string, string, Link>
    {
        public PartsModel()
        {
            NodeKeyPath = "Id";
        }
    }

    /// <summary>Runs the diagram's layout and raises LayoutCompleted (and InitialLayoutCompleted after a new model).</summary>
    public class LayoutManager
    {
        public Diagram Diagram { get; internal set; }

        /// <summary>Runs the layout now, or when the dispatcher is idle.</summary>
        public void LayoutDiagram(LayoutInitial reason, bool immediate)
        {
            // The reason is ignored, and the diagram's whole layout runs every time, while GoXam
            // uses the reason to decide which layouts become invalid.
            if (immediate)
            {
                Run(false);
            }
            else
            {
                Diagram?.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() => Run(false)));
            }
        }

        internal void Run(bool initial)
        {
            if (Diagram == null)
            {
                return;
            }

            Diagram.Layout?.DoLayout(Diagram.Nodes, Diagram.Links);
            Diagram.Raise(Diagram.LayoutCompletedEvent, new DiagramEventArgs());
            if (initial)
            {
                Diagram.Raise(Diagram.InitialLayoutCompletedEvent, new DiagramEventArgs());
            }
        }
    }

    [Flags]
    public enum PrintPageOptions
    {
        None = 0,
        ShowPageBorder = 1,
        ShowPageNumber = 2,
        ShowFootersHeaders = 4,
    }

    /// <summary>
    /// Keeps the print settings (<see cref="Bounds"/>, <see cref="Scale"/>, margin, page options) but ignores them: it always
    /// prints one blank page, as there is no rendering engine and no pagination.
    /// </summary>
    public class PrintManager
    {
        public PrintManager()
        {
            DocumentPaginator = new Paginator();
        }

        public Diagram Diagram { get; internal set; }

        public Thickness Margin { get; set; }

        public double Scale { get; set; } = double.NaN;

        public Rect Bounds { get; set; } = Rect.Empty;

        public PrintPageOptions PageOptions { get; set; }

        public DocumentPaginator DocumentPaginator { get; }

        public void Paginate(Action<DocumentPaginator> action)
        {
            action(DocumentPaginator);
        }

        public void Print()
        {
            var dialog = new PrintDialog();
            if (dialog.ShowDialog() == true)
            {
                dialog.PrintDocument(DocumentPaginator, "Diagram");
            }
        }

        private sealed class Paginator : DocumentPaginator
        {
            public override bool IsPageCountValid => true;

            public override int PageCount => 1;

            public override Size PageSize { get; set; } = new Size(96 * 8.5, 96 * 11);

            public override IDocumentPaginatorSource Source => null;

            public override DocumentPage GetPage(int pageNumber)
            {
                return new DocumentPage(new DrawingVisual(), PageSize, new Rect(PageSize), new Rect(PageSize));
            }
        }
    }

    /// <summary>The diagram's commands: edit (F2) starts the text editing tool, when it can start, on a part with an editable text block; print prints.</summary>
    public class CommandHandler
    {
        private readonly Diagram diagram;

        public CommandHandler(Diagram diagram)
        {
            this.diagram = diagram;
            EditCommand = new Command(p => diagram.TextEditingTool?.CanStart() == true && (p as Part)?.FindDescendant(e => e is TextBlock && Part.GetTextEditable(e)) != null, p =>
            {
                diagram.Select((Part)p);
                diagram.CurrentTool = diagram.TextEditingTool;
            });
            PrintCommand = new Command(p => diagram.AllowPrint, p => diagram.PrintManager?.Print());
        }

        /// <summary>
        /// Only these two commands exist in this stub, while GoXam's command handler also offers
        /// commands such as delete, copy, paste, undo and redo.
        /// </summary>
        public ICommand EditCommand { get; }

        public ICommand PrintCommand { get; }

        public void SelectAll()
        {
            diagram.Select(diagram.Nodes.Cast<Part>().Concat(diagram.Links).Where(p => p.IsBoundToData));
        }

        private sealed class Command : ICommand
        {
            private readonly Predicate<object> canExecute;
            private readonly Action<object> execute;

            public Command(Predicate<object> canExecute, Action<object> execute)
            {
                this.canExecute = canExecute;
                this.execute = execute;
            }

            public event EventHandler CanExecuteChanged
            {
                add => CommandManager.RequerySuggested += value;
                remove => CommandManager.RequerySuggested -= value;
            }

            public bool CanExecute(object parameter) => canExecute(parameter);

            public void Execute(object parameter)
            {
                if (CanExecute(parameter))
                {
                    execute(parameter);
                }
            }
        }
    }

    /// <summary>A background grid of cells.</summary>
    public class GridPattern : Panel
    {
        /// <summary>
        /// Only the cell size is kept, and this panel draws no grid lines, unlike GoXam's grid
        /// pattern, which draws them.
        /// </summary>
        public Size CellSize { get; set; } = new Size(10, 10);
    }

    /// <summary>A small view of another diagram.</summary>
    public class Overview : Diagram
    {
        /// <summary>
        /// The observed diagram is only stored and nothing of it is shown, while GoXam's overview
        /// draws the observed diagram's parts and a box marking its viewport.
        /// </summary>
        public Diagram Observed { get; set; }
    }
}
