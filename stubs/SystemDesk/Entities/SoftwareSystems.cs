// Stand-in for the SystemDesk host framework (the oldest entity model, torneTec.SystemDesk.Entities.SoftwareSystems,
// which the automation wrappers wrap), not the real one. Plain in-memory data.
namespace torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements
{
    public interface IInterfaceElement { }
    public interface IInterfaceElementValue { }
}

namespace torneTec.SystemDesk.Entities.Diagrams.Interfaces
{
    public interface IPortInDiagram { }
    public interface ISoftwareComponentInDiagram { }
}
