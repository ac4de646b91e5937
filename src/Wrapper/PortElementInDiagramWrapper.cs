using System.Collections.Generic;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;
using torneTec.SystemDesk.Entities.SoftwareSystems.Port;
using torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent;


namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// Diagram-layer view of a PortElement. Every member delegates to WrappedEntity, converting
    /// argument wrappers into entities on the way in and entity results into wrapper types on the
    /// way out.
    /// </summary>
    public class PortElementInDiagramWrapper
        : PortInDiagramWrapper<PortElement>, IPortInDiagramBasics, IWrappedEntityInDiagramBasics
    {
        /// <summary>
        /// Wraps the specified entity into an instance of type 
        ///  <see cref="PortElementInDiagramWrapper"/>
        /// </summary>
        public static implicit operator PortElementInDiagramWrapper(PortElement entity)
        {
            // Conversion is delegated to the generic ToWrapper helper of the base wrapper, so this
            // class adds no state of its own beyond the wrapped PortElement.
            return ToWrapper<PortElementInDiagramWrapper>(entity);
        }

        /// <summary>
        /// Unwrapps the specified object of type
        ///  <see cref="PortElementInDiagramWrapper"/> into its wrapped entity
        /// </summary>
        public static implicit operator PortElement(PortElementInDiagramWrapper wrapper)
        {
            // Converting a null wrapper throws NullReferenceException, because WrappedEntity is
            // read on it.
            return wrapper.WrappedEntity;
        }

        #region Methods
        public DiagramCheckResult CheckSetNewSenderInterface()
        {
            // The entity's check result is converted to ElementCheckResultWrapper so the diagram
            // layer sees a DiagramCheckResult and not the entity type. Each check mirrors the
            // SetNew... method of the same kind.
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewSenderInterfacePart();
        }

        public DiagramCheckResult CheckSetNewReceiverInterface()
        {
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewReceiverInterfacePart();
        }

        public DiagramCheckResult CheckSetNewServerInterface()
        {
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewServerInterfacePart();
        }

        public DiagramCheckResult CheckSetNewClientInterface()
        {
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewClientInterfacePart();
        }

        public DiagramCheckResult CheckSetNewModeSenderInterface()
        {
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewModeSenderInterfacePart();
        }

        public DiagramCheckResult CheckSetNewModeReceiverInterface()
        {
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewModeReceiverInterfacePart();
        }

        public DiagramCheckResult CheckSetNewCalibrationSenderInterface()
        {
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewCalibrationSenderInterfacePart();
        }

        public DiagramCheckResult CheckSetNewCalibrationReceiverInterface()
        {
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewCalibrationReceiverInterfacePart();
        }

        public DiagramCheckResult CheckSetNewSenderInterface(
                                 ISenderReceiverInterfaceTypeInDiagramBasics senderReceiverInterfaceType)
        {
            // The explicit cast from the interface is a reference cast. Only a
            // SenderReceiverInterfaceTypeInDiagramWrapper is accepted, any other implementation
            // throws InvalidCastException, and null passes through the cast unchanged.
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewSenderInterfacePartInstance(
                (SenderReceiverInterfaceTypeInDiagramWrapper)senderReceiverInterfaceType);
        }

        public DiagramCheckResult CheckSetNewReceiverInterface(
                                 ISenderReceiverInterfaceTypeInDiagramBasics senderReceiverInterfaceType)
        {
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewReceiverInterfacePartInstance(
                (SenderReceiverInterfaceTypeInDiagramWrapper)senderReceiverInterfaceType);
        }

        public DiagramCheckResult CheckSetNewServerInterface(
                                 IClientServerInterfaceTypeInDiagramBasics clientServerInterfaceType)
        {
            // The argument must be a ClientServerInterfaceTypeInDiagramWrapper, or the cast throws
            // InvalidCastException before the entity is consulted.
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewServerInterfacePartInstance(
                (ClientServerInterfaceTypeInDiagramWrapper)clientServerInterfaceType);
        }

        public DiagramCheckResult CheckSetNewClientInterface(
                                 IClientServerInterfaceTypeInDiagramBasics clientServerInterfaceType)
        {
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewClientInterfacePartInstance(
                (ClientServerInterfaceTypeInDiagramWrapper)clientServerInterfaceType);
        }

        public DiagramCheckResult CheckSetNewModeSenderInterface(
                                 IModeSwitchInterfaceTypeInDiagramBasics modeSwitchInterfaceType)
        {
            // The argument must be a ModeSwitchInterfaceTypeInDiagramWrapper, or the cast throws
            // InvalidCastException.
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewModeSenderInterfacePartInstance(
                (ModeSwitchInterfaceTypeInDiagramWrapper)modeSwitchInterfaceType);
        }

        public DiagramCheckResult CheckSetNewModeReceiverInterface(
                                 IModeSwitchInterfaceTypeInDiagramBasics modeSwitchInterfaceType)
        {
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewModeReceiverInterfacePartInstance(
                (ModeSwitchInterfaceTypeInDiagramWrapper)modeSwitchInterfaceType);
        }

        public DiagramCheckResult CheckSetNewCalibrationSenderInterface(
                                 ICalibrationInterfaceTypeInDiagramBasics calibrationInterfaceType)
        {
            // The argument must be a CalibrationInterfaceTypeInDiagramWrapper, or the cast throws
            // InvalidCastException.
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewCalibrationSenderInterfacePartInstance(
                (CalibrationInterfaceTypeInDiagramWrapper)calibrationInterfaceType);
        }

        public DiagramCheckResult CheckSetNewCalibrationReceiverInterface(
                                 ICalibrationInterfaceTypeInDiagramBasics calibrationInterfaceType)
        {
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetNewCalibrationReceiverInterfacePartInstance(
                (CalibrationInterfaceTypeInDiagramWrapper)calibrationInterfaceType);
        }

        /// <summary>
        /// create an (empty) sender interface part at this SenderReceiverPort.
        /// Attention: the next possible error code after calling this method must be an InterfaceTypeMissingError
        /// </summary>
        public IInterfaceInDiagramBasics SetNewSenderInterface()
        {
            return (SenderReceiverInterfacePartInDiagramWrapper)WrappedEntity.SetNewSenderInterfacePart();
        }

        /// <summary>
        /// Create an (empty) receiver interface part at this SenderReceiverPort.
        /// Attention: the next possible error code after calling this method must be an InterfaceTypeMissingError
        /// </summary>
        public IInterfaceInDiagramBasics SetNewReceiverInterface()
        {
            return (SenderReceiverInterfacePartInDiagramWrapper)WrappedEntity.SetNewReceiverInterfacePart();
        }

        /// <summary>
        /// Create an (empty) server interface part at this ClientServerPort.
        /// Attention: the next possible error code after calling this method must be an InterfaceTypeMissingError
        /// </summary>
        public IInterfaceInDiagramBasics SetNewServerInterface()
        {
            return (ClientServerInterfacePartInDiagramWrapper)WrappedEntity.SetNewServerInterfacePart();
        }

        /// <summary>
        /// Create an (empty) client interface part at this ClientServerPort.
        /// Attention: the next possible error code after calling this method must be an InterfaceTypeMissingError
        /// </summary>
        public IInterfaceInDiagramBasics SetNewClientInterface()
        {
            return (ClientServerInterfacePartInDiagramWrapper)WrappedEntity.SetNewClientInterfacePart();
        }

        /// <summary>
        /// Create an (empty) new mode sender interface part at this ModeSwitchPort.
        /// Attention: the next possible error code after calling this method must be an InterfaceTypeMissingError
        /// </summary>
        public IInterfaceInDiagramBasics SetNewModeSenderInterface()
        {
            return (ModeSwitchInterfacePartInDiagramWrapper)WrappedEntity.SetNewModeSenderInterfacePart();
        }

        /// <summary>
        /// create an (empty) new mode receiver interface part at this ModeSwitchPort.
        /// Attention: the next possible error code after calling this method must be an InterfaceTypeMissingError
        /// </summary>
        public IInterfaceInDiagramBasics SetNewModeReceiverInterface()
        {
            return (ModeSwitchInterfacePartInDiagramWrapper)WrappedEntity.SetNewModeReceiverInterfacePart();
        }

        /// <summary>
        /// create an (empty) new calibration sender interface part at this CalibrationPort.
        /// Attention: the next possible error code after calling this method must be an InterfaceTypeMissingError
        /// </summary>
        public IInterfaceInDiagramBasics SetNewCalibrationSenderInterface()
        {
            return (CalibrationInterfacePartInDiagramWrapper)WrappedEntity.SetNewCalibrationSenderInterfacePart();
        }

        /// <summary>
        /// Create an (empty) new calibration receiver interface part at this CalibrationPort.
        /// Attention: the next possible error code after calling this method must be an InterfaceTypeMissingError
        /// </summary>
        public IInterfaceInDiagramBasics SetNewCalibrationReceiverInterface()
        {
            return (CalibrationInterfacePartInDiagramWrapper)WrappedEntity.SetNewCalibrationReceiverInterfacePart();
        }

        /// <summary>
        /// create an sender interface part at this SenderReceiverPort.
        /// use specific SenderReceiverInterfaceType.
        /// </summary>
        public IInterfaceInDiagramBasics SetNewSenderInterface(
                                         ISenderReceiverInterfaceTypeInDiagramBasics senderReceiverInterfaceType)
        {
            // The same reference-cast rule applies as in the check overloads. The entity's new
            // part is converted back into a diagram wrapper before it is returned.
            return (SenderReceiverInterfacePartInDiagramWrapper)WrappedEntity.SetNewSenderInterfacePartInstance((SenderReceiverInterfaceTypeInDiagramWrapper)senderReceiverInterfaceType);
        }

        /// <summary>
        /// Gets the sender interface 
        /// </summary>
        /// <returns>
        /// Returns the sender interface, if available, null otherwise
        /// </returns>
        public IInterfaceInDiagramBasics GetSenderInterface()
        {
            // Is the sender side of a sender/receiver port. The same as/mode test pattern repeats
            // for every family below.
            SenderReceiverInterfacePart sendPart = WrappedEntity.InterfacePart as SenderReceiverInterfacePart;
            // The port holds a single InterfacePart, so the sender and receiver getters of one
            // family can never both return non-null. Null comes back both when the part is of
            // another family and when it faces the other direction.
            return sendPart != null && sendPart.InterfaceMode == InterfaceClass.Send ? (SenderReceiverInterfacePartInDiagramWrapper)sendPart : null;
        }

        /// <summary>
        /// Gets the receiver interface 
        /// </summary>
        /// <returns>
        /// Returns the receiver interface, if available, null otherwise
        /// </returns>
        public IInterfaceInDiagramBasics GetReceiverInterface()
        {
            SenderReceiverInterfacePart receiverPart = WrappedEntity.InterfacePart as SenderReceiverInterfacePart;
            return receiverPart != null && receiverPart.InterfaceMode == InterfaceClass.Receive ? (SenderReceiverInterfacePartInDiagramWrapper)receiverPart : null;
        }

        /// <summary>
        /// Gets the server interface 
        /// </summary>
        /// <returns>
        /// Returns the server interface, if available, null otherwise
        /// </returns>
        public IInterfaceInDiagramBasics GetServerInterface()
        {
            ClientServerInterfacePart serverPart = WrappedEntity.InterfacePart as ClientServerInterfacePart;
            // For client/server, the Send mode is read as the server side and Receive as the
            // client side. Swapping these would invert GetServerInterface and GetClientInterface.
            return serverPart != null && serverPart.InterfaceMode == InterfaceClass.Send ? (ClientServerInterfacePartInDiagramWrapper)serverPart : null;
        }

        /// <summary>
        /// Gets the client interface 
        /// </summary>
        /// <returns>
        /// Returns the client interface, if available, null otherwise
        /// </returns>
        public IInterfaceInDiagramBasics GetClientInterface()
        {
            ClientServerInterfacePart clientPart = WrappedEntity.InterfacePart as ClientServerInterfacePart;
            // Receive mode on a ClientServerInterfacePart is the client role, mirroring the
            // Send/server pairing used in GetServerInterface.
            return clientPart != null && clientPart.InterfaceMode == InterfaceClass.Receive ? (ClientServerInterfacePartInDiagramWrapper)clientPart : null;
        }

        /// <summary>
        /// Gets the mode switch sender interface 
        /// </summary>
        /// <returns>
        /// Returns the mode switch sender interface, if available, null otherwise
        /// </returns>
        public IInterfaceInDiagramBasics GetModeSwitchSenderInterface()
        {
            ModeSwitchInterfacePart modeSenderPart = WrappedEntity.InterfacePart as ModeSwitchInterfacePart;
            // A mode switch part in Send mode is the mode sender. Receive mode is handled by
            // GetModeSwitchReceiverInterface.
            return modeSenderPart != null && modeSenderPart.InterfaceMode == InterfaceClass.Send ? (ModeSwitchInterfacePartInDiagramWrapper)modeSenderPart : null;
        }

        /// <summary>
        /// Gets the mode switch receiver interface 
        /// </summary>
        /// <returns>
        /// Returns the mode switch receiver interface, if available, null otherwise
        /// </returns>
        public IInterfaceInDiagramBasics GetModeSwitchReceiverInterface()
        {
            ModeSwitchInterfacePart modeReceiverPart = WrappedEntity.InterfacePart as ModeSwitchInterfacePart;
            return modeReceiverPart != null && modeReceiverPart.InterfaceMode == InterfaceClass.Receive ? (ModeSwitchInterfacePartInDiagramWrapper)modeReceiverPart : null;
        }

        /// <summary>
        /// Gets the calibration sender interface 
        /// </summary>
        /// <returns>
        /// Returns the calibration sender interface, if available, null otherwise
        /// </returns>
        public IInterfaceInDiagramBasics GetCalibrationSenderInterface()
        {
            CalibrationInterfacePart calibSenderPart = WrappedEntity.InterfacePart as CalibrationInterfacePart;
            // A calibration part in Send mode is the calibration sender. Receive mode is handled
            // by GetCalibrationReceiverInterface.
            return calibSenderPart != null && calibSenderPart.InterfaceMode == InterfaceClass.Send ? (CalibrationInterfacePartInDiagramWrapper)calibSenderPart : null;
        }

        /// <summary>
        /// Gets the calibration receiver interface 
        /// </summary>
        /// <returns>
        /// Returns the calibration receiver interface, if available, null otherwise
        /// </returns>
        public IInterfaceInDiagramBasics GetCalibrationReceiverInterface()
        {
            CalibrationInterfacePart calibReceiverPart = WrappedEntity.InterfacePart as CalibrationInterfacePart;
            return calibReceiverPart != null && calibReceiverPart.InterfaceMode == InterfaceClass.Receive ? (CalibrationInterfacePartInDiagramWrapper)calibReceiverPart : null;
        }

        /// <summary>
        /// Create a new receiver interface part at this SenderReceiverPort.
        /// use specific SenderReceiverInterfaceType.
        /// </summary>
        public IInterfaceInDiagramBasics SetNewReceiverInterface(
                                         ISenderReceiverInterfaceTypeInDiagramBasics senderReceiverInterfaceType)
        {
            return (SenderReceiverInterfacePartInDiagramWrapper)WrappedEntity.SetNewReceiverInterfacePartInstance((SenderReceiverInterfaceTypeInDiagramWrapper)senderReceiverInterfaceType);
        }

        /// <summary>
        /// create a server interface part at this ClientServerPort.
        /// use specific ClientServerInterfaceType.
        /// </summary>
        public IInterfaceInDiagramBasics SetNewServerInterface(
                                         IClientServerInterfaceTypeInDiagramBasics clientServerInterfaceType)
        {
            return (ClientServerInterfacePartInDiagramWrapper)WrappedEntity.SetNewServerInterfacePartInstance((ClientServerInterfaceTypeInDiagramWrapper)clientServerInterfaceType);
        }

        /// <summary>
        /// Create a new client interface part at this ClientServerPort.
        /// use specific ClientServerInterfaceType.
        /// </summary>
        public IInterfaceInDiagramBasics SetNewClientInterface(
                                         IClientServerInterfaceTypeInDiagramBasics clientServerInterfaceType)
        {
            return (ClientServerInterfacePartInDiagramWrapper)WrappedEntity.SetNewClientInterfacePartInstance((ClientServerInterfaceTypeInDiagramWrapper)clientServerInterfaceType);
        }

        /// <summary>
        /// create a mode sender interface part at this ModeSwitchPort.
        /// use specific ModeSwitchInterfaceType.
        /// </summary>
        public IInterfaceInDiagramBasics SetNewModeSenderInterface(
                                         IModeSwitchInterfaceTypeInDiagramBasics modeSwitchInterfaceType)
        {
            return (ModeSwitchInterfacePartInDiagramWrapper)WrappedEntity.SetNewModeSenderInterfacePartInstance((ModeSwitchInterfaceTypeInDiagramWrapper)modeSwitchInterfaceType);
        }

        /// <summary>
        /// create a new mode receiver interface part at this ModeSwitchPort.
        /// use specific ModeSwitchInterfaceType.
        /// </summary>
        public IInterfaceInDiagramBasics SetNewModeReceiverInterface(
                                         IModeSwitchInterfaceTypeInDiagramBasics modeSwitchInterfaceType)
        {
            return (ModeSwitchInterfacePartInDiagramWrapper)WrappedEntity.SetNewModeReceiverInterfacePartInstance((ModeSwitchInterfaceTypeInDiagramWrapper)modeSwitchInterfaceType);
        }

        /// <summary>
        /// create a new calibration sender interface part at this CalibrationPort.
        /// use specific CalibrationInterfaceType.
        /// </summary>
        public IInterfaceInDiagramBasics SetNewCalibrationSenderInterface(ICalibrationInterfaceTypeInDiagramBasics calibrationInterfaceType)
        {
            return (CalibrationInterfacePartInDiagramWrapper)WrappedEntity.SetNewCalibrationSenderInterfacePartInstance((CalibrationInterfaceTypeInDiagramWrapper)calibrationInterfaceType);
        }

        /// <summary>
        /// Create a new calibration receiver interface part at this CalibrationPort.
        /// use specific CalibrationInterfaceType.
        /// </summary>
        public IInterfaceInDiagramBasics SetNewCalibrationReceiverInterface(ICalibrationInterfaceTypeInDiagramBasics calibrationInterfaceType)
        {
            return (CalibrationInterfacePartInDiagramWrapper)WrappedEntity.SetNewCalibrationReceiverInterfacePartInstance((CalibrationInterfaceTypeInDiagramWrapper)calibrationInterfaceType);
        }

        /// <summary>
        /// Checks text to see if it will work in SetName():
        ///  The result will not be null. If the result does not represent OK then 
        ///  text will not give a valid name.
        /// </summary>
        /// <param name="text">candidate name</param>
        /// <returns>the result of checking the name</returns>
        public DiagramCheckResult CheckSetName(string text)
        {
            // The name rules are the entity's. This only converts its result for the diagram
            // layer.
            return (ElementCheckResultWrapper)WrappedEntity.CheckSetName(text);
        }

        /// <summary>
        /// Checks for a direct read-only Name attribute (i.e., is the Name really user-settable)
        /// </summary>
        /// <returns>the result of checking the 'Name'</returns>
        public DiagramCheckResult CheckIsNameWriteable()
        {
            // The answer comes from the entity. A negative result means the name cannot be set
            // directly even if CheckSetName accepts the text.
            return (ElementCheckResultWrapper)WrappedEntity.CheckIsNameWriteable();
        }
        #endregion


        #region Properties
        /// <summary>
        /// collection of interfaces; always empty.
        /// </summary>
        public IEnumerable<IInterfaceInDiagramBasics> Interfaces
        {
            get
            {
                // This yields nothing, so callers get an empty sequence and never null, whatever
                // interface part the entity holds. Use the typed Get...Interface methods to reach
                // the actual part.
                yield break;
            }
        }

        /// <summary>
        /// Determines whether port is connected. A port is connected if
        /// - in case the component argument is a SoftwareComponentPart, if a 
        /// connector is connected to this port.
        /// or
        /// - in case the component argument is a CompositionType, if the port is 
        /// is connected by a delegation connector to an inner port.
        /// In all other cases the return value is false.
        /// </summary> 
        bool IPortInDiagramBasics.IsConnected(ISoftwareComponentInDiagramBasics component)
        {
            // The component must be one of the entity wrappers that implement IBaseEntityWrapper.
            // Any other implementation of the interface throws InvalidCastException, and a null
            // component throws when Entity is read.
            BaseElement wrappedComponent = ((IBaseEntityWrapper)component).Entity;
            SoftwareComponentPart part = wrappedComponent as SoftwareComponentPart;
            CompositionType compType = wrappedComponent as CompositionType;
            // SoftwareComponentPart is tested before CompositionType. An entity that is neither,
            // such as a plain component type, is reported as not connected.
            if (part!=null)
            {
                return WrappedEntity.IsConnected(part);
            }
            else if (compType!=null)
            {
                // For a composition, only delegation connectors to inner ports count. Assembly
                // connectors outside the composition are not considered on this branch.
                return compType.IsPortUsedInDelegationConnection(WrappedEntity);
            }
            return false;
        }

        /// <summary>
        /// Gets the PortClass of this Port as PortClassEnumInDiagram enum.
        /// </summary>
        public PortClassEnumInDiagram PortClass
        {
            get
            {
                // The entity's port class is mapped to the diagram enum by the shared helper, so
                // new port classes must be added there.
                return BaseEntityWrapperHelper.ToPortClassEnum(WrappedEntity.PortClass);
            }
        }

        /// <summary>
        /// Whether a service interface is included at this port.
        /// </summary>
        public bool IsServiceInterfaceIncluded
        {
            get
            {
                return WrappedEntity.IsServiceInterfaceIncluded;
            }
        }

        /// <summary>
        /// Is this port externally defined (part of a type ahead of 
        /// the port's own ApplicationComponentPart)
        /// </summary>
        public bool ExternalDefined
        {
            get
            {
                return WrappedEntity.ExternalDefined;
            }
            set
            {
                // The setter writes straight through to the entity and does not call
                // CheckSetExternalDefined first.
                WrappedEntity.ExternalDefined = value;
            }
        }

        /// <summary>
        /// Checks whether the ExternalDefined property can be set to a certain value.
        /// Returns true if this value will be accepted by the WrappedEntity.
        /// </summary>
        public bool CheckSetExternalDefined(bool value)
        {
            // The result is converted with an explicit cast. Anything the entity returns that is
            // not a bool value throws here instead of being read as false.
            return (bool)WrappedEntity.CheckSetExternalDefined(value);
        }
        #endregion
    }
}
