// Stand-in for the SystemDesk host framework: the in-memory elements behind the older AUTOSAR 4.0.3 entity interfaces,
// not the real ones. Creating, adding and converting really make and move elements.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.Entities.Diagram;
using torneTec.SystemDesk.Entities.Diagrams;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses
{
    /// <summary>An open project: its root package.</summary>
    public class Project
    {
        public Project(string name)
        {
            RootAUTOSAR = new Property<IARPackage>(null, nameof(RootAUTOSAR), new ARPackage(name, this));
        }

        public Property<IARPackage> RootAUTOSAR { get; }

        public bool IsProjectDirty { get; set; }

        public bool MigrateProject { get; set; }
    }

    /// <summary>Base of the AUTOSAR elements: a short name that follows the AUTOSAR identifier rule.</summary>
    public abstract class Identifiable : BaseElement, IIdentifiable
    {
        private static readonly Regex IdentifierPattern = new Regex("^[A-Za-z][A-Za-z0-9_]{0,127}$");

        protected Identifiable(string shortName)
        {
            ShortName = new Property<string>(this, nameof(ShortName), shortName,
                name => name != null && IdentifierPattern.IsMatch(name) ? ElementCheckResult.Empty : ElementCheckResult.Refused("invalid short name '" + name + "'"));
        }

        public Property<string> ShortName { get; }

        /// <summary>The identifiables this element holds, in all its collections.</summary>
        public IEnumerable<IIdentifiable> OwnedMembers => Collections.OfType<System.Collections.IEnumerable>().SelectMany(c => c.OfType<IIdentifiable>()).ToList();

        public virtual Project GetProject() => (Owner as IIdentifiable)?.GetProject();

        public override string ToString() => ShortName.Value;

        /// <summary>A short name not yet used among the given elements: the base followed by a number.</summary>
        internal static string NewName(string baseName, IEnumerable<IIdentifiable> siblings)
        {
            var names = new HashSet<string>(siblings.Select(s => s.ShortName.Value));
            for (int i = 0; ; i++)
            {
                string name = i == 0 ? baseName : baseName + "_" + i;
                if (!names.Contains(name)) return name;
            }
        }
    }

    /// <summary>The elements of a package.</summary>
    public class PackageElements : ElementCollection<IIdentifiable>
    {
        public PackageElements(ARPackage owner) : base(owner) { }

        public T Add<T>(T element) where T : IIdentifiable { base.Add(element); return element; }

        public IModeDeclarationGroup AddNewModeDeclarationGroup() =>
            Add(new ModeDeclarationGroup(Identifiable.NewName("ModeDeclarationGroup", this)));
    }

    public class ARPackage : Identifiable, IARPackage
    {
        private readonly Project project;

        public ARPackage(string shortName, Project project = null) : base(shortName)
        {
            this.project = project;
            Elements = new PackageElements(this);
        }

        public PackageElements Elements { get; }

        public override Project GetProject() => project ?? base.GetProject();
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface
{
    public abstract class AbstractPortInterface : Identifiable, IPortInterface
    {
        protected AbstractPortInterface(string shortName) : base(shortName)
        {
            IsService = new Property<bool?>(this, nameof(IsService), false);
        }

        public Property<bool?> IsService { get; }
    }

    public class SenderReceiverInterface : AbstractPortInterface, ISenderReceiverInterface
    {
        public SenderReceiverInterface(string shortName) : base(shortName)
        {
            DataElements = new ElementCollection<IVariableDataPrototype>(this, () => new VariableDataPrototype(NewName("DataElement", DataElements)));
        }

        public ElementCollection<IVariableDataPrototype> DataElements { get; }
        public ElementCheckResult CheckAddNewDataElement() => DataElements.CheckAddNew();
        public IVariableDataPrototype AddNewDataElement() => DataElements.AddNew();
    }

    public class ClientServerInterface : AbstractPortInterface, IClientServerInterface
    {
        public ClientServerInterface(string shortName) : base(shortName)
        {
            Operations = new ElementCollection<IClientServerOperation>(this, () => new ClientServerOperation(NewName("Operation", Operations)));
        }

        public ElementCollection<IClientServerOperation> Operations { get; }
        public ElementCheckResult CheckAddNewOperation() => Operations.CheckAddNew();
        public IClientServerOperation AddNewOperation() => Operations.AddNew();
    }

    public class ParameterInterface : AbstractPortInterface, IParameterInterface
    {
        public ParameterInterface(string shortName) : base(shortName)
        {
            Parameters = new ElementCollection<IParameterDataPrototype>(this, () => new ParameterDataPrototype(NewName("Parameter", Parameters)));
        }

        public ElementCollection<IParameterDataPrototype> Parameters { get; }
        public ElementCheckResult CheckAddNewParameter() => Parameters.CheckAddNew();
        public IParameterDataPrototype AddNewParameter() => Parameters.AddNew();
    }

    public class ModeSwitchInterface : AbstractPortInterface, IModeSwitchInterface
    {
        public ModeSwitchInterface(string shortName) : base(shortName)
        {
            ModeGroup = new Property<IModeDeclarationGroupPrototype>(this, nameof(ModeGroup), null, null,
                () => new ModeDeclarationGroupPrototype("ModeGroup") { Owner = this });
        }

        public Property<IModeDeclarationGroupPrototype> ModeGroup { get; }
    }

    public class NvDataInterface : AbstractPortInterface, INvDataInterface
    {
        public NvDataInterface(string shortName) : base(shortName)
        {
            NvDatas = new ElementCollection<IVariableDataPrototype>(this, () => new VariableDataPrototype(NewName("NvData", NvDatas)));
        }

        public ElementCollection<IVariableDataPrototype> NvDatas { get; }
    }

    public class TriggerInterface : AbstractPortInterface, ITriggerInterface
    {
        public TriggerInterface(string shortName) : base(shortName)
        {
            Triggers = new ElementCollection<ITrigger>(this, () => new Trigger(NewName("Trigger", Triggers)));
        }

        public ElementCollection<ITrigger> Triggers { get; }
    }

    public class VariableDataPrototype : Identifiable, IVariableDataPrototype { public VariableDataPrototype(string n) : base(n) { } }
    public class ParameterDataPrototype : Identifiable, IParameterDataPrototype { public ParameterDataPrototype(string n) : base(n) { } }
    public class ClientServerOperation : Identifiable, IClientServerOperation { public ClientServerOperation(string n) : base(n) { } }
    public class Trigger : Identifiable, ITrigger { public Trigger(string n) : base(n) { } }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ModeDeclaration
{
    public class ModeDeclarationGroup : Identifiable, IModeDeclarationGroup { public ModeDeclarationGroup(string n) : base(n) { } }

    public class ModeDeclarationGroupPrototype : Identifiable, IModeDeclarationGroupPrototype
    {
        public ModeDeclarationGroupPrototype(string n) : base(n) { TypeTref = new Property<IModeDeclarationGroup>(this, nameof(TypeTref)); }

        public Property<IModeDeclarationGroup> TypeTref { get; }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior
{
    public class SwcInternalBehavior : Identifiable, ISwcInternalBehavior
    {
        public SwcInternalBehavior(string n) : base(n) { Implementations = new ElementCollection<IIdentifiable>(this); }

        public ElementCollection<IIdentifiable> Implementations { get; }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components
{
    /// <summary>A port of a component type; its interface is given by a reference.</summary>
    public abstract class PortPrototype : Identifiable, IPortPrototype
    {
        protected PortPrototype(string shortName) : base(shortName)
        {
            InterfaceTref = new Reference<IPortInterface>(this, "InterfaceTref");
        }

        protected Reference<IPortInterface> InterfaceTref { get; }

        private ElementCheckResult CheckSetNew<T>(IPortInterface given) where T : IPortInterface =>
            given != null && !(given is T) ? ElementCheckResult.Refused("the interface is not a " + typeof(T).Name) : InterfaceTref.CheckSet(given);

        /// <summary>Gives the port the given interface, or a new one of the kind made in the project's root package.</summary>
        private IPortInterface SetNew(IPortInterface given, Func<string, AbstractPortInterface> create)
        {
            IPortInterface portInterface = given;
            if (portInterface == null)
            {
                PackageElements elements = (GetProject()?.RootAUTOSAR.Value as ARPackage)?.Elements;
                portInterface = create(NewName(ShortName.Value + "_Interface", (IEnumerable<IIdentifiable>)elements ?? new IIdentifiable[0]));
                elements?.Add(portInterface);
            }
            InterfaceTref.Set(portInterface);
            return portInterface;
        }

        public ElementCheckResult CheckSetNewSenderReceiverInterface(IPortInterface i = null) => CheckSetNew<ISenderReceiverInterface>(i);
        public ElementCheckResult CheckSetNewClientServerInterface(IPortInterface i = null) => CheckSetNew<IClientServerInterface>(i);
        public ElementCheckResult CheckSetNewModeSenderReceiverInterface(IPortInterface i = null) => CheckSetNew<IModeSwitchInterface>(i);
        public ElementCheckResult CheckSetNewParameterInterface(IPortInterface i = null) => CheckSetNew<IParameterInterface>(i);
        public ElementCheckResult CheckSetNewNvDataInterface(IPortInterface i = null) => CheckSetNew<INvDataInterface>(i);
        public ElementCheckResult CheckSetNewTriggerInterface(IPortInterface i = null) => CheckSetNew<ITriggerInterface>(i);
        public IPortInterface SetNewSenderReceiverInterface(IPortInterface i = null) => SetNew(i, n => new SenderReceiverInterface(n));
        public IPortInterface SetNewClientServerInterface(IPortInterface i = null) => SetNew(i, n => new ClientServerInterface(n));
        public IPortInterface SetNewModeSenderReceiverInterface(IPortInterface i = null) => SetNew(i, n => new ModeSwitchInterface(n));
        public IPortInterface SetNewParameterInterface(IPortInterface i = null) => SetNew(i, n => new ParameterInterface(n));
        public IPortInterface SetNewNvDataInterface(IPortInterface i = null) => SetNew(i, n => new NvDataInterface(n));
        public IPortInterface SetNewTriggerInterface(IPortInterface i = null) => SetNew(i, n => new TriggerInterface(n));

        internal abstract PortPrototype CopyPort();
    }

    public class PPortPrototype : PortPrototype, IPPortPrototype
    {
        public PPortPrototype(string shortName) : base(shortName) { }

        public Reference<IPortInterface> ProvidedInterfaceTref => InterfaceTref;

        internal override PortPrototype CopyPort() { var p = new PPortPrototype(ShortName.Value); p.InterfaceTref.Set(InterfaceTref.Value); return p; }
    }

    public class RPortPrototype : PortPrototype, IRPortPrototype
    {
        public RPortPrototype(string shortName) : base(shortName) { }

        public Reference<IPortInterface> RequiredInterfaceTref => InterfaceTref;

        internal override PortPrototype CopyPort() { var p = new RPortPrototype(ShortName.Value); p.InterfaceTref.Set(InterfaceTref.Value); return p; }
    }

    /// <summary>The ports of a component type.</summary>
    public class PortCollection : ElementCollection<IPortPrototype>
    {
        public PortCollection(BaseElement owner) : base(owner) { }

        public ElementCheckResult CheckAddNewPPortPrototype() => Owner.CheckIsWriteable();
        public ElementCheckResult CheckAddNewRPortPrototype() => Owner.CheckIsWriteable();
        public IPPortPrototype AddNewPPortPrototype() { var p = new PPortPrototype(Identifiable.NewName("PPort", this)); Add(p); return p; }
        public IRPortPrototype AddNewRPortPrototype() { var p = new RPortPrototype(Identifiable.NewName("RPort", this)); Add(p); return p; }
    }

    /// <summary>
    /// A component type. In this older model a component type can stand for itself where a prototype is expected
    /// (its type is itself), which is how the diagrams of this generation treat the components they show.
    /// </summary>
    public abstract class SwComponentType : Identifiable, ISwComponentType, ISwComponentPrototype
    {
        protected SwComponentType(string shortName) : base(shortName)
        {
            Ports = new PortCollection(this);
            ComponentDiagram = new Property<IGraphicalComponentDiagram>(this, nameof(ComponentDiagram));
            TypeTref = new Reference<ISwComponentType>(this, nameof(TypeTref));
            TypeTref.Set(this);
        }

        public PortCollection Ports { get; }
        public Property<IGraphicalComponentDiagram> ComponentDiagram { get; }
        public Reference<ISwComponentType> TypeTref { get; }

        public IPortPrototype AddPortPrototypeCopy(IPortPrototype source)
        {
            PortPrototype copy = ((PortPrototype)source).CopyPort();
            copy.ShortName.Set(NewName(source.ShortName.Value, Ports));
            Ports.Add(copy);
            return copy;
        }

        /// <summary>A new graphical component diagram of this type.</summary>
        public IGraphicalComponentDiagram AddNewComponentDiagram()
        {
            var diagram = new GraphicalComponentDiagram(ShortName.Value + "_Diagram", this);
            ComponentDiagram.Set(diagram);
            return diagram;
        }
    }

    public abstract class AtomicSwComponentType : SwComponentType, IAtomicSwComponentType
    {
        protected AtomicSwComponentType(string n) : base(n)
        {
            InternalBehaviors = new ElementCollection<ISwcInternalBehavior>(this, () => new SwcInternalBehavior.SwcInternalBehavior(NewName("InternalBehavior", InternalBehaviors)));
        }

        public ElementCollection<ISwcInternalBehavior> InternalBehaviors { get; }
    }

    public class ApplicationSwComponentType : AtomicSwComponentType, IApplicationSwComponentType { public ApplicationSwComponentType(string n) : base(n) { } }
    public class ComplexDeviceDriverSwComponentType : AtomicSwComponentType, IComplexDeviceDriverSwComponentType { public ComplexDeviceDriverSwComponentType(string n) : base(n) { } }
    public class EcuAbstractionSwComponentType : AtomicSwComponentType, IEcuAbstractionSwComponentType { public EcuAbstractionSwComponentType(string n) : base(n) { } }
    public class SensorActuatorSwComponentType : AtomicSwComponentType, ISensorActuatorSwComponentType { public SensorActuatorSwComponentType(string n) : base(n) { } }
    public class ServiceSwComponentType : AtomicSwComponentType, IServiceSwComponentType { public ServiceSwComponentType(string n) : base(n) { } }
    public class ServiceProxySwComponentType : AtomicSwComponentType, IServiceProxySwComponentType { public ServiceProxySwComponentType(string n) : base(n) { } }
    public class NvBlockSwComponentType : AtomicSwComponentType, INvBlockSwComponentType { public NvBlockSwComponentType(string n) : base(n) { } }
    public class ParameterSwComponentType : SwComponentType, IParameterSwComponentType { public ParameterSwComponentType(string n) : base(n) { } }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components
{
    /// <summary>The interface checks of a port, as the older component diagram calls them.</summary>
    public static class IPortPrototypeExtension
    {
        public static ElementCheckResult CheckSetNewSenderReceiverInterface(IPortPrototype port, IPortInterface portInterface = null) => port.CheckSetNewSenderReceiverInterface(portInterface);
        public static ElementCheckResult CheckSetNewClientServerInterface(IPortPrototype port, IPortInterface portInterface = null) => port.CheckSetNewClientServerInterface(portInterface);
        public static ElementCheckResult CheckSetNewModeSenderReceiverInterface(IPortPrototype port, IPortInterface portInterface = null) => port.CheckSetNewModeSenderReceiverInterface(portInterface);
        public static ElementCheckResult CheckSetNewParameterInterface(IPortPrototype port, IPortInterface portInterface = null) => port.CheckSetNewParameterInterface(portInterface);
        public static ElementCheckResult CheckSetNewNvDataInterface(IPortPrototype port, IPortInterface portInterface = null) => port.CheckSetNewNvDataInterface(portInterface);
        public static ElementCheckResult CheckSetNewTriggerInterface(IPortPrototype port, IPortInterface portInterface = null) => port.CheckSetNewTriggerInterface(portInterface);
    }
}
