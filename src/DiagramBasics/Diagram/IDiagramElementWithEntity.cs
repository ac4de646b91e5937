using System.Linq;
using Northwoods.Go;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
    /// <summary>
    /// Adds the entity layer to the diagram element interface.
    /// </summary>
    /// <seealso cref="IDiagramElement"/>
    internal interface IDiagramElementWithEntity : IDiagramElement
    {
        /// <summary>
        /// Get the entity.
        /// </summary>
        IIdentifiable Entity { get; }

        /// <summary>
        /// Call the entity resolve path method for a given component.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        object GetEntity(object element);

        /// <summary>
        /// The owner is typed as object, so the compiler does not check which owner type an
        /// implementation expects. Callers must pass the type that implementation works with. The
        /// bool result is whatever the implementation reports.
        /// </summary>
        bool InitEntityReference(object owner);

        /// <summary>
        /// Creates an entity changed event handler
        /// </summary>
        void CreateDiagramElementChangedEventHandler();

        /// <summary>
        /// Delete diagram element event handlers.
        /// </summary>
        void DeleteDiagramElementChangedEventHandler();

        /// <summary>
        /// Implements the delete from project action.
        /// </summary>
        void DeleteEntitiesFromProject();

        /// <summary>
        /// Check if a direct reference of the entity (SwComponentType) exists.
        /// </summary>
        bool CheckDeleteEntitiesFromProject();

        /// <summary>
        /// Allows to remve diagram element wiht entity from the diagram.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        bool Remove(GoObject obj);
    }
}
