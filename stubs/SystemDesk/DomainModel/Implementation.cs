// Stand-in for the SystemDesk host framework: the in-memory domain elements behind the domain model interfaces.
// The host creates these; a test or the example creates them here.
using System.Xml;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.Implementation
{
    public abstract class SwComponentType : Identifiable, ISwComponentType
    {
        protected SwComponentType(string shortName) : base(shortName)
        {
            Ports = new ElementCollection<IPortPrototype>(this);
        }

        public ElementCollection<IPortPrototype> Ports { get; }
    }

    public class ApplicationSwComponentType : SwComponentType
    {
        public ApplicationSwComponentType(string shortName) : base(shortName) { }
    }

    public class CompositionSwComponentType : SwComponentType, ICompositionSwComponentType
    {
        public CompositionSwComponentType(string shortName) : base(shortName)
        {
            Components = new ElementCollection<ISwComponentPrototype>(this);
            Connectors = new ElementCollection<ISwConnector>(this);
            CompositionDiagrams = new ElementCollection<IGraphicalCompositionDiagram>(this);
        }

        public ElementCollection<IGraphicalCompositionDiagram> CompositionDiagrams { get; }

        public ElementCollection<ISwComponentPrototype> Components { get; }

        public ElementCollection<ISwConnector> Connectors { get; }
    }

    public class SwComponentPrototype : Identifiable, ISwComponentPrototype
    {
        public SwComponentPrototype(string shortName, ISwComponentType type = null) : base(shortName)
        {
            TypeTref = new Reference<ISwComponentType>(this, nameof(TypeTref));
            TypeTref.Set(type);
        }

        public Reference<ISwComponentType> TypeTref { get; }
    }

    public class PortInterface : Identifiable, IPortInterface
    {
        public PortInterface(string shortName, bool isService = false) : base(shortName)
        {
            IsService = new Property<BooleanValueVariationPoint>(this, nameof(IsService), new BooleanValueVariationPoint(isService));
            ServiceKind = new Property<ServiceProviderEnum>(this, nameof(ServiceKind));
        }

        public Property<BooleanValueVariationPoint> IsService { get; }

        public Property<ServiceProviderEnum> ServiceKind { get; }
    }

    public abstract class PortPrototype : Identifiable, IPortPrototype
    {
        protected PortPrototype(string shortName) : base(shortName) { }

        protected abstract Reference<IPortInterface> InterfaceTref { get; }

        public IPortInterface GetInterface() => InterfaceTref.Value;
    }

    public class PPortPrototype : PortPrototype, IPPortPrototype
    {
        public PPortPrototype(string shortName, IPortInterface portInterface = null) : base(shortName)
        {
            ProvidedInterfaceTref = new Reference<IPortInterface>(this, nameof(ProvidedInterfaceTref));
            ProvidedInterfaceTref.Set(portInterface);
        }

        public Reference<IPortInterface> ProvidedInterfaceTref { get; }

        protected override Reference<IPortInterface> InterfaceTref => ProvidedInterfaceTref;
    }

    public class RPortPrototype : PortPrototype, IRPortPrototype
    {
        public RPortPrototype(string shortName, IPortInterface portInterface = null) : base(shortName)
        {
            RequiredInterfaceTref = new Reference<IPortInterface>(this, nameof(RequiredInterfaceTref));
            RequiredInterfaceTref.Set(portInterface);
        }

        public Reference<IPortInterface> RequiredInterfaceTref { get; }

        protected override Reference<IPortInterface> InterfaceTref => RequiredInterfaceTref;
    }

    public class PRPortPrototype : PortPrototype, IPRPortPrototype
    {
        public PRPortPrototype(string shortName, IPortInterface portInterface = null) : base(shortName)
        {
            ProvidedRequiredInterfaceTref = new Reference<IPortInterface>(this, nameof(ProvidedRequiredInterfaceTref));
            ProvidedRequiredInterfaceTref.Set(portInterface);
        }

        public Reference<IPortInterface> ProvidedRequiredInterfaceTref { get; }

        protected override Reference<IPortInterface> InterfaceTref => ProvidedRequiredInterfaceTref;
    }

    /// <summary>Connects a provided port of one component prototype with a required port of another.</summary>
    public class AssemblySwConnector : Identifiable, IAssemblySwConnector
    {
        public AssemblySwConnector(string shortName, ISwComponentPrototype provider, IPortPrototype providedPort, ISwComponentPrototype requester, IPortPrototype requiredPort)
            : base(shortName)
        {
            ProviderIref = new Property<PPortInCompositionInstanceRef>(this, nameof(ProviderIref), new PPortInCompositionInstanceRef(provider, providedPort));
            RequesterIref = new Property<RPortInCompositionInstanceRef>(this, nameof(RequesterIref), new RPortInCompositionInstanceRef(requester, requiredPort));
        }

        public Property<PPortInCompositionInstanceRef> ProviderIref { get; }

        public Property<RPortInCompositionInstanceRef> RequesterIref { get; }

        public IPortPrototype GetLeftPortPrototype() => ProviderIref.Value?.TargetPPortRef.Value;

        public IPortPrototype GetRightPortPrototype() => RequesterIref.Value?.TargetRPortRef.Value;

        public ISwComponentPrototype GetLeftComponentPrototype() => ProviderIref.Value?.ContextComponentRef.Value;

        public ISwComponentPrototype GetRightComponentPrototype() => RequesterIref.Value?.ContextComponentRef.Value;
    }

    /// <summary>Connects a port of the composition with a port of one of its component prototypes.</summary>
    public class DelegationSwConnector : Identifiable, IDelegationSwConnector
    {
        public DelegationSwConnector(string shortName, IPortPrototype outerPort, ISwComponentPrototype innerComponent, IPortPrototype innerPort)
            : base(shortName)
        {
            OuterPortRef = new Property<IPortPrototype>(this, nameof(OuterPortRef), outerPort);
            PortInCompositionInstanceRef inner = outerPort is IRPortPrototype
                ? new RPortInCompositionInstanceRef(innerComponent, innerPort)
                : (PortInCompositionInstanceRef)new PPortInCompositionInstanceRef(innerComponent, innerPort);
            InnerPortIref = new Property<PortInCompositionInstanceRef>(this, nameof(InnerPortIref), inner);
        }

        public Property<PortInCompositionInstanceRef> InnerPortIref { get; }

        public Property<IPortPrototype> OuterPortRef { get; }

        private bool OuterRequires => OuterPortRef.Value is IRPortPrototype;

        public IPortPrototype GetLeftPortPrototype() => OuterRequires ? OuterPortRef.Value : InnerPortIref.Value?.TargetPort;

        public IPortPrototype GetRightPortPrototype() => OuterRequires ? InnerPortIref.Value?.TargetPort : OuterPortRef.Value;

        public ISwComponentPrototype GetLeftComponentPrototype() => OuterRequires ? null : InnerPortIref.Value?.ContextComponentRef.Value;

        public ISwComponentPrototype GetRightComponentPrototype() => OuterRequires ? InnerPortIref.Value?.ContextComponentRef.Value : null;
    }

    /// <summary>Connects a required port of the composition directly with one of its provided ports.</summary>
    public class PassThroughSwConnector : Identifiable, IPassThroughSwConnector
    {
        public PassThroughSwConnector(string shortName, IPortPrototype providedOuterPort, IPortPrototype requiredOuterPort) : base(shortName)
        {
            ProvidedOuterPortRef = new Property<IPortPrototype>(this, nameof(ProvidedOuterPortRef), providedOuterPort);
            RequiredOuterPortRef = new Property<IPortPrototype>(this, nameof(RequiredOuterPortRef), requiredOuterPort);
        }

        public Property<IPortPrototype> ProvidedOuterPortRef { get; }

        public Property<IPortPrototype> RequiredOuterPortRef { get; }

        public IPortPrototype GetLeftPortPrototype() => RequiredOuterPortRef.Value;

        public IPortPrototype GetRightPortPrototype() => ProvidedOuterPortRef.Value;

        public ISwComponentPrototype GetLeftComponentPrototype() => null;

        public ISwComponentPrototype GetRightComponentPrototype() => null;
    }

    public class GraphicalCompositionDiagram : Identifiable, IGraphicalCompositionDiagram
    {
        public GraphicalCompositionDiagram(string shortName) : base(shortName)
        {
            DiagramXmlDocument = new Property<XmlDocument>(this, nameof(DiagramXmlDocument));
        }

        public Property<XmlDocument> DiagramXmlDocument { get; }

        public ICompositionSwComponentType Composition => Owner as ICompositionSwComponentType;
    }
}
