/*
 * Maps one PortPrototype child of an Element node to and from objects through XmlSerializer. It
 * uses the same attribute conventions as T_Element: Specified flags for font size, visibility and
 * name display, and a ShouldSerialize method for Position.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DirectAccessLayer
{
    /// <summary>
    /// An assembly port prototype of a component prototype in the diagram XML format.
    /// </summary>
    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlRootAttribute("PortPrototype", Namespace = "", IsNullable = false)]
    public class T_PortPrototype
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UUID { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ElementType { get; set; }

        /// <summary>
        /// A Position of 0 is left out on write, and an absent attribute reads back as 0, so the
        /// two cases give the same value. Any other number, for example 2, is written as
        /// Position="2".
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Position { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Side { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double FontSize { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FontSizeSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FontFamily { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FontColor { get; set; }

        /// <summary>
        /// With VisibleSpecified false the attribute is omitted, and reading the file back gives
        /// Visible false, so a port saved that way loads with Visible false unless the flag is
        /// checked.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Visible { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VisibleSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ShowName { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowNameSpecified { get; set; }

        /// <summary>
        /// Tells the serializer to write the position only when it is set.
        /// </summary>
        public bool ShouldSerializePosition() => Position != 0;
    }
}
