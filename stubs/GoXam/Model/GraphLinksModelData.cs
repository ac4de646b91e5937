// Stand-in for Northwoods GoXam, not the real one: node data and link data for a GraphLinksModel.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Xml.Linq;

namespace Northwoods.GoXam.Model
{
    /// <summary>
    /// Node data and link data that raise PropertyChanged, carrying a ModelChangedEventArgs with
    /// the property name, old value and new value, whenever a property setter changes a field; Set
    /// compares with EqualityComparer&lt;T&gt;.Default, so assigning an equal value raises nothing.
    /// Clone makes a memberwise copy and clears the copy's PropertyChanged subscribers, so handlers
    /// attached to the original do not fire for the copy. MakeXElement and LoadFromXElement move
    /// the same named properties to and from XML attributes through XHelper, passing each
    /// property's default value.
    /// </summary>
    internal interface IXElementData
    {
        XElement MakeXElement(XName n);

        void LoadFromXElement(XElement e);
    }

    /// <summary>Common part of node data and link data: change notification, copying.</summary>
    public abstract class GraphLinksModelData : INotifyPropertyChanged, ICloneable, IXElementData
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual object Clone()
        {
            var copy = (GraphLinksModelData)MemberwiseClone();
            copy.PropertyChanged = null;
            return copy;
        }

        public abstract XElement MakeXElement(XName n);

        public abstract void LoadFromXElement(XElement e);

        public virtual void OnPropertyChanged(ModelChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        protected void RaisePropertyChanged(string pname, object oldval, object newval)
        {
            OnPropertyChanged(new ModelChangedEventArgs(pname, this, oldval, newval));
        }

        private protected void Set<T>(ref T field, T value, string pname)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                T old = field;
                field = value;
                RaisePropertyChanged(pname, old, value);
            }
        }
    }

    public class GraphLinksModelNodeData<NodeKey> : GraphLinksModelData
    {
        private NodeKey key;
        private string category = string.Empty;
        private string text = string.Empty;
        private Point location;
        private NodeKey subGraphKey;
        private bool isSubGraph;

        public NodeKey Key { get => key; set => Set(ref key, value, "Key"); }

        public string Category { get => category; set => Set(ref category, value, "Category"); }

        public string Text { get => text; set => Set(ref text, value, "Text"); }

        public Point Location { get => location; set => Set(ref location, value, "Location"); }

        public NodeKey SubGraphKey { get => subGraphKey; set => Set(ref subGraphKey, value, "SubGraphKey"); }

        public bool IsSubGraph { get => isSubGraph; set => Set(ref isSubGraph, value, "IsSubGraph"); }

        public override XElement MakeXElement(XName n)
        {
            return new XElement(
                n,
                XHelper.Attribute("Key", Key, default(NodeKey)),
                XHelper.Attribute("Category", Category, string.Empty),
                XHelper.Attribute("Text", Text, string.Empty),
                XHelper.Attribute("Location", Location, default(Point)),
                XHelper.Attribute("SubGraphKey", SubGraphKey, default(NodeKey)),
                XHelper.Attribute("IsSubGraph", IsSubGraph, false));
        }

        public override void LoadFromXElement(XElement e)
        {
            Key = XHelper.Read("Key", e, default(NodeKey));
            Category = XHelper.Read("Category", e, string.Empty);
            Text = XHelper.Read("Text", e, string.Empty);
            Location = XHelper.Read("Location", e, default(Point));
            SubGraphKey = XHelper.Read("SubGraphKey", e, default(NodeKey));
            IsSubGraph = XHelper.Read("IsSubGraph", e, false);
        }
    }

    public class GraphLinksModelLinkData<NodeKey, PortKey> : GraphLinksModelData
    {
        private NodeKey from;
        private NodeKey to;
        private PortKey fromPort;
        private PortKey toPort;
        private string category = string.Empty;
        private string text = string.Empty;
        private IEnumerable<Point> points;

        public GraphLinksModelLinkData(NodeKey from, PortKey fromport, NodeKey to, PortKey toport)
        {
            this.from = from;
            fromPort = fromport;
            this.to = to;
            toPort = toport;
        }

        public NodeKey From { get => from; set => Set(ref from, value, "From"); }

        public NodeKey To { get => to; set => Set(ref to, value, "To"); }

        public PortKey FromPort { get => fromPort; set => Set(ref fromPort, value, "FromPort"); }

        public PortKey ToPort { get => toPort; set => Set(ref toPort, value, "ToPort"); }

        public string Category { get => category; set => Set(ref category, value, "Category"); }

        public string Text { get => text; set => Set(ref text, value, "Text"); }

        /// <summary>The route's points in model coordinates, or null when the route is computed.</summary>
        public IEnumerable<Point> Points { get => points; set => Set(ref points, value, "Points"); }

        public override XElement MakeXElement(XName n)
        {
            return new XElement(
                n,
                XHelper.Attribute("From", From, default(NodeKey)),
                XHelper.Attribute("FromPort", FromPort, default(PortKey)),
                XHelper.Attribute("To", To, default(NodeKey)),
                XHelper.Attribute("ToPort", ToPort, default(PortKey)),
                XHelper.Attribute("Category", Category, string.Empty),
                XHelper.Attribute("Text", Text, string.Empty),
                XHelper.Attribute("Points", Points, null));
        }

        public override void LoadFromXElement(XElement e)
        {
            From = XHelper.Read("From", e, default(NodeKey));
            FromPort = XHelper.Read("FromPort", e, default(PortKey));
            To = XHelper.Read("To", e, default(NodeKey));
            ToPort = XHelper.Read("ToPort", e, default(PortKey));
            Category = XHelper.Read("Category", e, string.Empty);
            Text = XHelper.Read("Text", e, string.Empty);
            Points = XHelper.Read<IEnumerable<Point>>("Points", e, null);
        }
    }
}
