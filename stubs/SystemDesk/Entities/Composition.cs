// Stand-in for the SystemDesk host framework: the in-memory composition of the older AUTOSAR 4.0.3 entities (components,
// connectors, conversion into a nested composition), not the real one.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.Diagram;
using torneTec.SystemDesk.Entities.Diagrams;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition
{
    /// <summary>A use of a component type inside a composition.</summary>
    public class SwComponentPrototype : Identifiable, ISwComponentPrototype
    {
        public SwComponentPrototype(string shortName, ISwComponentType type) : base(shortName)
        {
            TypeTref = new Reference<ISwComponentType>(this, nameof(TypeTref));
            TypeTref.Set(type);
        }

        public Reference<ISwComponentType> TypeTref { get; }

        /// <summary>Deletes the prototype and, as the host does, the connectors of its composition that reference it.</summary>
        public override void Delete()
        {
            if (Owner is CompositionSwComponentType composition)
            {
                foreach (ISwConnector connector in composition.Connectors.Where(c => CompositionSwComponentType.Ends(c).Any(end => end.ContextComponentRef.Value == this)).ToList())
                {
                    connector.Delete();
                }
            }
            base.Delete();
        }
    }

    public abstract class PortInCompositionInstanceRef : BaseElement, IPortInCompositionInstanceRef
    {
        protected PortInCompositionInstanceRef(ISwComponentPrototype context)
        {
            ContextComponentRef = new Reference<ISwComponentPrototype>(this, nameof(ContextComponentRef));
            ContextComponentRef.Set(context);
        }

        public Reference<ISwComponentPrototype> ContextComponentRef { get; }

        internal abstract IPortPrototype Port { get; }
    }

    public class PPortInCompositionInstanceRef : PortInCompositionInstanceRef, IPPortInCompositionInstanceRef
    {
        public PPortInCompositionInstanceRef(ISwComponentPrototype context, IPPortPrototype port) : base(context)
        {
            TargetPPortRef = new Reference<IPPortPrototype>(this, nameof(TargetPPortRef));
            TargetPPortRef.Set(port);
        }

        public Reference<IPPortPrototype> TargetPPortRef { get; }
        internal override IPortPrototype Port => TargetPPortRef.Value;
    }

    public class RPortInCompositionInstanceRef : PortInCompositionInstanceRef, IRPortInCompositionInstanceRef
    {
        public RPortInCompositionInstanceRef(ISwComponentPrototype context, IRPortPrototype port) : base(context)
        {
            TargetRPortRef = new Reference<IRPortPrototype>(this, nameof(TargetRPortRef));
            TargetRPortRef.Set(port);
        }

        public Reference<IRPortPrototype> TargetRPortRef { get; }
        internal override IPortPrototype Port => TargetRPortRef.Value;
    }

    /// <summary>Connects a provided port of one component to a required port of another.</summary>
    public class AssemblySwConnector : Identifiable, IAssemblySwConnector
    {
        public AssemblySwConnector(string shortName, IPPortInCompositionInstanceRef provider, IRPortInCompositionInstanceRef requester) : base(shortName)
        {
            ProviderIref = new Reference<IPPortInCompositionInstanceRef>(this, nameof(ProviderIref));
            RequesterIref = new Reference<IRPortInCompositionInstanceRef>(this, nameof(RequesterIref));
            ProviderIref.Set(provider);
            RequesterIref.Set(requester);
        }

        public Reference<IPPortInCompositionInstanceRef> ProviderIref { get; }
        public Reference<IRPortInCompositionInstanceRef> RequesterIref { get; }

        public ElementCheckResult CheckConnection() =>
            ProviderIref.Value?.TargetPPortRef.Value != null && RequesterIref.Value?.TargetRPortRef.Value != null
                ? ElementCheckResult.Empty : ElementCheckResult.Refused("the connector lacks a port");
    }

    /// <summary>Connects a port of the composition itself to a port of one of its components.</summary>
    public class DelegationSwConnector : Identifiable, IDelegationSwConnector
    {
        public DelegationSwConnector(string shortName, IPortInCompositionInstanceRef inner, IPortPrototype outer) : base(shortName)
        {
            InnerPortIref = new Reference<IPortInCompositionInstanceRef>(this, nameof(InnerPortIref));
            OuterPortRef = new Reference<IPortPrototype>(this, nameof(OuterPortRef));
            InnerPortIref.Set(inner);
            OuterPortRef.Set(outer);
        }

        public Reference<IPortInCompositionInstanceRef> InnerPortIref { get; }
        public Reference<IPortPrototype> OuterPortRef { get; }

        public ElementCheckResult CheckConnection() =>
            InnerPortIref.Value != null && OuterPortRef.Value != null ? ElementCheckResult.Empty : ElementCheckResult.Refused("the connector lacks a port");
    }

    /// <summary>A composition: its component prototypes, their connectors and its diagrams.</summary>
    public class CompositionSwComponentType : SwComponentType, ICompositionSwComponentType
    {
        public CompositionSwComponentType(string shortName) : base(shortName)
        {
            Components = new ElementCollection<ISwComponentPrototype>(this);
            Connectors = new ElementCollection<ISwConnector>(this);
            CompositionDiagrams = new ElementCollection<IGraphicalCompositionDiagram>(this,
                () => new GraphicalCompositionDiagram(NewName(ShortName.Value + "_Diagram", CompositionDiagrams), this));
            DefaultDiagram = new Reference<IGraphicalCompositionDiagram>(this, nameof(DefaultDiagram));
            CompositionDiagrams.CollectionChanged += (s, e) =>
            {
                if (DefaultDiagram.Value == null || !CompositionDiagrams.Contains(DefaultDiagram.Value)) DefaultDiagram.Set(CompositionDiagrams.FirstOrDefault());
            };
        }

        public ElementCollection<ISwComponentPrototype> Components { get; }
        public ElementCollection<ISwConnector> Connectors { get; }
        public ElementCollection<IGraphicalCompositionDiagram> CompositionDiagrams { get; }
        public Reference<IGraphicalCompositionDiagram> DefaultDiagram { get; }

        /// <summary>Makes a new component type (in the package of this composition) and a prototype of it here.</summary>
        private ISwComponentPrototype AddNew(Func<string, SwComponentType> create, string baseName)
        {
            SwComponentType type = create(NewName(baseName, PackageSiblings));
            (Owner as ARPackage)?.Elements.Add(type);
            return Add(type);
        }

        private IEnumerable<IIdentifiable> PackageSiblings => (Owner as ARPackage)?.Elements ?? (IEnumerable<IIdentifiable>)Components;

        /// <summary>Adds a prototype of a type to this composition.</summary>
        private ISwComponentPrototype Add(ISwComponentType type)
        {
            var prototype = new SwComponentPrototype(NewName(type.ShortName.Value, Components), type);
            Components.Add(prototype);
            return prototype;
        }

        public ISwComponentPrototype AddNewApplicationSwComponentType() => AddNew(n => new ApplicationSwComponentType(n), "ApplicationSwComponentType");
        public ISwComponentPrototype AddNewComplexDeviceDriverSwComponentType() => AddNew(n => new ComplexDeviceDriverSwComponentType(n), "ComplexDeviceDriverSwComponentType");
        public ISwComponentPrototype AddNewEcuAbstractionSwComponentType() => AddNew(n => new EcuAbstractionSwComponentType(n), "EcuAbstractionSwComponentType");
        public ISwComponentPrototype AddNewSensorActuatorSwComponentType() => AddNew(n => new SensorActuatorSwComponentType(n), "SensorActuatorSwComponentType");
        public ISwComponentPrototype AddNewServiceSwComponentType() => AddNew(n => new ServiceSwComponentType(n), "ServiceSwComponentType");
        public ISwComponentPrototype AddNewServiceProxySwComponentType() => AddNew(n => new ServiceProxySwComponentType(n), "ServiceProxySwComponentType");
        public ISwComponentPrototype AddNewNvBlockSwComponentType() => AddNew(n => new NvBlockSwComponentType(n), "NvBlockSwComponentType");
        public ISwComponentPrototype AddNewParameterSwComponentType() => AddNew(n => new ParameterSwComponentType(n), "ParameterSwComponentType");
        public ISwComponentPrototype AddNewCompositionSwComponentType() => AddNew(n => new CompositionSwComponentType(n), "CompositionSwComponentType");
        public ElementCheckResult CheckAddNewParameterSwComponentType() => CheckIsWriteable();

        /// <summary>A type can be used here unless it is missing, or is this composition or contains it.</summary>
        public ElementCheckResult CheckAddNewComponentPrototype(ISwComponentType type) =>
            type == null ? ElementCheckResult.Refused("no component type")
            : Contains(type, this) ? ElementCheckResult.Refused("a composition cannot contain itself")
            : CheckIsWriteable();

        private static bool Contains(ISwComponentType outer, ICompositionSwComponentType inner) =>
            outer == inner || outer is ICompositionSwComponentType c && c.Components.Any(p => p.TypeTref.Value != null && p.TypeTref.Value != p && Contains(p.TypeTref.Value, inner));

        public ElementCheckResult CheckAddApplicationSwComponentType(IApplicationSwComponentType type) => CheckAddNewComponentPrototype(type);
        public ElementCheckResult CheckAddComplexDeviceDriverSwComponentType(IComplexDeviceDriverSwComponentType type) => CheckAddNewComponentPrototype(type);
        public ElementCheckResult CheckAddEcuAbstractionSwComponentType(IEcuAbstractionSwComponentType type) => CheckAddNewComponentPrototype(type);
        public ElementCheckResult CheckAddSensorActuatorSwComponentType(ISensorActuatorSwComponentType type) => CheckAddNewComponentPrototype(type);
        public ElementCheckResult CheckAddServiceSwComponentType(IServiceSwComponentType type) => CheckAddNewComponentPrototype(type);
        public ElementCheckResult CheckAddServiceProxySwComponentType(IServiceProxySwComponentType type) => CheckAddNewComponentPrototype(type);
        public ElementCheckResult CheckAddNvBlockSwComponentType(INvBlockSwComponentType type) => CheckAddNewComponentPrototype(type);
        public ElementCheckResult CheckAddParameterSwComponentType(IParameterSwComponentType type) => CheckAddNewComponentPrototype(type);
        public ISwComponentPrototype AddApplicationSwComponentType(IApplicationSwComponentType type) => Add(type);
        public ISwComponentPrototype AddComplexDeviceDriverSwComponentType(IComplexDeviceDriverSwComponentType type) => Add(type);
        public ISwComponentPrototype AddEcuAbstractionSwComponentType(IEcuAbstractionSwComponentType type) => Add(type);
        public ISwComponentPrototype AddSensorActuatorSwComponentType(ISensorActuatorSwComponentType type) => Add(type);
        public ISwComponentPrototype AddServiceSwComponentType(IServiceSwComponentType type) => Add(type);
        public ISwComponentPrototype AddServiceProxySwComponentType(IServiceProxySwComponentType type) => Add(type);
        public ISwComponentPrototype AddNvBlockSwComponentType(INvBlockSwComponentType type) => Add(type);
        public ISwComponentPrototype AddParameterSwComponentType(IParameterSwComponentType type) => Add(type);
        public ISwComponentPrototype AddCompositionSwComponentType(ICompositionSwComponentType type) => Add(type);
        public ISwComponentPrototype AddSwComponentPrototypeCopy(ISwComponentPrototype source) => Add(source.TypeTref.Value);

        /// <summary>The prototype in this composition that a prototype or type given by a diagram stands for.</summary>
        private ISwComponentPrototype Resolve(ISwComponentPrototype given) =>
            Components.Contains(given) ? given : Components.FirstOrDefault(p => p.TypeTref.Value == given);

        public ElementCheckResult CheckConvertAtomicSoftwareComponentPartToComposition(IAtomicSwComponentType component) =>
            component is ISwComponentPrototype p && Resolve(p) != null ? CheckIsWriteable() : ElementCheckResult.Refused("the component is not part of this composition");

        public ElementCheckResult CheckConvertAtomicSoftwareComponentPartToComposition(List<ISwComponentPrototype> components) =>
            components == null || components.Count == 0 ? ElementCheckResult.Refused("no components selected")
            : components.Any(c => Resolve(c) == null) ? ElementCheckResult.Refused("a component is not part of this composition")
            : CheckIsWriteable();

        public ISwComponentPrototype ConvertAtomicSoftwareComponentPartToComposition(ISwComponentPrototype component) =>
            ConvertSubsetToComposition(new List<ISwComponentPrototype> { component });

        /// <summary>The ends of a connector that are ports of components of the composition.</summary>
        internal static IEnumerable<PortInCompositionInstanceRef> Ends(ISwConnector connector) =>
            (connector is IAssemblySwConnector a ? new IBaseElement[] { a.ProviderIref.Value, a.RequesterIref.Value }
                : new IBaseElement[] { (connector as IDelegationSwConnector)?.InnerPortIref.Value }).OfType<PortInCompositionInstanceRef>();

        private static IPortInCompositionInstanceRef Iref(ISwComponentPrototype context, IPortPrototype port) =>
            port is IPPortPrototype p ? new PPortInCompositionInstanceRef(context, p) : (IPortInCompositionInstanceRef)new RPortInCompositionInstanceRef(context, (IRPortPrototype)port);

        /// <summary>
        /// Moves the given components, and the connectors among them, into a new composition type, and puts a prototype
        /// of that composition here in their place. A connector that leaves the moved components goes through a new
        /// port of the new composition: a delegation connector inside, the connector here ends at that port. The
        /// moved prototypes tell their listeners here that they are gone.
        /// </summary>
        public ISwComponentPrototype ConvertSubsetToComposition(List<ISwComponentPrototype> components)
        {
            List<ISwComponentPrototype> moved = components.Select(Resolve).Where(p => p != null).Distinct().ToList();
            var inner = new CompositionSwComponentType(NewName("Composition", PackageSiblings));
            (Owner as ARPackage)?.Elements.Add(inner);
            ISwComponentPrototype result = Add(inner);
            var outerPorts = new Dictionary<Tuple<ISwComponentPrototype, IPortPrototype>, IPortPrototype>();
            foreach (ISwConnector connector in Connectors.ToList())
            {
                List<PortInCompositionInstanceRef> inside = Ends(connector).Where(end => moved.Contains(end.ContextComponentRef.Value)).ToList();
                if (inside.Count == 2)
                {
                    inner.Connectors.Add(connector);
                }
                else if (inside.Count == 1)
                {
                    var key = Tuple.Create(inside[0].ContextComponentRef.Value, inside[0].Port);
                    if (!outerPorts.TryGetValue(key, out IPortPrototype port))
                    {
                        outerPorts[key] = port = inner.AddPortPrototypeCopy(key.Item2);
                        inner.AddNewDelegationSwConnector(port, key.Item1, key.Item2);
                    }
                    IPortInCompositionInstanceRef iref = Iref(result, port);
                    switch (connector)
                    {
                        case AssemblySwConnector a when iref is IPPortInCompositionInstanceRef provider: a.ProviderIref.Set(provider); break;
                        case AssemblySwConnector a: a.RequesterIref.Set((IRPortInCompositionInstanceRef)iref); break;
                        case DelegationSwConnector d: d.InnerPortIref.Set(iref); break;
                    }
                }
            }
            foreach (ISwComponentPrototype prototype in moved)
            {
                inner.Components.Add(prototype);
                ((BaseElement)prototype).RaiseNotifyDeleted();
            }
            return result;
        }

        /// <summary>Connects a provided port of one component to a required port of another.</summary>
        public IAssemblySwConnector AddNewAssemblySwConnector(ISwComponentPrototype provider, IPPortPrototype pPort, ISwComponentPrototype requester, IRPortPrototype rPort)
        {
            var connector = new AssemblySwConnector(NewName("AssemblySwConnector", Connectors),
                new PPortInCompositionInstanceRef(provider, pPort), new RPortInCompositionInstanceRef(requester, rPort));
            Connectors.Add(connector);
            return connector;
        }

        /// <summary>Connects a port of this composition to a port of one of its components.</summary>
        public IDelegationSwConnector AddNewDelegationSwConnector(IPortPrototype outer, ISwComponentPrototype inner, IPortPrototype innerPort)
        {
            var connector = new DelegationSwConnector(NewName("DelegationSwConnector", Connectors), Iref(inner, innerPort), outer);
            Connectors.Add(connector);
            return connector;
        }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition
{
    /// <summary>The connection services of a composition, as the older diagrams call them.</summary>
    public static class ICompositionSwComponentTypeExtension
    {
        private static IPPortPrototype Provided(IPortPrototype a, IPortPrototype b) => a as IPPortPrototype ?? b as IPPortPrototype;

        private static IRPortPrototype Required(IPortPrototype a, IPortPrototype b) => a as IRPortPrototype ?? b as IRPortPrototype;

        private static bool IsPortOf(IPortPrototype port, ISwComponentPrototype prototype) =>
            prototype?.TypeTref.Value?.Ports.Contains(port) == true;

        /// <summary>A connection can start at a port of a component of the composition, or at a port of the composition.</summary>
        public static ElementCheckResult CheckAddNewConnection(ICompositionSwComponentType composition, IPortPrototype port, ISwComponentPrototype prototype) =>
            port == null ? ElementCheckResult.Refused("no port")
            : prototype == null ? (composition.Ports.Contains(port) ? composition.CheckIsWriteable() : ElementCheckResult.Refused("the port is not a port of the composition"))
            : !composition.Components.Contains(prototype) ? ElementCheckResult.Refused("the component is not part of the composition")
            : IsPortOf(port, prototype) ? composition.CheckIsWriteable() : ElementCheckResult.Refused("the port is not a port of the component");

        /// <summary>An assembly connector joins a provided and a required port of two components of the composition.</summary>
        public static ElementCheckResult CheckAddNewAssemblyConnection(ICompositionSwComponentType composition, IPortPrototype port1, IPortPrototype port2, ISwComponentPrototype prototype1, ISwComponentPrototype prototype2)
        {
            IPPortPrototype provided = Provided(port1, port2);
            IRPortPrototype required = Required(port1, port2);
            if (provided == null || required == null) return ElementCheckResult.Refused("an assembly connector needs a provided and a required port");
            if (prototype1 == prototype2) return ElementCheckResult.Refused("both ports belong to the same component");
            ElementCheckResult check = CheckAddNewConnection(composition, port1, prototype1);
            return !check ? check : CheckAddNewConnection(composition, port2, prototype2);
        }

        public static IAssemblySwConnector AddNewAssemblyConnection(ICompositionSwComponentType composition, IPortPrototype port1, IPortPrototype port2, ISwComponentPrototype prototype1, ISwComponentPrototype prototype2)
        {
            bool firstProvides = port1 is IPPortPrototype;
            return ((CompositionSwComponentType)composition).AddNewAssemblySwConnector(
                firstProvides ? prototype1 : prototype2, Provided(port1, port2), firstProvides ? prototype2 : prototype1, Required(port1, port2));
        }

        /// <summary>A delegation connector joins a port of the composition and a port of the same kind of one of its components.</summary>
        public static ElementCheckResult CheckAddNewDelegationConnection(ICompositionSwComponentType composition, IPortPrototype outerPort, IPortPrototype innerPort, ISwComponentPrototype innerPrototype)
        {
            if (outerPort == null || innerPort == null) return ElementCheckResult.Refused("no port");
            if ((outerPort is IPPortPrototype) != (innerPort is IPPortPrototype)) return ElementCheckResult.Refused("a delegation connector joins ports of the same kind");
            ElementCheckResult check = CheckAddNewConnection(composition, outerPort, null);
            return !check ? check : CheckAddNewConnection(composition, innerPort, innerPrototype);
        }

        public static IDelegationSwConnector AddNewDelegationConnection(ICompositionSwComponentType composition, IPortPrototype outerPort, IPortPrototype innerPort, ISwComponentPrototype innerPrototype) =>
            ((CompositionSwComponentType)composition).AddNewDelegationSwConnector(outerPort, innerPrototype, innerPort);

        public static ElementCheckResult CheckAddConnectedDelegationPort(ICompositionSwComponentType composition, ISwComponentPrototype prototype, IPortPrototype innerPort) =>
            CheckAddNewConnection(composition, innerPort, prototype);

        /// <summary>Gives the composition a new port of the kind of a component's port and delegates it to that port.</summary>
        public static IDelegationSwConnector AddConnectedDelegationPort(ICompositionSwComponentType composition, ISwComponentPrototype prototype, IPortPrototype innerPort)
        {
            IPortPrototype outer = composition.AddPortPrototypeCopy(innerPort);
            return AddNewDelegationConnection(composition, outer, innerPort, prototype);
        }
    }
}
