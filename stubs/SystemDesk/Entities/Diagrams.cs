// Stand-in for the SystemDesk host framework (the older diagram entities, torneTec.SystemDesk.Entities.Diagram(s)),
// not the real one. A graphical diagram keeps its settings and its layout as XML.
using System.Collections.Generic;
using System.Xml;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.CustomAttributes;

namespace torneTec.SystemDesk.Entities.Diagrams
{
    public interface IGraphicalDiagram : IIdentifiable
    {
        Property<string> Name { get; }
        Property<float> ZoomFactor { get; }
        Property<float> GridSize { get; }
        Property<bool> ShowGrid { get; }
        Property<bool> SnapToGrid { get; }
        Property<XmlDocument> DiagramXmlDocument { get; }
    }

    /// <summary>A diagram of a component or a composition: its view settings and its layout.</summary>
    public abstract class GraphicalDiagram : Identifiable, IGraphicalDiagram
    {
        protected GraphicalDiagram(string name, IBaseElement owner) : base(name)
        {
            Owner = owner;
            Name = new Property<string>(this, nameof(Name), name, v => string.IsNullOrEmpty(v) ? ElementCheckResult.Refused("empty name") : ElementCheckResult.Empty);
            ZoomFactor = new Property<float>(this, nameof(ZoomFactor), 1f, v => v >= 0.1f && v <= 10f ? ElementCheckResult.Empty : ElementCheckResult.Refused("zoom out of range"));
            GridSize = new Property<float>(this, nameof(GridSize), 10f, v => v >= 1f && v <= 100f ? ElementCheckResult.Empty : ElementCheckResult.Refused("grid size out of range"));
            ShowGrid = new Property<bool>(this, nameof(ShowGrid));
            SnapToGrid = new Property<bool>(this, nameof(SnapToGrid));
            DiagramXmlDocument = new Property<XmlDocument>(this, nameof(DiagramXmlDocument));
        }

        public Property<string> Name { get; }
        public Property<float> ZoomFactor { get; }
        public Property<float> GridSize { get; }
        public Property<bool> ShowGrid { get; }
        public Property<bool> SnapToGrid { get; }
        public Property<XmlDocument> DiagramXmlDocument { get; }
    }

    public class GraphicalCompositionDiagram : GraphicalDiagram, Diagram.IGraphicalCompositionDiagram
    {
        private readonly List<StringAttribute> customStringAttributes = new List<StringAttribute>();

        public GraphicalCompositionDiagram(string name, ICompositionSwComponentType composition) : base(name, composition) { }

        public ICompositionSwComponentType Composition => Owner as ICompositionSwComponentType;

        public IEnumerable<StringAttribute> CustomStringAttributes => customStringAttributes;

        /// <summary>The layout of the diagram; setting it sets the diagram's layout property.</summary>
        public new XmlDocument DiagramXmlDocument
        {
            get => base.DiagramXmlDocument.Value;
            set => base.DiagramXmlDocument.Set(value);
        }

        public void AddCustomStringAttribute(StringAttribute attribute) => customStringAttributes.Add(attribute);

        public void RemoveCustomStringAttribute(StringAttribute attribute) => customStringAttributes.Remove(attribute);
    }

    public class GraphicalComponentDiagram : GraphicalDiagram, Diagram.IGraphicalComponentDiagram
    {
        public GraphicalComponentDiagram(string name, ISwComponentType component) : base(name, component) { }

        public ISwComponentType SoftwareComponent => Owner as ISwComponentType;
    }

    /// <summary>A set of view concept elements (the kinds of elements a view may show).</summary>
    public class ViewConceptElementSet : HashSet<System.Enum> { }
}

namespace torneTec.SystemDesk.Entities.Diagram
{
    public interface IGraphicalCompositionDiagram : Diagrams.IGraphicalDiagram
    {
        ICompositionSwComponentType Composition { get; }
    }

    public interface IGraphicalComponentDiagram : Diagrams.IGraphicalDiagram
    {
        ISwComponentType SoftwareComponent { get; }
    }
}
