namespace torneTec.SystemDesk.Components.DiagramManager.Enums
{
    /// <summary>
    /// Possible values for the class of an interface.
    /// </summary>
    public enum InterfaceClassInDiagram
    {
        /// <summary>
        /// A provided interface
        /// </summary>
        Provided,
        /// <summary>
        /// A required interface
        /// </summary>
        Required,
        /// <summary>
        /// Defines an undefined state
        /// </summary>
        Undefined
    }
}
