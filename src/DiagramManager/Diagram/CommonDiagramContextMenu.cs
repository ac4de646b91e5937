using System.Collections.Generic;
using Northwoods.Go;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram
{
    /// <summary>
    ///   This class contains helper methods for the ContextMenu.
    /// </summary>
    internal class CommonDiagramContextMenu
    {
        #region Methods

        /// <summary>
        /// Returns the entities of selected objects that carry one, in selection order; objects
        /// without an entity are skipped, so the list may be empty. The direct cast throws if an
        /// entity is not an IBaseElement.
        /// </summary>
        internal static List<IBaseElement> CreateContextElementList(GoSelection selection)
        {
            List<IBaseElement> contextElements = new List<IBaseElement>();

            // Collect all diagram element entities in the selection 
            // and pass them in as context elements
            foreach (GoObject element in selection)
            {
                IDiagramElementWithEntity diagramElement = element as IDiagramElementWithEntity;
                if (diagramElement != null)
                {
                   contextElements.Add((IBaseElement) diagramElement.Entity );
                }
            }

            return contextElements;
        }

        #endregion

    }
}
