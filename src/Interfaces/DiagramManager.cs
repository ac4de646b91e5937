/*
 * Declares the contracts through which diagram code reads and edits modelled elements, and the
 * wrappers that map them back to entity types. IWrappedEntityInDiagramBasics is the common root:
 * it supplies Id, OwnerId, Name, ActualImage and the CheckDelete/Delete pair, and the component,
 * connection, port, interface and interface-element contracts all build on it. Most mutating
 * members come in pairs: an action, and a Check method with the same parameter list that returns a
 * DiagramCheckResult or bool. The interfaces do not force callers to run the check first. Ports
 * reach interfaces through their Interfaces property and typed getters, connections join two
 * ports, and a composition points to an IGraphicalCompositionDiagram that holds view settings and
 * an XmlDocument.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces {
    
    
    /// <summary>
    /// Contract for an atomic software component. Listing IWrappedEntityInDiagramBasics again after
    /// ISoftwareComponentInDiagramBasics adds no members, because the latter already extends it, so
    /// an implementer supplies Id, Name, CheckDelete and the other root members only once. Its two
    /// bool flags and two images are read-only, so this contract offers no way to change them.
    /// </summary>
    public interface IAtomicSoftwareComponentInDiagramBasics : torneTec.SystemDesk.Components.DiagramManager.Interfaces.ISoftwareComponentInDiagramBasics, torneTec.SystemDesk.Components.DiagramManager.Interfaces.IWrappedEntityInDiagramBasics {
        
        bool IsImplementationDefined {
            get;
        }
        
        bool IsInternalBehaviourDefined {
            get;
        }
        
        string DiagramBasicSoftwareComponentKind {
            get;
        }
        
        /// <summary>
        /// Both icons are in addition to the ActualImage inherited from the root contract. Nothing
        /// in this contract ties either icon to the IsImplementationDefined or
        /// IsInternalBehaviourDefined flag.
        /// </summary>
        System.Drawing.Image InternalBehaviorIcon {
            get;
        }
        
        System.Drawing.Image ImplementationIcon {
            get;
        }
    }
    
    
    /// <summary>
    /// Calibration interface contract. It adds one creating action, a calibration element array,
    /// together with its check. Naming, InterfaceMode, element listing and removal come from
    /// IInterfaceInDiagramBasics.
    /// </summary>
    public interface ICalibrationInterfaceInDiagramBasics : torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics, torneTec.SystemDesk.Components.DiagramManager.Interfaces.IWrappedEntityInDiagramBasics {
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.ICalibrationElementInDiagramBasics AddNewCalibrationElementArray();
        
        /// <summary>
        /// Like its action, this check takes no argument, so it can only judge the interface's
        /// current state and nothing about the element to be created.
        /// </summary>
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckAddNewCalibrationElementArray();
    }
    
    
    /// <summary>
    /// Client-server interface contract. Operations are the one element kind this contract can
    /// create, through AddNewOperation and its paired check.
    /// </summary>
    public interface IClientServerInterfaceInDiagramBasics : torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics, torneTec.SystemDesk.Components.DiagramManager.Interfaces.IWrappedEntityInDiagramBasics {
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IOperationInDiagramBasics AddNewOperation();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckAddNewOperation();
    }
    
    
    /// <summary>
    /// DefaultDiagram links the composition to the IGraphicalCompositionDiagram that carries its
    /// zoom, grid and XML state. Its setter lets callers replace that link, and unlike most setters
    /// here it has no Check counterpart.
    /// </summary>
    public interface ICompositionInDiagramBasics : torneTec.SystemDesk.Components.DiagramManager.Interfaces.ISoftwareComponentInDiagramBasics, torneTec.SystemDesk.Components.DiagramManager.Interfaces.IWrappedEntityInDiagramBasics {
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IGraphicalCompositionDiagram DefaultDiagram {
            get;
            set;
        }
    }
    
    
    /// <summary>
    /// A connection exposes its ends only through the read-only SourcePort and DestinationPort.
    /// This contract therefore offers no way to move an end: the only changes it allows to an
    /// existing connection are the inherited Delete and a rename through Name.
    /// </summary>
    public interface IConnectionInDiagramBasics : torneTec.SystemDesk.Components.DiagramManager.Interfaces.IWrappedEntityInDiagramBasics {
        
        /// <summary>
        /// Unlike most checks here, this one takes no argument and returns a plain bool rather than
        /// a DiagramCheckResult, so it judges the connection as it already stands.
        /// </summary>
        bool CheckConnection();
        
        /// <summary>
        /// The line style is obtained through a method rather than held in a settable property, so
        /// callers cannot assign it through this contract.
        /// </summary>
        torneTec.SystemDesk.Components.DiagramManager.Enums.ConnectionLineStyleInDiagram GetConnectionLineStyle();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IPortInDiagramBasics SourcePort {
            get;
        }
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IPortInDiagramBasics DestinationPort {
            get;
        }
    }
    
    
    /// <summary>
    /// Adds two port-level checks that take the same IPortInDiagramBasics: one for delegation
    /// connections and one through CheckAddNewConnection. Both return bool rather than
    /// DiagramCheckResult.
    /// </summary>
    public interface IGraphicalCompositionDiagram : torneTec.SystemDesk.Components.DiagramManager.Interfaces.IGraphicalDiagram {
        
        bool CheckAddNewDelegationConnection(torneTec.SystemDesk.Components.DiagramManager.Interfaces.IPortInDiagramBasics portInDiagram);
        
        bool CheckAddNewConnection(torneTec.SystemDesk.Components.DiagramManager.Interfaces.IPortInDiagramBasics portInDiagram);
    }
    
    
    /// <summary>
    /// View-level diagram state. It does not derive from IWrappedEntityInDiagramBasics, so it has
    /// its own Name and refers to its owner only through DiagramOwnerId, with no Id of its own.
    /// </summary>
    public interface IGraphicalDiagram {
        
        /// <summary>
        /// The whole diagram content travels as a System.Xml.XmlDocument through a get/set pair.
        /// Unlike ZoomFactor, GridSize and Name, that setter has no Check method.
        /// </summary>
        System.Xml.XmlDocument DiagramXmlDocument {
            get;
            set;
        }
        
        System.Guid DiagramOwnerId {
            get;
        }
        
        /// <summary>
        /// Author is read-only. The assignable members are DiagramXmlDocument, Name, ZoomFactor,
        /// ShowGrid, GridSize and SnapToGrid.
        /// </summary>
        string Author {
            get;
        }
        
        string Name {
            get;
            set;
        }
        
        float ZoomFactor {
            get;
            set;
        }
        
        /// <summary>
        /// ShowGrid and SnapToGrid have no Check method, whereas both float settings do.
        /// </summary>
        bool ShowGrid {
            get;
            set;
        }
        
        float GridSize {
            get;
            set;
        }
        
        bool SnapToGrid {
            get;
            set;
        }
        
        /// <summary>
        /// The checks for ZoomFactor, GridSize and Name receive the value about to be assigned, so
        /// an implementation can judge a particular number or string before the setter runs.
        /// </summary>
        bool CheckSetZoomFactor(float value);
        
        bool CheckSetGridSize(float value);
        
        bool CheckSetName(string value);
        
        /// <summary>
        /// CheckIsWriteable takes no value, so it covers the diagram as a whole rather than one
        /// property.
        /// </summary>
        bool CheckIsWriteable();
    }
    
    
    /// <summary>
    /// Interface elements add only a name check to the root contract. It returns a
    /// DiagramCheckResult, unlike IGraphicalDiagram.CheckSetName, which returns bool.
    /// </summary>
    public interface IInterfaceElementInDiagramBasics : torneTec.SystemDesk.Components.DiagramManager.Interfaces.IWrappedEntityInDiagramBasics {
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetName(string text);
    }
    
    
    /// <summary>
    /// Shared base of the sender-receiver, client-server, mode-switch and calibration interface
    /// contracts declared here.
    /// </summary>
    public interface IInterfaceInDiagramBasics : torneTec.SystemDesk.Components.DiagramManager.Interfaces.IWrappedEntityInDiagramBasics {
        
        torneTec.SystemDesk.Components.DiagramManager.Enums.InterfaceClassInDiagram InterfaceMode {
            get;
            set;
        }

        /// <summary>
        /// Removal takes the typed element, but InterfaceElements yields plain object values. A
        /// caller that picks an element from that sequence must cast it to
        /// IInterfaceElementInDiagramBasics before passing it to CheckRemoveInterfaceElement or
        /// RemoveInterfaceElement.
        /// </summary>
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckRemoveInterfaceElement(torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceElementInDiagramBasics graphicalInterfaceElement);
        
        void RemoveInterfaceElement(torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceElementInDiagramBasics graphicalInterfaceElement);
        
        System.Collections.Generic.IEnumerable<object> InterfaceElements {
            get;
        }
        
        /// <summary>
        /// This name check is declared here, while the Name setter itself comes from
        /// IWrappedEntityInDiagramBasics.
        /// </summary>
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetName(string text);
    }
    
    
    /// <summary>
    /// Mode-switch interface contract. Groups can be added with no argument or with an
    /// IModeDeclarationGroupTypeInDiagramBasics, and each overload has a check with the same
    /// argument list.
    /// </summary>
    public interface IModeSwitchInterfaceInDiagramBasics : torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics, torneTec.SystemDesk.Components.DiagramManager.Interfaces.IWrappedEntityInDiagramBasics {
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IModeDeclarationGroupInDiagramBasics AddNewModeDeclarationGroup();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IModeDeclarationGroupInDiagramBasics AddNewModeDeclarationGroup(torneTec.SystemDesk.Components.DiagramManager.Interfaces.IModeDeclarationGroupTypeInDiagramBasics modeDeclarationGroupType);
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckAddNewModeDeclarationGroup();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckAddNewModeDeclarationGroup(torneTec.SystemDesk.Components.DiagramManager.Interfaces.IModeDeclarationGroupTypeInDiagramBasics modeDeclarationGroupType);
    }
    
    
    /// <summary>
    /// PortClass is read-only, so this contract offers no way to change a port's class.
    /// </summary>
    public interface IPortInDiagramBasics : torneTec.SystemDesk.Components.DiagramManager.Interfaces.IWrappedEntityInDiagramBasics {
        
        torneTec.SystemDesk.Components.DiagramManager.Enums.PortClassEnumInDiagram PortClass {
            get;
        }
        
        bool IsServiceInterfaceIncluded {
            get;
        }
        
        /// <summary>
        /// ExternalDefined is the only port property with both a setter and its own check, and that
        /// check returns bool rather than DiagramCheckResult.
        /// </summary>
        bool ExternalDefined {
            get;
            set;
        }
        
        bool CheckSetExternalDefined(bool value);
        
        /// <summary>
        /// Interfaces yields elements already typed as IInterfaceInDiagramBasics, unlike
        /// IInterfaceInDiagramBasics.InterfaceElements, which yields object.
        /// </summary>
        System.Collections.Generic.IEnumerable<torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics> Interfaces {
            get;
        }
        
        /// <summary>
        /// The argument is a software component, not a port or a connection, so the question is
        /// asked for one component at a time.
        /// </summary>
        bool IsConnected(torneTec.SystemDesk.Components.DiagramManager.Interfaces.ISoftwareComponentInDiagramBasics componentPart);
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetName(string text);
        
        /// <summary>
        /// CheckIsNameWriteable takes no text, so its result can depend only on the port's state,
        /// whereas CheckSetName receives the proposed name.
        /// </summary>
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckIsNameWriteable();

        /// <summary>
        /// A port is tied to interfaces in eight roles: sender, receiver, server, client, mode
        /// sender, mode receiver, calibration sender and calibration receiver. Each role has a
        /// parameterless Check and SetNew pair, a second pair taking a type from the matching
        /// family, and a Get method.
        /// </summary>
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewSenderInterface();

        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewReceiverInterface();

        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewServerInterface();

        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewClientInterface();

        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewModeSenderInterface();

        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewModeReceiverInterface();

        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewCalibrationSenderInterface();

        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewCalibrationReceiverInterface();

        /// <summary>
        /// The typed overloads take a type from the family that matches the role. Sender and
        /// receiver use ISenderReceiverInterfaceTypeInDiagramBasics; server and client use
        /// IClientServerInterfaceTypeInDiagramBasics; the mode roles use
        /// IModeSwitchInterfaceTypeInDiagramBasics; the calibration roles use
        /// ICalibrationInterfaceTypeInDiagramBasics.
        /// </summary>
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewSenderInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.ISenderReceiverInterfaceTypeInDiagramBasics senderReceiverInterfaceType);
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewReceiverInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.ISenderReceiverInterfaceTypeInDiagramBasics senderReceiverInterfaceType);
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewServerInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.IClientServerInterfaceTypeInDiagramBasics clientServerInterfaceType);
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewClientInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.IClientServerInterfaceTypeInDiagramBasics clientServerInterfaceType);
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewModeSenderInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.IModeSwitchInterfaceTypeInDiagramBasics modeSwitchInterfaceType);
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewModeReceiverInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.IModeSwitchInterfaceTypeInDiagramBasics modeSwitchInterfaceType);
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewCalibrationSenderInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.ICalibrationInterfaceTypeInDiagramBasics calibrationInterfaceType);

        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetNewCalibrationReceiverInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.ICalibrationInterfaceTypeInDiagramBasics calibrationInterfaceType);
        
        /// <summary>
        /// Every SetNew variant returns the general IInterfaceInDiagramBasics. A caller that needs,
        /// say, AddNewDataElement must cast the result to ISenderReceiverInterfaceInDiagramBasics,
        /// and the declared type does not promise that cast will succeed.
        /// </summary>
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewSenderInterface();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewReceiverInterface();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewServerInterface();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewClientInterface();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewModeSenderInterface();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewModeReceiverInterface();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewCalibrationSenderInterface();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewCalibrationReceiverInterface();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewSenderInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.ISenderReceiverInterfaceTypeInDiagramBasics senderReceiverInterfaceType);
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewReceiverInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.ISenderReceiverInterfaceTypeInDiagramBasics senderReceiverInterfaceType);
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewServerInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.IClientServerInterfaceTypeInDiagramBasics clientServerInterfaceType);
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewClientInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.IClientServerInterfaceTypeInDiagramBasics clientServerInterfaceType);
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewModeSenderInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.IModeSwitchInterfaceTypeInDiagramBasics modeSwitchInterfaceType);
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewModeReceiverInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.IModeSwitchInterfaceTypeInDiagramBasics modeSwitchInterfaceType);
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewCalibrationSenderInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.ICalibrationInterfaceTypeInDiagramBasics calibrationInterfaceType);

        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics SetNewCalibrationReceiverInterface(torneTec.SystemDesk.Components.DiagramManager.Interfaces.ICalibrationInterfaceTypeInDiagramBasics calibrationInterfaceType);
        
        /// <summary>
        /// The getters mirror the eight SetNew roles, but they name the mode roles ModeSwitchSender
        /// and ModeSwitchReceiver, and list receiver before sender for the mode and calibration
        /// roles.
        /// </summary>
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics GetSenderInterface();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics GetReceiverInterface();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics GetServerInterface();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics GetClientInterface();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics GetModeSwitchReceiverInterface();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics GetModeSwitchSenderInterface();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics GetCalibrationReceiverInterface();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics GetCalibrationSenderInterface();
    }
    
    
    /// <summary>
    /// Sender-receiver interface contract with two element kinds, data elements and event messages.
    /// Each kind has its own creating method and check, and the two creating methods return
    /// different element types.
    /// </summary>
    public interface ISenderReceiverInterfaceInDiagramBasics : torneTec.SystemDesk.Components.DiagramManager.Interfaces.IInterfaceInDiagramBasics, torneTec.SystemDesk.Components.DiagramManager.Interfaces.IWrappedEntityInDiagramBasics {
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IDataElementInDiagramBasics AddNewDataElement();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IEventMessageInDiagramBasics AddNewEventMessage();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckAddNewDataElement();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckAddNewEventMessage();
    }
    
    
    /// <summary>
    /// Base shared by atomic components and compositions.
    /// </summary>
    public interface ISoftwareComponentInDiagramBasics : torneTec.SystemDesk.Components.DiagramManager.Interfaces.IWrappedEntityInDiagramBasics {
        
        /// <summary>
        /// C# requires any implementation to assign both out flags before it returns, so callers
        /// can read them without initialising them first.
        /// </summary>
        void GetDiagramLibraryLinkStatus(out bool visibleReference, out bool activeReference);
        
        /// <summary>
        /// Assembly ports are created through the component, and the returned IPortInDiagramBasics
        /// then offers the SetNew methods for attaching interfaces.
        /// </summary>
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckAddNewAssemblyPort();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.IPortInDiagramBasics AddNewAssemblyPort();
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetName(string text);
        
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckIsNameWriteable();
    }
    
    
    /// <summary>
    /// Root contract extended by every InDiagramBasics contract in this namespace. Id, OwnerId and
    /// ActualImage are read-only; Name is its one settable member.
    /// </summary>
    public interface IWrappedEntityInDiagramBasics {
        
        /// <summary>
        /// CheckDelete returns a DiagramCheckResult that can be inspected before calling Delete,
        /// which returns nothing and so reports no outcome of its own.
        /// </summary>
        torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckDelete();
        
        void Delete();
        
        System.Guid Id {
            get;
        }
        
        System.Guid OwnerId {
            get;
        }
        
        System.Drawing.Image ActualImage {
            get;
        }
        
        string Name {
            get;
            set;
        }
    }
}

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper {
    
    
    /// <summary>
    /// Gives access to the entity-layer BaseElement behind a wrapper, as a read-only property.
    /// </summary>
    public interface IBaseEntityWrapper {
        
        torneTec.SystemDesk.Entities.EntityFoundation.Core.BaseElement Entity {
            get;
        }
    }
    
    /// <summary>
    /// The four To contracts each declare a parameterless ToEntity with a different return type. C#
    /// cannot overload on return type alone, so a class implementing several of them must implement
    /// all but at most one explicitly, and callers then reach each ToEntity through a cast to the
    /// matching interface.
    /// </summary>
    public interface IToInterfaceElement
    {

        torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements.IInterfaceElement ToEntity();

    }

    /// <summary>
    /// Returns an IInterfaceElementValue, a different entity type from the IInterfaceElement
    /// returned by IToInterfaceElement.
    /// </summary>
    public interface IToInterfaceElementValue
    {

        torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements.IInterfaceElementValue ToEntity();

    }

    /// <summary>
    /// Maps a diagram port back to the entity-layer IPortInDiagram.
    /// </summary>
    public interface IToPortInDiagram
    {

        torneTec.SystemDesk.Entities.Diagrams.Interfaces.IPortInDiagram ToEntity();
    }

    /// <summary>
    /// Maps back to the entity-layer ISoftwareComponentInDiagram.
    /// </summary>
    public interface IToSoftwareComponentPartInDiagram
    {

        torneTec.SystemDesk.Entities.Diagrams.Interfaces.ISoftwareComponentInDiagram ToEntity();
    }
}
