namespace torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines an interface which must be implemented by an element which should provide a collection of graphical properties.
    /// </summary>
    internal interface IGraphicalPropertyEditable
    {
        /// <summary>
        /// Gets a collection of supported <see cref="IGraphicalPropertyDescriptor"/>.
        /// </summary>
        List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors { get; }
    }
}
