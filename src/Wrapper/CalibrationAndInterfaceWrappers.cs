/*
 * Adapts calibration, client-server and interface model entities to the interfaces the diagram
 * editor works with. A static helper translates model enums into diagram enums and back. Each
 * wrapper holds a WrappedEntity of its model type. Implicit operators convert in both directions:
 * entity to wrapper through ToWrapper, and wrapper to entity by returning WrappedEntity. Check,
 * add, remove and rename calls are forwarded to the model, and the model's results are cast back
 * into diagram types through ElementCheckResultWrapper or the matching wrapper class. Part
 * wrappers route element and port operations through the part's TypeElement, while value wrappers
 * call methods on the value instance itself.
 */
using System.Collections.Generic;
using torneTec.SystemDesk.Entities.Diagrams;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using torneTec.SystemDesk.Entities;
using torneTec.SystemDesk.Entities.Diagrams.Interfaces;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.Core.Interfaces;
using torneTec.SystemDesk.Entities.SoftwareSystems.Model;
using torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;
using torneTec.SystemDesk.Entities.SoftwareSystems.ComponentDependency;
using torneTec.SystemDesk.Components.AutomationFacade.Interfaces;
using torneTec.SystemDesk.Components.AutomationFacade.Helper;
using torneTec.SystemDesk.Entities.CodeGeneration.SoftwareSystems.CodeGenConfiguration;
using torneTec.SystemDesk.Entities.SoftwareSystems.DataTypes;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.Port;
using torneTec.SystemDesk.Entities.SoftwareSystems.CalMeas;
using torneTec.SystemDesk.Entities.SoftwareSystems;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// Pure enum translations between model enums and their diagram counterparts, shared by the
    /// wrapper classes below; they hold no state.
    /// </summary>
    static class BaseEntityWrapperHelper
    {
       
        /// <summary>
        /// Maps the three known styles by name. Any other value, including one added to
        /// ConnectionLineStyle later without a case here, becomes Undefined.
        /// </summary>
        static internal ConnectionLineStyleInDiagram ToConnectionLineStyle(ConnectionLineStyle style)
        {
            switch (style)
            {
                case ConnectionLineStyle.Dashed:
                    return ConnectionLineStyleInDiagram.Dashed;
                case ConnectionLineStyle.Dotted:
                    return ConnectionLineStyleInDiagram.Dotted;
                case ConnectionLineStyle.Solid:
                    return ConnectionLineStyleInDiagram.Solid;
                default:
                    return ConnectionLineStyleInDiagram.Undefined;
            }
        }

        /// <summary>
        /// Maps Provided and Required by name; every other InterfaceClass value is shown in the
        /// diagram as Undefined.
        /// </summary>
        static internal InterfaceClassInDiagram ToInterfaceClass(InterfaceClass interfaceClass)
        {
            switch (interfaceClass)
            {
                case InterfaceClass.Provided:
                    return InterfaceClassInDiagram.Provided;
                case InterfaceClass.Required:
                    return InterfaceClassInDiagram.Required;
                default:
                    return InterfaceClassInDiagram.Undefined;
            }
        }

        /// <summary>
        /// Not an exact inverse of ToInterfaceClass: Undefined and any other unmatched value fall
        /// back to Provided. For example, setting a wrapper's InterfaceMode to Undefined stores
        /// Provided, and reading it back then returns Provided.
        /// </summary>
        static internal InterfaceClass FromInterfaceClass(InterfaceClassInDiagram interfaceClassInDiagram)
        {
            switch (interfaceClassInDiagram)
            {
                case InterfaceClassInDiagram.Provided:
                    return InterfaceClass.Provided;
                case InterfaceClassInDiagram.Required:
                    return InterfaceClass.Required;
                default:
                    return InterfaceClass.Provided;
            }
        }

        /// <summary>
        /// Thirteen named port classes map one-to-one by name. Any PortClassEnum value without a
        /// case here, such as a newly added member, appears in the diagram as Undefined.
        /// </summary>
        static internal PortClassEnumInDiagram ToPortClassEnum(PortClassEnum portClassEnum)
        {
            switch (portClassEnum)
            {
                case PortClassEnum.Client:
                    return PortClassEnumInDiagram.Client;
                case PortClassEnum.Receiver:
                    return PortClassEnumInDiagram.Receiver;
                case PortClassEnum.Sender:
                    return PortClassEnumInDiagram.Sender;
                case PortClassEnum.CalibrationReceiver:
                    return PortClassEnumInDiagram.CalibrationReceiver;
                case PortClassEnum.CalibrationSender:
                    return PortClassEnumInDiagram.CalibrationSender;
                case PortClassEnum.ModeSwitchReceiver:
                    return PortClassEnumInDiagram.ModeSwitchReceiver;
                case PortClassEnum.ModeSwitchSender:
                    return PortClassEnumInDiagram.ModeSwitchSender;
                case PortClassEnum.Server:
                    return PortClassEnumInDiagram.Server;
                case PortClassEnum.SinglePort:
                    return PortClassEnumInDiagram.SinglePort;
                case PortClassEnum.ClientServer:
                    return PortClassEnumInDiagram.ClientServer;
                case PortClassEnum.SenderReceiver:
                    return PortClassEnumInDiagram.SenderReceiver;
                case PortClassEnum.ModeSwitch:
                    return PortClassEnumInDiagram.ModeSwitch;
                case PortClassEnum.Calibration:
                    return PortClassEnumInDiagram.Calibration;

                default:
                    return PortClassEnumInDiagram.Undefined;
            }
        }

    }


    /// <summary>
    /// Diagram view of a calibration component part. Assembly ports are not created on the part
    /// itself but on its TypeElement, which must be a CalibrationComponentType; otherwise the casts
    /// below throw InvalidCastException.
    /// </summary>
    public class CalibrationComponentPartInDiagramWrapper : SoftwareComponentPartInDiagramWrapper<CalibrationComponentPart>, ICalibrationComponentInDiagramBasics
    {
        /// <summary>
        /// Wraps a model part so it can be passed wherever the diagram expects this wrapper; the
        /// wrapper instance comes from the inherited ToWrapper helper.
        /// </summary>
        public static implicit operator CalibrationComponentPartInDiagramWrapper(CalibrationComponentPart entity)
        {
            return ToWrapper<CalibrationComponentPartInDiagramWrapper>(entity);
        }

        /// <summary>
        /// Unwraps to the model part; a null wrapper throws NullReferenceException here because
        /// WrappedEntity is read from it.
        /// </summary>
        public static implicit operator CalibrationComponentPart(CalibrationComponentPartInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        /// <summary>
        /// Asks the part's type whether a port may be added. The model's result is cast to
        /// ElementCheckResultWrapper, whose conversion yields the DiagramCheckResult return value.
        /// </summary>
        public override DiagramCheckResult CheckAddNewAssemblyPort()
        {
            return ((ElementCheckResultWrapper)((CalibrationComponentType) WrappedEntity.TypeElement).CheckAddNewPort());
        }

        /// <summary>
        /// Creates the port on the part's type element and converts the returned model port to a
        /// PortElementInDiagramWrapper for the diagram.
        /// </summary>
        public override IPortInDiagramBasics AddNewAssemblyPort()
        {
            return (PortElementInDiagramWrapper)((CalibrationComponentType)WrappedEntity.TypeElement).AddNewPort();
        }
    }


    /// <summary>
    /// Diagram view of a calibration component type. Its port and name methods cast WrappedEntity
    /// to SoftwareComponentType or NamedEntity, so the call binds to the method declared on that
    /// class.
    /// </summary>
    public class CalibrationComponentTypeInDiagramWrapper : SoftwareComponentTypeInDiagramWrapper<CalibrationComponentType>, ICalibrationComponentTypeInDiagramBasics
    {
        public static implicit operator CalibrationComponentTypeInDiagramWrapper(CalibrationComponentType entity)
        {
            return ToWrapper<CalibrationComponentTypeInDiagramWrapper>(entity);
        }

        public static implicit operator CalibrationComponentType(CalibrationComponentTypeInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        /// <summary>
        /// Same check as the part wrapper's, but made directly on the wrapped type, because this
        /// wrapper already holds the type.
        /// </summary>
        public DiagramCheckResult CheckAddNewAssemblyPort()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)((SoftwareComponentType)WrappedEntity).CheckAddNewPort();
        }

        public IPortInDiagramBasics AddNewAssemblyPort()
        {
            return (PortElementInDiagramWrapper)((SoftwareComponentType)WrappedEntity).AddNewPort();
        }

        /// <summary>
        /// The cast to NamedEntity binds the call to NamedEntity's CheckSetName; the model's answer
        /// is returned as a DiagramCheckResult through ElementCheckResultWrapper.
        /// </summary>
        public DiagramCheckResult CheckSetName(string text)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)((NamedEntity)WrappedEntity).CheckSetName(text);
        }

        public DiagramCheckResult CheckIsNameWriteable()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)((NamedEntity)WrappedEntity).CheckIsNameWriteable();
        }
    }


    /// <summary>
    /// Diagram view of a calibration component value. Unlike the part wrapper, it adds ports
    /// through the value's own PortValue methods instead of going through a type element.
    /// </summary>
    public class CalibrationComponentValueInDiagramWrapper : SoftwareComponentValueInDiagramWrapper<CalibrationComponentValue>, ICalibrationComponentInDiagramBasics
    {
        public static implicit operator CalibrationComponentValueInDiagramWrapper(CalibrationComponentValue entity)
        {
            return ToWrapper<CalibrationComponentValueInDiagramWrapper>(entity);
        }

        public static implicit operator CalibrationComponentValue(CalibrationComponentValueInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        public override DiagramCheckResult CheckAddNewAssemblyPort()
        {
			// Asks the wrapped value whether a port value may be added; this is the check that
			// pairs with AddNewAssemblyPort below.
			return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckAddNewPortValue();
        }

        public override IPortInDiagramBasics AddNewAssemblyPort()
        {
            // The new port value is wrapped as a PortValueInDiagramWrapper, not a
            // PortElementInDiagramWrapper as in the part and type wrappers.
            return (PortValueInDiagramWrapper)WrappedEntity.AddNewPortValue();
        }

        #region  ISoftwareComponentInDiagramBasics Members

        /// <summary>
        /// Delegates to the static SoftwareComponentType.GetDiagramLibraryLinkStatus with the
        /// wrapped value; both out flags are whatever that call sets.
        /// </summary>
        public void GetDiagramLibraryLinkStatus(out bool visibleReference, out bool activeReference)
        {
            SoftwareComponentType.GetDiagramLibraryLinkStatus(WrappedEntity, out visibleReference, out activeReference);
        }

        #endregion
    }


    /// <summary>
    /// Base for element wrappers used with interface parts. ToEntity exposes the entity as
    /// IInterfaceElement so that InterfacePartInDiagramWrapper can pass it to the model's removal
    /// calls.
    /// </summary>
    public abstract class InterfaceElementInDiagramWrapper<T> : BaseNamedEntityWrapper<T>, IToInterfaceElement where T : IInterfaceElement
    {
        public torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements.IInterfaceElement ToEntity()
        {
            // The constraint T : IInterfaceElement means this 'as' cast never fails; it returns
            // null only when WrappedEntity is null.
            return WrappedEntity as IInterfaceElement;
        }
    }

    /// <summary>
    /// Calibration element wrapper returned by
    /// CalibrationInterfacePartInDiagramWrapper.AddNewCalibrationElementArray, which casts the
    /// model result to this type.
    /// </summary>
    public class CalibrationElementInDiagramWrapper : InterfaceElementInDiagramWrapper<CalibrationElement>, ICalibrationElementInDiagramBasics
    {
        public static implicit operator CalibrationElementInDiagramWrapper(CalibrationElement entity)
        {
            return ToWrapper<CalibrationElementInDiagramWrapper>(entity);
        }

        public static implicit operator CalibrationElement(CalibrationElementInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        public DiagramCheckResult CheckSetName(string text)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetName(text);
        }
	}

    /// <summary>
    /// Value counterpart of InterfaceElementInDiagramWrapper. It exposes IInterfaceElementValue,
    /// which InterfaceValueInDiagramWrapper needs for its removal calls.
    /// </summary>
    public abstract class InterfaceElementValueInDiagramWrapper<T> : BaseNamedEntityWrapper<T>, IToInterfaceElementValue where T : IInterfaceElementValue
    {
        public torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements.IInterfaceElementValue ToEntity()
        {
            return WrappedEntity as IInterfaceElementValue;
        }
    }


    /// <summary>
    /// Calibration element value wrapper returned by
    /// CalibrationInterfaceValueInDiagramWrapper.AddNewCalibrationElementArray.
    /// </summary>
    public class CalibrationElementValueInDiagramWrapper : InterfaceElementValueInDiagramWrapper<CalibrationElementValue>, ICalibrationElementInDiagramBasics
    {
        public static implicit operator CalibrationElementValueInDiagramWrapper(CalibrationElementValue entity)
        {
            return ToWrapper<CalibrationElementValueInDiagramWrapper>(entity);
        }

        public static implicit operator CalibrationElementValue(CalibrationElementValueInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        public DiagramCheckResult CheckSetName(string text)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetName(text);
        }
	}


    /// <summary>
    /// Shared behaviour for interface part wrappers. Removal goes to the part, but the element list
    /// is read from the part's TypeElement, which must be an InterfaceType.
    /// </summary>
    public abstract class InterfacePartInDiagramWrapper<T> : BaseNamedEntityWrapper<T>, IInterfaceInDiagramBasics where T : InterfacePart
    {
        #region IInterfaceInDiagramBasics Members

        /// <summary>
        /// Reads convert through ToInterfaceClass, and writes convert through FromInterfaceClass,
        /// so an Undefined write is stored as Provided.
        /// </summary>
        public InterfaceClassInDiagram InterfaceMode
        {
            get
            {
                return BaseEntityWrapperHelper.ToInterfaceClass(this.WrappedEntity.InterfaceMode);
            }
            set
            {
                this.WrappedEntity.InterfaceMode = BaseEntityWrapperHelper.FromInterfaceClass(value);
            }
        }

        /// <summary>
        /// The argument must also implement IToInterfaceElement; an element wrapper that does not
        /// makes this cast throw InvalidCastException before the model is asked.
        /// </summary>
        public DiagramCheckResult CheckRemoveInterfaceElement(IInterfaceElementInDiagramBasics graphicalInterfaceElement)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckRemoveInterfaceElement(((IToInterfaceElement)graphicalInterfaceElement).ToEntity());
        }

        public void RemoveInterfaceElement(IInterfaceElementInDiagramBasics graphicalInterfaceElement)
        {
            WrappedEntity.RemoveInterfaceElement(((IToInterfaceElement)graphicalInterfaceElement).ToEntity());
        }

        /// <summary>
        /// Elements are read from the part's type element rather than the part itself, so every
        /// part is shown with the elements its type declares.
        /// </summary>
        public IEnumerable<object> InterfaceElements
        {
            get
            {
                return ((InterfaceType)WrappedEntity.TypeElement).InterfaceElements;
            }
        }

        public DiagramCheckResult CheckSetName(string text)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetName(text);
        }

        #endregion
    }


    /// <summary>
    /// Value counterpart of InterfacePartInDiagramWrapper. Its elements come from the wrapped
    /// value's own InterfaceElementValues, and removal arguments must implement
    /// IToInterfaceElementValue.
    /// </summary>
    public abstract class InterfaceValueInDiagramWrapper<T> : BaseNamedEntityWrapper<T>, IInterfaceInDiagramBasics where T : InterfaceValue
    {
        #region IInterfaceInDiagramBasics Members

        public InterfaceClassInDiagram InterfaceMode
        {
            get
            {
                return BaseEntityWrapperHelper.ToInterfaceClass(this.WrappedEntity.InterfaceMode);
            }
            set
            {
                this.WrappedEntity.InterfaceMode = BaseEntityWrapperHelper.FromInterfaceClass(value);
            }
        }

        /// <summary>
        /// Casting to IToInterfaceElementValue means the caller must pass a value-based element
        /// wrapper; a part-based element wrapper does not implement that interface here and would
        /// fail the cast.
        /// </summary>
        public DiagramCheckResult CheckRemoveInterfaceElement(IInterfaceElementInDiagramBasics interfaceElement)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckRemoveInterfaceElement(((IToInterfaceElementValue)interfaceElement).ToEntity());
        }

        public void RemoveInterfaceElement(IInterfaceElementInDiagramBasics interfaceElement)
        {
            WrappedEntity.RemoveInterfaceElement(((IToInterfaceElementValue)interfaceElement).ToEntity());
        }

        public IEnumerable<object> InterfaceElements
        {
            get
            {
                return WrappedEntity.InterfaceElementValues;
            }
        }

        public DiagramCheckResult CheckSetName(string text)
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetName(text);
        }

        #endregion
    }


    /// <summary>
    /// Calibration interface part wrapper. New calibration elements are created on its
    /// CalibrationInterfaceType, not on the part.
    /// </summary>
    public class CalibrationInterfacePartInDiagramWrapper : InterfacePartInDiagramWrapper<CalibrationInterfacePart>, ICalibrationInterfaceInDiagramBasics
    {
        public static implicit operator CalibrationInterfacePartInDiagramWrapper(CalibrationInterfacePart entity)
        {
            return ToWrapper<CalibrationInterfacePartInDiagramWrapper>(entity);
        }

        public static implicit operator CalibrationInterfacePart(CalibrationInterfacePartInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #region ICalibrationInterfaceInDiagramBasics Members

        /// <summary>
        /// Both the add and its check pass CalibrationParameterKind.CalibrationValue, so the check
        /// always answers for the same kind that the add creates.
        /// </summary>
        public ICalibrationElementInDiagramBasics AddNewCalibrationElementArray()
        {
            return (CalibrationElementInDiagramWrapper)((CalibrationInterfaceType)WrappedEntity.TypeElement).AddNewCalibrationElementPart(CalibrationParameterKind.CalibrationValue);
        }

        public DiagramCheckResult CheckAddNewCalibrationElementArray()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)((CalibrationInterfaceType)WrappedEntity.TypeElement).CheckAddNewCalibrationElementPart(CalibrationParameterKind.CalibrationValue);
        }
	
		#endregion
    }


    /// <summary>
    /// Only converts between CalibrationInterfaceType and its wrapper; naming behaviour comes
    /// entirely from BaseNamedEntityWrapper.
    /// </summary>
    public class CalibrationInterfaceTypeInDiagramWrapper : BaseNamedEntityWrapper<CalibrationInterfaceType>, ICalibrationInterfaceTypeInDiagramBasics
    {
        public static implicit operator CalibrationInterfaceTypeInDiagramWrapper(CalibrationInterfaceType entity)
        {
            return ToWrapper<CalibrationInterfaceTypeInDiagramWrapper>(entity);
        }

        public static implicit operator CalibrationInterfaceType(CalibrationInterfaceTypeInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }
    }


    /// <summary>
    /// Calibration interface value wrapper. Elements are added to the wrapped value itself through
    /// its CalibrationElementValue methods.
    /// </summary>
    public class CalibrationInterfaceValueInDiagramWrapper : InterfaceValueInDiagramWrapper<CalibrationInterfaceValue>, ICalibrationInterfaceInDiagramBasics
    {
        public static implicit operator CalibrationInterfaceValueInDiagramWrapper(CalibrationInterfaceValue entity)
        {
            return ToWrapper<CalibrationInterfaceValueInDiagramWrapper>(entity);
        }

        public static implicit operator CalibrationInterfaceValue(CalibrationInterfaceValueInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #region ICalibrationInterfaceInDiagramBasics Members

        /// <summary>
        /// The model result is cast to CalibrationElementValueInDiagramWrapper, which pairs with
        /// the IToInterfaceElementValue cast used when removing elements.
        /// </summary>
        public ICalibrationElementInDiagramBasics AddNewCalibrationElementArray()
        {
            return (CalibrationElementValueInDiagramWrapper)WrappedEntity.AddNewCalibrationElementValue(CalibrationParameterKind.CalibrationValue);
        }

        public DiagramCheckResult CheckAddNewCalibrationElementArray()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckAddNewCalibrationElementValue(CalibrationParameterKind.CalibrationValue);
        }

        #endregion
    }


    /// <summary>
    /// Client-server interface part wrapper. Operations are added to the part's TypeElement, which
    /// must be a ClientServerInterfaceType, or the casts throw InvalidCastException.
    /// </summary>
    public class ClientServerInterfacePartInDiagramWrapper : InterfacePartInDiagramWrapper<ClientServerInterfacePart>, IClientServerInterfaceInDiagramBasics
    {
        public static implicit operator ClientServerInterfacePartInDiagramWrapper(ClientServerInterfacePart entity)
        {
            return ToWrapper<ClientServerInterfacePartInDiagramWrapper>(entity);
        }

        public static implicit operator ClientServerInterfacePart(ClientServerInterfacePartInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        public IOperationInDiagramBasics AddNewOperation()
        {
            // The new model operation is converted to an OperationInDiagramWrapper so the diagram
            // receives an IOperationInDiagramBasics.
            return (OperationInDiagramWrapper)((ClientServerInterfaceType)WrappedEntity.TypeElement).AddNewOperation();
        }

        public DiagramCheckResult CheckAddNewOperation()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)((ClientServerInterfaceType)WrappedEntity.TypeElement).CheckAddNewOperation();
        }
    }
}
