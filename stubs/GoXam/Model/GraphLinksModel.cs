// Stand-in for Northwoods GoXam, not the real one: an in-memory graph model of node data and link data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Northwoods.GoXam.Model
{
    /// <summary>Reads and writes a data object's property by name (the most derived one when hidden).</summary>
    internal static class DataProperty
    {
        public static object Read(object data, string name)
        {
            return Find(data, name)?.GetValue(data);
        }

        /// <summary>Sets the property when it exists, is writable and takes the value.</summary>
        public static void Write(object data, string name, object value)
        {
            PropertyInfo property = Find(data, name);
            if (property != null && property.CanWrite && (value == null ? !property.PropertyType.IsValueType : property.PropertyType.IsInstanceOfType(value)))
            {
                property.SetValue(data, value);
            }
        }

        private static PropertyInfo Find(object data, string name)
        {
            return string.IsNullOrEmpty(name) ? null : data?.GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
        }
    }

    /// <summary>
    /// Holds node data and link data in observable collections. A node's key is read from the property named by
    /// <see cref="NodeKeyPath"/>; a link's ends from its From, To, FromPort and ToPort properties.
    /// </summary>
    public class GraphLinksModel<NodeType, NodeKey, PortKey, LinkType> : IDiagramModel, IPartsSource
        where NodeType : class
        where LinkType : class
    {
        private int transactions;
        private IEnumerable nodesSource;
        private IEnumerable linksSource;

        public GraphLinksModel()
        {
            NodeKeyPath = "Key";
            NodesSource = new ObservableCollection<NodeType>();
            LinksSource = new ObservableCollection<LinkType>();
        }

        public event EventHandler<ModelChangedEventArgs> Changed;

        public string NodeKeyPath { get; set; }

        public string NodeIsGroupPath { get; set; }

        public string GroupNodePath { get; set; }

        public bool Modifiable { get; set; }

        public bool HasUndoManager { get; set; }

        public bool IsInTransaction => transactions > 0;

        /// <summary>The node data; setting it to a collection that raises CollectionChanged lets the model follow later changes.</summary>
        public IEnumerable NodesSource
        {
            get => nodesSource;
            set => Replace(ref nodesSource, value, OnNodesChanged, HandleNodePropertyChanged);
        }

        public IEnumerable LinksSource
        {
            get => linksSource;
            set => Replace(ref linksSource, value, OnLinksChanged, HandleLinkPropertyChanged);
        }

        public NodeType FindNodeByKey(NodeKey key)
        {
            return Nodes.FirstOrDefault(n => EqualityComparer<NodeKey>.Default.Equals(FindKeyForNode(n), key));
        }

        private NodeKey FindKeyForNode(NodeType nodedata)
        {
            return (NodeKey)Read(nodedata, NodeKeyPath);
        }

        public void AddNode(NodeType nodedata)
        {
            InsertNode(nodedata);
        }

        /// <summary>Removes the node data and the links connected to it.</summary>
        public void RemoveNode(NodeType nodedata)
        {
            DeleteNode(nodedata);
        }

        public void AddLink(LinkType linkdata)
        {
            Collection(linksSource).Add(linkdata);
        }

        /// <summary>Makes a link data object between the two nodes and ports (see <see cref="InsertLink"/>) and adds it.</summary>
        public LinkType AddLink(NodeType fromdata, PortKey fromparam, NodeType todata, PortKey toparam)
        {
            LinkType link = InsertLink(fromdata, fromparam, todata, toparam);
            AddLink(link);
            return link;
        }

        public void RemoveLink(LinkType linkdata)
        {
            DeleteLink(linkdata);
        }

        /// <summary>Whether a link goes from the node's port to the other node's port.</summary>
        public bool IsLinked(NodeType fromdata, PortKey fromparam, NodeType todata, PortKey toparam)
        {
            return Links.Any(l => IsFrom(l, fromdata) && IsTo(l, todata) && Equals(Read(l, "FromPort"), fromparam) && Equals(Read(l, "ToPort"), toparam));
        }

        public IEnumerable<LinkType> GetLinksForNode(NodeType nodedata)
        {
            return Links.Where(l => IsFrom(l, nodedata) || IsTo(l, nodedata)).ToList();
        }

        /// <summary>The links coming into the node (the node is their To end).</summary>
        public IEnumerable<LinkType> GetFromLinksForNode(NodeType nodedata)
        {
            return Links.Where(l => IsTo(l, nodedata)).ToList();
        }

        /// <summary>The links going out of the node (the node is their From end).</summary>
        public IEnumerable<LinkType> GetToLinksForNode(NodeType nodedata)
        {
            return Links.Where(l => IsFrom(l, nodedata)).ToList();
        }

        /// <summary>The nodes at the From end of the links coming into the node.</summary>
        public IEnumerable<NodeType> GetFromNodesForNode(NodeType nodedata)
        {
            return GetFromNodesForNode(nodedata, null);
        }

        /// <summary>The nodes at the From end of the links coming into the node at a port the filter accepts.</summary>
        public IEnumerable<NodeType> GetFromNodesForNode(NodeType nodedata, Predicate<PortKey> portFilter)
        {
            return GetFromLinksForNode(nodedata).Where(l => portFilter == null || portFilter((PortKey)Read(l, "ToPort")))
                .Select(GetFromNodeForLink).Where(n => n != null).Distinct().ToList();
        }

        /// <summary>The nodes at the To end of the links going out of the node.</summary>
        public IEnumerable<NodeType> GetToNodesForNode(NodeType nodedata)
        {
            return GetToNodesForNode(nodedata, null);
        }

        /// <summary>The nodes at the To end of the links going out of the node at a port the filter accepts.</summary>
        public IEnumerable<NodeType> GetToNodesForNode(NodeType nodedata, Predicate<PortKey> portFilter)
        {
            return GetToLinksForNode(nodedata).Where(l => portFilter == null || portFilter((PortKey)Read(l, "FromPort")))
                .Select(GetToNodeForLink).Where(n => n != null).Distinct().ToList();
        }

        public NodeType GetFromNodeForLink(LinkType linkdata)
        {
            return FindNodeByKey((NodeKey)Read(linkdata, "From"));
        }

        public NodeType GetToNodeForLink(LinkType linkdata)
        {
            return FindNodeByKey((NodeKey)Read(linkdata, "To"));
        }

        public bool StartTransaction(string name)
        {
            transactions++;
            return true;
        }

        public bool CommitTransaction(string name)
        {
            if (transactions == 0)
            {
                return false;
            }

            transactions--;
            return true;
        }

        public void RaiseChanged(ModelChangedEventArgs e)
        {
            Changed?.Invoke(this, e);
        }

        /// <summary>Writes each node of type N and each link of type L as an element under a new root element.</summary>
        public XElement Save<N, L>(XName rootname, XName nodename, XName linkname)
            where N : NodeType
            where L : LinkType
        {
            var root = new XElement(rootname);
            root.Add(Nodes.OfType<N>().OfType<IXElementData>().Select(n => n.MakeXElement(nodename)));
            root.Add(Links.OfType<L>().OfType<IXElementData>().Select(l => l.MakeXElement(linkname)));
            return root;
        }

        IEnumerable<object> IDiagramModel.GetFromNodesForNode(object nodedata)
        {
            return nodedata is NodeType n ? GetFromNodesForNode(n) : Enumerable.Empty<object>();
        }

        void IDiagramModel.RemoveNode(object nodedata)
        {
            if (nodedata is NodeType n)
            {
                RemoveNode(n);
            }
        }

        bool IDiagramModel.IsLinked(object fromdata, object fromparam, object todata, object toparam)
        {
            return fromdata is NodeType f && todata is NodeType t && fromparam is PortKey fp && toparam is PortKey tp && IsLinked(f, fp, t, tp);
        }

        IEnumerable<object> IDiagramModel.GetToNodesForNode(object nodedata)
        {
            return nodedata is NodeType n ? GetToNodesForNode(n) : Enumerable.Empty<object>();
        }

        bool IPartsSource.IsGroup(object nodedata) => Read(nodedata, NodeIsGroupPath) is bool b && b;

        object IPartsSource.GroupOf(object nodedata) => Read(nodedata, GroupNodePath) is NodeKey k ? FindNodeByKey(k) : null;

        object IPartsSource.FromNode(object linkdata) => linkdata is LinkType l ? GetFromNodeForLink(l) : null;

        object IPartsSource.ToNode(object linkdata) => linkdata is LinkType l ? GetToNodeForLink(l) : null;

        object IPartsSource.FromPort(object linkdata) => Read(linkdata, "FromPort");

        object IPartsSource.ToPort(object linkdata) => Read(linkdata, "ToPort");

        /// <summary>Makes the link data for <see cref="AddLink(NodeType, PortKey, NodeType, PortKey)"/>; by default a new LinkType with the ends set.</summary>
        protected virtual LinkType InsertLink(NodeType fromdata, PortKey fromparam, NodeType todata, PortKey toparam)
        {
            if (typeof(LinkType).IsAbstract || typeof(LinkType).GetConstructor(Type.EmptyTypes) == null)
            {
                throw new InvalidOperationException("InsertLink must be overridden: " + typeof(LinkType) + " has no public parameterless constructor.");
            }

            var link = Activator.CreateInstance<LinkType>();
            Write(link, "From", FindKeyForNode(fromdata));
            Write(link, "FromPort", fromparam);
            Write(link, "To", FindKeyForNode(todata));
            Write(link, "ToPort", toparam);
            return link;
        }

        protected virtual void InsertNode(NodeType nodedata)
        {
            Collection(nodesSource).Add(nodedata);
        }

        protected virtual void DeleteNode(NodeType nodedata)
        {
            foreach (LinkType link in GetLinksForNode(nodedata))
            {
                DeleteLink(link);
            }

            Collection(nodesSource).Remove(nodedata);
        }

        protected virtual void DeleteLink(LinkType linkdata)
        {
            Collection(linksSource).Remove(linkdata);
        }

        /// <summary>Raises <see cref="Changed"/> for a node data property change.</summary>
        protected virtual void HandleNodePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnDataPropertyChanged(sender, e);
        }

        protected virtual void HandleLinkPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnDataPropertyChanged(sender, e);
        }

        private IEnumerable<NodeType> Nodes => nodesSource?.OfType<NodeType>() ?? Enumerable.Empty<NodeType>();

        private IEnumerable<LinkType> Links => linksSource?.OfType<LinkType>() ?? Enumerable.Empty<LinkType>();

        private static IList Collection(IEnumerable source)
        {
            return source as IList ?? throw new InvalidOperationException("The source collection cannot be modified.");
        }

        private static object Read(object data, string path) => DataProperty.Read(data, path);

        private static void Write(object data, string path, object value) => DataProperty.Write(data, path, value);

        private bool IsFrom(LinkType link, NodeType node)
        {
            return Equals(Read(link, "From"), FindKeyForNode(node));
        }

        private bool IsTo(LinkType link, NodeType node)
        {
            return Equals(Read(link, "To"), FindKeyForNode(node));
        }

        private void Replace(ref IEnumerable field, IEnumerable value, NotifyCollectionChangedEventHandler onChanged, PropertyChangedEventHandler onData)
        {
            if (field is INotifyCollectionChanged old)
            {
                old.CollectionChanged -= onChanged;
            }

            foreach (INotifyPropertyChanged data in (field ?? new object[0]).OfType<INotifyPropertyChanged>())
            {
                data.PropertyChanged -= onData;
            }

            field = value;
            foreach (INotifyPropertyChanged data in (field ?? new object[0]).OfType<INotifyPropertyChanged>())
            {
                data.PropertyChanged += onData;
            }

            if (field is INotifyCollectionChanged now)
            {
                now.CollectionChanged += onChanged;
            }
        }

        private void OnNodesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnCollectionChanged(e, ModelChange.AddedNode, ModelChange.RemovedNode, HandleNodePropertyChanged);
        }

        private void OnLinksChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnCollectionChanged(e, ModelChange.AddedLink, ModelChange.RemovedLink, HandleLinkPropertyChanged);
        }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e, ModelChange added, ModelChange removed, PropertyChangedEventHandler onData)
        {
            foreach (object item in e.OldItems ?? new object[0])
            {
                if (item is INotifyPropertyChanged data)
                {
                    data.PropertyChanged -= onData;
                }

                RaiseChanged(new ModelChangedEventArgs { Model = this, Change = removed, Data = item, OldValue = item });
            }

            foreach (object item in e.NewItems ?? new object[0])
            {
                if (item is INotifyPropertyChanged data)
                {
                    data.PropertyChanged += onData;
                }

                RaiseChanged(new ModelChangedEventArgs { Model = this, Change = added, Data = item, NewValue = item });
            }
        }

        private void OnDataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var change = e as ModelChangedEventArgs;
            RaiseChanged(new ModelChangedEventArgs(e.PropertyName, sender, change?.OldValue, change?.NewValue) { Model = this, Change = ModelChange.Property });
        }
    }
}
