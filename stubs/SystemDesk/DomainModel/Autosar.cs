// Stand-in for the SystemDesk host framework (the AUTOSAR domain model interfaces), not the real one.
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

    public interface IIdentifiable : IReferrable
    {
        Property<string> Uuid { get; }

        Property<string> SdDescription { get; }
    }

    /// <summary>Base of the in-memory AUTOSAR elements: a short name that follows the AUTOSAR identifier rule.</summary>
    public abstract class Identifiable : BaseElement, IIdentifiable
    {
        private static readonly Regex IdentifierPattern = new Regex("^[A-Za-z][A-Za-z0-9_]{0,127}$");

        protected Identifiable(string shortName)
        {
            ShortName = new Property<string>(this, nameof(ShortName), shortName, CheckShortName);
            Uuid = new Property<string>(this, nameof(Uuid), System.Guid.NewGuid().ToString());
            SdDescription = new Property<string>(this, nameof(SdDescription));
        }

        public Property<string> ShortName { get; }

        public Property<string> Uuid { get; }

        public Property<string> SdDescription { get; }

        public string AUTOSARPathName => (Owner as IReferrable)?.AUTOSARPathName + "/" + ShortName.Value;

        public override string ToString() => ShortName.Value;

        private static ElementCheckResult CheckShortName(string name) =>
            name != null && IdentifierPattern.IsMatch(name)
                ? ElementCheckResult.Empty
                : new ElementCheckResult(new RawMessage(Severity.Error) { ModuleName = "Core", MainModuleNumber = 1, SubModuleNumber = 100, MessageCode = 1, DialogFormat = DialogFormat.OkDialog });
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface
{
    public enum ORTargetAccessErrorKind { NONE, None = NONE, NAMESPACE_NOT_ALLOWED, MissingInterfaceDescription, RefResolveLoop }

    public enum ServiceProviderEnum { AnyStandardized, ComManager, EcuManager, NonVolatileRamManager, OperatingSystem, VendorSpecific }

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
        private readonly System.Func<IReferrable> target;

        internal AUTOSARReference(System.Func<IReferrable> target) { this.target = target; }

        public string OriginalAUTOSARPath => target()?.AUTOSARPathName;

        public ORTargetAccessErrorKind AccessError => target() == null ? ORTargetAccessErrorKind.MissingInterfaceDescription : ORTargetAccessErrorKind.NONE;
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    public interface ISwComponentType : IIdentifiable
    {
        ElementCollection<IPortPrototype> Ports { get; }
    }

    public interface IPortPrototype : IIdentifiable
    {
        IPortInterface GetInterface();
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
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition
{
    public interface ISwComponentPrototype : IIdentifiable
    {
        Reference<ISwComponentType> TypeTref { get; }
    }

    public interface ICompositionSwComponentType : ISwComponentType
    {
        ElementCollection<ISwComponentPrototype> Components { get; }

        ElementCollection<ISwConnector> Connectors { get; }

        ElementCollection<torneTec.SystemDesk.DomainModel.Diagram.IGraphicalCompositionDiagram> CompositionDiagrams { get; }
    }

    /// <summary>A connector between two ports; the left side provides, the right side requires.</summary>
    public interface ISwConnector : IIdentifiable
    {
        IPortPrototype GetLeftPortPrototype();

        IPortPrototype GetRightPortPrototype();

        ISwComponentPrototype GetLeftComponentPrototype();

        ISwComponentPrototype GetRightComponentPrototype();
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
        Property<IPortPrototype> ProvidedOuterPortRef { get; }

        Property<IPortPrototype> RequiredOuterPortRef { get; }
    }
}
