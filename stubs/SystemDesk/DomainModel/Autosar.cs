// Stand-in for the SystemDesk host framework (the AUTOSAR domain model interfaces), not the real one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    public interface IReferrable : IBaseElement
    {
        Property<string> ShortName { get; }

        string AUTOSARPathName { get; }
    }

    public interface IIdentifiable : IReferrable, IContainsIcons, torneTec.SystemDesk.DomainModel.Services.IEntityInRootAutosar
    {
        Property<string> Uuid { get; }

        Property<string> SdDescription { get; }

        /// <summary>The name shown to the user.</summary>
        string Name { get; }

        /// <summary>The kind of the element, as the user reads it.</summary>
        string ElementType { get; }

        bool IsSplitable { get; }

        event EventHandler NotifyDeleted;

        ElementCheckResult CheckDelete();

        bool CheckIsAlive();

        bool DeleteForComfortableAccess();

        IHelpContext GetHelpContext();
    }

    /// <summary>Base of the in-memory AUTOSAR elements: a short name that follows the AUTOSAR identifier rule.</summary>
    public abstract class Identifiable : BaseElement, IIdentifiable
    {
        private static readonly Regex IdentifierPattern = new Regex("^[A-Za-z][A-Za-z0-9_]{0,127}$");

        protected Identifiable(string shortName)
        {
            ShortName = new Property<string>(this, nameof(ShortName), shortName, CheckShortName);
            Uuid = new Property<string>(this, nameof(Uuid), Guid.NewGuid().ToString());
            SdDescription = new Property<string>(this, nameof(SdDescription));
        }

        public Property<string> ShortName { get; }

        public Property<string> Uuid { get; }

        public Property<string> SdDescription { get; }

        public virtual string Name => ShortName.Value;

        public string ElementType => GetType().Name;

        public bool IsSplitable => false;

        public ElementIcon ActualWpfImage { get; } = new ElementIcon();

        public string AUTOSARPathName => (Owner as IReferrable)?.AUTOSARPathName + "/" + ShortName.Value;

        public IBaseElement RootAutosar => Owner is IIdentifiable owner ? owner.RootAutosar : Owner ?? this;

        public IHelpContext GetHelpContext() => new HelpContext(ElementType);

        public void SetUniqueName(string name) =>
            ShortName.Set(ElementNameHelper.GenerateDefaultName(name, name, ((BaseElement)Owner)?.Collections.SelectMany(c => c.Children).OfType<IReferrable>().Where(e => e != this).Select(e => e.ShortName.Value) ?? new string[0]));

        public override string ToString() => ShortName.Value;

        private static ElementCheckResult CheckShortName(string name) =>
            name != null && IdentifierPattern.IsMatch(name) ? ElementCheckResult.Empty : ElementCheckResult.Refused(1);
    }
}

