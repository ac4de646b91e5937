using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
    /// <summary>
    /// The checks whether an interface element can be added to the interface of a port, asked of the port itself
    /// (the context menu of a selected port asks them); they are answered by the interface the port shows.
    /// </summary>
    internal static class DiagramBasePortExtensions
    {
        /// <summary>
        /// Each check forwards to the interface the port shows. A port with no interface always
        /// answers default(ElementCheckResult), so the menu can ask any port without a null check
        /// of its own.
        /// </summary>
        internal static ElementCheckResult CheckAddNewDataElement(this DiagramBasePort port)
        {
            return port.PortInterface != null ? port.PortInterface.CheckAddNewDataElement() : default(ElementCheckResult);
        }

        internal static ElementCheckResult CheckAddNewOperation(this DiagramBasePort port)
        {
            return port.PortInterface != null ? port.PortInterface.CheckAddNewOperation() : default(ElementCheckResult);
        }

        internal static ElementCheckResult CheckAddNewModeDeclarationGroup(this DiagramBasePort port)
        {
            return port.PortInterface != null ? port.PortInterface.CheckAddNewModeDeclarationGroup() : default(ElementCheckResult);
        }

        /// <summary>
        /// On the interface side, adding a parameter is checked as adding a calibration element
        /// array.
        /// </summary>
        internal static ElementCheckResult CheckAddNewParameter(this DiagramBasePort port)
        {
            return port.PortInterface != null ? port.PortInterface.CheckAddNewCalibrationElementArray() : default(ElementCheckResult);
        }

        internal static ElementCheckResult CheckAddNewTrigger(this DiagramBasePort port)
        {
            return port.PortInterface != null ? port.PortInterface.CheckAddNewTrigger() : default(ElementCheckResult);
        }

        internal static ElementCheckResult CheckAddNewNvData(this DiagramBasePort port)
        {
            return port.PortInterface != null ? port.PortInterface.CheckAddNewNvData() : default(ElementCheckResult);
        }
    }
}
