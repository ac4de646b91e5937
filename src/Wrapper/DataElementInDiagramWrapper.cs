/*
 * Lets diagram code treat a DataElement as an IDataElementInDiagramBasics. Implicit operators
 * convert between the entity and its wrapper in both directions.
 */
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// This class wraps the Entity <see cref="DataElement"/> to a class satisfying
    /// the interface <see cref="IDataElementInDiagramBasics"/> to support
    /// cross UML/Software component diagramming.
    /// </summary>
    public class DataElementInDiagramWrapper
        : InterfaceElementInDiagramWrapper<DataElement>, IDataElementInDiagramBasics
    {
        #region Support for implicit wrapping

        public static implicit operator DataElementInDiagramWrapper(DataElement entity)
        {
            return (DataElementInDiagramWrapper)BaseEntityWrapper<DataElement>.ToWrapper<DataElementInDiagramWrapper>(entity);
        }

        public static implicit operator DataElement(DataElementInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #endregion

        #region IInterfaceElementInDiagramBasics Members

        public DiagramCheckResult CheckSetName(string text)
        {
            // The entity's check result goes through ElementCheckResultWrapper because one cast
            // can apply only one user-defined conversion. It arrives as a DiagramCheckResult with
            // the same Message and Exception, and the name itself is not changed.
            return (DiagramCheckResult)(ElementCheckResultWrapper)this.WrappedEntity.CheckSetName(text);
        }

        #endregion
    }
}
