/*
 * Maps one Element node of the diagram XML to and from objects through XmlSerializer. Each scalar
 * property becomes an attribute of the same name, and each PortPrototype child element becomes one
 * entry of the port list. Numeric and boolean attributes are paired with a Specified flag, so a
 * missing attribute and a zero or false value stay distinct. ZIndex uses a ShouldSerialize method
 * instead, and strings are left out when null. Port prototypes are nested T_PortPrototype objects
 * that follow the same pattern.
 */
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DirectAccessLayer
{
    /// <summary>
    /// A node of the diagram XML format (a component prototype, delegation port, note, text, boundary, ...).
    /// </summary>
    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlRootAttribute("Element", Namespace = "", IsNullable = false)]
    public class T_Element
    {
        /// <summary>
        /// There is no wrapping element, so each PortPrototype child is read into this list in
        /// document order. The list starts empty rather than null, so an element without ports
        /// reads as zero entries and can be iterated straight away.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PortPrototype")]
        public List<T_PortPrototype> PortPrototype { get; set; } = new List<T_PortPrototype>();

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UUID { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ElementType { get; set; }

        /// <summary>
        /// XmlSerializer writes doubles in culture-independent form, for example 12.5 as X="12.5",
        /// so the value reads back the same on any locale.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double X { get; set; }

        /// <summary>
        /// XmlSerializer writes X only while this flag is true, and sets it true when reading finds
        /// the attribute. While the flag is false, even a nonzero X is not written, so code that
        /// moves an element must set both.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool XSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Y { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool YSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Width { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WidthSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Height { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeightSpecified { get; set; }

        /// <summary>
        /// ZIndex has no Specified flag: reading a file without the attribute leaves 0, which is
        /// the same value the write side omits, so 0 and absent cannot be told apart.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ZIndex { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double FontSize { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FontSizeSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FontFamily { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FontColor { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BackgroundColor { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BorderColor { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double BorderThickness { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BorderThicknessSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BorderStyle { get; set; }

        /// <summary>
        /// Like the other flagged booleans, an absent attribute reads as false with
        /// ShowNameSpecified also false, so only the flag tells whether false was actually written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ShowName { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowNameSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ShowCategory { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowCategorySpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Visible { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VisibleSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VerticalAlignment { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HorizontalAlignment { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Text { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextSide { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsCollapsed { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsCollapsedSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsExpanded { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsExpandedSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ReferencingElementId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ReferencingElementName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ReferencingPortElementId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ReferencingPortElementName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CreatedBy { get; set; }

        /// <summary>
        /// CreatedAt is kept as raw attribute text; nothing here parses or checks it as a date.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CreatedAt { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ModifiedBy { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ModifiedAt { get; set; }

        /// <summary>
        /// Tells the serializer to write the z-index only when it is set.
        /// </summary>
        public bool ShouldSerializeZIndex() => ZIndex != 0;
    }
}
