namespace torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors
{
    /// <summary>
    /// Defines methods and properties which have to be supported by the different descriptors for properties which 
    /// support graphical appearance definitions (font size, color, ...). 
    /// </summary>
    internal interface IGraphicalPropertyDescriptor
    {
        /// <summary>
        /// Determines if this properted should be ignored when a style is applied.
        /// </summary>
        bool IgnoreDuringStyleApply { get; }

        /// <summary>
        /// Indicates whether the overridden property is a boolean value. 
        /// </summary>
        bool IsBooleanDescriptor { get; }

        /// <summary>
        /// Indicates whether the overridden property is a brush value. 
        /// </summary>
        bool IsBrushDescriptor { get; }

        /// <summary>
        /// Indicates whether the overridden property is a choise value. 
        /// </summary>
        bool IsChoiseDescriptor { get; }

        /// <summary>
        /// Indicates whether the overridden property is a font descriptor value. 
        /// </summary>
        bool IsFontDescriptorDescriptor { get; }

        /// <summary>
        /// Indicates whether the overridden property is a numeric float.
        /// </summary>
        bool IsNumericFloatDescriptor { get; }

        /// <summary>
        /// Indicates whether the overridden property is a numeric integer value. 
        /// </summary>
        bool IsNumericIntegerDescriptor { get; }

        /// <summary>
        /// Gets the name of the value.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Returns the overridden property in form of an object.
        /// </summary>
        /// <returns>A <see cref="object"/>.</returns>
        object GetValue();

        /// <summary>
        /// Allows to set the property value in form of an object.
        /// </summary>
        /// <param name="value">The value to set.</param>
        void SetValue(object value);
    }
}
