// Stand-in for Northwoods GoXam, not the real one: the parts of a diagram (nodes, links, adornments).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Northwoods.GoXam.Model;

namespace Northwoods.GoXam
{
    /// <summary>
    /// A diagram element showing one data object (<see cref="Data"/>). There is no rendering: bounds come from Position and size.
    /// The part's settings (resizable, reshapable) are attached properties of its template's root, <see cref="VisualElement"/>.
    /// </summary>
    public class Part : ContentControl
    {
        public static readonly DependencyProperty ResizableProperty = DependencyProperty.RegisterAttached("Resizable", typeof(bool), typeof(Part));
        public static readonly DependencyProperty ReshapableProperty = DependencyProperty.RegisterAttached("Reshapable", typeof(bool), typeof(Part));
        public static readonly DependencyProperty TextEditableProperty = DependencyProperty.RegisterAttached("TextEditable", typeof(bool), typeof(Part));

        /// <summary>Layer, visible and in-bounds settings as markup sets them on a template's root; the stand-in keeps them, its own properties below don't read them.</summary>
        public static readonly DependencyProperty LayerNameProperty = DependencyProperty.RegisterAttached("LayerName", typeof(string), typeof(Part), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.RegisterAttached("Visible", typeof(bool), typeof(Part), new PropertyMetadata(true));
        public static readonly DependencyProperty InDiagramBoundsProperty = DependencyProperty.RegisterAttached("InDiagramBounds", typeof(bool), typeof(Part), new PropertyMetadata(true));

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

        /// <summary>The root element of the part's template (the part itself when it has none).</summary>
        public FrameworkElement VisualElement => Descendants(this).OfType<FrameworkElement>().FirstOrDefault(e => !(e is ContentPresenter)) ?? this;

        public static bool GetResizable(DependencyObject d) => (bool)d.GetValue(ResizableProperty);

        public static void SetResizable(DependencyObject d, bool value) => d.SetValue(ResizableProperty, value);

        public static bool GetReshapable(DependencyObject d) => (bool)d.GetValue(ReshapableProperty);

        public static void SetReshapable(DependencyObject d, bool value) => d.SetValue(ReshapableProperty, value);

        public static bool GetTextEditable(DependencyObject d) => (bool)d.GetValue(TextEditableProperty);

        public static void SetTextEditable(DependencyObject d, bool value) => d.SetValue(TextEditableProperty, value);

        public static void SetLayerName(DependencyObject d, string value) => d.SetValue(LayerNameProperty, value);

        public static void SetVisible(DependencyObject d, bool value) => d.SetValue(VisibleProperty, value);

        public static void SetInDiagramBounds(DependencyObject d, bool value) => d.SetValue(InDiagramBoundsProperty, value);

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

        public bool CanResize() => GetResizable(VisualElement);

        /// <summary>The first element below this part (its template's elements, else its logical children) that the predicate accepts.</summary>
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

        /// <summary>The elements below the root: its template's elements (visual tree) when it has a template, else its logical children.</summary>
        internal static IEnumerable<DependencyObject> Descendants(DependencyObject root)
        {
            (root as FrameworkElement)?.ApplyTemplate();
            int count = root is Visual ? VisualTreeHelper.GetChildrenCount(root) : 0;
            IEnumerable children = count > 0 ? Enumerable.Range(0, count).Select(i => VisualTreeHelper.GetChild(root, i)) : LogicalTreeHelper.GetChildren(root);
            foreach (object child in children)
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
        public static readonly DependencyProperty LinkableFromProperty = DependencyProperty.RegisterAttached("LinkableFrom", typeof(bool), typeof(Node));
        public static readonly DependencyProperty LinkableToProperty = DependencyProperty.RegisterAttached("LinkableTo", typeof(bool), typeof(Node));
        public static readonly DependencyProperty LocationProperty = DependencyProperty.RegisterAttached("Location", typeof(Point), typeof(Node));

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

        public static void SetPortId(DependencyObject element, string value) => element.SetValue(PortIdProperty, value);

        public static Spot GetFromSpot(DependencyObject element) => element == null ? Spot.None : (Spot)element.GetValue(FromSpotProperty);

        public static void SetFromSpot(DependencyObject element, Spot value) => element.SetValue(FromSpotProperty, value);

        public static Spot GetToSpot(DependencyObject element) => element == null ? Spot.None : (Spot)element.GetValue(ToSpotProperty);

        public static void SetToSpot(DependencyObject element, Spot value) => element.SetValue(ToSpotProperty, value);

        public static bool GetLinkableFrom(DependencyObject element) => (bool)element.GetValue(LinkableFromProperty);

        public static void SetLinkableFrom(DependencyObject element, bool value) => element.SetValue(LinkableFromProperty, value);

        public static bool GetLinkableTo(DependencyObject element) => (bool)element.GetValue(LinkableToProperty);

        public static void SetLinkableTo(DependencyObject element, bool value) => element.SetValue(LinkableToProperty, value);

        /// <summary>The template root's location setting; the stand-in's part manager keeps node positions from the data's Location itself.</summary>
        public static Point GetLocation(DependencyObject element) => (Point)element.GetValue(LocationProperty);

        public static void SetLocation(DependencyObject element, Point value) => element.SetValue(LocationProperty, value);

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
        /// <summary>The route a link template declares on its root.</summary>
        public static readonly DependencyProperty RouteProperty = DependencyProperty.RegisterAttached("Route", typeof(Route), typeof(Link));

        private Route route;

        public Link()
        {
            Route = new Route();
        }

        public Node FromNode { get; set; }

        public Node ToNode { get; set; }

        public FrameworkElement FromPort { get; set; }

        public FrameworkElement ToPort { get; set; }

        /// <summary>The shape in the link's template that draws the route.</summary>
        public Shape Path => Descendants(this).OfType<LinkShape>().FirstOrDefault();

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

        public static Route GetRoute(DependencyObject d) => (Route)d.GetValue(RouteProperty);

        public static void SetRoute(DependencyObject d, Route value) => d.SetValue(RouteProperty, value);

        public bool CanReshape() => GetReshapable(VisualElement);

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
