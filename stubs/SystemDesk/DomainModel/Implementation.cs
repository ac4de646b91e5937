// Stand-in for the SystemDesk host framework: the in-memory domain elements behind the domain model interfaces.
// The host creates these; a test or the example creates them here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ApplicationStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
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
            Ports = new PortPrototypeCollection(this, n => new PPortPrototype(n), n => new RPortPrototype(n), n => new PRPortPrototype(n));
            ComponentDiagram = new Containment<IGraphicalComponentDiagram>(this, nameof(ComponentDiagram), () => new GraphicalComponentDiagram(ShortName.Value + "_Diagram", this));
        }

        public PortPrototypeCollection Ports { get; }

        public Containment<IGraphicalComponentDiagram> ComponentDiagram { get; }

        /// <summary>Adds a copy of the port (same kind, interface and name, made unique).</summary>
        public IPortPrototype AddPortPrototypeCopy(IPortPrototype portPrototype)
        {
            var copy = (PortPrototype)portPrototype.CreatePasteClone();
            Ports.Add(copy);
            copy.SetUniqueName(copy.ShortName.Value);
            return copy;
        }
    }

    public abstract class AtomicSwComponentType : SwComponentType, IAtomicSwComponentType
    {
        protected AtomicSwComponentType(string shortName) : base(shortName) { }
    }

    public class ApplicationSwComponentType : AtomicSwComponentType, IApplicationSwComponentType { public ApplicationSwComponentType(string shortName) : base(shortName) { } }

    public class ParameterSwComponentType : AtomicSwComponentType, IParameterSwComponentType { public ParameterSwComponentType(string shortName) : base(shortName) { } }

    public class ComplexDeviceDriverSwComponentType : AtomicSwComponentType, IComplexDeviceDriverSwComponentType { public ComplexDeviceDriverSwComponentType(string shortName) : base(shortName) { } }

    public class EcuAbstractionSwComponentType : AtomicSwComponentType, IEcuAbstractionSwComponentType { public EcuAbstractionSwComponentType(string shortName) : base(shortName) { } }

    public class ServiceSwComponentType : AtomicSwComponentType, IServiceSwComponentType { public ServiceSwComponentType(string shortName) : base(shortName) { } }

    public class NvBlockSwComponentType : AtomicSwComponentType, INvBlockSwComponentType { public NvBlockSwComponentType(string shortName) : base(shortName) { } }

    public class SensorActuatorSwComponentType : AtomicSwComponentType, ISensorActuatorSwComponentType { public SensorActuatorSwComponentType(string shortName) : base(shortName) { } }

    public class ServiceProxySwComponentType : AtomicSwComponentType, IServiceProxySwComponentType { public ServiceProxySwComponentType(string shortName) : base(shortName) { } }

    public class AdaptiveApplicationSwComponentType : AtomicSwComponentType, IAdaptiveApplicationSwComponentType { public AdaptiveApplicationSwComponentType(string shortName) : base(shortName) { } }

    public class CompositionSwComponentType : SwComponentType, ICompositionSwComponentType
    {
        public CompositionSwComponentType(string shortName) : base(shortName)
        {
            Components = new ElementCollection<ISwComponentPrototype>(this);
            Connectors = new ElementCollection<ISwConnector>(this);
            CompositionDiagrams = new DiagramCollection<IGraphicalCompositionDiagram>(this, () => new GraphicalCompositionDiagram(ShortName.Value + "_Diagram"));
            ServiceConnectionDiagrams = new DiagramCollection<IGraphicalServiceConnectionDiagram>(this, () => new GraphicalServiceConnectionDiagram(ShortName.Value + "_ServiceDiagram"));
            DefaultDiagram = new Property<IGraphicalCompositionDiagram>(this, nameof(DefaultDiagram));
            CompositionDiagrams.CollectionChanged += (s, e) =>
            {
                if (DefaultDiagram.Value == null || !CompositionDiagrams.Contains(DefaultDiagram.Value)) DefaultDiagram.Set(CompositionDiagrams.FirstOrDefault());
            };
        }

        public ElementCollection<ISwComponentPrototype> Components { get; }

        public ElementCollection<ISwConnector> Connectors { get; }

        public DiagramCollection<IGraphicalCompositionDiagram> CompositionDiagrams { get; }

        public DiagramCollection<IGraphicalServiceConnectionDiagram> ServiceConnectionDiagrams { get; }

        public Property<IGraphicalCompositionDiagram> DefaultDiagram { get; }

        /// <summary>A composition may not contain itself, directly or deeper.</summary>
        public ElementCheckResult CheckAddNewComponentPrototype(ISwComponentType type) =>
            !CheckIsWriteable() ? CheckIsWriteable() : type == null || Contains(type, this) ? ElementCheckResult.Refused(10) : ElementCheckResult.Empty;

        public ISwComponentPrototype AddSwComponentPrototypeCopy(ISwComponentPrototype prototype)
        {
            var copy = (SwComponentPrototype)prototype.CreatePasteClone();
            Components.Add(copy);
            copy.SetUniqueName(copy.ShortName.Value);
            return copy;
        }

        public ElementCheckResult CheckAddNewPPort() => Ports.CheckAddNewPPortPrototype();

        public ElementCheckResult CheckAddNewRPort() => Ports.CheckAddNewRPortPrototype();

        public ElementCheckResult CheckAddNewPRPort() => Ports.CheckAddNewPRPortPrototype();

        /// <summary>An assembly connection joins a providing port of one prototype of this composition with a requiring port of another.</summary>
        public ElementCheckResult CheckAddNewAssemblyConnection(IPortPrototype port1, IPortPrototype port2, ISwComponentPrototype component1, ISwComponentPrototype component2)
        {
            bool valid = component1 != null && component2 != null && component1 != component2
                && Components.Contains(component1) && Components.Contains(component2)
                && HasPort(component1, port1) && HasPort(component2, port2)
                && (Provides(port1) && Requires(port2) || Provides(port2) && Requires(port1))
                && Compatible(port1, port2)
                && !Connectors.OfType<IAssemblySwConnector>().Any(c => Joins(c, port1, port2, component1, component2));
            return valid ? CheckIsWriteable() : ElementCheckResult.Refused(11);
        }

        public IAssemblySwConnector AddNewAssemblyConnection(IPortPrototype port1, IPortPrototype port2, ISwComponentPrototype component1, ISwComponentPrototype component2)
        {
            bool firstProvides = Provides(port1) && Requires(port2);
            var connector = firstProvides
                ? new AssemblySwConnector(NewConnectorName(), component1, port1, component2, port2)
                : new AssemblySwConnector(NewConnectorName(), component2, port2, component1, port1);
            return AddConnector(connector, port1, port2);
        }

        /// <summary>A delegation connection joins a port of this composition with a port of the same direction of one of its prototypes.</summary>
        public ElementCheckResult CheckAddNewDelegationConnection(IPortPrototype outerPort, IPortPrototype innerPort, ISwComponentPrototype innerComponent)
        {
            bool valid = Ports.Contains(outerPort) && innerComponent != null && Components.Contains(innerComponent) && HasPort(innerComponent, innerPort)
                && (Provides(outerPort) && Provides(innerPort) || Requires(outerPort) && Requires(innerPort))
                && Compatible(outerPort, innerPort)
                && !Connectors.OfType<IDelegationSwConnector>().Any(c => c.OuterPortRef.Value == outerPort && c.InnerPortIref.Value?.TargetPort == innerPort && c.InnerPortIref.Value.ContextComponentRef.Value == innerComponent);
            return valid ? CheckIsWriteable() : ElementCheckResult.Refused(12);
        }

        public IDelegationSwConnector AddNewDelegationConnection(IPortPrototype outerPort, IPortPrototype innerPort, ISwComponentPrototype innerComponent) =>
            AddConnector(new DelegationSwConnector(NewConnectorName(), outerPort, innerComponent, innerPort), outerPort, innerPort);

        /// <summary>A pass-through connection joins a requiring port of this composition directly with one of its providing ports.</summary>
        public ElementCheckResult CheckAddNewPassThoughtConnection(IPortPrototype port1, IPortPrototype port2)
        {
            bool valid = port1 != port2 && Ports.Contains(port1) && Ports.Contains(port2)
                && (port1 is IRPortPrototype && port2 is IPPortPrototype || port1 is IPPortPrototype && port2 is IRPortPrototype)
                && Compatible(port1, port2)
                && !Connectors.OfType<IPassThroughSwConnector>().Any(c => new IPortPrototype[] { c.ProvidedOuterPortRef.Value, c.RequiredOuterPortRef.Value }.Except(new[] { port1, port2 }).Count() == 0);
            return valid ? CheckIsWriteable() : ElementCheckResult.Refused(13);
        }

        public IPassThroughSwConnector AddNewPassThoughtConnection(IPortPrototype port1, IPortPrototype port2) =>
            port1 is IPPortPrototype
                ? AddConnector(new PassThroughSwConnector(NewConnectorName(), port1, port2), port1, port2)
                : AddConnector(new PassThroughSwConnector(NewConnectorName(), port2, port1), port1, port2);

        internal static bool Provides(IPortPrototype port) => port is IPPortPrototype || port is IPRPortPrototype;

        internal static bool Requires(IPortPrototype port) => port is IRPortPrototype || port is IPRPortPrototype;

        internal static bool Compatible(IPortPrototype port1, IPortPrototype port2) =>
            port1?.GetInterface() == null || port2?.GetInterface() == null || port1.GetInterface() == port2.GetInterface();

        private static bool HasPort(ISwComponentPrototype component, IPortPrototype port) => component.TypeTref.Value?.Ports.Contains(port) == true;

        private static bool Joins(IAssemblySwConnector c, IPortPrototype port1, IPortPrototype port2, ISwComponentPrototype component1, ISwComponentPrototype component2) =>
            c.GetLeftPortPrototype() == port1 && c.GetRightPortPrototype() == port2 && c.GetLeftComponentPrototype() == component1 && c.GetRightComponentPrototype() == component2
            || c.GetLeftPortPrototype() == port2 && c.GetRightPortPrototype() == port1 && c.GetLeftComponentPrototype() == component2 && c.GetRightComponentPrototype() == component1;

        private static bool Contains(ISwComponentType type, ICompositionSwComponentType composition) =>
            type == composition || type is ICompositionSwComponentType inner && inner.Components.Any(c => c.TypeTref.Value != null && Contains(c.TypeTref.Value, composition));

        private string NewConnectorName() => ElementNameHelper.GenerateDefaultName("SwConnector", "SwConnector", Connectors.Select(c => c.ShortName.Value));

        private T AddConnector<T>(T connector, params IPortPrototype[] ports) where T : SwConnector
        {
            Connectors.Add(connector);
            foreach (var port in ports.OfType<PortPrototype>())
            {
                port.RaiseSwConnectorAttached(connector);
            }

            return connector;
        }
    }

    public class SwComponentPrototype : Identifiable, ISwComponentPrototype
    {
        public SwComponentPrototype(string shortName, ISwComponentType type = null) : base(shortName)
        {
            TypeTref = new Reference<ISwComponentType>(this, nameof(TypeTref));
            TypeTref.Set(type);
        }

        public Reference<ISwComponentType> TypeTref { get; }

        protected override BaseElement Clone() => new SwComponentPrototype(ShortName.Value, TypeTref.Value);
    }

    public abstract class PortInterface : Identifiable, IPortInterface
    {
        protected PortInterface(string shortName, bool isService) : base(shortName)
        {
            IsService = new Property<BooleanValueVariationPoint>(this, nameof(IsService), new BooleanValueVariationPoint(isService));
            ServiceKind = new Property<ServiceProviderEnum>(this, nameof(ServiceKind));
        }

        public Property<BooleanValueVariationPoint> IsService { get; }

        public Property<ServiceProviderEnum> ServiceKind { get; }

        public virtual IEnumerable<IIdentifiable> GetInterfaceElements() => Collections.SelectMany(c => c.Children).OfType<IIdentifiable>();

        protected ElementCollection<IIdentifiable> Elements(string kind) => new ElementCollection<IIdentifiable>(this, () => new InterfaceElement(kind));
    }

    public class SenderReceiverInterface : PortInterface, ISenderReceiverInterface
    {
        public SenderReceiverInterface(string shortName, bool isService = false) : base(shortName, isService) { DataElements = Elements("DataElement"); }

        public ElementCollection<IIdentifiable> DataElements { get; }
    }

    public class ClientServerInterface : PortInterface, IClientServerInterface
    {
        public ClientServerInterface(string shortName, bool isService = false) : base(shortName, isService) { Operations = Elements("Operation"); }

        public ElementCollection<IIdentifiable> Operations { get; }
    }

    public class ModeSwitchInterface : PortInterface, IModeSwitchInterface
    {
        public ModeSwitchInterface(string shortName, bool isService = false) : base(shortName, isService)
        {
            ModeGroup = new Containment<ModeDeclarationGroupPrototype>(this, nameof(ModeGroup), () => new ModeDeclarationGroupPrototype());
        }

        public Containment<ModeDeclarationGroupPrototype> ModeGroup { get; }

        public override IEnumerable<IIdentifiable> GetInterfaceElements() => ModeGroup.Value == null ? new IIdentifiable[0] : new IIdentifiable[] { ModeGroup.Value };
    }

    public class ParameterInterface : PortInterface, IParameterInterface
    {
        public ParameterInterface(string shortName, bool isService = false) : base(shortName, isService) { Parameters = Elements("Parameter"); }

        public ElementCollection<IIdentifiable> Parameters { get; }
    }

    public class NvDataInterface : PortInterface, INvDataInterface
    {
        public NvDataInterface(string shortName, bool isService = false) : base(shortName, isService) { NvDatas = Elements("NvData"); }

        public ElementCollection<IIdentifiable> NvDatas { get; }
    }

    public class TriggerInterface : PortInterface, ITriggerInterface
    {
        public TriggerInterface(string shortName, bool isService = false) : base(shortName, isService) { Triggers = Elements("Trigger"); }

        public ElementCollection<IIdentifiable> Triggers { get; }
    }

    public class ServiceInterface : PortInterface, IServiceInterface
    {
        public ServiceInterface(string shortName) : base(shortName, true)
        {
            Methods = Elements("Method");
            Triggers = Elements("Trigger");
            Fields = Elements("Field");
            Events = Elements("Event");
        }

        public ElementCollection<IIdentifiable> Methods { get; }

        public ElementCollection<IIdentifiable> Fields { get; }

        public ElementCollection<IIdentifiable> Events { get; }

        public ElementCollection<IIdentifiable> Triggers { get; }
    }

    public class PersistencyKeyValueStorageInterface : PortInterface, IPersistencyKeyValueStorageInterface { public PersistencyKeyValueStorageInterface(string shortName) : base(shortName, true) { } }

    public class PersistencyFileStorageInterface : PortInterface, IPersistencyFileStorageInterface { public PersistencyFileStorageInterface(string shortName) : base(shortName, true) { } }

    public class SynchronizedTimeBaseProviderInterface : PortInterface, ISynchronizedTimeBaseProviderInterface { public SynchronizedTimeBaseProviderInterface(string shortName) : base(shortName, true) { } }

    public class SynchronizedTimeBaseConsumerInterface : PortInterface, ISynchronizedTimeBaseConsumerInterface { public SynchronizedTimeBaseConsumerInterface(string shortName) : base(shortName, true) { } }

    public abstract class PortPrototype : Identifiable, IPortPrototype
    {
        protected PortPrototype(string shortName) : base(shortName) { }

        public event EventHandler SwConnectorAttached;

        protected abstract Reference<IPortInterface> InterfaceTref { get; }

        public IPortInterface GetInterface() => InterfaceTref.Value;

        public ElementCheckResult CheckSetInterface(IPortInterface portInterface) => InterfaceTref.CheckSet(portInterface);

        public ElementCheckResult TrySetInterface(IPortInterface portInterface, bool checkCompatibility = true) => InterfaceTref.TrySet(portInterface);

        public bool MayCreteCompatibleConnection(bool isOuterPort, IPortPrototype other, bool otherIsOuterPort)
        {
            bool sameDirection = isOuterPort != otherIsOuterPort;
            bool directions = sameDirection
                ? CompositionSwComponentType.Provides(this) && CompositionSwComponentType.Provides(other) || CompositionSwComponentType.Requires(this) && CompositionSwComponentType.Requires(other)
                : CompositionSwComponentType.Provides(this) && CompositionSwComponentType.Requires(other) || CompositionSwComponentType.Requires(this) && CompositionSwComponentType.Provides(other);
            return other != null && other != this && directions && CompositionSwComponentType.Compatible(this, other);
        }

        internal void RaiseSwConnectorAttached(ISwConnector connector) => SwConnectorAttached?.Invoke(this, new PropagatePropertyChangedEventArgs(connector, "SwConnector"));

        protected override BaseElement Clone()
        {
            var copy = (PortPrototype)Activator.CreateInstance(GetType(), ShortName.Value, GetInterface());
            copy.SdDescription.Set(SdDescription.Value);
            return copy;
        }
    }

    public class PPortPrototype : PortPrototype, IPPortPrototype, IProvidedOuterPortRef
    {
        public PPortPrototype(string shortName, IPortInterface portInterface = null) : base(shortName)
        {
            ProvidedInterfaceTref = new Reference<IPortInterface>(this, nameof(ProvidedInterfaceTref));
            ProvidedInterfaceTref.Set(portInterface);
        }

        public Reference<IPortInterface> ProvidedInterfaceTref { get; }

        protected override Reference<IPortInterface> InterfaceTref => ProvidedInterfaceTref;
    }

    public class RPortPrototype : PortPrototype, IRPortPrototype, IRequiredOuterPortRef
    {
        public RPortPrototype(string shortName, IPortInterface portInterface = null) : base(shortName)
        {
            RequiredInterfaceTref = new Reference<IPortInterface>(this, nameof(RequiredInterfaceTref));
            RequiredInterfaceTref.Set(portInterface);
        }

        public Reference<IPortInterface> RequiredInterfaceTref { get; }

        protected override Reference<IPortInterface> InterfaceTref => RequiredInterfaceTref;
    }

    public class PRPortPrototype : PortPrototype, IPRPortPrototype, IProvidedOuterPortRef, IRequiredOuterPortRef
    {
        public PRPortPrototype(string shortName, IPortInterface portInterface = null) : base(shortName)
        {
            ProvidedRequiredInterfaceTref = new Reference<IPortInterface>(this, nameof(ProvidedRequiredInterfaceTref));
            ProvidedRequiredInterfaceTref.Set(portInterface);
        }

        public Reference<IPortInterface> ProvidedRequiredInterfaceTref { get; }

        protected override Reference<IPortInterface> InterfaceTref => ProvidedRequiredInterfaceTref;
    }

    public abstract class SwConnector : Identifiable, ISwConnector
    {
        protected SwConnector(string shortName) : base(shortName)
        {
            MappingRef = new Reference<IReferrable>(this, nameof(MappingRef));
        }

        public Reference<IReferrable> MappingRef { get; }

        public abstract IPortPrototype GetLeftPortPrototype();

        public abstract IPortPrototype GetRightPortPrototype();

        public abstract ISwComponentPrototype GetLeftComponentPrototype();

        public abstract ISwComponentPrototype GetRightComponentPrototype();

        public bool CheckCompatibility(IList<RawMessage> messages)
        {
            if (CompositionSwComponentType.Compatible(GetLeftPortPrototype(), GetRightPortPrototype()))
            {
                return true;
            }

            messages?.Add(new RawMessage(Severity.Error) { ModuleName = "Core", MainModuleNumber = 101, SubModuleNumber = 700, MessageCode = 1000, DialogFormat = DialogFormat.Simple });
            return false;
        }
    }

    /// <summary>Connects a provided port of one component prototype with a required port of another.</summary>
    public class AssemblySwConnector : SwConnector, IAssemblySwConnector
    {
        public AssemblySwConnector(string shortName, ISwComponentPrototype provider, IPortPrototype providedPort, ISwComponentPrototype requester, IPortPrototype requiredPort)
            : base(shortName)
        {
            ProviderIref = new Property<PPortInCompositionInstanceRef>(this, nameof(ProviderIref), new PPortInCompositionInstanceRef(provider, providedPort));
            RequesterIref = new Property<RPortInCompositionInstanceRef>(this, nameof(RequesterIref), new RPortInCompositionInstanceRef(requester, requiredPort));
        }

        public Property<PPortInCompositionInstanceRef> ProviderIref { get; }

        public Property<RPortInCompositionInstanceRef> RequesterIref { get; }

        public override IPortPrototype GetLeftPortPrototype() => ProviderIref.Value?.TargetPPortRef.Value;

        public override IPortPrototype GetRightPortPrototype() => RequesterIref.Value?.TargetRPortRef.Value;

        public override ISwComponentPrototype GetLeftComponentPrototype() => ProviderIref.Value?.ContextComponentRef.Value;

        public override ISwComponentPrototype GetRightComponentPrototype() => RequesterIref.Value?.ContextComponentRef.Value;
    }

    /// <summary>Connects a port of the composition with a port of one of its component prototypes.</summary>
    public class DelegationSwConnector : SwConnector, IDelegationSwConnector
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

        public override IPortPrototype GetLeftPortPrototype() => OuterRequires ? OuterPortRef.Value : InnerPortIref.Value?.TargetPort;

        public override IPortPrototype GetRightPortPrototype() => OuterRequires ? InnerPortIref.Value?.TargetPort : OuterPortRef.Value;

        public override ISwComponentPrototype GetLeftComponentPrototype() => OuterRequires ? null : InnerPortIref.Value?.ContextComponentRef.Value;

        public override ISwComponentPrototype GetRightComponentPrototype() => OuterRequires ? InnerPortIref.Value?.ContextComponentRef.Value : null;
    }

    /// <summary>Connects a required port of the composition directly with one of its provided ports.</summary>
    public class PassThroughSwConnector : SwConnector, IPassThroughSwConnector
    {
        public PassThroughSwConnector(string shortName, IPortPrototype providedOuterPort, IPortPrototype requiredOuterPort) : base(shortName)
        {
            ProvidedOuterPortRef = new Property<IProvidedOuterPortRef>(this, nameof(ProvidedOuterPortRef), (IProvidedOuterPortRef)providedOuterPort);
            RequiredOuterPortRef = new Property<IRequiredOuterPortRef>(this, nameof(RequiredOuterPortRef), (IRequiredOuterPortRef)requiredOuterPort);
        }

        public Property<IProvidedOuterPortRef> ProvidedOuterPortRef { get; }

        public Property<IRequiredOuterPortRef> RequiredOuterPortRef { get; }

        public override IPortPrototype GetLeftPortPrototype() => RequiredOuterPortRef.Value;

        public override IPortPrototype GetRightPortPrototype() => ProvidedOuterPortRef.Value;

        public override ISwComponentPrototype GetLeftComponentPrototype() => null;

        public override ISwComponentPrototype GetRightComponentPrototype() => null;
    }

    public abstract class GraphicalDiagram : Identifiable, Diagrams.IGraphicalDiagram
    {
        protected GraphicalDiagram(string shortName) : base(shortName)
        {
            DiagramXmlDocument = new Property<XmlDocument>(this, nameof(DiagramXmlDocument));
            Name = new Property<string>(this, nameof(Name), shortName);
            BackgroundColor = new Property<string>(this, nameof(BackgroundColor));
            GridSize = new Property<float>(this, nameof(GridSize), 10f);
            ShowGrid = new Property<bool>(this, nameof(ShowGrid));
            SnapToGrid = new Property<bool>(this, nameof(SnapToGrid));
            ZoomFactor = new Property<float>(this, nameof(ZoomFactor), 1f);
            PageWidth = new Property<float>(this, nameof(PageWidth));
            PageHeight = new Property<float>(this, nameof(PageHeight));
        }

        public Property<XmlDocument> DiagramXmlDocument { get; }

        public new Property<string> Name { get; }

        public Property<string> BackgroundColor { get; }

        public Property<float> GridSize { get; }

        public Property<bool> ShowGrid { get; }

        public Property<bool> SnapToGrid { get; }

        public Property<float> ZoomFactor { get; }

        public Property<float> PageWidth { get; }

        public Property<float> PageHeight { get; }
    }

    public class GraphicalCompositionDiagram : GraphicalDiagram, IGraphicalCompositionDiagram
    {
        public GraphicalCompositionDiagram(string shortName) : base(shortName) { }

        public ICompositionSwComponentType Composition => Owner as ICompositionSwComponentType;
    }

    public class GraphicalServiceConnectionDiagram : GraphicalCompositionDiagram, IGraphicalServiceConnectionDiagram
    {
        public GraphicalServiceConnectionDiagram(string shortName) : base(shortName) { }
    }

    public class GraphicalComponentDiagram : GraphicalDiagram, IGraphicalComponentDiagram
    {
        public GraphicalComponentDiagram(string shortName, ISwComponentType softwareComponent) : base(shortName) { Owner = softwareComponent; }

        public ISwComponentType SoftwareComponent => Owner as ISwComponentType;
    }
}

namespace torneTec.SystemDesk.DomainModel.Implementation
{
    /// <summary>The open project: holds the top-level elements (component types, interfaces, ...).</summary>
    public class Project : Identifiable, IProject, IARPackage
    {
        public Project(string shortName) : base(shortName)
        {
            Elements = new PackageElements(this);
        }

        public PackageElements Elements { get; }

        public bool IsProjectDirty { get; set; }

        /// <summary>References are resolved at once here, so there is nothing to delay.</summary>
        public IDisposable DelayTargetResolve() => new System.IO.MemoryStream();

        public bool DeleteElementsForComfortableAccess(IEnumerable<IBaseElement> elements, DeletionConfirmationMode mode = DeletionConfirmationMode.None)
        {
            bool all = true;
            foreach (var element in elements.OfType<BaseElement>().ToList())
            {
                all &= element.DeleteForComfortableAccess();
            }

            IsProjectDirty = true;
            return all;
        }
    }
}
