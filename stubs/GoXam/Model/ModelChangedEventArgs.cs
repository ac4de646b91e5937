// Stand-in for Northwoods GoXam, not the real one: model change notifications.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Northwoods.GoXam.Model
{
    /// <summary>The kind of a model change. The model raises Property and the Added/Removed kinds; the others are raised by callers.</summary>
    public enum ModelChange
    {
        Property,
        AddedNode,
        RemovedNode,
        AddedLink,
        RemovedLink,
        ChangeLinkRouting,
        EnabilityChanged,
        LinkLabelInserted,
        PartInserted,
        RelayoutNode,
        RemoveNode,
        UpdateCanvas,
        UpdateNodeStyle,
        UpdateNodeTemplate,
        AddNode,
        ChangedLink,
        ChangedNode,
    }

    public class ModelChangedEventArgs : PropertyChangedEventArgs
    {
        public ModelChangedEventArgs() : base(null)
        {
        }

        public ModelChangedEventArgs(string propertyName, object data, object oldValue, object newValue) : base(propertyName)
        {
            Data = data;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public IDiagramModel Model { get; set; }

        public ModelChange Change { get; set; }

        public object Data { get; set; }

        public object OldValue { get; set; }

        public object NewValue { get; set; }
    }

    /// <summary>Data that can set a property back (undo) or forth (redo) from a recorded change.</summary>
    public interface IChangeDataValue
    {
        void ChangeDataValue(ModelChangedEventArgs e, bool undo);
    }

    /// <summary>What the diagram's part manager reads from a model: a link's ends, a node's group.</summary>
    internal interface IPartsSource
    {
        bool IsGroup(object nodedata);

        object GroupOf(object nodedata);

        object FromNode(object linkdata);

        object ToNode(object linkdata);

        object FromPort(object linkdata);

        object ToPort(object linkdata);
    }

    public interface IDiagramModel
    {
        event EventHandler<ModelChangedEventArgs> Changed;

        IEnumerable NodesSource { get; set; }

        IEnumerable LinksSource { get; }

        bool Modifiable { get; set; }

        bool IsInTransaction { get; }

        void RaiseChanged(ModelChangedEventArgs e);

        bool StartTransaction(string name);

        bool CommitTransaction(string name);

        IEnumerable<object> GetFromNodesForNode(object nodedata);

        void RemoveNode(object nodedata);

        bool IsLinked(object fromdata, object fromparam, object todata, object toparam);

        IEnumerable<object> GetToNodesForNode(object nodedata);
    }
}
