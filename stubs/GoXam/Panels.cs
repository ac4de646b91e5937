// Stand-in for Northwoods GoXam, not the real one: panels, the link shape and the tool handle shape.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Northwoods.GoXam
{
    public enum NodeFigure
    {
        Rectangle,
        Decision,
        Triangle,
    }

    /// <summary>A panel whose figure is chosen per element.</summary>
    public class NodePanel : Panel
    {
        public static readonly DependencyProperty FigureProperty = DependencyProperty.RegisterAttached("Figure", typeof(NodeFigure), typeof(NodePanel));

        public static void SetFigure(DependencyObject d, NodeFigure value) => d.SetValue(FigureProperty, value);
    }

    /// <summary>A panel placing its children along a link route: at a segment (Index) and a fraction of it (Fraction).</summary>
    public class LinkPanel : Panel
    {
        public static readonly DependencyProperty IndexProperty = DependencyProperty.RegisterAttached("Index", typeof(int), typeof(LinkPanel));
        public static readonly DependencyProperty FractionProperty = DependencyProperty.RegisterAttached("Fraction", typeof(double), typeof(LinkPanel));

        public static int GetIndex(DependencyObject d) => (int)d.GetValue(IndexProperty);

        public static void SetIndex(DependencyObject d, int value) => d.SetValue(IndexProperty, value);

        public static double GetFraction(DependencyObject d) => (double)d.GetValue(FractionProperty);

        public static void SetFraction(DependencyObject d, double value) => d.SetValue(FractionProperty, value);
    }

    /// <summary>The shape of a link template that draws the link's route; there is no drawing engine, so its geometry is empty.</summary>
    public class LinkShape : Shape
    {
        protected override Geometry DefiningGeometry => Geometry.Empty;
    }

    /// <summary>A small rectangle a tool shows for the user to drag.</summary>
    public class ToolHandle : Shape
    {
        protected override Geometry DefiningGeometry => new RectangleGeometry(new Rect(0, 0, Part.Size(Width, 0), Part.Size(Height, 0)));
    }
}
