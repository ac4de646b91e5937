// Stand-in for the SystemDesk host framework (the graphical diagram elements of the domain model), not the real one.
using System.Xml;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.Diagrams
{
    /// <summary>A diagram of the model; what it shows and how is kept in its diagram XML document.</summary>
    public interface IGraphicalDiagram : IIdentifiable
    {
        Property<XmlDocument> DiagramXmlDocument { get; }

        new Property<string> Name { get; }

        Property<string> BackgroundColor { get; }

        Property<float> GridSize { get; }

        Property<bool> ShowGrid { get; }

        Property<bool> SnapToGrid { get; }

        Property<float> ZoomFactor { get; }

        Property<float> PageWidth { get; }

        Property<float> PageHeight { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.Diagram
{
    using torneTec.SystemDesk.DomainModel.Diagrams;

    public interface IGraphicalCompositionDiagram : IGraphicalDiagram
    {
        ICompositionSwComponentType Composition { get; }
    }

    /// <summary>A composition diagram that shows the service connections of an ECU configuration.</summary>
    public interface IGraphicalServiceConnectionDiagram : IGraphicalCompositionDiagram
    {
    }

    public interface IGraphicalComponentDiagram : IGraphicalDiagram
    {
        ISwComponentType SoftwareComponent { get; }
    }

    /// <summary>The ECU configuration a service connection diagram belongs to.</summary>
    public interface IEcuConfiguration : IIdentifiable
    {
        Property<torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.SwComponentTypeSubtypes.AsyncReasonEnum> AsyncReason { get; }

        /// <summary>The composition that shows the ECU's software flat.</summary>
        ICompositionSwComponentType GetEcuFlatViewType();

        /// <summary>True when the element was derived from the source system rather than added on the ECU.</summary>
        bool IsDerivedFromSourceSystem(IIdentifiable element);
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.SwComponentTypeSubtypes
{
    using torneTec.SystemDesk.DomainModel.Diagram;
    using torneTec.SystemDesk.DomainModel.Implementation;

    /// <summary>Why the ECU's software is not in step with the system.</summary>
    public enum AsyncReasonEnum { None }

    public static class EcuSystemGenerator
    {
        /// <summary>Brings the ECU's software in step with the system.</summary>
        public static void UpdateOrCreateEcuSystem(IEcuConfiguration ecuConfiguration, object options) => ecuConfiguration.AsyncReason.Set(AsyncReasonEnum.None);
    }
}
