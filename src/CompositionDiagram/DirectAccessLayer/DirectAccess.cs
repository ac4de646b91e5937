/*
 * Reads the XML layout stored on a composition diagram and relates it to the AUTOSAR composition
 * model, and defines XmlSerializer-backed classes for that layout. Each static helper in
 * DirectAccess re-parses the diagram's XmlDocument into an XElement and works on the root element
 * or its direct children. The lookups match each child's Id value against the SdId, or its Name
 * value against the ShortName, of the composition's components, ports and connectors. Other
 * helpers test whether any child has an Id, or compare the root Version with the running
 * environment's version. The helpers share no state, so they can be called in any order.
 * T_CompositionDiagram and T_Connection map a CompositionDiagram root and a standalone Connection
 * element onto objects, and each type caches its own static XmlSerializer for converting to and
 * from a string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.Diagrams;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Northwoods.GoXam.Model;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DirectAccessLayer
{
    /// <summary>
    /// General methods and utilities to work with the Xml format and
    /// the AUTOSAR data model
    /// </summary>
    public static class DirectAccess
    {
        #region Methods
        /// <summary>
        /// Returns all elements from an IGraphicalDiagram as IBaseElement-list
        /// </summary>
        /// <param name="graphicalCompositionDiagram">The graphical diagram
        /// to examine</param>
        /// <returns>List of all elements found</returns>
        internal static List<IBaseElement> GetElementsFromDiagramXmlDocumentBySdId(IGraphicalCompositionDiagram graphicalCompositionDiagram)
        {
            // Callers get this list back as is, never null, when the diagram has no document or
            // nothing matches.
            List<IBaseElement> elements = new List<IBaseElement>();
            if (graphicalCompositionDiagram.DiagramXmlDocument.Value != null)
            {
                // The stored XmlDocument is re-parsed into a LINQ to XML tree whose root is doc.
                // Only direct children of the root are visited, so elements nested deeper are
                // never matched.
                XElement doc = XElement.Parse(graphicalCompositionDiagram.DiagramXmlDocument.Value.InnerXml);
                foreach (XElement ele in doc.Elements())
                {
                    Guid guid;
                    // Children that yield no Id are skipped before any GUID parsing.
                    string uuidString = XHelper.Read("Id", ele, String.Empty);
                    if (!uuidString.Equals(String.Empty))
                    {
                        // TryParse returns false instead of throwing, so a malformed Id drops only
                        // that one child.
                        if (Guid.TryParse(uuidString, out guid))
                        {
                            // The same GUID is searched in all three collections and every match
                            // is appended: components first, then ports, then connectors. Nothing
                            // removes duplicates, so a GUID listed twice in the XML adds its model
                            // elements twice.
                            elements.AddRange(graphicalCompositionDiagram.Composition.Components.Where(x => x.SdId.Equals(guid)));
                            elements.AddRange(graphicalCompositionDiagram.Composition.Ports.Where(x => x.SdId.Equals(guid)));
                            elements.AddRange(graphicalCompositionDiagram.Composition.Connectors.Where(x => x.SdId.Equals(guid)));
                        }
                    }
                }
            }
            // Order follows the document order of the children and, within one child, the
            // component, port and connector order above.
            return elements;
        }

        /// <summary>
        /// Returns true if no element is found in the diagram
        /// </summary>
        /// <param name="graphicalCompositionDiagram">The diagram to examine</param>
        /// <returns>True if the diagram is empty</returns>
        public static bool IsDiagramEmpty(IGraphicalCompositionDiagram graphicalCompositionDiagram)
        {
            // A diagram with no document counts as empty and falls through to return true.
            if (graphicalCompositionDiagram.DiagramXmlDocument.Value != null)
            {
                XElement doc = XElement.Parse(graphicalCompositionDiagram.DiagramXmlDocument.Value.InnerXml);
                foreach (XElement ele in doc.Elements())
                {
                    // Only the presence of an Id matters here. The value is neither parsed as a
                    // GUID nor looked up in the composition, so a child whose Id matches no model
                    // element still makes the diagram non-empty.
                    string uuidString = XHelper.Read("Id", ele, String.Empty);
                    if (!uuidString.Equals(String.Empty))
                    {
                        // The scan stops at the first child that carries an Id.
                        return false;
                    }
                }
            }

            // Reached when there is no document or when no direct child of the root has an Id.
            return true;
        }

        /// <summary>
        /// Returns all elements from an IGraphicalDiagram as IBaseElement-list
        /// </summary>
        /// <param name="graphicalCompositionDiagram">The graphical diagram
        /// to examine</param>
        /// <returns>List of all elements found</returns>
        public static List<IBaseElement> GetElementsFromDiagramXmlDocumentByShortName(IGraphicalCompositionDiagram graphicalCompositionDiagram)
        {
            List<IBaseElement> elements = new List<IBaseElement>();

            if (graphicalCompositionDiagram.DiagramXmlDocument.Value != null)
            {
                XElement doc = XElement.Parse(graphicalCompositionDiagram.DiagramXmlDocument.Value.InnerXml);
                foreach (XElement ele in doc.Elements())
                {
                    // Each child's Name value is the key here instead of its Id, so matching goes
                    // by ShortName rather than by SdId.
                    string parseResult = XHelper.Read("Name", ele, String.Empty);
                    if (!parseResult.Equals(String.Empty))
                    {
                        // Elements whose ShortName.Value is null are filtered out before Equals is
                        // called on it. The string comparison is ordinal and case-sensitive, so
                        // names that differ only in case do not match. Every element that shares
                        // the name is added.
                        elements.AddRange(graphicalCompositionDiagram.Composition.Components.Where(x => x.ShortName.Value != null && x.ShortName.Value.Equals(parseResult)));
                        elements.AddRange(graphicalCompositionDiagram.Composition.Ports.Where(x => x.ShortName.Value != null && x.ShortName.Value.Equals(parseResult)));

                        // Connectors are searched last for the same name, after components and
                        // ports.
                        elements.AddRange(graphicalCompositionDiagram.Composition.Connectors.Where(x => x.ShortName.Value != null && x.ShortName.Value.Equals(parseResult)));
                    }
                }
            }
            return elements;
        }

        /// <summary>
        /// Returns true, if the diagram requires a migration of the Xml document imported 
        /// from a previous project and based on older format.
        /// </summary>
        /// <param name="graphicalCompositionDiagram">The graphical dialog to examine</param>
        /// <returns>True if a diagram migration is required</returns>
        public static bool RequiresMigration(IGraphicalCompositionDiagram graphicalCompositionDiagram)
        {
            // A diagram without a document never needs migration.
            if (graphicalCompositionDiagram.DiagramXmlDocument.Value != null)
            {
                XElement doc = XElement.Parse(graphicalCompositionDiagram.DiagramXmlDocument.Value.InnerXml);
                // Version is read from the root element itself, not from one of its children.
                string version = XHelper.Read("Version", doc, String.Empty);

                // Migration is needed when the stored Version does not begin with the
                // environment's ShortTechnicalVersion. Because only the start is compared, a
                // longer version string with the same prefix counts as current. The environment
                // manager is fetched from the service provider on every call.
                return (version == null || !version.StartsWith(ServiceProvider.TryGetService<IEnvironmentManager>().ShortTechnicalVersion));
            }
            return false;
        }
        #endregion Methods
    }

    #region XML classes
    /// <summary>
    /// Root of the layout XML, serialized as a CompositionDiagram element with no namespace. It
    /// holds repeated Element, Connection and PortPrototype children plus Version and Role
    /// attributes, and its Version attribute is the one RequiresMigration reads.
    /// </summary>
    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlRootAttribute("CompositionDiagram", Namespace = "", IsNullable = false)]
    public class T_CompositionDiagram
    {

        private List<T_Element> elementField;

        private List<T_Connection> connectionField;

        private List<T_PortPrototype> portPrototypeField;

        private string versionField;

        private string roleField;

        /// <summary>
        /// One serializer is shared by all instances and created on first use through the
        /// Serializer property, so the costly XmlSerializer construction happens once per type.
        /// </summary>
        private static XmlSerializer serializer;

        /// <summary>
        /// All three lists start empty rather than null, so callers can add items right away and
        /// Serialize works on a fresh object.
        /// </summary>
        public T_CompositionDiagram()
        {
            this.portPrototypeField = new List<T_PortPrototype>();
            this.connectionField = new List<T_Connection>();
            this.elementField = new List<T_Element>();
        }

        /// <summary>
        /// XmlElement on a list flattens it: each item becomes its own Element child of the root,
        /// with no wrapping element. This gives the flat sequence of children that the DirectAccess
        /// helpers iterate.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Element")]
        public List<T_Element> Element
        {
            get
            {
                return this.elementField;
            }
            set
            {
                this.elementField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Connection")]
        public List<T_Connection> Connection
        {
            get
            {
                return this.connectionField;
            }
            set
            {
                this.connectionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PortPrototype")]
        public List<T_PortPrototype> PortPrototype
        {
            get
            {
                return this.portPrototypeField;
            }
            set
            {
                this.portPrototypeField = value;
            }
        }

        /// <summary>
        /// Written as an attribute on the root, and left out of the output while it is null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Role
        {
            get
            {
                return this.roleField;
            }
            set
            {
                this.roleField = value;
            }
        }

        /// <summary>
        /// Builds the cached serializer on the first call; later calls return the same instance.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((serializer == null))
                {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(T_CompositionDiagram));
                }
                return serializer;
            }
        }

        /// <summary>
        /// Serializes current T_CompositionDiagram object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize()
        {
            // Both streams are declared outside try so that finally can dispose whichever of them
            // was created before a failure.
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try
            {
                memoryStream = new System.IO.MemoryStream();
                // XmlSerializer writes the whole document, including its XML declaration, as bytes
                // into the memory stream.
                Serializer.Serialize(memoryStream, this);
                // The rewind is required: after writing, the position sits at the end, and
                // ReadToEnd would read nothing.
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                // StreamReader uses a byte order mark if one is present and otherwise UTF-8 to
                // turn the bytes back into text.
                streamReader = new System.IO.StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                // Disposing the reader also closes the memory stream, so the later Dispose on that
                // stream is a harmless repeat.
                if ((streamReader != null))
                {
                    streamReader.Dispose();
                }
                if ((memoryStream != null))
                {
                    memoryStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Deserializes workflow markup into an T_CompositionDiagram object
        /// </summary>
        /// <param name="xml">string workflow markup to deserialize</param>
        /// <returns>Output T_CompositionDiagram object</returns>
        public static T_CompositionDiagram Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(xml);
                // The string is read through an XmlReader and the result is cast to this type.
                // Content whose root is not CompositionDiagram makes Deserialize throw an
                // InvalidOperationException.
                return ((T_CompositionDiagram)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if ((stringReader != null))
                {
                    stringReader.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// One connection entry of the layout XML, with every value stored as an attribute. Its Id and
    /// Name attributes are the same names the DirectAccess lookups read from each child.
    /// </summary>
    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlRootAttribute("Connection", Namespace = "", IsNullable = false)]
    public class T_Connection
    {

        private string idField;

        private string elementTypeField;

        private string nameField;

        /// <summary>
        /// Stored as a signed byte, so Thickness only holds -128 to 127, and a larger number in the
        /// XML fails deserialization.
        /// </summary>
        private sbyte thicknessField;

        /// <summary>
        /// Follows the XmlSerializer Specified pattern: while this is false, Thickness is left out
        /// of the output, and reading XML that carries the attribute sets it to true.
        /// </summary>
        private bool thicknessFieldSpecified;

        private string backgroundColorField;

        private string swConnectorRoutingKindField;

        private string pointsField;

        private string adjustingField;

        private bool visibleField;

        private bool visibleFieldSpecified;

        private static XmlSerializer serializer;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ElementType
        {
            get
            {
                return this.elementTypeField;
            }
            set
            {
                this.elementTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public sbyte Thickness
        {
            get
            {
                return this.thicknessField;
            }
            set
            {
                this.thicknessField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps this flag itself out of the XML; it only controls whether Thickness is
        /// written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ThicknessSpecified
        {
            get
            {
                return this.thicknessFieldSpecified;
            }
            set
            {
                this.thicknessFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BackgroundColor
        {
            get
            {
                return this.backgroundColorField;
            }
            set
            {
                this.backgroundColorField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SwConnectorRoutingKind
        {
            get
            {
                return this.swConnectorRoutingKindField;
            }
            set
            {
                this.swConnectorRoutingKindField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Points
        {
            get
            {
                return this.pointsField;
            }
            set
            {
                this.pointsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Adjusting
        {
            get
            {
                return this.adjustingField;
            }
            set
            {
                this.adjustingField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Visible
        {
            get
            {
                return this.visibleField;
            }
            set
            {
                this.visibleField = value;
            }
        }

        /// <summary>
        /// Same pattern for Visible: unless this is true, Visible is not written, and a missing
        /// attribute on read leaves both values false.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VisibleSpecified
        {
            get
            {
                return this.visibleFieldSpecified;
            }
            set
            {
                this.visibleFieldSpecified = value;
            }
        }

        /// <summary>
        /// A separate serializer is needed because XmlSerializer is bound to one root type, and
        /// here the root is a standalone Connection element.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((serializer == null))
                {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(T_Connection));
                }
                return serializer;
            }
        }

        /// <summary>
        /// Serializes current T_Connection object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize()
        {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try
            {
                memoryStream = new System.IO.MemoryStream();
                // Same write, rewind and read-back steps as the diagram's Serialize, but producing
                // a document whose root is Connection.
                Serializer.Serialize(memoryStream, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                if ((streamReader != null))
                {
                    streamReader.Dispose();
                }
                if ((memoryStream != null))
                {
                    memoryStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Deserializes workflow markup into an T_Connection object
        /// </summary>
        /// <param name="xml">string workflow markup to deserialize</param>
        /// <returns>Output T_Connection object</returns>
        public static T_Connection Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(xml);
                // Expects a Connection root, so a whole CompositionDiagram string cannot be
                // deserialized here.
                return ((T_Connection)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if ((stringReader != null))
                {
                    stringReader.Dispose();
                }
            }
        }
    }
    #endregion XML classes
}
