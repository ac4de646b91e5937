using System.Collections.Generic;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Entities.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Diagram
{
    /// <summary> 
    /// This class encapsulates a set of diagram elements. It is dedicated for the ComponentDiagram component.
    /// The implementation is based on a bit list. Each kind of specific diagram element corresponds to one bit.
    /// With that implementation, majer functions are possible scaled to the number of diagram elements. 
    /// To ensure correct identification of different characteristics the constants defined in 
    /// <c>ComponentDiagramDiagramElements</c> have to be used.
    /// </summary>
    /// <remarks>
    /// Due to the internal implementation, sub classing of this class is impossible, since it would
    /// implizit cast or object comparison fails to work correctly with the <c>containsElements</c> 
    /// variable. Furthermore, implicit cast operators are defined to support transparent use of this 
    /// class.
    /// </remarks>
    /// <seealso cref="ComponentDiagramDiagramElements"/>
    internal sealed class ComponentDiagramDiagramElementSet
    {
        /// <summary>
        /// Defines diagram element sets for convenient handling
        /// </summary>
        private static readonly ComponentDiagramDiagramElementSet hidableNamesDiagramElementsSubset;

        /// <summary>
        /// The static subsets are single shared instances, and the properties below hand them out
        /// as they are. Calling Add on one changes that subset for every caller. To build on a
        /// subset, start from a new set made from its int value, which copies the bits.
        /// </summary>
        private static readonly ComponentDiagramDiagramElementSet softwareComponentsSubset;
        private static readonly ComponentDiagramDiagramElementSet interfacesSubset;
        private static readonly ComponentDiagramDiagramElementSet senderReceiverInterfacesSubset;
        private static readonly ComponentDiagramDiagramElementSet triggerInterfacesSubset;
        private static readonly ComponentDiagramDiagramElementSet nvDataInterfacesSubset;
        private static readonly ComponentDiagramDiagramElementSet clientServerInterfacesSubset;
        private static readonly ComponentDiagramDiagramElementSet modeSwitchInterfacesSubset;
        private static readonly ComponentDiagramDiagramElementSet calibrationInterfacesSubset;
        private static readonly ComponentDiagramDiagramElementSet interfaceElementsSubset;
        private static readonly ComponentDiagramDiagramElementSet senderReceiverInterfaceElementsSubset;
        private static readonly ComponentDiagramDiagramElementSet triggerInterfaceElementsSubset;
        private static readonly ComponentDiagramDiagramElementSet nvDataInterfaceElementsSubset;
        private static readonly ComponentDiagramDiagramElementSet additionalDiagramElements;
        private static readonly ComponentDiagramDiagramElementSet connectionsSubset;

        /// <summary>
        /// Carries a bit list storing diagram elements 
        /// </summary>
        private int containsElements = 0;

        /// <summary>
        /// The static constructor runs before any member is used, so every subset is filled by the
        /// time a property returns it. All fields are created first because the Add calls below
        /// need the instances to exist, including the one made through the NvDataInterfacesSubset
        /// property. Subsets may overlap: each interface kind is in InterfacesSubset and also in
        /// its pair subset.
        /// </summary>
        static ComponentDiagramDiagramElementSet()
        {
            hidableNamesDiagramElementsSubset = new ComponentDiagramDiagramElementSet();
            softwareComponentsSubset = new ComponentDiagramDiagramElementSet();
            interfacesSubset = new ComponentDiagramDiagramElementSet();
            senderReceiverInterfacesSubset = new ComponentDiagramDiagramElementSet();
            triggerInterfacesSubset = new ComponentDiagramDiagramElementSet();
            nvDataInterfacesSubset = new ComponentDiagramDiagramElementSet();
            clientServerInterfacesSubset = new ComponentDiagramDiagramElementSet();
            modeSwitchInterfacesSubset = new ComponentDiagramDiagramElementSet();
            calibrationInterfacesSubset = new ComponentDiagramDiagramElementSet();
            interfaceElementsSubset = new ComponentDiagramDiagramElementSet();
            senderReceiverInterfaceElementsSubset = new ComponentDiagramDiagramElementSet();
            triggerInterfaceElementsSubset = new ComponentDiagramDiagramElementSet();
            nvDataInterfaceElementsSubset = new ComponentDiagramDiagramElementSet();
            additionalDiagramElements = new ComponentDiagramDiagramElementSet();
            connectionsSubset = new ComponentDiagramDiagramElementSet();

            //define softwareComponentsSubset
            softwareComponentsSubset.Add(ComponentDiagramDiagramElements.AtomicSoftwareComponent);
            softwareComponentsSubset.Add(ComponentDiagramDiagramElements.Composition);
            softwareComponentsSubset.Add(ComponentDiagramDiagramElements.Adapter);
            softwareComponentsSubset.Add(ComponentDiagramDiagramElements.CalibrationComponent);

            // InterfacesSubset is the union of the six sender/receiver pairs defined below.
            // Contains on it therefore needs all twelve bits, while Intersects needs only one of
            // them.
            interfacesSubset.Add(ComponentDiagramDiagramElements.SenderInterface);
            interfacesSubset.Add(ComponentDiagramDiagramElements.ReceiverInterface);
            interfacesSubset.Add(ComponentDiagramDiagramElements.ClientInterface);
            interfacesSubset.Add(ComponentDiagramDiagramElements.ServerInterface);
            interfacesSubset.Add(ComponentDiagramDiagramElements.ModeSenderInterface);
            interfacesSubset.Add(ComponentDiagramDiagramElements.ModeReceiverInterface);
            interfacesSubset.Add(ComponentDiagramDiagramElements.CalibrationSenderInterface);
            interfacesSubset.Add(ComponentDiagramDiagramElements.CalibrationReceiverInterface);
            interfacesSubset.Add(ComponentDiagramDiagramElements.TriggerSenderInterface);
            interfacesSubset.Add(ComponentDiagramDiagramElements.TriggerReceiverInterface);
            interfacesSubset.Add(ComponentDiagramDiagramElements.NvDataSenderInterface);
            interfacesSubset.Add(ComponentDiagramDiagramElements.NvDataReceiverInterface);

            senderReceiverInterfacesSubset.Add(ComponentDiagramDiagramElements.SenderInterface);
            senderReceiverInterfacesSubset.Add(ComponentDiagramDiagramElements.ReceiverInterface);

            triggerInterfacesSubset.Add(ComponentDiagramDiagramElements.TriggerSenderInterface);
            triggerInterfacesSubset.Add(ComponentDiagramDiagramElements.TriggerReceiverInterface);

            clientServerInterfacesSubset.Add(ComponentDiagramDiagramElements.ClientInterface);
            clientServerInterfacesSubset.Add(ComponentDiagramDiagramElements.ServerInterface);

            modeSwitchInterfacesSubset.Add(ComponentDiagramDiagramElements.ModeSenderInterface);
            modeSwitchInterfacesSubset.Add(ComponentDiagramDiagramElements.ModeReceiverInterface);

            calibrationInterfacesSubset.Add(ComponentDiagramDiagramElements.CalibrationSenderInterface);
            calibrationInterfacesSubset.Add(ComponentDiagramDiagramElements.CalibrationReceiverInterface);

            nvDataInterfacesSubset.Add(ComponentDiagramDiagramElements.NvDataSenderInterface);
            NvDataInterfacesSubset.Add(ComponentDiagramDiagramElements.NvDataReceiverInterface);

            interfaceElementsSubset.Add(ComponentDiagramDiagramElements.DataElement);
            interfaceElementsSubset.Add(ComponentDiagramDiagramElements.EventMessage);
            interfaceElementsSubset.Add(ComponentDiagramDiagramElements.Operation);
            interfaceElementsSubset.Add(ComponentDiagramDiagramElements.ModeDeclarationGroup);
            interfaceElementsSubset.Add(ComponentDiagramDiagramElements.CalibrationElement);
            interfaceElementsSubset.Add(ComponentDiagramDiagramElements.TriggerElement);
            interfaceElementsSubset.Add(ComponentDiagramDiagramElements.ComponentDiagram);

            // Grouping of Interface Elements according to the AUTOSAR Diagrams
            senderReceiverInterfaceElementsSubset.Add(ComponentDiagramDiagramElements.DataElement);
            senderReceiverInterfaceElementsSubset.Add(ComponentDiagramDiagramElements.EventMessage);

            triggerInterfaceElementsSubset.Add(ComponentDiagramDiagramElements.TriggerElement);

            nvDataInterfaceElementsSubset.Add(ComponentDiagramDiagramElements.ComponentDiagram);

            // Names can be hidden for the four software component kinds plus AssemblyPort. No
            // other kind tests true against this subset.
            hidableNamesDiagramElementsSubset.Add(ComponentDiagramDiagramElements.AtomicSoftwareComponent);
            hidableNamesDiagramElementsSubset.Add(ComponentDiagramDiagramElements.Composition);
            hidableNamesDiagramElementsSubset.Add(ComponentDiagramDiagramElements.Adapter);
            hidableNamesDiagramElementsSubset.Add(ComponentDiagramDiagramElements.CalibrationComponent);
            hidableNamesDiagramElementsSubset.Add(ComponentDiagramDiagramElements.AssemblyPort);

            additionalDiagramElements.Add(ComponentDiagramDiagramElements.Boundary);
            additionalDiagramElements.Add(ComponentDiagramDiagramElements.Text);
            additionalDiagramElements.Add(ComponentDiagramDiagramElements.TextNote);

            //define connectionsSubset
            connectionsSubset.Add(ComponentDiagramDiagramElements.IAssemblySwConnector);
            connectionsSubset.Add(ComponentDiagramDiagramElements.IDelegationSwConnector);
        }

        internal static ComponentDiagramDiagramElementSet HidableNamesDiagramElementsSubset
        {
            get { return hidableNamesDiagramElementsSubset; }
        }

        internal static ComponentDiagramDiagramElementSet SoftwareComponentsSubset
        {
            get { return softwareComponentsSubset; }
        }

        internal static ComponentDiagramDiagramElementSet InterfacesSubset
        {
            get { return interfacesSubset; }
        }

        internal static ComponentDiagramDiagramElementSet SenderReceiverInterfacesSubset
        {
            get { return senderReceiverInterfacesSubset; }
        }

        internal static ComponentDiagramDiagramElementSet ClientServerInterfacesSubset
        {
            get { return clientServerInterfacesSubset; }
        }

        internal static ComponentDiagramDiagramElementSet ModeSwitchInterfacesSubset
        {
            get { return modeSwitchInterfacesSubset; }
        }

        internal static ComponentDiagramDiagramElementSet CalibrationInterfacesSubset
        {
            get { return calibrationInterfacesSubset; }
        }

        internal static ComponentDiagramDiagramElementSet TriggerInterfacesSubset
        {
            get { return triggerInterfacesSubset; }
        }

        internal static ComponentDiagramDiagramElementSet NvDataInterfacesSubset
        {
            get { return nvDataInterfacesSubset; }
        }

        internal static ComponentDiagramDiagramElementSet InterfaceElementsSubset
        {
            get { return interfaceElementsSubset; }
        }

        internal static ComponentDiagramDiagramElementSet SenderReceiverInterfaceElementsSubset
        {
            get { return senderReceiverInterfaceElementsSubset; }
        }

        internal static ComponentDiagramDiagramElementSet NvDataInterfaceElementsSubset
        {
            get { return nvDataInterfaceElementsSubset; }
        }

        internal static ComponentDiagramDiagramElementSet AdditionalDiagramElements
        {
            get { return additionalDiagramElements; }
        }

        internal static ComponentDiagramDiagramElementSet ConnectionsSubset
        {
            get { return connectionsSubset; }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        internal ComponentDiagramDiagramElementSet()
        {
        }

        /// <summary>
        /// Constructor used by implicit cast operator.
        /// </summary>
        private ComponentDiagramDiagramElementSet(int containsElements)
        {
            // No check is made. Any bit pattern, including bits no constant uses, is stored as it
            // is.
            this.containsElements = containsElements;
        }

        /// <summary>
        /// Construct <c>ComponentDiagramDiagramElementSet</c> using the given diagram element.
        /// </summary>
        /// <param name="diagramElements">diagram element</param>
        internal ComponentDiagramDiagramElementSet(ComponentDiagramDiagramElements diagramElements)
        {
            // A constant that itself combines several bits adds all of them.
            Add(diagramElements);
        }

        /// <summary>
        /// Add selected elements of a diagram
        /// </summary>
        /// <param name="selection">selected diagram elements</param>
        internal void AddSelection(List<IBaseElement> selection)
        {
            // A null list throws NullReferenceException at the foreach. An empty list leaves the
            // set unchanged.
            foreach (IBaseElement selectionElement in selection)
            {
                // The cast picks the object overload, so each element is classified by its runtime
                // type.
                Add((object)selectionElement);
            }
        }

        /// <summary>
        /// Add the specific diagram element corresponding to the given diagram shape.
        /// </summary>
        /// <param name="obj">diagram shape corresponding to diagram element</param>
        internal void Add(object obj)
        {
            // Classifies a shape by its runtime type. The first matching test in this chain
            // decides, so an object that fits several of the tested types is recorded by the
            // earliest branch only. Nothing is added for null, for an unlisted type, or for an
            // interface or interface element whose Entity is null.
            if (obj is IGraphicalComponentDiagram)
            {
                Add(ComponentDiagramDiagramElements.ComponentDiagram);
            }
            else if(obj is AtomicSoftwareComponentInComponentDiagram)
            {
                Add(ComponentDiagramDiagramElements.AtomicSoftwareComponent);
            }
            else if (obj is CompositionInComponentDiagram)
            {
                Add(ComponentDiagramDiagramElements.Composition);
            }
            else if (obj is CalibrationComponentInComponentDiagram)
            {
                Add(ComponentDiagramDiagramElements.CalibrationComponent);
            }
            else if (obj is AssemblyPortInComponentDiagram)
            {
                Add(ComponentDiagramDiagramElements.AssemblyPort);
            }
            else if (obj is InterfaceInComponentDiagram)
            {
                InterfaceInComponentDiagram interfaceInDiagram = (InterfaceInComponentDiagram)obj;
                if (interfaceInDiagram.Entity != null)
                {
                    // Each interface kind records only its sender-side constant (SenderInterface,
                    // ServerInterface, and so on). This method never sets the receiver-side
                    // constants. An entity of none of the six kinds adds nothing.
                    if (interfaceInDiagram.Entity is ISenderReceiverInterface)
                    {
                        Add(ComponentDiagramDiagramElements.SenderInterface);
                    }
                    else if (interfaceInDiagram.Entity is IClientServerInterface)
                    {
                        Add(ComponentDiagramDiagramElements.ServerInterface);
                    }
                    else if (interfaceInDiagram.Entity is IParameterInterface)
                    {
                        Add(ComponentDiagramDiagramElements.CalibrationSenderInterface);
                    }
                    else if (interfaceInDiagram.Entity is IModeSwitchInterface)
                    {
                        Add(ComponentDiagramDiagramElements.ModeSenderInterface);
                    }
                    else if (interfaceInDiagram.Entity is ITriggerInterface)
                    {
                        Add(ComponentDiagramDiagramElements.TriggerSenderInterface);
                    }
                    else if (interfaceInDiagram.Entity is INvDataInterface)
                    {
                        Add(ComponentDiagramDiagramElements.NvDataSenderInterface);
                    }
                }
            }
            else if (obj is InterfaceElementInComponentDiagram)
            {
                InterfaceElementInComponentDiagram interfaceElementInDiagram = (InterfaceElementInComponentDiagram)obj;
                if (interfaceElementInDiagram.Entity != null)
                {
                    // An entity of none of the five listed kinds adds nothing. EventMessage is
                    // never set by this method.
                    if (interfaceElementInDiagram.Entity is IVariableDataPrototype)
                    {
                        Add(ComponentDiagramDiagramElements.DataElement);
                    }
                    else if (interfaceElementInDiagram.Entity is IClientServerOperation)
                    {
                        Add(ComponentDiagramDiagramElements.Operation);
                    }
                    else if (interfaceElementInDiagram.Entity is IModeDeclarationGroupPrototype)
                    {
                        Add(ComponentDiagramDiagramElements.ModeDeclarationGroup);
                    }
                    else if (interfaceElementInDiagram.Entity is IParameterDataPrototype)
                    {
                        Add(ComponentDiagramDiagramElements.CalibrationElement);
                    }
                    else if (interfaceElementInDiagram.Entity is ITrigger)
                    {
                        Add(ComponentDiagramDiagramElements.TriggerElement);
                    }
                }
            }
            else if (obj is Boundary)
            {
                Add(ComponentDiagramDiagramElements.Boundary);
            }
            else if (obj is NoticeTextNode)
            {
                Add(ComponentDiagramDiagramElements.TextNote);
            }
            else if (obj is DiagramInfoNotice)
            {
                Add(ComponentDiagramDiagramElements.DiagramNote);
            }
            else if (obj is FreeTextNode)
            {
                Add(ComponentDiagramDiagramElements.Text);
            }
        }

        /// <summary>
        /// Add specific diagram element.
        /// </summary>
        /// <param name="diagramElement">the diagram element to be added</param>
        internal void Add(ComponentDiagramDiagramElements diagramElement)
        {
            // Bitwise OR makes adding idempotent. With 0b0001 set, adding 0b0100 gives 0b0101, and
            // adding 0b0100 again leaves 0b0101.
            containsElements |= (int)diagramElement;
        }

        /// <summary>
        /// Test, if the given diagram element is contained in the diagram elemnt set. Test is not exclusively i.e.
        /// the diagram element set may contain other diagram elements.
        /// </summary>
        /// <param name="diagramElement">the diagram element to be tested, if contained in the diagram element set</param>
        /// <returns>true, diagram element is contained</returns>
	    internal bool Contains(ComponentDiagramDiagramElements diagramElement)
        {
            // Every bit of diagramElement must be set, and other bits in the set are ignored. With
            // the set at 0b0110, 0b0010 passes and 0b0011 fails. A value of 0 always passes.
            if ((containsElements & (int)diagramElement) == (int)diagramElement)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Test, if the given diagram element is contained in the diagram elemnt set. Test is exlusively i.e.
        /// if the diagram element set may contain other diagram elements the test fails.
        /// </summary>
        /// <param name="diagramElement">the diagram element to be tested, if exclusively contained in the diagram element set</param>
        /// <returns>true, diagram element is exlusively contained</returns>
        internal bool ContainsOnly(ComponentDiagramDiagramElements diagramElement)
        {
            // Exact equality, so any extra bit in the set makes this false.
            if (containsElements == (int)diagramElement)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Test, if the given diagram element set is exclusively contained in the diagram element set. 
        /// E.g. test, if DiagramElementSet1 == DiagramElementSet2
        /// </summary>
        /// <param name="diagramElementSet">the diagram element set to be tested, if exclusively contained in the diagram element set</param>
        /// <returns>true, diagram element set is exlusively contained</returns>
        internal bool ContainsOnly(ComponentDiagramDiagramElementSet diagramElementSet)
        {
            // The argument is converted to int through the implicit operator, so a null argument
            // compares as 0 and passes only for an empty set. Comparing two set objects with ==
            // directly would compare references, not bits.
            if (containsElements == diagramElementSet)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Test, if the given diagram element set is contained in the diagram element set. E.g. test, if
        /// DiagramElementSet1 at least contains DiagramElementSet2
        /// </summary>
        /// <param name="diagramElementSet">the diagram element set to be tested, if contained in the diagram element set</param>
        /// <returns>true, diagram element set is contained</returns>
        internal bool Contains(ComponentDiagramDiagramElementSet diagramElementSet)
        {
            // Superset test. Null converts to 0, so a null or empty argument always passes.
            if ((containsElements & diagramElementSet) == diagramElementSet)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when every bit of this set is also in the argument. For example, 0b0101 | 0b0111
        /// gives 0b0111, so 0b0101 is a subset of 0b0111. An empty set is a subset of every set,
        /// and against null (0) only an empty set passes.
        /// </summary>
        internal bool IsSubsetOf(ComponentDiagramDiagramElementSet diagramElementSet)
        {
            if ((containsElements | diagramElementSet) == diagramElementSet)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Test, if the given diagram element set intersects the diagram element set. E.g. test, if
        /// DiagramElementSet1  intersects DiagramElementSet2
        /// </summary>
        /// <param name="diagramElementSet">the diagram element set to be tested, if intersection with the diagram element set exists</param>
        /// <returns>true, if there is an intersection</returns>
        internal bool Intersects(ComponentDiagramDiagramElementSet diagramElementSet)
        {
            // Null converts to 0, so a null argument never intersects.
            if ((containsElements & diagramElementSet) > 0)
            {
                return true;
            }

            return false;
        }

        internal bool IsEmpty()
        {
            if (containsElements == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Implicit cast to int (bit list representation of diagram element set)
        /// </summary>
        /// <param name="diagramElementSet">diagram element set</param>
        /// <returns>diagram element set as int</returns>
        public static implicit operator int(ComponentDiagramDiagramElementSet diagramElementSet)
        {
            // Null maps to 0, so a null set behaves as the empty set in all the int-based tests
            // above.
            if (diagramElementSet == null)
            {
                return 0;
            }
            return diagramElementSet.containsElements;
        }

        /// <summary>
        /// Implicit cast with int as argument.
        /// </summary>
        /// <param name="containsElements">diagram element representation as bit list</param>
        /// <returns></returns>
        public static implicit operator ComponentDiagramDiagramElementSet(int containsElements)
        {
            // Each conversion allocates a new instance that shares nothing with the set the int
            // came from. Changing the result leaves that set unchanged.
            return new ComponentDiagramDiagramElementSet(containsElements);
        }
    }
}