namespace torneTec.SystemDesk.DomainModel.Services
{
    public interface IEntityInRootAutosar
    {
        IBaseElement RootAutosar { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface
{
    public enum ORTargetAccessErrorKind { NONE, None = NONE, NAMESPACE_NOT_ALLOWED, MissingInterfaceDescription, RefResolveLoop }

    public enum ServiceProviderEnum { AnyStandardized }

    /// <summary>A value that may vary between variants; here it has one value.</summary>
    public class BooleanValueVariationPoint
    {
        private readonly bool value;

        public BooleanValueVariationPoint(bool value) { this.value = value; }

        public bool CalculatedValue() => value;
    }

    public interface IPortInterface : IIdentifiable
    {
        Property<BooleanValueVariationPoint> IsService { get; }

        Property<ServiceProviderEnum> ServiceKind { get; }

        /// <summary>The data elements, operations, triggers, ... the interface defines.</summary>
        IEnumerable<IIdentifiable> GetInterfaceElements();
    }

    public interface ISenderReceiverInterface : IPortInterface { ElementCollection<IIdentifiable> DataElements { get; } }

    public interface IClientServerInterface : IPortInterface { ElementCollection<IIdentifiable> Operations { get; } }

    public interface IModeSwitchInterface : IPortInterface { Containment<ModeDeclarationGroupPrototype> ModeGroup { get; } }

    public interface IParameterInterface : IPortInterface { ElementCollection<IIdentifiable> Parameters { get; } }

    public interface INvDataInterface : IPortInterface { ElementCollection<IIdentifiable> NvDatas { get; } }

    public interface ITriggerInterface : IPortInterface { ElementCollection<IIdentifiable> Triggers { get; } }

    /// <summary>An element of a port interface (a data element, an operation, a trigger, ...).</summary>
    public class InterfaceElement : Identifiable
    {
        public InterfaceElement(string shortName) : base(shortName) { }
    }

    public class ModeDeclarationGroupPrototype : Identifiable
    {
        public ModeDeclarationGroupPrototype() : base("ModeGroup")
        {
            TypeTref = new Reference<IModeDeclarationGroup>(this, nameof(TypeTref));
        }

        public Reference<IModeDeclarationGroup> TypeTref { get; }

        /// <summary>The package the element is in: where new types for it are created.</summary>
        public IARPackage OwningPackage => Owners().OfType<IARPackage>().FirstOrDefault();

        private IEnumerable<IBaseElement> Owners()
        {
            for (var owner = Owner; owner != null; owner = owner.Owner)
            {
                yield return owner;
            }
        }
    }

    public interface IModeDeclarationGroup : IIdentifiable { }

    public class ModeDeclarationGroup : Identifiable, IModeDeclarationGroup
    {
        public ModeDeclarationGroup(string shortName) : base(shortName) { }
    }

    /// <summary>A package of model elements.</summary>
    public interface IARPackage : IIdentifiable
    {
        PackageElements Elements { get; }
    }

    public class PackageElements : ElementCollection<IIdentifiable>
    {
        public PackageElements(BaseElement owner) : base(owner) { }

        public IModeDeclarationGroup AddNewModeDeclarationGroup(bool uniqueName = true) => AddNew(() => new ModeDeclarationGroup("ModeDeclarationGroup"));
    }

    /// <summary>A reference to an element, with the AUTOSAR path it was made from.</summary>
    public class Reference<T> : Property<T> where T : class, IReferrable
    {
        public Reference(IBaseElement owner, string name) : base(owner, name)
        {
            AUTOSARReference = new AUTOSARReference(() => Value);
        }

        public AUTOSARReference AUTOSARReference { get; }
    }

    public class AUTOSARReference
    {
        private readonly Func<IReferrable> target;

        internal AUTOSARReference(Func<IReferrable> target) { this.target = target; }

        public string OriginalAUTOSARPath => target()?.AUTOSARPathName;

        public ORTargetAccessErrorKind AccessError => target() == null ? ORTargetAccessErrorKind.MissingInterfaceDescription : ORTargetAccessErrorKind.NONE;
    }

    public static class PortInterfaceExtension
    {
        /// <summary>True for the classic AUTOSAR interfaces, false for the adaptive platform's.</summary>
        public static bool IsClassic(this IPortInterface portInterface) => !(portInterface is torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface.IAdaptivePortInterface);
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    public interface ISwComponentType : IIdentifiable
    {
        PortPrototypeCollection Ports { get; }

        Containment<torneTec.SystemDesk.DomainModel.Diagram.IGraphicalComponentDiagram> ComponentDiagram { get; }

        IPortPrototype AddPortPrototypeCopy(IPortPrototype portPrototype);
    }

    public interface IAtomicSwComponentType : ISwComponentType { }

    public interface IParameterSwComponentType : IAtomicSwComponentType { }

    public interface IComplexDeviceDriverSwComponentType : IAtomicSwComponentType { }

    public interface IEcuAbstractionSwComponentType : IAtomicSwComponentType { }

    public interface IServiceSwComponentType : IAtomicSwComponentType { }

    public interface INvBlockSwComponentType : IAtomicSwComponentType { }

    public interface IPortPrototype : IIdentifiable
    {
        event EventHandler SwConnectorAttached;

        IPortInterface GetInterface();

        ElementCheckResult CheckSetInterface(IPortInterface portInterface);

        ElementCheckResult TrySetInterface(IPortInterface portInterface, bool checkCompatibility = true);

        void SetUniqueName(string name);

        /// <summary>True when this port and the other could be connected: opposite directions between two prototype
        /// ports or two ports of the composition, the same direction between a port of the composition and a
        /// prototype's port, and compatible interfaces.</summary>
        bool MayCreteCompatibleConnection(bool isOuterPort, IPortPrototype other, bool otherIsOuterPort);
    }

    public interface IPPortPrototype : IPortPrototype
    {
        Reference<IPortInterface> ProvidedInterfaceTref { get; }
    }

    public interface IRPortPrototype : IPortPrototype
    {
        Reference<IPortInterface> RequiredInterfaceTref { get; }
    }

    public interface IPRPortPrototype : IPortPrototype
    {
        Reference<IPortInterface> ProvidedRequiredInterfaceTref { get; }
    }

    /// <summary>The ports of a component type.</summary>
    public class PortPrototypeCollection : ElementCollection<IPortPrototype>
    {
        private readonly Func<string, IPortPrototype>[] factories;

        public PortPrototypeCollection(BaseElement owner, Func<string, IPortPrototype> pPort, Func<string, IPortPrototype> rPort, Func<string, IPortPrototype> prPort)
            : base(owner)
        {
            factories = new[] { pPort, rPort, prPort };
        }

        public ElementCheckResult CheckAddNewPPortPrototype() => Owner.CheckIsWriteable();

        public ElementCheckResult CheckAddNewRPortPrototype() => Owner.CheckIsWriteable();

        public ElementCheckResult CheckAddNewPRPortPrototype() => Owner.CheckIsWriteable();

        public IPPortPrototype AddNewPPortPrototype(bool uniqueName = true) => (IPPortPrototype)AddNew(() => factories[0]("PPortPrototype"));

        public IRPortPrototype AddNewRPortPrototype(bool uniqueName = true) => (IRPortPrototype)AddNew(() => factories[1]("RPortPrototype"));

        public IPRPortPrototype AddNewPRPortPrototype(bool uniqueName = true) => (IPRPortPrototype)AddNew(() => factories[2]("PRPortPrototype"));
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition
{
    public enum ElementType { SwComponentPrototype, DelegationPortPrototype, AssemblyPortPrototype, SwConnector }

    public interface ISwComponentPrototype : IIdentifiable
    {
        Reference<ISwComponentType> TypeTref { get; }
    }

    public interface ICompositionSwComponentType : ISwComponentType
    {
        ElementCollection<ISwComponentPrototype> Components { get; }

        ElementCollection<ISwConnector> Connectors { get; }

        DiagramCollection<torneTec.SystemDesk.DomainModel.Diagram.IGraphicalCompositionDiagram> CompositionDiagrams { get; }

        DiagramCollection<torneTec.SystemDesk.DomainModel.Diagram.IGraphicalServiceConnectionDiagram> ServiceConnectionDiagrams { get; }

        Property<torneTec.SystemDesk.DomainModel.Diagram.IGraphicalCompositionDiagram> DefaultDiagram { get; }

        ElementCheckResult CheckAddNewComponentPrototype(ISwComponentType type);

        ISwComponentPrototype AddSwComponentPrototypeCopy(ISwComponentPrototype prototype);

        ElementCheckResult CheckAddNewPPort();

        ElementCheckResult CheckAddNewRPort();

        ElementCheckResult CheckAddNewPRPort();

        ElementCheckResult CheckAddNewAssemblyConnection(IPortPrototype port1, IPortPrototype port2, ISwComponentPrototype component1, ISwComponentPrototype component2);

        IAssemblySwConnector AddNewAssemblyConnection(IPortPrototype port1, IPortPrototype port2, ISwComponentPrototype component1, ISwComponentPrototype component2);

        ElementCheckResult CheckAddNewDelegationConnection(IPortPrototype outerPort, IPortPrototype innerPort, ISwComponentPrototype innerComponent);

        IDelegationSwConnector AddNewDelegationConnection(IPortPrototype outerPort, IPortPrototype innerPort, ISwComponentPrototype innerComponent);

        ElementCheckResult CheckAddNewPassThoughtConnection(IPortPrototype port1, IPortPrototype port2);

        IPassThroughSwConnector AddNewPassThoughtConnection(IPortPrototype port1, IPortPrototype port2);
    }

    /// <summary>The diagrams of a composition.</summary>
    public class DiagramCollection<T> : ElementCollection<T> where T : class, IBaseElement
    {
        public DiagramCollection(BaseElement owner, Func<T> create) : base(owner, create) { }
    }

    /// <summary>A connector between two ports; the left side provides, the right side requires.</summary>
    public interface ISwConnector : IIdentifiable
    {
        Reference<IReferrable> MappingRef { get; }

        IPortPrototype GetLeftPortPrototype();

        IPortPrototype GetRightPortPrototype();

        ISwComponentPrototype GetLeftComponentPrototype();

        ISwComponentPrototype GetRightComponentPrototype();

        /// <summary>True when both ends have compatible interfaces; adds the reasons against it to the list.</summary>
        bool CheckCompatibility(IList<RawMessage> messages);
    }

    /// <summary>A port of a component prototype inside a composition.</summary>
    public abstract class PortInCompositionInstanceRef : BaseElement
    {
        protected PortInCompositionInstanceRef(ISwComponentPrototype context)
        {
            ContextComponentRef = new Property<ISwComponentPrototype>(this, nameof(ContextComponentRef), context);
        }

        public Property<ISwComponentPrototype> ContextComponentRef { get; }

        public abstract IPortPrototype TargetPort { get; }
    }

    public class PPortInCompositionInstanceRef : PortInCompositionInstanceRef
    {
        public PPortInCompositionInstanceRef(ISwComponentPrototype context, IPortPrototype target) : base(context)
        {
            TargetPPortRef = new Property<IPortPrototype>(this, nameof(TargetPPortRef), target);
        }

        public Property<IPortPrototype> TargetPPortRef { get; }

        public override IPortPrototype TargetPort => TargetPPortRef.Value;
    }

    public class RPortInCompositionInstanceRef : PortInCompositionInstanceRef
    {
        public RPortInCompositionInstanceRef(ISwComponentPrototype context, IPortPrototype target) : base(context)
        {
            TargetRPortRef = new Property<IPortPrototype>(this, nameof(TargetRPortRef), target);
        }

        public Property<IPortPrototype> TargetRPortRef { get; }

        public override IPortPrototype TargetPort => TargetRPortRef.Value;
    }

    public interface IAssemblySwConnector : ISwConnector
    {
        Property<PPortInCompositionInstanceRef> ProviderIref { get; }

        Property<RPortInCompositionInstanceRef> RequesterIref { get; }
    }

    public interface IDelegationSwConnector : ISwConnector
    {
        Property<PortInCompositionInstanceRef> InnerPortIref { get; }

        Property<IPortPrototype> OuterPortRef { get; }
    }

    public interface IPassThroughSwConnector : ISwConnector
    {
        Property<IProvidedOuterPortRef> ProvidedOuterPortRef { get; }

        Property<IRequiredOuterPortRef> RequiredOuterPortRef { get; }
    }

    /// <summary>A port of a composition that can provide to the outside (a P- or PR-port).</summary>
    public interface IProvidedOuterPortRef : IPortPrototype { }

    /// <summary>A port of a composition that can require from the outside (an R- or PR-port).</summary>
    public interface IRequiredOuterPortRef : IPortPrototype { }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface
{
    /// <summary>The port interfaces of the adaptive platform.</summary>
    public interface IAdaptivePortInterface : IPortInterface { }

    public interface IServiceInterface : IAdaptivePortInterface
    {
        ElementCollection<IIdentifiable> Triggers { get; }

        ElementCollection<IIdentifiable> Methods { get; }

        ElementCollection<IIdentifiable> Fields { get; }

        ElementCollection<IIdentifiable> Events { get; }
    }

    public interface IPersistencyKeyValueStorageInterface : IAdaptivePortInterface { }

    public interface IPersistencyFileStorageInterface : IAdaptivePortInterface { }

    public interface ISynchronizedTimeBaseProviderInterface : IAdaptivePortInterface { }

    public interface ISynchronizedTimeBaseConsumerInterface : IAdaptivePortInterface { }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ApplicationStructure
{
    public interface IApplicationSwComponentType : IAtomicSwComponentType { }

    public interface ISensorActuatorSwComponentType : IAtomicSwComponentType { }

    public interface IServiceProxySwComponentType : IAtomicSwComponentType { }

    public interface IAdaptiveApplicationSwComponentType : IAtomicSwComponentType { }
}
