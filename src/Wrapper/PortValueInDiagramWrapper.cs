/*
 * Adapts a PortValue entity to the diagram manager's IPortInDiagramBasics interface by forwarding
 * each call to the wrapped entity and converting the results into diagram-side types. Check
 * methods turn the entity's check result into a DiagramCheckResult, SetNew methods wrap the
 * created interface value in the matching value wrapper class, and Get methods inspect the port's
 * single InterfaceValue by runtime type and InterfaceMode. Overloads that take an interface type
 * need the caller to pass the concrete type wrapper class, which they cast back before forwarding.
 * Name, connection, port class and external-definition state are read or written directly on the
 * entity.
 */
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.SoftwareSystems.Port;
namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    public class PortValueInDiagramWrapper : PortInDiagramWrapper<PortValue>, IPortInDiagramBasics
    {
        /// <summary>
        /// Lets a PortValue be used wherever this wrapper is expected; building the wrapper is left
        /// to the base class's ToWrapper helper.
        /// </summary>
        public static implicit operator PortValueInDiagramWrapper(PortValue entity)
        {
            return ToWrapper<PortValueInDiagramWrapper>(entity);
        }
        /// <summary>
        /// Unwraps by returning WrappedEntity, so converting a null wrapper reference throws
        /// NullReferenceException.
        /// </summary>
        public static implicit operator PortValue(PortValueInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }
        /// <summary>
        /// Each parameterless check asks the entity whether a new interface value of that kind can
        /// be set and converts the answer in two steps, first to ElementCheckResultWrapper and then
        /// to DiagramCheckResult; the eight such methods differ only in which entity check they
        /// call.
        /// </summary>
        public DiagramCheckResult CheckSetNewSenderInterface()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewSenderInterfaceValue();
        }
        public DiagramCheckResult CheckSetNewReceiverInterface()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewReceiverInterfaceValue();
        }
        public DiagramCheckResult CheckSetNewServerInterface()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewServerInterfaceValue();
        }
        public DiagramCheckResult CheckSetNewClientInterface()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewClientInterfaceValue();
        }
        public DiagramCheckResult CheckSetNewModeSenderInterface()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewModeSenderInterfaceValue();
        }
        public DiagramCheckResult CheckSetNewModeReceiverInterface()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewModeReceiverInterfaceValue();
        }
        public DiagramCheckResult CheckSetNewCalibrationSenderInterface()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewCalibrationSenderInterfaceValue();
        }
        public DiagramCheckResult CheckSetNewCalibrationReceiverInterface()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewCalibrationReceiverInterfaceValue();
        }
        /// <summary>
        /// The typed overloads cast the interface argument through object to the concrete type
        /// wrapper class, so an argument implemented by any other class fails with
        /// InvalidCastException before the entity is asked; a null argument passes the cast as
        /// null.
        /// </summary>
        public DiagramCheckResult CheckSetNewSenderInterface(ISenderReceiverInterfaceTypeInDiagramBasics senderReceiverInterfaceType)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewSenderInterfaceValueInstance((SenderReceiverInterfaceTypeInDiagramWrapper)(object)senderReceiverInterfaceType);
        }
        public DiagramCheckResult CheckSetNewReceiverInterface(ISenderReceiverInterfaceTypeInDiagramBasics senderReceiverInterfaceType)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewReceiverInterfaceValueInstance((SenderReceiverInterfaceTypeInDiagramWrapper)(object)senderReceiverInterfaceType);
        }
        public DiagramCheckResult CheckSetNewServerInterface(IClientServerInterfaceTypeInDiagramBasics clientServerInterfaceType)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewServerInterfaceValueInstance((ClientServerInterfaceTypeInDiagramWrapper)(object)clientServerInterfaceType);
        }
        public DiagramCheckResult CheckSetNewClientInterface(IClientServerInterfaceTypeInDiagramBasics clientServerInterfaceType)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewClientInterfaceValueInstance((ClientServerInterfaceTypeInDiagramWrapper)(object)clientServerInterfaceType);
        }
        public DiagramCheckResult CheckSetNewModeSenderInterface(IModeSwitchInterfaceTypeInDiagramBasics modeSwitchInterfaceType)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewModeSenderInterfaceValueInstance((ModeSwitchInterfaceTypeInDiagramWrapper)(object)modeSwitchInterfaceType);
        }
        public DiagramCheckResult CheckSetNewModeReceiverInterface(IModeSwitchInterfaceTypeInDiagramBasics modeSwitchInterfaceType)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewModeReceiverInterfaceValueInstance((ModeSwitchInterfaceTypeInDiagramWrapper)(object)modeSwitchInterfaceType);
        }
        public DiagramCheckResult CheckSetNewCalibrationSenderInterface(ICalibrationInterfaceTypeInDiagramBasics calibrationInterfaceType)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewCalibrationSenderInterfaceValueInstance((CalibrationInterfaceTypeInDiagramWrapper)(object)calibrationInterfaceType);
        }
        public DiagramCheckResult CheckSetNewCalibrationReceiverInterface(ICalibrationInterfaceTypeInDiagramBasics calibrationInterfaceType)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetNewCalibrationReceiverInterfaceValueInstance((CalibrationInterfaceTypeInDiagramWrapper)(object)calibrationInterfaceType);
        }
        /// <summary>
        /// Creates the interface value on the entity and returns it as a value wrapper; the cast
        /// converts the returned entity into SenderReceiverInterfaceValueInDiagramWrapper.
        /// </summary>
        public IInterfaceInDiagramBasics SetNewSenderInterface()
        {
            return (SenderReceiverInterfaceValueInDiagramWrapper)WrappedEntity.SetNewSenderInterfaceValue();
        }
        public IInterfaceInDiagramBasics SetNewReceiverInterface()
        {
            return (SenderReceiverInterfaceValueInDiagramWrapper)WrappedEntity.SetNewReceiverInterfaceValue();
        }
        /// <summary>
        /// As with sender and receiver, both directions of a kind return the same wrapper class, so
        /// the returned class does not tell provided from required; the Get methods tell them apart
        /// by comparing InterfaceMode.
        /// </summary>
        public IInterfaceInDiagramBasics SetNewServerInterface()
        {
            return (ClientServerInterfaceValueInDiagramWrapper)WrappedEntity.SetNewServerInterfaceValue();
        }
        public IInterfaceInDiagramBasics SetNewClientInterface()
        {
            return (ClientServerInterfaceValueInDiagramWrapper)WrappedEntity.SetNewClientInterfaceValue();
        }
        public IInterfaceInDiagramBasics SetNewModeSenderInterface()
        {
            return (ModeSwitchInterfaceValueInDiagramWrapper)WrappedEntity.SetNewModeSenderInterfaceValue();
        }
        public IInterfaceInDiagramBasics SetNewModeReceiverInterface()
        {
            return (ModeSwitchInterfaceValueInDiagramWrapper)WrappedEntity.SetNewModeReceiverInterfaceValue();
        }
        public IInterfaceInDiagramBasics SetNewCalibrationSenderInterface()
        {
            return (CalibrationInterfaceValueInDiagramWrapper)WrappedEntity.SetNewCalibrationSenderInterfaceValue();
        }
        public IInterfaceInDiagramBasics SetNewCalibrationReceiverInterface()
        {
            return (CalibrationInterfaceValueInDiagramWrapper)WrappedEntity.SetNewCalibrationReceiverInterfaceValue();
        }
        /// <summary>
        /// Same as the parameterless forms, but the value is created from the given interface type,
        /// which must at runtime be the matching type wrapper class or the cast throws
        /// InvalidCastException.
        /// </summary>
        public IInterfaceInDiagramBasics SetNewSenderInterface(ISenderReceiverInterfaceTypeInDiagramBasics senderReceiverInterfaceType)
        {
            return (SenderReceiverInterfaceValueInDiagramWrapper)WrappedEntity.SetNewSenderInterfaceValueInstance((SenderReceiverInterfaceTypeInDiagramWrapper)(object)senderReceiverInterfaceType);
        }
        public IInterfaceInDiagramBasics SetNewReceiverInterface(ISenderReceiverInterfaceTypeInDiagramBasics senderReceiverInterfaceType)
        {
            return (SenderReceiverInterfaceValueInDiagramWrapper)WrappedEntity.SetNewReceiverInterfaceValueInstance((SenderReceiverInterfaceTypeInDiagramWrapper)(object)senderReceiverInterfaceType);
        }
        public IInterfaceInDiagramBasics SetNewServerInterface(IClientServerInterfaceTypeInDiagramBasics clientServerInterfaceType)
        {
            return (ClientServerInterfaceValueInDiagramWrapper)WrappedEntity.SetNewServerInterfaceValueInstance((ClientServerInterfaceTypeInDiagramWrapper)(object)clientServerInterfaceType);
        }
        public IInterfaceInDiagramBasics SetNewClientInterface(IClientServerInterfaceTypeInDiagramBasics clientServerInterfaceType)
        {
            return (ClientServerInterfaceValueInDiagramWrapper)WrappedEntity.SetNewClientInterfaceValueInstance((ClientServerInterfaceTypeInDiagramWrapper)(object)clientServerInterfaceType);
        }
        public IInterfaceInDiagramBasics SetNewModeSenderInterface(IModeSwitchInterfaceTypeInDiagramBasics modeSwitchInterfaceType)
        {
            return (ModeSwitchInterfaceValueInDiagramWrapper)WrappedEntity.SetNewModeSenderInterfaceValueInstance((ModeSwitchInterfaceTypeInDiagramWrapper)(object)modeSwitchInterfaceType);
        }
        public IInterfaceInDiagramBasics SetNewModeReceiverInterface(IModeSwitchInterfaceTypeInDiagramBasics modeSwitchInterfaceType)
        {
            return (ModeSwitchInterfaceValueInDiagramWrapper)WrappedEntity.SetNewModeReceiverInterfaceValueInstance((ModeSwitchInterfaceTypeInDiagramWrapper)(object)modeSwitchInterfaceType);
        }
        public IInterfaceInDiagramBasics SetNewCalibrationSenderInterface(ICalibrationInterfaceTypeInDiagramBasics calibrationInterfaceType)
        {
            return (CalibrationInterfaceValueInDiagramWrapper)WrappedEntity.SetNewCalibrationSenderInterfaceValueInstance((CalibrationInterfaceTypeInDiagramWrapper)(object)calibrationInterfaceType);
        }
        public IInterfaceInDiagramBasics SetNewCalibrationReceiverInterface(ICalibrationInterfaceTypeInDiagramBasics calibrationInterfaceType)
        {
            return (CalibrationInterfaceValueInDiagramWrapper)WrappedEntity.SetNewCalibrationReceiverInterfaceValueInstance((CalibrationInterfaceTypeInDiagramWrapper)(object)calibrationInterfaceType);
        }
        /// <summary>
        /// Returns the port's interface value only when it is a SenderReceiverInterfaceValue whose
        /// InterfaceMode is Provided, otherwise null; for example a port holding a Required
        /// sender-receiver value yields null here and the wrapped value from GetReceiverInterface.
        /// </summary>
        public IInterfaceInDiagramBasics GetSenderInterface()
        {
            var interfaceValue = WrappedEntity.InterfaceValue as torneTec.SystemDesk.Entities.SoftwareSystems.Interface.SenderReceiverInterfaceValue;
            if (interfaceValue != null && interfaceValue.InterfaceMode == torneTec.SystemDesk.Entities.SoftwareSystems.Interface.InterfaceClass.Provided)
            {
                return (SenderReceiverInterfaceValueInDiagramWrapper)interfaceValue;
            }
            return null;
        }
        /// <summary>
        /// Same type test as GetSenderInterface, but only the Required mode is accepted.
        /// </summary>
        public IInterfaceInDiagramBasics GetReceiverInterface()
        {
            var interfaceValue = WrappedEntity.InterfaceValue as torneTec.SystemDesk.Entities.SoftwareSystems.Interface.SenderReceiverInterfaceValue;
            if (interfaceValue != null && interfaceValue.InterfaceMode == torneTec.SystemDesk.Entities.SoftwareSystems.Interface.InterfaceClass.Required)
            {
                return (SenderReceiverInterfaceValueInDiagramWrapper)interfaceValue;
            }
            return null;
        }
        /// <summary>
        /// Provided maps to server and Required to client; a port holding a Required
        /// ClientServerInterfaceValue gives null here and a wrapper from GetClientInterface.
        /// </summary>
        public IInterfaceInDiagramBasics GetServerInterface()
        {
            var interfaceValue = WrappedEntity.InterfaceValue as torneTec.SystemDesk.Entities.SoftwareSystems.Interface.ClientServerInterfaceValue;
            if (interfaceValue != null && interfaceValue.InterfaceMode == torneTec.SystemDesk.Entities.SoftwareSystems.Interface.InterfaceClass.Provided)
            {
                return (ClientServerInterfaceValueInDiagramWrapper)interfaceValue;
            }
            return null;
        }
        public IInterfaceInDiagramBasics GetClientInterface()
        {
            var interfaceValue = WrappedEntity.InterfaceValue as torneTec.SystemDesk.Entities.SoftwareSystems.Interface.ClientServerInterfaceValue;
            if (interfaceValue != null && interfaceValue.InterfaceMode == torneTec.SystemDesk.Entities.SoftwareSystems.Interface.InterfaceClass.Required)
            {
                return (ClientServerInterfaceValueInDiagramWrapper)interfaceValue;
            }
            return null;
        }
        /// <summary>
        /// Mode switch values follow the same rule, with Provided as the sender side and Required
        /// as the receiver side.
        /// </summary>
        public IInterfaceInDiagramBasics GetModeSwitchSenderInterface()
        {
            var interfaceValue = WrappedEntity.InterfaceValue as torneTec.SystemDesk.Entities.SoftwareSystems.Interface.ModeSwitchInterfaceValue;
            if (interfaceValue != null && interfaceValue.InterfaceMode == torneTec.SystemDesk.Entities.SoftwareSystems.Interface.InterfaceClass.Provided)
            {
                return (ModeSwitchInterfaceValueInDiagramWrapper)interfaceValue;
            }
            return null;
        }
        public IInterfaceInDiagramBasics GetModeSwitchReceiverInterface()
        {
            var interfaceValue = WrappedEntity.InterfaceValue as torneTec.SystemDesk.Entities.SoftwareSystems.Interface.ModeSwitchInterfaceValue;
            if (interfaceValue != null && interfaceValue.InterfaceMode == torneTec.SystemDesk.Entities.SoftwareSystems.Interface.InterfaceClass.Required)
            {
                return (ModeSwitchInterfaceValueInDiagramWrapper)interfaceValue;
            }
            return null;
        }
        /// <summary>
        /// Calibration values likewise map Provided to sender and Required to receiver, and give
        /// null for any other type or mode.
        /// </summary>
        public IInterfaceInDiagramBasics GetCalibrationSenderInterface()
        {
            var interfaceValue = WrappedEntity.InterfaceValue as torneTec.SystemDesk.Entities.SoftwareSystems.Interface.CalibrationInterfaceValue;
            if (interfaceValue != null && interfaceValue.InterfaceMode == torneTec.SystemDesk.Entities.SoftwareSystems.Interface.InterfaceClass.Provided)
            {
                return (CalibrationInterfaceValueInDiagramWrapper)interfaceValue;
            }
            return null;
        }
        public IInterfaceInDiagramBasics GetCalibrationReceiverInterface()
        {
            var interfaceValue = WrappedEntity.InterfaceValue as torneTec.SystemDesk.Entities.SoftwareSystems.Interface.CalibrationInterfaceValue;
            if (interfaceValue != null && interfaceValue.InterfaceMode == torneTec.SystemDesk.Entities.SoftwareSystems.Interface.InterfaceClass.Required)
            {
                return (CalibrationInterfaceValueInDiagramWrapper)interfaceValue;
            }
            return null;
        }
        /// <summary>
        /// The cast to NamedEntity selects the name check declared on that class; if the wrapped
        /// PortValue is not a NamedEntity the cast throws InvalidCastException.
        /// </summary>
        public DiagramCheckResult CheckSetName(string text)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)((torneTec.SystemDesk.Entities.EntityFoundation.Core.NamedEntity)WrappedEntity).CheckSetName(text);
        }
        /// <summary>
        /// Uses the same NamedEntity cast as CheckSetName and converts the result in the same two
        /// steps.
        /// </summary>
        public DiagramCheckResult CheckIsNameWriteable()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)((torneTec.SystemDesk.Entities.EntityFoundation.Core.NamedEntity)WrappedEntity).CheckIsNameWriteable();
        }
        /// <summary>
        /// The iterator body only breaks, so each enumeration yields an empty sequence; the port's
        /// interface value is reached through the Get methods.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IInterfaceInDiagramBasics> Interfaces
        {
            get
            {
                yield break;
            }
        }
        /// <summary>
        /// Explicit implementation, callable only through IPortInDiagramBasics; the result is the
        /// entity's own IsConnected flag and does not depend on componentPart, including when it is
        /// null.
        /// </summary>
        bool IPortInDiagramBasics.IsConnected(ISoftwareComponentInDiagramBasics componentPart)
        {
            return WrappedEntity.IsConnected;
        }
        /// <summary>
        /// Translates the entity's port class into the diagram enum through
        /// BaseEntityWrapperHelper.ToPortClassEnum on every read.
        /// </summary>
        public torneTec.SystemDesk.Components.DiagramManager.Enums.PortClassEnumInDiagram PortClass
        {
            get
            {
                return BaseEntityWrapperHelper.ToPortClassEnum(WrappedEntity.PortClass);
            }
        }
        /// <summary>
        /// Forwards the entity's flag unchanged.
        /// </summary>
        public bool IsServiceInterfaceIncluded
        {
            get
            {
                return WrappedEntity.IsServiceInterfaceIncluded;
            }
        }
        /// <summary>
        /// Reads and writes go straight to the entity; the wrapper itself does no check here, so
        /// callers that want validation call CheckSetExternalDefined first.
        /// </summary>
        public bool ExternalDefined
        {
            get
            {
                return WrappedEntity.ExternalDefined;
            }
            set
            {
                WrappedEntity.ExternalDefined = value;
            }
        }
        /// <summary>
        /// Unlike the other checks this returns a bool, obtained by casting the entity's check
        /// result, and does not go through DiagramCheckResult.
        /// </summary>
        public bool CheckSetExternalDefined(bool value)
        {
            return (bool)WrappedEntity.CheckSetExternalDefined(value);
        }
    }
}
