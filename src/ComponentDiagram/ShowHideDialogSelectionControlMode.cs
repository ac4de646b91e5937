namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    /// <summary>
    /// Supported modes for the <see cref="ViewModels.ShowHideDialogSelectionViewModel"/>.
    /// </summary>
    internal enum ShowHideDialogSelectionViewModelMode
    {
        /// <summary>
        /// Shows only the port prototypes of the component.
        /// </summary>
        PortPrototypeMode,
        /// <summary>
        /// Shows only the auxilary and interface elements of the component.
        /// </summary>
        AuxilaryAndInterfaceMode
    }
}
