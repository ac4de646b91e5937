// Stand-in for the SystemDesk host framework (the graphical diagram elements of the domain model), not the real one.
using System.Xml;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.Diagrams
{
    /// <summary>A diagram of the model; what it shows and how is kept in its diagram XML document.</summary>
    public interface IGraphicalDiagram : IIdentifiable
    {
        Property<XmlDocument> DiagramXmlDocument { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.Diagram
{
    using torneTec.SystemDesk.DomainModel.Diagrams;

    public interface IGraphicalCompositionDiagram : IGraphicalDiagram
    {
        ICompositionSwComponentType Composition { get; }
    }
}
