// Stand-in for the SystemDesk host framework (the older AUTOSAR 4.0.3 entities, torneTec.SystemDesk.Entities.AUTOSAR403:
// the interfaces the diagrams use), not the real one.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.Entities.Diagram;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses
{
    public interface IReferrable : IBaseElement
    {
        Property<string> ShortName { get; }
    }

    public interface IIdentifiable : IReferrable
    {
        IEnumerable<IIdentifiable> OwnedMembers { get; }

        Project GetProject();
    }

    public interface IARPackage : IIdentifiable
    {
        PackageElements Elements { get; }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface
{
    public interface IPortInterface : IIdentifiable, IProvidedInterfaceTref, IRequiredInterfaceTref
    {
        Property<bool?> IsService { get; }
    }

    public interface ISenderReceiverInterface : IPortInterface
    {
        ElementCollection<IVariableDataPrototype> DataElements { get; }
        ElementCheckResult CheckAddNewDataElement();
        IVariableDataPrototype AddNewDataElement();
    }

    public interface IClientServerInterface : IPortInterface
    {
        ElementCollection<IClientServerOperation> Operations { get; }
        ElementCheckResult CheckAddNewOperation();
        IClientServerOperation AddNewOperation();
    }

    public interface IParameterInterface : IPortInterface
    {
        ElementCollection<IParameterDataPrototype> Parameters { get; }
        ElementCheckResult CheckAddNewParameter();
        IParameterDataPrototype AddNewParameter();
    }

    public interface IModeSwitchInterface : IPortInterface
    {
        Property<IModeDeclarationGroupPrototype> ModeGroup { get; }
    }

    public interface INvDataInterface : IPortInterface
    {
        ElementCollection<IVariableDataPrototype> NvDatas { get; }
    }

    public interface ITriggerInterface : IPortInterface
    {
        ElementCollection<ITrigger> Triggers { get; }
    }

    public interface IVariableDataPrototype : IIdentifiable { }

    public interface IParameterDataPrototype : IIdentifiable { }

    public interface IClientServerOperation : IIdentifiable { }

    public interface ITrigger : IIdentifiable { }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ModeDeclaration
{
    public interface IModeDeclarationGroup : IIdentifiable { }

    public interface IModeDeclarationGroupPrototype : IIdentifiable
    {
        Property<IModeDeclarationGroup> TypeTref { get; }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components
{
    /// <summary>What a provided port's interface reference points to.</summary>
    public interface IProvidedInterfaceTref : IReferrable { }

    /// <summary>What a required port's interface reference points to.</summary>
    public interface IRequiredInterfaceTref : IReferrable { }

    public interface ISwComponentType : IIdentifiable
    {
        PortCollection Ports { get; }
        Property<IGraphicalComponentDiagram> ComponentDiagram { get; }
        string ElementType { get; }
        IPortPrototype AddPortPrototypeCopy(IPortPrototype source);
    }

    public interface IAtomicSwComponentType : ISwComponentType
    {
        ElementCollection<ISwcInternalBehavior> InternalBehaviors { get; }
    }

    public interface IApplicationSwComponentType : IAtomicSwComponentType { }
    public interface IComplexDeviceDriverSwComponentType : IAtomicSwComponentType { }
    public interface IEcuAbstractionSwComponentType : IAtomicSwComponentType { }
    public interface ISensorActuatorSwComponentType : IAtomicSwComponentType { }
    public interface IServiceSwComponentType : IAtomicSwComponentType { }
    public interface IServiceProxySwComponentType : IAtomicSwComponentType { }
    public interface INvBlockSwComponentType : IAtomicSwComponentType { }
    public interface IParameterSwComponentType : ISwComponentType { }

    public interface IPortPrototype : IIdentifiable
    {
        ElementCheckResult CheckSetNewSenderReceiverInterface(IPortInterface portInterface = null);
        ElementCheckResult CheckSetNewClientServerInterface(IPortInterface portInterface = null);
        ElementCheckResult CheckSetNewModeSenderReceiverInterface(IPortInterface portInterface = null);
        ElementCheckResult CheckSetNewParameterInterface(IPortInterface portInterface = null);
        ElementCheckResult CheckSetNewNvDataInterface(IPortInterface portInterface = null);
        ElementCheckResult CheckSetNewTriggerInterface(IPortInterface portInterface = null);
        IPortInterface SetNewSenderReceiverInterface(IPortInterface portInterface = null);
        IPortInterface SetNewClientServerInterface(IPortInterface portInterface = null);
        IPortInterface SetNewModeSenderReceiverInterface(IPortInterface portInterface = null);
        IPortInterface SetNewParameterInterface(IPortInterface portInterface = null);
        IPortInterface SetNewNvDataInterface(IPortInterface portInterface = null);
        IPortInterface SetNewTriggerInterface(IPortInterface portInterface = null);
    }

    public interface IPPortPrototype : IPortPrototype
    {
        Reference<IPortInterface> ProvidedInterfaceTref { get; }
    }

    public interface IRPortPrototype : IPortPrototype
    {
        Reference<IPortInterface> RequiredInterfaceTref { get; }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior
{
    public interface ISwcInternalBehavior : IIdentifiable
    {
        ElementCollection<IIdentifiable> Implementations { get; }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition
{
    public interface ISwComponentPrototype : IIdentifiable
    {
        Reference<ISwComponentType> TypeTref { get; }
    }

    public interface ICompositionSwComponentType : ISwComponentType
    {
        ElementCollection<ISwComponentPrototype> Components { get; }
        ElementCollection<ISwConnector> Connectors { get; }
        ElementCollection<IGraphicalCompositionDiagram> CompositionDiagrams { get; }
        Reference<IGraphicalCompositionDiagram> DefaultDiagram { get; }

        ISwComponentPrototype AddNewApplicationSwComponentType();
        ISwComponentPrototype AddNewComplexDeviceDriverSwComponentType();
        ISwComponentPrototype AddNewEcuAbstractionSwComponentType();
        ISwComponentPrototype AddNewSensorActuatorSwComponentType();
        ISwComponentPrototype AddNewServiceSwComponentType();
        ISwComponentPrototype AddNewServiceProxySwComponentType();
        ISwComponentPrototype AddNewNvBlockSwComponentType();
        ISwComponentPrototype AddNewParameterSwComponentType();
        ISwComponentPrototype AddNewCompositionSwComponentType();
        ElementCheckResult CheckAddNewParameterSwComponentType();

        ElementCheckResult CheckAddNewComponentPrototype(ISwComponentType type);
        ElementCheckResult CheckAddApplicationSwComponentType(IApplicationSwComponentType type);
        ElementCheckResult CheckAddComplexDeviceDriverSwComponentType(IComplexDeviceDriverSwComponentType type);
        ElementCheckResult CheckAddEcuAbstractionSwComponentType(IEcuAbstractionSwComponentType type);
        ElementCheckResult CheckAddSensorActuatorSwComponentType(ISensorActuatorSwComponentType type);
        ElementCheckResult CheckAddServiceSwComponentType(IServiceSwComponentType type);
        ElementCheckResult CheckAddServiceProxySwComponentType(IServiceProxySwComponentType type);
        ElementCheckResult CheckAddNvBlockSwComponentType(INvBlockSwComponentType type);
        ElementCheckResult CheckAddParameterSwComponentType(IParameterSwComponentType type);
        ISwComponentPrototype AddApplicationSwComponentType(IApplicationSwComponentType type);
        ISwComponentPrototype AddComplexDeviceDriverSwComponentType(IComplexDeviceDriverSwComponentType type);
        ISwComponentPrototype AddEcuAbstractionSwComponentType(IEcuAbstractionSwComponentType type);
        ISwComponentPrototype AddSensorActuatorSwComponentType(ISensorActuatorSwComponentType type);
        ISwComponentPrototype AddServiceSwComponentType(IServiceSwComponentType type);
        ISwComponentPrototype AddServiceProxySwComponentType(IServiceProxySwComponentType type);
        ISwComponentPrototype AddNvBlockSwComponentType(INvBlockSwComponentType type);
        ISwComponentPrototype AddParameterSwComponentType(IParameterSwComponentType type);
        ISwComponentPrototype AddCompositionSwComponentType(ICompositionSwComponentType type);
        ISwComponentPrototype AddSwComponentPrototypeCopy(ISwComponentPrototype source);

        ElementCheckResult CheckConvertAtomicSoftwareComponentPartToComposition(IAtomicSwComponentType component);
        ElementCheckResult CheckConvertAtomicSoftwareComponentPartToComposition(List<ISwComponentPrototype> components);
        ISwComponentPrototype ConvertAtomicSoftwareComponentPartToComposition(ISwComponentPrototype component);
        ISwComponentPrototype ConvertSubsetToComposition(List<ISwComponentPrototype> components);
    }

    public interface ISwConnector : IIdentifiable
    {
        ElementCheckResult CheckConnection();
    }

    public interface IPortInCompositionInstanceRef : IBaseElement
    {
        Reference<ISwComponentPrototype> ContextComponentRef { get; }
    }

    public interface IPPortInCompositionInstanceRef : IPortInCompositionInstanceRef
    {
        Reference<IPPortPrototype> TargetPPortRef { get; }
    }

    public interface IRPortInCompositionInstanceRef : IPortInCompositionInstanceRef
    {
        Reference<IRPortPrototype> TargetRPortRef { get; }
    }

    public interface IAssemblySwConnector : ISwConnector
    {
        Reference<IPPortInCompositionInstanceRef> ProviderIref { get; }
        Reference<IRPortInCompositionInstanceRef> RequesterIref { get; }
    }

    public interface IDelegationSwConnector : ISwConnector
    {
        Reference<IPortInCompositionInstanceRef> InnerPortIref { get; }
        Reference<IPortPrototype> OuterPortRef { get; }
    }
}
