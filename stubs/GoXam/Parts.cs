// Stand-in for Northwoods GoXam, not the real one: the parts of a diagram (nodes, links, adornments).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Northwoods.GoXam.Model;

namespace Northwoods.GoXam
{
    /// <summary>A diagram element showing one data object (<see cref="Data"/>). There is no rendering: bounds come from Position and size.</summary>
    public class Part : ContentControl
    {
        private readonly Dictionary<string, Adornment> adornments = new Dictionary<string, Adornment>();

        public object Data { get; set; }

        public bool IsSelected { get; set; }

        public bool IsBoundToData => Data != null;

        /// <summary>Whether the part counts for the diagram's bounds.</summary>
        public bool InDiagramBounds { get; set; } = true;

        public bool Visible
        {
            get => Visibility == Visibility.Visible;
            set => Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public string LayerName { get; set; } = string.Empty;

        public string Category { get; set; } = string.Empty;

        public Diagram Diagram { get; internal set; }

        public Point Position { get; set; }

        public Rect Bounds => new Rect(Position, new Size(Size(Width, ActualWidth), Size(Height, ActualHeight)));

        public static T FindAncestor<T>(DependencyObject element) where T : class
        {
            for (DependencyObject e = element; e != null; e = Parent(e))
            {
                if (e is T found)
                {
                    return found;
                }
            }

            return null;
        }

        public bool CanResize() => true;

        /// <summary>The first element below this part in the logical tree that the predicate accepts.</summary>
        public DependencyObject FindDescendant(Predicate<DependencyObject> pred)
        {
            return Descendants(this).FirstOrDefault(d => pred(d));
        }

        public static bool IsVisibleElement(FrameworkElement element)
        {
            for (var e = element; e != null; e = Parent(e) as FrameworkElement)
            {
                if (e.Visibility != Visibility.Visible)
                {
                    return false;
                }
            }

            return element != null;
        }

        public Adornment GetAdornment(string category)
        {
            return adornments.TryGetValue(category, out Adornment a) ? a : null;
        }

        public void SetAdornment(string category, Adornment adornment)
        {
            if (adornment == null)
            {
                adornments.Remove(category);
            }
            else
            {
                adornments[category] = adornment;
            }
        }

        /// <summary>Lets each of the diagram's tools update this part's adornments.</summary>
        public void UpdateAdornments()
        {
            foreach (var tool in Diagram?.Tools ?? Enumerable.Empty<Tool.DiagramTool>())
            {
                tool.UpdateAdornments(this);
            }
        }

        /// <summary>The point of the spot in the element's bounds, in model coordinates.</summary>
        public Point GetElementPoint(FrameworkElement element, Spot spot)
        {
            Rect r = element == null || element == this ? Bounds : new Rect(Position, new Size(Size(element.Width, element.ActualWidth), Size(element.Height, element.ActualHeight)));
            return spot.PointInRect(r);
        }

        internal static IEnumerable<DependencyObject> Descendants(DependencyObject root)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(root))
            {
                if (child is DependencyObject d)
                {
                    yield return d;
                    foreach (DependencyObject grandchild in Descendants(d))
                    {
                        yield return grandchild;
                    }
                }
            }
        }

        internal static double Size(double set, double actual) => double.IsNaN(set) ? actual : set;

        private static DependencyObject Parent(DependencyObject e)
        {
            return (e is Visual ? VisualTreeHelper.GetParent(e) : null) ?? LogicalTreeHelper.GetParent(e);
        }
    }

    public class Node : Part
    {
        public static readonly DependencyProperty PortIdProperty = DependencyProperty.RegisterAttached("PortId", typeof(string), typeof(Node));
        public static readonly DependencyProperty FromSpotProperty = DependencyProperty.RegisterAttached("FromSpot", typeof(Spot), typeof(Node), new PropertyMetadata(Spot.None));
        public static readonly DependencyProperty ToSpotProperty = DependencyProperty.RegisterAttached("ToSpot", typeof(Spot), typeof(Node), new PropertyMetadata(Spot.None));

        public string Id { get; set; }

        /// <summary>The node's position; setting it also sets the data's Location when the data has one.</summary>
        public Point Location
        {
            get => Position;
            set
            {
                Position = value;
                DataProperty.Write(Data, "Location", value);
            }
        }

        /// <summary>The group whose data is this node data's group (by the model's GroupNodePath), if any.</summary>
        public IEnumerable<Group> ContainingGroups
        {
            get
            {
                var model = Diagram?.Model as IPartsSource;
                object group = model == null || Data == null ? null : model.GroupOf(Data);
                return Diagram?.PartManager?.FindNodeForData(group, Diagram.Model) is Group g ? new[] { g } : Enumerable.Empty<Group>();
            }
        }

        public static string GetPortId(DependencyObject element) => (string)element?.GetValue(PortIdProperty);

        public static Spot GetFromSpot(DependencyObject element) => element == null ? Spot.None : (Spot)element.GetValue(FromSpotProperty);

        public static Spot GetToSpot(DependencyObject element) => element == null ? Spot.None : (Spot)element.GetValue(ToSpotProperty);

        /// <summary>The element in this node whose port id is the given one (the node itself for a null or empty id when <paramref name="orself"/>).</summary>
        public FrameworkElement FindPort(string portid, bool orself = true)
        {
            if (string.IsNullOrEmpty(portid))
            {
                return orself ? this : null;
            }

            return Descendants(this).OfType<FrameworkElement>().FirstOrDefault(e => GetPortId(e) == portid) ?? (orself ? this : null);
        }

        public void Move(Point newpos, bool animated)
        {
            Location = newpos;
        }
    }

    public class Group : Node
    {
    }

    public class Link : Part
    {
        private Route route;

        public Link()
        {
            Route = new Route();
        }

        public Node FromNode { get; set; }

        public Node ToNode { get; set; }

        public FrameworkElement FromPort { get; set; }

        public FrameworkElement ToPort { get; set; }

        public Shape Path { get; set; }

        public Route Route
        {
            get => route;
            set
            {
                route = value;
                if (route != null)
                {
                    route.Link = this;
                }
            }
        }

        public bool CanReshape() => true;

        public Node GetOtherNode(Node node) => node == FromNode ? ToNode : node == ToNode ? FromNode : null;

        public FrameworkElement GetOtherPort(FrameworkElement port) => port == FromPort ? ToPort : port == ToPort ? FromPort : null;
    }

    /// <summary>A temporary part decorating another part's element, such as a tool's handles.</summary>
    public class Adornment : Node
    {
        public FrameworkElement AdornedElement { get; set; }

        public Spot LocationSpot { get; set; }

        public void Remeasure()
        {
            InvalidateMeasure();
        }
    }
}
